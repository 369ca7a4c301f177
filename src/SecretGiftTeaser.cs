/*
 * When enabled, fills the teaser from the localized earn_gift_color template with the next gift
 * level, and hides itself on OnFinished.
 */
using UnityEngine;

public class SecretGiftTeaser : MonoBehaviour {
    public UILabel textLabel;
    public UILabel lvlLabel;

    void OnEnable() {
        // string.Format puts the level into the template's {0} placeholder.
        textLabel.text = string.Format(Localization.Localize("earn_gift_color"), Economy.nextSecretGiftCreditsLevel.ToString());
        lvlLabel.text = Economy.nextSecretGiftCreditsLevel.ToString();
    }


	void OnFinished() {
		NGUITools.SetActive(gameObject, false);
	}
}
