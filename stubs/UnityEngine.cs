// A plain stand-in for the Unity engine, not the engine: only the members that src/ and the start
// call. Frames run at a fixed 50 a second, colliders are boxes that only trigger, and sounds are
// written to standard output.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
	}

	public struct Quaternion {
		public static Quaternion identity;
	}

	public enum ForceMode2D { Force, Impulse }

	public class Object {
		public string name;

		public static implicit operator bool (Object o) { return o != null; }

		// Copies a prefab into the scene. A field of a copied component that pointed at the original
		// object or one of its components points at the copy's.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			var o = (GameObject)original;
			var g = new GameObject (o.name) { tag = o.tag };
			var map = new Dictionary<object, object> (ReferenceEqualityComparer.Instance) { { o, g }, { o.transform, g.transform } };
			// The transform is the first component, and the copy has its own already.
			foreach (var c in o.components.Skip (1))
				g.components.Add ((Component)(map[c] = c.Copy ()));
			foreach (var c in g.components)
				for (var t = c.GetType (); t != null; t = t.BaseType)
					foreach (var f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue (c) is object v && map.TryGetValue (v, out var n))
							f.SetValue (c, n);
			g.transform.position = position;
			g.transform.localScale = o.transform.localScale;
			foreach (var c in g.components.ToList ())
				c.Call ("Awake");
			return g;
		}

		public static void Destroy (Object o) {
			((o as Component)?.gameObject ?? (GameObject)o).destroyed = true;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf = true;
		internal bool destroyed;
		internal List<Component> components = new List<Component> ();

		// A prefab is kept out of the scene.
		public GameObject (string name, bool prefab = false) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			if (!prefab)
				Engine.scene.Add (this);
		}

		public void SetActive (bool value) { activeSelf = value; }

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }

		public T AddComponent<T> () where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add (c);
			if (Engine.scene.Contains (this))
				c.Call ("Awake");
			return c;
		}

		// Calls the method of that name, private or public, on each of its scripts.
		public void SendMessage (string methodName, object value = null) {
			foreach (var c in components.ToList ())
				c.Call (methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }

		internal Component Copy () { return (Component)MemberwiseClone (); }

		internal void Call (string methodName, object value = null) {
			var m = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke (this, m.GetParameters ().Length == 0 ? null : new[] { value });
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
		internal bool started;
	}

	public class MonoBehaviour : Behaviour { }

	public class Transform : Component {
		public Vector3 position, localScale = new Vector3 (1, 1, 1);

		public void Translate (Vector3 translation) { position += translation; }
	}

	// Mass 1 and no gravity.
	public class Rigidbody2D : Component {
		public Vector2 velocity;

		public void AddForce (Vector2 force, ForceMode2D mode) {
			var k = mode == ForceMode2D.Force ? Time.deltaTime : 1;
			velocity = new Vector2 (velocity.x + force.x * k, velocity.y + force.y * k);
		}
	}

	// A box of this size around its object's position.
	public class Collider2D : Component {
		public Vector2 size;
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class Sprite : Object { }

	public class AudioClip : Object { }

	// Stands in for the sound device: writes what would be heard.
	public class AudioSource : Component {
		public AudioClip clip;

		public void Play () { PlayOneShot (clip, 1); }

		public void PlayOneShot (AudioClip clip, float volumeScale) { Console.WriteLine ("sound " + clip.name + " " + volumeScale); }
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime { get { return 0.02f * timeScale; } }
	}

	public static class Random {
		static System.Random random = new System.Random ();

		public static int Range (int min, int max) { return random.Next (min, max); }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
	}

	// Kept in memory only.
	public static class PlayerPrefs {
		static Dictionary<string, int> values = new Dictionary<string, int> ();

		public static int GetInt (string key) { return values.GetValueOrDefault (key); }

		public static void SetInt (string key, int value) { values[key] = value; }
	}

	public static class Application {
		public static string loadedLevelName;

		// The level is loaded at the end of the frame.
		public static void LoadLevel (string name) { Engine.level = name; }
	}

	// The engine's frame loop, which the start runs.
	public static class Engine {
		public static List<GameObject> scene = new List<GameObject> ();
		// The start's scene builder: it builds the named level.
		public static Action<string> build;
		internal static string level;
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)> ();

		public static void Load (string name) {
			scene.Clear ();
			touching.Clear ();
			level = null;
			Application.loadedLevelName = name;
			build (name);
		}

		public static void Frame () {
			foreach (var g in Live ())
				foreach (var b in g.components.OfType<Behaviour> ().ToList ())
					if (b.enabled && !g.destroyed) {
						if (!b.started) {
							b.started = true;
							b.Call ("Start");
						}
						b.Call ("Update");
					}
			foreach (var g in Live ()) {
				var r = g.GetComponent<Rigidbody2D> ();
				if (r != null)
					g.transform.Translate ((Vector3)r.velocity * Time.deltaTime);
			}
			var cs = Live ().Select (g => g.GetComponent<Collider2D> ()).Where (c => c != null).ToList ();
			var now = new HashSet<(Collider2D, Collider2D)> ();
			for (int i = 0; i < cs.Count; i++)
				for (int j = i + 1; j < cs.Count; j++) {
					if (cs[i].gameObject.destroyed || cs[j].gameObject.destroyed)
						continue;
					bool on = Touch (cs[i], cs[j]);
					if (on)
						now.Add ((cs[i], cs[j]));
					if (on != touching.Contains ((cs[i], cs[j]))) {
						var m = on ? "OnTriggerEnter2D" : "OnTriggerExit2D";
						cs[i].gameObject.SendMessage (m, cs[j]);
						cs[j].gameObject.SendMessage (m, cs[i]);
					}
				}
			touching = now;
			EndFrame ();
		}

		// Destroyed objects are gone, the touch buttons are released and a level asked for is loaded.
		public static void EndFrame () {
			scene.RemoveAll (g => g.destroyed);
			ETCInput.pressed.Clear ();
			if (level != null)
				Load (level);
		}

		static List<GameObject> Live () { return scene.Where (g => g.activeSelf && !g.destroyed).ToList (); }

		static bool Touch (Collider2D a, Collider2D b) {
			Vector3 p = a.transform.position, q = b.transform.position;
			return Math.Abs (p.x - q.x) * 2 < a.size.x + b.size.x && Math.Abs (p.y - q.y) * 2 < a.size.y + b.size.y;
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Component {
		public string text;
	}
}
