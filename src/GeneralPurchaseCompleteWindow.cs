/*
 * Shows the result of a purchase. Setup stores the amounts, icon name and number format, but the
 * labels and icon are filled only when the object is enabled. Setup therefore has to run before
 * enabling, or the window shows the previous values.
 */
using UnityEngine;

public class GeneralPurchaseCompleteWindow : MonoBehaviour
{
	private enum KINDS
	{
		KEYS,
		EGGS,
		CREDITS,
		POWERUPS
	}

	private int amount;

	private int additionalAmount;

	private int finalAmount;

	private string iconName;

	private string numberFormat;

	private int freeEggs;

	public UILabel amountLabel;

	public UILabel additionalAmountLabel;

	public UILabel finalAmountLabel;

	public UILabel playerCardExplanation;

	public UILabel freeEggNumberLabel;

	public UISprite icon;

	private void OnEnable()
	{
		this.Repaint();
	}

	public void Setup(int amount, int additionalAmount, string icon, string numberFormat, int freeEggsWithPurchase = 1)
	{
		this.amount = amount;
		this.additionalAmount = additionalAmount;
		this.iconName = icon;
		this.numberFormat = numberFormat;
		// Total for the last line; e.g. 100 plus a 20 bonus shows as +120 in the given format.
		this.finalAmount = this.amount + this.additionalAmount;
		// One free egg is shown when the caller passes no count.
		this.freeEggs = freeEggsWithPurchase;
	}

	private void Repaint()
	{
		this.icon.spriteName = this.selectIcon();
		this.amountLabel.text = "+" + this.amount.ToString(this.numberFormat);
		this.additionalAmountLabel.text = "+" + this.additionalAmount.ToString(this.numberFormat);
		this.finalAmountLabel.text = "+" + this.finalAmount.ToString(this.numberFormat);
		this.freeEggNumberLabel.text = "+" + this.freeEggs.ToString();
	}

	private string selectIcon()
	{
		// An unrecognised icon name leaves the sprite name empty.
		string result = string.Empty;
		switch (this.iconName)
		{
		case "credits":
			result = "sprite_store_credits_1";
			break;
		case "keys":
			result = "sprite_store_keys_1";
			break;
		case "eggs":
			result = "sprite_store_eggs_1";
			break;
		case "powerups":
			result = "sprite_store_powerups_1";
			break;
		}
		return result;
	}

	private void Update()
	{
	}
}
