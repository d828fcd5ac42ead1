/*
 * Shows the out-of-bait panel when the scene changes to Menu_BaitEmpty and hides it for any other
 * scene. Yes buys bait for 3 pearls and moves to OceanBegin. With fewer pearls, it closes the
 * panel and opens the town shop after one second.
 */
using UnityEngine;

public class UIBaitEmpty : MonoBehaviour
{
	private GameObject _container;
	private Animator animasi;

	void Awake()
	{
		animasi = GetComponent<Animator>();
		// The object needs a child named FrameTemplate; FindChild returns null otherwise, and the
		// next line would then fail.
		_container = transform.FindChild("FrameTemplate").gameObject;
		_container.SetActive(false); 
	}

	void OnEnable()
	{
		// Subscribing on enable and unsubscribing on disable keeps one handler per enable cycle.
		EventManager.onChangeGameSceneEvent += HandleOnChangeGameSceneEvent;
	}

	void OnDisable()
	{
		EventManager.onChangeGameSceneEvent -= HandleOnChangeGameSceneEvent;
	}

	void Update()
	{
		if(!GameController._isInputEnable){ return; }
		if(Input.GetKeyDown(KeyCode.Escape))
		{
		}  
	}

	void HandleOnChangeGameSceneEvent (GameController.GameScene gameScene)
	{
		switch(gameScene)
		{
		case GameController.GameScene.Menu_BaitEmpty:
			_container.SetActive(true);
			animasi.Play("UIComeIn");
			break;
		default:
			_container.SetActive(false);
			break;
		}  
	}

	public void OnClickBtnExit()
	{
		// Exit clicks are ignored unless the bait-empty menu is the current scene.
		if(GameController._currentGameScene != GameController.GameScene.Menu_BaitEmpty){ return; }
		AudioManager.PlaySound("sfxSwitch");
		animasi.Play("UIComeOut");
		EventManager.ChangeInGameQuestStatsMethod(2);
	}
	void OnCompleteExit(){
		_container.SetActive(false);
		animasi.Play("UIIdle");
	}

	public void OnClickBtnYes()
	{
		// The player needs at least 3 pearls; with fewer the shop opens instead.
		if(PlayerProgressionData.Instance.PlayerPearl >= 3)
		{
			// The bait is reset before the pearls are deducted, and both happen before the scene
			// switch to OceanBegin.
			InGame_UI.Instance.ResetBait();
			PlayerProgressionData.Instance.AddPlayerPearl(-3,"Buy bait");
			animasi.Play("UIComeOut");
			_container.SetActive(false);
			EventManager.ChangeGameSceneMethod(GameController.GameScene.OceanBegin);
		}
		else
		{
			OnCompleteExit();
			// The one-second delay gives the shop switch a gap after the panel has been hidden.
			Invoke("ChangeSceneToShop",1.0f);
		}
	}

	void ChangeSceneToShop(){
		EventManager.ChangeGameSceneMethod(GameController.GameScene.Town_Shop);
	}


}
