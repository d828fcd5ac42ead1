/*
 * Shows the child hint named Tap To Attract after a stretch of idle time during ocean play. Update
 * counts _t down only in the OceanInGame scene while the hint is hidden; at zero it shows the hint
 * and resets _t to 4. Throwing bait hides the hint and restarts the count at 1.5 seconds. Pulling
 * the rod or hooking a fish restarts it at 4.
 */
using UnityEngine;

public class TapToAttractFish : MonoBehaviour {
	private bool _isActive;
	public GameObject _tapToAttractFish;

	private float _t=4;

	void Awake()
	{
	}

	void OnEnable()
	{
		// Looks up the child by name on each enable, replacing whatever was assigned in the
		// inspector.
		_tapToAttractFish = transform.FindChild("Tap To Attract").gameObject;
		_tapToAttractFish.SetActive(false);
		EventManager.onUserEventActionEvent += HandleonUserEventActionEvent;
		EventManager.onFishOnHookEvent += HandleonFishOnHookEvent;
	}
	
	void OnDisable()
	{
		EventManager.onUserEventActionEvent -= HandleonUserEventActionEvent;
		EventManager.onFishOnHookEvent -= HandleonFishOnHookEvent;
	}
	
	void HandleonFishOnHookEvent ()
	{
		_isActive = false;
		_t = 4;
		if(_tapToAttractFish != null)
		{
			_tapToAttractFish.SetActive(false);
		}
	}
	
	void HandleonUserEventActionEvent (EventManager.EVENT_ACTION action)
	{
		switch(action)
		{
		case EventManager.EVENT_ACTION.TROW_BAIT:
			_isActive = false;
			_t = 1.5f;
			if(_tapToAttractFish != null)
			{
				_tapToAttractFish.SetActive(false);
			}
			break;
		case EventManager.EVENT_ACTION.PULL_ROD:
			_isActive = false;
			_t = 4;
			if(_tapToAttractFish != null)
			{
				_tapToAttractFish.SetActive(false);
			}
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(GameController._currentGameScene!=GameController.GameScene.OceanInGame)
		{
			return;
		}
		
		// Once the hint is shown, the countdown pauses until one of the event handlers clears
		// _isActive.
		if(_isActive)
		{
			return;
		}
		_t -= 1*Time.deltaTime;
		if(_t<=0)
		{
			_t=4;
			_isActive=true;
			if(_tapToAttractFish!=null)
			{
				_tapToAttractFish.SetActive(true);
			}
		}
	}
}
