/*
 * Shared base for the scene tests. It loads a named scene with a fixed random seed and a fresh
 * save folder, and runs action strings through Program.Act. It also captures what the actions
 * print and finds components by object name. Parallel runs are turned off because these helpers
 * change process-wide state: the console writer, the random seed and the persistent data path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Builds a scene through the start's builders and drives it as a user's actions do.</summary>
public abstract class SceneTest
{
	protected void Load(string scene)
	{
		Scenes.Load(scene);
		// A fixed seed makes random choices repeat from run to run.
		UnityEngine.Random.InitState(7);
		// A unique folder per load keeps one test's save files invisible to every other test.
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "scene-tests-" + Guid.NewGuid());
		PlayerLoop.Frame();
		PlayerLoop.Frame();
	}

	protected static void Act(params string[] lines)
	{
		foreach (string line in lines)
		{
			Program.Act(line);
		}
	}

	/// <summary>What the actions print.</summary>
	protected static string Printed(params string[] lines)
	{
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			Act(lines);
		}
		finally
		{
			// Standard output is restored even if an action throws. AutoFlush keeps later prints
			// from sitting in a buffer.
			Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
		}
		return output.ToString();
	}

	/// <summary>The chat's lines, top to bottom.</summary>
	protected static List<string> ChatLines()
	{
		List<string> lines = new List<string>();
		foreach (Transform t in GameObject.Find("ChatLines").transform)
		{
			lines.Add(((Text)t.GetComponent(typeof(Text))).text);
		}
		return lines;
	}

	protected static T Get<T>(string name) where T : Component
	{
		return (T)GameObject.Find(name).GetComponent(typeof(T));
	}
}
