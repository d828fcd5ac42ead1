/*
 * Loads a JSON table of quest-ending dialog at Awake and folds consecutive rows that share a Quest
 * Id into one entry. Each entry holds success and failed lines along with their NPC ids. Entries
 * are served by id through a static instance. Awake sets that instance before loading, so other
 * scripts can use it only after this component has awoken.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class DialogFinishModel : MonoBehaviour {

	/*

	SINGLETON RELATED OBJECTS

	*/

	public struct DialogFinishStruct {
		public int dialogId;						//DIALOGE ID

		public List<int> 	successNpcId;
		public List<string>	successDialog;

		public List<int>		failedNpcId;
		public List<string>	failedDialog;

		public int buttonId;

		public DialogFinishStruct (int id){
			dialogId 		= id;
			successNpcId 	= new List<int>();
			successDialog 	= new List<string>();
			failedNpcId 	= new List<int>();
			failedDialog 	= new List<string>();
			buttonId		= 0;
		}
	}

	public List<DialogFinishStruct>	dialogs;
	static DialogFinishModel 	_instance;

	public static DialogFinishModel Instance{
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

	public DialogFinishStruct GetDialog(int id)
	{
		// Linear scan that returns the first matching entry. If nothing matches, it returns a
		// fresh entry with id 0 and empty lists.
		for (int i = 0; i < dialogs.Count; i++)
		{
			DialogFinishStruct fStruct = dialogs [i];
			if (fStruct.dialogId.Equals (id))
			{
				return dialogs[i];
			}
		}

		return new DialogFinishStruct(0);
	}

	/*

	INIT DATABASE FROM ASSETS

	*/
	private void InitItemData()
	{
		dialogs = new List<DialogFinishStruct> ();

		TextAsset txt = Resources.Load<TextAsset>("Assets/Database/DialogFinishData");

		dialogs = LoadDataFromJson(txt.text);

		Debug.Log("TOTAL DIALOG FINISH IS " + dialogs.Count);


		int success = 0;
		// Logs each success and failed line of the entry at index 8, so the table must yield at
		// least nine groups for Awake to get past this.
		while(success < dialogs[8].successDialog.Count){
			Debug.Log("Dialog success = " + dialogs[8].successDialog[success]);
			success++;
		}

		int fail = 0;
		while(fail < dialogs[8].failedDialog.Count){
			Debug.Log("Dialog failed = " + dialogs[8].failedDialog[fail]);
			fail++;
		}


	}

	private List<DialogFinishStruct> LoadDataFromJson(string json){

		JsonData myJson = JsonMapper.ToObject(json);

		List<DialogFinishStruct> itemList    = new List<DialogFinishStruct>();

		List<int> npcSuccess 		= new List<int>();
		List<int> npcFailed			= new List<int>();
		List<string> successText 	= new List<string>();
		List<string> failedText		= new List<string>();

		for (int i = 0; i < myJson.Count; i++){

			// Rows are grouped by runs of equal Quest Id. A row is emitted as a group only when
			// the next row's id differs or when it is the final row. For Quest Ids 3,3,4 this
			// gives two entries: entry 3 collects up to two lines per list, and entry 4 gets one.
			// Each group takes its ButtonID from its final row, and a later separate run of 3
			// would add a second entry with that id.
			if (i < myJson.Count - 1 ){
				//AND CHECK THE DIFFERENCE
				if ((int)myJson[i]["Quest Id"] == (int)myJson[i+1]["Quest Id"]){
					// A text of "-" marks an empty slot, and the NPC id for that slot is skipped
					// as well, which keeps the parallel lists aligned.
					if ((string)myJson[i]["Success"] != "-"){
						npcSuccess.Add((int)myJson[i]["NPC ID Success"]);
						successText.Add((string)myJson[i]["Success"]);
					}

					if ((string)myJson[i]["Failed"] != "-"){
						failedText.Add((string)myJson[i]["Failed"]);
						npcFailed.Add((int)myJson[i]["NPC ID Fail"]);
					}
				}else{
					if ((string)myJson[i]["Success"] != "-"){
						npcSuccess.Add((int)myJson[i]["NPC ID Success"]);
						successText.Add((string)myJson[i]["Success"]);
					}

					if ((string)myJson[i]["Failed"] != "-"){
						failedText.Add((string)myJson[i]["Failed"]);
						npcFailed.Add((int)myJson[i]["NPC ID Fail"]);
					}

					DialogFinishStruct dlst = new DialogFinishStruct ((int)myJson[i]["Quest Id"]);
					dlst.successNpcId 	= npcSuccess;
					dlst.successDialog 	= successText;
					dlst.failedNpcId 	= npcFailed;
					dlst.failedDialog 	= failedText;
					dlst.buttonId 		= (int)myJson[i]["ButtonID"];

					itemList.Add(dlst);

					// New lists are needed here because the emitted entry still holds the old
					// ones; reusing them would add the next group's lines to this entry.
					npcSuccess 		= new List<int>();
					npcFailed 		= new List<int>();
					successText 	= new List<string>();
					failedText 		= new List<string>();
				}
			}else{	// THE LAST ITEM


				Debug.Log("Quest id right now is " + (int)myJson[i]["Quest Id"]);


				if ((string)myJson[i]["Success"] != "-"){
					npcSuccess.Add((int)myJson[i]["NPC ID Success"]);
					successText.Add((string)myJson[i]["Success"]);
				}

				if ((string)myJson[i]["Failed"] != "-"){
					failedText.Add((string)myJson[i]["Failed"]);
					npcFailed.Add((int)myJson[i]["NPC ID Fail"]);
				}

				DialogFinishStruct dlst = new DialogFinishStruct ((int)myJson[i]["Quest Id"]);
				dlst.successNpcId 	= npcSuccess;
				dlst.successDialog 	= successText;
				dlst.failedNpcId 	= npcFailed;
				dlst.failedDialog 	= failedText;
				dlst.buttonId 		= (int)myJson[i]["ButtonID"];

				itemList.Add(dlst);

				npcSuccess 		= new List<int>();
				npcFailed 		= new List<int>();
				successText 	= new List<string>();
				failedText 		= new List<string>();
			}
		}

		return itemList;
	}

}
