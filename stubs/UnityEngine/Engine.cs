// Stand-in for the Unity engine's player loop (not a Unity class): the loaded scene's objects, the messages
// Awake/OnEnable/Start/FixedUpdate/Update/LateUpdate/OnDisable/OnDestroy, coroutines, Invoke, Destroy and
// level loading, played frame by frame in game time. The host (play/, tests) builds each scene through
// SceneLoader and drives the frames with Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Keeps the scene's root objects and every awoken behaviour in static lists and plays Unity's
	/// message order over them. Activation wakes each behaviour once, queues it for Start and calls
	/// OnEnable. Step then runs in turn: pending Starts, catch-up fixed steps with physics, Update
	/// and engine updates, Invokes, coroutines, LateUpdate, end-of-frame coroutines, queued
	/// destroys and any requested level load. Coroutines are stacks of enumerators, each advanced
	/// until its next wait. Building holds activation off while the host fills a scene, so
	/// LoadLevelNow wakes everything once the scene is built.
	/// </summary>
	public static class Engine
	{
		internal class Invocation
		{
			public string method;
			public float time;
			public float repeat;
		}

		static readonly List<GameObject> _roots = new List<GameObject>();
		static readonly List<Behaviour> _behaviours = new List<Behaviour>();
		static readonly List<Behaviour> _pendingStart = new List<Behaviour>();
		static readonly List<Object> _destroyQueue = new List<Object>();
		static readonly List<KeyValuePair<float, Object>> _destroyLater = new List<KeyValuePair<float, Object>>();
		static readonly List<string> _errors = new List<string>();
		static string _pendingLevel;
		static AsyncOperation _pendingOperation;
		static float _fixedAccumulator;

		/// <summary>Builds the objects of a scene by name; set by the host. Unknown names build nothing.</summary>
		public static Action<string> SceneLoader;
		/// <summary>Where Debug.Log writes; null discards the game's log lines (errors are still recorded).</summary>
		public static System.IO.TextWriter Log;
		/// <summary>Errors and exceptions logged since the last Reset.</summary>
		public static IList<string> Errors { get { return _errors; } }
		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested { get; internal set; }
		public static int FrameCount { get; private set; }

		internal static bool Building;
		internal static bool BuildingAsset;

		/// <summary>Destroys every object and starts from an empty world with time at zero.</summary>
		public static void Reset()
		{
			foreach (GameObject go in _roots.ToArray()) DestroyNow(go);
			_roots.Clear(); _behaviours.Clear(); _pendingStart.Clear(); _destroyQueue.Clear(); _destroyLater.Clear();
			_errors.Clear();
			_pendingLevel = null; _pendingOperation = null; _fixedAccumulator = 0f;
			QuitRequested = false; FrameCount = 0;
			Time.Reset();
			Input.Reset();
			Application._loadedLevelName = "";
		}

		/// <summary>Objects created inside build are prefabs (assets): they are not in the scene and get no messages.</summary>
		public static GameObject CreateAsset(string name, Action<GameObject> build)
		{
			bool was = BuildingAsset;
			BuildingAsset = true;
			try
			{
				GameObject go = new GameObject(name);
				build?.Invoke(go);
				return go;
			}
			finally { BuildingAsset = was; }
		}

		/// <summary>Loads a scene at once: the old scene's objects (but those kept with DontDestroyOnLoad) go,
		/// the host builds the new one, then every active script gets Awake and OnEnable.</summary>
		public static void LoadLevelNow(string name)
		{
			foreach (GameObject go in _roots.ToArray())
				if (!go._dontDestroy) DestroyNow(go);
			Application._loadedLevelName = name;
			Building = true;
			try { SceneLoader?.Invoke(name); }
			catch (Exception e) { Debug.LogException(e); }
			finally { Building = false; }
			foreach (GameObject go in _roots.ToArray()) Activate(go);
			foreach (GameObject go in _roots.ToArray())
				if (go.activeInHierarchy) foreach (GameObject g in go.transform.Walk(false)) SendAll(g, "OnLevelWasLoaded", Application.loadedLevel);
		}

		/// <summary>The program's end as Unity plays it: OnApplicationQuit to every active script, then every
		/// object goes (OnDisable, OnDestroy).</summary>
		public static void Quit()
		{
			ForEachActive("OnApplicationQuit");
			foreach (GameObject go in _roots.ToArray()) DestroyNow(go);
		}

		internal static void RequestLevel(string name, AsyncOperation op)
		{
			_pendingLevel = name;
			_pendingOperation = op;
		}

		internal static void AddRoot(GameObject go) { if (!_roots.Contains(go)) _roots.Add(go); }
		internal static void RemoveRoot(GameObject go) { _roots.Remove(go); }

		/// <summary>Every object of the scene (and kept ones), active or not, depth first.</summary>
		internal static IEnumerable<GameObject> AllObjects()
		{
			foreach (GameObject root in _roots.ToArray())
				foreach (GameObject go in root.transform.Walk(true))
					yield return go;
		}

		/// <summary>The scene's root objects, for the host.</summary>
		public static GameObject[] Roots { get { return _roots.ToArray(); } }

		// ---- activation ----

		internal static void Activate(GameObject go)
		{
			if (Building) return;
			foreach (GameObject g in go.transform.Walk(false))
				foreach (Component c in g._components.ToArray())
					if (c is Behaviour b && Object.Alive(b) && g.activeInHierarchy) Awaken(b);
		}

		internal static void Awaken(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || !b._gameObject.activeInHierarchy) return;
			if (!b._awoken)
			{
				b._awoken = true;
				_behaviours.Add(b);
				if (b is MonoBehaviour mb) Call(mb, "Awake");
			}
			if (b._enabled && !b._destroyed && b._gameObject.activeInHierarchy && !b._onEnableCalled) CallEnable(b);
		}

		internal static void CallEnable(Behaviour b)
		{
			b._onEnableCalled = true;
			if (!b._started && !_pendingStart.Contains(b)) _pendingStart.Add(b);
			if (b is MonoBehaviour mb) Call(mb, "OnEnable");
			else b.EngineEnable();
		}

		internal static void CallDisable(Behaviour b)
		{
			if (!b._onEnableCalled) return;
			b._onEnableCalled = false;
			if (b is MonoBehaviour mb) Call(mb, "OnDisable");
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (GameObject g in go.transform.Walk(true))
				foreach (Component c in g._components.ToArray())
					if (c is Behaviour b && b._awoken)
					{
						CallDisable(b);
						if (b is MonoBehaviour mb) foreach (Coroutine co in mb._coroutines) co._done = true;
					}
		}

		static void Call(MonoBehaviour mb, string message)
		{
			MethodInfo m = Messages.Find(mb.GetType(), message, 0);
			if (m != null) Messages.Call(mb, m, null);
		}

		static void SendAll(GameObject g, string message, object arg)
		{
			foreach (Component c in g._components.ToArray())
				if (c is MonoBehaviour mb && mb.isActiveAndEnabled) Messages.Send(mb, message, arg);
		}

		// ---- destruction ----

		internal static void QueueDestroy(Object obj) { if (!_destroyQueue.Contains(obj)) _destroyQueue.Add(obj); }
		internal static void DestroyLater(Object obj, float t) { _destroyLater.Add(new KeyValuePair<float, Object>(Time.time + t, obj)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj._destroyed) return;
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy) Deactivate(go);
				foreach (Transform child in go.transform._children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go._components.ToArray()) DestroyComponent(c);
				go._destroyed = true;
				if (go.transform._parent != null) go.transform._parent._children.Remove(go.transform);
				_roots.Remove(go);
			}
			else if (obj is Component c)
			{
				if (c is Transform) { DestroyNow(c.gameObject); return; }
				if (c is Behaviour b && c.gameObject.activeInHierarchy) CallDisable(b);
				DestroyComponent(c);
				c.gameObject._components.Remove(c);
			}
			else obj._destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c._destroyed) return;
			if (c is MonoBehaviour mb)
			{
				foreach (Coroutine co in mb._coroutines) co._done = true;
				mb._invokes.Clear();
				if (mb._awoken) Call(mb, "OnDestroy");
			}
			c._destroyed = true;
			if (c is Behaviour b) { _behaviours.Remove(b); _pendingStart.Remove(b); }
		}

		// ---- coroutines and Invoke ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine co = new Coroutine { _owner = owner, _methodName = name };
			if (routine == null) { co._done = true; return co; }
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				co._done = true;
				return co;
			}
			co._stack.Push(routine);
			owner._coroutines.Add(co);
			Advance(co);
			return co;
		}

		/// <summary>Runs the coroutine until its next wait.</summary>
		static void Advance(Coroutine co)
		{
			while (!co._done && co._stack.Count > 0)
			{
				IEnumerator top = co._stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); co._done = true; break; }
				if (co._done) break;
				if (!more) { co._stack.Pop(); continue; }
				object y = top.Current;
				co._waitUntil = -1f; co._endOfFrame = false; co._fixed = false; co._waitFor = null;
				if (y is WaitForSeconds w) co._waitUntil = Time.time + w._seconds;
				else if (y is WaitForEndOfFrame) co._endOfFrame = true;
				else if (y is WaitForFixedUpdate) co._fixed = true;
				else if (y is IEnumerator nested) { co._stack.Push(nested); continue; }
				else if (y is Coroutine || y is AsyncOperation || y is WWW) co._waitFor = y;
				return;
			}
			co._done = true;
		}

		static bool Ready(Coroutine co)
		{
			if (co._waitFor is Coroutine other) return other._done;
			if (co._waitFor is AsyncOperation op) return op.isDone;
			if (co._waitUntil >= 0f) return Time.time >= co._waitUntil;
			// A WWW that is waited on is not tested here, so the coroutine resumes at its next
			// coroutine pass, unlike Unity, which waits until the download is done.
			return true;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Behaviour b in _behaviours.ToArray())
			{
				if (!(b is MonoBehaviour mb) || mb._coroutines.Count == 0) continue;
				foreach (Coroutine co in mb._coroutines.ToArray())
				{
					if (co._done || co._fixed || co._endOfFrame != endOfFrame) continue;
					if (!endOfFrame && !Ready(co)) continue;
					Advance(co);
				}
				mb._coroutines.RemoveAll(c => c._done);
			}
		}

		internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
		{
			mb._invokes.Add(new Invocation { method = method, time = Time.time + time, repeat = repeat });
		}

		static void RunInvokes()
		{
			foreach (Behaviour b in _behaviours.ToArray())
			{
				if (!(b is MonoBehaviour mb) || mb._invokes.Count == 0 || mb._destroyed) continue;
				foreach (Invocation inv in mb._invokes.ToArray())
				{
					if (Time.time < inv.time || !mb._invokes.Contains(inv)) continue;
					if (inv.repeat >= 0f) inv.time += Mathf.Max(inv.repeat, 0.0001f);
					else mb._invokes.Remove(inv);
					if (mb._gameObject.activeInHierarchy || inv.repeat < 0f)
					{
						MethodInfo m = Messages.Find(mb.GetType(), inv.method, 0);
						if (m != null) Messages.Call(mb, m, null);
						else Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + inv.method + " couldn't be called.");
					}
				}
			}
		}

		// ---- the frame ----

		/// <summary>Plays one frame of dt real seconds (scaled by Time.timeScale for game time).</summary>
		public static void Step(float dt)
		{
			FrameCount++;
			Time.Advance(dt);
			RunStarts();
			_fixedAccumulator += Time.deltaTime;
			// Unlike Unity, no maximum delta time caps how many fixed steps one long frame runs.
			while (_fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
			{
				_fixedAccumulator -= Time.fixedDeltaTime;
				Time._inFixed = true;
				ForEachActive("FixedUpdate");
				Physics.Step();
				foreach (Behaviour b in _behaviours.ToArray())
					if (b is MonoBehaviour mb) foreach (Coroutine co in mb._coroutines.ToArray())
						if (co._fixed && !co._done) Advance(co);
				Time._inFixed = false;
			}
			ForEachActive("Update");
			foreach (Behaviour b in _behaviours.ToArray())
				if (b.HasEngineUpdate && b.isActiveAndEnabled && !b._destroyed) b.EngineUpdate();
			RunInvokes();
			RunCoroutines(false);
			ForEachActive("LateUpdate");
			RunCoroutines(true);
			foreach (KeyValuePair<float, Object> kv in _destroyLater.ToArray())
				if (Time.time >= kv.Key) { _destroyLater.Remove(kv); QueueDestroy(kv.Value); }
			while (_destroyQueue.Count > 0)
			{
				Object o = _destroyQueue[0];
				_destroyQueue.RemoveAt(0);
				DestroyNow(o);
			}
			Input.EndFrame();
			if (_pendingLevel != null)
			{
				string level = _pendingLevel;
				AsyncOperation op = _pendingOperation;
				_pendingLevel = null; _pendingOperation = null;
				LoadLevelNow(level);
				if (op != null) op.Finish();
			}
		}

		/// <summary>Plays frames of dt until seconds of real time have passed.</summary>
		public static void Run(float seconds, float dt = 1f / 30f)
		{
			for (float t = 0f; t < seconds - 1e-4f; t += dt) Step(dt);
		}

		static void RunStarts()
		{
			for (int guard = 0; guard < 10 && _pendingStart.Count > 0; guard++)
			{
				Behaviour[] pending = _pendingStart.ToArray();
				_pendingStart.Clear();
				foreach (Behaviour b in pending)
				{
					if (b._started || b._destroyed) continue;
					if (!b.isActiveAndEnabled) { continue; }
					b._started = true;
					if (b is MonoBehaviour mb) Call(mb, "Start");
				}
			}
		}

		static void ForEachActive(string message)
		{
			foreach (Behaviour b in _behaviours.ToArray())
			{
				if (!(b is MonoBehaviour mb) || mb._destroyed || !mb._started || !mb.isActiveAndEnabled) continue;
				Call(mb, message);
			}
		}

		internal static void LogError(string text) { _errors.Add(text); }
	}
}
