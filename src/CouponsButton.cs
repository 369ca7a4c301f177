/*
 * Shows the player's coupon count on a button badge. UpdateCounter writes the number, or blanks it
 * at zero, and shows or hides the numberBG child only when the count changes.
 */
using UnityEngine;

public class CouponsButton : MonoBehaviour {
	public GameObject amountLabel;
	public UILabel titleLabel;
	private int frameSkipper;
	private int previousValue = -1;
	// Use this for initialization
	void Start () {
		
		amountLabel.GetComponent<UILabel>().text = string.Empty;
	}
	
	public void UpdateCounter(){
		if(App.Player.coupons != null){				
			int valor = App.Player.coupons.Count;
			if(valor != 0){
				amountLabel.GetComponent<UILabel> ().text = valor.ToString(); 
				// previousValue starts at -1, so the first call always sets the badge's
				// visibility. A null coupon list leaves everything unchanged.
				if(valor != previousValue){
					repositionButton(true);
				}
				previousValue = valor;
			}else{
				amountLabel.GetComponent<UILabel> ().text = string.Empty; 
				if(valor != previousValue){
					repositionButton(false);
				}
				previousValue = valor;
			}
		}
	}
	
	private void repositionButton(bool show){
		if(show){
			NGUITools.SetActive(transform.FindChild("numberBG").gameObject, true); 
		}else{
			NGUITools.SetActive(transform.FindChild("numberBG").gameObject, false); 
		}
	}
}
