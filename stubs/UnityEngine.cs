// Stand-in for the Unity engine (UnityEngine): a plain scene of GameObjects with the members that the
// game's scripts call and no others. Nothing is rendered; Engine.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		/// <summary>
		/// False for a null or destroyed object, as `if (obj)` is in Unity.
		/// </summary>
		public static implicit operator bool (Object o) {
			return o != null && !o.destroyed;
		}

		/// <summary>
		/// The object goes at the end of the frame.
		/// </summary>
		public static void Destroy (Object obj) {
			Engine.destroying.Add (obj);
		}

		public static void DestroyObject (Object obj) {
			Destroy (obj);
		}

		public static void DontDestroyOnLoad (Object target) {
			((GameObject)target).keep = true;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal bool activeSelf = true;
		internal bool keep;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		/// <summary>
		/// An object counts as active when it and its parents are.
		/// </summary>
		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public bool active {
			set { SetActive (value); }
		}

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T AddComponent<T> () where T : Component, new () {
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return FindGameObjectsWithTag (tag).FirstOrDefault ();
		}

		public static GameObject FindWithTag (string tag) {
			return FindGameObjectWithTag (tag);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Engine.objects.Where (g => g.tag == tag && g.activeInHierarchy).ToArray ();
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;

		public bool isActiveAndEnabled {
			get { return enabled && gameObject.activeInHierarchy; }
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		/// <summary>
		/// Calls the method by name after the given seconds of scaled time.
		/// </summary>
		public void Invoke (string methodName, float time) {
			Engine.invokes.Add ((this, methodName, Time.time + time));
		}

		public void StartCoroutine (IEnumerator routine) {
			Engine.Step (this, routine);
		}

		public static void print (object message) {
			Debug.Log (message);
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		public Transform GetChild (int index) {
			return children [index];
		}

		/// <summary>
		/// Turning only shows on screen, and nothing is rendered here, so there is no facing to keep.
		/// </summary>
		public void LookAt (Transform target) {
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude {
			get { return (float)Math.Sqrt (x * x + y * y + z * z); }
		}

		public Vector3 normalized {
			get { return magnitude > 1E-05f ? this * (1 / magnitude) : new Vector3 (); }
		}

		public static float Distance (Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public override string ToString () {
			return FormattableString.Invariant ($"({x:F1}, {y:F1}, {z:F1})");
		}
	}

	public static class Time {
		public static float timeScale = 1;
		internal static float time, unscaledTime, frame;

		/// <summary>
		/// The frame's time times timeScale.
		/// </summary>
		public static float deltaTime {
			get { return frame * timeScale; }
		}
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }

		/// <summary>
		/// The scene goes at the end of this frame, and the host builds scene index in its place.
		/// </summary>
		public static void LoadLevel (int index) {
			Engine.levelToLoad = index;
		}

		/// <summary>
		/// Writes a blank image in place of the render.
		/// </summary>
		public static void CaptureScreenshot (string filename, int superSize) {
			File.WriteAllBytes (filename, Convert.FromBase64String ("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR4nGNgAAAAAgABSK+kcQAAAABJRU5ErkJggg=="));
		}
	}

	/// <summary>
	/// Kept in a plain key=value file in the working folder, so values last from one run to the next.
	/// </summary>
	public static class PlayerPrefs {
		const string file = "PlayerPrefs";
		static Dictionary<string, int> prefs;

		static Dictionary<string, int> Prefs () {
			return prefs ??= File.Exists (file) ? File.ReadAllLines (file).Select (l => l.Split ('=')).ToDictionary (p => p [0], p => int.Parse (p [1])) : new Dictionary<string, int> ();
		}

		public static int GetInt (string key) {
			Prefs ().TryGetValue (key, out int value);
			return value;
		}

		public static void SetInt (string key, int value) {
			Prefs () [key] = value;
			File.WriteAllLines (file, prefs.Select (p => p.Key + "=" + p.Value));
		}

		public static void DeleteAll () {
			Prefs ().Clear ();
			File.Delete (file);
		}
	}

	public enum KeyCode {
		Return,
		Escape,
		RightArrow,
		LeftArrow
	}

	public static class Input {
		/// <summary>
		/// True in the frame for which the host pressed the key.
		/// </summary>
		public static bool GetKeyDown (KeyCode key) {
			return Engine.keys.Contains (key);
		}
	}

	public static class Screen {
		public static int width = 800, height = 480;
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public static class Resources {
		/// <summary>
		/// An AudioClip for the WAV of that name in the Resources folder beside the program, its length
		/// read from the file; null when there is none.
		/// </summary>
		public static Object Load (string path) {
			string file = Path.Combine (AppContext.BaseDirectory, "Resources", path + ".wav");
			if (!File.Exists (file)) {
				return null;
			}
			byte[] b = File.ReadAllBytes (file);
			float bytesPerSecond = 0;
			for (int i = 12; i + 8 <= b.Length; i += 8 + BitConverter.ToInt32 (b, i + 4)) {
				string chunk = Encoding.ASCII.GetString (b, i, 4);
				if (chunk == "fmt ") {
					bytesPerSecond = BitConverter.ToInt32 (b, i + 16);
				} else if (chunk == "data") {
					return new AudioClip { name = path, length = BitConverter.ToInt32 (b, i + 4) / bytesPerSecond };
				}
			}
			return null;
		}
	}

	public class AudioClip : Object {
		public float length;
	}

	public class AudioSource : Behaviour {
		float end;

		/// <summary>
		/// A clip plays for its length in real time.
		/// </summary>
		public bool isPlaying {
			get { return Time.unscaledTime < end; }
		}

		public void PlayOneShot (AudioClip clip) {
			end = Time.unscaledTime + clip.length;
			Debug.Log ("(sound) " + clip.name);
		}
	}

	public class Animation : Behaviour {
		public string playing;

		public void Play (string animation) {
			playing = animation;
		}

		public bool IsPlaying (string name) {
			return playing == name;
		}
	}

	public class Animator : Behaviour {
		Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value) {
			bools [name] = value;
		}

		public bool GetBool (string name) {
			bools.TryGetValue (name, out bool value);
			return value;
		}
	}

	public class Collider : Behaviour {
		public float radius = 0.5f;
	}

	public class SphereCollider : Collider {
	}

	public class ControllerColliderHit {
		public GameObject gameObject;
	}

	public class CharacterController : Collider {
		/// <summary>
		/// Moves the object, then tells its scripts of each other enabled collider on an active object
		/// that it now overlaps (sphere against sphere).
		/// </summary>
		public void Move (Vector3 motion) {
			transform.position = transform.position + motion;
			foreach (GameObject g in Engine.objects.ToArray ()) {
				foreach (Collider c in g.components.OfType<Collider> ()) {
					if (g != gameObject && g.activeInHierarchy && c.enabled && Vector3.Distance (g.transform.position, transform.position) < c.radius + radius) {
						Engine.Send (gameObject, "OnControllerColliderHit", new ControllerColliderHit { gameObject = g });
					}
				}
			}
		}
	}

	public class Texture : Object {
	}

	public class Material {
		public Texture mainTexture;
	}

	public class Renderer : Component {
		public Material material = new Material ();
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;
	}
}
