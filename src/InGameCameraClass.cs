/*
 * Controls the tk2d camera's zoom and places the camera, its cursor and the follow object. Zoom
 * requests only record a target, a speed and _isZooming. Update then steps ZoomFactor linearly
 * each frame until it reaches the target. Finishing an increasing zoom while _isStartingBattleMode
 * is set raises the quick time action event. The positioning methods write positions directly,
 * with no easing.
 */
using UnityEngine;

public class InGameCameraClass : MonoBehaviour {

	private static InGameCameraClass instance ;

	public static InGameCameraClass Instance{
		get{
			return instance ;
		}
	}

	void Awake(){
		instance = this ;
		// Cached in Awake because OnEnable reads it, and Unity runs Awake before OnEnable on the
		// same object.
		_camera = GetComponent<tk2dCamera>() ;
	}

	void OnEnable(){
		// Every enable resets the zoom to 0.6 and puts the cursor and the camera at (0, 0, -10);
		// both branches set the same position.
		_camera.ZoomFactor = 0.6f;
		if( GameController._titleCount == 0 ) {
			_cameraCursor.transform.position = new Vector3 (0, 0, -10) ;
			_camera.transform.position = _cameraCursor.transform.position ;
		} else {
			_cameraCursor.transform.position = new Vector3 ( 0, 0, -10 ) ;
			_camera.transform.position = _cameraCursor.transform.position ;
		}
			
	}


	public bool		_isZooming = false ;
	private float	_zoomFrom = 1f ;
	private float	_zoomTo = 0.3f ;
	private float 	_zoomSpeed = 0.8f ;
	private float 	_zoomDefault = 0.6f ;
	
	private bool	_isBattleMode = false ;
	public bool		_isStartingBattleMode = false ;

	private tk2dCamera	_camera ;
	public GameObject 	_cameraFollow ;
	public Transform	_cameraCursor ;

	/// <summary>
	/// The direction is fixed by comparing the current zoom with the target; for example, 0.6 to
	/// 0.3 at speed 0.5 takes 0.6 seconds.
	/// </summary>
	public void ZoomCameraTo(float zoom, float speed = 0.5f){
		_zoomFrom = _camera.ZoomFactor ;
		_zoomTo = zoom ;
		_zoomSpeed = speed ;
		
		_isZooming = true ;
	}	

	public void ZoomCameraToOrigin(float speed = 0.8f){
		_zoomFrom = _camera.ZoomFactor ;
		_zoomTo = _zoomDefault ;
		_zoomSpeed = speed ;
		
		_isZooming = true ;

		// Also sets the follow easing back to 0.1 after a pull has made it near-instant.
		CameraFollowClass.Instance._smoothTime = 0.1f ;
	}

	public void ZoomCameraToBattleMode(float zoom, float speed = 0.2f){

		// ResetZoom starts a zoom to default, then the fields below overwrite it, so only the
		// battle zoom runs, starting from the current factor.
		ResetZoom() ;
		_zoomFrom = _camera.ZoomFactor ;
		_zoomTo = zoom ;
		_zoomSpeed = speed ;
		
		_isZooming = true ;

		_isBattleMode = true ;
	}

	public void MoveCameraTo(Vector3 pos){
	}

	public void ResetZoom(){
		ZoomCameraToOrigin(1f) ;
		ResetDeepCamera() ;
	}

	public void MoveToInGame(){
		_cameraCursor.transform.position = new Vector3 (0, 0, 0) ;
	}

	public void MoveCameraIntoAbsolutePosition(Vector3 pos){
		_cameraCursor.position = pos ;
		_camera.transform.position = pos ;
		_cameraFollow.transform.position = pos ;
	}

	public void MoveCameraIntoResultPosition(Vector3 pos){
		_cameraCursor.position = pos ;
		// The follow object and the camera sit 5 below the cursor, so pos shows above the centre
		// of the view.
		_cameraFollow.transform.position = new Vector3 (pos.x, pos.y - 5, pos.z) ;
		_camera.transform.position = _cameraFollow.transform.position ;
	}

	public void ResetCamera(){
		Vector3 pos = new Vector3 (0, 0, -100) ;
		_cameraCursor.position = pos ;
		_cameraFollow.transform.position = new Vector3 (pos.x, pos.y, pos.z) ;
		_camera.transform.position = _cameraFollow.transform.position ;
	}

	public void ResetDeepCamera(){

	}


	// Update is called once per frame
	void Update () {
		if(!_isZooming)
			return ;

		// When the start equals the target, this shrinking branch runs and stops on the first
		// frame.
		if(_zoomFrom >= _zoomTo){
			_camera.ZoomFactor -= _zoomSpeed * Time.deltaTime ;

			if(_camera.ZoomFactor <= _zoomTo){
				_camera.ZoomFactor = _zoomTo ;
				_isZooming = false ;

				if(_isBattleMode){
					_isBattleMode = false ;
				}
			}
		}else{
			_camera.ZoomFactor += _zoomSpeed * Time.deltaTime ;
			
			if(_camera.ZoomFactor >= _zoomTo){
				_camera.ZoomFactor = _zoomTo ;
				_isZooming = false ;
				
				if(_isBattleMode){
					_isBattleMode = false ;
				}
				
				// Cleared before raising the event, so one battle zoom fires the event only once.
				if(_isStartingBattleMode){
					_isStartingBattleMode = false ;

					EventManager.StartQuickTimeActionMethod() ;
				}
			}
		}
	}
}
