/*
 * Passes hook trigger contacts on to the Fish component of the parent. Entering a Hook-tagged
 * collider raises the fish-on-hook event and hooks the fish, but only in the OceanInGame scene and
 * once the camera reports the hook restored. Leaving one calls HookOut with no such checks.
 */
using UnityEngine;

public class fishHooked : MonoBehaviour {
	private Fish _fishClass;

	// Use this for initialization
	void Awake () {
		_fishClass = transform.parent.GetComponent<Fish>();
	}

	void OnTriggerEnter(Collider obj) 
	{
		if(obj.tag == "Hook")
		{
			Debug.Log("Fish Hook " +GameController._currentGameScene);
			if(GameController._currentGameScene!=GameController.GameScene.OceanInGame)
			{
				return;
			}
			Debug.Log("Fish Hook _isHookRestored ?  " +CameraFollowClass.Instance._isHookRestored);
			if(!CameraFollowClass.Instance._isHookRestored)
			{
				return;
			}
			EventManager.FishOnHookMethod();
			_fishClass.Hooked(obj.transform);
		}
	}


	void OnTriggerExit(Collider obj) 
	{
		if(obj.tag == "Hook")
		{
			_fishClass.HookOut(obj.transform);
		}
	}
}
