/*
 * Runs the rod enhance screen as a singleton. Clicks routed from slots and the inventory go to
 * AddItem. The first rod picked becomes the base, and further unequipped rods toggle in and out of
 * the sacrifice slots, each change updating the predicted level. Fusing adds the sacrifices'
 * summed enhanceExp to the base through RodBaseDataItem, deletes the sacrifice rods, realigns
 * inventory ids and plays the enhance animation. Once the animation ends, a base rod that has
 * reached its cap is released.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class RodEnhanceManager : MonoBehaviour 
{
	public FuseSlot BaseRod;
	public List<FuseSlot> SacrificeRods;
	public RodBaseDataItem rodBaseData;
	public RodLevelAnimation rodAnim;
	public RodsInventoryShow rodInventShow;
	public PopUpWorkshop popUp;

	private Animator animator;

	public Text currentExp;

	public int startExp;
	public int startLeftExp;

	private static RodEnhanceManager _instance;
	public static RodEnhanceManager Instance
	{
		get
		{
			return _instance;
		}
	}

	void Awake()
	{
		// The last RodEnhanceManager to wake becomes the Instance used by FuseSlot.
		_instance = this;
		animator = GetComponent<Animator>();
	}

	void OnEnable()
	{
		popUp.gameObject.SetActive(false);
		currentExp.text = string.Empty;
	}

	public void TurnOffTutorial()
	{
	}

	void OnDisable()
	{
		
	}

	public void AddItem(RodWorkshopItem rodInterface)
	{
		if(rodInterface == null)
			return;

		// Clicking the current base again clears the base and all sacrifices. With no base, the
		// click picks one. Any other rod goes to the sacrifice slots unless it is equipped.
		if(BaseRod.isHaveItem &&
			BaseRod.currentItemIndex == rodInterface.currentItemIndex)
		{
			ReleaseBaseRod();
		}
		else if(!BaseRod.isHaveItem)
		{
			AddBaseRod(rodInterface);
		}
		else
		{
			if(rodInterface.currentItemIndex != BaseRod.currentItemIndex)
			{
				if(rodInterface.GetComponent<RodItem>().isEquipped == true)
				{
					AudioManager.PlaySound("sfxCancel");
					Debug.Log("Clicked equipped rod");
					rodInventShow.ShowPopUp();
				}
				else
				{
					AddItemForEnhance(rodInterface);
				}
			}
		}
	}

	private void SetRankUpEffect(bool set)
	{
	}

	private void AddBaseRod(RodWorkshopItem rodInterface)
	{
		Debug.Log("Set base rod with " + rodInterface.currentItemIndex);
		BaseRod.SetItem(rodInterface);
		rodBaseData.RefreshStats(rodInterface.currentItemIndex);
		rodAnim.SetBaseRod(rodInterface.currentItemIndex);
		AudioManager.PlaySound("sfxSelectionOk");
		// Both values are truncated to int. The label shows the per-level experience over the
		// current level's experience figure.
		startExp = (int) rodBaseData.GetExp();
		startLeftExp = (int) rodBaseData.GetExpNext();
		currentExp.text = ((int) rodBaseData.GetExp()).ToString() + "/" + rodBaseData.TotalExp().ToString();
	}

	private void ShowBaseRodStats()
	{
		
	}

	public void SetBaseRod(RodWorkshopItem rodInterface)
	{
		BaseRod.SetItem(rodInterface);
		rodBaseData.RefreshStats(rodInterface.currentItemIndex);
		AddBaseRod(rodInterface);
	}

	public void AddItemForEnhance(RodWorkshopItem rodInterface)
	{
		Debug.Log("Add to sacrifice slot, index " + rodInterface.currentItemIndex);
		// The first pass removes a rod that is already in a sacrifice slot, so clicking it twice
		// toggles it. The second pass puts it in the first free slot. When every slot is full the
		// click is ignored.
		for(int i = 0; i < SacrificeRods.Count; i++)
		{
			if(rodInterface.currentItemIndex == BaseRod.currentItemIndex)
			{
				Debug.Log("Same with base");
				return;
			}

			if(rodInterface.currentItemIndex == SacrificeRods[i].currentItemIndex)
			{
				SacrificeRods[i].ReleaseItem();
				AudioManager.PlaySound("sfxSelectionOk");
				CalculateExp();
				return;
			}
		}
		for(int i = 0; i < SacrificeRods.Count; i++)
		{
			if(!SacrificeRods[i].isHaveItem)
			{
				SacrificeRods[i].SetItem(rodInterface);
				CalculateExp();
				return;
			}
		}
	}

	public void ReleaseBaseRod()
	{
		Debug.Log("Release base rod");
		BaseRod.ReleaseItem();
		ReleaseSacrifice();
		RefreshItemInventory();
		rodAnim.Refresh();
		
		currentExp.text = string.Empty;
	}

	public void ReleaseSacrifice()
	{
		for(int i = 0; i < SacrificeRods.Count; i++)
		{
			SacrificeRods[i].ReleaseItem();
		}
		// Recalculating after the slots are emptied resets the predicted level to 0.
		CalculateExp();
	}

	public void OnButtonFusePressed()
	{		
		List<int> sacrificeItems = new List<int>();

		float addExp = 0;

		if(BaseRod.isHaveItem)
		{
			AudioManager.PlaySound("sfxPurchase");
			for(int i = 0; i < SacrificeRods.Count; i++)
			{
				if(SacrificeRods[i].isHaveItem)
				{
					addExp = AddEXP(addExp, i);
					sacrificeItems.Add(SacrificeRods[i].currentItemIndex);
				}	
			}

			// A fuse with no sacrifices changes nothing and only shows the popup.
			if(sacrificeItems.Count <= 0)
			{
				popUp.SetText("You can't enhance without sacrificing a rod");
				popUp.gameObject.SetActive(true);
				return;
			}
			Debug.Log("Add exp to base rod " + addExp);
			rodBaseData.AddExp(addExp);
			rodAnim.Animate(addExp);
			
			// The slots are released before the rods are deleted, so their indicators are restored
			// while the items still exist.
			ReleaseSacrifice();
			DeleteRods(sacrificeItems);
			// Removing rods shifts inventory ids, so they are reset right after the delete, and the
			// base slot takes its rod's new id.
			InventoryRodData.InventoryRod baseItem = InventoryRodData.Instance.GetInventoryRod(BaseRod.currentItemIndex);
			InventoryRodData.Instance.ResetInventId();
			BaseRod.currentItemIndex = baseItem.inventId;
			animator.Play("UI_Enhanced_Animation");
			AudioManager.PlaySound("sfxConfirmation");
			AudioManager.PlaySound("sfxEnhanceFuse");

			AnalyticsEventManager.Instance.SendAnalytics("Enhance_Rod", new Dictionary<string, object>()
			{
				{"Base Rod ", "Rod" + rodBaseData.RodName()},
			});
		}
		else
		{
			popUp.SetText("You can't enhance without input base rod and sacrifices rods");
			popUp.gameObject.SetActive(true);
		}
	}

	public void AfterAnimation()
	{
		rodAnim.BeginAnimation();
	}

	private void CalculateExp()
	{
		float currentExp = 0;
		// Example: sacrifices with enhanceExp 50 and 120 give 170, which becomes the predicted
		// level for the base rod.
		for(int i = 0; i < SacrificeRods.Count; i++)
		{
			if(SacrificeRods[i].isHaveItem)
			{
				currentExp = AddEXP(currentExp, i);
			}
		}

		int getLevel = InventoryRodData.Instance.GetLevelByExp(BaseRod.currentItemIndex, currentExp);

		for(int i = 0; i < SacrificeRods.Count; i++)
		{
			if(SacrificeRods[i].isHaveItem)
			{
				rodAnim.SetPredictedLevel(getLevel);
				return;
			}
		}
		// With no sacrifices the prediction is 0 and not the level computed from zero experience.
		rodAnim.SetPredictedLevel(0);
	}

	private void DeleteRods(List<int> sacrificeItems)
	{
		for(int i = 0; i < sacrificeItems.Count; i++)
		{
			InventoryRodData.Instance.RemoveData(sacrificeItems[i]);
		}
	}

	private float AddEXP(float exp, int index)
	{
		// Each sacrifice adds its model's fixed enhanceExp, whatever that rod's own level is.
		InventoryRodData.InventoryRod getEXP = InventoryRodData.Instance.GetInventoryRod(SacrificeRods[index].currentItemIndex);
		RodModel.RodStructure rodStruct = RodModel.Instance.GetRodData(getEXP.rodId);

		return exp + rodStruct.enhanceExp;
	}

	public void RefreshItemInventory()
	{
		rodInventShow.RefreshList(BaseRod.currentItemIndex);
	}

	public void CompletedAnimation()
	{
		// Only a rod that has reached its cap leaves the base slot. Other rods stay selected for
		// another round.
		if(rodBaseData.GetIsPromotable())
		{
			ReleaseBaseRod();
		}
	}
}
