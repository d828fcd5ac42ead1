/*
 * Loads quest descriptions from a JSON text asset in Awake and looks them up by id through a
 * static Instance.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class QuestModel : MonoBehaviour {
	
	public struct QuestStructure{
		public int questId;
		public string title;
		public string shortDesc;
		public string longDesc;
		public int reward;
		public int type;
		
		public QuestStructure(int id){
			questId = id;
			title = string.Empty;
			shortDesc = string.Empty;
			longDesc = string.Empty;
			reward = 0;
			type = 0;
		}
	}
	
	private static QuestModel _instance;
	public List<QuestStructure> items;

	public static QuestModel Instance
	{
		get{ return _instance; }
	}

	/// <summary>
	/// Returns the first record with a matching questId, or a record with id 0, empty text and zero
	/// reward.
	/// </summary>
	public QuestStructure GetQuestData(int id)
	{
		for (int i = 0; i < items.Count; i++) {
			QuestStructure status = items[i];
			if (status.questId.Equals (id)) {
				return items[i];
			}
		}
	
		return new QuestStructure(0);
	}

	void Awake()
	{
		_instance = this;
		InitItemData ();
	}

	void InitItemData()
	{
		items = new List<QuestStructure>();
		
		// If the asset is absent, Resources.Load returns null and the text read throws, leaving
		// items as the empty list from the step before.
		TextAsset userinfo = (TextAsset)Resources.Load("Assets/Database/QuestData" , typeof(TextAsset));
		items = LoadQuestFromJSON(userinfo.text);
	}


	//can affect by designer
	static List<QuestStructure> LoadQuestFromJSON(string json)
	{
		JsonData jsonData = JsonMapper.ToObject(json);
		List<QuestStructure> data = new List<QuestStructure>();

		for(int i = 0; i < jsonData.Count ; ++i)
		{
			// QuestId and Reward are stored as strings in this asset, so they are read as strings
			// and parsed: "12" becomes 12, and a non-numeric value throws FormatException.
			QuestStructure created = new QuestStructure(int.Parse((string)jsonData[i]["QuestId"]));
			created.title = (string)jsonData[i]["Title"];
			created.shortDesc =(string)jsonData[i]["ShortD"];
			created.longDesc = (string)jsonData[i]["LongD"];
			created.reward = int.Parse((string)jsonData[i]["Reward"]);
			
			data.Add(created);

		}
		
		return data;
	}
	
}
