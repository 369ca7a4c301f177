/*
 * Draws a spend-progress card. SetBonusValues and SetSpendValues fill the tier labels from
 * parallel arrays. TweenSlider uses iTween to animate from 0 to the spend ratio, and iTween calls
 * UpdateTotalSpent on each step. Each step moves both sliders, rewrites the dollar label, sets the
 * bar's tier colour and bonus percent, and sizes the background to the bar. isSmall measures
 * progress over a 100-dollar span instead of the whole scale, and dollarsSpent selects branches in
 * both methods.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using pririto.storage;

public class UIPlayerCard : MonoBehaviour {

	public bool ignoreTimeScale;
	public UISlider progressBar;
	public UISlider progressBar2;
	public UILabel totalSpentLabel;
	public UILabel currentBonus;
	public UILabel xAwayLabel;
	public UISprite barForegroundSprite;
	public UILabel[] amountLabels;
	public UILabel[] percentLabels;
	public Transform background;
	public Color[] tierColors;
	private int dollarsSpent;
	private bool isReady;	
	public bool isSmall;
	public float sliderTime = 3f;
	public iTween.EaseType easeType = iTween.EaseType.easeInExpo;
	
	/// <summary>
	/// Index i of bonusPercents pairs with index i of totalAmounts. Outside isSmall, the last
	/// totalAmounts entry is the full-bar amount.
	/// </summary>
	public int[] bonusPercents = new int[] { 0, 10, 20, 30, 40, 75, 100, 125, 150, 175, 200};
	public int[] totalAmounts = new int[] {0, 100, 200, 300, 400, 500, 600, 700, 800, 900, 1000};

	void Awake(){
		Init();
	}
	private void OnEnable(){
	}
	
	private void OnDisable(){
	}
	
	private void Init(){
	}
	
	public int SetTotalSpent{
		get{ return dollarsSpent; }
		set{ dollarsSpent = value; }
	}
	
	public void SetBonusValues( int[] values ){
		bonusPercents = values;
		UpdateLabels ( percentLabels, bonusPercents, true );
	}
	
	public void SetSpendValues( int[] values ){
		totalAmounts = values;
		UpdateLabels ( amountLabels, totalAmounts, false );	
		
	}
	
	public void SetMessage( string msg){
		if( xAwayLabel != null ){
			xAwayLabel.text = msg;
		}
	}
	
	public void ResetSlider(){
		if( progressBar2 != null ){
			progressBar2.sliderValue = 0;
		}
		progressBar.sliderValue = 0;		
	}
	
	/// <summary>
	/// Labels beyond the number of values are hidden and extra values are ignored, so three values
	/// with five labels leave two labels hidden.
	/// </summary>
	private void UpdateLabels(UILabel[] labels, int[] values, bool isPercent ){
		for( int i = 0; i < labels.Length; i++ ){
			if( i < values.Length ){
				labels[i].gameObject.SetActive( true );
				labels[i].text = isPercent ? values[i].ToString()+"%" :("$"+values[i].ToString());
			}
			else{
				labels[i].gameObject.SetActive( false );
			}
		}
	}
	
	private void TweenSlider ( float totalSpent, int previousOne){
		float from;
		if( totalSpent < 1000 ) {
			// Example: 250 spent with previous 200 gives 0.5 when isSmall, or 250/1000 = 0.25 with
			// the default amounts.
			from = isSmall ? (totalSpent - previousOne)/ 100 : totalSpent/ totalAmounts[totalAmounts.Length-1];
		}
		else {
			from = (float)dollarsSpent/ totalAmounts[totalAmounts.Length-1]; 
		}
		float valueTo = 0;

		Hashtable args = new Hashtable();
		args.Add ("from", 0f );
		args.Add ("to", from );
		args.Add ("time", sliderTime);
		args.Add ("easetype", easeType );
		args.Add ("ignoretimescale", ignoreTimeScale );
		args.Add ("onupdate", "UpdateTotalSpent" );
		args.Add ("onupdateparams", valueTo );
		args.Add ("oncomplete", "OnComplete");
		
		iTween.ValueTo( gameObject, args);
		
	}
	
	void OnComplete(){
		iTween.Stop ( gameObject);
	}
	
	private int GetIndexFromSliderValue( float val ){
		// Ten steps per full bar, capped at the last bonus: 0.37 gives index 3 and 1.0 gives 10.
		int vIndex = Mathf.Min( Mathf.FloorToInt( val * 10 ), bonusPercents.Length -1);
		
		return  vIndex;
	}
	
	private void UpdateTotalSpent( float val ){
		progressBar.sliderValue = val;
		float aux = val *10;
		// The second slider snaps down to tenths, so 0.37 becomes 0.3.
		float floored = Mathf.Floor ( aux) / 10;
		if( progressBar2 != null ){
			progressBar2.sliderValue = floored;
		}
		
		
		float gigs;
		if( isSmall ){
			if( dollarsSpent < 1000){
				// With the default amounts, a value of 0.5 shows $50 here and $500 in the
				// full-scale branch.
				gigs = totalAmounts[0] + (100* val);
			}
			else{
				gigs = (totalAmounts[1] *val);
			}
		}
		else {
			gigs = totalAmounts[totalAmounts.Length-1]*val;
		}
		int remainingGigs = Mathf.FloorToInt ( gigs );
		totalSpentLabel.text ="$" +  remainingGigs.ToString();	
		// tierColors needs at least six entries, because ReflectColorFromValue can return 5.
		barForegroundSprite.color = tierColors[ ReflectColorFromValue( val )];
		
		
		if( currentBonus != null ){
			currentBonus.text = bonusPercents[ GetIndexFromSliderValue( val ) ].ToString() + "%";
		}
		
		MatchForegroud();
		
	}
	
	private void MatchForegroud () {
		background.localScale = progressBar.foregroundWidget.transform.localScale;
	}
	
	private void UpdateBarColor( Color c ){
		barForegroundSprite.color = c;
	}
	
	/// <summary>
	/// Thresholds 0.1, 0.3, 0.5, 0.7 and 0.9 give tiers 1 to 5. For example, 0.55 gives 3, and
	/// anything below 0.1, negatives included, gives 0.
	/// </summary>
	private int ReflectColorFromValue( float val ){
		int id = 0;
		if( val >= 0.9f ){
			id = 5;
			return id;
		}else if( val >= 0.7f ){
			id = 4;
			return id;
		}else if( val >= 0.5f ){
			id = 3;
			return id;
		}else if( val >= 0.3f ){
			id = 2;
			return id;
		}else if( val >= 0.1f ){
			id = 1;
			return id;
		}else if( val >= 0.0f ){
			id = 0;
			return id;
		}
		return id;
	}
	
	
}
