/*
 * Drives a debug panel that stays hidden until the show-debug event fires, then fills its labels
 * from player progression, the quest generator and the equipped rod. Its public methods change the
 * shared singletons directly: they step event progression, player level and the equipped rod's
 * level within limits, grant every rod, fill fuel, reload scenes, or wipe saves and prefs before
 * returning to the start scene. A rod browser walks the rod model list with a clamped cursor, and
 * equipping sends the chosen rod to the battle system.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class DebugStateManager : MonoBehaviour
{

    /// <summary>
    /// Child named Container that holds the panel's visible content; the show event and
    /// ExitDebugMode toggle it.
    /// </summary>
    GameObject _container;
    public Text _textState;

    public Text _textQuestSelected;

    public Text _textStateProgression, _textStateCompleteProgression;

    public Text _textQuestCompleteList;

    /// <summary>
    /// ///ROD
    /// </summary>
    private string _rodId = "D1";
    /// <summary>
    /// Index into _rodList for the rod browser. Until a Select method runs, _rodId and _rodLevel
    /// keep their initial values rather than those of the rod at index 0.
    /// </summary>
    private int _rodCursor = 0;
    private int _rodLevel = 1;

    private List<RodModel.RodStructure> _rodList;
    private List<RodModel.RodLevel> _rodLevelList;

    public Text _textRodSelected;
    public Text _textRod;
    public Text _textRodLevel;

    public Text _playerLevel;

    private int _fishId;
    private List<FishModel.FishStructure> _fs;
    private List<FishModel.FishSubStructure> _fssub;
    public Text _textFish;


    // Use this for initialization
    void Awake()
    {
        // Looked up by name, so the panel needs a child called Container; hiding it here means the
        // panel opens only through the show event.
        _container = transform.FindChild("Container").gameObject;
        _container.SetActive(false);
    }

    void Start ()
    {
        LoadAvailableRod();
    }

    void OnEnable()
    {
        AudioManager.PlaySound("sfxSwitch");
        // Subscribed only while enabled, so a show event raised while this object is inactive is
        // not received.
        EventManager.onShowDebugStateManagerEvent += HandleonShowDebugStateManagerEvent;
    }

    void OnDisable()
    {
        EventManager.onShowDebugStateManagerEvent -= HandleonShowDebugStateManagerEvent;
    }

    void HandleonShowDebugStateManagerEvent()
    {
        _container.SetActive(true);
        _textState.text = ""+PlayerProgressionData.Instance.EventProgressionState;
        _textQuestSelected.text = "" + QuestGenerator.Instance.CurrentQuest;
        _textStateProgression.text = "" + PlayerProgressionData.Instance.EventProgressionState;
        _textStateCompleteProgression.text = "" + PlayerProgressionData.Instance.EventProgressionComplete;
        // Builds the completed-quest label as each id followed by a separator, so 3 and 7 give "3
        // , 7 , "; an empty list leaves the label blank.
        string t = "";
        List<int> lo = QuestGenerator.Instance._completeQuestList;
        for (int i = 0; i < lo.Count; i++)
        {
            t += "" + lo[i]+" , ";
        }
        _textQuestCompleteList.text = t;
        // Overwrites the rod level label with the equipped rod's inventory level, replacing any
        // browser selection text.
        UpdateRodInfo();

    }

    public void ResetStateProgress()
    {
        // Only the completed counter is zeroed; the progression state itself is left unchanged.
        PlayerProgressionData.Instance.EventProgressionComplete = 0;
        _textStateProgression.text = "" + PlayerProgressionData.Instance.EventProgressionState;
        _textStateCompleteProgression.text = "" + PlayerProgressionData.Instance.EventProgressionComplete;
    }

    public void UnlockRods()
    {
        PlayerProgressionData.Instance.LastLoc = 10;
        PlayerProgressionData.Instance.LastSite = 10;
        PlayerProgressionData.Instance.SaveDataLocation();
    }

    public void AddStateEventProgression()
    {
        // Completed progression is kept one behind the state, so state 3 becomes state 4 with
        // complete 3.
        PlayerProgressionData.Instance.EventProgressionState = PlayerProgressionData.Instance.EventProgressionState + 1;
        PlayerProgressionData.Instance.EventProgressionComplete = PlayerProgressionData.Instance.EventProgressionState - 1;
        _textState.text = "" + PlayerProgressionData.Instance.EventProgressionState;
    }

    public void SubtractStateEventProgression()
    {
        // Same rule going down, so state 3 becomes state 2 with complete 1.
        PlayerProgressionData.Instance.EventProgressionState = PlayerProgressionData.Instance.EventProgressionState - 1;
        PlayerProgressionData.Instance.EventProgressionComplete = PlayerProgressionData.Instance.EventProgressionState - 1;
        _textState.text = "" + PlayerProgressionData.Instance.EventProgressionState;
    }

    public void ResetToTown()
    {
        // Time scale is global and persists across scene loads, so it is restored to 1 in case
        // gameplay left it paused or slowed.
        Time.timeScale = 1f;
        EventManager.StartLoadLevelMethod("Town");
    }

    public void ResetToOcean()
    {
        Time.timeScale = 1f;
        Application.LoadLevel("Ocean");
    }

    public void ResetGame()
    {
        Debug.Log("RESET GAME FROM DEBUG STATE MANAGER");
        Time.timeScale = 1f;
        // Rod data is reset before the save folder and prefs are deleted. Progression is then set
        // back to state 0, site 1 and location 1 and written again, so the start scene loads
        // freshly saved defaults.
        InventoryRodData.Instance.ResetRodData();

        ES2.DeleteDefaultFolder();
        // Also refreshes the quest labels from the reset quest generator.
        ResetSelectedQuest();

        PlayerPrefs.DeleteAll();
        PlayerProgressionData.Instance.SetEventProgressionState(0);
        PlayerProgressionData.Instance.EventProgressionComplete = 0;
        PlayerProgressionData.Instance._currentSite = 1;
        PlayerProgressionData.Instance._currentLocation = 1;
        PlayerStatusData.Instance.SaveData();
        PlayerProgressionData.Instance.SaveData();
        PlayerProgressionData.Instance.SaveDataLocation();
        Application.LoadLevel("StartScene");
    }

    public void ExitDebugMode()
    {
        _container.SetActive(false);
    }

    public void ForceRestartEvent()
    {
        Debug.Log("THIS IS FORCE START EVENT");
        CommonEventManager.Instance.CheckEvent();
    }

    /// <summary>
    /// Reset Generated Quest
    /// </summary>
    public void ResetSelectedQuest()
    {
        // Resets the generator and then rebuilds both quest labels from its new state, using the
        // same list format as the show handler.
        QuestGenerator.Instance.ResetQuest();
        string t = "";
        List<int> lo = QuestGenerator.Instance._completeQuestList;
        for (int i = 0; i < lo.Count; i++)
        {
            t += "" + lo[i] + " , ";
        }
        _textQuestCompleteList.text = t;

        _textQuestSelected.text = "Selected Quest = " + QuestGenerator.Instance.CurrentQuest;
    }

    private void LoadAvailableRod()
    {
        // Shares the model's lists; the label setup reads element 0, so the rod list must not be
        // empty when Start runs.
        _rodList = RodModel.Instance.rodData;
        _rodLevelList = RodModel.Instance.rodLevel;
        _textRod.text = "" + _rodList[0].rodId;
        _textRodLevel.text = "Lvl " + RodModel.Instance.GetRodClassData(_rodList[0].rodClass).minLevel;
    }

    public void SelectNextRod()
    {
        _rodCursor++;
        // Clamped at the last index: with 5 rods, pressing next at cursor 4 keeps cursor 4.
        if(_rodCursor >= _rodList.Count)
        {
            _rodCursor = _rodList.Count - 1;
        }
        _rodId = _rodList[_rodCursor].rodId;
        _rodLevel = RodModel.Instance.GetRodClassData(_rodList[_rodCursor].rodClass).minLevel;
        _textRod.text = "" + _rodList[_rodCursor].rodId;
        _textRodLevel.text = "Lvl " + RodModel.Instance.GetRodClassData(_rodList[_rodCursor].rodClass).minLevel;
    }

    public void SelectPrevRod()
    {
        _rodCursor--;
        // Clamped at 0, so pressing previous at the first rod keeps it selected.
        if(_rodCursor <= 0)
        {
            _rodCursor = 0;
        }
        _rodId = _rodList[_rodCursor].rodId;
        _rodLevel = RodModel.Instance.GetRodClassData(_rodList[_rodCursor].rodClass).minLevel;
        _textRod.text = "" + _rodList[_rodCursor].rodId;
        _textRodLevel.text = "Lvl " + RodModel.Instance.GetRodClassData(_rodList[_rodCursor].rodClass).minLevel;
    }

    private void UpdateRodInfo()
    {
        int cLevel = 0;
        int lLevel = 0;
        int gLevel = 0;
        // The equipped rod is looked up twice: its rod id leads to the class bounds, and its
        // inventory id leads to the stored level that the label shows.
        string rodString = InventoryRodData.Instance.GetEquippedData().rodId;
        int inventId = InventoryRodData.Instance.GetEquippedData().inventId;

        RodModel.RodStructure _rodStructure = RodModel.Instance.GetRodData(rodString);
        RodModel.RodClass _rodClass = RodModel.Instance.GetRodClassData(_rodStructure.rodClass);
        cLevel = InventoryRodData.Instance.GetInventoryRod(inventId).level;
        lLevel = _rodClass.minLevel;
        gLevel = _rodClass.maxLevel;

        _textRodLevel.text = "Lvl  " + cLevel;
    }

    public void AddCurrentRodLevel()
    {
        int cLevel = 0;
        int lLevel = 0;
        int gLevel = 0;
        string rodString = InventoryRodData.Instance.GetEquippedData().rodId;
        int inventId = InventoryRodData.Instance.GetEquippedData().inventId;

        RodModel.RodStructure _rodStructure = RodModel.Instance.GetRodData(rodString);
        RodModel.RodClass _rodClass = RodModel.Instance.GetRodClassData(_rodStructure.rodClass);
        cLevel = InventoryRodData.Instance.GetInventoryRod(inventId).level;
        lLevel = _rodClass.minLevel;
        gLevel = _rodClass.maxLevel;

        // The level rises only while it is below the class maximum, so with a maximum of 10, level
        // 9 becomes 10 and level 10 stays 10. The new value is written to the entry returned by
        // GetEquippedData.
        if (cLevel < gLevel)
        {
            cLevel++;
            InventoryRodData.Instance.GetEquippedData().level = cLevel;
        }

        _textRodLevel.text = "Lvl  " + cLevel;
    }

    public void SubtractCurrentRodLevel()
    {
        int cLevel = 0;
        int lLevel = 0;
        int gLevel = 0;
        string rodString = InventoryRodData.Instance.GetEquippedData().rodId;
        int inventId = InventoryRodData.Instance.GetEquippedData().inventId;

        RodModel.RodStructure _rodStructure = RodModel.Instance.GetRodData(rodString);
        RodModel.RodClass _rodClass = RodModel.Instance.GetRodClassData(_rodStructure.rodClass);
        cLevel = InventoryRodData.Instance.GetInventoryRod(inventId).level;
        lLevel = _rodClass.minLevel;
        gLevel = _rodClass.maxLevel;

        // Mirror of AddCurrentRodLevel, bounded below by the class minimum.
        if (cLevel > lLevel)
        {
            
            cLevel--;
            InventoryRodData.Instance.GetEquippedData().level = cLevel;
        }

        _textRodLevel.text = "Lvl  " + cLevel;
    }
    

    public void EquipSelectedRod()
    {
        _textRodSelected.text = "Equipped Rod = " + _rodList[_rodCursor].rodName;
        // Sends the id and class minimum level of the rod chosen in the browser, not the inventory
        // level of the equipped rod.
        BattleSystem.Instance.ForceUpdateRod(_rodId,_rodLevel);
    }

    public void GetAllRodInInventory()
    {
        List<RodModel.RodStructure> _l = RodModel.Instance.rodData;
        for (int i = 0; i < _l.Count; i++)
        {
            InventoryRodData.Instance.AddData(_l[i].rodId);
            Debug.Log("Rod Added " + _l[i].rodId);
        }
    }

    public void AddPlayerLevel()
    {
        // This method and SubtractPlayerLevel keep the player level within 1 to 100.
        if (PlayerProgressionData.Instance.PlayerLevel < 100)  PlayerProgressionData.Instance.PlayerLevel++;
        _playerLevel.text = "" + PlayerProgressionData.Instance.PlayerLevel;
    }

    public void SubtractPlayerLevel()
    {
        if (PlayerProgressionData.Instance.PlayerLevel > 1) PlayerProgressionData.Instance.PlayerLevel--;
        _playerLevel.text = "" + PlayerProgressionData.Instance.PlayerLevel;
    }

    public void SetFuelToTheMax()
    {
        // Fuel is set to 5, and a fuel UI refresh is requested so the display updates.
        PlayerProgressionData.Instance.Playerfuel = 5;
        EventManager.UpdateUIMethod(UIManager.UIType.FUEL);
    }

}
