// The start: does Unity's part for the game's scripts. It builds the named scene, runs the player
// loop and takes the user's actions from standard input, one a line, until the input ends.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length != 1 || Array.IndexOf(Scenes.names, args[0]) < 0)
		{
			Console.Error.WriteLine("usage: dotnet run --project example -- desktop|title|loading|video");
			return 2;
		}
		Scenes.Load(args[0]);
		PlayerLoop.Frame();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length > 0)
			{
				Act(line.Trim());
			}
		}
		return 0;
	}

	/// <summary>
	/// One user action, then a frame: "object method [argument]" does what a button or other UI
	/// event does; "wait seconds" runs frames; "click object" clicks the mouse on it; "slide value"
	/// drags the slider; "look object" prints what the screen shows of it, and runs no frame.
	/// </summary>
	public static void Act(string line)
	{
		string[] words = line.Split(' ', 3);
		if (words[0] == "wait")
		{
			PlayerLoop.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
			return;
		}
		if (words[0] == "look" && words.Length > 1)
		{
			Look(Find(words[1]));
			return;
		}
		if (words[0] == "slide")
		{
			GUI.DragSlider(float.Parse(words[1], CultureInfo.InvariantCulture));
		}
		else if (words[0] == "click")
		{
			Input.PressMouse();
			GameObject clicked = words.Length > 1 ? Find(words[1]) : null;
			if (clicked != null)
			{
				clicked.SendMessage("OnMouseDown");
			}
			PlayerLoop.Frame();
			Input.ReleaseMouse();
		}
		else if (words.Length < 2)
		{
			Console.WriteLine("an action is: object method [argument], wait seconds, click [object], slide value or look object");
			return;
		}
		else
		{
			Call(words[0], words[1], words.Length > 2 ? words[2].Replace("\\b", "\b") : null);
		}
		PlayerLoop.Frame();
	}

	/// <summary>An object on screen by name or path; CellN is the Othello board's cell N.</summary>
	static GameObject Find(string name)
	{
		GameObject found = GameObject.Find(name);
		GameObject othello = GameObject.Find("Othello");
		int cell;
		if (found == null && othello != null && name.StartsWith("Cell") && int.TryParse(name.Substring(4), out cell) && cell >= 0 && cell < 64)
		{
			found = ((OthelloController)othello.GetComponent(typeof(OthelloController))).buttonArray[cell].gameObject;
		}
		if (found == null)
		{
			Console.WriteLine("no " + name + " on screen");
		}
		return found;
	}

	/// <summary>
	/// A line a component: its public fields and properties that hold numbers, bools, strings,
	/// enums, colours or vectors; a graphic's alpha as its CanvasRenderer shows it; "selected" on
	/// the object that the UI has selected.
	/// </summary>
	static void Look(GameObject target)
	{
		if (target == null)
		{
			return;
		}
		foreach (Component c in target.GetComponents(typeof(Component)))
		{
			List<string> values = new List<string>();
			foreach (MemberInfo m in c.GetType().GetMembers(BindingFlags.Instance | BindingFlags.Public))
			{
				PropertyInfo p = m as PropertyInfo;
				object value = m is FieldInfo f ? f.GetValue(c) : p != null && p.GetIndexParameters().Length == 0 ? p.GetValue(c) : null;
				string shown = Shown(value);
				if (shown != null && m.Name != "name")
				{
					values.Add(m.Name + "=" + shown);
				}
			}
			if (c is CanvasRenderer renderer)
			{
				values.Add("alpha=" + Shown(renderer.GetColor().a));
			}
			if (c is Selectable && EventSystem.current.currentSelectedGameObject == target)
			{
				values.Add("selected");
			}
			Console.WriteLine(target.name + " " + c.GetType().Name + ": " + string.Join(", ", values));
		}
	}

	/// <summary>A plain value as the look line shows it, in the invariant culture; null for others.</summary>
	static string Shown(object value)
	{
		if (value is float || value is double)
		{
			return ((IFormattable)value).ToString("0.###", CultureInfo.InvariantCulture);
		}
		if (value is Color || value is Vector2 || value is Vector3)
		{
			return "(" + string.Join(", ", Array.ConvertAll(value.GetType().GetFields(), f => Shown(f.GetValue(value)))) + ")";
		}
		return value is IConvertible ? Convert.ToString(value, CultureInfo.InvariantCulture).Replace("\n", "\\n") : null;
	}

	static void Call(string objectName, string methodName, string argument)
	{
		GameObject target = Find(objectName);
		if (target == null)
		{
			return;
		}
		int count = argument == null ? 0 : 1;
		foreach (Component c in target.GetComponents(typeof(Component)))
		{
			foreach (MethodInfo m in c.GetType().GetMethods())
			{
				if (m.Name != methodName || m.GetParameters().Length != count)
				{
					continue;
				}
				object[] values = count == 0 ? null : new object[] { Convert.ChangeType(argument, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
				try
				{
					object result = m.Invoke(c, values);
					if (m.ReturnType != typeof(void))
					{
						Console.WriteLine(methodName + " => " + result);
					}
				}
				catch (TargetInvocationException e)
				{
					Debug.Log(e.InnerException);
				}
				return;
			}
		}
		Console.WriteLine(objectName + " has no " + methodName + " taking " + count + " argument(s)");
	}
}
