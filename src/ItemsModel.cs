/*
 * Loads shop items from a JSON text asset at Awake, each with a gold price and an effect given as
 * text, id and integer value. Items are served by id through a static instance that Awake sets.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class ItemsModel : MonoBehaviour {
	
	/// <summary>
	/// _price comes from the Price (GOLD) column. _effect is descriptive text, while _effect_id and
	/// _effect_value carry the effect's numeric data.
	/// </summary>
	public struct ItemsModelClass {
		public int _id;
		public string _sname;
		public int _type;

		//COST RELATED
		public int _price;

		//PASSIVE EFFECT RELATED
		public string _effect;
		public int _effect_id;
		public int _effect_value;

		public ItemsModelClass(int id){
			this._id 				= id;
			this._sname 			= string.Empty;
			this._type 				= 0;

			this._price	 			= 0;
			this._effect 			= string.Empty;
			this._effect_id 		= 0;
			this._effect_value 	= 0;
		}
	}
	/*


		SINGLETON RELATED OBJECTS 


	*/
	public List<ItemsModelClass> 	_items;
	static ItemsModel 		_instance;
	public static ItemsModel Instance{
		get{ 
			return _instance;
		}
	}

	/*


		SINGLETON RELATED METHODS  


	*/
	void Awake (){
		_instance = this;
		InitItemData();
	}

	/// <summary>
	/// Linear scan that returns the first item with that id. An unknown id returns an item with id
	/// 0, zero price and empty texts.
	/// </summary>
	public ItemsModelClass GetItemsData(int id)
	{
		for (int i = 0; i < _items.Count; i++)
		{
			ItemsModelClass fStruct = _items [i];
			if (fStruct._id.Equals (id))
			{
				return _items[i];
			}
		}

		return new ItemsModelClass(0);
	}

	/*


		INIT DATABASE FROM ASSETS 
		EVERYTHING SAVED IN HERE 


	*/
	private void InitItemData()
	{
		_items 		= new List<ItemsModelClass>();

		TextAsset txt		=	Resources.Load<TextAsset>("Assets/Database/ItemsData");
		_items  	= LoadAbilityTableFromJSON(txt.text);
	}

	/// <summary>
	/// Every row needs Id, Name, Type, Price (GOLD), Effect, Effect Id and Effect Value with the
	/// cast types. Because Effect Value is an int, fractional values cannot be stored.
	/// </summary>
	private List<ItemsModelClass> LoadAbilityTableFromJSON(string json)
	{
		JsonData myJson				= JsonMapper.ToObject(json);
		List<ItemsModelClass>	itemList	=	new List<ItemsModelClass>();

		for (int i =0; i < myJson.Count; i++)
		{
			ItemsModelClass uiClass = new ItemsModelClass((int)myJson[i]["Id"]);
			uiClass._sname				= (string) myJson[i]["Name"];
			uiClass._type 				= (int) myJson[i]["Type"];
			uiClass._price 				= (int)myJson[i]["Price (GOLD)"];
			uiClass._effect 			= (string) myJson[i]["Effect"];
			uiClass._effect_id 			= (int) myJson[i]["Effect Id"];
			uiClass._effect_value 		= (int) myJson[i]["Effect Value"];
			itemList.Add(uiClass);
		}

		return itemList;
	}
}
