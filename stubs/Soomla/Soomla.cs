// Stand-in for the Soomla store (in-app billing through the market). The market answers unpaid: BuyItem buys nothing.
// Only a test's own call may set marketPays or a balance; then BuyItem raises OnMarketPurchase and the good's balance is 1.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Soomla.Store {
	public interface IStoreAssets {
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
	}

	public class VirtualItem {
		public string Name, Description, ItemId;

		public VirtualItem(string name, string description, string itemId){
			Name = name;
			Description = description;
			ItemId = itemId;
		}
	}

	public class VirtualCurrency : VirtualItem {
		public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId) {}
	}

	public class PurchaseWithMarket {
		public string ProductId;
		public double Price;

		public PurchaseWithMarket(string productId, double price){
			ProductId = productId;
			Price = price;
		}
	}

	public class PurchasableVirtualItem : VirtualItem {
		public PurchaseWithMarket PurchaseType;

		public PurchasableVirtualItem(string name, string description, string itemId, PurchaseWithMarket purchaseType) : base(name, description, itemId) {
			PurchaseType = purchaseType;
		}
	}

	public class VirtualGood : PurchasableVirtualItem {
		public VirtualGood(string name, string description, string itemId, PurchaseWithMarket purchaseType) : base(name, description, itemId, purchaseType) {}
	}

	public class LifetimeVG : VirtualGood {
		public LifetimeVG(string name, string description, string itemId, PurchaseWithMarket purchaseType) : base(name, description, itemId, purchaseType) {}
	}

	public class VirtualCurrencyPack {}
	public class VirtualCategory {}

	public static class StoreEvents {
		public static Action OnSoomlaStoreInitialized = delegate {};
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase = delegate {};
		public static Action<bool> OnRestoreTransactionsFinished = delegate {};
	}

	public static class SoomlaStore {
		internal static IStoreAssets assets;

		public static void Initialize(IStoreAssets storeAssets){
			assets = storeAssets;
			StoreEvents.OnSoomlaStoreInitialized();
		}

		/// <summary>
		/// Both do nothing here; in Soomla they start and stop the billing service in the
		/// background.
		/// </summary>
		public static void StartIabServiceInBg(){}
		public static void StopIabServiceInBg(){}

		/// <summary>
		/// Reports a finished, successful restore at once, without asking any market or changing a
		/// balance; Soomla reports only after the market has answered.
		/// </summary>
		public static void RestoreTransactions(){
			StoreEvents.OnRestoreTransactionsFinished(true);
		}
	}

	public static class StoreInventory {
		// what the market holds for this player; only a test sets marketPays or a balance
		public static bool marketPays;
		public static Dictionary<string, int> balances = new Dictionary<string, int>();

		public static int GetItemBalance(string itemId){
			return balances.TryGetValue(itemId, out int balance) ? balance : 0;
		}

		public static void BuyItem(string itemId){
			if(!marketPays){
				return;
			}
			VirtualGood good = SoomlaStore.assets.GetGoods().First(g => g.ItemId == itemId);
			balances[itemId] = 1;
			StoreEvents.OnMarketPurchase(good, "", new Dictionary<string, string>());
		}
	}
}
