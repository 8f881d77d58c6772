using UnityEngine;
using Soomla.Store;

public class purchaseContainer : IStoreAssets {
	/// <summary>
	/// These ids must equal the store product ids and the strings checked in purchaseManage.
	/// </summary>
	public const string ITEM_ID2 = "open02";
	public const string ITEM_ID3 = "open03";
	public const string ITEM_ID4 = "open04";

	public const string CURRENCY_ITEM_ID = "currency_tmp";

	public static VirtualCurrency MUFFIN_CURRENCY = new VirtualCurrency(
		"Tmp",                               // name
		"",                          // description
		CURRENCY_ITEM_ID                          // item id
		);
	
	/// <summary>
	/// A lifetime good is bought once, so a balance of 1 or more marks the design as owned.
	/// </summary>
	public static VirtualGood OPENITEM_2 = new LifetimeVG(
		"[Don't imitate]",                                 // name
		"Unlock [Don't imitate]",                 // description
		ITEM_ID2,                                       // item id
		new PurchaseWithMarket(ITEM_ID2, 0.99)                // the way this virtual good is purchased
		);
	
	public static VirtualGood OPENITEM_3 = new LifetimeVG(
		"[In the sea]",                                 // name
		"Unlock [In the sea]",                 // description
		ITEM_ID3,                                       // item id
		new PurchaseWithMarket(ITEM_ID3, 0.99)                // the way this virtual good is purchased
		);

	public static VirtualGood OPENITEM_4 = new LifetimeVG(
		"[Mushroom Forest]",                                 // name
		"Unlock [Mushroom Forest]",                 // description
		ITEM_ID4,                                       // item id
		new PurchaseWithMarket(ITEM_ID4, 0.99)                // the way this virtual good is purchased
		);
	
	/// <summary>
	/// Soomla uses this number to tell whether stored assets must be reloaded; raise it when the
	/// goods list changes.
	/// </summary>
	public int GetVersion() {
		return 0;
	}

	public VirtualCurrency[] GetCurrencies() {
		return new VirtualCurrency[]{MUFFIN_CURRENCY};
	}
	
	public VirtualGood[] GetGoods() {
		return new VirtualGood[]{OPENITEM_2,OPENITEM_3,OPENITEM_4};
	}
	
	/// <summary>
	/// These sections are unused and return empty arrays rather than null.
	/// </summary>
	public VirtualCurrencyPack[] GetCurrencyPacks() {
		return new VirtualCurrencyPack[]{};
	}
	
	public VirtualCategory[] GetCategories() {
		return new VirtualCategory[]{};
	}
}
