// Stand-in for Unity's player loop and its static services (time, input, screen, application,
// log, raycasts, layers, scenes), driven by the host: Engine.Frame runs one frame, and the
// setters on Input, Screen and Application play the player and the device. No real physics.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	/// <summary>
	/// The host's side: Reset clears the world, Frame runs one frame (Start, triggers, mouse
	/// messages, Update, coroutines, then the destroys and scene load of the frame).
	/// </summary>
	public static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		private static Dictionary<long, BoxCollider[]> touching = new Dictionary<long, BoxCollider[]>();
		private static GameObject hovered;
		private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Destroys all at once; time, input, device and sound start over.</summary>
		public static void Reset(string scene) {
			DestroyAll();
			Time.now = 0;
			Time.deltaTime = 0;
			Time.frameCount = 0;
			Input.Reset();
			Screen.width = 1920;
			Screen.height = 1080;
			Application.isMobilePlatform = false;
			Application.OpenedURL = null;
			Application.HasQuit = false;
			AkSoundEngine.Events.Clear();
			AkSoundEngine.RTPCs.Clear();
			SceneManager.active = scene;
			SceneManager.pending = null;
		}

		public static void Frame(float deltaTime) {
			Time.now += deltaTime;
			Time.deltaTime = deltaTime;
			Time.frameCount++;
			Input.BeginFrame();

			for (bool again = true; again;) {
				again = false;
				foreach (Component c in components.ToArray()) {
					if (c is MonoBehaviour m && m.live && !m.started) {
						m.started = again = true;
						m.Send("Start");
					}
				}
			}
			Triggers();
			Hover();
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour m && m.live && m.started) {
					m.Send("Update");
				}
			}
			foreach (Coroutine co in coroutines.ToArray()) {
				if (!co.done && co.Ready()) {
					co.Step();
				}
			}
			coroutines.RemoveAll(co => co.done);

			while (destroyQueue.Count > 0) {
				Object[] queue = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in queue) {
					DestroyNow(o);
				}
			}
			components.RemoveAll(c => c.destroyed);
			objects.RemoveAll(g => g.destroyed);
			if (SceneManager.pending != null) {
				DestroyAll();
				SceneManager.active = SceneManager.pending;
				SceneManager.pending = null;
			}
			Input.EndFrame();
		}

		/// <summary>Brings the behaviours of the object and below in line with it.</summary>
		internal static void Sync(GameObject go) {
			foreach (Component c in go.components.ToArray()) {
				(c as MonoBehaviour)?.Sync();
			}
			foreach (Transform child in go.transform.children.ToArray()) {
				Sync(child.gameObject);
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner) {
			foreach (Coroutine co in coroutines) {
				if (ReferenceEquals(co.owner, owner)) {
					co.done = true;
				}
			}
		}

		/// <summary>The method of that name, whatever its access; the most derived wins.</summary>
		internal static MethodInfo Message(Type type, string name) {
			if (messages.TryGetValue((type, name), out MethodInfo found)) {
				return found;
			}
			for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name == name && m.GetParameters().Length <= 1) {
						found = m;
					}
				}
			}
			return messages[(type, name)] = found;
		}

		/// <summary>To every behaviour of the object, or only to the enabled ones.</summary>
		private static void Send(GameObject go, string message, object arg, bool enabledOnly) {
			foreach (Component c in go.components.ToArray()) {
				if (c is MonoBehaviour m && !m.destroyed && (m.live || !enabledOnly)) {
					m.Send(message, arg);
				}
			}
		}

		internal static bool Usable(BoxCollider box) {
			return !box.destroyed && box.enabled && box.gameObject.activeInHierarchy;
		}

		/// <summary>
		/// Pairs of overlapping boxes, one a trigger: Enter when they start, Stay while they last,
		/// Exit when they part; a pair one of which went away is dropped without a message. As in
		/// Unity, trigger messages reach disabled behaviours too.
		/// </summary>
		private static void Triggers() {
			List<BoxCollider> boxes = new List<BoxCollider>();
			foreach (Component c in components) {
				if (c is BoxCollider box && Usable(box)) {
					boxes.Add(box);
				}
			}
			Dictionary<long, BoxCollider[]> now = new Dictionary<long, BoxCollider[]>();
			for (int i = 0; i < boxes.Count; i++) {
				for (int j = i + 1; j < boxes.Count; j++) {
					BoxCollider a = boxes[i], b = boxes[j];
					if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Overlap(a, b)) {
						now[Math.Min(a.id, b.id) * (1L << 32) + Math.Max(a.id, b.id)] = new[] { a, b };
					}
				}
			}
			Dictionary<long, BoxCollider[]> before = touching;
			touching = now;
			foreach (KeyValuePair<long, BoxCollider[]> pair in now) {
				Touch(pair.Value, before.ContainsKey(pair.Key) ? "OnTriggerStay" : "OnTriggerEnter");
			}
			foreach (KeyValuePair<long, BoxCollider[]> pair in before) {
				if (!now.ContainsKey(pair.Key) && Usable(pair.Value[0]) && Usable(pair.Value[1])) {
					Touch(pair.Value, "OnTriggerExit");
				}
			}
		}

		private static void Touch(BoxCollider[] pair, string message) {
			Send(pair[0].gameObject, message, pair[1], false);
			Send(pair[1].gameObject, message, pair[0], false);
		}

		private static bool Overlap(BoxCollider a, BoxCollider b) {
			Vector3 d = a.Center - b.Center, s = (a.size + b.size) * 0.5f;
			return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
		}

		/// <summary>OnMouseOver to what is under the pointer, OnMouseExit to the last.</summary>
		private static void Hover() {
			GameObject over = null;
			Camera cam = Camera.main;
			RaycastHit hit;
			if (cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit)) {
				over = hit.collider.gameObject;
			}
			if (hovered != null && !ReferenceEquals(hovered, over)) {
				Send(hovered, "OnMouseExit", null, true);
			}
			hovered = over;
			if (over != null) {
				Send(over, "OnMouseOver", null, true);
			}
		}

		/// <summary>A GameObject goes with all below it; OnDisable first.</summary>
		private static void DestroyNow(Object o) {
			if (o.destroyed) {
				return;
			}
			if (o is GameObject go) {
				foreach (Component c in go.components.ToArray()) {
					Disable(c);
				}
				foreach (Transform child in go.transform.children.ToArray()) {
					DestroyNow(child.gameObject);
				}
				foreach (Component c in go.components) {
					c.destroyed = true;
				}
				go.destroyed = true;
				go.transform.Attach(null);
			} else if (o is Component c && !(c is Transform)) {
				Disable(c);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		private static void Disable(Component c) {
			if (c is MonoBehaviour m) {
				StopCoroutines(m);
				if (m.live) {
					m.live = false;
					m.Send("OnDisable");
				}
			}
		}

		private static void DestroyAll() {
			for (int i = 0; i < objects.Count; i++) {
				if (objects[i].transform.parent is null) {
					DestroyNow(objects[i]);
				}
			}
			objects.Clear();
			components.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			touching.Clear();
			hovered = null;
		}
	}

	/// <summary>Game time; it advances only with Engine.Frame.</summary>
	public static class Time {
		internal static double now;

		public static float deltaTime { get; internal set; }
		public static float time { get { return (float)now; } }
		/// <summary>The same clock as time here, so runs repeat exactly.</summary>
		public static float realtimeSinceStartup { get { return (float)now; } }
		public static int frameCount { get; internal set; }
	}

	/// <summary>
	/// The pointer, keys and axes, as the host sets them; a button's Down and Up follow from one
	/// frame to the next.
	/// </summary>
	public static class Input {
		private static bool held, wasHeld;
		private static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		/// <summary>Screen pixels, z 0.</summary>
		public static Vector3 mousePosition { get; set; }
		/// <summary>The left button is held.</summary>
		public static bool MouseHeld { get; set; }

		/// <summary>GetKeyDown(key) is true in the next frame.</summary>
		public static void PressKey(KeyCode key) { pressed.Add(key); }
		public static void SetAxis(string name, float value) { axes[name] = value; }

		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0; }

		internal static void BeginFrame() {
			wasHeld = held;
			held = MouseHeld;
			down.UnionWith(pressed);
			pressed.Clear();
		}

		internal static void EndFrame() { down.Clear(); }

		internal static void Reset() {
			mousePosition = Vector3.zero;
			MouseHeld = held = wasHeld = false;
			pressed.Clear();
			down.Clear();
			axes.Clear();
		}
	}

	/// <summary>The screen's size in pixels, as the host sets it.</summary>
	public static class Screen {
		public static int width { get; set; } = 1920;
		public static int height { get; set; } = 1080;
	}

	/// <summary>The platform, its folders, and the URL opened and quit asked for.</summary>
	public static class Application {
		private static string dataPath;

		public static bool isMobilePlatform { get; set; }
		public static string OpenedURL { get; internal set; }
		public static bool HasQuit { get; internal set; }

		public static string persistentDataPath {
			get { return dataPath ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game"); }
			set { dataPath = value; }
		}

		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

		public static void OpenURL(string url) {
			Console.WriteLine("OpenURL " + url);
			OpenedURL = url;
		}

		public static void Quit() {
			Console.WriteLine("Quit");
			HasQuit = true;
		}
	}

	/// <summary>The log, to standard output.</summary>
	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	/// <summary>Raycasts against enabled BoxColliders on active objects.</summary>
	public static class Physics {
		/// <summary>The nearest box within maxDistance on a layer in layerMask (default: all but
		/// Ignore Raycast); triggers too.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = ~(1 << 2)) {
			hitInfo = new RaycastHit();
			float best = maxDistance;
			foreach (Component c in Engine.components) {
				if (c is BoxCollider box && Engine.Usable(box) && (layerMask & (1 << box.gameObject.layer)) != 0) {
					float d = Distance(ray, box);
					if (d >= 0 && d <= maxDistance && (hitInfo.collider is null || d < best)) {
						best = d;
						hitInfo.collider = box;
					}
				}
			}
			return !(hitInfo.collider is null);
		}

		/// <summary>Where the ray enters the box, or -1 (also when it starts inside).</summary>
		private static float Distance(Ray ray, BoxCollider box) {
			Vector3 c = box.Center;
			float[] o = { ray.origin.x - c.x, ray.origin.y - c.y, ray.origin.z - c.z };
			float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] e = { box.size.x * 0.5f, box.size.y * 0.5f, box.size.z * 0.5f };
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				if (d[i] == 0) {
					if (Math.Abs(o[i]) > e[i]) {
						return -1;
					}
					continue;
				}
				float t1 = (-e[i] - o[i]) / d[i], t2 = (e[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far && near >= 0 ? near : -1;
		}
	}

	/// <summary>Layer names: Unity's built-in ones and the project's "Menu".</summary>
	public static class LayerMask {
		public static int NameToLayer(string layerName) {
			switch (layerName) {
				case "Default": return 0;
				case "TransparentFX": return 1;
				case "Ignore Raycast": return 2;
				case "Water": return 4;
				case "UI": return 5;
				case "Menu": return 8;
				default: return -1;
			}
		}
	}
}

namespace UnityEngine.SceneManagement {
	/// <summary>A scene, by name.</summary>
	public struct Scene {
		public string name { get; internal set; }
	}

	/// <summary>The active scene; LoadScene clears every object at the end of the frame.</summary>
	public static class SceneManager {
		internal static string active = "", pending;

		public static Scene GetActiveScene() { return new Scene { name = active }; }
		public static void LoadScene(string sceneName) { pending = sceneName; }
	}
}
