/*
 * Animates a UILabel counting up to a new integer over about 50 frames. Setting text records the
 * target and the per-frame step, and Update advances toward the target each frame.
 */
using UnityEngine;

public class TickerLabel : MonoBehaviour
{
	private UILabel _uiLabel;
	private int _realValue;
	private float _tickerValue;
	private float _perFrame;
	private const float NUM_FRAMES = 50f;
	
	void Start()
	{
		_uiLabel = gameObject.GetComponent<UILabel>();
		if(_uiLabel == null)
			_uiLabel = gameObject.AddComponent<UILabel>();
	}
	
	void Update()
	{
		if(_realValue > _tickerValue)
		{
			_tickerValue += _perFrame;
			if(_tickerValue > _realValue)
				_tickerValue = _realValue;
			
			_uiLabel.text = Mathf.CeilToInt(_tickerValue).ToString();
		}
		else if(_realValue != _tickerValue)
		{
			// A lower or equal target skips the animation and jumps straight there.
			_tickerValue = _realValue;
			_uiLabel.text = _tickerValue.ToString();
		}
	}
	
	public string text
	{
		set
		{
			try{
				// Counting starts from the number currently shown, and non-numeric text starts
				// from 0; e.g. 100 to 200 steps 2 per frame.
				_tickerValue = System.Convert.ToInt32(_uiLabel.text);
			}
			catch(System.Exception)
			{
				_tickerValue = 0;
			}
			_realValue = System.Convert.ToInt32(value);
			if(_realValue > _tickerValue)
			{
				_perFrame = (_realValue - _tickerValue) / NUM_FRAMES;
			}
		}
	}
	
	public void skip()
	{
		_tickerValue = _realValue;
		if(_uiLabel != null)
			_uiLabel.text = _tickerValue.ToString();
	}
}
