/*
 * Runs scripted town events: a list of dialog steps loaded for the player's event progression,
 * each optionally tied to a highlighted town building. CheckEvent decides whether an event is due
 * and shows its first step. Each OnButtonClick navigates if the step names a building, applies the
 * step's reward and advances _localEventState until DisableEvent closes the event. Quest results
 * come in through FinishShowingDialog and FinishShowReward, which end in CheckEvent unless the
 * reward is special. While an event is active, Update keeps the highlight button over its
 * building.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

public class CommonEventManager : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, so it holds the most recently awakened instance.
	/// </summary>
	public static CommonEventManager Instance{
		get{ return _instance;}
	}

	/// <summary>
	/// Indexed by the integer value of EVENT_BUTTON_HIGHLIGHT, so slot 0 matches NONE and the order
	/// must follow the enum.
	/// </summary>
	public Transform[] _buttonsRef;
	public Sprite[] _NPCSprites;
	public Sprite[] _TownButtons;
	public List<EventCommonModel.CommonEvent> _events;

	public NPCCommonEvent _cEvent;
	public Canvas _canvas;

	public Camera refCamera, thisCamera;
	public Transform _button;
	public GameObject _gbutton;
	public Image _buttonIcon;

	public ScrollRect _rectScroll;
	public ScrollRect _buttonRectScroll;
	public GameObject _container;

	public QuestRewardManager _questManager;

	private bool _isEventActive;
	private int _globalGameEventState;
	private int _localEventState;
	private GameObject _tButtton;

	private static CommonEventManager _instance;

	public float rsc = 0.5f;

	public enum EVENT_TYPE{
		DIALOG,
		DIALOG_CLICK_BUTTON,
		FORCE_OPEN_MENU,
		HIDE_DIALOG,
		SHOW_SYSTEM_MESSAGE
	}

	/// <summary>
	/// The order matters because values index _buttonsRef and are cast from integers in
	/// SetTownFocus.
	/// </summary>
	public enum EVENT_BUTTON_HIGHLIGHT{
		NONE,
		TOWN_HALL,
		WORKSHOP,
		GATCHA,
		SHOP,
		AQUARIUM,
		FISHING_SITE
	}

	public enum EVENT_LOCATION{
		TOWN,
		TOWN_HALL,
		WORKSHOP,
		GATCHA,
		SHOP,
		FISHING_SITE,
		OCEAN_BOAT,
		OCEAN_FISHING,
		OCEAN_BATTLE,
		OCEAN_MINIGAME,
	}

	void Awake(){
		_instance = this;
	}

	// Use this for initialization
	void Start () {
		
		Debug.Log("=======================================================");
		Debug.Log("=======================================================");
		Debug.Log("=======================================================");
		Debug.Log("=======================================================");
		Debug.Log("=======================================================");

		Debug.Log("START CommonEventManager");
		int currentQuestComplete = PlayerProgressionData.Instance.LoadCurrentQuestComplete();
		Debug.Log("START CommonEventManager currentQuestComplete " + currentQuestComplete);
		// Hides the event container while a completed quest is stored or the daily bonus scene is
		// current.
		if(currentQuestComplete > 0 || GameController._currentGameScene == GameController.GameScene.Menu_DailyBonus){
			_container.SetActive(false);
			//Menghilangkan npc quest
			if(currentQuestComplete > 0){
				Debug.Log("NPC EVENT QUEST COMPLETE======================1");
			}else{
				Debug.Log("NPC EVENT DAILY BONUS ACTIVE====================2");
			}
		}else{
			Debug.Log("NPC EVENT DAILY BONUS NOT ACTIVE====================3");
		}
	}

	/// <summary>
	/// Both outcomes reset the stored quest success to 0. Success goes on to the reward display,
	/// and failure goes straight to the event check.
	/// </summary>
	public void FinishShowingDialog(bool success, int questId){
		if(success){
			PlayerProgressionData.Instance.SetQuestSuccess(0);
			Debug.Log("FINISH SHOWING DIALOG, QUEST SUCCESS");
			PerformShowQuestRewards(questId, false);
		}else{
			PlayerProgressionData.Instance.SetQuestSuccess(0);
			Debug.Log("FINISH SHOWING DIALOG, QUEST FAILED");
			CheckEvent();
		}
	}

	void PerformAfterQuestDialog(int questId, bool success){
		Debug.Log("Calling after quest dialog from common event manager");
	}

	public void PerformShowQuestRewards(int currentQuestComplete, bool special){
		Debug.Log("Perform show quest reward " + currentQuestComplete + " , special = " + special);
		_questManager.StartShowingReward(currentQuestComplete, special);
	}

	public void CheckNextReward(){
		Debug.Log("Quest manager to next reward");
		_questManager.ToNextReward();
	}

	/// <summary>
	/// Clears the stored quest completion first. A special reward resumes the after-quest dialog
	/// instead of checking for events.
	/// </summary>
	public void FinishShowReward(bool special){
		PlayerProgressionData.Instance.ResetCurrentQuestComplete();
		if(special){
			Debug.Log("FINISH SHOWING REWARD, SPECIAL CASE");
			UIAfterQuestDialog.Instance.ContinuingDialog();
		}else{
			Debug.Log("FINISH SHOWING REWARD, NORMAL CASE");
			CheckEvent();
		}
	}

	public void CheckEvent(){
		//Load Event
		_globalGameEventState = PlayerProgressionData.Instance.EventProgressionState;
		Debug.Log("CheckEvent CommonEventManager _globalGameEventState " + _globalGameEventState);
		//Cek event berdasarkan stage Event where eventProgressionState > eventProgressionComplete
		
		int eventProgressionComplete = PlayerProgressionData.Instance.EventProgressionComplete;
		Debug.Log("CheckEvent CommonEventManager eventProgressionComplete " + eventProgressionComplete);
		
		// Three gates send the player to Town with the container hidden: no event exists for the
		// state, the state is already completed, or completion has reached the final progression.
		// For example, state 3 with completion 2 and a maximum of 5 passes all three.
		if(!EventCommonModel.Instance.CheckIsEventExist(_globalGameEventState)){
			//Hide Event
			_container.SetActive(false);
			EventManager.ChangeGameSceneMethod(GameController.GameScene.Town);
			Debug.Log("CheckEvent CommonEventManager Nggak ada Event");
			return;
		}
		
		if(PlayerProgressionData.Instance.EventProgressionComplete >= _globalGameEventState){
			//Hide Event
			_container.SetActive(false);
			EventManager.ChangeGameSceneMethod(GameController.GameScene.Town);
			Debug.Log("CheckEvent CommonEventManager Nggak ada Event");
			return;
		}

		if(PlayerProgressionData.Instance.EventProgressionComplete >= EventCommonModel.Instance.GetMaxEventProgression()){
			//Hide Event
			_container.SetActive(false);
			EventManager.ChangeGameSceneMethod(GameController.GameScene.Town);
			Debug.Log("CheckEvent CommonEventManager Nggak ada Event");
			return;
		}

		EventManager.ChangeGameSceneMethod(GameController.GameScene.RealTimeEvent);
		_container.SetActive(true);
		
		// State 0 loads the list for state 1.
		if(_globalGameEventState == 0 ){
			_globalGameEventState = 1;
		}
		
		// _localEventState is reset here so it starts at the first step of the newly loaded list.
		_localEventState = 0;
		_events = EventCommonModel.Instance.GetEvents(_globalGameEventState);
		
		// An empty list returns to the previous scene without starting anything.
		if(_events.Count > 0){
			_isEventActive = true;
			_canvas.enabled = true;

			CheckButton();

			_cEvent.SetParameter(_events[_localEventState]);
		}else{
			EventManager.ChangeGameSceneMethod(GameController._previousGameScene);
		}
	}
	
	public void OnButtonClick(){
		//check if event is the last one
		CheckIfNextEventAvailable();
		
		// Reads the current step before LoadNextEvent advances it. Fishing site and workshop only
		// play the sound.
		switch(_events[_localEventState]._buttonType){
		case EVENT_BUTTON_HIGHLIGHT.FISHING_SITE:
			AudioManager.PlaySound("sfxMenuAppear");
			break;
		case EVENT_BUTTON_HIGHLIGHT.TOWN_HALL:
			AudioManager.PlaySound("sfxMenuAppear");
			EventManager.ChangeGameSceneMethod(GameController.GameScene.Town_Hall);
			break;
		case EVENT_BUTTON_HIGHLIGHT.WORKSHOP:
			AudioManager.PlaySound("sfxMenuAppear");
			break;
		case EVENT_BUTTON_HIGHLIGHT.GATCHA:
			AudioManager.PlaySound("sfxMenuAppear");
			EventManager.ChangeGameSceneMethod(GameController.GameScene.Menu_Gacha);
			break;
		case EVENT_BUTTON_HIGHLIGHT.SHOP:
			AudioManager.PlaySound("sfxMenuAppear");
			EventManager.ChangeGameSceneMethod(GameController.GameScene.Town_Shop);
			break;
		case EVENT_BUTTON_HIGHLIGHT.AQUARIUM:
			AudioManager.PlaySound("sfxMenuAppear");
			EventManager.ChangeGameSceneMethod(GameController.GameScene.Town_Aquarium);
			EventManager.StartLoadLevelMethod("Aquarium");
			break;
		}
		LoadNextEvent();
	}

	public bool IsEventCommonEventActive(){
		return _isEventActive;
	}

	public void HideDummyButton(){
		_button.gameObject.SetActive(false);
	}

	public void SetTownFocus(int posId){
		EVENT_BUTTON_HIGHLIGHT highlightButton = (EVENT_BUTTON_HIGHLIGHT)posId;

		// Only gacha, shop and aquarium move the scroll, to 0.8, 0.9 and 1.0. Any other value,
		// including integers outside the enum, leaves the scroll alone.
		switch(highlightButton){
		case EVENT_BUTTON_HIGHLIGHT.FISHING_SITE:
			break;
		case EVENT_BUTTON_HIGHLIGHT.TOWN_HALL:
			break;
		case EVENT_BUTTON_HIGHLIGHT.WORKSHOP:
			break;
		case EVENT_BUTTON_HIGHLIGHT.GATCHA:
			_rectScroll.verticalNormalizedPosition = 0.8f;
			break;
		case EVENT_BUTTON_HIGHLIGHT.SHOP:
			_rectScroll.verticalNormalizedPosition = 0.9f;
			break;
		case EVENT_BUTTON_HIGHLIGHT.AQUARIUM:
			_rectScroll.verticalNormalizedPosition = 1.0f;
			break;
		}
	}
	
	void LoadButton(){
		Vector2 v = refCamera.WorldToScreenPoint(_buttonsRef[1].position);
		Vector3 p = thisCamera.ScreenToWorldPoint(_buttonsRef[1].position);
		_button.position = p;

		// The sprite index equals the enum value from town hall through aquarium, while fishing
		// site uses slot 0.
		switch(_events[_localEventState]._buttonType){
		case EVENT_BUTTON_HIGHLIGHT.FISHING_SITE:
			_buttonIcon.sprite = _TownButtons[0];
			break;
		case EVENT_BUTTON_HIGHLIGHT.TOWN_HALL:
			_buttonIcon.sprite = _TownButtons[1];
			break;
		case EVENT_BUTTON_HIGHLIGHT.WORKSHOP:
			_buttonIcon.sprite = _TownButtons[2];
			break;
		case EVENT_BUTTON_HIGHLIGHT.GATCHA:
			_buttonIcon.sprite = _TownButtons[3];
			_rectScroll.verticalNormalizedPosition = 0.8f;
			break;
		case EVENT_BUTTON_HIGHLIGHT.SHOP:
			_buttonIcon.sprite = _TownButtons[4];
			_rectScroll.verticalNormalizedPosition = 0.9f;
			break;
		case EVENT_BUTTON_HIGHLIGHT.AQUARIUM:
			_buttonIcon.sprite = _TownButtons[5];
			_rectScroll.verticalNormalizedPosition = 1.0f;
			break;
		}
	}

	void CheckButton(){
		if(_events[_localEventState]._buttonType == EVENT_BUTTON_HIGHLIGHT.NONE){
			_gbutton.SetActive(false);
		}else{
			_gbutton.SetActive(true);
		}
	}

	/// <summary>
	/// Applies the reward of the step being left, then moves the index on. Past the last step it
	/// disables the event and leaves _localEventState equal to _events.Count.
	/// </summary>
	public void LoadNextEvent(){	
		CheckReward();
		_localEventState++;
		if(_localEventState<_events.Count){
			AudioManager.PlaySound("sfxDialogClick");
			
			CheckButton();
			_cEvent.SetParameter(_events[_localEventState]);
		}else{
			DisableEvent();
		}
	}

	void CheckReward(){
		// Any code other than NONE must be a number, a '-' and a name. For example, "0-X" gives
		// type 0 and name X and grants a tutorial rod, while type 4 and unlisted types do nothing.
		string rewardCode = _events[_localEventState]._reward;

		Debug.Log("rewardCode = " + rewardCode);
		if(rewardCode == "NONE")return;

		List<string> splitCode = rewardCode.Split('-').ToList();
		int typeReward = int.Parse(splitCode[0]);
		string rewardName = splitCode[1];

		switch(typeReward){
		case 0:
			UiGetRod.Instance.AddTutorialRod(rewardName);
			break;
		case 4:
			break;
		}


	}

	/// <summary>
	/// Returns unless the current step is the last one. On the last step it records the event state
	/// as completed, restores the town music, leaves the real-time event scene for Town and closes
	/// the dialog. LoadNextEvent then runs DisableEvent as well.
	/// </summary>
	public void CheckIfNextEventAvailable(){
		int futureEvent = _localEventState+1;
		if(futureEvent >= _events.Count){
		}else{
			return;	
		}
		
		//is event this time is finished
		_isEventActive = false;
		PlayerProgressionData.Instance.EventProgressionComplete = _globalGameEventState;

		AudioManager.PlayMusic("msxFishingTown");

		if(GameController._currentGameScene ==  GameController.GameScene.RealTimeEvent){
			EventManager.ChangeGameSceneMethod(GameController.GameScene.Town);
		}
		_cEvent.ExitEvent();
		_canvas.enabled = false;
	}

	private void DisableEvent(){
		_isEventActive = false;
		_cEvent.ExitEvent();
		_canvas.enabled = false;

		// Once the list ends, the town hall quest NPC is shown.
		EventManager.ShowNpcQuestTownHallMethod();
	}

	public void MoveToButton(EVENT_BUTTON_HIGHLIGHT buttonType){
		Transform trans = _buttonsRef[(int)buttonType];
		LoadButton();
	}



	// Update is called once per frame
	void Update () {
		if(!_isEventActive)return;
		
		//Button follow camera
		if(_gbutton.activeInHierarchy){
			// Guards the index after LoadNextEvent has moved one past the last step.
			if(_localEventState == _events.Count)return;
			if(_events[_localEventState]._buttonType == EVENT_BUTTON_HIGHLIGHT.NONE)return;

			// Projects the building's world position to screen space with the town camera, then
			// back into world space with this camera, so the button stays over the building when
			// the town view moves.
			Vector3 v = refCamera.WorldToScreenPoint(_buttonsRef[(int)_events[_localEventState]._buttonType].position);
			Vector3 p = thisCamera.ScreenToWorldPoint(v);
			_button.position = p;
		}
	}

}
