/*
 * Replays the coupon button's shine animation when the player's coupon count rises above the count
 * recorded at the last click, checking every frame-th frame.
 */
using UnityEngine;

public class CouponShineButton : MonoBehaviour {
	public GameObject buttonShine;
	public int frame;
	private int frameSkipper;
	private int valor;
	private int previousValue = -1;
	private bool firstCheck = true;
	// Use this for initialization
	void Start () {
		ShowShine(true);
	}
	
	// Update is called once per frame
	void Update () {
		if(firstCheck){
			firstCheck = false;
			valor = App.Player.coupons.Count;
		}
		frameSkipper++;
		// frame is the modulus, so it must be non-zero. Because previousValue starts at -1, the
		// shine replays on every check until the first click.
		if(frameSkipper % frame ==0){
			
			if(buttonShine != null && App.Player.coupons != null){				
					valor = App.Player.coupons.Count;
					if(valor > previousValue){
						ShowShine(true);
					}
			}
		}
	}
	
	void OnClick(){
		previousValue = valor;
	}
	
	private void ShowShine(bool show){
		if(show){
			buttonShine.animation.Play();
		}else{
			buttonShine.animation.Stop();
		}
	}
}
