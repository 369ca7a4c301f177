using pririto.storage;
using UnityEngine;

public class DefaultHandler : MonoBehaviour
{
	public const string CREDITS = "credits";
	public const string POWERUPS = "powerups";
	public const string KEYS = "keys";
	public const string EGGS = "eggs";
	public const string POWERSPINS = "powerspin";
	public const string CHEST = "chest";
	public const string COUPONS = "coupon";
	public const string BUNDLES = "bundle";
	public const string SPECIAL = "special";
	public const string COUPON_FIRST_TIME = "first_time";
	public const string COUPON_BOGO = "bogo";
	public const string COUPON_DISCOUNT = "discount";
	public const string COUPON_BONUS = "bonus";
	/// <summary>
	/// Shares the value "special" with SPECIAL, so a bare string cannot tell a coupon kind from a
	/// package type.
	/// </summary>
	public const string COUPON_SPECIAL = "special";

	private Player player;

	protected Player Player
	{
		get
		{
			// Re-reads App.Player only while the cache is null; once set, the cached reference is
			// kept even if App.Player later changes.
			if (player == null) 
			{
				player = App.Player;
			}

			return player;
		}
	}
	/// <summary>
	/// Rewards the player, this function manages the logic for what reward to give.
	/// </summary>
	/// <param name="theType">The consumable type to give.</param>
	/// <param name="amount">The amount to give of that consumable.</param>
	protected void RewardPlayer(Consumable theType, int amount)
	{
		// Any Consumable other than credits, keys or eggs matches no case and grants nothing.
		switch (theType)
		{
			case Consumable.credits:
				Player.AddCredits(amount);
				break;
			case Consumable.keys:
				Player.Properties.keys += amount;
				break;
			case Consumable.eggs:
				// Eggs are added one per call; an amount of zero or less adds none, whereas a
				// negative key amount lowers the count.
				for (int i = 0; i < amount; ++i)
				{
					Player.Properties.AddEgg();
				}
				break;
		}
	}

	/// <summary>
	/// Gets the total amount by iterating through the packageDictionary until it gets to the corresponding packageType.
	/// This function manages the logic of how the packages are stored in the server.
	/// </summary>
	/// <returns>The total amount for the packageType.</returns>
	/// <param name="packageDictionary">Package dictionary.</param>
	/// <param name="packageType">Package type.</param>
	protected int GetTotalAmountByPackage(JsonDictionary packageDictionary, string packageType)
	{
		return PackagesManager.GetTotalAmountByPackage(packageDictionary, packageType);
	}

	/// <summary>
	/// Gets the package with the corresponding id.
	/// This function manages the logic of how to get packages
	/// </summary>
	/// <returns>The package.</returns>
	/// <param name="id">Identifier.</param>
	protected JsonDictionary GetPackage(string id)
	{
		return PackagesManager.GetPackageById(id);
	}
}
