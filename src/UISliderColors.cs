using UnityEngine;

/// <summary>
/// Add this script to a widget that you want to be colored based on a slider's value.
/// </summary>

[AddComponentMenu("NGUI/Examples/Slider Colors")]
[RequireComponent(typeof(UIProgressBar))]
public class UISliderColors : MonoBehaviour
{
	public UISprite sprite;
	public Color[] colors = new Color[] { Color.red, Color.yellow, Color.green };

	UIProgressBar mBar;

	void Start ()
	{
		mBar = GetComponent<UIProgressBar>();
		Update();
	}

	void Update ()
	{
		if (sprite == null || colors.Length == 0) return;

		float val = mBar.value;
		// Maps the value onto color segments: with three colors, 0.75 becomes 1.5, a halfway blend
		// of yellow and green.
		val *= (colors.Length - 1);

		int index = Mathf.FloorToInt(val);
		Color c = colors[0];

		// A negative index keeps colors[0]. A value of 1 lands exactly on the last color.
		if (index >= 0)
		{
			if (index + 1 < colors.Length)
			{
				float f = val - index;
				c = Color.Lerp(colors[index], colors[index + 1], f);
			}
			else if (index < colors.Length)
			{
				c = colors[index];
			}
			else
			{
				c = colors[colors.Length - 1];
			}
		}

		// Keeps the sprite's own alpha so fades still apply.
		c.a = sprite.color.a;
		sprite.color = c;
	}
}
