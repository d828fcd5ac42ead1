/*
 * Shows an animated glow that follows the target fish each frame while active. Mode 0 plays a
 * blinking animation and marks the glow restored. Modes 1 and 2 play a break or effect animation
 * and start a countdown in Update that calls ShowEffect(0) again when it runs out. HideEffect
 * stops the animation and parks the object far away.
 */
using UnityEngine;

public class ShiningEffectClass : MonoBehaviour {

	static ShiningEffectClass _instance;
	public static ShiningEffectClass Instance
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

	private bool _isShiningRestored = true; 
	private float _shiningRestoreCounter = 1f;
	private float _shiningRestoreCounterMax = 1f;

	
	void Awake()
	{
		_instance = this;

		this.GetComponent<Renderer>().enabled = false;
		_anim = GetComponent<tk2dSpriteAnimator>();
		_sprite = GetComponent<tk2dSprite>();

	}

	void Start () {
	
	}

	public void ShowEffect(int nmode) {
		_isActive = true;
		this.GetComponent<Renderer>().enabled = true;

		switch(nmode) {
		case 0:
			_anim.Play("ShiningBlinking");
			this.GetComponent<Renderer>().material.SetColor("_GlowColor",new Color(255, 153, 0));
			_isShiningRestored= true;
			AudioManager.PlaySound("sfxSpecialAvailable");
			break;
		case 1:
			_anim.Play("ShiningBreak");
			this.GetComponent<Renderer>().material.SetColor("_GlowColor", new Color(255, 255, 255));
			_isShiningRestored = false;
			break;
		case 2:
			_anim.Play("ShiningEffect");
			this.GetComponent<Renderer>().material.SetColor("_GlowColor", new Color(255, 255, 255));
			_isShiningRestored =false;
			break;
		default:
			
			break;
		}

		
	}

	public void HideEffect() {
		_isActive = false;

		this.GetComponent<Renderer>().enabled = false;
		_anim.Stop();

		_target = null;

		this.transform.position = new Vector3(1000, 1000, 1);
	}
	
	void Update () {
		if (!_isActive) return;

		// FishManager.FishTarget must be set while the glow is active. The glow takes the fish's x
		// and y with z fixed at 5.
		_pos = FishManager.FishTarget.transform.position;
		this.transform.position = new Vector3(_pos.x, _pos.y, 5);

		// For example, after mode 1 the counter falls from 1 by frame time. Once it reaches 0 or
		// below, it resets to 1 and mode 0 replays, which marks the glow restored and ends the
		// countdown.
		if(!_isShiningRestored && _shiningRestoreCounter > 0f) {
			_shiningRestoreCounter -= 1f * Time.deltaTime;
		} else if(!_isShiningRestored && _shiningRestoreCounter <= 0f) {
			_isShiningRestored = true;
			_shiningRestoreCounter = _shiningRestoreCounterMax;
			this.ShowEffect(0);
		}
	}
}
