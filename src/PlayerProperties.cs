/*
 * Holds a player's coins, keys, powerups, scrapbooks, eggs, profile, AI credits and a "more games"
 * bonus time, and moves them between PlayerPrefs, server diffs and an outgoing JSON dictionary.
 * The constructor either seeds defaults or reads every PlayerPrefs key that Save writes, so the
 * two must use the same key names. Powerups, scrapbooks and eggs are stored as MiniJSON strings
 * and parsed back by the Parse* methods, which replace the whole collection each time. Update
 * applies server values and then posts "OnServerDataReceived".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using pririto.storage;



[System.Serializable]
public class PlayerProperties {
	/// <summary>
	/// The same key is used in the encoded JSON, in server diffs and in PlayerPrefs.
	/// </summary>
	private const string last_more_games_key = "last_more_games";

	public Dictionary<string, int> powerups = new Dictionary<string, int>();
	[SerializeField]
	private Dictionary<string, Dictionary<string, object>> _scrapbooks = new Dictionary<string, Dictionary<string, object>>();
	[SerializeField]
	private Dictionary<int, DateTime> _eggs = new Dictionary<int, DateTime>();
	private string _profile_name = "default";
	public int lifetimeTournaments = 0;
	
	//CREDITS
	private decimal _creditsAI1 = 0;
	private decimal _creditsAI2 = 0;
	private decimal _creditsAI3 = 0;

	/// <summary>
	/// The Unix-epoch value marks the time as unset: SetLastMoreGamesFromDiff only replaces that
	/// value, and ResetLastMoreGames restores it.
	/// </summary>
	public DateTime last_more_games_bonus = JsonDictionary.UnixTimeZero;

	/// <summary>
	/// Neither branch writes to PlayerPrefs; a new player's defaults are stored only once Save is
	/// called.
	/// </summary>
	public PlayerProperties(bool isPlayerNew) {
		if (isPlayerNew) {
			CreateNew();
		} else {
			LoadFromLocal();
		}
	}

	/// <summary>
	/// Uses Add, so the caller's dictionary must not already hold these keys or Dictionary throws.
	/// Scrapbooks, eggs, profile and credits are not encoded.
	/// </summary>
	public void Encode(ref Dictionary<string, object> jsonPlayer) {
		jsonPlayer.Add("coins", coins);
		jsonPlayer.Add("keys", keys);
		jsonPlayer.Add("powerups", powerups);

		jsonPlayer.Add(last_more_games_key, last_more_games_bonus.ToString());
		EditorLog("ENCODE ~ last_more_games, " + last_more_games_bonus.ToString());
	}
	


	/// <summary>
	/// Only touches the bonus time and, unlike Update, posts no notification.
	/// </summary>
	public void UpdateData(IDictionary diff) {
		SetLastMoreGamesFromDiff(diff);
	}

	/// <summary>
	/// A key whose value is null keeps the local coins or keys. A powerups entry replaces the local
	/// map as a whole.
	/// </summary>
	public void Update(IDictionary diff) {
		//sets server values
		
		keys = diff["keys"] != null? int.Parse(diff["keys"].ToString()) : keys;
		coins = diff["coins"] != null? int.Parse(diff["coins"].ToString()) : coins;
		if (diff["powerups"] != null) { 
			ParsePowerups(diff["powerups"] as IDictionary); 
		}
		
		// The count only grows: a server value of 3 against a local 5 leaves 5, and a missing key
		// gives 0, which never wins.
		int temp = diff.Contains("lifetime_tournaments") ? int.Parse(diff["lifetime_tournaments"].ToString()) : 0;
		if (temp > lifetimeTournaments) {
			lifetimeTournaments = temp;
		}

	
		SetLastMoreGamesFromDiff(diff);
		
		// Posted after every field is set. Observer exceptions are logged and not rethrown, so
		// Update still returns normally.
		try{
			NotificationCenter.DefaultCenter.PostNotification(null, "OnServerDataReceived");
		}catch(Exception e) {
			UnityEngine.Debug.LogError("PlayerProperties.Update : " + e.Message + ", " + e.StackTrace);
		}
	}
	
	/// <summary>
	/// One-shot read: returns true once per set flag, then clears it.
	/// </summary>
	public bool ReceivedHDGift() {
		if (receivedHDAward) {
			receivedHDAward = false;
			return true;
		}
		
		return false;
	}
	
	
	/// <summary>
	/// Values go through ToString and int.Parse, so a JSON number like 3 or the string "3" both
	/// give 3. A null input leaves an empty map.
	/// </summary>
	private void ParsePowerups(IDictionary diff) {
		powerups = new Dictionary<string, int>();
		if (diff == null) { return; }
		Dictionary<string, object> temp = diff as Dictionary<string, object>;
		foreach (KeyValuePair<string, object> o in temp) {
			powerups.Add(o.Key, int.Parse(o.Value.ToString()));
		}
	}

	
	public void RemovePowerup(string id) {
		// Unknown ids are ignored, and the entry is kept even when its count reaches zero.
		if (powerups.ContainsKey(id)) { powerups[id] --; }
		
	}
	
	
	public int GetPowerupQuantity(string id) {
		if (!powerups.ContainsKey(id)) { return 0; }
		return powerups[id];
	}
	
	
	public int GetPowerupTotalQuantity() {
		int res = 0;
		foreach (KeyValuePair<string, int> p in powerups) {
			res += p.Value;
		}
		return res;
	}
	
	#region SCRAPBOOKS
	
	
	public void AddScrapbook(string key, DateTime availableWhen) {
		// Overwrites any scrapbook with the same key, dropping its collected pieces.
		_scrapbooks[key] = new Dictionary<string, object> { { "available", availableWhen }, { "scraps", new List<int>() } };
		
		UnityEngine.Debug.LogWarning("Finished adding a scrapbook to the player " + MiniJSON.Json.Serialize(_scrapbooks[key]));
	}
	
	
	public void AddScrapPiece(string scrapbookId, int piece) {
		// A piece already present is not added twice. An unknown scrapbookId makes the Dictionary
		// indexer throw.
		if (!(Scrapbooks[scrapbookId]["scraps"] as IList).Contains(piece)) {
			(Scrapbooks[scrapbookId]["scraps"] as IList).Add(piece);
		}
	}
	
	
	/// <summary>
	/// Picks the available scrapbook with the latest "available" time. For example, A at day 1 and
	/// B at day 3, both past, gives B. On ties the first one enumerated wins. Returns null when
	/// none are available.
	/// </summary>
	public string GetCurrentScrapbook() {
		IDictionary available = GetAvailableScrapbooks();
		if (available.Keys.Count == 0) { return null; }
		
		IEnumerator e = available.Keys.GetEnumerator();
		e.MoveNext();
		string winner = e.Current as string;
		foreach (KeyValuePair<string, object> kvp in available as Dictionary<string, object>) {
			Dictionary<string, object> active = kvp.Value as Dictionary<string, object>;
			Dictionary<string, object> current = available[winner] as Dictionary<string, object>;
			if ((DateTime)active["available"] > (DateTime)current["available"]) { winner = kvp.Key; }
		}
		
		return winner;
	}
	
	
	public TimeSpan GetRemainingTimeForScrapbook() {
		// A scrapbook lasts 7 days from its available time. One that opened 2 days ago gives about
		// 5 days, and the span turns negative once the week is past.
		Dictionary<string, object> temp = Scrapbooks[GetCurrentScrapbook()];
		
		DateTime when = (DateTime)temp["available"];
		when = when.AddDays(7);
		
		TimeSpan difference = when - DateTime.UtcNow;
		
		return difference;
	}
	
	
	public List<int> GetPlayerScrapsForScrapbook(string id) {
		if (_scrapbooks.ContainsKey(id)) {
			// Returns the stored list itself, so changes to it write through.
			return _scrapbooks[id]["scraps"] as List<int>;
		}
		return null;
	}
	
	
	public IDictionary GetAvailableScrapbooks() {
		IDictionary oSB = new Dictionary<string, object>();
		
		foreach (KeyValuePair<string, Dictionary<string, object>> sb in _scrapbooks) {
			// Only strictly past times count. The result is a new dictionary, but its values are
			// the same inner dictionaries.
			if (DateTime.UtcNow > (DateTime)sb.Value["available"]) {
				oSB.Add(sb.Key, sb.Value);
			}
		}
		
		return oSB;
	}
	
	
	private void ParseScrapbooks(IDictionary objects) {
		_scrapbooks = new Dictionary<string, Dictionary<string, object>>();
		foreach (KeyValuePair<string, object> o in objects as Dictionary<string, object>) {
			string id = o.Key;
			List<int> validScraps = new List<int>();
			Dictionary<string, object> oSB = new Dictionary<string, object> { { "scraps" , validScraps } };
			// The time is parsed from its string form, and the pieces go through ToString, so JSON
			// numbers become int.
			DateTime available = DateTime.Parse((o.Value as IDictionary)["available"].ToString());
			oSB.Add("available", available);
			
			IList aScraps = (o.Value as IDictionary)["scraps"] as IList;
			
			foreach (object s in aScraps) {
				(oSB["scraps"] as List<int>).Add(int.Parse(s.ToString()));
			}
			
			_scrapbooks[id] = oSB;
		}
	}
	
	#endregion
	
	#region EGGS
	
	public void AddEgg() {
		// New id is the highest id plus one, so an empty collection starts at 1. A removed id is
		// reused only if it was the highest.
		int maxId = GetMaxId(_eggs);
		maxId ++;
		
		DateTime whenReady = DateTime.UtcNow.AddSeconds(GetRandomSeconds());
		_eggs.Add(maxId, whenReady);
		
		// The local notification is scheduled 10 seconds before the egg is ready.
		pririto.plugins.LocalNotificationsPlugin.PostNotification(pririto.plugins.NotificationType.EGG_HATCH, whenReady.AddSeconds(-10), null, null);
	}
	
	public int GetRandomSeconds() {
		int eggTime = 60*60*24;
		
		// Random.value is in 0..1, so the total is 86400 to 264400 seconds, between one day and
		// about 3.06 days.
		eggTime += (int)(UnityEngine.Random.value * 89000 * 2);
		
		return eggTime;
	}
	
	public void RemoveEgg(int id) {
		if (_eggs.ContainsKey(id)) {
			_eggs.Remove(id);
		}
	}
	
	
	private int GetMaxId(Dictionary<int, DateTime> collect) {
		int maxKey = 0;
		// Keys of 0 or below never raise the result above its starting 0.
		foreach (KeyValuePair<int, DateTime> k in collect) {
			if (k.Key > maxKey) { maxKey = k.Key; }
		}
		return maxKey;
	}
	
	
	private void ParseEggs(IDictionary objects) {
		_eggs = new Dictionary<int, DateTime>();
		
		foreach (KeyValuePair<string, object> o in objects as Dictionary<string, object>) {
			// JSON object keys are strings, so egg ids are parsed back to int.
			int key = int.Parse(o.Key);
			DateTime when = DateTime.Parse(o.Value.ToString());
			_eggs.Add(key, when);
		}
	}
	
	
	#endregion
	
	
	private void CreateNew() {
		coins = Economy.initialCoins;
		keys = Economy.initialKeys;
		powerups = new Dictionary<string, int>();
		_scrapbooks = new Dictionary<string, Dictionary<string, object>>();
		_eggs = new Dictionary<int, DateTime>();
		freeEgg = 0;
		_profile_name = "Player";
		profile_avatar_id = 0;
		lifetimeTournaments = 0;
	}


	/// <summary>
	/// Missing keys fall back to defaults here, for example 0 coins, not the Economy values
	/// CreateNew uses.
	/// </summary>
	private void LoadFromLocal() {
		
		coins = PlayerPrefs.GetInt ("player_coins", 0);
		keys = PlayerPrefs.GetInt ("player_keys", 0);
		ParsePowerups (MiniJSON.Json.Deserialize (PlayerPrefs.GetString ("player_powerups", "{}")) as IDictionary);
		ParseScrapbooks (MiniJSON.Json.Deserialize (PlayerPrefs.GetString ("player_scrapbooks", "{}")) as IDictionary);
		ParseEggs (MiniJSON.Json.Deserialize (PlayerPrefs.GetString ("player_eggs", "{}")) as IDictionary);
		freeEgg = PlayerPrefs.GetInt ("player_free_egg", 0);
		_profile_name = PlayerPrefs.GetString ("player_profile_name", "Player");
		profile_avatar_id = PlayerPrefs.GetInt ("player_profile_avatar_id", 0);
		lifetimeTournaments = PlayerPrefs.GetInt ("player_lifetime_tournaments", 0);
		
		// Goes through the property setters, so each load reports to
		// PropertyLogManager.TrackProperty.
		creditsAI1 = ParseCreditsAI("player_creditsAI1");
		creditsAI2 = ParseCreditsAI("player_creditsAI2");
		creditsAI3 = ParseCreditsAI("player_creditsAI3");
		
		LoadLastMoreGamesFromLocal();
	}


	public void Save() {

		PlayerPrefs.SetInt ("player_coins", coins);
		PlayerPrefs.SetInt ("player_keys", keys);
		PlayerPrefs.SetString ("player_powerups", MiniJSON.Json.Serialize (powerups));
		PlayerPrefs.SetString ("player_scrapbooks", MiniJSON.Json.Serialize (Scrapbooks));
		PlayerPrefs.SetString ("player_eggs", MiniJSON.Json.Serialize (Eggs));
		PlayerPrefs.SetInt ("player_free_egg", freeEgg);
		PlayerPrefs.SetString ("player_profile_name", _profile_name);
		PlayerPrefs.SetInt ("player_profile_avatar_id", profile_avatar_id);
		PlayerPrefs.SetInt ("player_lifetime_tournaments", lifetimeTournaments);
		
		PlayerPrefs.SetString("player_creditsAI1", _creditsAI1.ToString());
		PlayerPrefs.SetString("player_creditsAI2", _creditsAI2.ToString());
		PlayerPrefs.SetString("player_creditsAI3", _creditsAI3.ToString());
		
		SaveLastMoreGamesToLocal();
		
		// Flushes everything set above to disk in one step.
		PlayerPrefs.Save ();
	}

	#region Getters/Setters

	public Dictionary<string, Dictionary<string, object>> Scrapbooks {
		get {
			return _scrapbooks;
		}
	}
	public Dictionary<int, DateTime> Eggs {
		get {
			return _eggs;
		}
	}
	
	public string profile_name {
		get {
			return _profile_name;
		}
		set {
			// Save runs only when the name actually changes, so assigning the same name costs
			// nothing.
			bool different = _profile_name != value;
			_profile_name = value;
			if (different) {
				Save();
			}
		}
	}

	[SerializeField]
	public int profile_avatar_id = 1;

	public int LifetimeTournaments {
		get {
			return lifetimeTournaments;
		}
		set {
			lifetimeTournaments = value;
		}
	}
	
	
	public int coins = 10;

	public int keys = 10;

	public bool receivedHDAward;

	public decimal creditsAI1 {
		get {
			return _creditsAI1;
		}
		set {
			PropertyLogManager.TrackProperty("creditsAI1", _creditsAI1, value);
			_creditsAI1 = value;
		}
	}
	
	public decimal creditsAI2 {
		get {
			return _creditsAI2;
		}
		set {
			PropertyLogManager.TrackProperty("creditsAI2", _creditsAI2, value);
			_creditsAI2 = value;
		}
	}
	
	public decimal creditsAI3 {
		get {
			return _creditsAI3;
		}
		set {
			PropertyLogManager.TrackProperty("creditsAI3", _creditsAI3, value);
			_creditsAI3 = value;
		}
	}
	
	public int freeEgg;

	#endregion Getters/Setters
	
	private decimal ParseCreditsAI(string key) {
		decimal result = 0;
		try {
			// Save stores credits as strings. If the string fails to parse, including when the key
			// is absent, the int stored under the key is used, or 0.
			result = decimal.Parse(PlayerPrefs.GetString(key));
		}
		catch (Exception) {
			result = decimal.Parse(PlayerPrefs.GetInt(key, 0).ToString());
		}
		return result;
	}

	private void SetLastMoreGamesFromDiff(IDictionary diff) {
		EditorLog(">> SETTING LAST MORE GAMES FROM DIFF...");
		// An unset time (the Unix epoch) is the only value this replaces. When the diff has a time,
		// that time is used. Otherwise the time is set to one day ago. Any other value is left as
		// it is.
		if (last_more_games_bonus == JsonDictionary.UnixTimeZero) {
			if (diff.Contains(last_more_games_key)) {
				EditorLog(diff[last_more_games_key].ToString());
				last_more_games_bonus = DateTime.Parse(diff[last_more_games_key].ToString());
			}
			else {
				EditorLog("...NOPE...");
				// With no server value, the time becomes 86400 seconds before now.
				last_more_games_bonus = DateTime.UtcNow.AddSeconds(-60*60*24);
			}
		}
		
		EditorLog("<< " + last_more_games_bonus.ToString());
	}

	private void SaveLastMoreGamesToLocal() {
		PlayerPrefs.SetString(last_more_games_key, last_more_games_bonus.ToString());
	}

	private void LoadLastMoreGamesFromLocal() {
		if (PlayerPrefs.HasKey(last_more_games_key)) {
			// Expects the DateTime.ToString format written by SaveLastMoreGamesToLocal.
			last_more_games_bonus = DateTime.Parse(PlayerPrefs.GetString(last_more_games_key));
		}
	}
	
	
	private static void EditorLog(string s) {
		// In the editor this logs as an error so it shows up; builds log a warning.
		if (Application.isEditor) {
			Debug.LogError("(Editor-only error): " + s);
		}
		else {
			Debug.LogWarning(s);
		}
	}

	public void ResetLastMoreGames() {
		last_more_games_bonus = JsonDictionary.UnixTimeZero;
		// Only this key is set, with no PlayerPrefs.Save, so it is flushed by the next Save call.
		SaveLastMoreGamesToLocal();
	}
}
