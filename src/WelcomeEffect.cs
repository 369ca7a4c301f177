/*
 * Plays paired position and rotation tweens forward on enable and in reverse on request, pairing
 * each position tween with the rotation tween at the same index. Reverse disables the object after
 * the first position tween's duration.
 */
using UnityEngine;

public class WelcomeEffect : MonoBehaviour {
	
	public GameObject giftIcon,backLetters;
	public TweenPosition[] tweensP;
	public TweenRotation[] tweensR;
	
	void OnEnable() {
		Forward();
		// Reset follows Forward, so every tween returns to its start as it begins playing.
		Reset();
	}
	
	public void DisableMe() {	
		this.gameObject.SetActive(false);
	}
	
	public void Reverse() {
		
		if (tweensP.Length > 0)
		{
			for (int i = 0; i < tweensP.Length; i++) 
			{
				tweensP[i].Play(false);
				
				if (i < tweensR.Length) {
					tweensR[i].Play(false);
				}
			}
			
			Invoke("DisableMe", tweensP[0].duration);
		}
	}
	
	public void Forward() {
		if (tweensP.Length > 0)
		{
			for (int i = 0; i < tweensP.Length; i++) 
			{
				tweensP[i].Play(true);
				
				if (i < tweensR.Length) {
					tweensR[i].Play(true);
				}
			}	
		}
	}
	
	public void Reset() {
		if (tweensP.Length > 0)
		{
			for (int i = 0; i < tweensP.Length; i++) 
			{
				tweensP[i].ResetToBeginning();
				
				if (i < tweensR.Length) {
					tweensR[i].ResetToBeginning();
				}
			}	
		}
	}
}
