/*
 * Checks in-app purchases and rewarded ads against the simulated billing and ad services by
 * looking at the pop-up text, the purchasing flag and what reaches the game server.
 */
using System.Linq;
using Unibill.Impl;
using UnityEngine;
using Xunit;

public class StoreTests : EngineTest
{
	[Fact]
	public void Purchase_AnswersUnpaid_OnlyATestMakesItPaid_ThenTheReceiptGoesToTheServer()
	{
		Game();
		GameManager.instance.currentIAPTarget = IAPTargetTypes.ZooGooglePro;
		UnibillManager store = Obj("Store").AddComponent<UnibillManager>();
		Run(0.02f);
		// The IAP target decides the billing platform and the key that are read at start.
		Assert.Equal((BillingPlatform.GooglePlay, "YOUR_GOOGLE_PLAY_LICENSE_KEY_ZOO_PRO"), (UnibillManager.currentBillingPlatform, UnibillManager.currentIAPKey));
		// An unpaid answer fails with a pop-up, clears the purchasing flag and sends nothing.
		// After AnswerPaidInTests the receipt goes out as BuyPremiumCurrency with item ID 2 and
		// the product name.
		store.InitiatePurchase(2, "coins.1000");
		Assert.StartsWith("Transaction Failed for Item: coins.1000", MenuManager.instance.popUpLabel.text);
		Assert.False(GameManager.instance.isPurchasing);
		Assert.Empty(GameServer.received);

		Unibiller.AnswerPaidInTests();
		store.InitiatePurchase(2, "coins.1000");
		Assert.StartsWith("BuyPremiumCurrency 2 0 coins.1000 ", GameServer.received.Single());
		Assert.Equal("Thank you for your purchase!", MenuManager.instance.popUpLabel.text);
		Assert.False(GameManager.instance.isPurchasing);
	}

	[Fact]
	public void Store_WithoutTheInventoryResource_Deactivates()
	{
		Game();
		// Pointing resources at a missing folder makes the store object deactivate itself.
		EngineHost.resourcesFolder = "/nonexistent";
		UnibillManager store = Obj("Store").AddComponent<UnibillManager>();
		Run(0.02f);
		Assert.False(store.gameObject.activeSelf);
	}

	[Fact]
	public void RewardAd_AfterInitialize_PopsUpAndSendsTheRewardReceipt()
	{
		Game();
		Obj("Ads").AddComponent<UnityAdsManager>();
		Run(0.02f);
		Assert.True(UnityAdsManager.ShowAd(showRewardVideoAd: true));
		Assert.True(UnityEngine.Advertisements.Advertisement.pausedGame);
		Assert.Equal("Thank you, Reward sent!", MenuManager.instance.popUpLabel.text);
		Assert.StartsWith("RewardReceiptVerify ", GameServer.received.Single());
	}

	[Fact]
	public void Ads_NotReadyReturnsFalse_AndAGuestIsAskedToLogInWithoutAReward()
	{
		Game();
		// Before any ads manager starts, ShowAd returns false without a pop-up. A guest is asked
		// to log in, and no reward receipt is sent.
		Assert.False(UnityAdsManager.ShowAd(showRewardVideoAd: true));
		Assert.Equal(string.Empty, MenuManager.instance.popUpLabel.text);
		GameManager.isLoggedInAsGuest = true;
		Obj("Ads").AddComponent<UnityAdsManager>();
		Run(0.02f);
		UnityAdsManager.ShowAd(showRewardVideoAd: true);
		Assert.Equal("Please login to save and spend your coins.", MenuManager.instance.popUpLabel.text);
		Assert.Empty(GameServer.received);
	}
}
