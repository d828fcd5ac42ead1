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
				Complete(go.transform.Walk());
				AutoFill(go.transform.Walk(), go.transform.Walk());
			});
		}

		/// <summary>
		/// Fills the serialized references the scripts left null: objects, transforms, sprites, text
		/// meshes, renderers and other engine parts become blank children (blank art, with a renderer)
		/// named after the field, in the menu's container; a reference to one of the game's own components is set to the one instance of that type among
		/// the given objects when there is exactly one.
		/// </summary>
		public static void AutoFill(IEnumerable<GameObject> fill, IEnumerable<GameObject> scope)
		{
			List<GameObject> all = scope.ToList();
			List<GameObject> todo = fill.ToList();
			while (todo.Count > 0)
			{
				int before = Created.Count;
				foreach (GameObject go in todo)
					foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
						if (mb.GetType().Assembly == GameAssembly) FillComponent(mb, all);
				todo = Created.Skip(before).Select(c => c.gameObject).ToList();
				Complete(todo);
				all.AddRange(todo);
			}
		}

		/// <summary>The game's components that AutoFill created as parts of one owner, not to be shared.</summary>
		static readonly List<Component> Created = new List<Component>();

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
				if (typeof(MonoBehaviour).IsAssignableFrom(type) && type.IsAbstract) return null;
				List<Component> own = owner.transform.Walk().SelectMany(g => g.GetComponents(type)).ToList();
				if (own.Count == 1) return own[0];
				List<Component> found = scope.SelectMany(g => g.GetComponents(type)).Where(c => !Created.Contains(c)).ToList();
				if (found.Count > 0) return found.Count == 1 ? found[0] : null;
				Component part = Container(owner.gameObject).Child(name).AddComponent(type);
				Created.Add(part);
				return part;
			}
			if (type == typeof(Sprite)) return new Sprite { name = name };
			if (type == typeof(Material)) return new Material();
			if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D(2, 2) { name = name };
			if (type != typeof(GameObject) && (!typeof(Component).IsAssignableFrom(type) || type.Assembly != EngineAssembly)) return null;
			GameObject child = Container(owner.gameObject).Child(name);
			child.Add<MeshRenderer>();
			if (type == typeof(GameObject)) return child;
			if (type == typeof(Transform)) return child.transform;
			Type concrete = type.IsAbstract ? EngineAssembly.GetTypes().FirstOrDefault(c => type.IsAssignableFrom(c) && !c.IsAbstract) : type;
			if (concrete == typeof(RectTransform)) return child.AddComponent<RectTransform>();
			if (concrete == null) return child.transform;
			return child.GetComponent(type) ?? child.AddComponent(concrete);
		}

		/// <summary>
		/// Gives each of the game's scripts among the objects what its own code looks for on its object,
		/// read from the script's compiled code: the children it finds by a literal name
		/// (Transform.Find/FindChild("...")) and the engine parts it takes with GetComponent&lt;T&gt;().
		/// </summary>
		public static void Complete(IEnumerable<GameObject> objects)
		{
			foreach (GameObject go in objects.ToList())
				foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
					if (mb.GetType().Assembly == GameAssembly) CompleteComponent(mb);
		}

		static readonly Dictionary<short, System.Reflection.Emit.OpCode> OpCodes = typeof(System.Reflection.Emit.OpCodes)
			.GetFields(BindingFlags.Public | BindingFlags.Static).Select(f => (System.Reflection.Emit.OpCode)f.GetValue(null)).ToDictionary(o => o.Value);
		static readonly Dictionary<Type, (List<string> children, List<Type> parts)> Needs = new Dictionary<Type, (List<string>, List<Type>)>();

		static void CompleteComponent(MonoBehaviour mb)
		{
			var needs = NeedsOf(mb.GetType());
			foreach (string path in needs.children)
			{
				GameObject at = mb.gameObject;
				foreach (string part in path.Split('/')) at = at.Child(part);
			}
			foreach (Type part in needs.parts)
				if (mb.GetComponent(part) == null)
				{
					Type concrete = part.IsAbstract ? EngineAssembly.GetTypes().FirstOrDefault(c => part.IsAssignableFrom(c) && !c.IsAbstract) : part;
					if (concrete != null) mb.gameObject.AddComponent(concrete);
				}
		}

		static (List<string> children, List<Type> parts) NeedsOf(Type type)
		{
			if (Needs.TryGetValue(type, out var found)) return found;
			var needs = (children: new List<string>(), parts: new List<Type>());
			for (Type t = type; t != null && t.Assembly == GameAssembly; t = t.BaseType)
				foreach (MethodBase m in t.GetMethods(Fields | BindingFlags.DeclaredOnly).Cast<MethodBase>().Concat(t.GetConstructors(Fields | BindingFlags.DeclaredOnly)))
				{
					byte[] il = m.GetMethodBody()?.GetILAsByteArray();
					if (il == null) continue;
					string lastString = null;
					for (int i = 0; i < il.Length;)
					{
						short value = il[i] == 0xFE ? (short)(0xFE00 | il[i + 1]) : il[i];
						System.Reflection.Emit.OpCode op = OpCodes[value];
						i += op.Size;
						bool tokenOperand = op.OperandType == System.Reflection.Emit.OperandType.InlineString || op.OperandType == System.Reflection.Emit.OperandType.InlineMethod;
						int token = tokenOperand ? BitConverter.ToInt32(il, i) : 0;
						string current = null;
						if (op.OperandType == System.Reflection.Emit.OperandType.InlineString) current = m.Module.ResolveString(token);
						else if (op.OperandType == System.Reflection.Emit.OperandType.InlineMethod)
						{
							MethodBase called = m.Module.ResolveMethod(token, t.IsGenericType ? t.GetGenericArguments() : null, m.IsGenericMethod ? m.GetGenericArguments() : null);
							if (lastString != null && called.DeclaringType == typeof(Transform) && (called.Name == "Find" || called.Name == "FindChild"))
								needs.children.Add(lastString);
							if (called.Name == "GetComponent" && called.IsGenericMethod && called.GetGenericArguments()[0] is Type part && part.Assembly == EngineAssembly && typeof(Component).IsAssignableFrom(part) && !needs.parts.Contains(part))
								needs.parts.Add(part);
						}
						lastString = current;
						i += OperandSize(op, il, i);
					}
				}
			return Needs[type] = needs;
		}

		static int OperandSize(System.Reflection.Emit.OpCode op, byte[] il, int at)
		{
			switch (op.OperandType)
			{
				case System.Reflection.Emit.OperandType.InlineNone: return 0;
				case System.Reflection.Emit.OperandType.ShortInlineBrTarget:
				case System.Reflection.Emit.OperandType.ShortInlineI:
				case System.Reflection.Emit.OperandType.ShortInlineVar: return 1;
				case System.Reflection.Emit.OperandType.InlineVar: return 2;
				case System.Reflection.Emit.OperandType.InlineI8:
				case System.Reflection.Emit.OperandType.InlineR: return 8;
				case System.Reflection.Emit.OperandType.InlineSwitch: return 4 + 4 * BitConverter.ToInt32(il, at);
				default: return 4;
			}
		}

		/// <summary>Where a menu keeps what it shows: its "FrameTemplate" or "Camera" child, else the object itself.</summary>
		static GameObject Container(GameObject owner)
		{
			Transform t = owner.transform.Find("FrameTemplate") ?? owner.transform.Find("Camera");
			return t != null ? t.gameObject : owner;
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
