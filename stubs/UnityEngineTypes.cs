// Stand-in for the Unity engine's value types, built-in components and services (not Unity
// itself): only the members the scripts call, plus what the host needs to hand on the user's input.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

	public static class Time
	{
		public static float time { get; internal set; }
		/// <summary>A fixed step of game time per frame.</summary>
		public static float deltaTime = 0.05f;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static int Max(int a, int b) { return Math.Max(a, b); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		public static void InitState(int seed)
		{
			generator = new System.Random(seed);
		}

		/// <summary>Between 0 and 1, both included.</summary>
		public static float value
		{
			get { return (float)(generator.Next() / (double)(int.MaxValue - 1)); }
		}

		public static float Range(float min, float max)
		{
			return min + value * (max - min);
		}

		/// <summary>The top is left out, unless it equals the bottom.</summary>
		public static int Range(int min, int max)
		{
			return max <= min ? min : generator.Next(min, max);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b) : this(r, g, b, 1f)
		{
		}

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red { get { return new Color(1f, 0f, 0f); } }
		public static Color blue { get { return new Color(0f, 0f, 1f); } }
		public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f); } }
		public static Color white { get { return new Color(1f, 1f, 1f); } }

		public static bool operator ==(Color x, Color y)
		{
			return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
		}

		public static bool operator !=(Color x, Color y)
		{
			return !(x == y);
		}

		public override bool Equals(object o)
		{
			return o is Color c && this == c;
		}

		public override int GetHashCode()
		{
			return (r, g, b, a).GetHashCode();
		}

		public override string ToString()
		{
			return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")";
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
		public Color color = Color.white;
	}

	/// <summary>
	/// Plays nothing: a sound counts as playing from the time it was started, and the plain
	/// renderer prints each start with its delay and pan.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public float pitch = 1f;
		public float panStereo;
		float startsAt = float.MaxValue;

		public bool isPlaying
		{
			get { return Time.time >= startsAt; }
			set { startsAt = value ? Time.time : float.MaxValue; }
		}

		public void Play()
		{
			startsAt = Time.time;
			Started("");
		}

		public void PlayDelayed(float delay)
		{
			startsAt = Time.time + delay;
			Started(" in " + delay.ToString("0.##", CultureInfo.InvariantCulture) + " s");
		}

		void Started(string delay)
		{
			PlayerLoop.Show(name + " plays" + delay + (panStereo == 0 ? "" : ", pan " + panStereo.ToString("0.##", CultureInfo.InvariantCulture)));
		}
	}

	public class Camera : Behaviour
	{
		public float aspect = 16f / 9f;

		/// <summary>The scene's first camera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject g in GameObject.all)
				{
					Camera c = g.GetComponent<Camera>();
					if (c != null)
					{
						return c;
					}
				}
				return null;
			}
		}
	}

	public class Canvas : Behaviour
	{
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1f;
	}

	/// <summary>Holds a graphic's alpha; a cross-fade moves it to its target over game time.</summary>
	public class CanvasRenderer : Component
	{
		float fromAlpha = 1f, toAlpha = 1f, fadeStart, fadeDuration;

		internal void FadeAlpha(float alpha, float duration)
		{
			fromAlpha = GetColor().a;
			toAlpha = alpha;
			fadeStart = Time.time;
			fadeDuration = duration;
		}

		public Color GetColor()
		{
			float t = fadeDuration <= 0 ? 1f : Math.Clamp((Time.time - fadeStart) / fadeDuration, 0f, 1f);
			return new Color(1f, 1f, 1f, t >= 1f ? toAlpha : fromAlpha + (toAlpha - fromAlpha) * t);
		}
	}

	public class Shader
	{
		public string name;

		public static Shader Find(string name)
		{
			Shader s = new Shader();
			s.name = name;
			return s;
		}
	}

	public class Material : Object
	{
		public Shader shader;

		public Material(Shader shader)
		{
			this.shader = shader;
		}
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			Sprite s = new Sprite();
			s.texture = texture;
			return s;
		}
	}

	public class AsyncOperation
	{
		internal float doneAt;

		public bool isDone
		{
			get { return Time.time >= doneAt; }
		}
	}

	public static class Application
	{
		static string dataPath;

		/// <summary>A writable folder on this machine; a test may point it elsewhere.</summary>
		public static string persistentDataPath
		{
			get
			{
				if (dataPath == null)
				{
					dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "InvestigationDesktop");
				}
				Directory.CreateDirectory(dataPath);
				return dataPath;
			}
			set { dataPath = value; }
		}

		public static string streamingAssetsPath
		{
			get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); }
		}

		public static int loadedLevel;

		/// <summary>Loads nothing; the operation is done after five seconds of game time.</summary>
		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			op.doneAt = Time.time + 5f;
			return op;
		}

		/// <summary>At the end of the frame the scene's objects go and the host builds the level anew.</summary>
		public static void LoadLevel(int index)
		{
			PlayerLoop.levelToLoad = index;
		}
	}

	/// <summary>The host presses and releases the mouse; each shows in the next frame only.</summary>
	public static class Input
	{
		static bool pressed, released, down, up;

		public static void PressMouse()
		{
			pressed = true;
		}

		public static void ReleaseMouse()
		{
			released = true;
		}

		internal static void NextFrame()
		{
			down = pressed;
			up = released;
			pressed = released = false;
		}

		internal static void Reset()
		{
			pressed = released = down = up = false;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && down;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && up;
		}
	}

	/// <summary>The host drags the slider; the next OnGUI's slider returns that value.</summary>
	public static class GUI
	{
		public static bool changed;
		static float? drag;

		public static void DragSlider(float value)
		{
			drag = value;
		}

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			if (drag == null)
			{
				return value;
			}
			value = Math.Clamp(drag.Value, leftValue, rightValue);
			drag = null;
			changed = true;
			return value;
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		public static EventSystem current = new EventSystem();
		public GameObject currentSelectedGameObject;
	}
}
