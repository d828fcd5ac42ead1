/*
 * Shows the out-of-fuel panel when the scene changes to Menu_FuelEmpty and hides it for any other
 * scene. Yes buys 5 fuel for 3 pearls and returns to the fishing site menu after one second. With
 * fewer pearls, it opens the town shop after one second. Exiting clears the current quest.
 */
using UnityEngine;

public class UIFuelEmpty : MonoBehaviour {
	
	private GameObject _container;
	private Animator animasi;

	void Awake(){
		animasi = GetComponent<Animator>();
		_container = transform.FindChild("FrameTemplate").gameObject;
		_container.SetActive(false); 
	}

	void OnEnable(){
		EventManager.onChangeGameSceneEvent += HandleOnChangeGameSceneEvent;
	}

	void OnDisable(){
		EventManager.onChangeGameSceneEvent -= HandleOnChangeGameSceneEvent;
	}

	void Update(){
		if(!GameController._isInputEnable){ return; }
		if(Input.GetKeyDown(KeyCode.Escape))
		{
		} 
	}
	
	void HandleOnChangeGameSceneEvent (GameController.GameScene gameScene)
	{
		switch(gameScene){
		case GameController.GameScene.Menu_FuelEmpty:
			_container.SetActive(true);
			animasi.Play("UIComeIn");
			break;
		default:
			_container.SetActive(false);
			break;
		} 
	}

	public void OnClickBtnExit(){
		if(GameController._currentGameScene != GameController.GameScene.Menu_FuelEmpty){ return; }
		// Leaving this menu sets the current quest back to 0.
		QuestGenerator.Instance.CurrentQuest = 0;
		AudioManager.PlaySound("sfxSwitch");
		animasi.Play("UIComeOut");
	}
	void OnCompleteExit(){
		EventManager.ChangeGameSceneMethod(GameController.GameScene.Town);
		Debug.Log("UI FUEL EMPTY EXIT TO TOWN");
		_container.SetActive(false);
		animasi.Play("UIIdle");
	}

	public void OnClickBtnYes()
	{
		// The player needs at least 3 pearls; with fewer the shop opens instead.
		if(PlayerProgressionData.Instance.PlayerPearl >= 3)
		{
			// Three pearls buy five fuel, and both values change before the exit animation starts.
			PlayerProgressionData.Instance.AddFuel(5);
			PlayerProgressionData.Instance.AddPlayerPearl(-3, "Buy fuel");
			// OnClickBtnExit is reused here for its sound and exit animation. It does nothing
			// unless the scene is still Menu_FuelEmpty.
			OnClickBtnExit();
			Invoke("BackToLastScene",1.0f);
		}
		else
		{
			OnClickBtnExit();
			Invoke("ChangeSceneToShop",1.0f);
		}
	}

	void ChangeSceneToShop() {
		EventManager.ChangeGameSceneMethod(GameController.GameScene.Town_Shop);
	}

	void BackToLastScene(){
		// This always goes to Menu_FishingSite, whatever scene came before.
		EventManager.ChangeGameSceneMethod(GameController.GameScene.Menu_FishingSite);
	}
}
