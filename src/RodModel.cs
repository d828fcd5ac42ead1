/*
 * Loads four rod tables from JSON text assets in Awake: rod definitions, per-rod level stats, a
 * level-to-experience table and per-class limits. Rods link to classes through a single character
 * and to level rows through a level id built from rod id and level number. Each lookup scans its
 * list and returns the first match, or a default record when nothing matches. Instance is set
 * before loading, so it is non-null even if a load throws.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class RodModel : MonoBehaviour {

	public struct RodStructure{
		public string rodId;
		public char rodClass;
		public string rodName;
		public string shortName;
		public string fusionItem;
		public int fusionPercent;
		public int locReq;
		public int siteReq;
		public int enhanceExp;
		public int stars;

		public RodStructure(string id){
			this.rodId = id;
			rodClass = ' ';
			rodName = string.Empty;
			shortName = string.Empty;
			fusionItem = string.Empty;
			fusionPercent = 0;
			locReq = 0;
			siteReq = 0;
			enhanceExp = 0;
			stars = 0;
		}
	}	
	
	/// <summary>
	/// Stats of one rod at one level; ability holds the ids parsed from a comma-separated column.
	/// </summary>
	public struct RodLevel{
		public string levelId;
		public string rodId;
		public int level;
		public int rank;
		public int damage;
		public int lineStrength;
		public int tension;
		public int rodPower;
		public List<int> ability;
		public int exp;
		public int totalExp;
		public int totalToNext;
		public RodLevel(string id){
			rodId = string.Empty;
			this.levelId = id;
			level = 0;
			rank = 0;
			damage = 0;
			lineStrength = 0;
			tension = 0;
			rodPower = 0;
			ability = new List<int>();
			exp = 0;
			totalExp = 0;
			totalToNext = 0;
		}
	}

	public struct RodLevelEXP{
		public int level;
		public int exp;
		public int totalExp;
		public int totaltoNext;
		public RodLevelEXP(int id){
			level = id;
			exp = 0;
			totalExp = 0;
			totaltoNext = 0;
		}
	}

	public struct RodClass{
		public char rodClass;
		public int minLevel;
		public int maxLevel;
		public int enhancePrice;
		public int enhanceExp;
		public int totalItem;
		public int minReq;

		public RodClass(char id){
			rodClass = id;
			minLevel = 0;
			maxLevel = 0;
			enhancePrice = 0;
			enhanceExp = 0;
			totalItem = 0;
			minReq = 0;
		}
	}

	private static RodModel _instance;
	public List<RodStructure> rodData;
	public List<RodLevel> rodLevel;
	public List<RodClass> rodClass;
	public List<RodLevelEXP> levelExp;

	public static RodModel Instance
	{
		get{ return _instance; }
	}

	// Use this for initialization
	void Awake () {
		_instance = this;
		InitItemData ();
	}

	void Start () {
	
	}

	/// <summary>
	/// Uses string Equals, so the match is case-sensitive; a miss returns a record with an empty
	/// rodId.
	/// </summary>
	public RodStructure GetRodData(string id)
	{
		for (int i = 0; i < rodData.Count; i++) {
			if (rodData[i].rodId.Equals (id)) {
				return rodData[i];
			}
		}
	
		return new RodStructure(string.Empty);
	}

	/// <summary>
	/// Collects every rod of the given class in table order; an unknown class gives an empty list.
	/// </summary>
	public List<RodStructure> GetRodByClass(char rClass)
	{
		
		List<RodStructure> returned = new List<RodStructure>();
		
		for (int i = 0; i < rodData.Count; i++) {
			if (rodData[i].rodClass == rClass) {
				returned.Add (rodData[i]);
			}
		}
		return returned;
	}

	/// <summary>
	/// Builds the key by appending the decimal level to rodId with no separator, so rod "A" at
	/// level 12 looks for levelId "A12"; the Level ID column must follow that form.
	/// </summary>
	public RodLevel GetRodLevelData(string rodId, int level)
	{
		for (int i = 0; i < rodLevel.Count; i++) {
			if (rodLevel[i].levelId.Equals (rodId+level.ToString ())) {
				return rodLevel[i];
			}
		}
		return new RodLevel(string.Empty);
	}

	/// <summary>
	/// Finds the experience row for a level, or returns a zeroed row with level 0.
	/// </summary>
	public RodLevelEXP GetLevelEXPData(int level)
	{
		for (int i = 0; i < levelExp.Count; i++) {
			RodLevelEXP status = levelExp[i];
			if (status.level.Equals (level)) {
				return levelExp[i];
			}
		}
		return new RodLevelEXP(0);
	}

	/// <summary>
	/// Finds class limits by class character; a miss returns a record whose class is a space, the
	/// same character RodStructure defaults to.
	/// </summary>
	public RodClass GetRodClassData(char id)
	{
		for (int i = 0; i < rodClass.Count; i++) {
			RodClass status = rodClass[i];
			if (status.rodClass.Equals (id)) {
				return rodClass[i];
			}
		}
		return new RodClass(' ');
	}

	void InitItemData()
	{
		// Only rodData and rodLevel get empty lists first; levelExp and rodClass are assigned only
		// when their own loaders return.
		rodData = new List<RodStructure>();
		rodLevel = new List<RodLevel>();
		TextAsset userinfo = (TextAsset)Resources.Load("Assets/Database/RodData" , typeof(TextAsset));
		rodData = LoadRodDataFromJSON(userinfo.text);
		userinfo = (TextAsset)Resources.Load("Assets/Database/RodLevelData", typeof(TextAsset));
		rodLevel = LoadRodLevelFromJSON(userinfo.text);
		// The four assets load in this fixed order, and a missing or malformed one stops the ones
		// after it.
		userinfo = (TextAsset)Resources.Load("Assets/Database/RodLevelEXP", typeof(TextAsset));
		levelExp = LoadRodEXPFromJSON (userinfo.text);
		userinfo = (TextAsset)Resources.Load("Assets/Database/RodClassData", typeof(TextAsset));
		rodClass = LoadRodClassFromJSON (userinfo.text);

		// The count logged is that of the level rows.
		Debug.Log ("total of rod class from rod model is "+ rodLevel.Count+"===========================================");
	}

	//can affect by designer
	List<RodStructure> LoadRodDataFromJSON(string json)
	{
		JsonData jsonData = JsonMapper.ToObject(json);
		List<RodStructure> data = new List<RodStructure>();

		for(int i = 0; i < jsonData.Count ; ++i)
		{
			RodStructure created = new RodStructure (
				(string)jsonData[i]["Rod Id"]);
			// char.Parse requires the Class text to be exactly one character and throws otherwise.
			created.rodClass = char.Parse((string)jsonData[i]["Class"]);
			created.rodName = (string)jsonData[i]["Name"];
			created.shortName = (string)jsonData[i]["Short Name"];
			created.fusionItem = (string)jsonData[i]["Fusion Item"];
			created.fusionPercent = (int)jsonData[i]["Fusion Percentage"];
			// LevelRequirement packs two values: the tens part gives locReq and the last digit
			// siteReq, so 23 gives 2 and 3, and 7 gives 0 and 7.
			created.locReq =  (int)jsonData[i]["LevelRequirement"]/10;
			created.siteReq = (int)jsonData[i]["LevelRequirement"]%10;
			created.enhanceExp = (int)jsonData[i]["Enhance EXP"];
			created.stars = (int)jsonData[i]["Star"];
			data.Add(created);
		}
		
		return data;
	}

	List<RodClass> LoadRodClassFromJSON(string json)
	{
		JsonData jsonData = JsonMapper.ToObject(json);
		List<RodClass> data = new List<RodClass>();
		
		for(int i = 0; i < jsonData.Count ; ++i)
		{
			RodClass created = new RodClass ((char.Parse((string)jsonData[i]["Class"])));
			created.minLevel = (int)jsonData[i]["Level Min"];
			created.maxLevel =  (int)jsonData[i]["Level Max"];
			created.enhancePrice = (int)jsonData[i]["Enhance Price"];
			created.enhanceExp = (int)jsonData[i]["Enhance EXP"];
			created.totalItem = (int)jsonData[i]["Total Item"];
			created.minReq = (int)jsonData[i]["Min Req"];
			data.Add(created);
		}
		
		return data;
	}

	//can affect by designer
	List<RodLevel> LoadRodLevelFromJSON(string json)
	{
		JsonData jsonData = JsonMapper.ToObject(json);
		List<RodLevel> data = new List<RodLevel>();
		
		for(int i = 0; i < jsonData.Count ; ++i)
		{
			string[]  chars;
			// An empty Ability cell or a stray comma gives an empty piece that int.Parse rejects,
			// so every row needs at least one id.
			chars =((string) (jsonData[i]["Ability"])).Split(',');
			List<int> chosenAbility = new List<int>();
			foreach( string s in chars ){
				chosenAbility.Add (int.Parse(s));
			}
			RodLevel created = new RodLevel ((string)jsonData[i]["Level ID"]);
			created.rodId = (string)jsonData[i]["Rod Id"];
			created.level =  (int)jsonData[i]["Level"];
			created.rank = (int)jsonData[i]["Rank"];
			created.damage = (int)jsonData[i]["Damage"];
			created.lineStrength =(int)jsonData[i]["LineStrength"];
			created.tension = (int)jsonData[i]["Tension"];
			created.rodPower = (int)jsonData[i]["RodPower"];
			created.ability = chosenAbility;
			created.exp = (int)jsonData[i]["EXP"];
			created.totalExp = (int)jsonData[i]["Total EXP"];
			created.totalToNext = (int)jsonData[i]["Total to Next"];
			
			data.Add(created);
		}
		
		return data;
	}

	List<RodLevelEXP> LoadRodEXPFromJSON(string json)
	{
		JsonData jsonData = JsonMapper.ToObject(json);
		List<RodLevelEXP> data = new List<RodLevelEXP>();
		
		for(int i = 0; i < jsonData.Count ; ++i)
		{
			// This table keys rows by "Rod Level" and reads "Total To Next" with a capital T,
			// unlike "Total to Next" in the level table.
			RodLevelEXP created = new RodLevelEXP((int)jsonData[i]["Rod Level"]);
			created.exp = (int)jsonData[i]["EXP"];
			created.totalExp = (int)jsonData[i]["Total EXP"];
			created.totaltoNext = (int)jsonData[i]["Total To Next"];

			data.Add(created);
		}
		
		return data;
	}
}
