// Stand-in for the Unity engine: the members that src/, the example and the tests call, doing the
// plain work the scripts rely on. It renders nothing and has no physics: the host (Engine) builds the
// scenes, runs the frames and says which colliders lie on the camera's centre line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;
		public static implicit operator bool (Object o) => o != null && !o.destroyed;
		public static T FindObjectOfType<T> () where T : Object => Engine.objects.SelectMany(g => g.components).OfType<T>().FirstOrDefault();
		public static void DontDestroyOnLoad (Object target) => ((GameObject)target).kept = true;
	}

	public class GameObject : Object {
		internal bool kept;
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		public GameObject (string name = "GameObject") {
			this.name = name;
			Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}
		public T AddComponent<T> () where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add(c);
			if (c is MonoBehaviour b) Engine.unawake.Add(b);
			return c;
		}
		public T GetComponent<T> () => components.OfType<T>().FirstOrDefault();
		// Calls the method, private too, on each behaviour of this object that has it.
		public void SendMessage (string methodName, object value) {
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) Engine.call(b, methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T> () => gameObject.GetComponent<T>();
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = new Quaternion(0, 0, 0, 1);
	}

	public class RectTransform : Component {
		public Vector2 sizeDelta;
		public Rect rect => new Rect(sizeDelta.x, sizeDelta.y);
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Component {
		internal bool started;
		public void StartCoroutine (IEnumerator routine) => Engine.startRoutine(this, routine);
	}

	public class Camera : Component {
		public static Camera main => FindObjectOfType<Camera>();
		public Ray ViewportPointToRay (Vector3 position) => new Ray(transform.position, new Vector3(0, 0, 1));
	}

	public class AudioClip : Object {
		public float length;
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying;
		public void Play () => isPlaying = true;
	}

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	public record struct Vector2 (float x, float y);
	public record struct Vector3 (float x, float y, float z) {
		public static Vector3 operator * (Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	}
	public record struct Quaternion (float x, float y, float z, float w);
	public record struct Rect (float width, float height);
	public record struct Color (float r, float g, float b) {
		public static Color red => new Color(1, 0, 0);
	}
	public record struct Ray (Vector3 origin, Vector3 direction);
	public struct RaycastHit {
		public Collider collider;
	}

	public struct LayerMask {
		static List<string> layers = new List<string> { "Default" };
		public int value;
		public static implicit operator int (LayerMask mask) => mask.value;
		public static implicit operator LayerMask (int value) => new LayerMask { value = value };
		public static int NameToLayer (string layerName) {
			if (!layers.Contains(layerName)) layers.Add(layerName);
			return layers.IndexOf(layerName);
		}
	}

	public static class Physics {
		// Set by the host: the colliders on the camera's centre line, nearest first.
		public static List<Collider> onCentreLine = new List<Collider>();
		public static bool Raycast (Ray ray, out RaycastHit hit) => Raycast(ray, out hit, float.PositiveInfinity, -1);
		public static bool Raycast (Ray ray, out RaycastHit hit, float maxDistance, int layerMask) {
			hit = new RaycastHit { collider = onCentreLine.FirstOrDefault(c => c && c.enabled && (layerMask & 1 << c.gameObject.layer) != 0) };
			return hit.collider != null;
		}
	}

	public static class Debug {
		public static void Log (object message) => Console.WriteLine(message);
		public static void DrawRay (Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Time {
		public static float time, deltaTime;
	}

	public enum KeyCode { Escape }

	public static class Input {
		// Set by the host: axes held, and keys pressed in this frame.
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static List<KeyCode> pressed = new List<KeyCode>();
		public static float GetAxis (string axisName) => axes.GetValueOrDefault(axisName);
		public static bool GetKeyDown (KeyCode key) => pressed.Contains(key);
	}

	public static class Application {
		public static bool quitCalled;
		public static void Quit () => quitCalled = true;
	}

	public static class Cursor {
		public static bool visible = true;
	}

	public static class Screen {
		public static bool lockCursor;
	}

	// The host's side of the engine: the live objects, the frames and the coroutines.
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> unawake = new List<MonoBehaviour>();
		static List<Routine> routines = new List<Routine>();
		static int frame;

		class Routine {
			public Component owner;
			public IEnumerator body;
			public int frame;
			public float at;
		}

		// Empties the world.
		public static void reset () {
			objects.Clear();
			unawake.Clear();
			routines.Clear();
			Time.time = 0;
			Input.axes.Clear();
			Input.pressed.Clear();
			Physics.onCentreLine.Clear();
			Application.quitCalled = false;
			Cursor.visible = true;
			Screen.lockCursor = false;
		}

		internal static void call (MonoBehaviour b, string method, params object[] args) {
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null && b) m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		internal static void awake () {
			MonoBehaviour[] fresh = unawake.ToArray();
			unawake.Clear();
			foreach (MonoBehaviour b in fresh) call(b, "Awake");
		}

		// Runs the routine to its first yield, then on in later frames.
		internal static void startRoutine (Component owner, IEnumerator body) {
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			step(r);
		}

		// A routine that yields null goes on in the next frame, one that yields WaitForSeconds once
		// that time has passed.
		static void step (Routine r) {
			r.frame = frame;
			if (!r.body.MoveNext()) routines.Remove(r);
			else r.at = Time.time + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
		}

		// One frame of the given length: Start where due, every Update, then the coroutines.
		public static void runFrame (float deltaTime) {
			frame++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			MonoBehaviour[] live = objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray();
			foreach (MonoBehaviour b in live.Where(b => !b.started)) {
				b.started = true;
				call(b, "Start");
			}
			foreach (MonoBehaviour b in live) call(b, "Update");
			foreach (Routine r in routines.ToArray()) {
				if (!r.owner) routines.Remove(r);
				else if (r.frame < frame && Time.time >= r.at) step(r);
			}
			Input.pressed.Clear();
		}
	}
}

namespace UnityEngine.SceneManagement {
	public record struct Scene (int buildIndex);

	public static class SceneManager {
		// Set by the host: builds the objects of the scene with this build index.
		public static Action<int> sceneBuilder;
		static int active;

		public static Scene GetActiveScene () => new Scene(active);

		public static void LoadScene (int sceneBuildIndex) {
			if (sceneBuildIndex < 0) {
				Debug.Log("Scene with build index " + sceneBuildIndex + " is not in the build and is not loaded");
				return;
			}
			foreach (GameObject g in Engine.objects.Where(g => !g.kept)) {
				g.destroyed = true;
				g.components.ForEach(c => c.destroyed = true);
			}
			Engine.objects.RemoveAll(g => g.destroyed);
			active = sceneBuildIndex;
			sceneBuilder(sceneBuildIndex);
			Engine.awake();
		}
	}
}

namespace UnityEngine.Events {
	public delegate void UnityAction ();

	public class UnityEvent {
		event UnityAction calls;
		public void AddListener (UnityAction call) => calls += call;
		public void Invoke () => calls?.Invoke();
	}
}
