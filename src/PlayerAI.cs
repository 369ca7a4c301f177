using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A seat at the table. The AI seats (and the human's, when it plays itself) choose their move
/// here: the leader leads its lowest card in the biggest set that holds it, a follower answers
/// through PokerHand.markNextClosest with the flags of its profile.
/// </summary>
public class PlayerAI : BigTwoPlayer
{
	public enum AIAnimationState { NOTHING, GLOW, PLAY, WINNER }
	public enum ProfileType { NORMAL, DEFENSIVE, AGGRESSIVE, KEEPER }
	public enum Character { LADY, MAN, RICH_MAN }

	public ProfileType profile = ProfileType.NORMAL;
	public Character character;
	// The other seats in turn order, the next one first.
	public PlayerAI[] opponents;
	public UISprite animationSprite;
	public AIAnimationState animationState = AIAnimationState.NOTHING;
	public int MINIMUM_CARDS_LEFT_FOR_SINGLE = 3;

	public void playAnimation(AIAnimationState state)
	{
		animationState = state;
		if (animationSprite != null)
			animationSprite.spriteName = state == AIAnimationState.NOTHING ? "" : "seat_" + state.ToString().ToLower();
	}

	public void stopAnimation()
	{
		playAnimation(AIAnimationState.NOTHING);
	}

	public void randomAIProfileType()
	{
		profile = (ProfileType)UnityEngine.Random.Range(0, Enum.GetValues(typeof(ProfileType)).Length);
	}

	/// <summary>True when the seat played, false when it passes.</summary>
	public bool makeMove()
	{
		bool moved;
		if (cardStarter)
		{
			moved = markLead();
		}
		else
		{
			moved = _playerHand.markNextClosest(middlePlayer,
				opponents[0].getHand().getNumCards(), opponents[1].getHand().getNumCards(), opponents[2].getHand().getNumCards(),
				profile == ProfileType.DEFENSIVE, profile == ProfileType.AGGRESSIVE, profile == ProfileType.KEEPER,
				MINIMUM_CARDS_LEFT_FOR_SINGLE);
		}
		if (!moved)
		{
			foreach (PokerCard card in _playerHand.cards)
				card.isMoveUp = false;
			return false;
		}
		removeCards(_playerHand.getMoveUpCards());
		return true;
	}

	/// <summary>
	/// Raises the lowest card (on the first play, the 3 of Diamonds) with the largest set that holds
	/// it: five cards, three, two or alone.
	/// </summary>
	private bool markLead()
	{
		PokerCard lowest = _playerHand.cards[0];
		foreach (PokerCard card in _playerHand.cards)
		{
			if (card.faceValueBig2 < lowest.faceValueBig2 || (card.faceValueBig2 == lowest.faceValueBig2 && card.suit < lowest.suit))
				lowest = card;
		}
		PokerCard[] chosen = new PokerCard[] { lowest };
		foreach (List<PokerHand.cardFive> sets in new[] { _playerHand.cardsStraight, _playerHand.cardsFlush, _playerHand.cardsFullHouse, _playerHand.cardsFourOfAKind, _playerHand.cardsStraightFlush })
		{
			foreach (PokerHand.cardFive five in sets)
			{
				if (chosen.Length < 5 && Array.IndexOf(five.cards, lowest) >= 0)
					chosen = five.cards;
			}
		}
		foreach (PokerHand.cardTriples three in _playerHand.cardsTriples)
		{
			if (chosen.Length < 3 && Array.IndexOf(three.cards, lowest) >= 0)
				chosen = three.cards;
		}
		foreach (PokerHand.cardPairs two in _playerHand.cardsPairs)
		{
			if (chosen.Length < 2 && Array.IndexOf(two.cards, lowest) >= 0)
				chosen = two.cards;
		}
		foreach (PokerCard card in chosen)
			card.isMoveUp = true;
		// Names the five-card set for the pile, strongest type first.
		_playerHand.checkInCardsSets(chosen.Length);
		return true;
	}
}
