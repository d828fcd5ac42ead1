/*
 * Shows the FrameTemplate child only while the scene is Town_Hall, following scene-change events
 * between enable and disable. When input is enabled, Escape returns from Town_Hall to Town after
 * half a second.
 */
using UnityEngine;

public class UIQuestLog : MonoBehaviour {

	
	GameObject _container;
	
	void Awake()
	{
		_container = transform.FindChild ("FrameTemplate").gameObject;
		_container.SetActive (false);
	}
	
	void OnEnable()
	{
		EventManager.onChangeGameSceneEvent += HandleonChangeGameSceneEvent;
	}
	
	void OnDisable()
	{
		EventManager.onChangeGameSceneEvent -= HandleonChangeGameSceneEvent;
	}
	

		
	
	
	void Update()
	{
		
		if(!GameController._isInputEnable)
			return;
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// The scene is checked again when the delayed call runs, so pressing Escape outside
			// Town_Hall does nothing.
			Invoke ("OnClickBtnBack", 0.5f);
		}
	}
	
	void HandleonChangeGameSceneEvent (GameController.GameScene gameScene)
	{
		
		switch(gameScene)
		{
		case GameController.GameScene.Town_Hall :
			_container.SetActive(true);
			break;
		default :
			_container.SetActive(false);
			break;
		}
	}

	public void OnClickBtnBack()
	{
		if ( GameController._currentGameScene != GameController.GameScene.Town_Hall )
			return;
		
		AudioManager.PlaySound ("sfxBack");
		EventManager.ChangeGameSceneMethod (GameController.GameScene.Town);
		Debug.Log ("UI QUEST LOG EXIT TO TOWN");
	}
}
