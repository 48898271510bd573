// Stand-in for the Unity engine's player loop: frames, lifecycle messages, coroutines, destroys and scene loads (no Unity here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	/// <summary>The host's handle on the engine stand-in: what the Unity player and a scene file would do.</summary>
	public static class EngineLoop
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		private static string pendingScene;
		internal static bool inFrame;

		/// <summary>Raised by Reset, so that other stand-ins can clear what they keep.</summary>
		public static event Action Resetting;

		public static int FrameCount { get; private set; }

		public static void Frame()
		{
			inFrame = true;
			try
			{
				FrameCount++;
				Time.Advance();
				Input.NextFrame();
				foreach (MonoBehaviour mb in Behaviours())
				{
					if (!mb.started && mb.isActiveAndEnabled && !mb.destroyed) RunStart(mb);
				}
				// Only Start and Update are sent by this loop; Unity also sends FixedUpdate and
				// LateUpdate, which behaviours never receive here.
				foreach (MonoBehaviour mb in Behaviours())
				{
					if (mb.started && mb.isActiveAndEnabled && !mb.destroyed) Call(mb, "Update");
				}
				foreach (Coroutine co in coroutines.ToArray())
				{
					if (co.done) continue;
					if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
					{
						co.Stop();
						continue;
					}
					if (co.Ready) co.Step();
				}
				coroutines.RemoveAll(c => c.done);
				Animation.Tick(Time.deltaTime);
			}
			finally
			{
				inFrame = false;
			}
			EndOfFrame();
		}

		public static void Frames(int n)
		{
			for (int i = 0; i < n; i++) Frame();
		}

		/// <summary>Runs frames until the condition holds or maxFrames have run; returns the condition.</summary>
		public static bool RunUntil(Func<bool> condition, int maxFrames = 10000)
		{
			for (int i = 0; i < maxFrames && !condition(); i++) Frame();
			return condition();
		}

		public static void AddScene(string name, Action build)
		{
			scenes[name] = build;
		}

		/// <summary>Destroys everything and forgets scenes, PlayerPrefs (unless kept, as across an app restart), time, input and the records.</summary>
		public static void Reset(bool keepPlayerPrefs = false)
		{
			launched = false;
			foreach (GameObject go in objects.ToArray()) go.destroyed = true;
			foreach (GameObject go in objects) foreach (Component c in go.components) c.destroyed = true;
			objects.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			scenes.Clear();
			pendingScene = null;
			FrameCount = 0;
			SceneManagement.SceneManager.active = "";
			if (!keepPlayerPrefs) PlayerPrefs.DeleteAll();
			Time.Reset();
			Input.Reset();
			Animation.playing.Clear();
			Application.OpenedURLs.Clear();
			Debug.Logs.Clear();
			LayerMask.Reset();
			Random.InitState(0);
			Screen.SetResolution(640, 1136, true);
			Resetting?.Invoke();
		}

		/// <summary>Sets a field by name, searching base classes, as a scene file sets a serialized member.</summary>
		public static void SetField(object target, string field, object value)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
				if (f != null)
				{
					f.SetValue(target, value);
					return;
				}
			}
			throw new MissingFieldException(target.GetType().Name, field);
		}

		public static void SetTouches(params Touch[] touches)
		{
			Input.pending = touches;
		}

		public static void SetMouse(Vector3 position, bool button)
		{
			Input.mousePosition = position;
			Input.pendingButton = button;
		}

		public static void SetLayerName(int layer, string name)
		{
			LayerMask.names[layer] = name;
		}

		/// <summary>The app goes to the background (true) or comes back (false): OnApplicationPause on the active behaviours.</summary>
		public static void SetPause(bool paused)
		{
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (mb.isActiveAndEnabled && !mb.destroyed) FindMethod(mb.GetType(), "OnApplicationPause", 1)?.Invoke(mb, new object[] { paused });
			}
		}

		private static IEnumerable<MonoBehaviour> Behaviours()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					if (c is MonoBehaviour mb) yield return mb;
				}
			}
		}

		private static void RunStart(MonoBehaviour mb)
		{
			mb.started = true;
			MethodInfo m = FindMethod(mb.GetType(), "Start", 0);
			if (m == null) return;
			object r = m.Invoke(mb, null);
			if (r is IEnumerator e) mb.StartCoroutine(e);
		}

		internal static void Call(MonoBehaviour mb, string message)
		{
			MethodInfo m = FindMethod(mb.GetType(), message, 0);
			if (m == null) return;
			try
			{
				object r = m.Invoke(mb, null);
				if (r is IEnumerator e && mb.isActiveAndEnabled) mb.StartCoroutine(e);
			}
			catch (TargetInvocationException ex)
			{
				// The exception leaves Frame, so the rest of that frame and its EndOfFrame are
				// skipped; Unity logs an exception thrown in a message and goes on with the other
				// behaviours.
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
			}
		}

		private static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();

		/// <summary>The most derived instance method of that name and parameter count, of any access.</summary>
		internal static MethodInfo FindMethod(Type type, string name, int args)
		{
			if (methodCache.TryGetValue((type, name, args), out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length == args && !mi.IsGenericMethod);
				if (found != null) break;
			}
			methodCache[(type, name, args)] = found;
			return found;
		}

		internal static void Awaken(Component c)
		{
			if (!(c is MonoBehaviour mb) || mb.awoken) return;
			mb.awoken = true;
			Call(mb, "Awake");
			if (mb.enabled_ && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
		}

		/// <summary>Awake/OnEnable for the behaviours of a subtree that has become active in the hierarchy.</summary>
		internal static void Activate(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
				if (!mb.awoken) Awaken(mb);
				else if (mb.enabled_) Call(mb, "OnEnable");
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (child.gameObject.activeSelf) Activate(child.gameObject);
			}
		}

		/// <summary>OnDisable for a subtree that leaves the hierarchy's active part; its coroutines stop.</summary>
		internal static void Deactivate(GameObject go, bool already = false)
		{
			if (!already && !go.activeInHierarchy) return;
			if (!go.activeSelf) return;
			foreach (Transform child in go.transform.children.ToArray()) Deactivate(child.gameObject, true);
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
				mb.StopAllCoroutines();
				if (mb.awoken && mb.enabled_) Call(mb, "OnDisable");
			}
		}

		/// <summary>Unity's serializer: null serialized lists, arrays, strings, UnityEvents and [Serializable] classes get values.</summary>
		internal static void FillSerialized(object target, int depth = 0)
		{
			if (depth > 6) return;
			IEnumerable<FieldInfo> fields = target is Object
				? Object.InstanceFields(target.GetType())
				: target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			foreach (FieldInfo f in fields)
			{
				if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || f.GetValue(target) != null) continue;
				if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
				object v = NewSerialized(f.FieldType, depth);
				if (v != null) f.SetValue(target, v);
			}
		}

		private static object NewSerialized(Type t, int depth)
		{
			if (t == typeof(string)) return "";
			if (t.IsArray) return t.GetArrayRank() == 1 ? Array.CreateInstance(t.GetElementType(), 0) : null;
			if (t.IsValueType || t.IsAbstract || t.IsInterface || typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t)) return null;
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
			if (typeof(UnityEvent).IsAssignableFrom(t) || (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly))
			{
				if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
				object v = Activator.CreateInstance(t, true);
				FillSerialized(v, depth + 1);
				return v;
			}
			return null;
		}

		internal static void QueueDestroy(Object obj)
		{
			if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
		}

		private static void EndOfFrame()
		{
			while (destroyQueue.Count > 0)
			{
				Object[] batch = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in batch)
				{
					if (!o.destroyed) DestroyNow(o);
				}
			}
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				Load(name);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				bool active = go.activeInHierarchy;
				foreach (Component c in go.components.ToArray()) DestroyComponent(c, active);
				Transform p = go.transform.parent;
				if (p != null) p.children.Remove(go.transform);
				go.destroyed = true;
				objects.Remove(go);
			}
			else if (obj is Component c)
			{
				DestroyComponent(c, c.gameObject.activeInHierarchy);
				c.gameObject.components.Remove(c);
			}
			else
			{
				obj.destroyed = true;
			}
		}

		private static void DestroyComponent(Component c, bool active)
		{
			if (c.destroyed) return;
			if (c is MonoBehaviour mb)
			{
				mb.StopAllCoroutines();
				if (mb.awoken && active && mb.enabled_) Call(mb, "OnDisable");
				if (mb.awoken) Call(mb, "OnDestroy");
			}
			c.destroyed = true;
		}

		internal static void RequestLoad(string name)
		{
			if (!scenes.ContainsKey(name))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
			}
			else if (inFrame)
			{
				pendingScene = name;
			}
			else
			{
				Load(name);
			}
		}

		private static bool launched;

		/// <summary>Runs the [RuntimeInitializeOnLoadMethod] static methods of the loaded assemblies, as the player does at launch.</summary>
		private static void RunInitializers(RuntimeInitializeLoadType when)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (a.IsDynamic || a.GetReferencedAssemblies().All(r => r.Name != typeof(EngineLoop).Assembly.GetName().Name)) continue;
				foreach (Type t in a.GetTypes())
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						var attr = m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>();
						if (attr != null && attr.loadType == when && m.GetParameters().Length == 0) m.Invoke(null, null);
					}
				}
			}
		}

		private static void Load(string name)
		{
			bool first = !launched;
			launched = true;
			if (first) RunInitializers(RuntimeInitializeLoadType.BeforeSceneLoad);
			foreach (GameObject go in objects.ToArray())
			{
				if (go.transform.parent == null && !go.dontDestroyOnLoad) DestroyNow(go);
			}
			SceneManagement.SceneManager.active = name;
			Time.levelLoadTime = Time.time;
			scenes[name]();
			if (first) RunInitializers(RuntimeInitializeLoadType.AfterSceneLoad);
		}
	}

	/// <summary>Fixed-step time: every frame is 1/60 s.</summary>
	public static class Time
	{
		public const float Step = 1f / 60f;
		internal static float levelLoadTime;

		public static float time { get; private set; }

		public static float deltaTime { get; private set; }

		public static float realtimeSinceStartup { get; private set; }

		public static float timeScale { get; set; } = 1f;

		public static float timeSinceLevelLoad
		{
			get { return time - levelLoadTime; }
		}

		/// <summary>
		/// Every frame lasts exactly Step, and realtimeSinceStartup grows by Step whatever
		/// timeScale is; in Unity deltaTime and realtimeSinceStartup follow the real clock.
		/// </summary>
		internal static void Advance()
		{
			deltaTime = Step * timeScale;
			time += deltaTime;
			realtimeSinceStartup += Step;
		}

		internal static void Reset()
		{
			time = deltaTime = realtimeSinceStartup = levelLoadTime = 0f;
			timeScale = 1f;
		}
	}

	public static class Application
	{
		/// <summary>Every address the game asked the platform to open, oldest first.</summary>
		public static readonly List<string> OpenedURLs = new List<string>();

		/// <summary>
		/// Only records the address; Unity hands it to the platform to open.
		/// </summary>
		public static void OpenURL(string url)
		{
			OpenedURLs.Add(url);
		}

		public static bool CanStreamedLevelBeLoaded(string levelName)
		{
			return EngineLoop.scenes.ContainsKey(levelName);
		}

		/// <summary>
		/// Settable and Japanese by default here; Unity's is read-only and reports the device's
		/// language.
		/// </summary>
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.Japanese;
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>
	/// Only the name here; Unity's Scene also has buildIndex, path, isLoaded and more.
	/// </summary>
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		internal static string active = "";

		/// <summary>
		/// Outside a frame the scene is built at once and inside one at that frame's end; Unity
		/// finishes a LoadScene in the next frame. Only single loads by name exist here, while
		/// Unity also loads by build index or additively.
		/// </summary>
		public static void LoadScene(string sceneName)
		{
			EngineLoop.RequestLoad(sceneName);
		}

		public static Scene GetActiveScene()
		{
			return new Scene { name = active };
		}
	}
}
