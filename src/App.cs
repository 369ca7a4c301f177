/*
 * Holds the app-wide services in static fields that every other class reads through App's getters,
 * so only one App should be in the scene. Awake recreates these services and calls each
 * component's onStartApp, in the order the components were added, before any Start runs. Start
 * finishes main-thread setup, announces the local data and starts the first sync; each resume
 * starts another. A component hears onInitialServerUpdate for the first handled response and
 * onServerUpdate for each response after it. Update advances ApiRequester once a frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using pririto.components;
using pririto.net;
using pririto.storage;

/// <summary>
/// The scene's App object. Awake loads the settings, the storage and the player and builds the
/// app components; Start tells every listener the data is ready ("OnDataReady") and syncs with the
/// server. Each sync sends the player up, applies the server's diff and awards, and posts
/// "OnPlayerDataUpdate".
/// </summary>
public class App : MonoBehaviour
{
	/// <summary>
	/// Player, Config, Storage and StoreConfig stay null until Awake; the inline instances last
	/// only until Awake replaces them.
	/// </summary>
	private static Player _player;
	private static TrackingHub _tracker = new TrackingHub();
	private static AppConfig _config;
	private static Storage _storage;
	private static StoreConfig _storeConfig;
	private static ApiRequester _apiRequester = new ApiRequester();
	private static Purchases _purchases = new Purchases();

	private List<AppComponent> _components = new List<AppComponent>();
	/// <summary>
	/// Stays false until a non-null response has been handled.
	/// </summary>
	private bool _synced;

	public static Player Player { get { return _player; } }
	public static TrackingHub Tracker { get { return _tracker; } }
	public static AppConfig Config { get { return _config; } }
	public static Storage Storage { get { return _storage; } }
	public static StoreConfig StoreConfig { get { return _storeConfig; } }
	public static ApiRequester ApiRequester { get { return _apiRequester; } }
	public static Purchases Purchases { get { return _purchases; } }

	public List<AppComponent> Components { get { return _components; } }

	void Awake()
	{
		_config = new AppConfig();
		_storage = new Storage();
		_storeConfig = ScriptableObject.CreateInstance<StoreConfig>();
		// The store's package ids are copied once, from settings.json, at Awake.
		_storeConfig.purchasePackages = _config.purchasePackages;
		_tracker = new TrackingHub();
		_apiRequester = new ApiRequester();
		_purchases = new Purchases();
		_player = new Player();
		// Clears the awards before the first sync, just as a response without an awards list does.
		ServerHandler.Instance.SetAwards(null);

		_components.Add(new BigTwoTrackingComponent(_config.gameName, gameObject.name));
		_components.Add(new AdsComponent(_config.gameName, gameObject.name));
		_components.Add(new AppRaterComponent(_config.gameName, gameObject.name));
		_components.Add(new DeeplinkComponent(_config.gameName, gameObject.name));
		_components.Add(new GooglePlayServicesComponent(_config.gameName, gameObject.name));
		_components.Add(new LocalNotificationsComponent(_config.gameName, gameObject.name));
		_components.Add(new NativeLeaderboardsComponent(_config.gameName, gameObject.name));
		// Runs in Awake, so every component has started before any Start method runs.
		foreach (AppComponent component in _components)
			component.onStartApp();
	}

	void Start()
	{
		foreach (AppComponent component in _components)
		{
			if (component.RunInMainThread)
				component.initializeOnMainThread();
		}
		// This first OnDataReady carries only local data; OnServerData posts a second one after
		// the first server reply.
		NotificationCenter.DefaultCenter.PostNotification(this, "OnDataReady");
		SyncWithServer();
	}

	void Update()
	{
		_apiRequester.Update();
	}

	void OnApplicationPause(bool pauseStatus)
	{
		foreach (AppComponent component in _components)
			component.onApplicationPause(pauseStatus);
		// Only a resume syncs; a pause just passes the flag to the components.
		if (!pauseStatus)
			SyncWithServer();
	}

	private void SyncWithServer()
	{
		_apiRequester.DoPost("/api/player", _player.Encode(), OnServerData, 10, true);
	}

	private void OnServerData(string method, Dictionary<string, object> response)
	{
		// A null response changes nothing and leaves _synced false, so the next good response
		// still counts as the first.
		if (response == null)
			return;
		// A diff that is not a dictionary is ignored, and the player is saved only when a diff was
		// applied.
		IDictionary diff = response.ContainsKey("diff") ? response["diff"] as IDictionary : null;
		if (diff != null)
		{
			_player.Properties.Update(diff);
			_player.SaveState();
		}
		// Each response replaces the awards; a missing or non-list value clears them.
		ServerHandler.Instance.SetAwards(response.ContainsKey("awards") ? response["awards"] as IList : null);
		if (response.ContainsKey("campaigns"))
			StoreConfig.otherCampaigns = (Dictionary<string, object>)response["campaigns"];
		NotificationCenter.DefaultCenter.PostNotification(this, "OnPlayerDataUpdate");
		foreach (AppComponent component in _components)
		{
			if (_synced)
				component.onServerUpdate();
			else
				component.onInitialServerUpdate();
		}
		// The server's data, its awards among it, is ready too.
		if (!_synced)
			NotificationCenter.DefaultCenter.PostNotification(this, "OnDataReady");
		// Set after the component loop so that the first response takes the initial path
		// everywhere.
		_synced = true;
	}
}
