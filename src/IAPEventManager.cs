/*
 * Static relay for in-app purchase results. UnibillService calls the three raise methods, and
 * subscribers such as PurchasedScript receive the item id or the init success flag. Each raise
 * method invokes its event only when at least one handler is attached, so firing with no listeners
 * does nothing.
 */
using UnityEngine;

public class IAPEventManager 
{
	public delegate void IAPPurchaseCompleteHandler(string itemId);
	public static event IAPPurchaseCompleteHandler onIAPPurchaseComplete;

	public delegate void IAPPurchaseFailedHandler(string itemId);
	public static event IAPPurchaseFailedHandler onIAPPurchaseFailed;

	public delegate void IAPInitCompleteHandler(bool isSuccess);
	public static event IAPInitCompleteHandler onIAPInitComplete;

	public static void IAPPurchaseCompleteMethod(string itemId)
	{
		if (onIAPPurchaseComplete != null)
		{
			onIAPPurchaseComplete(itemId);
		}
	}

	public static void IAPPurchaseFailedMethod(string itemId)
	{
		if (onIAPPurchaseFailed != null)
		{
			onIAPPurchaseFailed(itemId);
		}
	}

	public static void IAPInitCompleteMethod(bool isSuccess)
	{
		if (onIAPInitComplete != null)
		{
			onIAPInitComplete(isSuccess);
		}
	}
}
