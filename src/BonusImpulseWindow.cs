/*
 * Fills a spending-bonus window each time it is enabled. It shows the player's rounded total spend
 * and how much is left to the next VIP threshold with that level's bonus, or a congratulations
 * text once the top threshold is reached, plus a progress bar scaled over 1000. It also picks
 * three consecutive "credits" packages around the last one bought and gives each to a PurchaseItem
 * with ClickedItemToPurchase as its callback. A click then repaints, closes the window and starts
 * the purchase of that package's tag.
 */
using UnityEngine;
using System;
using pririto.storage;

public class BonusImpulseWindow : MonoBehaviour {

	public UILabel remainingAmountLabel;
	public UILabel currentAmountLabel;
	public UISlider progressBar;

	public PurchaseItem itemOne;
	public PurchaseItem itemTwo;
	public PurchaseItem itemThree;

	void OnEnable()
	{
		Repaint();
	}

	private void Repaint()
	{
		RepaintPurchasePoints();

		// Math.Round rounds halves to even, so 12.5 gives 12 and 13.5 gives 14.
		int totalPurchase = (int) Math.Round( App.Player.TotalPurchase );

		// Total spent
		currentAmountLabel.text = "$" + totalPurchase;
		int currentVIPIndex = VipHandler.Instance.GetVIPLevel();
		int maxAmountForMaxVIP = VipHandler.Instance.GetMaxAmount();

		// REmaining amount
		if( totalPurchase >= maxAmountForMaxVIP ) {
			remainingAmountLabel.text = string.Format ( Localization.Localize ( "player_card_congratulations" ));
			
		} else {
			int currentVIPPurchaseAmount =  VipHandler.Instance.GetVIPAmountByIndex ( currentVIPIndex );
			// For example, a threshold of 300 with 120 spent shows 180. The localized text gets
			// the remaining amount and the current level's bonus as its two format arguments.
			int remainingAmount = currentVIPPurchaseAmount - totalPurchase;
			remainingAmountLabel.text = string.Format ( Localization.Localize( "player_card_remaining_amount"), remainingAmount, VipHandler.Instance.GetVIPBonusByIndex( currentVIPIndex ));
		}

		// Progress Bar
				
		float val = totalPurchase / (float)1000;
		// Clamps the ratio into 0..1. For example, $250 gives 0.25, $1500 gives 1 and a negative
		// total gives 0.
		progressBar.value = val > 0 ? ( val > 1 ? 1 : val ) : ( val < 0 ? 0 : val );	
	}

	private void RepaintPurchasePoints()
	{
		int[] itemsPositionIndex = { 1, 2, 3 };
		// A single-space value skips this block and keeps the default slots 1, 2, 3.
		if( App.Player.MaxItemPurchased != " " ) {
			string item = App.Player.MaxItemPurchased;
			// Only the last character is read, and it must be a digit or int.Parse throws.
			int currentItem = int.Parse ( item.Substring(item.Length-1, 1) );
			currentItem++;
			int availableItems = PackagesManager.GetPackages ( "credits" ).Count;
			// The upper clamp runs first, so with fewer than four packages the lower clamp still
			// forces 2. For example, with 6 packages the cap is 4, so a last purchase ending in 7
			// gives slots 2, 3, 4.
			if( currentItem > availableItems - 2 ) {
				currentItem = availableItems - 2;
			}
			if( currentItem < 2 ) {
				currentItem = 2;
			}
			
			// A purchase ending in 2 gives slots 1, 2, 3. One ending in 0 or 1 gives 0, 1, 2.
			itemsPositionIndex[0] = currentItem - 2 > 0 ? currentItem - 2 : 0;
			itemsPositionIndex[1] = currentItem - 1 > 0 ? currentItem - 1 : 0;
			itemsPositionIndex[2] = currentItem ;
		}

		JsonDictionary itemOneDic = PackagesManager.GetPackageByIndex ( "credits", itemsPositionIndex[0] );
		JsonDictionary itemTwoDic = PackagesManager.GetPackageByIndex ( "credits", itemsPositionIndex[1] );
		JsonDictionary itemThreeDic = PackagesManager.GetPackageByIndex ( "credits", itemsPositionIndex[2] );
		
		if( itemOne != null ) {
			// The package's tag becomes the item's id, and that id is what ClickedItemToPurchase
			// later receives.
			itemOne.Setup( itemOneDic.getFloat ( "price", 0f ), PackagesManager.GetTotalAmountByPackage ( itemOneDic ), itemOneDic.getString ( "tag", string.Empty ), this.ClickedItemToPurchase );	
		}
		
		if( itemTwo != null ) {
			itemTwo.Setup( itemTwoDic.getFloat ( "price", 0f ), PackagesManager.GetTotalAmountByPackage ( itemTwoDic ), itemTwoDic.getString ( "tag", string.Empty ), this.ClickedItemToPurchase);		
		}
		
		if( itemThree != null ) {
			itemThree.Setup( itemThreeDic.getFloat ( "price", 0f ), PackagesManager.GetTotalAmountByPackage ( itemThreeDic ), itemThreeDic.getString ( "tag", string.Empty ), this.ClickedItemToPurchase);		
		}	
	}

	public void ClickedItemToPurchase ( string package )
	{
		// The window is repainted before it is hidden and before the purchase for the clicked tag
		// begins.
		this.Repaint ();
		NGUITools.SetActive ( gameObject, false );
		App.Purchases.Purchase ( package );
	}
}
