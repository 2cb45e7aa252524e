/*
 * Configures in-app billing through Unibill and turns its purchase callbacks into game actions.
 * Start picks a license key and billing platform for the current IAP target, checks for an
 * inventory resource, subscribes the handlers and then initialises the biller. InitiatePurchase
 * marks GameManager as purchasing, remembers the currency type and asks Unibill to buy a SKU. The
 * completed, failed and deferred handlers each clear that flag and show a pop-up, and a completed
 * purchase forwards the remembered currency type, item id and receipt to GameManager.
 */
using UnityEngine;
using Unibill;
using Unibill.Impl;
using UnibillMiniJSON;
using Uniject;

public class UnibillManager : MonoBehaviour
{
	public static UnibillManager instance;
	/// <summary>
	/// Static, so the selected key and platform stay readable after Start; a target matching no
	/// branch leaves them at their previous values.
	/// </summary>
	public static string currentIAPKey = string.Empty;
	private PurchasableItem[] items;
	/// <summary>
	/// Set by InitiatePurchase and read by onPurchased; only one value is held, so a second
	/// InitiatePurchase before the callback overwrites it.
	/// </summary>
	public long currentCurrencyTypeID;
	public static BillingPlatform currentBillingPlatform;

	private void Start()
	{
		instance = this;
		
		if (GameManager.instance.currentIAPTarget == IAPTargetTypes.FooAmazonPremium)
		{
			// Amazon targets get an empty key, Google targets a per-target key.
			UnibillManager.currentIAPKey = string.Empty;
			UnibillManager.currentBillingPlatform = BillingPlatform.AmazonAppstore;
		}
		else if (GameManager.instance.currentIAPTarget == IAPTargetTypes.FooGoogleFree)
		{
			UnibillManager.currentIAPKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY_FOO_FREE";
			UnibillManager.currentBillingPlatform = BillingPlatform.GooglePlay;
		}
		else if (GameManager.instance.currentIAPTarget == IAPTargetTypes.FooGooglePremium)
		{
			UnibillManager.currentIAPKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY_FOO_PREMIUM";
			UnibillManager.currentBillingPlatform = BillingPlatform.GooglePlay;
		}

		else if (GameManager.instance.currentIAPTarget == IAPTargetTypes.SooAmazonPremium)
		{
			UnibillManager.currentIAPKey = string.Empty;
			UnibillManager.currentBillingPlatform = BillingPlatform.AmazonAppstore;
		}
		else if (GameManager.instance.currentIAPTarget == IAPTargetTypes.SooGoogleFree)
		{
			UnibillManager.currentIAPKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY_SOO_FREE";
			UnibillManager.currentBillingPlatform = BillingPlatform.GooglePlay;
		}
		else if (GameManager.instance.currentIAPTarget == IAPTargetTypes.SooGooglePremium)
		{
			UnibillManager.currentIAPKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY_SOO_PREMIUM";
			UnibillManager.currentBillingPlatform = BillingPlatform.GooglePlay;
		}

		else if (GameManager.instance.currentIAPTarget == IAPTargetTypes.ZooAmazonPremium)
		{
			UnibillManager.currentIAPKey = string.Empty;
			UnibillManager.currentBillingPlatform = BillingPlatform.AmazonAppstore;
		}
		else if (GameManager.instance.currentIAPTarget == IAPTargetTypes.ZooGoogleFree)
		{
			UnibillManager.currentIAPKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY_ZOO_FREE";
			UnibillManager.currentBillingPlatform = BillingPlatform.GooglePlay;
		}
		else if (GameManager.instance.currentIAPTarget == IAPTargetTypes.ZooGooglePremium)
		{
			UnibillManager.currentIAPKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY_ZOO_PREMIUM";
			UnibillManager.currentBillingPlatform = BillingPlatform.GooglePlay;
		}
		else if (GameManager.instance.currentIAPTarget == IAPTargetTypes.ZooGooglePro)
		{
			UnibillManager.currentIAPKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY_ZOO_PRO";
			UnibillManager.currentBillingPlatform = BillingPlatform.GooglePlay;
		}


		// When the Resources lookup returns null, the object is deactivated and Start exits before
		// subscribing or initialising, so no billing callback runs.
		if (Resources.Load("unibillInventory.json") == null)
		{
			Debug.LogError("You must define your purchasable inventory within the inventory editor!");
			this.gameObject.SetActive(false);
			return;
		}
		// Handlers are attached before Initialise so events raised during initialisation reach
		// them.
		Unibiller.onBillerReady += this.onBillerReady;
		Unibiller.onTransactionsRestored += this.onTransactionsRestored;
		Unibiller.onPurchaseFailed += this.onFailed;
		Unibiller.onPurchaseCompleteEvent += this.onPurchased;
		Unibiller.onPurchaseDeferred += this.onDeferred;
		Unibiller.Initialise();
	}

	private void onBillerReady(UnibillState state)
	{
		Debug.Log("onBillerReady:" + state);
	}

	private void onTransactionsRestored(bool success)
	{
		// Logs the same message whether or not success is true.
		Debug.Log("Transactions restored.");
	}

	private void onPurchased(PurchaseEvent e)
	{
		Debug.Log("Purchase OK: " + e.PurchasedItem.Id);
		Debug.Log("Receipt: " + e.Receipt);
		Debug.Log(string.Format("{0} has now been purchased {1} times.", e.PurchasedItem.name, Unibiller.GetPurchaseCount(e.PurchasedItem)));

		MenuManager.instance.NewPopUp("Purchased, Recording and Verifying Receipt, please wait ...");

		// Uses the currency type stored by InitiatePurchase, so that call must come before this
		// callback for the right currency to be credited.
		GameManager.instance.BuyPremiumCurrency(currentCurrencyTypeID, 0, e.PurchasedItem.Id, e.Receipt, string.Empty); //Hi, I haz a receipt for you sir.

		GameManager.instance.isPurchasing = false;

		CustomizeManager.instance.ShowThankYouMessage();
	}

	private void onCancelled(PurchasableItem item)
	{
		Debug.Log("Purchase cancelled: " + item.Id);

		MenuManager.instance.NewPopUp("Transaction Cancelled for item: " + item.Id);

		GameManager.instance.isPurchasing = false;
	}

	private void onDeferred(PurchasableItem item)
	{
		Debug.Log("Purchase deferred blud: " + item.Id);

		MenuManager.instance.NewPopUp("Transaction is waiting for Parent Approval for item: " + item.Id);

		GameManager.instance.isPurchasing = false;
	}

	private void onFailed(PurchaseFailedEvent failedEvent)
	{
		Debug.Log("Purchase failed: " + failedEvent.PurchasedItem.Id);

		MenuManager.instance.NewPopUp("Transaction Failed for Item: " + failedEvent.PurchasedItem.Id  + " , Reason: " + failedEvent.Reason.ToString());

		GameManager.instance.isPurchasing = false;
	}

	public void InitiatePurchase(long currencyTypeID, string skuID)
	{
		Debug.Log("InitiatePurchase --------------------------");

		// Set before the store call so the flag is already true if a callback fires during
		// initiatePurchase.
		GameManager.instance.isPurchasing = true;

		currentCurrencyTypeID = currencyTypeID;
		Unibiller.initiatePurchase(skuID, string.Empty);
	}
}
