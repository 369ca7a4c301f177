using UnityEngine;

/// <summary>
/// One playing card. Identity matters: the hand's combination lists hold references to these.
/// faceValue runs 1..13 with A = 1; faceValueBig2 ranks for Big Two, 3..15 with A = 14 and 2 = 15.
/// </summary>
public class PokerCard
{
	public enum Suit { Diamond = 0, Club, Heart, Spade }

	static readonly string[] FACES = { "", "A", "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K" };
	static readonly string[] SUIT_NAMES = { "D", "C", "H", "S" };

	public int faceValue;
	public int faceValueBig2;
	public Suit suit;
	public bool flipped;	// true = face up
	public bool isMoveUp;
	public bool isMarked;
	public bool winning;
	public GameObject cardFront;
	public GameObject cardBackground;

	public PokerCard(int faceValue, Suit suit)
	{
		this.faceValue = faceValue;
		this.suit = suit;
		faceValueBig2 = faceValue <= 2 ? faceValue + 13 : faceValue;
	}

	public override string ToString()
	{
		return FACES[faceValue] + SUIT_NAMES[(int)suit];
	}

	/// <summary>Shows the face (rank and suit) or the back on the card's object.</summary>
	public void renderLabels()
	{
		if (cardFront == null)
			return;
		UILabel face = cardFront.GetComponentInChildren<UILabel>();
		if (face != null)
			face.text = flipped ? ToString() : "";
		UISprite background = cardFront.transform.GetChild(0).GetComponentInChildren<UISprite>();
		if (background != null)
			background.spriteName = flipped ? "card_front" : "card_back";
	}

	/// <summary>Leaves the hand. The object and isMoveUp stay: the pile goes on using the card.</summary>
	public void discard()
	{
		isMarked = false;
		winning = false;
	}
}
