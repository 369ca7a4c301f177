/*
 * Grants a coupon on demand: JustGiveMeACoupon forces one through CouponsHandler, then posts
 * "DoRenderLabels" so any listening labels redraw.
 */
using UnityEngine;
using System.Collections.Generic;

public class CouponCheater : MonoBehaviour {
	void Start () {
	}
	
	void Update () {
	}
	
	void JustGiveMeACoupon(){
		List<Dictionary<string,object>> coupons = new List<Dictionary<string, object>>();
		coupons.Add( new Dictionary<string, object>
            {
                { "amount", AppRaterPlugin.creditsToAward.ToString() },
                { "kind", "credits" }
            });
		CouponsHandler.Instance.ForceCoupon();
		NotificationCenter.DefaultCenter.PostNotification(this, "DoRenderLabels");
	}
}
