// Stand-in for the Unity engine (not Unity's code): the frame loop, time, input, screen, device,
// saved preferences, resources, scenes, camera and a silent audio source, written from what the
// game's scripts and the example call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Input {
		static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();
		public static float GetAxis (string name) { axes.TryGetValue (name, out float value); return value; }
		/// <summary>For the host: holds the axis at value until changed.</summary>
		public static void SetAxis (string name, float value) { axes [name] = value; }
	}

	public static class Screen {
		public static int width = 1280;
		public static int height = 720;
	}

	public enum SystemLanguage { English, Portuguese, Spanish }

	public static class Application {
		public static string lastURL;

		/// <summary>There is no browser: prints the address.</summary>
		public static void OpenURL (string url) {
			lastURL = url;
			Console.WriteLine ("open URL: " + url);
		}

		/// <summary>From the LANG environment variable.</summary>
		public static SystemLanguage systemLanguage {
			get {
				string lang = Environment.GetEnvironmentVariable ("LANG") ?? "";
				if (lang.StartsWith ("pt")) return SystemLanguage.Portuguese;
				return lang.StartsWith ("es") ? SystemLanguage.Spanish : SystemLanguage.English;
			}
		}
	}

	public static class Debug {
		public static void Log (object message) { Console.Error.WriteLine (message); }
		/// <summary>There is no renderer: draws nothing.</summary>
		public static void DrawRay (Vector3 start, Vector3 dir, Color color) { }
	}

	/// <summary>Kept in the file PLAYERPREFS_FILE names, else in the local application data folder.</summary>
	public static class PlayerPrefs {
		static string FilePath () {
			string path = Environment.GetEnvironmentVariable ("PLAYERPREFS_FILE");
			return Path.GetFullPath (path ?? Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "Lander", "playerprefs"));
		}

		static Dictionary<string, int> Read () {
			if (!File.Exists (FilePath ())) return new Dictionary<string, int> ();
			return File.ReadAllLines (FilePath ()).Select (line => line.Split ('=')).ToDictionary (pair => pair [0], pair => int.Parse (pair [1]));
		}

		public static int GetInt (string key, int defaultValue) { return Read ().TryGetValue (key, out int value) ? value : defaultValue; }

		public static void SetInt (string key, int value) {
			Dictionary<string, int> prefs = Read ();
			prefs [key] = value;
			Directory.CreateDirectory (Path.GetDirectoryName (FilePath ()));
			File.WriteAllLines (FilePath (), prefs.Select (pair => pair.Key + "=" + pair.Value));
		}
	}

	public static class Resources {
		static readonly Dictionary<string, Prefab> prefabs = new Dictionary<string, Prefab> ();
		/// <summary>For the host.</summary>
		public static void Register (Prefab prefab) { prefabs [prefab.name] = prefab; }
		public static Object Load (string name) { prefabs.TryGetValue (name, out Prefab prefab); return prefab; }
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5;
	}

	/// <summary>Blank: no sound.</summary>
	public class AudioClip : Object { }

	/// <summary>Blank: no sound.</summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public void Play () { }
		public void Stop () { }
		public void PlayOneShot (AudioClip clip) { }
	}

	/// <summary>The frame loop that the host calls, 1/60 s a frame.</summary>
	public static class PlayerLoop {
		public const float frameTime = 1f / 60;
		internal static readonly List<GameObject> destroyed = new List<GameObject> ();
		static readonly List<Routine> routines = new List<Routine> ();
		static int frameCount;

		internal class Routine {
			internal MonoBehaviour owner;
			internal IEnumerator body;
			internal float resumeAt;
			internal int frame;
		}

		/// <summary>Start, physics, Update, coroutines, LateUpdate, then destroys and scene loads.</summary>
		public static void Step () {
			frameCount++;
			Time.deltaTime = frameTime;
			Time.time += frameTime;
			foreach (MonoBehaviour behaviour in Behaviours ()) {
				if (!behaviour.started && Live (behaviour)) {
					behaviour.started = true;
					Call (behaviour, "Start", null);
				}
			}
			Physics.Step (frameTime);
			foreach (MonoBehaviour behaviour in Behaviours ()) { if (behaviour.started) Call (behaviour, "Update", null); }
			foreach (Routine routine in routines.ToArray ()) {
				if (routine.frame < frameCount && Time.time >= routine.resumeAt) Resume (routine);
			}
			foreach (MonoBehaviour behaviour in Behaviours ()) { if (behaviour.started) Call (behaviour, "LateUpdate", null); }
			EndOfFrame ();
		}

		/// <summary>Carries out the frame's destroys and scene load, with OnDestroy; the host calls it alone to load its first scene.</summary>
		public static void EndOfFrame () {
			foreach (GameObject gameObject in destroyed) Remove (gameObject);
			destroyed.Clear ();
			if (SceneManager.pending < 0) return;
			foreach (GameObject gameObject in GameObject.all.ToArray ()) Send (gameObject, "OnDestroy", null);
			GameObject.all.Clear ();
			routines.Clear ();
			Physics.Clear ();
			SceneManager.activeSceneIndex = SceneManager.pending;
			SceneManager.pending = -1;
			SceneManager.scenes [SceneManager.activeSceneIndex] ();
		}

		static void Remove (GameObject gameObject) {
			Send (gameObject, "OnDestroy", null);
			GameObject.all.Remove (gameObject);
			routines.RemoveAll (routine => routine.owner.gameObject == gameObject);
			foreach (Transform child in gameObject.transform.children.ToArray ()) Remove (child.gameObject);
			gameObject.transform.parent = null;
		}

		internal static void Resume (Routine routine) {
			routines.Remove (routine);
			if (!routine.body.MoveNext ()) return;
			routine.frame = frameCount;
			routine.resumeAt = routine.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
			routines.Add (routine);
		}

		static List<MonoBehaviour> Behaviours () {
			return GameObject.all.SelectMany (gameObject => gameObject.components).OfType<MonoBehaviour> ().ToList ();
		}

		static bool Live (MonoBehaviour behaviour) { return behaviour.enabled && behaviour.gameObject.activeInHierarchy; }

		/// <summary>Sends a message to every live script on the object, by name, private ones included.</summary>
		internal static void Send (GameObject gameObject, string message, object argument) {
			foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour> ().ToList ()) Call (behaviour, message, argument);
		}

		static void Call (MonoBehaviour behaviour, string message, object argument) {
			if (!Live (behaviour)) return;
			MethodInfo method = behaviour.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			object[] arguments = method?.GetParameters ().Length == 1 ? new[] { argument } : null;
			method?.Invoke (behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);
		}
	}
}

namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		internal static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action> ();
		internal static int pending = -1;
		public static int activeSceneIndex { get; internal set; } = -1;

		/// <summary>For the host: what builds the scene under that index.</summary>
		public static void Register (int index, Action build) { scenes [index] = build; }

		/// <summary>At the end of the frame every object goes and the scene is built.</summary>
		public static void LoadScene (int index) { pending = index; }
	}
}
