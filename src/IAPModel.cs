/*
 * Loads purchasable item definitions (type, name, amount, price and store purchase id) from a JSON
 * text asset at Awake. They can be looked up by internal id or by store purchase id through a
 * static instance.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class IAPModel : MonoBehaviour {

	public struct IAPStructure {
		public int iapId;						 //IAP ID

		public int iapType;						//TYPE: energy / ticketo / gold
		public string iapName;					//IAP demine NAME
		public int iapAmount;					//Energy, Ticketo, Gold count - Normalized
		public float iapPrice;					//IAP Price
		public string iapPurchaseId;			//ItemPurchsaeId - Bind to API

		public IAPStructure(int id){
			iapId 	= id;

			iapType	= 0;
			iapName	= string.Empty;
			iapAmount = 0;
			iapPrice = 0;

			iapPurchaseId = string.Empty;
		}
	}

	public List<IAPStructure> items;
	static IAPModel _instance;
	public static IAPModel Instance
	{
		get { return _instance; }
	}

	void Awake (){
		_instance = this;
		InitItemData();
	}

	private void InitItemData()
	{
		items  = new List<IAPStructure>();

		TextAsset txt		=	Resources.Load<TextAsset>("Assets/Database/IAPData");
		// This loader adds directly to items instead of returning a list, so items must be created
		// first, as it is just above.
		LoadItemsFromJson(txt.text);

		Debug.Log("Total items from iap is " + items.Count);
	}

	private void LoadItemsFromJson(string json){
		JsonData myJson = JsonMapper.ToObject(json);

		for (int i =0; i < myJson.Count; i++)
		{
			IAPStructure iapStruct = new IAPStructure((int)myJson[i]["ItemId"]);

			iapStruct.iapType 			= (int) myJson[i]["Type"];
			iapStruct.iapName 			= (string) myJson[i]["Name"];
			iapStruct.iapAmount 		= (int) myJson[i]["Amount"];
			// Price is converted to a string and parsed, so both whole-number and decimal cells
			// load, using the current culture's separator.
			iapStruct.iapPrice			= float.Parse(System.Convert.ToString((object)myJson[i]["Price"]));
			iapStruct.iapPurchaseId = (string) myJson[i]["ItemPurchaseId"];

			items.Add (iapStruct);
		}
	}

	/*

		Fetching Data from different sections of IAP
	*/
	public IAPStructure GetIAPData(int id) {
		for (int i = 0; i < items.Count; i++) {
			IAPStructure fStruct = items [i];
			if (fStruct.iapId.Equals(id))
			{
				return items[i];
			}
		}
		return new IAPStructure(0);
	}

	/// <summary>
	/// Maps a store purchase id back to its row by exact string match. An unknown id gives a row
	/// with id 0 and an empty purchase id.
	/// </summary>
	public IAPStructure GetIAPbyPurchased(string itemID) {
		for (int i = 0; i < items.Count; i++) {

			if (items [i].iapPurchaseId.Equals (itemID)) {
				return items[i];
			}
		}
		return new IAPStructure(0);
	}
}
