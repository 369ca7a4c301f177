/*
 * Fills the end-of-round score panel for the local player in slot 0 and three AI opponents in
 * slots 1 to 3. setScoreScreenPlayers is the entry point: it sets avatars, cards-left counts,
 * penalty badges and bet labels, and then setMedalsScores runs. setMedalsScores scores each hand,
 * sends tracking events, shows credits before and after, adds the scores to stored credits and
 * saves them, and then awards rank medals. Every per-player label array uses that slot order and
 * needs four entries.
 */
using UnityEngine;

/// <summary>
/// Manages Scorescreen - which pops up when the round ends
/// </summary>
public class ScoreScreen : MonoBehaviour
{
	/// <summary>
	/// Drives the loops in setBetAmounts and setAllRankMedals.
	/// </summary>
	private const int NUMBER_OF_PLAYERS = 4;	
	private const float COMMISSION_AFTER_AMT = 95;
	public UISprite[] columnsSprites;
	public UISprite[] avatarsSprites;
	public UILabel[] avatarsLabels;
	public UISprite[] medalsSprites;
	public UILabel[] noOfCardsLeftLabels;
	public UILabel[] betAmtLabels;
	public UILabel[] amtBeforeLabels;
	public UILabel[] amtDiffLabels;
	public UILabel[] amtAfterLabels;
	
	//penalty
	public GameObject[] penaltyObjects;
	public UILabel[] penaltyLabels;
		
	public UILabel playerXPLabel;
	public UILabel betAmountLabel;
	
	void Start() 
	{
		
	}
	
	void Update() 
	{
	}
				
	/// <summary>
	/// Card counts are read from the hands as they stand at round end; the XP gain is always shown
	/// with a leading plus.
	/// </summary>
	public void setScoreScreenPlayers(PlayerAI player, PlayerAI playerAI1, PlayerAI playerAI2, PlayerAI playerAI3,  decimal betAmt, Player playerData, decimal playerXPGain)
	{
		setPlayersAvatar(playerAI1.character, playerAI2.character, playerAI3.character);
		setNoOfCardsLeftLabels(player.getHand().getNumCards(), playerAI1.getHand().getNumCards(), playerAI2.getHand().getNumCards(), playerAI3.getHand().getNumCards());
		setAllPenalties(player.getHand().getNumCards(), playerAI1.getHand().getNumCards(), playerAI2.getHand().getNumCards(), playerAI3.getHand().getNumCards());
		setBetAmounts(betAmt);
				
		//medals score
		setMedalsScores(betAmt, player, playerAI1, playerAI2, playerAI3, playerData);
		
	
		playerXPLabel.text = "+" + playerXPGain.ToString();
		
	}
	
	private void setPlayersAvatar(PlayerAI.Character playerAI1Char, PlayerAI.Character playerAI2Char, PlayerAI.Character playerAI3Char)
	{
		avatarsSprites[0].name = "avatar_player";
		// Slot 0 is always the local player, labelled with the localized YOU text.
		avatarsLabels[0].text = Localization.Localize("YOU");
		
		setPlayerAvatar(1, playerAI1Char);
		setPlayerAvatar(2, playerAI2Char);
		setPlayerAvatar(3, playerAI3Char);
	}
	
	private void setPlayerAvatar(int pos, PlayerAI.Character character)
	{
		// The label number follows the character rather than the slot: LADY is Player 1, RICH_MAN
		// Player 2 and MAN Player 3. Any other character leaves the slot unchanged.
		switch (character)
		{
			case PlayerAI.Character.LADY:
				avatarsSprites[pos].spriteName = "avatar_lady";
				avatarsLabels[pos].text = Localization.Localize("PLAYER") + " 1";
				break;
			
			case PlayerAI.Character.MAN:
				avatarsSprites[pos].spriteName = "avatar_man";
				avatarsLabels[pos].text = Localization.Localize("PLAYER") + " 3";
				break;
			
			case PlayerAI.Character.RICH_MAN:
				avatarsSprites[pos].spriteName = "avatar_richman";
				avatarsLabels[pos].text = Localization.Localize("PLAYER") + " 2";
				break;
			
		}
	}
	
	private void setNoOfCardsLeftLabels(int playerCardsLeft, int playerAI1CardsLeft, int playerAI2CardsLeft, int playerAI3CardsLeft)
	{
		noOfCardsLeftLabels[0].text = playerCardsLeft.ToString();
		noOfCardsLeftLabels[1].text = playerAI1CardsLeft.ToString();
		noOfCardsLeftLabels[2].text = playerAI2CardsLeft.ToString();
		noOfCardsLeftLabels[3].text = playerAI3CardsLeft.ToString();
	}
	
	
	// plus will force the label to display the sign even if the amount is positive
	private void setTextForLabel(UILabel label, decimal amount, bool plus)
	{
		// Negative amounts are red and show a minus with the magnitude. Positive amounts are
		// yellow with a plus only when plus is set. Zero, or a positive amount without plus, is
		// white. For example, -12 gives red -12, and 12 with plus gives yellow +12.
		if(amount < 0)
		{
			label.color = Color.red;
			label.text = "-" + (amount * -1).ToString();
			return;
		}
		else if (amount > 0 && plus)
		{
			label.color = Color.yellow;
			label.text = "+" + amount.ToString();
			return;
		}
		else
		{
			label.color = Color.white;
			label.text = amount.ToString();
			return;
		}
		
	}
	
	private void setBetAmounts(decimal betAmt)
	{
		// All four seats show the same stake, as does the summary label.
		for(int i = 0; i < NUMBER_OF_PLAYERS;i++)
		{
			setTextForLabel(betAmtLabels[i], betAmt, false);
		}
		setTextForLabel(betAmountLabel, betAmt, false);
	}
		
	private void setMedalsScores(decimal betAmt, PlayerAI player, PlayerAI playerAI1, PlayerAI playerAI2, PlayerAI playerAI3, Player playerData)
	{
		// Each hand is scored with the other three hands' card counts, passed in rotating seat
		// order; the final argument is true only for the local player's hand.
		decimal pScore = player.getHand().calculateFinalScore(playerAI1.getHand().getNumCards(), playerAI2.getHand().getNumCards(), playerAI3.getHand().getNumCards(), betAmt, true);
		decimal ai1Score = playerAI1.getHand().calculateFinalScore(playerAI2.getHand().getNumCards(), playerAI3.getHand().getNumCards(), player.getHand().getNumCards(), betAmt, false);
		decimal ai2Score = playerAI2.getHand().calculateFinalScore(playerAI3.getHand().getNumCards(), player.getHand().getNumCards(), playerAI1.getHand().getNumCards(), betAmt, false);
		decimal ai3Score = playerAI3.getHand().calculateFinalScore(player.getHand().getNumCards(), playerAI1.getHand().getNumCards(), playerAI2.getHand().getNumCards(), betAmt, false);
		
		App.Tracker.track(Events.UNPLAYED_CARDS, "UnplayedCardsRoundEnd", player.getHand().getNumCards() + playerAI1.getHand().getNumCards() + playerAI2.getHand().getNumCards() + playerAI3.getHand().getNumCards());
		// Reports the local score as a percentage of 13, e.g. a score of 6.5 gives 50.
		App.Tracker.track(Events.PLAYER_RTP, "PlayerRTP", (float) pScore/13 * 100);
		
		// Credits before the round must be shown before calculateNewCredits adds the scores below.
		amtBeforeLabels[0].text = playerData.credits.ToString();
		amtBeforeLabels[1].text = playerData.Properties.creditsAI1.ToString();
		amtBeforeLabels[2].text = playerData.Properties.creditsAI2.ToString();
		amtBeforeLabels[3].text = playerData.Properties.creditsAI3.ToString();
		
		setTextForLabel(amtDiffLabels[0], pScore, true);
		setTextForLabel(amtDiffLabels[1], ai1Score, true);
		setTextForLabel(amtDiffLabels[2], ai2Score, true);
		setTextForLabel(amtDiffLabels[3], ai3Score, true);
		
		calculateNewCredits(playerData, pScore, ai1Score, ai2Score, ai3Score);
		
		// The local player's credits are cast to int, dropping any fraction, while AI credits keep
		// their decimals.
		setTextForLabel(amtAfterLabels[0], (int)playerData.credits, false);
		setTextForLabel(amtAfterLabels[1], playerData.Properties.creditsAI1, false);
		setTextForLabel(amtAfterLabels[2], playerData.Properties.creditsAI2, false);
		setTextForLabel(amtAfterLabels[3], playerData.Properties.creditsAI3, false);
		
		
		setAllRankMedals(pScore, ai1Score, ai2Score, ai3Score);
	}
	
	private decimal getFinalScore(decimal score)
	{
		return score;
	}
	
	/// <summary>
	/// Adds each score to its owner's credits, the local player's through AddCredits, then persists
	/// everything with SaveState.
	/// </summary>
	private void calculateNewCredits(Player playerData, decimal playerScore, decimal playerAI1Score, decimal playerAI2Score, decimal playerAI3Score)
	{
		playerData.AddCredits(playerScore);
		playerData.Properties.creditsAI1 += playerAI1Score;
		playerData.Properties.creditsAI2 += playerAI2Score;
		playerData.Properties.creditsAI3 += playerAI3Score;
		
		//update cloud
		playerData.SaveState();
	}
	
	/// <summary>
	/// Rank is 1 plus the number of others with a strictly higher score, so ties share the better
	/// rank; e.g. scores 10, 10, 4, -3 rank 1, 1, 3, 4.
	/// </summary>
	private void setAllRankMedals(decimal playerScore, decimal playerAI1Score, decimal playerAI2Score, decimal playerAI3Score)
	{
		int numberOfAis = NUMBER_OF_PLAYERS - 1;
		// This one array is refilled with the other three scores before each seat is ranked.
		decimal[] ais = new decimal[numberOfAis];
		
		//player
		ais[0] = playerAI1Score;
		ais[1] = playerAI2Score;
		ais[2] = playerAI3Score;
		
		int pos = 1;
		for (int i=0; i < numberOfAis; i++)
		{
			if(playerScore < ais[i])
			{
				pos++;
			}
		}
		
		setRankMedal(medalsSprites[0], columnsSprites[0], pos);
		
		
		//ai1
		ais[0] = playerScore;
		ais[1] = playerAI2Score;
		ais[2] = playerAI3Score;
		
		pos = 1;
		for (int i=0; i < numberOfAis; i++)
		{
			if(playerAI1Score < ais[i])
			{
				pos++;
			}
		}
		
		setRankMedal(medalsSprites[1], columnsSprites[1], pos);
		
		//ai2
		ais[0] = playerScore;
		ais[1] = playerAI1Score;
		ais[2] = playerAI3Score;
		
		pos = 1;
		for (int i=0; i < numberOfAis; i++)
		{
			if(playerAI2Score < ais[i])
			{
				pos++;
			}
		}
		
		setRankMedal(medalsSprites[2], columnsSprites[2], pos);
		
		
		//ai3
		ais[0] = playerScore;
		ais[1] = playerAI1Score;
		ais[2] = playerAI2Score;
		
		pos = 1;
		for (int i=0; i < numberOfAis; i++)
		{
			if(playerAI3Score < ais[i])
			{
				pos++;
			}
		}
		
		setRankMedal(medalsSprites[3], columnsSprites[3], pos);
		
	}
	
	private void setRankMedal(UISprite medalSprite, UISprite colSprite, int position)
	{
		// Only rank 1 gets the trophy and winner column; every lower rank uses the normal column.
		switch(position)
		{
		case 1:
			medalSprite.spriteName = "medal_trophy";
			colSprite.spriteName = "column_winner";
			break;
		
		case 2:
			medalSprite.spriteName = "medal_gold";
			colSprite.spriteName = "column_normal";
			break;
		
		case 3:
			medalSprite.spriteName = "medal_silver";
			colSprite.spriteName = "column_normal";
			break;
		
		case 4:
			medalSprite.spriteName = "medal_bronze";
			colSprite.spriteName = "column_normal";
			break;
		}
	}
	
	private void setAllPenalties(int playerCardsLeft, int playerAI1CardsLeft, int playerAI2CardsLeft, int playerAI3CardsLeft)
	{
		setPenalty(0, playerCardsLeft);
		setPenalty(1, playerAI1CardsLeft);
		setPenalty(2, playerAI2CardsLeft);
		setPenalty(3, playerAI3CardsLeft);
	}
	
	private void setPenalty(int playerNum, int cardsLeft)
	{
				
        // The badge shows 3 from 13 cards left and 2 from 10 to 12, and it is hidden below 10;
        // e.g. 11 cards shows 2.
        if (checkPenalty(cardsLeft) >= 3)
        {
			penaltyLabels[playerNum].text = "3";
			penaltyObjects[playerNum].SetActive(true);
        }
        else if (checkPenalty(cardsLeft) >= 2)
        {
			penaltyLabels[playerNum].text = "2";
			penaltyObjects[playerNum].SetActive(true);
        }
		else
		{
			penaltyObjects[playerNum].SetActive(false);
		}
	}
	
	// function to check which penalty to display
    private int checkPenalty(int cardsLeft)
    {
        if (cardsLeft >= 13)
        {
            return 3;
        }
        else if (cardsLeft >= 10)
        {
            return 2;
        }
        else
        {
            return 0;
        }
    }
}
