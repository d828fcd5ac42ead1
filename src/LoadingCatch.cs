/*
 * Radial countdown made of two halves. _rot counts down from 360 at _speed degrees per second.
 * From 360 to 180, _c1 turns back from 180 to 0; from 180 to 0, _c1 stays at 0 while _c2 follows
 * _rot. When _rot reaches zero, both halves are zeroed and the fish battle starts in one step:
 * battle mode, target, bait flag, UI, sound and the hook quick-time game.
 */
using UnityEngine;

public class LoadingCatch : MonoBehaviour
{

	public GameObject _c1;
	public GameObject _c2;	
	public bool _isLoading;
	/// <summary>
	/// Degrees per second; at the default of 1000, the 360-degree countdown takes about 0.36 s.
	/// </summary>
	public float _speed = 1000.0f;
	private float _rot;
	private Vector3 vrot;
	private float _rotc1;
	private float _rotc2;
	public tk2dSpriteAnimator _anim;

	private void Start ()
	{
		vrot = new Vector3(0,0,0);
		StartLoading();
	}
	public void StartLoading ()
	{
		_rot = 360;
		_c1.transform.eulerAngles = new Vector3(0,0,180);
		_c2.transform.eulerAngles = new Vector3(0,0,180);
		_isLoading = true;
	}
	private void Update ()
	{
		if(!_isLoading)
		{
			return;
		}

		if(_rot > 0)
		{
			_rot -= _speed * Time.deltaTime ;
			
			// Maps _rot from 360..180 onto 180..0 for the first half.
			_rotc1 = _rot - 180;
			
			vrot.z = _rotc1;
			if(_rotc1 > 0)
			{
				_c1.transform.eulerAngles = vrot;
				
				if(_rotc1 <= 0)
				{
					_c1.transform.eulerAngles = new Vector3(0,0,0);
				}
			}
			
			// Past the halfway point, the first half is locked at zero and the second half takes
			// over the countdown.
			if(_rot <= 180)
			{
				vrot.z = _rot;
				_c1.transform.eulerAngles = new Vector3(0,0,0);
				
				if(_rot > 0)
				{
					_c2.transform.eulerAngles = vrot;

					if(_c2.transform.eulerAngles.z <= 0)
					{
						_c2.transform.eulerAngles = new Vector3(0,0,0);
					}
				}
				
			}
			
		}
		else
		{
			_c1.transform.eulerAngles = new Vector3(0,0,0);
			_c2.transform.eulerAngles = new Vector3(0,0,0);
			_anim.Play();
			BattleSystem._isBattleMode = true;	
			BattleSystem.Instance.SetTarget();
			FishManager._baitTaken = true;
			EventManager.HideExplorationUIMethod();
			AudioManager.PlaySound("sfxStartDuel");
			EventManager.StartQTAMiniGameMethod(BattleSystem.BattleMode.QTA_HOOK_FISH,0);
			// Clearing the flag stops Update from starting the battle again on later frames;
			// StartLoading sets it again.
			_isLoading = false;
			CameraFollowClass.Instance._isHookRestored = false;

			
		}
	}
	
}
