/// <summary>
/// The VIP tiers: each is reached by spending its amount in the store and gives its bonus
/// (a percent on purchases). The player's tier is the first not yet reached.
/// </summary>
public class VipHandler
{
	private static readonly int[] Amounts = { 20, 50, 100, 250, 500, 1000 };
	private static readonly int[] Bonuses = { 5, 10, 15, 20, 25, 30 };

	private static VipHandler _instance;

	public static VipHandler Instance
	{
		get
		{
			if (_instance == null)
				_instance = new VipHandler();
			return _instance;
		}
	}

	public int GetVIPLevel()
	{
		int level = 0;
		while (level < Amounts.Length - 1 && App.Player.TotalPurchase >= Amounts[level])
			level++;
		return level;
	}

	public int GetMaxAmount()
	{
		return Amounts[Amounts.Length - 1];
	}

	public int GetVIPAmountByIndex(int index)
	{
		return Amounts[index];
	}

	public int GetVIPBonusByIndex(int index)
	{
		return Bonuses[index];
	}
}
