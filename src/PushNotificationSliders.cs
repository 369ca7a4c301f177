/*
 * Builds the notification settings list at start: one UIPushSlider per pushList entry is added
 * under grid, labelled and given its type. The sliders are kept in SliderList in the same order as
 * pushList, which UIPushSlider relies on when it indexes both lists together, and the grid is laid
 * out once all of them exist.
 */
using UnityEngine;
using System.Collections.Generic;

public class PushNotificationSliders : MonoBehaviour {

	public enum UI_PUSH_TYPE {
		ALL,
		BONUS_CREDITS,
		BRIBE_CYCLE,
		COUPON_EXPIRATION,
		EGG_HATCH,
		NEW_SCRAPBOOK,
		HAPPY_HOUR,
	}
	public UIGrid grid;
	public GameObject prefab;

	public List<UI_PUSH_TYPE> pushList = new List<UI_PUSH_TYPE>();

	List<UIPushSlider> sliderList = new List<UIPushSlider>();
	public List<UIPushSlider> SliderList { get { return sliderList; } }


	// Use this for initialization
	void Start () {
		CreateSliders();
	}

	void CreateSliders () {
		// An empty pushList creates no children and leaves the grid layout untouched.
		if (pushList.Count > 0) {
			for (int i = 0; i < pushList.Count; i ++) {
				GameObject o = NGUITools.AddChild(grid.gameObject, prefab);
				UIPushSlider slider = o.GetComponent<UIPushSlider>();	
				slider.SetParams(GetNameFromType(pushList[i]), pushList[i]);
				sliderList.Add(slider);
			}
			grid.Reposition();
		}
	}

	/// <summary>
	/// Some types take their label from Localization by key, while others use fixed English text; a
	/// value with no case returns an empty string.
	/// </summary>
	public string GetNameFromType (UI_PUSH_TYPE type) {
		string typeName = string.Empty;
		switch (type) {
		case UI_PUSH_TYPE.ALL:
			typeName = Localization.Localize("ALL");
			break;
		case UI_PUSH_TYPE.BONUS_CREDITS:
			typeName = Localization.Localize("BONUS_CREDITS");
			break;
		case UI_PUSH_TYPE.BRIBE_CYCLE:
			typeName = "Bribe Cycle";
			break;
		case UI_PUSH_TYPE.COUPON_EXPIRATION:
			typeName = Localization.Localize("COUPON_EXPIRATION");
			break;
		case UI_PUSH_TYPE.EGG_HATCH:
			typeName = "Eggs";
			break;
		case UI_PUSH_TYPE.HAPPY_HOUR:
			typeName = "Happy Hour";
			break;
		case UI_PUSH_TYPE.NEW_SCRAPBOOK:
			typeName = "Scrapbook";
			break;
		}
		return typeName;
	}


}
