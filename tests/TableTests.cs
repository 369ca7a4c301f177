/*
 * Exercises the table's card rules: dealing from the deck, the cheat deck's instant-win hand, a
 * played set against the pile, finding a single after a suit sort, selecting cards by touch, an AI
 * seat following or passing, and settling credits at the end of a hand. Cards are written as a
 * face followed by a suit letter and parsed by Card. Hand and Led build hands that stand alone,
 * while Seat and Give act on the seat objects in the scene that SceneTest builds.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TableTests : SceneTest
{
	/// <summary>
	/// Indices 0 to 2 are the AI seats and index 3 is the human's seat, in this order.
	/// </summary>
	static readonly string[] SeatPaths = { "Table/playerAI1HandParent", "Table/playerAI2HandParent", "Table/playerAI3HandParent", "Table/playerHandParent" };

	PlayerAI Seat(int i) { return Obj(SeatPaths[i]).GetComponent<PlayerAI>(); }
	PlayerMiddle Pile { get { return Obj("Table/MiddlePile").GetComponent<PlayerMiddle>(); } }

	static PokerCard Card(string s)
	{
		// The last character is the suit and the rest is the face, so 10D gives face 10. A maps to
		// 1 and J, Q, K to 11, 12, 13; any other face is parsed as a number. The suit is its index
		// in DCHS, so KS becomes value 13 with suit 3, and a letter outside DCHS gives -1.
		string face = s.Substring(0, s.Length - 1);
		int value = face == "A" ? 1 : face == "J" ? 11 : face == "Q" ? 12 : face == "K" ? 13 : int.Parse(face);
		return new PokerCard(value, (PokerCard.Suit)"DCHS".IndexOf(s[s.Length - 1]));
	}

	void Give(int seat, params string[] cards)
	{
		// Every card is added with both flags true, and then the seat's hand is sorted by number.
		foreach (string c in cards) Seat(seat).addCard(Card(c), true, true);
		Seat(seat).rearrangeCardsInNumbers();
	}

	/// <summary>A hand holding the cards, the raised ones marked, its sets found.</summary>
	static PokerHand Hand(string raised, string others = "")
	{
		PokerHand hand = new PokerHand();
		// Only the cards in raised get isMoveUp. An empty others string adds nothing.
		foreach (string c in raised.Split(' ')) { PokerCard card = Card(c); card.isMoveUp = true; hand.addCard(card); }
		if (others != "") foreach (string c in others.Split(' ')) hand.addCard(Card(c));
		hand.sortCardsInNumbers();
		return hand;
	}

	/// <summary>The pile as a lead leaves it: the set raised, its type named.</summary>
	static PokerHand Led(string cards)
	{
		PokerHand pile = Hand(cards);
		// checkInCardsSets records the set type of the raised cards on the pile, and
		// comparePlayedHandIsBigger reads that type.
		pile.checkInCardsSets(pile.getMoveUpCards());
		return pile;
	}

	[Fact]
	public void DealGivesEachSeat13DistinctCardsAndTheThreeOfDiamondsLeadsTheFirstPlay()
	{
		PokerDeck deck = new PokerDeck();
		for (int i = 0; i < 13; i++)
		{
			// Seat 3 draws with argument 0 and each AI seat draws with the default, in turns, 52
			// cards in all.
			Seat(3).addCard(deck.drawCard(0), false);
			for (int j = 0; j < 3; j++) Seat(j).addCard(deck.drawCard(), true, false);
		}
		HashSet<string> seen = new HashSet<string>();
		int leaders = 0;
		PlayerAI leader = null;
		for (int i = 0; i < 4; i++)
		{
			Seat(i).rearrangeCardsInNumbers();
			Assert.Equal(13, Seat(i).getHand().getNumCards());
			Assert.Equal(13, Obj(SeatPaths[i]).transform.childCount);
			foreach (PokerCard c in Seat(i).getHand().cards) seen.Add(c.ToString());
			// Exactly one seat's checkForSmallest must hold, and that seat becomes the leader.
			if (Seat(i).getHand().checkForSmallest()) { leaders++; leader = Seat(i); }
		}
		Assert.Equal(52, seen.Count);
		Assert.Equal(1, leaders);

		leader.firstPlay = leader.cardStarter = true;
		// The leader's move must put 3D on the pile, and the leader loses exactly as many cards as
		// the pile then holds.
		Assert.True(leader.makeMove());
		Assert.Contains(Pile.getHand().cards, c => c.ToString() == "3D");
		Assert.Equal(13 - Pile.getHand().getNumCards(), leader.getHand().getNumCards());
	}

	[Fact]
	public void CheatDeckDealsTheDragonAndTheOthersDrawTheRest()
	{
		PokerDeck deck = new PokerDeck();
		PokerHand human = new PokerHand();
		HashSet<string> seen = new HashSet<string>();
		for (int i = 0; i < 13; i++)
		{
			// drawCard(1) deals the cheat hand. Every card across all four hands must be new to
			// the set, and after 13 rounds the deck is empty.
			PokerCard card = deck.drawCard(1);
			human.addCard(card);
			Assert.True(seen.Add(card.ToString()));
			// The other seats never draw a card of the cheat hand.
			for (int j = 0; j < 3; j++) Assert.True(seen.Add(deck.drawCard().ToString()));
		}
		human.sortCardsInNumbers();
		Assert.True(human.checkForInstantWin());
		Assert.Equal(PokerHand.ImmediateWinType.DRAGON, human.immediateWinType);
		Assert.Equal(0, deck.cardsLeft);
	}

	[Fact]
	public void EachSetBeatsOrFailsToBeatThePileByTheRules()
	{
		// Singles rank 2 above ace, and equal ranks go by suit: 3S beats 3H but 3H loses to 3S. A
		// pair with the spade beats one without it. Three nines beat three eights, but two nines
		// cannot answer a three-card pile.
		Assert.True(Hand("2D").comparePlayedHandIsBigger(1, Led("AS")));
		Assert.True(Hand("3S").comparePlayedHandIsBigger(1, Led("3H")));
		Assert.False(Hand("3H").comparePlayedHandIsBigger(1, Led("3S")));
		Assert.True(Hand("5S 5D").comparePlayedHandIsBigger(2, Led("5H 5C")));
		Assert.False(Hand("5H 5D").comparePlayedHandIsBigger(2, Led("5S 5C")));
		Assert.True(Hand("9D 9C 9H").comparePlayedHandIsBigger(3, Led("8D 8C 8S")));
		Assert.False(Hand("9D 9C").comparePlayedHandIsBigger(3, Led("8D 8C 8S")));
		// Five cards: a higher type beats a lower one; within a type the higher set wins.
		Assert.True(Hand("4S 5S 6S 7S 8S").comparePlayedHandIsBigger(5, Led("9D 10C JD QH KD")));
		// A flush beats a straight and a full house beats a flush. A lower straight loses to a
		// higher one, and four cards never beat a four-card pile.
		Assert.True(Hand("3H 5H 8H JH KH").comparePlayedHandIsBigger(5, Led("9D 10C JD QH KD")));
		Assert.True(Hand("4D 4C 4S 3D 3C").comparePlayedHandIsBigger(5, Led("3H 5H 8H JH KH")));
		Assert.False(Hand("4D 5C 6D 7H 8D").comparePlayedHandIsBigger(5, Led("9D 10C JD QH KD")));
		Assert.False(Hand("4D 5C 6D 7H").comparePlayedHandIsBigger(4, Led("9D 10C JD QH")));
	}

	[Fact]
	public void HighestSingleIsFoundAfterTheSuitSort()
	{
		PokerHand hand = Hand("3D", "2H 4S 9C");
		// Raised flags are cleared so that only the suit sort orders the hand. Against KD the
		// search gives 1; against the pair KD KS, which the hand cannot match, it gives -1.
		hand.cards.ForEach(c => c.isMoveUp = false);
		hand.sortCardsInSuits();
		Assert.Equal(1, hand.checkForAvailability(1, Led("KD")));
		Assert.Equal(-1, hand.checkForAvailability(2, Led("KD KS")));
		// A straight led from the ace (suit order puts it first) ranks below an ordinary one.
		PokerHand aceLed = Led("AD 2S 3S 4S 5H");
		aceLed.sortCardsInSuits();
		// The ace-led pile is suit-sorted before comparing. The ordinary straight beats it, and
		// the five-card search gives 4.
		Assert.True(Hand("6D 7C 8D 9H 10S").comparePlayedHandIsBigger(5, aceLed));
		Assert.Equal(4, Hand("6D 7C 8D 9H 10S").checkForAvailability(5, aceLed));
	}

	[Fact]
	public void CardsAreSelectedByTapAndDragAndASwipeUpAsksToPlay()
	{
		PlayerAI human = Seat(3);
		Do("frames 2"); // the game sets up its fresh hand first
		foreach (string c in new[] { "3D", "5C", "8H", "KS" }) human.addCard(Card(c), false);
		human.rearrangeCardsInNumbers();
		// After the sort the hand is 3D 5C 8H KS, and #3 is the fourth child, so tapping it raises
		// KS.
		Do("click Table/playerHandParent/#3");
		Assert.True(human.getHand().cards[3].isMoveUp);
		// A sideways drag of 60 from the first card raises the first two, and the tapped fourth
		// stays raised.
		Do("drag Table/playerHandParent/#0 60 0");
		Assert.Equal(new[] { true, true, false, true }, human.getHand().cards.ConvertAll(c => c.isMoveUp).ToArray());
		// A drag of 80 upward from the third card counts as a swipe: it sets flickCards and leaves
		// that card down.
		Do("drag Table/playerHandParent/#2 0 80");
		Assert.True(human.flickCards);
		Assert.False(human.getHand().cards[2].isMoveUp);
	}

	[Fact]
	public void AIFollowsWithABeatingSetOfThePilesSizeOrPasses()
	{
		// Seat 3 leads its pair of fours. Seat 0 answers with its pair of sixes and keeps 2 cards.
		// Seat 1 holds only fives, so it passes, keeps 3 cards and leaves 6H on the pile.
		Give(3, "4D", "4S", "JH");
		Seat(3).cardStarter = true;
		Assert.True(Seat(3).makeMove());
		Assert.Equal(2, Pile.getHand().getNumCards());

		Give(0, "3C", "6D", "6H", "KS");
		Assert.True(Seat(0).makeMove());
		Assert.Equal(new[] { "6D", "6H" }, Pile.getHand().cards.ConvertAll(c => c.ToString()).ToArray());
		Assert.Equal(2, Seat(0).getHand().getNumCards());

		Give(1, "5C", "5S", "9D");
		Assert.False(Seat(1).makeMove());
		Assert.Equal(3, Seat(1).getHand().getNumCards());
		Assert.Equal("6H", Pile.getHand().cards[1].ToString());
	}

	[Fact]
	public void SettlementPaysTheWinnerChargesTheOthersAndSavesCredits()
	{
		// Seat 3 is given one card and then emptied, so the human ends with no cards while the AI
		// seats hold 10, 5 and 13.
		Give(3, "2S");
		Give(0, "3D", "4D", "5D", "6D", "7D", "8D", "9D", "10D", "JD", "QD");
		Give(1, "3C", "4C", "5C", "6C", "7C");
		Give(2, "3H", "4H", "5H", "6H", "7H", "8H", "9H", "10H", "JH", "QH", "KH", "AH", "2H");
		while (Seat(3).getHand().getNumCards() > 0) Seat(3).getHand().removeCard(0);
		decimal before = App.Player.credits;

		Obj("Table/scoresPanel").SetActive(true);
		Obj("Table/scoresPanel").GetComponent<ScoreScreen>().setScoreScreenPlayers(Seat(3), Seat(0), Seat(1), Seat(2), 10m, App.Player, 50m);

		// 13 × 10 = 130, plus 28 × 10 / 3 ≈ 93.33, floored to 223.
		decimal won = System.Math.Floor(13 * 10m + (10 + 5 + 13) * 10m / 3);
		Assert.Equal(before + won, App.Player.credits);
		Assert.Equal(-170m, App.Player.Properties.creditsAI1);
		Assert.Equal(80m, App.Player.Properties.creditsAI2);
		Assert.Equal(-390m, App.Player.Properties.creditsAI3);
		// The winner's row, slot 0, gets the trophy medal and the name You.
		Assert.Equal("medal_trophy", Obj("Table/scoresPanel/medalsSprites0").GetComponent<UISprite>().spriteName);
		Assert.Equal("You", Obj("Table/scoresPanel/avatarsLabels0").GetComponent<UILabel>().text);

		// After a restart the credits and the AI ledger read the same, so both were saved.
		Restart();
		Assert.Equal(before + won, App.Player.credits);
		Assert.Equal(-390m, App.Player.Properties.creditsAI3);
	}
}
