/*
 * A workshop slot that holds one rod taken from the inventory list. Clicks on its image go to the
 * enhance or fusion manager, depending on the workshop's current state. Filling a slot turns off
 * the source item's indicator, and releasing the slot turns it back on.
 */
using UnityEngine;

public class FuseSlot : MonoBehaviour 
{
	public bool isHaveItem;
	public int currentItemIndex;
	
	public RodItem rodImage;
	
	private RodWorkshopItem tempWorkshopItem;

	void OnEnable()
	{
		rodImage.gameObject.SetActive(false);
		// −1 marks an empty slot. Every enable resets the slot, so rods left over from an earlier
		// visit are dropped without restoring their indicators.
		currentItemIndex = -1;
		isHaveItem = false;
		rodImage.OnClick = OnItemPressed;
	}

	void OnDisable()
	{
		
	}

	private void OnItemPressed(RodItem rodItem)
	{
		if(workshopController.Instance._currentState == workshopController.WorkshopState.Enhance)
		{
			// The stored inventory item is passed back, so the manager treats a click on the slot
			// like a click on that rod in the list.
			RodEnhanceManager.Instance.AddItem(tempWorkshopItem);
		}
		else if(workshopController.Instance._currentState == workshopController.WorkshopState.Fuse)
		{
			RodFusionManager.Instance.AddItem(tempWorkshopItem);
		}
	}

	public void SetItem(RodWorkshopItem rodInterface)
	{
		isHaveItem = true;
		tempWorkshopItem = rodInterface;
		tempWorkshopItem.SetIndicatorOff();
		currentItemIndex = rodInterface.currentItemIndex;

		rodImage.name = "Rod" + currentItemIndex;
		Render();
	}

	public void ReleaseItem()
	{
		// Releasing an empty slot does nothing.
		if(isHaveItem)
		{
			tempWorkshopItem.SetIndicatorOn();
			isHaveItem = false;
			currentItemIndex = -1;
			tempWorkshopItem = null;

			Render();
		}
	}

	void Render()
	{
		rodImage.gameObject.SetActive(isHaveItem);
		if(isHaveItem)
		{
			rodImage.ShowItemData();
		}
	}
}
