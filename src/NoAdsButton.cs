/*
 * Shows a buy-no-ads button unless the player_no_ads preference is positive, and hides it when a
 * purchase of the configured no-ads SKU completes. Clicking starts that purchase through
 * App.Purchases.
 */
using UnityEngine;

public class NoAdsButton : MonoBehaviour
{
  public string packageToBuy = "solitaire_no_ads";

	void Start()
	{
        App.Purchases.addPurchaseListener(PurchasedInGame, null);
    }
	
	void Update()
	{
	}

	void OnEnable()
	{
		Initialize();
	}
  
	void Initialize()
	{
		int appVersion;

		if( AdsWrapper.InterstitialAdsEnabled() )
		{
			appVersion = 1;
		}else{
			appVersion = 2;
		}
		
		// Read each time the button is enabled, so the stored preference decides visibility on
		// every show.
		if(PlayerPrefs.GetInt("player_no_ads", 0) > 0)
		{
			Hide();
		}else{
			Show();
			
		}
	}
  
	void OnClick()
	{
		App.Purchases.Purchase(App.Config.Key("noAdsUpgrade"));
	}
  
	void Show()
	{
		if( ! gameObject.activeSelf )
			NGUITools.SetActive(gameObject, true);
	}
  
	public void PurchasedInGame(NativePurchase purchase)
	{
    string purchasedSku = purchase.Sku;
    // Purchases of any other SKU leave the button as it is.
    if( ! purchasedSku.Equals(App.Config.Key("noAdsUpgrade")) ) {
      return;
    }
    Hide();
  }
  
  void Hide()
  {
    NGUITools.SetActive(gameObject, false);
  }
}
