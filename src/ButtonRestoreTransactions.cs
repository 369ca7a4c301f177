/*
 * Hides itself at Start; a click asks App.Purchases to restore earlier purchases, and a package
 * containing "removeads" sets the no-ads preference and hides the button.
 */
using UnityEngine;

public class ButtonRestoreTransactions : MonoBehaviour
{
	void Start()
    {
		Hide();
    }	

	void Purchased(string package)
    {
		if(package.IndexOf("removeads") > -1)
		{
			PlayerPrefs.SetInt("player_no_ads", 2);
			PlayerPrefs.Save();
			Hide();
		}
    }

	void OnClick()
	{
		App.Purchases.RestorePreviousPurchases();	
	}
	
	void Hide()
    {
		NGUITools.SetActive(gameObject, false);
    }
}
