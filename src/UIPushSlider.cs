/*
 * Drives one notification toggle. A press snaps the slider fully on or off, and each later change
 * turns the matching notification type on or off in LocalNotificationsPlugin and sets the
 * indicator light. The first change only loads every slider in the parent PushNotificationSliders
 * from the plugin's saved state. The ALL slider enables or disables all notifications and copies
 * its value to every slider in that list.
 */
using UnityEngine;

public class UIPushSlider : MonoBehaviour {
	public UILabel name;
	public UISlider slider;
	public GameObject light;

	public PushNotificationSliders.UI_PUSH_TYPE type;
	/// <summary>
	/// Parent list, found and cached on first use; the slider must sit below a
	/// PushNotificationSliders.
	/// </summary>
	PushNotificationSliders PNS;

	/// <summary>
	/// Starts false, so the first OnSliderChange on each slider is treated as setup rather than as
	/// a user choice.
	/// </summary>
	bool isReady;


	public void OnPress () {
		// Any value below 1 counts as off, so a half-way slider jumps to 1 on press and a full one
		// drops to 0.
		slider.sliderValue = (slider.sliderValue < 1f)? 1f : 0f;
	}

	public void SetParams (string labelName, PushNotificationSliders.UI_PUSH_TYPE eType) {
		type = eType;
		name.text = labelName;
	}

	public void OnSliderChange () {
		// On the first call, every slider is set from the plugin's state and nothing is enabled or
		// disabled here.
		if (!isReady) {
			isReady = true;
			InitializeAllSliders();
			return;
		} 
		// Only a value of exactly 1 counts as on; 0.99 is treated as off.
		bool slideOn = (slider.sliderValue < 1f)? false : true;
		switch (type) {
		case PushNotificationSliders.UI_PUSH_TYPE.ALL:
			if (slideOn) {
				pririto.plugins.LocalNotificationsPlugin.EnableNotifications();
			} else {
				pririto.plugins.LocalNotificationsPlugin.DisableNotifications();
			}
			// ALL returns before the light is set, so its own indicator is not changed here.
			SetAllSliderValues(slider.sliderValue);
			return;
		case PushNotificationSliders.UI_PUSH_TYPE.BONUS_CREDITS:
			if (slideOn) {
				pririto.plugins.LocalNotificationsPlugin.EnableNotification(pririto.plugins.NotificationType.BONUS_CREDITS);
			} else {
				pririto.plugins.LocalNotificationsPlugin.DisableNotification(pririto.plugins.NotificationType.BONUS_CREDITS);
			}
			break;
		case PushNotificationSliders.UI_PUSH_TYPE.BRIBE_CYCLE:

			break;
		case PushNotificationSliders.UI_PUSH_TYPE.COUPON_EXPIRATION:
			if (slideOn) {
				pririto.plugins.LocalNotificationsPlugin.EnableNotification(pririto.plugins.NotificationType.COUPON_EXPIRATION);
			} else {
				pririto.plugins.LocalNotificationsPlugin.DisableNotification(pririto.plugins.NotificationType.COUPON_EXPIRATION);
			}
			break;
		case PushNotificationSliders.UI_PUSH_TYPE.EGG_HATCH:
			if (slideOn) {
				pririto.plugins.LocalNotificationsPlugin.EnableNotification(pririto.plugins.NotificationType.EGG_HATCH);
			} else {
				pririto.plugins.LocalNotificationsPlugin.DisableNotification(pririto.plugins.NotificationType.EGG_HATCH);
			}

			break;
		case PushNotificationSliders.UI_PUSH_TYPE.NEW_SCRAPBOOK:
			
			break;
		case PushNotificationSliders.UI_PUSH_TYPE.HAPPY_HOUR:

			break;
		}
		light.SetActive(slideOn);
	}

	/// <summary>
	/// Finds the PushNotificationSliders above this slider, which builds it under its grid.
	/// </summary>
	void SetAllSliderValues(float val) {
		if (PNS == null) {
			PNS = NGUITools.FindInParents<PushNotificationSliders>(gameObject);
		}
		if (PNS.SliderList.Count > 0) {
			// Indexes SliderList by pushList position, which relies on CreateSliders having made
			// exactly one slider per entry, in the same order.
			for (int i = 0; i < PNS.pushList.Count; i ++) {
				PNS.SliderList[i].slider.sliderValue = val;
			}
		}
	}

	void InitializeAllSliders () {
		if (PNS == null) {
			PNS = NGUITools.FindInParents<PushNotificationSliders>(gameObject);
		}
		if (PNS.SliderList.Count > 0) {
			for (int i = 0; i < PNS.pushList.Count; i ++) {
				// Each slider becomes 1 if the plugin reports its type as enabled, and 0
				// otherwise.
				PNS.SliderList[i].slider.sliderValue = (pririto.plugins.LocalNotificationsPlugin.IsNotificationEnabled(GetTypeOfSlider(PNS.SliderList[i])))? 1f : 0f;
			}
		}
	}

	/// <summary>
	/// Maps a UI type to the plugin type with the same name; a value with no case falls back to
	/// BONUS_CREDITS.
	/// </summary>
	pririto.plugins.NotificationType GetTypeOfSlider (UIPushSlider theSlider) {
		pririto.plugins.NotificationType notifyType = pririto.plugins.NotificationType.BONUS_CREDITS;
		switch (theSlider.type) {
		case PushNotificationSliders.UI_PUSH_TYPE.ALL:
			notifyType = pririto.plugins.NotificationType.ALL;
			break;
		case PushNotificationSliders.UI_PUSH_TYPE.BONUS_CREDITS:
			notifyType = pririto.plugins.NotificationType.BONUS_CREDITS;
			break;
		case PushNotificationSliders.UI_PUSH_TYPE.BRIBE_CYCLE:
			notifyType = pririto.plugins.NotificationType.BRIBE_CYCLE;
			break;
		case PushNotificationSliders.UI_PUSH_TYPE.COUPON_EXPIRATION:
			notifyType = pririto.plugins.NotificationType.COUPON_EXPIRATION;
			break;
		case PushNotificationSliders.UI_PUSH_TYPE.EGG_HATCH:
			notifyType = pririto.plugins.NotificationType.EGG_HATCH;
			break;
		case PushNotificationSliders.UI_PUSH_TYPE.NEW_SCRAPBOOK:
			notifyType = pririto.plugins.NotificationType.NEW_SCRAPBOOK;
			break;
		case PushNotificationSliders.UI_PUSH_TYPE.HAPPY_HOUR:
			notifyType = pririto.plugins.NotificationType.HAPPY_HOUR;
			break;
		}
		return notifyType;
	}
}
