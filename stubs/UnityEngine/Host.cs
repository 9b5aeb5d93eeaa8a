// Plain stand-in for the Unity 4 engine: the host side, through which a program plays the engine's
// part. It registers scene builders, loads scenes, runs frames in Unity's order, queues taps and
// keys, and keeps what was drawn and what happened so that it can be printed or checked.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Host
	{
		public const float FrameTime = 1 / 30f;
		public static readonly List<string> drawn = new List<string>(), events = new List<string>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> built = new List<Component>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Vector2> taps = new List<Vector2>();
		internal static readonly List<string> scenes = new List<string>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static List<KeyCode> pressed = new List<KeyCode>();
		internal static bool building;
		internal static string pendingLevel;

		public static void Register (string scene, Action builder)
		{
			if (!scenes.Contains(scene))
				scenes.Add(scene);
			builders[scene] = builder;
		}

		/// <summary>Clears every object, saved pref, clock and input, for a fresh start.</summary>
		public static void Reset ()
		{
			foreach (GameObject o in objects.ToArray())
				Object.Destroy(o);
			coroutines.Clear();
			PlayerPrefs.prefs.Clear();
			drawn.Clear();
			events.Clear();
			taps.Clear();
			pressed.Clear();
			Input.down = Input.up = new KeyCode[0];
			Input.touching = new Touch[0];
			Input.tilt = Vector3.zero;
			Time.time = 0;
			Application.loadedLevelName = string.Empty;
			Time.timeScale = 1;
			AudioListener.pause = false;
			RenderSettings.skybox = null;
			Random.random = new System.Random(0);
			pendingLevel = null;
		}

		/// <summary>Loads a scene now, as Application.LoadLevel does at the end of a frame.</summary>
		public static void Load (string scene)
		{
			pendingLevel = null;
			bool first = Application.loadedLevelName == string.Empty;
			foreach (GameObject o in objects.Where(o => !o.keep).ToArray())
				Object.Destroy(o);
			if (!scenes.Contains(scene))
				scenes.Add(scene);
			Application.loadedLevel = scenes.IndexOf(scene);
			Application.loadedLevelName = scene;
			Record("load " + scene);
			building = true;
			if (builders.TryGetValue(scene, out Action build))
				build();
			building = false;
			Component[] woken = built.ToArray();
			built.Clear();
			foreach (Component c in woken)
				Wake(c);
			foreach (Component c in first ? new Component[0] : Live())
				Call(c, "OnLevelWasLoaded", Application.loadedLevel);
		}

		public static void Tap (Rect r) { taps.Add(new Vector2(r.x + r.width / 2, r.y + r.height / 2)); }

		/// <summary>The key goes down in the next frame and up in the one after.</summary>
		public static void Press (KeyCode key) { pressed.Add(key); }

		/// <summary>The device's tilt and the fingers on the screen, from the next frame on.</summary>
		public static void Tilt (Vector3 acceleration) { Input.tilt = acceleration; }
		public static void Touch (params Vector2[] positions) { Input.touching = positions.Select(p => new Touch { position = p }).ToArray(); }

		public static void Seconds (float seconds) { Frames((int)Math.Ceiling(seconds / FrameTime)); }

		public static void Frames (int count)
		{
			for (int i = 0; i < count; i++)
				Frame();
		}

		static void Frame ()
		{
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.up = Input.down;
			Input.down = pressed.ToArray();
			pressed.Clear();
			foreach (MonoBehaviour b in Live().OfType<MonoBehaviour>())
				if (!b.started && b.enabled && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					Call(b, "Start", null);
				}
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.owner || !c.owner.gameObject.activeInHierarchy)
					coroutines.Remove(c);
				else if (Time.time >= c.wakeAt && !Step(c))
					coroutines.Remove(c);
			if (Time.timeScale > 0)
				Run("FixedUpdate");
			Run("Update");
			Run("LateUpdate");
			drawn.Clear();
			Run("OnGUI");
			taps.Clear();
			if (pendingLevel != null)
				Load(pendingLevel);
		}

		static void Run (string message)
		{
			foreach (MonoBehaviour b in Live().OfType<MonoBehaviour>())
				if (b.started && b.enabled && b.gameObject.activeInHierarchy)
					Call(b, message, null);
		}

		static Component[] Live ()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToArray();
		}

		internal static void Wake (Component c)
		{
			Call(c, "Awake", null);
			if (c.gameObject.activeInHierarchy && (!(c is Behaviour) || ((Behaviour)c).enabled))
				Call(c, "OnEnable", null);
		}

		/// <summary>Runs a coroutine up to its next yield; false once it has ended.</summary>
		internal static bool Step (Coroutine c)
		{
			if (!c.routine.MoveNext())
				return false;
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.wakeAt = wait == null ? 0 : Time.time + wait.seconds;
			return true;
		}

		internal static bool Call (Component c, string method, object value)
		{
			if (!methods.TryGetValue((c.GetType(), method), out MethodInfo m))
				methods[(c.GetType(), method)] = m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == method);
			if (m == null)
				return false;
			try
			{
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}

		internal static void Remove (GameObject o)
		{
			objects.Remove(o);
			foreach (Component c in o.components)
				c.destroyed = true;
			foreach (Transform child in o.transform.children.ToArray())
				Object.Destroy(child.gameObject);
		}

		public static void Record (string line)
		{
			events.Add(line);
		}
	}
}
