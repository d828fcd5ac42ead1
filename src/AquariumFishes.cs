/*
 * Keeps the player's aquarium fish as a list of records. It loads the list from storage when the
 * component wakes and writes the whole list back after every add or removal. Each record holds a
 * slot number (inventId), the fish id pair, the moment its research started and a collected flag.
 * Other scripts reach the list through the static Instance, which Awake sets, so they must not use
 * it before this component has woken.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This class hold the fish fish data that already obtained.
/// </summary>
public class AquariumFishes : MonoBehaviour {
	static AquariumFishes _instance;
	
	List<AquariumFishClass> items = new List<AquariumFishClass> ();
	public class AquariumFishClass{
		public int inventId;
		public int _id;
		public int _subId;
		public double _researchTime;
		public bool _collected;

		public AquariumFishClass(int invent, int id, int subId){
			_id = id;
			_subId = subId;
			inventId = invent;

			// Research start is stored as seconds elapsed since a fixed local-time reference
			// moment; FishResearchProgress later takes the same measure and subtracts this one
			// from it.
			System.TimeSpan diff = System.DateTime.Now.Subtract (new System.DateTime(2015, 1, 1, 0, 0, 0));
			double time = diff.TotalSeconds;

			_researchTime = time;
			_collected = false;
		}
	}

	/// <summary>
	/// Cap on the list size: once 10 fish are held, AddFishes skips the add but still saves.
	/// </summary>
	static int MAXFISH = 10;

	// Use this for initialization
	void Start () {
		
	}
	
	public static AquariumFishes Instance{
		get{
			return _instance;
		}
	}
	
	void Awake(){
		_instance = this;
		InitItemData ();
	}

	public void AddFishes(int invent, int id, int subId){
		if (items.Count < MAXFISH) {
			int level = FishModel.Instance.GetFishSubData(id, subId).level;
			AquariumModel.AquariumData aqua = AquariumModel.Instance.GetAquariumData(level);
			items.Add(new AquariumFishClass(invent, id, subId));
		}
		// Runs even when the cap blocks the add, so the unchanged list is written again.
		SaveData ();
	}

	/// <summary>
	/// Finds the record whose inventId equals the argument; ResetInventId keeps slots equal to list
	/// positions, so this is also its index. If nothing matches, the value is used directly as a
	/// list index.
	/// </summary>
	public void RemoveFish(int id){
		for (int i = 0; i < items.Count; i++) {
			if(items[i].inventId.Equals(id)){
				items.RemoveAt(i);
				ResetInventId();
				return;
			}
		}

		items.RemoveAt (id);
		ResetInventId ();
	}

	public List<AquariumFishClass> GetAllFishes(){
		return items;
	}

	public int GetFishCount(){
		return items.Count;
	}
	
	public AquariumFishClass GetFish(int inventId){
		for (int i = 0; i < items.Count; i++) {
			if (items[i].inventId == inventId) {
				return items[i];
			}
		}
		// When no slot matches, a fresh record with zero ids and the current time is returned
		// instead of null; it is not added to the list.
		return new AquariumFishClass(0, 0, 0);
	}
	
	void InitItemData(){
		items = new List<AquariumFishClass> ();
		// The empty list made on the line above is replaced at once by the loaded one.
		items = LoadDataFromEasySave ();
	}
	
	
	List<AquariumFishClass> LoadDataFromEasySave()
    {
		List<AquariumFishClass> temp = new List<AquariumFishClass>();
		List<int> inventIdList = new List<int>();
		List<int> idList = new List<int>();
		List<int> subIdList = new List<int>();
		List<double> researchTimeList = new List<double>();
		List<bool> collectedList = new List<bool>();
        try
        {
			if (ES2.Exists("AquariumFishInventId"))
            {
				inventIdList = ES2.LoadList<int>("AquariumFishInventId");
			}
            else
            {
				inventIdList = new List<int>();
            }
			if (ES2.Exists("AquariumFishId"))
            {
				idList = ES2.LoadList<int>("AquariumFishId");
			}
            else
            {
				idList = new List<int>();
            }
			if (ES2.Exists("AquariumFishSubId"))
            {
				subIdList = ES2.LoadList<int>("AquariumFishSubId");
			}
            else
            {
				subIdList = new List<int>();
            }
			if (ES2.Exists("AquariumFishResearchTime"))
            {
				researchTimeList = ES2.LoadList<double>("AquariumFishResearchTime");
			}
            else
            {
				researchTimeList = new List<double>();
            }
			if (ES2.Exists("AquariumFishResearchCollected"))
            {
				collectedList = ES2.LoadList<bool>("AquariumFishResearchCollected");
			}
            else
            {
				collectedList = new List<bool>();
            }
        }
        catch
        {

        }

		// SaveData writes the five lists together in list order, so entry i of each describes the
		// same fish; the length of idList decides how many records are built.
		for (int i = 0; i < idList.Count; i++) {
			AquariumFishClass fish = new AquariumFishClass(inventIdList[i], idList[i], subIdList[i]);
			// Overwrites the time set by the constructor, so a loaded fish keeps its original
			// research start.
			fish._researchTime = researchTimeList[i];
			fish._collected = collectedList[i];
			temp.Add(fish);
		}
		
        return temp;
    }
	
	void SaveData()
    {
		List<int> inventIdList = new List<int>();
		List<int> idList = new List<int>();
		List<int> subIdList = new List<int>();
		List<double> researchTimeList = new List<double>();
		List<bool> collectedList = new List<bool>();
		foreach (AquariumFishClass fish in items) {
			inventIdList.Add(fish.inventId);
			idList.Add(fish._id);
			subIdList.Add(fish._subId);
			researchTimeList.Add(fish._researchTime);
			collectedList.Add(fish._collected);
		}
		
		// Any exception from saving is caught and ignored, so callers never see a save failure.
		try
        {
			ES2.Save<int>(inventIdList, "AquariumFishInventId");
            ES2.Save<int>(idList, "AquariumFishId");
            ES2.Save<int>(subIdList, "AquariumFishSubId");
            ES2.Save<double>(researchTimeList, "AquariumFishResearchTime");
            ES2.Save<bool>(collectedList, "AquariumFishResearchCollected");
        }
        catch
        {

        }
    }
	
	/// <summary>
	/// Renumbers after a removal so inventId again matches list index, e.g. removing index 1 of 3
	/// turns ids 0,2 into 0,1, and saves the list.
	/// </summary>
	void ResetInventId(){
		for (int i = 0; i < items.Count; i++) {
			items[i].inventId = i;
		}
		SaveData ();
	}
	
	void OnDestroy(){
	}
}
