/*
 * Holds the game's shared state as statics: the current and previous scene, the fishing mode, the
 * quest type and whether input is enabled. EventManager events keep this state up to date. Awake
 * stores the singleton and picks the starting scene from the loaded level name, then Start
 * broadcasts that scene. CheckGameResult uses the current fishing mode to choose a check that
 * compares quest completion, bait and time from QuestInGameManager and InGame_UI, and reports the
 * outcome through EventManager.
 */
using UnityEngine;
using System;

public class GameController : MonoBehaviour 
{
	public enum GAME_COMPLIMENT
	{
		CAUTION,
		GOOD_JOB,
		GOOD_MOVE,
		HOOK_IT,
		KEEP_IT_UP,
		NICELY_DONE,
		GOOD_CATCH,
		PULL_UP,
		WATCH_OUT
	}

	public enum GameScene
	{
		Town,
		Town_Shop,
		Town_WorkShop,
		Town_Hall,
		Town_Market,
		Ocean,
		OceanBegin,
		OceanInGame,
		OceanUpper,
		OceanLower,
		OceanBattle,
		OceanResult,
		OceanNewResult,
		Menu_TitleScreen,
		Menu_PlayerStats,
		Menu_Equipment,
		Menu_Booster,
		Menu_FishingSite,
		Menu_Quest,
		Menu_QuestDesc,
		Menu_Social,
		Menu_Stamina,
		Menu_Gold,
		Menu_Pearl,
		Menu_Fuel,
		Menu_Gacha,
		Menu_PopUp_Dialog,
		Menu_Encyclopedia,
		Menu_Settings,
		Menu_Credits,
		Menu_DailyBonus,
		Menu_FuelEmpty,
		Menu_BaitEmpty,
		Menu_LiveOps,
		Pause,
		PauseTutorial,
		Town_Aquarium,
		RealTimeEvent,
		Menu_BoosterShop,
		Menu_DashBoard,
		Init
	}

	public enum QUEST_TYPE
	{
		FREE_FISING,
		FISHING_SPECIFIC_SPECIES,
		FISHING_SPECIFIC_SUB_SPECIES,
		FISHING_AQUARIUM_FISH
	}
	public enum FISHING_MODE
	{	
		FISHING_INF_BAIT_TIME,
		FISHING_W_BAIT,
		FISHING_W_TIME,
		FISHING_W_TIME_BAIT,
		FISHING_FREE_MODE,
		FISHING_DORTEVAN_COMPETITION_MODE,
	}
	/// <summary>
	/// Stays at bait mode until onChangeGameModeEvent delivers another mode; CheckGameResult reads
	/// it to choose which check runs.
	/// </summary>
	public static FISHING_MODE _currentFishingMode = FISHING_MODE.FISHING_W_BAIT;



	/// <summary>
	/// Written by the scene-change handler, by SetGameScene and by Awake, so every other component
	/// can read the active scene without a reference to this object.
	/// </summary>
	public static GameScene _currentGameScene;
	public static GameScene _previousGameScene;
	public static QUEST_TYPE _currentQuestType;

	/// <summary>
	/// Per-instance copy of the scene, updated together with the static in the scene-change handler
	/// and in the ocean branch of Awake.
	/// </summary>
	public GameScene _gameScene = GameController.GameScene.Town;

	/// <summary>
	/// Static, so the count survives level loads; it goes up by one each time Awake runs with the
	/// Town level loaded.
	/// </summary>
	public static int _titleCount = 0;
	public static bool _cheatPowerUp = false;
	public static bool _onTutorial = false;
	public static bool _debugMode = false;

	public GameObject _mainCamera;
	public GameObject _battleSystem;
	public GameObject _fishManager;
	
	[SerializeField]
	public static bool _isInputEnable = true;

	private static GameController _instance;
	public static GameController Instance { get { return _instance; } }

	private void Awake()
	{
		// Keeps the device screen from dimming during play.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		_instance = this;

		// The level name decides the starting scene. Town turns off the fish manager, camera and
		// battle system; Aquarium turns off only the camera; any other level counts as the start
		// of an ocean session.
		if(Application.loadedLevelName == "Town")
		{
			_currentGameScene = GameScene.Town;
			_fishManager.SetActive(false);
			_mainCamera.SetActive(false);
			_battleSystem.SetActive(false);
			_titleCount ++;
		}
		else if(Application.loadedLevelName == "Aquarium")
		{
			_currentGameScene = GameScene.Town_Aquarium;
			_mainCamera.SetActive(false);
		}
		else
		{
			_currentGameScene = GameScene.OceanBegin;
			_gameScene = _currentGameScene;

		}
	}
	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable stops the events from calling handlers on an
	/// object that a level load has destroyed.
	/// </summary>
	private void OnEnable()
	{
		EventManager.onChangeGameSceneEvent += HandleonChangeGameSceneEvent;
		EventManager.onEnableTutorialEvent += HandleonEnableTutorialEvent;
		EventManager.onDisableTutorialEvent += HandleonDisableTutorialEvent;
		EventManager.onChangeGameModeEvent += HandleonChangeGameModeEvent;
		EventManager.onPopUpEventActionEvent += HandleonPopUpEventActionEvent;

	}

	private void OnDisable()
	{
		EventManager.onChangeGameSceneEvent -= HandleonChangeGameSceneEvent;
		EventManager.onEnableTutorialEvent -= HandleonEnableTutorialEvent;
		EventManager.onDisableTutorialEvent -= HandleonDisableTutorialEvent;
		EventManager.onChangeGameModeEvent -= HandleonChangeGameModeEvent;
		EventManager.onPopUpEventActionEvent -= HandleonPopUpEventActionEvent;

	}
	private void Start()
	{
		// Runs after Awake, so _currentGameScene already holds the scene Awake picked from the
		// level name.
		EventManager.ChangeGameSceneMethod(_currentGameScene);

	}
	private void HandleonChangeGameModeEvent (FISHING_MODE mode)
	{
		_currentFishingMode = mode;
	}

	/// <summary>
	/// Switches to the popup dialog scene first, then quits on EXIT_GAME; every other action loads
	/// the Town level.
	/// </summary>
	private void HandleonPopUpEventActionEvent (EventManager.EVENT_POPUP action)
	{
		EventManager.ChangeGameSceneMethod(GameScene.Menu_PopUp_Dialog);
		if(action == EventManager.EVENT_POPUP.EXIT_GAME)
		{
			Application.Quit();
		}
		else
		{
			EventManager.StartLoadLevelMethod("Town");
		}
	}

	private void HandleonDisableTutorialEvent ()
	{
		_isInputEnable = true;
	}

	private void HandleonEnableTutorialEvent ()
	{
		_isInputEnable = false;
	}

	private void HandleonChangeGameSceneEvent (GameScene gameScene)
	{
		// Forces a garbage collection on every scene change.
		GC.Collect();
		
		// The previous scene must be captured before the current one is overwritten, or both would
		// hold the new scene.
		_previousGameScene = _currentGameScene;
		_currentGameScene =  gameScene;
		_gameScene = gameScene;
	}
	void CheckFISHING_INF_BAIT_TIME(){

		if(QuestInGameManager.Instance.IsCompleted) //complete!
		{
			EventManager.ChangeInGameQuestStatsMethod(QuestStatsState.Complete);
		}
	}
	/// <summary>
	/// Completion takes priority. Otherwise the quest fails when bait runs out or when fewer baits
	/// remain than the target fish amount; for example, 2 bait against a target of 3 reports Fail
	/// right away.
	/// </summary>
	void CheckFISHING_W_BAIT(){
		if(QuestInGameManager.Instance.IsCompleted ) //complete!
		{
			EventManager.ChangeInGameQuestStatsMethod(QuestStatsState.Complete);
		}
		else
		{
			if(InGame_UI.Instance._bait <= 0 )
			{
				EventManager.ChangeInGameQuestStatsMethod(QuestStatsState.Fail);
			}
			else if(InGame_UI.Instance._bait < InGame_UI.Instance._TargetfishAmouth ) // !!! check bait if not enough complsete the quest stop!
			{	
				EventManager.ChangeInGameQuestStatsMethod(QuestStatsState.Fail);
			}
		}
	}
	/// <summary>
	/// Completion takes priority; otherwise the quest fails once the game time reaches zero.
	/// </summary>
	void CheckFISHING_W_TIME(){
		if(QuestInGameManager.Instance.IsCompleted ) //complete!
		{
			EventManager.ChangeInGameQuestStatsMethod(QuestStatsState.Complete);
		}
		else if(InGame_UI.Instance._gameTime <= 0) // !!! check time if time out 
		{
			EventManager.ChangeInGameQuestStatsMethod(QuestStatsState.Fail);

		}
	}
	/// <summary>
	/// The competition has no fail path: when time runs out the result is always Complete, whatever
	/// was caught.
	/// </summary>
	void Check_DORTEVAN_EVENT_W_TIME(){

		if(InGame_UI.Instance._gameTime <= 0) // !!! check time if time out 
		{
			EventManager.ChangeInGameQuestStatsMethod(QuestStatsState.Complete);
			
		}
	}
	/// <summary>
	/// Completion takes priority. If bait or time has run out, this mode opens the bait-empty menu
	/// instead of reporting Fail.
	/// </summary>
	void CheckFISHING_W_TIME_BAIT()
	{
		if(QuestInGameManager.Instance.IsCompleted ) //complete!
		{
			EventManager.ChangeInGameQuestStatsMethod(QuestStatsState.Complete);
		}
		else if(InGame_UI.Instance._bait <= 0)
		{
			EventManager.ChangeGameSceneMethod(GameController.GameScene.Menu_BaitEmpty);
			
		}
		else if(InGame_UI.Instance._gameTime <= 0 || InGame_UI.Instance._bait <= 0) // !!! check time if time out 
		{
			EventManager.ChangeGameSceneMethod(GameController.GameScene.Menu_BaitEmpty);
			
		}
	}
	/// <summary>
	/// Free mode never reports Complete or Fail; it ends with NotCompleted once either time or bait
	/// reaches zero.
	/// </summary>
	void CheckFISHING_FREE_MODE(){
	
		if(InGame_UI.Instance._gameTime <= 0 || InGame_UI.Instance._bait <= 0) // !!! check time if time out 
		{
			EventManager.ChangeInGameQuestStatsMethod(QuestStatsState.NotCompleted);		
		}
	}
	
	/// <summary>
	/// Public entry point for judging the quest. Each of the six fishing modes has its own case,
	/// and each case calls the matching check.
	/// </summary>
	public void CheckGameResult()
	{
		switch(_currentFishingMode )
		{
			case FISHING_MODE.FISHING_DORTEVAN_COMPETITION_MODE:
			Check_DORTEVAN_EVENT_W_TIME();
			
			break;
			
		case FISHING_MODE.FISHING_INF_BAIT_TIME:
			CheckFISHING_INF_BAIT_TIME();
			break;
		case FISHING_MODE.FISHING_FREE_MODE:
			CheckFISHING_FREE_MODE();
			break;
		
		case FISHING_MODE.FISHING_W_BAIT:
			CheckFISHING_W_BAIT();
			break;
		case FISHING_MODE.FISHING_W_TIME:
			CheckFISHING_W_TIME();
			break;
		case FISHING_MODE.FISHING_W_TIME_BAIT:
			CheckFISHING_W_TIME_BAIT();
			break;
		}
	}

	/// <summary>
	/// Write-only setter that changes the current scene without raising the scene event, so
	/// _previousGameScene and _gameScene are left unchanged.
	/// </summary>
	public static GameScene SetGameScene
	{
		set { _currentGameScene = value; }
	}

	#region DEBUG KEY
	
	/// <summary>
	/// Debug key: pressing F reports the quest as failed in any scene.
	/// </summary>
	private void Update()
	{
		if(Input.GetKeyDown(KeyCode.F))
		{
			EventManager.ChangeInGameQuestStatsMethod(QuestStatsState.Fail);
		}
	}
}
#endregion
