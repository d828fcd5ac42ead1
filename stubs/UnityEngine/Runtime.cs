// Stand-in for the Unity engine's services: Time (game time), Input/Touch/Screen (fed by the host),
// Application (level loading through Engine, the save folder, OpenURL printed), PlayerPrefs (a file in the
// save folder), Resources (text assets read from the build's Resources folder, blank sprites and textures,
// prefabs registered by the host), Debug, and the attributes the scripts carry.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		static float _time, _unscaled, _delta, _unscaledDelta;
		internal static bool _inFixed;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float time { get { return _time; } }
		public static float deltaTime { get { return _inFixed ? fixedDeltaTime * timeScale : _delta; } }
		public static float unscaledDeltaTime { get { return _unscaledDelta; } }
		public static float unscaledTime { get { return _unscaled; } }
		/// <summary>
		/// Sums the dt values the host passes to Advance, so it follows game steps, not the wall
		/// clock that Unity reads.
		/// </summary>
		public static float realtimeSinceStartup { get { return _unscaled; } }
		/// <summary>
		/// Returns the same value as time, while Unity counts this from the last level load.
		/// </summary>
		public static float timeSinceLevelLoad { get { return _time; } }
		/// <summary>
		/// Also the same as time, while Unity gives the time of the latest fixed step.
		/// </summary>
		public static float fixedTime { get { return _time; } }
		public static int frameCount { get { return Engine.FrameCount; } }
		internal static void Advance(float dt)
		{
			_unscaledDelta = dt;
			_unscaled += dt;
			_delta = dt * timeScale;
			_time += _delta;
		}
		internal static void Reset() { _time = _unscaled = _delta = _unscaledDelta = 0f; timeScale = 1f; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
		public int tapCount { get; set; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
	}

	/// <summary>Input as the host feeds it: key and button presses last one frame for GetKeyDown/GetMouseButtonDown.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> _down = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> _up = new HashSet<KeyCode>();
		static List<Touch> _touches = new List<Touch>();
		public static Vector3 mousePosition { get; set; }
		public static Vector3 acceleration { get; set; }
		public static bool multiTouchEnabled { get; set; }

		/// <summary>Host: presses a key (or Mouse0..2) this frame and holds it until Release.</summary>
		public static void Press(KeyCode key) { if (_held.Add(key)) _down.Add(key); }
		public static void Release(KeyCode key) { if (_held.Remove(key)) _up.Add(key); }
		/// <summary>Host: the touches of the coming frame.</summary>
		public static void SetTouches(params Touch[] touches) { _touches = new List<Touch>(touches); }

		public static bool GetKey(KeyCode key) { return _held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return _down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return _up.Contains(key); }
		public static bool GetMouseButton(int button) { return _held.Contains(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return _down.Contains(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return _up.Contains(KeyCode.Mouse0 + button); }
		public static bool anyKey { get { return _held.Count > 0; } }
		public static bool anyKeyDown { get { return _down.Count > 0; } }
		public static int touchCount { get { return _touches.Count; } }
		public static Touch[] touches { get { return _touches.ToArray(); } }
		public static Touch GetTouch(int index) { return _touches[index]; }

		internal static void EndFrame()
		{
			_down.Clear(); _up.Clear();
			List<Touch> next = new List<Touch>();
			foreach (Touch t in _touches)
				if (t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
				{
					Touch s = t; s.phase = TouchPhase.Stationary; s.deltaPosition = Vector2.zero; next.Add(s);
				}
			_touches = next;
		}
		internal static void Reset() { _held.Clear(); _down.Clear(); _up.Clear(); _touches.Clear(); mousePosition = Vector3.zero; acceleration = Vector3.zero; }
	}

	public static class Screen
	{
		public static int width = 1136;
		public static int height = 640;
		public static int sleepTimeout { get; set; }
		/// <summary>
		/// A fixed value, while Unity reports the device's screen density.
		/// </summary>
		public static float dpi { get { return 326f; } }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Handheld
	{
		public static int VibrationCount { get; private set; }
		/// <summary>
		/// Only counts the calls for the host to read, while Unity vibrates the device.
		/// </summary>
		public static void Vibrate() { VibrationCount++; }
	}

	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		internal static string _loadedLevelName = "";
		static string _persistentDataPath;
		static readonly List<string> _levels = new List<string> { "StartScene", "Town", "Ocean", "Aquarium" };

		public static string loadedLevelName { get { return _loadedLevelName; } }
		/// <summary>
		/// The index comes from the fixed list of four names above, so a name not in it gives -1,
		/// while Unity takes the index from the build settings.
		/// </summary>
		public static int loadedLevel { get { return _levels.IndexOf(_loadedLevelName); } }
		public static bool isLoadingLevel { get; internal set; }
		public static int targetFrameRate { get; set; }
		public static bool runInBackground { get; set; }
		/// <summary>
		/// These report fixed values whatever machine runs the program, while Unity reports the
		/// real editor state, platform and version.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static bool isMobilePlatform { get { return true; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static string version { get { return "1.0"; } }
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		/// <summary>The save folder: the host sets it (option or environment); by default a folder under the temp dir.</summary>
		public static string persistentDataPath
		{
			get
			{
				if (_persistentDataPath == null) persistentDataPathOverride = Path.Combine(Path.GetTempPath(), "fishing-save");
				return _persistentDataPath;
			}
		}
		public static string persistentDataPathOverride
		{
			set { _persistentDataPath = value; Directory.CreateDirectory(value); PlayerPrefs.Reload(); }
		}
		/// <summary>URLs the game opened, most recent last.</summary>
		public static readonly List<string> OpenedURLs = new List<string>();

		public static void LoadLevel(string name) { Engine.RequestLevel(name, null); }
		public static void LoadLevel(int index) { LoadLevel(_levels[index]); }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			Engine.RequestLevel(name, op);
			return op;
		}
		/// <summary>
		/// Records the URL and prints it, while Unity opens it.
		/// </summary>
		public static void OpenURL(string url)
		{
			OpenedURLs.Add(url);
			Console.WriteLine("[OpenURL] " + url);
		}
		public static void Quit() { Engine.QuitRequested = true; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; private set; }
		public float progress { get; private set; }
		public bool allowSceneActivation { get; set; } = true;
		public int priority { get; set; }
		internal void Finish() { isDone = true; progress = 1f; }
	}

	public class WWW : IDisposable
	{
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
		public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s.Replace('+', ' ')); }
		public void Dispose() { }
	}

	/// <summary>Saved in the save folder as prefs.txt, one key and value a line.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> _values;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); } }
		static Dictionary<string, string> Values
		{
			get
			{
				if (_values == null) Reload();
				return _values;
			}
		}
		internal static void Reload()
		{
			_values = new Dictionary<string, string>();
			string path = FilePath;
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				int tab = line.IndexOf('\t');
				if (tab > 0) _values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
			}
		}
		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (var kv in Values) lines.Add(Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value));
			File.WriteAllLines(FilePath, lines);
		}
		/// <summary>
		/// Every change writes the whole file at once, while Unity keeps changes in memory until
		/// Save or quit.
		/// </summary>
		public static void SetString(string key, string value) { Values[key] = value; Save(); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue; }
		public static void SetFloat(string key, float value) { SetString(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Values.TryGetValue(key, out string v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float f) ? f : defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
	}

	public class TextAsset : Object
	{
		readonly string _text;
		public TextAsset(string text) { _text = text; }
		public string text { get { return _text; } }
		public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(_text); } }
	}

	/// <summary>Resources.Load: text assets from the Resources folder beside the program (src/Resources, copied
	/// by the build), sprites and textures as blank placeholders named after their path, and the prefabs that
	/// the host registers.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> _registered = new Dictionary<string, Object>();
		static readonly Dictionary<string, TextAsset> _texts = new Dictionary<string, TextAsset>();
		static readonly string[] _textExtensions = { ".json", ".txt", ".bytes", ".csv", ".xml" };
		/// <summary>The folder that holds the Resources tree; by default the one beside the program.</summary>
		public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

		/// <summary>Host: makes an object (a prefab built with Engine.CreateAsset) loadable under a path.</summary>
		public static void Register(string path, Object asset) { _registered[path] = asset; }
		/// <summary>Host: builds an asset of a path family (e.g. one prefab a fish) the first time it is asked for; null when none.</summary>
		public static Func<string, Object> Resolver;
		public static bool IsRegistered(string path) { return _registered.ContainsKey(path); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type)
		{
			if (!_registered.ContainsKey(path) && Resolver != null && Resolver(path) is Object built) _registered[path] = built;
			if (_registered.TryGetValue(path, out Object o) && (type.IsInstanceOfType(o) || (o is GameObject go && typeof(Component).IsAssignableFrom(type))))
				return o is GameObject g && typeof(Component).IsAssignableFrom(type) ? g.GetComponent(type) : o;
			if (type == typeof(TextAsset) || type == typeof(Object))
			{
				TextAsset t = LoadText(path);
				if (t != null) return t;
			}
			// A missing sprite or texture still gives a blank placeholder, while Unity returns
			// null for a path it can't find.
			if (type == typeof(Sprite)) return new Sprite { name = Path.GetFileName(path), path = path };
			if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(2, 2) { name = Path.GetFileName(path) };
			return null;
		}

		static TextAsset LoadText(string path)
		{
			if (_texts.TryGetValue(path, out TextAsset cached)) return cached;
			foreach (string ext in _textExtensions)
			{
				string file = Path.Combine(Root, path + ext);
				if (File.Exists(file)) return _texts[path] = new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
			}
			return null;
		}

		/// <summary>
		/// Does nothing and returns nothing, while Unity frees unused assets and returns an
		/// AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public static class Debug
	{
		static void Write(string kind, object message)
		{
			Engine.Log?.WriteLine(kind + message);
		}
		public static void Log(object message) { Write("", message); }
		public static void Log(object message, Object context) { Write("", message); }
		public static void LogFormat(string format, params object[] args) { Write("", string.Format(format, args)); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
		public static void LogError(object message) { Engine.LogError(message + ""); Write("Error: ", message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception e) { Engine.LogError(e.ToString()); Write("Exception: ", e); }
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
		/// <summary>
		/// Always true here, while Unity gives false in a release player.
		/// </summary>
		public static bool isDebugBuild { get { return true; } }
	}

	public struct LayerMask
	{
		int _mask;
		public int value { get { return _mask; } set { _mask = value; } }
		public static implicit operator int(LayerMask m) { return m._mask; }
		public static implicit operator LayerMask(int i) { return new LayerMask { _mask = i }; }
		/// <summary>
		/// Returns 0 whatever names are passed, while Unity returns the bitmask of the named
		/// layers.
		/// </summary>
		public static int GetMask(params string[] names) { return 0; }
		/// <summary>
		/// Builds a name from the number, while Unity returns the name set in the project, or an
		/// empty string.
		/// </summary>
		public static string LayerToName(int layer) { return "Layer" + layer; }
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class MultilineAttribute : Attribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TextAreaAttribute : Attribute { public TextAreaAttribute() { } public TextAreaAttribute(int a, int b) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string h) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string t) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float h) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string m) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type[] Types;
		public RequireComponent(Type t) { Types = new[] { t }; }
		public RequireComponent(Type a, Type b) { Types = new[] { a, b }; }
	}
	[AttributeUsage(AttributeTargets.Method)] public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute { }
}
