/*
 * Tracks the player's quest state: the current quest id, the open quests, the completed quests and
 * the last quest selected. All four are saved with EasySave. Quest id 0 means no quest is running
 * and 1 is the default first quest. Completing a quest records it, adds it to the completed list
 * without duplicates, then counts the completed quests that belong to the current
 * event-progression state and advances the tutorial state when that count equals the state's
 * weight. Failing a quest puts it back in the open list.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestGenerator : MonoBehaviour
{
    /// <summary>
    /// Set to 0 after completion or failure; OnSuccessQuest, OnFailedQuest and
    /// UpdateQuestCompleteList only act while it is non-zero.
    /// </summary>
    private int _currentQuestId;

    public List<int> _openQuestList;

    public List<int> _completeQuestList;

    public int _lastQuestSelect;
    public int _lastQuestFailId;

    private static QuestGenerator _instance;

    public int CurrentQuest
    {
        get
        {
            return _currentQuestId;
        }
        set
        {
            _currentQuestId = value;
        }
    }

    public static QuestGenerator Instance
    {
        get
        {
            return _instance;
        }
    }

    private void Awake()
    {
        // The instance is set before loading, because the load may call AddCurrentQuest.
        _instance = this;
        
        LoadQuest();
    }

    private void OnEnable()
    {
        // In the Town scene, enabling does not reload; the load done in Awake still applies there.
        if (Application.loadedLevelName == "Town")
        {
        }
        else
        {
            LoadQuest();
        }
    }

    void OnDisable()
    {
    }

    /// <summary>
    /// Sets quest 1 as current without adding it to the open list, and saves at once, overwriting
    /// all four stored values.
    /// </summary>
    public void ResetQuest()
    {
        _currentQuestId = 1;
        _openQuestList = new List<int>();
        _completeQuestList = new List<int>();

        SaveQuest();
    }

    void SaveQuest()
    {

        // Writes all four keys together; any save error is swallowed without a log.
        try
        {
            ES2.Save(_openQuestList, "Save_openQuests");
            ES2.Save(_completeQuestList, "Save_QuestCompleteList");
            ES2.Save(_lastQuestSelect, "Save_lastQuestSelect");
            ES2.Save(_currentQuestId, "Save_currentQuests");
        }
        catch
        {
            
        }

    }

    /// <summary>
    /// Reads only the current quest id; the lists and last selection are left as they are in
    /// memory.
    /// </summary>
    public void LoadQuestSelected()
    {
        if (ES2.Exists("Save_currentQuests"))
        {
            _currentQuestId = ES2.Load<int>("Save_currentQuests");
        }
        else
        {
            _currentQuestId = 1;
            AddCurrentQuest(1);

            Debug.Log("CREATE DEFAULT QUEST X)X)X)X)X)X)X)X)XOX)XOX)XOX)X)XX)");
        }
    }

    void LoadQuest()
    {
        // On a fresh save, AddCurrentQuest(1) writes all four keys, so the checks below then read
        // back the values it just saved.
        if (ES2.Exists("Save_currentQuests"))
        {
            _currentQuestId = ES2.Load<int>("Save_currentQuests");
        }
        else
        {
            _currentQuestId = 1;
            AddCurrentQuest(1);
            Debug.Log("LOAD QUEST FROM QUEST GENERATOR, CHANGE CURRENT QUEST TO 1");
        }

        if (ES2.Exists("Save_lastQuestSelect"))
        {
            _lastQuestSelect = ES2.Load<int>("Save_lastQuestSelect");
        }
        else
        {
            _lastQuestSelect = 0;
        }

        if (ES2.Exists("Save_QuestCompleteList"))
        {
            _completeQuestList = ES2.LoadList<int>("Save_QuestCompleteList");
        }
        else
        {
            _completeQuestList = new List<int>();
        }

        if (ES2.Exists("Save_openQuests"))
        {
            _openQuestList = ES2.LoadList<int>("Save_openQuests");
        }
        else
        {
            // Adds to the existing list rather than creating one, so the list must already exist.
            _openQuestList.Add(1);
        }
    }

    public int GetEventProgressionWeight()
    {
        int state = PlayerProgressionData.Instance.EventProgressionState;

        return EventProgressionModel.Instance.getEventProgression(state)._weight;
    }

    public void UpdateQuestCompleteList()
    {
        // Zero or a negative id skips recording, but the current id is still cleared below.
        if (_currentQuestId > 0)
        {
            PlayerProgressionData.Instance.SetCurrentQuestComplete(_currentQuestId);
            CheckQuestCompleteList();

            // Runs after the completed list is updated, so the quest just finished is included in
            // the count.
            CheckProgressWeight();

        }
        _currentQuestId = 0;
    }

    public void SetCurrentQuest(int id)
    {
        Debug.Log("SET CURRENT QUEST TO " + id);
        
        _currentQuestId = id;
        
        SaveQuest();
    }



    /// <summary>
    /// Adds the current quest only if it is not already listed, and saves only the completed-list
    /// key.
    /// </summary>
    void CheckQuestCompleteList()
    {
        for (int i = 0; i < _completeQuestList.Count; i++ )
        {
            if(_completeQuestList[i] == _currentQuestId)
            {
                return;
            }
        }

        _completeQuestList.Add(_currentQuestId);
        ES2.Save(_completeQuestList, "Save_QuestCompleteList");
    }



    /// <summary>
    /// Adds without a duplicate check and saves all four keys.
    /// </summary>
    public void ForceAddcompleteQuestList(int id)
    {
        _completeQuestList.Add(id);
        SaveQuest();
    }

    public bool GetQuestComplete(int questId)
    {
        for (int i = 0 ; i < _completeQuestList.Count ; i++)
        {
            if (_completeQuestList[i] == questId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Counts completed quests that belong to the current event-progression state. For example,
    /// state quests {4,5,6} and completed {1,4,6} give a count of 2; with a weight of 2 the
    /// tutorial state moves one step past OceanEventManager's current one. The test is equality, so
    /// a count above the weight does not advance the state, and a duplicate id in the completed
    /// list counts each time it appears.
    /// </summary>
    void CheckProgressWeight()
    {
        List<int> idQuestList = MainQuestModel.Instance.getEventProgressionQuestIds(PlayerProgressionData.Instance.EventProgressionState);


        int count = 0;
        for (int i = 0 ; i < _completeQuestList.Count ; i++)
        {
            for (int j = 0 ; j < idQuestList.Count ; j++)
            {
                if (_completeQuestList[i] == idQuestList[j])
                {
                    count++;
                }
            }
        }

        if (count == GetEventProgressionWeight())
        {
            int state = OceanEventManager.Instance._tutorialStateId + 1;
                
            PlayerProgressionData.Instance.UpdateTutorialState(state);
            PlayerProgressionData.Instance.SaveData();
        }
    }

    /// <summary>
    /// The chosen quest becomes both the current and the last selected quest, is taken off the open
    /// list and is saved.
    /// </summary>
    public void AddCurrentQuest(int id)
    {
        Debug.Log("ADD CURRENT QUEST WITH ID " + id);
        
        _currentQuestId = id;
        _lastQuestSelect = id;

        Debug.Log("Current quest running is " + _currentQuestId + " ++++++++++++++++++++++++++++++++++++++++++++++++++++++");
        RemoveFromOpenQuest(id);
        
        SaveQuest();

    }

    void RemoveFromOpenQuest(int id)
    {
        for (int i = 0; i < _openQuestList.Count; i++)
        {
            if (id == _openQuestList[i])
            {
                _openQuestList.RemoveAt(i);
            }
        }
    }

    public void OnSuccessQuest()
    {
        // Saves only while a quest is active; the quest looked up here is not used further in this
        // method.
        if (_currentQuestId != 0)
        {
            MainQuestModel.MainQuestClass tempQuest = MainQuestModel.Instance.GetQuest(_currentQuestId);
            
            SaveQuest();
        }
    }

    public void OnFailedQuest()
    {
        Debug.Log("SET QUEST TO FAIL");
        if (_currentQuestId != 0)
        {
            // The quest is returned to the open list before the current id is cleared, since
            // clearing first would add 0 instead.
            _openQuestList.Add(_currentQuestId);
            _currentQuestId = 0;

            SaveQuest();
        }
    }

}
