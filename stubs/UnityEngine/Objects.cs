// Plain stand-in for Unity's objects and components (Object, GameObject, Component, Transform,
// MonoBehaviour, SpriteRenderer, BoxCollider2D, Sprite, AudioSource, UI.Text): not Unity.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// Each GameObject adds itself to Engine.objects when made, Destroy only queues it in
	/// Engine.destroyQueue, and Awake reaches a MonoBehaviour through Engine.building or
	/// Engine.Send.
	/// </summary>
	public class Object {
		public string name = "";
		internal bool destroyed;

		public static bool operator ==(Object a, Object b) {
			bool an = Dead(a), bn = Dead(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed || (o is Component c && c.gameObject.destroyed); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object ob && this == ob; }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// A component passed here queues its whole GameObject for destruction, unlike Unity, which
		/// removes just that component.
		/// </summary>
		public static void Destroy(Object o) {
			if (o is GameObject g) Engine.destroyQueue.Add(g);
			else if (o is Component c) Engine.destroyQueue.Add(c.gameObject);
		}
		public static void DontDestroyOnLoad(Object o) {
			GameObject g = o is Component c ? c.gameObject : o as GameObject;
			if (g != null) Engine.kept.Add(g);
		}
		// Copies the object and its components, with the public fields an inspector would keep.
		public static T Instantiate<T>(T original) where T : Object {
			GameObject src = original is Component c ? c.gameObject : original as GameObject;
			GameObject copy = new GameObject(src.name + "(Clone)");
			copy.tag = src.tag;
			copy.layer = src.layer;
			copy.transform.localPosition = src.transform.localPosition;
			copy.transform.localScale = src.transform.localScale;
			copy.transform.rotation = src.transform.rotation;
			// Only this object's own components are copied and its child transforms are not
			// cloned, unlike Unity, which copies the whole hierarchy.
			foreach (Component comp in src.components) {
				if (comp is Transform) continue;
				Component n = copy.Add(comp.GetType(), false);
				foreach (FieldInfo f in comp.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
					if (!f.DeclaringType.Namespace?.StartsWith("UnityEngine") ?? true) f.SetValue(n, f.GetValue(comp));
				}
				n.CopyFrom(comp);
			}
			foreach (Component comp in copy.components) copy.Awake(comp);
			if (original is Component oc) return copy.GetComponent(oc.GetType()) as T;
			return copy as T;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool isPrefab;
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		public bool activeSelf = true;
		public GameObject gameObject { get { return this; } }

		public GameObject(string name) {
			this.name = name;
			transform = (Transform)Add(typeof(Transform), false);
			Engine.objects.Add(this);
		}
		public GameObject() : this("New Game Object") { }

		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Only sets the flag and sends no OnEnable or OnDisable, unlike Unity.
		/// </summary>
		public void SetActive(bool a) { activeSelf = a; }

		internal Component Add(Type t, bool awake) {
			Component c = (Component)Activator.CreateInstance(t);
			c.gameObject = this;
			components.Add(c);
			if (awake) Awake(c);
			return c;
		}
		internal void Awake(Component c) {
			if (c is MonoBehaviour m && !isPrefab && activeInHierarchy) {
				if (Engine.building != null) Engine.building.Add(m); else Engine.Send(m, "Awake", null);
			}
		}
		public T AddComponent<T>() where T : Component { return (T)Add(typeof(T), true); }
		public Component GetComponent(Type t) {
			foreach (Component c in components) { if (t.IsInstanceOfType(c)) return c; }
			return null;
		}
		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }
		/// <summary>
		/// Children on inactive objects are included here, unlike Unity's default, which skips
		/// them.
		/// </summary>
		public T[] GetComponentsInChildren<T>() where T : class {
			List<T> l = new List<T>();
			foreach (Component c in components) { if (c is T t) l.Add(t); }
			foreach (Transform ch in transform.children) l.AddRange(ch.gameObject.GetComponentsInChildren<T>());
			return l.ToArray();
		}
		public static GameObject Find(string name) {
			foreach (GameObject g in Engine.objects) { if (g.name == name && !g.destroyed && g.activeInHierarchy) return g; }
			return null;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() where T : class { return gameObject.GetComponentsInChildren<T>(); }
		internal virtual void CopyFrom(Component c) { }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
	}

	// Position, scale and rotation; a child follows its parent (scale applied, rotation left out).
	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();

		public Transform parent { get { return parentT; } set { SetParent(value); } }
		public void SetParent(Transform p) {
			if (parentT != null) parentT.children.Remove(this);
			parentT = p;
			if (p != null) p.children.Add(this);
		}
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int i) { return children[i]; }
		public Vector3 lossyScale { get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); } }
		public Vector3 position {
			get { return parentT == null ? localPosition : parentT.position + Vector3.Scale(parentT.lossyScale, localPosition); }
			set {
				if (parentT == null) { localPosition = value; return; }
				Vector3 s = parentT.lossyScale, d = value - parentT.position;
				localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
			}
		}
		public void Rotate(Vector3 e) { rotation.eulerAngles = rotation.eulerAngles + e; }
	}

	public struct Bounds {
		public Vector3 center, size;
	}

	public class Sprite : Object {
		public Sprite(string name) { this.name = name; }
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX, flipY;
		public int sortingOrder;
		public bool enabled = true;
		internal override void CopyFrom(Component c) {
			SpriteRenderer s = (SpriteRenderer)c;
			sprite = s.sprite; color = s.color; flipX = s.flipX; flipY = s.flipY; sortingOrder = s.sortingOrder; enabled = s.enabled;
		}
	}

	public class Collider2D : Component {
		public Vector2 offset;
		/// <summary>
		/// Defaults to true here, whereas Unity's colliders start with isTrigger false.
		/// </summary>
		public bool isTrigger = true;
		public bool enabled = true;
		internal virtual Vector2 Size { get { return new Vector2(0, 0); } }
		// World box: position + offset * scale, size * scale.
		internal bool Box(out float x0, out float y0, out float x1, out float y1) {
			Vector3 s = transform.lossyScale, p = transform.position;
			float cx = p.x + offset.x * s.x, cy = p.y + offset.y * s.y;
			float hw = Math.Abs(Size.x * s.x) / 2, hh = Math.Abs(Size.y * s.y) / 2;
			x0 = cx - hw; x1 = cx + hw; y0 = cy - hh; y1 = cy + hh;
			return hw > 0 && hh > 0;
		}
		public Bounds bounds {
			get { float x0, y0, x1, y1; Box(out x0, out y0, out x1, out y1); return new Bounds { center = new Vector3((x0 + x1) / 2, (y0 + y1) / 2, 0), size = new Vector3(x1 - x0, y1 - y0, 0) }; }
		}
		public bool OverlapPoint(Vector2 p) {
			float x0, y0, x1, y1;
			return Box(out x0, out y0, out x1, out y1) && x0 <= p.x && p.x <= x1 && y0 <= p.y && p.y <= y1;
		}
		internal override void CopyFrom(Component c) { offset = ((Collider2D)c).offset; isTrigger = ((Collider2D)c).isTrigger; }
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);
		internal override Vector2 Size { get { return size; } }
		internal override void CopyFrom(Component c) { base.CopyFrom(c); size = ((BoxCollider2D)c).size; }
	}

	public class Camera : Component {
		/// <summary>
		/// Finds the camera by the object name "Main Camera", unlike Unity, which looks for the
		/// MainCamera tag.
		/// </summary>
		public static Camera main { get { GameObject g = GameObject.Find("Main Camera"); return g == null ? null : g.GetComponent<Camera>(); } }
		// The screen is 400 x 240 pixels, 0.01 world units a pixel, centred on the camera.
		public Vector3 ScreenToWorldPoint(Vector3 p) {
			return new Vector3(transform.position.x + (p.x - 200) * 0.01f, transform.position.y + (p.y - 120) * 0.01f, p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p) {
			return new Vector3((p.x - transform.position.x) * 100 + 200, (p.y - transform.position.y) * 100 + 120, p.z);
		}
	}

	public class AudioClip : Object {
		public AudioClip(string name) { this.name = name; }
	}

	// Records what it plays: reported as "<object name>: <clip> <volume>" and "<object name>: stop".
	public class AudioSource : Component {
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool isPlaying;
		public void Play() { isPlaying = true; Report(clip, volume); }
		public void Stop() { isPlaying = false; Engine.Report(gameObject.name + ": stop"); }
		public void PlayOneShot(AudioClip c, float vol) { Report(c, vol); }
		void Report(AudioClip c, float vol) {
			Engine.Report(gameObject.name + ": " + (c == null ? "-" : c.name) + " " + vol.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}
	}

	public class TextAsset : Object {
		public string text;
	}
}

namespace UnityEngine.UI {
	public class Text : MonoBehaviour {
		public string text = "";
		internal override void CopyFrom(Component c) { text = ((Text)c).text; }
	}
}
