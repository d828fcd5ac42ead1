/*
 * Loads two tables of id-and-message pairs from JSON text assets when Awake runs and serves
 * lookups by id through a static Instance. Each table has its own loader because the two assets
 * name their columns differently, and both lookups fall back to an empty entry with id 0.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class LoadingScreenModel : MonoBehaviour {
	private static LoadingScreenModel _instance;
	
	//////////////////////////////////////
	//database
	public List<ConservationMsg> conservationMsg;
	public List<MechanicTips> mechanicTips;

	public struct ConservationMsg{
		public int id;
		public string message;
		
		public ConservationMsg(int id){
			this.id = id;
			this.message = string.Empty;
		}
	}

	public struct MechanicTips{
		public int id;
		public string message;
		
		public MechanicTips(int id){
			this.id = id;
			this.message = string.Empty;
		}
	}

	public static LoadingScreenModel Instance
	{
		get{ return _instance; }
	}
	
	void Awake(){
		_instance = this;
		InitItemData ();
	}

	/// <summary>
	/// Linear scan that returns the first entry with a matching id; a missing id yields id 0 and an
	/// empty message, which a caller can't tell apart from a real row with id 0.
	/// </summary>
	public ConservationMsg GetConservation(int id)
	{
		for (int i = 0; i < conservationMsg.Count; i++) {
			ConservationMsg status = conservationMsg[i];
			if (status.id.Equals (id)) {
				return conservationMsg[i];
			}
		}

		return new ConservationMsg(0);
	}

	public MechanicTips GetMechanic(int id)
	{
		for (int i = 0; i < mechanicTips.Count; i++) {
			MechanicTips status = mechanicTips[i];
			if (status.id.Equals (id)) {
				return mechanicTips[i];
			}
		}
		
		return new MechanicTips(0);
	}

	private void InitItemData()
	{
		conservationMsg = new List<ConservationMsg>();
		mechanicTips = new List<MechanicTips>();
		// Both assets load in sequence through one variable; if the first is missing,
		// Resources.Load returns null, the text read throws and the second table is never loaded.
		TextAsset userinfo = (TextAsset)Resources.Load("Assets/Database/ConservationMsgData" , typeof(TextAsset));
		conservationMsg = LoadConservationFromJSON(userinfo.text);
		userinfo = (TextAsset)Resources.Load("Assets/Database/MechanicTipsData" , typeof(TextAsset));
		mechanicTips = LoadMechanicFromJSON(userinfo.text);
		
	}
	
	//can affect by designer
	List<ConservationMsg> LoadConservationFromJSON(string json)
	{
		JsonData jsonData = JsonMapper.ToObject(json);
		List<ConservationMsg> data = new List<ConservationMsg>();
		
		for(int i = 0; i < jsonData.Count ; ++i)
		{
			ConservationMsg created = new ConservationMsg((int)jsonData[i]["Id"]);
			created.message = (string)jsonData[i]["Message"];
			
			data.Add(created);
		}
		
		return data;
	}

	//can affect by designer
	List<MechanicTips> LoadMechanicFromJSON(string json)
	{
		JsonData jsonData = JsonMapper.ToObject(json);
		List<MechanicTips> data = new List<MechanicTips>();
		
		for(int i = 0; i < jsonData.Count ; ++i)
		{
			MechanicTips created = new MechanicTips((int)jsonData[i]["ID"]);
			// This loader reads the key "Messsage" while the conservation loader reads "Message";
			// each must match its own asset exactly.
			created.message = (string)jsonData[i]["Messsage"];
			
			data.Add(created);
		}
		
		return data;
	}
	
}
