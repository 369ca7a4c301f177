/*
 * Shows one prize row: the rank range as given and the amount as a plain integer.
 */
using UnityEngine;

public class UIPrizePlate : MonoBehaviour {

	public UILabel rankLabel;
	public UILabel amountLabel;

	public void SetParams(string rankRange, int amount) {
		rankLabel.text = rankRange;
		amountLabel.text = amount.ToString();
	}

}
