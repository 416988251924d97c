namespace Soomla.Store {

/// <summary>
/// <c>IStoreAssets</c> implementation.
/// </summary>
public class StoreCthulhuAssets : IStoreAssets {


	/// <summary>
	/// The item id here must match the currency id that COIN_PACK refers to, or the pack will
	/// credit a currency that does not exist.
	/// </summary>
	public static VirtualCurrency COIN_CURRENCY = new VirtualCurrency(
        "Coin",                                  // name
        "Coin currency",                      // description
        "coin_currency_local"                // item id
    );

	/// <summary>
	/// This id is used both as the store item id and as the market product id, so it has to match
	/// the product configured in the app store.
	/// </summary>
	public const string COINS_PACK_1000 = "coins_pack_1000";

    public static VirtualCurrencyPack COIN_PACK = new VirtualCurrencyPack(
        "1000 Coins",                          // name
        "1000 coin currency units",            // description
        COINS_PACK_1000,                           // item id
        1000,                                // number of currency units
        "coin_currency_local",              // the currency associated with this pack
        new PurchaseWithMarket(COINS_PACK_1000, 0.99));  // purchase type and value

	/// <summary>
	/// A lifetime good is owned permanently once bought. The item id is the same string the market
	/// purchase uses.
	/// </summary>
	public const string NO_ADS_LIFETIME_PRODUCT_ID = "access_all_features";

    public static VirtualGood NO_ADS_LIFETIME_PRODUCT_ITEM = new LifetimeVG(
        "No Ads",                                                         // name
        "No More Ads!",                                              // description
        NO_ADS_LIFETIME_PRODUCT_ID,                                              // item id
        new PurchaseWithMarket(NO_ADS_LIFETIME_PRODUCT_ID, 0.99));   // the way this virtual good is purchased


    #region IStoreAssets functions

    /// <summary>
    /// Soomla compares this version against stored metadata, so it should be raised whenever the
    /// assets defined here change.
    /// </summary>
    public int GetVersion() {
        return 0;
    }

    public VirtualCurrency[] GetCurrencies() {
        return new VirtualCurrency[]{ COIN_CURRENCY };
    }

    public VirtualGood[] GetGoods() {
		return new VirtualGood[]{NO_ADS_LIFETIME_PRODUCT_ITEM};
    }

    public VirtualCurrencyPack[] GetCurrencyPacks() {
        return new VirtualCurrencyPack[]{ COIN_PACK };
    }

    public VirtualCategory[] GetCategories(){
        return new VirtualCategory[]{ };
    }

    #endregion
}

}
