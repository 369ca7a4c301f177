/// <summary>One rival on a leaderboard: the seed that makes its profile, and its credits won.</summary>
public class LeaderboardPlayer
{
	public int seed;
	public int credits;

	public LeaderboardPlayer(int seed, int credits)
	{
		this.seed = seed;
		this.credits = credits;
	}
}
