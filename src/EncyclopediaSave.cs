using UnityEngine;

using System.Collections.Generic;

/// <summary>
/// Keeps every caught fish with its heaviest weight and saves them to the device through Easy Save
/// 2.
/// </summary>
public class EncyclopediaSave : MonoBehaviour
{
	public bool isNew;
	public List<EncyclopediaPlayer> fishes;
	private static EncyclopediaSave _instance;
	public static EncyclopediaSave Instance{ get{ return _instance; } }

	public class EncyclopediaPlayer{
		public int fishId;
		public float maxWeight;
		
		public EncyclopediaPlayer(int id){
			fishId = id;
			maxWeight = 0;
		}
	}

	void Awake(){
		_instance = this;
		InitItemData();
	}

	public void AddFish(int id, int subId, float weight)
	{
		// Fish and sub id share one key as id*10+subId, e.g. fish 4 sub 2 gives 42; this stays
		// unique only while subId is 0 to 9.
		int f = id*10+subId;
		for(int i=0; i<fishes.Count; i++)
		{
			if(f == fishes[i].fishId)
			{
				//sudah tersimpan
				//check weight
				if(weight > fishes[i].maxWeight)
					fishes[i].maxWeight = weight;
				SaveData();
				return;
			}
		}
		
		// A new fish starts with the weight of this first catch.
		fishes.Add (new EncyclopediaPlayer(f){maxWeight = weight});
		isNew = true;
		Debug.Log("ADDED NEW FISH TO ENCYCLOPEDIA");
		SaveData();
	}
	
	public bool FindFish(int id, int subId)
	{
		int f = id*10+subId;
		
		for(int i=0; i<fishes.Count; i++)
		{
			if(f == fishes[i].fishId)
			{
				return true;
			}
		}
		return false;
	}

	public float GetMaxWeight(int id, int subId)
	{
		int f = id*10+subId;
		
		for(int i=0; i<fishes.Count; i++)
		{
			if(f == fishes[i].fishId)
			{
				return fishes[i].maxWeight;
			}
		}
		// A fish never caught reports a max weight of 0.
		return 0;
	}

	private void InitItemData(){
		LoadDataFromEasySave();
	}
	
	/// <summary>
	/// Ids and weights are stored as two parallel lists, matched by index.
	/// </summary>
	void LoadDataFromEasySave(){
		fishes = new List<EncyclopediaPlayer>();
		List<int> _fishes = new List<int>();
		List<float> _weight = new List<float>();
		try{
		if(ES2.Exists("EncyclopediFishes")){//Does the tag exist and is there data to load
			_fishes = ES2.LoadList<int>("EncyclopediFishes");
		}else{//When no item are set to the player yet it will return null, so we have to fix this
			_fishes = new List<int>();
		}
		
		if(ES2.Exists("EncyclopediWeight")){//Does the tag exist and is there data to load
			_weight = ES2.LoadList<float>("EncyclopediWeight");
		}else{//When no item are set to the player yet it will return null, so we have to fix this
			_weight = new List<float>();
		}
		}catch{
			Debug.Log("Error loading");
		}

		for(int i=0;i<_fishes.Count;i++)
		{
			// Each id takes the weight at the same index, so both lists must keep the same length.
			fishes.Add(new EncyclopediaPlayer(_fishes[i]){maxWeight = _weight[i]});
		}
	}

	private void SaveData()
	{
		List<int> fish = new List<int>();
		List<float> weight = new List<float>();
		
		// Both lists are written in the same order so loading can pair them by index.
		for(int i=0; i<fishes.Count; i++){
			fish.Add(fishes[i].fishId);
			weight.Add(fishes[i].maxWeight);
		}
		try{
		ES2.Save(fish,"EncyclopediFishes");
		ES2.Save(weight,"EncyclopediWeight");
		}
		catch{
			Debug.Log("Error saving");
		}
		
	}

	void OnDestroy()
	{
	}
}
