// Stand-in for UnityEngine (the engine): the Host API that plays Unity's part (frames, scenes, input, settings),
// plus Time, Debug and SceneManager.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal class Pending { public MonoBehaviour target; public string method; public double at; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), nextKeys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();
		internal static TouchScreenKeyboard keyboard;
		internal static bool building, stepping;
		internal static int frame;
		internal static double time, realtime;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static string pendingScene;

		public static RuntimePlatform Platform = RuntimePlatform.Android;
		public static SystemLanguage Language = SystemLanguage.English;
		public static string Identifier = "com.example.catclimb";
		public static string Version = "1.0.0";
		public static NetworkReachability Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static string ActiveScene { get; private set; }
		public static bool QuitRequested { get; internal set; }
		public static List<string> Log { get; } = new List<string>();
		public static IReadOnlyDictionary<string, object> Prefs => PlayerPrefs.store;
		public static IEnumerable<GameObject> SceneObjects => objects.ToArray();

		public static void Write(string line)
		{
			lock (Log)
			{
				Log.Add(line);
				Console.WriteLine(line);
			}
		}

		public static void Reset()
		{
			foreach (GameObject g in objects) g.destroyed = true;
			objects.Clear(); coroutines.Clear(); invokes.Clear(); scenes.Clear();
			keys.Clear(); nextKeys.Clear(); lastKeys.Clear(); Log.Clear(); PlayerPrefs.store.Clear();
			keyboard = null; pendingScene = null; ActiveScene = null; QuitRequested = false;
			frame = 0; time = realtime = 0; Time.deltaTime = 0; Time.timeScale = 1;
			Random.rng = new System.Random(0);
			Social.Active = null;
			Platform = RuntimePlatform.Android; Language = SystemLanguage.English;
			Identifier = "com.example.catclimb"; Version = "1.0.0";
			Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}

		public static void RegisterScene(string name, Action builder) => scenes[name] = builder;

		// Inside a frame the load waits for the frame's end, as in Unity; outside it happens at once.
		internal static void LoadScene(string name)
		{
			if (stepping) { pendingScene = name; return; }
			if (!scenes.TryGetValue(name, out Action builder))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded: no builder registered");
				return;
			}
			foreach (GameObject g in objects.ToArray())
				if (g.transform.parentT is null && !g.kept) Kill(g);
			ActiveScene = name;
			building = true;
			try { builder(); }
			finally { building = false; }
			// The builder's objects wake in creation order, before any Start.
			foreach (GameObject g in objects.ToArray())
				foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToArray())
					if (g.activeInHierarchy) Wake(m);
					else Sleep(m, true);
		}

		public static GameObject NewPrefab(string name) => new GameObject(name, true);

		public static void Frames(int n)
		{
			for (int i = 0; i < n; i++) Step();
		}

		// One frame: physics, Start, Update, Invokes, coroutines, then a pending scene load.
		public static void Step(float seconds = 1f / 60f)
		{
			frame++;
			stepping = true;
			keys = nextKeys;
			nextKeys = new HashSet<KeyCode>();
			realtime += seconds;
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			try
			{
				// Physics moves once per frame by the scaled frame time, whereas Unity steps 2D
				// physics at its fixed timestep.
				foreach (Rigidbody2D b in Components<Rigidbody2D>()) b.Move(Time.deltaTime);
				List<MonoBehaviour> starting;
				while ((starting = Components<MonoBehaviour>().Where(m => m.enabledNow && !m.started).ToList()).Count > 0)
					foreach (MonoBehaviour m in starting)
						if (m.enabledNow && !m.started)
						{
							m.started = true;
							if (Call(m, Method(m.GetType(), "Start", 0)) is IEnumerator e) m.StartCoroutine(e);
						}
				// Only Start and Update run from this loop; Unity also calls FixedUpdate and
				// LateUpdate each frame, and this loop does not.
				foreach (MonoBehaviour m in Components<MonoBehaviour>().Where(m => m.started).ToList())
					if (m.enabledNow) Call(m, Method(m.GetType(), "Update", 0));
				foreach (Pending p in invokes.Where(p => p.at <= time + 1e-6).OrderBy(p => p.at).ToList())
				{
					invokes.Remove(p);
					if (!p.target.Dead) Call(p.target, Method(p.target.GetType(), p.method, 0));
				}
				foreach (Coroutine c in coroutines.ToArray())
				{
					if (c.owner.Dead) c.done = true;
					if (!c.done && c.frame != frame && c.Ready) c.Resume();
				}
				coroutines.RemoveAll(c => c.done);
			}
			finally { stepping = false; lastKeys = keys; keys = new HashSet<KeyCode>(); }
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				LoadScene(name);
			}
		}

		static IEnumerable<T> Components<T>() =>
			objects.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>().ToArray());

		// Awake once, then OnEnable while active and enabled.
		internal static void Wake(MonoBehaviour m)
		{
			if (m.Dead || !m.gameObject.activeInHierarchy) return;
			if (!m.awoken)
			{
				m.awoken = true;
				Call(m, Method(m.GetType(), "Awake", 0));
			}
			if (m.enabled && !m.enabledNow && !m.Dead && m.gameObject.activeInHierarchy)
			{
				m.enabledNow = true;
				Call(m, Method(m.GetType(), "OnEnable", 0));
			}
		}

		internal static void Sleep(MonoBehaviour m, bool inactive)
		{
			if (inactive) coroutines.ForEach(c => c.done |= c.owner == m);
			if (!m.enabledNow) return;
			m.enabledNow = false;
			Call(m, Method(m.GetType(), "OnDisable", 0));
		}

		internal static void Activate(GameObject g)
		{
			if (!g.activeInHierarchy) return;
			foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToArray()) Wake(m);
			foreach (Transform t in g.transform.children.ToArray()) Activate(t.gameObject);
		}

		internal static void Deactivate(GameObject g)
		{
			foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToArray()) Sleep(m, true);
			foreach (Transform t in g.transform.children.ToArray()) Deactivate(t.gameObject);
		}

		// Destroy: OnDisable, then OnDestroy for scripts that woke; children go too.
		internal static void Kill(GameObject g)
		{
			if (g.destroyed) return;
			if (g.Live && g.activeInHierarchy) Deactivate(g);
			foreach (Transform t in g.transform.children.ToArray()) Kill(t.gameObject);
			foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToArray()) Remove(m);
			g.transform.parentT?.children.Remove(g.transform);
			g.destroyed = true;
			objects.Remove(g);
		}

		internal static void Remove(MonoBehaviour m)
		{
			Sleep(m, true);
			invokes.RemoveAll(p => p.target == m);
			if (m.awoken && !m.destroyed) Call(m, Method(m.GetType(), "OnDestroy", 0));
		}

		internal static void MakePrefab(GameObject g)
		{
			g.prefab = true;
			objects.Remove(g);
			foreach (Transform t in g.transform.children) MakePrefab(t.gameObject);
		}

		// The first method of that name (any access, base classes too) with at most maxParams parameters.
		internal static MethodInfo Method(Type type, string name, int maxParams)
		{
			if (methods.TryGetValue((type, name, maxParams), out MethodInfo found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				found = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= maxParams);
			return methods[(type, name, maxParams)] = found;
		}

		// Calls a script method; an exception is logged and the frame goes on, as in Unity.
		internal static object Call(object target, MethodInfo m, object arg = null)
		{
			if (m == null) return null;
			try
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0) return m.Invoke(target, null);
				Type t = ps[0].ParameterType;
				if (arg == null && t.IsValueType) arg = Activator.CreateInstance(t);
				else if (arg != null && !t.IsInstanceOfType(arg) && arg is IConvertible) arg = Convert.ChangeType(arg, t);
				return m.Invoke(target, new[] { arg });
			}
			catch (Exception e)
			{
				Exception(e is TargetInvocationException t ? t.InnerException : e);
				return null;
			}
		}

		internal static void Exception(Exception e)
		{
			string at = string.Join(" < ", (e.StackTrace ?? "").Split('\n').Select(l => l.Trim()).Where(l => !l.StartsWith("at System.") && !l.StartsWith("at InvokeStub_")).Take(2));
			Write("Exception: " + e.GetType().Name + ": " + e.Message + " " + at);
		}

		public static void Touch(GameObject a, GameObject b)
		{
			Collider2D ca = LiveCollider(a), cb = LiveCollider(b);
			if (ca is null || cb is null) return;
			if (ca.isTrigger || cb.isTrigger)
			{
				a.SendMessage("OnTriggerEnter2D", cb, SendMessageOptions.DontRequireReceiver);
				b.SendMessage("OnTriggerEnter2D", ca, SendMessageOptions.DontRequireReceiver);
				return;
			}
			Vector2 va = ca.Velocity, vb = cb.Velocity;
			a.SendMessage("OnCollisionEnter2D", new Collision2D(cb, vb - va), SendMessageOptions.DontRequireReceiver);
			b.SendMessage("OnCollisionEnter2D", new Collision2D(ca, va - vb), SendMessageOptions.DontRequireReceiver);
		}

		public static void Leave(GameObject a, GameObject b)
		{
			Collider2D ca = LiveCollider(a), cb = LiveCollider(b);
			if (ca is null || cb is null) return;
			a.SendMessage("OnTriggerExit2D", cb, SendMessageOptions.DontRequireReceiver);
			b.SendMessage("OnTriggerExit2D", ca, SendMessageOptions.DontRequireReceiver);
		}

		static Collider2D LiveCollider(GameObject g) =>
			g != null && g.activeInHierarchy ? g.components.OfType<Collider2D>().FirstOrDefault(c => c.enabled) : null;

		public static void HoldKey(KeyCode key) => nextKeys.Add(key);

		public static void TypeText(string text)
		{
			if (keyboard == null) { Write("TypeText: no touch keyboard is open"); return; }
			keyboard.text = text;
			keyboard.done = true;
			keyboard = null;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
		/// <summary>
		/// This advances only by the seconds given to Host.Step, not with the wall clock as in
		/// Unity.
		/// </summary>
		public static float realtimeSinceStartup => (float)Host.realtime;
	}

	public static class Debug
	{
		public static void Log(object message) => Host.Write(message?.ToString() ?? "Null");
		/// <summary>
		/// The error level shows only as an "Error: " prefix on the written line, whereas Unity
		/// keeps the message as it is and marks the entry as an error.
		/// </summary>
		public static void LogError(object message) => Host.Write("Error: " + message);
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// Only names registered through Host.RegisterScene can load, and there is no build-index
		/// form, unlike Unity, which loads scenes listed in the build settings.
		/// </summary>
		public static void LoadScene(string sceneName) => Host.LoadScene(sceneName);
	}
}
