// Stand-in for the Unity engine: only the members that src/, the example and the tests call, with a
// plain frame loop (Engine) in place of the engine's own. Scenes, rendering, sound and physics are
// not rebuilt: what would load, open or play is printed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public Object ()
		{
			Engine.objects.Add (this);
		}

		public static implicit operator bool (Object obj)
		{
			return !ReferenceEquals (obj, null);
		}

		public static T FindObjectOfType<T> () where T : Object
		{
			return Engine.objects.OfType<T> ().FirstOrDefault ();
		}
	}

	public class Behaviour : Object
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke (string methodName, float time)
		{
			Engine.invokes.Add (new KeyValuePair<double, Action> (Engine.time + time, () => Engine.Call (this, methodName)));
		}
	}

	public class AudioSource : Behaviour
	{
		public void Play ()
		{
			Console.WriteLine ("AudioSource.Play " + name);
		}
	}

	public class GameObject : Object
	{
		bool active = true;

		public GameObject (string name)
		{
			this.name = name;
		}

		public bool activeSelf {
			get { return active; }
		}

		public void SetActive (bool value)
		{
			active = value;
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color black {
			get { return new Color (0, 0, 0, 1); }
		}

		public static Color white {
			get { return new Color (1, 1, 1, 1); }
		}

		public override string ToString ()
		{
			return string.Format ("RGBA({0}, {1}, {2}, {3})", r, g, b, a);
		}
	}

	public enum KeyCode
	{
		Escape, Q
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
	}

	public static class Input
	{
		public static bool GetKeyDown (KeyCode key)
		{
			return Engine.keys.Contains (key);
		}
	}

	/// <summary>
	/// Saved values, kept in memory for as long as the program runs.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue = 0)
		{
			int value;
			return values.TryGetValue (key, out value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			values [key] = value;
		}

		public static void Save ()
		{
		}

		public static void DeleteAll ()
		{
			values.Clear ();
		}
	}

	public static class Application
	{
		public static string loadedLevelName = "";
		public static event Action quitting;

		public static void LoadLevel (string name)
		{
			Console.WriteLine ("Application.LoadLevel " + name);
		}

		public static void LoadLevel (int index)
		{
			Console.WriteLine ("Application.LoadLevel " + index);
		}

		public static void OpenURL (string url)
		{
			Console.WriteLine ("Application.OpenURL " + url);
		}

		public static void Quit ()
		{
			Console.WriteLine ("Application.Quit");
			if (quitting != null) {
				quitting ();
			}
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}

		public static void Break ()
		{
			Console.WriteLine ("Debug.Break");
		}
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute (string header)
		{
		}
	}

	/// <summary>
	/// The stand-in's frame loop: Awake on every new behaviour, then Start, then Update on each
	/// enabled one, then the Invokes whose game time has come; a key pressed is down for one frame.
	/// </summary>
	public static class Engine
	{
		public const float frameTime = 1f / 32;
		public static readonly List<Object> objects = new List<Object> ();
		internal static readonly List<KeyValuePair<double, Action>> invokes = new List<KeyValuePair<double, Action>> ();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour> ();
		internal static double time;

		/// <summary>
		/// Forgets the objects, pending Invokes, game time and keys; saved values stay.
		/// </summary>
		public static void NewScene ()
		{
			objects.Clear ();
			invokes.Clear ();
			keys.Clear ();
			started.Clear ();
			time = 0;
			Time.timeScale = 1;
		}

		public static void Press (KeyCode key)
		{
			keys.Add (key);
		}

		public static void Frame ()
		{
			Time.deltaTime = frameTime * Time.timeScale;
			List<MonoBehaviour> behaviours = objects.OfType<MonoBehaviour> ().ToList ();
			List<MonoBehaviour> fresh = behaviours.Where (b => !started.Contains (b)).ToList ();
			foreach (MonoBehaviour behaviour in fresh) {
				started.Add (behaviour);
				Call (behaviour, "Awake");
			}
			foreach (MonoBehaviour behaviour in fresh) {
				Call (behaviour, "Start");
			}
			foreach (MonoBehaviour behaviour in behaviours.Where (b => b.enabled)) {
				Call (behaviour, "Update");
			}
			time += Time.deltaTime;
			foreach (var pending in invokes.Where (i => i.Key <= time).OrderBy (i => i.Key).ToList ()) {
				invokes.Remove (pending);
				pending.Value ();
			}
			keys.Clear ();
		}

		/// <summary>
		/// Runs frames for the given seconds of game time.
		/// </summary>
		public static void Run (float seconds)
		{
			for (float passed = 0; passed < seconds; passed += frameTime) {
				Frame ();
			}
		}

		internal static void Call (MonoBehaviour behaviour, string methodName)
		{
			MethodInfo method = behaviour.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (method != null) {
				method.Invoke (behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Object
	{
		public string text = "";
		public Color color;
	}
}
