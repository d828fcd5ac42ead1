/*
 * Builds the scrollable list of fish entries and keeps the clicked entry selected. CreateItems
 * recycles the old entries, spawns one pooled entry per fish and routes each entry's click to
 * HandleonClickItemEvent. That handler clears every selection flag, marks the clicked entry, fills
 * the shared details panel and redraws all entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class EncyclopediaItemManager : MonoBehaviour
{
	public Transform itemsParent;
	public EncycloItem encyclo;
	public EncyclopediDetails details;
	private List<EncycloItem> items;
	private int count;
	void OnEnable()
	{
		if(items != null && items.Count > 0)
		{
			// Reopening the panel reselects the first entry, so the details panel matches the list
			// again. Before CreateItems has built any entries, this does nothing.
			HandleonClickItemEvent(items[0]);
		}
	}
	
	void OnDisable()
	{
	}

	public void CreateItems(List<FishModel.FishSubStructure> fishes)
	{
		// Returns the previous entries to the pool before the list is rebuilt, so each call starts
		// from an empty parent.
		DestroyItems();
		Debug.Log("Created new pool items");
		ObjectPoolExtensions.CreatePool<EncycloItem>(encyclo);
		items = new List<EncycloItem>();
		this.count = fishes.Count;

		for(int i=0; i<count; i++)
		{
			items.Add(ObjectPoolExtensions.Spawn<EncycloItem>(encyclo,new Vector3(0,0,0)));
			// Each entry is named fishId-fishSubId, for example fish 3 sub 2 becomes 3-2.
			items[i].name = fishes[i].fishId +"-"+ fishes[i].fishSubId;
			items[i].transform.SetParent(itemsParent);
			items[i].transform.localScale = new Vector3(1,1,1);
			// Keeps the spawned x and y but forces z to 0 once the entry is under the new parent.
			items[i].transform.localPosition = new Vector3(items[i].transform.localPosition.x,items[i].transform.localPosition.y,0);
			items[i].SetName();
			items[i].SetColor(i);
			items[i].OnClick += HandleonClickItemEvent;
		}
		
		// Selects the first entry right away; an empty fish list has no entry to select.
		if(items.Count > 0)
			items[0].OnClick(items[0].GetComponent<EncycloItem>());

		// Content height grows by 37 per entry at a fixed width of 300. For example, 12 fishes
		// give a height of 444.
		int s = count * 37;
		itemsParent.GetComponent<RectTransform>().sizeDelta = new Vector2(300,s);
		Debug.Log("When created item encylopedia count "+items.Count);
	}
	
	void OnPopUpShow (tk2dUIItem item)
	{
	}

	private void DestroyItems()
	{
		if(items == null)
			return;
		
		for(int i=0; i<items.Count; i++)
		{
			ObjectPoolExtensions.Recycle<EncycloItem>(items[i]);
		}
	}

	private void HandleonClickItemEvent(EncycloItem encyItem)
	{
		UnHighlightAllItems();
		encyItem.isSelected = true;
		// The details panel receives the entry's fish, its unlocked flag and its best recorded
		// weight.
		details.ShowDetails(encyItem.GetFish(),encyItem.isUnlocked,encyItem.maxWeight);
		AudioManager.PlaySound("sfxSelectionOk");
		Render();
	}

	private void UnHighlightAllItems()
	{
		for(int i=0; i<items.Count; i++)
		{
			items[i].isSelected = false;
		}
	}

	private void Render()
	{
		Debug.Log("Rendering all ency items count "+items.Count);
		for(int i=0; i<items.Count; i++)
		{
			items[i].Render();
		}
	}
}
