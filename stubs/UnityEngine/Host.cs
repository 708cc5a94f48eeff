// Stand-in for the Unity engine's player loop (the host side, not Unity API): one static world that the
// example and the tests drive. It builds and wakes scenes, steps frames (Start, Update, Invoke,
// coroutines, tweens, end of frame, deferred Destroy), presses keys and sends application messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public static class Host
	{
		internal class Invocation { public MonoBehaviour target; public string method; public float due; }
		internal class Routine { public MonoBehaviour owner; public string method; public Stack<IEnumerator> stack = new Stack<IEnumerator>(); public object wait; public float until; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Component> pendingWake = new List<Component>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Routine> coroutines = new List<Routine>();
		internal static bool building, loadingAsset, inFrame;
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static int pendingScene = -1;
		static readonly Queue<Action> posted = new Queue<Action>();

		/// <summary>Every message Debug logged, errors prefixed with "Error: ".</summary>
		public static List<string> Log = new List<string>();

		/// <summary>A fresh world: all objects destroyed, clock at zero, data read from dataPath.</summary>
		public static void NewWorld(string dataPath, string persistentDataPath)
		{
			// The old world goes newest first, as its scripts expect the older objects to outlive them.
			foreach (GameObject go in objects.Where(o => o.transform.parent == null).Reverse().ToArray())
			{
				try { DestroyNow(go); }
				catch (Exception e) { Console.WriteLine("teardown: " + e.Message); }
			}
			objects.Clear(); destroyQueue.Clear(); pendingWake.Clear(); invokes.Clear(); coroutines.Clear(); keys.Clear(); scenes.Clear();
			DG.Tweening.DOTween.Clear(); Log.Clear(); pendingScene = -1; building = inFrame = false;
			lock (posted) posted.Clear();
			Time.Reset();
			// A fixed seed makes each new world repeat the same random numbers, whereas Unity
			// seeds differently on each run.
			Random.InitState(0);
			Application.dataPath = dataPath;
			Application.persistentDataPath = persistentDataPath;
			Application.loadedLevelName = "";
			Application.openedURLs.Clear();
			Application.quit = false;
			Application.systemLanguage = SystemLanguage.English;
			Screen.width = 1920; Screen.height = 1080;
			Resources.cache.Clear();
			Social.Scores.Clear();
			PlayerPrefs.Load();
			SynchronizationContext.SetSynchronizationContext(new MainThreadContext());
		}

		/// <summary>The live objects of the scene, in creation order.</summary>
		public static List<GameObject> Objects { get { return objects.ToList(); } }

		/// <summary>Builds a prefab asset in code: no life cycle, not in the scene, Instantiate makes live copies.</summary>
		public static GameObject Asset(Func<GameObject> build)
		{
			loadingAsset = true;
			try { return build(); }
			finally { loadingAsset = false; }
		}

		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
		public static void SetLanguage(SystemLanguage language) { Application.systemLanguage = language; }
		public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		/// <summary>Builds objects as a scene file would hold them, then wakes them (Awake, OnEnable).</summary>
		public static void Build(Action build)
		{
			building = true;
			try { build(); }
			finally { building = false; }
			Component[] wake = pendingWake.ToArray();
			pendingWake.Clear();
			foreach (Component c in wake)
				if (!c.destroyed && c.gameObject.activeInHierarchy) Activate(c);
		}

		public static void LoadScene(int index)
		{
			// Called during a frame, the load waits until that frame's end; called outside one, it
			// happens at once. Unity's SceneManager.LoadScene instead completes in the next frame.
			if (inFrame) { pendingScene = index; return; }
			foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.keep).ToArray()) DestroyNow(go);
			invokes.RemoveAll(i => i.target.destroyed);
			coroutines.RemoveAll(r => r.owner.destroyed);
			Application.loadedLevelName = scenes[index].Key;
			Build(scenes[index].Value);
		}

		public static void PressKey(KeyCode key) { keys.Add(key); }
		public static void Pause(bool paused) { SendToAll("OnApplicationPause", paused); }
		/// <summary>The game ends: OnApplicationQuit to the live objects, then PlayerPrefs are written.</summary>
		public static void Quit() { SendToAll("OnApplicationQuit", null); PlayerPrefs.Save(); }
		static void SendToAll(string message, object arg)
		{
			foreach (GameObject go in objects.ToArray()) if (go.activeInHierarchy) go.SendMessage(message, arg);
		}

		/// <summary>Steps the given game time in frames of dt seconds.</summary>
		public static void Run(float seconds, float dt = 1f / 30f)
		{
			for (int i = (int)Math.Round(seconds / dt); i > 0; i--) Step(dt);
		}

		/// <summary>
		/// This loop never calls FixedUpdate or LateUpdate, unlike Unity's player loop.
		/// </summary>
		public static void Step(float dt = 1f / 30f)
		{
			SynchronizationContext.SetSynchronizationContext(SynchronizationContext.Current as MainThreadContext ?? new MainThreadContext());
			inFrame = true;
			List<MonoBehaviour> live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>()
				.Where(m => m.enabled && m.awoken).ToList();
			// Start runs before the frame's time step, at the time the object came in.
			foreach (MonoBehaviour m in live)
				if (!m.started && !m.destroyed && m.isActiveAndEnabled) { m.started = true; Call(m, "Start", null); }
			Time.Advance(dt);
			foreach (MonoBehaviour m in live)
				if (m.started && !m.destroyed && m.isActiveAndEnabled) Call(m, "Update", null);
			foreach (Invocation i in invokes.Where(i => i.due <= Time.time + 1e-5f).OrderBy(i => i.due).ToList())
			{
				invokes.Remove(i);
				if (!i.target.destroyed) Call(i.target, i.method, null);
			}
			RunPosted();
			foreach (Routine r in coroutines.ToList())
				if (!(r.wait is WaitForEndOfFrame)) Resume(r);
			DG.Tweening.DOTween.Update(Time.deltaTime, Time.unscaledDeltaTime);
			foreach (Routine r in coroutines.ToList())
				if (r.wait is WaitForEndOfFrame) Resume(r);
			keys.Clear();
			inFrame = false;
			if (pendingScene >= 0) { int s = pendingScene; pendingScene = -1; LoadScene(s); }
			while (destroyQueue.Count > 0)
			{
				Object[] q = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in q) DestroyNow(o);
			}
		}

		static void RunPosted()
		{
			while (true)
			{
				Action a;
				lock (posted) { if (posted.Count == 0) return; a = posted.Dequeue(); }
				a();
			}
		}

		class MainThreadContext : SynchronizationContext
		{
			public override void Post(SendOrPostCallback d, object state) { lock (posted) posted.Enqueue(() => d(state)); }
			/// <summary>
			/// Send only queues the callback and returns before it runs, unlike Unity's
			/// synchronization context, which runs it before returning.
			/// </summary>
			public override void Send(SendOrPostCallback d, object state) { Post(d, state); }
		}

		#region life cycle
		internal static void Activate(Component c)
		{
			if (!c.awoken)
			{
				c.awoken = true;
				Call(c, "Awake", null);
				if (c.destroyed) return;
			}
			if (c is Behaviour b && b.enabled && !b.onEnabled && c.gameObject.activeInHierarchy)
			{
				b.onEnabled = true;
				Call(c, "OnEnable", null);
			}
		}

		internal static void Deactivate(Component c)
		{
			if (c is Behaviour b && b.onEnabled)
			{
				b.onEnabled = false;
				Call(c, "OnDisable", null);
			}
		}

		internal static void Propagate(GameObject go, bool active)
		{
			if (building) { return; }
			foreach (Component c in go.components.ToArray())
				if (active) Activate(c); else Deactivate(c);
			if (!active) coroutines.RemoveAll(r => r.owner.gameObject == go);
			foreach (Transform t in go.transform.children.ToArray())
				if (t.gameObject.activeSelf) Propagate(t.gameObject, active);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				foreach (Transform t in go.transform.children.ToArray()) DestroyNow(t.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyComponent(c);
				if (go.transform.m_Parent != null) go.transform.m_Parent.children.Remove(go.transform);
				objects.Remove(go);
			}
			else if (o is Transform tr) DestroyNow(tr.gameObject);
			else if (o is Component c) { DestroyComponent(c); c.gameObject.components.Remove(c); }
			o.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			Deactivate(c);
			if (c.awoken) Call(c, "OnDestroy", null);
			c.destroyed = true;
			coroutines.RemoveAll(r => r.owner == c);
		}

		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static MethodInfo FindMethod(Type type, string name, int args)
		{
			string key = type.FullName + ":" + name + ":" + args;
			if (!methods.TryGetValue(key, out MethodInfo m))
			{
				for (Type t = type; t != null && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
				methods[key] = m;
			}
			return m;
		}

		/// <summary>Calls a message method by name, with or without its one argument, as Unity does.</summary>
		internal static void Call(Component c, string name, object arg)
		{
			MethodInfo m = FindMethod(c.GetType(), name, 1);
			object[] args = new[] { arg };
			if (m == null) { m = FindMethod(c.GetType(), name, 0); args = null; }
			if (m == null) return;
			try
			{
				object r = m.Invoke(c, args);
				if (r is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e, null);
			}
			catch (TargetInvocationException ex)
			{
				// The script's exception leaves Call and stops the rest of the frame, whereas
				// Unity logs it and goes on with the other scripts.
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
			}
		}
		#endregion

		#region coroutines
		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			Routine r = new Routine { owner = owner, method = method };
			r.stack.Push(routine);
			coroutines.Add(r);
			Advance(r);
		}

		static void Resume(Routine r)
		{
			if (!coroutines.Contains(r)) return;
			if (r.owner.destroyed) { coroutines.Remove(r); return; }
			if (r.wait is WaitForSeconds && Time.time + 1e-5f < r.until) return;
			if (r.wait is WWW w && !w.isDone) return;
			Advance(r);
		}

		static void Advance(Routine r)
		{
			while (r.stack.Count > 0)
			{
				if (!r.stack.Peek().MoveNext()) { r.stack.Pop(); continue; }
				object y = r.stack.Peek().Current;
				if (y is IEnumerator nested) { r.stack.Push(nested); continue; }
				r.wait = y;
				if (y is WaitForSeconds s) r.until = Time.time + s.seconds;
				if (y is WWW w && w.isDone) continue;
				return;
			}
			coroutines.Remove(r);
		}
		#endregion

		#region Instantiate
		internal static Object Clone(Object original)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				// A shallow copy: reference fields still point at the original's objects, whereas
				// Unity's Instantiate copies serialized data.
				Object copy = (Object)original.GetType().GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				copy.destroyed = false;
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> made = new List<Component>();
			bool asset = loadingAsset;
			GameObject root = CopyTree(source, null, map, made);
			root.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> p in map.ToList()) if (p.Key is Component && !(p.Key is Transform)) CopyFields(p.Key, p.Value, map);
			if (building) pendingWake.AddRange(made);
			else if (!asset)
				foreach (Component c in made)
					if (!c.destroyed && c.gameObject.activeInHierarchy) Activate(c);
			return original is GameObject ? root : map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> made)
		{
			GameObject go = new GameObject(src.name);
			go.tag = src.tag;
			if (!src.activeSelf) go.SetActive(false);
			map[src] = go;
			map[src.transform] = go.transform;
			CopyFields(src.transform, go.transform, map);
			if (parent != null) { go.transform.m_Parent = parent; parent.children.Add(go.transform); }
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.gameObject = go;
				go.components.Add(copy);
				map[c] = copy;
				made.Add(copy);
			}
			foreach (Transform t in src.transform.children) CopyTree(t.gameObject, go.transform, map, made);
			return go;
		}

		static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != typeof(Component) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}

		static bool Serialized(FieldInfo f)
		{
			if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly) return false;
			if (f.DeclaringType.Assembly == typeof(Host).Assembly) return true;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in Fields(from.GetType()))
				if (Serialized(f)) f.SetValue(to, Remap(f.GetValue(from), map));
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (v is Array a)
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
				return copy;
			}
			if (v is IList l && v.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object x in l) copy.Add(Remap(x, map));
				return copy;
			}
			// Any other reference value is shared between the original and the copy, whereas
			// Unity's Instantiate gives the copy its own instance of a serializable class field.
			return v;
		}

		/// <summary>Unity's serializer leaves serialized lists and arrays empty, never null.</summary>
		internal static void FillEmptyLists(Component c)
		{
			foreach (FieldInfo f in Fields(c.GetType()))
			{
				if (f.GetValue(c) != null || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
				if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
			}
		}
		#endregion
	}

	public class Time
	{
		static double now, real;
		public static float time { get { return (float)now; } }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get { return (float)real; } }
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; } = 1f;
		internal static void Reset() { now = real = 0; deltaTime = unscaledDeltaTime = 0; frameCount = 0; timeScale = 1f; }
		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			now += deltaTime;
			// Real time grows by the frame's dt, not by the wall clock, unlike Unity's
			// realtimeSinceStartup.
			real += dt;
			frameCount++;
		}
	}

	public class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Host.keys.Contains(key); }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	/// <summary>
	/// Resume has no case for this, so a routine that yields it goes on in the next frame's
	/// coroutine pass like any plain yield; Unity resumes it after the physics step.
	/// </summary>
	public sealed class WaitForFixedUpdate : YieldInstruction { }
}

namespace UnityEngine.SceneManagement
{
	public class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex) { Host.LoadScene(sceneBuildIndex); }
	}
}
