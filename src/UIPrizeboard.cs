/*
 * Lists the prize for each rank band of the board the leaderboard currently shows. Four plates are
 * created on the first enable, each named with its index, and later enables only refill them for
 * Leaderboard.CurrentTimeUnit.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPrizeboard : MonoBehaviour {

	public UILeaderboard Leaderboard;
	public UIGrid Grid;
	public GameObject prizePlate;

	private int displayAmount = 4;
	
	
	private List<UIPrizePlate> plateList = new List<UIPrizePlate>();


	// Use this for initialization
	void OnEnable () {		
		if (plateList.Count <= 0) {
			CreatePlates(displayAmount);
		} else {
			RefreshDisplay(Leaderboard.CurrentTimeUnit);			
		}	
	}
	
	public void CreatePlates (int num)	{
		Debug.Log("Creating " + num + " plates");
		for(int i=0; i<num; i++) {
			GameObject post = NGUITools.AddChild (Grid.gameObject, prizePlate);
			UIPrizePlate prize = post.GetComponent<UIPrizePlate>();
			post.name = "UIPP"+i.ToString();
			plateList.Add(prize);
		}
		RefreshDisplay(Leaderboard.CurrentTimeUnit);
	}

	public void RefreshDisplay(UILeaderboard.E_TIME_UNIT timeUnit) {
		
		// Bands and amounts are parallel arrays of four, matched to plates by index, so plateList
		// must not exceed four entries. For example, the weekly board gives plate 3 the band 4-20
		// and the amount 150000.
		string[] rankRange = new string[] { "1", "2", "3", "4-20" };
		int[] hourlyRank = new int[4];
		// A time unit without a case leaves all four amounts at zero.
		if (timeUnit == UILeaderboard.E_TIME_UNIT.HOURLY) {
			hourlyRank = new int[] { 5000, 2000, 750, 500 };
		} else if (timeUnit == UILeaderboard.E_TIME_UNIT.DAILY) {
			hourlyRank = new int[] { 150000, 60000, 23000, 15000 };
		} else if (timeUnit == UILeaderboard.E_TIME_UNIT.WEEKLY) {
			hourlyRank = new int[] { 1500000, 600000, 225000, 150000 };
		} 
		
		for (int i = 0; i < plateList.Count; i ++) {
			UIPrizePlate plate = plateList[i];
			plate.SetParams(rankRange[i], hourlyRank[i]);
		}
		
		
		Grid.Reposition();
	}

}
