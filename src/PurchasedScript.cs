/*
 * While enabled, listens to the IAPEventManager events. On a completed purchase it looks up the
 * IAP record by item id and credits its amount as gold for type 2 or pearls for type 1. Any other
 * type credits nothing. Init results and failures are only logged.
 */
using UnityEngine;

public class PurchasedScript : MonoBehaviour 
{

	void OnEnable()
	{
		IAPEventManager.onIAPInitComplete += OnIAPInitComplete;
		IAPEventManager.onIAPPurchaseComplete += OnIAPPurchaseComplete;
		IAPEventManager.onIAPPurchaseFailed += OnIAPPurchaseFailed;
	}

	void OnDisable()
	{
		IAPEventManager.onIAPInitComplete -= OnIAPInitComplete;
		IAPEventManager.onIAPPurchaseComplete -= OnIAPPurchaseComplete;
		IAPEventManager.onIAPPurchaseFailed -= OnIAPPurchaseFailed;
	}

	void OnIAPInitComplete (bool isSuccess)
	{
		Debug.Log("IAP INIT IS COMPLETED " + isSuccess);
	}

	void OnIAPPurchaseComplete (string itemId)
	{
		IAPModel.IAPStructure data = IAPModel.Instance.GetIAPbyPurchased(itemId);
		// For example, a type 2 record with amount 500 adds 500 gold tagged "Buy IAP".
		switch (data.iapType)
		{
			case 2:
				PlayerProgressionData.Instance.AddPlayerGold(data.iapAmount, "Buy IAP");
				break;

			case 1:
				PlayerProgressionData.Instance.AddPlayerPearl(data.iapAmount, "Buy IAP");
				break;
		}
	}

	void OnIAPPurchaseFailed (string itemId)
	{
		IAPModel.IAPStructure data = IAPModel.Instance.GetIAPbyPurchased(itemId);
		Debug.Log("FAILED TO BUY ITEM " + data.iapName);
	}
}
