// Plain stand-in for Unity's player loop and services (frame loop, trigger messages, scenes, Input,
// Physics2D, Application, Resources, PlayerPrefs): not Unity. A host program drives it through Engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<GameObject> destroyQueue = new List<GameObject>();
		internal static HashSet<GameObject> kept = new HashSet<GameObject>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static string pendingScene;
		internal static List<MonoBehaviour> building;	// scripts of a scene being built: woken once it is whole

		public static string activeScene = "";
		public static int frameCount;
		public static string ResourceRoot = "Assets/Resources";
		public static Action<string> Output = s => { };
		public static List<string> Errors = new List<string>();

		public static void Report(string line) { Output(line); }
		public static void AddScene(string name, Action build) { scenes[name] = build; }
		public static IEnumerable<GameObject> Objects { get { return objects.Where(g => !g.destroyed); } }

		// A prefab: an object kept out of the scene, copied by Instantiate.
		public static void AddPrefab(string path, GameObject g) {
			g.isPrefab = true;
			objects.Remove(g);
			prefabs[path] = g;
		}
		internal static Object Prefab(string path) { GameObject g; return prefabs.TryGetValue(path, out g) ? g : null; }

		public static void Reset() {
			foreach (GameObject g in objects) g.destroyed = true;
			objects.Clear(); destroyQueue.Clear(); kept.Clear(); touching.Clear(); prefabs.Clear(); Errors.Clear();
			pendingScene = null; building = null; activeScene = ""; frameCount = 0;
			Input.Clear(); PlayerPrefs.values.Clear(); Random.InitState(0);
		}

		// Loads a scene now: every object goes but those kept by DontDestroyOnLoad.
		public static void LoadScene(string name) {
			pendingScene = null;
			foreach (GameObject g in objects.ToList()) { if (!kept.Contains(Root(g))) g.destroyed = true; }
			objects.RemoveAll(g => g.destroyed);
			touching.Clear();
			activeScene = name;
			Report("scene: " + name);
			Action build;
			if (!scenes.TryGetValue(name, out build)) return;
			building = new List<MonoBehaviour>();
			build();
			List<MonoBehaviour> woken = building;
			building = null;
			foreach (MonoBehaviour m in woken) Send(m, "Awake", null);
		}

		static GameObject Root(GameObject g) { while (g.transform.parent != null) g = g.transform.parent.gameObject; return g; }

		static bool Live(Component c) { return !c.gameObject.destroyed && c.gameObject.activeInHierarchy; }

		public static void Frame() {
			Input.BeginFrame();
			List<MonoBehaviour> all = objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour m in all) {
				if (!m.started && m.enabled && Live(m)) { m.started = true; Send(m, "Start", null); }
			}
			foreach (MonoBehaviour m in all) {
				if (m.started && m.enabled && Live(m) && !destroyQueue.Contains(m.gameObject)) Send(m, "Update", null);
			}
			Triggers();
			foreach (GameObject g in destroyQueue.ToList()) DestroyNow(g);
			destroyQueue.Clear();
			frameCount++;
			if (pendingScene != null) LoadScene(pendingScene);
		}

		static void DestroyNow(GameObject g) {
			foreach (Transform c in g.transform.children.ToList()) DestroyNow(c.gameObject);
			g.destroyed = true;
			g.transform.SetParent(null);
			objects.Remove(g);
			kept.Remove(g);
		}

		// OnTriggerEnter2D / Stay2D / Exit2D between every pair of overlapping boxes.
		static void Triggers() {
			// No Rigidbody2D is looked for, so every pair of enabled, overlapping colliders gets
			// messages. Unity sends them only when one of the pair has a Rigidbody2D.
			List<(Collider2D c, float x0, float y0, float x1, float y1)> boxes = new List<(Collider2D, float, float, float, float)>();
			foreach (GameObject g in objects) {
				if (g.destroyed || !g.activeInHierarchy) continue;
				foreach (Collider2D c in g.components.OfType<Collider2D>()) {
					float x0, y0, x1, y1;
					if (c.enabled && c.Box(out x0, out y0, out x1, out y1)) boxes.Add((c, x0, y0, x1, y1));
				}
			}
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < boxes.Count; i++) {
				for (int j = i + 1; j < boxes.Count; j++) {
					var a = boxes[i]; var b = boxes[j];
					if (a.c.gameObject == b.c.gameObject) continue;
					if (a.x0 < b.x1 && b.x0 < a.x1 && a.y0 < b.y1 && b.y0 < a.y1) now.Add((a.c, b.c));
				}
			}
			foreach (var p in now) {
				string msg = touching.Contains(p) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
				Tell(p.Item1, p.Item2, msg);
				Tell(p.Item2, p.Item1, msg);
			}
			foreach (var p in touching) {
				if (now.Contains(p)) continue;
				Tell(p.Item1, p.Item2, "OnTriggerExit2D");
				Tell(p.Item2, p.Item1, "OnTriggerExit2D");
			}
			touching = now;
		}

		static void Tell(Collider2D to, Collider2D other, string msg) {
			if (to.gameObject.destroyed || other.gameObject.destroyed) return;
			foreach (MonoBehaviour m in to.gameObject.components.OfType<MonoBehaviour>().ToList()) {
				if (m.enabled) Send(m, msg, other);
			}
		}

		// Calls a message method if the script has one; an exception is logged and play goes on, as in Unity.
		internal static void Send(MonoBehaviour m, string name, object arg) {
			MethodInfo mi;
			var key = (m.GetType(), name);
			if (!methods.TryGetValue(key, out mi)) {
				mi = m.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				methods[key] = mi;
			}
			if (mi == null) return;
			try {
				mi.Invoke(m, mi.GetParameters().Length == 0 ? null : new object[] { arg });
			} catch (TargetInvocationException e) {
				string err = "error: " + m.GetType().Name + "." + name + ": " + e.InnerException;
				Errors.Add(err);
				Console.Error.WriteLine(err);
			}
		}
	}

	/// <summary>
	/// Holds only a position, whereas Unity's Touch also carries finger id, phase and more.
	/// </summary>
	public struct Touch {
		public Vector2 position;
	}

	// Driven by the host: a press or a button seen since the last frame is that frame's "down".
	public static class Input {
		static bool mouse, mouseDown, pressed;
		static HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), fresh = new HashSet<string>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition;
		/// <summary>
		/// Fixed at no touch, whereas Unity reports the device's touch support and current touches.
		/// </summary>
		public static bool touchSupported = false;
		public static int touchCount = 0;
		public static Touch[] touches = new Touch[0];

		public static void SetMouse(bool press, Vector3 screen) {
			if (press && !mouse) pressed = true;
			mouse = press;
			mousePosition = screen;
		}
		public static void SetButtons(IEnumerable<string> buttons, IDictionary<string, float> axisValues) {
			foreach (string b in buttons) { if (!held.Contains(b)) fresh.Add(b); }
			held = new HashSet<string>(buttons);
			axes = new Dictionary<string, float>(axisValues);
		}
		internal static void Clear() { mouse = mouseDown = pressed = false; held.Clear(); down.Clear(); fresh.Clear(); axes.Clear(); }
		internal static void BeginFrame() {
			mouseDown = pressed;
			pressed = false;
			down = fresh;
			fresh = new HashSet<string>();
		}
		/// <summary>
		/// Only button 0 is tracked, whereas Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int b) { return b == 0 && mouseDown; }
		public static bool GetMouseButton(int b) { return b == 0 && mouse; }
		public static bool GetButton(string n) { return held.Contains(n); }
		public static bool GetButtonDown(string n) { return down.Contains(n); }
		public static float GetAxisRaw(string n) { float v; return axes.TryGetValue(n, out v) ? v : 0f; }
	}

	public static class Physics2D {
		/// <summary>
		/// Uses all layers (-1), whereas Unity's one-argument OverlapPoint uses the default raycast
		/// layers, which leave out Ignore Raycast.
		/// </summary>
		public static Collider2D OverlapPoint(Vector2 p) { return OverlapPoint(p, -1); }
		public static Collider2D OverlapPoint(Vector2 p, int layerMask) {
			foreach (GameObject g in Engine.objects) {
				if (g.destroyed || !g.activeInHierarchy || ((1 << g.layer) & layerMask) == 0) continue;
				foreach (Collider2D c in g.components.OfType<Collider2D>()) { if (c.enabled && c.OverlapPoint(p)) return c; }
			}
			return null;
		}
	}

	public static class Application {
		public static void LoadLevel(string name) { Engine.pendingScene = name; }
		/// <summary>
		/// Only reports the URL, whereas Unity opens it in the default browser.
		/// </summary>
		public static void OpenURL(string url) { Engine.Report("url: " + url); }
	}

	public static class Resources {
		// A prefab the host registered, else a text file under Engine.ResourceRoot (.csv or .txt).
		public static Object Load(string path) {
			Object o = Engine.Prefab(path);
			if (o != null) return o;
			foreach (string ext in new[] { ".csv", ".txt" }) {
				string f = Path.Combine(Engine.ResourceRoot, path + ext);
				// Other asset types are not found, unlike Unity's Resources.Load, which loads any
				// asset under a Resources folder.
				if (File.Exists(f)) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(f) };
			}
			return null;
		}
	}

	// Kept in memory; Save writes them to a plain file (one KEY=VALUE a line) and reports them.
	public static class PlayerPrefs {
		/// <summary>
		/// Only ints are kept, whereas Unity's PlayerPrefs also stores floats and strings.
		/// </summary>
		internal static SortedDictionary<string, int> values = new SortedDictionary<string, int>();
		public static string FilePath = "PlayerPrefs.txt";
		public static void SetInt(string key, int v) { values[key] = v; }
		public static int GetInt(string key, int def = 0) { int v; return values.TryGetValue(key, out v) ? v : def; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void Save() {
			File.WriteAllLines(FilePath, values.Select(p => p.Key + "=" + p.Value));
			Engine.Report("prefs: " + string.Join(" ", values.Select(p => p.Key + "=" + p.Value)));
		}
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name;
	}

	public static class SceneManager {
		public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene }; }
	}
}
