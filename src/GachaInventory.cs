/*
 * Keeps the player's count of stored common and premium chests as a singleton. It loads both
 * counts from ES2 on Awake and writes both back after every change. Other classes read the counts
 * through the properties and change them through the add and subtract methods.
 */
using UnityEngine;

public class GachaInventory : MonoBehaviour
{
	private static GachaInventory _instance;
	public static GachaInventory Instance
	{
		get {return _instance ;}
	}

	private int qtyCommon;
	private int qtyPremium;

	public bool inTutorial = false;

	void Awake(){
		// Instance is null until this Awake runs, so callers must not use it before then.
		_instance = this;
		InitItemData();
	}

	public int QtyCommon{
		get{return qtyCommon;}
	}
	public int QtyPremium{
		get{return qtyPremium;}
	}

	public void AddCommonGacha(int amount)
	{
		qtyCommon += amount;
		
		SaveData();
	}

	public void AddPremiumGacha(int amount)
	{
		qtyPremium += amount;

		SaveData();
	}

	public void SubstractCommonGacha()
	{
		// This takes one chest with no check for zero, so callers check QtyCommon first.
		qtyCommon -= 1;

		SaveData();
	}

	public void SubstractPremiumGacha()
	{
		qtyPremium -= 1;
		
		SaveData();
	}

	#region SAVE AND LOAD

	private void InitItemData()
	{
		try
		{
			if(ES2.Exists("CommonGachaQuantity"))
			{
				qtyCommon =ES2.Load<int>("CommonGachaQuantity");
			}
			else
			{
				qtyCommon = 0;
			}
			if(ES2.Exists("PremiumGachaQuantity"))
			{
				qtyPremium =ES2.Load<int>("PremiumGachaQuantity");
			}
			else
			{
				qtyPremium = 0;
			}

		}catch{
			Debug.Log("Error loading");
		}
	}

	private void SaveData()
	{
		try{
			ES2.Save(qtyCommon,"CommonGachaQuantity");
			ES2.Save(qtyPremium,"PremiumGachaQuantity");
		}catch{
			Debug.Log("Error saving");
		}
	}

	#endregion
}
