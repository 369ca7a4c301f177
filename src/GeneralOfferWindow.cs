/*
 * Hides a list of objects while this offer window is active and refreshes the purchase store each
 * time it opens.
 */
using UnityEngine;

public class GeneralOfferWindow : MonoBehaviour
{
	public GameObject[] disableTheseWhenActive;

	public GeneralPurchaseWindow windowManager;

	private void Start()
	{
	}

	private void OnEnable()
	{
		this.windowManager.RepopulateStore();
		foreach (GameObject go in this.disableTheseWhenActive)
		{
			NGUITools.SetActive(go, false);
		}
	}

	private void OnDisable()
	{
		foreach (GameObject go in this.disableTheseWhenActive)
		{
			// Every listed object is reactivated on close, whatever its state was before opening.
			NGUITools.SetActive(go, true);
		}
	}

	private void Update()
	{
	}
}
