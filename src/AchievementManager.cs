/*
 * Keeps a list of goal-based achievements and their progress counts, and stores them across
 * sessions. Awake sets the static instance, builds the list from four stored keys, using defaults
 * where a key is missing, then saves it back. Other scripts call UpdateAchievement,
 * ResetAchivement or RandomizeAchievementGoal by list index, and the first two save at once. If
 * loading throws, _loadFailed blocks every later save.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementManager : MonoBehaviour {

    public class AchievementData {
        public string _achievementName;
        public int _achievementGoal;
        public int _achievedAmount;

        /// <summary>
        /// The defaults here are an empty name, a goal of 100 and a count of 0. LoadAchievement
        /// replaces all three through an object initializer.
        /// </summary>
        public AchievementData( int id = 0 )
        {
            _achievementName = string.Empty;
            _achievementGoal = 100;
            _achievedAmount = 0;
        }
    }
     
    /// <summary>
    /// An entry's position in this list is the id that every accessor takes. An id outside the list
    /// throws ArgumentOutOfRangeException.
    /// </summary>
    public List<AchievementData> _achievementList;

    public class ACHIEVEMENT_TYPE {
        public const int CAUGHT_FISH = 0;
    }

    public class AchievementType {
        public const int NormalCoin = 0;
        public const int SpecialCoin = 1;
    }
    /// <summary>
    /// This is the index of the entry that GetCurAchievementName shows. Random.Range(0, 2) on ints
    /// excludes the maximum, so a random pick gives 0 or 1.
    /// </summary>
    public int _curAchievement ;
    private static AchievementManager _instance;
    /// <summary>
    /// This is set only by the catch in LoadAchievement and is never cleared.
    /// </summary>
    private bool _loadFailed;
    public static AchievementManager Instance { get { return _instance; } }

    void Awake()
    {
        // Whichever instance runs Awake last becomes Instance.
        _instance = this;

        _achievementList = new List<AchievementData>();

        _achievementList = LoadAchievement();

        // Saving right after loading stores the goals generated on first run, so they stay the
        // same next session.
        SaveData();
 
    }
    void Start()
    {
    }


   /// <summary>
   /// The amount is added to the stored count. For example, a count of 7 plus an amount of 3 gives
   /// 10. The result is then checked and saved on every call.
   /// </summary>
   public void UpdateAchievement(int id , int amount)
    {
        amount += _achievementList[id]._achievedAmount;
        _achievementList[id]._achievedAmount = amount;
        
        Debug.Log("current Achievment " + _achievementList[id]._achievedAmount);
        CheckAchievement(id);
        SaveData();
    }

    public bool CheckAchievement(int id)
    {
        // An entry counts as achieved once its count reaches the goal. It stays achieved until
        // ResetAchivement sets the count to 0.
        if(_achievementList[id]._achievedAmount >= _achievementList[id]._achievementGoal)
        {
            Debug.Log("Achievement Achieved " + _achievementList[id]._achievedAmount + " >= " + _achievementList[id]._achievementGoal);
            return true;
        }
        Debug.Log("Achievement Not Achieve yet");
        return false;
    }

    public string GetCurAchievementName()
    {
        // The "xxxx" placeholder is replaced by the goal. With a goal of 25, the first name reads
        // "Every multiples of 25 fish you catch…".
        return _achievementList[_curAchievement]._achievementName.Replace("xxxx" , _achievementList[_curAchievement]._achievementGoal + string.Empty);
    }
    public void ResetAchivement(int id)
    {
        _achievementList[id]._achievedAmount = 0;
        SaveData();
    }

    public int GetAchievementGoal(int id)
    {
        return _achievementList[id]._achievementGoal;
    }
    public int GetAchievementAmount(int id)
    {
        return _achievementList[id]._achievedAmount;
    }

    public void RandomizeAchievementGoal()
    {
        // The integer Random.Range excludes its maximum, so the goals fall in 10–59 and 3–9. They
        // are stored only when SaveData next runs. Entries 0 and 1 must exist.
        _curAchievement = Random.Range(0, 2);

        _achievementList[0]._achievementGoal = Random.Range(10, 60);
        _achievementList[1]._achievementGoal = Random.Range(3, 10);
    }

    private List<AchievementData> LoadAchievement()
    {
        List<AchievementData> result = new List<AchievementData>();
        List<string> achivementList = new List<string>();
        List<int> goalList = new List<int>();
        List<int> amountList = new List<int>();

        try
        {
            // Each key is loaded or given defaults on its own, so stored and default lists can be
            // mixed.
            if (ES2.Exists("ACHIEVEMENT_SELECT"))
            {
                _curAchievement = ES2.Load<int>("ACHIEVEMENT_SELECT");
            }
            else
            {
                _curAchievement = Random.Range(0, 2);
            }

            if (ES2.Exists("ACHIEVEMENT_NAME"))
            {
             
                achivementList = ES2.LoadList<string>("ACHIEVEMENT_NAME");
            }
            else
            {
                achivementList = new List<string>();
                achivementList.Add("Every multiples of xxxx fish you catch , you get Common gacha");
                achivementList.Add("If you explore xxxx or more sites in a single session, you get 1000 Gold");
            }

            if (ES2.Exists("ACHIEVEMENT_GOAL"))
            {

                goalList = ES2.LoadList<int>("ACHIEVEMENT_GOAL");
            }
            else
            {
                goalList = new List<int>();
                goalList.Add(Random.Range(10,60));
                goalList.Add(Random.Range(3, 10));
            }

            if (ES2.Exists("ACHIEVEMENT_AMOUNT"))
            {

                amountList = ES2.LoadList<int>("ACHIEVEMENT_AMOUNT");
            }
            else
            {
                amountList = new List<int>();
                amountList.Add(0);
                amountList.Add(0);
            }

        }
        catch (System.Exception e)
        {
            Debug.LogError("Error loading achievement data: " + e);
            // Any exception throws away whatever was partly loaded and uses the defaults instead.
            _loadFailed = true;
            achivementList = new List<string> { "Every multiples of xxxx fish you catch , you get Common gacha", "If you explore xxxx or more sites in a single session, you get 1000 Gold" };
            goalList = new List<int> { Random.Range(10, 60), Random.Range(3, 10) };
            amountList = new List<int> { 0, 0 };
        }

        // Entries are paired by index, with one entry for each name. So the goal and amount lists
        // must be at least as long as the name list.
        for (int i = 0; i < achivementList.Count; i++)
        {
            Debug.Log("Load Achievement Name " + achivementList[i] + " Goal = " + goalList[i]+ " amount " + amountList[i]   );
            result.Add(new AchievementData(0) { _achievementName = achivementList[i], _achievementGoal = goalList[i], _achievedAmount = amountList[i] });
        }

        return result;
    }

 
    public void SaveData()
    {
        // Stored data that could not be read is kept rather than overwritten with defaults.
        if (_loadFailed)
        {
            return;
        }
        List<string> nameList = new List<string>();
        List<int> goalList = new List<int>();
        List<int> achievedAmountList = new List<int>();

        for (int i = 0; i < _achievementList.Count; i++)
        {
            nameList.Add(_achievementList[i]._achievementName);
            goalList.Add(_achievementList[i]._achievementGoal);
            achievedAmountList.Add(_achievementList[i]._achievedAmount);
        }
        try
        {
            // All four keys are written from the current in-memory state. A failure is only logged
            // and the list is left unchanged.
            ES2.Save(_curAchievement, "ACHIEVEMENT_SELECT");
            ES2.Save(nameList, "ACHIEVEMENT_NAME");
            ES2.Save(goalList, "ACHIEVEMENT_GOAL");
            ES2.Save(achievedAmountList, "ACHIEVEMENT_AMOUNT");
            Debug.Log("Saving Achievement Data");
        }
        catch
        {
            Debug.Log("Error saving Achievement Data");
        }
    }
}
