/*
 * Loads three site tables from JSON at Awake. The first holds layout data per location and site:
 * depth count, eight background positions and eight parallax speeds. The second lists fish spawns
 * per location and site. The third lists aquarium fish per site with depth and unlock level. A
 * static instance set in Awake serves lookups. Each lookup keys on a location and site pair and
 * returns the first matching row.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class FishingSiteModel : MonoBehaviour {

	/// <summary>
	/// BgPos1 to BgPos8 and Parallax1 to Parallax8 are filled from columns of the same names.
	/// </summary>
	public struct SiteStruct {
		public int locationId;					//LOCATION ID
		public int siteId;	//SITE ID

		public int depthCount;					

		public float BgPos1;					//BG POSITION 1
		public float BgPos2;					//BG POSITION 2
		public float BgPos3;					//BG POSITION 3
		public float BgPos4;					//BG POSITION 4
		public float BgPos5;					//BG POSITION 5
		public float BgPos6;					//BG POSITION 6
		public float BgPos7;					//BG POSITION 7
		public float BgPos8;					//BG POSITION 8

		public float Parallax1;					//PARALLAX SPEED 1
		public float Parallax2;					//PARALLAX SPEED 2
		public float Parallax3;					//PARALLAX SPEED 3
		public float Parallax4;					//PARALLAX SPEED 4
		public float Parallax5;					//PARALLAX SPEED 5
		public float Parallax6;					//PARALLAX SPEED 6
		public float Parallax7;					//PARALLAX SPEED 7
		public float Parallax8;					//PARALLAX SPEED 8

		/// <summary>
		/// Sets depthCount and all sixteen layer values to 1. The fallback in GetSiteData relies on
		/// these values.
		/// </summary>
		public SiteStruct (int loc, int site){
			locationId 	= loc;
			siteId 			= site;
			depthCount 		= 1;

			BgPos1			= 1;
			BgPos2			= 1;
			BgPos3			= 1;
			BgPos4			= 1;
			BgPos5			= 1;
			BgPos6			= 1;
			BgPos7			= 1;
			BgPos8			= 1;

			Parallax1		= 1;
			Parallax2		= 1;
			Parallax3		= 1;
			Parallax4		= 1;
			Parallax5		= 1;
			Parallax6		= 1;
			Parallax7		= 1;
			Parallax8		= 1;
		}

	}

	public struct SiteFishStruct {
		public int location;
		public int siteId;

		public int fishId;
		public int fishSubId;

		/// <summary>
		/// Although ratio is a float, it is loaded through an int cast, so it only ever holds whole
		/// values.
		/// </summary>
		public float ratio;				//PROBABILITY OF SPAWN
		public int fishLevel;			//THE LEVEL
		public int element;				//FISH ELEMENT

		public SiteFishStruct (int i = 0){
			location 		= 0;
			siteId 			= 0;

			fishId 		= 0;
			fishSubId 		= 0;

			ratio 			= 0;
			fishLevel 		= 0;
			element 		= 0;
		}
	}

	public struct SiteAquariumFishStruct {
		public int siteid;
		public int fishId;

		public int depth;

		public float ratio;

		public int level;

		public SiteAquariumFishStruct (int i = 0){
			siteid 			= 0;
			fishId 			= 0;

			depth 		= 0;
			ratio 			= 0;

			level 			= 0;
		}
	}

	/*


		SINGLETON RELATED OBJECTS


	*/
	public List<SiteStruct>				sites;
	public List<SiteFishStruct>			fishes;
	public List<SiteAquariumFishStruct>	aquariumFishes;
	static FishingSiteModel _instance;
	public static FishingSiteModel Instance{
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
	/// Matches location first, then site. An unmatched pair falls back to location 1, site 1 with
	/// every layer value 1, not to the requested ids.
	/// </summary>
	public SiteStruct GetSiteData(int locId, int siteId){
		//CHECK BASED FROM LOCATION
		for (int i = 0; i < sites.Count; i++){
			if (sites[i].locationId == locId){
				if (sites[i].siteId == siteId){
					return sites[i];
				}
			}
		}

		SiteStruct esClass = new SiteStruct(1, 1);
		return esClass;
	}

	/// <summary>
	/// Returns only the first spawn row for the pair, even when the table lists several fish for
	/// that site. An unmatched pair gives an all-zero row.
	/// </summary>
	public SiteFishStruct GetFishSpecies(int locId, int siteId){
		for (int i = 0; i < fishes.Count; i++){
			if (fishes[i].location == locId){
				if (fishes[i].siteId == siteId){
					return fishes[i];
				}
			}
		}

		return new SiteFishStruct();
	}

	/*

		INIT DATABASE FROM ASSETS 

	*/
	private void InitSiteData()
	{
		sites = new List<SiteStruct>();
		fishes = new List<SiteFishStruct>();
		// The three assets load in turn. If one fails, the tables after it stay unloaded.
		TextAsset txt			=	Resources.Load<TextAsset>("Assets/Database/SiteData");
		sites		= LoadSiteDataFromJSON(txt.text);

		txt			=	Resources.Load<TextAsset>("Assets/Database/SiteFishData");
		fishes		= LoadSiteFishDataFromJSON(txt.text);

		txt			=	Resources.Load<TextAsset>("Assets/Database/SiteAquariumFishData");
		aquariumFishes = LoadSiteAquariumFishDataFromJSON(txt.text);
	}
		
	private List<SiteStruct> LoadSiteDataFromJSON(string json)
	{
		JsonData myJson = JsonMapper.ToObject(json);
		List<SiteStruct>	itemList	=	new List<SiteStruct>();

		for (int i =0; i < myJson.Count; i++){

			// Location Id and Site Id together key this row, and every BgPos and Parallax column
			// must be present for the parse to finish.
			SiteStruct sStruct = new SiteStruct ((int)myJson[i]["Location Id"], (int)myJson[i]["Site Id"]);

			sStruct.depthCount 			= (int)myJson[i]["Depth Count"];
			sStruct.BgPos1 				= float.Parse(System.Convert.ToString((object)myJson[i]["BgPos1"]));
			sStruct.BgPos2 				= float.Parse(System.Convert.ToString((object)myJson[i]["BgPos2"]));
			sStruct.BgPos3				= float.Parse(System.Convert.ToString((object)myJson[i]["BgPos3"]));
			sStruct.BgPos4				= float.Parse(System.Convert.ToString((object)myJson[i]["BgPos4"]));
			sStruct.BgPos5				= float.Parse(System.Convert.ToString((object)myJson[i]["BgPos5"]));
			sStruct.BgPos6				= float.Parse(System.Convert.ToString((object)myJson[i]["BgPos6"]));
			sStruct.BgPos7 				= float.Parse(System.Convert.ToString((object)myJson[i]["BgPos7"]));
			sStruct.BgPos8				= float.Parse(System.Convert.ToString((object)myJson[i]["BgPos8"]));
			sStruct.Parallax1 			= float.Parse(System.Convert.ToString((object)myJson[i]["Parallax1"]));
			sStruct.Parallax2 			= float.Parse(System.Convert.ToString((object)myJson[i]["Parallax2"]));
			sStruct.Parallax3 			= float.Parse(System.Convert.ToString((object)myJson[i]["Parallax3"]));
			sStruct.Parallax4 			= float.Parse(System.Convert.ToString((object)myJson[i]["Parallax4"]));
			sStruct.Parallax5 			= float.Parse(System.Convert.ToString((object)myJson[i]["Parallax5"]));
			sStruct.Parallax6 			= float.Parse(System.Convert.ToString((object)myJson[i]["Parallax6"]));
			sStruct.Parallax7 			= float.Parse(System.Convert.ToString((object)myJson[i]["Parallax7"]));
			sStruct.Parallax8 			= float.Parse(System.Convert.ToString((object)myJson[i]["Parallax8"]));

			itemList.Add(sStruct);
		}

		return itemList;
	}


	private List<SiteFishStruct> LoadSiteFishDataFromJSON(string json)
	{
		JsonData myJson = JsonMapper.ToObject(json);
		List<SiteFishStruct>	itemList	=	new List<SiteFishStruct>();

		for (int i =0; i < myJson.Count; i++){

			SiteFishStruct sStruct = new SiteFishStruct ();

			// The column names here are Location and SiteId with no spaces, unlike the site table.
			sStruct.location 			= (int)myJson[i]["Location"];
			sStruct.siteId 				= (int)myJson[i]["SiteId"];
			sStruct.fishId 			= (int)myJson[i]["FishId"];
			sStruct.fishSubId 			= (int)myJson[i]["FishSubId"];
			sStruct.ratio 				= (int)myJson[i]["Ratio"];
			sStruct.fishLevel 			= (int)myJson[i]["FishLevel"];
			sStruct.element 			= (int)myJson[i]["Element"];

			itemList.Add(sStruct);
		}

		return itemList;
	}

	private List<SiteAquariumFishStruct> LoadSiteAquariumFishDataFromJSON(string json)
	{
		JsonData myJson = JsonMapper.ToObject(json);
		List<SiteAquariumFishStruct>	itemList	=	new List<SiteAquariumFishStruct>();

		for (int i =0; i < myJson.Count; i++){

			SiteAquariumFishStruct sStruct = new SiteAquariumFishStruct ();

			// Aquarium rows are keyed by site id alone, with no location. AquariumLevelUnlock
			// fills level.
			sStruct.siteid 				= (int)myJson[i]["Site Id"];
			sStruct.fishId 			= (int)myJson[i]["Fish Id"];
			sStruct.depth 				= (int)myJson[i]["Depth"];
			sStruct.ratio 				= (int)myJson[i]["Ratio"];
			sStruct.level 				= (int)myJson[i]["AquariumLevelUnlock"];

			itemList.Add(sStruct);
		}

		return itemList;
	}
}
