/*
 * Runs the out-of-credits popup sequence. Show resets the priority counter to 100 and picks a flow
 * from the player's purchases through FlowToShow. Each flow then queues windows on
 * ConnectionlessPopupManager at rising priorities of 100, 130, 160 and so on. The Facebook connect
 * and invite popups are each limited by show counts kept in PlayerPrefs. Once those limits and the
 * one-time viral step are used up, the flow writes times_ooc and falls through to the ad. Facebook
 * results and whale rewards come back here to grant credits.
 */
using pririto.core;
using pririto.extensions;
using pririto.net;
using pririto.player;
using pririto.utils;
using pririto.storage;
using pririto.storage.io;
using pririto.storage.utils;
using UnityEngine;

public class OOCFlow : MonoBehaviour
{
	/// <summary>
	/// These are the names FlowToShow returns and Show switches on.
	/// </summary>
	public const string WhaleFlow 			= "WhaleFlow";
	public const string NonWhaleFlow 		= "NonWhaleFlow";
	public const string NonPurchaseCouponFlow	= "NonPurchaserCoupon";

	// //// Facebook
	private int timesToShowFBConnect	 	= 3;
	/// <summary>
	/// Limits on counted shows of the connect (3) and invite (5) popups. BreakAllFlow adds them
	/// together with timesToShowInviter.
	/// </summary>
	private int timesToShowFBInvite	 		= 5;
	private int timesToShowInviter	 		= 1;

	[SerializeField]
	private int rewardCredits		 		= 0;
	[SerializeField]
	private bool gotReward					= false;
	
	[SerializeField]
	private OutOfCreditsMessage oocMessage	;

	private static OOCFlow instance			;
	private bool ShowAd						= false;

	// Popup management
	private int lastPriority;
	/// <summary>
	/// Each read returns the current value and then adds 30, so consecutive windows in one Show get
	/// 100, 130 and 160. Any read advances the counter.
	/// </summary>
	private static int WindowPriority
	{
		get
		{
			int currentPr		= Instance.lastPriority;
			Instance.lastPriority	+= 30;
			return currentPr;
		}
	}

	//player justOOC
	private bool justOOC;

	/// <summary>
	/// Caches the first OOCFlow found in the scene. If there is none, it creates a GameObject named
	/// OOCFlow and adds the component to it.
	/// </summary>
	public static OOCFlow Instance
	{
		get
		{
			if( instance == null ){
				instance		= GameObject.FindObjectOfType<OOCFlow>();
				if( instance == null ){
					GameObject flow	= new GameObject();
					flow.name		= "OOCFlow";

					instance		= flow.AddComponent<OOCFlow>();
					
				}
			}

			return instance;
		}
	}
	// Activate whale flow
	public void ShowWhaleFlowForGame()
	{
		ConnectionlessPopupManager.EnableWindow<OOCWhaleRewardWindow>(WindowPriority, true);
	}

	/// <summary>
	/// Runs when the whale reward window is disabled. It reuses oocMessage with the want_more
	/// header and the store turned on, and queues it again, but only when oocMessage is assigned.
	/// </summary>
	public void WhaleRewarded()
	{
		if (oocMessage)
		{
			oocMessage.Setup("want_more");
			oocMessage.showStore = true;
			ConnectionlessPopupManager.EnableWindow<OutOfCreditsMessage>(WindowPriority, true);
		}
	}

	// Activate Nonwhale Flow
	public void ShowNonWhaleFlowForGame()
	{
		// With no coupon, the out-of-credits message offers the store. With a coupon, the store is
		// left out and the bonus collect window is queued after the message.
		var coupon = CouponsHandler.Instance.GetBestCoupon();
		
		if (coupon == null)
		{
			Instance.ShowOOCMessage(true);
		}
		else
		{
			Instance.ShowOOCMessage(false);
			ConnectionlessPopupManager.EnableWindow<GeneralBonusCollectWindow>(WindowPriority, true);
		}
	}


	// //////////////////////////////////////////////////////////////
	// NonPurchaser coupon flow
	public void ShowNonPurchaserCouponFlow()
	{
		// With no coupon, the video popup is queued and the Facebook and viral chain follows. With
		// a coupon, only the bonus collect window is queued.
		var coupon = CouponsHandler.Instance.GetBestCoupon();
		
		if (coupon == null)
		{
			ConnectionlessPopupManager.EnableWindow<WatchVideosPopupStandalone>(WindowPriority, true);
			Instance.ShowNonPurchaserFlow();
		}
		else
		{
			ConnectionlessPopupManager.EnableWindow<GeneralBonusCollectWindow>(WindowPriority, true);
		}
	}

	public void ShowNonPurchaserFlow()
	{
		// Players who have connected get the invite popup and the rest get the connect popup, each
		// until its count reaches its limit. After that, the viral step runs.
		if( PlayerPrefs.HasKey("facebook_has_connected") )
		{
			int numberOfShows				= PlayerPrefs.HasKey("facebook_invite_shown") ? PlayerPrefs.GetInt("facebook_invite_shown") : 0;
			if( numberOfShows < timesToShowFBInvite )
			{
				// The count goes up only when the player has just run out of credits. For example,
				// a stored 4 becomes 5 and the invite popup still shows, but the next call sees 5
				// is not below 5 and goes to the viral step.
				if(justOOC){
					numberOfShows++;
				}
				PlayerPrefs.SetInt("facebook_invite_shown", numberOfShows);

				ConnectionlessPopupManager.EnableWindow<FacebookInvitePopup>(WindowPriority, true);
			}
			else
			{
				ShowViralInviter();
			}		
		}
		else
		{
			int numberOfShows				= PlayerPrefs.HasKey("facebook_connect_shown") ? PlayerPrefs.GetInt("facebook_connect_shown") : 0;
			if( numberOfShows < timesToShowFBConnect )
			{
				if(justOOC){
					numberOfShows++;
				}
				PlayerPrefs.SetInt("facebook_connect_shown", numberOfShows);

				ConnectionlessPopupManager.EnableWindow<FacebookLoginPopup>(WindowPriority, true);
			}
			else
			{
				ShowViralInviter();
			}
		}
		
	}



	/// <summary>
	/// The first call only sets viral_invited and queues nothing. Every later call breaks the flow.
	/// </summary>
	private void ShowViralInviter()
	{
		if( !PlayerPrefs.HasKey("viral_invited") )
		{
			PlayerPrefs.SetInt("viral_invited", 1);			
		}
		else
		{
			BreakAllFlow();
		}
	}

	private void BreakAllFlow()
	{
		// Writes the sum of all show limits, 3 + 5 + 1 = 9, as the count FlowToShow reads.
		PlayerPrefs.SetInt("times_ooc", (timesToShowFBConnect + timesToShowFBInvite + timesToShowInviter) );
		// Flushes times_ooc and the earlier pref writes before the ad and bonus windows are
		// queued.
		PlayerPrefs.Save();
		DisplayAd();
	}

	public void DoInvite()
	{
		// The player counts as offline when the API requester is unreachable or the device has no
		// network at all.
		if(!App.ApiRequester.Reachable() || Application.internetReachability == NetworkReachability.NotReachable)
		{
			// Gives back the show counted in ShowNonPurchaserFlow (counted only when just out of
			// credits) so a failed attempt without a connection does not use up a show.
			int numberOfShows			= PlayerPrefs.GetInt("facebook_invite_shown");
			if(justOOC)
				PlayerPrefs.SetInt("facebook_invite_shown",--numberOfShows);
			
			ConnectionlessPopupManager.EnableWindow<NoInternetConnectionMessage>(WindowPriority, true);
		}
		else
		{
			// InvitedFriends and DisplayAd are handed to FacebookManager as the two callbacks.
			FacebookManager.FBChainInvite(InvitedFriends, DisplayAd);
		}
	}

	public void DoConnect()
	{
		if(!App.ApiRequester.Reachable() || Application.internetReachability == NetworkReachability.NotReachable)
		{
			// Gives back the connect show in the same way DoInvite does for invites, so a failed
			// offline attempt does not use one up.
			int numberOfShows			= PlayerPrefs.GetInt("facebook_connect_shown");
			if(justOOC)
				PlayerPrefs.SetInt("facebook_connect_shown",--numberOfShows);
			
			ConnectionlessPopupManager.EnableWindow<NoInternetConnectionMessage>(WindowPriority, true);
		}
		else
		{
			// ShowConnectSuccess and DisplayAd are handed to FacebookManager as the two callbacks.
			FacebookManager.FBConnect(ShowConnectSuccess, DisplayAd);
		}
	}

	/// <summary>
	/// Setting facebook_has_connected moves ShowNonPurchaserFlow onto its invite branch. The
	/// receipt popup uses a fixed priority of 128 instead of the counter.
	/// </summary>
	public void ShowConnectSuccess()
	{
		PlayerPrefs.SetInt("facebook_has_connected", 1);
		ConnectionlessPopupManager.EnableWindow<FacebookLoginReceiptPopup>(128, true);
	}

	public void ConnectSuccess()
	{
		// Grants half the credits package total using integer division, so 25001 gives 12500.
		JsonDictionary credits		= PackagesManager.GetPackageByIndex("credits");
		AddCreditsToPlayer( PackagesManager.GetTotalAmountByPackage(credits) / 2 );
	}
	
	public void InvitedFriends()
	{
		AddCreditsToPlayer( PackagesManager.GetTotalAmountByPackage(PackagesManager.GetPackageByIndex("credits")) / 2 );
	}

	public void ShowOOCMessage(bool withStore)
	{
		ConnectionlessPopupManager.EnableWindow<OutOfCreditsMessage>( WindowPriority, true );
		// OutOfCreditsMessage reads showStore only in Reset, which runs from Update. Setting it
		// just after enabling the window is therefore still seen when that Update runs.
		oocMessage.showStore	= withStore;
	}

	public void FinalizeOOCFlow()
	{
		ConnectionlessPopupManager.EnableWindow<GeneralBonusCollectWindow>( WindowPriority, true );
	}

	// DisplayAd in Flow
	public void DisplayAd()
	{
		// Uses two priority steps: after a message at 100 and a popup at 130, these get 160 and
		// 190.
		ConnectionlessPopupManager.EnableWindow<DisplayAdWindow>( WindowPriority, true );
		ConnectionlessPopupManager.EnableWindow<GeneralBonusCollectWindow>( WindowPriority, true );
	}

	public void AddCreditsToPlayer( int credits )
	{

		// The credits are saved at once, and the UpdatePlayerStats notification lets stat displays
		// refresh.
		ShowAd					= false;
		
		App.Player.AddCredits(credits);
		App.Player.SaveState();
		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
	}

	////////////////////////////////////////////////////// 
	// /// Show and flows

	public static void Show()
	{
		// Resetting to 100 makes every Show start at the same priority, however far earlier calls
		// moved the counter.
		Instance.lastPriority			= 100;
		string flow						= FlowToShow();
		// The whale and non-purchaser flows queue the message without the store first. The
		// non-whale flow decides about the store from the coupon, and any other name shows
		// nothing.
		switch(flow)
		{
			case WhaleFlow:
				Instance.ShowOOCMessage(false);
				Instance.ShowWhaleFlow();
				break;
			case NonWhaleFlow:
				Instance.ShowNonWhaleFlow();
				break;
			case NonPurchaseCouponFlow:
				Instance.ShowOOCMessage(false);
				Instance.ShowNonPurchaserCouponFlow();
				break;
			default:
				break;
		}
	}
	
	public void ShowWhaleFlow()
	{
		Instance.ShowWhaleFlowForGame();
	}
	
	public void ShowNonWhaleFlow()
	{
		Instance.ShowNonWhaleFlowForGame();
	}

	public static string FlowToShow()
	{
		bool showWhaleFlow					= false;
		// Caches justOOC, which the later show counters use to decide whether to count this event.
		Instance.justOOC					= App.Player.JustOOC;

		// //////////////////////////////////////////////////////////////
		// Non purchaser - coupon flow
		if(App.Player.MaxItemPurchased == " ")
		{
			return NonPurchaseCouponFlow;
		}
		
		// If total player purchases are greater than 90 the Whale flow is considered
		if(App.Player.TotalPurchase > 90f)
			showWhaleFlow			= true;
		
		if(!showWhaleFlow)
		{
			return NonWhaleFlow;
		}
		else
		{
			// Above 90 in purchases, the whale flow comes only on multiples of ten. A count of 10
			// or 20 gives WhaleFlow, while 11 gives NonWhaleFlow.
			int currentTimesOOC		= Instance.IncrementTimesOOC();
			
			if(currentTimesOOC % 10 == 0)
				return WhaleFlow;
			else
				return NonWhaleFlow;
		}
	}

	/// <summary>
	/// The first call ever stores 1 but returns 0, and since 0 % 10 == 0, a whale's first call gets
	/// the whale flow. After BreakAllFlow writes 9, the next counted event reaches 10 and does the
	/// same.
	/// </summary>
	private int IncrementTimesOOC()
	{
		int timesOOC = 0;
		if( PlayerPrefs.HasKey("times_ooc") )
		{
			timesOOC						= PlayerPrefs.GetInt("times_ooc");
			if(justOOC)
			{
				timesOOC++;
			}
			PlayerPrefs.SetInt("times_ooc", timesOOC);
		}
		else
		{
			PlayerPrefs.SetInt("times_ooc", 1);
		}

		PlayerPrefs.Save();
		return timesOOC;
	}
}
