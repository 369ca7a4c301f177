using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using pririto.storage;

/// <summary>
/// App.Config: the app's settings from Resources/settings.json, with the platform's product
/// config. GAME_SERVER_URL, when set, points the game at another server.
/// </summary>
public class AppConfig
{
	private JsonDictionary _settings;
	private ProductConfig _product;

	public AppConfig()
	{
		string file = Path.Combine(AppContext.BaseDirectory, "Resources", "settings.json");
		_settings = new JsonDictionary(MiniJSON.Json.Deserialize(File.ReadAllText(file)));
		_product = Application.platform == RuntimePlatform.Android ? (ProductConfig)new AndroidConfig() : new IosConfig();
	}

	public string gameName { get { return _settings.getString("gameName", "BigTwo"); } }

	/// <summary>The device ids that may open the debug tools.</summary>
	public List<object> allowedDevices { get { return _settings.getList("allowedDevices"); } }

	/// <summary>The store's package ids.</summary>
	public string[] purchasePackages { get { return _settings.getList("purchasePackages").ConvertAll(id => id.ToString()).ToArray(); } }

	/// <summary>A key of the platform's product config, else of settings.json.</summary>
	public string Key(string name)
	{
		return _product.Key(name) ?? _settings.getString(name, string.Empty);
	}

	/// <summary>The share images (paths on the server), the pin's text and the game's page.</summary>
	public string twitterViralImage { get { return _settings.getString("twitterViralImage", string.Empty); } }
	public string pinterestViralImage { get { return _settings.getString("pinterestViralImage", string.Empty); } }
	public string pinterestViralText { get { return _settings.getString("pinterestViralText", string.Empty); } }
	public string recommenderUrl { get { return _settings.getString("recommenderUrl", string.Empty); } }

	/// <summary>Support's address; VIP players (from the first VIP tier) have their own.</summary>
	public string GetSupportEmail(int totalPurchase)
	{
		string key = totalPurchase >= VipHandler.Instance.GetVIPAmountByIndex(0) ? "vipSupportEmail" : "supportEmail";
		return _settings.getString(key, string.Empty);
	}

	public string GetServerURL()
	{
		string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
		return string.IsNullOrEmpty(url) ? _settings.getString("serverUrl", string.Empty) : url;
	}
}
