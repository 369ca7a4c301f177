using System.Collections.Generic;

/// <summary>
/// One completed purchase as the purchase handlers fill it: the package id, whether a coupon
/// redeemed it (and which kind), its price and what it granted.
/// </summary>
public class PurchaseModel
{
	public string Id;
	public bool IsCoupon;
	public CouponType TypeOfCoupon;
	public float SalePrice;
	// The regular price a sale is shown against.
	public float FalsePrice;
	public Dictionary<string, int> Rewards = new Dictionary<string, int>();

	public PurchaseModel(string id)
	{
		Id = id;
	}

	public void AddReward(string kind, int amount)
	{
		int had;
		Rewards.TryGetValue(kind, out had);
		Rewards[kind] = had + amount;
	}
}
