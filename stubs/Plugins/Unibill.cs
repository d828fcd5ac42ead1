// Stand-in for Unibill (Outlinegames' in-app purchase library), written from what UnibillService.cs calls;
// not the library's code. There is no store here: Initialise lists the products of the game's IAP table
// (Resources "Assets/Database/IAPData") and reports the biller ready; every purchase then fails as unpaid
// and nothing is credited. Only a test may let one purchase through, with CompleteNextPurchaseForTest.
using System;
using System.Collections.Generic;
using System.Globalization;
using LitJson;
using UnityEngine;

public enum UnibillState
{
	SUCCESS,
	SUCCESS_WITH_ERRORS,
	CRITICAL_ERROR,
}

public class PurchasableItem
{
	/// <summary>The store's product id (the table's "ItemPurchaseId").</summary>
	public string Id { get; private set; }
	/// <summary>The price as the store shows it, e.g. "$0.99".</summary>
	public string localizedPriceString { get; private set; }

	internal PurchasableItem(string id, string localizedPrice)
	{
		Id = id;
		localizedPriceString = localizedPrice;
	}

	public override string ToString() { return Id; }
}

namespace Unibill
{
	public class PurchaseEvent
	{
		public PurchasableItem PurchasedItem { get; private set; }
		internal PurchaseEvent(PurchasableItem item) { PurchasedItem = item; }
	}

	public class PurchaseFailedEvent
	{
		public PurchasableItem PurchasedItem { get; private set; }
		public string Reason { get; private set; }
		internal PurchaseFailedEvent(PurchasableItem item, string reason) { PurchasedItem = item; Reason = reason; }
	}
}

public static class Unibiller
{
	/// <summary>The reason every purchase fails with.</summary>
	public const string UnpaidReason = "unpaid: billing is not available here";
	const string TablePath = "Assets/Database/IAPData";

	/// <summary>One purchase asked for, as the host and tests can read it.</summary>
	public sealed class PurchaseAttempt
	{
		public string ItemId;
		public bool Succeeded;
		/// <summary>Why it failed; null when it succeeded.</summary>
		public string Reason;
		public override string ToString() { return ItemId + (Succeeded ? ": completed" : ": failed (" + Reason + ")"); }
	}

	static PurchasableItem[] _items = new PurchasableItem[0];
	static bool _initialised;
	static bool _completeNext;
	static readonly List<PurchaseAttempt> _attempts = new List<PurchaseAttempt>();

	public static event Action<UnibillState> onBillerReady;
	public static event Action<Unibill.PurchaseEvent> onPurchaseCompleteEvent;
	public static event Action<Unibill.PurchaseFailedEvent> onPurchaseFailed;

	/// <summary>The products listed by the last Initialise (none before it).</summary>
	public static PurchasableItem[] AllPurchasableItems { get { return (PurchasableItem[])_items.Clone(); } }
	/// <summary>Every purchase asked for, oldest first.</summary>
	public static IReadOnlyList<PurchaseAttempt> PurchaseAttempts { get { return _attempts; } }

	/// <summary>Lists the products of the IAP table and raises onBillerReady: SUCCESS (none listed if there is no
	/// table), SUCCESS_WITH_ERRORS if some rows lack an id, CRITICAL_ERROR if the table cannot be read.</summary>
	public static void Initialise()
	{
		UnibillState state = UnibillState.SUCCESS;
		List<PurchasableItem> items = new List<PurchasableItem>();
		TextAsset table = Resources.Load<TextAsset>(TablePath);
		if (table != null)
		{
			try
			{
				JsonData rows = JsonMapper.ToObject(table.text);
				for (int i = 0; i < rows.Count; i++)
				{
					JsonData row = rows[i];
					string id = Field(row, "ItemPurchaseId");
					if (string.IsNullOrEmpty(id) || items.Exists(p => p.Id == id))
					{
						Debug.LogWarning("Unibill: product row " + i + " has no usable ItemPurchaseId");
						state = UnibillState.SUCCESS_WITH_ERRORS;
						continue;
					}
					items.Add(new PurchasableItem(id, PriceString(Field(row, "Price"))));
				}
			}
			catch (Exception e) when (e is JsonException || e is InvalidOperationException || e is FormatException)
			{
				Debug.LogWarning("Unibill: the product table cannot be read: " + e.Message);
				items.Clear();
				state = UnibillState.CRITICAL_ERROR;
			}
		}
		_items = items.ToArray();
		_initialised = state != UnibillState.CRITICAL_ERROR;
		onBillerReady?.Invoke(state);
	}

	static string Field(JsonData row, string name)
	{
		if (!row.IsObject || !row.ContainsKey(name)) return null;
		JsonData v = row[name];
		if (v == null) return null;
		if (v.IsString) return (string)v;
		if (v.IsInt) return ((int)v).ToString(CultureInfo.InvariantCulture);
		if (v.IsLong) return ((long)v).ToString(CultureInfo.InvariantCulture);
		if (v.IsDouble) return ((double)v).ToString("R", CultureInfo.InvariantCulture);
		return null;
	}

	static string PriceString(string price)
	{
		if (price == null || !decimal.TryParse(price, NumberStyles.Float, CultureInfo.InvariantCulture, out decimal value)) return "";
		return "$" + value.ToString("0.00", CultureInfo.InvariantCulture);
	}

	/// <summary>Asks the store for a purchase. There is no store, so it fails (onPurchaseFailed, nothing
	/// credited) unless a test armed it with CompleteNextPurchaseForTest.</summary>
	public static void initiatePurchase(PurchasableItem item, string developerPayload = "")
	{
		if (item == null) throw new ArgumentNullException(nameof(item));
		string reason = null;
		if (!_initialised) reason = "the biller is not initialised";
		else if (Array.IndexOf(_items, item) < 0) reason = "unknown product " + item.Id;
		else if (!_completeNext) reason = UnpaidReason;
		if (reason == null)
		{
			_completeNext = false;
			_attempts.Add(new PurchaseAttempt { ItemId = item.Id, Succeeded = true });
			onPurchaseCompleteEvent?.Invoke(new Unibill.PurchaseEvent(item));
		}
		else
		{
			_attempts.Add(new PurchaseAttempt { ItemId = item.Id, Succeeded = false, Reason = reason });
			onPurchaseFailed?.Invoke(new Unibill.PurchaseFailedEvent(item, reason));
		}
	}

	/// <summary>TEST ONLY: lets exactly the next purchase of a listed product complete (onPurchaseCompleteEvent)
	/// instead of failing. Nothing in the stand-ins, the game or the host calls this; only a test's own code.</summary>
	public static void CompleteNextPurchaseForTest() { _completeNext = true; }

	/// <summary>Host/tests: forgets the products, the attempts and an armed purchase (events stay subscribed).</summary>
	public static void Reset()
	{
		_items = new PurchasableItem[0];
		_initialised = false;
		_completeNext = false;
		_attempts.Clear();
	}
}
