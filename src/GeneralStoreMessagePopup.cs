/*
 * Fills a message popup with either the text as given or its localization lookup. It also toggles
 * the OK and Close buttons according to the prompt type.
 */
using UnityEngine;

using pririto.extensions;
using storage = pririto.storage.PlayerPrefs;

public class GeneralStoreMessagePopup : MonoBehaviour
{
	[SerializeField] private UILabel messageLabel;
	[SerializeField] private GameObject buttonOk;
	[SerializeField] private GameObject buttonClose;

	public void Setup(string message, PromptType prompt = PromptType.OK, bool messageIsLocalizationKey = false)
	{
		string messageStr = string.Empty;

		if (messageIsLocalizationKey)
		{
			messageStr = Localization.Localize(message);
		}
		else
		{
			messageStr = message;
		}

		messageLabel.text = messageStr;
		
		// OK_CLOSE shows both buttons, while OK or CLOSE shows just one. Any other prompt value
		// hides both.
		var showOk = (prompt == PromptType.OK || prompt == PromptType.OK_CLOSE);
		NGUITools.SetActive(buttonOk, showOk);
		
		var showClose = (prompt == PromptType.CLOSE || prompt == PromptType.OK_CLOSE);
		NGUITools.SetActive(buttonClose, showClose);
	}
}
