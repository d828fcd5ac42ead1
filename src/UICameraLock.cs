/*
 * Switches the tk2d UI camera's raycast layer mask when the tutorial is enabled or disabled, using
 * two fixed masks built in Awake.
 */
using UnityEngine;

public class UICameraLock : MonoBehaviour {
	public tk2dUICamera _UI_Cam;
	public tk2dCamera _Cam;

	private LayerMask _lmDisable;
	private LayerMask _lmEnable;

	void Awake()
	{
		// A culling mask of -1 sets every bit, so the tk2d camera renders all layers.
		_Cam.GetComponent<Camera>().cullingMask = -1;
		_lmEnable = new LayerMask();
		_lmDisable = new LayerMask();
		_lmEnable.value = 1048577;
		_lmDisable.value = 2097152;
	}

	void OnEnable() 
	{
		EventManager.onEnableTutorialEvent += HandleonEnableTutorialEvent;
		EventManager.onDisableTutorialEvent += HandleonDisableTutorialEvent;
	}
	void OnDisable() 
	{
		EventManager.onEnableTutorialEvent -= HandleonEnableTutorialEvent;
		EventManager.onDisableTutorialEvent -= HandleonDisableTutorialEvent;
	}

	void HandleonEnableTutorialEvent ()
	{
		_UI_Cam.AssignRaycastLayerMask(_lmDisable);
	}
	
	void HandleonDisableTutorialEvent ()
	{
		_UI_Cam.AssignRaycastLayerMask(_lmEnable);
	}
}
