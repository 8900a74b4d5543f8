using Soomla.Store;
using UnityEngine;
namespace Soomla.Store.Example{
    /// <summary>
    /// Catalogue handed to the store library: one currency, three currency packs, one
    /// non-consumable, and no goods or categories.
    /// </summary>
    public class MGBAssets : IStoreAssets {

		/// <summary>
		/// These product ids must match the ids registered in the market and the strings checked in
		/// ExampleEventHandler.
		/// </summary>
		public const string IAP_NO_ADDS = "basketballthreepointhoopsnoads";
		public const string IAP_5_SAVE_ME_PACK = "basketballthreepointhoopssaveme1";
		public const string IAP_15_SAVE_ME_PACK = "basketballthreepointhoopssaveme2";
		public const string IAP_150_SAVE_ME_PACK = "basketballthreepointhoopssaveme3";

		public static VirtualCurrency MGB_CURRENCY = new VirtualCurrency(
			"SaveMe",										// name
			"",												// description
			"save_me"										// item id
			);

		/// <summary>
		/// Each pack uses the same string as item id and market product id. At 0.99, 1.99 and 9.99
		/// for 5, 15 and 150 units, the price per unit is about 0.20, 0.13 and 0.067.
		/// </summary>
		public static VirtualCurrencyPack FIVESAVEME_PACK = new VirtualCurrencyPack(
			"5 SaveMe",										// name
			"Purchase 5 SaveMe",							// description
			"basketballthreepointhoopssaveme1",					// item id
			5,												// number of currencies in the pack
			"SaveMe",										// the currency associated with this pack
			new PurchaseWithMarket(IAP_5_SAVE_ME_PACK,0.99) // purchase type is with market associated with an item that price $0.99
			);

		public static VirtualCurrencyPack FIFTEENSAVEME_PACK = new VirtualCurrencyPack(
			"15 SaveMe", 									// name
			"Purchase 15 SaveMe", 							// description
			"basketballthreepointhoopssaveme2", 				// item id
			15, 											// number of currencies in the pack
			"SaveMe", 										// the currency associated with this pack
			new PurchaseWithMarket(IAP_15_SAVE_ME_PACK,1.99)// purchase type is with market associated with an item that price $1.99
			);

		public static VirtualCurrencyPack HUNDREDFIFTYSAVEME_PACK = new VirtualCurrencyPack(
			"150 SaveMe", 									// name
			"Purchase 150 SaveMe", 							// description
			"basketballthreepointhoopssaveme3", 				// item id
			150, 											// number of currencies in the pack
			"SaveMe", 										// the currency associated with this pack
			new PurchaseWithMarket(IAP_150_SAVE_ME_PACK,9.99) // purchase type is with market associated with an item that price $9.99
			);

		/// <summary>
		/// Marked NONCONSUMABLE so it is bought once and stays owned, unlike the packs.
		/// </summary>
		public static NonConsumableItem NO_ADDS_NONCONS = new NonConsumableItem(
			"No Ads",											// name
			"Remove ads from game",								// description
			"basketballthreepointhoopsnoads",							// item id
			new PurchaseWithMarket(new MarketItem(IAP_NO_ADDS, MarketItem.Consumable.NONCONSUMABLE, .99))	// the way this virtual item is purchased
			);

	/// <summary>
	/// Version of this catalogue as reported to the store library.
	/// </summary>
	public int GetVersion(){
		return(0);
	}

		/**
     * @return array all currencies
     **/
    public VirtualCurrency[] GetCurrencies() {
		return new VirtualCurrency[]{ MGB_CURRENCY};
    }

    /**
     * @return array all goods
     **/
    public VirtualGood[] GetGoods() {
		return new VirtualGood[]{};
    }

    /**
     * @return array all currency packs
     **/
    public VirtualCurrencyPack[] GetCurrencyPacks() {
		return new VirtualCurrencyPack[]{ FIVESAVEME_PACK, FIFTEENSAVEME_PACK, HUNDREDFIFTYSAVEME_PACK};
    }

    /**
     * @return array all categories
     **/
    public VirtualCategory[] GetCategories() {
		return new VirtualCategory[]{  };
    }

    public NonConsumableItem[] GetNonConsumableItems() {
		return new NonConsumableItem[]{ NO_ADDS_NONCONS};
    }

}
}
