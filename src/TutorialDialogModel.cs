/*
 * Declares the tutorial dialog record and a static Instance accessor over a public items list of
 * those records.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class TutorialDialogModel : MonoBehaviour {

	private static TutorialDialogModel _instance;
	public List<TutorialDialog> items;

	public struct TutorialDialog{
		public int stateId;
		public string npc;
		public int diaId;
		public string dialog;
		
		/// <summary>
		/// Only stateId is set; the other fields start empty or 0.
		/// </summary>
		public TutorialDialog(int id){
			stateId = id;
			npc = string.Empty;
			diaId = 0;
			dialog = string.Empty;
		}
	}
	
	public static TutorialDialogModel Instance
	{
		get{ return _instance; }
	}
}
