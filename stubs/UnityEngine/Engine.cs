// Stand-in for the Unity engine, not Unity's own code: the frame loop, scenes, prefabs, messages,
// coroutines, contacts, time and input. The host program drives it in place of Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// What Unity does around the scripts: Awake and OnEnable when an object first becomes active,
	/// Start just before a component's first Update (in the frame after it became active),
	/// FixedUpdate on scaled time, Update, coroutines, LateUpdate, then the frame's deferred
	/// Destroy. A script's exception is logged and the frame goes on.
	/// </summary>
	public static class Engine
	{
		public const float FixedStep = 0.02f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int building;
		static bool prefabMode;
		static double fixedDebt;
		static string nextScene;
		static AsyncOperation nextSceneLoad;
		internal static bool quitRequested;

		/// <summary>
		/// True once the program has quit; no frame runs after that.
		/// </summary>
		public static bool Stopped { get; private set; }

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public object wait;
			public double until;
			public int frame;
		}

		/// <summary>
		/// Forgets every scene, object, asset, saved value and input: a fresh start.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject go in objects)
				MarkDestroyed(go);
			objects.Clear();
			doomed.Clear();
			routines.Clear();
			scenes.Clear();
			nextScene = null;
			quitRequested = Stopped = false;
			fixedDebt = 0;
			Time.Reset();
			Input.EndFrame();
			Resources.Clear();
			PlayerPrefs.Load(null);
			AudioListener.volume = 1;
			Random.Reset();
		}

		public static void AddScene(string name, Action build) { scenes[name] = build; }

		public static GameObject[] SceneObjects() { return objects.ToArray(); }

		/// <summary>
		/// Replaces the current scene with the named one; its active objects wake at once and start
		/// in the next frame.
		/// </summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject go in objects)
				MarkDestroyed(go);
			objects.Clear();
			doomed.Clear();
			routines.Clear();
			building++;
			try { scenes[name](); }
			finally { building--; }
			Debug.Log("Scene loaded: " + name);
			foreach (GameObject go in objects.ToArray())
				if ((object)go.transform.parent == null)
					Awaken(go);
		}

		internal static AsyncOperation LoadLevelAsync(string name)
		{
			nextScene = name;
			nextSceneLoad = new AsyncOperation();
			return nextSceneLoad;
		}

		/// <summary>
		/// A prefab stays outside the scene; each Instantiate runs its builder again for a fresh copy.
		/// </summary>
		public static GameObject Prefab(Func<GameObject> build)
		{
			GameObject root = Build(build, true);
			root.builder = build;
			return root;
		}

		/// <summary>
		/// Runs a builder with messages held back, its objects made as prefab parts or in the scene.
		/// </summary>
		static GameObject Build(Func<GameObject> build, bool asPrefab)
		{
			bool wasPrefabMode = prefabMode;
			prefabMode = asPrefab;
			building++;
			try { return build(); }
			finally
			{
				building--;
				prefabMode = wasPrefabMode;
			}
		}

		internal static GameObject Instantiate(GameObject prefab, Vector3? position, Quaternion? rotation)
		{
			if (prefab == null || prefab.builder == null)
				throw new ArgumentException("Only prefabs can be instantiated here");
			GameObject copy = Build(prefab.builder, false);
			copy.name = prefab.name + "(Clone)";
			copy.builder = prefab.builder;
			if (position.HasValue)
				copy.transform.position = position.Value;
			if (rotation.HasValue)
				copy.transform.rotation = rotation.Value;
			Awaken(copy);
			return copy;
		}

		internal static void Created(GameObject go)
		{
			go.inScene = !prefabMode;
			if (go.inScene)
				objects.Add(go);
		}

		internal static void Added(Component component)
		{
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null && building == 0 && component.gameObject.activeInHierarchy)
				Wake(behaviour);
		}

		static void Wake(MonoBehaviour behaviour)
		{
			if (!behaviour.awoken)
			{
				behaviour.awoken = true;
				Send(behaviour, "Awake");
			}
			if (behaviour.enabled && !behaviour.destroyed)
				Send(behaviour, "OnEnable");
		}

		static void Awaken(GameObject root)
		{
			foreach (GameObject go in Subtree(root))
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour && !((MonoBehaviour)c).awoken)
							Wake((MonoBehaviour)c);
		}

		internal static List<GameObject> Subtree(GameObject root)
		{
			List<GameObject> all = new List<GameObject> { root };
			for (int i = 0; i < all.Count; i++)
				foreach (Transform child in all[i].transform.children)
					all.Add(child.gameObject);
			return all;
		}

		internal static void SetActive(GameObject go, bool value, bool recursive)
		{
			List<GameObject> tree = Subtree(go);
			List<bool> before = tree.ConvertAll(g => g.activeInHierarchy);
			foreach (GameObject g in recursive ? tree : new List<GameObject> { go })
				g.activeFlag = value;
			if (building > 0)
				return;
			for (int i = 0; i < tree.Count; i++)
			{
				bool now = tree[i].activeInHierarchy;
				if (now == before[i])
					continue;
				foreach (Component c in tree[i].components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null)
						continue;
					if (now)
						Wake(b);
					else if (b.awoken && b.enabled)
						Send(b, "OnDisable");
				}
				if (!now)
					StopRoutines(tree[i]);
			}
		}

		internal static void EnabledChanged(Behaviour behaviour)
		{
			MonoBehaviour b = behaviour as MonoBehaviour;
			if (b != null && b.awoken && building == 0 && b.gameObject.activeInHierarchy)
				Send(b, b.enabled ? "OnEnable" : "OnDisable");
		}

		static void StopRoutines(GameObject go)
		{
			routines.RemoveAll(r => ReferenceEquals(r.owner.gameObject, go));
		}

		internal static void Destroy(Object obj)
		{
			if ((object)obj != null && !doomed.Contains(obj))
				doomed.Add(obj);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components)
				c.destroyed = true;
		}

		static void Kill(Object obj)
		{
			if (obj.destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				Retire(c, c.gameObject.activeInHierarchy);
				c.destroyed = true;
				c.gameObject.Detach(c);
				routines.RemoveAll(r => ReferenceEquals(r.owner, c));
				return;
			}
			List<GameObject> tree = Subtree(go);
			List<bool> wasActive = tree.ConvertAll(g => g.activeInHierarchy);
			for (int i = 0; i < tree.Count; i++)
				foreach (Component c in tree[i].components.ToArray())
					Retire(c, wasActive[i]);
			foreach (GameObject g in tree)
			{
				MarkDestroyed(g);
				objects.Remove(g);
				StopRoutines(g);
			}
			go.transform.parent = null;
		}

		/// <summary>
		/// A script that goes: OnDisable if it was running, then OnDestroy, for those that woke.
		/// </summary>
		static void Retire(Component component, bool wasActive)
		{
			MonoBehaviour b = component as MonoBehaviour;
			if (b == null || !b.awoken)
				return;
			if (b.enabled && wasActive)
				Send(b, "OnDisable");
			Send(b, "OnDestroy");
		}

		internal static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in objects)
			{
				Component found = go.activeInHierarchy ? go.GetComponent(type) : null;
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>
		/// Calls a message on a script, private methods too, with an optional argument; a missing
		/// method is skipped. An exception is logged, as Unity does, and the caller goes on.
		/// </summary>
		public static object Send(MonoBehaviour target, string message, object arg = null)
		{
			MethodInfo method = Method(target.GetType(), message);
			if (method == null)
				return null;
			ParameterInfo[] parameters = method.GetParameters();
			object[] args = new object[parameters.Length];
			if (parameters.Length == 1 && arg != null)
				args[0] = arg is IConvertible && !parameters[0].ParameterType.IsInstanceOfType(arg)
					? Convert.ChangeType(arg, parameters[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture)
					: arg;
			try
			{
				return method.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Exception inner = e.InnerException;
				Debug.LogError(inner.GetType().Name + ": " + inner.Message + " (in " + target.GetType().Name + "." + message + ")");
				return null;
			}
		}

		static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1)
					{
						found = m;
						break;
					}
			methods[key] = found;
			return found;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine routine = new Routine { owner = owner, body = body };
			if (Advance(routine))
				routines.Add(routine);
			return new Coroutine();
		}

		static bool Advance(Routine routine)
		{
			try
			{
				if (!routine.body.MoveNext())
					return false;
			}
			catch (Exception e)
			{
				Debug.LogError(e.GetType().Name + ": " + e.Message + " (in a coroutine of " + routine.owner.GetType().Name + ")");
				return false;
			}
			routine.wait = routine.body.Current;
			routine.frame = Time.frameCount;
			WaitForSeconds seconds = routine.wait as WaitForSeconds;
			if (seconds != null)
				routine.until = Time.scaledTime + seconds.seconds - 1e-6;
			return true;
		}

		static void StepRoutines()
		{
			foreach (Routine routine in routines.ToArray())
			{
				if (!routines.Contains(routine) || routine.frame == Time.frameCount)
					continue;
				AsyncOperation operation = routine.wait as AsyncOperation;
				bool ready = routine.wait is WaitForSeconds ? Time.scaledTime >= routine.until
					: operation == null || operation.isDone;
				if (ready && !Advance(routine))
					routines.Remove(routine);
			}
		}

		/// <summary>
		/// Runs one frame of one fixed step; while timeScale is 0 no FixedUpdate runs.
		/// </summary>
		public static void Step()
		{
			Time.Advance(FixedStep);
			List<MonoBehaviour> live = Awoken();
			foreach (MonoBehaviour b in live)
				if (!b.started && Runs(b))
				{
					b.started = true;
					IEnumerator routine = Send(b, "Start") as IEnumerator;
					if (routine != null)
						StartCoroutine(b, routine);
				}
			fixedDebt += Time.deltaTime;
			while (fixedDebt >= FixedStep - 1e-6)
			{
				fixedDebt -= FixedStep;
				Each(live, "FixedUpdate");
			}
			Each(live, "Update");
			StepRoutines();
			Each(live, "LateUpdate");
			while (doomed.Count > 0)
			{
				Object[] dying = doomed.ToArray();
				doomed.Clear();
				foreach (Object obj in dying)
					Kill(obj);
			}
			if (nextScene != null)
			{
				string scene = nextScene;
				nextScene = null;
				LoadScene(scene);
				nextSceneLoad.isDone = true;
			}
			Input.EndFrame();
			if (quitRequested)
				Quit();
		}

		/// <summary>
		/// What Unity does at quit: OnApplicationQuit to the scripts of active objects, then
		/// PlayerPrefs are written.
		/// </summary>
		public static void Quit()
		{
			if (Stopped)
				return;
			Stopped = true;
			foreach (MonoBehaviour b in Awoken())
				if (b.gameObject.activeInHierarchy)
					Send(b, "OnApplicationQuit");
			PlayerPrefs.Save();
		}

		/// <summary>
		/// The scene's scripts that have woken, in scene order.
		/// </summary>
		static List<MonoBehaviour> Awoken()
		{
			List<MonoBehaviour> awoken = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
				foreach (Component c in go.components)
					if (c is MonoBehaviour && ((MonoBehaviour)c).awoken)
						awoken.Add((MonoBehaviour)c);
			return awoken;
		}

		static bool Runs(MonoBehaviour b)
		{
			return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
		}

		static void Each(List<MonoBehaviour> live, string message)
		{
			foreach (MonoBehaviour b in live)
				if (b.started && Runs(b))
					Send(b, message);
		}

		/// <summary>
		/// A contact between two objects: trigger messages when either collider is a trigger, else
		/// collision messages, to the scripts of both.
		/// </summary>
		public static void Contact(GameObject a, GameObject b, string phase)
		{
			Collider ca = a.GetComponent<Collider>();
			Collider cb = b.GetComponent<Collider>();
			if ((ca != null && ca.isTrigger) || (cb != null && cb.isTrigger))
			{
				a.SendMessage("OnTrigger" + phase, cb);
				b.SendMessage("OnTrigger" + phase, ca);
			}
			else
			{
				a.SendMessage("OnCollision" + phase, new Collision(b));
				b.SendMessage("OnCollision" + phase, new Collision(a));
			}
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	/// <summary>
	/// The host's own clock: realtimeSinceStartup unscaled, time and deltaTime scaled.
	/// </summary>
	public static class Time
	{
		static double realtime;
		internal static double scaledTime;

		public static float timeScale = 1f;
		public static float deltaTime { get; private set; }
		public static float realtimeSinceStartup { get { return (float)realtime; } }
		public static int frameCount { get; private set; }

		internal static void Advance(float step)
		{
			frameCount++;
			realtime += step;
			deltaTime = step * timeScale;
			scaledTime += deltaTime;
		}

		internal static void Reset()
		{
			realtime = scaledTime = 0;
			timeScale = 1f;
			deltaTime = 0;
			frameCount = 0;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { Escape }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>
	/// The touches and keys that the host sets for the coming frame.
	/// </summary>
	public static class Input
	{
		static readonly List<Touch> touches = new List<Touch>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static int touchCount { get { return touches.Count; } }

		public static Touch GetTouch(int index) { return touches[index]; }

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		public static void SetTouch(int fingerId, TouchPhase phase, float x, float y)
		{
			touches.Add(new Touch { fingerId = fingerId, phase = phase, position = new Vector2(x, y) });
		}

		public static void PressKey(KeyCode key) { keysDown.Add(key); }

		internal static void EndFrame()
		{
			touches.Clear();
			keysDown.Clear();
		}
	}
}
