/*
 * Loads event progression records from a JSON text asset at Awake, each with a chapter and a
 * weight. Records are looked up by id through a static instance that Awake sets.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class EventProgressionModel : MonoBehaviour {

	public struct EventProgressionClass {
		public int _eventProgressionId;
		public int _chapter;			//CHAPTER
		public int _weight;

		/// <summary>
		/// Built this way, a record has chapter 0 and weight 1. The lookup's fallback relies on
		/// these defaults.
		/// </summary>
		public EventProgressionClass(int id){
			_eventProgressionId = id;
			_chapter		= 0;
			_weight			= 1;
		}
	}

	/*


	SINGLETON RELATED OBJECTS


	*/
	public List<EventProgressionClass>	_items;
	static EventProgressionModel _instance;
	public static EventProgressionModel Instance{
		get{ 
			return _instance;
		}
	}

	/*

	SINGLETON RELATED METHODS 

	*/
	void Awake (){
		_instance = this;
		InitSiteData();
	}

	/// <summary>
	/// If no id matches, returns a record whose id is 1 rather than the requested id, with chapter
	/// 0 and weight 1.
	/// </summary>
	public EventProgressionClass getEventProgression(int id){
		for (int i = 0; i < _items.Count; i++){
			if (_items[i]._eventProgressionId == id){
				return _items[i];
			}
		}

		EventProgressionClass esClass = new EventProgressionClass(1);
		return esClass;
	}

	/*

	INIT DATABASE FROM ASSETS

	*/
	private void InitSiteData()
	{
		_items = new List<EventProgressionClass>();
		TextAsset txt			=	Resources.Load<TextAsset>("Assets/Database/EventProgressData");
		_items		= LoadEventProgressionDataFromJSON(txt.text);
	}
		
	private List<EventProgressionClass> LoadEventProgressionDataFromJSON(string json)
	{
		JsonData myJson = JsonMapper.ToObject(json);
		List<EventProgressionClass>	progressList	=	new List<EventProgressionClass>();

		for (int i =0; i < myJson.Count; i++){

			EventProgressionClass pClass = new EventProgressionClass ((int)myJson[i]["EventProgressionId"]);

			pClass._chapter 			= (int)myJson[i]["Chapter"];
			pClass._weight 				= (int)myJson[i]["Weight"];
													
			progressList.Add(pClass);
		}

		return progressList;
	}
}
