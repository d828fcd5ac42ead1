/*
 * Loads dialogue entries from a JSON text asset at Awake, each with an ordered list of lines and
 * accept, refuse and done texts, and serves them by id through a static instance.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class DialogueModel : MonoBehaviour
{
	#region SINGLETON OBJECT REGION

	public struct DialogueStructure {
		public int diaId;							//Dialogue Id
		public List<string> text;
		public string accept;						//Text when accept
		public string refuse;						//Text when refuse
		public string done;

		public DialogueStructure(int id){
			diaId 		= id;
			text		= new List<string>();
			accept 		= string.Empty;
			refuse 		= string.Empty;
			done		= string.Empty;
		}
	}

	public List<DialogueStructure>	items;
	static DialogueModel _instance;
	public static DialogueModel Instance
	{
		get { return _instance; }
	}

	#endregion

	/// <summary>
	/// Linear scan that returns the first entry with that id. If nothing matches, it returns an
	/// entry with id 0, no lines and empty texts.
	/// </summary>
	public DialogueStructure GetDialogueData(int id)
	{
		for (int i = 0; i < items.Count; i++)
		{
			DialogueStructure fStruct = items [i];
			if (fStruct.diaId.Equals (id))
			{
				return items[i];
			}
		}

		return new DialogueStructure(0);
	}

	#region CONSTRUCT
	void Awake ()
	{
		_instance = this;
		InitItemData();
	}

	private void InitItemData()
	{
		items = new List<DialogueStructure>();
		TextAsset txt			=	Resources.Load<TextAsset>("Assets/Database/DialogueData");
		items		= LoadDialogueFromJSON(txt.text);
	}
	#endregion

	private static List<DialogueStructure> LoadDialogueFromJSON (string json)
	{
		JsonData myJson = JsonMapper.ToObject(json);

		List<DialogueStructure>	itemList	=	new List<DialogueStructure>();
		for (int i =0; i < myJson.Count; i++)
		{
			List<string> texts = new List<string>();

			// Text is a JSON array copied into its own list for each row, in the same order, so
			// entries never share line lists.
			for (int j = 0; j < myJson[i]["Text"].Count; j++){
				texts.Add((string)myJson[i]["Text"][j]);
			}

			// DiaId is stored as a string in this table and parsed to int, so a non-numeric value
			// stops the load here.
			DialogueStructure sStruct = new DialogueStructure (int.Parse((string)myJson[i]["DiaId"]));
			sStruct.text 		= texts;
			sStruct.accept 		= (string)myJson[i]["Accept"];
			sStruct.refuse 		= (string)myJson[i]["Refuse"];
			sStruct.done 		= (string)myJson[i]["Done"];

			itemList.Add(sStruct);
		}

		return itemList;
	}
}
