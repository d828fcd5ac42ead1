/*
 * Loads the live event table from a JSON text asset once in Awake and exposes it through a static
 * Instance. Each row's comma-separated fish and present columns are split into parallel integer
 * lists, so index k in every list describes the same catch target and its reward.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class LiveOpsCase1Model : MonoBehaviour {


	/// <summary>
	/// Holds one event; the five lists are parallel, and the start and finish dates stay as the raw
	/// strings from the asset.
	/// </summary>
	public struct LiveEvent1
	{
		public int id;
		public string startDate;
		public string finishDate;
		public List<int> fishId;
		public List<int> fishSubId;
		public List<int> fishAmount;
		public List<int> presentId;
		public List<int> presentAmount;

		public LiveEvent1 (int id)
		{
			this.id = id;
			this.startDate = string.Empty;
			this.finishDate =string.Empty;
			this.fishId = new List<int>();
			this.fishSubId = new List<int>();
			this.fishAmount = new List<int>();
			this.presentId = new List<int>();
			this.presentAmount = new List<int>();
		}
	}

	private static LiveOpsCase1Model _instance;
	public List<LiveEvent1> liveEvent1;


	public static LiveOpsCase1Model Instance
	{
		get{ return _instance; }
	}
	

	void Awake()
	{
		// Instance is null until this Awake runs, and a later instance overwrites it.
		_instance = this;
		InitItemData ();
	}

	void InitItemData()
	{
		liveEvent1 = new List<LiveEvent1>();
		// Resources.Load returns null when nothing matches the path, and reading text from it then
		// throws.
		TextAsset userinfo = (TextAsset)Resources.Load("Assets/Database/LiveEvent1Data" , typeof(TextAsset));

		liveEvent1 = LoadDataLiveEvent1FromJSON(userinfo.text);

	}


	List<LiveEvent1> LoadDataLiveEvent1FromJSON(string json)
	{
		JsonData jsonData = JsonMapper.ToObject(json);
		List<LiveEvent1> data = new List<LiveEvent1>();
		
		for(int i = 0; i < jsonData.Count ; ++i)
		{
			List<int> addFish = new List<int>();
			List<int> addFishSub = new List<int>();
			List<int> addFishAmount = new List<int>();
			List<int> addPresent = new List<int>();
			List<int> addPresentAmount = new List<int>();

			// int.Parse throws FormatException on an empty piece, such as one left by a trailing
			// comma.
			string[] addFishSplit = ((string)jsonData[i]["FIshIdToCatch"]).Split(',');
			string[] addFishSubSplit = ((string)jsonData[i]["FishSubIdToCatch"]).Split(',');
			string[] addFishAmountSplit = ((string)jsonData[i]["FishAmountToCatch"]).Split(',');
			string[] addPresentSplit = ((string)jsonData[i]["PresentWhenAchieved"]).Split(',');
			string[] addPresentAmountSplit = ((string)jsonData[i]["AmountofPresent"]).Split(',');

			// The fish ID count sets the loop bound, so each other column needs at least that many
			// entries; for "3,5" and "1,2" fishId becomes [3, 5] and fishSubId [1, 2].
			for(int f =0; f < addFishSplit.Length ; ++f)
			{
				addFish.Add(int.Parse(addFishSplit[f]));
				addFishSub.Add(int.Parse(addFishSubSplit[f]));
				addFishAmount.Add(int.Parse(addFishAmountSplit[f]));
				addPresent.Add(int.Parse(addPresentSplit[f]));
				addPresentAmount.Add(int.Parse(addPresentAmountSplit[f]));
			}

			LiveEvent1 created = new LiveEvent1((int)jsonData[i]["ID"]);
			created.startDate = (string)jsonData[i]["Start Date"];
			created.finishDate = (string)jsonData[i]["Finish Date"];
			created.fishId = addFish;
			created.fishSubId = addFishSub;
			created.fishAmount = addFishAmount;
			created.presentId = addPresent;
			created.presentAmount = addPresentAmount;
			
			data.Add(created);
		}
			
		return data;
	}
	
}
