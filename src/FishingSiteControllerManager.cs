/*
 * Decides which of six fishing sites in a location can be picked and which one is highlighted.
 * _unlockAreas holds lock covers, where active means locked, and _highLightAreas holds highlights;
 * both are indexed from 0 while site numbers start at 1. With no quest, locks follow how
 * _locationId compares with the player's furthest location and site. With a quest, only the
 * quest's site is opened, highlighted and selected.
 */
using UnityEngine;

public class FishingSiteControllerManager : MonoBehaviour {
	private static FishingSiteControllerManager _instance;
	public static FishingSiteControllerManager Instance{ get{ return _instance; } }
	public GameObject[] _unlockAreas;
	public GameObject[] _highLightAreas;
	public int _locationId=1;

	private void Awake(){
		_instance = this;
	}

	void OnEnable()
	{
		ResetFishingSite();
	}

	private void ResetFishingSite()
	{
		Debug.Log("THIS IS RESET FISHING SITE");
		LockAllArea();
		HideAllHighLight();
		if(QuestGenerator.Instance.CurrentQuest == 0)
		{
			//SELECT SITE ACCORDING TO CURRENT SITE // NO QUEST
			if(_locationId < PlayerProgressionData.Instance.LastLoc)
			{
				// A location before the player's furthest one has all six sites open.
				UnlockAllArea();
			}
			else if(_locationId == PlayerProgressionData.Instance.LastLoc)
			{
				// Example: in the player's furthest location with LastSite 3, indices 0 to 2 open
				// and sites 4 to 6 stay locked.
				for (int i = 0; i < _unlockAreas.Length; i++)
				{
					if(i <= PlayerProgressionData.Instance.LastSite-1)
					{
						UnlockArea(i);
					}
				}
			}
			// Without a quest, the highlight starts on the first site.
			ShowhighLightArea(0);
			Debug.Log("FISHING SITE NO QUEST, LOC = "+_locationId);
		}
		else
		{
			//SELECT SITE ACCORDING TO QUEST SITE // ADA QUEST
			MainQuestModel.MainQuestClass q = MainQuestModel.Instance.GetQuest(QuestGenerator.Instance.CurrentQuest);
			int site = q._fishingSIte;
			// The quest's location replaces whatever location this panel was set to.
			_locationId = q._fishLocation;
			// Quest site numbers start at 1, so site 4 maps to index 3.
			UnlockArea(site-1);
			ShowhighLightArea(site-1);
			Debug.Log("QUEST LOCATION = "+_locationId + " QUEST SITE " + site);
			SelectSite(site);
			
			Debug.Log("FISHING SITE WITH QUEST, LOC = "+_locationId + " , SITE = " + site);
		}
	}

	private void LockAllArea()
	{
		// Both arrays need at least six entries, since these loops use a fixed count.
		for (int i = 0; i < 6; i++)
		{
			_unlockAreas[i].SetActive(true);
		}
	}

	private void UnlockAllArea()
	{
		for (int i = 0; i < 6; i++)
		{
			_unlockAreas[i].SetActive(false);
		}
	}

	private void HideAllHighLight()
	{
		for (int i = 0; i < 6; i++)
		{
			_highLightAreas[i].SetActive(false);
		}
	}

	private void UnlockArea(int id)
	{
		_unlockAreas[id].SetActive(false);
	}

	private void ShowhighLightArea(int id)
	{
		_highLightAreas[id].SetActive(true);
	}

	private void SelectSite(int i)
	{
		Debug.Log("Current Loc = "+PlayerProgressionData.Instance._currentLocation + " , Current Site = "+PlayerProgressionData.Instance._currentSite);
		HideAllHighLight();
		// The highlight appears only when the site's lock cover is currently inactive.
		if(!_unlockAreas[i-1].activeInHierarchy)
		{
			ShowhighLightArea(i-1);
		}
		// Stores the chosen location and site as the player's current ones.
		PlayerProgressionData.Instance.ChangeLocSite(_locationId,i);
		Debug.Log("Current Loc = "+PlayerProgressionData.Instance._currentLocation + " , Current Site = "+PlayerProgressionData.Instance._currentSite);
		AudioManager.PlaySound("sfxConfirm");
	}

	public void ClickSite1()
	{
		// An active cover means the site is locked, so the click is ignored.
		if(_unlockAreas[0].activeSelf)
			return;
		Debug.Log("Site 1 is clicked");
		SelectSite(1);
	}
	public void ClickSite2()
	{
		if(_unlockAreas[1].activeSelf)
			return;
		Debug.Log("Site 2 is clicked");
		SelectSite(2);
	}
	public void ClickSite3()
	{
		if(_unlockAreas[2].activeSelf)
			return;
		Debug.Log("Site 3 is clicked");
		SelectSite(3);
	}
	public void ClickSite4()
	{
		if(_unlockAreas[3].activeSelf)
			return;
		Debug.Log("Site 4 is clicked");
		SelectSite(4);
	}
	public void ClickSite5()
	{
		if(_unlockAreas[4].activeSelf)
			return;
		Debug.Log("Site 5 is clicked");
		SelectSite(5);
	}
	public void ClickSite6()
	{
		if(_unlockAreas[5].activeSelf)
			return;
		Debug.Log("Site 6 is clicked");
		SelectSite(6);
	}

	/// <summary>
	/// LocationController calls this when the shown location changes; it rebuilds locks and the
	/// highlight for that location.
	/// </summary>
	public void SetLocationId(int loc)
	{
		_locationId = loc;
		ResetFishingSite();
	}
}
