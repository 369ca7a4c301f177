using UnityEngine;

/// <summary>
/// A sale named by a promo: kept as the current sale and shown in the store's offer window.
/// </summary>
public class SaleWindowManager
{
	private static SaleWindowManager _instance;

	public static SaleWindowManager Instance
	{
		get
		{
			if (_instance == null)
				_instance = new SaleWindowManager();
			return _instance;
		}
	}

	public string CurrentSale { get; private set; }

	public void SetSaleAndShow(string promo)
	{
		CurrentSale = promo;
		ConnectionlessPopupManager.EnableWindow<GeneralOfferWindow>();
	}
}
