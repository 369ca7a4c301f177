/*
 * Fills the carousel with one avatar slot per atlas sprite once the manager is ready, then asks
 * the carousel to lay the slots out.
 */
using UnityEngine;
using System.Collections.Generic;

public class AvatarPopulator : MonoBehaviour {

	public UICarousel carousel;
	public GameObject prefab;// Avatat prefab with sprite and button 
	public List<AvatarSlot> avatarSlots;
	public int displayAmount = 10;
	bool isInit;
	
	void Update () {
		
		// isInit makes this run once, on the first frame the manager reports ready, so slots are
		// not created twice.
		if(AvatarManager.Instance != null && AvatarManager.Instance.IsReady && !isInit)
		{
			isInit = true;
			displayAmount = AvatarManager.Instance.AvatarList.Count;
			LoadAvatars();
		}
	}
	
	public void LoadAvatars()
	{
		Debug.Log("LOADING AVATARS");
		for (int i = 0; i < displayAmount; i++) 
		{
			GameObject avatarTemp = NGUITools.AddChild(gameObject, prefab);
			NGUITools.SetActive(avatarTemp,true);
			avatarTemp.transform.localScale = prefab.transform.localScale;
			AvatarSlot comp = avatarTemp.GetComponent<AvatarSlot>();
			comp.SetAvatarSprite(AvatarManager.Instance.GetSpriteFromIndex(i),false);
			avatarSlots.Add(comp);
		}
		carousel.Reposition();
	}
}
