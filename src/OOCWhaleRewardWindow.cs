/*
 * Shows the credits package amount and grants it when Collected runs, then hides itself. Every
 * disable, whether collected or not, continues to OOCFlow.WhaleRewarded.
 */
using UnityEngine;

public class OOCWhaleRewardWindow : MonoBehaviour
{
	[SerializeField]
	private UILabel creditsLabel;
	
	void OnEnable()
	{
		if (creditsLabel)
		{
			creditsLabel.text		= "+" + PackagesManager.GetPackageByIndex("credits").getInt("amount");
		}
	}

	void OnDisable()
	{
		OOCFlow.Instance.WhaleRewarded();
	}
	
	void Collected()
	{		
		OOCFlow.Instance.AddCreditsToPlayer( PackagesManager.GetPackageByIndex("credits").getInt("amount") );
		
		NGUITools.SetActive(gameObject, false);
	}
}
