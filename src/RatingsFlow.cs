using System;
using UnityEngine;

/// <summary>
/// The "rate us" prompt, offered after a hand once the player has played a day since install,
/// until the player rates or declines it. Rating opens the store page the knobs name.
/// </summary>
public class RatingsFlow : MonoBehaviour
{
	private const string ANSWERED_KEY = "ratings_flow_answered";

	public static bool CanShowRatingPrompt
	{
		get
		{
			return PlayerPrefs.GetInt(ANSWERED_KEY, 0) == 0 && App.Player != null
				&& (DateTime.UtcNow - App.Player.created_at).TotalDays >= 1;
		}
	}

	// Inviting friends needs a social sign-in, which this build has none of.
	public static bool CanShowInviterPrompt
	{
		get { return false; }
	}

	/// <summary>The rate button.</summary>
	void Rate()
	{
		PlayerPrefs.SetInt(ANSWERED_KEY, 1);
		Application.OpenURL(App.Storage.getKnobs().getUpdatePromptConfiguration().getString("android_url", string.Empty));
		NGUITools.SetActive(gameObject, false);
	}

	/// <summary>The no-thanks button.</summary>
	void Decline()
	{
		PlayerPrefs.SetInt(ANSWERED_KEY, 1);
		NGUITools.SetActive(gameObject, false);
	}
}
