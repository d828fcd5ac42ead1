/*
 * Chooses one of the listed loading screen objects at random and makes it the only active one.
 */
using UnityEngine;
using System.Collections.Generic;

public class UILoadingScreen : MonoBehaviour 
{

	public List<GameObject> loadingScreen;

	public void ShowLoadingScene()
	{
		int random = Random.Range(0, loadingScreen.Count);
		ShowScreen(random);
	}

	void ShowScreen(int num)
	{
		Debug.Log("Now showing screen num " + num + ", " + loadingScreen[num].name);
		// All screens are hidden before the chosen one is activated, so exactly one stays visible.
		// An empty list makes the index lookup throw.
		UnactivateAllScreen();
		loadingScreen[num].SetActive(true);
	}

	void UnactivateAllScreen()
	{
		for(int i = 0;i < loadingScreen.Count; i++)
		{
			loadingScreen[i].SetActive(false);
		}
	}
}
