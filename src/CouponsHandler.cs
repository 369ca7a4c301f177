/*
 * Manages in-game coin coupons: it decides when a player may receive one, which type and price
 * tier it gets, and turns a completed store purchase back into coin rewards. Awarding runs from
 * AwardCoupon or ForceCoupon through DetermineTypeOfCoupon and GetNextIndexOfCoupon to AddCoupon.
 * Purchases go the other way, from a store package id through GetParamsFromPurchase and
 * GetCouponDefinitionById to the reward. Coupon ids and package ids are matched by substring, and
 * the tier is the id's last character. PlayerPrefs records which first-time-buyer coupons were
 * granted. Awake must run before a non-forced award, because it sets up the weighted type picker.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using pririto.storage;
using pririto.storage.utils;


public class CouponsHandler : DefaultHandler
{

	/// <summary>
	/// Cursor for forced awards. Values 0–4 select first_time, bogo, bonus, discount or special in
	/// DetermineTypeOfCoupon, and any other value matches no case, so bogo is used. SetNextSequence
	/// moves it.
	/// </summary>
	private int sequence = 0;
	/// <summary>
	/// Only whether these keys exist is checked, not their values, both for award timing and for
	/// choosing the next first-time tier.
	/// </summary>
	static string first_ftb_granted_key = "ftb_granted1";
	static string second_ftb_granted_key = "ftb_granted2";
	static string third_ftb_granted_key = "ftb_granted3";
	
	static int CouponRefreshTime = 24;

	static int REQUIRED_LEVEL_FOR_COUPONS = 1;
	/// <summary>
	/// Upper cap on the tier number in GetNextIndexOfCoupon; it equals the highest tier suffix (6)
	/// in the bogo, bonus and discount definitions.
	/// </summary>
	static int MAX_QUANTITY_COUPONS = 6;

	static Dictionary<CouponType, string> TypeNameKeys = new Dictionary<CouponType, string>()
	{
		{CouponType.bogo, "Buy One Get One Free!"},
		{CouponType.bonus, "Special Bonus!"},
		{CouponType.discount, "Discount!"},
		{CouponType.first_time, "First Time Buyer Only!"},
		{CouponType.special, "Super Special!"}
	};
	
	/// <summary>
	/// Templates with {0} and {1} placeholders, read through GetDescriptionKeyFromType.
	/// </summary>
	static Dictionary<CouponType, string> TypeDescriptionKeys = new Dictionary<CouponType, string>()
	{
		{CouponType.bogo, "Buy {0} Coins and get another {1} for Free!"},
		{CouponType.bonus, "Buy {0} Coins get {1} Coins for Free!"},
		{CouponType.discount, "Get {0}% off of ${1} worth of Coins!"},
		{CouponType.first_time, "Get ${0} worth of Coins for ${1}!"},
		{CouponType.special, "Special {0} discount on {1} somethings!"}
	};

	static Dictionary<CouponType, string> TypeUiKeys = new Dictionary<CouponType, string>()
	{
		{CouponType.bogo, COUPON_BOGO},
		{CouponType.bonus, COUPON_BONUS},
		{CouponType.discount, COUPON_DISCOUNT},
		{CouponType.first_time, "firstTime"},
		{CouponType.special, "special"}
	};

	/// <summary>
	/// Per-type tier lists kept in ascending sale_price order, which GetTierIndexFromPrice relies
	/// on. Each id ends in a single-digit tier number that the code parses back. A list position is
	/// not a tier number: bogo, bonus and discount start at tier 2, so position 0 is tier 2. The
	/// coins granted are "amount" plus the entry under COUPON_BONUS.
	/// </summary>
	static Dictionary<CouponType, List<Dictionary<string, object>>> CouponsDefinition = new Dictionary<CouponType, List<Dictionary<string, object>>>()
	{
		{CouponType.first_time, new List<Dictionary<string, object>>()
			{
				new Dictionary<string, object>(){
					{"id", "first_time_coupon1"},
					{"sale_price", 9.99f},
					{"expiration", 0.17f},
					{"amount", 42000},
					{COUPON_BONUS, 0},
					{"couponType", COUPON_FIRST_TIME}
					},
				new Dictionary<string, object>(){
					{"id", "first_time_coupon2"},
					{"sale_price", 4.99f},
					{"expiration", 0.17f},
					{"amount", 42000},
					{COUPON_BONUS, 0},
					{"couponType", COUPON_FIRST_TIME}
					},
				new Dictionary<string, object>() {
					{"id", "first_time_coupon3"},
					{"sale_price", 1.99f},
					{"expiration", 0.17f},
					{"amount", 42000},
					{COUPON_BONUS, 0},
					{"couponType", COUPON_FIRST_TIME}
				}
			}
		},
		{
			CouponType.bogo, new List<Dictionary<string, object>>()
			{
				new Dictionary<string, object>() {
					{"id", "bogo_coupon2"},
					{"sale_price", 4.99f},
					{"expiration", 0.17f},
					{"amount", 4000},
					{COUPON_BONUS, 1000},
					{"couponType", COUPON_BOGO}
				},
				new Dictionary<string, object>()  {
					{"id", "bogo_coupon3"},
					{"sale_price", 9.99f},
					{"expiration", 0.17f},
					{"amount", 15000},
					{COUPON_BONUS, 4000},
					{"couponType", COUPON_BOGO}
				},
				new Dictionary<string, object>() {
					{"id", "bogo_coupon4"},
					{"sale_price", 19.99f},
					{"expiration", 0.17f},
					{"amount", 42000},
					{COUPON_BONUS, 15000},
					{"couponType", COUPON_BOGO}
				},
				new Dictionary<string, object>() {
					{"id", "bogo_coupon5"},
					{"sale_price", 49.99f},
					{"expiration", 0.17f},
					{"amount", 165000},
					{COUPON_BONUS, 42000},
					{"couponType", COUPON_BOGO}
				},
				new Dictionary<string, object>() {
					{"id", "bogo_coupon6"},
					{"sale_price", 99.99f},
					{"expiration", 0.17f},
					{"amount", 402500},
					{COUPON_BONUS, 165000},
					{"couponType", COUPON_BOGO}
				}
			}
		},
		{CouponType.bonus, new List<Dictionary<string, object>>()
			{
				new Dictionary<string, object>(){
					{"id", "bonus_coupon2"},
					{"sale_price", 4.99f},
					{"expiration", 0.17f},
					{"amount", 4000},
					{COUPON_BONUS, 1000},
					{"couponType", COUPON_BONUS}
				},
				new Dictionary<string, object>(){
					{"id", "bonus_coupon3"},
					{"sale_price", 9.99f},
					{"expiration", 0.17f},
					{"amount", 15000},
					{COUPON_BONUS, 4000},
					{"couponType", COUPON_BONUS}
				},
				new Dictionary<string, object>(){
					{"id", "bonus_coupon4"},
					{"sale_price", 19.99f},
					{"expiration", 0.17f},
					{"amount", 42000},
					{COUPON_BONUS, 15000},
					{"couponType", COUPON_BONUS}
				},
				new Dictionary<string, object>(){
					{"id", "bonus_coupon5"},
					{"sale_price", 49.99f},
					{"expiration", 0.17f},
					{"amount", 165000},
					{COUPON_BONUS, 42000},
					{"couponType", COUPON_BONUS}
				},
				new Dictionary<string, object>(){
					{"id", "bonus_coupon6"},
					{"sale_price", 99.99f},
					{"expiration", 0.17f},
					{"amount", 402000},
					{COUPON_BONUS, 165000},
					{"couponType", COUPON_BONUS}
				}
			}
		},
		{
			CouponType.discount, new List<Dictionary<string, object>>()
			{
				new Dictionary<string, object>(){
					{"id", "discount_coupon2"},
					{"sale_price", 4.99f},
					{"expiration", 0.17f},
					{"amount", 15000},
					{COUPON_BONUS, 0},
					{"couponType", COUPON_DISCOUNT}
				},
				new Dictionary<string, object>(){
					{"id", "discount_coupon3"},
					{"sale_price", 9.99f},
					{"expiration", 0.17f},
					{"amount", 42000},
					{COUPON_BONUS, 0},
					{"couponType", COUPON_DISCOUNT}
				},
				new Dictionary<string, object>(){
					{"id", "discount_coupon4"},
					{"sale_price", 19.99f},
					{"expiration", 0.17f},
					{"amount", 165000},
					{COUPON_BONUS, 0},
					{"couponType", COUPON_DISCOUNT}
				},
				new Dictionary<string, object>(){
					{"id", "discount_coupon5"},
					{"sale_price", 49.99f},
					{"expiration", 0.17f},
					{"amount", 402500},
					{COUPON_BONUS, 0},
					{"couponType", COUPON_DISCOUNT}
				},
				new Dictionary<string, object>(){
					{"id", "discount_coupon6"},
					{"sale_price", 99.99f},
					{"expiration", 0.17f},
					{"amount", 1000000},
					{COUPON_BONUS, 0},
					{"couponType", COUPON_DISCOUNT}
				}
			}
		},
		{CouponType.special, new List<Dictionary<string, object>>()
			{
				new Dictionary<string, object>(){
					{"id", "special_coupon1"},
					{"sale_price", 99.99f},
					{"expiration", 0.17f},
					{"amount", 500000},
					{COUPON_BONUS, 500000},
					{"couponType", "special"}
				}
			}
		}
	};


	private static bool _initialized = false;
	
	/// <summary>
	/// Set by Awake, or through Instance when no component exists yet.
	/// </summary>
	private static CouponsHandler _instance = null;

	/// <summary>
	/// Weighted picker over type codes 0–3 used for non-forced awards of players who have purchased
	/// before; filled by SetupWeights.
	/// </summary>
	private RandomSet weights = new RandomSet();
	
	public CouponsHandler()
	{
	}


	/// <summary>
	/// Starts a purchase for the first store package whose id contains the coupon's PurchaseId. If
	/// no package matches, nothing happens.
	/// </summary>
	public void PurchaseCoupon(Coupon coupon)
	{
		foreach(string id in App.StoreConfig.PurchasePackages)
		{
			// nothing comes after "_coupon" string in packageid.
			if(id.IndexOf(coupon.PurchaseId) >= 0)
			{
				App.Purchases.Purchase(id);
				break;
				
			}
		}
	}


	/// <summary>
	/// Marks the purchase as a coupon purchase and then fills in its type, credit reward and sale
	/// price, and removes the coupon from the player.
	/// </summary>
	public void ProcessPurchase(ref PurchaseModel currentPurchase)
	{
		currentPurchase.IsCoupon = true;
		SetPurchaseValues(ref currentPurchase);
	}

	/**
	 * 	id: purchase id 
	 * 
	 */ 
	private void SetPurchaseValues(ref PurchaseModel currentPurchase)
	{
		string purchaseType = string.Empty;
		int tier_index = 0;
		
		// The result holds the CouponType, its type string, and the tier digit taken from the end
		// of the purchase id.
		object[] result = GetParamsFromPurchase(currentPurchase.Id);
		currentPurchase.TypeOfCoupon = (CouponType) result[0];
		tier_index = (int) result[2];

		// Rebuilds the definition id from the type string and the tier; for example, tier 3 of
		// bogo becomes EnumToString(bogo) + "_coupon3". The same id then finds the player's coupon
		// for removal.
		purchaseType = result[1] as string + "_coupon" + tier_index;
		
		JsonDictionary newVal = GetCouponDefinitionById(purchaseType);
		// Total coins for the tier; for bogo_coupon3 this is 15000 + 4000 = 19000.
		int _val = GetTotalAmountByCoupon(currentPurchase.TypeOfCoupon, newVal);
		RewardPlayer(Consumable.credits, _val);
		
		currentPurchase.AddReward(CREDITS, _val);

		// Falls back to 1 if the definition has no sale_price.
		currentPurchase.SalePrice = newVal.getFloat("sale_price", 1f);
		
		RemoveCouponFromPlayer(purchaseType);
	}
	
	/// <summary>
	/// Removes only the first coupon whose Id matches. The break right after Remove ends the
	/// foreach, so it does not go on over the changed collection. State is saved even when nothing
	/// matched.
	/// </summary>
	private void RemoveCouponFromPlayer (string couponId)
	{
		foreach (Coupon theCoupon in Player.coupons) 
		{
			if(theCoupon.Id == couponId) {
				Player.coupons.Remove(theCoupon);
				break;
			}
		}
		
		Player.SaveState();
	}
	
	
	// hmm, this code is EXTREMELY brittle
	public static object [] GetParamsFromPurchase(string purchaseId)
	{
		// Each check below runs on its own, so if several type strings appear, the last matching
		// one (in the order bogo, bonus, discount, first_time, special) wins. A match at position
		// 0 is not counted. If nothing matches, slots 0 and 1 stay null.
		object[] data = new object[3];

		if(purchaseId.IndexOf(COUPON_BOGO) > 0) 
		{
			data[0] = CouponType.bogo;
			data[1] = COUPON_BOGO;
		}
		if(purchaseId.IndexOf(COUPON_BONUS) > 0) 
		{
			data[0] = CouponType.bonus;
			data[1] = COUPON_BONUS;
		}
		if(purchaseId.IndexOf(COUPON_DISCOUNT) > 0) 
		{
			data[0] = CouponType.discount;
			data[1] = COUPON_DISCOUNT;

		}
		if(purchaseId.IndexOf(COUPON_FIRST_TIME) > 0) 
		{
			data[0] = CouponType.first_time;
			data[1] = COUPON_FIRST_TIME;

		}
		if(purchaseId.IndexOf("special") > 0) 
		{
			data[0] = CouponType.special;
			data[1] = "special";

		}
		
		// Only the last character is read, so a tier must be one digit; "...discount_coupon5"
		// gives 5. A non-digit last character makes int.Parse throw FormatException.
		int dataVal = int.Parse( purchaseId.Substring(purchaseId.Length - 1, 1));

		data[2] = dataVal;
		return data;
	}

	/// <summary>
	/// Converts the definition's couponType string back with StringToEnum. Every defined type gets
	/// the same amount-plus-bonus sum, so any resulting enum gives the same total.
	/// </summary>
	public static int GetTotalAmountByCouponId(string couponId)
	{
		JsonDictionary coupon = GetCouponDefinitionById(couponId);
		return GetTotalAmountByCoupon(StringToEnum(coupon.getString("couponType", string.Empty)), coupon);
	}

	/// <summary>
	/// Reads the definition's "description" entry, or an empty string if there is none, and passes
	/// it to Localization.Localize.
	/// </summary>
	public static string GetCouponDescriptionById(string theId)
	{
		return (Localization.Localize(GetCouponDefinitionById(theId).getString("description", string.Empty)));
	}


	/// <summary>
	/// Defaults of 100 and -1 apply when a key is missing. For special_coupon1 the sum is 500000 +
	/// 500000 = 1000000, and for discount_coupon4 it is 165000 + 0. Undefined enum values yield 0.
	/// </summary>
	public static int GetTotalAmountByCoupon(CouponType couponType, JsonDictionary couponDefinition)
	{
		switch(couponType)
		{
			case CouponType.first_time:
			case CouponType.bogo:
			case CouponType.discount:
			case CouponType.bonus:
			case CouponType.special:
				return 
					couponDefinition.getInt("amount", 100) +
					couponDefinition.getInt(COUPON_BONUS, -1);
			default:
				return 0;
		}
		
	}

	/**
	 * At the moment this only choseas the first active coupon
	 */ 
	public Coupon GetBestCoupon()
	{
		// Returns the first active coupon in the player's list order, or null when none is active.
		foreach(Coupon coupon in Player.coupons)
		{
			if(IsActiveCoupon(coupon)) 
			{
				return coupon;
			}
		}
		return null;
	}
	
	public static bool IsActiveCoupon(Coupon coup)
	{
		// A coupon with 10 seconds or less left already counts as inactive, so one about to expire
		// is not offered.
		if (((coup.ExpirationDate - System.DateTime.UtcNow).TotalSeconds) > 10){
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Returns null when the refresh rules block an award or no tier is available; otherwise it
	/// creates the coupon and adds it to the player.
	/// </summary>
	public Coupon AwardCoupon()
	{
		if(!CanGetCouponByRefresh())
		{
			return null;
		}

		string couponId = DetermineTypeOfCoupon();
		if(couponId == null) 
		{
			return null;
		} 
		Coupon coupon = AddCoupon(GetCouponDefinitionById(couponId));
		Debug.LogWarning(coupon.ToString());
		return coupon;
	}

	/// <summary>
	/// Skips the refresh rules and picks the type from the sequence cursor, which
	/// DetermineTypeOfCoupon then moves on.
	/// </summary>
	public Coupon ForceCoupon()
	{
		string couponId = DetermineTypeOfCoupon(true);
		if(couponId == null) 
		{
			return null;
		} 
		Coupon coupon = AddCoupon(GetCouponDefinitionById(couponId));
		Debug.LogWarning(coupon.ToString());
		return coupon;
	}

	/**
	 * Builds a coupon for every coupon package in the store.
	 */ 
	public List<Coupon> ForceGetAllCoupons()
	{
		// The coupons built here are not added to the player, and their PurchaseId is not set,
		// unlike in AddCoupon.
		List<Coupon> coupons = new List<Coupon>();
		foreach(string id in App.StoreConfig.PurchasePackages)
		{
			// nothing comes after "_coupon" string in packageid.
			if(id.Contains(COUPONS))
			{
				JsonDictionary coupon = GetCouponDefinitionById(id);
				Dictionary<string, object> couponDefinition = coupon.getData() as Dictionary<string, object>;
				Coupon tempCoupon = new Coupon(couponDefinition);
				coupons.Add(tempCoupon);
			}
		}
		return coupons;
	}
	
	/// <summary>
	/// Creates a coupon from its definition and gives it to the player.
	/// </summary>
	/// <returns>A coupon.</returns>
	private Coupon AddCoupon(JsonDictionary couponDefinition)
	{
		// PurchaseId becomes the matching store package id, or the definition id when no package
		// contains it. First-time coupons also store their expiration in PlayerPrefs under
		// "<Id>_expiration", which HasExpiredFTBCoupon parses back.
		Dictionary<string, object> couponData = couponDefinition.getData() as Dictionary<string, object>;
		
		Coupon coupon = new Coupon(couponData);
		coupon.PurchaseId = FindCouponInPurchases(couponDefinition.getString("id", string.Empty));
		if(coupon.Id.Contains(COUPON_FIRST_TIME))
		{
			PlayerPrefs.SetString(coupon.Id + "_expiration", (coupon.ExpirationDate).ToString());
		}
		
		Player.AddCoupon(coupon);
		return coupon;
	}
	
	/// <summary>
	/// Returns the first package id that contains couponId anywhere; otherwise it logs a warning
	/// and returns couponId unchanged.
	/// </summary>
	static string FindCouponInPurchases(string couponId)
	{
		foreach(string id in App.StoreConfig.PurchasePackages)
		{
			// nothing comes after "_coupon" string in packageid.
			if(id.IndexOf(couponId) > -1)
			{
				return id;
			}
		}

		Debug.LogWarning("CouponsHandler :: Couldn't find a matching purchase for coupon \"" + couponId + "\"");
		return couponId;
	}

	public string DetermineTypeOfCoupon(bool force=false)
	{
		// select a random of the types
		// it must be random, but weighted
		CouponType couponType = CouponType.bogo;
		// A player with no purchases who is not forced always gets a first_time coupon. The forced
		// path instead follows the sequence cursor.
		if(Player.TotalPurchase > 0 || force)
		{
			if(force)
			{
				switch(sequence)
				{
					case 0:
						couponType = CouponType.first_time;
						break;
					case 1:
						couponType = CouponType.bogo;
						break;
					case 2:
						couponType = CouponType.bonus;
						break;
					case 3:
						couponType = CouponType.discount;
						break;
					case 4:
						couponType = CouponType.special;
						break;
				}
				Debug.Log("seq: "+sequence+ " ( "+couponType.ToString()+" )");
			}
			else
			{
				// Returns one of the codes 0–3 added in SetupWeights, which carry weights of 30,
				// 30, 30 and 10 for special.
				int rand = weights.roll(false);
				switch(rand)
				{
					case 0:	
						couponType = CouponType.bogo;
						break;
					case 1:
						couponType = CouponType.bonus;
						break;
					case 2:
						couponType = CouponType.discount;
						break;
					case 3:	
						couponType = CouponType.special;
						break;
				}
			}
		}
		else
		{
			couponType = CouponType.first_time;
		}
		// select a random number that will be used as the index in the coupon type list
		int nextCouponIndex = GetNextIndexOfCoupon(couponType);
		if(force)
		{
			// Only forced awards move the sequence cursor.
			SetNextSequence(couponType, nextCouponIndex);
		}
		
		Debug.LogWarning("nextCouponIndex:"+nextCouponIndex);
		// An index of 0 means no coupon is offered, which only GetNextIndexOfCoupon returns for a
		// first-time coupon once all three were granted; forced calls get none then either.
		if(nextCouponIndex > 0)
		{
			// Builds a definition id, for example EnumToString(bonus) + "_coupon4" for tier 4 of
			// bonus.
			string theType = EnumToString(couponType) + "_coupon" + nextCouponIndex;
			// Recording first-time grants here, forced calls included, is what lets
			// CanGetCouponByRefresh and GetNextIndexOfCoupon move on to the next first-time tier.
			if(theType == "first_time_coupon1")
				PlayerPrefs.SetString(first_ftb_granted_key, theType);
			else if(theType == "first_time_coupon2"){
				PlayerPrefs.SetString(second_ftb_granted_key, theType);
			}
			else if(theType == "first_time_coupon3"){
				PlayerPrefs.SetString(third_ftb_granted_key, theType);
			}
			return theType;
		}
		
		return null;
	}

	/// <summary>
	/// While first-time tiers 1 and 2 are handed out, the cursor stays at 0, so forced calls run
	/// through first-time tiers 1, 2 and 3 before moving on to bogo.
	/// </summary>
	void SetNextSequence(CouponType grantedType, int grantedIndex)
	{
		// do not increment if first time buyer
		if(grantedType==CouponType.first_time && grantedIndex>=1 && grantedIndex<3){
			return;
		}
		// skip special block if applicable
		string fresh_player_coupon_bitmask = App.Player.fresh_player_coupon;	
		// The player counts as in this flow when fresh_player_coupon contains the character "3"
		// anywhere. Then a special grant resets the cursor to 1 (bogo), so the forced cycle
		// repeats bogo, bonus, discount, special.
		bool is_in_fresh_player_flow = fresh_player_coupon_bitmask.IndexOf("3")>-1;
		if(grantedType==CouponType.special && is_in_fresh_player_flow){
			if(Application.isEditor){
				Debug.LogError("sequence = 1");
			}
			sequence = 1;
			return;
		}
		// all other coupons, just advance
		if(Application.isEditor){
			Debug.LogError("...sequence++");
		}
		sequence ++;
	}


	/// <summary>
	/// Players without purchases get the first coupon at once, the second more than 24 hours after
	/// account creation, the third after 44 hours, and none after that. Both delays count from
	/// created_at, not from the previous grant. Purchasers need at least twice
	/// Economy.periodicIntervalSeconds since Player.last_coupon.
	/// </summary>
	private bool CanGetCouponByRefresh()
	{
		if(Player.TotalPurchase == 0)
		{
			// new users only get the first three coupons, spread over time
			if(PlayerPrefs.HasKey(third_ftb_granted_key))
			{
				return false;
			}
			if(!PlayerPrefs.HasKey(first_ftb_granted_key))
			{
				return true;
			}
			if(PlayerPrefs.HasKey(first_ftb_granted_key) && !PlayerPrefs.HasKey(second_ftb_granted_key))
			{
				if((DateTime.UtcNow - Player.created_at).TotalHours > 24)
				{
					return true;
				}
			}
			if(PlayerPrefs.HasKey(second_ftb_granted_key) && !PlayerPrefs.HasKey(third_ftb_granted_key))
			{
				if((DateTime.UtcNow - Player.created_at).TotalHours > 44)
				{
					return true;
				}
			}
			return false;
		}
		else if( (DateTime.UtcNow - Player.last_coupon).TotalSeconds>= Economy.periodicIntervalSeconds*2){
			return true;
		}else{
			return false;
		}
	}
	
	/// <summary>
	/// Walks the tiers in list order and returns the tier digit of the first tier whose sale_price
	/// is at or above the price. For bogo at 12.0, 4.99 and 9.99 are lower and 19.99 is not, so the
	/// result is 4. A price above every tier gives the last tier.
	/// </summary>
	private int GetTierIndexFromPrice(CouponType couponType, float price)
	{
		int retInd = -1;
		foreach(Dictionary<string, object> coupon in CouponsDefinition[couponType])
		{

			if(coupon.ContainsKey("sale_price"))
			{
				string tid = (string)coupon["id"];
				if((float)coupon["sale_price"] >= price)
				{
					string ind = tid.Substring(tid.Length - 1, 1);
					retInd = int.Parse(ind);
					return retInd;
				} 
			}
		}

		int lastDef = CouponsDefinition[couponType].Count - 1;
		Dictionary<string, object> lastCoupon = CouponsDefinition[couponType][lastDef];
		string lastId = (string)lastCoupon["id"];
		string last = lastId.Substring(lastId.Length - 1, 1);
		retInd = int.Parse(last);
		return retInd;
	}

	/// <summary>
	/// First-time tiers go 1, 2, 3 as the grant keys appear, then 0. Special is always 1. For other
	/// types, for example discount after a 4.00 purchase, the first tier is discount_coupon2,
	/// giving 2, then +1 for discount gives 3. The result is capped at 6, lowered by 1 if the last
	/// purchase was 7 or more days ago, and floored at 2, because these types have no tier 1.
	/// </summary>
	int GetNextIndexOfCoupon(CouponType couponType)
	{
		switch(couponType)
		{
		case CouponType.first_time:
			if(PlayerPrefs.HasKey(third_ftb_granted_key)){
				return 0;
			}else if(PlayerPrefs.HasKey(second_ftb_granted_key)){
				return 3;
			}else if(PlayerPrefs.HasKey(first_ftb_granted_key)){
				return 2;
			}else{
				return 1;
			}
			// special will never go above the first index
		case CouponType.special:
			return 1;
		default:
			// determine index based on player's last purchase price
			int nextIndex = GetTierIndexFromPrice(couponType, Player.LastPurchasePrice);
			if(couponType == CouponType.discount)
			{
				nextIndex++;
			}
			// keep the index within the range of coupon tiers
			if(nextIndex > MAX_QUANTITY_COUPONS )
				nextIndex = MAX_QUANTITY_COUPONS;
			if((DateTime.UtcNow - Player.last_purchase).TotalDays >= 7)
			{
				nextIndex--;
			}
			if(nextIndex < 2 )
				nextIndex = 2;
			
			return nextIndex;
			
		}
	}
	
	/// <summary>
	/// Stored with DateTime.ToString and read back with DateTime.Parse. When the key is missing,
	/// the getter returns now plus 200 days, so that value never counts as expired.
	/// </summary>
	public System.DateTime LastFirstTimeBuyerCouponExpiration
	{
		get
		{
			return DateTime.Parse(PlayerPrefs.GetString(LastCouponOnEarthKey, DateTime.UtcNow.AddDays(200).ToString()));
		}
		
		set
		{
			PlayerPrefs.SetString(LastCouponOnEarthKey, value.ToString());
		}
		
	}
	
	// this call is not allowed to have exceptions
	public bool HasExpiredAllFTBCoupons
	{
		// Purchasers always count as expired. Once the third grant is recorded, the result depends
		// on that coupon's stored expiration. Otherwise, the mere presence of the last-coupon key
		// gives true. Past both checks the key is absent, so the getter's 200-day fallback makes
		// the last comparison false.
		get
		{
			if(pririto.gameadapter.AdsWrapper.IsPurchaser()){
				return true;
			}
			
			if(PlayerPrefs.HasKey(third_ftb_granted_key))
			{
				return HasExpiredFTBCoupon(3);
			}
			
			if(PlayerPrefs.HasKey(LastCouponOnEarthKey))
			{
				return true;
			}
			
			return DateTime.UtcNow > LastFirstTimeBuyerCouponExpiration;
		}
	}

	
	/// <summary>
	/// The key matches the one AddCoupon writes when the coupon's Id is
	/// "first_time_coupon&lt;index&gt;". It returns false when no expiration was stored.
	/// </summary>
	public bool HasExpiredFTBCoupon(int index)
	{
		string ftbstring = "first_time_coupon" + index + "_expiration";
		if(PlayerPrefs.HasKey(ftbstring))
		{
			return DateTime.UtcNow > DateTime.Parse(PlayerPrefs.GetString(ftbstring));
		}
		return false;
	}

	
	/// <summary>
	/// Returns the first type whose string occurs at a position above 0, checked in the order bogo,
	/// bonus, discount, first_time, special. Anything else, including a match only at position 0,
	/// gives bogo.
	/// </summary>
	static CouponType StringToEnum(string couponType)
	{
		Debug.LogWarning("couponType = "+couponType);
		if(couponType.LastIndexOf(COUPON_BOGO) > 0)
			return CouponType.bogo;
		if(couponType.LastIndexOf(COUPON_BONUS) > 0)
			return CouponType.bonus;
		if(couponType.LastIndexOf(COUPON_DISCOUNT) > 0)
			return CouponType.discount;
		if(couponType.LastIndexOf(COUPON_FIRST_TIME) > 0)
			return CouponType.first_time;
		if(couponType.LastIndexOf("special") > 0)
			return CouponType.special;
		return CouponType.bogo;
	}
	
	/// <summary>
	/// The inverse mapping, used to build definition ids and to pick the type list in
	/// GetCouponDefinitionById.
	/// </summary>
	static string EnumToString(CouponType couponType)
	{
		switch(couponType)
		{
			case CouponType.bogo:
				return COUPON_BOGO;
			case CouponType.bonus:
				return COUPON_BONUS;
			case CouponType.discount:
				return COUPON_DISCOUNT;
			case CouponType.first_time:
				return COUPON_FIRST_TIME;
			case CouponType.special:
				return "special";
			default:
				return COUPON_BOGO;
		}
	}
	
	/// <summary>
	/// Here index is a list position, so for bogo, index 0 is bogo_coupon2.
	/// </summary>
	static JsonDictionary GetCouponByIndex(CouponType coupType, int index)
	{
		return new JsonDictionary((Dictionary<string, object>)CouponsDefinition[coupType][index]);
	}

	/// <summary>
	/// Last list position, not the highest tier number: 4 for bogo, 0 for special.
	/// </summary>
	static int GetMaxIndexOfCoupon(CouponType couponType)
	{
		return CouponsDefinition[couponType].Count - 1;
	}

	/// <summary>
	/// Searches Player.Coupons for an exact Id match and returns null when none is found.
	/// </summary>
	public Coupon findCoupon(string id){
		foreach(Coupon c in Player.Coupons){
			if(id == c.Id)
				return c;
		}
		return null;
	}
	
	/// <summary>
	/// Both steps are substring matches: the id must contain the type string and then a
	/// definition's id. A full store package id that ends in, say, "bogo_coupon3" therefore
	/// resolves. The first hit in enumeration order is returned; otherwise a warning is logged and
	/// null returned.
	/// </summary>
	public static JsonDictionary GetCouponDefinitionById(string id)
	{
		foreach(KeyValuePair<CouponType, List<Dictionary<string, object>>> baseDict in CouponsDefinition)
		{
			if(id.LastIndexOf(EnumToString(baseDict.Key)) >= 0)
			{
				foreach(Dictionary<string, object> dictionary in baseDict.Value)
				{
					if(id.LastIndexOf(dictionary["id"].ToString()) > -1)
					{
						return new JsonDictionary(dictionary);
					}
				}
			}
		}

		Debug.LogWarning("No coupon found for id " + id);
		return null;
	}
	
	public static string GetNameKeyFromType(string type)
	{
		Debug.Log("Parsing Coupon "+type+" for name");
		// Enum.Parse needs the exact enum name and is case-sensitive; an unknown name throws
		// ArgumentException.
		return TypeNameKeys[(CouponType)System.Enum.Parse(typeof(CouponType), type)];
	}

	public static string GetDescriptionKeyFromType(string type)
	{
		Debug.Log("Parsing Coupon "+type+" for description");
		return TypeDescriptionKeys[(CouponType)System.Enum.Parse(typeof(CouponType), type)];
	}
	
	public static string GetUiKeysFromType(string type)
	{
		Debug.Log("Parsing Coupon "+type+" for ui");
		return TypeUiKeys[(CouponType)System.Enum.Parse(typeof(CouponType), type)];
	}
	
	/// <summary>
	/// Unparents the object first, since DontDestroyOnLoad works only on root GameObjects. It then
	/// registers the singleton and fills the weight table that non-forced awards roll against.
	/// </summary>
	void Awake()
	{
		transform.parent = null;
		
		_instance = this;
		DontDestroyOnLoad(gameObject);	
		
		SetupWeights();
		_initialized = true;
	}

	/// <summary>
	/// Clearing first keeps repeated calls from adding the codes twice. The codes 0–3 match the
	/// switch in DetermineTypeOfCoupon.
	/// </summary>
	void SetupWeights(){
		// choose from coupons
		weights.replacement = true;
		weights.clear();
		weights.add (0, 30);
		weights.add (1, 30);
		weights.add (2, 30);
		weights.add (3, 10);		// specials
	}

	// Use this for initialization
	void Start ()
	{

	}
	
	/// <summary>
	/// Creates a GameObject on first use. AddComponent runs Awake at once, which also sets
	/// _instance and the weights.
	/// </summary>
	public static CouponsHandler Instance
	{
		get
		{
			if(_instance == null)
			{
				GameObject go = new GameObject("CouponsHandler");
				_instance = go.AddComponent<CouponsHandler>();
			}
			return _instance;
		}
	}

	/// <summary>
	/// PlayerPrefs key behind LastFirstTimeBuyerCouponExpiration; HasExpiredAllFTBCoupons also
	/// checks whether it exists.
	/// </summary>
	static string LastCouponOnEarthKey = "last_coupon_ever";
}
