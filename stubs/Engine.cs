// Stand-in for the Unity engine's player loop. This class is the stand-in's own API, not Unity's: the
// host (example/, tests/) boots a scene, presses keys and runs frames through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		/// <summary>
		/// The scene's objects, and those kept by DontDestroyOnLoad.
		/// </summary>
		public static List<GameObject> objects = new List<GameObject> ();
		internal static List<Object> destroying = new List<Object> ();
		internal static List<(MonoBehaviour b, string name, float due)> invokes = new List<(MonoBehaviour, string, float)> ();
		internal static List<(MonoBehaviour b, IEnumerator routine, float due)> routines = new List<(MonoBehaviour, IEnumerator, float)> ();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		internal static int levelToLoad = -1;
		static Action<int> build;

		/// <summary>
		/// Starts afresh: drops every object, invoke and coroutine, sets time back and has builder build
		/// scene n, as it will each scene that a script loads.
		/// </summary>
		public static void Boot (int n, Action<int> builder) {
			build = builder;
			objects.ToList ().ForEach (Remove);
			invokes.Clear ();
			routines.Clear ();
			destroying.Clear ();
			keys.Clear ();
			Time.time = Time.unscaledTime = 0;
			Time.timeScale = 1;
			Load (n);
		}

		static void Load (int n) {
			objects.Where (g => !g.keep).ToList ().ForEach (Remove);
			levelToLoad = -1;
			Application.loadedLevel = n;
			build (n);
		}

		static void Remove (GameObject g) {
			g.destroyed = true;
			g.components.ForEach (c => c.destroyed = true);
			g.transform.children.ToList ().ForEach (t => Remove (t.gameObject));
			g.transform.parent = null;
			objects.Remove (g);
		}

		/// <summary>
		/// The key is down in the next frame.
		/// </summary>
		public static void Press (KeyCode key) {
			keys.Add (key);
		}

		public static List<MonoBehaviour> Behaviours () {
			return objects.SelectMany (g => g.components).OfType<MonoBehaviour> ().ToList ();
		}

		/// <summary>
		/// Runs one frame of dt seconds, as Unity does: Awake, Start before a behaviour's first Update,
		/// the invokes and coroutines that are due, Update, then the ends of Destroy and LoadLevel.
		/// </summary>
		public static void Frame (float dt) {
			Time.frame = dt;
			Time.time += Time.deltaTime;
			Time.unscaledTime += dt;
			List<MonoBehaviour> all = Behaviours ();
			foreach (MonoBehaviour b in all.Where (b => !b.awoken && b.gameObject.activeInHierarchy)) {
				b.awoken = true;
				Call (b, "Awake");
			}
			foreach (MonoBehaviour b in all.Where (b => !b.started && b.isActiveAndEnabled)) {
				b.started = true;
				Call (b, "Start");
			}
			var dueInvokes = invokes.FindAll (i => !i.b || i.due <= Time.time);
			invokes.RemoveAll (dueInvokes.Contains);
			foreach (var i in dueInvokes.Where (i => i.b)) {
				Call (i.b, i.name);
			}
			var dueRoutines = routines.FindAll (r => !r.b || r.due <= Time.time);
			routines.RemoveAll (dueRoutines.Contains);
			foreach (var r in dueRoutines.Where (r => r.b)) {
				Step (r.b, r.routine);
			}
			foreach (MonoBehaviour b in all.Where (b => b.started && b.isActiveAndEnabled)) {
				Call (b, "Update");
			}
			keys.Clear ();
			destroying.OfType<GameObject> ().Where (g => g).ToList ().ForEach (Remove);
			destroying.Clear ();
			if (levelToLoad >= 0) {
				Load (levelToLoad);
			}
		}

		/// <summary>
		/// Runs a coroutine to its next yield: null waits a frame, WaitForSeconds that much scaled time.
		/// </summary>
		internal static void Step (MonoBehaviour b, IEnumerator routine) {
			if (routine.MoveNext ()) {
				routines.Add ((b, routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
			}
		}

		internal static void Send (GameObject g, string message, object value) {
			g.components.OfType<MonoBehaviour> ().ToList ().ForEach (b => Call (b, message, value));
		}

		/// <summary>
		/// Calls a message by name, private ones included; an error in a script is printed and play
		/// goes on, as in Unity.
		/// </summary>
		static void Call (MonoBehaviour b, string name, params object[] args) {
			try {
				b.GetType ().GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (b, args);
			} catch (TargetInvocationException e) {
				Console.WriteLine (e.InnerException);
			}
		}
	}
}
