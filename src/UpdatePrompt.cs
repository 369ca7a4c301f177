using pririto.storage;
using UnityEngine;

/// <summary>
/// The update check: when the configuration (the knobs' "update_prompt" unless the caller gives
/// one) names a version newer than this client's, UpdateAppPrompt asks the player to update, with
/// the configuration's message and store URL; "force" hides its close button.
/// </summary>
public class UpdatePrompt
{
	public static void Init(JsonDictionary config)
	{
		if (config.getInt("version") == 0)
			config = App.Storage.getKnobs().getUpdatePromptConfiguration();
		if (config.getInt("version") <= int.Parse(App.Config.Key("clientVersion")))
			return;
		UpdateAppPrompt.Show(config.getString("message", "A new version is available!"),
		                     config.getString("button", "UPDATE"),
		                     config.getString("android_url", string.Empty),
		                     config.getBool("force"));
	}
}
