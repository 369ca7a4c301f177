using UnityEngine;

/// <summary>
/// The pile in the middle of the table: the set on top (its cards stay raised, as played), and the
/// 2s played kept apart for the AI's reading.
/// </summary>
public class PlayerMiddle : BigTwoPlayer
{
	// 2s not played yet this hand, and the 2s played so far.
	public int numOfTwos = 4;
	public PokerHand cardsOfTwos = new PokerHand();

	public void addDiscardedCard(PokerCard card)
	{
		if (card.faceValueBig2 == 15)
		{
			cardsOfTwos.addCard(card);
			numOfTwos--;
		}
	}

	public void resetDiscardedCards()
	{
		cardsOfTwos = new PokerHand();
		numOfTwos = 4;
	}

	/// <summary>
	/// Clears the pile and destroys its card objects. The set type stays: the seat that plays
	/// sets it just before.
	/// </summary>
	public new void resetHand()
	{
		foreach (PokerCard card in _playerHand.cards)
		{
			if (card.cardFront != null)
				Destroy(card.cardFront);
		}
		_playerHand.cards.Clear();
		_playerHand._numCards = 0;
	}
}
