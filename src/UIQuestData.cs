/*
 * Keeps the player's accepted quests in an in-memory list that is loaded from ES2 storage in Awake
 * and written back after every change. Each record tracks a target fish name, the number caught
 * toward a target amount, a completed flag, and type, bait and time values. Caught fish are added
 * either by list index or by matching a fish id's name against every quest, and completion flags
 * are refreshed after each addition. Storage holds nine parallel lists, one per field, which must
 * stay index-aligned for loading to rebuild the records.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIQuestData : MonoBehaviour {

    static UIQuestData _instance;

    public List<PlayerQuestStructure> items;

    /// <summary>
    /// Holds one accepted quest. The constructor sets only the id and zeroes or empties every other
    /// field, which callers then fill through object initialisers.
    /// </summary>
    public class PlayerQuestStructure {

        public int questId;
        public string npcName;
        public string questFish;
        public int currentFish;
        public int fishAmount;
        public bool completed;
        public int type;
        public int bait;
        public int time;

        public PlayerQuestStructure(int id)
        {
            questId = id;
            npcName = string.Empty;
            questFish = string.Empty;

            currentFish = 0;
            fishAmount = 0;

            completed = false;
            type = 0;
            bait = 0;
            time = 0;
        }
    }

    /// <summary>
    /// Sets the static instance and loads the saved quests; Instance stays null until this runs.
    /// </summary>
    void Awake()
    {
        _instance = this;
        InitItemData();

    }


    #region methods

    public static UIQuestData Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// Unlike AddQuest, this also stores type, bait and time; AddQuest leaves those three at the
    /// constructor's zeros.
    /// </summary>
    public void AddNewQuest(int id, string name, string fish, int amount, int questType, int baitQty, int timeSecond)
    {
        items.Add(new PlayerQuestStructure(id) { npcName = name, questFish = fish, currentFish = 0, fishAmount = amount, 
            completed = false, type = questType, bait = baitQty, time = timeSecond});
        SaveData();
    }

    public void AddQuest(int id, string name, string fish, int amount)
    {
        items.Add(new PlayerQuestStructure(id) { npcName = name, questFish = fish, currentFish = 0, fishAmount = amount, completed = false });
        SaveData();
    }

    public void RemoveQuest(int id)
    {
        // Records are matched by quest id, not by list position, and the list is saved even when
        // nothing matched.
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].questId == id)
            {
                items.RemoveAt(i);
                Debug.Log("Removing quest from icon id no : " + i);
            }
        }
        SaveData();
    }

    public void RemoveAllQuest()
    {
        items.Clear();
        SaveData();
    }

    public void AddCurrentFish(int id, int amount)
    {
        // Here id is a list index, not a quest id, so an index outside the list throws.
        items[id].currentFish += amount;
        Debug.Log("Now fish " + items[id].questFish + " is become " + items[id].currentFish);

        CheckCompleted();

        SaveData();
    }

    public void AddQuestsFish(int id, int amount)
    {
        // Here id is a fish id, and its name is compared with each quest's target fish, so every
        // quest on that fish gains the amount. For example, with an amount of 1, two quests on the
        // same fish both go from 2 to 3.
        FishModel.FishStructure data = FishModel.Instance.GetFishData(id);
        for(int i = 0; i < items.Count; i++)
        {
            if (items[i].questFish == data.fishName)
            {
                Debug.Log("This is the item name that would be added " + items[i].questFish);
				items [i].currentFish += amount;

            }
        }
        CheckCompleted();

        SaveData();
    }

    void CheckCompleted()
    {
        // Flags are only set to true here: a count at or above its target, such as 5 of 5, marks
        // the quest as completed.
        for(int i = 0; i < items.Count; i++)
        {
            if(items[i].currentFish >= items[i].fishAmount)
            {
                items[i].completed = true;
            }
        }
    }

    public bool IsQuestComplete()
    {
        // Returns the completed flag of the first record whose count has reached its target, or
        // false when no record has; later records are not examined.
        for(int i = 0; i < items.Count; i++)
        {
            if(items[i].currentFish >= items[i].fishAmount)
            {

                return items[i].completed;
            }
        }
        return false;
    }

    public PlayerQuestStructure GetPlayerQuest(int id)
    {
        // Also takes a list index rather than a quest id.
        return items[id];
    }

    public QuestModel.QuestStructure GetQuestData(int id)
    {
        // Looks up static quest data by the quest id stored at list index id.
        QuestModel.QuestStructure data = QuestModel.Instance.GetQuestData(items[id].questId);
        return data;
    }

    void InitItemData()
    {
        items = new List<PlayerQuestStructure>();
        // The empty list is replaced by the loaded one, which is itself empty when nothing has
        // been saved.
        items = LoadQuestFromSave();
    }

    #endregion methods

    #region save load
    List<PlayerQuestStructure> LoadQuestFromSave()
    {

        List<PlayerQuestStructure> playerQuest = new List<PlayerQuestStructure>();
        List<int> questId = new List<int>();
        List<string> npcName = new List<string>();
        List<string> questFish = new List<string>();
        List<int> amount = new List<int>();
        List<int> current = new List<int>();
        List<bool> completed = new List<bool>();
        List<int> questType = new List<int>();
        List<int> baitAmount = new List<int>();
        List<int> timeAmount = new List<int>();
        try
        {
            // Each key is loaded only if it exists; otherwise its list stays empty. Any ES2
            // exception is logged, and the lists loaded up to that point are kept.
            if (ES2.Exists("playerQuestId"))
            {
                questId = ES2.LoadList<int>("playerQuestId");
            }
            else
            {
                questId = new List<int>();
            }

            if (ES2.Exists("playerNpcQuest"))
            {
                npcName = ES2.LoadList<string>("playerNpcQuest");
            }
            else
            {
                npcName = new List<string>();
            }

            if (ES2.Exists("playerQuestFish"))
            {
                questFish = ES2.LoadList<string>("playerQuestFish");
            }
            else
            {
                questFish = new List<string>();
            }

            if (ES2.Exists("playerFishAmount"))
            {
                amount = ES2.LoadList<int>("playerFishAmount");
            }
            else
            {
                amount = new List<int>();
            }

            if (ES2.Exists("playerCurrentFish"))
            {
                current = ES2.LoadList<int>("playerCurrentFish");
            }
            else
            {
                current = new List<int>();
            }

            if (ES2.Exists("playerQuestCompleted"))
            {
                completed = ES2.LoadList<bool>("playerQuestCompleted");
            }
            else
            {
                completed = new List<bool>();
            }

            if (ES2.Exists("playerQuestType"))
            {
                questType = ES2.LoadList<int>("playerQuestType");
            }
            else
            {
                questType = new List<int>();
            }

            if (ES2.Exists("playerBaitAmount"))
            {
                baitAmount = ES2.LoadList<int>("playerBaitAmount");
            }
            else
            {
                baitAmount = new List<int>();
            }

            if (ES2.Exists("playerTimeAmount"))
            {
                timeAmount = ES2.LoadList<int>("playerTimeAmount");
            }
            else
            {
                timeAmount = new List<int>();
            }
        } catch
        {
            Debug.Log("Error Loading");
        }

        // Indexing follows questId's count; type, bait and time fall back to 0 when their lists are
        // shorter (such as keys missing from an older save), while any other shorter list throws.
        for(int i = 0; i < questId.Count; i++)
        {
            playerQuest.Add(new PlayerQuestStructure(questId[i]) { npcName = npcName[i], questFish = questFish[i], fishAmount = amount[i], currentFish = current[i], completed = completed[i], type = i < questType.Count ? questType[i] : 0, bait = i < baitAmount.Count ? baitAmount[i] : 0, time = i < timeAmount.Count ? timeAmount[i] : 0});
        }

        return playerQuest;
    }

    void SaveData()
    {
        List<int> questId = new List<int>();
        List<string> questNpc = new List<string>();
        List<string> questFish = new List<string>();
        List<int> questAmount = new List<int>();
        List<int> questCurrent = new List<int>();
        List<bool> questComplete = new List<bool>();
        List<int> type = new List<int>();
        List<int> bait = new List<int>();
        List<int> time = new List<int>();

        // Flattens the records into one list per field at matching indexes, the layout that
        // LoadQuestFromSave reads back.
        for(int i = 0; i < items.Count; i++)
        {
            //data
            questId.Add(items[i].questId);
            questNpc.Add(items[i].npcName);
            questFish.Add(items[i].questFish);
            questAmount.Add(items[i].fishAmount);
            questCurrent.Add(items[i].currentFish);
            questComplete.Add(items[i].completed);
            type.Add(items[i].type);
            bait.Add(items[i].bait);
            time.Add(items[i].time);
        }

        // Keys are saved one at a time. An exception is only logged, and the keys after the
        // failing one keep their previously stored values.
        try
        {
            ES2.Save(questId, "playerQuestId");
            ES2.Save(questNpc, "playerNpcQuest");

            ES2.Save(questFish, "playerQuestFish");
            ES2.Save(questAmount, "playerFishAmount");
            ES2.Save(questCurrent, "playerCurrentFish");

            ES2.Save(questComplete, "playerQuestCompleted");
            ES2.Save(type, "playerQuestType");
            ES2.Save(bait, "playerBaitAmount");
            ES2.Save(time, "playerTimeAmount");
        } catch
        {
            Debug.Log("Error saving");
        }
    }

    void OnDestroy()
    {
    }
    #endregion
}
