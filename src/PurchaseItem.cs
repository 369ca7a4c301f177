/*
 * Setup stores a package's price, amount, id and click callback, then redraws the labels. A click
 * passes the stored id to the callback and does nothing if there is none.
 */
using UnityEngine;

using System;

public class PurchaseItem : MonoBehaviour {
	
	public UILabel amountLabel;
	public UILabel priceLabel;

	private int amount;
	private float price;
	private string id;
	private Action<string> clickCallback;
	// Use this for initialization
	void Start () {
	}

	public void Setup( float price, int amount, string id, Action<string> clickCallback ) {
		this.price = price;
		this.amount = amount;
		this.id = id;
		this.clickCallback = clickCallback;
		Repaint();
	}

	private void OnClick()
	{
		Debug.Log ( "Clicked" );
		if( clickCallback != null ) {
			clickCallback ( id );
		}
	}

	private void Repaint()
	{
		// For example, 12500 shows as 12,500 and a price of 4.99 as $4.99.
		amountLabel.text = amount.ToString ( "##,##0" );
		priceLabel.text = "$" + price;
	}
	
}
