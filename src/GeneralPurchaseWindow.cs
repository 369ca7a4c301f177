using UnityEngine;

/// <summary>
/// The store's manager, always active: opens the store window on a category for the game (out of
/// credits, the HUD's store buttons); the window's packages are picked by ScalePurchaseOnShow each
/// time it shows. Closing it posts "OnStoreClose".
/// </summary>
public class GeneralPurchaseWindow : MonoBehaviour
{
	public enum CALLER_CONTEXT { None, OutOfCredits }
	public enum StoreCategoryNames { Credits }

	public CALLER_CONTEXT context = CALLER_CONTEXT.None;
	public GameObject storeWindow;
	public ScalePurchaseOnShow packages;

	public void ShowBuyWindow(string category)
	{
		AbstractWindowsManager.Instance.AddToQueue(storeWindow);
	}

	/// <summary>A store button opens the store on its category.</summary>
	public void ShowBuyWindow(GameObject caller)
	{
		ButtonOpenStore button = caller.GetComponent<ButtonOpenStore>();
		ShowBuyWindow((button != null ? button.category : StoreCategoryNames.Credits).ToString());
	}

	/// <summary>Picks the packages again.</summary>
	public void RepopulateStore()
	{
		NGUITools.SetActive(packages.gameObject, false);
		NGUITools.SetActive(packages.gameObject, true);
	}

	/// <summary>Buys the credits package a PurchaseWithCaller names, counted from 1.</summary>
	public void PurchaseMiniWindow(int package)
	{
		App.Purchases.Purchase(PackagesManager.GetIdByIndex(PackagesManager.CREDITS, package - 1));
	}

	/// <summary>The close button.</summary>
	public void Close()
	{
		NGUITools.SetActive(storeWindow, false);
		if (context == CALLER_CONTEXT.OutOfCredits)
			StoreClosedContextHandler.Instance.Context = StoreOpenedContext.OUT_OF_CREDITS;
		NotificationCenter.DefaultCenter.PostNotification(this, "OnStoreClose");
		context = CALLER_CONTEXT.None;
	}
}
