/*
 * Shows one coupon's title, description, total amount and a live countdown to its expiry.
 * currentCoupon must be set before the window is enabled, because OnEnable reads it; Show only
 * queues the window with the windows manager. Once the countdown reaches zero, the redeem button
 * is hidden and Update stops refreshing it. Redeem buys the coupon through CouponsHandler and
 * closes the window.
 */
using UnityEngine;
using pririto.storage.utils;
using System;
using pririto.storage;

public class NewCouponWindow : MonoBehaviour {
	public GameObject couponTitleLabel;
	public GameObject descriptionLabel;
	public GameObject expirationLabel;	
	public GameObject windowTitleLabel;
	public GameObject totalAmountLabel;
	public GameObject saveButton;
	public GameObject redeemButton;
	public Coupon currentCoupon;
	public DateTime expirationDate;
	private int frameSkipper;
	private bool expired = false;
	
	void Start () {
	}
	
	void OnEnable(){
		RefreshContent();
	}
	
	private void RefreshContent(){
		if (currentCoupon == null)
			return;
		string type = CouponsHandler.GetCouponDefinitionById(currentCoupon.Id).getString("couponType", string.Empty);
		couponTitleLabel.GetComponent<UILabel>().text = CouponsHandler.GetNameKeyFromType(type);
		descriptionLabel.GetComponent<UILabel>().text = CouponsHandler.GetCouponDescriptionById(currentCoupon.Id);
		// "n0" groups thousands and drops decimals, so 12500 shows as 12,500 in an English
		// culture.
		totalAmountLabel.GetComponent<UILabel>().text = CouponsHandler.GetTotalAmountByCouponId(currentCoupon.Id).ToString("n0");
		expirationDate = currentCoupon.ExpirationDate;
		// Resetting this flag lets a reopened window with another coupon restart its countdown.
		expired = false;
		updateCountdown();
	}
	
	
	
	void Update () {
		// The countdown only needs a refresh about twice a second.
		if (++frameSkipper % 30 == 0 && !expired)
			updateCountdown();
	}
	
	private void Redeem(){
		CouponsHandler.Instance.PurchaseCoupon(currentCoupon);
		NGUITools.SetActive(gameObject, false);
	}
	
	public void Show(){
		AbstractWindowsManager.Instance.AddToQueue(gameObject);
	}
	
	// Keeps the coupon for later: it stays with the player until it expires.
	private void Save(){
		NGUITools.SetActive(gameObject, false);
	}
	
		
	private void updateCountdown(){	
		TimeSpan left = expirationDate - DateTime.UtcNow;
		expired = left.TotalSeconds <= 0;
		// Hours are not wrapped at 24, so 26 h 5 min 9 s shows as 26:05:09.
		expirationLabel.GetComponent<UILabel>().text = expired ? "0:00:00" : ((int)left.TotalHours) + ":" + left.Minutes.ToString("00") + ":" + left.Seconds.ToString("00");
		NGUITools.SetActive(redeemButton, !expired);
	}
}
