using UnityEngine;
using pririto.storage;

/// <summary>
/// Consolation award that occurs rarely in a low, low low credits situation
/// </summary>
public class ConsolationAward : MonoBehaviour 
{
	private bool isInitialized = false;
	
	#region Notification
	
	/// <summary>
	/// Kept in PlayerPrefs, so an owed award survives restarts. Zero or less means nothing is owed.
	/// </summary>
	private static float StoredLowCreditsAward
	{
		get
		{
			return PlayerPrefs.GetFloat ("locred_award", 0.0f);
		}
		
		set 
		{
			PlayerPrefs.SetFloat ("locred_award", value);
		}
	}
	
	private static bool waitingToShowAtSpinEnd = false;
	
	private void Awake ()
	{
		NotificationCenter.DefaultCenter.AddObserver (this, "OnDataReady");
		NotificationCenter.DefaultCenter.AddObserver (this, "OnSpinEnd");
	}
	
	private void OnDataReady ()
	{
		Initialize ();
	}
	
	#endregion

	#region Purchase

	/// <summary>
	/// Initialize this instance.
	/// </summary>
	private void Initialize ()
	{
		if (isInitialized)
			return;
		
		isInitialized = true;
		App.Purchases.addPurchaseListener (purchase => PurchaseSuccess (purchase.Sku), PurchaseFailed);
	}
	
	/// <summary>
	/// Raises the purchase success.
	/// </summary>
	private void PurchaseSuccess (string packageId)
	{
		JsonDictionary package = PackagesManager.GetPackageById (packageId);
		
		if (package == null)
			return;
		
		var rewards = package.getJsonDictionary ("rewards");
		
		float creditAmount = rewards.getFloat ("credits", 0.0f);
		
		// Packages whose rewards lack a positive credits value fall back to the package's own
		// amount.
		if (creditAmount <= 0.0f) {
			creditAmount = package.getFloat ("amount", 0.0f);
		}
		
		// The award is a quarter of the purchase, e.g. a 4000-credit package stores 1000.
		float awardAmount = creditAmount * 0.25f;
	
		// A purchase only raises the stored award and never lowers it.
		if (StoredLowCreditsAward < awardAmount)
			StoredLowCreditsAward = awardAmount;
	}
	
	/// <summary>
	/// Raises the purchase failed event.
	/// </summary>
	/// <param name='message'>
	/// Message.
	/// </param>
	private void PurchaseFailed (string message)
	{
	}

	#endregion
	
	/// <summary>
	/// Determines whether this instance can grant low credit award.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance can grant low credit award; otherwise, <c>false</c>.
	/// </returns>
	public static bool GrantLowCreditAward ()
	{
		// This only flags the popup. The amount is read and cleared at the next spin end.
		if (StoredLowCreditsAward <= 0.0f)
			return false;
		
		waitingToShowAtSpinEnd = true;
		return true;
	}
	
	/// <summary>
	/// Raises the spin end event.
	/// </summary>
	private void OnSpinEnd (Notification notification)
	{
		if (!waitingToShowAtSpinEnd)
			return;
		
		// The int cast drops any fraction, e.g. 1000.75 shows as 1000.
		ConnectionlessPopupManager.GetWindow<ConsolationAwardPopup> ().Show ((int)StoredLowCreditsAward);
		ConnectionlessPopupManager.EnableWindow<ConsolationAwardPopup> ();
		
		// Cleared after showing, so each stored award is offered once.
		StoredLowCreditsAward = 0.0f;
		waitingToShowAtSpinEnd = false;
	}
}
