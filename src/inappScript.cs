/*
 * Sells the one non-consumable item, all teams and no ads, through the Soomla store: Start sets the
 * store up with it and listens for the market purchase, and a completed purchase unlocks every team
 * and hides the banner.
 */
using System.Collections.Generic;
using UnityEngine;
using Soomla.Store;

public class inappScript : MonoBehaviour, IStoreAssets {

	public static double prize = 1.99;
	private LifetimeVG allTeamAndNoAds;

	void Start () {
		allTeamAndNoAds = new LifetimeVG("All teams and no ads", "Unlocks every team and removes the ads", dataScript.unlockAllTeamAndNoAdsInApp, new PurchaseWithMarket(dataScript.unlockAllTeamAndNoAdsInApp, prize));
		StoreEvents.OnMarketPurchase += onMarketPurchase;
		SoomlaStore.Initialize(this);
	}

	public VirtualGood[] GetGoods() {
		return new VirtualGood[]{allTeamAndNoAds};
	}

	public void BuyNonConsumable() {
		StoreInventory.BuyItem(dataScript.unlockAllTeamAndNoAdsInApp);
	}

	public string getPrize() {
		return "$" + prize;
	}

	public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra) {
		if (pvi.ItemId == dataScript.unlockAllTeamAndNoAdsInApp) {
			dataScript.gs.boughtAllTeam();
			watchAdForCoins.buyNoAds();
		}
	}
}
