/*
 * Holds three reward plates, indexed hourly 0, daily 1 and weekly 2. SetPlate shows, hides or
 * fills a plate, and each Collect button adds the shown reward to the player, saves, hides the
 * plate and posts UpdatePlayerStats.
 */
using UnityEngine;

public class UIRankWin : MonoBehaviour {

	public UIGrid grid;
	public UILabel[] rewardLabels;
	public UILabel[] rankLabels;
	public GameObject[] rankPlates;


	void OnEnable() {
		grid.Reposition();
	}
	
	/// <summary>
	/// rewardLabels, rankLabels and rankPlates must all follow this order; a value with no case
	/// maps to 0.
	/// </summary>
	int GetIndexFromTimeUnit(UILeaderboard.E_TIME_UNIT timeUnit) {
		int index = 0;
		switch(timeUnit) {
		case UILeaderboard.E_TIME_UNIT.HOURLY:
			index = 0;
			break;
		case UILeaderboard.E_TIME_UNIT.DAILY:
			index = 1;
			break;
		case UILeaderboard.E_TIME_UNIT.WEEKLY:
			index = 2;
			break;
		}
		return index;
	}
	
	public void SetPlate(UILeaderboard.E_TIME_UNIT timeUnit, bool isActive){
		int i = GetIndexFromTimeUnit(timeUnit);
		rankPlates[i].SetActive(isActive);
	}
	
	public void SetPlate(UILeaderboard.E_TIME_UNIT timeUnit, int rank, int reward, bool isActive){
		int i = GetIndexFromTimeUnit(timeUnit);
		
		rankPlates[i].SetActive(isActive);
		rewardLabels[i].text = reward.ToString();
		rankLabels[i].text = rank.ToString();
	}

	public void CollectHourly() {
		Collect(UILeaderboard.E_TIME_UNIT.HOURLY);
	}

	public void CollectDaily() {
		Collect(UILeaderboard.E_TIME_UNIT.DAILY);
	}

	public void CollectWeekly() {
		Collect(UILeaderboard.E_TIME_UNIT.WEEKLY);
	}

	/// <summary>
	/// Pays the prize the plate shows and closes the plate.
	/// </summary>
	void Collect(UILeaderboard.E_TIME_UNIT timeUnit) {
		int i = GetIndexFromTimeUnit(timeUnit);
		// The reward is read back from the label text, so the text must be the plain integer that
		// SetPlate wrote; int.Parse throws on anything else.
		App.Player.AddCredits(int.Parse(rewardLabels[i].text));
		App.Player.SaveState();
		rankPlates[i].SetActive(false);
		// Posted after the save so that listeners see the updated credits.
		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
	}
}
