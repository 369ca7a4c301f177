using UnityEngine;

/// <summary>
/// Vip feedback popup.
/// </summary>
public class VipFeedbackPopup : MonoBehaviour 
{	
	[SerializeField] private GameObject feedbackPrompt;
	[SerializeField] private GameObject thankYouPrompt;
	
	/// <summary>
	/// Raises the enable event.
	/// </summary>
	private void OnEnable ()
	{
		// Each opening starts on the question, not on a thank-you view left from an earlier yes.
		NGUITools.SetActive (feedbackPrompt, true);
		
		NGUITools.SetActive (thankYouPrompt, false);
	}
	
	/// <summary>
	/// No feedback choice.
	/// </summary>
	private void noFeedback ()
	{
		// Either answer marks the prompt as done so it is not offered again.
		VipRecognitionFeedback.HasPromptedFeedback = true;
		
		NGUITools.SetActive (this.gameObject, false);
	}
	
	/// <summary>
	/// Yes feedback choice.
	/// </summary>
	private void yesFeedback ()
	{
		VipRecognitionFeedback.HasPromptedFeedback = true;
		
		// Set other things active.
		NGUITools.SetActive (thankYouPrompt, true);
		NGUITools.SetActive (feedbackPrompt, false);
	}
}
