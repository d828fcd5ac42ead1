/*
 * Loading-screen panel that shows one mechanic tip picked at random on Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILoadingMechanic : MonoBehaviour 
{
	public Text message;

	// Use this for initialization
	void Start () 
	{
		// Index 0 is skipped; with 5 tips the pick is 1 to 4.
		int random = Random.Range(1, LoadingScreenModel.Instance.mechanicTips.Count); 
		ShowMessage(random);
	}
	
	void ShowMessage(int random)
	{
		LoadingScreenModel.MechanicTips data = LoadingScreenModel.Instance.GetMechanic(random);
		message.text = data.message;
	}
}
