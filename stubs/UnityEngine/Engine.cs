// Stand-in for the Unity engine's runtime: the frame loop, scene loads, time, saved preferences and the log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	// The host side of the engine: scene builders by name, one frame at a time, and the objects of the scene.
	public static class Host {
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action> ();
		public static string Scene { get; private set; }
		public static bool Quit { get; internal set; }
		public static IEnumerable<GameObject> Objects => objects;
		public static bool Busy => starting.Count > 0 || next != null;

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Component> starting = new List<Component> ();
		internal static readonly List<Routine> routines = new List<Routine> ();
		internal static string next;
		internal static float frameTime;

		internal class Routine {
			public MonoBehaviour owner;
			public string name;
			public IEnumerator body;
			public float wait;
			public bool stopped;

			public void Step () {
				if (!body.MoveNext ()) {
					stopped = true;
				}
				wait = (body.Current as WaitForSeconds)?.seconds ?? 0;
			}
		}

		// Destroys every object, kept ones too, and clears time, volume and queues, as a fresh start of the engine.
		public static void Reset () {
			objects.ToList ().ForEach (Object.Destroy);
			starting.Clear ();
			routines.Clear ();
			next = Scene = null;
			Quit = false;
			Time.timeScale = 1;
			AudioListener.volume = 1;
		}

		public static void Frame (float seconds) {
			frameTime = seconds;
			Component[] created = starting.ToArray ();
			starting.Clear ();
			foreach (Component c in created.Where (c => c)) {
				// Awake runs only at the next Frame here, while Unity calls it as soon as the
				// object is created.
				c.Call ("Awake");
			}
			foreach (Component c in created.Where (c => c && (!(c is Behaviour b) || b.enabled))) {
				c.Call ("Start");
			}
			Send ("Update");
			foreach (Routine r in routines.ToArray ()) {
				if (!r.stopped && r.owner && (r.wait -= Time.deltaTime) <= 0.001f) {
					r.Step ();
				}
			}
			routines.RemoveAll (r => r.stopped || !r.owner);
			Send ("LateUpdate");
			if (next != null) {
				Scene = next;
				next = null;
				objects.Where (go => !go.kept).ToList ().ForEach (Object.Destroy);
				Scenes [Scene] ();
			}
		}

		static void Send (string message) {
			// Only each object's own active flag is checked here; Unity also skips objects whose
			// parent is inactive.
			foreach (MonoBehaviour b in objects.Where (go => go.activeSelf).SelectMany (go => go.components).OfType<MonoBehaviour> ().ToArray ()) {
				if (b && b.enabled && !starting.Contains (b)) {
					b.Call (message);
				}
			}
		}
	}

	public static class Application {
		// The load is queued and done at the end of the frame, as the engine does.
		public static void LoadLevel (string name) { Host.next = name; }

		/// <summary>
		/// This stub only sets a flag and nothing exits, unlike Unity, which closes the running
		/// player.
		/// </summary>
		public static void Quit () { Host.Quit = true; }

		public static void OpenURL (string url) { Console.WriteLine ("open " + url); }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime => Host.frameTime * timeScale;
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	// Kept in PlayerPrefs.txt in the working folder, one key=value a line, so a second start keeps them.
	public static class PlayerPrefs {
		const string FileName = "PlayerPrefs.txt";
		static readonly Dictionary<string, string> prefs = File.Exists (FileName) ? File.ReadAllLines (FileName).Select (l => l.Split ('=', 2)).ToDictionary (p => p [0], p => p [1]) : new Dictionary<string, string> ();

		public static int GetInt (string key) => int.TryParse (GetString (key), out int value) ? value : 0;

		public static float GetFloat (string key) => float.TryParse (GetString (key), NumberStyles.Float, CultureInfo.InvariantCulture, out float value) ? value : 0;

		public static string GetString (string key) => prefs.TryGetValue (key, out string value) ? value : "";

		public static void SetInt (string key, int value) { SetString (key, value.ToString (CultureInfo.InvariantCulture)); }

		public static void SetFloat (string key, float value) { SetString (key, value.ToString (CultureInfo.InvariantCulture)); }

		public static void SetString (string key, string value) {
			prefs [key] = value;
			// The file is rewritten on every set here, while Unity writes saved preferences only
			// on PlayerPrefs.Save or on quitting.
			File.WriteAllLines (FileName, prefs.Select (p => p.Key + "=" + p.Value));
		}

		public static void DeleteAll () {
			prefs.Clear ();
			File.Delete (FileName);
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static float Distance (Vector3 a, Vector3 b) => MathF.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
	}

	// Holds the angles about each axis in degrees.
	public struct Quaternion {
		public float x, y, z;
		public static Quaternion identity => new Quaternion ();
	}

	public struct Rect {
		public float width, height;
	}

	public static class Mathf {
		public static float Max (float a, float b) => Math.Max (a, b);

		public static float Lerp (float a, float b, float t) => a + (b - a) * Math.Clamp (t, 0, 1);
	}
}
