// Stand-in for the Unity engine's built-in components. Renderers, materials, cameras, particles, lines and
// joints hold what is set on them; the Animator remembers what plays and sends a clip's animation event when
// the clip ends (clips are defined by the host); colliders overlap in world space and send OnTrigger messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Mostly plain holders of what is set on them, imitating Unity's built-in components. The
	/// engine calls Physics.Step on each fixed step; it tests enabled colliders on active objects
	/// pairwise by world-space bounds and sends trigger enter, stay and exit messages.
	/// Animator.EngineUpdate advances the playing state's normalized time and sends the clip's end
	/// event once per Play.
	/// </summary>
	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}
	public class Sprite : Object
	{
		/// <summary>The Resources path it was loaded from (placeholder art).</summary>
		public string path;
		/// <summary>
		/// Every sprite gives a fresh 2 by 2 texture and a fixed 2 by 2 rect, unlike Unity, which
		/// gives the sprite's own texture and area.
		/// </summary>
		public Texture2D texture { get { return new Texture2D(2, 2); } }
		public Rect rect { get { return new Rect(0f, 0f, 2f, 2f); } }
	}
	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader in this stub, unlike Unity, which returns null for a shader
		/// it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}
	public class Material : Object
	{
		readonly Dictionary<string, object> _values = new Dictionary<string, object>();
		public Material() { }
		/// <summary>
		/// Only the stored property values are copied and the shader stays null, unlike Unity,
		/// whose copy also takes the source's shader.
		/// </summary>
		public Material(Material source) { foreach (var kv in source._values) _values[kv.Key] = kv.Value; }
		public Material(Shader shader) { this.shader = shader; }
		public Shader shader { get; set; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public void SetColor(string name, Color c) { _values[name] = c; }
		public Color GetColor(string name) { return _values.TryGetValue(name, out object v) ? (Color)v : Color.white; }
		public void SetFloat(string name, float f) { _values[name] = f; }
		public float GetFloat(string name) { return _values.TryGetValue(name, out object v) ? (float)v : 0f; }
		public void SetTexture(string name, Texture t) { _values[name] = t; }
		public Texture GetTexture(string name) { return _values.TryGetValue(name, out object v) ? (Texture)v : null; }
		public void SetTextureOffset(string name, Vector2 o) { _values[name + "_ST"] = o; }
		public Vector2 GetTextureOffset(string name) { return _values.TryGetValue(name + "_ST", out object v) ? (Vector2)v : Vector2.zero; }
		/// <summary>
		/// Always true here, unlike Unity, which is false for properties the material's shader
		/// lacks.
		/// </summary>
		public bool HasProperty(string name) { return true; }
	}

	public class Renderer : Component
	{
		Material _material;
		public bool enabled { get; set; } = true;
		public Material material { get { return _material ?? (_material = new Material()); } set { _material = value; } }
		/// <summary>
		/// The same object as material in this stub, unlike Unity, where reading material gives the
		/// renderer its own copy while sharedMaterial stays the shared asset.
		/// </summary>
		public Material sharedMaterial { get { return material; } set { material = value; } }
		public Material[] materials { get { return new[] { material }; } set { if (value.Length > 0) _material = value[0]; } }
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; }
		/// <summary>
		/// Only enabled and active here, unlike Unity, where it means some camera actually sees the
		/// renderer.
		/// </summary>
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		internal override Object ShallowCopy() { Renderer r = (Renderer)base.ShallowCopy(); if (_material != null) r._material = new Material(_material); return r; }
	}
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public bool flipX { get; set; }
	}
	public class LineRenderer : Renderer
	{
		public readonly List<Vector3> Positions = new List<Vector3>();
		public Color startColor { get; set; } = Color.white;
		public Color endColor { get; set; } = Color.white;
		public bool useWorldSpace { get; set; } = true;
		public void SetPosition(int index, Vector3 p) { while (Positions.Count <= index) Positions.Add(Vector3.zero); Positions[index] = p; }
		public void SetVertexCount(int count) { while (Positions.Count > count) Positions.RemoveAt(Positions.Count - 1); while (Positions.Count < count) Positions.Add(Vector3.zero); }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
		/// <summary>
		/// Ignores both widths, unlike Unity, which sets the line's start and end width.
		/// </summary>
		public void SetWidth(float start, float end) { }
	}
	public class ParticleSystem : Component
	{
		public bool enableEmission { get; set; } = true;
		public bool isPlaying { get; private set; }
		public bool loop { get; set; }
		public void Play() { isPlaying = true; }
		public void Play(bool withChildren) { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Clear() { }
		public bool IsAlive() { return isPlaying && enableEmission; }
		public bool IsAlive(bool withChildren) { return IsAlive(); }
	}

	public class Camera : Behaviour
	{
		public bool orthographic { get; set; } = true;
		/// <summary>Half the screen height by default: one world unit is one pixel, as 2D Toolkit's cameras set it.</summary>
		public float orthographicSize { get; set; } = Screen.height / 2f;
		public int cullingMask { get; set; } = -1;
		public float depth { get; set; }
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public Color backgroundColor { get; set; }
		public static Camera main
		{
			get
			{
				GameObject tagged = GameObject.FindGameObjectWithTag("MainCamera");
				if (tagged != null && tagged.GetComponent<Camera>() != null) return tagged.GetComponent<Camera>();
				return (Camera)FindObjectOfType(typeof(Camera));
			}
		}
		public static Camera[] allCameras { get { return Array.ConvertAll(FindObjectsOfType(typeof(Camera)), o => (Camera)o); } }
		float UnitsPerPixel { get { return orthographicSize * 2f / Screen.height; } }
		/// <summary>
		/// Ignores the camera's rotation and its orthographic flag, always mapping as an unrotated
		/// orthographic camera, unlike Unity.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 p) { return ScreenToWorldPoint(new Vector3(p.x * Screen.width, p.y * Screen.height, p.z)); }
		public Vector3 WorldToViewportPoint(Vector3 p) { Vector3 s = WorldToScreenPoint(p); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), transform.forward); }
	}

	public class Canvas : Behaviour
	{
		public int sortingOrder { get; set; }
		public Camera worldCamera { get; set; }
	}
	public class CanvasGroup : Component
	{
		public float alpha { get; set; } = 1f;
		public bool interactable { get; set; } = true;
		public bool blocksRaycasts { get; set; } = true;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		/// <summary>
		/// The force is added straight to velocity, with no mass or time step, unlike Unity's
		/// default force mode; and nothing here moves a body by its velocity.
		/// </summary>
		public void AddForce(Vector3 f) { velocity += f; }
	}
	public class Rigidbody2D : Component
	{
		public Vector2 velocity { get; set; }
		public bool isKinematic { get; set; }
		public float gravityScale { get; set; } = 1f;
		/// <summary>
		/// Like the 3D body, the force goes straight into velocity, with no mass or time step.
		/// </summary>
		public void AddForce(Vector2 f) { velocity += f; }
	}
	public class Joint2D : Behaviour
	{
		public Rigidbody2D connectedBody { get; set; }
	}
	public class AnchoredJoint2D : Joint2D
	{
		public Vector2 anchor { get; set; }
		public Vector2 connectedAnchor { get; set; }
	}
	public class DistanceJoint2D : AnchoredJoint2D
	{
		public float distance { get; set; }
	}

	// ---- colliders and triggers ----

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}
	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
		public Vector3 center { get; set; }
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, Abs(transform.lossyScale))); } }
		internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
	}
	public class SphereCollider : Collider
	{
		public float radius { get; set; } = 0.5f;
		public Vector3 center { get; set; }
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.one * radius * 2f * Math.Abs(transform.lossyScale.x)); } }
	}
	public class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;
		public Vector2 offset { get; set; }
		public override Bounds bounds
		{
			get
			{
				Vector3 s = BoxCollider.Abs(transform.lossyScale);
				return new Bounds(transform.TransformPoint(offset), new Vector3(size.x * s.x, size.y * s.y, float.MaxValue / 4f));
			}
		}
	}
	public class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;
		public Vector2 offset { get; set; }
		public override Bounds bounds
		{
			get
			{
				float d = radius * 2f * Math.Abs(transform.lossyScale.x);
				return new Bounds(transform.TransformPoint(offset), new Vector3(d, d, float.MaxValue / 4f));
			}
		}
	}

	/// <summary>Overlap of collider boxes in world space, checked each fixed step; a pair with a trigger gets
	/// OnTriggerEnter/Stay/Exit (OnTriggerEnter2D... for 2D colliders) on both objects' scripts.</summary>
	public static class Physics
	{
		static readonly HashSet<(Component, Component)> _touching = new HashSet<(Component, Component)>();
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		internal static void Step()
		{
			List<Component> colliders = new List<Component>();
			foreach (GameObject go in Engine.AllObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go._components)
					if (c is Collider c3 && c3.enabled || c is Collider2D c2 && c2.enabled) colliders.Add(c);
			}
			HashSet<(Component, Component)> now = new HashSet<(Component, Component)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Component a = colliders[i], b = colliders[j];
					bool twoD = a is Collider2D;
					if (twoD != b is Collider2D || a.gameObject == b.gameObject) continue;
					if (!IsTrigger(a) && !IsTrigger(b)) continue;
					if (!BoundsOf(a).Intersects(BoundsOf(b))) continue;
					var pair = (a, b);
					now.Add(pair);
					string msg = _touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter";
					Send(a, b, msg + (twoD ? "2D" : ""));
				}
			foreach (var pair in _touching)
				if (!now.Contains(pair) && Object.Alive(pair.Item1) && Object.Alive(pair.Item2))
					Send(pair.Item1, pair.Item2, "OnTriggerExit" + (pair.Item1 is Collider2D ? "2D" : ""));
			_touching.Clear();
			_touching.UnionWith(now);
		}

		static bool IsTrigger(Component c) { return c is Collider c3 ? c3.isTrigger : ((Collider2D)c).isTrigger; }
		static Bounds BoundsOf(Component c) { return c is Collider c3 ? c3.bounds : ((Collider2D)c).bounds; }
		static void Send(Component a, Component b, string message)
		{
			foreach (Component c in a.gameObject._components.ToArray())
				if (c is MonoBehaviour mb && mb.isActiveAndEnabled) Messages.Send(mb, message, b);
			foreach (Component c in b.gameObject._components.ToArray())
				if (c is MonoBehaviour mb && mb.isActiveAndEnabled) Messages.Send(mb, message, a);
		}

		/// <summary>
		/// Never hits anything in this stub, unlike Unity, which casts against the scene's
		/// colliders.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance = float.PositiveInfinity)
		{
			hit = default(RaycastHit);
			return false;
		}
	}
	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	// ---- animation ----

	public struct AnimatorStateInfo
	{
		internal string _name;
		public float normalizedTime { get; internal set; }
		public float length { get; internal set; }
		public bool IsName(string name) { return _name == name || (_name != null && _name.EndsWith("." + name)); }
	}

	/// <summary>Remembers the states played. A clip's length and the animation event that the scene's clip calls
	/// when it ends are defined by the host (DefineClip); undefined clips last one second and call nothing.</summary>
	public class Animator : Behaviour
	{
		static readonly Dictionary<string, KeyValuePair<float, string>> _clips = new Dictionary<string, KeyValuePair<float, string>>();
		readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();
		string _state;
		float _normalized;
		bool _eventSent;
		public float speed { get; set; } = 1f;
		public bool applyRootMotion { get; set; }
		/// <summary>Every state played, oldest first.</summary>
		public readonly List<string> Played = new List<string>();
		/// <summary>Triggers set and not yet consumed by a transition (there is no state machine here).</summary>
		public readonly List<string> Triggers = new List<string>();
		public string CurrentState { get { return _state; } }
		/// <summary>Host: the state the controller enters when the animator is enabled (none when null).</summary>
		public string DefaultState;

		/// <summary>Host: the length of a clip (state) and the method its end event calls on the animator's object.</summary>
		public static void DefineClip(string state, float length, string endEvent = null) { _clips[state] = new KeyValuePair<float, string>(length, endEvent); }

		public void Play(string stateName) { Play(stateName, -1, 0f); }
		public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
		public void Play(string stateName, int layer, float normalizedTime)
		{
			_state = stateName;
			_normalized = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
			_eventSent = false;
			Played.Add(stateName);
		}
		/// <summary>
		/// Switches state at once, ignoring the duration, unlike Unity, which blends over it.
		/// </summary>
		public void CrossFade(string stateName, float duration) { Play(stateName); }
		public void Rebind() { }
		public void SetTrigger(string name) { Triggers.Add(name); }
		public void ResetTrigger(string name) { Triggers.Remove(name); }
		public void SetBool(string name, bool value) { _parameters[name] = value; }
		public bool GetBool(string name) { return _parameters.TryGetValue(name, out object v) && (bool)v; }
		public void SetFloat(string name, float value) { _parameters[name] = value; }
		public float GetFloat(string name) { return _parameters.TryGetValue(name, out object v) ? (float)v : 0f; }
		public void SetInteger(string name, int value) { _parameters[name] = value; }
		public int GetInteger(string name) { return _parameters.TryGetValue(name, out object v) ? (int)v : 0; }
		/// <summary>
		/// Always false here, since no transitions run, unlike Unity.
		/// </summary>
		public bool IsInTransition(int layer) { return false; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
		{
			return new AnimatorStateInfo { _name = _state, normalizedTime = _normalized, length = ClipLength(_state) };
		}

		static float ClipLength(string state) { return state != null && _clips.TryGetValue(state, out var c) ? c.Key : 1f; }

		internal override void EngineEnable() { if (DefaultState != null) Play(DefaultState); }
		internal override bool HasEngineUpdate { get { return true; } }
		internal override void EngineUpdate()
		{
			if (_state == null) return;
			_normalized += Time.deltaTime * speed / Math.Max(ClipLength(_state), 1e-4f);
			if (_normalized >= 1f && !_eventSent)
			{
				_eventSent = true;
				if (_clips.TryGetValue(_state, out var c) && c.Value != null) gameObject.SendMessage(c.Value, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public class AudioSource : Behaviour
	{
		public float volume { get; set; } = 1f;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public static class GUILayout
	{
		/// <summary>
		/// Never true in this stub, unlike Unity, which returns true on the frame the button is
		/// clicked.
		/// </summary>
		public static bool Button(string text, params object[] options) { return false; }
		public static void Label(string text, params object[] options) { }
		public static void Space(float pixels) { }
		public static void BeginArea(Rect r) { }
		public static void EndArea() { }
	}
	public static class GUI
	{
		public static void Label(Rect r, string text) { }
		public static bool Button(Rect r, string text) { return false; }
	}
}
