// Stand-in for iTween (the tweening library): each tween is an iTween component added to the tweened object,
// run over game time in its Update. Not iTween's code: written from what the game's scripts call, with the
// standard easing formulas. Keys of the hash are matched without regard to case, numbers may be int, double
// or float, and unknown keys (such as "ease" or "easytype") are ignored. Callbacks ("onstart", "onupdate",
// "oncomplete", each with "...target" and "...params") are sent with SendMessage, DontRequireReceiver.
// Move/scale "To" and "From" tweens set the axes they name; "By", punch and shake tweens add their change, so
// several tweens can run on one object. A new To/From tween replaces a running one on the same property whose
// axes it covers. Looping tweens send oncomplete at the end of each cycle.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Launch lower-cases the hash keys, turns int, long and double values into float, and adds a fresh
/// component that reads time, delay, ease and loop from the hash. Begin runs at once, or from
/// Update once the delay has run out, and works out the start and end vectors and the axes the
/// tween owns. Each Update adds the frame's time and eases the progress. Apply then writes to the
/// object: To, From and scale-By tweens set their own axes outright, while other tweens add only
/// the change since the offset kept in _applied on the last frame.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, easeInQuart, easeOutQuart,
		easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint, easeInSine, easeOutSine, easeInOutSine, easeInExpo,
		easeOutExpo, easeInOutExpo, easeInCirc, easeOutCirc, easeInOutCirc, linear, spring, easeInBounce, easeOutBounce,
		easeInOutBounce, easeInBack, easeOutBack, easeInOutBack, easeInElastic, easeOutElastic, easeInOutElastic, punch
	}
	public enum LoopType { none, loop, pingPong }

	enum Prop { Position, Scale, Rotation, Value }
	enum Mode { To, From, By, Punch, Shake }

	/// <summary>"move", "scale", "rotate", "punch", "shake" or "value", and the method ("to", "from", "by", "position", "scale"...).</summary>
	public string type = "", method = "";
	Hashtable _args = new Hashtable();
	Prop _prop;
	Mode _mode;
	int _axes;                  // 1 x, 2 y, 4 z
	Vector3 _from, _to, _applied;
	object _vFrom, _vTo;
	float _time = 1f, _delay, _elapsed;
	EaseType _ease = EaseType.easeOutExpo;
	LoopType _loop = LoopType.none;
	bool _local, _begun, _startSent, _reverse, _stopped;

	// ---- launching ----

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable(args.Length / 2);
		if (args.Length % 2 != 0) { Debug.LogError("Tween Error: Hash requires an even number of arguments!"); return null; }
		for (int i = 0; i < args.Length - 1; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	/// <summary>
	/// Only "position", or x, y and z, sets the goal here, and a "path" of points is ignored,
	/// unlike iTween, whose MoveTo follows such a path.
	/// </summary>
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Prop.Position, Mode.To, "move", "to"); }
	public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, Prop.Position, Mode.From, "move", "from"); }
	public static void MoveFrom(GameObject target, Vector3 position, float time) { MoveFrom(target, Hash("position", position, "time", time)); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, Prop.Position, Mode.By, "move", "by"); }
	public static void MoveBy(GameObject target, Vector3 amount, float time) { MoveBy(target, Hash("amount", amount, "time", time)); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Prop.Scale, Mode.To, "scale", "to"); }
	public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, Prop.Scale, Mode.From, "scale", "from"); }
	public static void ScaleFrom(GameObject target, Vector3 scale, float time) { ScaleFrom(target, Hash("scale", scale, "time", time)); }
	public static void ScaleBy(GameObject target, Hashtable args) { Launch(target, args, Prop.Scale, Mode.By, "scale", "by"); }
	public static void ScaleBy(GameObject target, Vector3 amount, float time) { ScaleBy(target, Hash("amount", amount, "time", time)); }
	/// <summary>Amounts are in whole turns (1 = 360 degrees), about the object's own axes unless "space" is Space.World.</summary>
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, Prop.Rotation, Mode.By, "rotate", "by"); }
	public static void RotateBy(GameObject target, Vector3 amount, float time) { RotateBy(target, Hash("amount", amount, "time", time)); }
	public static void PunchScale(GameObject target, Hashtable args) { Launch(target, args, Prop.Scale, Mode.Punch, "punch", "scale"); }
	public static void PunchScale(GameObject target, Vector3 amount, float time) { PunchScale(target, Hash("amount", amount, "time", time)); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, Prop.Position, Mode.Shake, "shake", "position"); }
	public static void ShakePosition(GameObject target, Vector3 amount, float time) { ShakePosition(target, Hash("amount", amount, "time", time)); }
	/// <summary>Sends "onupdate" each frame with the value between "from" and "to" (float, Vector2, Vector3 or Color).</summary>
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Prop.Value, Mode.To, "value", ""); }

	static void Launch(GameObject target, Hashtable args, Prop prop, Mode mode, string type, string method)
	{
		if (target == null) { Debug.LogError("iTween: the target object is null"); return; }
		Hashtable clean = new Hashtable();
		if (args != null)
			foreach (DictionaryEntry e in args)
			{
				object v = e.Value is int || e.Value is double || e.Value is long ? Convert.ToSingle(e.Value) : e.Value;
				clean[e.Key.ToString().ToLowerInvariant()] = v;
			}
		iTween tw = target.AddComponent<iTween>();
		tw._args = clean; tw._prop = prop; tw._mode = mode; tw.type = type; tw.method = method;
		tw._time = tw.Float("time", 1f);
		tw._delay = tw.Float("delay", 0f);
		tw._local = clean["islocal"] is bool b && b;
		object ease = clean["easetype"], loop = clean["looptype"];
		if (ease is EaseType et) tw._ease = et;
		else if (ease is string es && Enum.TryParse(es, true, out EaseType ep)) tw._ease = ep;
		if (loop is LoopType lt) tw._loop = lt;
		else if (loop is string ls && Enum.TryParse(ls, true, out LoopType lp)) tw._loop = lp;
		if (tw._delay <= 0f) tw.Begin();
	}

	float Float(string key, float fallback) { return _args[key] is float f ? f : fallback; }

	// ---- stopping ----

	/// <summary>Stops every tween of the object (none of their callbacks is sent).</summary>
	public static void Stop(GameObject target) { Stop(target, (string)null); }
	public static void Stop(GameObject target, bool includechildren)
	{
		if (target == null) return;
		Stop(target);
		if (includechildren) foreach (Transform child in target.transform) Stop(child.gameObject, true);
	}
	/// <summary>Stops the object's tweens of a type ("move", "scale", "punchscale"...).</summary>
	public static void Stop(GameObject target, string type)
	{
		if (target == null) return;
		foreach (iTween tw in target.GetComponents<iTween>()) if (tw.IsOfType(type)) tw.Kill();
	}
	public static void Stop() { Stop((string)null); }
	public static void Stop(string type)
	{
		foreach (UnityEngine.Object o in FindObjectsOfType(typeof(iTween))) if (((iTween)o).IsOfType(type)) ((iTween)o).Kill();
	}

	bool IsOfType(string t) { return !_stopped && (t == null || (type + method).StartsWith(t, StringComparison.OrdinalIgnoreCase)); }
	void Kill() { _stopped = true; Destroy(this); }

	// ---- running ----

	void Begin()
	{
		_begun = true;
		if (_prop == Prop.Value)
		{
			_vFrom = _args["from"]; _vTo = _args["to"];
			if (_vFrom == null || _vTo == null || _vFrom.GetType() != _vTo.GetType()) { Debug.LogError("iTween ValueTo: 'from' and 'to' must be given, of the same type"); Kill(); }
			return;
		}
		Vector3 current = Get();
		Vector3 given = current;
		_axes = 0;
		string whole = _prop == Prop.Position ? "position" : "scale";
		object v = _mode == Mode.To || _mode == Mode.From ? _args[whole] : _args["amount"];
		if (v is Transform t) v = _prop == Prop.Position ? (_local ? t.localPosition : t.position) : t.localScale;
		if (v is Vector3 all) { given = all; _axes = 7; }
		else if (v is Vector2 two) { given = new Vector3(two.x, two.y, _mode == Mode.To || _mode == Mode.From ? current.z : 0f); _axes = 7; }
		else
		{
			if (_mode != Mode.To && _mode != Mode.From) given = _mode == Mode.By && _prop == Prop.Scale ? Vector3.one : Vector3.zero;
			string[] keys = { "x", "y", "z" };
			for (int i = 0; i < 3; i++)
				if (_args[keys[i]] is float f) { given[i] = f; _axes |= 1 << i; }
		}
		_applied = Vector3.zero;
		switch (_mode)
		{
			case Mode.To: _from = current; _to = Mix(current, given); break;
			case Mode.From: _to = current; _from = Mix(current, given); Set(_from); break;
			case Mode.By:
				if (_prop == Prop.Scale) { _from = current; _to = Vector3.Scale(current, given); }
				else { _from = Vector3.zero; _to = _prop == Prop.Rotation ? given * 360f : given; }
				break;
			default: _from = Vector3.zero; _to = given; break;
		}
		if (_prop == Prop.Position && (_mode == Mode.To || _mode == Mode.From) && _args["speed"] is float speed && speed > 0f)
			_time = Vector3.Distance(_from, _to) / speed;
		if (_mode == Mode.To || _mode == Mode.From || (_mode == Mode.By && _prop == Prop.Scale))
			foreach (iTween other in GetComponents<iTween>())
				if (other != this && other._begun && !other._stopped && other._prop == _prop && other.Absolute && (other._axes & ~_axes) == 0) other.Kill();
	}

	bool Absolute { get { return _mode == Mode.To || _mode == Mode.From || (_mode == Mode.By && _prop == Prop.Scale); } }
	Vector3 Mix(Vector3 current, Vector3 given)
	{
		for (int i = 0; i < 3; i++) if ((_axes & (1 << i)) == 0) given[i] = current[i];
		return given;
	}

	Vector3 Get()
	{
		if (_prop == Prop.Scale) return transform.localScale;
		return _local ? transform.localPosition : transform.position;
	}
	void Set(Vector3 v)
	{
		Vector3 c = Get();
		for (int i = 0; i < 3; i++) if ((_axes & (1 << i)) != 0) c[i] = v[i];
		if (_prop == Prop.Scale) transform.localScale = c;
		else if (_local) transform.localPosition = c;
		else transform.position = c;
	}
	void Add(Vector3 d)
	{
		if (_prop == Prop.Rotation) transform.Rotate(d, _args["space"] is Space s ? s : Space.Self);
		else if (_prop == Prop.Position && _mode == Mode.By) transform.Translate(d, _args["space"] is Space s2 ? s2 : Space.Self);
		else if (_prop == Prop.Scale) transform.localScale += d;
		else if (_local) transform.localPosition += d;
		else transform.position += d;
	}

	void Update()
	{
		if (_stopped) return;
		float dt = _args["ignoretimescale"] is bool its && its ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!_begun)
		{
			_delay -= dt;
			if (_delay > 0f) return;
			dt = -_delay;
			Begin();
			if (_stopped) return;
		}
		if (!_startSent) { _startSent = true; Callback("onstart", null); if (_stopped || !this) return; }
		_elapsed += dt;
		float p = _time > 0f ? Mathf.Clamp01(_elapsed / _time) : 1f;
		object value = Apply(p);
		Callback("onupdate", value);
		if (p < 1f || _stopped || !this) return;
		if (_loop == LoopType.none) Kill();
		else
		{
			_elapsed = 0f;
			if (_loop == LoopType.pingPong) _reverse = !_reverse;
			else if (_mode == Mode.By && _prop != Prop.Scale) _applied = Vector3.zero;
		}
		Callback("oncomplete", null);
	}

	/// <summary>Puts the object where the tween is at progress p (0..1); returns ValueTo's value.</summary>
	object Apply(float p)
	{
		float q = _reverse ? 1f - p : p;
		bool end = p >= 1f;
		float e = end ? (_reverse ? 0f : 1f) : Ease(_ease, q);
		if (_prop == Prop.Value)
		{
			if (_vFrom is float f0) return f0 + ((float)_vTo - f0) * e;
			if (_vFrom is Vector2 a2) return a2 + ((Vector2)_vTo - a2) * e;
			if (_vFrom is Vector3 a3) return a3 + ((Vector3)_vTo - a3) * e;
			if (_vFrom is Color c0) { Color c1 = (Color)_vTo; return new Color(c0.r + (c1.r - c0.r) * e, c0.g + (c1.g - c0.g) * e, c0.b + (c1.b - c0.b) * e, c0.a + (c1.a - c0.a) * e); }
			// A Rect is not blended in this stub: it sends "from" on every frame and "to" only at
			// the end, unlike iTween, whose ValueTo also interpolates Rects.
			return end ? _vTo : _vFrom;
		}
		if (_mode == Mode.To || _mode == Mode.From || (_mode == Mode.By && _prop == Prop.Scale))
		{
			Set(_from + (_to - _from) * e);
			return null;
		}
		Vector3 offset;
		if (_mode == Mode.By) offset = _to * e;
		else if (end) offset = Vector3.zero;
		else if (_mode == Mode.Punch) offset = _to * Punch(q);
		else
		{
			float fade = 1f - q;
			offset = new Vector3(_to.x * UnityEngine.Random.Range(-1f, 1f), _to.y * UnityEngine.Random.Range(-1f, 1f), _to.z * UnityEngine.Random.Range(-1f, 1f)) * fade;
		}
		Add(offset - _applied);
		_applied = offset;
		return null;
	}

	void Callback(string name, object value)
	{
		if (!(_args[name] is string message) || message == "") return;
		GameObject target = _args[name + "target"] as GameObject;
		if ((object)target == null) target = gameObject;
		if (!target) return;
		object arg = _prop == Prop.Value && name == "onupdate" ? value : _args[name + "params"];
		target.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
	}

	// ---- easing: the fraction (0..1 in, usually 0..1 out) of the way from start to end ----

	static float Ease(EaseType type, float t)
	{
		switch (type)
		{
			case EaseType.linear: return t;
			case EaseType.spring: return (Mathf.Sin(t * Mathf.PI * (0.2f + 2.5f * t * t * t)) * Mathf.Pow(1f - t, 2.2f) + t) * (1f + 1.2f * (1f - t));
			case EaseType.punch: return 1f - Mathf.Pow(2f, -10f * t) * Mathf.Cos(2f * Mathf.PI * t / 0.3f);
		}
		string n = type.ToString();
		string curve = n.StartsWith("easeInOut") ? n.Substring(9) : n.StartsWith("easeOut") ? n.Substring(7) : n.Substring(6);
		if (n.StartsWith("easeInOut")) return t < 0.5f ? In(curve, 2f * t) / 2f : 1f - In(curve, 2f - 2f * t) / 2f;
		if (n.StartsWith("easeOut")) return 1f - In(curve, 1f - t);
		return In(curve, t);
	}

	/// <summary>The "ease in" form of a curve; out and in-out forms are made from it.</summary>
	static float In(string curve, float t)
	{
		switch (curve)
		{
			case "Quad": return t * t;
			case "Cubic": return t * t * t;
			case "Quart": return t * t * t * t;
			case "Quint": return t * t * t * t * t;
			case "Sine": return 1f - Mathf.Cos(t * Mathf.PI / 2f);
			case "Expo": return t <= 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
			case "Circ": return 1f - Mathf.Sqrt(Math.Max(0f, 1f - t * t));
			case "Back": return t * t * (2.70158f * t - 1.70158f);
			case "Elastic": return t <= 0f || t >= 1f ? t : -Mathf.Pow(2f, 10f * (t - 1f)) * Mathf.Sin((t - 1.075f) * 2f * Mathf.PI / 0.3f);
			case "Bounce": return 1f - BounceOut(1f - t);
		}
		return t;
	}

	static float BounceOut(float t)
	{
		if (t < 1f / 2.75f) return 7.5625f * t * t;
		if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}

	/// <summary>A decaying swing that starts and ends at 0 (for punch tweens, times the amount).</summary>
	static float Punch(float t)
	{
		if (t <= 0f || t >= 1f) return 0f;
		return Mathf.Pow(2f, -10f * t) * Mathf.Sin(2f * Mathf.PI * t / 0.3f);
	}
}
