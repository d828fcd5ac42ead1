/*
 * Keeps the in-memory list of fish caught in the current session, reached through a static
 * Instance set in Awake. OnEnable replaces the list with an empty one, so re-enabling the object
 * clears it. AddFishes fills each entry from FishModel's main and sub data and gives it a random
 * weight.
 */
using UnityEngine;
using System.Collections.Generic;

public class FishInGame : MonoBehaviour {

    public class FishData
    {
        public int id;
        public int subId;
        public float weight;
        public float gold;
        public int rank;
        public string name;
        public string subName;
        public int itemId;

        public FishData (int id, int subId, int itemId)
        {
            this.id = id;
            this.subId = subId;
            this.weight = 0;
            this.gold = 0;
            this.rank = 0;
            this.name = string.Empty;
            this.subName = string.Empty;
            this.itemId = itemId;
        }
    }

    List<FishData> fishes;
    static FishInGame _instance;
    public static FishInGame Instance {
        get { return _instance; }
    }

    void Awake ()
    {
        _instance = this;
    }

    void OnEnable ()
    {
        fishes = new List<FishData>();
    }

    /// <summary>
    /// Returns the live list, not a copy, so callers share later additions.
    /// </summary>
    public List<FishData> GetAllFishes ()
    {
        return fishes;
    }

    public void AddFishes (int id, int subId, int itemId, int tempRank)
    {
        FishModel.FishStructure fishStructure = FishModel.Instance.GetFishData(id);
        FishModel.FishSubStructure fishSubStructure = FishModel.Instance.GetFishSubData(id, subId);
        // Random.Range with floats can return any value from minWeight to maxWeight inclusive.
        float fishWeight = Random.Range(fishSubStructure.minWeight, fishSubStructure.maxWeight);
        // Gold scales with weight: a sub gold of 10 and a weight of 2.5 give 25.
        fishes.Add( new FishData(id, subId, itemId) { weight = fishWeight, gold = fishSubStructure.gold * fishWeight, rank = tempRank, name = fishStructure.fishName, subName = fishSubStructure.subName, itemId = itemId });
    }
}
