using UnityEngine;
using pririto.plugins;
using pririto.storage;
using System.Collections.Generic;

/// <summary>
/// Vip recognition friday.
/// </summary>
public class VipRecognitionFriday : MonoBehaviour 
{
	[SerializeField] private bool debug = false;
	[SerializeField] private bool cheat = false;
	
	private bool isInitialized = false;
	
	/// <summary>
	/// Seconds between the periodic checks run from Update.
	/// </summary>
	[SerializeField] private float updateIntervalSeconds = 300.0f;
	/// <summary>
	/// With the default interval, -600 + 300 is below any Time.time, so the first check runs as
	/// soon as Update's start-up guard passes.
	/// </summary>
	private float LastCheckTime = -600.0f;
	
	private JsonDictionary FiveDollarPackage
	{
		get
		{
			return PackagesManager.GetPackageByIndex ("credits", 1);
		}
	}
	
	private int FiveDollarCredits
	{
		get
		{
			// A missing amount yields 0, and then the gift grants no credits.
			return FiveDollarPackage.getInt ("amount", 0);
		}
	}
	
	private bool PlayerIsPurchaser
	{
		get
		{	
			return AdsWrapper.IsPurchaser ();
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
		// The first data-ready only marks this ready. Each later one runs a Friday check.
		if (isInitialized)
		{			
			DoCheckFridayReward ();
			
			return;
		}
		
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
		
		DoCheckFridayReward ();
	}
	
	/// <summary>
	/// Raises the purchase failed event.
	/// </summary>
	/// <param name='error'>
	/// Error.
	/// </param>
	public void OnPurchaseFailed (string error)
	{
		// We don't care.
	}
	
	#region Friday Time
	
	/// <summary>
	/// Determines if it is friday morning.
	/// </summary>
	public static bool IsFridayMorning
	{
		get
		{	
			// Friday between 7am and 5pm? 
			return System.DateTime.Now.DayOfWeek == System.DayOfWeek.Friday &&
				System.DateTime.Now.Hour >= 7 &&
				System.DateTime.Now.Hour <= 17;
		}
	}
	
	private System.DateTime LastFridayGranted
	{
		get
		{
			string lastFriday = PlayerPrefs.GetString ("last_friday_reward", string.Empty);
			
			// With no stored date, 15 days ago is used so the six-day gap check passes.
			if ( string.IsNullOrEmpty ( lastFriday ) )
			{
				// Default to more than two weeks ago.
				return System.DateTime.UtcNow.AddDays (-15);	
			}
			
			System.DateTime date = System.DateTime.Parse (lastFriday);
			
			return date;
		}
		
		set 
		{
			PlayerPrefs.SetString ("last_friday_reward", value.ToString ());
		}
	}
	
	private System.TimeSpan TimeSinceLastGranted
	{
		get 
		{
			return System.DateTime.UtcNow - LastFridayGranted;
		}
	}
	
	/// <summary>
	/// Does the check friday award.
	/// </summary>
	private void DoCheckFridayReward ()
	{
		if (debug)
			Debug.LogWarning ("IsFridayMorning: " + IsFridayMorning + " && VipRecognitionManager.PlayerIsWhale: " + VipRecognitionManager.PlayerIsWhale + ", TimeSinceLastGranted.Days: " + TimeSinceLastGranted.Days);
		
		// NOTE: Purchaser status is not checked here as the server has already taken that logic into account.
		if (IsFridayMorning && VipRecognitionManager.PlayerIsWhale
				|| cheat)
		{
			// Six rather than seven whole days lets an earlier hour next Friday qualify. A grant
			// Friday 10:00 followed by a check next Friday 8:00 is 6 days 22 hours, so Days is 6.
			if (TimeSinceLastGranted.Days >= 6 || cheat)
			{
				GrantFridayAward ();
			}
		}
	}
	
	/// <summary>
	/// Grants the friday award.
	/// </summary>
	private void GrantFridayAward ()
	{
		if (debug)
			Debug.LogWarning ("~~~~~~~~~~~~~ GRANT FRIDAY AWARD ~~~~~~~~~~~~~~");
		
		// Credits award.
		string title = "HAPPY FRIDAY!";
		string description = string.Format ("Free {0} for the weekend!", "chips");
		
		App.Player.AddCredits (FiveDollarCredits);
	
		string message = description;
		ItemsGrantedWithDescription.Show (title, FiveDollarCredits, 0, 0, 0, 0, false, false, message);
		
		// Post the notification for one week from now.
		PostNotification (System.DateTime.Now.AddDays (7), "Thank You Gift Waiting for You!", "HAPPY FRIDAY!");
		
		// This stored time is what the six-day gap is measured from.
		LastFridayGranted = System.DateTime.UtcNow;
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update ()
	{
		// Nothing is checked during the first 5 seconds of play time.
		if (!isInitialized || Time.time < 5.0f) // So we're sure we've been checked for purchases.
			return;
		
		if (Time.time > LastCheckTime + updateIntervalSeconds)
		{
			LastCheckTime = Time.time;
			DoCheckFridayReward ();
		}
	}
	#endregion
	
	/// <summary>
	/// Posts the notification.
	/// </summary>
	/// <param name='targetTime'>
	/// Target time.
	/// </param>
	/// <param name='description'>
	/// Description.
	/// </param>
	/// <param name='title'>
	/// Title.
	/// </param>
	private void PostNotification (System.DateTime targetTime, string description, string title)
	{
		// Generate target time since we want it to be at 9 AM in time zone.
		System.DateTime tempTargetTime = new System.DateTime (targetTime.Year, targetTime.Month, targetTime.Day, 9, 0, 0, System.DateTimeKind.Local);
		System.DateTime universalTargetTime = System.TimeZoneInfo.ConvertTimeToUtc (tempTargetTime);
		
		// This method takes description before title, but the plugin call takes title first.
		LocalNotificationsPlugin.PostNotification (NotificationType.HAPPY_HOUR, universalTargetTime, title, description, (Dictionary<string, object>)null);
	}
}
