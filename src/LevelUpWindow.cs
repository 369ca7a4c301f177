using UnityEngine;

/// <summary>
/// Shown when the player gains a level: the new level and its credit bonus. Its continue button
/// hands back to the game, which pays the bonus.
/// </summary>
public class LevelUpWindow : MonoBehaviour
{
	public UILabel levelLabel;
	public UILabel bonusLabel;

	void OnEnable()
	{
		levelLabel.text = App.Player.level.ToString();
		bonusLabel.text = Economy.incMaxBet ? string.Empty : "+" + Economy.levelCreditBonus.ToString("n0");
	}

	/// <summary>The continue button.</summary>
	void Continue()
	{
		FindObjectOfType<GameController>().SendMessage("levelUpWindowContinueButton");
		NGUITools.SetActive(gameObject, false);
	}
}
