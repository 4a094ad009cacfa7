// Stand-in for the store/billing SDK (Soomla.Store), written from the game's calls: it keeps
// balances for the catalogue the game hands it (through PlayerPrefs, as the SDK keeps its own
// storage), gives packs as their currency amount, buys goods priced in a currency, and answers
// every purchase paid with money as unpaid: there is no billing service here.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Soomla.Store
{
	public abstract class VirtualItem
	{
		public string Name, Description, ItemId;
		public string ID => ItemId;
		protected VirtualItem(string name, string description, string itemId) { Name = name; Description = description; ItemId = itemId; }
	}

	public class VirtualCurrency : VirtualItem
	{
		public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId) { }
	}

	public abstract class PurchaseType
	{
		public abstract string GetPrice();
	}
	public class PurchaseWithVirtualItem : PurchaseType
	{
		public string TargetItemId;
		public int Amount;
		public PurchaseWithVirtualItem(string targetItemId, int amount) { TargetItemId = targetItemId; Amount = amount; }
		public override string GetPrice() => Amount.ToString();
	}
	public class PurchaseWithMarket : PurchaseType
	{
		public string ProductId;
		public double Price;
		public PurchaseWithMarket(string productId, double price) { ProductId = productId; Price = price; }
		public override string GetPrice() => Price.ToString("0.00", CultureInfo.InvariantCulture);
	}

	public class VirtualCurrencyPack : VirtualItem
	{
		public int CurrencyAmount;
		public string CurrencyItemId;
		public PurchaseType PurchaseType;
		public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType)
			: base(name, description, itemId) { CurrencyAmount = currencyAmount; CurrencyItemId = currencyItemId; PurchaseType = purchaseType; }
	}

	public class VirtualGood : VirtualItem
	{
		public PurchaseType PurchaseType;
		public VirtualGood(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId) { PurchaseType = purchaseType; }
	}

	/// <summary>The catalogue a game hands to the store at start-up.</summary>
	public interface IStoreAssets
	{
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
	}

	public static class SoomlaStore
	{
		public static void Initialize(IStoreAssets assets)
		{
			StoreInfo.Items.Clear();
			StoreInfo.Packs = new List<VirtualCurrencyPack>(assets.GetCurrencyPacks());
			foreach (VirtualItem item in assets.GetCurrencies()) StoreInfo.Items[item.ItemId] = item;
			foreach (VirtualItem item in assets.GetGoods()) StoreInfo.Items[item.ItemId] = item;
			foreach (VirtualItem item in StoreInfo.Packs) StoreInfo.Items[item.ItemId] = item;
		}
	}

	public static class StoreInfo
	{
		internal static Dictionary<string, VirtualItem> Items = new Dictionary<string, VirtualItem>();
		internal static List<VirtualCurrencyPack> Packs = new List<VirtualCurrencyPack>();
		/// <summary>A new list each call, as callers sort it.</summary>
		public static List<VirtualCurrencyPack> CurrencyPacks => new List<VirtualCurrencyPack>(Packs);
		public static VirtualItem GetItemByItemId(string itemId)
		{
			if (Items.TryGetValue(itemId, out VirtualItem item)) return item;
			throw new KeyNotFoundException("No store item with id " + itemId);
		}
	}

	public static class StoreEvents
	{
		public static Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged;
	}

	public static class StoreInventory
	{
		public static int GetItemBalance(string itemId) => PlayerPrefs.GetInt("store.balance." + itemId, 0);

		public static void GiveItem(string itemId, int amount) => Change(StoreInfo.GetItemByItemId(itemId), amount);
		public static void TakeItem(string itemId, int amount) => Change(StoreInfo.GetItemByItemId(itemId), -amount);

		/// <summary>Goods priced in a currency are bought when the balance covers the price;
		/// anything paid with money is answered unpaid and nothing is given.</summary>
		public static void BuyItem(string itemId)
		{
			VirtualItem item = StoreInfo.GetItemByItemId(itemId);
			PurchaseType purchase = item is VirtualGood g ? g.PurchaseType : ((VirtualCurrencyPack)item).PurchaseType;
			if (purchase is PurchaseWithVirtualItem price)
			{
				if (GetItemBalance(price.TargetItemId) < price.Amount)
				{
					Debug.Log("StoreInventory.BuyItem() -> insufficient funds for " + itemId);
					return;
				}
				Change(StoreInfo.GetItemByItemId(price.TargetItemId), -price.Amount);
				Change(item, 1);
			}
			else
			{
				Debug.Log("StoreInventory.BuyItem() -> " + itemId + ": purchase not paid");
			}
		}

		static void Change(VirtualItem item, int amount)
		{
			if (item is VirtualCurrencyPack pack)
			{
				Change(StoreInfo.GetItemByItemId(pack.CurrencyItemId), pack.CurrencyAmount * amount);
				return;
			}
			int balance = GetItemBalance(item.ItemId) + amount;
			PlayerPrefs.SetInt("store.balance." + item.ItemId, balance);
			if (item is VirtualCurrency currency && StoreEvents.OnCurrencyBalanceChanged != null)
				StoreEvents.OnCurrencyBalanceChanged(currency, balance, amount);
		}
	}
}
