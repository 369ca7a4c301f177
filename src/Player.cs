using System;
using System.Collections.Generic;
using UnityEngine;
using pririto.storage;

/// <summary>
/// The local player: level, experience and credits, with the properties kept beside them.
/// Everything is saved in PlayerPrefs; a player with nothing saved starts new.
/// </summary>
public class Player
{
	private const decimal INITIAL_CREDITS = 5000;

	public int level;
	public decimal experience;
	public bool isNew;
	public string id;
	public string uuid;
	// The A/B group of the player, from its install id.
	public string playerBucket;
	// The code the player quotes to support.
	public string support;
	public DateTime created_at;
	public DateTime last_purchase;
	public DateTime last_coupon;
	public DateTime last_daily_credits;
	public DateTime last_fresh_player_coupon;
	public int NumPurchase;
	// The skus bought, oldest first.
	public List<object> PurchaseLog;
	public int bonuses_collected;
	public float TotalPurchase;
	// What the player really paid: a coupon's purchase counts at its sale price, as TotalPurchase.
	public float ActualTotalPurchase { get { return TotalPurchase; } }
	public float LastPurchasePrice;
	// The biggest credits package bought; a single space until the first purchase.
	public string MaxItemPurchased;
	// Set by the game when the player runs out of credits; the out-of-credits flow counts its shows then.
	public bool JustOOC;
	// Which of the fresh player coupons were granted, as digits.
	public string fresh_player_coupon;
	public Dictionary<string, object> PLAYER_STATS;
	public List<Coupon> coupons = new List<Coupon>();

	private decimal _credits;
	private PlayerProperties _properties;

	public Player()
	{
		isNew = !PlayerPrefs.HasKey("player_credits");
		if (isNew)
		{
			level = 1;
			experience = 0;
			_credits = INITIAL_CREDITS;
			uuid = Guid.NewGuid().ToString("N");
			id = uuid;
		}
		else
		{
			level = PlayerPrefs.GetInt("player_level", 1);
			experience = decimal.Parse(PlayerPrefs.GetString("player_experience", "0"));
			_credits = decimal.Parse(PlayerPrefs.GetString("player_credits", "0"));
			uuid = PlayerPrefs.GetString("player_uuid", Guid.NewGuid().ToString("N"));
			id = PlayerPrefs.GetString("player_id", uuid);
		}
		support = id;
		created_at = GetDate("player_created_at", DateTime.UtcNow);
		last_purchase = GetDate("player_last_purchase", JsonDictionary.UnixTimeZero);
		last_coupon = GetDate("player_last_coupon", JsonDictionary.UnixTimeZero);
		last_daily_credits = GetDate("player_last_daily_credits", JsonDictionary.UnixTimeZero);
		NumPurchase = PlayerPrefs.GetInt("player_num_purchase", 0);
		PurchaseLog = (List<object>)MiniJSON.Json.Deserialize(PlayerPrefs.GetString("player_purchase_log", "[]"));
		bonuses_collected = PlayerPrefs.GetInt("player_bonuses_collected", 0);
		TotalPurchase = PlayerPrefs.GetFloat("player_total_purchase", 0f);
		LastPurchasePrice = PlayerPrefs.GetFloat("player_last_purchase_price", 0f);
		MaxItemPurchased = PlayerPrefs.GetString("player_max_item_purchased", " ");
		fresh_player_coupon = PlayerPrefs.GetString("player_fresh_player_coupon", "");
		PLAYER_STATS = (MiniJSON.Json.Deserialize(PlayerPrefs.GetString("player_stats", "{}")) as Dictionary<string, object>);
		foreach (object coupon in (List<object>)MiniJSON.Json.Deserialize(PlayerPrefs.GetString("player_coupons", "[]")))
			coupons.Add(new Coupon((Dictionary<string, object>)coupon));
		playerBucket = System.Convert.ToInt32(uuid.Substring(0, 1), 16) % 2 == 0 ? "A" : "B";
		_properties = new PlayerProperties(isNew);
		if (isNew)
			SaveState();
	}

	public decimal credits
	{
		get { return _credits; }
		set
		{
			PropertyLogManager.TrackProperty("credits", _credits, value);
			_credits = value;
		}
	}

	public PlayerProperties Properties { get { return _properties; } }

	public List<Coupon> Coupons { get { return coupons; } }

	/// <summary>Gives the player a coupon; the award time is what spaces out the next one.</summary>
	public void AddCoupon(Coupon coupon)
	{
		coupons.Add(coupon);
		last_coupon = DateTime.UtcNow;
		SaveState();
	}

	private static DateTime GetDate(string key, DateTime missing)
	{
		string text = PlayerPrefs.GetString(key, "");
		return text == "" ? missing : DateTime.Parse(text, null, System.Globalization.DateTimeStyles.RoundtripKind);
	}

	public void AddCredits(decimal amount)
	{
		credits = _credits + amount;
	}

	/// <summary>The player as the server takes it.</summary>
	public Dictionary<string, object> Encode()
	{
		Dictionary<string, object> json = new Dictionary<string, object>();
		json.Add("id", id);
		json.Add("uuid", uuid);
		json.Add("level", level);
		json.Add("experience", experience);
		json.Add("credits", _credits);
		_properties.Encode(ref json);
		return json;
	}

	public void SaveState()
	{
		PlayerPrefs.SetInt("player_level", level);
		PlayerPrefs.SetString("player_experience", experience.ToString());
		PlayerPrefs.SetString("player_credits", _credits.ToString());
		PlayerPrefs.SetString("player_uuid", uuid);
		PlayerPrefs.SetString("player_id", id);
		PlayerPrefs.SetString("player_created_at", created_at.ToString("o"));
		PlayerPrefs.SetString("player_last_purchase", last_purchase.ToString("o"));
		PlayerPrefs.SetString("player_last_coupon", last_coupon.ToString("o"));
		PlayerPrefs.SetString("player_last_daily_credits", last_daily_credits.ToString("o"));
		PlayerPrefs.SetInt("player_num_purchase", NumPurchase);
		PlayerPrefs.SetString("player_purchase_log", MiniJSON.Json.Serialize(PurchaseLog));
		PlayerPrefs.SetInt("player_bonuses_collected", bonuses_collected);
		PlayerPrefs.SetFloat("player_total_purchase", TotalPurchase);
		PlayerPrefs.SetFloat("player_last_purchase_price", LastPurchasePrice);
		PlayerPrefs.SetString("player_max_item_purchased", MaxItemPurchased);
		PlayerPrefs.SetString("player_fresh_player_coupon", fresh_player_coupon);
		PlayerPrefs.SetString("player_stats", MiniJSON.Json.Serialize(PLAYER_STATS));
		List<object> saved = new List<object>();
		foreach (Coupon coupon in coupons)
			saved.Add(coupon.Encode());
		PlayerPrefs.SetString("player_coupons", MiniJSON.Json.Serialize(saved));
		_properties.Save();
	}
}
