using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A shuffled deck of 52. drawCard(cheat) deals the human a fixed hand over its 13 draws
/// (1: a Dragon, 3 up to 2; 2: four 2s) while the other seats draw from the rest.
/// </summary>
public class PokerDeck
{
	private List<PokerCard> _cards = new List<PokerCard>();
	private List<PokerCard> _cheatHand;

	public PokerDeck()
	{
		for (int suit = 0; suit < 4; suit++)
		{
			for (int face = 1; face <= 13; face++)
			{
				_cards.Add(new PokerCard(face, (PokerCard.Suit)suit));
			}
		}
		// Fisher-Yates shuffle.
		for (int i = _cards.Count - 1; i > 0; i--)
		{
			int j = Random.Range(0, i + 1);
			PokerCard tmp = _cards[i];
			_cards[i] = _cards[j];
			_cards[j] = tmp;
		}
	}

	public int cardsLeft { get { return _cards.Count; } }

	public PokerCard drawCard()
	{
		PokerCard card = _cards[_cards.Count - 1];
		_cards.RemoveAt(_cards.Count - 1);
		return card;
	}

	public PokerCard drawCard(int cheat)
	{
		if (cheat == 0)
			return drawCard();
		if (_cheatHand == null)
		{
			// The cheat hand is set aside at its first draw, so the other seats cannot draw it.
			_cheatHand = new List<PokerCard>();
			for (int i = 0; i < (cheat == 1 ? 13 : 4); i++)
			{
				int big2 = cheat == 1 ? 3 + i : 15;
				PokerCard card = _cards.Find(c => c.faceValueBig2 == big2 && !_cheatHand.Contains(c));
				_cheatHand.Add(card);
			}
			_cards.RemoveAll(c => _cheatHand.Contains(c));
		}
		if (_cheatHand.Count == 0)
			return drawCard();
		PokerCard next = _cheatHand[0];
		_cheatHand.RemoveAt(0);
		return next;
	}
}
