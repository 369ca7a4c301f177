/// <summary>
/// Payout tables. KeyChanceTable: by level, the bet that wins a key for sure; a smaller bet wins
/// one with the chance bet / entry.
/// </summary>
public static class Payouts
{
	public static int[] KeyChanceTable = { 200, 250, 300, 400, 500 };
}
