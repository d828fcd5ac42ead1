/*
 * Loads location records from a JSON text asset in Awake and looks them up by id through a static
 * Instance.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class LocationModel : MonoBehaviour {

	public struct LocationModelClass{
		public int locId;
		public string locName;
		public string locDesc;
		public string shortDesc;
		public LocationModelClass(int id){
			this.locId = id;
			locName = string.Empty;
			locDesc = string.Empty;
			shortDesc = string.Empty;
		}
	}

	private static LocationModel _instance;
	public List<LocationModelClass> locs;
	

	public static LocationModel Instance
	{
		get{ return _instance; }
	}

	void Awake()
	{
		_instance = this;
		InitItemData ();
	}

	/// <summary>
	/// Returns the first record whose locId equals id, scanning the whole list; with no match it
	/// returns a record with id 0 and empty strings.
	/// </summary>
	public LocationModelClass GetLocsData(int id)
	{
		for (int i = 0; i < locs.Count; i++) {
			LocationModelClass status = locs[i];
			if (status.locId.Equals (id)) {
				return locs[i];
			}
		}
		return new LocationModelClass(0);
	}

	void InitItemData()
	{
		locs = new List<LocationModelClass>();
		TextAsset userinfo = (TextAsset)Resources.Load("Assets/Database/LocationData" , typeof(TextAsset));

		locs = LoadLocDataFromJSON(userinfo.text);  
	}
	
	
	List<LocationModelClass> LoadLocDataFromJSON(string json)
	{
		JsonData jsonData = JsonMapper.ToObject(json);
		List<LocationModelClass> data = new List<LocationModelClass>();
		
		for(int i = 0; i < jsonData.Count ; ++i)
		{
			// Each cast needs the JSON value to have the matching type; an id stored as a string
			// would make the int cast throw and stop loading.
			LocationModelClass created = new LocationModelClass((int)jsonData[i]["Location ID"]);
			created.locName = (string)jsonData[i]["Location Name"];
			created.locDesc =  (string)jsonData[i]["Location Desc"];
			created.shortDesc =  (string)jsonData[i]["Short Desc"];
			data.Add(
				created
				);
		}
		
		return data;
	}
}
