// Stand-in for the Unity engine, the game's host: the members the scripts call, and a plain loop
// (Engine.Frame) that runs them as Unity would. No renderer, no scenes from files: the caller builds
// the objects a scene would hold.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }
		internal virtual bool alive => true;
		public static implicit operator bool(Object o) => o != null && o.alive;

		public static void Destroy(Object o) { Engine.doomed.Add(o); }
		public static void DontDestroyOnLoad(Object o) { ((o as Component)?.gameObject ?? (GameObject)o).keep = true; }

		// Prefabs stand as inactive objects here; a copy comes out active, as an instance of an asset does.
		public static Object Instantiate(Object original) {
			var g = (GameObject)original;
			// The copy keeps the original's name, where Unity adds (Clone), and only the top
			// object is copied, without its children.
			var copy = new GameObject(g.name) { tag = g.tag };
			copy.transform.position = g.transform.position;
			copy.transform.rotation = g.transform.rotation;
			foreach (var c in g.components.Where(c => !(c is Transform))) {
				// MemberwiseClone shares arrays and other reference fields between copies, while
				// Unity gives each instance its own copy of serialized arrays.
				var clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				clone.awoken = clone.started = false;
				copy.components.Add(clone);
			}
			return copy;
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool keep, destroyed;
		public bool activeSelf { get; private set; } = true;
		public string tag = "Untagged";
		public Transform transform { get; }
		internal override bool alive => !destroyed;
		internal bool active => alive && activeSelf && (transform.parent == null || transform.parent.gameObject.active);

		public GameObject(string name = "New Game Object") {
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public static GameObject Find(string name) => scene.FirstOrDefault(g => g.active && g.name == name);
		/// <summary>
		/// An unknown tag just gives null here; Unity throws for a tag not defined in its tag list.
		/// </summary>
		public static GameObject FindWithTag(string tag) => scene.FirstOrDefault(g => g.active && g.tag == tag);
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		/// <summary>
		/// Awake and OnEnable wait for the next Frame here, while Unity calls them inside
		/// AddComponent on an active object; Instantiate copies wait the same way.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		/// <summary>
		/// Only OnEnable is sent, and only to the object's own components; Unity also sends
		/// OnDisable and reaches the children's components.
		/// </summary>
		public void SetActive(bool value) {
			bool was = active;
			activeSelf = value;
			if (!was && active) foreach (var c in components.Where(c => c.awoken).ToList()) Engine.Call(c, "OnEnable");
		}

		public void SendMessage(string method, object value, SendMessageOptions options) {
			bool received = false;
			foreach (var c in components.ToList()) received |= Engine.Call(c, method, value);
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + method + " has no receiver!");
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		internal bool awoken, started, removed;
		internal override bool alive => !removed && gameObject.alive;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public bool CompareTag(string t) => gameObject.tag == t;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	/// <summary>
	/// A plain field: setting it calls neither OnEnable nor OnDisable, as Unity's property does.
	/// </summary>
	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine(IEnumerator routine) { Engine.Step(new Engine.Routine { owner = this, body = routine }); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component, IEnumerable {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		Transform up;
		readonly List<Transform> children = new List<Transform>();
		public Vector3 forward => rotation * Vector3.forward;
		public void LookAt(Vector3 target) { rotation = Quaternion.LookRotation(target - position); }
		public Transform parent {
			get => up;
			// position stays in world space and never follows the parent, whereas in Unity a child
			// moves with its parent.
			set { up?.children.Remove(this); up = value; value?.children.Add(this); }
		}
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public float magnitude => (float)Math.Sqrt(Dot(this, this));
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 LerpUnclamped(Vector3 a, Vector3 b, float t) => a + (b - a) * t;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float k) => new Vector3(a.x * k, a.y * k, a.z * k);
		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		static Quaternion Axis(float degrees, float ax, float ay, float az) {
			double h = degrees * Math.PI / 360, s = Math.Sin(h);
			return new Quaternion((float)(ax * s), (float)(ay * s), (float)(az * s), (float)Math.Cos(h));
		}
		// Unity's order: z first, then x, then y.
		public static Quaternion Euler(Vector3 e) => Axis(e.y, 0, 1, 0) * Axis(e.x, 1, 0, 0) * Axis(e.z, 0, 0, 1);
		public static Quaternion LookRotation(Vector3 f) =>
			Euler(new Vector3((float)(Math.Atan2(-f.y, Math.Sqrt(f.x * f.x + f.z * f.z)) * 180 / Math.PI), (float)(Math.Atan2(f.x, f.z) * 180 / Math.PI), 0));

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		public static Vector3 operator *(Quaternion q, Vector3 v) {
			var u = new Vector3(q.x, q.y, q.z);
			var t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}
	public class Material { public Color color; }

	public static class Mathf { public static float Abs(float f) => Math.Abs(f); }
	public static class Random {
		static readonly System.Random rng = new System.Random();
		public static int Range(int min, int max) => rng.Next(min, max);
	}
	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class PlayerPrefs {
		internal static Dictionary<string, object> saved = new Dictionary<string, object>();
		public static float GetFloat(string key) => saved.TryGetValue(key, out var v) ? (float)v : 0f;
		public static string GetString(string key) => saved.TryGetValue(key, out var v) ? (string)v : string.Empty;
		public static void SetFloat(string key, float value) { saved[key] = value; }
		public static void SetString(string key, string value) { saved[key] = value; }
	}

	public static class Time {
		public static float deltaTime, timeScale = 1f, fixedDeltaTime = 0.02f, realtimeSinceStartup, time;
		public static int frameCount;
	}

	public enum KeyCode { Space, UpArrow, RightArrow, DownArrow, LeftArrow }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch { public Vector2 position; public TouchPhase phase; }
	public static class Input {
		public static HashSet<KeyCode> held = new HashSet<KeyCode>();
		public static Touch[] touches = new Touch[0];
		public static int touchCount => touches.Length;
		public static bool GetKey(KeyCode key) => held.Contains(key);
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5;
		public int pixelWidth = 800, pixelHeight = 600;
		public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();
		/// <summary>
		/// Ignores the camera's rotation and treats it as orthographic; Unity also handles rotated
		/// and perspective cameras.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p) {
			float unit = 2 * orthographicSize / pixelHeight;
			return transform.position + new Vector3((p.x - pixelWidth / 2f) * unit, (p.y - pixelHeight / 2f) * unit, p.z);
		}
	}

	public class Rigidbody : Component { public Vector3 velocity; }
	public class Collider : Behaviour { public float radius = 0.5f; public bool isTrigger; }
	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction * (1 / direction.magnitude); }
	}
	public struct RaycastHit { public Vector3 point; public Transform transform; }
	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hit) {
			hit = default;
			float best = float.MaxValue;
			foreach (var c in Engine.Colliders()) {
				var oc = c.transform.position - ray.origin;
				float d2 = Vector3.Dot(oc, oc), along = Vector3.Dot(oc, ray.direction), r2 = c.radius * c.radius, miss2 = d2 - along * along;
				if (d2 <= r2 || along < 0 || miss2 > r2) continue;
				float t = along - (float)Math.Sqrt(r2 - miss2);
				if (t < best) { best = t; hit = new RaycastHit { point = ray.origin + ray.direction * t, transform = c.transform }; }
			}
			return hit.transform != null;
		}
	}

	public class LineRenderer : Behaviour {
		Vector3 start, end;
		public void SetPosition(int index, Vector3 p) { if (index == 0) start = p; else end = p; }
		public Vector3 GetPosition(int index) => index == 0 ? start : end;
	}
	public class AudioClip : Object { }
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
	}

	public class WaitForSeconds {
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>The host's loop: one Frame() is one frame of 0.02 s times Time.timeScale.</summary>
	public static class Engine {
		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public float wake; }
		static List<Routine> routines = new List<Routine>();
		internal static List<Object> doomed = new List<Object>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static double dueFixed;

		internal static bool Call(Component c, string method, params object[] args) {
			var m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return false;
			try { m.Invoke(c, m.GetParameters().Length == 0 ? null : args); }
			catch (TargetInvocationException e) { throw e.InnerException; }
			return true;
		}

		static List<Component> Live() => GameObject.scene.Where(g => g.active).SelectMany(g => g.components).ToList();
		static void Each(List<Component> comps, string method, params object[] args) {
			foreach (var c in comps)
				if (c.alive && c.gameObject.active && c.started && (c as Behaviour)?.enabled != false) Call(c, method, args);
		}
		internal static IEnumerable<Collider> Colliders() => Live().OfType<Collider>().Where(c => c.enabled);

		internal static void Step(Routine r) {
			if (!r.owner || !r.owner.gameObject.active || Time.time < r.wake - 1e-5f) return;
			if (!r.body.MoveNext()) { routines.Remove(r); return; }
			r.wake = Time.time + ((r.body.Current as WaitForSeconds)?.seconds ?? 0);
			if (!routines.Contains(r)) routines.Add(r);
		}

		public static void Frame(int frames = 1) {
			for (int f = 0; f < frames; f++) {
				// Each frame counts 0.02 s times timeScale, whatever real time passed; Unity
				// measures the real length of each frame.
				float dt = 0.02f * Time.timeScale;
				Time.frameCount++;
				Time.realtimeSinceStartup += 0.02f;
				var comps = Live();
				foreach (var c in comps.Where(c => !c.awoken)) { c.awoken = true; Call(c, "Awake"); Call(c, "OnEnable"); }
				foreach (var c in comps.Where(c => !c.started && c.alive && (c as Behaviour)?.enabled != false)) { c.started = true; Call(c, "Start"); }
				for (dueFixed += dt; dueFixed >= 0.02 - 1e-6; dueFixed -= 0.02) {
					Time.deltaTime = Time.fixedDeltaTime;
					Each(Live(), "FixedUpdate");
					// Bodies move by velocity alone, with no gravity, drag or collisions, where
					// Unity's Rigidbody uses gravity by default.
					foreach (var body in Live().OfType<Rigidbody>()) body.transform.position += body.velocity * Time.fixedDeltaTime;
					Touch();
				}
				Time.time += dt;
				Time.deltaTime = dt;
				Each(Live(), "Update");
				routines.RemoveAll(r => !r.owner || !r.owner.gameObject.active);
				// A coroutine started during Update that yields null runs again here in the same
				// frame; Unity resumes it in the next frame.
				foreach (var r in routines.ToList()) Step(r);
				foreach (var o in doomed.ToList()) Remove(o);
				doomed.Clear();
			}
		}

		// Trigger enter: two spheres that start to overlap, one of them a trigger, each told of the other.
		static void Touch() {
			var all = Colliders().ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
					if ((all[i].isTrigger || all[j].isTrigger) && Vector3.Distance(all[i].transform.position, all[j].transform.position) < all[i].radius + all[j].radius)
						now.Add((all[i], all[j]));
			// Only entering is reported, with no stay or exit, and no Rigidbody is needed, which
			// Unity requires on one of the two.
			foreach (var (a, b) in now.Except(touching).ToList()) {
				Each(a.gameObject.components.ToList(), "OnTriggerEnter", b);
				Each(b.gameObject.components.ToList(), "OnTriggerEnter", a);
			}
			touching = now;
		}

		static void Remove(Object o) {
			if (o is Component c) { c.removed = true; c.gameObject.components.Remove(c); return; }
			var g = (GameObject)o;
			foreach (Transform child in g.transform) Remove(child.gameObject);
			g.destroyed = true;
			GameObject.scene.Remove(g);
		}

		internal static void Unload() { foreach (var g in GameObject.scene.Where(g => !g.keep).ToList()) Remove(g); }

		/// <summary>A new run of the host: no objects, clock, input or saved settings.</summary>
		public static void Reset() {
			foreach (var g in GameObject.scene.ToList()) Remove(g);
			routines.Clear(); doomed.Clear(); touching.Clear(); PlayerPrefs.saved.Clear(); Input.held.Clear();
			Input.touches = new Touch[0];
			dueFixed = Time.time = Time.realtimeSinceStartup = 0;
			Time.frameCount = 0;
			Time.timeScale = 1f;
		}
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene { public string name; }
	public static class SceneManager {
		static string current = string.Empty;
		public static Scene GetActiveScene() => new Scene { name = current };
		// The old scene's objects go, but those kept by DontDestroyOnLoad; the new scene is not built from files.
		public static void LoadScene(string name) { Engine.Unload(); current = name; }
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour { public string text = string.Empty; }
	public class Image : Behaviour { public float fillAmount; public Material material = new Material(); }
	public class InputField : Behaviour {
		string value = string.Empty;
		public Text textComponent;
		public bool readOnly;
		public string text { get => value; set { this.value = value; if (textComponent) textComponent.text = value; } }
	}
}

namespace UnityEngine.EventSystems {
	public class PointerEventData { }
	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}
