/*
 * Reads boat definitions and boat upgrade levels from two JSON assets when Awake runs, and
 * publishes itself through a static Instance. Boats keep an id and a name. Levels keep an id taken
 * from the Level column, plus the owning boat id, cost and time. GetBoatData and GetBoatLevelData
 * scan their lists by id and return a zero-id default when nothing matches.
 */
using UnityEngine;

using System.Collections.Generic ;
using LitJson;

public class BoatModel : MonoBehaviour
{
	public struct BoatStructure
	{
		public int 		id ;
		public string	name ;
		
		/// <summary>
		/// No JSON column sets blueprint, so every loaded boat keeps the constructor's 0.
		/// </summary>
		public int		blueprint ;

		public BoatStructure(int id)
		{
			this.id = id ;
			this.name = string.Empty ;
			this.blueprint = 0 ;
		}
	}

	public struct BoatLevelStruct
	{
		public int		id ;
		public int		boatId ;
		
		public int		cost ;
		public int		time ;
		
		public BoatLevelStruct(int id)
		{
			this.id = id ;
			this.boatId = 0 ;
			this.cost = 0 ;
			this.time = 0 ;
		}
	}
	
	private static BoatModel _instance ;
	public List<BoatStructure> items ;
	public List<BoatLevelStruct> levels ;

	public static BoatModel Instance
	{
		get { return _instance ; }
	}
	
	public BoatStructure GetBoatData(int id){
		for(int i = 0; i < items.Count; i++){
			BoatStructure data = items[i] ;
			if(data.id.Equals(id)){
				return items[i] ;
			}
		}
		
		return new BoatStructure(0);
	}

	public BoatLevelStruct GetBoatLevelData(int id){
		for(int i = 0; i < levels.Count; i++){
			BoatLevelStruct data = levels[i] ;
			// Matches on the level number alone, not on boatId, so when two boats share a level
			// number the first one listed is returned.
			if(data.id.Equals(id)){
				return levels[i] ;
			}
		}
		
		return new BoatLevelStruct(0);
	}
	
	// Use this for initialization
	void Awake () {

		_instance = this ;

		InitItemData() ;
	}

	void InitItemData(){
		items = new List<BoatStructure>() ;
		
		TextAsset file = Resources.Load<TextAsset>("Assets/Database/BoatData") ;
		items = LoadBoatFromJSON(file.text) ;

		file = Resources.Load<TextAsset>("Assets/Database/BoatLevelData") ;
		// levels is assigned straight from the loader, with no empty list created beforehand as
		// items gets.
		levels = LoadBoatLevelFromJSON (file.text);

	}

	List<BoatStructure> LoadBoatFromJSON(string json){

		JsonData jsonData = JsonMapper.ToObject(json) ;
		List<BoatStructure> list = new List<BoatStructure>() ;
		
		for (int i = 0; i < jsonData.Count; i++) {
			list.Add(new BoatStructure((int) jsonData[i]["Boat Id"])
			{
				name = (string)jsonData[i]["Boat Name"],
			}) ;
		}
		
		return list ;
	}

	List<BoatLevelStruct> LoadBoatLevelFromJSON(string json){
		JsonData jsonData = JsonMapper.ToObject(json) ;
		List<BoatLevelStruct> list = new List<BoatLevelStruct>() ;
		
		for (int i = 0; i < jsonData.Count; i++) {
			list.Add(new BoatLevelStruct((int) jsonData[i]["Level"])
			         {
						boatId = (int)jsonData[i]["Boat Id"],
						cost = (int)jsonData[i]["UpgradeCost"],
						time = (int)jsonData[i]["Upgrade time"],
			}) ;
		}
		
		return list ;
	}
}
