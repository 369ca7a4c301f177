using System;
using System.Collections.Generic;
using UnityEngine;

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
		_properties.Save();
	}
}
