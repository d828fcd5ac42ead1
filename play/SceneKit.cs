using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Play
{
	/// <summary>
	/// What a scene file would hold, set from code: objects and their components, the references and
	/// array lengths the scripts use, the methods buttons send, prefabs. References that no job needs
	/// are filled with blank placeholder objects (AutoFill), like missing art.
	/// </summary>
	public static class SceneKit
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static readonly Assembly GameAssembly = typeof(GameController).Assembly;
		static readonly Assembly EngineAssembly = typeof(GameObject).Assembly;

		public static GameObject Obj(string name, GameObject parent = null, bool active = true)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent.transform, false);
			if (!active) go.SetActive(false);
			return go;
		}

		/// <summary>The child of that name, created when missing.</summary>
		public static GameObject Child(this GameObject parent, string name, bool active = true)
		{
			Transform t = parent.transform.Find(name);
			return t != null ? t.gameObject : Obj(name, parent, active);
		}

		public static T Add<T>(this GameObject go) where T : Component
		{
			return go.GetComponent<T>() ?? go.AddComponent<T>();
		}

		/// <summary>An object with one component, under a parent.</summary>
		public static T Make<T>(string name, GameObject parent = null, bool active = true) where T : Component
		{
			return Obj(name, parent, active).AddComponent<T>();
		}

		/// <summary>Sets a field by name (the inspector sets private serialized fields too).</summary>
		public static void Set(object target, string field, object value)
		{
			FieldInfo f = FindField(target.GetType(), field);
			if (f == null) throw new ArgumentException(target.GetType().Name + " has no field " + field);
			f.SetValue(target, value);
		}

		public static object Get(object target, string field)
		{
			return FindField(target.GetType(), field).GetValue(target);
		}

		static FieldInfo FindField(Type type, string name)
		{
			for (Type t = type; t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, Fields | BindingFlags.DeclaredOnly);
				if (f != null) return f;
			}
			return null;
		}

		/// <summary>A tap target: a tk2dUIItem on the object that sends the method to the target on click.</summary>
		public static tk2dUIItem Button(this GameObject go, Component target, string clickMethod)
		{
			tk2dUIItem item = go.Add<tk2dUIItem>();
			item.sendMessageTarget = target.gameObject;
			item.SendMessageOnClickMethodName = clickMethod;
			return item;
		}

		/// <summary>A hold target: the methods sent when the finger goes down and when it lifts.</summary>
		public static tk2dUIItem HoldButton(this GameObject go, Component target, string downMethod, string releaseMethod)
		{
			tk2dUIItem item = go.Add<tk2dUIItem>();
			item.sendMessageTarget = target.gameObject;
			item.SendMessageOnDownMethodName = downMethod;
			item.SendMessageOnReleaseMethodName = releaseMethod;
			return item;
		}

		/// <summary>A uGUI button whose onClick calls the action.</summary>
		public static UnityEngine.UI.Button UIButton(this GameObject go, UnityEngine.Events.UnityAction action)
		{
			UnityEngine.UI.Button b = go.Add<UnityEngine.UI.Button>();
			b.onClick.AddListener(action);
			return b;
		}

		/// <summary>A prefab (an asset: not in the scene, no messages), built by the action.</summary>
		public static GameObject Prefab(string name, Action<GameObject> build)
		{
			return Engine.CreateAsset(name, go =>
			{
				build(go);
				AutoFill(go.transform.Walk(), go.transform.Walk());
			});
		}

		/// <summary>
		/// Fills the serialized references the scripts left null: objects, transforms, sprites, text
		/// meshes, renderers and other engine parts become blank children named after the field; a
		/// reference to one of the game's own components is set to the one instance of that type among
		/// the given objects when there is exactly one.
		/// </summary>
		public static void AutoFill(IEnumerable<GameObject> fill, IEnumerable<GameObject> scope)
		{
			List<GameObject> all = scope.ToList();
			foreach (GameObject go in fill.ToList())
				foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
					if (mb.GetType().Assembly == GameAssembly) FillComponent(mb, all);
		}

		static void FillComponent(MonoBehaviour mb, List<GameObject> scope)
		{
			for (Type t = mb.GetType(); t != null && t.Assembly == GameAssembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields | BindingFlags.DeclaredOnly))
				{
					if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized) continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					Type ft = f.FieldType;
					if (ft.IsArray && typeof(UnityEngine.Object).IsAssignableFrom(ft.GetElementType()))
					{
						Array a = (Array)f.GetValue(mb);
						if (a == null) continue;
						for (int i = 0; i < a.Length; i++)
							if ((UnityEngine.Object)a.GetValue(i) == null) a.SetValue(Placeholder(mb, ft.GetElementType(), f.Name + i, scope), i);
					}
					else if (typeof(UnityEngine.Object).IsAssignableFrom(ft) && (UnityEngine.Object)f.GetValue(mb) == null)
					{
						UnityEngine.Object value = Placeholder(mb, ft, f.Name, scope);
						if (value != null) f.SetValue(mb, value);
					}
				}
		}

		static UnityEngine.Object Placeholder(MonoBehaviour owner, Type type, string name, List<GameObject> scope)
		{
			if (type.Assembly == GameAssembly)
			{
				List<Component> found = scope.SelectMany(g => g.GetComponents(type)).ToList();
				return found.Count == 1 ? found[0] : null;
			}
			if (type == typeof(Sprite)) return new Sprite { name = name };
			if (type == typeof(Material)) return new Material();
			if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D(2, 2) { name = name };
			if (type == typeof(GameObject)) return owner.gameObject.Child(name);
			if (!typeof(Component).IsAssignableFrom(type) || type.Assembly != EngineAssembly) return null;
			GameObject child = owner.gameObject.Child(name);
			if (type == typeof(Transform)) return child.transform;
			Type concrete = type.IsAbstract ? EngineAssembly.GetTypes().FirstOrDefault(c => type.IsAssignableFrom(c) && !c.IsAbstract) : type;
			if (concrete == null || concrete == typeof(RectTransform)) return child.transform;
			return child.GetComponent(type) ?? child.AddComponent(concrete);
		}

		/// <summary>Every object under the roots, depth first, active or not.</summary>
		public static IEnumerable<GameObject> Walk(this Transform root)
		{
			yield return root.gameObject;
			foreach (Transform c in root)
				foreach (GameObject g in c.Walk()) yield return g;
		}
	}
}
