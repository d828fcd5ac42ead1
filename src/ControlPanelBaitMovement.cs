/*
 * A runtime panel for tuning the camera-follow bait movement values. The panel starts hidden and
 * ShowControlPanel toggles it. Each increase or decrease method shifts one CameraFollowClass field
 * by 0.1 and writes the new value into its text mesh.
 */
using UnityEngine;

public class ControlPanelBaitMovement : MonoBehaviour {
	public GameObject _container;
	public tk2dTextMesh _gravityText, _vMaxText;
	public tk2dTextMesh _YJumpText, _XJumpText, _XFrictionText;
	// Use this for initialization
	void Start () {
		_container.SetActive(false);
	}

	/// <summary>
	/// Uses activeInHierarchy, so a panel hidden by an inactive parent counts as hidden and gets
	/// activated.
	/// </summary>
	void ShowControlPanel(){
		if(_container.activeInHierarchy){
			_container.SetActive(false);
		}else{
			_container.SetActive(true);
		}
	}
	#region GRAVITY
	/// <summary>
	/// No limits are applied, so repeated presses can drive a value to zero or below.
	/// </summary>
	void IncreaseGravity(){
		CameraFollowClass.Instance._g += 0.1f;
		// Steps of 0.1 are not exact in float, so the displayed value can carry long trailing
		// digits.
		_gravityText.text = ""+CameraFollowClass.Instance._g;
		// Commit is needed before the changed text shows.
		_gravityText.Commit();
	}
	
	void decreaseGravity(){
		CameraFollowClass.Instance._g -= 0.1f;
		_gravityText.text = ""+CameraFollowClass.Instance._g;
		_gravityText.Commit();
	}
	#endregion
	#region VelocityMaxDown
	void Increase_velMaxDown(){
		CameraFollowClass.Instance._velMaxDown += 0.1f;
		_vMaxText.text = ""+CameraFollowClass.Instance._velMaxDown;
		_vMaxText.Commit();
	}
	
	void decrease_velMaxDown(){
		CameraFollowClass.Instance._velMaxDown -= 0.1f;
		_vMaxText.text = ""+CameraFollowClass.Instance._velMaxDown;
		_vMaxText.Commit();
	}
	#endregion
	#region Jump
	void Increase_jump(){
		CameraFollowClass.Instance._jump += 0.1f;
		_YJumpText.text = ""+CameraFollowClass.Instance._jump;
		_YJumpText.Commit();
	}
	
	void decrease_jump(){
		CameraFollowClass.Instance._jump -= 0.1f;
		_YJumpText.text = ""+CameraFollowClass.Instance._jump;
		_YJumpText.Commit();
	}

	void Increase_xJump(){
		CameraFollowClass.Instance._xJump += 0.1f;
		_XJumpText.text = ""+CameraFollowClass.Instance._xJump;
		_XJumpText.Commit();
	}
	
	void decrease_xJump(){
		CameraFollowClass.Instance._xJump -= 0.1f;
		_XJumpText.text = ""+CameraFollowClass.Instance._xJump;
		_XJumpText.Commit();
	}

	void Increase_xFriction(){
		CameraFollowClass.Instance._xFriction += 0.1f;
		_XFrictionText.text = ""+CameraFollowClass.Instance._xFriction;
		_XFrictionText.Commit();
	}
	
	void decrease_xFriction(){
		CameraFollowClass.Instance._xFriction -= 0.1f;
		_XFrictionText.text = ""+CameraFollowClass.Instance._xFriction;
		_XFrictionText.Commit();
	}
	#endregion
}
