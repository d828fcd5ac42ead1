/*
 * Holds the player's owned rods as a singleton list that is loaded from Easy Save on Awake and
 * written back in full after every change. Each rod is saved as five parallel lists (rod id,
 * level, experience fraction, acquisition time, equipped flag) matched by position. SaveData
 * writes all five from the same items in the same order, and the loader reads them back by one
 * shared index. Level and experience queries join an owned rod with RodModel's class and level
 * tables. The inventory id is not saved; on load each rod gets its position as its id.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class InventoryRodData : MonoBehaviour {

    /// <summary>
    /// One owned rod. percentExp is the filled fraction of its current level, from 0 to 1, where 1
    /// is a full bar. time holds the seconds elapsed since a fixed reference date when the rod was
    /// acquired.
    /// </summary>
    public class InventoryRod
    {
        public int inventId;
        public string rodId;
        public int level;
        public float percentExp;
        public double time;
        public bool isEquipped;

        public InventoryRod(int id)
        {
            inventId = id;
            rodId = string.Empty;
            level = 0;
            percentExp = 0;
            time = 0;
            isEquipped = false;

        }
    }

    private static InventoryRodData _instance;

	public List<InventoryRod> items;
    public static InventoryRodData Instance
    {
        get { return _instance; }
    }
	void Awake () {
        _instance = this;

        InitItemData();
	}

    public void AddData( string rodId )
    {
        RodModel.RodStructure item = RodModel.Instance.GetRodData( rodId );
        char rodClass = item.rodClass;
        RodModel.RodClass rodClassStruct = RodModel.Instance.GetRodClassData(rodClass);
        // A new rod starts at its class's minimum level with zero experience.
        int level = rodClassStruct.minLevel;
        DateTime dt = DateTime.Now;
        // Seconds since a fixed reference date; the reset and the default load use the same
        // measure.
        TimeSpan ts = dt.Subtract(new DateTime(2015, 1, 1));
        double sec = ts.TotalSeconds;
        items.Add(
        new InventoryRod( 				items.Count ){rodId = rodId, time = sec, level = level}
                    );
        Debug.Log("SAVE ROD INVENTORY AFTER ADDING NEW ROD");
        SaveData();
    }

    public void RemoveData( int id )
    {
        // The search starts from the first item, so when no id matches, the first rod is removed.
        // When several ids match, the last one found is removed. An empty list throws here.
        InventoryRod thisItem = items[0];

        for( int i = 0; i < items.Count; i ++ )
        {
            if (items[i].inventId.Equals(id))
            {
                thisItem = items [i];
            }
        }
        int index = items.IndexOf(thisItem);
        items.RemoveAt(index);
        Debug.Log("SAVE ROD INVENTORY AFTER REMOVING A ROD");
        SaveData();
    }

    public void SetPercentExp( int id )
    {
        for( int i = 0; i < items.Count; i ++ )
        {
            if (items[i].inventId.Equals(id))
            {
                // Sets the bar to full for every rod carrying this id. IsMax and GetFusableRod
                // test for exactly 1.
                items [i].percentExp = 1f;
            }
        }
        
        Debug.Log("SAVE ROD INVENTORY AFTER SET PERCENT EXP FOR ROD " + id );
        SaveData();
    }

    public void ResetInventId()
    {
        for( int i = 0; i < items.Count; i ++ )
        {
            // Renumbers ids to positions, restoring the match that loading produces. For example,
            // ids 0, 2, 3 left after a removal become 0, 1, 2.
            items[i].inventId = i;
        }

        Debug.Log("SAVE ROD INVENTORY AFTER RESET INVENTORY ID FOR EVERY RODS");
        SaveData();
    }
    public InventoryRod GetInventoryRod( int id )
    {
        for( int i = 0; i < items.Count; i ++ )
        {
            if( items[i].inventId == id )
            {
                return items[i];
            }
        }

        // A missing id yields a fresh rod with an empty rodId and id 0. It is not added to the
        // list, so changes made to it are not stored.
        return new InventoryRod( 0 );
    }

    public int GetRodCountByClass (char rodClass)
    {
        int count = 0;
        for (int i = 0; i < items.Count; i++)
        {
            char thisClass = RodModel.Instance.GetRodData(items[i].rodId).rodClass;
            if (thisClass == rodClass)
            {
                count++;
            }
        }

        return count;
    }

    public InventoryRod GetEquippedData ()
    {
        for( int i = 0; i < items.Count; i ++ )
        {
            if( items[i].isEquipped )
            {
                return items[i];
            }
        }

        // Uses the same detached fallback when no rod is equipped.
        return new InventoryRod( 0 );
    }

    public bool CheckAvailableRod ( string rodId )
    {
        for( int i = 0; i < items.Count; i ++ )
        {
            if( items [i].rodId == rodId )
            {
                return true;
            }
        }

        return false;
    }

    public float GetExpByLevel (int id)
    {
        InventoryRodData.InventoryRod thisRod = GetInventoryRod (id);
        RodModel.RodLevel rodLevel = RodModel.Instance.GetRodLevelData (thisRod.rodId, thisRod.level);
        // Experience earned inside the current level: with percentExp 0.5 and a level cost of 200,
        // this returns 100.
        return thisRod.percentExp * rodLevel.exp;
    }

    public float GetTotalCurrentEXP (int id)
    {
        InventoryRodData.InventoryRod thisRod = GetInventoryRod (id);
        RodModel.RodLevel rodLevel = RodModel.Instance.GetRodLevelData (thisRod.rodId, thisRod.level);
        // Adds totalExp, the experience needed to reach this level, giving the running total. With
        // totalExp 300, the example above returns 400.
        return thisRod.percentExp * rodLevel.exp + rodLevel.totalExp;
    }

    public bool IsMax (int id)
    {
        InventoryRod thisRod = GetInventoryRod (id);
        char rodClass = RodModel.Instance.GetRodData (thisRod.rodId).rodClass;
        int maxLevel = RodModel.Instance.GetRodClassData (rodClass).maxLevel;
        // A rod counts as full only at its class's highest level with a completely filled bar; a
        // full bar below the max level does not count.
        if (thisRod.percentExp == 1 && thisRod.level == maxLevel)
        {
            return true;
        }
        return false;
    }

    public bool CheckRequirementRod ( string id, int level )
    {
        // The target rod's power at the given level is the threshold. Any single owned rod
        // reaching it at its current level is enough.
        RodModel.RodLevel rodLevelNew = RodModel.Instance.GetRodLevelData(id, level);
        int rodPowerMinimum = rodLevelNew.rodPower;

        for( int i = 0; i < items.Count; i ++ )
        {
            int rodPower = RodModel.Instance.GetRodLevelData(items[i].rodId, items[i].level).rodPower;
            Debug.Log("Rod P = " + rodPower + " , rod power = " + rodPowerMinimum);
            if (rodPower >= rodPowerMinimum)
            {
                return true;
            }
        }

        return false;
    }

    public List<InventoryRod> GetFusableRod ()
    {
        List<InventoryRod> rodFuseList = new List<InventoryRod>();

        for (int i = 0; i < items.Count; i++ )
        {
            char rodClass = RodModel.Instance.GetRodData(items[i].rodId).rodClass;
            int maxLevel = RodModel.Instance.GetRodClassData(rodClass).maxLevel;

            // Applies the same test as IsMax to every owned rod.
            if ( items[i].percentExp == 1 && items[i].level == maxLevel )
            {
                Debug.Log("This rod can fused, id = " + items[i].rodId + " max level " + maxLevel);
                rodFuseList.Add(items[i]);
            }
        }

        return rodFuseList;
    }

    public void SetLevelbyEXP (string rodid, int id, float exp)
    {
        InventoryRod thisRod = GetInventoryRod(id);
        // Takes the first level entry, in list order, whose levelId starts with rodid and whose
        // cumulative ceiling totalToNext is at least exp. With levels spanning 0–100 (cost 100)
        // and 100–300 (cost 200), exp 150 skips the first and gives level 2 with percent (150 −
        // 100) / 200 = 0.25. If no entry matches, the rod keeps its level and is saved unchanged.
        for (int i = 0; i < RodModel.Instance.rodLevel.Count; i++)
        {
            if (RodModel.Instance.rodLevel[i].levelId.StartsWith(rodid))
            {
                if (exp <= RodModel.Instance.rodLevel[i].totalToNext)
                {
                    thisRod.level = RodModel.Instance.rodLevel[i].level;
                    thisRod.percentExp = (exp - RodModel.Instance.rodLevel[i].totalExp) / RodModel.Instance.rodLevel[i].exp;
                    Debug.Log("PERCENT EXP NOW IS " + thisRod.percentExp );
                    break;
                }
            }
        }
        SaveData();
    }

    public int GetLevelByExp (int id, float exp)
    {
        int level = 0;

        InventoryRodData.InventoryRod thisRod = GetInventoryRod(id);
        char rodClass = RodModel.Instance.GetRodData(thisRod.rodId).rodClass;
        int maxLevel = RodModel.Instance.GetRodClassData(rodClass).maxLevel;
        // The new total is floored at 0 and capped at the max level's ceiling, so a large gain
        // stops at the top level.
        int maxExp = RodModel.Instance.GetRodLevelData(thisRod.rodId, maxLevel).totalToNext;

        float newExp = Mathf.Clamp(GetTotalCurrentEXP(id) + exp, 0f, (float)maxExp);

        string rodId = thisRod.rodId;

        // Only reports a level; nothing is changed or saved. Returns 0 when no entry of this rod
        // reaches newExp. For example, a current total of 400 plus a gain of 50 gives 450, and the
        // first entry whose totalToNext is at least 450 supplies the level.
        for (int i = 0; i < RodModel.Instance.rodLevel.Count; i++)
        {
            if (RodModel.Instance.rodLevel[i].rodId == rodId)
            {
                if (newExp <= RodModel.Instance.rodLevel[i].totalToNext)
                {
                    level = RodModel.Instance.rodLevel[i].level;
                    break;
                }
            }
        }

        return level;
    }

    private void InitItemData()
    {
        items = new List< InventoryRod >();

        // The loader gives one default rod when no id list is saved.
        items = LoadDataFromEasySave();
    }

    public void ResetRodData ()
    {
        Debug.Log("RESET ALL ROD DATA FROM INVENTORY ROD DATA");

        // Replaces the whole inventory with one equipped rod D1 at level 1, with zero experience
        // and id 0, then saves it over the old data.
        List<InventoryRod> newItems = new List<InventoryRod>();

        List<string> savedInventoryRodID = new List<string>();
        List<int> savedInventoryRodLevel = new List<int>();
        List<float> savedInventoryPercentExp = new List<float>(); 
        List<double> savedInventoryTime = new List<double>();
        List<bool> savedInventoryRodEquipped = new List<bool>();

        savedInventoryRodID.Add("D1");

        savedInventoryRodLevel.Add(1);

        savedInventoryPercentExp.Add(0f);

        DateTime dt = DateTime.Now;
        TimeSpan ts = dt.Subtract(new DateTime(2015, 1, 1));
        double sec = ts.TotalSeconds;

        savedInventoryTime.Add(sec);

        savedInventoryRodEquipped.Add(true);

        for (int i = 0; i < savedInventoryRodID.Count; i ++ )
        {
            newItems.Add(new InventoryRod(i)
            {
                rodId = savedInventoryRodID[i],
                level = savedInventoryRodLevel[i],
                percentExp = savedInventoryPercentExp[i],
                time = savedInventoryTime[i],
                isEquipped = savedInventoryRodEquipped[i]
            });
        }
        items = newItems;
        Debug.Log("SAVE ROD INVENTORY AFTER RESET ROD DATA IN INVENTORY ITSELF??");
        SaveData();
    }

    private List<InventoryRod> LoadDataFromEasySave()
    {
        List<InventoryRod> dataItem = new List<InventoryRod>();

        List<string> savedInventoryRodID = new List<string>();
        List<int> savedInventoryRodLevel = new List<int>();
        List<float> savedInventoryPercentExp = new List<float>();
        List<double> savedInventoryTime = new List<double>();
        List<bool> savedInventoryRodEquipped = new List<bool>();

        try
        {
            // Each key missing from the save is replaced by a one-entry default, so a fresh save
            // yields one equipped D1 rod at level 1. A load error is only logged.
            if (ES2.Exists("Save_InventoryRodId"))
            {
                savedInventoryRodID = ES2.LoadList<string>("Save_InventoryRodId");
            }
            else
            {
                savedInventoryRodID.Add("D1");
            }
            if (ES2.Exists("Save_InventoryRodLevel"))
            {
                savedInventoryRodLevel = ES2.LoadList<int>("Save_InventoryRodLevel");
            }
            else
            {
                savedInventoryRodLevel.Add(1);
            }
            if (ES2.Exists("Save_InventoryRodExp"))
            {
                savedInventoryPercentExp = ES2.LoadList<float>("Save_InventoryRodExp");
            }
            else
            {
                savedInventoryPercentExp.Add(0f);
            }
            if (ES2.Exists("Save_InventoryRodTime"))
            {
                savedInventoryTime = ES2.LoadList<double>("Save_InventoryRodTime");
            }
            else
            {
                DateTime dt = DateTime.Now;
                TimeSpan ts = dt.Subtract(new DateTime(2015, 1, 1));
                double sec = ts.TotalSeconds;

                savedInventoryTime.Add(sec);
            }
            if (ES2.Exists("Save_InventoryRodEquipped"))
            {
                savedInventoryRodEquipped = ES2.LoadList<bool>("Save_InventoryRodEquipped");
            }
            else
            {
                savedInventoryRodEquipped.Add(true);
            }
        }
        catch
        {
            Debug.Log("Error loading");
        }

        Debug.Log("TOTAL ROD IN INVENTORY IS " + savedInventoryRodID.Count);

        // The id list sets the count. The other four lists are read at the same position, so they
        // must be at least as long; SaveData keeps this by writing all five together.
        for ( int i = 0; i < savedInventoryRodID.Count; i ++ ) 
        {
            // Each rod's position becomes its inventory id.
            dataItem.Add(new InventoryRod(i)
            {
                rodId = savedInventoryRodID[i],
                level = savedInventoryRodLevel[i],
                percentExp = savedInventoryPercentExp[i],
                time = savedInventoryTime[i],
                isEquipped = savedInventoryRodEquipped[i]
            });

            Debug.Log("Rod Id " + dataItem[i].rodId + " , rod level " + dataItem[i].level);
        }
        return dataItem;
    }

    public void SaveData()
    {
        List<string> savedInventoryRodID = new List<string>();
        List<int> savedInventoryRodLevel = new List<int>();
        List<float> savedInventoryPercentExp = new List<float>();
        List<double> savedInventoryTime = new List<double>();
        List<bool> savedInventoryRodEquipped = new List<bool>();

        // Flattens items, in list order, into the five parallel lists the loader reads back;
        // inventId is not written.
        foreach (InventoryRod inv in items)
        {
            savedInventoryRodID.Add(inv.rodId);
            savedInventoryRodLevel.Add(inv.level);
            savedInventoryPercentExp.Add(inv.percentExp);
            savedInventoryTime.Add(inv.time);
            savedInventoryRodEquipped.Add(inv.isEquipped);
        }

        try
        {
            // Each list goes under its own key. An error is logged and otherwise ignored.
            ES2.Save(savedInventoryRodID, "Save_InventoryRodId");
            ES2.Save(savedInventoryRodLevel, "Save_InventoryRodLevel");
            ES2.Save(savedInventoryPercentExp, "Save_InventoryRodExp");
            ES2.Save(savedInventoryTime, "Save_InventoryRodTime");
            ES2.Save(savedInventoryRodEquipped, "Save_InventoryRodEquipped");
        }
        catch
        {
            Debug.Log("Error saving ");
        }
        
    }
    void OnDestroy ()
    {
       
    }
}
