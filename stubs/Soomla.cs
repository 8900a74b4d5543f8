// Stand-in for the Soomla store and its billing: the item types in the forms the game's catalogue
// builds them, the store's events, and a store that sells the catalogue's items. Its billing
// answers unpaid; only a test's own call sets Billing.Paid.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Soomla.Store
{
    public class VirtualCurrency
    {
        public VirtualCurrency(string name, string description, string itemId)
        {
        }
    }

    public class MarketItem
    {
        public enum Consumable
        {
            NONCONSUMABLE
        }

        public MarketItem(string productId, Consumable consumable, double price)
        {
        }
    }

    public class PurchaseWithMarket
    {
        public PurchaseWithMarket(string productId, double price)
        {
        }

        public PurchaseWithMarket(MarketItem marketItem)
        {
        }
    }

    public abstract class PurchasableVirtualItem
    {
        public string ItemId { get; private set; }

        /// <summary>
        /// Items keep only their id here, unlike Soomla's items, which keep them: their
        /// constructors drop the name, description, price and purchase type they are given.
        /// </summary>
        protected PurchasableVirtualItem(string itemId)
        {
            ItemId = itemId;
        }
    }

    public class VirtualCurrencyPack : PurchasableVirtualItem
    {
        public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseWithMarket purchaseType)
            : base(itemId)
        {
        }
    }

    public class NonConsumableItem : PurchasableVirtualItem
    {
        public NonConsumableItem(string name, string description, string itemId, PurchaseWithMarket purchaseType)
            : base(itemId)
        {
        }
    }

    public abstract class VirtualGood : PurchasableVirtualItem
    {
        protected VirtualGood(string itemId) : base(itemId)
        {
        }
    }

    public abstract class EquippableVG : VirtualGood
    {
        protected EquippableVG(string itemId) : base(itemId)
        {
        }
    }

    public abstract class UpgradeVG : VirtualGood
    {
        protected UpgradeVG(string itemId) : base(itemId)
        {
        }
    }

    public class VirtualCategory
    {
    }

    public interface IStoreAssets
    {
        int GetVersion();
        VirtualCurrency[] GetCurrencies();
        VirtualGood[] GetGoods();
        VirtualCurrencyPack[] GetCurrencyPacks();
        VirtualCategory[] GetCategories();
        NonConsumableItem[] GetNonConsumableItems();
    }

    public static class StoreEvents
    {
        public static Action<PurchasableVirtualItem, string, string, string> OnMarketPurchase;
        public static Action<PurchasableVirtualItem> OnMarketRefund;
        public static Action<PurchasableVirtualItem, string> OnItemPurchased;
        public static Action<EquippableVG> OnGoodEquipped;
        public static Action<EquippableVG> OnGoodUnEquipped;
        public static Action<VirtualGood, UpgradeVG> OnGoodUpgrade;
        public static Action OnBillingSupported;
        public static Action OnBillingNotSupported;
        public static Action<PurchasableVirtualItem> OnMarketPurchaseStarted;
        public static Action<PurchasableVirtualItem> OnItemPurchaseStarted;
        public static Action<string> OnUnexpectedErrorInStore;
        public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled;
        public static Action OnRestoreTransactionsStarted;
        public static Action<bool> OnRestoreTransactionsFinished;
        public static Action OnIabServiceStarted;
        public static Action OnIabServiceStopped;
    }

    public static class Billing
    {
        public static bool Paid { get; set; }
    }

    public static class StoreController
    {
        internal static List<PurchasableVirtualItem> items = new List<PurchasableVirtualItem>();

        /// <summary>
        /// Only gathers the packs, non-consumable items and goods for BuyItem to find; unlike
        /// Soomla, it does not read the currencies, categories or version.
        /// </summary>
        public static void Initialize(IStoreAssets storeAssets)
        {
            items = storeAssets.GetCurrencyPacks().Concat<PurchasableVirtualItem>(storeAssets.GetNonConsumableItems())
                .Concat(storeAssets.GetGoods()).ToList();
        }
    }

    public static class StoreInventory
    {
        public static void BuyItem(string itemId)
        {
            PurchasableVirtualItem item = StoreController.items.Find(i => i.ItemId == itemId);
            if (item == null)
            {
                StoreEvents.OnUnexpectedErrorInStore?.Invoke("The store does not sell " + itemId);
                return;
            }
            // The events fire within this call, whereas Soomla reports a market purchase later,
            // once the store answers.
            StoreEvents.OnMarketPurchaseStarted?.Invoke(item);
            if (!Billing.Paid)
            {
                StoreEvents.OnMarketPurchaseCancelled?.Invoke(item);
                return;
            }
            string orderId = Guid.NewGuid().ToString();
            StoreEvents.OnMarketPurchase?.Invoke(item, "token-" + orderId, "", orderId);
            StoreEvents.OnItemPurchased?.Invoke(item, "");
        }
    }
}
