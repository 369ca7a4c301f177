using UnityEngine;

/// <summary>
/// Offers the player's best coupon: its title and the credits it buys. Collect buys it through its
/// package; with no coupon held the window closes at once.
/// </summary>
public class GeneralBonusCollectWindow : MonoBehaviour
{
	public UILabel titleLabel;
	public UILabel amountLabel;

	private Coupon coupon;

	void OnEnable()
	{
		coupon = CouponsHandler.Instance.GetBestCoupon();
		if (coupon == null)
		{
			NGUITools.SetActive(gameObject, false);
			return;
		}
		string type = CouponsHandler.GetCouponDefinitionById(coupon.Id).getString("couponType", string.Empty);
		titleLabel.text = CouponsHandler.GetNameKeyFromType(type);
		amountLabel.text = CouponsHandler.GetTotalAmountByCouponId(coupon.Id).ToString("n0");
	}

	void Collect()
	{
		NGUITools.SetActive(gameObject, false);
		CouponsHandler.Instance.PurchaseCoupon(coupon);
	}
}
