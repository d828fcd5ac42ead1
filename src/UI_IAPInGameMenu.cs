/*
 * Shows one purchase submenu inside a shared frame, chosen by the scene-change event. The stamina,
 * gold, pearl and fuel scenes each open their own submenu. Any other scene hides the container and
 * frame. The quit handler raises a scene change back to the town or the earlier scene.
 */
using UnityEngine;

public class UI_IAPInGameMenu : MonoBehaviour
{
	public GameObject _container;
	public GameObject _frameMenu;
	public GameObject _pearlMenu;
	public GameObject _goldMenu;
	public GameObject _staminaMenu;
	public GameObject _fuelMenu;
	
	void OnEnable()
	{
		EventManager.onChangeGameSceneEvent += HandleonChangeGameSceneEvent;
	}
	
	void OnDisable()
	{
		EventManager.onChangeGameSceneEvent -= HandleonChangeGameSceneEvent;
	}
	
	void HandleonChangeGameSceneEvent(GameController.GameScene gameScene)
	{
		// All four submenus are hidden first, so at most one is visible after the switch.
		_pearlMenu.SetActive(false);
		_goldMenu.SetActive(false);
		_fuelMenu.SetActive(false);
		_staminaMenu.SetActive(false);
		switch (gameScene)
		{
		case GameController.GameScene.Menu_Stamina:
			_container.SetActive(true);
			_frameMenu.SetActive(true);
			_staminaMenu.SetActive(true);
			break;
		case GameController.GameScene.Menu_Gold:
			_container.SetActive(true);
			_frameMenu.SetActive(true);
			_goldMenu.SetActive(true);
			break;
		case GameController.GameScene.Menu_Pearl:
			_container.SetActive(true);
			_frameMenu.SetActive(true);
			_pearlMenu.SetActive(true);
			break;
		case GameController.GameScene.Menu_Fuel:
			_container.SetActive(true);
			_frameMenu.SetActive(true);
			_fuelMenu.SetActive(true);
			break;
		default:
			_container.SetActive(false);
			_frameMenu.SetActive(false);
			break;
		}
	}
	
	void QuitButtonOnClick()
	{
		Debug.Log("UI IAP GAME MENU TO TOWN");
		// In the level named "Town" this goes to the Town scene. Elsewhere it goes to
		// GameController._previousGameScene.
		EventManager.ChangeGameSceneMethod(Application.loadedLevelName == "Town" ? GameController.GameScene.Town : GameController._previousGameScene);
	}
}
