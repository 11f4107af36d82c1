// Stand-in for the Unity player loop: scenes, frames, script messages by reflection, timers,
// coroutines and 2D box physics. The host (example/) registers the scenes and feeds each frame's input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		public static int scene;
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<Action> late = new List<Action>();
		internal static List<Timer> timers = new List<Timer>();
		internal static int frame, next = -1;
		internal static bool building;
		static Vector2[] held = new Vector2[0];
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal class Timer {
			public MonoBehaviour owner;
			public string method;
			public IEnumerator routine;
			public int due, every;
		}

		// A prefab: an object outside the running scene, only ever copied.
		public static GameObject Asset(string name) => new GameObject(name) { asset = true };

		public static void Load(int index) {
			foreach (GameObject g in objects) g.gone = true;
			objects.Clear();
			late.Clear();
			timers.Clear();
			touching.Clear();
			next = -1;
			// Reseeds Random with index + 1 on every load, so a scene starts from the same random
			// state each time; Unity does not reseed Random when a scene loads.
			Random.rng = new System.Random(index + 1);
			scene = index;
			Debug.Log("loaded scene " + index);
			building = true;
			scenes[index]();
			building = false;
			foreach (GameObject g in objects.ToArray())
				if (g.transform.parent == null) g.Wake();
		}

		// One frame: the fingers held and the key that goes down in it. fingers[i] is finger i; one off the
		// screen (x < 0) is not down, so a finger can lift while a later one stays and moves up the touch list.
		public static void Step(KeyCode key = KeyCode.None, params Vector2[] fingers) {
			Input.key = key;
			Input.touches.Clear();
			for (int i = 0; i < Math.Max(fingers.Length, held.Length); i++) {
				bool down = i < fingers.Length && fingers[i].x >= 0, was = i < held.Length && held[i].x >= 0;
				if (down || was)
					Input.touches.Add(new Touch {
						fingerId = i,
						position = down ? fingers[i] : held[i],
						phase = !down ? TouchPhase.Ended : !was ? TouchPhase.Began
							: held[i].x == fingers[i].x && held[i].y == fingers[i].y ? TouchPhase.Stationary : TouchPhase.Moved
					});
			}
			held = fingers;
			frame++;

			// Start, Update, timers and coroutines, then FixedUpdate and physics, each run once a
			// frame here; Unity runs FixedUpdate and physics before Update, on a fixed step that
			// can run zero or several times a frame.
			Each(m => { if (!m.started) { m.started = true; Call(m, "Start"); } });
			Each(m => { if (m.started) Call(m, "Update"); });
			foreach (Timer t in timers.ToArray()) {
				if (!t.owner) timers.Remove(t);
				else if (frame >= t.due) {
					if (t.routine != null) {
						timers.Remove(t);
						if (t.owner.gameObject.activeInHierarchy) Resume(t.owner, t.routine);
					}
					else {
						if (t.every > 0) t.due += t.every; else timers.Remove(t);
						Call(t.owner, t.method);
					}
				}
			}
			Each(m => { if (m.started) Call(m, "FixedUpdate"); });
			Physics();

			foreach (Action a in late.ToArray()) a();
			late.Clear();
			if (next >= 0) Load(next);
		}

		static void Each(Action<MonoBehaviour> act) {
			foreach (GameObject g in objects.ToArray())
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour m && g.activeInHierarchy) act(m);
		}

		internal static int Frames(float seconds) => (int)Math.Round(seconds / Time.deltaTime);

		internal static void Resume(MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext())
				timers.Add(new Timer { owner = owner, routine = routine, due = frame + (routine.Current is WaitForSeconds w ? Frames(w.seconds) : 1) });
		}

		internal static void Wake(MonoBehaviour m) {
			if (!m.awoken) {
				m.awoken = true;
				Call(m, "Awake");
			}
			Call(m, "OnEnable");
		}

		internal static void Kill(GameObject g) {
			g.gone = true;
			objects.Remove(g);
			g.transform.SetParent(null);
			foreach (Transform child in g.transform.children.ToArray()) Kill(child.gameObject);
		}

		// Calls a script's method by name, private ones too; an exception is printed and the frame goes on.
		internal static bool Call(MonoBehaviour m, string name, object arg = null) {
			Type type = m.GetType();
			if (!methods.TryGetValue((type, name), out MethodInfo method)) {
				for (Type t = type; method == null && t != null; t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
				methods[(type, name)] = method;
			}
			if (method == null) return false;
			try {
				method.Invoke(m, method.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e) {
				Debug.Log(type.Name + "." + name + ": " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
			}
			return true;
		}

		static void Physics() {
			List<Collider2D> colliders = new List<Collider2D>();
			foreach (GameObject g in objects.ToArray()) {
				if (!g.activeInHierarchy) continue;
				Rigidbody2D body = g.GetComponent<Rigidbody2D>();
				if (body) g.transform.position += (Vector3)(body.velocity * Time.deltaTime);
				colliders.AddRange(g.components.OfType<Collider2D>());
			}
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider2D a = colliders[i], b = colliders[j];
					Vector3 d = a.transform.position - b.transform.position;
					float px = (a.size.x + b.size.x) / 2 - Math.Abs(d.x), py = (a.size.y + b.size.y) / 2 - Math.Abs(d.y);
					// Boxes are sized around transform positions, with scale and rotation ignored,
					// and triggers fire without any Rigidbody2D; Unity scales colliders by the
					// transform and needs a Rigidbody2D on one of the pair. A hit only flips one
					// velocity axis and sends no stay or exit messages.
					if (px <= 0 || py <= 0 || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy || !now.Add((a, b)) || touching.Contains((a, b))) continue;
					if (a.isTrigger || b.isTrigger) {
						a.gameObject.Send("OnTriggerEnter2D", b);
						b.gameObject.Send("OnTriggerEnter2D", a);
						continue;
					}
					foreach (Collider2D c in new[] { a, b }) {
						Rigidbody2D body = c.GetComponent<Rigidbody2D>();
						if (!body) continue;
						if (px < py) body.velocity.x = -body.velocity.x;
						else body.velocity.y = -body.velocity.y;
					}
					a.gameObject.Send("OnCollisionEnter2D", new Collision2D());
					b.gameObject.Send("OnCollisionEnter2D", new Collision2D());
				}
			foreach ((Collider2D a, Collider2D b) in touching)
				if (!now.Contains((a, b)) && (a.isTrigger || b.isTrigger)) {
					if (a.gameObject.activeInHierarchy) a.gameObject.Send("OnTriggerExit2D", b);
					if (b.gameObject.activeInHierarchy) b.gameObject.Send("OnTriggerExit2D", a);
				}
			touching = now;
		}
	}
}
