/*
 * Drives the fishing site menu. When the scene changes to Menu_FishingSite, it reads the potion
 * counts, plays the intro, loads the saved tutorial counters, picks a layout by progression state
 * and shows each one-time tutorial. The play button collects which boosters are equipped, sends
 * run analytics and, after one second, either deducts fuel and loads the Ocean level or switches
 * to the fuel-empty menu. The competition buttons set an event duration and load Ocean at location
 * 0, site 0, without the fuel step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UIFishingBoost : MonoBehaviour {
	
	private GameObject _container;
	public GameObject backButton;
	public Animator animasi;
	private FishingBoostFrameSize fishingSize;

	public GameObject fishingSiteTutorial;
	public GameObject boostTutorial;

	/// <summary>
	/// Progression states below 8 use the first layout; 8 and above use the second.
	/// </summary>
	private int nShowBoosterMenu = 8;
	private int nFishingSiteTutorialState = 6;
	/// <summary>
	/// The booster tutorial shares state 8 with the layout threshold, so it appears on the first
	/// visit that shows the second layout.
	/// </summary>
	private int nFishingBoosterTutorialState = 8;

	/// <summary>
	/// Both counters are 0 until their tutorial has been shown, and then 1. They persist through
	/// ES2, so each tutorial shows at most once per save.
	/// </summary>
	private int _nFishingSiteTutorial;
	private int _nBoosterTutorial;
	
	/// <summary>
	/// Potion counts, read when the menu opens and reported in the run analytics.
	/// </summary>
	private int  burning;
	private int  gloves;

    private static UIFishingBoost _instance;

    public static UIFishingBoost Instance
    {
        get {return _instance ;}
    }

	void Awake(){
		_instance = this;
		animasi = GetComponent<Animator>();
		fishingSize = GetComponent<FishingBoostFrameSize>();
		// The animator stays off until the fishing site scene turns it on and is turned off again
		// for other scenes.
		animasi.enabled = false;

		_container = transform.FindChild("FrameTemplate").gameObject;
		_container.SetActive(false);
	}

	void OnEnable(){
		EventManager.onChangeGameSceneEvent += HandleonChangeGameSceneEvent;

		// The tutorial overlays start hidden on every enable; only the scene handler shows them.
		fishingSiteTutorial.SetActive(false);
		boostTutorial.SetActive(false);
	}

	void GetDataItems()
	{
		burning = InventoryItemsData.Instance.GetDamagePotion();
		gloves = InventoryItemsData.Instance.GetTentionPotion();
	}

	void OnDisable(){
		EventManager.onChangeGameSceneEvent -= HandleonChangeGameSceneEvent;
	}

	void LoadTutorial(){

		if(ES2.Exists("Save_nFishingSiteTutorial")){
			_nFishingSiteTutorial = ES2.Load<int>("Save_nFishingSiteTutorial");
		}else{
			_nFishingSiteTutorial = 0;
		}

		if(ES2.Exists("Save_nBoosterTutorial")){
			_nBoosterTutorial = ES2.Load<int>("Save_nBoosterTutorial");
		}else{
			_nBoosterTutorial = 0;
		}
	}

	void SaveTutorial(){

		ES2.Save(_nFishingSiteTutorial,"Save_nFishingSiteTutorial");
		ES2.Save(_nBoosterTutorial,"Save_nBoosterTutorial");
	}
	
	/// <summary>
	/// The container is hidden every frame outside the fishing site scene. Escape exits only when
	/// input is enabled, no tutorial is running and no quest is active, which means CurrentQuest is
	/// 0.
	/// </summary>
	void Update(){
		if(GameController._currentGameScene != GameController.GameScene.Menu_FishingSite){
			_container.SetActive(false);
			return;
		}

		if(!GameController._isInputEnable){
			return;
		}

		if(GameController._onTutorial){
			return;
		}
		if(QuestGenerator.Instance.CurrentQuest != 0){
			return;
		}
		if(Input.GetKeyDown(KeyCode.Escape)){
			OnClickBtnExit();
		}
	}
	
	void HandleonChangeGameSceneEvent (GameController.GameScene gameScene)
	{
		switch(gameScene){
		case GameController.GameScene.Menu_FishingSite:
			GetDataItems();
			animasi.enabled = true;
			_container.SetActive(true);
			animasi.Play("UIComeIn");
			LoadTutorial();
			// During a quest, the back button is hidden, just as Escape is blocked in Update.
			if(QuestGenerator.Instance.CurrentQuest != 0){
				backButton.SetActive(false);
			}
			else
			{
				backButton.SetActive(true);
			}
			if(PlayerProgressionData.Instance.EventProgressionState < nShowBoosterMenu){
				fishingSize.ShowOptionOne();
			}else{
				fishingSize.ShowOptionTwo();
			}

			if(PlayerProgressionData.Instance.EventProgressionState == nFishingSiteTutorialState){
				// The counter goes from 0 to 1 and is saved at once, so later visits at the same
				// state skip the tutorial. Setting _onTutorial also blocks Escape in Update while
				// the tutorial is up.
				if(_nFishingSiteTutorial == 0){
					_nFishingSiteTutorial++;
					GameController._onTutorial = true;
					fishingSiteTutorial.SetActive(true);
					SaveTutorial();
				}
			}

			if(PlayerProgressionData.Instance.EventProgressionState == nFishingBoosterTutorialState){
				if(_nBoosterTutorial == 0){
					_nBoosterTutorial++;
					GameController._onTutorial = true;
					boostTutorial.SetActive(true);
					SaveTutorial();
				}
			}
			

			break;
		default:
			animasi.enabled = false;
			_container.SetActive(false);
			break;
		}
	}

	public void OnClickBtnExit(){
		if(GameController._currentGameScene != GameController.GameScene.Menu_FishingSite){
			return;
		}
		// Exiting is blocked while the booster tutorial overlay is visible.
		if(boostTutorial.gameObject.activeSelf){
			return;
		}
		AudioManager.PlaySound("sfxBack");
		animasi.Play("UIComeOut");
	}

	void OnCompleteExit(){
		// Which scene to return to depends on the loaded level: the Town level goes back to Town,
		// and any other level goes to OceanInGame.
		if(Application.loadedLevelName == "Town"){
			Debug.Log("UI FISHING BOOST EXIT TO TOWN");
			EventManager.ChangeGameSceneMethod(GameController.GameScene.Town);
		}else{
			EventManager.ChangeGameSceneMethod(GameController.GameScene.OceanInGame);
		}
		animasi.Play("UIIdle");
	}

	public void OnClickPlayButton(){
		Debug.Log("Current Loc = "+PlayerProgressionData.Instance._currentLocation+" , Current Site = "+PlayerProgressionData.Instance._currentSite);
		animasi.Play("UIIdle");
		System.GC.Collect();
		AudioManager.PlaySound("sfxConfirmPlay");

		bool xp = false;
		bool gold = false;
		bool netLuck = false;
		bool herbal = false;
		bool pendant = false;
		bool fishFinder = false;

		// Each flag is set when any equipped entry equals its item id, from 3 to 8; repeated ids
		// only set the same flag again.
		for(int i = 0; i < InventoryItemsData.Instance.equippedItems.Count; i++)
		{
			if(InventoryItemsData.Instance.equippedItems[i]==3)
			{
				xp = true;
			}
			if(InventoryItemsData.Instance.equippedItems[i]==4)
			{
				gold = true;
			}
			if(InventoryItemsData.Instance.equippedItems[i]==5)
			{
				netLuck = true;
			}
			if(InventoryItemsData.Instance.equippedItems[i]==6)
			{
				herbal = true;
			}
			if(InventoryItemsData.Instance.equippedItems[i]==7)
			{
				pendant = true;
			}
			if(InventoryItemsData.Instance.equippedItems[i]==8)
			{
				fishFinder = true;
			}
		}

		// Quest runs report the progression state, and free runs report the location and site
		// instead.
		if(QuestGenerator.Instance.CurrentQuest != 0)
		{
			AnalyticsEventManager.Instance.SendAnalytics(
				"Initiate_run",
				new Dictionary<string,object>{
					{"Level run","Site "+PlayerProgressionData.Instance._currentSite},
					{"XP Booster equipped ",xp},
					{"Gold Booster equipped ",gold},
					{"Net of Luck equipped ",netLuck},
					{"Herbal Bait equipped ",herbal},
					{"Pendant of Pain equipped ",pendant},
					{"Fish Finder equipped ",fishFinder},
					{"Burning Spear buy ",burning},
					{"Gloves buy ",gloves},
					{"Quest run ",PlayerProgressionData.Instance.EventProgressionState},
				}
			);
		}
		else
		{
			AnalyticsEventManager.Instance.SendAnalytics(
				"Initiate_run",
				new Dictionary<string,object>{
					{"Level run","Site "+PlayerProgressionData.Instance._currentSite},
					{"XP Booster equipped ",xp},
					{"Gold Booster equipped ",gold},
					{"Net of Luck equipped ",netLuck},
					{"Herbal Bait equipped ",herbal},
					{"Pendant of Pain equipped ",pendant},
					{"Fish Finder equipped ",fishFinder},
					{"Burning Spear buy ",burning},
					{"Gloves buy ",gloves},
					{"Location run ",PlayerProgressionData.Instance._currentLocation},
					{"Site run ",PlayerProgressionData.Instance._currentSite},
				}
			);
		}
		// The potion counts are read again after the analytics event, which sent the values
		// captured when the menu opened.
		GetDataItems();
		// Quest 2 also sends a tutorial completion event before play starts.
		if(QuestGenerator.Instance.CurrentQuest == 2 )
		{
			Debug.Log("Send analytics finish fishing with dad");
			AnalyticsEventManager.Instance.SendAnalytics(
				"Complete_tutorial",new Dictionary<string,object>{
				{"Tutorial_Step","Start fishing with dad"}
			}
			);
		}
		StartCoroutine(PerformPlay());
	}

	IEnumerator PerformPlay(){
		// Waits one second after the button press before changing scene.
		yield return new WaitForSeconds(1.0f);
		InGame_UI.Instance.SetWWFEvent(false, 5.0f);
		InventoryItemsData.Instance.SaveData();
		// Both quest updates run before the fuel check, so they count even when the player has no
		// fuel.
		QuestEventManager.UpdateQuestMethods(QuestEventManager.QuestType.Type3,1);
		QuestEventManager.UpdateQuestMethods(QuestEventManager.QuestType.Type4,1);
		// At 0 fuel or less, nothing is deducted and the level does not load; the fuel-empty menu
		// opens instead. Otherwise one fuel is taken and the scene is set to OceanInGame before
		// Ocean loads.
		if(PlayerProgressionData.Instance.Playerfuel <= 0){
			EventManager.ChangeGameSceneMethod(GameController.GameScene.Menu_FuelEmpty);
		}else{
			Debug.Log("START PLAY, SUBSTRACT FUEL BY 1");
			PlayerProgressionData.Instance.SubstractFuel(1);
			AchievementManager.Instance.UpdateAchievement(1,1);
			GameController.SetGameScene = GameController.GameScene.OceanInGame;
			EventManager.StartLoadLevelMethod("Ocean");
		}
	}

	/// <summary>
	/// This is the competition duration used when PlayWWFCompetitionMode is called directly,
	/// without a timed variant.
	/// </summary>
	private float _eventTime = 5.0f;
	public void PlayWWFCompetitionMode3Min(){
		// The chained assignment stores the same duration here and in InGame_UI.
		_eventTime = InGame_UI.Instance._WWFEventTime = 3.0f;
		PlayWWFCompetitionMode();
	}
	public void PlayWWFCompetitionMode5Min(){
		_eventTime = InGame_UI.Instance._WWFEventTime = 5.0f;
		PlayWWFCompetitionMode();
	}
	public void PlayWWFCompetitionMode10Min(){
		_eventTime = InGame_UI.Instance._WWFEventTime = 10.0f;
		PlayWWFCompetitionMode();
	}

	public void PlayWWFCompetitionMode(){
		// Competition runs always use location 0, site 0.
		PlayerProgressionData.Instance.ChangeLocSite(0,0);
		Debug.LogFormat("Current Loc = {0} , Current Site = {1}", PlayerProgressionData.Instance._currentLocation, PlayerProgressionData.Instance._currentSite);
		animasi.Play("UIIdle");
		System.GC.Collect();
		AudioManager.PlaySound("sfxConfirmPlay");

		GetDataItems();
		StartCoroutine(PerformPlayWWFCompetitionMode());
	}

	IEnumerator PerformPlayWWFCompetitionMode(){
		yield return new WaitForSeconds(1.0f);
		// The competition path neither checks nor deducts fuel, and it enters through OceanBegin
		// rather than OceanInGame.
		InGame_UI.Instance.SetWWFEvent(true, _eventTime);

		GameController.SetGameScene = GameController.GameScene.OceanBegin;
		EventManager.StartLoadLevelMethod("Ocean");
	}


}
