/*
 * The receipt shown after a Facebook connect. On enable it shows the same half-package credit
 * amount as the login popup, and Collect asks OOCFlow.ConnectSuccess to add that amount to the
 * player.
 */
using UnityEngine;


using pririto.logging;
using pririto.extensions;
using pririto.storage.utils;
using pririto.view;

using pririto.core;
using pririto.net;
using pririto.storage;
using pririto.utils;
using pririto.storage.io;
using pririto.player;
using pririto.view.core;
using pririto.animation;

using obj = pririto.utils.TGUtils;
using story = pririto.utils.StorageHelper;


public class FacebookLoginReceiptPopup : MonoBehaviour
{
	[SerializeField]
	private UILabel creditsAmountLabel;
	void OnEnable()
	{ creditsAmountLabel.text = "+" + ((PackagesManager.GetTotalAmountByPackage(PackagesManager.GetPackageByIndex("credits")) / 2).ToString("##,##0"));
	}
	private void Collect()
	{ OOCFlow.Instance.ConnectSuccess();
	}
}
