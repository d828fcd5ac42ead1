/*
 * Loads rod ability rows holding an effect id, a value and a description from a JSON text asset in
 * Awake, and looks them up by ability id.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class RodAbilityModel : MonoBehaviour {
	/// <summary>
	/// RodAbility is a class, unlike the other records here, so GetRodAbilityData returns a shared
	/// reference and changes through it alter the loaded table.
	/// </summary>
	public class RodAbility{
		public int id; 
		public int effectId;
		public int value;
		public string effectDesc;

		public RodAbility(int id){
			this.id = id;
			this.effectId = 0;
			this.value = 0;
			this.effectDesc = string.Empty;
		}
	}					                  

	private static RodAbilityModel _instance;
	public List<RodAbility> rods;

	public static RodAbilityModel Instance
	{
		get{ return _instance; }
	}

	void Awake()
	{
		_instance = this;
		InitItemData ();
	}
	
	public RodAbility GetRodAbilityData(int id)
	{
		for (int i = 0; i < rods.Count; i++) {
			if (rods[i].id.Equals (id)) {
				return rods[i];
			}
		}
		// A missing id yields a new object with id 0 rather than null, so callers need no null
		// check.
		return new RodAbility(0);
	}
	
	void InitItemData()
	{
		rods = new List<RodAbility>();
		TextAsset userinfo = (TextAsset)Resources.Load("Assets/Database/RodAbilityData" , typeof(TextAsset));
		
		rods = LoadAbilityTableFromJSON(userinfo.text);  
	}


	//can affect by designer
	List<RodAbility> LoadAbilityTableFromJSON(string json)
	{
		JsonData jsonData = JsonMapper.ToObject(json);
		List<RodAbility> data = new List<RodAbility>();

		for(int i = 0; i < jsonData.Count ; ++i)
		{			
			RodAbility created =  new RodAbility((int)jsonData[i]["Ability Id"]);
			created.effectId = (int)jsonData[i]["Effect Id"];
			created.value = (int)jsonData[i]["Value"];
			created.effectDesc = (string)jsonData[i]["Effect Desc"];
			
			data.Add(created);
		}
		
		return data;
	}
}
