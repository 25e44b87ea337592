// Stand-in for the Soomla store (billing SDK, not rebuilt). It answers unpaid: every balance is 0
// until a test's own call gives one; balance changes raise StoreEvents.OnCurrencyBalanceChanged.
using System;
using System.Collections.Generic;

namespace Soomla.Store
{
	public interface IStoreAssets
	{
		VirtualCurrency[] GetCurrencies();
	}

	public class VirtualCurrency
	{
		public string Name;
		public string ItemId;

		public VirtualCurrency(string name, string description, string itemId)
		{
			Name = name;
			ItemId = itemId;
		}
	}

	public static class SoomlaStore
	{
		/// <summary>
		/// Only the currencies reach StoreInfo here, while Soomla's Initialize also sets up the
		/// billing service and the store's goods and categories.
		/// </summary>
		public static void Initialize(IStoreAssets storeAssets)
		{
			StoreInfo.Currencies = new List<VirtualCurrency>(storeAssets.GetCurrencies());
		}
	}

	public static class StoreInfo
	{
		public static List<VirtualCurrency> Currencies = new List<VirtualCurrency>();
	}

	public static class StoreEvents
	{
		public static Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged = delegate { };
	}

	public static class StoreInventory
	{
		static readonly Dictionary<string, int> balances = new Dictionary<string, int>();

		internal static void Clear() { balances.Clear(); }

		public static int GetItemBalance(string itemId) { return balances.TryGetValue(itemId, out var b) ? b : 0; }

		public static void GiveItem(string itemId, int amount) { Change(itemId, amount); }

		public static void TakeItem(string itemId, int amount) { Change(itemId, -amount); }

		static void Change(string itemId, int amount)
		{
			balances[itemId] = GetItemBalance(itemId) + amount;
			StoreEvents.OnCurrencyBalanceChanged(StoreInfo.Currencies.Find(c => c.ItemId == itemId), balances[itemId], amount);
		}
	}
}
