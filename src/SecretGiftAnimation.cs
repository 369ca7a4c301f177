/*
 * While the gift animation shows, its label displays the gift credit amount and the present icon
 * is hidden. On disable the credits are granted, labels are asked to redraw, and the icon and
 * level label reappear.
 */
using UnityEngine;

public class SecretGiftAnimation : MonoBehaviour {
    public UILabel giftLabel;

    private string offset = "  ";

    void OnEnable() {
        // The two-space prefix pads the amount, and #,##0 groups thousands, so 2500 shows as "
        // 2,500".
        giftLabel.text = offset + Economy.secretGiftCredits.ToString("#,##0");

		MonoSingleton<SecretGiftIndicator>.Instance.TogglePresentGroup(false);
    }

    void OnDisable() {
        // Credits are granted here, so every time this object is disabled the gift is added again.
        App.Player.AddCredits(Economy.secretGiftCredits);
        NotificationCenter.DefaultCenter.PostNotification(this, "DoRenderLabels");
		MonoSingleton<SecretGiftIndicator>.Instance.TogglePresentGroup(true);
		MonoSingleton<SecretGiftIndicator>.Instance.ToggleLevelLabel(true);
    }
}
