/*
 * Shows and hides the booster shop frame as the game scene changes. Entering Menu_BoosterShop
 * shows the dashboard, reveals the frame and pauses time; any other scene hides the frame. Each
 * frame, Update hides the frame outside the shop. When input is enabled and no tutorial runs,
 * Escape acts as Back. Back restores time scale and moves to OceanBattle.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIBoosterShop : MonoBehaviour {

	GameObject _container;

	private void Awake()
	{
		// Looked up once by child name; the frame starts hidden.
		_container = transform.FindChild("FrameTemplate").gameObject;
		_container.SetActive(false);

	}

	void OnEnable()	{
		EventManager.onChangeGameSceneEvent += HandleonChangeGameSceneEvent;
	}

	void OnDisable(){
		EventManager.onChangeGameSceneEvent -= HandleonChangeGameSceneEvent;
	}

	void Update(){
		if (GameController._currentGameScene != GameController.GameScene.Menu_BoosterShop) {
			_container.SetActive(false);
            return;
		}

		if (!GameController._isInputEnable)
            return;

        if (GameController._onTutorial)
            return;

        if (Input.GetKeyDown(KeyCode.Escape))
            OnClickBtnBack();
	}


	void HandleonChangeGameSceneEvent(GameController.GameScene gameScene)
	{
		switch (gameScene) {

			case GameController.GameScene.Menu_BoosterShop :
			EventManager.ShowDashBoardUIMethod ();
			_container.SetActive (true);
			// Scaled time stays frozen until OnClickBtnBack sets it back to 1.
			Time.timeScale = 0;
			break;

			default:
			_container.SetActive(false);
			break;
		}
	}

	public void OnClickBtnBack()
	{
        // Back does nothing outside the shop, so a stray Escape or click can't switch scenes.
        if (GameController._currentGameScene != GameController.GameScene.Menu_BoosterShop)
            return;
		AudioManager.PlaySound("sfxBack");
		EventManager.HideDashBoardUIMethod ();
		Debug.Log("THIS IS EXIT FROM BOOSTER SHOP" + GameController._previousGameScene);
		Time.timeScale = 1;
		EventManager.ChangeGameSceneMethod(GameController.GameScene.OceanBattle);
		_container.SetActive(false);
       
	}
}
