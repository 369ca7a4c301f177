/*
 * Builds the list of avatar sprite names from the atlas at Awake, then picks the player's avatar
 * from PlayerPrefs or, if none is stored, a random entry, and shows it on the profile icon. Other
 * scripts reach it through the lazily found Instance, wait for IsReady, and set PlayerAvatar to
 * change and store the choice.
 */
using UnityEngine;
using System.Collections.Generic;

public class AvatarManager : MonoBehaviour {
	
	private static AvatarManager mInstance = null;
	public static AvatarManager Instance {
		get
		{
			if (mInstance == null) 
			{
				mInstance = (AvatarManager)FindObjectOfType(typeof(AvatarManager));
			}
			return mInstance;
		}
	}
	
	public UIAtlas avatarAtlas;
	private List<string> avatarList = new List<string>();
	public UISprite playerIcon;
	string playerAvatar = string.Empty;
	
	public GameObject avatarSelection;
	
	private bool isReady;
	
	void Awake () {
		GetAvatarList();
	}
	
	public bool IsReady {
		get{return isReady;}
	}
	
	public string PlayerAvatar {
		get{return playerAvatar;}
		set
		{
			playerAvatar = value;
			SetProfileIcon(value);
		}
	}
	
	public List<string> AvatarList{
		get{return avatarList;}
	}
	
	public string GetSpriteFromIndex(int index)
	{
		string sprite = string.Empty;
		
		if (index >= avatarList.Count || index < 0)
		{
			return sprite;
		}
		
		sprite = avatarList[index];
		return sprite;
	}
	
	public int GetIndexFromSprite (string spriteName)
	{
		// A name that is not in the list yields 0, so unknown names map to the first avatar.
		int index = 0;
		
		for(int i = 0; i < avatarList.Count; i++)
		{
			if(avatarList[i] == spriteName)
			{
				index = i;
				break;
			}
		}
		return index;
	}
	
	public void SetProfileIcon(string SpriteName)
	{			
		playerIcon.spriteName = SpriteName;
		PlayerPrefs.SetString ("PlayerAvatar", SpriteName);
	}
	
	public void SelectionWindowSetActive (bool isActive) {
		avatarSelection.SetActive(isActive);
	}
		
	void GetAvatarList()
	{
		for (int i = 0; i < avatarAtlas.spriteList.Count; i++) 
		{
			avatarList.Add(avatarAtlas.spriteList[i].name);
		}
		// Only the first entry with this name is dropped, and nothing happens if the atlas has
		// none.
		avatarList.Remove("bigstar");
		if(avatarList.Count > 0)
		{
			// The integer Random.Range excludes its upper bound, so the fallback index stays
			// inside the list; a stored name takes precedence over it.
			SetProfileIcon(PlayerPrefs.GetString("PlayerAvatar", GetSpriteFromIndex(Random.Range(0,AvatarList.Count))));
			isReady = true;
		}
	}	
}
