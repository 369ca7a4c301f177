using pririto.plugins;

/// <summary>
/// The game's achievements, unlocked through the game services once the player is signed in.
/// </summary>
public static class AchievementsManager
{
	public const string BIG_TWO_LVL_2 = "big_two_lvl_2";
	public const string BIG_TWO_PLAY_TEN_HANDS = "big_two_play_ten_hands";
	public const string BIG_TWO_PLAY_TWO_SPADES = "big_two_play_two_spades";
	public const string BIG_TWO_PLAY_FOUR_OF_KIND = "big_two_play_four_of_kind";

	public static void UnlockAchievement(string achievementId)
	{
		GameServicesPlugin.UnlockAchievement(achievementId);
	}
}
