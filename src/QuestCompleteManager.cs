/*
 * Holds quest-completion records as a scene singleton and converts them to and from EasySave
 * storage. Each record is a quest id paired with an event-progression value. The records are
 * stored as two parallel integer lists under separate keys and rebuilt by matching index.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestCompleteManager : MonoBehaviour 
{
    public class QuestCompleteClass
    {
        /// <summary>
        /// Quest id for this record.
        /// </summary>
        public int _id;
        /// <summary>
        /// Starts at 0 in the constructor; the loader sets it from the stored list.
        /// </summary>
        public int _eventProgressionId;

        public QuestCompleteClass(int id)
        {
            _id = id;
            _eventProgressionId = 0;
        }
    }

    public List<QuestCompleteClass> _questCompleteList;

    /// <summary>
    /// Assigned in Awake, so Instance is null until this component has woken.
    /// </summary>
    private static QuestCompleteManager _instance;

    public static QuestCompleteManager Instance
    {
        get
        {
            return _instance;
        }
    }

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// A missing key leaves its list empty. A load error is logged and the lists keep whatever they
    /// held when it happened, so the result can be empty instead of an exception.
    /// </summary>
    List<QuestCompleteClass> LoadQuestCompleteDataFromEasySave()
    {
        List<QuestCompleteClass> list = new List<QuestCompleteClass>();

        List<int> questIdList = new List<int>();
        List<int> eventProgressionStateList = new List<int>();

        try
        {
            if (ES2.Exists("QuestCompleteList_QuestId"))
            {
                questIdList = ES2.LoadList<int>("QuestCompleteList_QuestId");
            }
            
            if (ES2.Exists("QuestCompleteList_eventProgressionId"))
            {
                eventProgressionStateList = ES2.LoadList<int>("QuestCompleteList_eventProgressionId");
            }
        }
        catch
        {
            Debug.Log("Error loading");
        }


        

        // Record i is built from entry i of each stored list, so the two lists must be in the same
        // order as when they were saved.
        for (int i = 0 ; i < questIdList.Count ; i++)
        {
            list.Add(new QuestCompleteClass(questIdList[i])
            {
                _eventProgressionId = eventProgressionStateList[i]
            });
        }

        return list;
    }

    void SaveData()
    {
        List<int> questIdList = new List<int>();
        List<int> eventProgressionStateList = new List<int>();
        // Splits the records into two lists in the same order, which is what lets the loader pair
        // them again by index.
        foreach (QuestCompleteClass t in _questCompleteList)
        {
            questIdList.Add(t._id);
            eventProgressionStateList.Add(t._eventProgressionId);
        }

        try
        {
            ES2.Save(questIdList, "QuestCompleteList_QuestId");
            ES2.Save(eventProgressionStateList, "QuestCompleteList_eventProgressionId");
        }
        catch
        {
            Debug.Log("Error saving QuestCompleteManager");
        }
    }
}
