// Stand-ins for outside code the scripts use (not the real products): the video plugin
// (VideoTexture, PlaneScaler), the engine's image effects (Fisheye, Vignetting) and Steam's
// achievements. They decode, render and reach no service; they keep the state the scripts set.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A video player that reads no file: load makes the render texture and tells the scripts on its
/// object (VideoTextureLoaded); while loaded and not paused its play time advances.
/// </summary>
public class VideoTexture : MonoBehaviour
{
	public enum VideoLoopType { None, LoopVideo }

	public string[] videoPaths = new string[0];
	public float VideoVolume = 1f;
	public VideoLoopType LoopType;
	public Texture RenderTex;
	public float playTime;
	bool paused;
	float speed = 1f;

	/// <summary>Shows each change of pause on screen.</summary>
	public bool IsPaused
	{
		get { return paused; }
		set
		{
			if (value != paused)
			{
				print(name + (value ? ": paused" : ": playing"));
			}
			paused = value;
		}
	}

	/// <summary>Shows each change of speed on screen.</summary>
	public float VideoSpeed
	{
		get { return speed; }
		set
		{
			if (value != speed)
			{
				print(name + ": speed " + value);
			}
			speed = value;
		}
	}

	public void resizeVideoPaths(int count)
	{
		Array.Resize(ref videoPaths, count);
	}

	public void load()
	{
		RenderTex = new Texture2D(1, 1);
		playTime = 0;
		print(name + ": video " + videoPaths[0]);
		gameObject.SendMessage("VideoTextureLoaded");
	}

	void Start()
	{
		if (RenderTex == null && videoPaths.Length > 0 && videoPaths[0] != null)
		{
			load();
		}
	}

	void Update()
	{
		if (RenderTex != null && !IsPaused)
		{
			playTime += Time.deltaTime * VideoSpeed;
		}
	}
}

public class PlaneScaler : MonoBehaviour
{
}

public class Fisheye : MonoBehaviour
{
}

public class Vignetting : MonoBehaviour
{
	public float intensity;
	public float chromaticAberration;
}

namespace Steamworks
{
	/// <summary>Records each achievement unlocked by name and prints it.</summary>
	public static class SteamUserStats
	{
		public static HashSet<string> unlocked = new HashSet<string>();

		public static bool SetAchievement(string name)
		{
			Console.WriteLine("Achievement unlocked: " + name);
			return unlocked.Add(name);
		}
	}
}
