using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Play
{
	/// <summary>
	/// Unity's part: loads StartScene, plays frames in game time, and turns each line of the player's
	/// input into taps, keys, touches and waits.
	/// </summary>
	public static class Host
	{
		public const float Frame = 1f / 30f;
		static int _errorsShown;
		static Dictionary<System.Reflection.FieldInfo, object> _statics;

		/// <summary>The game's static fields as a new process has them: taken at the first start, put back at each next one.</summary>
		static void FreshStatics()
		{
			if (_statics != null)
			{
				foreach (var field in _statics) field.Key.SetValue(null, field.Value);
				return;
			}
			_statics = new Dictionary<System.Reflection.FieldInfo, object>();
			foreach (Type type in typeof(GameController).Assembly.GetTypes())
				if (!type.ContainsGenericParameters)
					foreach (var field in type.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
						if (!field.IsLiteral && !field.IsInitOnly) _statics[field] = field.GetValue(null);
		}

		/// <summary>Starts the game (a debug build if debug) in a save folder; fresh empties it first. A progression (its Town event
		/// seen) and a current quest (0: free fishing) of 0 or more are saved first, as a player who got that
		/// far has them.</summary>
		public static void Start(string saveDir, bool fresh, int progression = -1, int quest = -1, bool debug = false)
		{
			Engine.Reset();
			FreshStatics();
			GameController._debugMode = debug;
			UnityEngine.Analytics.Analytics.Reset();
			Amazon.MobileAnalytics.MobileAnalyticsManager.MobileAnalyticsManager.Reset();
			AudioController.Reset();
			if (fresh && Directory.Exists(saveDir)) Directory.Delete(saveDir, true);
			Application.persistentDataPathOverride = saveDir;
			if (progression >= 0)
			{
				ES2.Save(progression, "Save_PlayerTutorialState");
				ES2.Save(progression, "Save_PlayerTutorialStateComplete");
			}
			if (quest >= 0) ES2.Save(quest, "Save_currentQuests");
			UnityEngine.Random.InitState(1);
			Engine.SceneLoader = Scenes.Build;
			_errorsShown = 0;
			Engine.LoadLevelNow("StartScene");
			Engine.Step(Frame);
		}

		/// <summary>Plays one line of input; returns what it prints.</summary>
		public static string Execute(string line)
		{
			string[] parts = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0) return "";
			string arg = parts.Length > 1 ? string.Join(" ", parts.Skip(1)) : "";
			string result;
			switch (parts[0].ToLowerInvariant())
			{
				case "click": result = Tap(arg, true, true); break;
				case "press": result = Tap(arg, true, false); break;
				case "release": result = Tap(arg, false, true); break;
				case "key": result = Key(arg); break;
				case "touch": result = Touch(parts); break;
				case "hold": result = Hold(parts); break;
				case "swipe": result = Swipe(parts); break;
				case "shake": result = Shake(parts); break;
				case "wait":
					if (parts.Length < 2 || !float.TryParse(parts[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float s)) result = "wait needs a number of seconds";
					else { Engine.Run(s, Frame); result = ""; }
					break;
				case "show": result = Show(); break;
				default: result = "unknown command: " + parts[0]; break;
			}
			return result + NewErrors();
		}

		static string NewErrors()
		{
			StringBuilder sb = new StringBuilder();
			for (; _errorsShown < Engine.Errors.Count; _errorsShown++)
				sb.Append("\nerror: " + Engine.Errors[_errorsShown].Split('\n')[0]);
			return sb.ToString();
		}

		static string Simple(string name) { return name.Replace("_", "").Replace(" ", "").ToLowerInvariant(); }

		/// <summary>The active object of that name (or path ending "Parent/Child") that a tap can reach, else
		/// the last shown (topmost) one that shows that text, as a mini-game's numbered button.</summary>
		public static GameObject FindOnScreen(string name)
		{
			string[] path = name.Split('/');
			List<GameObject> tappable = Engine.Roots.SelectMany(r => r.transform.Walk()).Where(go => go.activeInHierarchy && Tappable(go) && !Hidden(go)).ToList();
			foreach (GameObject go in tappable)
			{
				Transform t = go.transform;
				bool match = true;
				for (int i = path.Length - 1; i >= 0 && match; i--, t = t?.parent)
					match = t != null && Simple(t.name) == Simple(path[i]);
				if (match) return go;
			}
			return tappable.LastOrDefault(go => go.GetComponentsInChildren<tk2dTextMesh>().Any(m => m.text == name));
		}

		/// <summary>Under a disabled Canvas, which Unity neither draws nor lets a tap reach.</summary>
		static bool Hidden(GameObject go)
		{
			for (Transform t = go.transform; t != null; t = t.parent)
				if (t.GetComponent<Canvas>() is Canvas canvas && !canvas.enabled) return true;
			return false;
		}

		static bool Tappable(GameObject go)
		{
			if (go.GetComponent<tk2dUIItem>() is tk2dUIItem item && item.enabled) return true;
			if (go.GetComponent<UnityEngine.UI.Button>() is UnityEngine.UI.Button b && b.enabled) return true;
			return go.GetComponents<MonoBehaviour>().Any(m => m.GetType().GetMethod("OnMouseDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic) != null);
		}

		static string Tap(string name, bool down, bool up)
		{
			GameObject go = FindOnScreen(name);
			if (go == null) return "no " + name + " on screen";
			if (Covered(go)) return name + " can't be tapped now";
			if (go.GetComponent<tk2dUIItem>() is tk2dUIItem item && item.enabled)
			{
				if (!tk2dUICamera.CanClick(go)) return name + " can't be tapped now";
				if (down) item.SimulateDown();
				if (up) item.SimulateUp();
			}
			else if (go.GetComponent<UnityEngine.UI.Button>() is UnityEngine.UI.Button b && b.enabled)
			{
				if (up && !b.Click()) return name + " can't be tapped now";
			}
			else
			{
				if (down) go.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
				if (up) go.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
			}
			Engine.Step(Frame);
			return "";
		}

		/// <summary>Behind a solid (not trigger) collider of its root that lies nearer the camera over its position, which takes the tap.</summary>
		static bool Covered(GameObject go)
		{
			Vector3 at = go.transform.position;
			return go.transform.root.Walk().Any(other => other.activeInHierarchy && other.GetComponent<Collider>() is Collider c && c.enabled && !c.isTrigger
				&& c.bounds.max.z < at.z && at.x >= c.bounds.min.x && at.x <= c.bounds.max.x && at.y >= c.bounds.min.y && at.y <= c.bounds.max.y);
		}

		static string Key(string name)
		{
			if (!Enum.TryParse(name, true, out KeyCode key)) return "unknown key: " + name;
			Input.Press(key);
			Engine.Step(Frame);
			Input.Release(key);
			Engine.Step(Frame);
			return "";
		}

		static string Touch(string[] parts)
		{
			if (parts.Length < 3 || !float.TryParse(parts[1], out float x) || !float.TryParse(parts[2], out float y)) return "touch needs X Y";
			Vector2 p = new Vector2(x, y);
			Input.mousePosition = p;
			Input.Press(KeyCode.Mouse0);
			Input.SetTouches(new Touch { position = p, phase = TouchPhase.Began, tapCount = 1 });
			Engine.Step(Frame);
			Input.Release(KeyCode.Mouse0);
			Input.SetTouches(new Touch { position = p, phase = TouchPhase.Ended, tapCount = 1 });
			Engine.Step(Frame);
			return "";
		}

		/// <summary>A finger held on the screen at X Y for SECONDS of game time, then lifted.</summary>
		static string Hold(string[] parts)
		{
			if (parts.Length < 4 || !float.TryParse(parts[1], out float x) || !float.TryParse(parts[2], out float y) || !float.TryParse(parts[3], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float seconds)) return "hold needs X Y SECONDS";
			Vector2 p = new Vector2(x, y);
			Input.mousePosition = p;
			Input.Press(KeyCode.Mouse0);
			Input.SetTouches(new Touch { position = p, phase = TouchPhase.Began, tapCount = 1 });
			Engine.Run(seconds, Frame);
			Input.Release(KeyCode.Mouse0);
			Input.SetTouches(new Touch { position = p, phase = TouchPhase.Ended, tapCount = 1 });
			Engine.Step(Frame);
			return "";
		}

		static string Swipe(string[] parts)
		{
			Vector2 d;
			switch ((parts.Length > 1 ? parts[1] : "").ToLowerInvariant())
			{
				case "up": d = Vector2.up; break;
				case "down": d = Vector2.down; break;
				case "left": d = Vector2.left; break;
				case "right": d = Vector2.right; break;
				default: return "swipe needs up, down, left or right";
			}
			Vector2 p = new Vector2(Screen.width / 2f, Screen.height / 2f);
			if (parts.Length > 3 && (!float.TryParse(parts[2], out p.x) || !float.TryParse(parts[3], out p.y))) return "swipe needs a direction and, to start elsewhere than the centre, X Y";
			Vector2 step = d * 60f;
			Input.mousePosition = p;
			Input.Press(KeyCode.Mouse0);
			Input.SetTouches(new Touch { position = p, phase = TouchPhase.Began, tapCount = 1 });
			Engine.Step(Frame);
			for (int i = 0; i < 5; i++)
			{
				p += step;
				Input.mousePosition = p;
				Input.SetTouches(new Touch { position = p, deltaPosition = step, phase = TouchPhase.Moved, tapCount = 1 });
				Gesture.Drag(step);
				Engine.Step(Frame);
			}
			Input.Release(KeyCode.Mouse0);
			Input.SetTouches(new Touch { position = p, phase = TouchPhase.Ended, tapCount = 1 });
			Gesture.DragEnd(step);
			Engine.Step(Frame);
			return "";
		}

		/// <summary>The phone shaken up and down (the accelerometer's y swinging by 2 g each frame) for SECONDS, then held still.</summary>
		static string Shake(string[] parts)
		{
			if (parts.Length < 2 || !float.TryParse(parts[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float seconds)) return "shake needs a number of seconds";
			for (float t = 0f; t < seconds - 1e-4f; t += Frame)
			{
				Input.acceleration = new Vector3(0f, Input.acceleration.y > 0f ? -2f : 2f, 0f);
				Engine.Step(Frame);
			}
			Input.acceleration = Vector3.zero;
			Engine.Step(Frame);
			return "";
		}

		/// <summary>What the player sees: the level, the screen, the counters and the texts on the active objects.</summary>
		public static string Show()
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("level: " + Application.loadedLevelName);
			sb.AppendLine("screen: " + GameController._currentGameScene);
			PlayerProgressionData p = PlayerProgressionData.Instance;
			if (p != null) sb.AppendLine("gold: " + p.PlayerGold + "  pearls: " + p.PlayerPearl + "  fuel: " + p.Playerfuel);
			foreach (GameObject root in Engine.Roots)
				foreach (GameObject go in root.transform.Walk())
				{
					if (!go.activeInHierarchy || Hidden(go)) continue;
					string text = go.GetComponent<tk2dTextMesh>()?.text ?? go.GetComponent<UnityEngine.UI.Text>()?.text;
					if (!string.IsNullOrEmpty(text)) sb.AppendLine("  " + go.name + ": " + text.Replace("\n", " / "));
				}
			List<string> arrows = Engine.Roots.SelectMany(r => r.transform.Walk()).Where(go => go.activeInHierarchy && go.GetComponent<QTA_Swipe_Button>() != null)
				.OrderBy(go => go.transform.position.x).Select(go => Arrow(go.transform.localEulerAngles.z)).ToList();
			if (arrows.Count > 0) sb.AppendLine("  SwipeArrows: " + string.Join(" ", arrows));
			return sb.ToString().TrimEnd();
		}

		/// <summary>The swipe that an arrow of the swipe sequence asks for, by the way the game turned it (QTA_Swipe_Sequence._direction).</summary>
		static string Arrow(float angle)
		{
			switch (Mathf.RoundToInt(angle + 360f) % 360)
			{
				case 270: return "left";
				case 90: return "right";
				case 180: return "up";
				default: return "down";
			}
		}
	}
}
