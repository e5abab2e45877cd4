// Stand-in for the Unity engine (not Unity itself): objects, components, transforms and the player
// loop that the host (example/) runs, with only the members the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		public static implicit operator bool(Object o)
		{
			return (object)o != null && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aGone = !a;
			bool bGone = !b;
			if (aGone || bGone)
			{
				return aGone && bGone;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object o)
		{
			return base.Equals(o);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		/// <summary>
		/// Copies the original's object with its components and children as a new root object;
		/// references inside the copied tree point at the copies.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, null, map);
			foreach (Object o in map.Values)
			{
				for (Type t = o.GetType(); t != typeof(Object); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						Object value = f.GetValue(o) as Object;
						if ((object)value != null && map.ContainsKey(value))
						{
							f.SetValue(o, map[value]);
						}
					}
				}
			}
			copy.name = source.name + "(Clone)";
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name, false);
			copy.activeSelf = source.activeSelf;
			map[source] = copy;
			foreach (Component c in source.components)
			{
				Component c2 = (Component)c.MemberwiseClone();
				c2.gameObject = copy;
				if (c2 is MonoBehaviour mb)
				{
					// Unity runs Awake and OnEnable of an active copy inside Instantiate; this
					// stub leaves them to the next frame's wake pass.
					mb.awoken = false;
					mb.started = false;
				}
				if (c2 is Transform t2)
				{
					t2.children = new List<Transform>();
					t2.parentTransform = null;
					copy.transform = t2;
				}
				copy.components.Add(c2);
				map[c] = c2;
			}
			copy.transform.SetParent(parent);
			foreach (Transform child in source.transform.children)
			{
				CloneTree(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object o)
		{
			PlayerLoop.toDestroy.Add(o);
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public bool activeSelf = true;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool withTransform)
		{
			this.name = name;
			all.Add(this);
			if (withTransform)
			{
				AddComponent(typeof(RectTransform));
			}
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (value == activeSelf)
			{
				return;
			}
			activeSelf = value;
			PlayerLoop.Show(name + (value ? " shown" : " hidden"));
			// Unity also calls Awake on scripts not yet awoken, and OnDisable when an object is
			// hidden. This stub only calls OnEnable on scripts already awoken.
			if (value && activeInHierarchy)
			{
				foreach (MonoBehaviour mb in GetComponentsInChildren<MonoBehaviour>())
				{
					if (mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy)
					{
						PlayerLoop.Call(mb, "OnEnable");
					}
				}
			}
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (c is Transform t)
			{
				transform = t;
			}
			// Unity runs Awake and OnEnable inside AddComponent on an active object; here the new
			// script waits for the next frame.
			c.Added();
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			return components.Find(c => type.IsInstanceOfType(c));
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component[] GetComponents(Type type)
		{
			return components.FindAll(c => type.IsInstanceOfType(c)).ToArray();
		}

		public Component GetComponent(string type)
		{
			return components.Find(c => c.GetType().Name == type);
		}

		public Component GetComponentInChildren(Type type)
		{
			// Unity's default skips inactive children; this stub searches every child, active or
			// not, and returns the first match.
			Component found = GetComponent(type);
			foreach (Transform child in transform.children)
			{
				found = found ?? child.gameObject.GetComponentInChildren(type);
			}
			return found;
		}

		internal List<T> GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = components.FindAll(c => c is T).ConvertAll(c => (T)c);
			foreach (Transform child in transform.children)
			{
				found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			}
			return found;
		}

		/// <summary>Calls the named method on every script on this object.</summary>
		public void SendMessage(string methodName)
		{
			foreach (Component c in components.ToArray())
			{
				if (c is MonoBehaviour mb)
				{
					PlayerLoop.Call(mb, methodName);
				}
			}
		}

		/// <summary>Finds an object by name, or by a path of names from a root object ("Panel/Child").</summary>
		public static GameObject Find(string path)
		{
			string[] names = path.Split('/');
			foreach (GameObject g in all.ToArray())
			{
				if (g.name != names[names.Length - 1] || !g.activeInHierarchy)
				{
					continue;
				}
				Transform t = g.transform;
				int i = names.Length - 1;
				while (i > 0 && t.parent != null && t.parent.name == names[i - 1])
				{
					t = t.parent;
					i--;
				}
				if (i == 0)
				{
					return g;
				}
			}
			return null;
		}

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject g = new GameObject(type.ToString());
			// Unity also adds a mesh filter, mesh renderer and collider; here the object gets only
			// a bare Renderer.
			g.AddComponent(typeof(Renderer));
			return g;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		internal virtual void Added()
		{
		}

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(string type)
		{
			return gameObject.GetComponent(type);
		}

		public Component GetComponentInChildren(Type type)
		{
			return gameObject.GetComponentInChildren(type);
		}

		public void SendMessage(string methodName)
		{
			gameObject.SendMessage(methodName);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		/// <summary>Runs the coroutine at once up to its first yield, then a step a frame.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine();
			c.owner = this;
			c.routine = routine;
			if (routine.MoveNext())
			{
				PlayerLoop.coroutines.Add(c);
			}
			return c;
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
	}

	/// <summary>Every transform is a RectTransform, so both casts work.</summary>
	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 position;
		public Vector3 eulerAngles;

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value); }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public void SetParent(Transform newParent)
		{
			SetParent(newParent, true);
		}

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			// worldPositionStays is ignored and position is never adjusted, whereas Unity
			// recomputes the local position when it is true.
			if (parentTransform != null)
			{
				parentTransform.children.Remove(this);
			}
			parentTransform = newParent;
			if (newParent != null)
			{
				newParent.children.Add(this);
			}
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void SetAsLastSibling()
		{
			if (parentTransform != null)
			{
				parentTransform.children.Remove(this);
				parentTransform.children.Add(this);
			}
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
		public Vector2 sizeDelta;
	}

	/// <summary>
	/// The player loop that the host calls: a frame advances time, wakes and starts new scripts,
	/// runs Update, coroutines and OnGUI, then the deferred destroys and a requested level load.
	/// </summary>
	public static class PlayerLoop
	{
		internal static List<Object> toDestroy = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		public static int frameCount;
		public static int levelToLoad = -1;
		static bool building;

		/// <summary>The host's scene builder, called with the level's index when a level loads.</summary>
		public static Action<int> loadLevel;

		public static void Reset()
		{
			foreach (GameObject g in GameObject.all)
			{
				g.destroyed = true;
			}
			GameObject.all.Clear();
			toDestroy.Clear();
			coroutines.Clear();
			frameCount = 0;
			levelToLoad = -1;
			Time.time = 0;
			Input.Reset();
			GUI.changed = false;
			EventSystems.EventSystem.current = new EventSystems.EventSystem();
		}

		public static void Frame()
		{
			Time.time += Time.deltaTime;
			frameCount++;
			Input.NextFrame();
			List<MonoBehaviour> scripts;
			bool woke;
			// Scripts made while others wake or start are woken and started in the same frame; the
			// last pass wakes nothing, so its list is the frame's.
			do
			{
				woke = false;
				scripts = Scripts();
				foreach (MonoBehaviour mb in scripts)
				{
					if (!mb.awoken && mb.gameObject.activeInHierarchy)
					{
						woke = true;
						mb.awoken = true;
						Call(mb, "Awake");
						if (mb.enabled)
						{
							Call(mb, "OnEnable");
						}
					}
				}
				foreach (MonoBehaviour mb in Running(scripts))
				{
					if (!mb.started)
					{
						woke = true;
						mb.started = true;
						Call(mb, "Start");
					}
				}
			}
			while (woke);
			foreach (MonoBehaviour mb in Running(scripts))
			{
				Call(mb, "Update");
			}
			foreach (Coroutine c in coroutines.ToArray())
			{
				// Whatever a coroutine yields, such as WaitForSeconds, it resumes on the next
				// frame here, while Unity holds it until that wait ends.
				if (!c.owner || !c.owner.gameObject.activeInHierarchy || !c.routine.MoveNext())
				{
					coroutines.Remove(c);
				}
			}
			foreach (MonoBehaviour mb in Running(scripts))
			{
				GUI.changed = false;
				// Unity can call OnGUI several times a frame, once per GUI event; here it runs
				// once a frame, after Update and coroutines.
				Call(mb, "OnGUI");
			}
			foreach (Object o in toDestroy.ToArray())
			{
				DestroyNow(o);
			}
			toDestroy.Clear();
			if (levelToLoad >= 0)
			{
				int level = levelToLoad;
				foreach (GameObject g in GameObject.all.ToArray())
				{
					DestroyNow(g);
				}
				coroutines.Clear();
				levelToLoad = -1;
				Application.loadedLevel = level;
				building = true;
				loadLevel(level);
				building = false;
			}
		}

		/// <summary>Runs frames for that much game time.</summary>
		public static void Run(float seconds)
		{
			float end = Time.time + seconds - Time.deltaTime / 2;
			while (Time.time < end)
			{
				Frame();
			}
		}

		static List<MonoBehaviour> Scripts()
		{
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach (GameObject g in GameObject.all.ToArray())
			{
				foreach (Component c in g.components)
				{
					if (c is MonoBehaviour mb)
					{
						scripts.Add(mb);
					}
				}
			}
			return scripts;
		}

		static IEnumerable<MonoBehaviour> Running(List<MonoBehaviour> scripts)
		{
			foreach (MonoBehaviour mb in scripts)
			{
				if (mb.awoken && mb.enabled && mb && mb.gameObject.activeInHierarchy)
				{
					yield return mb;
				}
			}
		}

		static void DestroyNow(Object o)
		{
			GameObject g = o as GameObject;
			if (o.destroyed)
			{
				return;
			}
			if ((object)g == null)
			{
				Component c = (Component)o;
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			g.transform.SetParent(null);
			foreach (Transform child in g.transform.children.ToArray())
			{
				DestroyNow(child.gameObject);
			}
			g.destroyed = true;
			foreach (Component c in g.components)
			{
				c.destroyed = true;
			}
			GameObject.all.Remove(g);
		}

		/// <summary>Calls a script's method that takes no arguments, if it has one, as the engine does.</summary>
		public static void Call(MonoBehaviour mb, string methodName)
		{
			string key = mb.GetType().FullName + "." + methodName;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				m = mb.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				methods[key] = m;
			}
			if (m == null)
			{
				return;
			}
			try
			{
				object result = m.Invoke(mb, null);
				if (result is IEnumerator routine)
				{
					mb.StartCoroutine(routine);
				}
			}
			catch (TargetInvocationException e)
			{
				Debug.Log(e.InnerException);
			}
		}

		/// <summary>Prints a new text that an active object shows.</summary>
		internal static void ShowText(Component shownBy, string old, string text)
		{
			if (text != old && shownBy.gameObject.activeInHierarchy)
			{
				Show(shownBy.name + ": " + text);
			}
		}

		/// <summary>The plain renderer: prints what the screen would show, once the game runs.</summary>
		internal static void Show(string line)
		{
			if (frameCount > 0 && !building)
			{
				Console.WriteLine(line);
			}
		}
	}
}
