// Stand-in for Unibill (in-app billing plug-in): answers unpaid unless a test calls SetPaysForTest(true); purchase counts live only in this run; currency in PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Unibiller
{
	// Inventory lines: id|name|price|kind[|currency amount]; the file ships in the game's output.
	static readonly string InventoryPath = Path.Combine(AppContext.BaseDirectory, "Resources", "unibillInventory.txt");

	public static event Action<UnibillState> onBillerReady;
	public static event Action<PurchasableItem> onPurchaseComplete;
	/// <summary>
	/// This stub never raises this event, whereas Unibill raises it when the buyer cancels in the
	/// store.
	/// </summary>
	public static event Action<PurchasableItem> onPurchaseCancelled;
	public static event Action<PurchasableItem> onPurchaseFailed;
	public static event Action<bool> onTransactionsRestored;

	static PurchasableItem[] items;
	static bool pays;
	static readonly Dictionary<string, int> purchases = new Dictionary<string, int>();

	public static PurchasableItem[] AllPurchasableItems
	{
		get { if (items == null) Load(); return items; }
	}

	// Test-only switch: purchases complete instead of failing.
	public static void SetPaysForTest(bool paysForTest) { pays = paysForTest; purchases.Clear(); }

	public static void Initialise()
	{
		Load();
		// Here only an empty inventory gives CRITICAL_ERROR, and no store is contacted.
		if (onBillerReady != null) onBillerReady(items.Length > 0 ? UnibillState.SUCCESS : UnibillState.CRITICAL_ERROR);
	}

	static void Load()
	{
		List<PurchasableItem> list = new List<PurchasableItem>();
		if (File.Exists(InventoryPath))
		{
			foreach (string line in File.ReadAllLines(InventoryPath))
			{
				string[] f = line.Split('|');
				if (f.Length < 4 || line.StartsWith("#")) continue;
				PurchasableItem it = new PurchasableItem();
				it.Id = f[0].Trim();
				it.name = it.localizedTitle = it.localizedDescription = f[1].Trim();
				it.localizedPriceString = f[2].Trim();
				it.localizedPrice = decimal.Parse(it.localizedPriceString.TrimStart('$'), CultureInfo.InvariantCulture);
				it.PurchaseType = (PurchaseType)Enum.Parse(typeof(PurchaseType), f[3].Trim());
				if (f.Length > 4)
				{
					string[] c = f[4].Trim().Split(' ');
					it.currencyId = c[0];
					it.currencyAmount = decimal.Parse(c[1], CultureInfo.InvariantCulture);
				}
				list.Add(it);
			}
		}
		else Debug.Log("Unibill: no inventory at " + InventoryPath);
		items = list.ToArray();
	}

	public static PurchasableItem GetPurchasableItemById(string id)
	{
		foreach (PurchasableItem it in AllPurchasableItems)
		{
			if (it.Id == id) return it;
		}
		return null;
	}

	public static void initiatePurchase(PurchasableItem item)
	{
		if (!pays)
		{
			Debug.Log("Unibill: purchase of " + item.Id + " not paid");
			if (onPurchaseFailed != null) onPurchaseFailed(item);
			return;
		}
		// The purchase completes at once inside this call, whereas Unibill reports completion
		// through the event only after the platform store answers.
		purchases[item.Id] = GetPurchaseCount(item.Id) + 1;
		if (item.currencyId != null) CreditBalance(item.currencyId, item.currencyAmount);
		if (onPurchaseComplete != null) onPurchaseComplete(item);
	}

	public static int GetPurchaseCount(PurchasableItem item) { return GetPurchaseCount(item.Id); }

	public static int GetPurchaseCount(string id) { int n; return purchases.TryGetValue(id, out n) ? n : 0; }

	// Nothing was bought in the store, so nothing comes back; counts kept here already stand.
	public static void restoreTransactions()
	{
		if (onTransactionsRestored != null) onTransactionsRestored(true);
	}

	public static decimal GetCurrencyBalance(string id)
	{
		string s = PlayerPrefs.GetString("unibill_currency_" + id);
		return s == "" ? 0 : decimal.Parse(s, CultureInfo.InvariantCulture);
	}

	public static void CreditBalance(string id, decimal amount)
	{
		PlayerPrefs.SetString("unibill_currency_" + id, (GetCurrencyBalance(id) + amount).ToString(CultureInfo.InvariantCulture));
	}

	public static bool DebitBalance(string id, decimal amount)
	{
		decimal balance = GetCurrencyBalance(id);
		if (amount > balance) return false;
		PlayerPrefs.SetString("unibill_currency_" + id, (balance - amount).ToString(CultureInfo.InvariantCulture));
		return true;
	}
}
