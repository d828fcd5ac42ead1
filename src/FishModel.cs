/*
 * Holds three fish tables, each read from its own JSON asset at Awake: base species, variants
 * keyed by fish id plus sub id, and per-level stats. Awake sets the static instance and then loads
 * the tables in order. If one asset fails to load, the tables after it stay unloaded. Each getter
 * is a linear scan that returns a default-built struct when nothing matches.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class FishModel : MonoBehaviour {

	public struct FishStructure {
		public int fishId;						//FISH ID
		public string fishName;					//FISH DEBUG NAME
		public float fishSize;					//NORMAL SIZE
		public int fishType;

		public FishStructure(int id){
			fishId 	= id;
			fishName 	= string.Empty;
			fishSize	= 0f;
			fishType 	= 0;
		}
	}

	public struct FishSubStructure {
		public int fishId;
		public int fishSubId;
		public string subName;
		public int level;
		public int hp;
		public int gold;
		public int experience;
		public int commonSize;
		public float minWeight;
		public float maxWeight;
		public float aquaRev;
		public float minRev;
		public float maxRev;
		public int mood;
		public float FishPower;
		public int drop;
		public string note;

		/// <summary>
		/// Chained assignments set every integer and float field to 0 and both strings to empty.
		/// </summary>
		public FishSubStructure (int i = 0){
			fishId 			=
			fishSubId 		=
			level 			=
			hp 				=
			gold 			=
			experience 		=
			commonSize 		=
			drop 			=
			mood 			= 0;

			subName			=
			note			= string.Empty;

			minWeight		=
			maxWeight		=
			aquaRev			=
			minRev			=
			maxRev			=
			FishPower 		= 0;
		}

	}

	public struct FishLevel {				//GET FISH LEVEL PER Hp, Gold, Exp
		public int _level;
		public int _hp;
		public int _gold;
		public int _experience;

		/// <summary>
		/// These force values come from the FatiqueForce, AngryForce and RageForce columns of the
		/// level table.
		/// </summary>
		public int _fatiqueForce;
		public int _angryForce;
		public int _rageForce;

		public float _minWeight;
		public float _maxWeight;

		public FishLevel(int level){
			_level 	= level;
			_hp 		= 0;
			_gold 		= 0;
			_experience = 0;

			_fatiqueForce 	= 0;
			_angryForce 	= 0;
			_rageForce 		= 0;

			_minWeight		= 0;
			_maxWeight		= 0;
		}
	}


	/*


		SINGLETON RELATED OBJECTS


	*/
	public List<FishStructure>		_fishItemList;								//List of fish id
	public List<FishSubStructure>	_fishSubItemList;
	public List<FishLevel>			_fishLevelList;
	static FishModel _instance;
	public static FishModel Instance{
		get{ 
			return _instance;
		}
	}


	/*

		JSON DATABASE RELATED OBJECTS
	*/
	public FishStructure GetFishData(int id)
	{
		for (int i = 0; i < _fishItemList.Count; i++)
		{
			FishStructure fStruct = _fishItemList [i];
			if (fStruct.fishId.Equals (id))
			{
				return _fishItemList[i];
			}
		}

		return new FishStructure(0);
	}

	/// <summary>
	/// An unknown level returns a record with level 0 and every stat at zero.
	/// </summary>
	public FishLevel GetFishLevelData(int level){
		for( int i = 0; i < _fishLevelList.Count; i++)
		{
			FishLevel fStruct = _fishLevelList [i];
			if (fStruct._level.Equals (level))
			{
				return _fishLevelList[i];
			}
		}

		return new FishLevel(0);
	}

	/// <summary>
	/// A variant matches only when both fish id and sub id agree; the first such row wins.
	/// </summary>
	public FishSubStructure GetFishSubData(int id, int subId)
	{
		for (int i = 0; i < _fishSubItemList.Count; i++)
		{
			if (id == _fishSubItemList[i].fishId)
			{
				if (subId == _fishSubItemList[i].fishSubId)
				{
					return _fishSubItemList[i];
				}
			}
		}

		return new FishSubStructure();
	}
	/*


		SINGLETON RELATED METHODS 

	*/
	void Awake (){
		_instance = this;
		InitItemData();
	}


	/*

		INIT DATABASE FROM ASSETS 

	*/
	private void InitItemData()
	{
		_fishItemList 		= new List<FishStructure>();

		TextAsset txt		=	Resources.Load<TextAsset>("Assets/Database/FishData");
		_fishItemList  		= LoadFishFromJSON(txt.text);

		txt			=	Resources.Load<TextAsset>("Assets/Database/FishSubData");
		_fishSubItemList	= LoadFishSubFromJSON(txt.text);

		txt 		= 	Resources.Load<TextAsset>("Assets/Database/FishLevelTable");
		_fishLevelList 		=	LoadFishLevelSubFromJSON(txt.text);
	}

	private static List<FishStructure> LoadFishFromJSON (string json)
	{
		JsonData myJson = JsonMapper.ToObject(json);
		List<FishStructure>	itemList	=	new List<FishStructure>();

		for (int i =0; i < myJson.Count; i++)
		{
			FishStructure fStruct = new FishStructure ((int)myJson[i]["Fish Id"]);

			fStruct.fishName 			= (string)myJson[i]["Fish Name"];
			// Each number is converted to a string and then parsed, so cells written as whole
			// numbers or decimals both load. float.Parse reads the decimal separator of the
			// current culture.
			fStruct.fishSize 			= float.Parse(System.Convert.ToString((object)myJson[i]["NormalSize"]));;
			fStruct.fishType 			= (int) myJson[i]["Fish Type"];

			itemList.Add(fStruct);
		}

		return itemList;
	}

	private static List<FishLevel> LoadFishLevelSubFromJSON (string json)
	{
		JsonData myJson				= JsonMapper.ToObject(json);
		List<FishLevel>		itemList	=	new List<FishLevel>();

		for (int i = 0; i < myJson.Count; i++)
		{
			// The Level column is the key that GetFishLevelData matches against.
			FishLevel fStruct = new FishLevel((int)myJson[i]["Level"]);

			fStruct._hp 				= (int)myJson[i]["Health"];
			fStruct._fatiqueForce		= (int)myJson[i]["FatiqueForce"];
			fStruct._angryForce		= (int)myJson[i]["AngryForce"];
			fStruct._rageForce			= (int)myJson[i]["RageForce"];
			fStruct._gold 				= (int)myJson[i]["Gold"];
			fStruct._experience 		= (int)myJson[i]["Experience"];

			fStruct._minWeight 			= float.Parse(System.Convert.ToString((object)myJson[i]["MinWeight"]));
			fStruct._maxWeight 			= float.Parse(System.Convert.ToString((object)myJson[i]["MaxWeight"]));

			itemList.Add(fStruct);
		}

		return itemList;
	}
		
	private static List<FishSubStructure> LoadFishSubFromJSON(string json)
	{
		JsonData myJson				= JsonMapper.ToObject(json);
		List<FishSubStructure>	itemList	=	new List<FishSubStructure>();

		for (int i =0; i < myJson.Count; i++)
		{
			FishSubStructure fStruct = new FishSubStructure();
			// Fish Id and Sub Id together form the key that GetFishSubData matches against.
			fStruct.fishId 			= (int)myJson[i]["Fish Id"];
			fStruct.fishSubId 		= (int)myJson[i]["Sub Id"];
			fStruct.subName 		= (string)myJson[i]["Sub Name"];
			fStruct.level 			= (int)myJson[i]["Level"];
			fStruct.hp 				= (int)myJson[i]["HP"];
			fStruct.gold 			= (int)myJson[i]["Gold"];
			fStruct.experience 		= (int)myJson[i]["Experience"];
			fStruct.commonSize 		= (int)myJson[i]["Common Size"];

			fStruct.minWeight 		= float.Parse(System.Convert.ToString((object)myJson[i]["Min Weight"]));
			fStruct.maxWeight 		= float.Parse(System.Convert.ToString((object)myJson[i]["Max Weight"]));

			fStruct.minRev 			= float.Parse(System.Convert.ToString((object)myJson[i]["Min Rev"]));
			fStruct.maxRev 			= float.Parse(System.Convert.ToString((object)myJson[i]["Max Rev"]));

			fStruct.mood 			= (int)myJson[i]["Mood"];
			// The Pull Force column fills FishPower.
			fStruct.FishPower		= float.Parse(System.Convert.ToString((object)myJson[i]["Pull Force"]));
			fStruct.drop 			= (int)myJson[i]["Drop"];
			fStruct.note 			= (string)myJson[i]["Note"];

			itemList.Add(fStruct);
		}

		return itemList;
	}
}
