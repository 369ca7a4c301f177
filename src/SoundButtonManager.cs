using UnityEngine;

public class SoundButtonManager : MonoBehaviour {
    public UIToggle soundButton;

    void Start() {
        // A missing key counts as enabled; only a stored 0 starts the game muted.
        if (PlayerPrefs.HasKey("AudioPlaybackEnabled") && PlayerPrefs.GetInt("AudioPlaybackEnabled") == 0) {
            AudioListener.volume = 0;
        }
        if (soundButton) {
            EventDelegate.Add(soundButton.onChange, OnSoundOnOffPressed);
        }
    }

    /// <summary>
    /// Sets full volume or silence from the toggle's new value, and keeps it for the next start.
    /// </summary>
    void OnSoundOnOffPressed() {
        if (UIToggle.current.value) {
            AudioListener.volume = 1;
        } else {
            AudioListener.volume = 0;
        }
        PlayerPrefs.SetInt("AudioPlaybackEnabled", UIToggle.current.value ? 1 : 0);
    }

    void Update() {
    }
}
