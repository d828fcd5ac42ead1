/*
 * Loads tutorial dialog rows from a JSON text asset at Awake and looks them up by StateId through
 * a static instance that Awake sets.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class DialogTutorial : MonoBehaviour
{
	#region SINGLETON OBJECT REGION

	public struct DialogTutStruct {
		public int id;								//id
		public int npcId;							//NPC related
		public int state;							//What kind if state is it
		public string text;							// The text

		public DialogTutStruct(int id){
			this.id = id;
			npcId 		= 0;
			state 		= 0;
			text 		= string.Empty;
		}
	}

	public List<DialogTutStruct>	items;
	static DialogTutorial _instance;
	public static DialogTutorial Instance
	{
		get { return _instance; }
	}


	#endregion

	/// <summary>
	/// Linear scan that returns the first row with the given id. An unknown id yields a row with
	/// id, NPC and state all 0 and empty text.
	/// </summary>
	public DialogTutStruct GetDialog(int id)
	{
		for (int i = 0; i < items.Count; i++)
		{
			DialogTutStruct fStruct = items [i];
			if (fStruct.id.Equals (id))
			{
				return items[i];
			}
		}

		return new DialogTutStruct(0);
	}


	#region CONSTRUCT
	void Awake ()
	{
		_instance = this;
		InitItemData();
	}

	private void InitItemData()
	{
		items = new List<DialogTutStruct>();
		TextAsset txt			=	Resources.Load<TextAsset>("Assets/Database/DialogTutorial");
		items		= LoadDialogFromJSON(txt.text);
	}
	#endregion

	private static List<DialogTutStruct> LoadDialogFromJSON (string json)
	{
		JsonData myJson = JsonMapper.ToObject(json);

		List<DialogTutStruct>	itemList	=	new List<DialogTutStruct>();
		for (int i =0; i < myJson.Count; i++)
		{
			// StateId becomes the id that GetDialog matches against. NPC and State must hold
			// integers and Dialog must hold a string for the casts to succeed.
			DialogTutStruct sStruct = new DialogTutStruct ((int)myJson[i]["StateId"]);
			sStruct.npcId 		= (int)myJson[i]["NPC"];
			sStruct.state 		= (int)myJson[i]["State"];
			sStruct.text 		= (string)myJson[i]["Dialog"];

			itemList.Add(sStruct);
		}

		return itemList;
	}
}
