// Stand-in for the Unibill billing plug-in and the app stores behind it (not to be had here).
// Initialise reads the game's inventory resource; every purchase answers unpaid (onPurchaseFailed).
// Only a test's own call to AnswerPaidInTests makes it answer paid.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Unibill;
using UnityEngine;

public enum UnibillState { SUCCESS }

public class PurchasableItem
{
	public string Id { get; set; }
	public string name { get; set; }
}

public static class Unibiller
{
	public static event Action<UnibillState> onBillerReady;
	// This store neither restores transactions nor defers purchases: those handlers are not kept.
	public static event Action<bool> onTransactionsRestored { add { } remove { } }
	public static event Action<PurchaseFailedEvent> onPurchaseFailed;
	public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
	public static event Action<PurchasableItem> onPurchaseDeferred { add { } remove { } }

	static List<PurchasableItem> items = new List<PurchasableItem>();
	static readonly Dictionary<string, int> purchaseCounts = new Dictionary<string, int>();
	static bool answersPaid;

	/// <summary>Reads the inventory, a JSON list of items with an id and a name, and reports ready.</summary>
	public static void Initialise()
	{
		string inventory = ((TextAsset)Resources.Load("unibillInventory.json")).text;
		items = JsonSerializer.Deserialize<List<PurchasableItem>>(inventory, new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
		onBillerReady?.Invoke(UnibillState.SUCCESS);
	}

	public static void initiatePurchase(string purchasableId, string developerPayload)
	{
		PurchasableItem item = items.FirstOrDefault(i => i.Id == purchasableId);
		if (item == null)
		{
			Debug.LogError("Unknown purchasable item: " + purchasableId);
			return;
		}
		if (!answersPaid)
		{
			onPurchaseFailed?.Invoke(new PurchaseFailedEvent(item, PurchaseFailureReason.PAYMENT_DECLINED));
			return;
		}
		purchaseCounts[item.Id] = GetPurchaseCount(item) + 1;
		onPurchaseCompleteEvent?.Invoke(new PurchaseEvent(item, Guid.NewGuid().ToString()));
	}

	public static int GetPurchaseCount(PurchasableItem item) => purchaseCounts.TryGetValue(item.Id, out int count) ? count : 0;

	/// <summary>For tests only: the store answers paid from now until the engine is reset.</summary>
	public static void AnswerPaidInTests() => answersPaid = true;

	internal static void Reset()
	{
		onBillerReady = null;
		onPurchaseFailed = null;
		onPurchaseCompleteEvent = null;
		items = new List<PurchasableItem>();
		purchaseCounts.Clear();
		answersPaid = false;
	}
}

namespace Unibill
{
	public enum PurchaseFailureReason { PAYMENT_DECLINED }

	public class PurchaseEvent
	{
		public PurchasableItem PurchasedItem { get; }
		public string Receipt { get; }

		public PurchaseEvent(PurchasableItem purchasedItem, string receipt) { PurchasedItem = purchasedItem; Receipt = receipt; }
	}

	public class PurchaseFailedEvent
	{
		public PurchasableItem PurchasedItem { get; }
		public PurchaseFailureReason Reason { get; }

		public PurchaseFailedEvent(PurchasableItem purchasedItem, PurchaseFailureReason reason) { PurchasedItem = purchasedItem; Reason = reason; }
	}
}

namespace Unibill.Impl
{
	public enum BillingPlatform { GooglePlay, AmazonAppstore }
}

namespace UnibillMiniJSON
{
	/// <summary>The game's scripts only name this namespace in using lines.</summary>
	public static class Json { }
}
