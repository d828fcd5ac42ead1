/*
 * Moves a follow point that the camera object copies each frame, for the fishing line in the ocean
 * level and for the cursor elsewhere. In the Ocean level, _curCamType picks the behaviour:
 * cursor-driven bait play, tracking the hooked fish, or tracking _targetObject. EventManager
 * actions change that mode. Idle frames run UpdateBait, UpdateBaitMovement and then UpdateInput,
 * which share _vel and _isJumpRestored: a press gives the cursor upward speed, gravity brings it
 * back down, and depth floors clamp it. Holding near the surface fills a ring, then sends the game
 * back to OceanBegin.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CameraFollowClass : MonoBehaviour
{
	public enum CAM_TYPE {
		CAM_IDLE,
		CAM_PANNING,
		CAM_TRACKING,
		CAM_TRACKING_OBJECT
	}

	public Transform			_fishTarget ;
	
	/// <summary>
	/// Fixed z for the camera object; only its x and y follow this transform.
	/// </summary>
	private float				_zcam = -50 ;
	public float			    _deltaX = 0f ;
	public float				_deltaY = 0f ;
	public float				_maxDeltaX = 0f ;
	public float				_maxDeltaY = 0f ;
	public Transform			_fishContainer ;
	public float				_maxSpeed = 20f ;
	Vector3						velocity	= Vector3.zero ;
	public Transform			_targetObject ;
	public float				_smoothTime 	= 0.3f ;
    public GameObject           _backToBoatText;

	private int					_rodLimit ;
	private int					_siteLimit ;

	public GameObject				_camera ;
	public Transform				_camCursor ;
	private bool					_isHold = false ;
	public Image					_circleHold ;
	public CAM_TYPE					_curCamType = CAM_TYPE.CAM_IDLE ;
	public Transform				_destinationDummy ;
	private float					_maxHoldTime = 1f ;
	private float					_t = 0f ;
	public float					_vel		= 0 ;
	public float					_xVel		= 0 ;
	/// <summary>
	/// Gravity taken from _vel each second; only a quarter of it applies while a pull is active.
	/// </summary>
	public float					_g			= 0.03f ;
	public float					_velMaxUp	= 0.4f ;
	/// <summary>
	/// UpdateBaitMovement rewrites this every frame, to -0.2 above y -4 and -0.07 below, so the
	/// inspector value only matters on the first frame.
	/// </summary>
	public float					_velMaxDown	= -0.1f ;
	public float					_jump		= 0.18f ;
	public float					_jumpMax	= 0.22f ;
	public GameObject				_hookedButton ;
	public float					_yBaitForce		= 0.08f ;
	public Transform				_bait ;
	public Transform				_baitSprite ;
	public Transform				_baitDummy ;
	public bool						_isHookRestored = true ;

	public float					_xJump = 0.03f ;
	public float					_xFriction = 0.02f ;
	public float					_xBaitForce = 10f ;
	public float					_baitSpeed = 2f ;
	public float					_xBaitMin = -1f ;
	public float					_xBaitMax =  1f ;
	public float					_yBaitMin = -1f ;
	public float					_yBaitMax = 1f ;

	bool							_isTouching = false ;

	public tk2dSpriteAnimator			_rope ;

	private bool					_isJumpRestored = true ;
	/// <summary>
	/// Set while the cursor rests on a depth floor, so RopePull plays once per contact instead of
	/// every frame.
	/// </summary>
	private bool					_hookLimit = false ;

	private static CameraFollowClass instance ;

	public static CameraFollowClass Instance{
		get{
			return instance ;
		}
	}

	void Awake(){
		instance = this ;
	}

	void OnEnable(){
        _backToBoatText.SetActive(false);
		// The same four handlers are removed in OnDisable, so a disabled object leaves no
		// subscriptions on these static events.
		EventManager.onChangeGameSceneEvent += HandleonChangeGameSceneEvent ;
		EventManager.onShowHookButtonEvent += HandleonShowHookButtonEvent ;
		EventManager.onChangeRodEquipmentEvent += HandleonChangeRodEquipmentEvent ;
		EventManager.onUserEventActionEvent += HandleonUserEventActionEvent ;
	}

	void OnDisable(){
		EventManager.onChangeGameSceneEvent -= HandleonChangeGameSceneEvent ;
		EventManager.onShowHookButtonEvent -= HandleonShowHookButtonEvent;
		EventManager.onChangeRodEquipmentEvent -= HandleonChangeRodEquipmentEvent ;
		EventManager.onUserEventActionEvent -= HandleonUserEventActionEvent ;
	}

	// Use this for initialization
	void Start () {
		HideFishingLine () ;
		UpdateLimit () ;
	}

	void HandleonChangeRodEquipmentEvent ()
	{
		UpdateLimit () ;
	}

	void HandleonShowHookButtonEvent ()
	{
		_hookedButton.SetActive (true) ;
	}

	void HandleonChangeGameSceneEvent (GameController.GameScene gameScene)
	{
		switch(gameScene){
		case GameController.GameScene.OceanBegin:

			// Entering OceanBegin cancels any hold and empties the ring, so a new dive starts with
			// no partial hold.
			_t = 0;
			_circleHold.fillAmount = _t;
			_isHold = false ;
			
			HideFishingLine () ;
			break ;
		case GameController.GameScene.OceanInGame:

			ShowFishingLine();
			break ;
		}
	}

	void HandleonUserEventActionEvent (EventManager.EVENT_ACTION action)
	{
		switch(action){
		case EventManager.EVENT_ACTION.START_BATTLE_TRANSITION:
			
			_t = 0;
			_circleHold.fillAmount = _t;
			_isHold = false ;
            _backToBoatText.SetActive(false);

			HideFishingLine () ;
			break ;
		case EventManager.EVENT_ACTION.START_BATTLE:
			_curCamType = CAM_TYPE.CAM_TRACKING ;
			break ;
		case EventManager.EVENT_ACTION.END_BATTLE:
			_curCamType = CAM_TYPE.CAM_IDLE ;
			break ;
		case EventManager.EVENT_ACTION.BAHAMUT_APPEARS:
			_curCamType = CAM_TYPE.CAM_TRACKING_OBJECT ;
			break ;
		case EventManager.EVENT_ACTION.BAHAMUT_REACH_TARGET:
			_curCamType = CAM_TYPE.CAM_IDLE ;

			// ResetCamera snaps the cursor, the follow object and the camera to (0, 0, -100)
			// before zooming back to default.
			InGameCameraClass.Instance.ResetCamera() ;
			InGameCameraClass.Instance.ZoomCameraToOrigin(0.8f) ;
			break ;
		}
	}

	void UpdateLimit (){
		// Two floors for the cursor's y: the rod's fixed -30, and -100 per depth unit from
		// FishManager; UpdateBaitMovement applies both.
		_rodLimit = -30 ;
		_siteLimit = Mathf.RoundToInt(FishManager.Instance._depthCount * -100);
	}

	public void HideFishingLine () {
		GetComponent<Renderer>().enabled = false ;
		_rope.gameObject.GetComponent<MeshRenderer> ().enabled = false ;
		_baitSprite.GetComponent<Renderer> ().enabled = false ;
	}

	void ShowFishingLine () {
		_rope.gameObject.GetComponent<MeshRenderer> ().enabled = true ;
		_baitSprite.GetComponent<Renderer> ().enabled = true ;
	}

	void TrackFish(){

		// With no fish target the camera holds still instead of reading a missing transform.
		if(FishManager.FishTarget == null)
			return ;

		_fishTarget = FishManager.FishTarget.GetFish ;

		_camCursor.position = _fishTarget.position ;
		transform.position = Vector3.SmoothDamp(transform.position, _fishTarget.position, ref velocity, _smoothTime, _maxSpeed) ;
		// The camera sits 0.5 below the followed point, so the fish shows slightly above centre.
		_camera.transform.position = new Vector3 (transform.position.x, transform.position.y - 0.5f, _zcam) ;

	}

	void TrackObject(){
		_camCursor.position = _targetObject.position ;
		transform.position = Vector3.SmoothDamp(transform.position, _targetObject.position, ref velocity, _smoothTime, _maxSpeed) ;

		_camera.transform.position = new Vector3 (transform.position.x, transform.position.y - 0.5f, _zcam) ;
	}

	void UpdateCircleHold () {
		if(!_isHold)
			return ;

		if(GameController._currentGameScene != GameController.GameScene.OceanInGame)
			return ;

		// The ring fills at 2 per second, so a full hold takes about half a second; after that it
		// resets and returns to OceanBegin.
		if (_t < 1) {
			_t += 2 * Time.deltaTime;
			_circleHold.fillAmount = _t;
		} else {
			_t = 0;
			_circleHold.fillAmount = _t;
			_isHold = false ;

			EventManager.StartQuickFlashEffectMethod(0f) ;
			EventManager.ChangeGameSceneMethod(GameController.GameScene.OceanBegin);
		}
	}

	void UpdateInput () {

		UpdateCircleHold () ;
        // The prompt shows above -8 only while input is enabled, but the check below shows it
        // again above -5 whatever the input state.
        if (_camCursor.position.y > -8 && GameController._isInputEnable)
        {
            _backToBoatText.SetActive(true);
        }
        else
        {
            _backToBoatText.SetActive(false);
        }
		// UpdateInput runs after the cursor has moved, so this clamp leaves the cursor at or below
		// -5 at the end of each idle frame.
		if(_camCursor.position.y > -5)
        {
            _backToBoatText.SetActive(true);
            Vector3 e = _camCursor.position;
            e.y = -5;
            _camCursor.position = e;
        }
		if (Input.GetMouseButtonDown (0)) {
			
			// A press while the cursor is above -8 starts the hold that UpdateCircleHold fills,
			// and snaps the cursor to -5.
			if(_camCursor.position.y > -8f){
                
				_isHold = true ;
				Vector3 temp = _camCursor.position ;
				temp.y = -5 ;
				_camCursor.position = temp ;
            


            }
			
			// A new pull needs the last one finished and this transform at or below -4. Speed is
			// random between _jump and _jumpMax (0.18 to 0.22 by default), and the follow is made
			// nearly instant until ZoomCameraToOrigin sets _smoothTime back.
			if(_isJumpRestored && transform.position.y <= -4f)
			{
				AudioManager.PlaySound("sfxBaitPull") ;
				_isJumpRestored = false;
				_vel  = Random.Range (_jump, _jumpMax) ;
				_xVel = _xJump;
				 

				_smoothTime = 0.01f ;
				_maxSpeed = 2000f ;

				_rope.Play ("RopePull") ;

				EventManager.UserEventActionMethod(EventManager.EVENT_ACTION.PULL_ROD) ;
				EventManager.PullLineMethod() ;
			}
			
		}else if(Input.GetMouseButton(0))
		{
			// nothing to do with this
		}else if(Input.GetMouseButtonUp(0)){
			
			// Releasing clears the hold, so the ring starts from empty on the next press.
			_t = 0;
			_circleHold.fillAmount = _t;
			_rope.Play ("RopeLose") ;
			_isHold = false ;
			
		}
		
		// The touch path gives a fixed _jump, with no -4 check and no random range.
		if (Input.touchCount == 1)
		{
			if(_isJumpRestored){
				_isJumpRestored = false;
				_isTouching = true ;
				_vel = _jump ;

				AudioManager.PlaySound("sfxBaitPull") ;

				EventManager.UserEventActionMethod(EventManager.EVENT_ACTION.PULL_ROD) ;
				EventManager.PullLineMethod() ;
			}
			
		}
		
		if(_isTouching){
			_isTouching = false ;
		}
	}

	public void RestoreHook(){
		StartCoroutine (PerformRestoreHook ()) ;
	}

	IEnumerator PerformRestoreHook(){
		// _isHookRestored turns true two seconds after RestoreHook; nothing in this class clears
		// it.
		yield return new WaitForSeconds(2) ;

		_isHookRestored = true ;
	}

	void TrackCamCursorTown(){

		transform.position = Vector3.SmoothDamp(transform.position, _camCursor.position, ref velocity, _smoothTime, _maxSpeed) ;
		_camera.transform.position = new Vector3 (transform.position.x, transform.position.y , _zcam) ;
		transform.position = new Vector3 (transform.position.x, transform.position.y , -5) ;

	}

	void UpdateBait (){
		Vector3 baitSprPos = _baitDummy.localPosition ;
		// The bait tilts against vertical motion: _vel 0.2 gives -0.2, which is past -0.1 and
		// becomes -0.5; _vel -0.07 gives 0.07, which is kept.
		_yBaitForce = _vel * -1;

		if(_yBaitForce < -0.1f){
			_yBaitForce = -0.5f ;
		}

		// x drifts by _xBaitForce every frame; with defaults that is 20 per second, so it reaches
		// _xBaitMax within about 0.1 seconds from the minimum.
		baitSprPos.x += _xBaitForce * _baitSpeed * Time.deltaTime ;
		baitSprPos.y += _yBaitForce * _baitSpeed * Time.deltaTime ;

		if(baitSprPos.x > _xBaitMax)
		{
			baitSprPos.x = _xBaitMax;
		}
		else if(baitSprPos.x < _xBaitMin)
		{
			baitSprPos.x = _xBaitMin;
		}
		if(baitSprPos.y > _yBaitMax)
		{
			baitSprPos.y = _yBaitMax;
		}
		else if(baitSprPos.y < _yBaitMin)
		{
			baitSprPos.y = _yBaitMin;
		}
		float opps = baitSprPos.y  ;
		float adjs = baitSprPos.x;
		// The rotation points from the dummy's origin toward its clamped offset; for example (1,
		// -1) gives -45 degrees.
		float slopeRadian = Mathf.Atan2(opps, adjs);
		
		_baitDummy.localPosition = baitSprPos;
		
		float angle = slopeRadian * 180/Mathf.PI; // in degrees
		_bait.localEulerAngles = new Vector3 (0, 0, angle);

	}

	void UpdateBaitMovement(){
		if(_isJumpRestored == false )
		{
			// While a pull is active gravity is quartered; with _g 0.03 that is 0.0075 per second.
			// Once _vel falls under 0.1, the pull counts as finished.
			_vel -= _g / 4 * Time.deltaTime;
		}
		else
		{
			_vel -= _g * Time.deltaTime;
		}
		
		
		if(_vel < 0.1f && !_isJumpRestored)
		{
			_isJumpRestored = true;
		}
		
		// The clamp uses last frame's _velMaxDown, so a change of depth band takes effect on the
		// next frame.
		if(_vel > _velMaxUp)
		{
			_vel = _velMaxUp;
		}
		else if(_vel < _velMaxDown){
			_vel = _velMaxDown ;
		}
		
		if(_camCursor.position.y > -4)
		{
			_velMaxDown = -0.2f ;
		}else{
			_velMaxDown = -0.07f ;
		}
		
		
		// The rod floor is tested first, so the effective floor is the higher of the two. Example:
		// _depthCount 0.2 gives a site floor of -20. A cursor at -19.9 with _vel -0.2 is not below
		// -30, but it is below -20, so it is pinned at -20.
		if(_camCursor.position.y + _vel < _rodLimit)
		{
			if(!_hookLimit){
				_hookLimit = true ;
				_rope.Play("RopePull") ;
			}
			_vel = 0 ;
			Vector3 temp = _camCursor.position ;
			temp.y = _rodLimit ;
			_camCursor.position = temp ;

		}else if(_camCursor.position.y + _vel < _siteLimit){

			if(!_hookLimit){
				_hookLimit = true ;
				_rope.Play("RopePull") ;
			}
			_vel = 0 ;
			Vector3 temp = _camCursor.position ;
			temp.y = _siteLimit ;
			_camCursor.position = temp ;

		}else {
			
			if(_hookLimit){
				_hookLimit = false ;
			}
		}

		// _vel is applied as a distance per frame and is not scaled by deltaTime.
		if(GameController._currentGameScene == GameController.GameScene.OceanInGame)
			_camCursor.Translate(0, _vel, 0);


		// Horizontal drift decays toward 0.05 and then holds there, so the fish container keeps
		// scrolling unless time is paused.
		if(_xVel > 0.05f)
		{
			_xVel -= (_g / 4) * Time.deltaTime;
		}else{
			_xVel = 0.05f;
		}

		// Translate ignores timeScale, so drift is zeroed here to stop scrolling while paused.
		if(Time.timeScale == 0){
			_xVel = 0 ;
		}

		_fishContainer.Translate(_xVel, 0, 0);	


		// The follow point eases to the cursor; z is forced to -5 after the camera has copied x
		// and y.
		transform.position = Vector3.SmoothDamp(transform.position, _camCursor.position, ref velocity, _smoothTime, _maxSpeed) ;
		_camera.transform.position = new Vector3 (transform.position.x, transform.position.y, _zcam) ;

		transform.position = new Vector3 (transform.position.x, transform.position.y, -5) ;
		
	}

	void TrackCamCursor(){
		if(GameController._currentGameScene != GameController.GameScene.OceanInGame)
			return ;
		
		UpdateBait () ;
		UpdateBaitMovement () ;
		UpdateInput () ;
	}

	// Update is called once per frame
	void Update () {

		// The mode switch only applies in the Ocean level; anywhere else the line stays hidden and
		// the follow point eases to the cursor.
		if(Application.loadedLevelName == "Ocean"){

			switch(_curCamType){
			case CAM_TYPE.CAM_IDLE:
				TrackCamCursor() ;
				break ;
			case CAM_TYPE.CAM_TRACKING:
				TrackFish() ;
				break ;
			case CAM_TYPE.CAM_TRACKING_OBJECT:
				TrackObject() ;
				break ;
			}
		}else{
			HideFishingLine () ;
			TrackCamCursorTown () ;
		}
	}
}
