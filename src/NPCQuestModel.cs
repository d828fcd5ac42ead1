/*
 * Loads NPC records of id, name and description from a JSON text asset in Awake and serves lookups
 * by id through a static Instance.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class NPCQuestModel : MonoBehaviour {

	public struct NPCStructure{
		public int npcId;
		public string name;
		public string desc;
		
		public NPCStructure(int id){
			npcId = id;
			name = string.Empty;
			desc = string.Empty;
		}
	}

	private static NPCQuestModel _instance;
	public List<NPCStructure> items;

	public static NPCQuestModel Instance
	{
		get{ return _instance; }
	}

	/// <summary>
	/// Returns the first record whose npcId matches, or one with npcId 0 and empty strings when
	/// none does.
	/// </summary>
	public NPCStructure GetNPCData(int id)
	{
		for (int i = 0; i < items.Count; i++) {
			NPCStructure status = items[i];
			if (status.npcId.Equals (id)) {
				return items[i];
			}
		}
		
		return new NPCStructure(0);
	}

	void Awake()
	{
		_instance = this;
		InitItemData ();
	}

	void InitItemData()
	{
		items = new List<NPCStructure>();

		TextAsset userinfo = (TextAsset)Resources.Load("Assets/Database/NPCData" , typeof(TextAsset));
		items = LoadNPCFromJSON(userinfo.text);
	}

	//can affect by designer
	List<NPCStructure> LoadNPCFromJSON(string json)
	{
		JsonData jsonData = JsonMapper.ToObject(json);
		List<NPCStructure> data = new List<NPCStructure>();
		
		for(int i = 0; i < jsonData.Count ; ++i)
		{

			// The id comes from the "NPC Id" column, the same column name MainQuestModel reads
			// into _avatarId.
			NPCStructure created = new NPCStructure( (int) jsonData[i]["NPC Id"]);
			created.name = (string)jsonData[i]["Name"];
			created.desc = (string)jsonData[i]["Desc"];

			data.Add(created);

		}
		
		return data;
	}

}
