/*
 * Holds NPC event state: an in-event flag, an event ID and a success flag, behind a singleton
 * whose Instance is the last awakened copy. LoadData and SaveData read and write the three values
 * under matching keys, with defaults false, 0 and false.
 */
using UnityEngine;


public class NPCEventData : MonoBehaviour {

	private bool _npcinEvent = false;
	private int _npcEventID;
	private bool _npcEventsuccess = false;
	private static NPCEventData _instance;
	
	public static NPCEventData Instance {get{return _instance;}}

	// Use this for initialization
	void Awake () {
		_instance = this;
	}

	void SaveData ()
	{
		try
		{
			ES2.Save(_npcinEvent, "_npcinEvent");
			ES2.Save(_npcEventID, "_npcEventID");
			ES2.Save(_npcEventsuccess, "_npcEventsuccess");
		}
		catch
		{
			Debug.Log ("Error saving");
		}
	}

	/// <summary>
	/// If a read throws, the fields after it keep their values and only a log line is written.
	/// </summary>
	void LoadData()
	{
		try{
			if( ES2.Exists("_npcinEvent") )
			{
				_npcinEvent = ES2.Load<bool>("_npcinEvent");
			}
			else{
				_npcinEvent = false;
			}

			if( ES2.Exists("_npcEventID") )
			{
				_npcEventID = ES2.Load<int>("_npcEventID");
			}
			else{
				_npcEventID = 0;
			}

			if( ES2.Exists("_npcEventsuccess") )
			{
				_npcEventsuccess = ES2.Load<bool>("_npcEventsuccess");
			}
			else{
				_npcEventsuccess = false;
			}
		}
		catch{
			Debug.Log("Error loading");
		}
	}

	public bool NPCEvent { 
		get { return _npcinEvent;} }

	public int NPCEventID { 
		get { return _npcEventID;} }

	public bool NPCSuccess { 
		get { return _npcEventsuccess;} }
		
	/// <summary>
	/// The Update methods change memory only; none of them writes to storage.
	/// </summary>
	public void UpdateNPCEvent(bool state)
	{
		_npcinEvent = state;
	}

	public void UpdateNPCID(int id)
	{
		_npcEventID = id;
	}

	public void UpdateNPCSuccess(bool state)
	{
		_npcEventsuccess = state;
	}
}
