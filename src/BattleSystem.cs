/*
 * Runs the tug-of-war fishing battle as a scene singleton. EngageBattle loads the rod's stats and
 * the hooked fish's stats and resets tension. A countdown coroutine then sets _battleBegin, after
 * which FixedUpdate ticks the battle while CheckBattle passes. In each step, CheckReel turns the
 * held reel into player force and timed hits, UpdateFishBehaviour switches the fish's emotion on
 * timers, UpdateTension adds player force and the negated fish force into _tension and wears the
 * line while the ratio sits beyond ±0.9, and UpdateBattleGauge moves the green zone that decides
 * whether reeling deals real damage. When fish health reaches zero a quick-time mini-game is
 * started through EventManager, and HandleonEndQTAMiniGameEvent either catches the fish or
 * restores a quarter of its health. If line wear reaches its maximum, the line-break coroutine
 * ends the battle through ExitBattleMode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BattleSystem : MonoBehaviour {
    public static bool _isTargetLocked = false;
    public static bool _isBattleTutorialMode = false;
    /// <summary>
    /// Shared with other scripts. It is set by EngageBattle and cleared by a scene change to
    /// OceanInGame, by ExitBattleMode, by the line-break coroutine and by the session-over check in
    /// FixedUpdate.
    /// </summary>
    public static bool _isBattleMode = false;
    /// <summary>
    /// FixedUpdate's switch handles only TuckOfWar and DuelMode. The QTA_ values are passed to
    /// StartQTAMiniGameMethod and come back through HandleonStartQTAMiniGameEvent.
    /// </summary>
    public enum BattleMode { QTA_HOOK_FISH, QTA_TAP_SEQUENCE, QTA_SWIPE_SEQUENCE, QTA_FILL_THE_GAUGE, QTA_TAP_RYTHM, QTA_DOUBLE_TAP_N_SWIPE, QTA_SUPER_SMASH_BOSS, QTA_GESTURE, QTA_HARPOON, QTA_CLEAN_UP, QTA_FLICK_FISH, QTA_MOVING_TAP, QTA_SPINNING, QTA_SHAKE, QTA_TILTING, QTA_RYTHM_TAP, QTA_FLIP_FISH, QTA_TAGGING, QTA_DEFENSE_FLICK, QTA, TuckOfWar, DuelMode, Rythm };

    /// <summary>
    /// While this holds a QTA value, FixedUpdate's switch matches no case, so reel, emotion,
    /// tension and gauge updates stop until EndQTA sets TuckOfWar again.
    /// </summary>
    private BattleMode _currentBattleMode = BattleMode.QTA;

    /// <summary>
    /// Timer for the next reel hit. CheckReel lowers it by 2 or 3 per second and resets it to
    /// _soundDamageDelay at zero. With the default 10, a hit lands about every 3.3 s in the green
    /// zone and every 5 s outside it.
    /// </summary>
    public float _soundDamageCounter = 10;
    public float _soundDamageDelay = 10;

    [SerializeField]
    private float _bossBehaviourCounter = 60f;

    private bool _isPause = false;

    private Color _white = new Color(1, 1, 1, 1);
    private Color _red = new Color(1, 0, 0, 1);
    private Color _green = new Color(0, 1, 0, 1);

    public Fish _target = null;

    /// <summary>
    /// Counts hits so that FISH_DAMAGED is sent on every second hit.
    /// </summary>
    private int _fishDamageCounter = 0; 

    /// <summary>
    /// Raised on each green-zone or no-tension hit and shown by StartComboEffectMethod.
    /// ReelInUpRelease sets it back to 1.
    /// </summary>
    private int _combo = 1;
    /// <summary>
    /// SetDamage lowers this and clamps it at 0. UpdateFishHp maps its ratio to _fishHealthMax onto
    /// the gauge.
    /// </summary>
    private float _fishHealth = 0;
    private float _fishHealthMax = 0;

    [SerializeField]
    private float _fishBehaviourCounter = 0;
    private FishManager.FishBehaviour _setBehaviour;

    public tk2dSprite _rellButton = null;
    public GameObject _rellBase = null;
    public bool _disableReel = false;
    public tk2dSpriteAnimator _buttonShine;
    public tk2dSpriteAnimator _buttonBlinking;
    public tk2dSprite _arrowOverheat;
    public tk2dSlicedSprite _tensionBarOverheat;
    public tk2dClippedSprite _fishHealthGauge;

    public GameObject _tensionArrow;
    private bool _isRelled = false;

    public tk2dSpriteAnimator _waterSplash;
    public tk2dSpriteAnimator _lineBreakAnim;

    public bool _powerUpDoubleDamage = false;
    public bool _powerUpGlove = false;

    [SerializeField]
    private float _fForce = -500f;
    [SerializeField]
    private float _fForceMax = -500f;
    [SerializeField]
    private float _fFatiqueForce = -500f;
    [SerializeField]
    private float _fAngryForce = -500f;
    [SerializeField]
    private float _fRageForce = -500f;

    [SerializeField]
    private float _pForce = 400f;
    [SerializeField]
    private float _pForceMax = 800f;
    [SerializeField]
    private float _pForceBonus = 400f;

    public tk2dSlicedSprite _tensionGauge = null; 
    public Transform _battleGauge = null; 
    public Transform _rodLifeLine = null;
    public ObjectShake _shakeRodLifeLine;
    public tk2dSprite _playerForceArrow = null; 
    public tk2dSprite _fishForceArrow = null; 
    public tk2dTextMesh _textPlayerForce = null; 
    public tk2dTextMesh _textFishForce = null; 

    [SerializeField]
    public float _tensionMax = 1500;
    [SerializeField]
    private float _tension = 0;
    [SerializeField]
    public float _tensionOverHeat = 0;
    [SerializeField]
    public float _baseTensionOverHeat = 20;

    /// <summary>
    /// True from EngageBattle until health first reaches zero, which starts PerformFishRage. A
    /// failed mini-game sets it again, so the next zero starts another final fight.
    /// </summary>
    private bool _battleFishMode = false;
    /// <summary>
    /// Latches a danger-zone entry, so the shake and warning events fire once per entry rather than
    /// every step.
    /// </summary>
    private bool _warning = false;
    /// <summary>
    /// Latches the 75% line-break warning. The tension clamps in the reel handlers clear it.
    /// </summary>
    private bool _reelwarning = false;
    private bool _battleBegin = false;
    /// <summary>
    /// True from EngageBattle until a line-break coroutine runs. Damage, tension and reel pull all
    /// require it.
    /// </summary>
    private bool _fishingLineLocked = false;
    private bool _isWaterSplash = false;

    public tk2dTextMesh _textFishName = null;
    public tk2dTextMesh _textFishHP = null;
    public UnityEngine.UI.Text _textLineHealth = null;

    [SerializeField]
    private float _rTensionOverHeat = 0;
    [SerializeField]
    private float _rTensionOverHeatMax = 10;
    [SerializeField]
    private float _rTensionOverHeatCoolDown = 10;
    [SerializeField]
    private float _rTensionOverHeatRestore = 0.5f;

    [SerializeField]
    private int _rodLevel = 0;
    [SerializeField]
    private int _fishLevel = 0;

    [SerializeField]
    private float _rodEffectivenss = 1f;

    public tk2dTextMesh _tFishLevel = null;


    /// <summary>
    /// Counts wear ticks since EngageBattle. Only the second tick sends ROD_DAMAGED.
    /// </summary>
    public float _damageCounter = 0f;

    //rell
    private int _reelIn = 0;

    private float _targetRot = 0f;


    /// <summary>
    /// Awake assigns this, so the most recently awakened component is the one other scripts reach.
    /// </summary>
    private static BattleSystem _instance;
    public static BattleSystem Instance { get { return _instance; } }

    /// <summary>
    /// True only in tutorial state 0 with no quest amount. UpdateTension then does nothing, and
    /// every reel tick in CheckReel counts as a full hit.
    /// </summary>
    private bool _noTension = false;
    /// <summary>
    /// Makes the half-health compliment fire once per battle.
    /// </summary>
    private int _fishHpCompliment = 0;
    /// <summary>
    /// Net force computed in UpdateForceArrow. Its sign picks which force arrow is tinted.
    /// </summary>
    private float _tc = 0;

    // Use this for initialization
    void Awake () {
        _instance = this;
        if (_waterSplash)
        {
            // The splash stays hidden until PlayWaterSplash enables its renderer.
            _waterSplash.GetComponent<Renderer>().enabled = false;
        }
    }

    void OnEnable() {
        // Each subscription is removed in OnDisable, so a disabled component stops receiving
        // events.
        EventManager.onChangeGameSceneEvent += HandleonChangeGameSceneEvent;
        EventManager.onStartQTAMiniGameEvent += HandleonStartQTAMiniGameEvent;
        EventManager.onEndQTAMiniGameEvent += HandleonEndQTAMiniGameEvent;
        EventManager.onEnableBattleTutorialModeEvent += HandleonEnableBattleTutorialModeEvent;
        EventManager.onForceLoseFishEvent += HandleonForceLoseFishEvent;
        EventManager.onDisableReelInGameEvent += HandleonDisableReelInGameEvent;
        EventManager.onEnableReelInGameEvent += HandleonEnableReelInGameEvent;
    }

    void OnDisable() {
        EventManager.onChangeGameSceneEvent -= HandleonChangeGameSceneEvent;
        EventManager.onStartQTAMiniGameEvent -= HandleonStartQTAMiniGameEvent;
        EventManager.onEndQTAMiniGameEvent -= HandleonEndQTAMiniGameEvent;
        EventManager.onEnableBattleTutorialModeEvent -= HandleonEnableBattleTutorialModeEvent;
        EventManager.onForceLoseFishEvent -= HandleonForceLoseFishEvent;
        EventManager.onDisableReelInGameEvent -= HandleonDisableReelInGameEvent;
        EventManager.onEnableReelInGameEvent -= HandleonEnableReelInGameEvent;
    }

    void HandleonEnableBattleTutorialModeEvent() {
        _isBattleTutorialMode = true;
    }


    /// <summary>
    /// A result of 1 catches the fish straight away, the same way as the type 0 branch of
    /// FINAL_FIGHT. Any other result hands the fight back to EndQTA. Both paths send the displayed
    /// fish name and the time left to analytics.
    /// </summary>
    private void HandleonEndQTAMiniGameEvent(int result, float timeLeft)
    {
        Dictionary<string, object> _dataToSend;
        if (result == 1)
        {
            _target.SetUnFrozen();
            _fishHealth = 0;
            _target._catchCountDown = 1.5f;
            _target._isCatched = true;

            if (SpeedLineEffect.Instance)
            {
                SpeedLineEffect.Instance.ShowEffect();
            }

            _target.ActivateBubble();
            CameraShake.Instance.SetCameraShake(true, 0.12f, 100f);
            AudioManager.PlaySound("sfxSpeedUp");

            _target._emotion = FishManager.FishBehaviour.Dead;

            //SEND ANALYTIC

            _dataToSend = new Dictionary<string, object>();
            _dataToSend.Add("Success", true);
            _dataToSend.Add("Fish Type", _textFishName.text);
            _dataToSend.Add("Time remaining", timeLeft);
            AnalyticsEventManager.Instance.SendAnalytics("QTE", _dataToSend);

            if (PlayerProgressionData.Instance.EventProgressionState == 2)
            {
                Debug.Log("Send analytic finish tutorial qte");
                _dataToSend = new Dictionary<string, object>();
                _dataToSend.Add("Tutorial_Step", "Finish first-time QTE miniplay");
                AnalyticsEventManager.Instance.SendAnalytics("Complete_tutorial", _dataToSend);
            }
                
        }
        else {
            // Re-arming this lets the next drop to zero health start PerformFishRage again.
            _battleFishMode = true;


            //SEND ANALYTIC

            _dataToSend = new Dictionary<string, object>();
            _dataToSend.Add("Success", false);
            _dataToSend.Add("Fish Type", _textFishName.text);
            _dataToSend.Add("Time remaining", timeLeft);
            AnalyticsEventManager.Instance.SendAnalytics("QTE", _dataToSend);

            StartCoroutine(EndQTA(result));
        }
        return;
    }

    /// <summary>
    /// After a failed mini-game, this waits, shows the battle UI and zeroes tension and wear. It
    /// then gives the fish a quarter of its maximum health (600 becomes 150) and resumes TuckOfWar
    /// with the fish Angry.
    /// </summary>
    private IEnumerator EndQTA(int result)
    {
        yield return new WaitForSeconds(0.5f);
        EventManager.ShowBattleUIMethod();
        ResetTension();
        yield return new WaitForSeconds(0.8f);
        _fishHealth = _fishHealthMax * 0.25f;
        UpdateFishHp();
        _currentBattleMode = BattleMode.TuckOfWar;
        ChangeFishEmotion(FishManager.FishBehaviour.Angry);  
    }


    void HandleonStartQTAMiniGameEvent(BattleMode battleType, int level) {
        _currentBattleMode = battleType;
    }

    /// <summary>
    /// OceanInGame leaves _isPause unchanged. Both pause scenes set it, and every other scene
    /// clears it.
    /// </summary>
    void HandleonChangeGameSceneEvent(GameController.GameScene gameScene) {
        switch (gameScene) {
            case GameController.GameScene.OceanInGame:
                _isBattleMode = false;
                break;
            case GameController.GameScene.PauseTutorial:
                _isPause = true;
                break;
            case GameController.GameScene.Pause:
                _isPause = true;
                break;
            default:
                _isPause = false;
                break;
        }
    }

    void HandleonEnableReelInGameEvent() {
        if (_disableReel) {
            _disableReel = false;
        }
    }

    void HandleonDisableReelInGameEvent() {
        if (!_disableReel) {
            _disableReel = true;
        }
    }

    /// <summary>
    /// Reads the equipped rod's level stats. When called from EngageBattle, the half-tension start
    /// is immediately replaced by ResetTension's zero. The base overheat step is 2% of the tension
    /// cap, so a cap of 1500 gives 30.
    /// </summary>
    void LoadFishingEquipment() {
        InventoryRodData.InventoryRod _inventoryRodData = InventoryRodData.Instance.GetEquippedData();
        RodModel.RodStructure _rodData = RodModel.Instance.GetRodData(_inventoryRodData.rodId);
        RodModel.RodLevel _rodLevelData = RodModel.Instance.GetRodLevelData(_inventoryRodData.rodId, _inventoryRodData.level);

        _tensionMax = _rodLevelData.tension;

        _rodDamage = _rodLevelData.damage;

        _pForceMax = _rodLevelData.rodPower;

        _tension = _tensionMax / 2;

        _rTensionOverHeatMax = _rodLevelData.lineStrength;

        _baseTensionOverHeat = _tensionMax * 0.02f;

        _pForce = 0f;

        _pForceBonus = 0f;
    }

    /// <summary>
    /// Replaces rod damage and the tension cap, and recentres tension at half the new cap. Other
    /// rod stats stay as they were.
    /// </summary>
    public void ForceUpdateRod(string rodId, int level) {
        RodModel.RodStructure _rodData = RodModel.Instance.GetRodData(rodId);
        RodModel.RodLevel _rodLevelData = RodModel.Instance.GetRodLevelData(rodId, level);

        _rodDamage = _rodLevelData.damage;

        _tensionMax = _rodLevelData.tension;

        _tension = _tensionMax / 2;
    }

    //rod data and stats
    private float _rodDamage = 0;

    //fish data and stats
    private void SetUpTargetFish() {
        // ChangeFishEmotion runs here before this fish's forces are computed, and the force fields
        // are assigned again further down from the new values. It returns early unless
        // _isBattleMode is already true, which EngageBattle ensures.
        _target = FishManager.FishTarget;

        // In tutorial state 0 the fish starts fatigued and changes emotion after 2 s.
        if (PlayerProgressionData.Instance.EventProgressionState == 0) {
            ChangeFishEmotion(FishManager.FishBehaviour.Fatique);
            _target._emotion = FishManager.FishBehaviour.Fatique;
            _fishBehaviourCounter = 2f;
        } else {
            ChangeFishEmotion(FishManager.FishBehaviour.Angry);
            _target._emotion = FishManager.FishBehaviour.Angry;
        }

        FishModel.FishSubStructure _fishSubData = FishModel.Instance.GetFishSubData(_target._id, _target._sub_id);
        _textFishName.text = _fishSubData.subName;
        _textFishName.Commit();

        _fishLevel = _target._level;
        _tFishLevel.text = "Lvl. " + _fishLevel;
        _tFishLevel.Commit();

        FishModel.FishLevel _fishLevelData = FishModel.Instance.GetFishLevelData(_target._level);

        // Computed stats scale with quality. For example, angryForce 100 at quality 2 gives -(100
        // + 100*2/2) = -200, and hp 200 gives 200 + 200*2 = 600.
        if (_target._isManualStatsInput) {
            _fFatiqueForce = -1 * _target._fFatiqueForce;
            _fAngryForce = -1 * _target._fAngryForce;
            _fRageForce = -1 * _target._fRageForce;
            _fishHealth = _fishHealthMax = _target._health;
        } else {
            _fFatiqueForce = -1 * Mathf.Abs(_fishLevelData._fatiqueForce + _fishLevelData._fatiqueForce * _target._fishQuality / 2);
            _fAngryForce = -1 * Mathf.Abs(_fishLevelData._angryForce + _fishLevelData._angryForce * _target._fishQuality / 2);
            _fRageForce = -1 * Mathf.Abs(_fishLevelData._rageForce + _fishLevelData._rageForce * _target._fishQuality / 2);
            _fishHealth = _fishHealthMax = (_fishLevelData._hp + _fishLevelData._hp * _target._fishQuality);
        }

        _textFishHP.text = _fishHealth + "/" + _fishHealthMax;

        // The battle starts at the fatigue pull, while the displayed cap is the angry force.
        _fForceMax = _fAngryForce;
        _fForce = _fFatiqueForce;

        EventManager.UpdateFishHealthTrailMethod(_fishHealthMax, _fishHealthMax, _fishHealthMax);

        _textFishName.Commit();
        EventManager.UpdateRarityStarsMethod();
    }

    private void ResetPowerUp() {
        // DisablePowerUpGlove also shrinks the green zone back to its narrow scale.
        DisablePowerUpGlove();
        _powerUpDoubleDamage = false;
        _powerUpGlove = false;
    }

    private void SetUpBattleMusic() {
        AudioManager.StopMusic();
        AudioManager.PlaySound("sfxBattleTransition");
    }
    private void SetUpBattleCamera() {
        InGameCameraClass.Instance.ZoomCameraTo(0.5f, 0.5f);
        CameraFollowClass.Instance._smoothTime = 0.1f;
    }

    private void ResetTension() {
        // Zeroes tension, the overheat step and line wear, and recentres the arrow.
        // ResetTensionOverHeat also redraws the wear needle.
        ResetTensionOverHeat();
        _isRelled = false;
        _reelIn = 0;
        _tension = 0;
        _tensionOverHeat = 0;
        _tensionArrow.transform.localPosition = new Vector3(0, _tensionArrow.transform.localPosition.y, _tensionArrow.transform.localPosition.z);
        LineClass.Instance.SetLineColor(0.5f);
    }

    public void EngageBattle(int result = 0) {
        // The order matters. _isBattleMode must be true before SetUpTargetFish so its emotion
        // change takes effect, and equipment must be loaded before the tension reset and the UI
        // updates read the caps.
        _battleFishMode = true;

        //decrease bait
        InGame_UI.Instance.UseBait();
        _fishHpCompliment = 0;
        _isWaterSplash = false;
        _isBattleMode = true;
        _fishingLineLocked = true;
        _fishDamageCounter = 0;
        _damageCounter = 0f;
        AnalyticsEventManager.Instance.ResetFishHit();

        //get the equipment data
        LoadFishingEquipment();
        ResetTension();
        SetUpTargetFish();
        ResetPowerUp();
        SetUpBattleMusic();
        SetUpBattleCamera();
        SetUpRodEffectiveness();

        UpdateTextLineHealthBar();

        // Outside tutorial state 0 the tension mechanic always runs. Inside it, tension is skipped
        // when the quest amount is zero.
        if (PlayerProgressionData.Instance.EventProgressionState == 0) {
            if (QuestInGameManager.Instance.CurrentAmount > 0) {
                InGame_UI.Instance.ShowBattleDectTutorial();
                _noTension = false;
            } else {
                InGame_UI.Instance.HideBattleDectTutorial();
                _noTension = true;
            }
        } else {
            InGame_UI.Instance.ShowBattleDectTutorial();
            _noTension = false;
        }

        _currentBattleMode = BattleMode.TuckOfWar;
        EventManager.ChangeGameSceneMethod(GameController.GameScene.OceanBattle);

        EventManager.StartFocusLineEffectMethod();
        // FixedUpdate does nothing useful until BattleCountdown reaches StartFishBattle and sets
        // _battleBegin.
        StartCoroutine(BattleCountdown());
    }

    private void SetUpRodEffectiveness() {
        int rodEffectiveLevel = _rodLevel - _fishLevel;

        _rodEffectivenss = 1;
    }

    /// <summary>
    /// Fills the health gauge visually. The clip offset steps from -1 by 0.03 every 0.01 s, about
    /// 34 steps, before UpdateFishHp sets the real value.
    /// </summary>
    private IEnumerator BattleCountdown() {
        yield return new WaitForSeconds(1.5f);
        EventManager.UpdateEnterBattleModeMethod();
        EventManager.UpdateUIRodInGameBattleMethod(_pForceMax + _pForceBonus, _fForceMax);
        float hp = -1f;
        while (hp < 0) {
            hp += 0.03f;
            _fishHealthGauge.ClipRect = new Rect(hp, 0, 1, 1);
            yield return new WaitForSeconds(0.01f);
        }

        UpdateFishHp();
        StartFishBattle();
        yield return new WaitForSeconds(0.1f);

        EventManager.UserEventActionMethod(EventManager.EVENT_ACTION.START_BATTLE);
       
    }

    /// <summary>
    /// Refreshes _target from FishManager if one is set. Setting _battleBegin is what CheckBattle,
    /// SetDamage and UpdateTension wait for.
    /// </summary>
    private void StartFishBattle() {
        if (CinematicFrameEffect.Instance) {
            CinematicFrameEffect.Instance.ShowEffect();
        } 

        if (FishManager.FishTarget != null) {
            _target = FishManager.FishTarget;
        }
        
        _tensionArrow.transform.localPosition = new Vector3(0, _tensionArrow.transform.localPosition.y, _tensionArrow.transform.localPosition.z);
        _battleBegin = true;

        //battle music
        AudioManager.PlayMusic("msxBattle");

        //TENSION ARROW
        if (TensionArrowClass.Instance != null) {
            TensionArrowClass.Instance.BeginBattle();
        }
    }

    public void SetTarget() {
        _target = FishManager.FishTarget;
    }

    /// <summary>
    /// Calls SetReleaseFish before clearing both target references, so it must run while _target is
    /// still set. The coral event fires 2 s later through PerformShowCoral.
    /// </summary>
    public void ExitBattleMode() {
        CameraShake.Instance.StopCameraShake();
        AudioManager.StopSound("sfxReelClick");
        _isRelled = false;
        _isBattleMode = false;
        _battleBegin = false;
        _isTargetLocked = false;
        _target.SetReleaseFish();
        _warning = false;

        LineClass.Instance.HideLine();
        EventManager.HideTensionWarningMethod();

        _warning = false;

        StopReelSound();

        FishManager.FishTarget = null;

        InGameCameraClass.Instance.ZoomCameraToOrigin(0.8f);
        _target = null;

        CameraFollowClass.Instance.RestoreHook();

        EventManager.UserEventActionMethod(EventManager.EVENT_ACTION.END_BATTLE);
        EventManager.HideBattleWarningMethod();

        AudioManager.StopSound("sfxSpeedUp");
        AudioManager.StopSound("sfxEarthquake2");

        StartCoroutine(PerformShowCoral());

        System.GC.Collect();
    }

    private IEnumerator PerformShowCoral() {
        yield return new WaitForSeconds(2f);
        EventManager.ShowCoralMethod();
    }

    private void StopReelSound() {
        AudioManager.StopSound("sfxReelIn");
        AudioManager.StopSound("sfxReelOut");
        AudioManager.StopSound("sfxReelOutMax");
    }

    private void ReelInDown() {
        // Pressing the reel is ignored outside the battle scene, when reeling is disabled, with no
        // target, or after the catch.
        if (GameController._currentGameScene != GameController.GameScene.OceanBattle) {
            return;
        }

        if (_disableReel) {
            return;
        }

        if (_target == null) {
            return;
        }

        if (_target._isCatched) {
            return;
        }

        //prevent line break
        if (_tension / _tensionMax < -0.95f) {
            EventManager.HideBattleWarningMethod();
            _reelwarning = false;
            _tension = _tensionMax * -0.95f;
        }

        // Each press starts the overheat step from zero.
        _tensionOverHeat = 0;
        _arrowOverheat.color = new Color(1, 1, 1, 1);

        AudioManager.StopSound("sfxReelClick");
        _buttonBlinking.GetComponent<Renderer>().enabled = true;
        _buttonShine.Play();
        _rellButton.SetSprite("Button_02");

        EventManager.UserEventActionMethod(EventManager.EVENT_ACTION.ON_REEL_DOWN);

        // DuelMode gets the button visuals and the event but no pull. Without a locked line, the
        // press is visual only.
        if (_currentBattleMode == BattleMode.DuelMode) {
            return;
        }

        if (!_fishingLineLocked) {
            return;
        }

        _isRelled = true;

        _target._isPulled = true;
        _target.ResetTarget();
    }



    /// <summary>
    /// Releasing the reel pulls high tension back. With a cap of 1500, tension of 1200 drops to
    /// 1110.
    /// </summary>
    private void ReelInUpRelease() {
        if (!_target) {
            return;
        }

        if (_target._isCatched) {
            return;
        }

        //prevent line break
        if (_tension / _tensionMax > 0.75f) {
            EventManager.HideBattleWarningMethod();
            _reelwarning = false;
            _tension = _tensionMax * 0.74f;
        }

        _arrowOverheat.color = new Color(1, 0.6f, 0, 1);

        _combo = 1;
        EventManager.UserEventActionMethod(EventManager.EVENT_ACTION.ON_REEL_UP);
        _rellButton.SetSprite("Button_01");
        _isRelled = false;
        _target._isPulled = false;
        _buttonBlinking.GetComponent<Renderer>().enabled = false;
        _target.ResetTarget();
    }

    /// <summary>
    /// After 1 s the fish enters FINAL_FIGHT, which starts the mini-game. SettingChangeEmotion also
    /// schedules a later emotion change.
    /// </summary>
    private IEnumerator PerformFishRage() {
        yield return new WaitForSeconds(1f);

        ChangeFishEmotion(FishManager.FishBehaviour.FINAL_FIGHT);
        SettingChangeEmotion(FishManager.FishBehaviour.FINAL_FIGHT);
    }

    /// <summary>
    /// Public entry to the same damage path, with all of SetDamage's gates.
    /// </summary>
    public void ForceFishDamage(float dmg, bool isCritical = false) {
        SetDamage(dmg, isCritical);
    }

    /// <summary>
    /// Damage runs in a set order: doubling, rounding by effectiveness, halving when Angry, a floor
    /// of 1, then a random critical factor of 1.5–3. For example, 10 damage against an Angry fish
    /// becomes 5, and as a critical with factor 2 it becomes 10.
    /// </summary>
    private void SetDamage(float dmg, bool isCritical = false) {
        if (!_fishingLineLocked) {
            return;
        }
 
        if (!_battleBegin) {
            return;
        }



        if (_powerUpDoubleDamage) {
            dmg *= 2;
        }

        if (_target._isCatched) {
            return;
        }

        // The health trail is sent with the value before effectiveness, the Angry halving and the
        // critical factor are applied.
        EventManager.UpdateFishHealthTrailMethod(_fishHealth, _fishHealth - dmg, _fishHealthMax);

        dmg = Mathf.Round(dmg * _rodEffectivenss);

        //damage reduce
        if (_target._emotion == FishManager.FishBehaviour.Angry) {
            dmg = Mathf.Round(dmg * 0.5f);
        }


        if (dmg <= 0) {
            dmg = 1f;
        }

        if (isCritical) {
            float critMultiplier = UnityEngine.Random.Range(1.5f, 3f);
            dmg = Mathf.Round(dmg * critMultiplier);
        }

        _fishHealth -= dmg;
        // The hit-count code is 1 for a critical, 3 when the final damage is 1, and 2 otherwise.
        AnalyticsEventManager.Instance.AddHitCount(isCritical ? 1 : dmg == 1 ? 3 : 2);
        CameraShake.Instance.SetCameraShake(true, 0.12f, 0.5f);
        TensionArrowClass.Instance.PerformPunch();


        if (_fishHpCompliment == 0 && _fishHealth <= _fishHealthMax/2) {
            EventManager.ShowComplimentInGameMethod(GameController.GAME_COMPLIMENT.KEEP_IT_UP);
            EventManager.UserEventActionMethod(EventManager.EVENT_ACTION.FISH_HP_UNDER_50);
            _fishHpCompliment++;
        }

        // Health clamps at zero. Only the first zero while _battleFishMode is set starts the final
        // fight, so later hits cannot start it twice.
        if (_fishHealth <= 0) {
            ResetPowerUp();
            _fishHealth = 0;
            if (_battleFishMode) {
                _battleFishMode = false;
                StartCoroutine(PerformFishRage());
            }
        }

        _textFishHP.text = Mathf.Round(_fishHealth) + "/" + (_fishHealthMax);
        _textFishName.Commit();

        _fishDamageCounter++;
        // Sends FISH_DAMAGED on every second hit, then restarts the count.
        if (_fishDamageCounter > 1) {
            EventManager.UserEventActionMethod(EventManager.EVENT_ACTION.FISH_DAMAGED);
            _fishDamageCounter = 0;
        }


        // Criticals get their own effect and text. Other hits pick a text type by double damage,
        // then by a damage of 1, then by Angry with or without the glove.
        if (isCritical) {
            CriticalHitEffect.Instance.ShowEffect(_target._mouth.position);
            UIManager.Instance.SpawnUITextAnim("-" + dmg, new Vector3(_target._fish.position.x, _target._fish.position.y, -15f), 5, UIManager.TextType.CRITICAL_DAMAGE);

            iTween.Stop(_rellButton.gameObject);
            iTween.PunchScale(_rellBase, iTween.Hash("x", 0.2, "y", 0.2, "time", 0.15f, "isLocal", true));
        } else {
            if (_powerUpDoubleDamage) {
                UIManager.Instance.SpawnUITextAnim("-" + dmg + " !! ", new Vector3(_target._fish.position.x, _target._fish.position.y, -15f), 4, UIManager.TextType.DOUBLE_DAMAGE);
            } else if (dmg == 1) {
                UIManager.Instance.SpawnUITextAnim("-" + dmg, new Vector3(_target._fish.position.x, _target._fish.position.y - 0.1f, -15f), 3, UIManager.TextType.WEAK_DAMAGE);
            } else if (_target._emotion == FishManager.FishBehaviour.Angry) {
                if (_powerUpGlove) {
                    UIManager.Instance.SpawnUITextAnim("-" + dmg, new Vector3(_target._fish.position.x, _target._fish.position.y - 0.1f, -15f), 3, UIManager.TextType.DAMAGE);
                } else {
                    UIManager.Instance.SpawnUITextAnim("-" + dmg, new Vector3(_target._fish.position.x, _target._fish.position.y - 0.1f, -15f), 3, UIManager.TextType.ANGRY_DAMAGE);
                }
            } else {
                UIManager.Instance.SpawnUITextAnim("-" + dmg, new Vector3(_target._fish.position.x, _target._fish.position.y - 0.1f, -15f), 3, UIManager.TextType.DAMAGE);
            }

            iTween.Stop(_rellBase);
            iTween.PunchScale(_rellBase, iTween.Hash("x", 0.2, "y", 0.2, "time", 0.15f, "isLocal", true));
        }

        UpdateFishHp();
    }


    /// <summary>
    /// Maps health to a clip offset in [-1, 0]. For example, 30 of 120 gives 0.25 - 1 = -0.75.
    /// </summary>
    private void UpdateFishHp() {
        float hp = (_fishHealth / _fishHealthMax) - 1;
        if (hp < -1) {
            hp = -1f;
        }

        _fishHealthGauge.ClipRect = new Rect(hp, 0, 1, 1);
    }


    private void UpdateTension() {
        // Tension is frozen while there is no tension mode, during duels, before the start, in
        // FINAL_FIGHT, when the fish is Dead, or at zero health.
        if (_noTension) {
            return;
        }

        if (!_fishingLineLocked) {
            return;
        }

        if (_currentBattleMode == BattleMode.DuelMode) {
            return;
        }

        if (!_battleBegin) {
            return;
        }

        if (_target.GetEmotion == FishManager.FishBehaviour.FINAL_FIGHT) {
            return;
        }

        if (_target.GetEmotion == FishManager.FishBehaviour.Dead) {
            return;
        }

        if (_fishHealth <= 0) {
            return;
        }

        //LINE BREAK WARNING EFFECT
        if (_reelIn == 0) {
            if ((_tension / _tensionMax) > -1f &&  (_tension / _tensionMax) < -0.75f) {
                if (!_reelwarning) {
                    EventManager.ShowBattleWarningMethod(0);
                    _reelwarning = true;
                }
            }
        }

        if (_reelIn == 1) {
            if ((_tension / _tensionMax) > 0.75f && (_tension / _tensionMax) < 1f) {
                if (!_reelwarning) {
                    EventManager.ShowBattleWarningMethod(1);
                    _reelwarning = true;
                }
            }
        }

        // Both branches use the same rate. For example, _pForce 800 with _fForce -150 raises
        // tension by 650 per second.
        if (_reelIn == 1) {
            _tension += ((_fForce + _pForce) * Time.deltaTime);
        } else {
            _tension += ((_fForce + _pForce) * Time.deltaTime);
        }



        // Arrow position is the tension ratio scaled to ±2.37 local units. It is clamped to that
        // range below, while _tension itself is not clamped here.
        float position = ((float)_tension / (float)_tensionMax) * 2.37f;
        float color = (_tension / _tensionMax);

        //UPDATE VISUAL
        UpdateForceArrow();

        LineClass.Instance.SetLineColor(color);

        if (position < -2.37f) {
            position = -2.37f;

            EventManager.HideBattleWarningMethod();
        } else if (position > 2.37f) {
            position = 2.37f;

            EventManager.HideBattleWarningMethod();
        }

        // A ratio of 0.9 or more is the break zone and -0.9 or less is the loss zone. Both wear
        // the line every step through SetUpdateRodLifeDamage.
        if ((color) >= 0.9f) {
            if (!_warning) {
                CameraShake.Instance.SetCameraShake(true, 0.05f, 3f);
                EventManager.ShowTensionWarningMethod(color);
                EventManager.UserEventActionMethod(EventManager.EVENT_ACTION.ENTER_BREAK_ZONE);
                _warning = true;
            }

            SetUpdateRodLifeDamage();
            UpdateTensionOverHeat();

        } else if ((color) <= -0.9f) {
            if (!_warning) {
                CameraShake.Instance.SetCameraShake(true, 0.05f, 3f);
                EventManager.ShowTensionWarningMethod(color);
                EventManager.UserEventActionMethod(EventManager.EVENT_ACTION.ENTER_LOSS_ZONE);
                _warning = true;
            }

            SetUpdateRodLifeDamage();
            UpdateTensionOverHeat();

        } else if (Mathf.Abs(_tension / _tensionMax) < 0.9f) {
            if (_warning) {
                EventManager.HideTensionWarningMethod();
                EventManager.UserEventActionMethod(EventManager.EVENT_ACTION.ENTER_SAFE_ZONE);
                EventManager.HideBreakCountDownMethod();
                _warning = false;
                CameraShake.Instance.StopCameraShake();
            }

            _shakeRodLifeLine._isShaking = false;
            _rTensionOverHeat -= _rTensionOverHeatCoolDown * Time.deltaTime;
            UpdateTensionOverHeat();
        }

        _tensionArrow.transform.localPosition = new Vector3(position, _tensionArrow.transform.localPosition.y, _tensionArrow.transform.localPosition.z);
    }

    /// <summary>
    /// Every 0.5 s in a danger zone, this adds -_fForceMax to the wear. For example, with -150 and
    /// a line strength of 1000, the seventh tick reaches 1050, and UpdateTensionOverHeat then
    /// forces the loss.
    /// </summary>
    private void SetUpdateRodLifeDamage() {
        _rTensionOverHeatRestore -= 1f * Time.deltaTime;
        if (_rTensionOverHeatRestore <= 0) {
            _damageCounter++;
            if (_damageCounter == 2f) {
                EventManager.UserEventActionMethod(EventManager.EVENT_ACTION.ROD_DAMAGED);
            }


            UIManager.Instance.SpawnUITextAnim("" + _fForceMax, new Vector3(_rodLifeLine.position.x, _rodLifeLine.position.y + 2f, -15f), 3, UIManager.TextType.DAMAGE);

            AudioManager.PlaySound("sfxCriticalHit");
            EventManager.StartQuickFlashEffectMethod(0f);

            _rTensionOverHeatRestore = 0.5f;
            EventManager.UpdateRodHealthTrailMethod(_rTensionOverHeat, _rTensionOverHeat - (_fForceMax * 100 * Time.deltaTime), _rTensionOverHeatMax);
            _rTensionOverHeat -= _fForceMax;

            UpdateTextLineHealthBar();

            _shakeRodLifeLine.SetShake(true, 0.03f, 3f);
        }
    }

    /// <summary>
    /// Applies one wear hit from outside, using the current _fForce, which after an emotion change
    /// is half of _fForceMax.
    /// </summary>
    public void ForcePlayerRodTakesDamages() {
        UIManager.Instance.SpawnUITextAnim("" + _fForce, new Vector3(_rodLifeLine.position.x, _rodLifeLine.position.y + 2f, -15f), 3, UIManager.TextType.DAMAGE);

        AudioManager.PlaySound("sfxCriticalHit");
        EventManager.StartQuickFlashEffectMethod(0f);

        _rTensionOverHeatRestore = 0.5f;
        EventManager.UpdateRodHealthTrailMethod(_rTensionOverHeat, _rTensionOverHeat - (_fForce * 100 * Time.deltaTime), _rTensionOverHeatMax);
        _rTensionOverHeat -= _fForce;

        UpdateTextLineHealthBar();

        _shakeRodLifeLine.SetShake(true, 0.03f, 3f);
    }

    private void UpdateTextLineHealthBar() {
        // Shows the remaining line health as max minus wear, floored at 0.
        int tempMax = Mathf.RoundToInt(_rTensionOverHeatMax - _rTensionOverHeat);

        if (tempMax <= 0) {
            tempMax = 0;
        }

        _textLineHealth.text = "" + Mathf.RoundToInt(tempMax);
    }

    /// <summary>
    /// Reached from the event, from wear hitting its maximum, and from the session-over check in
    /// FixedUpdate.
    /// </summary>
    void HandleonForceLoseFishEvent() {
        EventManager.UserEventActionMethod(EventManager.EVENT_ACTION.ROD_BREAK);
        StartCoroutine(PerformBreakTensionLine());
    }

    private void UpdateForceArrow() {
        // The arrow tints are all-or-nothing, because Lerp with t of 0 or 1 returns an endpoint
        // colour.
        _tc = _pForce + _fForce + _tensionOverHeat;
        int _playerForce = Mathf.RoundToInt(_pForce + _pForceBonus);
        int _fishForce = Mathf.Abs(Mathf.RoundToInt(_fForce));

        if (_playerForce <= 0) {
            _playerForce = 0;
        }

        _textPlayerForce.text = "" + _playerForce + " f";
        _textFishForce.text = "" + _fishForce + " f";

        _textPlayerForce.Commit();
        _textFishForce.Commit();

        if (_tc > 0) {
            _playerForceArrow.color = Color.Lerp(_white, _green, 1f);
            _fishForceArrow.color = Color.Lerp(_white, _red, 0);

        } else {
            _playerForceArrow.color = Color.Lerp(_white, _green, 0);
            _fishForceArrow.color = Color.Lerp(_white, _red, 1);
        }
    }

    /// <summary>
    /// The green zone rests for a random 1–2 s, then glides to a new target and rests again once
    /// within 0.2. With the glove on it is pinned at x 0.
    /// </summary>
    private void UpdateBattleGauge() {
        UpdateTensionBar();

        if (!_powerUpGlove) {
            if (_bgWait) {
                _bgWaitCounter -= 1f * Time.deltaTime;
                if (_bgWaitCounter <= 0) {
                    ResetBattleGaugeTarget();
                }
            } else {
                _battleGauge.localPosition = Vector3.SmoothDamp(_battleGauge.localPosition, _bgTarget, ref _bgVelocity, _bgSmoothDamp, _bgMaxSpeed);
                if (Vector3.Distance(_battleGauge.localPosition, _bgTarget) <= 0.2f) {
                    _bgWaitCounter = UnityEngine.Random.Range(1f, 2f);
                    _bgWait = true;
                }
            }
        } else {
            _tempGreenZonePos = _battleGauge.localPosition;
            _tempGreenZonePos.x = 0;
            _battleGauge.localPosition = _tempGreenZonePos;
        }
    }

    /// <summary>
    /// Picks a sideways step of 0.1–2.3 in a random direction. The step is applied only if the new
    /// x stays within ±1.5, and it is 0 while the fish is fatigued, so in those cases the zone
    /// stays put for another rest.
    /// </summary>
    private void ResetBattleGaugeTarget() {
        float _rot = UnityEngine.Random.Range(-1.5f, 1.5f);

        float disX;
        if (_rot < 0)
            disX = UnityEngine.Random.Range(-0.1f, -2.3f);
        else
            disX = UnityEngine.Random.Range(0.1f, 2.3f);

        if (_target._emotion == FishManager.FishBehaviour.Fatique) {
            disX = 0;
        }

        if (Mathf.Abs(_bgTarget.x + disX) < 1.5f) {
            _bgTarget.x += disX;
        }

        _bgTarget.z = -0.1f;
        _bgWait = false;
    }

    private Vector3 _bgTarget = Vector3.zero;
    private Vector3 _bgVelocity;
    private float _bgSmoothDamp = 0.2f;
    private float _bgMaxSpeed = 500;
    private float _bgWaitCounter = 0;
    private bool _bgWait = true;
    private Vector3 _tempGreenZonePos;
    public bool _isInGreenZone = false;
    public int _ringZone = 0;
    public tk2dSpriteAnimator _emotionAnim = null;
    public tk2dSpriteAnimator _emotionShiningEffect = null;
    public tk2dSprite _emotionBackground = null;
    public tk2dTextMesh _emotionText = null;

    /// <summary>
    /// The green zone's half-width is the gauge scale plus 0.2. At scale 0.3 and x 0.5, the arrow
    /// is green between 0.0 and 1.0. The glove's width of 100 makes it always green. Ring events
    /// fire only when the zone changes.
    /// </summary>
    private void UpdateTensionBar() {
        float ta = _tensionArrow.transform.localPosition.x;
        float bgScaleX = _battleGauge.localScale.x + 0.2f;
        float posX = _battleGauge.localPosition.x;

        if (_powerUpGlove) {
            bgScaleX = 100;
        }

        if (ta < posX - bgScaleX) {
            _emotionBackground.color = new Color(0, 1f, 1f, 1);
            if (_ringZone != 1) {
                EventManager.UserEventActionMethod(EventManager.EVENT_ACTION.EXIT_TENSION_RING_BLUE);
                _ringZone = 1;
            }
            _isInGreenZone = false;
        } else if (ta > posX + bgScaleX) {
            _emotionBackground.color = new Color(1, 0, 0, 1);
            if (_ringZone != 3) {
                EventManager.UserEventActionMethod(EventManager.EVENT_ACTION.EXIT_TENSION_RING_RED);
                _ringZone = 3;
            }
            _isInGreenZone = false;
        } else {
            _emotionBackground.color = new Color(0, 1, 0, 1);
            if (_ringZone != 2) {
                EventManager.UserEventActionMethod(EventManager.EVENT_ACTION.ENTER_TENSION_RING);
                _ringZone = 2;
            }
            _isInGreenZone = true;
        }
    }

    private IEnumerator PerformReleaseTensionLine() {
        EventManager.UpdateExitBattleModeMethod();
        _fishingLineLocked = false;
        StopReelSound();
        _target.SetBattleMode(false);
        FishLostEffect.Instance.ShowEffect();
        InGameCameraClass.Instance.ZoomCameraToBattleMode(0.5f, 1f);

        yield return new WaitForSeconds(0.1f);
        ShiningEffectClass.Instance.HideEffect();
        _lineBreakAnim.Sprite.color = Color.yellow;
        _lineBreakAnim.PlayFromFrame("RopeLost", 0);
        LineClass.Instance.HideLine();
        AudioManager.PlaySound("sfxRelease");
        yield return new WaitForSeconds(1f);

        ExitBattleMode();
        EventManager.ChangeGameSceneMethod(GameController.GameScene.OceanBegin);
        EventManager.ShowFishingResultMethod(FishManager.FishResult.Failed);

        GameController.Instance.CheckGameResult();
    }

    private IEnumerator PerformBreakTensionLine() {
        // Clearing _isBattleMode first makes CheckBattle fail from the next step, so a maxed wear
        // needle cannot restart this coroutine.
        _isBattleMode = false;
        yield return new WaitForSeconds(1f);
        CameraFollowClass.Instance.HideFishingLine();
        // The fish id and name are captured now, because ExitBattleMode later sets _target to
        // null.
        int fishId = _target._id;
        FishModel.FishSubStructure _fishSubData = FishModel.Instance.GetFishSubData(_target._id, _target._sub_id);
        string fishName = _fishSubData.subName;
        EventManager.UpdateExitBattleModeMethod();
        _fishingLineLocked = false;
        StopReelSound();
        _target.SetBattleMode(false);
        InGameCameraClass.Instance.ZoomCameraToOrigin(10f);
        BreakLineEffect.Instance.ShowEffect();
        yield return new WaitForSeconds(0.1f);
        ShiningEffectClass.Instance.HideEffect();
        _lineBreakAnim.Sprite.color = Color.red;
        _lineBreakAnim.PlayFromFrame("RopeBreak", 0);
        LineClass.Instance.HideLine();
        AudioManager.PlaySound("sfxRopeBreak");
        AudioManager.PlaySound("FT_LOSS");
        yield return new WaitForSeconds(1f);

        ExitBattleMode();
        EventManager.ShowFishingResultMethod(FishManager.FishResult.Failed);
        EventManager.ChangeGameSceneMethod(GameController.GameScene.OceanBegin);

        GameController.Instance.CheckGameResult();
        if (PlayerProgressionData.Instance.EventProgressionState == 4 && fishId == 9001) {
            EventManager.UserEventActionMethod(EventManager.EVENT_ACTION.BAHAMUT_RELEASED);
        }

        PlayerStatusData.Instance.AddFishLost();

        /*ANALYTIC*/
        double time = AnalyticsEventManager.Instance.GetSpanHook();
        Dictionary<string, object> _dataToSend = new Dictionary<string, object>();
        _dataToSend.Add("Fish type", fishName);
        _dataToSend.Add("Time spent", time);
        _dataToSend.Add("Rod used", InventoryRodData.Instance.GetEquippedData().rodId);
        _dataToSend.Add("Level location", PlayerProgressionData.Instance._currentLocation.ToString());
        _dataToSend.Add("Level site", PlayerProgressionData.Instance._currentSite.ToString());
        _dataToSend.Add("Success", false);
        _dataToSend.Add("Burning spear used ", AnalyticsEventManager.Instance.GetBurningSpear());
        _dataToSend.Add("Gloves used ", AnalyticsEventManager.Instance.GetGloves());
        _dataToSend.Add("Normal hit count", AnalyticsEventManager.Instance.normalHitCount);
        _dataToSend.Add("Critical hit count", AnalyticsEventManager.Instance.criticalHitCount);
        _dataToSend.Add("Weak hit count", AnalyticsEventManager.Instance.weakHitCount);

        AnalyticsEventManager.Instance.SendAnalytics("Finish_fish", _dataToSend);
    }

    private IEnumerator PerformUserActionAngry() {
        yield return new WaitForSeconds(0.2f);
        EventManager.UserEventActionMethod(EventManager.EVENT_ACTION.FISH_ANGRY);
    }

    public void ChangeFishEmotion(FishManager.FishBehaviour emotion) {
        // Ignored without a target, after the catch, or outside battle mode. The shine and the
        // Angry feedback play only when the emotion actually changes.
        if (!_target) {
            return;
        }

        if (_target._isCatched) {
            return;
        }

        if (!_isBattleMode) {
            return;
        }

        if (emotion != _target._emotion) {
            _emotionShiningEffect.Play();
            if (emotion == FishManager.FishBehaviour.Angry) {
                ForceReleaseReel();
                //to give the player feedback that the fish behaviour changed to angry. In this case, right after pressing the reel. Meaning, they cannot do anything.
                //well, the can reel, but the fish will just instantly rush again regardless of how much tension is released. 
                Handheld.Vibrate();
                CameraShake.Instance.SetCameraShake(true, 0.12f, 0.15f);
                AudioManager.PlaySound("sfxSwitchEmotion");
            }
        }


        // Angry and Rage schedule Fatique, and Fatique schedules Angry, so the fish alternates
        // unless _calmFish or _angryFish overrides SettingChangeEmotion.
        switch (emotion) {
            case FishManager.FishBehaviour.Angry:
                _emotionAnim.Play("FishAngry");
                _target._anim.speed = 2f;
                _target._anim.SetTrigger("Angry");
                _emotionBackground.color = new Color(1f, 0.2f, 0.2f, 1f);
                _target._emotion = emotion;
                _emotionText.text = "Angry!!";
                CameraFollowClass.Instance._smoothTime = 0.3f;

                // The pull starts at half the cap. For example, an angry force of -150 gives
                // _fForce of -75.
                _fForceMax = _fAngryForce;
                _fForce = _fForceMax / 2;

                EventManager.UpdateUIRodInGameBattleMethod(_pForceMax + _pForceBonus, _fForceMax);
                StartCoroutine(PerformUserActionAngry());
                SettingChangeEmotion(FishManager.FishBehaviour.Fatique);
                break;
            case FishManager.FishBehaviour.Rage:
                _emotionAnim.Play("FishAngry");
                _target._anim.speed = 2f;
                _target._anim.SetTrigger("Angry");
                EventManager.UserEventActionMethod(EventManager.EVENT_ACTION.FISH_ANGRY);
                _emotionBackground.color = new Color(1f, 0.2f, 0.2f, 1f);
                _target._emotion = emotion;
                _emotionText.text = "Angry!!";
                CameraFollowClass.Instance._smoothTime = 0.3f;

                _fForceMax = _fRageForce;
                _fForce = _fForceMax / 2;

                EventManager.UpdateUIRodInGameBattleMethod(_pForceMax + _pForceBonus, _fForceMax);
                _bossBehaviourCounter = UnityEngine.Random.Range(20f, 60f);
                SettingChangeEmotion(FishManager.FishBehaviour.Fatique);
                break;

            case FishManager.FishBehaviour.Fatique:
                EventManager.UserEventActionMethod(EventManager.EVENT_ACTION.FISH_FATIQUE);
                _target._anim.SetTrigger("Fatique");
                _target._emotion = emotion;
                _fForceMax = _fFatiqueForce;
                _fForce = _fForceMax / 2;
                EventManager.UpdateUIRodInGameBattleMethod(_pForceMax + _pForceBonus, _fForceMax);
                InGameCameraClass.Instance.ZoomCameraTo(0.3f, 1f);
                _emotionAnim.Play("FishFatique");
                _emotionText.text = "Fatique";
                CameraFollowClass.Instance._smoothTime = 0.1f;

                SettingChangeEmotion(FishManager.FishBehaviour.Angry);
                break;
            // Runs only during TuckOfWar, so it cannot start while a mini-game is already running.
            case FishManager.FishBehaviour.FINAL_FIGHT:
                if (_currentBattleMode != BattleMode.TuckOfWar) {
                    return;
                }
                _emotionAnim.Play("FishRage");
                _emotionText.text = "Strugle!!";
                EventManager.HideBattleUIMethod();
                EventManager.StartQuickFlashEffectMethod(0f);
                InGameCameraClass.Instance.ZoomCameraTo(0.3f, 0.5f);

                int minigame_type = _target._QTA_Type;
                int minigame_level = _target._QTA_Level;

                // Below progression state 2, type 0 is forced, which catches the fish with no
                // mini-game.
                if (PlayerProgressionData.Instance.EventProgressionState < 2) {
                    minigame_type = 0;
                }

                //ROLL A DICE
                if (minigame_type == 0) {
                    _target.SetUnFrozen();
                    _fishHealth = 0;
                    _target._catchCountDown = 1.5f;
                    _target._isCatched = true;

                    if (SpeedLineEffect.Instance) {
                        SpeedLineEffect.Instance.ShowEffect();
                    }
                    _target.ActivateBubble();
                    CameraShake.Instance.SetCameraShake(true, 0.12f, 100f);
                    AudioManager.PlaySound("sfxSpeedUp");
                    AudioManager.PlaySound("FT_PULL");
                    _target._emotion = FishManager.FishBehaviour.Dead;

                } else if (minigame_type == 1) {
                    EventManager.StartQTAMiniGameMethod(BattleMode.QTA_TAP_SEQUENCE, minigame_level);
                } else if (minigame_type == 2) {
                    EventManager.StartQTAMiniGameMethod(BattleMode.QTA_SWIPE_SEQUENCE, minigame_level);
                } else if (minigame_type == 3) {
                    EventManager.StartQTAMiniGameMethod(BattleMode.QTA_FILL_THE_GAUGE, minigame_level);
                } else if (minigame_type == 4) {
                    EventManager.StartQTAMiniGameMethod(BattleMode.QTA_DOUBLE_TAP_N_SWIPE, minigame_level);
                } else if (minigame_type == 5) {
                    EventManager.StartQTAMiniGameMethod(BattleMode.QTA_GESTURE, minigame_level);
                } else if (minigame_type == 6) {
                    EventManager.StartQTAMiniGameMethod(BattleMode.QTA_FLICK_FISH, minigame_level);
                } else if (minigame_type == 7) {
                    EventManager.StartQTAMiniGameMethod(BattleMode.QTA_MOVING_TAP, minigame_level);
                } else if (minigame_type == 8) {
                    EventManager.StartQTAMiniGameMethod(BattleMode.QTA_SPINNING, minigame_level);
                } else if (minigame_type == 9) {
                    EventManager.StartQTAMiniGameMethod(BattleMode.QTA_SHAKE, minigame_level);
                } else {
                    //places the default one in
                    EventManager.StartQTAMiniGameMethod(BattleMode.QTA_DOUBLE_TAP_N_SWIPE, minigame_level);
                }

                break;
        }
    }

    /// <summary>
    /// Sets the next change 1–10 s ahead. _calmFish forces Fatique and _angryFish forces Angry, in
    /// that order of priority.
    /// </summary>
    private void SettingChangeEmotion(FishManager.FishBehaviour behaviour) {
        _fishBehaviourCounter = UnityEngine.Random.Range(1f, 10f);
        if (_target._calmFish) {
            _setBehaviour = FishManager.FishBehaviour.Fatique;
        } else if (_target._angryFish) {
            _setBehaviour = FishManager.FishBehaviour.Angry;
        } else {
            _setBehaviour = behaviour;
        }
    }

    public void PlayWaterSplash(float xpos) {
        // Plays once per battle, because EngageBattle clears the flag.
        if (_isWaterSplash) {
            return;
        }

        _isWaterSplash = true;
        _waterSplash.GetComponent<Renderer>().enabled = true;
        _waterSplash.transform.position = new Vector3(xpos, _waterSplash.transform.position.y, _waterSplash.transform.position.z);
        _waterSplash.PlayFromFrame(0);

        AudioManager.PlaySound("sfxSplash");
    }

    private void CheckReel() {
        // While the reel is held, this ramps player pull and deals timed hits. While it is
        // released, it drifts tension toward slack and updates the reel sounds.
        if (_isRelled) {
            //rell sound
            if (_reelIn == 0) {
                _reelIn = 1;
                AudioManager.StopSound("sfxReelOutMax");
                AudioManager.StopSound("sfxReelOut");
                AudioManager.PlaySound("sfxReelIn");
            }

            // The ramp reaches the cap in 0.2 s. With _pForceMax 800, that is 4000 per second.
            if (_pForce < _pForceMax) {
                _pForce += (_pForceMax * 5f) * Time.deltaTime;
            } else {
                _pForce = _pForceMax;
            }

            // After the catch, reeling only bumps tension. The first step with health at zero
            // resets it to 10% and plays the catch sound once.
            if (_target._isCatched) {
                ReelClass.speed = 3;

                _soundDamageCounter -= 2f * Time.deltaTime;

                if (_soundDamageCounter <= 0) {

                    _tensionOverHeat += _baseTensionOverHeat;
                    
                    // The cap is _pForceBonus, which LoadFishingEquipment sets to 0, so these
                    // bumps never lift _tensionOverHeat above 0.
                    if (_tensionOverHeat > _pForceBonus) {
                        _tensionOverHeat = _pForceBonus;
                    }

                    _tension += _tensionOverHeat;
                    
                    _soundDamageCounter = _soundDamageDelay;
                }

                if (_fishHealth <= 0) {
                    _fishHealth = _fishHealthMax * 0.1f;
                    AudioManager.PlaySound("sfxCatch");
                }
            } else if (_noTension) {

                _soundDamageCounter -= 3 * Time.deltaTime;

                if (_soundDamageCounter <= 0) {
                    _soundDamageCounter = _soundDamageDelay;
                    _tensionOverHeat += _baseTensionOverHeat / 5;

                    if (_tensionOverHeat > _pForceBonus) {
                        _tensionOverHeat = _pForceBonus;
                    }

                    _tension += _tensionOverHeat;

                    float minDmg = _rodDamage;
                    float maxDmg = _rodDamage + 2;
          
                    // A roll above 90 out of 100 is a critical, about a 10% chance.
                    float critChance = UnityEngine.Random.Range(0f, 100f);
                    // A critical base is rod damage plus 10%, rounded. Rod damage 20 gives 22,
                    // which SetDamage then multiplies by 1.5–3.
                    float criticalDamage = Mathf.RoundToInt(minDmg + (minDmg * 0.10f));

                    if (critChance > 90) {
                        AudioManager.PlaySound("sfxCriticalHit");
                        EventManager.UserEventActionMethod(EventManager.EVENT_ACTION.CRITICAL_HIT);
                        SetDamage(criticalDamage, true);
                    } else {
                        AudioManager.PlaySound("sfxPullAttack1");
                        SetDamage(minDmg, false);
                    }


                    _combo++;
                    EventManager.StartComboEffectMethod(_combo, false);
                }
            } else if (_isInGreenZone) {

                _soundDamageCounter -= 3 * Time.deltaTime;

                if (_soundDamageCounter <= 0) {
                    _soundDamageCounter = _soundDamageDelay;
                    _tensionOverHeat += _baseTensionOverHeat / 5;

                    if (_tensionOverHeat > _pForceBonus) {
                        _tensionOverHeat = _pForceBonus;
                    }

                    _tension += _tensionOverHeat;

                    float minDmg = _rodDamage;
                    float maxDmg = _rodDamage + 2;

                    float critChance = UnityEngine.Random.Range(0f, 100f);
                    float criticalDamage = Mathf.RoundToInt(minDmg + (minDmg*0.10f));

                    if (critChance > 90) {
                        AudioManager.PlaySound("sfxCriticalHit");
                        EventManager.UserEventActionMethod(EventManager.EVENT_ACTION.CRITICAL_HIT);
                        SetDamage(criticalDamage, true);
                    } else {
                        AudioManager.PlaySound("sfxPullAttack1");
                        SetDamage(minDmg, false);
                    }


                    _combo++;
                    EventManager.StartComboEffectMethod(_combo, false);
                }
            } else {
                // Outside the green zone, reeling ticks at the slower rate and deals 1 damage.
                // After SetDamage's Angry halving rounds that to 0, its floor brings it back to 1.
                _soundDamageCounter -= 2f * Time.deltaTime;

                if (_soundDamageCounter <= 0) {
                    ReelClass.dir = 1;
                    AudioManager.PlaySound("sfxRellStuck");
                    _tensionOverHeat += _baseTensionOverHeat;

                    if (_tensionOverHeat > _pForceBonus) {
                        _tensionOverHeat = _pForceBonus;
                    }

                    _tension += _tensionOverHeat;

                    _soundDamageCounter = _soundDamageDelay;

                    SetDamage(1, false);

                }
            }
        } else {

            // A positive step decays at 10 per second. Otherwise it grows more negative by 1 per
            // second and is added to tension every step, clamped at -_tensionMax for both.
            if (_tensionOverHeat > 0) {
                _tensionOverHeat -= 10f * Time.deltaTime;
            } else {
                _tensionOverHeat -= 1f * Time.deltaTime;

                if (_tensionOverHeat < _tensionMax * -1) {
                    _tensionOverHeat = _tensionMax * -1;
                }


                _tension += _tensionOverHeat;

                if (_tension <= _tensionMax * -1) {
                    _tension = _tensionMax * -1;
                }
            }


            // Runs once per release. It zeroes player pull, so tension starts falling right away.
            if (_reelIn == 1) {
                _reelIn = 0;
                ReelClass.dir = 0;
                ReelClass.speed = 0;

                AudioManager.StopSound("sfxReelIn");
                AudioManager.PlaySound("sfxReelOut");

                _pForce = 0;
            }

            if (_target.GetEmotion == FishManager.FishBehaviour.Fatique) {
                if (ReelClass.speed == 3) {
                    ReelClass.speed = 0;

                    AudioManager.StopSound("sfxReelIn");
                    AudioManager.StopSound("sfxReelOutMax");
                    AudioManager.PlaySound("sfxReelOut");
                }
            } else {
                if (ReelClass.speed == 1) {
                    ReelClass.speed = 3;
                    AudioManager.StopSound("sfxReelIn");
                    AudioManager.StopSound("sfxReelOut");
                    AudioManager.PlaySound("sfxReelOutMax");
                }
            }
        }
    }



    /// <summary>
    /// Both timers fire once, then park at infinity until ChangeFishEmotion or SettingChangeEmotion
    /// re-arms them.
    /// </summary>
    private void UpdateFishBehaviour() {
        if (_target._isRageEnable) {
            if (_bossBehaviourCounter < 0) {
                _bossBehaviourCounter = float.PositiveInfinity;
                ChangeFishEmotion(FishManager.FishBehaviour.Rage);
            } else {
                _bossBehaviourCounter -= 1f * Time.deltaTime;
            }
        }

        if (_fishBehaviourCounter < 0) {
            _fishBehaviourCounter = float.PositiveInfinity;
            ChangeFishEmotion(_setBehaviour);
        } else {
            _fishBehaviourCounter -= 1f * Time.deltaTime;
        }
    }

    /// <summary>
    /// All battle updates need an unpaused game, a target, battle mode, a started battle and a
    /// locked line.
    /// </summary>
    private bool CheckBattle() {
        if (_isPause) {
            return false;
        }

        if (_target == null) {
            return false;
        }

        if (!_isBattleMode || !_battleBegin || !_fishingLineLocked) {
            return false;
        }

        return true;
    }

    private void ResetTensionOverHeat() {
        _rTensionOverHeat = 0f;
        UpdateTensionOverHeat();
    }

    /// <summary>
    /// Clamps wear and forces the loss at the maximum. The needle rotates from 0 to 148 degrees, so
    /// half wear gives 74.
    /// </summary>
    private void UpdateTensionOverHeat() {
        if (_rTensionOverHeat >= _rTensionOverHeatMax) {
            _rTensionOverHeat = _rTensionOverHeatMax;
            HandleonForceLoseFishEvent();
        } else if (_rTensionOverHeat <= 0) {
            _rTensionOverHeat = 0;
        }

        float tempPos = _rTensionOverHeat / _rTensionOverHeatMax;

        Vector3 rInRot = _rodLifeLine.localEulerAngles;
        rInRot.z = Mathf.Lerp(0f, 148f, tempPos);
        _rodLifeLine.localEulerAngles = rInRot;
    }

    /// <summary>
    /// Sends a critical of 99999 through SetDamage, which still applies all of its gates.
    /// </summary>
    public void InstantKill() {
        AudioManager.PlaySound("sfxCriticalHit");
        EventManager.UserEventActionMethod(EventManager.EVENT_ACTION.CRITICAL_HIT);
        SetDamage(99999f, true);
    }

    public void EnablePowerUpGlove() {
        _powerUpGlove = true;
        _battleGauge.localScale = new Vector3(1, 1, 1);
    }

    public void DisablePowerUpGlove() {
        _powerUpGlove = false;
        _battleGauge.localScale = new Vector3(0.3f, 1, 1);
    }

    /// <summary>
    /// Called when the fish turns Angry. It drops the reel the same way ReelInUpRelease does, with
    /// a click sound and different overheat colours, and without resetting the combo.
    /// </summary>
    private void ForceReleaseReel() {
        if (!_target) {
            return;
        }

        if (_target._isCatched) {
            return;
        }

        //prevent line break
        if (_tension / _tensionMax > 0.75f) {
            EventManager.HideBattleWarningMethod();
            _reelwarning = false;
            _tension = _tensionMax * 0.74f;
        }

        EventManager.UserEventActionMethod(EventManager.EVENT_ACTION.ON_REEL_UP);
        _rellButton.SetSprite("Button_01");
        _isRelled = false;

        AudioManager.PlaySound("sfxReelClick");

        _target._isPulled = false;
        _buttonBlinking.GetComponent<Renderer>().enabled = false;
        _target.ResetTarget();
        _arrowOverheat.color = new Color(0, 0, 0, 1);
        _tensionBarOverheat.color = new Color(1, 0.6f, 0, 1);
    }

    void FixedUpdate() {
        // When the game session ends mid-battle, the fish is lost once. Clearing _isBattleMode
        // stops this from repeating.
        if (InGame_UI.Instance._isGameSessionIsOver && _isBattleMode) {
            HandleonForceLoseFishEvent();
            _isBattleMode = false;
        }

        if (!CheckBattle()) {
            return;
        }

        //INPUT SENSITIVE
        if (Input.GetKeyDown(KeyCode.Space)) {
            ReelInDown();
        }

        if (Input.GetKeyDown(KeyCode.S)) {

            AudioManager.PlaySound("sfxReelClick");
        }

        if (Input.GetKeyUp(KeyCode.Space)) {
            ReelInUpRelease();
        }

        // Reel, emotion, tension and gauge run in this order, so tension uses the player pull
        // updated in the same step.
        switch (_currentBattleMode) {
            case BattleMode.TuckOfWar:
                CheckReel();
                UpdateFishBehaviour();
                UpdateTension();
                UpdateBattleGauge();
                break;
            case BattleMode.DuelMode:
                break;
        }

        // Keeps the target's fish object active for as long as the battle runs.
        if (!_target._fish.gameObject.activeInHierarchy) {
            _target._fish.gameObject.SetActive(true);
        }

        if (Input.GetKeyDown(KeyCode.K)) {

            InstantKill();
        }
    }
}
