/*
 * Shows the Facebook connect bonus, which is half the credits package total. Connect goes through
 * OOCFlow.DoConnect, and Close hides the popup and queues the ad windows.
 */
using pririto.core;
using pririto.extensions;
using pririto.net;
using pririto.player;
using pririto.utils;
using pririto.storage;
using pririto.storage.io;
using pririto.storage.utils;
using UnityEngine;

public class FacebookLoginPopup : MonoBehaviour
{
	[SerializeField]
	private UILabel creditsAmountLabel;

	void OnEnable()
	{
		// Integer division comes first, then grouping, so a total of 25001 shows as "+12,500".
		creditsAmountLabel.text= "+" + ( (PackagesManager.GetTotalAmountByPackage(PackagesManager.GetPackageByIndex("credits")) / 2 ).ToString("##,##0") );
	}

	private void Connect()
	{
		OOCFlow.Instance.DoConnect();
	}

	private void Close()
	{
		NGUITools.SetActive(gameObject, false);

		OOCFlow.Instance.DisplayAd();
	}
}
