/*
 * Shows or hides the encyclopedia camera container as the game scene changes, and toggles an input
 * blocker on blocker events. Exiting by button or the Escape key returns to the equipment menu.
 * This happens only while the encyclopedia is the current scene, so the back key does nothing here
 * in other scenes.
 */
using UnityEngine;

public class UIEncyclopedia : MonoBehaviour
{
	// container *************************************
	private GameObject _container;
	
	private GameObject _blocker;
	
	private Vector3 originPos;
	
	private GameObject frame;

	void Awake()
	{	
		// Requires children named Camera and Blocker; both start hidden until a scene change or
		// blocker event shows them.
		_container = transform.FindChild("Camera").gameObject;
		_container.SetActive(false);

		_blocker = transform.FindChild("Blocker").gameObject;
		_blocker.SetActive(false);
	}
	
	// Event 
	void OnEnable()
	{
		// The handlers are removed in OnDisable, so re-enabling does not add them twice.
		EventManager.onChangeGameSceneEvent += HandleonChangeGameSceneEvent;
		EventManager.onEnableBlockerEvent += HandleonEnableBlockerEvent;
		EventManager.onDisableBlockerEvent += HandleonDisableBlockerEvent;
	}
	
	void OnDisable()
	{
		EventManager.onChangeGameSceneEvent -= HandleonChangeGameSceneEvent;
		EventManager.onEnableBlockerEvent -= HandleonEnableBlockerEvent;
		EventManager.onDisableBlockerEvent -= HandleonDisableBlockerEvent;
	}
	
	void Update(){
		
		// Escape is ignored while game input is disabled.
		if(!GameController._isInputEnable)
		{
			return;
		}
		
		// key phone back button
		if(Input.GetKeyDown(KeyCode.Escape)) 
		{
			OnClickBtnExit();
		}
	}
	
	void HandleonEnableBlockerEvent ()
	{
		_blocker.SetActive(true);
	}
	
	void HandleonDisableBlockerEvent ()
	{
		_blocker.SetActive(false);	
	}
	
	void HandleonChangeGameSceneEvent (GameController.GameScene gameScene)
	{
		switch(gameScene)
		{
		case GameController.GameScene.Menu_Encyclopedia:
			
			_container.SetActive(true);
			
			break;
			
		default:
			
			// Any other scene hides the container.
			_container.SetActive(false);
			
			break;
			
		}
	}
	
	public void OnClickBtnExit()
	{
		// Keeps the exit from firing when another scene is current.
		if(GameController._currentGameScene != GameController.GameScene.Menu_Encyclopedia)
		{
			return;
		}
		AudioManager.PlaySound("sfxSwitch");
		EventManager.ChangeGameSceneMethod(GameController.GameScene.Menu_Equipment);
	}

	void OnCompleteExit()
	{
		if(GameController._currentGameScene != GameController.GameScene.Menu_Encyclopedia)
		{
			return;
		}
		
		EventManager.ChangeGameSceneMethod(GameController.GameScene.Menu_Equipment);
	}
}
