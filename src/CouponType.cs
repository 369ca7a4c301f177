/// <summary>The kinds of coupon; the names are the "couponType" values of CouponsHandler's definitions.</summary>
public enum CouponType
{
	bogo,
	bonus,
	discount,
	first_time,
	special
}
