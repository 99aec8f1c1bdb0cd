// Stand-in for the Unity engine's player loop (UnityEngine): the scene, its frames, scene loading,
// time, saved preferences, the log and the screen. Engine is the part the host program drives.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly List<GameObject> doomed = new List<GameObject> ();
		internal static string levelToLoad;
		internal static string click;

		/// <summary>The builders of the scenes, by the names Application.LoadLevel takes.</summary>
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();

		/// <summary>Every object of the scene, active or not, in the order they were made.</summary>
		public static IReadOnlyList<GameObject> Objects => objects;

		/// <summary>Takes the object and its children out of the scene, to be copied by Instantiate.</summary>
		public static GameObject Prefab (GameObject original)
		{
			foreach (GameObject o in Tree (original)) {
				Remove (o);
			}
			return original;
		}

		/// <summary>Presses the on-screen button of that label in the next frame.</summary>
		public static void Click (string label) => click = label;

		/// <summary>Ends the scene and builds the one of that name.</summary>
		public static void Load (string scene)
		{
			levelToLoad = null;
			Clear ();
			scenes [scene] ();
		}

		/// <summary>A new run: no scene, no saved preferences, the first frame.</summary>
		public static void Reset ()
		{
			Clear ();
			doomed.Clear ();
			PlayerPrefs.values.Clear ();
			levelToLoad = click = null;
			Time.timeScale = 1f;
			Time.frameCount = 1;
			Time.now = 0;
			Random.source = new System.Random (0);
		}

		public static void Frames (int count)
		{
			for (int i = 0; i < count; i++) {
				Frame ();
			}
		}

		public static void Frame ()
		{
			foreach (GameObject o in objects.ToArray ()) {
				Sync (o);
			}
			MonoBehaviour[] scripts = objects.SelectMany (o => o.GetComponents<MonoBehaviour> ()).ToArray ();
			foreach (MonoBehaviour s in scripts.Where (s => s.Live && !s.started)) {
				s.started = true;
				s.Send ("Start");
			}
			Send (scripts, "FixedUpdate");
			Send (scripts, "Update");
			foreach (MonoBehaviour s in scripts.Where (s => s.Live)) {
				s.Resume ();
			}
			foreach (MonoBehaviour s in scripts.Where (s => s.Live)) {
				GUI.enabled = true;
				s.Send ("OnGUI");
			}
			click = null;
			// What the renderer would do: tell each visible object the camera is about to draw it.
			Camera.current = Camera.main;
			Send (scripts.Where (s => s.gameObject.renderer is Renderer r && r.enabled), "OnWillRenderObject");
			foreach (GameObject o in doomed.SelectMany (Tree).ToArray ()) {
				Remove (o);
			}
			doomed.Clear ();
			if (levelToLoad != null) {
				Load (levelToLoad);
			}
			Time.frameCount++;
			Time.now += Time.deltaTime;
		}

		static void Send (IEnumerable<MonoBehaviour> scripts, string message)
		{
			foreach (MonoBehaviour s in scripts.Where (s => s.Live)) {
				s.Send (message);
			}
		}

		/// <summary>Sends OnEnable or OnDisable to the scripts that came alive or went out.</summary>
		internal static void Sync (GameObject o)
		{
			foreach (MonoBehaviour s in o.GetComponents<MonoBehaviour> ().Where (s => s.Live != s.alive)) {
				s.alive = !s.alive;
				s.Send (s.alive ? "OnEnable" : "OnDisable");
			}
		}

		internal static void Destroy (GameObject o) => doomed.Add (o);

		static void Clear ()
		{
			foreach (GameObject o in objects.ToArray ()) {
				Remove (o);
			}
		}

		static void Remove (GameObject o)
		{
			o.inScene = false;
			objects.Remove (o);
			Sync (o);
		}

		internal static IEnumerable<GameObject> Tree (GameObject o) => new[] { o }.Concat (o.transform.children.SelectMany (c => Tree (c.gameObject)));
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static int frameCount { get; internal set; } = 1;
		public static float deltaTime => timeScale / 60f;
		internal static double now;
	}

	public static class Application
	{
		/// <summary>The scene changes at the end of the frame.</summary>
		public static void LoadLevel (string name) => Engine.levelToLoad = name;

		/// <summary>There is no browser here: the address is logged.</summary>
		public static void OpenURL (string url) => Console.WriteLine ("OpenURL " + url);
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int> ();

		public static bool HasKey (string key) => values.ContainsKey (key);
		public static int GetInt (string key) => values.TryGetValue (key, out int value) ? value : 0;
		public static void SetInt (string key, int value) => values [key] = value;

		public static void Save ()
		{
		}
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
		public static void LogWarning (object message) => Console.WriteLine ("Warning: " + message);
	}

	public static class Screen
	{
		public static int width => 1920;
		public static int height => 1080;
	}
}
