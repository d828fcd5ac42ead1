/*
 * Acts as a static publish-subscribe hub. Each notification is a static event paired with a public
 * static raise method, which checks for subscribers and invokes them synchronously on the caller's
 * thread, passing the arguments unchanged. Listeners attach with += and detach with -=. Nothing in
 * between queues, filters or validates anything. Because the events are static, their delegate
 * lists are shared by the whole program and are not cleared when a scene loads. Only
 * ChangeGameSceneMethod does work of its own: it sends an analytics record before notifying
 * listeners.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Declares no instance members, so all state lives in the static event fields. A handler whose
/// object was destroyed stays referenced in those lists until it is removed with -=.
/// </summary>
public class EventManager
{
    /// <summary>
    /// Delivered through PopUpEventActionMethod. The explicit numbers fix each name's integer, so a
    /// new entry should take 3 rather than renumber the existing ones.
    /// </summary>
    public enum EVENT_POPUP{
        EXIT_GAME = 0,
        BACK_TO_TOWN_HOME_BUTTON = 1,
        BACK_TO_TOWN_COMPLETE_QUEST = 2,
    }

    /// <summary>
    /// Power-up ids for ActivatePowerUpMethod and DeactivatePowerUpMethod.
    /// </summary>
    public class Powerup {
        /// <summary>
        /// A const is copied into each call site at compile time, so code built against it keeps
        /// the old value until recompiled. Listeners receive 2 through the power-up events with no
        /// checks.
        /// </summary>
        public const int Force = 2;
    }

    /// <summary>
    /// Values run from 0 to 36 with no gaps or duplicates. In this class they reach listeners only
    /// through UserEventActionMethod.
    /// </summary>
    public enum EVENT_ACTION{
        /// <summary>
        /// NONE is the enum's default value, so an uninitialized EVENT_ACTION field or a cast of 0
        /// reads as NONE.
        /// </summary>
        NONE = 0,
        BOAT_ARRIVE = 1,
        TROW_BAIT = 2,
        BAIT_ON_WATER = 3,
        FISH_HOOKED = 4,

        START_BATTLE = 5,
        END_BATTLE = 6,
        ENTER_BREAK_ZONE = 7,
        ENTER_LOSS_ZONE = 8,
        ENTER_SAFE_ZONE = 9,

        ENTER_TENSION_RING = 10,
        EXIT_TENSION_RING_RED = 11,
        EXIT_TENSION_RING_BLUE = 12,

        ON_REEL_DOWN = 13,
        ON_REEL_UP = 14,
        FISH_CATCHED = 15,

        START_QTA = 16,
        END_QTA = 17,

        ENTER_SHOP_MENU = 18,
        FISH_FATIQUE = 19,

        CRITICAL_HIT = 20,
        FINAL_RESULT_SCREEN_APPEAR = 21,
        PLAYER_LEVELUP = 22,
        ROD_LEVELUP = 23,

        START_BATTLE_TRANSITION = 24,

        BAHAMUT_APPEARS = 25,
        BAHAMUT_REACH_TARGET = 26,

        LOADING_FINISH = 27,

        BAHAMUT_RELEASED = 28,

        PULL_ROD = 29,
        FISH_DAMAGED = 30,
        FISH_HP_UNDER_50 = 31,
        FISH_ANGRY = 32,
        ROD_DAMAGED = 33,
        ROD_BREAK = 34,

        BOAT_AFTER_RESULT = 35,

        /// <summary>
        /// This is the highest value; appending 37 after it keeps every existing number unchanged.
        /// </summary>
        BAHAMUT_LOC1_ENDING = 36,
    }

    #region Game Scene Event
    public delegate void ChangeGameScene (GameController.GameScene gameScene);
    /// <summary>
    /// The event keyword lets code outside EventManager only add or remove handlers. Raising this
    /// event, like every event here, must go through its static method.
    /// </summary>
    public static event ChangeGameScene onChangeGameSceneEvent;
    /// <summary>
    /// Application.loadedLevelName is the level loaded at the moment of the call, not gameScene. So
    /// a change made while Town is loaded is reported to analytics, a change made from any other
    /// level is not, and listeners are notified in both cases.
    /// </summary>
    public static void ChangeGameSceneMethod (GameController.GameScene gameScene)
    {
        // send to analytics
        if (Application.loadedLevelName == "Town") {
            // The payload has one entry, key "Scene_name", holding the gameScene enum boxed as an
            // object. This call runs before the event is raised, so if it throws, no listener
            // hears of the scene change.
            AnalyticsEventManager.Instance.SendAnalytics ("Feature_Scene",new Dictionary<string, object>{{"Scene_name",gameScene}});
        }
        // Handlers run in the order they were added, and a handler added twice runs twice. An
        // exception in one handler skips the rest and propagates to the caller.
        if (onChangeGameSceneEvent != null) {
            onChangeGameSceneEvent (gameScene);

        }
    }
    #endregion

    #region Battle Scene Event
    public delegate void ShowBattleUI ();
    public static event ShowBattleUI onShowBattleUIEvent;
    /// <summary>
    /// Every raise method below has this shape. The null check turns raising an event with no
    /// subscribers into a no-op instead of a NullReferenceException.
    /// </summary>
    public static void ShowBattleUIMethod () {
        if (onShowBattleUIEvent != null) {
            onShowBattleUIEvent ();
        }
    }

    public delegate void HideBattleUI ();
    public static event HideBattleUI onHideBattleUIEvent;
    public static void HideBattleUIMethod () {
        if (onHideBattleUIEvent != null) {
            onHideBattleUIEvent ();
        }
    }

    public delegate void ShowExplorationUI ();
    public static event ShowExplorationUI onShowExplorationUIEvent;
    public static void ShowExplorationUIMethod () {
        if (onShowExplorationUIEvent != null) {
            onShowExplorationUIEvent ();
        }
    }

    public delegate void HideExplorationUI ();
    public static event HideExplorationUI onHideExplorationUIEvent;
    public static void HideExplorationUIMethod () {
        if (onHideExplorationUIEvent != null) {
            onHideExplorationUIEvent ();
        }
    }

    public delegate void ShowDashBoardUI ();
    public static event ShowDashBoardUI onShowDashBoardUIEvent;
    public static void ShowDashBoardUIMethod () {
        if (onShowDashBoardUIEvent != null) {
            onShowDashBoardUIEvent ();
        }
    }

    public delegate void HideDashBoardUI ();
    public static event HideDashBoardUI onHideDashBoardUIEvent;
    public static void HideDashBoardUIMethod () {
        if (onHideDashBoardUIEvent != null) {
            onHideDashBoardUIEvent ();
        }
    }

    public delegate void ShowBattleWarning (int type);
    public static event ShowBattleWarning onShowBattleWarningEvent;
    /// <summary>
    /// type is forwarded with no range check, so any int reaches listeners unchanged.
    /// </summary>
    public static void ShowBattleWarningMethod (int type) {
        if (onShowBattleWarningEvent != null) {
            onShowBattleWarningEvent (type);
        }
    }

    public delegate void HideBattleWarning ();
    public static event HideBattleWarning onHideBattleWarningEvent;
    public static void HideBattleWarningMethod () {
        if (onHideBattleWarningEvent != null) {
            onHideBattleWarningEvent ();
        }
    }

    public delegate void ShowBossPhaseHealthBar ();
    public static event ShowBossPhaseHealthBar onShowBossPhaseHealthBarEvent;
    public static void ShowBossPhaseHealthBarMethod () {
        if (onShowBossPhaseHealthBarEvent != null) {
            onShowBossPhaseHealthBarEvent ();
        }
    }

    public delegate void HideBossPhaseHealthBar ();
    public static event HideBossPhaseHealthBar onHideBossPhaseHealthBarEvent;
    public static void HideBossPhaseHealthBarMethod () {
        if (onHideBossPhaseHealthBarEvent != null) {
            onHideBossPhaseHealthBarEvent ();
        }
    }

    public delegate void ForceLoseFish ();
    public static event ForceLoseFish onForceLoseFishEvent;
    public static void ForceLoseFishMethod () {
        if(onForceLoseFishEvent != null)
        {
            onForceLoseFishEvent();
        }
    }

    public delegate void UseStamina (int value);
    public static event UseStamina onUseStaminaEvent;
    /// <summary>
    /// value is passed through as given; zero or negative amounts are not filtered, so handlers see
    /// exactly what the caller sent.
    /// </summary>
    public static void UseStaminaMethod (int value) {
        if(onUseStaminaEvent != null)
        {
            onUseStaminaEvent(value);
        }
    }

    public delegate void UpdateExitBattleMode ();
    public static event UpdateExitBattleMode onUpdateExitBattleModeEvent;
    public static void UpdateExitBattleModeMethod () {
        if (onUpdateExitBattleModeEvent != null) {
            onUpdateExitBattleModeEvent ();
        }
    }

    public delegate void UpdateUI (UIManager.UIType uiType);
    public static event UpdateUI onUpdateUIEvent;
    public static void UpdateUIMethod (UIManager.UIType uiType) {
        if (onUpdateUIEvent != null) {
            onUpdateUIEvent (uiType);
        }
    }

    public delegate void UpdateUIEmoticon (FishManager.FishBehaviour emoticon);
    public static event UpdateUIEmoticon onUpdateUIEmoticonEvent;
    public static void UpdateUIEmoticonMethod (FishManager.FishBehaviour emoticon) {
        if(onUpdateUIEmoticonEvent != null)
        {
            onUpdateUIEmoticonEvent(emoticon);
        }
    }

    public delegate void UpdateEnterBattleMode ();
    public static event UpdateEnterBattleMode onUpdateEnterBattleModeEvent;
    public static void UpdateEnterBattleModeMethod () {
        if (onUpdateEnterBattleModeEvent != null) {
            onUpdateEnterBattleModeEvent ();
        }
    }

    public delegate void ShowTensionWarning (float scale);
    public static event ShowTensionWarning onShowTensionWarningEvent;
    /// <summary>
    /// scale is not clamped here; a value outside whatever range the listeners expect reaches them
    /// as is.
    /// </summary>
    public static void ShowTensionWarningMethod (float scale) {
        if (onShowTensionWarningEvent != null) {
            onShowTensionWarningEvent (scale);
        }
    }

    public delegate void HideTensionWarning ();
    public static event HideTensionWarning onHideTensionWarningEvent;
    public static void HideTensionWarningMethod () {
        if (onHideTensionWarningEvent != null) {
            onHideTensionWarningEvent ();
        }
    }

    public delegate void UpdateUIFuelTimer (string text);
    public static event UpdateUIFuelTimer onUpdateFuelTimerEvent;
    /// <summary>
    /// Listeners receive a finished string rather than a time value, so any formatting is done by
    /// the caller. Null and empty strings pass through.
    /// </summary>
    public static void UpdateFuelTimerMethod (string text) {
        if (onUpdateFuelTimerEvent != null) {
            onUpdateFuelTimerEvent (text);
        }
    }

    public delegate void UpdateUIRodInGameBattle (float pForce, float fForce);
    public static event UpdateUIRodInGameBattle onUpdateUIRodInGameBattleEvent;
    /// <summary>
    /// The first argument here is the first one each handler receives; swapping pForce and fForce
    /// at a call site goes undetected, since both are floats.
    /// </summary>
    public static void UpdateUIRodInGameBattleMethod (float pForce, float fForce) {
        if (onUpdateUIRodInGameBattleEvent != null) {
            onUpdateUIRodInGameBattleEvent (pForce, fForce);
        }
    }

    public delegate void ChangeDepth(int depth);
    public static event ChangeDepth onChangeDepthEvent;
    public static void ChangeDepthMethod(int depth){
        if (onChangeDepthEvent != null) {
            onChangeDepthEvent (depth);
        }
    }

    public delegate void ChangeCameraPosition(int building);
    public static event ChangeCameraPosition onChangeCameraPositionEvent;
    /// <summary>
    /// building is an int forwarded without lookup or validation.
    /// </summary>
    public static void ChangeCameraPositionMethod(int building){
        if (onChangeCameraPositionEvent != null) {
            onChangeCameraPositionEvent (building);
        }
    }

    //======= Save and Load ==========//

    public delegate void GameplaySaveGameHandler();

    /// <summary>
    /// The four save and load events carry no data and this class holds none, so each listener
    /// reads or writes the state it owns itself.
    /// </summary>
    public static event GameplaySaveGameHandler onGameplaySaveGameE;
    /// <summary>
    /// Returns only after every handler has returned, because invocation is synchronous. Work a
    /// handler defers, such as a coroutine, may still be pending.
    /// </summary>
    public static void OnGameplaySaveGame(){
        if (onGameplaySaveGameE != null) {
            onGameplaySaveGameE ();
        }
    }

    public delegate void GameplayLoadGameHandler();

    public static event GameplayLoadGameHandler onGameplayLoadGameE;
    /// <summary>
    /// The gameplay and data events are separate lists with no ordering between them. If data must
    /// load before gameplay state, the caller has to raise OnDataLoadData first.
    /// </summary>
    public static void OnGameplayLoadGame(){
        if (onGameplayLoadGameE != null) {
            onGameplayLoadGameE ();
        }
    }

    public delegate void DataSaveDataHandler();

    public static event DataSaveDataHandler onDataSaveDataE;
    public static void OnDataSaveData(){
        if (onDataSaveDataE != null) {
            onDataSaveDataE ();
        }
    }

    public delegate void DataLoadDataHandler();

    public static event DataLoadDataHandler onDataLoadDataE;
    public static void OnDataLoadData(){
        if (onDataLoadDataE != null) {
            onDataLoadDataE ();
        }
    }

    //======= Battle Effect ==========//
    public delegate void StartQuickTimeAction ();
    /// <summary>
    /// Raised by StartFocusLineEffectMethod; its handlers take no arguments.
    /// </summary>
    public static event DataLoadDataHandler onStartFocusLineEffectEvent;
    public static event StartQuickTimeAction onStartQuickTimeActionEvent;
    public static void StartQuickTimeActionMethod()
    {
        if(onStartQuickTimeActionEvent != null)
        {
            onStartQuickTimeActionEvent();
        }
    }

    public delegate void StartFocusLineEffect ();
    public static void StartFocusLineEffectMethod()
    {
        if(onStartFocusLineEffectEvent != null)
        {
            onStartFocusLineEffectEvent();
        }
    }

    /// <summary>
    /// A default on a delegate parameter applies only when that delegate is invoked directly
    /// without an argument. Handler methods need no default to subscribe.
    /// </summary>
    public delegate void StartFlashEffect (bool normalFlash = false);
    public static event StartFlashEffect onStartFlashEffectEvent;
    /// <summary>
    /// Called with no argument, this passes false explicitly to every handler.
    /// </summary>
    public static void StartFlashEffectMethod(bool normalFlash = false){
        if (onStartFlashEffectEvent != null) {
            onStartFlashEffectEvent (normalFlash);
        }
    }

    public delegate void StartQuickFlashEffect (float flash = 0);
    public static event StartQuickFlashEffect onStartQuickFlashEffectEvent;
    /// <summary>
    /// Called with no argument, this sends 0f to handlers.
    /// </summary>
    public static void StartQuickFlashEffectMethod(float flash = 0){
        if (onStartQuickFlashEffectEvent != null) {
            onStartQuickFlashEffectEvent (flash);
        }
    }

    public delegate void StartComplimentEffect (int type, bool shake = false);
    public static event StartComplimentEffect onStartComplimentEffectEvent;
    /// <summary>
    /// type is an unchecked int, unlike ShowComplimentInGameMethod, which takes a typed
    /// GameController.GAME_COMPLIMENT. shake is false when omitted.
    /// </summary>
    public static void StartComplimentEffectMethod(int type, bool shake = false){
        if (onStartComplimentEffectEvent != null) {
            onStartComplimentEffectEvent (type, shake);
        }
    }

    public delegate void ShowComplimentInGame (GameController.GAME_COMPLIMENT type);
    public static event ShowComplimentInGame onShowComplimentInGameEvent;
    public static void ShowComplimentInGameMethod(GameController.GAME_COMPLIMENT type){
        if (onShowComplimentInGameEvent != null) {
            onShowComplimentInGameEvent (type);
        }
    }

    public delegate void StartComboEffect (int combo, bool shake = false);
    public static event StartComboEffect onStartComboEffectEvent;
    /// <summary>
    /// combo is forwarded as is, so a count of zero or below still reaches handlers.
    /// </summary>
    public static void StartComboEffectMethod(int combo, bool shake = false){
        if (onStartComboEffectEvent != null) {
            onStartComboEffectEvent (combo, shake);
        }
    }

    public delegate void StartFlashEndingEffect ();
    public static event StartFlashEndingEffect onStartFlashEndingEffectEvent;
    public static void StartFlashEndingEffectMethod(){
        if (onStartFlashEndingEffectEvent != null) {
            onStartFlashEndingEffectEvent ();
        }
    }

    public delegate void StartFlashResultEndingEffect ();
    public static event StartFlashResultEndingEffect onStartFlashResultEndingEffectEvent;
    public static void StartFlashResultEndingEffectMethod(){
        if (onStartFlashResultEndingEffectEvent != null) {
            onStartFlashResultEndingEffectEvent ();
        }
    }

    public delegate void StartBlinkingFocusEffect ();
    public static event StartBlinkingFocusEffect onStartBlinkingFocusEffectEvent;
    public static void StartBlinkingFocusEffectMethod(){
        if (onStartBlinkingFocusEffectEvent != null) {
            onStartBlinkingFocusEffectEvent ();
        }
    }

    public delegate void StopBlinkingFocusEffect ();
    public static event StopBlinkingFocusEffect onStopBlinkingFocusEffectEvent;
    public static void StopBlinkingFocusEffectMethod(){
        if (onStopBlinkingFocusEffectEvent != null) {
            onStopBlinkingFocusEffectEvent ();
        }
    }

    public delegate void ShowFishingResult (FishManager.FishResult fishResult);
    public static event ShowFishingResult onShowFishingResultEvent;
    /// <summary>
    /// Handlers receive exactly the fishResult the caller passed; nothing here inspects it.
    /// </summary>
    public static void ShowFishingResultMethod(FishManager.FishResult fishResult){
        if (onShowFishingResultEvent != null) {
            onShowFishingResultEvent (fishResult);
        }
    }

    public delegate void ShowFinalFishingResult (int result);
    public static event ShowFinalFishingResult onShowFinalFishingResultEvent;
    public static void ShowFinalFishingResultMethod(int result){
        if (onShowFinalFishingResultEvent != null) {
            onShowFinalFishingResultEvent (result);
        }
    }

    public delegate void ShowInGameFishingResultEffect ();
    public static event ShowInGameFishingResultEffect onShowInGameFishingResultEffectEvent;
    public static void ShowInGameFishingResultEffectMethod(){
        if (onShowInGameFishingResultEffectEvent != null) {
            onShowInGameFishingResultEffectEvent ();
        }
    }

    public delegate void HideInGameFishingResultEffect ();
    public static event HideInGameFishingResultEffect onHideInGameFishingResultEffectEvent;
    public static void HideInGameFishingResultEffectMethod(){
        if (onHideInGameFishingResultEffectEvent != null) {
            onHideInGameFishingResultEffectEvent ();
        }
    }

    public delegate void ShowFinalFishingResultDetail ();
    public static event ShowFinalFishingResultDetail onShowFinalFishingResultDetailEvent;
    public static void ShowFinalFishingResultDetailMethod(){
        if (onShowFinalFishingResultDetailEvent != null) {
            onShowFinalFishingResultDetailEvent ();
        }
    }

    public delegate void QuestProgressChanged ();
    public static event QuestProgressChanged onQuestProgressChangedEvent;
    /// <summary>
    /// Carries no data, so listeners must read quest state themselves after being told it changed.
    /// </summary>
    public static void QuestProgressChangedMethod(){
        if (onQuestProgressChangedEvent != null) {
            onQuestProgressChangedEvent ();
        }
    }

    public delegate void StartQTAMiniGame(BattleSystem.BattleMode battleType, int level);
    public static event StartQTAMiniGame onStartQTAMiniGameEvent;
    /// <summary>
    /// battleType and level reach handlers in that order. Nothing here pairs this call with
    /// EndQTAMiniGameMethod, so either can be raised alone.
    /// </summary>
    public static void StartQTAMiniGameMethod(BattleSystem.BattleMode battleType, int level)
    {
        if(onStartQTAMiniGameEvent != null)
        {
            onStartQTAMiniGameEvent(battleType, level);
        }
    }

    public delegate void EndQTAMiniGame (int result, float timeLeft);
    public static event EndQTAMiniGame onEndQTAMiniGameEvent;
    /// <summary>
    /// The default of 0 exists only on this method, not on the EndQTAMiniGame delegate, so handlers
    /// always get two explicit arguments. For example, EndQTAMiniGameMethod(1) delivers (1, 0f).
    /// </summary>
    public static void EndQTAMiniGameMethod(int result, float timeLeft = 0)
    {
        if(onEndQTAMiniGameEvent != null)
        {
            onEndQTAMiniGameEvent(result, timeLeft);
        }
    }
    public delegate void StartNPCAnimation(string name);
    public static event StartNPCAnimation onStartNPCAnimationEvent;
    public static void StartNPCAnimationMethod (string name)
    {
        if(onStartNPCAnimationEvent!= null)
        {
            onStartNPCAnimationEvent (name);
        }
    }
    public delegate void StartLoadLevel(string name);
    public static event StartLoadLevel onStartLoadLevelEvent;
    /// <summary>
    /// Only announces a level name; this class loads nothing itself, so a load happens only if some
    /// subscriber acts on the name.
    /// </summary>
    public static void StartLoadLevelMethod (string name)
    {
        if(onStartLoadLevelEvent!= null)
        {
            onStartLoadLevelEvent (name);
        }
    }

    //== TOWN ==//
    public delegate void ClickRodItem(RodItem rodItem);
    public static event ClickRodItem onClickRodItemEvent;
    /// <summary>
    /// The RodItem argument is passed straight through to each handler.
    /// </summary>
    public static void ClickRodItemMethod(RodItem rodItem)
    {
        if(onClickRodItemEvent != null)
        {
            onClickRodItemEvent(rodItem);
        }
    }

    public delegate void ClickEncycloItem (EncycloItem encyItem);
    public static event ClickEncycloItem onClickEncyItemEvent;
    public static void ClickEncyItemMethod(EncycloItem encyItem)
    {
        if(onClickEncyItemEvent != null)
        {
            onClickEncyItemEvent(encyItem);
        }
    }

    public delegate void UpdateRodEquiped();
    public static event UpdateRodEquiped onUpdateRodEquipedEvent;
    public static void UpdateRodEquipedMethod()
    {
        if(onUpdateRodEquipedEvent != null)
        {
            onUpdateRodEquipedEvent();
        }
    }

    public delegate void ShowPopUpWindow(string text);
    public static event ShowPopUpWindow onShowPopUpWindowEvent;
    public static void ShowPopUpWindowMethod(string text)
    {
        if(onShowPopUpWindowEvent != null)
        {
            onShowPopUpWindowEvent(text);
        }
    }

    public delegate void ShowStaminaWarning();
    public static event ShowStaminaWarning onShowStaminaWarningEvent;
    public static void ShowStaminaWarningMethod()
    {
        if(onShowStaminaWarningEvent != null)
        {
            onShowStaminaWarningEvent();
        }
    }

    public delegate void HideStaminaWarning();
    public static event HideStaminaWarning onHideStaminaWarningEvent;
    public static void HideStaminaWarningMethod()
    {
        if(onHideStaminaWarningEvent != null)
        {
            onHideStaminaWarningEvent();
        }
    }

    public delegate void ShowCoral();
    public static event ShowCoral onShowCoralEvent;
    public static void ShowCoralMethod()
    {
        if(onShowCoralEvent != null)
        {
            onShowCoralEvent();
        }
    }

    public delegate void HideCoral();
    public static event HideCoral onHideCoralEvent;
    public static void HideCoralMethod()
    {
        if(onHideCoralEvent != null)
        {
            onHideCoralEvent();
        }
    }

    public delegate void EnableTutorial();
    public static event EnableTutorial onEnableTutorialEvent;
    public static void EnableTutorialMethod()
    {
        if(onEnableTutorialEvent != null)
        {
            onEnableTutorialEvent();
        }
    }

    public delegate void DisableTutorial();
    public static event DisableTutorial onDisableTutorialEvent;
    public static void DisableTutorialMethod()
    {
        if(onDisableTutorialEvent != null)
        {
            onDisableTutorialEvent();
        }
    }

    public delegate void ChangeTutorialState();
    public static event ChangeTutorialState onChangeTutorialEvent;
    /// <summary>
    /// Unlike the enable and disable tutorial methods, this passes no state, so each listener
    /// decides what the change means.
    /// </summary>
    public static void ChangeTutorialMethod()
    {
        if(onChangeTutorialEvent != null)
        {
            onChangeTutorialEvent();
        }
    }
    public delegate void EnableBattleTutorialMode ();
    public static event EnableBattleTutorialMode onEnableBattleTutorialModeEvent;
    public static void EnableBattleTutorialModeMethod(){
        if (onEnableBattleTutorialModeEvent != null) {
            onEnableBattleTutorialModeEvent ();
        } 
    }

    public delegate void EnableBlocker();
    public static event EnableBlocker onEnableBlockerEvent;
    /// <summary>
    /// Enable and disable are independent events with no counter here. After two enables and one
    /// disable, the result depends entirely on what the listeners do.
    /// </summary>
    public static void EnableBlockerMethod()
    {
        if(onEnableBlockerEvent != null)
        {
            onEnableBlockerEvent();
        }
    }

    public delegate void DisableBlocker();
    public static event DisableBlocker onDisableBlockerEvent;
    public static void DisableBlockerMethod()
    {
        if(onDisableBlockerEvent != null)
        {
            onDisableBlockerEvent();
        }
    }

    public delegate void UpdateRarityStars ();
    public static event UpdateRarityStars onUpdateRarityStarsEvent;
    public static void UpdateRarityStarsMethod()
    {
        if(onUpdateRarityStarsEvent != null)
        {
            onUpdateRarityStarsEvent();
        }
    }

    public delegate void PullLine();
    public static event PullLine onPullLineEvent;
    public static void PullLineMethod()
    {
        if(onPullLineEvent != null)
        {
            onPullLineEvent();
        }
    }

    public delegate void ShowHookButton();
    public static event ShowHookButton onShowHookButtonEvent;
    public static void ShowHookButtonMethod()
    {
        if(onShowHookButtonEvent != null)
        {
            onShowHookButtonEvent();
        }
    }

    public delegate void HookButtonPressed();
    public static event HookButtonPressed onHookButtonPressedEvent;
    public static void HookButtonPressedMethod()
    {
        if(onHookButtonPressedEvent != null)
        {
            onHookButtonPressedEvent();
        }
    }

    public delegate void HookButtonReleased();
    public static event HookButtonReleased onHookButtonReleasedEvent;
    public static void HookButtonReleasedMethod()
    {
        if(onHookButtonReleasedEvent != null)
        {
            onHookButtonReleasedEvent();
        }
    }

    public delegate void FishGiveUpChasingHook();
    public static event FishGiveUpChasingHook onFishGiveUpChasingHookEvent;
    public static void FishGiveUpChasingHookMethod()
    {
        if(onFishGiveUpChasingHookEvent != null)
        {
            onFishGiveUpChasingHookEvent();
        }
    }

    public delegate void ShowBreakCountDown();
    public static event ShowBreakCountDown onShowBreakCountDownEvent;
    public static void ShowBreakCountDownMethod()
    {
        if(onShowBreakCountDownEvent != null)
        {
            onShowBreakCountDownEvent();
        }
    }

    public delegate void HideBreakCountDown();
    public static event HideBreakCountDown onHideBreakCountDownEvent;
    public static void HideBreakCountDownMethod()
    {
        if(onHideBreakCountDownEvent != null)
        {
            onHideBreakCountDownEvent();
        }
    }

    public delegate void ChangeGameMode(GameController.FISHING_MODE mode);
    public static event ChangeGameMode onChangeGameModeEvent;
    /// <summary>
    /// mode is forwarded unchanged; raising the mode already in effect still notifies every
    /// listener.
    /// </summary>
    public static void ChangeGameModeMethod(GameController.FISHING_MODE mode)
    {
        if(onChangeGameModeEvent != null)
        {
            onChangeGameModeEvent(mode);
        }
    }

    public delegate void ChangeInGameQuestStats(int stats);
    public static event ChangeInGameQuestStats onChangeInGameQuestStatsEvent;
    public static void ChangeInGameQuestStatsMethod(int stats)
    {
        if(onChangeInGameQuestStatsEvent != null)
        {
            onChangeInGameQuestStatsEvent(stats);
        }
    }

    public delegate void ChangeLucasAnimation(string AnimationName);
    public static event ChangeLucasAnimation onChangeLucasAnimationEvent;
    public static void ChangeLucasAnimationMethod(string AnimationName)
    {
        if(onChangeLucasAnimationEvent != null)
        {
            onChangeLucasAnimationEvent(AnimationName);
        }
    }

    public delegate void PlayLucasInAction();
    public static event PlayLucasInAction onPlayLucasInActionEvent;
    public static void PlayLucasInActionMethod()
    {
        if(onPlayLucasInActionEvent != null)
        {
            onPlayLucasInActionEvent();
        }
    }

    public delegate void UserEventAction(EVENT_ACTION action);
    public static event UserEventAction onUserEventActionEvent;
    /// <summary>
    /// One event carries every EVENT_ACTION value, so each listener receives all actions and must
    /// switch on the ones it handles. Raising NONE still notifies everyone.
    /// </summary>
    public static void UserEventActionMethod(EVENT_ACTION action)
    {
        if(onUserEventActionEvent != null)
        {
            onUserEventActionEvent(action);
        }
    }

    public delegate void PopUpEventAction(EVENT_POPUP action);
    public static event PopUpEventAction onPopUpEventActionEvent;
    /// <summary>
    /// Works like UserEventActionMethod: each listener receives every EVENT_POPUP value and must
    /// filter for the ones it handles.
    /// </summary>
    public static void PopUpEventActionMethod(EVENT_POPUP action)
    {
        if(onPopUpEventActionEvent != null)
        {
            onPopUpEventActionEvent(action);
        }
    }

    public delegate void PlayPlayerLevelUpAnimation();
    public static event PlayPlayerLevelUpAnimation onPlayPlayerLevelUpAnimationEvent;
    public static void PlayPlayerLevelUpAnimationMethod()
    {
        if(onPlayPlayerLevelUpAnimationEvent != null)
        {
            onPlayPlayerLevelUpAnimationEvent();
        }
    }

    public delegate void ShowInGameQuestUI();
    public static event ShowInGameQuestUI onShowInGameQuestUIEvent;
    public static void ShowInGameQuestUIMethod()
    {
        if(onShowInGameQuestUIEvent != null)
        {
            onShowInGameQuestUIEvent();
        }
    }

    public delegate void HideInGameQuestUI();
    public static event HideInGameQuestUI onHideInGameQuestUIEvent;
    public static void HideInGameQuestUIMethod()
    {
        if(onHideInGameQuestUIEvent != null)
        {
            onHideInGameQuestUIEvent();
        }
    }

    public delegate void DisableReelInGame();

    public static event DisableReelInGame onDisableReelInGameEvent;
    public static void DisableReelInGameMethod()
    {
        if(onDisableReelInGameEvent != null)
        {
            onDisableReelInGameEvent();
        }
    }

    public delegate void EnableReelInGame();

    public static event EnableReelInGame onEnableReelInGameEvent;
    public static void EnableReelInGameMethod()
    {
        if(onEnableReelInGameEvent != null)
        {
            onEnableReelInGameEvent();
        }
    }
    public delegate void ShowRodLevelUpResult ();
    public static event ShowRodLevelUpResult onShowRodLevelUpResultEvent;
    public static void ShowRodLevelUpResultMethod()
    {
        if(onShowRodLevelUpResultEvent != null)
        {
            onShowRodLevelUpResultEvent();
        }
    }

    public delegate void ShowLevelUpAnimationUIRodLevelUp ();
    public static event ShowLevelUpAnimationUIRodLevelUp onShowLevelUpAnimationUIRodLevelUpEvent;
    public static void ShowLevelUpAnimationUIRodLevelUpMethod()
    {
        if(onShowLevelUpAnimationUIRodLevelUpEvent != null)
        {
            onShowLevelUpAnimationUIRodLevelUpEvent();
        }
    }

    public delegate void ChangeRodEquipment ();
    public static event ChangeRodEquipment onChangeRodEquipmentEvent;
    public static void ChangeRodEquipmentMethod()
    {
        if(onChangeRodEquipmentEvent != null)
        {
            onChangeRodEquipmentEvent();
        }
    }

    public delegate void ReleaseBoss(int bossId);
    public static event ReleaseBoss onReleaseBossEvent;
    /// <summary>
    /// bossId is an unchecked int passed to handlers as given.
    /// </summary>
    public static void ReleaseBossMethod(int bossId)
    {
        if(onReleaseBossEvent != null)
        {
            onReleaseBossEvent(bossId);
        }
    }

    public delegate void ShowNpcQuestTownHall ();
    public static event ShowNpcQuestTownHall onShowNpcQuestTownHallEvent;
    public static void ShowNpcQuestTownHallMethod()
    {
        if(onShowNpcQuestTownHallEvent != null)
        {
            onShowNpcQuestTownHallEvent();
        }
    }

    public delegate void ShowDebugStateManager ();
    public static event ShowDebugStateManager onShowDebugStateManagerEvent;
    public static void ShowDebugStateManagerMethod()
    {
        if(onShowDebugStateManagerEvent != null)
        {
            onShowDebugStateManagerEvent();
        }
    }

    public delegate void PlayBahamutTeaser(int state);
    public static event PlayBahamutTeaser onPlayBahamutTeaserEvent;
    public static void PlayBahamutTeaserMethod(int state)
    {
        if(onPlayBahamutTeaserEvent != null)
        {
            onPlayBahamutTeaserEvent(state);
        }
    }

    public delegate void SetAllFishEscape ();
    public static event SetAllFishEscape onSetAllFishEscapeEvent;
    public static void SetAllFishEscapeMethod()
    {
        if(onSetAllFishEscapeEvent != null)
        {
            onSetAllFishEscapeEvent();
        }
    }

    public delegate void BahamutReleased();
    public static event BahamutReleased onBahamutReleasedEvent;
    public static void BahamutReleasedMethod()
    {
        if(onBahamutReleasedEvent != null)
        {
            onBahamutReleasedEvent();
        }
    }

    public delegate void HideInGameQuickMenu ();
    public static event HideInGameQuickMenu onHideInGameQuickMenuEvent;
    public static void HideInGameQuickMenuMethod()
    {
        if(onHideInGameQuickMenuEvent != null)
        {
            onHideInGameQuickMenuEvent();
        }
    }
    public delegate void UpdateFishHealthTrail(float lHealth, float cHealth, float mHealth);
    public static event UpdateFishHealthTrail onUpdateFishHealthTrailEvent;
    /// <summary>
    /// The three floats reach handlers in the order lHealth, cHealth, mHealth, with no check on
    /// their range or their relation to each other. UpdateRodHealthTrailMethod has the same shape.
    /// </summary>
    public static void UpdateFishHealthTrailMethod(float lHealth, float cHealth, float mHealth)
    {
        if(onUpdateFishHealthTrailEvent != null)
        {
            onUpdateFishHealthTrailEvent (lHealth, cHealth, mHealth);
        }
    }

    public delegate void UpdateRodHealthTrail(float lHealth, float cHealth, float mHealth);
    public static event UpdateRodHealthTrail onUpdateRodHealthTrailEvent;
    public static void UpdateRodHealthTrailMethod(float lHealth, float cHealth, float mHealth)
    {
        if(onUpdateRodHealthTrailEvent != null)
        {
            onUpdateRodHealthTrailEvent (lHealth, cHealth, mHealth);
        }
    }

    public delegate void ActivatePowerUp(int id);
    public static event ActivatePowerUp onActivatePowerUpEvent;
    /// <summary>
    /// id is an int rather than an enum, so any number reaches listeners. Powerup.Force, with value
    /// 2, is the only named id in this class.
    /// </summary>
    public static void ActivatePowerUpMethod(int id)
    {
        if (onActivatePowerUpEvent != null) {
            onActivatePowerUpEvent (id);
        }
    }

    public delegate void DeactivatePowerUp(int id);

    public static event DeactivatePowerUp onDeactivatePowerUpEvent;
    /// <summary>
    /// No active set is kept here, so activating id 2 twice and deactivating it once is not tracked
    /// by EventManager.
    /// </summary>
    public static void DeactivatePowerUpMethod(int id)
    {
        if (onDeactivatePowerUpEvent != null) {
            onDeactivatePowerUpEvent (id);
        }
    }

    public delegate void FishOnHook ();
    public static event FishOnHook onFishOnHookEvent;
    public static void FishOnHookMethod()
    {
        if(onFishOnHookEvent != null)
        {
            onFishOnHookEvent();
        }
    }

    public delegate void SendTutorialStepAnalytic(int eventId);
    public static event SendTutorialStepAnalytic onSendTutorialStepAnalyticEvent;
    /// <summary>
    /// Unlike ChangeGameSceneMethod, this sends no analytics itself; a tutorial step is recorded
    /// only if a subscriber acts on eventId.
    /// </summary>
    public static void SendTutorialStepAnalyticMethod(int eventId)
    {
        if(onSendTutorialStepAnalyticEvent != null)
        {
            onSendTutorialStepAnalyticEvent(eventId);
        }
    }
    #endregion
}
