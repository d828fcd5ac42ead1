/*
 * Drives a scripted swim of a large fish toward a target when a teaser event arrives. Either
 * teaser state moves the target and puts the camera on the fish with shake and zoom. It also
 * clears _reachTarget. Update then steers the fish every frame with SmoothDamp, turns it along its
 * velocity and mirrors its child model through CheckFlip and Flip. The first time the fish comes
 * within 20 units of the target, the arrival events fire once, the shake stops and the tutorial is
 * forced.
 */
using UnityEngine;

public class BahamutAppears : MonoBehaviour
{
	public float _smoothDamp = 2f;
	public float _maxSpeed = 20f;
	public float _zRot = 20f;
	public Transform _target;
	public Transform _fish, _fishr;
	private Vector3 _velocity;
	/// <summary>
	/// Starts true, so no arrival work happens before a teaser begins.
	/// </summary>
	public bool _reachTarget = true;

	public Vector3 _tRot;
	public bool _isFlip;

	void OnEnable(){
		EventManager.onPlayBahamutTeaserEvent += HandleonPlayBahamutTeaserEvent;
	}
	void OnDisable(){
		EventManager.onPlayBahamutTeaserEvent -= HandleonPlayBahamutTeaserEvent;
	}
	void HandleonPlayBahamutTeaserEvent (int state)
	{
		// Only states 0 and 1 act, and they differ only in the target position.
		switch(state){
		case 0:
			{OnStartTeaser();}
		break;
		case 1:
			{OnStartTeaser2();}
		break;
		}
	}
	// Use this for initialization
	void Start ()
	{
	
	}

	void OnStartTeaser(){
		EventManager.SetAllFishEscapeMethod();

		CameraShake.Instance.SetCameraShake(true, 0.12f, 100);
		CameraFollowClass.Instance._targetObject = _fish;
		InGameCameraClass.Instance.ZoomCameraTo(0.3f,0.5f);
		InGame_UI.Instance.ShowUI();
		EventManager.UserEventActionMethod( EventManager.EVENT_ACTION.BAHAMUT_APPEARS);
		_target.position = new Vector3(70,-10.4f,-15);
		_reachTarget = false;
	}

	void OnStartTeaser2(){
		EventManager.SetAllFishEscapeMethod();
		
		CameraShake.Instance.SetCameraShake(true, 0.12f, 100);
		CameraFollowClass.Instance._targetObject = _fish;
		EventManager.UserEventActionMethod( EventManager.EVENT_ACTION.BAHAMUT_APPEARS);
		InGameCameraClass.Instance.ZoomCameraTo(0.3f,0.5f);
		InGame_UI.Instance.ShowUI();
		_target.position = new Vector3(-50,-100,-15);
		_reachTarget = false;
	}

	void UpdateMovement(){
		_fish.transform.position = Vector3.SmoothDamp(_fish.transform.position, _target.position, ref _velocity, _smoothDamp, _maxSpeed);
		// Faces the fish along its velocity. Atan2 gives radians and 180/PI turns them into
		// degrees, so a velocity of (-1, 1) gives 135.
		_fish.transform.rotation = Quaternion.AngleAxis(Mathf.Atan2(_velocity.y, _velocity.x) * 180 / Mathf.PI, Vector3.forward);
		_zRot = _fish.transform.eulerAngles.z;
		_tRot = _fish.transform.eulerAngles;

		CheckFlip();

		// _reachTarget makes this block run once per teaser, even though the fish keeps damping
		// toward the target afterward.
		if(Vector3.Distance(_fish.transform.position, _target.position)<=20 && !_reachTarget){
			_reachTarget = true;
			EventManager.ShowExplorationUIMethod();
			EventManager.ShowDashBoardUIMethod();
			EventManager.UserEventActionMethod( EventManager.EVENT_ACTION.BAHAMUT_REACH_TARGET);
			CameraShake.Instance.StopCameraShake();
			OceanEventManager.Instance.ForceTutorial();
		}
	}
	
	protected void CheckFlip()
	{
		// Angles between 90 and 270 mean the fish points left and gets flipped, and angles back in
		// the right-facing range undo the flip. _isFlip stops each branch from repeating every
		// frame. For example, 135 while unflipped calls Flip(1), and 45 while flipped calls
		// Flip(0).
		if(_fish.transform.eulerAngles.z < -90 && (!_isFlip)){
			Flip(1);
		}else if(_fish.transform.eulerAngles.z > 90 && _fish.transform.eulerAngles.z < 270 && !_isFlip){
			Flip(1);
		}else if(_fish.transform.eulerAngles.z >= -90 && _fish.transform.eulerAngles.z <= 90 && _isFlip){
			Flip(0);
		}else if(_fish.transform.eulerAngles.z >= 270 && _fish.transform.eulerAngles.z <= 360 && _isFlip){
			Flip(0);
		}
	}
	
	/// <summary>
	/// Mirrors _fishr using _fish's scale. Direction 1 forces a positive z scale and a 180-degree z
	/// rotation. Direction 0 negates the z scale and turns 180 degrees about y. _isFlip records
	/// which one was applied.
	/// </summary>
	protected void Flip(int dir){
		if(dir == 0){
			_fishr.transform.localScale = new Vector3(_fish.transform.localScale.x, _fish.transform.localScale.y, _fish.transform.localScale.z * -1);
			_fishr.transform.localEulerAngles = new Vector3(0,180,0);
		}else{
			_fishr.transform.localScale = new Vector3(_fish.transform.localScale.x, _fish.transform.localScale.y, Mathf.Abs(_fish.transform.localScale.z));
			_fishr.transform.localEulerAngles = new Vector3(0,0,180);
		}
		
		if(dir == 1){
			_isFlip = true;
		}else{
			_isFlip = false;
		}
		
	}
	// Update is called once per frame
	void Update ()
	{
		UpdateMovement();
	}
}
