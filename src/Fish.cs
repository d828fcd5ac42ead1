/*
 * Drives a single fish in a fishing game: its wandering, chasing the bait, getting hooked,
 * fighting in battle, being reeled in, and escaping or being recycled. Update runs
 * UpdateBehaviour, which dispatches on the _emotion state, and then UpdateFishLimit. Most movement
 * works by placing the _target transform and easing the visible _fish child toward it with
 * Vector3.SmoothDamp, using _speed and _smoothDamp; arrival within _approachTarget picks the next
 * target. Global events from EventManager switch states, for example the hook button press
 * starting a battle. State shared with FishManager, BattleSystem and the camera singletons, such
 * as FishManager.FishTarget and the chaser count, ties this fish to the rest of the scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Fish : MonoBehaviour {

	public bool _calmFish = false;
	public bool _angryFish = false;
	public bool _isNeverEscape = false;
	public bool _isRageEnable = false;
	public bool _isEventFish = false;
	public bool _isManualStatsInput = false;

	public int _id = 1;
	public int _sub_id = 2;
	public int _level = 1;
	public int _health = 100;
	public int _fishSize = 2;
	public int _fishQuality = 0;

	/// <summary>
	/// Force values kept on the component; GetRageForce returns 0 regardless of them.
	/// </summary>
	public float _fFatiqueForce = -500;
	public float _fAngryForce = -500;
	public float _fRageForce = -500;

	public FishManager.FishBehaviour _emotion = FishManager.FishBehaviour.Normal;
	public int _QTA_Type = 1;
	public int _QTA_Level = 1;

	public float _speed = 1f;
	public float _smoothDamp = 100f;
	private float _rotSpeed = 100f;
	public float _subtleMin = 3f;
	public float _subtleMax = 5f;
	public float _agresiveMin = 12f;
	public float _agresiveMax = 15f;
	/// <summary>
	/// Distance from _fish to _target at which the target counts as reached; DetermineTarget
	/// re-rolls it between 2 and 4.
	/// </summary>
	public float _approachTarget = 4f;
	public float _diveMax = 5f;

	/// <summary>
	/// Countdown timer in seconds, decreased only in CheckBait; reaching zero triggers a chase-bait
	/// roll.
	/// </summary>
	public float _rolldiceTargeMovement = 60f;
	/// <summary>
	/// Countdown in seconds before a chasing fish gives up; Hooked sets it to 9999 so the fish
	/// keeps waiting on the hook.
	/// </summary>
	public float _rolldiceChaseBait = 5f;
	public float _rolldiceGiveUp = 3f;

	public bool _forceFishCatchBait = false;
	public bool _isInstantHook = false;

	protected Vector3 _velocity = Vector3.zero;
	private float _dampTime = 3;
	public float _baitAffectRadius = 1;
	/// <summary>
	/// Smooth time saved at speed-up so each line pull in HandleonPullLineEvent can restore it
	/// after UpdateChasingBait has shrunk _smoothDamp.
	/// </summary>
	protected float _prefSmoothDamp = 0.3f;

	public bool _isCatched = false;
	public bool _isCollected = false;

	public bool _isFrozen = false;
	public bool _isPulled = false;
	public bool _isEscape = false;
	public bool _isBoss = false;
	protected bool _isSpeedUp = false;
	private float _maxSpeedCatch = 12f;

	public Transform[] _bossBattleZoomPoints;
	public ParticleSystem[] _bossBattleParticles;

	public Transform GetFish {
		get { return _fish; }
	}
	private bool _levelIndicator = true;
	private FishLevelIndicator _fli;

	public FishShader _textureShader;
	public FishShader[] _textureShaders;
	public Transform _mouth;
	public GameObject _bubble;
	public Animator _anim;
	private FishIlluminate _illuminate;

	private float _rot = 0;
	public bool _isFlip = false;

	public Vector3 _tRot;
	private Vector3 rVelocity = Vector3.zero;
	private Vector3 frVelocity = Vector3.zero;

	private Transform _thisTransform;
	public Transform _target;
	public Transform _fish;
	public Transform _fishr;
	public float _zrot = 0;

	public Vector3 _normalEulerAngle;

	public GameObject _targetMission;
	public GameObject _attractedIcon;
	public FishResearchProgress _fishResearchProgress;


	/// <summary>
	/// Caches the transform; OnEnable and every movement method rely on _thisTransform, so derived
	/// classes overriding this must call the base.
	/// </summary>
	protected virtual void Awake() {
		_thisTransform = this.transform;
	}

	/// <summary>
	/// ResetFish runs before the subscriptions so a reused fish starts in Normal state before any
	/// event can reach it; each += here is paired with a -= in OnDisable.
	/// </summary>
	void OnEnable() {
		ResetFish();
		EventManager.onChangeGameSceneEvent += HandleonChangeGameSceneEvent;
		EventManager.onPullLineEvent += HandleonPullLineEvent;
		EventManager.onHookButtonPressedEvent += HandleonHookButtonPressedEvent;
		EventManager.onHookButtonReleasedEvent += HandleonHookButtonReleasedEvent;
		EventManager.onShowHookButtonEvent += HandleonShowHookButtonEvent;
		EventManager.onSetAllFishEscapeEvent += HandleonSetAllFishEscapeEvent;
	}

	void OnDisable() {
		EventManager.onChangeGameSceneEvent -= HandleonChangeGameSceneEvent;
		EventManager.onPullLineEvent -= HandleonPullLineEvent;
		EventManager.onHookButtonPressedEvent -= HandleonHookButtonPressedEvent;
		EventManager.onHookButtonReleasedEvent -= HandleonHookButtonReleasedEvent;
		EventManager.onShowHookButtonEvent -= HandleonShowHookButtonEvent;
		EventManager.onSetAllFishEscapeEvent -= HandleonSetAllFishEscapeEvent;
	}

	public void SetUpFishQuality(int quality) {
		_fishQuality = quality;
		// Expects a child named "Fish" whose first child carries the FishIlluminate component.
		_illuminate = this.transform.FindChild("Fish").GetChild(0).GetComponent<FishIlluminate>();
		_illuminate.SetIlluminate(quality);
	}

	public void ForceFishSubId(int subId) {
		_sub_id = subId;
		SetTexture();
	}

	/// <summary>
	/// Turns on the mission marker only when a quest is active and this fish's id and sub id both
	/// match the quest's fish.
	/// </summary>
	public void DetermineTargetFish() {
		if(QuestGenerator.Instance.CurrentQuest > 0) {
			MainQuestModel.MainQuestClass quest = MainQuestModel.Instance.GetQuest(QuestGenerator.Instance.CurrentQuest);
			if(quest._fishId > 0 && _id == quest._fishId  && _sub_id == quest._fishSubId) {
				_targetMission.SetActive(true);
			}
		}
	}

	void Start() {
		ResetTarget();
	}

	public void SetIdSubId(int id, int subId) {
		_id = id;
		_sub_id = subId;
		// Routing through ForceFishSubId also reloads the texture for the new id pair.
		ForceFishSubId(_sub_id);

		SpawnLevelIndicator();
	}

	void SpawnLevelIndicator() {
	}

	public void setTextureToShilouete() {
		if(_textureShader != null) {
			_textureShader.SetFishSilhouette(0);
		}
	}

	/// <summary>
	/// Puts the fish in a fixed pose. Without animation it stops the animator and zeroes rotations;
	/// with animation it keeps playing and turns the fish 90 degrees about z. The y scale is made
	/// positive first to undo any earlier Flip, and the local x and y offset of _fish is cleared.
	/// </summary>
	public void SetFrozen(bool animate = false) {
		_thisTransform.localScale = new Vector3(_thisTransform.localScale.x, Mathf.Abs(_thisTransform.localScale.y), _thisTransform.localScale.z);
		_isFrozen = true;
		SetTexture();
		if(_textureShader != null) {
			_textureShader.ShowFishTexture();
		}
		float scale = 1;
		if(!animate) {
			_anim.speed = 0;
			_thisTransform.eulerAngles = new Vector3(0, 0, 0);
			_fish.eulerAngles = new Vector3(0, 0, 0);
			_fish.localScale = new Vector3(scale, scale, scale);
		}
		else {
			_anim.speed = 1;
			_isFlip = false;
			_thisTransform.eulerAngles = new Vector3(0, 0, 90);
			_fish.eulerAngles = new Vector3(0, 0, 90);
			_fish.localScale = new Vector3(scale, scale, scale);
		}
		_fish.localPosition =  new Vector3(0, 0, _fish.localPosition.z);
	}

	void SetFrozenInGame() {
		_isFrozen = true;
	}

	public void SetUnFrozen() {
		_isFrozen = false;
	}

	void HandleonSetAllFishEscapeEvent() {
		// Bosses ignore the global escape order; other fish switch to Escape and get a target 20
		// units to the side.
		if(_isBoss) { return; }
		_emotion = FishManager.FishBehaviour.Escape;
		_isEscape = true;
		DisableBubble();
		EscapeTarget();
	}

	void HandleonChangeGameSceneEvent(GameController.GameScene gameScene) {
		switch(gameScene) {
		case GameController.GameScene.OceanBattle:
			// During a battle every fish except the battle target hides its body, and Update skips
			// fish whose body is inactive.
			if(BattleSystem.Instance._target != this) {
				_targetMission.SetActive(false);
				_fish.gameObject.SetActive(false);
			}
			break;
		case GameController.GameScene.OceanInGame:
			_fish.gameObject.SetActive(true);
			DetermineTargetFish();
			break;
		default:
			_fish.gameObject.SetActive(true);
			break;
		}
	}

	/// <summary>
	/// Releasing the button clears the hook state and zeroes the give-up timer, so the next
	/// UpdateChasingBait makes the fish give up.
	/// </summary>
	void HandleonHookButtonReleasedEvent () {
		_fishOnHook = false;
		_rolldiceGiveUp = 0f;
		ResetTarget();
	}

	void HandleonShowHookButtonEvent () {
		if(_fishOnHook) { return; }
		_fishOnHook = false;
		_rolldiceGiveUp = 0f;
		ResetTarget();
	}

	/// <summary>
	/// Starts the battle only if Hooked left this fish on the hook; the lock, battle mode,
	/// FishTarget and bait-taken flags are set before EngageBattle so that the battle sees this
	/// fish as its target.
	/// </summary>
	void HandleonHookButtonPressedEvent (){
		if(!_fishOnHook) { return; }

		BattleSystem._isTargetLocked = true;
		FishManager.FishTarget = this;
		RodModel.RodLevel rodData = RodModel.Instance.GetRodLevelData(InventoryRodData.Instance.GetEquippedData().rodId, InventoryRodData.Instance.GetEquippedData().level);


		ResetTarget();
		_fishOnHook = false;

		BattleSystem._isBattleMode = true;
		BattleSystem.Instance.SetTarget();
		FishManager._baitTaken = true;
		EventManager.HideExplorationUIMethod();
		AudioManager.PlaySound("sfxStartDuel");
		CameraFollowClass.Instance._isHookRestored = false;
		BattleSystem.Instance.EngageBattle(0);
		FishManager.FishTarget = this;

		AnalyticsEventManager.Instance.SetHookTime();
		AnalyticsEventManager.Instance.SendAnalytics("Initiate_fish", new Dictionary<string, object>() {
			{ "Fish_type", FishModel.Instance.GetFishSubData(_id, _sub_id).subName.ToString() },
			{ "Level_location", PlayerProgressionData.Instance._currentLocation.ToString() },	
			{ "Level_site", PlayerProgressionData.Instance._currentSite.ToString() },	
			{ "Rod_used", InventoryRodData.Instance.GetEquippedData().rodId.ToString() }
		});
	}

	/// <summary>
	/// Set by Hooked when the fish waits for the player's hook press; cleared by button release,
	/// pull-driven give-up, or battle start.
	/// </summary>
	private bool _fishOnHook = false;

	/// <summary>
	/// Accepted only from a fish chasing the bait, not yet caught, and only when no battle is
	/// running. Instant-hook fish are moved with the camera to depth -150 and start the battle at
	/// once; other fish snap to the hook and wait for the hook button.
	/// </summary>
	public void Hooked(Transform hook) {
		if(_emotion != FishManager.FishBehaviour.CHASE_BAIT) { return; }
		if(_isCatched) { return; }

		BattleSystem._isTargetLocked = false;
		if(BattleSystem._isBattleMode) { return; }

		// The huge give-up value keeps UpdateChasingBait from abandoning the bait while the player
		// decides.
		_rolldiceGiveUp = 9999f;
		_fishOnHook = true;
		_smoothDamp = 0.1f;
		_speed = 1000;
		AudioManager.PlaySound("sfxFishOnHook");
		Handheld.Vibrate();
		CameraShake.Instance.SetCameraShake(true, .12f, .15f);

		if(_isInstantHook) {
			
			// Fish, target and camera rig are all placed at y -150 so the battle starts deep with
			// the target 20 units along x.
			this.transform.position = new Vector3(hook.position.x, -150f, _fish.position.z);
			_fish.position = new Vector3(hook.position.x, -150f, _fish.position.z);
			_target.position = new Vector3(20f, -150f, _fish.position.z);
			CameraFollowClass.Instance.transform.position = new Vector3(hook.position.x, -150f, CameraFollowClass.Instance.transform.position.z);
			InGameCameraClass.Instance.MoveCameraTo(CameraFollowClass.Instance.transform.position);

			EventManager.UserEventActionMethod(EventManager.EVENT_ACTION.START_BATTLE_TRANSITION);
			EventManager.ShowComplimentInGameMethod(GameController.GAME_COMPLIMENT.WATCH_OUT);

			_rolldiceGiveUp = 0f;

			BattleSystem._isTargetLocked = true;
			FishManager.FishTarget = this;
			RodModel.RodLevel rodData = RodModel.Instance.GetRodLevelData(InventoryRodData.Instance.GetEquippedData().rodId, InventoryRodData.Instance.GetEquippedData().level);


			ResetTarget();
			_fishOnHook = false;

			BattleSystem._isBattleMode = true;
			BattleSystem.Instance.SetTarget();
			FishManager._baitTaken = true;
			EventManager.HideExplorationUIMethod();
			AudioManager.PlaySound("sfxStartDuel");
			CameraFollowClass.Instance._isHookRestored = false;
			BattleSystem.Instance.EngageBattle(0);
			FishManager.FishTarget = this;

		}
		else {

			_fish.position = new Vector3(hook.position.x, hook.position.y, _fish.position.z);
			EventManager.ShowHookButtonMethod();
		}
	}
	
	/// <summary>
	/// Releases the lock and FishTarget only while no battle is running or starting and the fish is
	/// not frozen.
	/// </summary>
	public void HookOut(Transform hook) {
		if(!BattleSystem._isTargetLocked) { return; }
		if(BattleSystem._isBattleMode) { return; }
		if(InGameCameraClass.Instance._isStartingBattleMode) { return; }
		if(_isFrozen) { return; }

		BattleSystem._isTargetLocked = false;
		FishManager.FishTarget = null;
		CameraFollowClass.Instance._smoothTime = 0.1f;
	}

	public void SetBattleMode(bool btl = false) {
		// The calm and angry flags override the requested mode, fixing the fish in Fatique or
		// Angry.
		if(_calmFish) { _emotion = FishManager.FishBehaviour.Fatique; return; }
		if(_angryFish) { _emotion = FishManager.FishBehaviour.Angry; return; }

		if(btl) {
			_emotion = FishManager.FishBehaviour.Angry;
		} else {
			_emotion = FishManager.FishBehaviour.Normal;
		}
	}

	public void SetTexture() {
		// The "D4" format pads to four digits, so id 12 and sub id 3 give
		// ".../FishTextures/0012-0003". Boss fish keep their current texture.
		string path = "Assets/Fishes/FishTextures/" + _id.ToString("D" + 4) + "-" + _sub_id.ToString("D" + 4);
		if(_isBoss) {
			
		}
		else {
			_textureShader.ChangeTexture(path);
		}
	}

	/// <summary>
	/// Bosses go back to Normal; other fish flee and are recycled when they reach their escape
	/// target.
	/// </summary>
	public void SetReleaseFish() {
		CinematicFrameEffect.Instance.HideEffect();
		SpeedLineEffect.Instance.HideEffect();
		if(_isBoss) {
			_emotion = FishManager.FishBehaviour.Normal;
		}
		else {
			_emotion = FishManager.FishBehaviour.Escape;
			_isEscape = true;
			DisableBubble();
			EscapeTarget();
		}
	}

	public void ActivateBubble() {
		_bubble.SetActive(true);
	}

	public void DisableBubble() {
		_bubble.SetActive(false);
	}

	public FishManager.FishBehaviour GetEmotion { 
		get { return _emotion; }
	}

	public float GetRageForce() {
		return 0;
	}

	/// <summary>
	/// Returns a pooled fish to Normal with a positive y scale so that the visual matches _isFlip
	/// being false.
	/// </summary>
	void ResetFish() {
		if(_targetMission != null) {
			_targetMission.SetActive(false);
		}
		_emotion = FishManager.FishBehaviour.Normal;
		_smoothDamp = 20f;
		_isEscape = false;
		_isFlip = false;
		_anim.SetTrigger("Catched");
		_fish.localScale = new Vector3(_fish.localScale.x, Mathf.Abs(_fish.localScale.y), _fish.localScale.z);
		if(_attractedIcon != null) {
			_attractedIcon.SetActive(false);
		}
	}

	/// <summary>
	/// Each emotion supplies its own ranges to DetermineTarget; Aquarium also re-rolls speed and
	/// smoothing, and Escape aims off screen instead.
	/// </summary>
	public virtual void ResetTarget() {
		_isSpeedUp = false;

		switch(_emotion) {
		case FishManager.FishBehaviour.Angry:
			DetermineTarget(5, 10, 5f, 8f, _isPulled, 1f, 1.2f, 1.5f, 2f);
			break;
		case FishManager.FishBehaviour.Fatique:
			DetermineTarget(5, 10, 2f, 3f, _isPulled, 0.5f, 0.8f, 1f, 2f);
			break;
		case FishManager.FishBehaviour.Escape:
			EscapeTarget();
			break;
		case FishManager.FishBehaviour.Aquarium:
			_speed = UnityEngine.Random.Range(5f, 8f);
			_smoothDamp = UnityEngine.Random.Range(3f, 5f);
			DetermineTarget(-6, 6, -4, 4, false, 10, 20, 20, 40);
			break;
		default:
			DetermineTarget(0.2f, 1f, 2f, 5f, false);
			break;
		}
	}

	/// <summary>
	/// Random.Range with int bounds returns 0 or 1, so the target is placed 20 units left or right
	/// of the fish at equal odds, with fast movement and triple animation speed.
	/// </summary>
	protected void EscapeTarget()
	{
		Vector3 escapePos = _fish.position;
		float temp = UnityEngine.Random.Range(0, 2);
		if(temp == 0) {
			escapePos.x -= 20f;
		}
		else {
			escapePos.x += 20f;
		}
		_speed = 80f;
		_smoothDamp = 2f;
		_anim.speed = 3f;

		_target.position = escapePos;
	}

	protected float _lastXpos;

	/// <summary>
	/// Picks the next wander point relative to the root transform. A 70 percent roll uses the
	/// subtle x range, otherwise the aggressive range; the battle target instead uses the xmin to
	/// xmax passed in. The x and y offsets are then each mirrored at even odds.
	/// </summary>
	protected virtual void DetermineTarget(float ymin = 0.2f, float ymax = 1f, float xmin = 2f, float xmax = 5f, bool pulled = false, float slowMin = 0.5f, float slowMax = 0.8f, float fastMin = 1f, float fastMax = 2f)
	{
		Vector3 nextPos = _thisTransform.position;
		int rolldice = UnityEngine.Random.Range(0, 100);

		float xxmin = xmin;
		float xxmax = xmax;

		if(rolldice < 70)
		{
			xxmin = _subtleMin;
			xxmax = _subtleMax;
			_speed = UnityEngine.Random.Range(fastMin, fastMax);
		}
		else
		{
			xxmin = _agresiveMin;
			xxmax = _agresiveMax;
			_speed = UnityEngine.Random.Range(slowMin, slowMax);
		}

		float x = UnityEngine.Random.Range(xxmin, xxmax);
		
		if(FishManager.FishTarget != this) {			
			x = UnityEngine.Random.Range(xxmin, xxmax);
		}
		else {
			x = UnityEngine.Random.Range(xmin, xmax);
		}
			
		float y = UnityEngine.Random.Range(-1f, 1f);

		_approachTarget = UnityEngine.Random.Range(2f, 4f);
		rolldice = UnityEngine.Random.Range(0, 100);

		int cond = 50;

		if(rolldice < cond)
		{
			x *= -1;
		}
		rolldice = UnityEngine.Random.Range(0, 100);
		if(rolldice < 50)
		{
			y *= -1;
		}

		// For the battle target, y is forced upward when pulled and not Angry, and forced downward
		// otherwise.
		if(FishManager.FishTarget == this)
		{
			if(pulled && _emotion != FishManager.FishBehaviour.Angry) {				
				y = Mathf.Abs(y);
			}
			else {
				y = Mathf.Abs(y) * -1;
			}
		}

		// Normal fish stay within 5 units of x zero: with the root at x 3 and x 4, the sum 7 is
		// too far, so x becomes -4 and the target lands at -1.
		if(_emotion == FishManager.FishBehaviour.Normal) {
			if(Mathf.Abs(nextPos.x + x) > 5f) {
				x *= -1;
			}
		}

		nextPos.x += x;
		nextPos.y += y;

		_lastXpos = x;

		_target.position = nextPos;
	}

	/// <summary>
	/// Collected or frozen fish do not move; Run and Fighting states do nothing here.
	/// </summary>
	protected virtual void UpdateBehaviour() {
		if(_isCollected || _isFrozen) { return; }

		switch(_emotion) {
		default:
			break;
		case FishManager.FishBehaviour.Angry:
			UpdateBattleMovement();
			break;
		case FishManager.FishBehaviour.Fatique:
			UpdateBattleMovement();
			break;
		case FishManager.FishBehaviour.Normal:
			CheckBait();
			UpdateMovement();
			break;
		case FishManager.FishBehaviour.CHASE_BAIT:
			UpdateChasingBait();
			break;
		case FishManager.FishBehaviour.Escape:
			UpdateMovement();
			break;
		case FishManager.FishBehaviour.Run:
			break;
		case FishManager.FishBehaviour.Fighting:
			break;
		case FishManager.FishBehaviour.Dead:
			UpdateCatched();
			break;
		case FishManager.FishBehaviour.Aquarium:
			UpdateMovement();
			break;
		}
	}

	protected int _pullCounter = 0;

	/// <summary>
	/// Only acts on a fish that has sped up toward the bait. Each pull restores the saved
	/// smoothing; on the third pull the counter resets, the give-up timer is zeroed so the fish
	/// quits next frame, and the chase cooldown is set to 2 to 3 seconds.
	/// </summary>
	void HandleonPullLineEvent() {
		if(_isSpeedUp) {
			_smoothDamp = _prefSmoothDamp;
			_pullCounter ++;
			if(_pullCounter > 2) {
				_pullCounter = 0;
				_rolldiceGiveUp = 0;
				_rolldiceChaseBait = UnityEngine.Random.Range(2f, 3f);
				if(_fishOnHook) {
					EventManager.FishGiveUpChasingHookMethod();
				}
			}
		}
	}

	/// <summary>
	/// Callers set _emotion to Normal first, so ResetTarget picks a Normal wander target; the
	/// chaser count is decremented to free a slot.
	/// </summary>
	protected void GiveUpChasingBait() {
			_rolldiceChaseBait = UnityEngine.Random.Range(2f, 3f);
			FishManager.RemoveFishCountCB();
			AudioManager.PlaySound("sfxFishEscapeHook");
			_anim.SetTrigger("Catched");
			ResetTarget();
	}

	/// <summary>
	/// Runs every frame while chasing. The fish gives up if the scene is OceanBegin, the camera rig
	/// rises above y 0, another target has taken the bait, or the give-up timer expires; otherwise
	/// it homes in on the camera rig.
	/// </summary>
	protected virtual void UpdateChasingBait() {
		if(GameController._currentGameScene == GameController.GameScene.OceanBegin) {
			ResetTarget();
			_emotion = FishManager.FishBehaviour.Normal;
			return;
		}
		
		if(CameraFollowClass.Instance.transform.position.y > 0) {
			_emotion = FishManager.FishBehaviour.Normal;
			GiveUpChasingBait();
			return;
		}

		if(FishManager._baitTaken) {
			if(FishManager.FishTarget != this._fish) {
				_emotion = FishManager.FishBehaviour.Normal;
				GiveUpChasingBait();
				return;
			}
		}

		_rolldiceGiveUp -= 1f * Time.deltaTime;
		if(_rolldiceGiveUp <= 0)
		{
			_emotion = FishManager.FishBehaviour.Normal;
			GiveUpChasingBait();
			return;
		}

		// While sped up, the smooth time shrinks by 0.5 per second, so the fish closes in faster
		// the longer it chases.
		if(_isSpeedUp) {
			if(_smoothDamp > 0) {
				_smoothDamp -= 0.5f * Time.deltaTime;
			}
		}
		
		// Within 2 units of the camera rig the fish sprints once: 90 percent of the time with the
		// Angry trigger, speed 300 to 420 and a fresh 1.5 to 2 second give-up timer; otherwise at
		// speed 200 to 300 with looser smoothing and the timer unchanged.
		if(!_isSpeedUp && Vector3.Distance(_fish.position, CameraFollowClass.Instance.transform.position) <= 2f) {
			float r = UnityEngine.Random.Range(0f, 100f);
			if(r <= 90) {
				_anim.SetTrigger("Angry");
				_isSpeedUp = true;
				_rolldiceGiveUp = UnityEngine.Random.Range(1.5f, 2f);
				_speed = UnityEngine.Random.Range(300f, 420f);
				_smoothDamp = UnityEngine.Random.Range(0.3f, 0.5f);
				_prefSmoothDamp = _smoothDamp;
			} else {
				_isSpeedUp = true;
				_speed = UnityEngine.Random.Range(200f, 300f);
				_smoothDamp = UnityEngine.Random.Range(1f, 2f);
				_prefSmoothDamp = _smoothDamp;
			}
		}
		_target.position = CameraFollowClass.Instance.transform.position;
		_fish.position = Vector3.SmoothDamp(_fish.position, _target.position, ref _velocity, _smoothDamp, _speed);
		// Points the fish along its velocity; the angle checks that follow flip the sprite when it
		// faces left.
		_fish.rotation = Quaternion.AngleAxis(Mathf.Atan2(_velocity.y, _velocity.x) * Mathf.Rad2Deg, Vector3.forward);
		_zrot = _fish.eulerAngles.z;
		_tRot = _fish.eulerAngles;
		if (_fish.eulerAngles.z < -90f && !_isFlip) {
			Flip(1);
		}
		else if (_fish.eulerAngles.z > 90f && _fish.eulerAngles.z < 270f && !_isFlip) {
			Flip(1);
		}
		else if (_fish.eulerAngles.z >= -90f && _fish.eulerAngles.z <= 90f && _isFlip) {
			Flip(0);
		}
		else if (_fish.eulerAngles.z >= 270f && _fish.eulerAngles.z <= 360f && _isFlip) {
			Flip(0);
		}
	}

	/// <summary>
	/// Every equipped booster multiplies its value by 1.2 and rounds, so duplicates compound: gold
	/// 10 with two gold boosters becomes 12, then 14.4 rounded to 14.
	/// </summary>
	void CheckFishingBooster(ref float gold, ref float exp, ref float weight) {
		List<int> equippedItems = InventoryItemsData.Instance.equippedItems;
		for(int i = 0; i < equippedItems.Count; i++) {
			switch((InventoryItemsData.BOOSTER_ITEM)equippedItems[i]) {
			case InventoryItemsData.BOOSTER_ITEM.GOLD_BOOSTER:
				gold = Mathf.Round(gold * 1.2f);
				break;
			case InventoryItemsData.BOOSTER_ITEM.EXP_BOOSTER:
				exp = Mathf.Round(exp * 1.2f);
				break;
			case InventoryItemsData.BOOSTER_ITEM.RARE_BOOSTER:
				weight = Mathf.Round(weight * 1.2f);
				break;
			}
		}
	}

	private Vector3 _catchPos;
	public float _catchCountDown;
	
	/// <summary>
	/// Reels the caught fish each frame toward the rod line start, or, when the fish is at or below
	/// FishManager._minRegionPosY, toward the rod x at y -4.04. When _catchCountDown runs out, the
	/// catch is paid out and the object destroyed.
	/// </summary>
	protected void UpdateCatched() {
		if(_fish.position.y > FishManager._minRegionPosY) {
			_dampTime = 0.5f;
			_maxSpeedCatch = 10f;
			_catchPos = PlayerInput.Instance._startFishingPoleLine.position;
		} else {
			_dampTime = 0.5f;
			_maxSpeedCatch = 10f;
			_catchPos = new Vector3(PlayerInput.Instance._startFishingPoleLine.position.x, -4.04f, PlayerInput.Instance._startFishingPoleLine.position.z);

		}
		_tRot = _fish.eulerAngles;
		CameraFollowClass.Instance._smoothTime = 5f;
		CameraFollowClass.Instance._maxSpeed = 500.5f;
		
		_fish.position = Vector3.SmoothDamp(_fish.position, _catchPos, ref _velocity, _dampTime, _maxSpeedCatch);
		// Adds a 2 units per second horizontal pull toward the catch x and snaps to it exactly
		// once it is crossed, so the fish does not overshoot.
		if(_fish.position.x > _catchPos.x) {
			_fish.position += Vector3.left * 2f * Time.deltaTime;
			if(_fish.position.x <= _catchPos.x) {
				_fish.position = new Vector3(_catchPos.x, _fish.position.y, _fish.position.z);
			}
		} else if(_fish.position.x < _catchPos.x) {
			_fish.position -= Vector3.left * 2f * Time.deltaTime;
			if(_fish.position.x >= _catchPos.x) {
				_fish.position = new Vector3(_catchPos.x, _fish.position.y, _fish.position.z);
			}
		}
		_fish.rotation = Quaternion.AngleAxis(Mathf.Atan2(_velocity.y, _velocity.x) * Mathf.Rad2Deg, Vector3.forward);
		if(_fish.position.y > -4.3f) {
			BattleSystem.Instance.PlayWaterSplash(_thisTransform.position.x);
		}

		_catchCountDown -= 1f * Time.deltaTime;
		if(_catchCountDown <= 0) {
			_isCollected = true;

			// An event fish ends the event sequence and returns to OceanBegin without any reward
			// being recorded.
			if(_isEventFish) {
				EventManager.StartQuickFlashEffectMethod(0f);
				EventManager.HideBattleUIMethod();
				AudioManager.PlaySound("sfxCatchTransition");
				SetReleaseFish();
				BattleSystem.Instance.ExitBattleMode();
				if(SpeedLineEffect.Instance) {
					SpeedLineEffect.Instance.HideEffect();
				}
				EventManager.ChangeGameSceneMethod(GameController.GameScene.OceanBegin);
				EventManager.UserEventActionMethod(EventManager.EVENT_ACTION.BAHAMUT_LOC1_ENDING);
				AchievementManager.Instance.ResetAchivement(0);
				AchievementManager.Instance.ResetAchivement(1);
				Destroy(this.gameObject);
				return;
			}

			FishModel.FishLevel levelData = FishModel.Instance.GetFishLevelData(_level);
			float w = UnityEngine.Random.Range(levelData._minWeight, levelData._maxWeight);
			// Quality adds 10 percent per point: gold 50 at quality 2 gives 50 + 10 = 60;
			// experience is computed the same way.
			float v = Mathf.Round(levelData._gold + (levelData._gold*_fishQuality/10f));
			float x = Mathf.Round(levelData._experience + (levelData._experience*_fishQuality/10f));

			CheckFishingBooster(ref v, ref x, ref w);
			PlayerStatusData.Instance.AddPlayerFish(_id, _sub_id, w, v, _fishQuality, x);
			RodUsageManager.Instance.AddRodUsage(InventoryRodData.Instance.GetEquippedData().inventId, Mathf.RoundToInt(x));

			EventManager.StartFlashEndingEffectMethod();
			EventManager.HideBattleUIMethod();
			AudioManager.PlaySound("sfxCatchTransition");
			SetReleaseFish();
			BattleSystem.Instance.ExitBattleMode();
			if(SpeedLineEffect.Instance) {
				SpeedLineEffect.Instance.HideEffect();
			}

			Destroy(this.gameObject);
		}
	}

	/// <summary>
	/// dir 1 marks the fish as facing left and dir 0 as facing right. Normal fish bodies are
	/// mirrored by negating the y scale, while bosses set an explicit scale and rotation on _fishr.
	/// Normal fish also re-roll speed: slow after flipping left, fast after flipping right.
	/// </summary>
	protected void Flip(int dir) {
		if(_isBoss) {
			if(FishManager.FishTarget == this) {
				EventManager.StartQuickFlashEffectMethod(0f);
			}
			if(dir == 0) {
				_fishr.localScale = new Vector3(_fish.localScale.x, _fish.localScale.y, _fish.localScale.z * -1f);
				_fishr.localEulerAngles = new Vector3(0, 180, 0);
			}
			else {
				_fishr.localScale = new Vector3(_fish.localScale.x, _fish.localScale.y, Mathf.Abs(_fish.localScale.z));
				_fishr.localEulerAngles = new Vector3(0, 0, 180);
			}
		}
		else {
			_fish.localScale = new Vector3(_fish.localScale.x, _fish.localScale.y * -1, _fish.localScale.z);
		}

		if(dir == 1) {
			_isFlip = true;
			if(_emotion == FishManager.FishBehaviour.Normal) {
				_speed = UnityEngine.Random.Range(.5f, 20f);
				_smoothDamp = UnityEngine.Random.Range(3f, 5f);
			}
		}
		else {
			_isFlip = false;
			if(_emotion == FishManager.FishBehaviour.Normal) {
				_speed = UnityEngine.Random.Range(200f, 300f);
				_smoothDamp = UnityEngine.Random.Range(1f, 2f);
			}
		}
	}

	private void UpdateRotation() {
		_tRot = _fish.eulerAngles;
		_rot += _rotSpeed * Time.deltaTime;
		if (_rot > 90f) {
			_rot = -90f;
			_fish.localScale = new Vector3(_fish.localScale.x, _fish.localScale.y, -1f);
			Flip(0);
		} else if (_rot < -90f) {
			_rot = 90f;
			Flip(1);
		}
		_tRot.z = _rot;
	}

	/// <summary>
	/// Unity reports eulerAngles.z in 0 to 360, so a heading between 90 and 270 means facing left;
	/// _isFlip keeps each flip from repeating every frame.
	/// </summary>
	protected void CheckFlip() {
		if (_fish.eulerAngles.z < -90f && !_isFlip) {
			Flip(1);
		}
		else if (_fish.eulerAngles.z > 90f && _fish.eulerAngles.z < 270f && !_isFlip) {
			Flip(1);
		}
		else if (_fish.eulerAngles.z >= -90f && _fish.eulerAngles.z <= 90f && _isFlip) {
			Flip(0);
		}
		else if (_fish.eulerAngles.z >= 270f && _fish.eulerAngles.z <= 360f && _isFlip) {
			Flip(0);
		}
	}

	private bool _speedLineEffect;

	/// <summary>
	/// Moves the fish toward its battle target and, when this fish is the FishTarget, drives the
	/// camera and effects from its motion.
	/// </summary>
	protected virtual void UpdateBattleMovement()
	{
		_fish.position = Vector3.SmoothDamp(_fish.position, _target.position, ref _velocity, _smoothDamp, _speed);
		_fish.rotation = Quaternion.AngleAxis(Mathf.Atan2(_velocity.y, _velocity.x) * Mathf.Rad2Deg, Vector3.forward);
		_zrot = _fish.eulerAngles.z;
		_tRot = _fish.eulerAngles;

		if(FishManager.FishTarget == this) {
			Vector2 v = new Vector2(this._velocity.x, this._velocity.y);
			// Squared planar speed; above 0.5 an Angry or Rage fish turns on the speed lines,
			// bubbles, shake and sounds once, and _speedLineEffect turns them off again when it
			// slows.
			float fastDash = v.sqrMagnitude;
			float fastDash2 = 1 - fastDash;
			if(fastDash > 0.5f) {
				if(_emotion == FishManager.FishBehaviour.Angry || 
				   _emotion == FishManager.FishBehaviour.Rage) 	{
					if(!_speedLineEffect) {
						if(SpeedLineEffect.Instance) {
							SpeedLineEffect.Instance.ShowEffect();
						}
						ActivateBubble();
						CameraShake.Instance.SetCameraShake(true, 0.05f, 100f);
						AudioManager.PlaySound("sfxSpeedUp");
						AudioManager.PlaySound("sfxEarthquake2");
						_speedLineEffect = true;
					}
				}
					CameraFollowClass.Instance._smoothTime = .1f;
			} else {
				if(_speedLineEffect) {
					if(SpeedLineEffect.Instance) {
						SpeedLineEffect.Instance.HideEffect();
					}
					DisableBubble();
					CameraShake.Instance.SetCameraShake(false, 0.03f, 3f);
					AudioManager.StopSound("sfxEarthquake2");
					_speedLineEffect = false;
				}
			}
			if(!_isPulled) {
				if(_isBoss) {
					InGameCameraClass.Instance.ZoomCameraTo(0.28f, 0.5f);
				} else if(fastDash2 > 2f) {
					InGameCameraClass.Instance.ZoomCameraTo(fastDash2, 0.5f);
				}
			} else {
				if(_isBoss) {
					InGameCameraClass.Instance.ZoomCameraTo(0.3f, 0.5f);
					CameraFollowClass.Instance._smoothTime = 1f;
				} else {
					// When pulled, smaller size numbers zoom out more: size 0 zooms to 2.5 and
					// size 5 to 0.3; sizes outside 0 to 5 leave the zoom unchanged.
					switch(_fishSize) {
					case 0:
						InGameCameraClass.Instance.ZoomCameraTo(2.5f, 0.5f);
						CameraFollowClass.Instance._smoothTime = 0.5f;
						break;
					case 1:
						InGameCameraClass.Instance.ZoomCameraTo(2, 0.5f);
						CameraFollowClass.Instance._smoothTime = 0.5f;
						break;
					case 2:
						InGameCameraClass.Instance.ZoomCameraTo(1.5f, 0.5f);
						CameraFollowClass.Instance._smoothTime = 0.5f;
						break;
					case 3:
						InGameCameraClass.Instance.ZoomCameraTo(1, 0.5f);
						CameraFollowClass.Instance._smoothTime = 0.5f;
						break;
					case 4:
						InGameCameraClass.Instance.ZoomCameraTo(0.5f, 0.5f);
						CameraFollowClass.Instance._smoothTime = 0.3f;
						break;
					case 5:
						InGameCameraClass.Instance.ZoomCameraTo(0.3f, 0.5f);
						CameraFollowClass.Instance._smoothTime = 0.2f;
						break;
					}
				}
			}
		}

		CheckFlip();
		if(Vector3.Distance(_fish.position, _target.position) <= _approachTarget)
		{
			ArriveOnTarget();
		}
	}

	/// <summary>
	/// In the in-game scene, a fish above y -4 gets a new target every frame, which keeps steering
	/// it away from the surface.
	/// </summary>
	protected virtual void UpdateMovement() {
		if(GameController._currentGameScene == GameController.GameScene.OceanInGame) {
			if(_fish.position.y > -4f) {
				ResetTarget();
			}
		}
		_fish.position = Vector3.SmoothDamp(_fish.position, _target.position, ref _velocity, _smoothDamp, _speed);
		_fish.rotation = Quaternion.AngleAxis(Mathf.Atan2(_velocity.y, _velocity.x) * Mathf.Rad2Deg, Vector3.forward);
		_zrot = _fish.eulerAngles.z;
		_tRot = _fish.eulerAngles;
		CheckFlip();
		if(Vector3.Distance(_fish.position, _target.position) <= _approachTarget)
		{
			ArriveOnTarget();
		}
	}

	/// <summary>
	/// Never-escape fish switch to chasing the bait on arrival; escaping fish return to the pool
	/// and a replacement is spawned; other fish get a new target.
	/// </summary>
	void ArriveOnTarget() {
		if(_isNeverEscape) {
			_emotion = FishManager.FishBehaviour.CHASE_BAIT;
			_isEscape = false;
		}
		else {
			if(_isEscape) {
				_isEscape = false;
				this.Recycle();
				FishManager.Instance.SpawnFishOnBaitRange();
			}
			else 
			{
				ResetTarget();
			}
		}
	}

	/// <summary>
	/// Only a Normal fish can be made to chase, at 90 percent odds and only while fewer than three
	/// fish are chasing.
	/// </summary>
	public void SetChaseBaitNow() {
		if(_emotion != FishManager.FishBehaviour.Normal) { return; }

		float r = UnityEngine.Random.Range(0f, 100f);
		if(r < 90 && FishManager._fishCountCB < 3) {
			_emotion = FishManager.FishBehaviour.CHASE_BAIT;
			FishManager.AddFishCountCB();
			_rolldiceGiveUp = UnityEngine.Random.Range(2f, 5f);
			_speed = UnityEngine.Random.Range(250f, 300f);
			_smoothDamp = UnityEngine.Random.Range(0.3f, 0.8f);
		}
	}

	/// <summary>
	/// Runs only in the "Ocean" level during OceanInGame. When the cooldown expires it is reset to
	/// 0.2 to 0.8 seconds, and the fish may start chasing if the 90 percent roll passes, fewer than
	/// three fish are chasing, and it is within 5 units of the camera rig.
	/// </summary>
	protected virtual void CheckBait() {
		if(Application.loadedLevelName != "Ocean") { return; }
		if(GameController._currentGameScene != GameController.GameScene.OceanInGame) { return; }

		if(_emotion == FishManager.FishBehaviour.Normal) {
			_rolldiceChaseBait -= 1f * Time.deltaTime;
		}

		// A forced fish starts chasing without the roll, distance or chaser-count checks; it still
		// adds itself to the chaser count.
		if(_forceFishCatchBait) {
			_rolldiceChaseBait = 0f;
			_emotion = FishManager.FishBehaviour.CHASE_BAIT;
			FishManager.AddFishCountCB();
			_attractedIcon.SetActive(true);
			_attractedIcon.GetComponent<Animator>().Play("Icon_FishAttracted");
			AudioManager.PlaySound("sfxFishAttractToBait");
			_rolldiceGiveUp = UnityEngine.Random.Range(1f, 5f);
			_speed = UnityEngine.Random.Range(250f, 300f);
			_smoothDamp = UnityEngine.Random.Range(0.3f, 0.8f);
		} 
		else
		{
			if(_rolldiceChaseBait <= 0f)
			{
				_rolldiceChaseBait = UnityEngine.Random.Range(0.2f, 0.8f);

				float r = UnityEngine.Random.Range(0f, 100f);
				_baitAffectRadius = 5f;
				if(r < 90 && FishManager._fishCountCB < 3 && Mathf.Abs(Vector3.Distance(_fish.position, CameraFollowClass.Instance.transform.position)) <= _baitAffectRadius) {
					_emotion = FishManager.FishBehaviour.CHASE_BAIT;
					FishManager.AddFishCountCB();
					_attractedIcon.SetActive(true);
					_attractedIcon.GetComponent<Animator>().Play("Icon_FishAttracted");
					AudioManager.PlaySound("sfxFishAttractToBait");
					_rolldiceGiveUp = UnityEngine.Random.Range(1f, 5f);
					_speed = UnityEngine.Random.Range(250f, 300f);
					_smoothDamp = UnityEngine.Random.Range(0.3f, 0.8f);
				}
			}
		}
	}

	/// <summary>
	/// Never-escape fish are not pooled; other fish are recycled and replaced.
	/// </summary>
	void RecycleFish() {
		if(_isNeverEscape) { return; }
		this.Recycle();
		FishManager.Instance.SpawnFishOnBaitRange();
	}

	/// <summary>
	/// Aquarium fish keep their target within local x plus or minus 3.9. In the ocean, every fish
	/// except the battle target is wrapped, held below y -5, or recycled when it strays too far
	/// from the camera rig.
	/// </summary>
	private void UpdateFishLimit() {
		if(_emotion == FishManager.FishBehaviour.Aquarium) {
			if(Mathf.Abs(_target.localPosition.x) > 4f) {
				Vector3 pos = _target.localPosition;
				if(pos.x > 0) {
					pos.x = 3.9f;
				} else {
					pos.x = -3.9f;
				}
				_target.localPosition = pos;
			}
		} else {
			if(FishManager.FishTarget != this) {
				if(GameController._currentGameScene == GameController.GameScene.OceanInGame) {
					Vector3 pos = _thisTransform.position;
					// Past x 15 the root is reset to x 0 and the body moved to x -8 at a random
					// nearby depth before recycling; a never-escape fish just keeps that new
					// position.
					if(_fish.position.x > 15f) {
						pos.x = 0f;
						_thisTransform.position = pos;
						pos = _fish.position;
						pos.x = -8f;
						pos.y += UnityEngine.Random.Range(-5f, 5f);
						_fish.position = pos;
						RecycleFish();
					}

					if(_fish.position.y > -5f) {
						pos = _fish.position;
						pos.y = -5f;
						_fish.position = pos;
						// A chasing fish pushed against the y -5 ceiling with time left on its
						// give-up timer abandons the bait.
						if(_rolldiceGiveUp > 0 && _emotion == FishManager.FishBehaviour.CHASE_BAIT) {
							_emotion = FishManager.FishBehaviour.Normal;
							GiveUpChasingBait();
						}
					}

					if(Mathf.Abs(CameraFollowClass.Instance.transform.position.y - _fish.position.y) > 25f) {
						RecycleFish();
					}
				}
			}
		}
	}

	protected virtual void Update () {
		// Fish hidden during another fish's battle stay paused until their body is reactivated.
		if(!_fish.gameObject.activeInHierarchy) { return; }
		UpdateBehaviour();
		UpdateFishLimit();
	}
}
