/*
 * Shows one leaderboard row and stores the player ID and the owning UILeaderboard, so that a press
 * can open that player's profile. It also provides an atlas-checked sprite setter and a number
 * shortener.
 */
using UnityEngine;

public class UIRankPlate : MonoBehaviour {
	
	public UISprite playerAvatar;
	public UILabel playerRank;
	public UILabel playerName;
	public UILabel playerWinnings;
	public UILabel playerLevel;
	public int playerID;
		
	UILeaderboard leaderboard;
	
	public void SetParams(int ID, int rankNum, int level, string Name, int Winnings, UILeaderboard lb) {

		playerID = ID;
		leaderboard = lb;
		playerRank.text = rankNum.ToString()+".";
		// Ranks below 10 get a leading zero, so 7 gives 07_RankPlate, which keeps the names in
		// rank order when sorted as text.
		this.gameObject.name = (rankNum >= 10)? rankNum.ToString()+"_RankPlate" : "0"+rankNum.ToString()+"_RankPlate";
		playerLevel.text = level.ToString();
		playerName.text = Name;
		playerWinnings.text = Winnings.ToString();

	}

	/// <summary>
	/// SetParams must run before this, since it stores the leaderboard that this call goes through.
	/// </summary>
	public void OpenProfile () {
		OpenProfileFromLeaderboard (playerID);
	}

	void OpenProfileFromLeaderboard (int ID) {
		leaderboard.OpenProfileWindow(ID);
	}

	public void SetAvatarSprite (string mName, bool makePixelPerfect) {
		SetSprite(playerAvatar, mName, makePixelPerfect);
	}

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

	/// <summary>
	/// Counts how many powers of ten the number exceeds. For 1500 the loop passes 10, 100 and 1000
	/// and stops at i = 4, so the number is divided by 1000 and becomes 1.5K. For 999 or 1000 it
	/// stops at i = 3 and returns the number unchanged. A number so large that the loop never stops
	/// returns "error".
	/// </summary>
	public string ConvertToMetric (float number) {
		string metricString = "error";
		float numberMod = 10;
		for (int i = 1; i < 16; i ++) {
			if (number > numberMod && number != numberMod) {
				numberMod *= 10;
			} else {                
				Debug.Log(" i = " + i);
				if (i <= 3) {
					metricString = number.ToString()	;
					break;
				} else if (i > 12) {
					metricString = (number/Mathf.Pow(10,12)).ToString("###.#T");
					break;
				} else if (i > 9) {
					metricString = (number/Mathf.Pow(10,9)).ToString("###.#B");
					break;
				} else if (i > 6) {
					metricString = (number/Mathf.Pow(10,6)).ToString("###.#M");
					break;
				} else if (i > 3) {
					metricString = (number/Mathf.Pow(10,3)).ToString("###.#K");
					break;
				}
			}
		}

		return metricString;
	}
}
