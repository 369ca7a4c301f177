using UnityEngine;

/// <summary>
/// Rewinds every UITweener on this object and all its children and re-enables them, so they play
/// from the start the next time the object is active.
/// </summary>
public class OnDisableResetTweens : MonoBehaviour {

	private void OnDisable() { 
		ResetEffectRecursively(transform);
	}

    public void ResetAndPlay() {
        ResetEffectRecursively(transform, true);
    }

	public void ResetEffectRecursively(Transform t,bool play=false) {
		UITweener[] tweens = t.GetComponents<UITweener>();
		// If there are any tweens on this object, then reset them.
		if (tweens.Length > 0) {
			for (int i = 0; i < tweens.Length; i++) {
				// The tween is rewound before it is enabled, so it restarts from its first frame.
				tweens[i].ResetToBeginning();
				tweens[i].enabled = true;
			}
		}
		// Now check for any children on this transform,
		// and do this check for each of those, too.
		foreach(Transform child in t) {
			ResetEffectRecursively(child,play);
		}
	}
}
