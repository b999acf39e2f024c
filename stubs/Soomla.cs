/*
 * Stand-in for the Soomla store, a billing service that can't be had here: the members inappScript
 * uses. The market answers unpaid: a purchase is cancelled and never completes, so OnMarketPurchase
 * is never raised by the store.
 */
using System;
using System.Collections.Generic;

namespace Soomla.Store
{
	public interface IStoreAssets
	{
		VirtualGood[] GetGoods();
	}

	public class PurchaseType
	{
	}

	public class PurchaseWithMarket : PurchaseType
	{
		public string ProductId;
		public double Price;
		public PurchaseWithMarket(string productId, double price)
		{
			ProductId = productId;
			Price = price;
		}
	}

	public class PurchasableVirtualItem
	{
		public string Name, Description, ItemId;
		public PurchaseType PurchaseType;
		public PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
		{
			Name = name;
			Description = description;
			ItemId = itemId;
			PurchaseType = purchaseType;
		}
	}

	public class VirtualGood : PurchasableVirtualItem
	{
		public VirtualGood(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType)
		{
		}
	}

	public class LifetimeVG : VirtualGood
	{
		public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType)
		{
		}
	}

	public static class StoreEvents
	{
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase = delegate { };
	}

	public static class SoomlaStore
	{
		internal static IStoreAssets assets;
		/// <summary>
		/// Only keeps the assets for BuyItem, which needs this called first; the real store also
		/// sets up billing here.
		/// </summary>
		public static void Initialize(IStoreAssets storeAssets)
		{
			assets = storeAssets;
		}
	}

	public static class StoreInventory
	{
		public static void BuyItem(string itemId)
		{
			foreach (VirtualGood good in SoomlaStore.assets.GetGoods())
			{
				PurchaseWithMarket market = good.PurchaseType as PurchaseWithMarket;
				if (good.ItemId == itemId && market != null)
					Console.WriteLine("store: " + good.Name + " for " + market.Price + " - unpaid, purchase cancelled");
			}
		}
	}
}
