using System.Collections.Generic;

/// <summary>A leaderboard as it stands: the rivals from the most credits down, and the player's credits won.</summary>
public class LeaderboardData
{
	public int userCredits;

	private List<LeaderboardPlayer> _leaders;

	public LeaderboardData(List<LeaderboardPlayer> leaders, int userCredits)
	{
		_leaders = leaders;
		this.userCredits = userCredits;
	}

	public List<LeaderboardPlayer> getLeaders()
	{
		return _leaders;
	}
}
