/*
 * Animates a cooldown ring. StartCoolingDown resets two half-ring objects and restarts the sprite
 * animation. Update then sweeps the angle from 360 down to 0 over the cooldown time, turning _c1
 * through the first half and _c2 through the second. At 0 the cooldown ends and the object
 * deactivates itself.
 */
using UnityEngine;

public class CoolDownClass : MonoBehaviour {
	
	public GameObject _c1, _c2;
	public tk2dSpriteAnimator _anim;
	public bool _isCoolingDown;

	
	private Vector3 vrot;
	private float _rot,_rotc1,_rotc2;
	private float _t;
	private float _coolDownTime = 15;

	public float CoolDownTime{
		set{_coolDownTime = value;}
	}

	void OnEnable(){
	
		
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	public void StartCoolingDown(){
		_rot = 360;
		_t = 0;
		vrot = new Vector3();
		_c1.transform.localEulerAngles = new Vector3(0,0,0);
		_c2.transform.localEulerAngles = new Vector3(0,0,180);
		_isCoolingDown = true;

		_anim.PlayFrom(0);

		Debug.Log("==============================================================================================");
	}

	// Update is called once per frame
	void Update () {
		if(!_isCoolingDown)return;


		if(_t < 1){
			// With the default of 15 seconds, _t grows by deltaTime/15 each frame. It is at 0.5,
			// an angle of 180, after about 7.5 seconds and reaches 1 after about 15.
			_t += 1/_coolDownTime * Time.deltaTime;
			_rot = Mathf.Lerp(360,0,_t);
			vrot.z = _rot;
			
			if(_rot > 180){
				_c1.transform.localEulerAngles = vrot;
				if(_rot <= 180){
					_c1.transform.localEulerAngles = new Vector3(0,0,180);
				}
			}
			if(_rot <= 180){
				_c2.transform.localEulerAngles = vrot;
				// Mathf.Lerp clamps t, so once _t reaches 1 the angle is exactly 0 and this end
				// check fires.
				if(_rot == 0){
					_c2.transform.localEulerAngles = new Vector3(0,0,0);
					_isCoolingDown = false;
					gameObject.SetActive(false);
				}
			}

		}
	}
}
