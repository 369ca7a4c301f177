/*
 * Hides the object once its longest tween should be done. Awake finds the longest UITweener
 * duration on the object or its children, and each enable schedules the hide.
 */
using UnityEngine;

public class HideSelfAfterTweens : MonoBehaviour {
    [HideInInspector] public float duration = 1f;

    public void Awake() {
        UITweener[] tweens = transform.GetComponentsInChildren<UITweener>();

        for (int i = 0; i < tweens.Length; i++) {
            // Because duration starts at 1, the delay is never shorter than one second.
            if (tweens[i].duration > duration) {
                duration = tweens[i].duration;
            }
        }
    }

	public void OnEnable () {
        // Drops any pending hide, so that enabling the object again restarts the timer.
        CancelInvoke();
        Invoke ("HideSelf", duration);
	}

    void HideSelf() {
        NGUITools.SetActive(gameObject, false);
    }

    public void close() {
        NGUITools.SetActive(gameObject, false);
    }
}
