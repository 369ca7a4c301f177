/// <summary>
/// The game's economy. setLevel loads the values of a level from the tables below; a table
/// shorter than the level goes on with the step of its last two entries.
/// </summary>
public static class Economy
{
	// Experience to reach the next level, by level.
	private static readonly int[] XP_TABLE = { 100, 250, 450, 700, 1000 };
	// Credits paid on reaching a level that does not raise the maximum bet.
	private static readonly int[] LEVEL_CREDITS_TABLE = { 500, 750, 1000, 1250 };
	// The daily bonus collected each period, by level.
	private static readonly int[] PERIODIC_CREDITS_TABLE = { 500, 550, 600, 650, 700 };
	// The total stakes of a hand, 13 cards at a whole bet a card (5, 10, 25...), lowest first; a
	// level unlocks more of them.
	private static readonly int[] STAKES = { 65, 130, 325, 650, 1300, 3250, 6500, 13000, 32500, 65000 };
	// The levels that raise the maximum bet by one stake.
	private static readonly int[] MAX_BET_LEVELS = { 3, 6, 10, 15, 20, 30 };
	private const int FIRST_STAKES = 4;
	private const int SECRET_GIFT_EVERY = 5;
	private const int SECRET_GIFT_CREDITS_PER_STEP = 2000;

	public static int initialCoins = 10;
	public static int initialKeys = 10;
	public static int periodicIntervalSeconds = 3 * 60 * 60;

	public static int xpNeeded;
	public static int[] betListDefaultBigTwo;
	public static bool incMaxBet;
	public static int levelCreditBonus;
	public static int periodicCredits;
	public static int nextSecretGiftCreditsLevel;
	public static int secretGiftCredits;

	static Economy()
	{
		setLevel(1);
	}

	public static void setLevel(int level)
	{
		xpNeeded = Utility.ExtendedIndexTable(XP_TABLE, level - 1);
		levelCreditBonus = Utility.ExtendedIndexTable(LEVEL_CREDITS_TABLE, level - 1);
		periodicCredits = Utility.ExtendedIndexTable(PERIODIC_CREDITS_TABLE, level - 1);
		int stakes = FIRST_STAKES;
		incMaxBet = false;
		foreach (int raise in MAX_BET_LEVELS)
		{
			if (raise <= level)
				stakes++;
			if (raise == level)
				incMaxBet = true;
		}
		betListDefaultBigTwo = new int[System.Math.Min(stakes, STAKES.Length)];
		System.Array.Copy(STAKES, betListDefaultBigTwo, betListDefaultBigTwo.Length);
		// The next gift level is above this one; the gift paid is the one of the last gift level reached.
		nextSecretGiftCreditsLevel = (level / SECRET_GIFT_EVERY + 1) * SECRET_GIFT_EVERY;
		secretGiftCredits = System.Math.Max(level, SECRET_GIFT_EVERY) / SECRET_GIFT_EVERY * SECRET_GIFT_CREDITS_PER_STEP;
	}
}
