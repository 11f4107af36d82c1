// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI): only the objects, components and
// services that src/, example/ and tests/ call. Engine.cs holds the frame loop that drives them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool gone;
		internal virtual bool alive => !gone;

		public static implicit operator bool(Object o) => !(o is null) && o.alive;
		public static bool operator ==(Object a, Object b) => !a ? !b : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);

		/// <summary>
		/// Only a GameObject is accepted, and only public instance fields are copied into fresh
		/// components. References into the copied hierarchy still point at the original. Unity also
		/// clones components, copies serialized private fields and remaps such references to the
		/// clone.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = Copy((GameObject)original, null);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.Wake();
			return copy;
		}

		static GameObject Copy(GameObject o, Transform parent) {
			GameObject g = new GameObject(o.name) { tag = o.tag, active = o.active };
			g.transform.position = o.transform.position;
			g.transform.rotation = o.transform.rotation;
			g.transform.localScale = o.transform.localScale;
			g.transform.SetParent(parent);
			foreach (Component c in o.components) {
				Component n = (Component)Activator.CreateInstance(c.GetType());
				n.gameObject = g;
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
					f.SetValue(n, f.GetValue(c));
				g.components.Add(n);
			}
			foreach (Transform child in o.transform.children)
				Copy(child.gameObject, g.transform);
			return g;
		}

		/// <summary>
		/// The object is cast to GameObject, so passing a component throws at the end of the frame;
		/// Unity would remove just that component.
		/// </summary>
		public static void Destroy(Object o) {
			Engine.late.Add(() => Engine.Kill((GameObject)o));
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool asset;
		internal bool active = true;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && !gone && (transform.parent ? transform.parent.gameObject.activeInHierarchy : !asset);

		/// <summary>
		/// No OnDisable is ever sent when an object goes inactive, unlike Unity.
		/// </summary>
		public void SetActive(bool value) {
			bool was = activeInHierarchy;
			active = value;
			if (!was) Wake();
		}

		internal void Wake() {
			if (!activeInHierarchy || Engine.building) return;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour m) Engine.Wake(m);
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.Wake();
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add(c);
			if (c is MonoBehaviour m && activeInHierarchy && !Engine.building) Engine.Wake(m);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// Inactive children are searched too, while Unity's GetComponentInChildren skips inactive
		/// objects unless asked.
		/// </summary>
		internal T GetComponentInChildren<T>() where T : class {
			T c = GetComponent<T>();
			foreach (Transform child in transform.children)
				c = c ?? child.gameObject.GetComponentInChildren<T>();
			return c;
		}

		public void SendMessage(string methodName, object value = null) {
			if (!Send(methodName, value)) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		internal bool Send(string methodName, object value) {
			bool found = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour m) found |= Engine.Call(m, methodName, value);
			return found;
		}

		public static GameObject Find(string name) => Engine.objects.Find(g => g.name == name && g.activeInHierarchy);
		public static GameObject FindWithTag(string tag) => Engine.objects.Find(g => g.tag == tag && g.activeInHierarchy);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.FindAll(g => g.tag == tag && g.activeInHierarchy).ToArray();
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		internal override bool alive => gameObject.alive;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();
	}

	public class Transform : Component {
		Vector3 pos;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal Transform parent;
		internal List<Transform> children = new List<Transform>();

		/// <summary>
		/// Children follow a change of position by the same offset, but not rotation or scale, as
		/// they would in Unity.
		/// </summary>
		public Vector3 position {
			get => pos;
			set {
				Vector3 delta = value - pos;
				pos = value;
				foreach (Transform child in children) child.position += delta;
			}
		}

		public Vector3 up {
			get {
				double a = rotation.angle * Math.PI / 180;
				return new Vector3((float)-Math.Sin(a), (float)Math.Cos(a));
			}
		}

		public void SetParent(Transform p) {
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
		}

		public Transform FindChild(string name) => children.Find(c => c.gameObject.name == name);
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;

		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, due = Engine.frame + Engine.Frames(time), every = Engine.Frames(repeatRate) });
		}

		public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);

		public static void print(object message) => Debug.Log(message);
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Application {
		public static void LoadLevel(int index) { Engine.next = index; }
	}

	public static class Time {
		public static float deltaTime => 1f / 60;
	}

	public static class Random {
		internal static System.Random rng = new System.Random(1);
		public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
	}

	public static class Screen {
		public static int width => 1024;
		public static int height => 768;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None, A, D, LeftArrow, RightArrow }

	public struct Touch {
		public int fingerId;
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input {
		internal static List<Touch> touches = new List<Touch>();
		internal static KeyCode key;
		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetKeyDown(KeyCode k) => k != KeyCode.None && k == key;
		// A lifted finger is also a left-button release, as Unity simulates the mouse from touches.
		public static bool GetMouseButtonUp(int button) => button == 0 && touches.Exists(t => t.phase == TouchPhase.Ended);
	}

	public class Camera : Component {
		/// <summary>
		/// The half-height of the view is fixed at 5 world units; Unity reads the camera's own
		/// orthographicSize.
		/// </summary>
		const float orthographicSize = 5;

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			float unit = 2 * orthographicSize / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
		}
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
	}

	public class Collider2D : Component {
		public Vector2 size = new Vector2(1, 1);
		public bool isTrigger;
	}

	public class Collision2D {
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop;

		// No speaker: a sound that starts is a line, written at the end of the frame as the loop is known by then.
		public void Play() {
			if (clip) Engine.late.Add(() => Debug.Log("sound " + clip.name + (loop ? " loop" : "")));
		}

		/// <summary>
		/// Does nothing here, whereas Unity stops the source's playback.
		/// </summary>
		public void Stop() { }

		public void PlayOneShot(AudioClip c) => Debug.Log("sound " + c.name);
	}

	public class ParticleSystem : Component {
		public Color startColor = new Color(1, 1, 1, 1);
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
	}
}
