/*
 * A clickable avatar tile: SetAvatarSprite shows a sprite name only if the icon's atlas contains
 * it, and a click hands that name to the manager as the player's avatar and closes the selection
 * window.
 */
using UnityEngine;

public class AvatarSlot : MonoBehaviour {
	
	public UISprite icon;
	
	public int selectionIndex;
	
	void OnClick() {
		SendSelection();
	}
	
	public void SendSelection() {
		AvatarManager.Instance.PlayerAvatar = icon.spriteName;
		AvatarManager.Instance.SelectionWindowSetActive(false);
	}
	
	public void SetAvatarSprite(string mName, bool makePixelPerfect)
	{
		SetSprite(icon, mName, makePixelPerfect);
	}
	
	void SetSprite(UISprite mSprite, string mName, bool makePixelPerfect) {
		
		
		// On a missing sprite it logs a warning and returns before any renaming or pixel-perfect
		// resize.
		if(mSprite.atlas.GetSprite(mName) != null)
		{
			mSprite.name = mName;
			mSprite.spriteName = mName;
		}else
		{
			Debug.LogWarning("Sprite "+mName+" does not exist in atlas "+mSprite.atlas.name+" Check to see if the correct atlas is being used");
			return;
		}
		if(makePixelPerfect)
		{
			mSprite.MakePixelPerfect();
		}
	}
	
	void SetAtlas (UISprite mSprite, UIAtlas mAtlas) 
	{
		mSprite.atlas = mAtlas;
	}
}
