/*
 * Loads daily quest definitions from a JSON asset when Awake runs, and exposes them through a
 * static Instance that points at the last instance awakened. Each row becomes a DailyQuestClass
 * with id, type, description, target amount and reward. GetDailyQuest scans that list by id.
 */
using UnityEngine;
using System.Collections.Generic ;

using System.Xml.Serialization ;

using LitJson ;

public class DailyQuestModel : MonoBehaviour {
	public struct DailyQuestClass
	{
		public int		questId ;
		public int		questType ;
		public string	questDesc ;
		public int		questAmount ;
		
		public int		questReward ;
		
		public DailyQuestClass(int id){
			this.questId = id ;
			this.questType = 0 ;
			this.questDesc = string.Empty ;
			this.questAmount = 0 ;
			this.questReward = 0 ;
		}

	}

	private static DailyQuestModel _instance ;
	public List<DailyQuestClass> quests ;
	
	public static DailyQuestModel Instance
	{
		get { return _instance ; }
	}
	
	// Use this for initialization
	void Awake () {
		
		_instance = this ;
		
		InitItemData() ;
	}
	
	public DailyQuestClass GetDailyQuest(int id){
		for(int i = 0; i < quests.Count; i++){
			// If ids repeat, the first match wins; with no match, a zero-filled value with id 0
			// and an empty description is returned instead of null.
			if(id == quests[i].questId){
				return quests[i] ;
			}
		}

		return new DailyQuestClass(0);
	}

	void InitItemData(){
		quests = new List<DailyQuestClass>() ;
		
		TextAsset file = Resources.Load<TextAsset>("Assets/Database/DailyQuestData") ;
		quests = LoadDailyQuestFromJSON(file.text) ;
	}
	
	List<DailyQuestClass> LoadDailyQuestFromJSON(string json){
		JsonData jsonData = JsonMapper.ToObject(json) ;
		List<DailyQuestClass> list = new List<DailyQuestClass>() ;
		
		for (int i = 0; i < jsonData.Count; i++) {
			// The description comes from the Quests column; a missing field or a wrong type stops
			// the load with an exception.
			list.Add(new DailyQuestClass((int) jsonData[i]["Quest Id"])
			         {
						questType = (int)jsonData[i]["Quest Type"],
						questDesc = (string)jsonData[i]["Quests"],
						questAmount = (int)jsonData[i]["Amount"],
						questReward = (int)jsonData[i]["Rewards"],
			}) ;
		}
		
		return list ;
	}
}
