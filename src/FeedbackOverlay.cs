/*
 * Queues end-of-hand feedback windows (coin redeem, try again, level up) through
 * AbstractWindowsManager and offers a hide method for each. Every child tween is rewound and
 * disabled at Start so nothing plays until a window is shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class FeedbackOverlay : MonoBehaviour {
	private const float FadeInSpeed 	= 0.25f;
	private const float MessageShowTime	= 2;
	
	//use to control all the particle systems here
	public	ParticleSystem	_keyParticleSystem;
	public  ParticleSystem 	_particleSystem;
	
	// Level Up Task
	public	UILabel	messageLabel;
	public	UILabel	amountLabel;
	public	UILabel levelLabelText;
	
	public	UISprite	coinSprite;
	
	public 	GameObject 	levelUpGameobject;
	public	GameObject	redeemHandGameobject;
	public	GameObject	getKeyGameobject;
	public	GameObject	tryAgainGameobject;
	
	// UI for each specific scene
	public 	UILabel 	keyAmount;
	public 	UILabel 	levelUpAmount;
	
	private List<GameObject> queue = new List<GameObject>();
	
	void Start()
	{
		disableTweens();
	}
	
	private	void disableTweens()
	{
		UITweener[] tweens = gameObject.GetComponentsInChildren<UITweener>();
		foreach(var tween in tweens)
		{
			tween.ResetToBeginning();
			tween.enabled = false;
		}
	}
	
	/// <summary>
	/// Only three flag combinations queue a window: coins alone, no flags at all, or level up
	/// alone. Any other combination, including every call with showKey set, queues nothing and only
	/// sets the coin sprite's visibility.
	/// </summary>
	public	void showMessage(string msg, string amount, bool showCoin,bool showKey, bool levelUp)
	{
		coinSprite.enabled = showCoin || showKey;
		
		if(showCoin && !showKey && !levelUp){
			AbstractWindowsManager.Instance.AddToQueue (redeemHandGameobject);
			messageLabel.text = msg;
			amountLabel.text  = amount;
			//change cash with coins
			coinSprite.spriteName = "coins";
			_particleSystem.Play();
		}
		else if(!showKey && !showCoin && !levelUp)
		{
			AbstractWindowsManager.Instance.AddToQueue (tryAgainGameobject);
			_keyParticleSystem.Stop();
			_particleSystem.Stop();
		}
		else if(!showCoin && !showKey && levelUp)
		{
			AbstractWindowsManager.Instance.AddToQueue (levelUpGameobject);
			levelLabelText.text = App.Player.level.ToString();
			levelUpAmount.text = amount;
		}
	}
	
	
	public	void HideLevelUp()
	{
		NGUITools.SetActive(levelUpGameobject, false);
	}
	public	void HideRedeem()
	{
		NGUITools.SetActive(redeemHandGameobject, false);
	}
	public	void HideKey()
	{
		NGUITools.SetActive(getKeyGameobject, false);
	}
	public	void HideTryAgain()
	{
		NGUITools.SetActive(tryAgainGameobject, false);
	}
}
