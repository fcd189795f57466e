// Stand-in for the Unity engine's player loop: scenes, frames, messages, coroutines, Instantiate and Destroy,
// and the calls the host makes in place of Unity's editor, scene files and devices.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static List<Routine> routines = new List<Routine>();
		static List<Object> doomed = new List<Object>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static string nextScene;
		static bool building;
		static int frame;
		public static bool quit;

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public float until;
		}

		public static IEnumerable<GameObject> Objects {
			get { return objects.Where(o => !o.destroyed && !o.isAsset && o.activeInHierarchy).ToList(); }
		}

		public static void RegisterScene(string name, Action build) {
			scenes[name] = build;
		}

		public static void MarkPrefab(GameObject prefab) {
			prefab.asset = true;
		}

		public static void Press(KeyCode key) {
			Input.held.Add(key);
			Input.down.Add(key);
		}

		public static void Release(KeyCode key) {
			Input.held.Remove(key);
			Input.up.Add(key);
		}

		public static void PressButton() {
			Input.button = Input.buttonDown = true;
		}

		public static void ReleaseButton() {
			Input.button = false;
			Input.buttonUp = true;
		}

		public static void Point(Vector3 position) {
			Input.mousePosition = position;
		}

		public static void Type(string text) {
			GUI.typed += text;
		}

		public static void Frame(float seconds) {
			if (nextScene != null) {
				LoadScene();
			}
			Time.Advance(seconds);
			for (int i = 0; i < behaviours.Count; i++) {
				MonoBehaviour b = behaviours[i];
				if (!b.started && b.awoken && Runs(b)) {
					b.started = true;
					Send(b, "Start", null);
				}
			}
			// FixedUpdate is sent exactly once per frame here, whatever the frame's length. Unity
			// instead sends it on a fixed timestep, so it may be sent several times or not at all
			// in one frame.
			Each("FixedUpdate");
			if (Time.deltaTime > 0) {
				Physics.Step();
			}
			// LateUpdate is never sent in this stub, unlike Unity, which sends it after every
			// Update.
			Each("Update");
			RunCoroutines();
			Each("OnGUI");
			while (doomed.Count > 0) {
				Object o = doomed[0];
				doomed.RemoveAt(0);
				Kill(o);
			}
			behaviours.RemoveAll(b => b.destroyed);
			Input.EndFrame();
			GUI.typed = "";
			frame++;
		}

		static void LoadScene() {
			string name = nextScene;
			nextScene = null;
			foreach (GameObject go in objects.ToArray()) {
				if (go.transform.parent == null && !go.isAsset) {
					Kill(go);
				}
			}
			objects.Clear();
			behaviours.Clear();
			routines.Clear();
			doomed.Clear();
			Physics.Clear();
			Application.loadedLevelName = name;
			Time.timeSinceLevelLoad = 0;
			Console.WriteLine("scene: " + name);
			building = true;
			scenes[name]();
			building = false;
			foreach (GameObject go in objects.ToArray()) {
				if (go.transform.parent == null) {
					Wake(go);
				}
			}
		}

		static bool Runs(MonoBehaviour b) {
			return !b.destroyed && !b.gameObject.isAsset && b.gameObject.activeInHierarchy;
		}

		static void Each(string message) {
			foreach (MonoBehaviour b in behaviours.ToArray()) {
				if (b.started && Runs(b)) {
					Send(b, message, null);
				}
			}
		}

		internal static MethodInfo Method(Type type, string name) {
			MethodInfo method;
			if (!methods.TryGetValue((type, name), out method)) {
				for (Type t = type; method == null && t != null; t = t.BaseType) {
					method = t.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				}
				methods[(type, name)] = method;
			}
			return method;
		}

		internal static void Send(MonoBehaviour b, string message, object value) {
			MethodInfo method = Method(b.GetType(), message);
			if (method == null) {
				return;
			}
			try {
				method.Invoke(b, method.GetParameters().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine(e.InnerException);
			}
		}

		internal static void Wake(GameObject go) {
			if (building || go.destroyed || go.isAsset || !go.activeInHierarchy) {
				return;
			}
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray()) {
				if (!b.awoken) {
					b.awoken = true;
					// Only Awake is sent here; this stub never sends OnEnable or OnDisable, unlike
					// Unity.
					Send(b, "Awake", null);
				}
			}
			foreach (Transform child in go.transform.children.ToArray()) {
				Wake(child.gameObject);
			}
		}

		internal static Object Copy(Object original, Vector3 position) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool wasBuilding = building;
			building = true;
			GameObject root = Clone(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (pair.Key is Component) {
					CopyFields(pair.Key, pair.Value, map);
				}
			}
			building = wasBuilding;
			root.name = source.name + "(Clone)";
			root.transform.localPosition = position;
			Wake(root);
			return map[original];
		}

		static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map) {
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.active = source.active;
			go.transform.parent = parent;
			go.transform.rotation = source.transform.rotation;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components.Where(c => !c.destroyed).ToArray()) {
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children.ToArray()) {
				Clone(child.gameObject, go.transform, map);
			}
			return go;
		}

		static void CopyFields(Object source, Object copy, Dictionary<Object, Object> map) {
			for (Type t = source.GetType(); t != typeof(Object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !typeof(Delegate).IsAssignableFrom(f.FieldType)) {
						f.SetValue(copy, Map(f.GetValue(source), map));
					}
				}
			}
		}

		static object Map(object value, Dictionary<Object, Object> map) {
			Object o = value as Object;
			if ((object)o != null) {
				Object copy;
				return map.TryGetValue(o, out copy) ? copy : o;
			}
			Array array = value as Array;
			if (array != null && typeof(Object).IsAssignableFrom(array.GetType().GetElementType())) {
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) {
					copy.SetValue(Map(copy.GetValue(i), map), i);
				}
				return copy;
			}
			return value;
		}

		internal static void Destroy(Object o) {
			if (Object.Alive(o) && !doomed.Contains(o)) {
				doomed.Add(o);
			}
		}

		static void Kill(Object o) {
			if (!Object.Alive(o)) {
				return;
			}
			GameObject go = o as GameObject;
			if (go == null) {
				Component c = (Component)o;
				if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) {
					Send((MonoBehaviour)c, "OnDestroy", null);
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray()) {
				if (b.awoken) {
					Send(b, "OnDestroy", null);
				}
			}
			foreach (Transform child in go.transform.children.ToArray()) {
				Kill(child.gameObject);
			}
			foreach (Component c in go.components) {
				c.destroyed = true;
			}
			go.transform.parent = null;
			go.transform.destroyed = go.destroyed = true;
			objects.Remove(go);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) {
			Routine routine = new Routine { owner = owner, body = body };
			if (Resume(routine)) {
				routines.Add(routine);
			}
		}

		static bool Resume(Routine routine) {
			try {
				if (!routine.body.MoveNext()) {
					return false;
				}
			} catch (Exception e) {
				Console.Error.WriteLine(e);
				return false;
			}
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.frame = frame;
			routine.until = wait == null ? 0 : Time.time + wait.seconds;
			return true;
		}

		static void RunCoroutines() {
			foreach (Routine routine in routines.ToArray()) {
				if (!Runs(routine.owner)) {
					routines.Remove(routine);
				} else if (routine.frame < frame && Time.time >= routine.until && !Resume(routine)) {
					routines.Remove(routine);
				}
			}
		}
	}
}
