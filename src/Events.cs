/// <summary>
/// The names of the tracked events. CurrencyTracker reads spend and win events by the "Hand Spend"
/// and "Hand Win" in their names.
/// </summary>
public static class Events
{
	/// <summary>
	/// Callers pass these to App.Tracker.track. A const value is copied into the code that uses it
	/// when that code is compiled, so changing a value means rebuilding every user.
	/// </summary>
	public const string BET_TIP_1 = "Bet Tip 1";
	public const string BET_TIP_2 = "Bet Tip 2";
	/// <summary>
	/// BribeCycle tracks these by stage, in order: 1 for 500 credits, 2 for 5 keys, 3 for one egg
	/// and 4 for 1500 credits, each with PrizeAmount set to that amount.
	/// </summary>
	public const string BRIBES_BRIBE_1 = "Bribes Bribe 1";
	public const string BRIBES_BRIBE_2 = "Bribes Bribe 2";
	public const string BRIBES_BRIBE_3 = "Bribes Bribe 3";
	public const string BRIBES_BRIBE_4 = "Bribes Bribe 4";
	public const string COUPONS_RECEIVE_COUPONS = "Coupons Receive Coupons";
	public const string EGG_CREDITS = "Egg Credits";
	public const string FIRST_TIME_OUT_OF_CREDITS = "First Time Out Of Credits";
	public const string FREE_CREDITS_COLLECTED = "Free Credits Collected";
	public const string GAMEPLAY_CHANGE_BET = "Gameplay Change Bet";
	public const string GAMEPLAY_DEAL = "Gameplay Deal";
	public const string GAMEPLAY_DOUBLE_BET = "Gameplay Double Bet";
	/// <summary>
	/// Editing either of these values, or putting one of their texts into another event's name,
	/// changes which events CurrencyTracker counts as spend or win.
	/// </summary>
	public const string HAND_SPEND = "Hand Spend";
	public const string HAND_WIN = "Hand Win";
	public const string HELP_NOTIFICATION_ALL_CHANGED = "Help Notification All Changed";
	public const string HELP_NOTIFICATION_BONUS_CREDITS_CHANGED = "Help Notification Bonus Credits Changed";
	public const string HELP_NOTIFICATION_BRIBES_CHANGED = "Help Notification Bribes Changed";
	public const string HELP_NOTIFICATION_COUPONS_CHANGED = "Help Notification Coupons Changed";
	public const string HELP_NOTIFICATION_EGGS_CHANGED = "Help Notification Eggs Changed";
	public const string HELP_NOTIFICATION_HAPPY_HOUR_CHANGED = "Help Notification Happy Hour Changed";
	public const string HELP_NOTIFICATION_SCRAPBOOKS_CHANGED = "Help Notification Scrapbooks Changed";
	public const string KEY_USED = "Key Used";
	public const string KEY_WIN = "Key Win";
	public const string LEADERBOARDS_CLOSED = "Leaderboards Closed";
	public const string LEADERBOARDS_OPENED = "Leaderboards Opened";
	public const string LEVELUP_KEYS = "Levelup Keys";
	public const string LEVEL_GIFT = "Level Gift";
	/// <summary>
	/// The constants are sorted by name, which puts level 10 ahead of level 2; their order carries
	/// no meaning.
	/// </summary>
	public const string LEVEL_UP_10_FTUX = "Level Up 10 FTUX";
	public const string LEVEL_UP_2_FTUX = "Level Up 2 FTUX";
	public const string LEVEL_UP_3_FTUX = "Level Up 3 FTUX";
	public const string LEVEL_UP_4_FTUX = "Level Up 4 FTUX";
	public const string LEVEL_UP_5_FTUX = "Level Up 5 FTUX";
	public const string LEVEL_UP_6_FTUX = "Level Up 6 FTUX";
	public const string LEVEL_UP_7_FTUX = "Level Up 7 FTUX";
	public const string LEVEL_UP_8_FTUX = "Level Up 8 FTUX";
	public const string LEVEL_UP_9_FTUX = "Level Up 9 FTUX";
	public const string OUT_OF_CREDITS = "Out Of Credits";
	public const string PERIODIC_CREDITS = "Periodic Credits";
	public const string PLAYER_RTP = "Player RTP";
	public const string PLAYER_WIN_PERCENT = "Player Win Percent";
	public const string PROFILE_CLOSED = "Profile Closed";
	public const string PROFILE_OPENED = "Profile Opened";
	public const string PURCHASE_CREDITS = "Purchase Credits";
	public const string PURCHASE_EGGS = "Purchase Eggs";
	public const string PURCHASE_KEYS = "Purchase Keys";
	public const string SCRAPBOOK_CREDITS_SELLBACK = "Scrapbook Credits Sellback";
	public const string SCRAPBOOK_CREDITS_WIN = "Scrapbook Credits Win";
	public const string STORE_OPENED = "Store Opened";
	public const string STORE_PACK_SELECTED = "Store Pack Selected";
	public const string STORE_PURCHASE_FAILED = "Store Purchase Failed";
	public const string STORE_PURCHASE_SUCCESS = "Store Purchase Success";
	public const string UNPLAYED_CARDS = "Unplayed Cards";
	public const string UNPLAYED_CARDS_PLAYER_LOSE = "Unplayed Cards Player Lose";
	public const string UNPLAYED_CARDS_PLAYER_WIN = "Unplayed Cards Player Win";
	public const string XP_GAINED = "XP Gained";
}
