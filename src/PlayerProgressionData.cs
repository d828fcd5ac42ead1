/*
 * Singleton store for player progression: current and furthest location and site, level, gold,
 * pearls, fuel, timestamps, tutorial state, quest markers and unlocked NPCs. Awake and every
 * OnEnable reload all fields from ES2 keys, with defaults for absent keys, and Awake also builds
 * the event-progression list from a JSON text asset. Changes reach storage in three ways: calls to
 * SaveData, SaveDataLocation or SaveEventProgression; methods that write one key; and methods that
 * change only memory and rely on a later save. Gold, pearl and fuel changes also raise a UI
 * refresh through EventManager, and spending sends analytics.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ParseJson = LitJson.JsonMapper;
using JsonData = LitJson.JsonData;

public class PlayerProgressionData : MonoBehaviour {

    private static PlayerProgressionData _instance;
    //singleton
    public static PlayerProgressionData Instance { get { return _instance; } }

    /// <summary>
    /// Filled by InitItemData with one entry per element of the JSON array.
    /// </summary>
    public List<EventProgressionItem> _eventProgressionItems;
    /// <summary>
    /// SerializeField shows these in the Inspector, but the load in Awake and OnEnable overwrites
    /// any value set there.
    /// </summary>
    [SerializeField]
    int _eventProgressionState;
    [SerializeField]
    int _eventProgressionComplete;

    /// <summary>
    /// Upper bound for AddFuel's clamp and the fuel given to a save that has no fuel key.
    /// </summary>
    static int _MaxFuel = 5;
    /// <summary>
    /// Exposed read-only through FuelGenTime; this class uses it for nothing else.
    /// </summary>
    static int _FuelGenTime = 300;

    /// <summary>
    /// The initial 1 is overwritten by every load, which also uses 1 as its default.
    /// </summary>
    public int _currentLocation = 1;
    public int _currentSite = 1;
    int _playerLevel, _playerGold, _playerPearl, _playerFuel;
    double _playerLastTime, _playerLastDay, _playerLastGacha;
    int _playerCountDays;
    int _currentCompletedQuest;
    bool _firstTimePlaying;
    double _minutesPlaying;
    bool _firstIAP;
    /// <summary>
    /// Defaults to 5 on load and changes only through ChangeMaxBait.
    /// </summary>
    int _MAXBAIT;
    int _lastLoc;
    int _lastSite;
    int _locationProgress = 1;
    int _siteProgress = 1;
    /// <summary>
    /// Each load replaces this list object, so references to it held elsewhere go stale after
    /// OnEnable.
    /// </summary>
    public List<int> _npc_unlocked = new List<int>();
    public int FuelGenTime { get { return _FuelGenTime; } }
    /// <summary>
    /// Setting either property saves the state, the complete value and the current completed quest
    /// together.
    /// </summary>
    public int EventProgressionState { get { return _eventProgressionState; } set { _eventProgressionState = value; SaveEventProgression(); } }
    public int EventProgressionComplete { get { return _eventProgressionComplete; } set { _eventProgressionComplete = value; SaveEventProgression(); } }
    /// <summary>
    /// The setter changes memory only. The level reaches storage at the next SaveData, and a reload
    /// in OnEnable before that discards it.
    /// </summary>
    public int PlayerLevel
    {
        get { return _playerLevel; }
        set { _playerLevel = value; }
    }
    public int PlayerGold { get { return _playerGold; } }
    public int PlayerPearl { get { return _playerPearl; } }
    /// <summary>
    /// This setter stores the raw value without AddFuel's clamp, then runs a full SaveData.
    /// </summary>
    public int Playerfuel { get { return _playerFuel; } set { _playerFuel = value; SaveData(); } }

    public double PlayerLastTime { get { return _playerLastTime; } }
    public double PlayerLastDay { get { return _playerLastDay; } }
    public double PlayerLastGacha { get { return _playerLastGacha; } }
    public int PlayerCountDays { get { return _playerCountDays; } }
    public bool FirstTimePlaying { get { return _firstTimePlaying; } }
    public double MinutesPlaying { get { return _minutesPlaying; } }
    public bool FirstIAP { get { return _firstIAP; } }
    public int MaxBait { get { return _MAXBAIT; } }
    public int LocationProgress { get { return _locationProgress; } set { _locationProgress = value; SaveDataLocation(); } }
    public int SiteProgress { get { return _siteProgress; } set { _siteProgress = value; SaveData(); } }
    /// <summary>
    /// These setters change memory only; storage follows at the next SaveDataLocation or SaveData.
    /// </summary>
    public int LastLoc { get { return _lastLoc; } set { _lastLoc = value; } }
    public int LastSite { get { return _lastSite; } set { _lastSite = value; } }

    /// <summary>
    /// Within this class these are only set true, by UpdateLocation(int) and UpdateSite(int), and
    /// they are saved with the location keys.
    /// </summary>
    public bool _locUnlocked = false;
    public bool _siteUnlocked = false;

    /// <summary>
    /// This class neither loads nor saves this value.
    /// </summary>
    public int _aquariumFishProgressionLevel = 0;

    /// <summary>
    /// Stored under its own key by SetQuestSuccess and left out of SaveData.
    /// </summary>
    int _questSuccess;
    public int QuestSuccess { get { return _questSuccess; } }

    // Use this for initialization
    void Awake () {
	    // A second copy that wakes up replaces the first as Instance.
	    _instance = this;
        InitItemData();
    }

	/// <summary>
	/// Runs on every enable, including right after Awake, so the store is read twice at startup and
	/// any unsaved in-memory change is lost on re-enable.
	/// </summary>
	void OnEnable(){
		LoadFromEasySave();
	}

    void InitItemData()
    {

        LoadFromEasySave();
        // Resources.Load returns null when no TextAsset exists at this path under a Resources
        // folder, and reading .text then throws, so Awake needs this asset.
        TextAsset eventProgressionTxt = Resources.Load<TextAsset>("Assets/Database/EventProgressData");
        _eventProgressionItems = LoadeventProgressionItemsFromJSON(eventProgressionTxt.text);
    }

    /// <summary>
    /// Reads both tutorial keys from storage again before returning, so the result reflects the
    /// last save rather than the field.
    /// </summary>
    public int GetEventProgressionState()
    {
        LoadEventProgression();
        return _eventProgressionState;
    }
    /// <summary>
    /// Absent keys give state 0 and complete -1.
    /// </summary>
    void LoadEventProgression()
    {
        if (ES2.Exists("Save_PlayerTutorialState"))
        {
            _eventProgressionState = ES2.Load<int>("Save_PlayerTutorialState");
        }
        else
        {
            _eventProgressionState = 0;
        }

        if (ES2.Exists("Save_PlayerTutorialStateComplete"))
        {
            _eventProgressionComplete = ES2.Load<int>("Save_PlayerTutorialStateComplete");
        }
        else
        {
            _eventProgressionComplete = -1;
        }
    }

    /// <summary>
    /// Sets the current position and writes the six location keys.
    /// </summary>
    public void ChangeLocSite(int locId,int siteId)
    {
        _currentLocation= locId;
        _currentSite= siteId;
        SaveDataLocation();
    }

    /// <summary>
    /// Moves the furthest location up by one and restarts at site 1, without the overload's cap of
    /// 9 and without saving.
    /// </summary>
    public void UpdateLocation()
    {
        _lastLoc++;
        _lastSite = 1;
    }

    /// <summary>
    /// Only moves forward. With _lastLoc 3, num 12 is capped to 9, the site resets to 1, both
    /// unlocked flags turn on and the location keys are saved; num 2 changes nothing.
    /// </summary>
    public void UpdateLocation(int num)
    {
        if(num > _lastLoc)
        {
            if (num > 9)
                num = 9;

            _lastLoc = num;
            _lastSite = 1;
            _locUnlocked = true;
            _siteUnlocked = true; 
            SaveDataLocation();
        }
    }

    /// <summary>
    /// Increments without a cap and without saving.
    /// </summary>
    public void UpdateSite()
    {
        _lastSite++;
    }

    /// <summary>
    /// The same forward-only rule with a cap of 6: with _lastSite 2, num 8 stores 6, sets
    /// _siteUnlocked and saves; num 2 does nothing.
    /// </summary>
    public void UpdateSite(int num)
    {
        if(num > _lastSite)
        {
            if (num > 6)
                num = 6;
            _lastSite = num;
            _siteUnlocked = true;
            SaveDataLocation();
        }
    }

    /// <summary>
    /// Reads the stored value into the field and returns it, with 0 when the key is absent.
    /// </summary>
    public int LoadCurrentQuestComplete()
    {
        if( ES2.Exists("Save_currentCompletedQuest") )
        {
            _currentCompletedQuest = ES2.Load<int>("Save_currentCompletedQuest");
        }
        else{
            _currentCompletedQuest = 0;
        }

        return _currentCompletedQuest;
    }

    /// <summary>
    /// Writes only the quest key.
    /// </summary>
    public void ResetCurrentQuestComplete()
    {
        _currentCompletedQuest = 0;
        ES2.Save(_currentCompletedQuest, "Save_currentCompletedQuest");
    }

    /// <summary>
    /// Expects a JSON array whose elements each hold EventProgressionId and Weight; the int casts
    /// need both fields present and holding integers.
    /// </summary>
    List<EventProgressionItem> LoadeventProgressionItemsFromJSON(string json)
    {

        // ToObject parses into a JsonData tree, and Count and [i] treat its root as an array.
        var jsonData = ParseJson.ToObject(json);
        List<EventProgressionItem> items = new List<EventProgressionItem>();
        //loop though one by one to save it
        for (int i = 0; i < jsonData.Count; ++i)
        {
            EventProgressionItem item = new EventProgressionItem()
            {
                _eventProgressionId = (int)jsonData[i]["EventProgressionId"],
                _chapter = (int)jsonData[i]["EventProgressionId"],
                _weight = (int)jsonData[i]["Weight"]
            };

            items.Add(item);
        }
        return items;
    }

    /// <summary>
    /// Serializable so the list shows in the Inspector.
    /// </summary>
    [Serializable]
    public class EventProgressionItem
    {
        public int _eventProgressionId;
        public int _chapter;
        public int _weight;
        public EventProgressionItem()
        {
            _eventProgressionId = 0;
            _chapter = 0;
            _weight = 0;
        }
    }

	/// <summary>
	/// The whole load is one try with an empty catch. If any read throws, the fields after it keep
	/// their previous values and nothing is logged.
	/// </summary>
	void LoadFromEasySave () {
		try{
			// Each key is checked with ES2.Exists before ES2.Load, with a default otherwise. Key
			// strings, including their save_ or Save_ prefixes, must match the save calls exactly.
			if( ES2.Exists("save_currentLocation") ){
				_currentLocation = ES2.Load<int>("save_currentLocation");
			}
			else{
                //Default
                _currentLocation = 1;
			}

			if( ES2.Exists("save_currentSite") ){
				_currentSite = ES2.Load<int>("save_currentSite");
			}
			else{
				_currentSite = 1;
			}

            if (ES2.Exists("save_lastloc"))
            {
                _lastLoc = ES2.Load<int>("save_lastloc");
            }
            else
            {
                _lastLoc = 1;
            }

            if (ES2.Exists("save_lastsite"))
            {
                _lastSite = ES2.Load<int>("save_lastsite");
            }
            else
            {
                _lastSite = 1;
            }

            if (ES2.Exists("save_locUnlocked"))
            {
                _locUnlocked = ES2.Load<bool>("save_locUnlocked");
            }
            else
            {
                _locUnlocked = false;
            }

            if (ES2.Exists("save_siteUnlocked"))
            {
                _siteUnlocked = ES2.Load<bool>("save_siteUnlocked");
            }
            else
            {
                _siteUnlocked = false;
            }

            LoadEventProgression();

            if ( ES2.Exists("Save_PlayerLevel") ){
                _playerLevel = ES2.Load<int>("Save_PlayerLevel");
            }
            else{
                _playerLevel = 1;
            }
            
            if ( ES2.Exists("Save_playerGold") ){
                _playerGold = ES2.Load<int>("Save_playerGold");
            }
            else{
                _playerGold = 0;
            }
            
            if ( ES2.Exists("Save_playerPearl") ){
                _playerPearl = ES2.Load<int>("Save_playerPearl");
            }
            else{
                _playerPearl = 0;
            }

            if (ES2.Exists("Save_playerFuel"))
            {
                _playerFuel = ES2.Load<int>("Save_playerFuel");
            }
            else
            {
                // A new save starts with full fuel, _MaxFuel (5).
                _playerFuel = _MaxFuel;
            }

            if ( ES2.Exists("Save_PlayerTutorialState") ){
                _eventProgressionState = ES2.Load<int>("Save_PlayerTutorialState");
            }
            else{
                _eventProgressionState = 0;
            }

            if (ES2.Exists("Save_PlayerTutorialStateComplete"))
            {
                _eventProgressionComplete = ES2.Load<int>("Save_PlayerTutorialStateComplete");
            }
            else
            {
                _eventProgressionComplete = -1;
            }

            if (ES2.Exists("Save_Minutes_Playing"))
            {
                _minutesPlaying = ES2.Load<double>("Save_Minutes_Playing");
            }
            else
            {
                _minutesPlaying = 0;
            }

            if (ES2.Exists("Save_MaxBait"))
            {
                _MAXBAIT = ES2.Load<int>("Save_MaxBait");
            }
            else
            {
                _MAXBAIT = 5;
            }
            
            if ( ES2.Exists("Save_playerLastTime")  )
            {
                _playerLastTime = ES2.Load<double>("Save_playerLastTime");
            }
            else{
                // With no stored time, the value is the number of seconds from a fixed reference
                // DateTime to now, in local time.
                TimeSpan span = DateTime.Now.Subtract(new DateTime(2015, 1, 1, 0, 0, 0));
                double _totalseconds = span.TotalSeconds;
                _playerLastTime = _totalseconds;
            }

            if( ES2.Exists("Save_PlayerLastDay")  )
            {
                _playerLastDay = ES2.Load<double>("Save_PlayerLastDay");
            }
            else{
                double _totalseconds = 735475;
                _playerLastDay = _totalseconds;
            }

            if( ES2.Exists("Save_PlayerLastGacha")  )
            {
                _playerLastGacha = ES2.Load<double>("Save_PlayerLastGacha");
            }
            else{
                double _totalseconds = 735475;
                _playerLastGacha = _totalseconds;
            }
            
            

           if( ES2.Exists("Save_Player_CountDays") ){
                _playerCountDays = ES2.Load<int>("Save_Player_CountDays");
           }
           else{
                _playerCountDays = 0;
           }
            
            
           if(ES2.Exists("Save_currentCompletedQuest") ){
                _currentCompletedQuest = ES2.Load<int>("Save_currentCompletedQuest");
           }
           else{
                _currentCompletedQuest = 0;
           }
            
            
           if(ES2.Exists("Save_firstTimePlaying") ){
                _firstTimePlaying = ES2.Load<bool>("Save_firstTimePlaying");
           }
           else{
                _firstTimePlaying = false;
           }

            if (ES2.Exists("Save_FirstIAP"))
            {
                _firstIAP = ES2.Load<bool>("Save_FirstIAP");
            }
            else
            {
                _firstIAP = false;
            }


            if (ES2.Exists("Save_playerLastTime"))
            {
                _playerLastTime = ES2.Load<double>("Save_playerLastTime");
            }
            else
            {
                TimeSpan span = DateTime.Now.Subtract(new DateTime(2015, 1, 1, 0, 0, 0));
                double _totalseconds = span.TotalSeconds;
                _playerLastTime = _totalseconds;
            }


            if (ES2.Exists("Save_locationProgress"))
            {
                _locationProgress = ES2.Load<int>("Save_locationProgress");
            }
            else
            {
                _locationProgress = 1;
            }

            if (ES2.Exists("Save_siteProgress"))
            {
                _siteProgress = ES2.Load<int>("Save_siteProgress");
            }
            else
            {
                _siteProgress = 1;
            }

            if (ES2.Exists("Save_NPC_Unlocked"))
            {
                // LoadList replaces the list object rather than filling the existing one.
                _npc_unlocked = ES2.LoadList<int>("Save_NPC_Unlocked");
            }
            else
            {
                _npc_unlocked = new List<int>();
            }

            if (ES2.Exists("save_questSuccess"))
            {
                _questSuccess = ES2.Load<int>("save_questSuccess");
            }
            else
            {
                _questSuccess = 0;
            }

            
        }
        catch
        {
        }
    }

    /// <summary>
    /// Writes the position and unlock flags only, with no player stats.
    /// </summary>
    public void SaveDataLocation()
    {
        ES2.Save(_currentSite, "save_currentSite");
        ES2.Save(_currentLocation, "save_currentLocation");
        ES2.Save(_lastLoc, "save_lastloc");
        ES2.Save(_lastSite, "save_lastsite");
        ES2.Save(_locUnlocked, "save_locUnlocked");
        ES2.Save(_siteUnlocked, "save_siteUnlocked");
    }

    /// <summary>
    /// Also writes the current completed quest, so the event-progression setters persist that field
    /// too.
    /// </summary>
    void SaveEventProgression()
    {
        ES2.Save(_eventProgressionState, "Save_PlayerTutorialState");
        ES2.Save(_eventProgressionComplete, "Save_PlayerTutorialStateComplete");
        ES2.Save(_currentCompletedQuest, "Save_currentCompletedQuest");
    }
    void SavePlayerLastTime()
    {
        ES2.Save(_playerLastTime, "Save_playerLastTime");
    }

    void SavePlayerStats()
    {
        ES2.Save(_playerLevel, "Save_PlayerLevel");
        ES2.Save(_playerGold, "Save_playerGold");
        ES2.Save(_playerPearl, "Save_playerPearl");
        ES2.Save(_playerFuel, "Save_playerFuel");
    }

    /// <summary>
    /// Writes every persisted field except the tutorial state, tutorial complete, current completed
    /// quest and quest success, which are saved by their own methods.
    /// </summary>
    public void SaveData(){
        SaveDataLocation();

        SavePlayerStats();

        SavePlayerLastTime();
        ES2.Save(_playerLastDay, "Save_PlayerLastDay");
        ES2.Save(_playerLastGacha, "Save_PlayerLastGacha");

        ES2.Save(_playerCountDays, "Save_Player_CountDays");
        ES2.Save(_firstTimePlaying,"Save_firstTimePlaying");
        ES2.Save(_minutesPlaying, "Save_Minutes_Playing");
        ES2.Save(_firstIAP, "Save_FirstIAP");

        ES2.Save(_MAXBAIT, "Save_MaxBait");

        ES2.Save(_locationProgress, "Save_locationProgress");
        ES2.Save(_siteProgress, "Save_siteProgress");

        ES2.Save(_npc_unlocked, "Save_NPC_Unlocked");
    }

    void OnDestroy()
    {
    }

    public void SetQuestSuccess(int value)
    {
        Debug.Log("SET QUEST SUCCESS TO " + value);
        _questSuccess = value;
        ES2.Save(_questSuccess, "save_questSuccess");
    }

    /// <summary>
    /// Ids 2 and 8 are ignored. The scan sets add when num is already listed, so no duplicate is
    /// added: with [1,3], num 3 leaves the list as it is and num 5 gives [1,3,5]. SaveData runs for
    /// every id that is not ignored.
    /// </summary>
    public void AddNpcUnlocked(int num)
    {
        bool add = false;
        if (num == 2)
            return;
        if (num == 8)
            return;

        for (int i=0;i<_npc_unlocked.Count;i++)
        {
            if( _npc_unlocked[i] == num)
            {
                add = true;
            }
        }

        if(!add)
        _npc_unlocked.Add(num);

        SaveData();
    }

    public void RemoveNpcUnlocked(int num)
    {
        // Removes only the first match, and the break stops the loop once RemoveAt has shifted the
        // later elements. It saves even when num was absent.
        for (int i = 0; i < _npc_unlocked.Count; i++)
        {
            if (_npc_unlocked[i] == num)
            {
                _npc_unlocked.RemoveAt(i);
                break;
            }
        }

        SaveData();
    }
    
    /// <summary>
    /// Writes only the quest key, not a full SaveData.
    /// </summary>
    public void SetCurrentQuestComplete(int questId)
    {
        _currentCompletedQuest = questId;
        ES2.Save(_currentCompletedQuest, "Save_currentCompletedQuest");
    }

    /// <summary>
    /// Changes memory only; the flag is written at the next SaveData.
    /// </summary>
    public void SetFirstIAP()
    {
        _firstIAP = true;
    }

    /// <summary>
    /// Adds to the running total and saves only that key: 12.5 plus 3 stores 15.5.
    /// </summary>
    public void SetMinutesPlaying(double timeAdd)
    {
        _minutesPlaying += timeAdd;
        ES2.Save(_minutesPlaying, "Save_Minutes_Playing");
    }

    /// <summary>
    /// Changes memory only; the flag is written at the next SaveData.
    /// </summary>
    public void SetFirstTimePlaying()
    {
        _firstTimePlaying = true;
    }

    /// <summary>
    /// A positive amount earns and a negative one spends, and the balance has no lower bound. The
    /// UI refresh and full save come before analytics: with 100 gold, AddPlayerGold(-30, "Gold
    /// Gacha") reports Gold_used -30 and Gold_remaining 70.
    /// </summary>
    public void AddPlayerGold(int gold, string spend)
    {
        _playerGold += gold;
        EventManager.UpdateUIMethod(UIManager.UIType.GOLD);
        SaveData();

        // Analytics are sent only for spending under one of the three spend strings below; other
        // strings send nothing. Each branch needs AnalyticsEventManager.Instance and
        // QuestGenerator.Instance to be set.
        if (gold<0)
        {
            if(spend == "Gold Gacha")
            {
                AnalyticsEventManager.Instance.SendAnalytics("Gold_spending_goldGacha"
                , new Dictionary<string, object> { { "Gold_spend", spend },
                { "Quest_maximum", QuestGenerator.Instance._completeQuestList.Count },
                { "Gold_remaining", _playerGold },
                { "Gold_used", gold } });
            }

            if(spend == "Burning Spear")
            {
                AnalyticsEventManager.Instance.SendAnalytics("Gold_spending_burningSpear"
                , new Dictionary<string, object> { { "Gold_spend", spend },
                { "Quest_maximum", QuestGenerator.Instance._completeQuestList.Count },
                { "Gold_remaining", _playerGold },
                { "Gold_used", gold } });
            }

            if(spend == "Gloves")
            {
                AnalyticsEventManager.Instance.SendAnalytics("Gold_spending_burningSpear"
                , new Dictionary<string, object> { { "Gold_spend", spend },
                { "Quest_maximum", QuestGenerator.Instance._completeQuestList.Count },
                { "Gold_remaining", _playerGold },
                { "Gold_used", gold } });
            }
        }
    }

    /// <summary>
    /// Changes memory only; Save_MaxBait is written at the next SaveData.
    /// </summary>
    public void ChangeMaxBait(int bait)
    {
        _MAXBAIT = bait;
    }

    /// <summary>
    /// Any negative amount sends Pearl_spending, whatever the spend string, and the reported
    /// remainder is the balance after the change.
    /// </summary>
    public void AddPlayerPearl(int pearl, string spend)
    {
        _playerPearl += pearl;
        EventManager.UpdateUIMethod(UIManager.UIType.PEARL);
        SaveData();

        if(pearl<0)
        {
            AnalyticsEventManager.Instance.SendAnalytics("Pearl_spending"
                , new Dictionary<string, object> { { "Pearl_spend", spend },
                { "Quest_maximum", QuestGenerator.Instance._completeQuestList.Count },
                { "Pearl_remaining", _playerPearl },
                { "Pearl_used", pearl } });

        }
    }

    /// <summary>
    /// Clamped to 0.._MaxFuel: fuel 4 plus 3 stores 5, and fuel 1 minus 3 stores 0.
    /// </summary>
    public void AddFuel(int fuel)
    {
        _playerFuel = Mathf.Clamp(_playerFuel + fuel, 0, _MaxFuel);
        EventManager.UpdateUIMethod(UIManager.UIType.FUEL);
        SaveData();
    }

    /// <summary>
    /// Does nothing while the tutorial state is below 6. Otherwise it subtracts without a clamp, so
    /// fuel 1 minus 3 stores -2, then refreshes the UI and saves.
    /// </summary>
    public void SubstractFuel(int fuel)
    {
        if (_eventProgressionState < 6)
        {
            return;
        }

        _playerFuel -=  fuel;
        EventManager.UpdateUIMethod(UIManager.UIType.FUEL);
        SaveData();
    }

    /// <summary>
    /// Has the same effect as the EventProgressionState setter.
    /// </summary>
    public void SetEventProgressionState(int state)
    {
        _eventProgressionState = state;
        SaveEventProgression();
    }

    /// <summary>
    /// Saves the new state first, then calls AnalyticsEventManager.Instance, which must be set.
    /// </summary>
    public void UpdateTutorialState(int state)
    {
        _eventProgressionState = state;
        SaveEventProgression();
        int seconds = (int)AnalyticsEventManager.Instance.GetSpanTimeTutorial();
         AnalyticsEventManager.Instance.SetTimeTutorial();
    }
    /// <summary>
    /// Saves only Save_playerLastTime, whereas SetLastDay and SetLastGacha run a full SaveData.
    /// </summary>
    public void SetPlayerLastTime(double time)
    {
        _playerLastTime = time;
        SavePlayerLastTime();
    }
    public void SetLastDay(double time)
    {
        _playerLastDay = time;
        SaveData();
    }
    public void SetLastGacha(double time)
    {
        _playerLastGacha = time;
        SaveData();
    }

    /// <summary>
    /// Keeps a counter that starts in 1..7 within that range: any num above 7 counts as 1, and the
    /// sum wraps by subtracting 7. For example, 6 plus 3 gives 9 and then 2, while 5 plus 10 adds 1
    /// to give 6. Nothing is saved here; the next SaveData writes it.
    /// </summary>
    public void AddCountDays(int num)
    {
        if (num > 7)
            num = 1;
        _playerCountDays += num;
        while (_playerCountDays > 7)
            _playerCountDays -= 7;
    }
}

/// <summary>
/// Serializable value type whose constructor sets all eight fields in parameter order.
/// </summary>
[Serializable]
public struct PlayerFish{
    public int fishId;
	public int fishSubId;
	public string fishName;
	public string fishSubName;
	public float fishWeight;
	public float fishGold;
	public int fishRank;
	public float fishExp;
	
	public PlayerFish(int id,int subId, string name, string subName,
                        float weight, float gold, int rank,float exp){
		fishId = id;
		fishSubId = subId;
		fishName = name;
		fishSubName = subName;
		fishWeight = weight;
		fishGold = gold;
		fishRank = rank;
		fishExp = exp;
	}
	
}
