/*
 * Booster menu panel. Awake finds the Camera container and the Blocker, hides the container and
 * records the frame's starting local position. While enabled it listens for scene changes and
 * blocker toggles. Menu_Booster shows the container and slides the frame in, and any other scene
 * hides it. The play button updates quest types 3 and 4, uses one fuel, sets the OceanInGame scene
 * and loads the Ocean level. Back, by click or Escape, returns to Menu_FishingSite, but only from
 * Menu_Booster.
 */
using UnityEngine;

public class UiBoost : MonoBehaviour 
{

	private GameObject _container;
	private GameObject _blocker;
	private Vector3 originPos;
	private GameObject frame;
	
	// Use this for initialization
	void Awake()
	{
		_container = transform.FindChild("Camera").gameObject;
		_blocker = transform.FindChild("Blocker").gameObject;
		_container.SetActive(false);

		_container.SetActive(false);

		frame = _container.transform.FindChild("Anchor (UpperCenter)/Frame").gameObject;
		// The origin is captured once here so ResetPosition can undo any offset left by an earlier
		// slide.
		originPos = new Vector3(frame.transform.localPosition.x, frame.transform.localPosition.y, frame.transform.localPosition.z);
	}
	
	void  Start (){
	
	}

	void OnEnable()
	{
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

	void Update()
	{
		// Escape is ignored while input is disabled.
		if (!GameController._isInputEnable)
			return;

		if (Input.GetKeyDown(KeyCode.Escape))
		{
			OnClickBackButton();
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
			case GameController.GameScene.Menu_Booster:
				// The frame is reset first because MoveFrom animates from the given x back to the
				// current position. With a clean origin, the slide starts 10 units right and ends
				// at the origin over 0.5 seconds.
				ResetPosition();
				_container.SetActive(true);
				iTween.MoveFrom(frame, iTween.Hash("x", originPos.x + 10, "islocal", true, "time", 0.5f));
				break;

			default:
				_container.SetActive(false);
				break;
		}
	}

	public void OnClickPlayButton()
	{
		Debug.Log("Play button is pressed");

		System.GC.Collect();

		QuestEventManager.UpdateQuestMethods(QuestEventManager.QuestType.Type3, 1);
		QuestEventManager.UpdateQuestMethods(QuestEventManager.QuestType.Type4, 1);

		PlayerProgressionData.Instance.SubstractFuel(1);

		AudioManager.PlaySound("sfxConfirm");

		GameController.SetGameScene = GameController.GameScene.OceanInGame;
		EventManager.StartLoadLevelMethod("Ocean");
	}

	public void OnClickBackButton()
	{
		Debug.Log("Back button is pressed in scene " + GameController._currentGameScene);
		if (GameController._currentGameScene != GameController.GameScene.Menu_Booster)
			return;

		AudioManager.PlaySound("sfxSwitch");

		Debug.Log("Scene now " + Application.loadedLevelName);

		EventManager.ChangeGameSceneMethod(GameController.GameScene.Menu_FishingSite);
	}

	void OnCompleteExit()
	{
		if (Application.loadedLevelName == "Town")
		{
			EventManager.ChangeGameSceneMethod(GameController.GameScene.Menu_FishingSite);
		}
		else
		{
			EventManager.ChangeGameSceneMethod(GameController.GameScene.OceanInGame);
		}
		_container.SetActive(false);
	}
	
	public void ResetPosition()
	{
		frame.transform.localPosition = originPos; 
	}

}
