using System;
using pririto.storage;
using UnityEngine;

/// <summary>
/// App.Purchases: buys a store package through the platform's billing. A completed purchase is
/// granted by its kind (coupons through CouponsHandler, credit packages straight to the player),
/// counted in the player's purchase totals, tracked and posted as "OnPurchaseCompleted"; a failed
/// one is posted as "OnPurchaseFailed".
/// </summary>
public class Purchases
{
	public void Purchase(string sku)
	{
		Billing.Store.Purchase(sku, Completed, Failed);
	}

	private void Completed(string sku)
	{
		PurchaseModel purchase = new PurchaseModel(sku);
		Player player = App.Player;
		if (sku.Contains(DefaultHandler.COUPONS))
		{
			CouponsHandler.Instance.ProcessPurchase(ref purchase);
		}
		else
		{
			JsonDictionary package = PackagesManager.GetPackageById(sku);
			int amount = PackagesManager.GetTotalAmountByPackage(package);
			player.AddCredits(amount);
			purchase.AddReward(PackagesManager.CREDITS, amount);
			purchase.SalePrice = package.getFloat("price", 1f);
		}
		player.TotalPurchase += purchase.SalePrice;
		player.LastPurchasePrice = purchase.SalePrice;
		player.last_purchase = DateTime.UtcNow;
		player.SaveState();

		int credits;
		if (purchase.Rewards.TryGetValue(PackagesManager.CREDITS, out credits))
			App.Tracker.track(Events.PURCHASE_CREDITS, "Quantity", credits);
		App.Tracker.track(Events.STORE_PURCHASE_SUCCESS, "Package", sku);
		NotificationCenter.DefaultCenter.PostNotification(null, "OnPurchaseCompleted");
	}

	private void Failed(string sku, string error)
	{
		Debug.Log("Purchases: " + sku + " failed: " + error);
		App.Tracker.track(Events.STORE_PURCHASE_FAILED, "Package", sku);
		NotificationCenter.DefaultCenter.PostNotification(null, "OnPurchaseFailed");
	}
}
