// Stand-in for the Unity engine, not Unity: only the members this project's scripts, stubs and example call,
// and a frame loop (Engine) that runs the scripts as a scene would. No rendering, physics, sound or scene files.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static readonly Vector3 back = new Vector3(0, 0, -1);
		public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public class Component {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.invokes.Add(new Engine.Invocation { script = this, method = methodName, at = Time.time + time, every = repeatRate });
		public static void print(object message) => Debug.Log(message);
	}

	public class GameObject {
		public string name;
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		internal List<Component> components = new List<Component>();
		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}
		public T AddComponent<T>() where T : Component, new() {
			// Awake is deferred to the next Engine frame, unlike Unity, which calls a new script's
			// Awake inside AddComponent when its object is active.
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public void SetActive(bool value) => activeSelf = value;
		public static GameObject Find(string name) => Engine.objects.Find(o => o.activeSelf && o.name == name);
	}

	public class Transform : Component {
		public Vector3 position, localScale = new Vector3(1, 1, 1), eulerAngles;
		public void Rotate(Vector3 angles) {
			eulerAngles = new Vector3((eulerAngles.x + angles.x + 360) % 360, (eulerAngles.y + angles.y + 360) % 360, (eulerAngles.z + angles.z + 360) % 360);
		}
	}

	public class GUITexture : Behaviour {
		public Rect pixelInset;
		public Color color = new Color(1, 1, 1, 1);
		// position and localScale are shares of the screen; pixelInset adds pixels
		public Rect GetScreenRect() {
			Vector3 p = transform.position, s = transform.localScale;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, s.x * Screen.width + pixelInset.width, s.y * Screen.height + pixelInset.height);
		}
	}

	public class GUIText : Behaviour {
		public string text = "";
		public int fontSize;
		public Vector2 pixelOffset;
	}

	public class TextMesh : Component {
		public string text = "";
	}

	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Only sets the flag, with no clip or sound, and isPlaying never turns back to false,
		/// unlike Unity, where it ends when a non-looping clip finishes.
		/// </summary>
		public void Play() => isPlaying = true;
	}

	public static class Screen {
		public static int width = 800, height = 480;
	}

	public static class Input {
		public static Vector3 mousePosition;
		internal static bool down;
		/// <summary>
		/// Only button 0 ever reads as down here, unlike Unity, which reports the other mouse
		/// buttons too.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => button == 0 && down;
	}

	public static class Time {
		internal static int frame;
		/// <summary>
		/// Game time advances a fixed 1/30 s per frame, unlike Unity, where it follows the real
		/// clock.
		/// </summary>
		public static float time => frame / 30f;
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	// kept in memory for the run
	public static class PlayerPrefs {
		static Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static string GetString(string key) => prefs.TryGetValue(key, out object v) ? v as string ?? "" : "";
		public static int GetInt(string key) => prefs.TryGetValue(key, out object v) && v is int i ? i : 0;
		public static void SetString(string key, string value) => prefs[key] = value;
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static void Save() { }
		public static void DeleteAll() => prefs.Clear();
	}

	public static class Application {
		public static string loadedLevelName;
		internal static string asked;
		public static void LoadLevel(string name) => asked = name;
	}

	// The host's side: the loaded scene and its frame loop, one frame every 1/30 s.
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		internal class Invocation { public MonoBehaviour script; public string method; public float at, every; }
		internal static List<Invocation> invokes = new List<Invocation>();

		static List<MonoBehaviour> Scripts() => objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
		static void Call(MonoBehaviour script, string method) =>
			script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(script, null);

		// unloads the scene: each script gets OnDestroy, the objects and their invokes go
		public static void Load(string level) {
			foreach (MonoBehaviour script in Scripts()) Call(script, "OnDestroy");
			objects.Clear();
			invokes.Clear();
			Application.loadedLevelName = level;
		}

		// a click at that point, seen in the next frame
		public static void Click(Vector2 point) {
			Input.mousePosition = new Vector3(point.x, point.y, 0);
			Input.down = true;
		}

		public static void Run(float seconds) {
			for (int n = (int)Math.Round(seconds * 30); n > 0; n--) Frame();
		}

		static void Frame() {
			foreach (MonoBehaviour script in Scripts().Where(s => !s.awoken)) { script.awoken = true; Call(script, "Awake"); }
			// Start runs for each new script even if it is disabled or its object inactive, unlike
			// Unity, which waits until both are enabled.
			foreach (MonoBehaviour script in Scripts().Where(s => !s.started)) { script.started = true; Call(script, "Start"); }
			foreach (MonoBehaviour script in Scripts().Where(s => s.enabled && s.gameObject.activeSelf)) Call(script, "Update");
			Input.down = false;
			Time.frame++;
			foreach (Invocation due in invokes.Where(i => i.at <= Time.time + 0.001f).ToList()) {
				if (due.every > 0) due.at += due.every; else invokes.Remove(due);
				Call(due.script, due.method);
			}
			if (Application.asked != null) {
				Load(Application.asked);
				Application.asked = null;
			}
		}
	}
}
