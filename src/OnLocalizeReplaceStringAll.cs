using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Replaces every occurrence of oldValue in the UILabel on this object after it has been localized.
/// A UILabel is required.
/// </summary>
public class OnLocalizeReplaceStringAll : MonoBehaviour {

	[SerializeField]
	private string oldValue;

	[SerializeField]
	private string newValue;
	protected UILabel LocalizedLabel {
		get {
			return GetComponent<UILabel>();
		}
	}

	private void OnEnable() {

		// Runs on every enable as well as every language change, so the replacement is applied
		// again after each new text.
		StartCoroutine( WaitAndReplace() );

	}

	private void OnLocalize(Localization loc) {

		StartCoroutine( WaitAndReplace() );

	}
		
	// For some reason, grabbing the label's text here causes it 
	// to return the non-Localized, i.e. English, text. 
	// So, we'll wait for this frame to pass before changing it.
	private IEnumerator WaitAndReplace() {

		yield return new WaitForEndOfFrame();

		DoReplace();

	}

	protected virtual void DoReplace() {

		string newText = LocalizedLabel.text;

		// Example: oldValue "(space)" and newValue "(newline)" turn "Free Spins" into
		// "Free\nSpins". oldValue must be non-empty, because string.Replace throws on an empty
		// one.
		newText = newText.Replace( TryCheckSpecial(oldValue) , TryCheckSpecial(newValue) );

		LocalizedLabel.text = newText;
	}

    /// <summary>
    /// Codes that let the inspector enter characters that are hard to type in a serialized string
    /// field.
    /// </summary>
    private Dictionary<string, string> SpecialCharacterCodes = new Dictionary<string, string>()
    {
        {"(newline)", "\n" },
        {"(space)", " " },        
    };

    public string TryCheckSpecial( string input ) {

        string found = string.Empty;

        if (SpecialCharacterCodes.TryGetValue(input,out found) ) { 

            return found;
        }

        return input;
    }
}
