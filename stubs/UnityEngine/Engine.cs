// Plain stand-in for the Unity 4 engine: the engine's services and components that the scripts
// call. Physics and rendering are not rebuilt; drawing, sound and links are recorded for the host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { Escape }
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
	public enum ScreenOrientation { Portrait, LandscapeLeft }
	public enum RuntimePlatform { Android }
	public enum RigidbodyInterpolation { None, Interpolate }

	public static class Time
	{
		public static float time, deltaTime, timeScale = 1;
	}

	public static class Debug
	{
		public static void Log (object message) { Host.Record("log " + message); }
	}

	public static class Application
	{
		public static int loadedLevel;
		public static string loadedLevelName = string.Empty;
		/// <summary>
		/// Always Android in this stub; Unity reports the platform it runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static void LoadLevel (string name) { Host.pendingLevel = name; }
		public static void LoadLevel (int index) { Host.pendingLevel = Host.scenes[index]; }
		public static void OpenURL (string url) { Host.Record("url " + url); }
		public static void Quit () { Host.Record("quit"); }
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static bool HasKey (string key) { return prefs.ContainsKey(key); }
		public static int GetInt (string key) { return prefs.TryGetValue(key, out object v) && v is int ? (int)v : 0; }
		public static string GetString (string key) { return prefs.TryGetValue(key, out object v) ? v as string ?? string.Empty : string.Empty; }
		public static void SetInt (string key, int value) { prefs[key] = value; }
		public static void SetString (string key, string value) { prefs[key] = value; }
	}

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		internal static Vector3 tilt;
		internal static Touch[] touching = new Touch[0];
		internal static KeyCode[] down = new KeyCode[0], up = new KeyCode[0];

		public static Vector3 acceleration { get { return tilt; } }
		public static Touch[] touches { get { return touching; } }

		public static bool GetKeyDown (KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp (KeyCode key) { return up.Contains(key); }
	}

	public static class Screen
	{
		public static int width = 1280, height = 800;
		public static ScreenOrientation orientation;
	}

	public class GUIStyle
	{
		public string name = string.Empty;
	}

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles = new GUIStyle[0];
	}

	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, Vector3.one);

		static Rect OnScreen (Rect r)
		{
			Vector3 min = matrix.MultiplyPoint(new Vector3(r.x, r.y, 0));
			Vector3 max = matrix.MultiplyPoint(new Vector3(r.x + r.width, r.y + r.height, 0));
			return new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
		}

		static string Place (Rect onScreen) { return "(" + onScreen.x + ", " + onScreen.y + ")"; }

		public static bool Button (Rect r, string text, GUIStyle style)
		{
			Rect onScreen = OnScreen(r);
			Host.drawn.Add("[" + style.name + text + "] " + Place(onScreen));
			int i = Host.taps.FindIndex(onScreen.Contains);
			if (i < 0)
				return false;
			Host.taps.RemoveAt(i);
			Host.Record("tap " + style.name);
			return true;
		}

		public static void Label (Rect r, string text, GUIStyle style) { Host.drawn.Add("\"" + text + "\" " + Place(OnScreen(r))); }

		public static void DrawTexture (Rect r, Texture image, ScaleMode scaleMode = ScaleMode.StretchToFill, bool alphaBlend = true, float imageAspect = 0)
		{
			Host.drawn.Add("<" + image.name + "> " + Place(OnScreen(r)));
		}
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class AudioClip : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c); }
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool mute;

		/// <summary>
		/// Only records the clip's name and plays nothing, unlike Unity.
		/// </summary>
		public void Play () { Host.Record("play " + clip.name); }

		public void PlayOneShot (AudioClip clip, float volumeScale = 1) { Host.Record("play once " + clip.name); }
	}

	public class Animation : Behaviour
	{
		string playing;
		float startedAt;

		/// <summary>
		/// In this stub any clip counts as playing for one second after Play; Unity goes by the
		/// clip's length.
		/// </summary>
		public bool isPlaying { get { return playing != null && Time.time < startedAt + 1; } }
		public bool IsPlaying (string name) { return isPlaying && playing == name; }

		public bool Play (string name = "default")
		{
			playing = name;
			startedAt = Time.time;
			Host.Record("animation " + name);
			return true;
		}

		public void CrossFade (string name, float fadeLength = 0.3f) { Play(name); }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, centerOfMass;
		public bool isKinematic;
		public float angularDrag;
		public RigidbodyInterpolation interpolation;

		/// <summary>
		/// Does nothing here; Unity applies the torque to the body.
		/// </summary>
		public void AddRelativeTorque (Vector3 torque) { }
	}

	public class Collider : Component { }

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public struct WheelHit { }

	public class WheelCollider : Collider
	{
		public Vector3 center;
		public float motorTorque, steerAngle, rpm, radius = 0.5f, suspensionDistance = 0.1f;
		/// <summary>
		/// Always false in this stub; Unity reports contact with the ground.
		/// </summary>
		public bool isGrounded { get { return false; } }

		public bool GetGroundHit (out WheelHit hit)
		{
			hit = new WheelHit();
			return false;
		}
	}

	public static class Physics
	{
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			// Always false in this stub; Unity tests the ray against the scene's colliders.
			return false;
		}
	}

	public class AndroidJavaObject
	{
		// The Android plugins that stand-ins here take the place of, by their Java class.
		static readonly Dictionary<string, Type> plugins = new Dictionary<string, Type> { { "com.example.googleplayplugin.playads", typeof(playads) } };
		readonly object plugin;

		public AndroidJavaObject (string className, params object[] args) { plugin = Activator.CreateInstance(plugins[className], args); }

		public void Call (string methodName, params object[] args) { Call<object>(methodName, args); }

		public T Call<T> (string methodName, params object[] args)
		{
			return (T)plugin.GetType().GetMethod(methodName).Invoke(plugin, args);
		}
	}
}
