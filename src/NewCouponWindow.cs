using UnityEngine;
using pririto.storage.utils;
using System;
using pririto.storage;

/// <summary>
/// The fields hold the labels and buttons for a coupon's title, description, expiry and total, plus
/// saving and redeeming.
/// </summary>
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
	}
	
	private void RefreshContent(){
	}
	
	
	
	void Update () {
	}
	
	private void Redeem(){
	}
	
	public void Show(){
	}
	
	private void Save(){
	}
	
		
	private void updateCountdown(){	
	}
}
