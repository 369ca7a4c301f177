/*
 * Turns calls to the three-argument trackEvent into running numeric totals per event name, held in
 * tracking and saved through DataStoring after every change. It also builds weighted aggregates in
 * trackWeighted: a weight count plus summed amounts for return-to-player ratios, bonus-collect
 * sizes, and plays between a bonus or purchase and running out of credits. Each add calls sync,
 * which posts both sets to /api/events with the player id, bucket and economy version. It does so
 * at most every minutesToUpdate minutes, only while the server is reachable and no post is
 * pending. The sent dictionaries are swapped for empty ones when posting, and onRequestResponse
 * clears the pending flag and restarts the timer. Construct first, then call initEconomyVersion so
 * the stored version can be compared.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using P31RestKit;

public class CurrencyTracker : Tracker
{
	/// <summary>
	/// Key under which DataStoring saves and loads the totals.
	/// </summary>
	private string fileName = "CurrencyTracker";
	/// <summary>
	/// Minimum number of minutes between two posts; sync returns early until more than this has
	/// passed.
	/// </summary>
	private int minutesToUpdate = 3;

	/// <summary>
	/// Read from PlayerPrefs in the constructor and empty on first run, so the first
	/// initEconomyVersion call always counts as a change.
	/// </summary>
	private string lastEconomyVersion = "";
	/// <summary>
	/// "0.0" is the unset value; while it holds, sync leaves the economy key out of the post.
	/// </summary>
	private string ECONOMY_VERSION = "0.0";

	/// <summary>
	/// Events added since the last completed sync; sync skips when this is zero.
	/// </summary>
	private int count;
	private IDictionary<string, object> tracking;
	private DataStoring dataStoring;
	private DateTime lastUpdate;
	/// <summary>
	/// True from the moment a post is sent until onRequestResponse runs.
	/// </summary>
	private bool synching;

	/// <summary>
	/// -1 means no paid spend has been seen yet, so win events produce no ratio until one arrives.
	/// </summary>
	private decimal _lastSpend = -1;
	/// <summary>
	/// Play counters use -1 for not counting and start at 0 when a bonus collect or purchase is
	/// tracked.
	/// </summary>
	private int _playsSinceBonusCollect = -1;
	private int _playsSincePurchase = -1;
	private string _lastPurchaseQuantity= "";

	/// <summary>
	/// Null until the first weighted event and again after each send; each entry holds "weight"
	/// and, depending on flags, "amount" and/or "f_amount".
	/// </summary>
	private Dictionary<string, Dictionary<string, object>> weightedEvents = null;

	public CurrencyTracker ()
	{
		dataStoring = new DataStoring();
		count = 0;
		tracking = getLocalEvents();
		lastUpdate = getLastUpdate();
		lastEconomyVersion = getLastEconomyVersion();
	}

	/// <summary>
	/// On a version change, the saved totals are wiped before new events accrue, and the new
	/// version is persisted so the wipe happens once per change.
	/// </summary>
	public void initEconomyVersion(string economyVersion) {
		ECONOMY_VERSION = economyVersion;
		if (lastEconomyVersion != ECONOMY_VERSION) {
			tracking.Clear();
			dataStoring.SaveData(tracking, fileName);
			saveEconomyVersion();
		}
	}

	/// <summary>
	/// This and the other empty overrides, down to trackCharge, record nothing; only the
	/// three-argument trackEvent feeds data.
	/// </summary>
	public override void identify(string id)
	{

	}

	public override void increment(string eventName, string eventValue)
	{

	}

	public override void peopleIncrement(string eventName, string eventValue)
	{
		
	}

	public override void trackEvent(string eventName, Dictionary<string, object> data)
	{

	}
	
	public override void peopleProperty(string propertyName, string propertyValue)
	{

	}
	
	public override void superProperty(string propertyName, string propertyValue)
	{

	}

	public override void trackEvent(string eventName, string propertyName, string propertyValue)
	{
		Debug.Log("CurrencyTracker: Tracking " + eventName + " : " + propertyValue);

		// A paid play is a spin or hand spend that is neither a free nor a bonus spin; the play
		// counters only advance while they are not -1.
		if ((eventName.Contains("Spin Spend") || eventName.Contains("Hand Spend"))
		    && !eventName.Contains("Free Spin") && !eventName.Contains("Bonus Spin")) {
				_lastSpend = decimal.Parse(propertyValue);
				if (_playsSinceBonusCollect != -1) {
					_playsSinceBonusCollect++;
				}
				if (_playsSincePurchase != -1) {
					_playsSincePurchase++;
				}
		} else if (eventName.Contains("Spin Win") || eventName.Contains("Hand Win")) {
			if (_lastSpend != -1) {
				if (!eventName.Contains("Free Spin") && !eventName.Contains("Bonus Spin")) {
					decimal win = decimal.Parse(propertyValue);
					decimal percent = win / _lastSpend;
					// Example: last spend 200 and "Slot Spin Win" of 50 give percent 0.25, added
					// to f_amount of "Slot Weighted Spin RTP" with weight +1.
					trackWeighted(eventName.Replace("Spin Win", "Weighted Spin RTP").Replace("Hand Win", "Weighted Hand RTP"), 1, 0, percent, false, true);
				}
			}
		}

		if (eventName == Events.PERIODIC_CREDITS) {
			_playsSinceBonusCollect = 0;
            // Int32.Parse needs an integral string here, while add below also parses the same
            // value as a decimal.
            trackWeighted("Average Bonus Collect", 1, Int32.Parse(propertyValue), 0, true);
		}

		if (eventName == Events.PURCHASE_CREDITS) {
			_lastPurchaseQuantity = propertyValue;
			_playsSincePurchase = 0;
		}

		if (eventName == Events.OUT_OF_CREDITS) {
			if (_playsSinceBonusCollect != -1) {
				// Resetting to -1 after recording means a second out-of-credits without a new
				// bonus collect records nothing.
				trackWeighted("Plays From Bonus to OOC", 1, _playsSinceBonusCollect, 0, true);
				_playsSinceBonusCollect = -1;
			}
			if (_playsSincePurchase != -1 && _lastPurchaseQuantity != "") {
                // The purchase quantity is part of the name, so each purchase size gets its own
                // aggregate.
                trackWeighted("Plays From Purchase " + _lastPurchaseQuantity + " to OOC", 1, _playsSincePurchase, 0, true);
				_playsSincePurchase = -1;
				_lastPurchaseQuantity = "";
			}
		}
		// Every event reaches add, including the special ones above, so each propertyValue must
		// parse as a number.
		add(eventName, propertyValue);
	}
	
	private void add(string eventName, string delta)
	{
		// NumberStyles.Any accepts signs, separators and currency symbols under the current
		// culture; example: stored 150 plus delta "25" gives 175.
		decimal value = decimal.Parse(delta, System.Globalization.NumberStyles.Any);
		
		if (tracking.ContainsKey(eventName))
		{
			// Loaded values may not be decimals, so the stored value is turned back into a string
			// and reparsed.
			decimal tmp = decimal.Parse(tracking[eventName].ToString(), System.Globalization.NumberStyles.Any);
			tracking[eventName] = tmp + value;
		}
		else
			tracking.Add(eventName, value);
		
		dataStoring.SaveData(tracking, fileName);
		
		++count;
		
		sync();
	}

    // bool useAmount sends the int amount for weighted data
	// bool useFAmount sends the decimal f_amount for weighted data
	private void trackWeighted(string name, int weight, int amount = 0, decimal d_amount = 0, bool useAmount = false, bool useFAmount = false)
	{
		if (useAmount) {
			Debug.Log("CurrencyTracker: Tracking Weighted " + name + " : " + amount + " amount, " + weight + " weight");
		}
		if (useFAmount) {
			Debug.Log("CurrencyTracker: Tracking Weighted " + name + " : " + d_amount + " f_amount, " + weight + " weight");
		}

        //keep track of weighted events added
        if (weightedEvents == null) {
			weightedEvents = new Dictionary<string, Dictionary<string, object>>();
		}

		Dictionary<string, object> e;
		// An existing entry is read with casts to int and decimal, so a name must always be
		// tracked with the same useAmount/useFAmount flags; otherwise the needed key is missing.
		if (weightedEvents.ContainsKey (name)) {
			e = weightedEvents [name];
            e["weight"] = (int)e["weight"] + weight;
            if (useAmount)
            {
                e["amount"] = (int)e["amount"] + amount;
            }
            if (useFAmount) {
                e["f_amount"] = (decimal)e["f_amount"] + d_amount;
            }
		} else {
			e = new Dictionary<string, object> ();

            e.Add("weight", weight);
            if (useAmount)
            {
                e.Add("amount", amount);
            }
            if (useFAmount) {
                e.Add("f_amount", d_amount);
            }
		}
		// Whether the entry is new or updated, this pair leaves exactly one entry under the name.
		weightedEvents.Remove (name);
		weightedEvents.Add (name, e);
	}

	private IDictionary<string, object> getLocalEvents()
	{
		// The loaded object is cast to Dictionary<string, object>; a null result from LoadData
		// becomes an empty dictionary.
		Dictionary<string, object> tmp = (Dictionary<string, object>)dataStoring.LoadData(fileName, null);
		if (tmp == null)
			tmp = new Dictionary<string, object>();
		return tmp;
	}

	private DateTime getLastUpdate()
	{
		// On first run, the current time is stored and returned, so the first sync waits a full
		// interval; the value round-trips through DateTime.ToString and Parse.
		DateTime last = DateTime.UtcNow;
		string lastID = "CurrencyTrackerLastUpdate";
		string lastString = PlayerPrefs.GetString(lastID, string.Empty);
		if (lastString == string.Empty)
		{
			PlayerPrefs.SetString(lastID, last.ToString());
			return last;
		}
		last = DateTime.Parse(lastString);
		return last;
	}

	private string getLastEconomyVersion()
	{
		return PlayerPrefs.GetString("CurrencyTrackerLastEconomyVersion", string.Empty);
	}

	private void saveEconomyVersion() {
		PlayerPrefs.SetString("CurrencyTrackerLastEconomyVersion", ECONOMY_VERSION);
		lastEconomyVersion = ECONOMY_VERSION;
	}

	public override void trackCharge(string amount, Dictionary<string, object> options)
	{

	}
	
	private void sync()
	{
		//dont call sync again while doing a sync, fire and forget
		if (synching)
			return;

		//dont sync if there is no data yet
		if (count <= 0)
			return;

		//dont sync if we cant reach the server
		if (!App.ApiRequester.Reachable())
			return;

		//dont sync if not enough time has passed yet
		TimeSpan time = DateTime.UtcNow - lastUpdate;
		// Example: 2.5 minutes elapsed gives -0.5 and returns; exactly 3 minutes gives 0 and also
		// returns.
		double deltaTime = time.TotalMinutes - minutesToUpdate;
		if (deltaTime <= 0)
			return;

		// Cleared only in onRequestResponse, so until a response arrives, every later sync returns
		// at the first check.
		synching = true;

		//send player info, send tracking data, let the server hunt down the correct event in the db
		Dictionary<string, object> content = new Dictionary<string, object>();
		content.Add("user_public_id", App.Player.id);
		content.Add("data", tracking);
		// The sent totals are detached too, so events tracked before the response stay for the next
		// sync.
		tracking = new Dictionary<string, object>();
        content.Add("bucket", App.Player.playerBucket);
		if (ECONOMY_VERSION != "0.0") {
			content.Add ("economy", ECONOMY_VERSION);
		}
		if (weightedEvents != null) {
			content.Add ("weighted_data", weightedEvents);
			// Weighted data is detached when sent, like the plain totals.
			weightedEvents = null;
		}
		// Completion is handled in onRequestResponse, which resets the flag and timer.
		App.ApiRequester.DoPost("/api/events", content, onRequestResponse, 10, false);
	}


	private void onRequestResponse(string method, Dictionary<string, object> response)
	{
		// Runs for whatever response arrives. The sent totals are gone and the timer restarts
		// either way.
		synching = false;
		cleanup();
	}

	private void cleanup()
	{
		count = 0;
		lastUpdate = DateTime.UtcNow;
		// Persisted under the key getLastUpdate reads, so the interval carries over across
		// restarts.
		PlayerPrefs.SetString("CurrencyTrackerLastUpdate", lastUpdate.ToString());
		try
		{
			// Saves the current tracking, which holds only events added after the send; a storage
			// exception is logged rather than thrown.
			dataStoring.SaveData(tracking, fileName);
		}
		catch (Exception e)
		{
			Debug.LogException(e);
		}
	}
}
