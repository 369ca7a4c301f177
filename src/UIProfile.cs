/*
 * Shows a player's profile panel. OpenProfile activates the panel and fills level and name from a
 * PlayerProfile, where ID -1 means the local user, and each enable or disable of the panel is
 * reported to App.Tracker.
 */
using UnityEngine;

public class UIProfile : MonoBehaviour {

	public UISprite playerAvatar;
	public UILabel levelLabel;
	public UILabel nameLabel;
	public UILabel totalEarnedLabel;

	int playerID;
	
	void Update () {
	
	}

	void OnEnable() {
		App.Tracker.track(Events.PROFILE_OPENED, "ProfileOpened");
		// When OpenProfile activates the panel, this write happens first and the profile's own
		// level then overwrites it.
		levelLabel.text = App.Player.level.ToString();
	}
	
	void OnDisable() {
		App.Tracker.track(Events.PROFILE_CLOSED, "ProfileClosed");
	}

	public void OpenProfile (int ID) {
		playerID = ID;
		Debug.Log("Loading Player ID "+playerID+": stats");
		this.gameObject.SetActive(true);
		PlayerProfile profile = null;
		if (ID == -1)
			profile = new PlayerProfile(true,-1);
		else {
			profile = new PlayerProfile(false,ID);
		}
		levelLabel.text = profile.level.ToString();
		nameLabel.text = profile.name;
	}

	public void SetAvatarSprite (string mName, bool makePixelPerfect) {
		SetSprite(playerAvatar, mName, makePixelPerfect);
	}

	/// <summary>
	/// Switches only to a sprite that the atlas contains; otherwise it logs a warning and returns,
	/// leaving both the sprite and its size unchanged.
	/// </summary>
	void SetSprite (UISprite mSprite, string mName, bool makePixelPerfect) {
		if (mSprite.atlas.GetSprite(mName) != null){
			mSprite.name = mName;
			mSprite.spriteName = mName;
		} else {
			Debug.LogWarning("Sprite " + mName + " does not exist in atlas "+mSprite.atlas.name+" Check to see if the correct atlas is being used");
			return;
		}
		if (makePixelPerfect)
			mSprite.MakePixelPerfect();
	}

	void SetAtlas (UISprite mSprite, UIAtlas mAtlas) {
		mSprite.atlas = mAtlas;
	}




}
