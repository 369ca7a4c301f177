/*
 * Keeps the single indicator's label showing the next secret gift level, refreshing it on enable,
 * when data-ready is posted and whenever the present group is toggled. It also lets other code
 * show or hide the label and present group, or open the gift window.
 */
using UnityEngine;

public class SecretGiftIndicator : MonoSingleton<SecretGiftIndicator> {
    public UILabel levelCounterLabel;
    public GameObject presentGroup;

    void Awake() {
        NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
    }

    void OnEnable() {
        UpdateLevelCounter();
    }

    public void UpdateLevelCounter() {
        levelCounterLabel.text = Economy.nextSecretGiftCreditsLevel.ToString();
    }

    public void ToggleLevelLabel(bool state) {
        NGUITools.SetActive(levelCounterLabel.gameObject, state);
    }

    public void TogglePresentGroup(bool state) {
        // presentGroup may be unassigned, and the label still refreshes either way.
        if(presentGroup) {
            NGUITools.SetActive(presentGroup, state);
        }

        UpdateLevelCounter();
    }

    public void ShowSecretGiftPopUp() {
        ConnectionlessPopupManager.EnableWindow<SecretGiftWindow>();
    }

    void OnDataReady() {
        UpdateLevelCounter();
    }
}
