// Stand-in for the Unity engine, which is not rebuilt here: only the members that src/ calls, plus
// the frame loop (Engine.Frame) and the hooks that the host (example/) needs to play the engine's
// part. No renderer; the only physics is Rigidbody2D's turn by its angular velocity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public enum RuntimePlatform { Android, IPhonePlayer, WindowsEditor, WindowsPlayer }
	public enum KeyCode { Escape, LeftArrow, RightArrow }
	public enum TouchPhase { Began, Moved, Ended }
	public enum ScreenOrientation { Landscape, LandscapeLeft }
	public class ExecuteInEditMode : Attribute {}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	/// <summary>A turn about z only: z is the sine of half the angle.</summary>
	public struct Quaternion {
		public float z;
	}

	public static class Mathf {
		public const float PI = (float)Math.PI;
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
	}

	public static class Time {
		public static float timeScale = 1;
		/// <summary>
		/// Every frame is a fixed 0.02 s scaled by timeScale, while Unity's deltaTime is the
		/// measured time of the frame.
		/// </summary>
		public static float deltaTime => 0.02f * timeScale;
	}

	public static class Screen {
		public static int width = 1280;
		public static ScreenOrientation orientation;
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine("log: " + message);
	}

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.Android;
		/// <summary>Set by the host: builds scene 0.</summary>
		public static Action builder;
		public static bool quit;
		internal static bool load;
		/// <summary>
		/// The level number is ignored: any load rebuilds scene 0 through builder at the end of the
		/// frame, while Unity loads the scene with that build index.
		/// </summary>
		public static void LoadLevel(int level) => load = true;
		public static void OpenURL(string url) => Debug.Log("open URL " + url);
		public static void Quit() { quit = true; Debug.Log("the game quits"); }
	}

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>The host sets what is held each frame; Down and Up are derived from the frame before.</summary>
	public static class Input {
		public static HashSet<string> held = new HashSet<string>();
		internal static HashSet<string> before = new HashSet<string>();
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition, acceleration;
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int i) => touches[i];
		public static bool GetKey(KeyCode key) => held.Contains(key.ToString());
		public static bool GetKeyDown(KeyCode key) => GetButtonDown(key.ToString());
		public static bool GetKeyUp(KeyCode key) => !held.Contains(key.ToString()) && before.Contains(key.ToString());
		public static bool GetButtonDown(string name) => held.Contains(name) && !before.Contains(name);
		public static bool GetMouseButton(int button) => held.Contains("mouse" + button);
		public static bool GetMouseButtonDown(int button) => GetButtonDown("mouse" + button);
		public static bool GetMouseButtonUp(int button) => !held.Contains("mouse" + button) && before.Contains("mouse" + button);
	}

	/// <summary>String values; optionally loaded from and saved to a key=value file.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, string> values = new Dictionary<string, string>();
		static string file;
		public static void Load(string path) {
			values.Clear();
			file = path;
			if (path != null && System.IO.File.Exists(path))
				foreach (var line in System.IO.File.ReadAllLines(path).Where(l => l.Contains('=')))
					values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
		}
		public static string GetString(string key, string otherwise = "") => values.TryGetValue(key, out var v) ? v : otherwise;
		/// <summary>
		/// Ints are stored as strings here, so GetInt reads a value saved with SetString; Unity
		/// keeps the types apart and returns the default then.
		/// </summary>
		public static int GetInt(string key, int otherwise = 0) => int.TryParse(GetString(key), out var i) ? i : otherwise;
		public static void SetInt(string key, int value) => SetString(key, value.ToString());
		public static void SetString(string key, string value) {
			values[key] = value;
			if (file != null) System.IO.File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public class Object {
		public string name = "";
		internal bool destroyed;
		internal static List<Object> doomed = new List<Object>();
		/// <summary>
		/// Only a Prefab can be instantiated here, by running its builder, whereas Unity copies any
		/// object.
		/// </summary>
		public static Object Instantiate(Object original) => ((Prefab)original).build();
		public static void Destroy(Object o) => doomed.Add(o);
		public override string ToString() => name;
	}

	/// <summary>A prefab is a builder that the host registers with Resources.</summary>
	public class Prefab : Object {
		public Func<GameObject> build;
	}

	public static class Resources {
		public static Dictionary<string, Prefab> prefabs = new Dictionary<string, Prefab>();
		public static Object Load(string path) => prefabs.GetValueOrDefault(path);
		/// <summary>Art is not here: a sprite is a blank placeholder named after its path.</summary>
		public static Object Load(string path, Type type) => new Sprite { name = path };
	}

	public class Sprite : Object {}
	public class Texture : Object {}

	public class GameObject : Object {
		/// <summary>Every live object of the scene, children too.</summary>
		public static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public string tag = "";
		public bool activeSelf = true;
		public Transform transform;
		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Only the flag changes; Unity also calls OnEnable or OnDisable.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;
		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this, name = name };
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		public static GameObject[] FindGameObjectsWithTag(string tag) => scene.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		/// <summary>Calls the named method, private ones too, on each behaviour of the object.</summary>
		public void SendMessage(string method, object value = null) {
			foreach (var b in GetComponents<MonoBehaviour>())
				b.Call(method, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Component GetComponent(Type type) => gameObject.components.FirstOrDefault(type.IsInstanceOfType);
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
	}

	public class Transform : Component, IEnumerable {
		Transform up;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition, localScale = new Vector3(1, 1, 1);
		/// <summary>The turn about z, in degrees.</summary>
		public float angle;
		public Transform parent {
			get => up;
			set { up?.children.Remove(this); up = value; value?.children.Add(this); }
		}
		public Vector3 position {
			// Only the parent's position is added; Unity also applies the parent's rotation and
			// scale.
			get => up == null ? localPosition : up.position + localPosition;
			set => localPosition = up == null ? value : value - up.position;
		}
		public Quaternion localRotation => new Quaternion { z = (float)Math.Sin(angle * Math.PI / 360) };
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public void Translate(float x, float y, float z) => localPosition += new Vector3(x, y, z);
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	public class Coroutine {
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal Coroutine inner;
		internal float wait;
		internal bool done;
		internal static List<Coroutine> running = new List<Coroutine>();
		internal void Step() {
			if (done || owner.destroyed || inner != null && !inner.done) return;
			if (wait > 0 && (wait -= Time.deltaTime) > 0) return;
			inner = null;
			wait = 0;
			if (!routine.MoveNext()) { done = true; return; }
			if (routine.Current is WaitForSeconds w) wait = w.seconds;
			inner = routine.Current as Coroutine;
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Component {
		internal bool started;
		public static void print(object message) => Debug.Log(message);
		public Coroutine StartCoroutine(IEnumerator routine) {
			var c = new Coroutine { routine = routine, owner = this };
			Coroutine.running.Add(c);
			c.Step();
			return c;
		}
		internal void Call(string method, object value = null) {
			var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
		}
	}

	/// <summary>The engine's frame: Start, FixedUpdate and physics (while time runs), Update, coroutines, then destruction, and a new scene 0 if one was asked for.</summary>
	public static class Engine {
		public static void Frame() {
			var all = GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList();
			var behaviours = all.OfType<MonoBehaviour>().ToList();
			Each(behaviours, b => { if (!b.started) { b.started = true; b.Call("Start"); } });
			if (Time.timeScale > 0) {
				// FixedUpdate runs once per frame while time runs, whereas Unity runs it on its
				// own fixed step, zero or more times a frame.
				Each(behaviours, b => b.Call("FixedUpdate"));
				foreach (var body in all.OfType<Rigidbody2D>())
					body.transform.angle += body.angularVelocity * Time.deltaTime;
			}
			Each(behaviours, b => b.Call("Update"));
			Coroutine.running.ToList().ForEach(c => c.Step());
			Coroutine.running.RemoveAll(c => c.done || c.owner.destroyed);
			foreach (var o in Object.doomed.ToList()) Remove(o);
			Object.doomed.Clear();
			Input.before = new HashSet<string>(Input.held);
			if (Application.load) {
				Application.load = false;
				GameObject.scene.ToList().ForEach(Remove);
				Application.builder();
			}
		}
		static void Each(List<MonoBehaviour> behaviours, Action<MonoBehaviour> call) {
			foreach (var b in behaviours)
				if (!b.destroyed && b.gameObject.activeInHierarchy) call(b);
		}
		static void Remove(Object o) {
			o.destroyed = true;
			if (o is Component c) c.gameObject.components.Remove(c);
			if (o is GameObject g) {
				foreach (Transform child in g.transform) Remove(child.gameObject);
				g.components.ForEach(k => k.destroyed = true);
				g.transform.parent = null;
				GameObject.scene.Remove(g);
			}
		}
	}

	public class Camera : Component {
		public static Camera main;
		/// <summary>
		/// The last Camera created becomes main, whatever its tag; Unity gives the enabled camera
		/// tagged MainCamera.
		/// </summary>
		public Camera() { main = this; }
	}

	public class Renderer : Component {
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	public class GUIText : Component {
		public string text = "";
		public int fontSize;
	}

	/// <summary>HitTest is against the screen rectangle from min to max that the scene gives it.</summary>
	public class GUITexture : Component {
		public Texture texture;
		public Vector2 min, max;
		public bool HitTest(Vector2 p) => p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y;
	}

	public class AudioSource : Component {
		public bool isPlaying;
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public struct JointMotor2D {
		public float motorSpeed, maxMotorTorque;
	}

	public class HingeJoint2D : Component {
		public JointMotor2D motor;
	}

	public class Collider2D : Component {}
	public class ParticleSystem : Component {}

	/// <summary>Unit inertia, no gravity and no collisions; the velocity is only shown.</summary>
	public class Rigidbody2D : Component {
		public float angularVelocity;
		public Vector2 velocity;
		public void AddTorque(float torque) => angularVelocity += torque;
		/// <summary>
		/// The force is added straight to the velocity, while Unity's default mode scales it by the
		/// time step and the mass.
		/// </summary>
		public void AddForce(Vector2 force) => velocity = new Vector2(velocity.x + force.x, velocity.y + force.y);
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text = "";
		public int fontSize;
	}

	public class Image : Component {
		public Sprite sprite;
	}

	/// <summary>The host runs onClick when the button is pressed.</summary>
	public class Button : Component {
		public Action onClick;
	}
}
