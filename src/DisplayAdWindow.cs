/*
 * Each time it is enabled, requests an out-of-credits interstitial ad and then hides its own
 * GameObject half a second later.
 */
using UnityEngine;
using System.Collections;

using pririto.logging;

public class DisplayAdWindow : MonoBehaviour
{
	void OnEnable()
	{
		AdsWrapper.ShowInterstitial(InterstitialContext.OOCFLOW);
			
		StartCoroutine(yieldDisable());
	}
	
	IEnumerator yieldDisable()
	{
		yield return new WaitForSeconds(0.5f);
		NGUITools.SetActive(gameObject, false);
	}
}
