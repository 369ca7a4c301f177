using System;
using System.Collections.Generic;
using pririto.storage;
using UnityEngine;

/// <summary>
/// App.Purchases: buys a store package through the platform's billing. A completed purchase is
/// granted by its kind (coupons through CouponsHandler, bundles through BundlesHandler, special
/// packages such as no-ads through SpecialPurchasesManager, credit packages straight to the
/// player), counted in the player's purchase totals, tracked, handed to the purchase listeners and
/// sent as "OnPurchaseCompleted"; a failed one as "OnPurchaseFailed".
/// </summary>
public class Purchases
{
	private readonly List<Action<NativePurchase>> _completedListeners = new List<Action<NativePurchase>>();
	private readonly List<Action<string>> _failedListeners = new List<Action<string>>();

	public void addPurchaseListener(Action<NativePurchase> onCompleted, Action<string> onFailed)
	{
		if (onCompleted != null)
			_completedListeners.Add(onCompleted);
		if (onFailed != null)
			_failedListeners.Add(onFailed);
	}

	public void Purchase(string sku)
	{
		Billing.Store.Purchase(sku, Completed, Failed);
	}

	/// <summary>
	/// Each package the billing restores reaches the purchase listeners and is reported to the
	/// restore buttons shown as "Purchased"; a restored no-ads upgrade is kept, as when bought.
	/// </summary>
	public void RestorePreviousPurchases()
	{
		Billing.Store.Restore(sku => {
			if (sku == App.Config.Key("noAdsUpgrade"))
				PlayerPrefs.SetInt("player_no_ads", 2);
			NotifyCompleted(sku);
			foreach (ButtonRestoreTransactions button in UnityEngine.Object.FindObjectsOfType(typeof(ButtonRestoreTransactions)))
				button.SendMessage("Purchased", sku);
		});
	}

	private void NotifyCompleted(string sku)
	{
		foreach (Action<NativePurchase> listener in _completedListeners.ToArray())
			listener(new NativePurchase(sku));
	}

	private void Completed(string sku)
	{
		PurchaseModel purchase = new PurchaseModel(sku);
		Player player = App.Player;
		if (sku.Contains(DefaultHandler.COUPONS))
		{
			CouponsHandler.Instance.ProcessPurchase(ref purchase);
		}
		else if (sku.Contains(DefaultHandler.BUNDLES))
		{
			BundlesHandler.Instance.ProcessPurchase(ref purchase);
		}
		else if (!sku.Contains(PackagesManager.CREDITS))
		{
			purchase.SalePrice = PackagesManager.GetPriceForSpecialPurchase(sku);
			if (sku == App.Config.Key("noAdsUpgrade"))
				PlayerPrefs.SetInt("player_no_ads", 2);
		}
		else
		{
			JsonDictionary package = PackagesManager.GetPackageById(sku);
			int amount = PackagesManager.GetTotalAmountByPackage(package);
			player.AddCredits(amount);
			purchase.AddReward(PackagesManager.CREDITS, amount);
			purchase.SalePrice = package.getFloat("price", 1f);
			if (player.MaxItemPurchased == " " || sku[sku.Length - 1] > player.MaxItemPurchased[player.MaxItemPurchased.Length - 1])
				player.MaxItemPurchased = sku;
			ShowReceipt(package.getInt("amount", amount), amount - package.getInt("amount", amount));
		}
		player.TotalPurchase += purchase.SalePrice;
		player.NumPurchase++;
		player.PurchaseLog.Add(sku);
		player.LastPurchasePrice = purchase.SalePrice;
		player.last_purchase = DateTime.UtcNow;
		player.SaveState();

		int credits;
		if (purchase.Rewards.TryGetValue(PackagesManager.CREDITS, out credits))
			App.Tracker.track(Events.PURCHASE_CREDITS, "Quantity", credits);
		App.Tracker.track(Events.STORE_PURCHASE_SUCCESS, "Package", sku);
		SpecialPurchasesManager.Instance.SendMessage("OnPurchaseCompleted", sku);
		NotifyCompleted(sku);
		NotificationCenter.DefaultCenter.PostNotification(null, "OnPurchaseCompleted");
		NotificationCenter.DefaultCenter.PostNotification(null, "DoRenderLabels");
	}

	/// <summary>The receipt of a credits package: its amount and the bonus on top.</summary>
	private static void ShowReceipt(int amount, int bonus)
	{
		ConnectionlessPopupManager.GetWindow<GeneralPurchaseCompleteWindow>().Setup(amount, bonus, PackagesManager.CREDITS, "##,##0");
		ConnectionlessPopupManager.EnableWindow<GeneralPurchaseCompleteWindow>();
	}

	private void Failed(string sku, string error)
	{
		Debug.Log("Purchases: " + sku + " failed: " + error);
		App.Tracker.track(Events.STORE_PURCHASE_FAILED, "Package", sku);
		SpecialPurchasesManager.Instance.SendMessage("OnPurchaseFailed", error);
		foreach (Action<string> listener in _failedListeners.ToArray())
			listener(error);
		NotificationCenter.DefaultCenter.PostNotification(null, "OnPurchaseFailed");
	}
}
