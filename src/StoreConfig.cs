/*
 * A ScriptableObject asset holding store settings: purchase package ids, consumables, the main
 * currency, whether coupons are awarded, and coupon ids. PurchasePackages joins package ids and
 * coupon ids into one array on first use and caches it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class StoreConfig : ScriptableObject
{
    [SerializeField]
    public string[] purchasePackages = null;
    public Consumable[] availablePurchases = new Consumable[1];
    public StoreCurrencySprites mainCurrencyType = StoreCurrencySprites.Coins;
    public bool awardsCoupons = true;

    // The other games' promotions, as the server sends them ("promotions" -> "data").
    public static Dictionary<string, object> otherCampaigns = new Dictionary<string, object>();
	[SerializeField]
    public string[] couponIds = { "slots_first_time_coupon1","slots_first_time_coupon2","slots_first_time_coupon3","slots_bogo_coupon2","slots_bogo_coupon3","slots_bogo_coupon4","slots_bogo_coupon5","slots_bogo_coupon6","slots_bonus_coupon2","slots_bonus_coupon3","slots_bonus_coupon4","slots_bonus_coupon5","slots_bonus_coupon6","slots_discount_coupon2","slots_discount_coupon3","slots_discount_coupon4","slots_discount_coupon5","slots_discount_coupon6","slots_special_coupon1"};

    private string[] _combinedPurchasePackages;

    public string[] PurchasePackages
    {
        get
        {
            // The cache is built only while it is null or empty, so later changes to either array
            // are not reflected. For example, 3 packages plus the 19 default coupon ids give 22
            // entries, packages first.
            if ( null == _combinedPurchasePackages || _combinedPurchasePackages.Length <= 0 )
            {
                // The List constructor needs purchasePackages to be non-null.
                List<string> list = new List<string>( purchasePackages );
                list.AddRange( couponIds );
                _combinedPurchasePackages = list.ToArray();
            }
            return _combinedPurchasePackages;
        }
    }

    /// <summary>
    /// Returns the field's own array, so callers share it with this asset.
    /// </summary>
    public string[] GetCouponIds()
    {
        return couponIds;
    }
}
