using UnityEngine;

/// <summary>
/// Vip recognition feedback.
/// </summary>
public class VipRecognitionFeedback : MonoBehaviour 
{	
	[SerializeField] private bool debug = false;
	
	private bool isInitialized = false;
	
	/// <summary>
	/// Gets a value indicating whether this instance has prompted feedback.
	/// </summary>
	/// <value>
	/// <c>true</c> if this instance has prompted feedback; otherwise, <c>false</c>.
	/// </value>
	public static bool HasPromptedFeedback
	{
		get
		{
			// A missing key reads as 0, meaning not prompted. Any value of 1 or more counts as
			// prompted.
			return (PlayerPrefs.GetInt ("vip_feedback", 0) >= 1);
		}
		
		set
		{
			int val = value ? 1 : 0;
			PlayerPrefs.SetInt ("vip_feedback", val);		
		}
	}

	#region Notification
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake ()
	{
		NotificationCenter.DefaultCenter.AddObserver (this, "OnDataReady");
	}
	
	private void OnDataReady ()
	{
		if (debug)
			Debug.LogWarning ("DATA READY");
		
		Initialize ();
	}
	
	#endregion
	
	/// <summary>
	/// Initialize this instance.
	/// </summary>
	private void Initialize ()
	{				
		// Data-ready notifications after the first do nothing.
		if (isInitialized)
			return;
		
		if (debug)
			Debug.LogWarning ("SET PURCHASE CALLBACK");
		App.Purchases.addPurchaseListener (purchase => OnPurchaseCompleted (purchase.Sku), OnPurchaseFailed);
				
		isInitialized = true;
	}
	
	/// <summary>
	/// Raises the purchase completed event.
	/// </summary>
	/// <param name='packageId'>
	/// Package identifier.
	/// </param>
	private void OnPurchaseCompleted (string packageId)
	{
		if (debug)
			Debug.LogWarning ("CHEEEEEECK");
		
		DoCheckFeedback ();
	}
	
	/// <summary>
	/// Raises the purchase failed event.
	/// </summary>
	/// <param name='error'>
	/// Error.
	/// </param>
	public void OnPurchaseFailed (string error)
	{
		// Don't care, don't call this.
	}
	
	/// <summary>
	/// Does the check feedback.
	/// </summary>
	private void DoCheckFeedback ()
	{		
		// This method does not set the prompted flag; the popup's buttons do. Until one is
		// pressed, the popup can reappear after later purchases.
		if (VipRecognitionManager.PlayerIsWhale &&
				!HasPromptedFeedback)
		{
			// Enable the vip feedback popup.
			ConnectionlessPopupManager.EnableWindow <VipFeedbackPopup> (connectionState_t.none, true);			
		}
	}
}
