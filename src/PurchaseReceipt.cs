/*
 * Logs its type and amount each time it is enabled, then hides its own GameObject straight away.
 */
using UnityEngine;
using pririto.storage;

public class PurchaseReceipt : MonoBehaviour
{
	public int amount = 0;
	public UILabel amountLabel;
	
	void OnEnable()
	{
		Debug.LogError(this.GetType().ToString() + " - " + this.amount + " ");
		
		NGUITools.SetActive(this.gameObject, false);
	}
}
