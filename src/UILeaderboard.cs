/*
 * Runs the leaderboard panel. It fills a pool of rank plates from LeaderboardLogic for the hourly,
 * daily or weekly board, counts down to that board's next reset, and switches boards through three
 * tab buttons. Plates are created on the first enable and only refreshed on later enables, and a
 * NotificationCenter message refreshes them whenever leaderboard data changes. Pressing a plate
 * leads back through OpenProfileWindow to the profile panel, and showWinner fills the reward
 * window for a finished board.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UILeaderboard : MonoBehaviour {
	public enum E_TIME_UNIT {
		HOURLY 	= 0,
		DAILY	= 1,
		WEEKLY 	= 2,
	}
	//The various layouts for the UI
	public UIGrid Grid;
	public GameObject rankPlate;
	public UILabel timeLeft;

	//The overlay sprites
	public GameObject dailyOverlay;
	public GameObject hourlyOverlay;
	public GameObject weeklyOverlay;

	//The profile grouping
	public UIProfile profileGroup;
	public UIRankWin rankWin;

	//The buttons themselves
	private UILabel dailyLabel;
	private UILabel hourlyLabel;
	private UILabel weeklyLabel;

	/// <summary>
	/// UTC time at which the shown board resets; it is assigned through RefreshDate so that the
	/// countdown label updates at once.
	/// </summary>
	private DateTime refreshDate;

	private int displayAmount = 20;
	/// <summary>
	/// currentFrame and frameSkipper throttle the countdown: the first refresh comes on the 29th
	/// Update, and each later one every 30 frames.
	/// </summary>
	private int currentFrame = 1;
	private int frameSkipper = 30;
	private E_TIME_UNIT currentTimeUnit = E_TIME_UNIT.DAILY;

	private List<UIRankPlate> plateList = new List<UIRankPlate>();

	//Code is used to reset the refresh time on the UIL
	public DateTime RefreshDate {
		get { return refreshDate; }
		set { 	refreshDate = value;
				RefreshTimeLeft();					}
	}

	public E_TIME_UNIT CurrentTimeUnit { get { return currentTimeUnit; } set { currentTimeUnit = value; } }

	void Awake () {
		// The string matches the OnLeaderboardLogicUpdate method below; registration happens once,
		// in Awake.
		NotificationCenter.DefaultCenter.AddObserver(this, "OnLeaderboardLogicUpdate");
	}
	
	void OnEnable () {
		App.Tracker.track(Events.LEADERBOARDS_OPENED, "OpenedLeaderboards");
		// The first enable creates the plates, which also fills them; later enables only refresh
		// the board shown last.
		if (plateList.Count <= 0) {
			CreatePlates(displayAmount);
		} else {
			RefreshDisplay(currentTimeUnit);
		}
	}

	void OnDisable() {
		App.Tracker.track(Events.LEADERBOARDS_CLOSED, "ClosedLeaderboards");
	}

	void Start () {
		// Each tab label is the first UILabel found under the parent of its overlay, unless one is
		// already set; ControlButtonVisibility needs all three.
		if(dailyLabel == null)
			dailyLabel = dailyOverlay.transform.parent.GetComponentInChildren<UILabel>();
		if(weeklyLabel == null)
			weeklyLabel = weeklyOverlay.transform.parent.GetComponentInChildren<UILabel>();
		if(hourlyLabel == null)
			hourlyLabel = hourlyOverlay.transform.parent.GetComponentInChildren<UILabel>();
	}
	
	void Update () {
		currentFrame++;
		if (currentFrame % frameSkipper == 0) {
			RefreshTimeLeft();
			currentFrame = 0;
		}
	}

	public void CreatePlates (int num)	{
		Debug.Log("Creating " + num + " plates");
		for(int i=0; i<num; i++) {
			GameObject post = NGUITools.AddChild (Grid.gameObject, rankPlate);
			UIRankPlate group = post.GetComponent<UIRankPlate>();
			plateList.Add(group);
		}
		RefreshDisplay(currentTimeUnit);
	}

	void OnLeaderboardLogicUpdate() {
		RefreshDisplay(CurrentTimeUnit);
	}

	/// <summary>
	/// Stores the chosen board, sets its reset time, then fills every plate in rank order. The
	/// local user is spliced in at the first rank whose credits they match or beat.
	/// </summary>
	public void RefreshDisplay(E_TIME_UNIT timeUnit) {
		//Sets the current time unit for reference
		CurrentTimeUnit = timeUnit;

		if (timeUnit == E_TIME_UNIT.HOURLY) {
			DateTime dt = DateTime.UtcNow;
			// Rounds up to the next whole hour: 14:25:40 UTC becomes 15:00:40 after the added hour
			// and then 15:00:00. Milliseconds are kept.
			dt = dt.AddHours(1d).AddMinutes(dt.Minute*-1).AddSeconds(dt.Second*-1);
			RefreshDate = dt;
		} else if (timeUnit == E_TIME_UNIT.DAILY) {
			DateTime dt = DateTime.UtcNow;
			// Next midnight UTC: 14:25:40 moves a day ahead and then loses 14 h, 25 min and 40 s,
			// giving 00:00:00.
			dt = dt.AddDays(1d).AddHours(dt.Hour*-1).AddMinutes(dt.Minute*-1).AddSeconds(dt.Second*-1);
			RefreshDate = dt;
		} else if (timeUnit == E_TIME_UNIT.WEEKLY) {
			DateTime dt = DateTime.UtcNow;
			// Moves ahead 7 minus LeaderboardLogic.currentDay days, then strips the time of day;
			// with currentDay 3 the reset is midnight four days later.
			dt = dt.AddDays(7-LeaderboardLogic.currentDay);
			dt = dt.AddHours(dt.Hour*-1).AddMinutes(dt.Minute*-1).AddSeconds(dt.Second*-1);
			RefreshDate = dt;
		}

		//Set all the avatars front background - no avatar
		bool foundPlayer = false;
		for (int i=0; i < plateList.Count; i++) {
			UIRankPlate plate = plateList[i];
			plate.SetAvatarSprite(string.Empty, false);

			LeaderboardData data = null;
			if (timeUnit == E_TIME_UNIT.HOURLY) {
				data = LeaderboardLogic.GetLeaderboard("hourly");
			} else if (timeUnit == E_TIME_UNIT.DAILY) {
				data = LeaderboardLogic.GetLeaderboard("daily");
			} else if (timeUnit == E_TIME_UNIT.WEEKLY) {
				data = LeaderboardLogic.GetLeaderboard("weekly");
			}
			// getLeaders must return at least as many entries as there are plates, because
			// leaders[i] is read before the user check.
			List<LeaderboardPlayer> leaders = data.getLeaders();
			LeaderboardPlayer currentPlayer = leaders[i];
			if (foundPlayer) {
				currentPlayer = leaders[i-1];
			} else if (data.userCredits >= currentPlayer.credits) {
				Player userPlayer = App.Player;
				// ID -1 marks the user's own plate, which UIProfile.OpenProfile treats as the
				// local player.
				plate.SetParams(-1, (i+1), userPlayer.level, userPlayer.Properties.profile_name, data.userCredits, this);
				foundPlayer = true;
				continue;
			}
			PlayerProfile profile = new PlayerProfile(false, currentPlayer.seed);
			// Other players' level and name come from a PlayerProfile built from their seed, and
			// the seed doubles as the plate's ID for opening a profile.
			plate.SetParams(currentPlayer.seed, (i + 1), profile.level, profile.name, currentPlayer.credits, this);
		}
		Grid.Reposition();
	}

	/// <summary>
	/// Formats the remaining time as days:hh:mm:ss, so 1 day 2 h 3 min 4 s shows as 1:02:03:04.
	/// Once the reset time has passed, the label keeps its last text.
	/// </summary>
	public void RefreshTimeLeft() {
		TimeSpan dt = RefreshDate - DateTime.UtcNow;

		if (dt.TotalSeconds > 0) {
			timeLeft.text = dt.Days.ToString()+":"+dt.Hours.ToString("00")+":"+dt.Minutes.ToString("00")+":"+dt.Seconds.ToString("00") + string.Empty;
		}
	}

	/// <summary>
	/// Tab handler: marks the tab as selected, then reloads the plates and the reset time for that
	/// board.
	/// </summary>
	public void PressDaily () {
		ControlButtonVisibility(dailyOverlay);
		RefreshDisplay(E_TIME_UNIT.DAILY);

	}

	public void PressHourly () {
		ControlButtonVisibility(hourlyOverlay);
		RefreshDisplay(E_TIME_UNIT.HOURLY);
	}

	public void PressWeekly () {
		ControlButtonVisibility(weeklyOverlay);
		RefreshDisplay(E_TIME_UNIT.WEEKLY);
	}

	public void OpenProfileWindow(int ID) {
		profileGroup.OpenProfile(ID);
	}

	/// <summary>
	/// The chosen tab hides its overlay and gets a fully opaque label, while the other two show
	/// their overlays and half-transparent labels.
	/// </summary>
	void ControlButtonVisibility(GameObject overlay) {
		hourlyOverlay.SetActive((overlay!=hourlyOverlay)?true:false);
		dailyOverlay.SetActive((overlay!=dailyOverlay)?true:false);
		weeklyOverlay.SetActive((overlay!=weeklyOverlay)?true:false);

		hourlyLabel.alpha = (overlay==hourlyOverlay)?1:0.5f;
		dailyLabel.alpha = (overlay==dailyOverlay)?1:0.5f;
		weeklyLabel.alpha = (overlay==weeklyOverlay)?1:0.5f;
	}

	/// <summary>
	/// Shows only the named board's plate in rankWin and fills it with the user's rank and a fixed
	/// reward of 5000; any other name hides all three plates.
	/// </summary>
	public void showWinner(string leaderboardName, int userRank, int userCredits) {
		
		bool hourly = leaderboardName == "hourly";
		bool daily = leaderboardName == "daily";
		bool weekly = leaderboardName == "weekly";
		
		rankWin.SetPlate(E_TIME_UNIT.HOURLY, hourly);
		rankWin.SetPlate(E_TIME_UNIT.DAILY, daily);
		rankWin.SetPlate(E_TIME_UNIT.WEEKLY, weekly);
		
		if(hourly) {
			rankWin.SetPlate(E_TIME_UNIT.HOURLY, userRank, 5000, true);
		} else if(daily) {
			rankWin.SetPlate(E_TIME_UNIT.DAILY, userRank, 5000, true);
		} else if(weekly) {
			rankWin.SetPlate(E_TIME_UNIT.WEEKLY, userRank, 5000, true);
		}
	}
}
