// Stand-in for the store SDK (Soomla.Store), a billing service that is not rebuilt: it takes the
// game's catalogue at the start, reads its currencies, goods and packs, checks that each pack credits
// one of the currencies, and reports them. It sells nothing.
using System;
using System.Linq;

namespace Soomla.Store
{
    public interface IStoreAssets
    {
        int GetVersion();
        VirtualCurrency[] GetCurrencies();
        VirtualGood[] GetGoods();
        VirtualCurrencyPack[] GetCurrencyPacks();
        VirtualCategory[] GetCategories();
    }

    public abstract class PurchaseType { }

    public class PurchaseWithMarket : PurchaseType
    {
        internal readonly string productId;
        internal readonly double price;
        public PurchaseWithMarket(string productId, double price) { this.productId = productId; this.price = price; }
    }

    public abstract class VirtualItem
    {
        internal readonly string name, description, itemId;
        protected VirtualItem(string name, string description, string itemId) { this.name = name; this.description = description; this.itemId = itemId; }
    }

    public class VirtualCurrency : VirtualItem
    {
        public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId) { }
    }

    public class VirtualCurrencyPack : VirtualItem
    {
        internal readonly int amount;
        internal readonly string currencyItemId;
        internal readonly PurchaseType purchase;
        public VirtualCurrencyPack(string name, string description, string itemId, int amount, string currencyItemId, PurchaseType purchase)
            : base(name, description, itemId) { this.amount = amount; this.currencyItemId = currencyItemId; this.purchase = purchase; }
    }

    public abstract class VirtualGood : VirtualItem
    {
        internal readonly PurchaseType purchase;
        protected VirtualGood(string name, string description, string itemId, PurchaseType purchase) : base(name, description, itemId) { this.purchase = purchase; }
    }

    public class LifetimeVG : VirtualGood
    {
        public LifetimeVG(string name, string description, string itemId, PurchaseType purchase) : base(name, description, itemId, purchase) { }
    }

    public class VirtualCategory { }

    internal static class SoomlaStore
    {
        /// <summary>
        /// Here Initialize only checks and logs the catalogue, throwing InvalidOperationException
        /// for a pack whose currency id is missing from GetCurrencies; Soomla's
        /// SoomlaStore.Initialize also starts the market billing, which this stub never does.
        /// </summary>
        internal static void Initialize(IStoreAssets assets)
        {
            var currencies = assets.GetCurrencies().Select(c => c.itemId).ToList();
            foreach (var pack in assets.GetCurrencyPacks().Where(p => !currencies.Contains(p.currencyItemId)))
                throw new InvalidOperationException("store: pack " + pack.itemId + " credits an unknown currency " + pack.currencyItemId);
            UnityEngine.Engine.Log("store v" + assets.GetVersion() + ": currencies " + string.Join(", ", currencies)
                + "; goods " + string.Join(", ", assets.GetGoods().Select(g => g.itemId))
                + "; packs " + string.Join(", ", assets.GetCurrencyPacks().Select(p => p.itemId + " (" + p.amount + " " + p.currencyItemId + ")"))
                + "; " + assets.GetCategories().Length + " categories");
        }
    }
}
