// Stand-in for the Unity engine's serialization as the scripts meet it: Instantiate copies an object with
// its children and components (serialized fields copied, references inside the copy pointed at the copy),
// and new components get the serializer's defaults (empty arrays and lists, "" strings, new serializable
// objects) as a scene or prefab would give them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Serialization
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, FieldInfo[]> _fields = new Dictionary<Type, FieldInfo[]>();
		static readonly Assembly _engine = typeof(Object).Assembly;

		/// <summary>The fields the serializer keeps: for the game's scripts public or [SerializeField] fields of a
		/// serializable kind; for the stand-ins' own components, all their fields.</summary>
		public static FieldInfo[] Fields(Type type)
		{
			if (_fields.TryGetValue(type, out FieldInfo[] found)) return found;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				if (t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Object) || t == typeof(Transform) || t == typeof(GameObject)) break;
				bool own = t.Assembly == _engine;
				foreach (FieldInfo f in t.GetFields(Flags))
				{
					if (f.IsStatic || f.IsLiteral || f.IsNotSerialized) continue;
					if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (!own && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || !Serializable(f.FieldType))) continue;
					list.Add(f);
				}
			}
			return _fields[type] = list.ToArray();
		}

		static bool Serializable(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && Element(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Element(t.GetGenericArguments()[0]);
			return Element(t);
		}
		static bool Element(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.Assembly == _engine && t.IsValueType) return true;
			return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsGenericType && !t.IsArray && !typeof(Delegate).IsAssignableFrom(t);
		}
		static bool CustomClass(Type t) { return t.IsClass && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != _engine && t.Assembly != typeof(object).Assembly; }

		/// <summary>Serialized fields left null get what the serializer would give them.</summary>
		public static void ApplyDefaults(object target, int depth = 0)
		{
			// Nested serializable objects get defaults only down to depth 7 here, and Copy
			// likewise stops deep-copying at 7, whereas Unity's serializer goes to a depth of 10.
			if (depth > 7 || target.GetType().Assembly == _engine) return;
			foreach (FieldInfo f in Fields(target.GetType()))
			{
				if (f.GetValue(target) != null) continue;
				Type t = f.FieldType;
				object v = null;
				if (t == typeof(string)) v = "";
				else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(t);
				else if (CustomClass(t) && t.GetConstructor(Type.EmptyTypes) != null)
				{
					v = Activator.CreateInstance(t);
					ApplyDefaults(v, depth + 1);
				}
				if (v != null) f.SetValue(target, v);
			}
		}

		/// <summary>A copy of a serialized value, with references to objects of the copied tree pointed at their copies.</summary>
		public static object Copy(object v, Dictionary<Object, Object> map, int depth = 0)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string) return v;
			if (v is Array a)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(Copy(a.GetValue(i), map, depth + 1), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) copy.Add(Copy(e, map, depth + 1));
				return copy;
			}
			if (v is IDictionary d)
			{
				IDictionary copy = (IDictionary)Activator.CreateInstance(t);
				foreach (DictionaryEntry e in d) copy[e.Key] = e.Value;
				return copy;
			}
			if (v is Events.UnityEventBase unityEvent)
			{
				// Each copy has its own event, with the listeners the original was given (the scene's wiring).
				Events.UnityEventBase copy = (Events.UnityEventBase)Activator.CreateInstance(t, true);
				// Unity's Instantiate copies only the listeners set up in the Inspector. Here
				// every listener in the list is copied, including ones added at run time with
				// AddListener, so a clone's event also runs callbacks that were registered on the
				// original.
				copy._listeners.AddRange(unityEvent._listeners);
				return copy;
			}
			if (depth < 7 && (CustomClass(t) || (t.IsValueType && t.Assembly != _engine && !t.IsPrimitive)))
			{
				object copy = t.IsValueType ? v : Activator.CreateInstance(t, true);
				foreach (FieldInfo f in Fields(t)) f.SetValue(copy, Copy(f.GetValue(v), map, depth + 1));
				return copy;
			}
			return v;
		}
	}

	internal static class Cloner
	{
		public static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
		{
			if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				Object copy = original.ShallowCopy();
				copy._id = new Object().GetInstanceID();
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool was = Engine.Building;
			Engine.Building = true;
			GameObject clone;
			try
			{
				clone = CreateTree(source, map);
				foreach (KeyValuePair<Object, Object> kv in map)
					if (kv.Key is Component c && !(c is Transform)) CopyFields(c, (Component)kv.Value, map);
				clone.name = source.name + "(Clone)";
				if (parent != null) clone.transform.SetParent(parent, false);
				if (position.HasValue) clone.transform.position = position.Value;
				if (rotation.HasValue) clone.transform.rotation = rotation.Value;
			}
			finally { Engine.Building = was; }
			if (!was && clone.activeInHierarchy) Engine.Activate(clone);
			return map[original];
		}

		static GameObject CreateTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			go._activeSelf = source._activeSelf;
			go.layer = source.layer;
			go.tag = source.tag;
			map[source] = go;
			Transform st = source.transform, ct = go.transform;
			ct.localPosition = st.localPosition; ct.localRotation = st.localRotation; ct.localScale = st.localScale;
			if (st is RectTransform sr) ((RectTransform)ct).sizeDelta = sr.sizeDelta;
			map[st] = ct;
			foreach (Component c in source._components)
			{
				if (c is Transform || c._destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				if (c is Behaviour b) ((Behaviour)copy)._enabled = b._enabled;
				go.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in st._children.ToArray())
			{
				if (child._destroyed) continue;
				GameObject cc = CreateTree(child.gameObject, map);
				cc.transform.SetParent(ct, false);
			}
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in Serialization.Fields(from.GetType()))
				f.SetValue(to, Serialization.Copy(f.GetValue(from), map));
			// The copy gets a Material of its own made from the original's, whereas a Unity clone
			// shares the original's materials until its material property is read.
			if (from is Renderer r) ((Renderer)to).material = r.material != null ? new Material(r.material) : null;
		}
	}
}
