// Stand-in for 2D Toolkit's sprites, text meshes and sprite animator (tk2dBaseSprite, tk2dSprite,
// tk2dSlicedSprite, tk2dClippedSprite, tk2dTiledSprite, tk2dTextMesh, tk2dSpriteAnimator). Not 2D Toolkit's
// code: written from what the game's scripts call. Sprites and texts hold what is set on them (nothing is
// drawn); the animator remembers what plays and runs each clip in game time. A clip's length, whether it
// loops and the method its end calls are defined by the host (DefineClip), as for UnityEngine.Animator.
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public abstract class tk2dBaseSprite : MonoBehaviour
{
	public enum Anchor { LowerLeft, LowerCenter, LowerRight, MiddleLeft, MiddleCenter, MiddleRight, UpperLeft, UpperCenter, UpperRight }

	Color _color = Color.white;
	Vector3 _scale = Vector3.one;
	int _spriteId;
	string _spriteName = "";
	/// <summary>Host: the names of the sprite collection's sprites by id, so SetSprite(int) and SetSprite(string) agree.</summary>
	public List<string> collection = new List<string>();
	/// <summary>Every sprite set, oldest first, by name (or "#id" when the collection has no name for it).</summary>
	public readonly List<string> SpritesSet = new List<string>();

	/// <summary>The sprite's tint (its own value, not the renderer's material).</summary>
	public Color color { get { return _color; } set { _color = value; } }
	public Vector3 scale { get { return _scale; } set { _scale = value; } }
	public int spriteId { get { return _spriteId; } set { SetSprite(value); } }
	/// <summary>The name of the sprite shown, or "" when it was set by an id the collection does not name.</summary>
	public string CurrentSpriteName { get { return _spriteName; } }

	public void SetSprite(int newSpriteId)
	{
		_spriteId = newSpriteId;
		_spriteName = newSpriteId >= 0 && newSpriteId < collection.Count ? collection[newSpriteId] : "";
		SpritesSet.Add(_spriteName != "" ? _spriteName : "#" + newSpriteId);
	}
	public bool SetSprite(string spriteName)
	{
		int id = collection.IndexOf(spriteName);
		_spriteId = id;
		_spriteName = spriteName ?? "";
		SpritesSet.Add(_spriteName);
		return true;
	}
}

public class tk2dSprite : tk2dBaseSprite { }
public class tk2dSlicedSprite : tk2dBaseSprite
{
	public Vector2 dimensions = new Vector2(50f, 50f);
}
public class tk2dTiledSprite : tk2dBaseSprite
{
	public Vector2 dimensions = new Vector2(50f, 50f);
}
public class tk2dClippedSprite : tk2dBaseSprite
{
	Rect _clipRect = new Rect(0f, 0f, 1f, 1f);
	/// <summary>The part of the sprite shown, in 0..1 of its size.</summary>
	public Rect ClipRect { get { return _clipRect; } set { _clipRect = value; } }
}

/// <summary>A text mesh: what is set is held at once; Commit copies it to what is shown (CommittedText),
/// as the game expects tk2d to rebuild the mesh only on Commit.</summary>
[RequireComponent(typeof(MeshRenderer))]
public class tk2dTextMesh : MonoBehaviour
{
	string _text = "";
	Color _color = Color.white;
	Color _color2 = Color.white;
	Vector3 _scale = Vector3.one;
	bool _dirty;
	public TextAnchor anchor = TextAnchor.MiddleCenter;
	public int maxChars = 16;
	/// <summary>The text shown: that of the last Commit.</summary>
	public string CommittedText = "";
	public int CommitCount;

	public string text { get { return _text; } set { _text = value ?? ""; _dirty = true; } }
	public Color color { get { return _color; } set { _color = value; _dirty = true; } }
	/// <summary>The lower colour of the gradient.</summary>
	public Color color2 { get { return _color2; } set { _color2 = value; _dirty = true; } }
	public Vector3 scale { get { return _scale; } set { _scale = value; _dirty = true; } }
	/// <summary>True when something was set since the last Commit.</summary>
	public bool NeedsCommit { get { return _dirty; } }

	public void Commit()
	{
		CommittedText = _text;
		CommitCount++;
		_dirty = false;
	}
	public void ForceBuild() { Commit(); }
}

/// <summary>Plays clips on the sprite of its object, in game time. A non-looping clip that ends stops on its
/// last frame, calls AnimationCompleted and sends its end event (DefineClip) to the object. Play of the clip
/// already playing goes on; PlayFrom and PlayFromFrame start again.</summary>
public class tk2dSpriteAnimator : MonoBehaviour
{
	class ClipDef { public float length; public string endEvent; public bool loop; public int frames; }
	static readonly Dictionary<string, ClipDef> _clips = new Dictionary<string, ClipDef>();

	/// <summary>Host: a clip's length in seconds, the method its end sends to the object, whether it loops, and its frame count
	/// (for PlayFromFrame). Undefined clips last 1 s, have one frame, do not loop and send nothing.</summary>
	public static void DefineClip(string clip, float length, string endEvent = null, bool loop = false, int frames = 1)
	{
		_clips[clip] = new ClipDef { length = length, endEvent = endEvent, loop = loop, frames = Math.Max(1, frames) };
	}
	static ClipDef Def(string clip)
	{
		return clip != null && _clips.TryGetValue(clip, out ClipDef d) ? d : new ClipDef { length = 1f, frames = 1 };
	}

	/// <summary>Host (scene): the clip Play() plays when none was played yet, and whether it plays at Start.</summary>
	public string DefaultClipName = "";
	public bool playAutomatically;
	/// <summary>Every clip played, oldest first.</summary>
	public readonly List<string> Played = new List<string>();
	string _clip;
	float _time;
	bool _playing;

	/// <summary>Called when a non-looping clip ends, with the clip's name.</summary>
	public Action<tk2dSpriteAnimator, string> AnimationCompleted;

	public string CurrentClipName { get { return _clip; } }
	/// <summary>Seconds into the current clip.</summary>
	public float ClipTimeSeconds { get { return _time; } }
	public bool Playing { get { return _playing; } }
	public bool IsPlaying(string name) { return _playing && _clip == name; }
	public tk2dBaseSprite Sprite { get { return GetComponent<tk2dBaseSprite>(); } }

	void Start()
	{
		if (playAutomatically && _clip == null && !string.IsNullOrEmpty(DefaultClipName)) Play();
	}

	public void Play() { Play(_clip ?? DefaultClipName); }
	public void Play(string name)
	{
		if (IsPlaying(name)) return;
		PlayFrom(name, 0f);
	}
	public void PlayFrom(float clipStartTime) { PlayFrom(_clip ?? DefaultClipName, clipStartTime); }
	public void PlayFrom(string name, float clipStartTime)
	{
		if (string.IsNullOrEmpty(name)) { Debug.LogWarning("tk2dSpriteAnimator on " + this.name + ": no clip to play"); return; }
		_clip = name;
		_time = Math.Max(0f, clipStartTime);
		_playing = true;
		Played.Add(name);
	}
	public void PlayFromFrame(int frame) { PlayFromFrame(_clip ?? DefaultClipName, frame); }
	public void PlayFromFrame(string name, int frame)
	{
		ClipDef d = Def(name);
		PlayFrom(name, d.length * frame / d.frames);
	}
	public void Stop() { _playing = false; }
	public void Pause() { _playing = false; }
	public void Resume() { if (_clip != null) _playing = true; }

	internal override bool HasEngineUpdate { get { return true; } }
	internal override void EngineUpdate()
	{
		if (!_playing || _clip == null) return;
		ClipDef d = Def(_clip);
		_time += Time.deltaTime;
		if (_time < d.length) return;
		if (d.loop) { _time = d.length > 0f ? _time % d.length : 0f; return; }
		_time = d.length;
		_playing = false;
		string clip = _clip;
		if (AnimationCompleted != null)
			foreach (Delegate h in AnimationCompleted.GetInvocationList())
			{
				try { ((Action<tk2dSpriteAnimator, string>)h)(this, clip); }
				catch (Exception e) { Debug.LogException(e); }
			}
		if (d.endEvent != null && this) gameObject.SendMessage(d.endEvent, SendMessageOptions.DontRequireReceiver);
	}
}
