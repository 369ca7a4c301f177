/*
 * On disable, rewinds the UITweener components on this object and re-enables them. When
 * doRecursively is set, it does the same on every descendant. A direction can be forced before
 * each rewind. Delayed tweens can also have their start values applied at once.
 */
using UnityEngine;

public class OnDisableResetTweensAdvanced : MonoBehaviour {

	public enum DIRECTION {
		NONE,
		FORWARD,
		REVERSE,
	}
	
	public bool doRecursively = true;
	public DIRECTION resetTo;
    public int ignoreEnableTweenGroup;

	public bool prewarmStartValues;

	private void OnDisable() {
		ResetEffectRecursively(transform, doRecursively);
	}

	public void ResetEffectRecursively(Transform t, bool isRecursive) {
		UITweener[] tweens = t.GetComponents<UITweener>();
		// If there are any tweens on this object, then reset them.
		if (tweens.Length > 0) {
			for (int i = 0; i < tweens.Length; i++) {
				// With NONE, tweens keep their current direction.
				if (resetTo != DIRECTION.NONE) {
					ForceDirection(tweens[i]);
				}
				tweens[i].ResetToBeginning();
				if (prewarmStartValues) {
					PrewarmTweener(tweens[i]);
				}
                // Group 0 is re-enabled even when ignoreEnableTweenGroup is 0. For example, with
                // ignoreEnableTweenGroup 3, a group-3 tween keeps whatever enabled state it had.
                if (tweens[i].tweenGroup == 0 || tweens[i].tweenGroup != ignoreEnableTweenGroup) {
                    tweens[i].enabled = true;
                }
			}
		}

		if ( isRecursive ) {
			// Now check for any children on this transform,
			// and do this check for each of those, too.
			foreach ( Transform child in t ) {
				ResetEffectRecursively( child, true );
			}
		}
	}

	public void PrewarmTweener(UITweener UIT) {
		TweenAlpha TA = UIT.GetComponent<TweenAlpha>();
		// Only tweens with a positive delay are written here. TweenAlpha's from value replaces
		// only the widget color's alpha.
		if (TA != null && TA.delay > 0) {
			UIWidget UIW = TA.transform.GetComponent<UIWidget>();
			if (UIW != null) {
				Color c = UIW.color;
				c.a = TA.from;
				UIW.color = c;
			}
		}

		TweenPosition TP = UIT.GetComponent<TweenPosition>();
		if (TP != null && TP.delay > 0) {
			TP.transform.localPosition = TP.from;
		}
		TweenScale TS = UIT.GetComponent<TweenScale>();
		if (TS != null && TS.delay > 0) {
			TS.transform.localScale = TS.from;
		}
	}

	public void ForceDirection(UITweener UIT) {

		switch (resetTo) {
		case DIRECTION.FORWARD:
			// A negative amountPerDelta is turned forward with Play(true), and REVERSE does the
			// mirror case.
			if (UIT.amountPerDelta < 0) {
				UIT.Play(true);
			}
			break;
		case DIRECTION.REVERSE:
			if (UIT.amountPerDelta > 0) {
				UIT.Play(false);
			}
			break;
		}
	}
}
