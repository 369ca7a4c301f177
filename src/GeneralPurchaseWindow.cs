using UnityEngine;

/// <summary>
/// The store window: opened on a category by the game (out of credits, the HUD's store button);
/// closing it posts "OnStoreClose". The packages it lists join with the store.
/// </summary>
public class GeneralPurchaseWindow : MonoBehaviour
{
	public enum CALLER_CONTEXT { None, OutOfCredits }
	public enum StoreCategoryNames { Credits }

	public CALLER_CONTEXT context = CALLER_CONTEXT.None;

	public void ShowBuyWindow(string category)
	{
		AbstractWindowsManager.Instance.AddToQueue(gameObject);
	}

	/// <summary>The close button.</summary>
	public void Close()
	{
		NGUITools.SetActive(gameObject, false);
		NotificationCenter.DefaultCenter.PostNotification(this, "OnStoreClose");
		context = CALLER_CONTEXT.None;
	}
}
