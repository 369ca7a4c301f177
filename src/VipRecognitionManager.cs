using UnityEngine;

/// <summary>
/// Vip recognition manager.
/// </summary>
public class VipRecognitionManager 
{	
	#region Recognition
		
	/// <summary>
	/// Determines whether this instance is player a whale.
	/// </summary>
	/// <value>
	/// <c>true</c> if this instance is player a whale; otherwise, <c>false</c>.
	/// </value>
	public static bool PlayerIsWhale
	{
		get
		{
			// Strictly greater, so a total of exactly 90 does not qualify.
			return (App.Player.TotalPurchase > 90.0f);
		}
	}
	
	#endregion
}
