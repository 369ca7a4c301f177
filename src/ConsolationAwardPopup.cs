using UnityEngine;

/// <summary>
/// Popup for consolation award.
/// </summary>
public class ConsolationAwardPopup : MonoBehaviour 
{
	[SerializeField] UILabel creditsGrantedLabel;
	
	private int creditsToGive = 0;
	
	/// <summary>
	/// Show the specified creditsAmount.
	/// </summary>
	/// <param name='creditsAmount'>
	/// Credits amount.
	/// </param>
	public void Show (int creditsAmount)
	{
		creditsToGive = creditsAmount;
		// The format groups thousands, e.g. 12500 shows as "12,500".
		creditsGrantedLabel.text = creditsAmount.ToString ("#,##0");
	}
	
	#region UI
	
	/// <summary>
	/// Collects the credit awards.
	/// </summary>
	private void collectButtonPressed ()
	{
		// Give the credit rewards.
		App.Player.AddCredits (creditsToGive);
		
		// Update stats.
		NotificationCenter.DefaultCenter.PostNotification (this, "UpdatePlayerStats");
		
		// Reset so that pressing again before the window closes adds nothing more.
		creditsToGive = 0;
		
		DisableSelf ();
	}
	
	/// <summary>
	/// Disables the self.
	/// </summary>
	private void DisableSelf ()
	{
		NGUITools.SetActive (this.gameObject, false);
	}
	
	#endregion
}
