/*
 * Spawns, configures and recycles pooled fish for the ocean and aquarium scenes, and stages the
 * fish shown after a catch. In the Ocean scene, Start reads the player's site, or the active
 * quest's, and builds per-depth tables of fish ids, sub ids, levels and percentage weights. Spawn
 * methods then draw from row 0 of those tables by weighted random choice and place the fish near
 * the camera's depth. Update refills the container whenever it empties during OceanInGame. The
 * result display runs as a chain of iTween completion callbacks that share the _fc field.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Awake overwrites the static _instance, so Instance returns whichever component woke most
/// recently.
/// </summary>
public class FishManager : MonoBehaviour
{
	#region Fields

	public enum FishCategory
	{
		RankA,
		RankB,
		RankC,
		RankD,
		RankE,
		RankF,
		RankS,
		RankSS,
		RankSSS,
		RankUltraRare
	};

	public enum FishResult
	{
		Success,
		Failed,
		OutOfStamina,
		FISH_HOOKED,
		FISH_WIN,
		FISH_LOST,
		FISH_GIVE_UP

	};

	public enum FishBehaviour
	{
		Run,
		Angry,
		Fighting,
		Shock,
		Determined,
		Fatique,
		Normal,
		Dead,
		Rage,
		Escape,
		Aquarium,
        CHASE_BAIT,
        FINAL_FIGHT

	};

	/// <summary>
	/// LoadFish builds the Resources.Load path from this prefix plus a four-digit zero-padded id,
	/// "_Prefab_" and the fish name.
	/// </summary>
	private const string _FISHPREFABPATH = "Assets/Fishes/FishPrefabs/";
	/// <summary>
	/// Number of spawn attempts made per batch by Start, SpawnFishAfterTapBegin and Update.
	/// </summary>
	[SerializeField]
	private int _maxIngameFish = 12;
	private int _currentLoc = 1;
	private int _currentSite = 1;
	private float[] _deepthList = new[] { -80f, -150f, -200f, -250f, -300f, -350f };
	/// <summary>
	/// SpawnBubbles reads only the first five entries and places each bubble 10 units below its
	/// entry.
	/// </summary>
	private float[] _BubbleDepthList = new[] { -20f, -60f, -80f, -150f, -200f, -250f, -300f, -350f };

	public List<FishingSiteModel.SiteStruct> _siteList;
	/// <summary>
	/// Rows are depths and columns are fish entries. In the Ocean scene StartInitializeFishingSite
	/// rebuilds row 0 from site or quest data.
	/// </summary>
	public int[][] _fishSiteList = new[] { new[] { 1, 2, 1001, 1002 }, 
										   new[] { 3, 4, 1003, 1004 } };

	public int[][] _fishSubSpeciesSiteList = new[] { new[] { 1, 2, 1001, 1002 }, 
										             new[] { 3, 4, 1003, 1004 } };

	private int[][] _fishLevelList = new[] { new[] { 7, 1, 5 }, 
										     new[] { 7, 2, 5 } };

	/// <summary>
	/// These hold raw weights until SetFishPercentageBasedOnRatio rescales each row to percentages
	/// summing to 100, which is the form GetFishBaseOnSiteFishRatio expects.
	/// </summary>
	private float[][] _fishRatioSiteList = new[] { new[] { 7f, 1f, 1f }, 
												   new[] { 7f, 2f, 5f } };

	public int[][] _fishAquariumSiteList = new[] { new[] { 1, 2, 1001, 1002 }, 
										           new[] { 3, 4, 1003, 1004 } };

    /// <summary>  
	/// Fish quality ratio.
	/// </summary>
	private float[] _fishQualityRatio = new[] { 900f, 70f, 15f, 10f, 5f };
	
	private float[][] _fishAquariumRatioSiteList = new[] { new[] { 7f, 1f, 1.5f }, 
														   new[] { 7f, 2f, 0.5f } };

	private Fish _FishPrefab;
	public Transform _fishContainer;
	public int _depthCount = 1;
	public Transform _fishFramePrefab;
	public FishLevelIndicator _fishLevelIndicatorPrefab;
	private string _loadedLevelName;

	/// <summary>
	/// Static spawn bounds shared by every instance; OnEnable rewrites them according to the loaded
	/// scene.
	/// </summary>
	public static float _minRegionPosX = -10f, _maxRegionPosX = 7.0f, _minRegionPosY = -6f, _maxRegionPosY = -75f;

	private List<FishingSiteModel.SiteFishStruct> _siteFishData;
	private List<FishingSiteModel.SiteAquariumFishStruct> _siteAquariumFishData;
	public GameObject[] _fishEffectsPrefab;

	public ParticleSystem _bubbles;
	public int _fishCount;

	public int _avgFishLevel;
	private int _aquariumFishProgressionLevel;

	// fish catch break mechanic
	public static bool _baitTaken = false;
	/// <summary>
	/// The helpers below clamp this counter to 0..3, and it is zeroed when the scene changes to
	/// OceanInGame.
	/// </summary>
	public static int _fishCountCB;

	public static void AddFishCountCB()
	{
		_fishCountCB++;
		if(_fishCountCB >= 3) _fishCountCB = 3;
	}

	public static void RemoveFishCountCB()
	{
		_fishCountCB--;
		if(_fishCountCB <= 0) _fishCountCB = 0;
	}

	public static void ResetFishCountCB()
	{
		_fishCountCB = 0;
	}
	#endregion Fields

	public int LocationId
	{
		get { return _currentLoc; }
	}

    [SerializeField]private static Fish _target;


	#region Properties

	public static FishManager Instance
	{
		get { return _instance; }
	}

	public static Fish FishTarget
	{
		get{ return _target; }
		set{ _target = value; }
	}

	#endregion Properties

	#region MonoBehaviour Methods
	private static FishManager _instance;

	/// <summary>
	/// Creates the frame pool before SpawnFishForDisplay or SpawnFishPicForDisplay can spawn a
	/// frame from it.
	/// </summary>
	private void Awake()
	{
		_instance = this;
		_loadedLevelName = Application.loadedLevelName;
		_fishFramePrefab.CreatePool();
	}

	/// <summary>
	/// The subscriptions are paired with OnDisable, so a disabled manager receives no scene or boss
	/// events. The bounds are rewritten on every enable because they are static.
	/// </summary>
	private void OnEnable()
	{
		_loadedLevelName = Application.loadedLevelName;
		EventManager.onChangeGameSceneEvent += HandleonChangeGameSceneEvent;
		EventManager.onReleaseBossEvent += HandleonReleaseBossEvent;
		if(Application.loadedLevelName == "Aquarium")
		{
			_minRegionPosX = -7f;
			_maxRegionPosX = 7.0f;
			_minRegionPosY = -5f;
			_maxRegionPosY = 6f;
		}
		else
		{
			_minRegionPosX = -10f;
			_maxRegionPosX = 7.0f;
			_minRegionPosY = -6f;
			_maxRegionPosY = -75f;
		}
	}

	private void OnDisable()
	{
		EventManager.onChangeGameSceneEvent -= HandleonChangeGameSceneEvent;
		EventManager.onReleaseBossEvent -= HandleonReleaseBossEvent;
	}

	// Use this for initialization
	private void Start()
	{
		// Other scenes skip site setup, and the tables keep their field initializer values.
		if(Application.loadedLevelName == "Ocean")
		{
			StartInitializeFishingSite();
		}
	}

	/// <summary>
	/// The order matters: the model lists and progression values are read first, then the depth
	/// rows are allocated before SetFishArrayList fills them, and the tables are complete before
	/// any spawn indexes them.
	/// </summary>
	private void StartInitializeFishingSite()
	{
		_siteFishData = FishingSiteModel.Instance.fishes;
		_siteAquariumFishData = FishingSiteModel.Instance.aquariumFishes;

		_currentLoc = PlayerProgressionData.Instance._currentLocation;
		_currentSite = PlayerProgressionData.Instance._currentSite;

		_aquariumFishProgressionLevel = PlayerProgressionData.Instance._aquariumFishProgressionLevel;
		_siteList = FishingSiteModel.Instance.sites;


		// An active quest replaces the player's location and site with the quest's own.
		if(QuestGenerator.Instance.CurrentQuest > 0)
		{
			var mq = MainQuestModel.Instance.GetQuest(QuestGenerator.Instance.CurrentQuest);
			_currentLoc = mq._fishLocation;
			_currentSite = mq._fishingSIte;
			// A fish list of "-" means the quest uses the site's normal fish tables instead of a
			// fixed list.
			if(mq._fishList == "-")
			{
				//Random spawn				
				SetSiteDeepthCount();
                SetFishArrayList();
			}
			else
			{
				//Quest mode spawn
				var fish = mq._fishList.Split(',').ToList();
				var ratio = mq._fishRatio.Split(',').ToList();
				GetAverageFishLevelOnCurrentSite();

				_fishSiteList = new int[1][];
				_fishSiteList[0] = new int[fish.Count];

				_fishSubSpeciesSiteList = new int[1][];
				_fishSubSpeciesSiteList[0] = new int[fish.Count];

				_fishLevelList = new int[1][];
				_fishLevelList[0] = new int[fish.Count];

				for(int i = 0; i < fish.Count; i++)
				{
					var info = fish[i].Split('-').ToList();
					_fishSiteList[0][i] = int.Parse(info[0]);
					_fishSubSpeciesSiteList[0][i] = int.Parse(info[1]);

				}

				// The ratio list must have no more entries than the fish list, because the
				// weighted pick returns an index used in both.
				_fishRatioSiteList = new float[1][];
				_fishRatioSiteList[0] = new float[ratio.Count];
				for(int i = 0; i < ratio.Count; i ++)
				{
					_fishRatioSiteList[0][i] = float.Parse(ratio[i]);
				}
				SetFishPercentageBasedOnRatio();
			}
		}
		else
		{
			GetAverageFishLevelOnCurrentSite();
			SetSiteDeepthCount();
			SetFishArrayList();
		}

		SpawnBubbles();
		if(Application.loadedLevelName == "Ocean")
		{
			for(int i = 0; i < _maxIngameFish; i++)
			{
				SpawnFishOnBaitRange();
			}
		}
		OceanSpecialEventManager.Instance.CheckSpecialEvent();
	}

	/// <summary>
	/// Scans every site entry and keeps the level of the last entry that matches both location and
	/// site. A result of 0 means no entry matched, and then the quest-mode level override does not
	/// apply.
	/// </summary>
	private void GetAverageFishLevelOnCurrentSite()
	{
		_avgFishLevel = 0;
		for(var i = 0; i < _siteFishData.Count; i++)
		{
			if(_siteFishData[i].location == _currentLoc)
			{
				if(_siteFishData[i].siteId == _currentSite)
				{
					_avgFishLevel = _siteFishData[i].fishLevel;
				}
			}
		}
	}

	/// <summary>
	/// Reallocates one depth row per outer table only when the current site is found in _siteList.
	/// If no site matches, the two-row initializer arrays remain and only row 0 is refilled.
	/// </summary>
	private void SetSiteDeepthCount()
	{
		for (var i = 0; i < _siteList.Count; i++)
		{
			if (_siteList[i].locationId == _currentLoc)
			{
				if (_siteList[i].siteId == _currentSite)
				{
					_depthCount = 1;
					_fishSiteList = new int[_depthCount][];
					_fishRatioSiteList = new float[_depthCount][];
					_fishSubSpeciesSiteList = new int[_depthCount][];
					_fishLevelList = new int[_depthCount][];

					_fishAquariumSiteList = new int[_depthCount][];
					_fishAquariumRatioSiteList = new float[_depthCount][];

					PlayerInput.Instance._depthCount = _depthCount;
				}		
			}
		}
	}

	/// <summary>
	/// Makes two passes with the same filter. The first counts the matches to size row 0; the
	/// second copies the id, sub id, weight and level into the same column, so the four rows stay
	/// aligned.
	/// </summary>
	private void SetFishArrayList()
	{
		var x = 0;
		var y = 0;

		var size = 0;
		
		for (y = 0; y < _siteFishData.Count; y++)
		{
			if (_siteFishData[y].location == _currentLoc)
			{
				if (_siteFishData[y].siteId == _currentSite)
				{
					size++;
				}
			}
		}

		_fishSiteList[x] = new int[size];
		_fishSubSpeciesSiteList[x] = new int[size];
		_fishRatioSiteList[x] = new float[size];
		_fishLevelList[x] = new int[size];
		

		var z = 0;
		for (y = 0; y < _siteFishData.Count; y++)
		{
			if (_siteFishData[y].location == _currentLoc)
			{
				if (_siteFishData[y].siteId == _currentSite)
				{
					_fishSiteList[x][z] = _siteFishData[y].fishId;
					_fishSubSpeciesSiteList[x][z] = _siteFishData[y].fishSubId;
					_fishRatioSiteList[x][z] = _siteFishData[y].ratio;
					_fishLevelList[x][z] = _siteFishData[y].fishLevel;
					z++;
				}
			}
		}
		SetFishPercentageBasedOnRatio();
		
		// Aquarium tables are built only once the player has aquarium progression.
		if(_aquariumFishProgressionLevel > 0)
		{
			SetAquariumFishArrayList();
		}
	}

	/// <summary>
	/// Rescales each row in place, since the temp variable refers to the same array. For example,
	/// weights 7, 1, 2 sum to 10 and become 70, 10, 20. A row that sums to zero yields NaN entries.
	/// </summary>
	private void SetFishPercentageBasedOnRatio()
	{
		var _fishRatioSiteListTemp = _fishRatioSiteList;
		for (var x = 0; x < _fishRatioSiteList.Length; x++)
		{
			var total = 0f;
			for (var y = 0; y < _fishRatioSiteList[x].Length; y++)
			{
				total += _fishRatioSiteList[x][y];
			}
			for (var y = 0; y < _fishRatioSiteList[x].Length; y++)
			{
				_fishRatioSiteListTemp[x][y] = (_fishRatioSiteList[x][y] / total) * 100f;
			}
		}
		_fishRatioSiteList = _fishRatioSiteListTemp;
	}

	/// <summary>
	/// Counts and then fills each depth row from entries whose siteid matches and whose 1-based
	/// depth equals the row index plus one, so depth 1 data goes into row 0.
	/// </summary>
	private void SetAquariumFishArrayList()
	{
		var x = 0;
		var y = 0;

		var size = 0;
		
		for (x = 0; x < _depthCount; x++)
		{
			size = 0;
			for (y = 0; y < _siteAquariumFishData.Count; y++)
			{
				if(_siteAquariumFishData[y].siteid == _currentSite)
				{
					if(_siteAquariumFishData[y].depth == x + 1)
					{
						size++;
					}
				}
			}
			_fishAquariumSiteList[x] = new int[size];
			_fishAquariumRatioSiteList[x] = new float[size];
		}

		for (x = 0; x < _depthCount; x++)
		{
			var z = 0;
			for (y = 0; y < _siteAquariumFishData.Count; y++)
			{
				if(_siteAquariumFishData[y].siteid == _currentSite)
				{
					if(_siteAquariumFishData[y].depth == x + 1)
					{
						_fishAquariumSiteList[x][z] = _siteAquariumFishData[y].fishId;
						_fishAquariumRatioSiteList[x][z] = _siteAquariumFishData[y].ratio;
						z++;
					}
				}
			}
		}
	}

	/// <summary>
	/// Applies the same in-place percentage rescaling as SetFishPercentageBasedOnRatio to the
	/// aquarium weight rows.
	/// </summary>
	private void SetAquariumFishPercentageBasedOnRatio()
	{
		var _fishAquariumRatioSiteListTemp = _fishAquariumRatioSiteList;
		for (var x = 0; x < _fishAquariumRatioSiteList.Length; x++)
		{
			var total = 0f;
			for (var y = 0; y < _fishAquariumRatioSiteList[x].Length; y++)
			{
				total += _fishAquariumRatioSiteList[x][y];
			}
			for (var y = 0; y < _fishAquariumRatioSiteList[x].Length; y++)
			{
				_fishAquariumRatioSiteListTemp[x][y] = (_fishAquariumRatioSiteList[x][y] / total) * 100f;
			}
		}
		_fishAquariumRatioSiteList = _fishAquariumRatioSiteListTemp;
	}

	private void SpawnBubbles()
	{
		// Places one bubble at each of the first five bubble depths, at a random x between -4 and
		// 4; the inner loop runs once.
		for (var x = 0; x < 5; x++)
		{
			for(var y = 0; y < 1; y++)
			{
				_bubbles.Spawn(new Vector3(Random.Range(-4f,4f), _BubbleDepthList[x]-10f, -2f));
			}
		}
	}

	/// <summary>
	/// Runs a full batch of spawn attempts; each attempt still stops once the container is over the
	/// cap.
	/// </summary>
	public void SpawnFishAfterTapBegin()
	{
		for(int i = 0; i < _maxIngameFish; i++)
		{
			SpawnFishOnBaitRange();
		}
	}

	private void HandleonReleaseBossEvent(int id)
	{
		SpawnBossFish(id);
	}

	/// <summary>
	/// Entering OceanInGame clears the bait flag and the catch-break counter.
	/// </summary>
	private void HandleonChangeGameSceneEvent(GameController.GameScene gameScene)
	{
		if(gameScene == GameController.GameScene.OceanInGame)
		{
			_baitTaken = false;
			ResetFishCountCB();
		}
	}

	#endregion MonoBehaviour Methods

	#region Methods

	/// <summary>
	/// Builds the Resources path; for example, id 7 named Tuna gives
	/// "Assets/Fishes/FishPrefabs/0007_Prefab_Tuna". That prefab becomes the pooled _FishPrefab.
	/// Ids of zero or below return early and leave the previous prefab in place, so callers then
	/// spawn whatever was loaded last.
	/// </summary>
	private void LoadFish(int fishId)
	{
		var fishid = string.Empty;
		var fishpath = _FISHPREFABPATH;
		var fishModel  = FishModel.Instance.GetFishData(fishId);

		var fishNAme = fishModel.fishName;

		if(fishId <= 0) return;

		fishid = fishpath + fishId.ToString("D"+ 4) + "_" + "Prefab_" + fishNAme;
		_FishPrefab = Resources.Load<GameObject>(fishid).GetComponent<Fish>();
		_FishPrefab.CreatePool();
	}

	/// <summary>
	/// Starts the catch result sequence: the fish rises from y -3 to 11.5 over 2 seconds.
	/// OnFishAppearComplete, OnFishAppearEndComplete and OnFishAppearFinalComplete then run in turn
	/// through iTween callbacks on this object. Every step acts on _fc, so a second call before the
	/// chain ends replaces the fish that the later steps move.
	/// </summary>
	public void SpawnFishForResultDisplay(int fishId, int fishSubId, bool animate = false, float fishScale = 30f)
	{
		LoadFish(fishId);
		// Fish id 14 overrides the requested scale with 2.
		if(fishId == 14)
		{
			fishScale = 2f;
		}
		CameraFollowClass.Instance._smoothTime = .5f;
		InGameCameraClass.Instance.ZoomCameraTo(0.55f, 0.5f);
		CameraFollowClass.Instance._camCursor.position = new Vector3 (0f, 15f, 0f);
		_fc = _FishPrefab.Spawn(new Vector3(-3f, 11.5f, -9f));
		AudioManager.PlaySound("sfxSplash");
		AudioManager.PlaySound("sfxFishCatch");
		iTween.MoveFrom(_fc.gameObject,
						iTween.Hash("y", -3.0f,
									"ease", iTween.EaseType.easeInQuad,
									"time", 2f,
									"oncomplete", "OnFishAppearComplete",
									"oncompletetarget", gameObject));
		_fc.transform.localScale = new Vector3(fishScale, fishScale*-1f, fishScale);
		_fc.transform.eulerAngles = new Vector3(0f, 0f, 90f);
		_fc._id = fishId;
		_fc._sub_id = fishSubId;
		_fc.SetFrozen(animate);
	}

	private Fish _fc;

	private void OnFishAppearComplete()
	{
		EventManager.UserEventActionMethod(EventManager.EVENT_ACTION.FISH_CATCHED);
		CameraFollowClass.Instance._camCursor.position = new Vector3 (3f, 11.2f, 0f);
		CameraFollowClass.Instance._smoothTime = .5f;
		iTween.MoveTo(_fc.gameObject,
						iTween.Hash("y", 11.8f,
									"ease", iTween.EaseType.linear,
									"time", 2f,
									"oncomplete", "OnFishAppearEndComplete",
									"oncompletetarget", gameObject));
		_fc._anim.speed = 1f;
	}
	
	private void OnFishAppearEndComplete()
	{
		EventManager.StartFlashResultEndingEffectMethod();
		iTween.MoveTo(_fc.gameObject,
						iTween.Hash("y", 12f,
									"ease", iTween.EaseType.linear,
									"time", 1f,
									"oncomplete", "OnFishAppearFinalComplete",
									"oncompletetarget", gameObject));
		_fc._anim.speed = 3f;
		AudioManager.PlaySound("sfxKlepek");
		EventManager.UpdateExitBattleModeMethod();
	}

	private void OnFishAppearFinalComplete()
	{
		// Resets the scale before recycling so the pooled instance does not return at the
		// result-display size.
		_fc.transform.localScale = Vector3.one;
		_fc.Recycle();
		EventManager.HideInGameFishingResultEffectMethod();
		InGameCameraClass.Instance.ZoomCameraToOrigin(0.8f);
		AudioManager.PlayMusic("msxOceanMap");
		EventManager.ShowExplorationUIMethod();
		EventManager.ChangeGameSceneMethod(GameController.GameScene.OceanBegin);
        EventManager.UserEventActionMethod(EventManager.EVENT_ACTION.BOAT_AFTER_RESULT);
		GameController.Instance.CheckGameResult();
	}

	/// <summary>
	/// Loads the sprite from "Assets/Textures/Fish/{fishId}-{fishSubId}". It can also add a frame
	/// parented to fparent, offset (-1, -0.5, 0.01) from it.
	/// </summary>
	private void SpawnFishPicForDisplay(SpriteRenderer spriteParent, int fishId, int fishSubId, Transform fparent, bool spawnFrame = false)
	{
		spriteParent.sprite = Resources.Load<Sprite>("Assets/Textures/Fish/"+fishId+"-"+fishSubId);
		if(spawnFrame)
		{
			var frame = _fishFramePrefab.Spawn(fparent.transform.position + new Vector3(-1f, -.5f, .01f));
			frame.parent = fparent.transform;
		}
	}

	/// <summary>
	/// Spawns a pooled fish as a child of fparent, with the inner fish centred and a uniform scale.
	/// The optional frame is parented to the fish, so it moves with the fish.
	/// </summary>
	public void SpawnFishForDisplay(int fishId, int fishSubId, Transform fparent, bool animate = false, float fishScale = 1f, bool spawnFrame = false)
	{
		LoadFish(fishId);
		var fc = _FishPrefab.Spawn(new Vector3(fparent.position.x, fparent.position.y, fparent.position.z));
		fc.transform.parent = fparent;
		fc._fish.localPosition = Vector3.zero;
		fc.transform.localScale = new Vector3(fishScale, fishScale, fishScale);
		fc._id = fishId;
		fc._sub_id = fishSubId;
		fc.SetFrozen(animate);

		if(spawnFrame)
		{
			var frame = _fishFramePrefab.Spawn(fc.transform.position + new Vector3(-1f, -.5f, .01f));
			frame.parent = fc.transform;
		}
	}

	/// <summary>
	/// Maps camera height to 100-unit depth bands: above -100 gives 1, above -200 gives 2, and so
	/// on down to 6 above -600; for example, y -150 gives 2. At -600 or lower, PlayerInput keeps
	/// its previous depth, and that value is returned.
	/// </summary>
	private int CheckDepth()
	{
		var depthY = CameraFollowClass.Instance.transform.position.y;
		if(depthY > -100)
		{
			PlayerInput.Instance._currentDepth = 1;
		}
		else if(depthY > -200)
		{
			PlayerInput.Instance._currentDepth = 2;
		}
		else if(depthY > -300)
		{
			PlayerInput.Instance._currentDepth = 3;
		}
		else if(depthY > -400)
		{
			PlayerInput.Instance._currentDepth = 4;
		}
		else if(depthY > -500)
		{
			PlayerInput.Instance._currentDepth = 5;
		}
		else if(depthY > -600)
		{
			PlayerInput.Instance._currentDepth = 6;
		}
		
		return PlayerInput.Instance._currentDepth;
	}

	public List<int> GetRandomFish()
	{
		var fishInfo = new List<int>();
		var fish = GetFishBaseOnSiteFishRatio(0);
		fishInfo.Add(_fishSiteList[0][fish]);
		fishInfo.Add(_fishSubSpeciesSiteList[0][fish]);
		
		return fishInfo;
	}

	/// <summary>
	/// Makes a weighted pick by comparing a roll of 0..100 against 100 minus the running percentage
	/// sum. With 70, 10, 20, a roll of 85 beats 30 and gives index 0; 25 beats 20 and gives index
	/// 1; 10 beats 0 and gives index 2. A roll of 0, or a depth with no row, gives 0.
	/// </summary>
	private int GetFishBaseOnSiteFishRatio(int depth)
	{
		var fishIndex = 0;
		var totalPercentageTemp = 100f;
		var randomFishData = Random.Range(0, 101);
		if(depth < _fishRatioSiteList.Length)
		{
			for(int i = 0; i < _fishRatioSiteList[depth].Length; i++)
			{
				totalPercentageTemp -= _fishRatioSiteList[depth][i];
				if(randomFishData > totalPercentageTemp)
				{
					fishIndex = i;
					break;
				}
			}
		}
		return fishIndex;
	}
    
    /// <summary>
    /// Calculates fish quality.
    /// The higher the number, the better the quality
    /// </summary>
    /// <returns>index of fish quality.</returns>
    private int GenerateFishQuality()
    {
        // The weights sum to 1000 against a roll of 0..1000. Rolls 101 to 1000 give 0, 31 to 100
        // give 1, 16 to 30 give 2, 6 to 15 give 3, and 1 to 5 give 4. A roll of 0 matches none and
        // falls back to 0.
        var totalPercentageTemp = 1000f;
        var randomQualityData = Random.Range(0, 1001);

        for (int i = 0; i < _fishQualityRatio.Length; i++)
        {
            totalPercentageTemp -= _fishQualityRatio[i];
            if (randomQualityData > totalPercentageTemp)
                return i;
        }

        return 0;
    }

	/// <summary>
	/// Works like GetFishBaseOnSiteFishRatio, but fishIndex follows the loop, so when no weight is
	/// exceeded the last column is chosen instead of 0.
	/// </summary>
	private int GetAquariumFishBaseOnSiteFishRatio(int depth)
	{
		var fishIndex = 0;
		var totalPercentageTemp = 100f;
		var randomFishData = Random.Range(0, 101);
		if (depth < _fishAquariumRatioSiteList.Length)
		{
			for(int i = 0; i < _fishAquariumRatioSiteList[depth].Length; i++)
			{
				totalPercentageTemp -= _fishAquariumRatioSiteList[depth][i];
				fishIndex = i;
				if(randomFishData > totalPercentageTemp)
				{
					fishIndex = i;
					break;
				}
			}
		}

		if(fishIndex == 0)
		{
			GetFishBaseOnSiteFishRatio(depth);
		}
		return fishIndex;
	}

	/// <summary>
	/// The cap check uses greater-than, so a container holding exactly _maxIngameFish children
	/// still gets one more fish.
	/// </summary>
	public void SpawnFishOnBaitRange()
	{
		_fishCount = _fishContainer.childCount;
		if (_fishCount > _maxIngameFish) return;

		if(QuestGenerator.Instance.CurrentQuest > 0)
		{
			SpawnFishQuestMode();
		}
		else
		{
			SpawnFishFreeMode();
		}

	}

	/// <summary>
	/// Spawns one fish at the camera's y plus -15..10. If that lands above -6, y is rerolled to the
	/// camera's y plus -15..-6. The fish is then moved 7..15 to either side, and a positive average
	/// site level replaces the row's level.
	/// </summary>
	private void SpawnFishQuestMode()
	{
		var test = Random.Range(30, 60);
		float posY = -92f;
		float posZorder = 0f;
		int fishId = 0;
		int depthId = 0;

		depthId = 0;
		posY = _deepthList[depthId] + 8;
		var posX = 0f;
		{
			var random = Random.Range(2, 5);
			posY = CameraFollowClass.Instance.transform.position.y + Random.Range(-15f, 10f);
			if(posY  > -6)
			{
				posY = CameraFollowClass.Instance.transform.position.y + Random.Range(-15f, -6f);;
			}

			var fishScale = Random.Range(.5f, 1f);
			
			var index = GetFishBaseOnSiteFishRatio(depthId);
			fishId = _fishSiteList[depthId][index];

			LoadFish(fishId);
			var fc = _FishPrefab.Spawn(new Vector3(0f, posY, -1f + posZorder));
			fc._id = fishId;
			fc.SetUpFishQuality(GenerateFishQuality());
        	fc.ForceFishSubId(_fishSubSpeciesSiteList[depthId][index]);
			fc._level = _fishLevelList[depthId][index];
			if(_avgFishLevel > 0)
			{
				fc._level = _avgFishLevel;
			}
			fc._fish.transform.localScale = new Vector3(fishScale, fishScale, fishScale);
			fc.DetermineTargetFish();
			var flip = Random.Range(0f, 100f);
			posX = 0f;
			if(flip > 50f)
			{
				posX = Random.Range(7f, 15f);
			}
			else
			{
				posX = Random.Range(-7f, -15f);;
			}
			fc._fish.transform.position = new Vector3(posX, posY, 0f);
			// The spawn cap and Update both count the children of _fishContainer.
			fc.transform.parent = _fishContainer;
			fc.transform.localScale = new Vector3(1f, 1f, 1f);
			fc.setTextureToShilouete();
			posZorder+= .001f;

		}
	}

	/// <summary>
	/// Uses the same placement as quest mode, but the level always comes from the site table, and
	/// SetIdSubId sets the id and sub id together.
	/// </summary>
	private void SpawnFishFreeMode()
	{
		var test2 = CameraFollowClass.Instance.transform.position.y;
		var test = Random.Range(30, 60);
		float posY = -92f;
		float posZorder = 0f;
		int fishId;
		int depthId = 0;
		posY = _deepthList[depthId] + 8;

		float posX = 0f;

		var random = Random.Range(2, 5);
		posY = CameraFollowClass.Instance.transform.position.y + Random.Range(-15f, 10f);
		if(posY  > -6)
		{
			posY = CameraFollowClass.Instance.transform.position.y + Random.Range(-15f, -6f);;
		}

		if(posY >= _fishSiteList.Length)
		{
			return;
		}

		var fishScale = Random.Range(.5f, 1f);
		random = Random.Range(0, 10);

		var index = 0;
		index = GetFishBaseOnSiteFishRatio(depthId);
		fishId = _fishSiteList[depthId][index];

		LoadFish(fishId);
		var fc = _FishPrefab.Spawn(new Vector3(0f, posY, -1f + posZorder));
		fc.SetIdSubId(fishId, _fishSubSpeciesSiteList[depthId][index]);
		fc._level = _fishLevelList[depthId][index];
		fc._fish.transform.localScale = new Vector3(fishScale, fishScale, fishScale);
		var flip = Random.Range(0f, 100f);
		posX = 0f;
		if(flip > 50f)
		{
			posX = Random.Range(7f, 15f);
		}
		else
		{
			posX = Random.Range(-7f, -15f);;
		}
		fc._fish.transform.position = new Vector3(posX, posY, 0f);

		fc.transform.parent = _fishContainer;
		fc.SetUpFishQuality(GenerateFishQuality());
		fc.setTextureToShilouete();
		posZorder+= .001f;
	}

	/// <summary>
	/// Places an aquarium fish under container at local height yorder, with the inner fish offset
	/// 0..4 to either side. The object name carries the inventory number.
	/// </summary>
	public void SpawnAquariumFish(int invent, int id, int subId, Transform container, float yorder)
	{
		float posZorder = 0f;
		var fishScale = 1f;
		LoadFish(id);

		var fc = _FishPrefab.Spawn(new Vector3(0f, 0f, -1f));
		fc._id = id;
		fc._sub_id = subId;


		fc._fishResearchProgress.SetFishId(id, subId); 
		fc.ForceFishSubId(subId);
		fc._emotion = FishManager.FishBehaviour.Aquarium;
		fc.transform.localScale = new Vector3(fishScale, fishScale, fishScale);
		fc.gameObject.name = "Aquarium" + invent;
		var flip = Random.Range(0f, 100f);
		var posX = 0f;
		if(flip > 50f)
		{
			posX = Random.Range(0f, 4);
		}
		else
		{
			posX = Random.Range(0f, -4);;
		}
		fc.transform.parent = container;
		fc._fish.transform.localPosition = new Vector3(posX, 0f, posZorder);		
		var fp = fc.transform.localPosition;
		fp.z = 0f;
		fp.y = yorder;
		fc.transform.localPosition = fp;
		posZorder-= .001f;

	}

	/// <summary>
	/// Boss fish appear 10 units below the camera, with the inner fish offset 5..10 along positive
	/// x.
	/// </summary>
	public void SpawnBossFish(int id)
	{
		var fishScale = 1f;
		LoadFish(id);

		var fc = _FishPrefab.Spawn(new Vector3(0f, CameraFollowClass.Instance.transform.position.y - 10, -1f));
		fc._id = id;

		fc.transform.localScale = new Vector3(fishScale, fishScale, fishScale);
		fc._fish.transform.localPosition = new Vector3(Random.Range(5f, 10f), 0f, 0f);
	}

	#endregion Methods

	/// <summary>
	/// Works only in OceanInGame: once the container has no fish left, a full batch is spawned
	/// again.
	/// </summary>
	private void Update()
	{
		if(GameController._currentGameScene != GameController.GameScene.OceanInGame) return;

		_fishCount = _fishContainer.childCount;
		if(_fishCount <= 0)
		{
			for(int i = 0; i < _maxIngameFish; i++)
			{
				SpawnFishOnBaitRange();
			}
		}
	}
}
