/*
 * Collects the SiteAreaItem children on enable, numbers them from 0 and routes their clicks here.
 * A click on an unlocked site outside a quest stores it as the player's current site, numbered
 * from 1, and moves the cursor to it.
 */
using UnityEngine;
using System.Collections.Generic;

public class SiteItemManager : MonoBehaviour
{
	private List<SiteAreaItem> sites;
	private SiteAreaItem choosenSite;
	private bool inQuest;
	void OnEnable()
	{
		sites = new List<SiteAreaItem>(transform.GetComponentsInChildren<SiteAreaItem>());
		Debug.Log("Total area is "+sites.Count);
		GetButton();
		UnhiglightAllSite();
		// At least one child site is needed; the first one starts with the cursor.
		sites[0].Render(true);
	}

	//Initial Set of all Buttons in side site item.
	private void GetButton()
	{
		for(int i=0;i<sites.Count;i++)
		{
			sites[i].OnClick = HandleOnClickButton;
			sites[i].MyId = i;
		}
	}

	private void HandleOnClickButton(SiteAreaItem site)
	{
		if(site.isLocked || inQuest)
			return;

		Debug.Log("Now selected site "+site.MyId);
		choosenSite = site;
		// Index 0 is stored as site 1, index 2 as site 3.
		PlayerProgressionData.Instance._currentSite = site.MyId+1;
		UnhiglightAllSite();
		
		site.Render(true);
	}

	private void UnhiglightAllSite()
	{
		for(int i=0; i< sites.Count; i++)
		{
			sites[i].Render(false);
		}
	}
	
	public void SetInQuest(bool set)
	{
		inQuest = set;
		Debug.Log("Set in quest to "+set);
	}
}
