using UnityEngine;
using pririto.storage;

/// <summary>
/// A message the server sends in the knobs ("news_flash": id, title, message), shown once per id.
/// </summary>
public static class NewsFlash
{
	public static void DataReady()
	{
		JsonDictionary news = App.Storage.getKnobs().getJsonDictionary("news_flash");
		string id = news.getString("id", string.Empty);
		if (id == string.Empty || PlayerPrefs.GetString("news_flash_seen", string.Empty) == id)
			return;
		PlayerPrefs.SetString("news_flash_seen", id);
		ErrorPopup.ShowErrorPopup(news.getString("title", string.Empty), news.getString("message", string.Empty));
	}
}
