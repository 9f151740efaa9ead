// Stand-in for Unity's objects and components: GameObjects in a parent chain, behaviours with
// their messages and coroutines, transforms without scale, box colliders, a camera that looks
// along +z. No rendering, no real physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	/// <summary>Base of what the engine holds; a destroyed object compares equal to null.</summary>
	public class Object {
		private static int lastId;
		internal readonly int id = ++lastId;
		internal bool destroyed;
		private string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>Clones the GameObject under parent, keeping its local position.</summary>
		public static T Instantiate<T>(T original, Transform parent) where T : Object {
			return Clone(original, parent, false, Vector3.zero, Quaternion.identity);
		}

		/// <summary>Clones the object's GameObject as a root at position and rotation.</summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			return Clone(original, null, true, position, rotation);
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj) {
			if (obj != null) {
				Engine.destroyQueue.Add(obj);
			}
		}

		/// <summary>Components of type T on objects active in the hierarchy.</summary>
		public static T[] FindObjectsOfType<T>() where T : Object {
			List<T> found = new List<T>();
			foreach (Component c in Engine.components) {
				if (c is T t && !c.destroyed && c.gameObject.activeInHierarchy) {
					found.Add(t);
				}
			}
			return found.ToArray();
		}

		public static T FindObjectOfType<T>() where T : Object {
			T[] found = FindObjectsOfType<T>();
			return found.Length > 0 ? found[0] : null;
		}

		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return (other == null || other is Object) && this == (Object)other; }
		public override int GetHashCode() { return id; }

		/// <summary>Copies the hierarchy, remapping references into it; then wakes it.</summary>
		private static T Clone<T>(T original, Transform parent, bool placed, Vector3 position, Quaternion rotation) where T : Object {
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(source, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (pair.Key is Component c && !(c is Transform)) {
					CopyFields(c, pair.Value, map);
				}
			}
			if (placed) {
				copy.transform.localPosition = position;
				copy.transform.localRotation = rotation;
			} else {
				copy.transform.Attach(parent);
			}
			Engine.Sync(copy);
			return (T)map[original];
		}

		private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, self = source.activeSelf };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			foreach (Component c in source.components) {
				if (!(c is Transform)) {
					map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType(), true));
				}
			}
			foreach (Transform child in source.transform.children) {
				CopyTree(child.gameObject, map).transform.Attach(copy.transform);
			}
			return copy;
		}

		private static void CopyFields(Component from, Object to, Dictionary<Object, Object> map) {
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType) {
				if (t == typeof(MonoBehaviour)) {
					continue;
				}
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue(from);
					if (value is Object o && map.TryGetValue(o, out Object mapped)) {
						value = mapped;
					}
					f.SetValue(to, value);
				}
			}
		}
	}

	/// <summary>A thing in the scene: a transform, components, tag, layer, active or not.</summary>
	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool self = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name = "New Game Object") {
			this.name = name;
			Engine.objects.Add(this);
			transform = (Transform)Attach(new Transform());
		}

		public Transform transform { get; private set; }
		public bool activeSelf { get { return self; } }

		public bool activeInHierarchy { get {
			return self && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
		} }

		/// <summary>Wakes, enables or disables the behaviours below as that changes.</summary>
		public void SetActive(bool value) {
			if (self == value) {
				return;
			}
			bool was = activeInHierarchy;
			self = value;
			if (was != activeInHierarchy) {
				Engine.Sync(this);
			}
		}

		public bool CompareTag(string tag) { return this.tag == tag; }

		/// <summary>On an active object a behaviour wakes and is enabled at once.</summary>
		public T AddComponent<T>() where T : Component {
			T c = (T)Attach((T)Activator.CreateInstance(typeof(T), true));
			(c as MonoBehaviour)?.Sync();
			return c;
		}

		internal Component Attach(Component c) {
			c.owner = this;
			components.Add(c);
			Engine.components.Add(c);
			return c;
		}

		/// <summary>The first component that is a T (class, base class or interface).</summary>
		public T GetComponent<T>() {
			foreach (Component c in components) {
				if (c is T t) {
					return t;
				}
			}
			return default(T);
		}

		/// <summary>The first active object of that name.</summary>
		public static GameObject Find(string name) {
			foreach (GameObject g in Engine.objects) {
				if (g.activeInHierarchy && g.name == name) {
					return g;
				}
			}
			return null;
		}
	}

	/// <summary>A part of a GameObject; its name and tag are the GameObject's.</summary>
	public class Component : Object {
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public bool CompareTag(string tag) { return owner.CompareTag(tag); }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }
	}

	/// <summary>A component that can be enabled and disabled.</summary>
	public class Behaviour : Component {
		private bool on = true;

		public bool enabled { get { return on; } set {
			if (on != value) {
				on = value;
				(this as MonoBehaviour)?.Sync();
			}
		} }
	}

	/// <summary>A script: the engine sends it messages by name and runs its coroutines.</summary>
	public class MonoBehaviour : Behaviour {
		internal bool awoken, started, live;

		/// <summary>Runs to the first yield at once; the engine resumes it.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) {
			if (!gameObject.activeInHierarchy) {
				Debug.Log("Coroutine not started: " + name + " is inactive");
				return null;
			}
			Coroutine co = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add(co);
			co.Step();
			return co;
		}

		/// <summary>Awake once when first active; OnEnable or OnDisable as that changes.</summary>
		internal void Sync() {
			if (destroyed) {
				return;
			}
			if (!awoken && gameObject.activeInHierarchy) {
				awoken = true;
				Send("Awake");
			}
			bool on = enabled && gameObject.activeInHierarchy;
			if (on && !live) {
				live = true;
				Send("OnEnable");
			} else if (!on && live) {
				live = false;
				Send("OnDisable");
			}
			if (!gameObject.activeInHierarchy) {
				Engine.StopCoroutines(this);
			}
		}

		internal void Send(string message, object arg = null) {
			MethodInfo method = Engine.Message(GetType(), message);
			if (method != null) {
				object[] args = method.GetParameters().Length == 0 ? null : new[] { arg };
				method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
		}
	}

	/// <summary>A running coroutine; yielding it waits until it has finished.</summary>
	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal double until;
		internal int frame;
		internal bool done;

		/// <summary>Once a frame at most; null waits a frame, a Coroutine its end.</summary>
		internal bool Ready() {
			if (Time.frameCount <= frame) {
				return false;
			}
			if (wait is WaitForSeconds) {
				return Time.now >= until - 1e-6;
			}
			return !(wait is Coroutine c) || c.done;
		}

		internal void Step() {
			frame = Time.frameCount;
			bool more;
			try {
				more = routine.MoveNext();
			} catch {
				done = true;
				throw;
			}
			if (!more) {
				done = true;
				return;
			}
			wait = routine.Current;
			if (wait is WaitForSeconds w) {
				until = Time.now + w.seconds;
			} else if (wait is IEnumerator nested) {
				wait = owner.StartCoroutine(nested);
			}
		}
	}

	/// <summary>Yielded from a coroutine: resumes once that much game time passed.</summary>
	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Local position and rotation; world ones follow the parents, no scale.</summary>
	public class Transform : Component {
		private Transform up;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;

		/// <summary>Setting it keeps the world position and rotation.</summary>
		public Transform parent { get { return up; } set {
			if (ReferenceEquals(up, value)) {
				return;
			}
			Vector3 p = position;
			Quaternion r = rotation;
			bool was = gameObject.activeInHierarchy;
			Attach(value);
			position = p;
			rotation = r;
			if (was != gameObject.activeInHierarchy) {
				Engine.Sync(gameObject);
			}
		} }

		internal void Attach(Transform parent) {
			up?.children.Remove(this);
			up = parent;
			parent?.children.Add(this);
		}

		public Vector3 position {
			get { return up is null ? localPosition : up.position + up.rotation * localPosition; }
			set { localPosition = up is null ? value : Quaternion.Inverse(up.rotation) * (value - up.position); }
		}

		public Quaternion rotation {
			get { return up is null ? localRotation : up.rotation * localRotation; }
			set { localRotation = up is null ? value : Quaternion.Inverse(up.rotation) * value; }
		}

		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 InverseTransformPoint(Vector3 point) {
			return Quaternion.Inverse(rotation) * (point - position);
		}
	}

	/// <summary>A shape for raycasts and triggers.</summary>
	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
	}

	/// <summary>An axis-aligned box of size, centred at the position plus center.</summary>
	public class BoxCollider : Collider {
		public Vector3 size = new Vector3(1, 1, 1);
		public Vector3 center;

		internal Vector3 Center { get { return transform.position + center; } }
	}

	/// <summary>Looks along +z from its position (rotation ignored).</summary>
	public class Camera : Behaviour {
		private const float Near = 0.3f;
		public bool orthographic;
		public float orthographicSize = 5;
		public float fieldOfView = 60;

		/// <summary>The first enabled camera tagged "MainCamera" on an active object.</summary>
		public static Camera main { get {
			foreach (Component c in Engine.components) {
				if (c is Camera cam && !cam.destroyed && cam.enabled && cam.CompareTag("MainCamera") && cam.gameObject.activeInHierarchy) {
					return cam;
				}
			}
			return null;
		} }

		/// <summary>Half the view's height at distance ahead of the camera.</summary>
		private float HalfHeight(float distance) {
			return orthographic ? orthographicSize : distance * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
		}

		private static float Aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>The z of the point is the distance ahead of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 point) {
			float h = HalfHeight(point.z);
			Vector3 view = new Vector3((point.x / Screen.width * 2 - 1) * h * Aspect, (point.y / Screen.height * 2 - 1) * h, point.z);
			return transform.position + view;
		}

		/// <summary>The z of the result is the distance ahead of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 point) {
			Vector3 view = point - transform.position;
			float h = HalfHeight(view.z);
			return new Vector3((view.x / (h * Aspect) + 1) * 0.5f * Screen.width, (view.y / h + 1) * 0.5f * Screen.height, view.z);
		}

		/// <summary>From the near plane, through the screen point.</summary>
		public Ray ScreenPointToRay(Vector3 point) {
			Vector3 origin = ScreenToWorldPoint(new Vector3(point.x, point.y, Near));
			return new Ray(origin, orthographic ? Vector3.forward : origin - transform.position);
		}
	}

	/// <summary>Draws a sprite in a colour (nothing is drawn here).</summary>
	public class SpriteRenderer : Component {
		public Color color = Color.white;
		public Sprite sprite;
		public bool enabled = true;
	}

	/// <summary>An image asset.</summary>
	public class Sprite : Object { }

	/// <summary>A sound asset.</summary>
	public class AudioClip : Object { }

	/// <summary>Plays no animation; remembers every trigger set, in order.</summary>
	public class Animator : Behaviour {
		public List<string> Triggers = new List<string>();

		public void SetTrigger(string name) { Triggers.Add(name); }
	}

	/// <summary>Particles (none drawn): playing or paused.</summary>
	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
	}
}

namespace UnityEngine.Audio {
	/// <summary>A mixer output (no sound here).</summary>
	public class AudioMixerGroup : Object { }
}

namespace UnityEngine.UI { }
