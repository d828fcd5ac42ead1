// Stand-in for the Unity engine (UnityEngine, Unity 5.x names): Object, GameObject, Component, Behaviour,
// MonoBehaviour. Objects live in a hierarchy of the loaded scene, get the engine's messages from Engine,
// and are copied for real by Instantiate. Not Unity's code: written from what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum HideFlags { None = 0, HideAndDontSave = 61 }

	public class Object
	{
		static int _nextId = 1;
		internal int _id = _nextId++;
		internal bool _destroyed;
		string _name = "";

		public virtual string name { get { return _name; } set { _name = value; } }
		public HideFlags hideFlags { get; set; }
		public int GetInstanceID() { return _id; }

		internal static bool Alive(Object o) { return (object)o != null && !o._destroyed; }
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b)
		{
			if ((object)a == (object)b) return true;
			// Two different destroyed objects compare equal here. Unity's == treats a destroyed
			// object as equal to null, but it compares two non-null references by instance ID, so
			// distinct destroyed objects are unequal there.
			if (!Alive(a) && !Alive(b)) return true;
			return false;
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ob ? this == ob : (o == null && !Alive(this)); }
		public override int GetHashCode() { return _id; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (!Alive(obj)) return;
			if (t > 0f) Engine.DestroyLater(obj, t);
			else Engine.QueueDestroy(obj);
		}
		public static void DestroyImmediate(Object obj) { if (Alive(obj)) Engine.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject._dontDestroy = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.AllObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go._components)
						if (type.IsInstanceOfType(c) && Alive(c)) return c;
			return null;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> list = new List<Object>();
			foreach (GameObject go in Engine.AllObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go._components)
						if (type.IsInstanceOfType(c) && Alive(c)) list.Add(c);
			return list.ToArray();
		}
		public static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }

		public static Object Instantiate(Object original) { return Cloner.Clone(original, null, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, position, rotation, null); }
		public static Object Instantiate(Object original, Transform parent) { return Cloner.Clone(original, null, null, parent); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Cloner.Clone(original, position, rotation, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Cloner.Clone(original, null, null, parent); }

		internal virtual Object ShallowCopy() { return (Object)MemberwiseClone(); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		internal bool _activeSelf = true;
		internal bool _dontDestroy;
		internal bool _isAsset;
		internal Transform _transform;
		public int layer { get; set; }
		string _tag = "Untagged";
		/// <summary>
		/// Any string is accepted as a tag here. Unity throws a UnityException when the tag is not
		/// defined in the project's tag list.
		/// </summary>
		public string tag { get { return _tag; } set { _tag = value; } }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			_isAsset = Engine.BuildingAsset;
			_transform = typeof(RectTransform) == (components.Length > 0 ? components[0] : null) ? new RectTransform() : new Transform();
			Attach(_transform);
			if (!_isAsset) Engine.AddRoot(this);
			foreach (Type t in components)
				if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return _activeSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				if (_destroyed || _isAsset) return false;
				for (Transform t = _transform; t != null; t = t._parent)
					if (!t.gameObject._activeSelf) return false;
				return true;
			}
		}
		public bool isStatic { get; set; }
		public GameObject gameObjectRoot { get { return _transform.root.gameObject; } }

		public void SetActive(bool value)
		{
			if (_activeSelf == value) return;
			bool was = activeInHierarchy;
			_activeSelf = value;
			bool now = activeInHierarchy;
			if (!was && now) Engine.Activate(this);
			else if (was && !now) Engine.Deactivate(this);
		}

		internal void Attach(Component c)
		{
			c._gameObject = this;
			c.name = name;
			_components.Add(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (type == typeof(RectTransform) && !(_transform is RectTransform)) return SwapToRectTransform();
			Component c = (Component)Activator.CreateInstance(type, true);
			Serialization.ApplyDefaults(c);
			Attach(c);
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type need in rc.Types)
					if (need != null && GetComponent(need) == null) AddComponent(need);
			if (activeInHierarchy && !Engine.Building) Engine.Awaken(c);
			return c;
		}

		/// <summary>Adding a RectTransform replaces the Transform, keeping its place and children.</summary>
		RectTransform SwapToRectTransform()
		{
			Transform old = _transform;
			RectTransform rect = new RectTransform();
			rect._gameObject = this;
			rect.SetNameOnly(name);
			rect.localPosition = old.localPosition; rect.localRotation = old.localRotation; rect.localScale = old.localScale;
			rect._parent = old._parent;
			if (old._parent != null) old._parent._children[old._parent._children.IndexOf(old)] = rect;
			foreach (Transform c in old._children) { c._parent = rect; rect._children.Add(c); }
			_components[_components.IndexOf(old)] = rect;
			_transform = rect;
			return rect;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in _components)
				if (type.IsInstanceOfType(c) && Alive(c)) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string type)
		{
			foreach (Component c in _components)
				if (c.GetType().Name == type && Alive(c)) return c;
			return null;
		}
		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in _components) if (c is T tc && Alive(c)) list.Add(tc);
			return list.ToArray();
		}
		public Component[] GetComponents(Type type)
		{
			List<Component> list = new List<Component>();
			foreach (Component c in _components) if (type.IsInstanceOfType(c) && Alive(c)) list.Add(c);
			return list.ToArray();
		}
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}
		public Component GetComponentInChildren(Type type)
		{
			foreach (GameObject go in _transform.Walk(false))
			{
				Component c = go.GetComponent(type);
				if (c != null) return c;
			}
			return null;
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			foreach (GameObject go in _transform.Walk(includeInactive)) list.AddRange(go.GetComponents<T>());
			return list.ToArray();
		}
		public T GetComponentInParent<T>()
		{
			for (Transform t = _transform; t != null; t = t._parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		public bool CompareTag(string t) { return tag == t; }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		/// <summary>
		/// Components are reached whether or not the GameObject is active in the hierarchy, whereas
		/// Unity sends no messages to inactive objects.
		/// </summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool found = false;
			foreach (Component c in _components.ToArray())
				if (c is MonoBehaviour mb && Alive(mb) && Messages.Send(mb, methodName, value)) found = true;
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			// The options argument is ignored: every object in the walk is sent with
			// DontRequireReceiver, so no error is logged when nothing receives the message. Unity
			// logs one under RequireReceiver.
			foreach (GameObject go in _transform.Walk(false)) go.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
		}

		public static GameObject Find(string name)
		{
			bool path = name.Contains("/");
			foreach (GameObject go in Engine.AllObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (path ? go._transform.PathEndsWith(name.TrimStart('/')) : go.name == name) return go;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Engine.AllObjects()) if (go.activeInHierarchy && go.tag == tag) return go;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in Engine.AllObjects()) if (go.activeInHierarchy && go.tag == tag) list.Add(go);
			return list.ToArray();
		}

		public override string name
		{
			get { return base.name; }
			set { base.name = value; foreach (Component c in _components) c.SetNameOnly(value); }
		}
	}

	public class Component : Object
	{
		internal GameObject _gameObject;
		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject?._transform; } }
		public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }
		public override string name
		{
			get { return _gameObject != null ? _gameObject.name : base.name; }
			set { if (_gameObject != null) _gameObject.name = value; else base.name = value; }
		}
		internal void SetNameOnly(string value) { base.name = value; }

		public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
		public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return _gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return _gameObject.GetComponentInChildren<T>(includeInactive); }
		public Component GetComponentInChildren(Type type) { return _gameObject.GetComponentInChildren(type); }
		public T[] GetComponentsInChildren<T>() { return _gameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return _gameObject.GetComponentInParent<T>(); }
		public bool CompareTag(string t) { return _gameObject.tag == t; }
		public void SendMessage(string methodName) { _gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { _gameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { _gameObject.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { _gameObject.SendMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { _gameObject.BroadcastMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true;
		internal bool _awoken;
		internal bool _started;
		internal bool _onEnableCalled;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (_gameObject == null || !_gameObject.activeInHierarchy || !_awoken) return;
				if (value) Engine.CallEnable(this);
				else Engine.CallDisable(this);
			}
		}
		public bool isActiveAndEnabled { get { return _enabled && _gameObject != null && _gameObject.activeInHierarchy; } }
		/// <summary>What an engine component does when it is enabled (an animator enters its default state).</summary>
		internal virtual void EngineEnable() { }
		/// <summary>Per-frame work of engine components (animators, animations); MonoBehaviours use Update.</summary>
		internal virtual void EngineUpdate() { }
		internal virtual bool HasEngineUpdate { get { return false; } }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float _seconds;
		public WaitForSeconds(float seconds) { _seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour _owner;
		internal readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
		internal string _methodName;
		internal bool _done;
		internal float _waitUntil = -1f;
		internal bool _endOfFrame;
		internal bool _fixed;
		internal object _waitFor;
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> _coroutines = new List<Coroutine>();
		internal readonly List<Engine.Invocation> _invokes = new List<Engine.Invocation>();
		public bool useGUILayout { get; set; }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Messages.Find(GetType(), methodName, value == null ? 0 : 1);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started on " + name); return null; }
			IEnumerator e = (IEnumerator)m.Invoke(this, value == null ? null : new object[] { value });
			return Engine.StartCoroutine(this, e, methodName);
		}
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in _coroutines) if (c._methodName == methodName) c._done = true;
		}
		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in _coroutines) if (c._stack.Count > 0 && c._stack.ToArray()[c._stack.Count - 1] == routine) c._done = true;
		}
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine._done = true; }
		public void StopAllCoroutines() { foreach (Coroutine c in _coroutines) c._done = true; }

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { _invokes.Clear(); }
		public void CancelInvoke(string methodName) { _invokes.RemoveAll(i => i.method == methodName); }
		public bool IsInvoking(string methodName) { return _invokes.Exists(i => i.method == methodName); }
		public bool IsInvoking() { return _invokes.Count > 0; }

		public static void print(object message) { Debug.Log(message); }
	}

	/// <summary>Finds and calls the message methods (Awake, Update, OnTriggerEnter...) that a script declares.</summary>
	internal static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo[]> _cache = new Dictionary<(Type, string), MethodInfo[]>();
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		/// <summary>The methods of that name with at most one parameter, from the script's class up to its bases.</summary>
		static MethodInfo[] Candidates(Type type, string name)
		{
			if (_cache.TryGetValue((type, name), out MethodInfo[] found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(Flags))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) list.Add(m);
			return _cache[(type, name)] = list.ToArray();
		}

		/// <summary>The method that a call with argc arguments reaches (0: none, 1: one).</summary>
		public static MethodInfo Find(Type type, string name, int argc)
		{
			MethodInfo[] ms = Candidates(type, name);
			foreach (MethodInfo m in ms) if (m.GetParameters().Length == argc) return m;
			foreach (MethodInfo m in ms) if (argc == 1 || m.GetParameters()[0].IsOptional) return m;
			return null;
		}

		/// <summary>Calls the message on the script if it declares it; exceptions are logged, as Unity does.</summary>
		public static bool Send(MonoBehaviour target, string name, object arg)
		{
			MethodInfo m = Find(target.GetType(), name, arg == null ? 0 : 1);
			if (m == null && arg == null) m = Find(target.GetType(), name, 1);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new object[] { arg ?? (ps[0].IsOptional ? ps[0].DefaultValue : null) };
			if (args != null && args[0] != null && !ps[0].ParameterType.IsInstanceOfType(args[0]))
			{
				try { args[0] = Convert.ChangeType(args[0], ps[0].ParameterType); } catch { return false; }
			}
			Call(target, m, args);
			return true;
		}

		/// <summary>Calls a script method; one that returns an IEnumerator runs as a coroutine, as Unity does with messages.</summary>
		public static object Call(MonoBehaviour target, MethodInfo m, object[] args)
		{
			try
			{
				object result = m.Invoke(target, args);
				if (result is IEnumerator e) Engine.StartCoroutine(target, e, null);
				return result;
			}
			catch (TargetInvocationException ex)
			{
				Debug.LogException(ex.InnerException ?? ex);
				return null;
			}
		}
	}
}
