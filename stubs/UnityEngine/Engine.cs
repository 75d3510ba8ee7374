// Stand-in for the Unity engine's runtime (the frame loop, level loading, Time, Input, Screen,
// Application, PlayerPrefs, Debug, GUI, QualitySettings): a plain replacement with only the members
// that the game's scripts call, not the real engine. Engine is the host's side of it: the example
// registers levels, sets input and contacts, and runs frames through it; nothing here reads a device.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>One frame is 1/60 s of real time.</summary>
		const float FrameTime = 1 / 60f;

		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static int loadedLevel = -1;
		static readonly List<KeyValuePair<string, Action>> levels = new List<KeyValuePair<string, Action>>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<GameObject[]> contacts = new List<GameObject[]>();
		static List<Component> toAwake = new List<Component>();
		static bool building, inFrame;
		static int frameCount;
		static string pendingLevel;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float wait;
			public int frame;
		}

		/// <summary>Every object of the loaded level, the inactive ones too.</summary>
		public static IEnumerable<GameObject> Objects { get { return scene; } }

		public static void AddLevel(string name, Action build) { levels.Add(new KeyValuePair<string, Action>(name, build)); }
		public static void NameLayer(int layer, string name) { LayerMask.names[layer] = name; }

		/// <summary>Takes an object and its children out of the scene, to be instantiated.</summary>
		public static void MakePrefab(GameObject prefab)
		{
			foreach (GameObject g in prefab.Tree())
			{
				g.inScene = false;
				scene.Remove(g);
			}
		}

		public static void Press(string name) { Input.held.Add(name); Input.down.Add(name); }
		public static void Release(string name) { Input.held.Remove(name); Input.up.Add(name); }
		public static void SetAxis(string name, float value) { Input.axes[name] = value; }
		public static void SetJoysticks(params string[] names) { Input.joysticks = names; }

		public static void ResetInput()
		{
			Input.held.Clear(); Input.down.Clear(); Input.up.Clear(); Input.axes.Clear();
			Input.joysticks = new string[0];
		}

		/// <summary>Starts a trigger contact: OnTriggerEnter now, OnTriggerStay at every physics step.</summary>
		public static void Enter(GameObject a, GameObject b)
		{
			contacts.Add(new[] { a, b });
			Touch(a, b, "OnTriggerEnter");
		}

		public static void Exit(GameObject a, GameObject b)
		{
			contacts.RemoveAll(p => p.Contains(a) && p.Contains(b));
			Touch(a, b, "OnTriggerExit");
		}

		/// <summary>A collision between the two: OnCollisionEnter once on each side.</summary>
		public static void Hit(GameObject a, GameObject b)
		{
			if (!Touching(a, b)) return;
			Vector3 v = Velocity(a) - Velocity(b);
			Send(a, "OnCollisionEnter", new Collision { collider = b.GetComponent<Collider>(), gameObject = b, relativeVelocity = v });
			Send(b, "OnCollisionEnter", new Collision { collider = a.GetComponent<Collider>(), gameObject = a, relativeVelocity = -v });
		}

		static Vector3 Velocity(GameObject g)
		{
			Rigidbody r = g.GetComponent<Rigidbody>();
			return r == null ? Vector3.zero : r.velocity;
		}

		static bool Touching(GameObject a, GameObject b)
		{
			return a.alive && b.alive && a.activeInHierarchy && b.activeInHierarchy && !Physics.Ignores(a.layer, b.layer);
		}

		static void Touch(GameObject a, GameObject b, string message)
		{
			if (!Touching(a, b)) return;
			Send(a, message, b.GetComponent<Collider>());
			Send(b, message, a.GetComponent<Collider>());
		}

		static void Send(GameObject g, string message, object value)
		{
			foreach (Component c in g.components.ToList())
				if (Active(c)) Call(c, message, value);
		}

		/// <summary>Calls a script's method by name, with the value when it takes a parameter. An
		/// exception is logged and the frame goes on, as in the engine.</summary>
		internal static bool Call(Component c, string method, object value = null)
		{
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return false;
			try
			{
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (Exception e)
			{
				Exception inner = e is TargetInvocationException ? e.InnerException : e;
				Console.WriteLine(inner.GetType().Name + ": " + inner.Message + "\n" + inner.StackTrace);
			}
			return true;
		}

		static bool Active(Component c)
		{
			return c.alive && c.gameObject.inScene && c.gameObject.activeInHierarchy;
		}

		/// <summary>
		/// Awake is called on any component in the scene, whether or not its object is active,
		/// unlike Unity, which waits until an inactive object is first activated.
		/// </summary>
		internal static void Added(Component c)
		{
			if (building) toAwake.Add(c);
			else if (c.gameObject.inScene) Call(c, "Awake");
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			GameObject source = original as GameObject;
			if (source == null)
			{
				Object copy = original.Copy();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CopyTree(source, null, map);
			// Serialized (public) fields are copied, and a reference into the cloned hierarchy points at the clone's own object.
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (!(pair.Key is Component) || pair.Key is Transform) continue;
				// Only public fields are copied, unlike Unity, which also copies private fields
				// marked SerializeField.
				foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					object v = f.GetValue(pair.Key);
					Object o = v as Object;
					f.SetValue(pair.Value, o != null && map.ContainsKey(o) ? map[o] : v);
				}
			}
			root.name = source.name + "(Clone)";
			if (position != null)
			{
				root.transform.position = position.Value;
				root.transform.rotation = rotation;
			}
			foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform)).ToList()) Added(c);
			return root;
		}

		static GameObject CopyTree(GameObject g, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(g.name) { tag = g.tag, layer = g.layer, activeSelf = g.activeSelf };
			map[g] = copy;
			map[g.transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = g.transform.localPosition;
			copy.transform.localRotation = g.transform.localRotation;
			copy.transform.localScale = g.transform.localScale;
			foreach (Component c in g.components.Where(c => !(c is Transform)))
			{
				Component n = (Component)Activator.CreateInstance(c.GetType());
				copy.Attach(n);
				map[c] = n;
			}
			foreach (Transform child in g.transform.children.ToList()) CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		internal static void Load(int index)
		{
			if (index >= 0 && index < levels.Count) Load(levels[index].Key);
			else Console.WriteLine("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
		}

		/// <summary>Replaces the scene's objects with the level's; inside a frame, at its end.</summary>
		internal static void Load(string name)
		{
			int index = levels.FindIndex(l => l.Key == name);
			if (index < 0)
			{
				Console.WriteLine("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			if (inFrame)
			{
				pendingLevel = name;
				return;
			}
			foreach (GameObject g in scene) g.destroyed = true;
			scene.Clear(); routines.Clear(); contacts.Clear(); destroyQueue.Clear();
			loadedLevel = index;
			Console.WriteLine("Loaded level " + name);
			building = true;
			try { levels[index].Value(); }
			finally { building = false; }
			List<Component> awake = toAwake;
			toAwake = new List<Component>();
			foreach (Component c in awake)
				if (c.gameObject.inScene) Call(c, "Awake");
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			if (Step(r)) routines.Add(r);
		}

		static bool Step(Routine r)
		{
			if (!r.body.MoveNext()) return false;
			WaitForSeconds w = r.body.Current as WaitForSeconds;
			// Any other yielded value, a nested coroutine included, waits a single frame, unlike
			// Unity, which waits for a nested coroutine to finish.
			r.wait = w == null ? 0 : w.seconds;
			r.frame = frameCount;
			return true;
		}

		/// <summary>Runs one frame: Start where due, FixedUpdate and the physics step (unless time is
		/// stopped), Update, coroutines, OnGUI; then destroys and a level load take effect.</summary>
		public static void Frame()
		{
			inFrame = true;
			frameCount++;
			// Every frame counts as 1/60 s times timeScale, whatever real time has passed, unlike
			// Unity, which measures each frame.
			Time.deltaTime = FrameTime * Time.timeScale;
			foreach (Component c in Live())
			{
				if (c.started || !Active(c)) continue;
				c.started = true;
				Call(c, "Start");
			}
			if (Time.deltaTime != 0)
			{
				// FixedUpdate runs exactly once per frame here, unlike Unity, which runs it on its
				// own fixed step, zero or several times a frame.
				Each("FixedUpdate");
				foreach (GameObject[] pair in contacts.ToList()) Touch(pair[0], pair[1], "OnTriggerStay");
			}
			Each("Update");
			foreach (Routine r in routines.ToList())
			{
				if (r.frame == frameCount) continue;
				if (r.owner && r.wait > 0 && (r.wait -= Time.deltaTime) > 0) continue;
				if (!r.owner || !Step(r)) routines.Remove(r);
			}
			// OnGUI runs once per frame, unlike Unity, which can call it several times a frame,
			// once per GUI event.
			Each("OnGUI");
			Input.down.Clear();
			Input.up.Clear();
			foreach (Object o in destroyQueue.ToList())
			{
				GameObject g = o as GameObject;
				Component c = o as Component;
				if (g != null)
				{
					foreach (GameObject d in g.Tree().ToList())
					{
						d.destroyed = true;
						scene.Remove(d);
					}
					g.transform.parent = null;
				}
				else if (c != null)
				{
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				}
			}
			destroyQueue.Clear();
			contacts.RemoveAll(p => !p[0] || !p[1]);
			inFrame = false;
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				Load(level);
			}
		}

		static List<Component> Live() { return scene.ToList().SelectMany(g => g.components.ToList()).ToList(); }

		static void Each(string method)
		{
			foreach (Component c in Live())
				if (c.started && Active(c)) Call(c, method);
		}
	}

	public static class Time
	{
		/// <summary>The frame's time, scaled by timeScale.</summary>
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Screen
	{
		public static bool lockCursor;
		public static bool showCursor = true;
	}

	public static class Input
	{
		internal static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static string[] joysticks = new string[0];

		/// <summary>
		/// An unknown button name just gives false, unlike Unity, which throws for a button that is
		/// not set up.
		/// </summary>
		public static bool GetButton(string buttonName) { return held.Contains(buttonName); }
		public static bool GetButtonDown(string buttonName) { return down.Contains(buttonName); }
		public static bool GetButtonUp(string buttonName) { return up.Contains(buttonName); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key.ToString()); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key.ToString()); }
		public static bool GetMouseButton(int button) { return held.Contains("Mouse" + button); }
		public static bool GetMouseButtonDown(int button) { return down.Contains("Mouse" + button); }

		public static float GetAxis(string axisName)
		{
			float v;
			// The set value is returned as it is, and an unknown axis gives 0. Unity smooths
			// keyboard and joystick axes and throws for an axis that is not set up. GetAxisRaw
			// below is the same call.
			return axes.TryGetValue(axisName, out v) ? v : 0;
		}

		public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
		public static string[] GetJoystickNames() { return joysticks; }
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static float GetFloat(string key, float defaultValue) { object v; return prefs.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class GUI
	{
		/// <summary>Prints the label's text.</summary>
		public static void Label(Rect position, string text) { Console.WriteLine(text); }
	}

	public static class QualitySettings
	{
		static int level;

		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = index; }
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, LinuxPlayer }

	public static class Application
	{
		/// <summary>The machine's own; the host or a test may set another.</summary>
		public static RuntimePlatform platform = OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer
			: OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : RuntimePlatform.LinuxPlayer;

		public static int loadedLevel { get { return Engine.loadedLevel; } }
		public static void LoadLevel(string name) { Engine.Load(name); }
		public static void LoadLevel(int index) { Engine.Load(index); }

		/// <summary>Prints the address and opens nothing.</summary>
		public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>
	/// Only these keys exist, numbered from 0 in this order rather than with Unity's values.
	/// </summary>
	public enum KeyCode { Return, A, E, Q, JoystickButton0, JoystickButton4, JoystickButton5, JoystickButton13, JoystickButton14, JoystickButton16 }

	public class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The types are dropped, so nothing here can add the required components, which Unity adds
		/// along with the script.
		/// </summary>
		public RequireComponent(params Type[] types) { }
	}
}
