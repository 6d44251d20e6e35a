// Stand-in for the Unity engine (not Unity's code): the player loop that Unity runs, level loading,
// Instantiate's cloning, and the few calls with which a host (example/) or a test drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float frameTime = 1f / 60f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<ScriptableObject> assets = new List<ScriptableObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		static readonly List<Routine> coroutines = new List<Routine>();
		static HashSet<long> overlaps = new HashSet<long>();
		static List<Component> pendingAwake;
		internal static string pendingLevel;

		public static string loadedLevel { get; private set; }
		public static bool quit { get; private set; }
		public static readonly List<string> screen = new List<string>();
		public static readonly List<string> openedUrls = new List<string>();
		public static readonly List<string> errors = new List<string>();

		public static void RegisterLevel(string name, Action buildContents)
		{
			levels[name] = buildContents;
		}

		// A template outside the scene: never awake, never updated, never found; only cloned.
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			MakePrefab(go);
			return go;
		}

		internal static void MakePrefab(GameObject go)
		{
			foreach (GameObject g in go.Hierarchy())
			{
				g.prefab = true;
				objects.Remove(g);
			}
		}

		// A fresh start of the player: nothing of the last run is left but what PlayerPrefs saved.
		public static void Reset()
		{
			foreach (Object o in objects.SelectMany(g => g.components.Cast<Object>().Append(g)).Concat(assets).ToArray()) o.dead = true;
			objects.Clear();
			assets.Clear();
			destroyQueue.Clear();
			coroutines.Clear();
			overlaps.Clear();
			screen.Clear();
			openedUrls.Clear();
			errors.Clear();
			Input.held.Clear();
			Input.down.Clear();
			pendingLevel = loadedLevel = null;
			quit = false;
			Time.time = Time.deltaTime = 0;
			Time.timeScale = 1;
			PlayerPrefs.Forget();
		}

		internal static void Error(string message)
		{
			errors.Add(message);
			Console.Error.WriteLine(message);
		}

		internal static IEnumerable<T> Live<T>() where T : Component
		{
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		internal static IEnumerable<MonoBehaviour> Running()
		{
			return Live<MonoBehaviour>().Where(b => b.enabled && b.started);
		}

		public static void Frame()
		{
			if (pendingLevel != null) LoadLevelNow();

			// Every frame here lasts exactly 1/60 s times timeScale, unlike Unity, where deltaTime
			// follows the real time the last frame took.
			Time.deltaTime = frameTime * Time.timeScale;
			Time.time += Time.deltaTime;

			foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => b.enabled && b.awoken && !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}

			Physics();

			foreach (MonoBehaviour b in Running()) Call(b, "Update");
			if (Time.deltaTime > 0)
			{
				// FixedUpdate runs once per frame and after Update here; Unity runs it before
				// Update, on its own fixed step, none or several times a frame.
				foreach (MonoBehaviour b in Running()) Call(b, "FixedUpdate");
			}
			foreach (Routine routine in coroutines.ToArray())
			{
				if (routine.owner == null || !routine.owner.gameObject.activeInHierarchy) coroutines.Remove(routine);
				else if (Time.time >= routine.resumeTime) Step(routine);
			}

			Render();
			foreach (AudioSource source in Live<AudioSource>()) source.Advance(frameTime);

			Gui.Pass();

			while (destroyQueue.Count > 0)
			{
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				DestroyNow(o);
			}
			Input.down.Clear();
		}

		public static void Run(float seconds)
		{
			for (int i = Math.Max(1, (int)Math.Round(seconds / frameTime)); i > 0 && !quit; i--) Frame();
		}

		// Input for the next frame's GUI pass; each returns whether a control on screen took it.
		public static bool Click(string text) { Gui.click = text; return GuiFrame(); }
		public static bool Type(string text) { Gui.typed = text; return GuiFrame(); }
		public static bool Slide(int number, float value) { Gui.slider = number; Gui.sliderValue = value; return GuiFrame(); }

		// a second frame shows what the input did
		static bool GuiFrame()
		{
			Frame();
			bool taken = Gui.click == null && Gui.typed == null && Gui.slider == 0;
			Gui.click = Gui.typed = null;
			Gui.slider = 0;
			Frame();
			return taken;
		}

		public static void Press(KeyCode key) { Input.down.Add(key); }
		public static void Hold(KeyCode key) { Input.down.Add(key); Input.held.Add(key); }
		public static void Release(KeyCode key) { Input.held.Remove(key); }

		// The stand-in renderer: each visible object's name and position.
		public static List<string> Look()
		{
			return Live<Renderer>().Where(r => r.isVisible).Select(r => r.name + " " + r.transform.position).ToList();
		}

		static void LoadLevelNow()
		{
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.keep).ToArray()) DestroyNow(go);
			MonoBehaviour[] survivors = Live<MonoBehaviour>().ToArray();
			loadedLevel = level;
			Build(levels[level]);
			int index = levels.Keys.ToList().IndexOf(level);
			foreach (MonoBehaviour b in survivors) Call(b, "OnLevelWasLoaded", index);
		}

		// Objects made in build have their fields set before any of them wakes, as in a loaded scene.
		static void Build(Action build)
		{
			List<Component> outer = pendingAwake;
			pendingAwake = new List<Component>();
			build();
			List<Component> made = pendingAwake;
			pendingAwake = outer;
			foreach (Component c in made) Awaken(c);
		}

		internal static void Awaken(Component c)
		{
			if (pendingAwake != null) pendingAwake.Add(c);
			else if (!c.awoken && c.gameObject.inScene && c.gameObject.activeInHierarchy)
			{
				c.awoken = true;
				c.OnAwake();
			}
		}

		internal static void Quit()
		{
			if (quit) return;
			foreach (MonoBehaviour b in Live<MonoBehaviour>()) Call(b, "OnApplicationQuit");
			PlayerPrefs.Save();
			quit = true;
		}

		static void DestroyNow(Object o)
		{
			if (o.dead) return;
			GameObject go = o as GameObject;
			Component component = o as Component;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().Where(b => b.awoken).ToArray()) Call(b, "OnDestroy");
				foreach (Component c in go.components) c.dead = true;
				go.transform.parent = null;
				objects.Remove(go);
			}
			else if (component != null)
			{
				if (component is Transform) return;
				if (component.awoken) Call(component, "OnDestroy");
				component.gameObject.components.Remove(component);
			}
			else
			{
				Call(o, "OnDestroy");
			}
			o.dead = true;
		}

		internal static Object Clone(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = null;
			Build(() =>
			{
				copy = CloneTree(source, null, map);
				foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component).ToArray())
				{
					foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					{
						if (field.DeclaringType != typeof(Object)) field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), map));
					}
				}
				copy.transform.position = position;
				copy.transform.rotation = rotation;
			});
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.SetActive(source.activeSelf);
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				map[c] = copy.AddComponent(c.GetType());
			}
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if ((object)o != null && map.ContainsKey(o)) return map[o];
			Array array = value as Array;
			if (array == null) return value;
			Array copy = (Array)array.Clone();
			for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
			return copy;
		}

		static void Physics()
		{
			foreach (Rigidbody body in Live<Rigidbody>().Where(b => !b.isKinematic))
			{
				// Bodies just move by their velocity here, with no gravity, unlike Unity, where a
				// new Rigidbody falls under gravity.
				body.transform.position += body.velocity * Time.deltaTime;
			}

			Collider[] colliders = Live<Collider>().Where(c => c.enabled).ToArray();
			HashSet<long> now = new HashSet<long>();
			List<Collider[]> entered = new List<Collider[]>();
			for (int i = 0; i < colliders.Length; i++)
			{
				for (int j = i + 1; j < colliders.Length; j++)
				{
					if (!Overlap(colliders[i].transform, colliders[j].transform)) continue;
					long key = Math.Min(colliders[i].id, colliders[j].id) * (long)int.MaxValue + Math.Max(colliders[i].id, colliders[j].id);
					now.Add(key);
					if (!overlaps.Contains(key)) entered.Add(new[] { colliders[i], colliders[j] });
				}
			}
			overlaps = now;
			foreach (Collider[] pair in entered)
			{
				// Every newly overlapping pair gets OnTriggerEnter on both sides here, with no
				// trigger flag or rigidbody needed, unlike Unity.
				pair[0].gameObject.SendMessage("OnTriggerEnter", pair[1], SendMessageOptions.DontRequireReceiver);
				pair[1].gameObject.SendMessage("OnTriggerEnter", pair[0], SendMessageOptions.DontRequireReceiver);
			}
		}

		static bool Overlap(Transform a, Transform b)
		{
			Vector3 d = a.position - b.position, size = a.lossyScale + b.lossyScale;
			return Math.Abs(d.x) * 2 < Math.Abs(size.x) && Math.Abs(d.y) * 2 < Math.Abs(size.y);
		}

		static void Render()
		{
			GameObject cameraObject = GameObject.FindGameObjectWithTag("MainCamera");
			Camera view = cameraObject == null ? null : cameraObject.camera;
			foreach (Renderer r in objects.SelectMany(g => g.components.OfType<Renderer>()).ToArray())
			{
				bool visible = view != null && r.enabled && r.gameObject.activeInHierarchy && view.Sees(r.transform);
				if (visible == r.isVisible) continue;
				r.isVisible = visible;
				r.gameObject.SendMessage(visible ? "OnBecameVisible" : "OnBecameInvisible", SendMessageOptions.DontRequireReceiver);
			}
		}

		// Message dispatch: the named method, public or not, with none or one parameter.
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + "." + name;
			if (!methods.TryGetValue(key, out MethodInfo found))
			{
				for (Type t = type; found == null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
				{
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
				}
				methods[key] = found;
			}
			return found;
		}

		internal static bool Call(Object target, string name, object value = null)
		{
			MethodInfo m = Method(target.GetType(), name);
			if (m == null) return false;
			try
			{
				m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Error(e.InnerException.ToString());
			}
			return true;
		}

		class Routine
		{
			internal MonoBehaviour owner;
			internal IEnumerator steps;
			internal float resumeTime;
		}

		// Runs to its first yield at once, then on by WaitForSeconds (game time) or the next frame.
		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
		{
			Routine routine = new Routine { owner = owner, steps = steps };
			coroutines.Add(routine);
			Step(routine);
		}

		static void Step(Routine routine)
		{
			if (!routine.steps.MoveNext())
			{
				coroutines.Remove(routine);
				return;
			}
			WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
			routine.resumeTime = Time.time + (wait == null ? 0 : wait.seconds);
		}
	}
}
