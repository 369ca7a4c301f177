using UnityEngine;

/// <summary>
/// SecretGiftWindow handles displaying the Secret Gift pop up.
/// </summary>
public class SecretGiftWindow : MonoBehaviour {
    public UILabel levelCounterLabel;

    public UILabel levelDetailsLabel;

    void Start() {
    }
    
    void Update() {
    }

    /// <summary>
    /// Labels are rebuilt on every enable, so the pop-up shows the current next level each time it
    /// opens.
    /// </summary>
    void OnEnable() {
        UpdateLabels();
    }

    /// <summary>
    /// Updates all the labels on the popup.
    /// </summary>
    public void UpdateLabels() {
        levelCounterLabel.text = Economy.nextSecretGiftCreditsLevel.ToString();
        // secret_gift_details takes the level as {0}.
        levelDetailsLabel.text = string.Format(Localization.Localize("secret_gift_details"), Economy.nextSecretGiftCreditsLevel);
    }
}
