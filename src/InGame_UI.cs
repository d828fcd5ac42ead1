/*
 * Drives the in-game HUD of a fishing game. It shows and hides the dashboard, exploration, battle,
 * tension and boss-gauge panels in response to static EventManager events, and keeps the gold,
 * pearl, fuel and level texts in step with PlayerProgressionData. When enabled, it reads the
 * current quest, picks a fishing mode and sets up the session timer, bait count and target
 * display. Update then counts the timer down each frame and asks GameController for a result when
 * time runs out. Start-of-fishing input, the pull-down scroll menu, the shop and settings buttons
 * and the Escape pause key all route scene changes through EventManager. Other code reaches the
 * HUD through the static Instance set in Awake, and its public methods such as UseBait, AddBait
 * and UpdateQuestFishAmount change the counters it shows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System.Linq;

/// <summary>
/// Expects a child named "Camera" and every object and text field below to be assigned in the
/// scene, because the handlers call into them directly.
/// </summary>
public class InGame_UI : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake to the most recently awakened instance, and null until then.
	/// </summary>
	private static InGame_UI _instance;

	public  static InGame_UI Instance{
		get{
			return _instance;
		}
	}	

	/// <summary>
	/// The child named "Camera", toggled per game scene. Among the handled scenes it is switched
	/// off only on the title screen.
	/// </summary>
	private GameObject _container;
	public GameObject _UIExploration;
	public GameObject _UIDashBoard;
	public tk2dTextMesh _baitText;
	public tk2dTextMesh _txtGold;
	public tk2dTextMesh _txtPearl;
	public tk2dTextMesh _textFuel;
	public tk2dTextMesh _textFuelTimer;
	public tk2dTextMesh _textLevel;

	public GameObject _imageFuel;
	public GameObject _ScrollMenu;
	public GameObject _startButton;
	public GameObject _tapToStartButton;
	public GameObject _BattleDeck;
	public GameObject _RodLifeIndicator;
	public GameObject _BattleFishHealth;
	public GameObject _RodEquipment;
	public GameObject _fishHealthGauge;
	public GameObject _BossPhaseGauge;
	public ReelBase _reelBase;
	public GameObject _FishingReel;
	public GameObject _tensionWarning;
	public GameObject _tensionLossWarning;
	public GameObject _tensionBreakWarning;
	
	/// <summary>
	/// Bait left. This starting value is replaced by whichever mode setter SetFishingMode calls.
	/// The modes that set 99 are exactly the ones UseBait never decrements, so that count stays
	/// fixed.
	/// </summary>
	public int _bait = 3;
	/// <summary>
	/// _sessionTime is the full session length in seconds and is the divisor for _tTime's growth.
	/// _gameTime is the remaining seconds shown on the clock, clamped at zero.
	/// </summary>
	public float _sessionTime = 600.0f;
	public float _gameTime = 600.0f;
	
	/// <summary>
	/// Elapsed fraction of the session, from 0 to 1. Reaching 1 is what ends the session in
	/// UpdateSesionTime, not _gameTime reaching zero. Example: with _sessionTime 600 and a 0.02 s
	/// frame, it grows by 0.02/600, about 0.0000333.
	/// </summary>
	float _tTime = 0;
	
	public tk2dTextMesh _timeText;
	/// <summary>
	/// Latch set once a result has been requested for running out of time. While it is true,
	/// UpdateSesionTime returns at once.
	/// </summary>
	public bool _isGameSessionIsOver = false;
	
	public tk2dTextMesh _textTarget;
	public tk2dTextMesh _textTargetFishName;


	/// <summary>
	/// Competition length in minutes. SetWWFFishingCompetitionMode multiplies it by 60, so 5 gives
	/// 300 seconds, shown as 5:00. LoadEvent and SetWWFEvent replace it from the ES2 key
	/// Save_WWFEventTime.
	/// </summary>
	public float _WWFEventTime = 5.0f;

	public bool _isWWFEvent = false;


	public GameObject _targetQuest;
	public GameObject _anyFish;
	public GameObject _targetTime;
	public GameObject _targetTimeInfinity;
	public GameObject _targetBait;
	public GameObject _targetBaitInfinity;
	public SpriteRenderer spriteParent;

	public int _TargetfishAmouth;
	
	/// <summary>
	/// True while the scroll menu is pulled down to local y 0.213966 rather than parked up at 4.69.
	/// </summary>
	private bool _isMenuShowed = false;
	
	private Vector3 _startDepthPointer = new Vector3(0,1.65f,0);
	private Vector3 _endDepthPointer = new Vector3(0,-1.65f,0);

	/// <summary>
	/// Seconds left before Escape may pause again. Starting at 0.3 also blocks Escape for the first
	/// 0.3 seconds of updates.
	/// </summary>
	public float _pauseRestore = 0.3f;
	// Use this for initialization
	void Awake () {
	
		// Awake runs before this object's OnEnable, so Instance is already set when CheckQuest
		// first runs.
		_instance = this;
		
		_container = transform.FindChild("Camera").gameObject;
		_container.SetActive( true );

	}

	
	void OnEnable(){
		
		// OnEnable runs before Start, so quest, mode, timer and target are rebuilt on every
		// enable, including the first, before the level check in Start.
		CheckQuest();
		
		// The handlers are added to static events, which keep this object reachable. Every += here
		// has a matching -= in OnDisable, and any new subscription needs both.
		EventManager.onChangeGameSceneEvent += HandleonChangeGameSceneEvent;
		EventManager.onUpdateUIEvent += HandleonUpdateUIEvent;
		EventManager.onUpdateEnterBattleModeEvent += HandleonUpdateEnterBattleModeEvent;
		EventManager.onUpdateExitBattleModeEvent +=HandleonUpdateExitBattleModeEvent;
		EventManager.onShowTensionWarningEvent += HandleonShowTensionWarningEvent;
		EventManager.onHideTensionWarningEvent += HandleonHideTensionWarningEvent;
		EventManager.onShowDashBoardUIEvent += HandleonShowDashBoardUIEvent;
		EventManager.onHideDashBoardUIEvent += HandleonHideDashBoardUIEvent;
		EventManager.onShowBattleUIEvent += HandleonShowBattleUIEvent;
		EventManager.onHideBattleUIEvent += HandleonHideBattleUIEvent;
		EventManager.onShowExplorationUIEvent += HandleonShowExplorationUIEvent;
		EventManager.onHideExplorationUIEvent += HandleonHideExplorationUIEvent;
		EventManager.onUpdateFuelTimerEvent += HandleonUpdateFuelTimerEvent;
		EventManager.onShowBossPhaseHealthBarEvent += HandleonShowBossPhaseHealthBarEvent;
		EventManager.onHideBossPhaseHealthBarEvent += HandleonHideBossPhaseHealthBarEvent;

		EventManager.onChangeInGameQuestStatsEvent += HandleonChangeInGameQuestStatsEvent;

	}
	
	
	void OnDisable(){
		
		EventManager.onChangeGameSceneEvent -= HandleonChangeGameSceneEvent;
		EventManager.onUpdateUIEvent -= HandleonUpdateUIEvent;
		EventManager.onUpdateEnterBattleModeEvent -= HandleonUpdateEnterBattleModeEvent;
		EventManager.onUpdateExitBattleModeEvent -=HandleonUpdateExitBattleModeEvent;
		EventManager.onShowTensionWarningEvent -= HandleonShowTensionWarningEvent;
		EventManager.onHideTensionWarningEvent -= HandleonHideTensionWarningEvent;
		EventManager.onShowDashBoardUIEvent -= HandleonShowDashBoardUIEvent;
		EventManager.onHideDashBoardUIEvent -= HandleonHideDashBoardUIEvent;
		EventManager.onShowBattleUIEvent -= HandleonShowBattleUIEvent;
		EventManager.onHideBattleUIEvent -= HandleonHideBattleUIEvent;
		EventManager.onShowExplorationUIEvent -= HandleonShowExplorationUIEvent;
		EventManager.onHideExplorationUIEvent -= HandleonHideExplorationUIEvent;
		EventManager.onUpdateFuelTimerEvent -= HandleonUpdateFuelTimerEvent;
		EventManager.onShowBossPhaseHealthBarEvent -= HandleonShowBossPhaseHealthBarEvent;
		EventManager.onHideBossPhaseHealthBarEvent -= HandleonHideBossPhaseHealthBarEvent;

		EventManager.onChangeInGameQuestStatsEvent -= HandleonChangeInGameQuestStatsEvent;

	}
	
	void Start(){
		
		_isGameSessionIsOver = false;
		_tapToStartButton.SetActive( false );
		
		// The Town and Aquarium levels undo what CheckQuest in OnEnable showed: the start button
		// is hidden, and in Town the target panel too. Any other level runs CheckQuest a second
		// time.
		if(Application.loadedLevelName == "Town"){
			_targetQuest.SetActive( false );
			HideTapToStartFishing();
		} else if(Application.loadedLevelName == "Aquarium"){
			HideTapToStartFishing();
		} else {
			CheckQuest();
		}
	}
	
	//NOTE : untuk chnage  game state
	private void HandleonChangeGameSceneEvent ( GameController.GameScene gameScene )
	{
		// Any scene change first retracts the scroll menu if it is open.
		HideArrowButton();
		
		switch(gameScene){
			
		case GameController.GameScene.Menu_TitleScreen:
			_container.SetActive( false );
			break;
			
		case GameController.GameScene.Town:
			_container.SetActive( true );
			break;
			
		case GameController.GameScene.OceanBegin:
			_container.SetActive( true );
			// The dashboard is raised through EventManager, which reaches
			// HandleonShowDashBoardUIEvent here while subscribed and puts the target panel at y
			// -3. The camera is then placed at z -100 and the start button shown.
			EventManager.ShowDashBoardUIMethod();
			InGameCameraClass.Instance.MoveCameraIntoAbsolutePosition( new Vector3(0, 0, -100) );
			ShowTapToStartFishing();
			break;
			
		case GameController.GameScene.OceanInGame:
			_container.SetActive( true );
			// Hiding also goes through the event, so the target panel moves up to y -2.3 via
			// HandleonHideDashBoardUIEvent.
			EventManager.HideDashBoardUIMethod();
			break;
			
		}
	}
	
	private void HandleonHideBossPhaseHealthBarEvent ()
	{
		_BossPhaseGauge.SetActive( false );
	}
	
	private void HandleonShowBossPhaseHealthBarEvent ()
	{
		_BossPhaseGauge.SetActive( true );
	}
	
	public void HideBattleDectTutorial(){

		Vector3 result = _BattleDeck.transform.localPosition;
		// Only x changes: -8 slides the deck aside in local space, and ShowBattleDectTutorial puts
		// it back at 0. The y and z values are kept.
		_BattleDeck.transform.localPosition = new Vector3(-8, result.y, result.z);

		_RodLifeIndicator.gameObject.SetActive( false );
	}
	
	public void ShowBattleDectTutorial(){

		Vector3 result = _BattleDeck.transform.localPosition;
		_BattleDeck.transform.localPosition = new Vector3(0, result.y, result.z);

		_RodLifeIndicator.gameObject.SetActive( true );
	}
	
	private void HandleonUpdateExitBattleModeEvent ()
	{
		// Leaving battle mode hides the four battle panels and brings exploration back.
		// HandleonHideBattleUIEvent hides the same four but leaves exploration alone.
		_BattleFishHealth.SetActive( false );
		_BattleDeck.SetActive( false );
		_RodEquipment.SetActive( false );
		_FishingReel.SetActive( false );
		_UIExploration.SetActive( true );
	}
	
	private void HandleonUpdateEnterBattleModeEvent ()
	{
		_BattleFishHealth.SetActive( true );
		_BattleDeck.SetActive( true );
		_RodEquipment.SetActive( true );
		_FishingReel.SetActive( true );
		_UIExploration.SetActive( false );
		// The reel is loaded only after _FishingReel has been activated again, the same order
		// HandleonShowBattleUIEvent uses.
		_reelBase.LoadReel();
		
	}
	
	private void HandleonHideBattleUIEvent ()
	{
		_BattleFishHealth.SetActive( false );
		_BattleDeck.SetActive( false );
		_RodEquipment.SetActive( false );
		_FishingReel.SetActive( false );
	}
	
	private void HandleonShowBattleUIEvent ()
	{
		_BattleFishHealth.SetActive( true );
		_RodEquipment.SetActive( true );
		_BattleDeck.SetActive( true );
		_FishingReel.SetActive( true );
		
		_reelBase.LoadReel();
	}
	
	private void HandleonHideExplorationUIEvent ()
	{
		_UIExploration.SetActive( false );
	}
	
	private void HandleonShowExplorationUIEvent ()
	{
		_UIExploration.SetActive( true );
		// The target panel's local y depends on the last dashboard or exploration call: -3 after
		// either is shown, -2.3 after the dashboard is hidden. Hiding exploration leaves it where
		// it is.
		Vector3 result = _targetQuest.transform.localPosition;
		result.y = -3f;
		_targetQuest.transform.localPosition = result;
	}
	
	private void HandleonHideDashBoardUIEvent ()
	{
		_UIDashBoard.SetActive( false );
		
		Vector3 result = _targetQuest.transform.localPosition;
		result.y = -2.3f;
		_targetQuest.transform.localPosition = result;
	}
	
	private void HandleonShowDashBoardUIEvent ()
	{
		_UIDashBoard.SetActive( true );
		
		Vector3 result = _targetQuest.transform.localPosition;
		result.y = -3f;
		_targetQuest.transform.localPosition = result;
	}
	
	private void HandleonHideTensionWarningEvent ()
	{
		_tensionLossWarning.SetActive( false );
		_tensionBreakWarning.SetActive( false );
		_tensionWarning.SetActive( false );
	}
	
	private void HandleonShowTensionWarningEvent (float scale)
	{
		_tensionWarning.SetActive( true );
		// A negative scale shows the loss warning; zero or positive shows the break warning. The
		// other sub-warning is not switched off here, only by HandleonHideTensionWarningEvent,
		// which clears all three.
		if(scale < 0){
			_tensionLossWarning.SetActive( true );
		} else {
			_tensionBreakWarning.SetActive( true );
		}
		
	}
	
	private void HandleonUpdateFuelTimerEvent (string text)
	{
		_textFuelTimer.text = text;
		// tk2d text meshes rebuild only after Commit, which is why every text change in this class
		// is followed by one.
		_textFuelTimer.Commit();
	}
	
	public void HideUI(){
		// Calls the handlers directly, so only this HUD changes and other listeners of the
		// dashboard events are not told.
		HandleonHideDashBoardUIEvent();
		HandleonHideExplorationUIEvent();
	}
	
	public void ShowUI(){
		HandleonShowDashBoardUIEvent();
		HandleonShowExplorationUIEvent();
	}
	
	private void HandleonUpdateUIEvent ( UIManager.UIType uiType )
	{
		// LEVEL, EXPERIECE and STAMINA are accepted but change nothing here. UIINGAME refreshes
		// everything, and the remaining types refresh one counter each.
		switch(uiType){
				
		case UIManager.UIType.LEVEL:
			break;
				
		case UIManager.UIType.EXPERIECE:
			break;
				
		case UIManager.UIType.STAMINA:
			break;
				
		case UIManager.UIType.UIINGAME:
			UpdateUiStats();
			break;
				
		case UIManager.UIType.FUEL:
			_textFuel.text = "" + PlayerProgressionData.Instance.Playerfuel;
			// Punches the fuel icon to 1.5 times its scale for 0.3 seconds as feedback.
			iTween.PunchScale(_imageFuel, iTween.Hash("x",1.5f,"y",1.5f,"time",0.3f));
			_textFuel.Commit();
			break;
				
		case UIManager.UIType.GOLD:
			_txtGold.text = "" + PlayerProgressionData.Instance.PlayerGold;
			_txtGold.Commit();
			break;
				
		case UIManager.UIType.PEARL:
			_txtPearl.text = "" + PlayerProgressionData.Instance.PlayerPearl;
			_txtPearl.Commit();
			break;
				
		}
		
	}
	
	private void UpdateUiStats(){
		
		_txtGold.text = "" + PlayerProgressionData.Instance.PlayerGold;
		_txtPearl.text = "" + PlayerProgressionData.Instance.PlayerPearl;
		_textFuel.text = "" + PlayerProgressionData.Instance.Playerfuel;
		// The fuel timer text is reset to a fixed 5:00 until the next HandleonUpdateFuelTimerEvent
		// supplies a value.
		_textFuelTimer.text = "5:00";
		_textLevel.text = "" + PlayerProgressionData.Instance.PlayerLevel;
		
		_txtGold.Commit();
		_txtPearl.Commit();
		_textFuel.Commit();
		_textFuelTimer.Commit();
		_textLevel.Commit();
		
		// A full refresh also returns the panels to the exploration layout: scroll menu off and
		// all four battle panels hidden.
		_UIExploration.SetActive(true);
		_ScrollMenu.SetActive( false );
		
		_BattleFishHealth.SetActive( false );
		_RodEquipment.SetActive( false );
		_BattleDeck.SetActive( false );
		_FishingReel.SetActive( false );
	}
	
	void LateUpdate(){
		
		switch(GameController._currentGameScene){
				
		case GameController.GameScene.OceanInGame:		
			
			float yPosition = CameraFollowClass.Instance._camera.transform.position.y;
			
			float min = -500f;
			float percentage = ((float)( yPosition ) / min );
			
			break;
		}
	}
	
	void ReelOnTouchDown(){
	}
	
	void HideArrowButton(){
		if(_isMenuShowed){
			// Snaps to the open height first so the tween always starts from the same place, then
			// bounces up to 4.69 over one second.
			_ScrollMenu.transform.localPosition = new Vector3( _ScrollMenu.transform.localPosition.x, 0.213966f, _ScrollMenu.transform.localPosition.z );
			iTween.MoveTo(_ScrollMenu ,iTween.Hash("y", 4.69f, "islocal", true, "ease", iTween.EaseType.easeOutBounce,"time", 1)); 
			_isMenuShowed = false;
		}
	}
	
	void ArrowButtonOnCLick(){
		// The switch sound plays on every click, even in scenes where the menu does not move.
		AudioManager.PlaySound("sfxSwitch");
		// The menu toggles only in Town, Town_Aquarium and OceanInGame.
		if(GameController._currentGameScene == GameController.GameScene.Town || GameController._currentGameScene == GameController.GameScene.Town_Aquarium || GameController._currentGameScene == GameController.GameScene.OceanInGame ){
			if(_isMenuShowed){
				_ScrollMenu.transform.localPosition = new Vector3( _ScrollMenu.transform.localPosition.x, 0.213966f, _ScrollMenu.transform.localPosition.z );
				iTween.MoveTo(_ScrollMenu ,iTween.Hash("y", 4.69f, "islocal", true, "ease", iTween.EaseType.easeOutBounce,"time", 1)); 
				_isMenuShowed = false;
			} else {
				_isMenuShowed = true;
				// Opening places the menu at the parked height, activates it, then drops it to
				// 0.213966 with an ease-in bounce over one second.
				_ScrollMenu.transform.localPosition = new Vector3( _ScrollMenu.transform.localPosition.x, 4.69f, _ScrollMenu.transform.localPosition.z );
				_ScrollMenu.SetActive( true );
				iTween.MoveTo(_ScrollMenu ,iTween.Hash("y", 0.213966f, "islocal", true, "ease", iTween.EaseType.easeInBounce,"time", 1)); 
			}
		} 
		
	}
	
	public void ActivateDebugMode(){
		EventManager.ShowDebugStateManagerMethod();
	}
	
	public void SettingButtonOnClick(){
		
		// Neither settings nor pause can be opened from Pause, the settings menu itself or the
		// result screen.
		if(GameController._currentGameScene == GameController.GameScene.Pause || GameController._currentGameScene == GameController.GameScene.Menu_Settings || GameController._currentGameScene == GameController.GameScene.OceanNewResult){
			return;
		}
		
		// In the Town level, settings open only from the plain Town scene. In the Ocean level, the
		// button requests Pause from any scene not excluded above. Other levels do nothing.
		if(Application.loadedLevelName == "Town"){
			if(GameController._currentGameScene != GameController.GameScene.Town){
				return;
			}
	
			EventManager.ChangeGameSceneMethod( GameController.GameScene.Menu_Settings );
		}
		if(Application.loadedLevelName == "Ocean"){
			EventManager.ChangeGameSceneMethod( GameController.GameScene.Pause );
		}
	}
	
	void ResetButtonOnClick(){
		// Wipes progress: boat upgrades are reset first, then the ES2 default folder and all
		// PlayerPrefs are deleted.
		AudioManager.PlaySound("sfxConfirm");
		BoatInventory.Instance.ResetBoatUpgrade();
		ES2.DeleteDefaultFolder();	
		PlayerPrefs.DeleteAll();
	}
	
	void GoFishingOnClick(){
	}
	
	void StaminaShopMenuClick(){
		EventManager.ChangeGameSceneMethod( GameController.GameScene.Menu_Stamina );
	}
	
	void CoinShopMenuClick(){
		EventManager.ChangeGameSceneMethod( GameController.GameScene.Menu_Gold );
	}
	
	void PearlShopMenuClick(){
		EventManager.ChangeGameSceneMethod( GameController.GameScene.Menu_Pearl );
	}
	
	void SailButtonOnClick(){
		// In Town this opens fishing-site selection. In OceanInGame it makes the container visible
		// and asks GameController to judge the result. Other scenes ignore it.
		switch( GameController._currentGameScene){
				
		case GameController.GameScene.Town:
				AudioManager.PlaySound( "sfxSwitch" );
				EventManager.ChangeGameSceneMethod( GameController.GameScene.Menu_FishingSite );
				break;
			
		case GameController.GameScene.OceanInGame:
			
				_container.SetActive( true );
			
				AudioManager.PlaySound("sfxConfirm");
			
				GameController.Instance.CheckGameResult();
				break;
				
		}
			
	}
	
	public void ShowBackToTownButton(){
		// Outside the Town level this raises the back-to-town popup; in Town nothing happens.
		if(Application.loadedLevelName != "Town"){
			EventManager.PopUpEventActionMethod( EventManager.EVENT_POPUP.BACK_TO_TOWN_HOME_BUTTON );
		}
	}
	
	public void InventoryButtonClick(){
		
		// The equipment menu opens only from Town, OceanBegin or RealTimeEvent.
		if(GameController._currentGameScene == GameController.GameScene.Town || GameController._currentGameScene == GameController.GameScene.OceanBegin || GameController._currentGameScene == GameController.GameScene.RealTimeEvent ){
			AudioManager.PlaySound("sfxSwitch");
			EventManager.ChangeGameSceneMethod( GameController.GameScene.Menu_Equipment );
		}
	}
	
	void AddGold(){
		// Adds 1000 gold, then refreshes only the gold text. AddPearl does the same for pearls.
		PlayerProgressionData.Instance.AddPlayerGold(1000,"Ini cheat lhoo");
		EventManager.UpdateUIMethod( UIManager.UIType.GOLD );
	}
	
	void AddPearl(){
		PlayerProgressionData.Instance.AddPlayerPearl(1000,"Cheat pearl");
		EventManager.UpdateUIMethod( UIManager.UIType.PEARL );
	}
	
	/// <summary>
	/// Called every frame from Update. Only the four listed modes tick, and only in OceanInGame,
	/// OceanBegin or OceanBattle, so pause and menu scenes freeze the clock.
	/// </summary>
	void UpdateSesionTime(){
		
		if(_isGameSessionIsOver){
			return;
		}
		
		switch(GameController._currentFishingMode){
				
		case GameController.FISHING_MODE.FISHING_W_TIME:
		case GameController.FISHING_MODE.FISHING_W_TIME_BAIT:
		case GameController.FISHING_MODE.FISHING_FREE_MODE:
		case GameController.FISHING_MODE.FISHING_DORTEVAN_COMPETITION_MODE:
			if(GameController._currentGameScene == GameController.GameScene.OceanInGame || GameController._currentGameScene == GameController.GameScene.OceanBegin || GameController._currentGameScene == GameController.GameScene.OceanBattle){
				
				// While _tTime is under 1, it and _gameTime advance at the same rate, so the clock
				// reads about 0:00 when _tTime reaches 1. Example: _gameTime 125.7 gives minutes 2
				// and seconds floor(125.7 - 120) = 5, shown as 2:05.
				if(_tTime < 1f){
					
					_tTime += (1f/_sessionTime) * Time.deltaTime;
					_gameTime = Mathf.Max(_gameTime - 1f * Time.deltaTime, 0f);
					int minutes =  Mathf.FloorToInt(_gameTime / 60F);
					int seconds =  Mathf.FloorToInt(_gameTime - minutes * 60);
					string niceTime =  string.Format("{0:0}:{1:00}", minutes, seconds);
					
					_timeText.text = niceTime;
					_timeText.Commit();
					
					// If time runs out while still waiting at OceanBegin, the session ends on the
					// same frame.
					if(_tTime >= 1f && GameController._currentGameScene == GameController.GameScene.OceanBegin){
						GameController.Instance.CheckGameResult();
						
						_gameTime = 0;
						_isGameSessionIsOver = true;
						_tTime = 1;
					}
					
				} else {
					// Once _tTime has reached 1, the result is requested on the next ticking frame
					// outside battle. During OceanBattle it keeps waiting until the scene changes.
					if(GameController._currentGameScene != GameController.GameScene.OceanBattle){
						GameController.Instance.CheckGameResult();
						_isGameSessionIsOver = true;
						
						_timeText.text = "00:00";
						_timeText.Commit();
					}
					
				}
			}			
			
			if(GameController._currentGameScene == GameController.GameScene.OceanBegin && _tTime >= 1f){
				_tTime = 1f;
				_gameTime = 0;
				GameController.Instance.CheckGameResult();
				_isGameSessionIsOver = true;
			}
			
			break;
			
		}
		
	}
	
	/// <summary>
	/// Forwards quest states 0, 1 and 2 unchanged to the final result display; any other value is
	/// ignored.
	/// </summary>
	private void HandleonChangeInGameQuestStatsEvent( int stats ){
		switch(stats){
				
		case 0:
			EventManager.ShowFinalFishingResultMethod( 0 );
			break;
		case 1: 
			EventManager.ShowFinalFishingResultMethod( 1 );
			break;
		case 2:
			EventManager.ShowFinalFishingResultMethod( 2 );
			break;
		}
	}
	
	private void ShowTapToStartFishing(){
		_startButton.SetActive( true );
	}
	
	private void HideTapToStartFishing(){
		_startButton.SetActive( false );
	}
	
	public void TapToStartFishing(){
		
		// Ignored unless the scene is OceanBegin and input is enabled.
		if(GameController._currentGameScene != GameController.GameScene.OceanBegin){
			return;
		}
		
		if(GameController._isInputEnable == false){
			return;
		}
		
		// The dashboard, quick menu, start button and quest panel go away at once and the cast
		// animation starts. The rest waits in PerformStartFishing.
		EventManager.HideDashBoardUIMethod();

		AudioManager.PlaySound("sfxConfirmation");
		
		EventManager.HideInGameQuickMenuMethod();

		HideTapToStartFishing();
		
		EventManager.HideInGameQuestUIMethod();
		EventManager.ChangeLucasAnimationMethod("swing_reel");
		StartCoroutine(PerformStartFishing());
		
	}
	
	private IEnumerator PerformStartFishing(){

		// One second after the tap, the flash and focus-line effects run and the bait-throw action
		// is raised.
		yield return new WaitForSeconds(1);
		
		EventManager.StartQuickFlashEffectMethod(0);
		EventManager.PlayLucasInActionMethod();
		EventManager.StartFocusLineEffectMethod();
		
		EventManager.UserEventActionMethod( EventManager.EVENT_ACTION.TROW_BAIT );
		
		// Boss music plays when the location is 9 or more and the site 6 or more, or when the
		// event progression state is exactly 4. Otherwise the ocean map theme plays. Example:
		// location 9, site 5, state 0 gives the ocean theme.
		if(PlayerProgressionData.Instance._currentLocation >= 9 && PlayerProgressionData.Instance._currentSite >= 6){
			AudioManager.PlayMusic("msxBoss");
		} 
		else if(PlayerProgressionData.Instance.EventProgressionState == 4){
			AudioManager.PlayMusic("msxBoss");
		} else {
			AudioManager.PlayMusic("msxOceanMap");
		}
		
	} 
	
	private void SetupFishingMode(){
		
		// A quest id above zero takes the quest type and fishing mode from the quest data, cast
		// from its ints. Zero or less means free fishing.
		int current_quest = QuestGenerator.Instance.CurrentQuest;
		if(current_quest > 0){
			MainQuestModel.MainQuestClass qs = MainQuestModel.Instance.GetQuest(current_quest);
			GameController._currentQuestType = (GameController.QUEST_TYPE)qs._questType; 
			GameController._currentFishingMode = (GameController.FISHING_MODE)qs._fishingMode;
		} else {
			GameController._currentQuestType = GameController.QUEST_TYPE.FREE_FISING;
			GameController._currentFishingMode = GameController.FISHING_MODE.FISHING_FREE_MODE;
		}
		
		// Event fields are refreshed from saved data before the mode is applied.
		LoadEvent();
		
		//NOTE : force WWF hotfix
		if(_isWWFEvent){
			PlayerProgressionData.Instance.EventProgressionState = 99;
			PlayerProgressionData.Instance.EventProgressionComplete = 99;
			GameController._currentQuestType = GameController.QUEST_TYPE.FREE_FISING;
			GameController._currentFishingMode = GameController.FISHING_MODE.FISHING_DORTEVAN_COMPETITION_MODE;
		}
		
		// Applies the chosen mode's timer, bait and icons.
		SetFishingMode();
		
	}
	
	private void LoadEvent(){
		// A missing key defaults the flag to true. A saved time replaces _WWFEventTime; otherwise
		// it keeps its current value.
		if(ES2.Exists("Save_WWFEvent")){
			_isWWFEvent = ES2.Load<bool>("Save_WWFEvent");
		} else {
			_isWWFEvent = true;
		}
		
		if( ES2.Exists("Save_WWFEventTime") ) {
			_WWFEventTime = ES2.Load<float>("Save_WWFEventTime");
		}
		
		//NOTE : This is force to OFF WWFEvent
		_isWWFEvent = false;
	}
	
	/// <summary>
	/// Whatever is passed, the flag is saved as false under Save_WWFEvent and timeEvent is saved
	/// under Save_WWFEventTime, so the next LoadEvent reads that time.
	/// </summary>
	public void SetWWFEvent( bool value , float timeEvent ){
		if(ES2.Exists("Save_WWFEvent")){
			_isWWFEvent = ES2.Load<bool>("Save_WWFEvent");
		}
		
		if( ES2.Exists("Save_WWFEventTime") ) {
			_WWFEventTime = ES2.Load<float>("Save_WWFEventTime");
		}
		
		_isWWFEvent = value;
		_WWFEventTime = timeEvent;
		
		//NOTE : force to off wwf event
		_isWWFEvent = false;
		
		ES2.Save<bool>(_isWWFEvent, "Save_WWFEvent");
		ES2.Save<float>(_WWFEventTime, "Save_WWFEventTime");
	}
	
	public void UpdateQuestFishAmount( int amount ){
		_TargetfishAmouth = amount;
		// Negative amounts are shown as 0; for example, -2 becomes 0.
		if(_TargetfishAmouth <= 0 ){
			_TargetfishAmouth = 0;
		}
		_textTarget.text = "" + _TargetfishAmouth;
		_textTarget.Commit();
	}
	
	/// <summary>
	/// Competition mode: 99 bait that UseBait never spends, the bait text hidden behind the
	/// infinite-bait icon, and a timed session from _WWFEventTime.
	/// </summary>
	private void SetWWFFishingCompetitionMode(){
		
		_bait = 99;
		_gameTime = _sessionTime = _WWFEventTime *  60; 
		
		int minutes =  Mathf.FloorToInt(_sessionTime / 60F);
		int seconds =  Mathf.FloorToInt(_sessionTime - minutes * 60);
		
		_targetTime.SetActive( true );
		_targetTimeInfinity.SetActive( false );
		_targetBait.SetActive( false );
		_targetBaitInfinity.SetActive( true );

		_baitText.enabled = false;
		
		string niceTime =  string.Format("{0:0}:{1:00}", minutes, seconds);
		_timeText.text = niceTime;
		_timeText.Commit();
	}
	
	private void SetFreeFishingMode(){
		
		// Free mode: 600 seconds, shown as 10:00, and 5 bait. Both are counted down.
		_gameTime = _sessionTime = 600f; 
		_bait = 5;
		
		int minutes =  Mathf.FloorToInt(_sessionTime / 60F);
		int seconds =  Mathf.FloorToInt(_sessionTime - minutes * 60);
		
		string niceTime =  string.Format("{0:0}:{1:00}", minutes, seconds);
		_timeText.text = niceTime;
		_timeText.Commit();
		_baitText.text = "" + _bait;
		_baitText.Commit();
		
		_targetTime.SetActive( true );
		_targetTimeInfinity.SetActive( false );
		_targetBait.SetActive( true );
		_targetBaitInfinity.SetActive( false );
	}
	
	private void SetFishingWBaitTime(){
		
		int current_quest = QuestGenerator.Instance.CurrentQuest;
		MainQuestModel.MainQuestClass qs = MainQuestModel.Instance.GetQuest(current_quest);
		
		// Quest duration is in minutes: a _timeDuration of 3 gives 180 seconds and the clock shows
		// 3:00. Bait comes from the quest and is spent by UseBait.
		_gameTime = _sessionTime = qs._timeDuration*60;
		_bait = qs._baitCount;
		
		int minutes =  Mathf.FloorToInt(_sessionTime / 60F);
		int seconds =  Mathf.FloorToInt(_sessionTime - minutes * 60);
		
		_targetTime.SetActive( true );
		_targetTimeInfinity.SetActive( false );
		_targetBait.SetActive( true );
		_targetBaitInfinity.SetActive( false );
		
		string niceTime =  string.Format("{0:0}:{1:00}", minutes, seconds);
		_timeText.text = niceTime;
		_timeText.Commit();
		_baitText.text = "" + _bait;
		_baitText.Commit();
	}
	
	private void SetFishingInfBaitTime(){
		int current_quest = QuestGenerator.Instance.CurrentQuest;
		MainQuestModel.MainQuestClass qs = MainQuestModel.Instance.GetQuest(current_quest);
		
		// Nothing runs out in this mode. UpdateSesionTime skips it, so 9999 is never counted down,
		// and the 99 bait is never spent. _sessionTime and the time and bait texts keep their
		// previous values.
		_gameTime = 9999;
		_bait = 99;
		
		_targetTime.SetActive( false );
		_targetTimeInfinity.SetActive( true );
		_targetBait.SetActive( false );
		_targetBaitInfinity.SetActive( true );
	}
	
	private void SetFishingWBait(){
		int current_quest = QuestGenerator.Instance.CurrentQuest;
		MainQuestModel.MainQuestClass qs = MainQuestModel.Instance.GetQuest(current_quest);
		
		// Bait-only mode: the clock shows the infinity icon and never ticks, while the quest's
		// bait count is shown and spent.
		_gameTime = 9999;
		_bait = qs._baitCount;
		
		_targetTime.SetActive( false );
		_targetTimeInfinity.SetActive( true );
		_targetBait.SetActive( true );
		_targetBaitInfinity.SetActive( false );
		_baitText.text = "" + _bait;
		_baitText.Commit();
	}
	
	private void SetFishingWTime(){
		
		int current_quest = QuestGenerator.Instance.CurrentQuest;
		MainQuestModel.MainQuestClass qs = MainQuestModel.Instance.GetQuest(current_quest);
		
		// Time-only mode: bait is fixed at 99 and not spent, and the duration comes from the quest
		// in minutes, as in SetFishingWBaitTime.
		_bait = 99;
		_gameTime = _sessionTime = qs._timeDuration*60;
		
		int minutes =  Mathf.FloorToInt(_sessionTime / 60F);
		int seconds =  Mathf.FloorToInt(_sessionTime - minutes * 60);
		
		_targetTime.SetActive( true );
		_targetTimeInfinity.SetActive( false );
		_targetBait.SetActive( false );
		_targetBaitInfinity.SetActive( true );
		
		string niceTime =  string.Format("{0:0}:{1:00}", minutes, seconds);
		_timeText.text = niceTime;
		_timeText.Commit();
	}
	
	private void SetFishingMode(){
		
		// A mode not listed here leaves the previous timer, bait and icons as they were.
		switch( GameController._currentFishingMode ){
				
		case GameController.FISHING_MODE.FISHING_INF_BAIT_TIME:
			SetFishingInfBaitTime();
			break;
			
		case GameController.FISHING_MODE.FISHING_W_BAIT:
			SetFishingWBait();
			break;
			
		case GameController.FISHING_MODE.FISHING_W_TIME:
			SetFishingWTime();
			break;
			
		case GameController.FISHING_MODE.FISHING_W_TIME_BAIT:
			SetFishingWBaitTime();
			break;
			
		case GameController.FISHING_MODE.FISHING_FREE_MODE:
			SetFreeFishingMode();
			break;
			
		case GameController.FISHING_MODE.FISHING_DORTEVAN_COMPETITION_MODE:
			SetWWFFishingCompetitionMode();
			break;
			
		}
	}
	

	
	public void HideTapToStart(){
		_tapToStartButton.SetActive(false);
	}
	
	/// <summary>
	/// Quest type 0 means any fish: the any-fish icon shows and the sprite and name are hidden. Any
	/// other type shows one fish: fishId 3 with sub 2 loads the sprite path ending in 3-2 and the
	/// name from FishModel.
	/// </summary>
	private void SetQuestType( int questType, int fishId, int fishSubId ){
		switch( questType ){
				
			case 0:
				_anyFish.SetActive( true );
				spriteParent.GetComponent<Renderer>().enabled = false;
				_textTargetFishName.enabled = false;
				_textTargetFishName.text = "";
				_textTargetFishName.Commit();
				break;			
				
			default:
				spriteParent.GetComponent<Renderer>().enabled = true;
				_anyFish.SetActive( false );
				_textTargetFishName.enabled = true;
				spriteParent.sprite = Resources.Load<Sprite>( "Assets/Textures/Fish/" + fishId +"-"+ fishSubId );
				_textTargetFishName.text = FishModel.Instance.GetFishSubData(fishId,fishSubId).subName;
				_textTargetFishName.Commit();
				break;
		
		}
		
	}
	
	private void SetUpTarget(){
		
		Debug.Log ("SetUpTarget 00000000000000000000000000");
		
		// With a quest, the target count and fish display come from its data. Without one, the
		// panel shows any fish and the count text is left unchanged.
		if(QuestGenerator.Instance.CurrentQuest > 0){
			MainQuestModel.MainQuestClass qs = MainQuestModel.Instance.GetQuest(QuestGenerator.Instance.CurrentQuest);
			
			if(qs._questId == 0){
				Debug.Log ("qs._questType = " + qs._questType);
			}
			
			Debug.Log ("qs._fishingMode = " + qs._fishingMode);
			Debug.Log ("_TargetfishAmouth = " + qs._fishAmount);
			
			_TargetfishAmouth = qs._fishAmount;
			
			SetQuestType( qs._questType, qs._fishId, qs._fishSubId );
			
			_textTarget.text = "" + qs._fishAmount;
			_textTarget.Commit();
		} else {
			
			_textTargetFishName.enabled = false;
			_textTargetFishName.text = "";
			_textTargetFishName.Commit();
			
			_anyFish.SetActive( true );
			spriteParent.GetComponent<Renderer>().enabled = false;
		}
		
	
	}
	
	public void CheckQuest(){
		
		// Rebuilds the fishing setup from the current quest: mode, timer and bait first, then the
		// target panel, then the start button.
		_tapToStartButton.SetActive(true);
		
		SetupFishingMode();
		SetUpTarget();
		ShowTapToStartFishing();

	}
	
	public void ResetBait(){
		// Refills to 5, the free-mode count, whatever the current mode.
		_bait = 5;
		_baitText.text = "" + _bait;
		_baitText.Commit();
	}
	
	public void UseBait(){
		// Only bait-limited modes spend bait; in the 99-bait modes the count stays as set.
		switch( GameController._currentFishingMode ){
		
		case GameController.FISHING_MODE.FISHING_W_BAIT:
		case GameController.FISHING_MODE.FISHING_W_TIME_BAIT:
		case GameController.FISHING_MODE.FISHING_FREE_MODE:
			_bait--;
			_baitText.text = "" + _bait;			
			_baitText.Commit();
			break;
		}
	}
	
	/// <summary>
	/// Adds one bait in every mode and refreshes the text.
	/// </summary>
	public void AddBait(){
		_bait++;
		_baitText.text = "" + _bait;
		_baitText.Commit();
	}
	
	private void AddFishDebugMode(){
		// Achievement
        AchievementManager.Instance.UpdateAchievement(0, 1);
		
		
		// Chooses which fish to add. For a quest with a fish list, the fixed fish is used when
		// _fishId is above zero, otherwise a random list entry. With no quest, or a list of "-",
		// FishManager supplies a random fish as an id and sub id pair.
		int current_quest = QuestGenerator.Instance.CurrentQuest;
		int fish_id = 1;
		int sub_fish_id = 1;
		
		if(current_quest > 0){
			MainQuestModel.MainQuestClass qs = MainQuestModel.Instance.GetQuest(current_quest);
			
			if( qs._fishList.Trim() != "-" ){
				// The list holds comma-separated id-sub entries: from "12-3,7-1", picking index 1
				// gives fish 7, sub 1.
				List<string> souFishes = qs._fishList.Split(',').ToList<string>();

				if(qs._fishId > 0){
					fish_id = qs._fishId;
					sub_fish_id = qs._fishSubId;
				} else {
					int randomIndex = Random.Range( 0 , souFishes.Count );
					List<string> souFish = souFishes[randomIndex].Split('-').ToList<string>();
					
					fish_id = int.Parse(souFish[0]);
					sub_fish_id = int.Parse(souFish[1]);
				}

			} else {
				List<int> souFish = FishManager.Instance.GetRandomFish();
				
				fish_id = souFish[0];
				sub_fish_id = souFish[1];
			}
		} else {
			
			List<int> souFish = FishManager.Instance.GetRandomFish();
			
			fish_id = souFish[0];
			sub_fish_id = souFish[1];
		}
		

		
		int i = 0;
		FishModel.FishSubStructure qs2 = FishModel.Instance.GetFishSubData(fish_id,sub_fish_id);
		
		// Weight, gold and experience come from the level data for FishManager's average fish
		// level, not from the chosen fish.
		FishModel.FishLevel fishLevelData = FishModel.Instance.GetFishLevelData(FishManager.Instance._avgFishLevel);
		
		float _weight = Random.Range( fishLevelData._minWeight , fishLevelData._maxWeight );
		
		// With i fixed at 0, the multiplier is just the level's gold: 10 gold gives 10 + 0/10 =
		// 10. The same holds for experience.
		float _LevelMultipler = (fishLevelData._gold + (fishLevelData._gold * i) / 10f);
		
		float _LevelMultipler2 = (fishLevelData._experience + (fishLevelData._experience* i) / 10f);
		
		float _gold = Mathf.Round(_LevelMultipler);
		float _exp = Mathf.Round(_LevelMultipler2);
		
		// Boosters apply after rounding, and the boosted experience, rounded to an int, is
		// credited to the equipped rod.
		CheckFishingBooster( ref _gold, ref _exp, ref _weight );
		
		PlayerStatusData.Instance.AddPlayerFish(fish_id, sub_fish_id, _weight, _gold, i, _exp);
		RodUsageManager.Instance.AddRodUsage( InventoryRodData.Instance.GetEquippedData().inventId, Mathf.RoundToInt( _exp ) );
		AudioManager.PlaySound("sfxCatchTransition");
		
	}
	
	/// <summary>
	/// Applies each equipped booster in list order, each multiplying by 1.2 and rounding: gold 13
	/// becomes 16, and a second gold booster entry takes it to 19. A rare booster scales weight and
	/// also rounds it to a whole number, so 2.7 becomes 3.
	/// </summary>
	private void CheckFishingBooster( ref float gold, ref float exp, ref float weight ){
		List<int> _equippedItem = InventoryItemsData.Instance.equippedItems;
		for (int i = 0; i < _equippedItem.Count; i++)
		{
			switch ((InventoryItemsData.BOOSTER_ITEM)_equippedItem[i])
			{
				case InventoryItemsData.BOOSTER_ITEM.GOLD_BOOSTER:
					gold = Mathf.Round( gold * 1.2f );
					break;
				case InventoryItemsData.BOOSTER_ITEM.EXP_BOOSTER:
					exp = Mathf.Round( exp * 1.2f );
					break;
				case InventoryItemsData.BOOSTER_ITEM.RARE_BOOSTER:
					weight = Mathf.Round( weight * 1.2f );
					break;

			}
		}

	}

	
	void Update(){
		
		// The session clock ticks first each frame, before any key handling.
		UpdateSesionTime();
		
		// B spends one bait in any mode and asks for a result check. M adds a fish through
		// AddFishDebugMode and does the same.
		if(Input.GetKeyDown(KeyCode.B)){
			_bait--;
			_baitText.text = "" + _bait;
			_baitText.Commit();
			GameController.Instance.CheckGameResult();
		}
		
		if(Input.GetKeyDown(KeyCode.M)){
			AddFishDebugMode();
			GameController.Instance.CheckGameResult();
		}
		
		// Counts the Escape cooldown down to zero and never below it.
		if(_pauseRestore > 0f){
			_pauseRestore -= 1f * Time.deltaTime;
			
			if(_pauseRestore <= 0f){
				_pauseRestore = 0f;
			}
		}
		
		if(Input.GetKeyDown(KeyCode.Escape)){
			switch( GameController._currentGameScene ){
				
				case GameController.GameScene.OceanBegin:
				case GameController.GameScene.OceanInGame:
				case GameController.GameScene.OceanBattle:
				// While the cooldown is running, the whole Update returns early, not just
				// this switch.
				if(_pauseRestore > 0f){
					return;
				}
				
				EventManager.ChangeGameSceneMethod( GameController.GameScene.Pause );
				// Re-arms the 0.3-second cooldown after each pause request.
				_pauseRestore = 0.3f;
				break;
			}
		}
		
	}
	
}
