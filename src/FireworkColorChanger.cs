/*
 * Plays a timed firework burst each time the object is enabled. OnEnable starts DoEffect, which
 * emits single particles and changes their random start colour on repeating invokes. After
 * durationTime it stops emission and cancels the invokes, then waits three more seconds for the
 * particles to fade before deactivating the object.
 */
using UnityEngine;
using System.Collections;

public class FireworkColorChanger : MonoBehaviour {
	
	public 	ParticleSystem 	PS;
	public	float	repeatTime    = 1f;
	public	float	colorChangeTime = 0.7f;
	public	float	durationTime  = 3f;
	
	void OnEnable(){
		StartCoroutine(DoEffect(durationTime));
	}
	
	private Color GetRandomColor{
		get{
			Color _randColor =new Color(Random.Range(0f,1f), Random.Range(0f,1f), Random.Range(0f,1f), 1f);
			return _randColor;
		}
	}
	public IEnumerator DoEffect(float duration){
		if(gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
		
		EmitRepeat(0.1f,repeatTime);
		ColorChangeRepeat(0.1f,colorChangeTime);
		
		yield return new WaitForSeconds(duration);
		
		// Emission is turned off first, and CancelInvoke then stops both repeating calls on this
		// behaviour.
		PS.enableEmission = false;
		
		CancelInvoke();
		
		yield return new WaitForSeconds(3f);
		
		gameObject.SetActive(false);
		
	}
	
	public void SetActive(bool trueOrFalse){
		gameObject.SetActive(trueOrFalse);
	}

	private	void EmitNow()
	{
	    PS.Emit(1);
	}
	
	private	void EmitRepeat(float delay, float rate)
	{
	    InvokeRepeating("EmitNow",delay,rate);
	}
	
	private	void ColorChangeRepeat(float delay, float rate)
	{
	    InvokeRepeating("ColorChange",delay,rate);
	}
	
	/// <summary>
	/// Picks one random opaque colour and applies it to every particle system on this object and
	/// its children, so they all change together.
	/// </summary>
	private void ColorChange(){
		Color _color = GetRandomColor;

		var particleSystem = transform.GetComponentsInChildren<ParticleSystem>();
		for (int i = 0; i <particleSystem.Length; i++) {
			var particles = particleSystem[i];
			particles.startColor = _color;
		}
		
	}
}
