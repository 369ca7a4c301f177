/*
 * Shows either the free-item button or the normal one, from a PlayerPrefs flag that
 * ActivatedFreeItem sets once the free item is used.
 */
using UnityEngine;

public class GeneralFreeItemOffer : MonoBehaviour
{
	public GameObject freeItem;

	public GameObject normalItem;

	private int gotFreeAlready = 1;

	private void Start()
	{
		// PlayerPrefs returns 0 for a missing key, so a first run offers the item; only a stored 1
		// counts as spent.
		this.gotFreeAlready = PlayerPrefs.GetInt("GotFreeItemAlready");
		this.SetFreeItemButtonState();
	}

	private void Update()
	{
	}

	public bool isFreeOfferAvailable()
	{
		if (this.gotFreeAlready == 1)
		{
			UnityEngine.Debug.Log("Free offer has been spent...");
			return false;
		}
		UnityEngine.Debug.Log("Free offer available!");
		return true;
	}

	public void ActivatedFreeItem()
	{
		PlayerPrefs.SetInt("GotFreeItemAlready", 1);
		this.gotFreeAlready = 1;
		this.SetFreeItemButtonState();
	}

	private void SetFreeItemButtonState()
	{
		if (this.gotFreeAlready == 1)
		{
			NGUITools.SetActive(this.normalItem, true);
			NGUITools.SetActive(this.freeItem, false);
		}
		else
		{
			NGUITools.SetActive(this.freeItem, true);
			NGUITools.SetActive(this.normalItem, false);
		}
	}
}
