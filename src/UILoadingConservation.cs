/*
 * Loading-screen panel that shows one conservation message picked at random on Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILoadingConservation : MonoBehaviour 
{

	public Text message;

	// Use this for initialization
	void Start () 
	{
		// The range starts at 1 and excludes Count, so index 0 is never chosen. With 5 messages
		// the pick is 1 to 4.
		int randomMessage = Random.Range(1, LoadingScreenModel.Instance.conservationMsg.Count);
		ShowMessage(randomMessage);
	}

	void ShowMessage(int random)
	{
		LoadingScreenModel.ConservationMsg data = LoadingScreenModel.Instance.GetConservation(random);
		message.text = data.message;
		Debug.Log("Showing message conservation " + data.message);
	}
}
