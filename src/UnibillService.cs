/*
 * Wraps the Unibill biller. Enabling subscribes to the ready, purchase-complete and
 * purchase-failed events, clears the ready flag and initialises the biller. OnBillerReady marks
 * readiness for the success states and reports it through IAPEventManager. Purchase refuses to run
 * until ready or while another purchase is pending. Otherwise it marks a purchase in process and
 * starts buying the item with the matching Id. Completion or failure clears that mark and forwards
 * the item id. The first completed purchase also sends analytics.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UnibillService : MonoBehaviour
{

	public static UnibillService _instance;

	/// <summary>
	/// Each read destroys every UnibillService object except _instance when more than one exists.
	/// Awake assigns _instance unconditionally, so the most recently awakened object is the one
	/// kept.
	/// </summary>
	public static UnibillService Instance
	{
		get
		{
			var other = FindObjectsOfType<UnibillService>();
			if (other.Length > 1)
			{
				for (int i = 0; i < other.Length; i++)
				{
					if (other[i] != _instance)
					{
						Destroy(other[i].gameObject);
					}
				}
			}

			return _instance;
		}
	}
	public bool isBillerReady { get; private set; }

	/// <summary>
	/// Set true by Purchase and cleared by the complete or failed callback, allowing one
	/// transaction at a time.
	/// </summary>
	public bool isIAPinProcess { get; private set; }

	public event IAPEventManager.IAPInitCompleteHandler onInitComplete;

	void Awake()
	{
		_instance = this;
		Debug.Log("Awaking unibill service");
		DontDestroyOnLoad(this);
	}

	// Use this for initialization
	void OnEnable()
	{
		Unibiller.onBillerReady += OnBillerReady;


		Unibiller.onPurchaseCompleteEvent += OnUnibillPurchaseComplete;
		Unibiller.onPurchaseFailed += OnUnibillPurchaseFailed;

		isBillerReady = false;

		Unibiller.Initialise();
	}

	void Start()
	{

	}

	void OnDisable()
	{
		Unibiller.onBillerReady -= OnBillerReady;

		Unibiller.onPurchaseCompleteEvent -= OnUnibillPurchaseComplete;
		Unibiller.onPurchaseFailed -= OnUnibillPurchaseFailed;
	}

	public void Purchase(string itemId)
	{
		if (!isBillerReady)
		{
			Debug.Log("[UNIBILL] : BILLER IS NOT READY");
			return;
		}

		if (isIAPinProcess)
		{
			Debug.Log("[UNIBILL] : BILLER IN PROCESS, CANNOT DO TRANSACTION");
			return;
		}

		Debug.Log("Processing transaction");

		isIAPinProcess = true;
		PurchasableItem item = GetPurchasableItem(itemId);
		Unibiller.initiatePurchase(item, string.Empty);
	}

	PurchasableItem GetPurchasableItem(string itemId)
	{
		List<PurchasableItem> list = Unibiller.AllPurchasableItems.ToList();
		// Single requires exactly one item with this Id; no match or several matches throw
		// InvalidOperationException.
		PurchasableItem item = list.Single(candidate => candidate.Id.Equals(itemId));
		return item;
	}

	public string GetLocalizedPrice(string itemId)
	{
		PurchasableItem product = GetPurchasableItem(itemId);
		return product.localizedPriceString;
	}

	string GetItemID(PurchasableItem item)
	{
		return item.Id;
	}

	void OnBillerReady(UnibillState state)
	{
		Debug.Log("UNIBILL INIT COMPLETED");
		// States other than the three listed leave isBillerReady as it was, which is false after
		// OnEnable.
		switch (state)
		{
			case UnibillState.SUCCESS:
			case UnibillState.SUCCESS_WITH_ERRORS:
				Debug.Log("BILLER IS READY");
				isBillerReady = true;
				break;
			case UnibillState.CRITICAL_ERROR:
				Debug.Log("CRITICAL ERROR, BILLER IS NOT READY");
				isBillerReady = false;
				break;
		}
		IAPEventManager.IAPInitCompleteMethod(isBillerReady);
	}

	void OnUnibillPurchaseComplete(Unibill.PurchaseEvent purchaseEvent)
	{
		// The flag is cleared before listeners run, so a handler can start another purchase right
		// away.
		isIAPinProcess = false;
		IAPEventManager.IAPPurchaseCompleteMethod(GetItemID(purchaseEvent.PurchasedItem));

		Debug.Log("On purchase complete " + GetItemID(purchaseEvent.PurchasedItem));

		// First_Time_IAP is sent only while FirstIAP is false, after which SetFirstIAP is called.
		if(!PlayerProgressionData.Instance.FirstIAP)
		{
			// Send analytics to give info purchase
			AnalyticsEventManager.Instance.SendAnalytics("First_Time_IAP", 
			 new System.Collections.Generic.Dictionary<string, object>{
				{"Total_play_time", PlayerProgressionData.Instance.MinutesPlaying},
				{"Quest_progress", QuestGenerator.Instance._lastQuestSelect.ToString()},
				{"IAP_Type", GetItemID(purchaseEvent.PurchasedItem)}});

			PlayerProgressionData.Instance.SetFirstIAP();
		}
	}

	void OnUnibillPurchaseFailed(Unibill.PurchaseFailedEvent purchaseEvent)
	{
		isIAPinProcess = false;
		Debug.Log("Purchase failed because " + purchaseEvent.Reason);
		IAPEventManager.IAPPurchaseFailedMethod(GetItemID(purchaseEvent.PurchasedItem));
	}

}
