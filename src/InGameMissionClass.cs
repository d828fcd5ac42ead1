/*
 * Singleton mission label that starts hidden. It is shown or hidden by toggling its renderer, not
 * its GameObject, and UpdateMission refreshes the text.
 */
using UnityEngine;

public class InGameMissionClass : MonoBehaviour {

	public tk2dTextMesh _textMission;
	public int _goal = 2;
	public int _goalCounter = 0;
	private static InGameMissionClass _instance;
	public static InGameMissionClass Instance { get { return _instance; } }
	
	private void Awake ()
	{
		_instance = this;
	}
	
	private void Start ()
	{
		HideMission();
	}
	
	public void ShowMission ()
	{	
		_textMission.GetComponent<Renderer>().enabled = true;	
		
	}

	public void HideMission ()
	{
		_textMission.GetComponent<Renderer>().enabled = false;
	}

	public void UpdateMission (string sText = "")
	{
		// An empty or omitted argument keeps the current text but still commits the mesh.
		if(sText != string.Empty)
		{
			_textMission.text = sText;	
		}
		_textMission.Commit();
	}
	
	private void Update ()
	{
		
	}
}
