/*
 * Puts the scroll bar at resetValue on start and on each click.
 */
using UnityEngine;

public class ResetScrollBar : MonoBehaviour {
	
	public UIScrollBar bar;
	public float resetValue;
	
	void Start() {
		bar.scrollValue = resetValue;
	}
	
	void OnClick() {
		bar.scrollValue = resetValue;
	}
	
}
