/*
 * Shows a speed-line sprite that, while active, turns each frame to the target fish's _tRot plus
 * 90 degrees about z. ShowEffect and HideEffect toggle the renderer and an active flag, and Update
 * skips the rotation when no target fish is set.
 */
using UnityEngine;

public class SpeedLineEffect : MonoBehaviour {

	static SpeedLineEffect _instance;
	public static SpeedLineEffect Instance
	{
		get {
			return _instance;
		}
	}

	Vector3 _pos;

	bool _isActive;

	Fish _target;

	tk2dSpriteAnimator _anim;
	tk2dSprite _sprite;

	void Awake()
	{
		_instance = this;

		this.GetComponent<Renderer>().enabled = false;
		_anim = GetComponent<tk2dSpriteAnimator>();
		_sprite = GetComponent<tk2dSprite>();

	}

	void Start () {
	
	}

	public void ShowEffect() {
		_isActive = true;
		this.GetComponent<Renderer>().enabled = true;

		if (FishManager.FishTarget != null) {
			_target = FishManager.FishTarget.GetComponent<Fish>();
		}
	}

	public void HideEffect() {
		_isActive = false;

		this.GetComponent<Renderer>().enabled = false;

		_target = null;
	}
	
	void Update () {
		if (_isActive && FishManager.FishTarget != null) {
			this.transform.eulerAngles = new Vector3(FishManager.FishTarget._tRot.x, FishManager.FishTarget._tRot.y, FishManager.FishTarget._tRot.z + 90f);
		}
	}
}
