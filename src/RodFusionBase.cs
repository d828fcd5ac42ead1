/*
 * Caches a fusion rod's class and fusion settings from RodModel and rolls the id of the rod that
 * fusion produces. RefreshStats must run before FusionProgress, which reads fusionItem and
 * fusionPercent.
 */
using UnityEngine;

public class RodFusionBase : MonoBehaviour 
{
	private char rodClass;

	private InventoryRodData.InventoryRod rodData;
	private RodModel.RodStructure rodStats;
	private string fusionItem;
	private float fusionPercent;
	private string rodFusionId;
	
	public void RefreshStats(int index)
	{
		rodData = GetRodData(index);
		rodStats = GetRodStats();

		rodClass = RodClass();
		fusionItem = GetFusionItem();
		fusionPercent = GetFusionPercent();
		Debug.Log("This is rod " + rodData.rodId);
	}

	public char GetRodClass()
	{
		return rodClass;
	}

	private InventoryRodData.InventoryRod GetRodData(int index)
	{
		return InventoryRodData.Instance.GetInventoryRod(index);
	}

	private RodModel.RodStructure GetRodStats()
	{
		return RodModel.Instance.GetRodData(rodData.rodId);
	}

	private char RodClass()
	{
		return rodStats.rodClass;
	}

	private string GetFusionItem()
	{
		return rodStats.fusionItem;
	}

	private float GetFusionPercent()
	{
		return rodStats.fusionPercent;
	}

	public void FusionProgress()
	{
		// With int arguments Random.Range excludes the upper bound, so the roll is a whole number
		// from 0 to 99.
		float rateCal = Random.Range(0, 100);
		Debug.Log("Random number is " + rateCal);
		// fusionPercent only selects the mode here. Its size does not change the odds.
		if(fusionPercent != 0)
		{
			HalfRandomFusion(rateCal);
		}
		else
		{
			FullRandomFusion(rateCal);
		}
		Debug.Log("You got random rod " + rodFusionId);
	}

	public string FusionId()
	{
		return rodFusionId;
	}

	private void HalfRandomFusion(float num)
	{
		// Rolls 0–49, which is half the outcomes, give the fixed fusionItem.
		if(num < 50)
		{
			rodFusionId = fusionItem;
		}
		else
		{
			char resultClass = fusionItem[0];
			int totalItemClass = RodModel.Instance.GetRodClassData(resultClass).totalItem;
			// The id is the first character of fusionItem followed by a number from 1 to totalItem
			// − 1. The int Range excludes its upper bound, so totalItem 5 yields 1–4.
			rodFusionId = fusionItem[0] + Random.Range(1, totalItemClass).ToString();
		}
	}

	private void FullRandomFusion(float num)
	{
		int totalItemClass = RodModel.Instance.GetRodClassData(fusionItem[0]).totalItem;
		// The whole fusionItem string gets the number appended, not only its first character as in
		// HalfRandomFusion.
		rodFusionId = fusionItem + Random.Range(1, totalItemClass);
	}
}
