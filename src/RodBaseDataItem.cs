/*
 * Caches one inventory rod's level and experience figures for the enhance screen and writes added
 * experience back to InventoryRodData. The cached values reflect the last RefreshStats call.
 */
using UnityEngine;

public class RodBaseDataItem : MonoBehaviour 
{
	private bool isPromotable;
	private int allowedLevel;
	private float allowedExp;

	private int baseLevel;
	private int maxLevel;
	private char rodClass;
	
	private int currentLevel;
	private float currentEXP;
	private float expPerLevel;

	private InventoryRodData.InventoryRod rodData;

	void Start () 
	{
	}

	public void RefreshStats(int index)
	{
		// The order matters. The rod class is needed for BaseLevel, baseLevel for MaxLevel,
		// maxLevel for AllowedLevel, allowedLevel for AllowedEXP, and currentEXP with allowedExp
		// for IsPromotable. Reordering would read default zeros.
		rodData = GetRodData(index);
		currentLevel = CurrentLevel();
		currentEXP = CurrentEXP(index);
		expPerLevel = EXPperLevel(index);
		rodClass = RodClass();
		baseLevel = BaseLevel();
		maxLevel = MaxLevel();
		allowedLevel = AllowedLevel();
		allowedExp = AllowedEXP();
		isPromotable = IsPromotable();
	}

	public bool GetIsPromotable()
	{
		return isPromotable;
	}

	public char GetRodClass()
	{
		return rodClass;
	}

	private RodItem GetRodItem()
	{
		return this.GetComponent<RodItem>();	
	}

	private InventoryRodData.InventoryRod GetRodData(int index)
	{
		return InventoryRodData.Instance.GetInventoryRod(index);
	}

	public string RodName()
	{
		return rodData.rodId;
	}

	private int CurrentLevel()
	{
		return rodData.level;
	}

	private float CurrentEXP(int index)
	{
		float exp = InventoryRodData.Instance.GetTotalCurrentEXP(index);
		return exp;
	}

	private float EXPperLevel(int index)
	{
		float exp = InventoryRodData.Instance.GetExpByLevel(index);
		return exp;
	}

	public float GetExp()
	{
		return expPerLevel;
	}

	private int AllowedLevel()
	{
		return maxLevel;
	}

	private float AllowedEXP()
	{
		return RodModel.Instance.GetRodLevelData(rodData.rodId, allowedLevel).totalToNext;
	}

	public float TotalExp()
	{
		return RodModel.Instance.GetRodLevelData(rodData.rodId, rodData.level).exp;
	}

	private int BaseLevel()
	{
		return RodModel.Instance.GetRodClassData(rodClass).minLevel;
	}

	private int MaxLevel()
	{
		// Eight levels above the class's minimum level. For example, minLevel 1 gives a cap of 9.
		return baseLevel + 8;
	}

	private char RodClass()
	{
		return RodModel.Instance.GetRodData(rodData.rodId).rodClass;
	}

	private bool IsPromotable()
	{
		bool isPromotable;
		// A rod counts as promotable at 99.5% of the cap's experience. With allowedExp 1000 that
		// takes 995 or more.
		if(currentEXP >= 0.995f*allowedExp)
		{
			isPromotable = true;
		}
		else
		{
			isPromotable = false;
		}
		return isPromotable;
	}

	private float GetEXPValue(float exp)
	{
		float result = 0;

		// The total is clamped to 0..allowedExp. For example, 900 + 300 with a cap of 1000 stores
		// 1000.
		result = Mathf.Clamp(currentEXP + exp, 0, allowedExp);

		return result;
	}

	public void AddExp(float exp)
	{
		Debug.Log("EXP before adding " + currentEXP + " percent " + rodData.percentExp + " allowed level " + allowedLevel + "allowed exp " + allowedExp);
		float resultExp = GetEXPValue(exp);
		Debug.Log("EXP after adding " + resultExp);
		// The clamped total is stored by rodId and inventId, the level is derived from it, and the
		// result is saved to storage. The cached fields here stay unchanged until RefreshStats
		// runs again.
		InventoryRodData.Instance.SetLevelbyEXP(rodData.rodId, 
												rodData.inventId, 
												resultExp);				
		InventoryRodData.InventoryRod getData = InventoryRodData.Instance.GetInventoryRod(rodData.inventId);
		Debug.Log("Level = " + getData.level + 
				  " EXP = " + getData.percentExp + 
				  " ADD EXP = " + exp);
		InventoryRodData.Instance.SaveData();
		Debug.Log("SAVING THIS FROM ROD BASE DATA ITEM IN LEVEL UP OCEAN");
	}

	public float GetExpNext()
	{
		// Experience still needed: the current level's totalToNext minus the cached total.
		return (RodModel.Instance.GetRodLevelData(rodData.rodId, this.currentLevel).totalToNext - this.currentEXP);
	}
}
