/*
 * Holds a set of cards for a game in which each play must beat the previous one, and works out
 * which combinations the cards form, whether a selection beats the last play, and which cards a
 * computer player should raise. Sorting through sortCardsInNumbers or sortCardsInSuits rebuilds
 * the pair, triple and five-card lists, and every later check reads those lists, so they go stale
 * after cards change until the next sort. Cards are chosen by setting isMoveUp, and getMoveUpCards
 * gathers them into cardsToCheck, the shared scratch list that the validation, comparison and
 * selection methods read. For the hand holding the last play, its cards[0], cards[4] and
 * currFiveCardsSet describe that play, and rearrangeOnlyFiveCardsSetWithoutMoving orders it so
 * those positions hold the cards that decide a comparison. Layout and scoring helpers position the
 * card objects and turn leftover card counts into points.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class PokerHand
{
    /// <summary>
    /// Base draw depths that rearrangeCardsDepthPosition assigns by widget name before adding each
    /// card's stacking offset. The "Background" widget gets 5, "SpriteShadow2" gets 0 and any other
    /// widget gets 6, so within one card the images draw above the background and the shadow draws
    /// below both.
    /// </summary>
    const int MIN_DEPTH_BG = 5;
    const int MIN_DEPTH_IMG = 6;
    const int MIN_DEPTH_SHADOW = 0;
    /// <summary>
    /// Each card placed in sequence sits 0.1 units further back on z than the one before it, so
    /// neighbouring cards overlap in a fixed order.
    /// </summary>
    const float DEPTH_DECREMENT = 0.1f;
    /// <summary>
    /// Upper bound, in unscaled units, on the horizontal gap between neighbouring cards; without
    /// it, small hands would spread out to the full MAX_LENGTH.
    /// </summary>
    const float MAX_X_INCR = 55f;

    /// <summary>
    /// Card count kept by hand alongside _cards. addCard raises it, removeCard lowers it, reset
    /// zeroes it and replaceCard leaves it alone. Most loops here run to _numCards rather than
    /// _cards.Count, so anything that edits the list directly must keep the two equal.
    /// </summary>
    public int _numCards;
    /// <summary>
    /// Depth offset added to the widgets of the next card laid out. It grows by 2 per card so later
    /// cards draw above earlier ones. Only rearrangeCardsDepthPosition sets it back to 0, so it
    /// carries on from there into later addCard calls.
    /// </summary>
    int zDepthIncr;

    /// <summary>
    /// Total width the centred row of cards may span before scaling; with 13 cards the gap is 510 /
    /// 12 = 42.5.
    /// </summary>
    public float MAX_LENGTH = 510f;

    /// <summary>
    /// Local position where addCard with ignoreDeckPos puts the next card.
    /// rearrangeCardsDepthPosition re-centres it, and both methods advance it per card by xIncr on
    /// x and by DEPTH_DECREMENT on z.
    /// </summary>
    private Vector3 _pos;

    /// <summary>
    /// Selected cards, rebuilt from the isMoveUp flags each time getMoveUpCards runs. Methods that
    /// read it call getMoveUpCards first; reading it at any other time gives whatever the last call
    /// left behind.
    /// </summary>
    private List<PokerCard> cardsToCheck;

    private List<PokerCard> _cards;
    /// <summary>
    /// Returns the live list itself, so callers that add or remove cards through it bypass
    /// _numCards.
    /// </summary>
    public List<PokerCard> cards { get { return _cards; } }

    public int getNumCards()
    {
        return _numCards;
    }

    /// <summary>
    /// Fixed-size holders that reference cards already in the hand rather than copies, so
    /// membership tests elsewhere compare by reference. The order of cards inside each holder
    /// follows the sort in force when the search ran.
    /// </summary>
    public class cardPairs
    {
        public PokerCard[] cards = new PokerCard[2];
    }

    public class cardTriples
    {
        public PokerCard[] cards = new PokerCard[3];
    }

    public class cardFive
    {
        public PokerCard[] cards = new PokerCard[5];
    }

    /// <summary>
    /// Ascending by faceValueBig2, with ties broken by the suit enum's order. This is the hand's
    /// standard order, and every combination search assumes it.
    /// </summary>
    private class SortByNumbersThenSuit : IComparer<PokerCard>
    {
        public int Compare(PokerCard x, PokerCard y)
        {
            int numbers = x.faceValueBig2.CompareTo(y.faceValueBig2);
            if (numbers == 0)
                return x.suit.CompareTo(y.suit);
            else
                return numbers;
        }
    }

    /// <summary>
    /// Descending by faceValueBig2, while ties still run ascending by suit; for unequal values it
    /// returns only 1 or -1. It is used to bring the group of three or four to the front of a
    /// five-card play.
    /// </summary>
    private class SortByBigNumbersThenSuit : IComparer<PokerCard>
    {
        public int Compare(PokerCard x, PokerCard y)
        {
            int numbers = x.faceValueBig2.CompareTo(y.faceValueBig2);
            if (numbers == 0)
                return x.suit.CompareTo(y.suit);
            else
                return numbers < 0 ? 1 : -1;
        }
    }

    /// <summary>
    /// Ascending by faceValue instead of faceValueBig2, which the straight searches and the two
    /// special straight orderings need.
    /// </summary>
    private class SortByNormNumbersThenSuit : IComparer<PokerCard>
    {
        public int Compare(PokerCard x, PokerCard y)
        {
            int numbers = x.faceValue.CompareTo(y.faceValue);
            if (numbers == 0)
                return x.suit.CompareTo(y.suit);
            else
                return numbers;
        }
    }

    /// <summary>
    /// Groups cards by ascending suit, and by faceValueBig2 within each suit. Only the display
    /// order uses it, after the combination lists have been built.
    /// </summary>
    private class SortBySuitThenNumbers : IComparer<PokerCard>
    {
        public int Compare(PokerCard x, PokerCard y)
        {
            int suits = x.suit.CompareTo(y.suit);
            if (suits == 0)
                return x.faceValueBig2.CompareTo(y.faceValueBig2);
            else
                return suits;
        }
    }

    /// <summary>
    /// Every combination found by fillUpCardsSets, one entry per distinct choice of cards, so one
    /// card can appear in many entries. Because they are built from number-sorted cards, the pair
    /// and triple lists run from lowest to highest value, which is why the selection code treats
    /// the last entry as the strongest.
    /// </summary>
    private List<cardPairs> _cardsPairs;
    public List<cardPairs> cardsPairs { get { return _cardsPairs; } }

    private List<cardTriples> _cardsTriples;
    public List<cardTriples> cardsTriples { get { return _cardsTriples; } }

    private List<cardFive> _cardsStraight;
    public List<cardFive> cardsStraight { get { return _cardsStraight; } }

    private List<cardFive> _cardsFlush;
    public List<cardFive> cardsFlush { get { return _cardsFlush; } }

    private List<cardFive> _cardsFullHouse;
    public List<cardFive> cardsFullHouse { get { return _cardsFullHouse; } }

    private List<cardFive> _cardsFourOfAKind;
    public List<cardFive> cardsFourOfAKind { get { return _cardsFourOfAKind; } }

    private List<cardFive> _cardsStraightFlush;
    public List<cardFive> cardsStraightFlush { get { return _cardsStraightFlush; } }

    /// <summary>
    /// cardsScale multiplies both card size and spacing. xIncr is the x gap between cards;
    /// rearrangeCardsDepthPosition recomputes it, and addCard uses the current value until then.
    /// </summary>
    public float cardsScale = 1f;
    public float xIncr = 25f;

    /// <summary>
    /// The five-card categories in the order the comparison code climbs through them, from STRAIGHT
    /// up to STRAIGHT_FLUSH. The goto chains in comparePlayedHandIsBigger, checkForAvailability and
    /// markNextClosest follow this order, and NO_SET means no five-card category is current.
    /// </summary>
    public enum FiveCardsSet
    {
        STRAIGHT,
        FLUSH,
        FULL_HOUSE,
        FOUR_OF_A_KIND,
        STRAIGHT_FLUSH,
        NO_SET
    }

    /// <summary>
    /// Category of the five cards this hand last validated, compared or chose. When this hand holds
    /// the last play, other hands read it to choose the case their switch starts in, so it must be
    /// set before they compare.
    /// </summary>
    public FiveCardsSet currFiveCardsSet = FiveCardsSet.NO_SET;

    public enum ImmediateWinType
    {
        NONE,
        DRAGON,
        GOLDEN_WHOOPIN
    }

    /// <summary>
    /// Set only by checkForInstantWin; reset and the constructor put it back to NONE.
    /// </summary>
    public ImmediateWinType immediateWinType;

    /// <summary>
    /// Creates every list empty so no method meets a null list, and starts the layout position at
    /// the origin.
    /// </summary>
    public PokerHand()
    {
        _cards = new List<PokerCard>();
        _numCards = 0;
        _pos = new Vector3(0, 0, 0);
        cardsToCheck = new List<PokerCard>();
        _cardsPairs = new List<cardPairs>();
        _cardsTriples = new List<cardTriples>();
        _cardsStraight = new List<cardFive>();
        _cardsFlush = new List<cardFive>();
        _cardsFullHouse = new List<cardFive>();
        _cardsFourOfAKind = new List<cardFive>();
        _cardsStraightFlush = new List<cardFive>();
        currFiveCardsSet = FiveCardsSet.NO_SET;
        immediateWinType = ImmediateWinType.NONE;
    }

    /// <summary>
    /// Empties the cards and resets the count and category fields. It does not touch the
    /// combination lists, cardsToCheck, _pos or zDepthIncr, which keep their old contents until the
    /// next sort, selection or layout.
    /// </summary>
    public void reset()
    {
        cards.Clear();
        _numCards = 0;
        currFiveCardsSet = FiveCardsSet.NO_SET;
        immediateWinType = ImmediateWinType.NONE;
    }

    /// <summary>
    /// Adds a card without any scene object; the combination lists stay as they are until the hand
    /// is sorted again.
    /// </summary>
    public void addCard(PokerCard card)
    {
        _cards.Add(card);
        _numCards += 1;
    }
    /// <summary>
    /// Adds a card and its scene object together, then places the object either in the row at the
    /// local _pos (ignoreDeckPos) or at deckPosition in world space. The object must carry a
    /// PokerCardAttached component, because the result of that lookup is used without a null test.
    /// </summary>
    public void addCard(PokerCard card, GameObject goCard, Vector3 deckPosition, bool ignoreDeckPos = false)
    {
        _cards.Add(card);
        _numCards += 1;
        // Both fields point at the same object, so code that moves either one moves the whole
        // card.
        card.cardFront = card.cardBackground = goCard;
        // In the row case _pos moves on for the next card. The deckPosition case leaves _pos
        // untouched, so a later row placement starts where the last row card left off.
        if (ignoreDeckPos)
        {
            goCard.transform.localPosition = _pos;
            _pos.x += xIncr;
            _pos.z -= DEPTH_DECREMENT;
        }
        else
        {
            goCard.transform.position = deckPosition;
        }

        // Includes inactive children, so hidden parts of the card get the same depth offset and
        // stay in order when they are shown.
        UIWidget[] uiWidgetList = goCard.GetComponentsInChildren<UIWidget>(true);
        if (uiWidgetList.Length > 0)
        {
            for (int i = 0; i < uiWidgetList.Length; i++)
            {
                uiWidgetList[i].depth += zDepthIncr;
            }
        }
        // Two depth steps per card, so the same widget on the next card gets a depth 2 higher than
        // on this one.
        zDepthIncr += 2;
        // Stores the card on the object's PokerCardAttached component, which links the scene
        // object back to this data.
        PokerCardAttached pcAttached = goCard.GetComponent<PokerCardAttached>();
        pcAttached.cardAttached = card;
    }

    /// <summary>
    /// Discards the old card and puts newCard in its slot. The count and the combination lists are
    /// not touched, so sort again before using the lists. An index outside 0 to _cards.Count - 1
    /// throws before anything is discarded.
    /// </summary>
    public void replaceCard(PokerCard newCard, int index)
    {
        PokerCard _card = _cards[index];
        _card.discard();
        _cards[index] = newCard;
    }

    /// <summary>
    /// Discards the card at the zero-based index, removes it and lowers the count. The combination
    /// lists keep referencing that card until the next sort.
    /// </summary>
    public void removeCard(int index)
    {
        PokerCard _card = _cards[index];
        _card.discard();
        _cards.RemoveAt(index);
        _numCards -= 1;
    }

    /// <summary>
    /// Position is 1-based: getCard(1) returns the first card, and getCard(0) throws.
    /// </summary>
    public PokerCard getCard(int position)
    {
        return _cards[position - 1];
    }

    /// <summary>
    /// Rolls for a key reward. The chance is currentBet divided by the value read from
    /// Payouts.KeyChanceTable at index currentLevel - 1, and it is doubled while the "2x_Key_Rate"
    /// happy hour is active. Example: a bet of 10 against a table value of 200 gives 0.05, or 0.1
    /// when doubled.
    /// </summary>
    public int determineKeyResult(int currentBet, int currentLevel)
    {
        int currentLevelShuffle = Utility.ExtendedIndexTable(Payouts.KeyChanceTable, currentLevel - 1);
        // Float division: a table value of zero with a positive bet gives infinity, so the roll
        // below succeeds. Chances above 1 also always succeed.
        float roll = (float)currentBet / (float)currentLevelShuffle;
        if (HappyHourLogic.CheckActive("2x_Key_Rate"))
        {
            roll *= 2;
        }
        // On success, Random.Range with int arguments excludes the upper bound, so the key index
        // is 0 to 4; otherwise the result is -1.
        if (UnityEngine.Random.Range(0f, 1f) < roll)
        {
            //key unlocks
            return (UnityEngine.Random.Range(0, 5));
        }
        else
            return (-1);
    }

    /// <summary>
    /// Recursively looks for five cards whose faceValue climbs by one, starting from the card at
    /// cardNo, where a 1 may also be followed by a 10. lastVal 0 marks the first call. Each level
    /// finds a next card and recurses; on success it writes its own card at slot inARow - 1 while
    /// unwinding. Example: faceValues 1, 10, 11, 12, 13 fill slots 0 to 4 in that order.
    /// </summary>
    bool testForStraight(cardFive storeCards, int cardNo, int lastVal = 0, int inARow = 0)
    {
        // The fifth card in a row ends the search and fills the last slot.
        if (inARow >= 5)
        {
            storeCards.cards[inARow - 1] = cards[cardNo];
            return (true);
        }
        if (lastVal == 0)
        {
            inARow = 1;
            storeCards.cards[0] = cards[cardNo];
            lastVal = _cards[cardNo].faceValue;
        }
        for (int i = 0; i < _numCards; i++)
        {
            // Every level scans the whole hand, so duplicate values are tried in turn, and the
            // first chain that reaches five cards is kept.
            if (_cards[i].faceValue == lastVal + 1 || (lastVal == 1 && _cards[i].faceValue == 10))
            {
                if (testForStraight(storeCards, i, _cards[i].faceValue, inARow + 1))
                {
                    storeCards.cards[inARow - 1] = cards[cardNo];
                    return (true);
                }
            }
        }
        return (false);
    }

    /// <summary>
    /// Scores matching faceValues. Every ordered pair of different cards with equal faceValue adds
    /// 100, plus 1 when that value is 1 or above 10, and marks the card as winning, so each
    /// unordered pair counts twice. Example: a pair of 13s gives 2 × 101 = 202, a pair of 5s gives
    /// 200, and three of a kind gives 6 × 100 = 600.
    /// </summary>
    int calculateMatches()
    {
        int retScore = 0;
        foreach (PokerCard card in _cards)
        {
            foreach (PokerCard testCard in _cards)
            {
                if (card != testCard)
                    if (card.faceValue == testCard.faceValue)
                    {
                        card.winning = true;
                        retScore += 100;
                        if (card.faceValue == 1 || card.faceValue > 10)
                            retScore += 1;
                    }
            }
        }
        // A score below 202 means a single pair of a value with no bonus, so the score and all
        // winning marks are cleared. A single bonus pair just reaches the threshold.
        if (retScore < 202)
        {
            retScore = 0;
            foreach (PokerCard card in _cards)
                card.winning = false;

        }
        // The integer division happens before the conversion, so 202 becomes 2 and 600 becomes 6.
        return Mathf.FloorToInt(retScore / 100);
    }

    public bool checkForSmallest()
    {
        foreach (PokerCard card in _cards)
        {
            // The 3 of Diamonds is the card tested here. Its holder is identified through this
            // method.
            if (card.faceValue == 3 && card.suit == PokerCard.Suit.Diamond)
                return (true);
        }
        return (false);
    }

    /// <summary>
    /// Checks that the selected cards form a pair, triple or five-card set stored in this hand's
    /// lists, matching by reference. noOfCards is taken as the selection size: only the counts 2, 3
    /// and 5 are tested, 1 and 4 always give false, and extra selected cards are not examined. A
    /// five-card match also records its category, and any failure sets NO_SET.
    /// </summary>
    public bool checkInCardsSets(int noOfCards)
    {
        // Refreshes cardsToCheck from the isMoveUp flags before the membership tests read it.
        getMoveUpCards();

        if (noOfCards == 2)
        {
            for (int i = 0; i < _cardsPairs.Count; i++)
            {
                if (cardsToCheck.Contains(_cardsPairs[i].cards[0]) &&
                    cardsToCheck.Contains(_cardsPairs[i].cards[1]))
                {
                    return true;
                }
            }
        }
        else if (noOfCards == 3)
        {
            for (int i = 0; i < _cardsTriples.Count; i++)
            {
                if (cardsToCheck.Contains(_cardsTriples[i].cards[0]) &&
                    cardsToCheck.Contains(_cardsTriples[i].cards[1]) &&
                    cardsToCheck.Contains(_cardsTriples[i].cards[2]))
                {
                    return true;
                }
            }
        }
        else if (noOfCards == 5)
        {
            // The strongest category is tested first because a straight flush is also stored among
            // the straights and flushes, and it must be labelled STRAIGHT_FLUSH.
            for (int i = 0; i < _cardsStraightFlush.Count; i++)
            {
                if (cardsToCheck.Contains(_cardsStraightFlush[i].cards[0]) &&
                    cardsToCheck.Contains(_cardsStraightFlush[i].cards[1]) &&
                    cardsToCheck.Contains(_cardsStraightFlush[i].cards[2]) &&
                    cardsToCheck.Contains(_cardsStraightFlush[i].cards[3]) &&
                    cardsToCheck.Contains(_cardsStraightFlush[i].cards[4]))
                {
                    currFiveCardsSet = FiveCardsSet.STRAIGHT_FLUSH;
                    return true;
                }
            }
            // Four-of-a-kind entries hold the four plus a fifth card, so a five-card selection is
            // needed here.
            for (int i = 0; i < _cardsFourOfAKind.Count; i++)
            {
                if (cardsToCheck.Contains(_cardsFourOfAKind[i].cards[0]) &&
                    cardsToCheck.Contains(_cardsFourOfAKind[i].cards[1]) &&
                    cardsToCheck.Contains(_cardsFourOfAKind[i].cards[2]) &&
                    cardsToCheck.Contains(_cardsFourOfAKind[i].cards[3]) &&
                    cardsToCheck.Contains(_cardsFourOfAKind[i].cards[4]))
                {
                    currFiveCardsSet = FiveCardsSet.FOUR_OF_A_KIND;
                    return true;
                }
            }
            for (int i = 0; i < _cardsFullHouse.Count; i++)
            {
                if (cardsToCheck.Contains(_cardsFullHouse[i].cards[0]) &&
                    cardsToCheck.Contains(_cardsFullHouse[i].cards[1]) &&
                    cardsToCheck.Contains(_cardsFullHouse[i].cards[2]) &&
                    cardsToCheck.Contains(_cardsFullHouse[i].cards[3]) &&
                    cardsToCheck.Contains(_cardsFullHouse[i].cards[4]))
                {
                    currFiveCardsSet = FiveCardsSet.FULL_HOUSE;
                    return true;
                }
            }
            for (int i = 0; i < _cardsFlush.Count; i++)
            {
                if (cardsToCheck.Contains(_cardsFlush[i].cards[0]) &&
                    cardsToCheck.Contains(_cardsFlush[i].cards[1]) &&
                    cardsToCheck.Contains(_cardsFlush[i].cards[2]) &&
                    cardsToCheck.Contains(_cardsFlush[i].cards[3]) &&
                    cardsToCheck.Contains(_cardsFlush[i].cards[4]))
                {
                    currFiveCardsSet = FiveCardsSet.FLUSH;
                    return true;
                }
            }
            for (int i = 0; i < _cardsStraight.Count; i++)
            {
                if (cardsToCheck.Contains(_cardsStraight[i].cards[0]) &&
                    cardsToCheck.Contains(_cardsStraight[i].cards[1]) &&
                    cardsToCheck.Contains(_cardsStraight[i].cards[2]) &&
                    cardsToCheck.Contains(_cardsStraight[i].cards[3]) &&
                    cardsToCheck.Contains(_cardsStraight[i].cards[4]))
                {
                    currFiveCardsSet = FiveCardsSet.STRAIGHT;
                    return true;
                }
            }
        }
        // Reached by unmatched selections of any size, including a pair or triple that is not a
        // stored combination.
        currFiveCardsSet = FiveCardsSet.NO_SET;
        return false;
    }

    /// <summary>
    /// Tells whether this hand's selected cards beat the cards raised in hand, the last play. hand
    /// must still have exactly noOfCards cards raised, and its cards[0] (and cards[4] for flushes)
    /// must be the cards that decide the comparison, as rearrangeOnlyFiveCardsSetWithoutMoving
    /// arranges them. On a five-card win it records this hand's category for the next comparison.
    /// </summary>
    public bool comparePlayedHandIsBigger(int noOfCards, PokerHand hand)
    {
        // This call also refreshes hand's own cardsToCheck. A count mismatch means the two plays
        // cannot be compared.
        if (hand.getMoveUpCards() != noOfCards)
            return false;

        getMoveUpCards();

        // Singles: the higher faceValueBig2 wins, and equal values go to the larger suit enum
        // value. Example: value 9 of suit 2 beats value 9 of suit 1.
        if (noOfCards == 1)
        {
            if (cardsToCheck[0].faceValueBig2 > hand.cards[0].faceValueBig2 ||
            (cardsToCheck[0].faceValueBig2 == hand.cards[0].faceValueBig2 && (int)cardsToCheck[0].suit > (int)hand.cards[0].suit))
            {
                return true;
            }
            return false;
        }
        else if (noOfCards == 2)
        {
            for (int i = 0; i < _cardsPairs.Count; i++)
            {
                if (cardsToCheck.Contains(_cardsPairs[i].cards[0]) &&
                    cardsToCheck.Contains(_cardsPairs[i].cards[1]))
                {
                    // A pair wins on a higher value, or on an equal value when either of its cards
                    // is a Spade. A selection that is not a stored pair falls through to false.
                    if (_cardsPairs[i].cards[0].faceValueBig2 > hand.cards[0].faceValueBig2 ||
                        (_cardsPairs[i].cards[0].faceValueBig2 == hand.cards[0].faceValueBig2 &&
                        (_cardsPairs[i].cards[0].suit == PokerCard.Suit.Spade ||
                        _cardsPairs[i].cards[1].suit == PokerCard.Suit.Spade)))
                    {
                        return true;
                    }
                    return false;
                }
            }
        }
        else if (noOfCards == 3)
        {
            for (int i = 0; i < _cardsTriples.Count; i++)
            {
                if (cardsToCheck.Contains(_cardsTriples[i].cards[0]) &&
                    cardsToCheck.Contains(_cardsTriples[i].cards[1]) &&
                    cardsToCheck.Contains(_cardsTriples[i].cards[2]))
                {
                    // Triples win only on a strictly higher value; equal values lose.
                    if (_cardsTriples[i].cards[0].faceValueBig2 > hand.cards[0].faceValueBig2)
                    {
                        return true;
                    }
                    return false;
                }
            }
        }
        else if (noOfCards == 5)
        {
            // Starts at the category of the last play and falls through to every stronger
            // category, so a weaker five-card set is never tried. In each stronger case the !=
            // test lets any matching set win outright.
            switch (hand.currFiveCardsSet)
            {
                case FiveCardsSet.STRAIGHT:
                    for (int i = 0; i < _cardsStraight.Count; i++)
                    {
                        if (cardsToCheck.Contains(_cardsStraight[i].cards[0]) &&
                            cardsToCheck.Contains(_cardsStraight[i].cards[1]) &&
                            cardsToCheck.Contains(_cardsStraight[i].cards[2]) &&
                            cardsToCheck.Contains(_cardsStraight[i].cards[3]) &&
                            cardsToCheck.Contains(_cardsStraight[i].cards[4]))
                        {
                            // Straights are ranked by their lead card, cards[0]. A higher value
                            // wins, an equal value goes to the larger suit, any lead other than 14
                            // beats a played lead of 14, and a lead of 15 beats any played lead
                            // other than 15. Example: a straight led by 6 beats a played straight
                            // led by 14.
                            if (
                                _cardsStraight[i].cards[0].faceValueBig2 > hand.cards[0].faceValueBig2 ||
                                (_cardsStraight[i].cards[0].faceValueBig2 == hand.cards[0].faceValueBig2 &&
                                (int)_cardsStraight[i].cards[0].suit > (int)hand.cards[0].suit) ||
                                ((_cardsStraight[i].cards[0].faceValueBig2 != 14 && hand.cards[0].faceValueBig2 == 14) ||
                                (_cardsStraight[i].cards[0].faceValueBig2 == 15 && hand.cards[0].faceValueBig2 != 15)))
                            {
                                // A winning straight may also be a straight flush. The label
                                // matters because other hands start from it on their next
                                // comparison.
                                if (checkCardsInStraightFlush(cardsToCheck))
                                    currFiveCardsSet = FiveCardsSet.STRAIGHT_FLUSH;
                                else
                                    currFiveCardsSet = FiveCardsSet.STRAIGHT;
                                return true;
                            }
                            // A lower straight may still be a straight flush, which the chain
                            // below answers.
                            break;
                        }
                    }
                    goto case FiveCardsSet.FLUSH;
                case FiveCardsSet.FLUSH:
                    for (int i = 0; i < _cardsFlush.Count; i++)
                    {
                        if (cardsToCheck.Contains(_cardsFlush[i].cards[0]) &&
                            cardsToCheck.Contains(_cardsFlush[i].cards[1]) &&
                            cardsToCheck.Contains(_cardsFlush[i].cards[2]) &&
                            cardsToCheck.Contains(_cardsFlush[i].cards[3]) &&
                            cardsToCheck.Contains(_cardsFlush[i].cards[4]))
                        {
                            // A flush beats any played straight. Against a played flush the larger
                            // suit enum value wins, and on the same suit the highest card,
                            // cards[4], decides, since flushes are stored lowest to highest.
                            if (hand.currFiveCardsSet != FiveCardsSet.FLUSH ||
                                (int)_cardsFlush[i].cards[0].suit > (int)hand.cards[0].suit ||
                                (_cardsFlush[i].cards[0].suit == hand.cards[0].suit && _cardsFlush[i].cards[4].faceValueBig2 > hand.cards[4].faceValueBig2))
                            {
                                if (checkCardsInStraightFlush(cardsToCheck))
                                    currFiveCardsSet = FiveCardsSet.STRAIGHT_FLUSH;
                                else
                                    currFiveCardsSet = FiveCardsSet.FLUSH;
                                return true;
                            }
                            // A lower flush may still be a straight flush.
                            break;
                        }
                    }
                    goto case FiveCardsSet.FULL_HOUSE;
                case FiveCardsSet.FULL_HOUSE:
                    for (int i = 0; i < _cardsFullHouse.Count; i++)
                    {
                        if (cardsToCheck.Contains(_cardsFullHouse[i].cards[0]) &&
                            cardsToCheck.Contains(_cardsFullHouse[i].cards[1]) &&
                            cardsToCheck.Contains(_cardsFullHouse[i].cards[2]) &&
                            cardsToCheck.Contains(_cardsFullHouse[i].cards[3]) &&
                            cardsToCheck.Contains(_cardsFullHouse[i].cards[4]))
                        {
                            // Full houses compare the value of cards[0], which belongs to the
                            // three in both the stored set and the ordered played hand. A matching
                            // full house that loses returns false without trying four of a kind or
                            // straight flush.
                            if (hand.currFiveCardsSet != FiveCardsSet.FULL_HOUSE ||
                                _cardsFullHouse[i].cards[0].faceValueBig2 > hand.cards[0].faceValueBig2)
                            {
                                currFiveCardsSet = FiveCardsSet.FULL_HOUSE;
                                return true;
                            }
                            return false;
                        }
                    }
                    goto case FiveCardsSet.FOUR_OF_A_KIND;
                case FiveCardsSet.FOUR_OF_A_KIND:
                    for (int i = 0; i < _cardsFourOfAKind.Count; i++)
                    {
                        if (cardsToCheck.Contains(_cardsFourOfAKind[i].cards[0]) &&
                            cardsToCheck.Contains(_cardsFourOfAKind[i].cards[1]) &&
                            cardsToCheck.Contains(_cardsFourOfAKind[i].cards[2]) &&
                            cardsToCheck.Contains(_cardsFourOfAKind[i].cards[3]) &&
                            cardsToCheck.Contains(_cardsFourOfAKind[i].cards[4]))
                        {
                            // Four of a kind compares the value of the four. It is stored first
                            // here and brought to cards[0] of the played hand by its ordering.
                            if (hand.currFiveCardsSet != FiveCardsSet.FOUR_OF_A_KIND ||
                                _cardsFourOfAKind[i].cards[0].faceValueBig2 > hand.cards[0].faceValueBig2)
                            {
                                currFiveCardsSet = FiveCardsSet.FOUR_OF_A_KIND;
                                return true;
                            }
                            return false;
                        }
                    }
                    goto case FiveCardsSet.STRAIGHT_FLUSH;
                case FiveCardsSet.STRAIGHT_FLUSH:
                    for (int i = 0; i < _cardsStraightFlush.Count; i++)
                    {
                        if (cardsToCheck.Contains(_cardsStraightFlush[i].cards[0]) &&
                            cardsToCheck.Contains(_cardsStraightFlush[i].cards[1]) &&
                            cardsToCheck.Contains(_cardsStraightFlush[i].cards[2]) &&
                            cardsToCheck.Contains(_cardsStraightFlush[i].cards[3]) &&
                            cardsToCheck.Contains(_cardsStraightFlush[i].cards[4]))
                        {
                            // Uses the same lead-card rules as straights, and a straight flush
                            // also beats any played set of a lower category.
                            if (hand.currFiveCardsSet != FiveCardsSet.STRAIGHT_FLUSH ||
                                _cardsStraightFlush[i].cards[0].faceValueBig2 > hand.cards[0].faceValueBig2 ||
                                (_cardsStraightFlush[i].cards[0].faceValueBig2 == hand.cards[0].faceValueBig2 &&
                                (int)_cardsStraightFlush[i].cards[0].suit > (int)hand.cards[0].suit) ||
                                ((_cardsStraightFlush[i].cards[0].faceValueBig2 != 14 && hand.cards[0].faceValueBig2 == 14) ||
                                (_cardsStraightFlush[i].cards[0].faceValueBig2 == 15 && hand.cards[0].faceValueBig2 != 15)))
                            {
                                currFiveCardsSet = FiveCardsSet.STRAIGHT_FLUSH;
                                return true;
                            }
                            return false;
                        }
                    }
                    break;
                case FiveCardsSet.NO_SET:
                    break;
            }
        }
        return false;
    }

    /// <summary>
    /// Reports whether this hand could beat hand's raised cards with a combination it already
    /// holds, without raising anything. Return codes: 1 single, 2 pair, 3 triple, 4 straight, 5
    /// flush, 6 full house, 7 four of a kind, 8 straight flush, -1 none. Only the last stored
    /// combination of each kind is tested, using the same winning rules as
    /// comparePlayedHandIsBigger.
    /// </summary>
    public int checkForAvailability(int noOfCards, PokerHand hand)
    {
        if (hand.getMoveUpCards() != noOfCards)
            return -1;

        if (noOfCards == 1)
        {
            // The highest single, wherever the sort (by numbers or by suits) put it.
            int backIndex = _numCards - 1;
            for (int i = 0; i < _numCards; i++)
            {
                if (_cards[i].faceValueBig2 > _cards[backIndex].faceValueBig2 ||
                (_cards[i].faceValueBig2 == _cards[backIndex].faceValueBig2 && (int)_cards[i].suit > (int)_cards[backIndex].suit))
                    backIndex = i;
            }
            if (_cards[backIndex].faceValueBig2 > hand.cards[0].faceValueBig2 ||
            (_cards[backIndex].faceValueBig2 == hand.cards[0].faceValueBig2 && (int)_cards[backIndex].suit > (int)hand.cards[0].suit))
            {
                return 1;
            }
            return -1;
        }
        else if (noOfCards == 2)
        {
            if (_cardsPairs.Count <= 0)
                return -1;

            // The last pair has the highest value because pairs are stored in number order. With
            // three cards of one value, it is the pair made of the two later-sorted cards.
            int backIndex = _cardsPairs.Count - 1;
            if (_cardsPairs[backIndex].cards[0].faceValueBig2 > hand.cards[0].faceValueBig2 ||
                    (_cardsPairs[backIndex].cards[0].faceValueBig2 == hand.cards[0].faceValueBig2 &&
                    (_cardsPairs[backIndex].cards[0].suit == PokerCard.Suit.Spade ||
                    _cardsPairs[backIndex].cards[1].suit == PokerCard.Suit.Spade)))
            {
                return 2;
            }
            return -1;
        }
        else if (noOfCards == 3)
        {
            if (_cardsTriples.Count <= 0)
                return -1;

            // As with pairs, the last stored triple has the highest value.
            int backIndex = _cardsTriples.Count - 1;
            if (_cardsTriples[backIndex].cards[0].faceValueBig2 > hand.cards[0].faceValueBig2)
            {
                return 3;
            }
            return -1;
        }
        else if (noOfCards == 5)
        {
            // The same climb from the played category upward as in comparePlayedHandIsBigger. A
            // category with no stored sets passes on to the next stronger one.
            switch (hand.currFiveCardsSet)
            {
                case FiveCardsSet.STRAIGHT:
                    if (_cardsStraight.Count > 0)
                    {
                        int backIndexStraight = _cardsStraight.Count - 1;
                        if (
                            _cardsStraight[backIndexStraight].cards[0].faceValueBig2 > hand.cards[0].faceValueBig2 ||
                            (_cardsStraight[backIndexStraight].cards[0].faceValueBig2 == hand.cards[0].faceValueBig2 &&
                            (int)_cardsStraight[backIndexStraight].cards[0].suit > (int)hand.cards[0].suit) ||
                            (_cardsStraight[backIndexStraight].cards[0].faceValueBig2 != 14 && hand.cards[0].faceValueBig2 == 14) ||
                            (_cardsStraight[backIndexStraight].cards[0].faceValueBig2 == 15 && hand.cards[0].faceValueBig2 != 15))
                        {
                            return 4;
                        }
                    }
                    goto case FiveCardsSet.FLUSH;
                case FiveCardsSet.FLUSH:
                    if (_cardsFlush.Count > 0)
                    {
                        int backIndexFlush = _cardsFlush.Count - 1;
                        if (hand.currFiveCardsSet != FiveCardsSet.FLUSH ||
                        (int)_cardsFlush[backIndexFlush].cards[0].suit > (int)hand.cards[0].suit ||
                        (_cardsFlush[backIndexFlush].cards[0].suit == hand.cards[0].suit && _cardsFlush[backIndexFlush].cards[4].faceValueBig2 > hand.cards[4].faceValueBig2))
                        {
                            return 5;
                        }
                    }
                    goto case FiveCardsSet.FULL_HOUSE;
                case FiveCardsSet.FULL_HOUSE:
                    if (_cardsFullHouse.Count > 0)
                    {
                        if (hand.currFiveCardsSet != FiveCardsSet.FULL_HOUSE ||
                            _cardsFullHouse[_cardsFullHouse.Count - 1].cards[0].faceValueBig2 > hand.cards[0].faceValueBig2)
                        {
                            return 6;
                        }
                    }
                    goto case FiveCardsSet.FOUR_OF_A_KIND;
                case FiveCardsSet.FOUR_OF_A_KIND:
                    if (_cardsFourOfAKind.Count > 0)
                    {
                        if (hand.currFiveCardsSet != FiveCardsSet.FOUR_OF_A_KIND ||
                            _cardsFourOfAKind[_cardsFourOfAKind.Count - 1].cards[0].faceValueBig2 > hand.cards[0].faceValueBig2)
                        {
                            return 7;
                        }
                    }
                    goto case FiveCardsSet.STRAIGHT_FLUSH;
                case FiveCardsSet.STRAIGHT_FLUSH:
                    // End of the chain: with no straight flush stored, nothing stronger is left to
                    // try.
                    if (_cardsStraightFlush.Count <= 0)
                        return -1;

                    int backIndexStraightFlush = _cardsStraightFlush.Count - 1;
                    if (hand.currFiveCardsSet != FiveCardsSet.STRAIGHT_FLUSH ||
                        _cardsStraightFlush[backIndexStraightFlush].cards[0].faceValueBig2 > hand.cards[0].faceValueBig2 ||
                        (_cardsStraightFlush[backIndexStraightFlush].cards[0].faceValueBig2 == hand.cards[0].faceValueBig2 &&
                        (int)_cardsStraightFlush[backIndexStraightFlush].cards[0].suit > (int)hand.cards[0].suit) ||
                        (_cardsStraightFlush[backIndexStraightFlush].cards[0].faceValueBig2 != 14 && hand.cards[0].faceValueBig2 == 14) ||
                        (_cardsStraightFlush[backIndexStraightFlush].cards[0].faceValueBig2 == 15 && hand.cards[0].faceValueBig2 != 15))
                    {
                        return 8;
                    }
                    return -1;
                case FiveCardsSet.NO_SET:
                    break;
            }
        }
        return -1;
    }

    /// <summary>
    /// Chooses cards for a computer player to beat middlePlayer's hand and raises them by setting
    /// isMoveUp, returning false if it picks nothing. The opponents' card counts and the defensive,
    /// aggressive and keeper flags steer how strong a play it picks. The single-card paths assume
    /// this hand is sorted by numbers, so index 0 holds the lowest card and the last index the
    /// highest. Cards that are already raised are not cleared first.
    /// </summary>
    public bool markNextClosest(PlayerMiddle middlePlayer, int noOfCardsPlayer1Has, int noOfCardsPlayer2Has, int noOfCardsPlayer3Has,
                                bool defensive, bool aggressive, bool keeper, int MINIMUM_CARDS_LEFT_FOR_SINGLE)
    {
        PokerHand playersHand = middlePlayer.getHand();
        // The number of raised cards in the middle hand decides which kind of play is needed.
        int noOfCards = playersHand.getMoveUpCards();
        // Singles: the highest card is sent when aggressive and that card is a 15, when not
        // defensive and the first opponent has at most one card, or when defensive and any
        // opponent has at most one card. If that card cannot win, nothing is chosen.
        if (noOfCards == 1)
        {
            //single card on hand
            if (aggressive && _cards[_numCards - 1].faceValueBig2 == 15 ||
                (!defensive && noOfCardsPlayer1Has <= 1) ||
                (defensive && (noOfCardsPlayer1Has <= 1 || noOfCardsPlayer2Has <= 1 || noOfCardsPlayer3Has <= 1)))
            {
                // Compares the last card, which is the highest only while the hand is sorted by
                // numbers.
                if (_cards[_numCards - 1].faceValueBig2 > playersHand.cards[0].faceValueBig2 ||
                (_cards[_numCards - 1].faceValueBig2 == playersHand.cards[0].faceValueBig2 && (int)_cards[_numCards - 1].suit > (int)playersHand.cards[0].suit))
                {
                    _cards[_numCards - 1].isMoveUp = true;
                    return true;
                }
            }
            else if (!keeper)
            {
                // When any opponent has fewer than MINIMUM_CARDS_LEFT_FOR_SINGLE cards, the lowest
                // winning card is played. A 15 is allowed only against a played card that is not a
                // 15, or when checkTwos approves it.
                if (noOfCardsPlayer1Has < MINIMUM_CARDS_LEFT_FOR_SINGLE ||
                        noOfCardsPlayer2Has < MINIMUM_CARDS_LEFT_FOR_SINGLE ||
                        noOfCardsPlayer3Has < MINIMUM_CARDS_LEFT_FOR_SINGLE)
                {
                    for (int i = 0; i < _cards.Count; i++)
                    {
                        if ((_cards[i].faceValueBig2 == 15 && (middlePlayer.getHand().cards[0].faceValueBig2 != 15 || checkTwos(middlePlayer, cards[i]))) || _cards[i].faceValueBig2 != 15)
                        {
                            if (_cards[i].faceValueBig2 > playersHand.cards[0].faceValueBig2 ||
                            (_cards[i].faceValueBig2 == playersHand.cards[0].faceValueBig2 && (int)_cards[i].suit > (int)playersHand.cards[0].suit))
                            {
                                _cards[i].isMoveUp = true;
                                return true;
                            }
                        }
                    }
                }
                else
                {
                    // Otherwise the scan starts from the lowest card and also consults the pair,
                    // triple and five-card lists before raising a card.
                    for (int i = 0; i < _cards.Count; i++)
                    {
                        if (_cards[i].faceValueBig2 > playersHand.cards[0].faceValueBig2 ||
                                (_cards[i].faceValueBig2 == playersHand.cards[0].faceValueBig2 && (int)_cards[i].suit > (int)playersHand.cards[0].suit) && !checkCardInPairsOrTriples(cards[i]) && !checkCardInFiveCardsSet(_cards[i]))
                        {
                            _cards[i].isMoveUp = true;
                            return true;
                        }
                    }
                }
            }
            else
            {
                // keeper players go through checkForKeeper, which holds back cards that belong to
                // stored combinations.
                return checkForKeeper(middlePlayer, playersHand);
            }
        }
        else if (noOfCards == 2)
        {
            // Defensive play when any opponent has two cards or fewer: only the highest pair, the
            // last one stored, is tried. If it cannot win, no pair is played.
            if (defensive && (noOfCardsPlayer1Has <= 2 || noOfCardsPlayer2Has <= 2 || noOfCardsPlayer3Has <= 2))
            {
                if (_cardsPairs.Count > 0 &&
                (_cardsPairs[_cardsPairs.Count - 1].cards[0].faceValueBig2 > playersHand.cards[0].faceValueBig2 ||
                (_cardsPairs[_cardsPairs.Count - 1].cards[0].faceValueBig2 == playersHand.cards[0].faceValueBig2 &&
                (_cardsPairs[_cardsPairs.Count - 1].cards[0].suit == PokerCard.Suit.Spade ||
                _cardsPairs[_cardsPairs.Count - 1].cards[1].suit == PokerCard.Suit.Spade))))
                {
                    _cardsPairs[_cardsPairs.Count - 1].cards[0].isMoveUp = true;
                    _cardsPairs[_cardsPairs.Count - 1].cards[1].isMoveUp = true;
                    return true;
                }
            }
            else
            {
                // Otherwise the lowest winning pair is played, and keeper skips pairs of 15. Pair
                // ties go to the pair holding a Spade, as in comparePlayedHandIsBigger.
                for (int i = 0; i < _cardsPairs.Count; i++)
                {
                    if (keeper && _cardsPairs[i].cards[0].faceValueBig2 != 15 || !keeper)
                    {
                        if (_cardsPairs[i].cards[0].faceValueBig2 > playersHand.cards[0].faceValueBig2 ||
                                    (_cardsPairs[i].cards[0].faceValueBig2 == playersHand.cards[0].faceValueBig2 &&
                                    (_cardsPairs[i].cards[0].suit == PokerCard.Suit.Spade ||
                                    _cardsPairs[i].cards[1].suit == PokerCard.Suit.Spade)))
                        {
                            _cardsPairs[i].cards[0].isMoveUp = true;
                            _cardsPairs[i].cards[1].isMoveUp = true;
                            return true;
                        }
                    }
                }
            }
        }
        else if (noOfCards == 3)
        {
            // Triples: the lowest triple with a higher value is played, again skipping 15s for
            // keeper.
            for (int i = 0; i < _cardsTriples.Count; i++)
            {
                if (keeper && _cardsTriples[i].cards[0].faceValueBig2 != 15 || !keeper)
                {
                    if (_cardsTriples[i].cards[0].faceValueBig2 > playersHand.cards[0].faceValueBig2)
                    {
                        _cardsTriples[i].cards[0].isMoveUp = true;
                        _cardsTriples[i].cards[1].isMoveUp = true;
                        _cardsTriples[i].cards[2].isMoveUp = true;
                        return true;
                    }
                }
            }
        }
        else if (noOfCards == 5)
        {
            // Five cards: the same upward climb from the played category. In each category the
            // first stored set that wins is taken before moving on to a stronger category.
            switch (playersHand.currFiveCardsSet)
            {
                case FiveCardsSet.STRAIGHT:
                    for (int i = 0; i < _cardsStraight.Count; i++)
                    {
                        // For keeper, a straight containing a 15 is used only when it is the last
                        // stored straight and a stronger category also has a stored set
                        // (checkOtherFiveCardsSet).
                        if (((keeper && (!checkFiveCardsSetContains(_cardsStraight[i], 15) || (i == _cardsStraight.Count - 1 && checkOtherFiveCardsSet(FiveCardsSet.STRAIGHT)))) || !keeper) &&
                            (_cardsStraight[i].cards[0].faceValueBig2 > playersHand.cards[0].faceValueBig2 ||
                            (_cardsStraight[i].cards[0].faceValueBig2 == playersHand.cards[0].faceValueBig2 &&
                            (int)_cardsStraight[i].cards[0].suit > (int)playersHand.cards[0].suit)) ||
                            ((_cardsStraight[i].cards[0].faceValueBig2 != 14 && playersHand.cards[0].faceValueBig2 == 14) ||
                            (_cardsStraight[i].cards[0].faceValueBig2 == 15 && playersHand.cards[0].faceValueBig2 != 15)))
                        {
                            _cardsStraight[i].cards[0].isMoveUp = true;
                            _cardsStraight[i].cards[1].isMoveUp = true;
                            _cardsStraight[i].cards[2].isMoveUp = true;
                            _cardsStraight[i].cards[3].isMoveUp = true;
                            _cardsStraight[i].cards[4].isMoveUp = true;
                            // cardsToCheck is rebuilt after raising so the straight-flush test
                            // sees exactly these five cards. If other cards were already raised,
                            // the count is not 5 and the set is labelled a plain straight.
                            getMoveUpCards();
                            if (checkCardsInStraightFlush(cardsToCheck))
                                currFiveCardsSet = FiveCardsSet.STRAIGHT_FLUSH;
                            else
                                currFiveCardsSet = FiveCardsSet.STRAIGHT;
                            return true;
                        }
                    }
                    goto case FiveCardsSet.FLUSH;
                case FiveCardsSet.FLUSH:
                    for (int i = 0; i < _cardsFlush.Count; i++)
                    {
                        // The same keeper rule for flushes: one containing a 15 needs to be the
                        // last stored flush with a stronger category available.
                        if ((keeper && ((!checkFiveCardsSetContains(_cardsFlush[i], 15) || (i == _cardsFlush.Count - 1 && checkOtherFiveCardsSet(FiveCardsSet.FLUSH)))) || !keeper))
                        {
                            if (playersHand.currFiveCardsSet != FiveCardsSet.FLUSH ||
                                (int)_cardsFlush[i].cards[0].suit > (int)playersHand.cards[0].suit ||
                                (_cardsFlush[i].cards[0].suit == playersHand.cards[0].suit && _cardsFlush[i].cards[4].faceValueBig2 > playersHand.cards[4].faceValueBig2))
                            {
                                _cardsFlush[i].cards[0].isMoveUp = true;
                                _cardsFlush[i].cards[1].isMoveUp = true;
                                _cardsFlush[i].cards[2].isMoveUp = true;
                                _cardsFlush[i].cards[3].isMoveUp = true;
                                _cardsFlush[i].cards[4].isMoveUp = true;
                                getMoveUpCards();
                                if (checkCardsInStraightFlush(cardsToCheck))
                                    currFiveCardsSet = FiveCardsSet.STRAIGHT_FLUSH;
                                else
                                    currFiveCardsSet = FiveCardsSet.FLUSH;
                                return true;
                            }
                        }
                    }
                    goto case FiveCardsSet.FULL_HOUSE;
                case FiveCardsSet.FULL_HOUSE:
                    for (int i = 0; i < _cardsFullHouse.Count; i++)
                    {
                        if ((keeper && (!checkFiveCardsSetContains(_cardsFullHouse[i], 15) || (i == _cardsFullHouse.Count - 1 && checkOtherFiveCardsSet(FiveCardsSet.FULL_HOUSE)))) || !keeper)
                        {
                            if (playersHand.currFiveCardsSet != FiveCardsSet.FULL_HOUSE ||
                                _cardsFullHouse[i].cards[0].faceValueBig2 > playersHand.cards[0].faceValueBig2)
                            {
                                _cardsFullHouse[i].cards[0].isMoveUp = true;
                                _cardsFullHouse[i].cards[1].isMoveUp = true;
                                _cardsFullHouse[i].cards[2].isMoveUp = true;
                                _cardsFullHouse[i].cards[3].isMoveUp = true;
                                _cardsFullHouse[i].cards[4].isMoveUp = true;
                                // Full houses and four of a kind cannot be straight flushes, so
                                // the label is set directly.
                                currFiveCardsSet = FiveCardsSet.FULL_HOUSE;
                                return true;
                            }
                        }
                    }
                    goto case FiveCardsSet.FOUR_OF_A_KIND;
                case FiveCardsSet.FOUR_OF_A_KIND:
                    for (int i = 0; i < _cardsFourOfAKind.Count; i++)
                    {
                        if ((keeper && ((!checkFiveCardsSetContains(_cardsFourOfAKind[i], 15) || (i == _cardsFourOfAKind.Count - 1 && checkOtherFiveCardsSet(FiveCardsSet.FOUR_OF_A_KIND)))) || !keeper))
                        {
                            if (playersHand.currFiveCardsSet != FiveCardsSet.FOUR_OF_A_KIND ||
                                _cardsFourOfAKind[i].cards[0].faceValueBig2 > playersHand.cards[0].faceValueBig2)
                            {
                                _cardsFourOfAKind[i].cards[0].isMoveUp = true;
                                _cardsFourOfAKind[i].cards[1].isMoveUp = true;
                                _cardsFourOfAKind[i].cards[2].isMoveUp = true;
                                _cardsFourOfAKind[i].cards[3].isMoveUp = true;
                                _cardsFourOfAKind[i].cards[4].isMoveUp = true;
                                currFiveCardsSet = FiveCardsSet.FOUR_OF_A_KIND;
                                return true;
                            }
                        }
                    }
                    goto case FiveCardsSet.STRAIGHT_FLUSH;
                case FiveCardsSet.STRAIGHT_FLUSH:
                    for (int i = 0; i < _cardsStraightFlush.Count; i++)
                    {
                        // For keeper, a straight flush containing a 15 is allowed when it is the
                        // last one stored, since no stronger category exists.
                        if ((keeper && (!checkFiveCardsSetContains(_cardsStraightFlush[i], 15) || (i == _cardsStraightFlush.Count - 1)) || !keeper) && (playersHand.currFiveCardsSet != FiveCardsSet.STRAIGHT_FLUSH ||
                                        _cardsStraightFlush[i].cards[0].faceValueBig2 > playersHand.cards[0].faceValueBig2 ||
                                        (_cardsStraightFlush[i].cards[0].faceValueBig2 == playersHand.cards[0].faceValueBig2 &&
                                        (int)_cardsStraightFlush[i].cards[0].suit > (int)playersHand.cards[0].suit)) ||
                                        ((_cardsStraightFlush[i].cards[0].faceValueBig2 != 14 && playersHand.cards[0].faceValueBig2 == 14) ||
                                        (_cardsStraightFlush[i].cards[0].faceValueBig2 == 15 && playersHand.cards[0].faceValueBig2 != 15)))
                        {
                            _cardsStraightFlush[i].cards[0].isMoveUp = true;
                            _cardsStraightFlush[i].cards[1].isMoveUp = true;
                            _cardsStraightFlush[i].cards[2].isMoveUp = true;
                            _cardsStraightFlush[i].cards[3].isMoveUp = true;
                            _cardsStraightFlush[i].cards[4].isMoveUp = true;
                            currFiveCardsSet = FiveCardsSet.STRAIGHT_FLUSH;
                            return true;
                        }
                    }
                    break;
                case FiveCardsSet.NO_SET:
                    break;
            }
        }
        return false;
    }

    /// <summary>
    /// Plays the lowest card that beats the played single, but only a 15 that checkTwos approves or
    /// a card outside every stored pair, triple and five-card set. Returns false when no card
    /// qualifies.
    /// </summary>
    bool checkForKeeper(PlayerMiddle playerMid, PokerHand hand)
    {
        for (int i = 0; i < _cards.Count; i++)
        {
            if (_cards[i].faceValueBig2 > hand.cards[0].faceValueBig2 ||
                _cards[i].faceValueBig2 == hand.cards[0].faceValueBig2 && (int)_cards[i].suit > (int)hand.cards[0].suit)
            {
                if ((_cards[i].faceValueBig2 == 15 && checkTwos(playerMid, _cards[i])) ||
                        (_cards[i].faceValueBig2 != 15 &&
                        !checkCardInPairsOrTriples(cards[i]) &&
                        !checkCardInFiveCardsSet(_cards[i])))
                {
                    _cards[i].isMoveUp = true;
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Exact card lookup by faceValueBig2 and suit.
    /// </summary>
    bool findCard(int faceValueBig2, PokerCard.Suit suit)
    {
        for (int i = 0; i < _cards.Count; i++)
        {
            if (_cards[i].faceValueBig2 == faceValueBig2 && _cards[i].suit == suit)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Counts the cards of one faceValueBig2. rearrangeOnlyFiveCardsSetWithoutMoving uses it to
    /// recognise two straights by their exact values, and checkTwos uses it to count the 15s.
    /// </summary>
    int numOfCardsOnHand(int faceValueBig2)
    {
        int returnVal = 0;
        for (int i = 0; i < _cards.Count; i++)
        {
            if (_cards[i].faceValueBig2 == faceValueBig2)
                returnVal += 1;
        }
        return returnVal;
    }

    /// <summary>
    /// Approves spending a card of value 15 when playerMid.numOfTwos equals the number of 15s in
    /// this hand, or by suit. The card may be a Spade. It may be a Heart when this hand also holds
    /// the 15 of Spades or the last card of playerMid.cardsOfTwos is a Spade. It may be a Club when
    /// this hand holds the 15s of Spades and Hearts, or the second-last card of cardsOfTwos is a
    /// Heart.
    /// </summary>
    bool checkTwos(PlayerMiddle playerMid, PokerCard card)
    {
        if (playerMid.numOfTwos == numOfCardsOnHand(15))
        {
            return true;
        }
        // Sorting cardsOfTwos by suit puts its greatest suit enum values at the end, which the
        // last-card tests rely on. The sort also rebuilds that hand's combination lists.
        playerMid.cardsOfTwos.sortCardsInSuits();
        if (card.suit == PokerCard.Suit.Spade || (findCard(15, PokerCard.Suit.Spade) && card.suit == PokerCard.Suit.Heart) || (findCard(15, PokerCard.Suit.Spade) && findCard(15, PokerCard.Suit.Heart) && (card.suit == PokerCard.Suit.Club)) ||
            (playerMid.cardsOfTwos.getNumCards() > 0 && playerMid.cardsOfTwos.cards[playerMid.cardsOfTwos.getNumCards() - 1].suit == PokerCard.Suit.Spade && card.suit == PokerCard.Suit.Heart) || (playerMid.cardsOfTwos.getNumCards() > 1 && playerMid.cardsOfTwos.cards[playerMid.cardsOfTwos.getNumCards() - 2].suit == PokerCard.Suit.Heart && card.suit == PokerCard.Suit.Club))
            return true;
        return false;
    }

    /// <summary>
    /// Reference comparison, so only the exact card object counts, not another card of the same
    /// value.
    /// </summary>
    bool checkCardInPairsOrTriples(PokerCard card)
    {
        for (int i = 0; i < _cardsPairs.Count; i++)
        {
            if (_cardsPairs[i].cards[0] == card || _cardsPairs[i].cards[1] == card)
            {
                return true;
            }
        }
        for (int i = 0; i < _cardsTriples.Count; i++)
        {
            if (_cardsTriples[i].cards[0] == card || _cardsTriples[i].cards[1] == card ||
                _cardsTriples[i].cards[2] == card)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True when the card is used by any stored straight, flush, full house, four of a kind or
    /// straight flush.
    /// </summary>
    bool checkCardInFiveCardsSet(PokerCard card)
    {
        for (int i = 0; i < _cardsStraight.Count; i++)
        {
            if (_cardsStraight[i].cards[0] == card || _cardsStraight[i].cards[1] == card ||
                _cardsStraight[i].cards[2] == card || _cardsStraight[i].cards[3] == card ||
                _cardsStraight[i].cards[4] == card)
            {
                return true;
            }
        }
        for (int i = 0; i < _cardsFlush.Count; i++)
        {
            if (_cardsFlush[i].cards[0] == card || _cardsFlush[i].cards[1] == card ||
                _cardsFlush[i].cards[2] == card || _cardsFlush[i].cards[3] == card ||
                _cardsFlush[i].cards[4] == card)
            {
                return true;
            }
        }
        for (int i = 0; i < _cardsFullHouse.Count; i++)
        {
            if (_cardsFullHouse[i].cards[0] == card || _cardsFullHouse[i].cards[1] == card ||
                _cardsFullHouse[i].cards[2] == card || _cardsFullHouse[i].cards[3] == card ||
                _cardsFullHouse[i].cards[4] == card)
            {
                return true;
            }
        }
        for (int i = 0; i < _cardsFourOfAKind.Count; i++)
        {
            if (_cardsFourOfAKind[i].cards[0] == card || _cardsFourOfAKind[i].cards[1] == card ||
                _cardsFourOfAKind[i].cards[2] == card || _cardsFourOfAKind[i].cards[3] == card ||
                _cardsFourOfAKind[i].cards[4] == card)
            {
                return true;
            }
        }
        for (int i = 0; i < _cardsStraightFlush.Count; i++)
        {
            if (_cardsStraightFlush[i].cards[0] == card || _cardsStraightFlush[i].cards[1] == card ||
                _cardsStraightFlush[i].cards[2] == card || _cardsStraightFlush[i].cards[3] == card ||
                _cardsStraightFlush[i].cards[4] == card)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True when any of the set's five cards has the given faceValueBig2.
    /// </summary>
    bool checkFiveCardsSetContains(cardFive cards, int faceValueBig2)
    {
        for (int i = 0; i < 5; i++)
        {
            if (cards.cards[i].faceValueBig2 == faceValueBig2)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True when a category stronger than setType, in FiveCardsSet order, has at least one stored
    /// set. STRAIGHT_FLUSH and NO_SET give false because nothing is stronger.
    /// </summary>
    bool checkOtherFiveCardsSet(FiveCardsSet setType)
    {
        switch (setType)
        {
            case FiveCardsSet.STRAIGHT:
                if (_cardsFlush.Count > 0 || _cardsFullHouse.Count > 0 || _cardsFourOfAKind.Count > 0 ||
                        _cardsStraightFlush.Count > 0)
                    return true;
                break;
            case FiveCardsSet.FLUSH:
                if (_cardsFullHouse.Count > 0 || _cardsFourOfAKind.Count > 0 ||
                        _cardsStraightFlush.Count > 0)
                    return true;
                break;
            case FiveCardsSet.FULL_HOUSE:
                if (_cardsFourOfAKind.Count > 0 || _cardsStraightFlush.Count > 0)
                    return true;
                break;
            case FiveCardsSet.FOUR_OF_A_KIND:
                if (_cardsStraightFlush.Count > 0)
                    return true;
                break;
        }
        return false;
    }

    /// <summary>
    /// True only for exactly five cards that include all five cards of one stored straight flush;
    /// more or fewer cards give false.
    /// </summary>
    bool checkCardsInStraightFlush(List<PokerCard> cards)
    {
        if (cards.Count != 5)
            return false;
        for (int i = 0; i < _cardsStraightFlush.Count; i++)
        {
            if (cards.Contains(_cardsStraightFlush[i].cards[0]) &&
                cards.Contains(_cardsStraightFlush[i].cards[1]) &&
                cards.Contains(_cardsStraightFlush[i].cards[2]) &&
                cards.Contains(_cardsStraightFlush[i].cards[3]) &&
                cards.Contains(_cardsStraightFlush[i].cards[4]))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Counts how many pair values the five-card set draws a card from. Pairs are stored by
    /// ascending value, so all pairs of one value are adjacent, and once one pair of a value is
    /// counted, tempVal skips the rest of that value. Example: three 7s form three pairs, and a
    /// straight using one 7 counts 1, not 3.
    /// </summary>
    int checkFiveCardsSetContainsCardInPairs(cardFive cards)
    {
        int found = 0;
        int tempVal = -1;
        for (int j = 0; j < _cardsPairs.Count; j++)
        {
            // A pair of a value already counted is skipped. A pair whose cards the set does not
            // use leaves tempVal alone, so a later pair of that value can still count.
            if (_cardsPairs[j].cards[0].faceValueBig2 != tempVal)
            {
                for (int i = 0; i < 5; i++)
                {
                    if (_cardsPairs[j].cards[0] == cards.cards[i] ||
                        _cardsPairs[j].cards[1] == cards.cards[i])
                    {
                        found += 1;
                        tempVal = cards.cards[i].faceValueBig2;
                        break;
                    }
                }
            }
        }
        return found;
    }

    /// <summary>
    /// Drops straights, flushes and straight flushes that take cards from cardsNum or more
    /// different pairs. Full houses and four of a kind are left alone. Example: with cardsNum 2, a
    /// straight using one 5 from a pair of 5s and one 9 from a pair of 9s is removed.
    /// </summary>
    public void removeFiveCardsSetsWithMoreCardsInPair(int cardsNum)
    {
        for (int i = 0; i < _cardsStraight.Count; i++)
        {
            if (checkFiveCardsSetContainsCardInPairs(_cardsStraight[i]) >= cardsNum)
            {
                _cardsStraight.RemoveAt(i);
                // After a removal the scan restarts from index 0 (the loop's i++ turns -1 into 0),
                // so the shift of later entries does not skip any.
                i = -1;
            }
        }
        for (int i = 0; i < _cardsFlush.Count; i++)
        {
            if (checkFiveCardsSetContainsCardInPairs(_cardsFlush[i]) >= cardsNum)
            {
                _cardsFlush.RemoveAt(i);
                i = -1;
            }
        }
        for (int i = 0; i < _cardsStraightFlush.Count; i++)
        {
            if (checkFiveCardsSetContainsCardInPairs(_cardsStraightFlush[i]) >= cardsNum)
            {
                _cardsStraightFlush.RemoveAt(i);
                i = -1;
            }
        }
    }

    /// <summary>
    /// Removes every stored combination that includes a card of the given faceValueBig2, together
    /// with the pairs and triples of that value. The cards stay in the hand, and the lists stay
    /// reduced until the next sort rebuilds them.
    /// </summary>
    public void removeSetsWithCards(int faceValueBig2)
    {
        for (int i = 0; i < _cardsStraight.Count; i++)
        {
            if (_cardsStraight[i].cards[0].faceValueBig2 == faceValueBig2 ||
                _cardsStraight[i].cards[1].faceValueBig2 == faceValueBig2 ||
                _cardsStraight[i].cards[2].faceValueBig2 == faceValueBig2 ||
                _cardsStraight[i].cards[3].faceValueBig2 == faceValueBig2 ||
                _cardsStraight[i].cards[4].faceValueBig2 == faceValueBig2)
            {
                _cardsStraight.RemoveAt(i);
                i = -1;
            }
        }
        for (int i = 0; i < _cardsFlush.Count; i++)
        {
            if (_cardsFlush[i].cards[0].faceValueBig2 == faceValueBig2 ||
                _cardsFlush[i].cards[1].faceValueBig2 == faceValueBig2 ||
                _cardsFlush[i].cards[2].faceValueBig2 == faceValueBig2 ||
                _cardsFlush[i].cards[3].faceValueBig2 == faceValueBig2 ||
                _cardsFlush[i].cards[4].faceValueBig2 == faceValueBig2)
            {
                _cardsFlush.RemoveAt(i);
                i = -1;
            }
        }
        for (int i = 0; i < _cardsFullHouse.Count; i++)
        {
            if (_cardsFullHouse[i].cards[0].faceValueBig2 == faceValueBig2 ||
                _cardsFullHouse[i].cards[1].faceValueBig2 == faceValueBig2 ||
                _cardsFullHouse[i].cards[2].faceValueBig2 == faceValueBig2 ||
                _cardsFullHouse[i].cards[3].faceValueBig2 == faceValueBig2 ||
                _cardsFullHouse[i].cards[4].faceValueBig2 == faceValueBig2)
            {
                _cardsFullHouse.RemoveAt(i);
                i = -1;
            }
        }
        for (int i = 0; i < _cardsFourOfAKind.Count; i++)
        {
            if (_cardsFourOfAKind[i].cards[0].faceValueBig2 == faceValueBig2 ||
                _cardsFourOfAKind[i].cards[1].faceValueBig2 == faceValueBig2 ||
                _cardsFourOfAKind[i].cards[2].faceValueBig2 == faceValueBig2 ||
                _cardsFourOfAKind[i].cards[3].faceValueBig2 == faceValueBig2 ||
                _cardsFourOfAKind[i].cards[4].faceValueBig2 == faceValueBig2)
            {
                _cardsFourOfAKind.RemoveAt(i);
                i = -1;
            }
        }
        for (int i = 0; i < _cardsStraightFlush.Count; i++)
        {
            if (_cardsStraightFlush[i].cards[0].faceValueBig2 == faceValueBig2 ||
                _cardsStraightFlush[i].cards[1].faceValueBig2 == faceValueBig2 ||
                _cardsStraightFlush[i].cards[2].faceValueBig2 == faceValueBig2 ||
                _cardsStraightFlush[i].cards[3].faceValueBig2 == faceValueBig2 ||
                _cardsStraightFlush[i].cards[4].faceValueBig2 == faceValueBig2)
            {
                _cardsStraightFlush.RemoveAt(i);
                i = -1;
            }
        }
        // Pairs and triples hold a single value, so checking their first card is enough.
        for (int i = 0; i < _cardsPairs.Count; i++)
        {
            if (_cardsPairs[i].cards[0].faceValueBig2 == faceValueBig2)
            {
                _cardsPairs.RemoveAt(i);
                i = -1;
            }
        }
        for (int i = 0; i < _cardsTriples.Count; i++)
        {
            if (_cardsTriples[i].cards[0].faceValueBig2 == faceValueBig2)
            {
                _cardsTriples.RemoveAt(i);
                i = -1;
            }
        }
    }

    /// <summary>
    /// True when a raised card is the Diamond with faceValueBig2 3. This test uses faceValueBig2,
    /// whereas checkForSmallest tests faceValue.
    /// </summary>
    public bool checkCardsMoveUpIsThereSmallest()
    {
        if (getMoveUpCards() > 0)
        {
            for (int i = 0; i < cardsToCheck.Count; i++)
            {
                if (cardsToCheck[i].suit == PokerCard.Suit.Diamond && cardsToCheck[i].faceValueBig2 == 3)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Rebuilds every combination list, then leaves the hand in number order.
    /// </summary>
    public void sortCardsInNumbers()
    {
        fillUpCardsSets();
        cards.Sort(new SortByNumbersThenSuit());
    }

    /// <summary>
    /// Rebuilds the lists in number order first, then re-sorts the hand by suit for display. The
    /// lists keep their card references, so their own order is unaffected.
    /// </summary>
    public void sortCardsInSuits()
    {
        fillUpCardsSets();
        cards.Sort(new SortBySuitThenNumbers());
    }

    /// <summary>
    /// Order matters here. Cards are sorted by numbers so every list comes out in ascending order.
    /// Pairs and triples are found before full houses, which are built from them, and straights
    /// before straight flushes, which are filtered from them.
    /// </summary>
    private void fillUpCardsSets()
    {
        cards.Sort(new SortByNumbersThenSuit());
        searchForAllPairs();
        searchForAllTriples();
        searchForAllStraight();
        searchForAllFlush();
        searchForAllFourOfAKind();
        searchForAllFullHouse();
        searchForAllStraightFlush();
    }

    /// <summary>
    /// Every two-card combination of equal faceValue: a value held three times gives three pairs,
    /// and four times gives six.
    /// </summary>
    private void searchForAllPairs()
    {
        _cardsPairs.Clear();
        for (int i = 0; i < _numCards; i++)
        {
            for (int j = i + 1; j < _numCards; j++)
            {
                if (cards[i].faceValue == cards[j].faceValue)
                {
                    cardPairs currCardsPairs = new cardPairs();
                    currCardsPairs.cards[0] = cards[i];
                    currCardsPairs.cards[1] = cards[j];
                    _cardsPairs.Add(currCardsPairs);
                }
            }
        }
    }

    /// <summary>
    /// Every three-card combination of equal faceValue; four cards of one value give four triples.
    /// </summary>
    private void searchForAllTriples()
    {
        _cardsTriples.Clear();
        for (int i = 0; i < _numCards; i++)
        {
            for (int j = i + 1; j < _numCards; j++)
            {
                for (int l = j + 1; l < _numCards; l++)
                {
                    if (cards[i].faceValue == cards[j].faceValue &&
                        cards[j].faceValue == cards[l].faceValue)
                    {
                        cardTriples currCardsTriples = new cardTriples();
                        currCardsTriples.cards[0] = cards[i];
                        currCardsTriples.cards[1] = cards[j];
                        currCardsTriples.cards[2] = cards[l];
                        _cardsTriples.Add(currCardsTriples);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Finds runs of five cards rising by one in three passes, each over every five-card
    /// combination of the list as sorted at that moment, and restores number order at the end for
    /// the searches that follow. Duplicate values give separate entries, one per choice of cards.
    /// Sets are stored lowest card first, so cards[0] is the lead card the comparisons read.
    /// </summary>
    private void searchForAllStraight()
    {
        _cardsStraight.Clear();

#region Normal ways To Straight
        // Pass one: in faceValue order, only runs whose first card has faceValue 1 or less.
        cards.Sort(new SortByNormNumbersThenSuit());
        for (int i = 0; i < _numCards; i++)
        {
            for (int j = i + 1; j < _numCards; j++)
            {
                for (int l = j + 1; l < _numCards; l++)
                {
                    for (int m = l + 1; m < _numCards; m++)
                    {
                        for (int n = m + 1; n < _numCards; n++)
                        {
                            // Ends the innermost loop. With the list ascending, no first card from
                            // here on can start a run in this pass.
                            if (cards[i].faceValue > 1)
                                break;
                            if (cards[i].faceValue + 1 == cards[j].faceValue &&
                                cards[j].faceValue + 1 == cards[l].faceValue &&
                                cards[l].faceValue + 1 == cards[m].faceValue &&
                                cards[m].faceValue + 1 == cards[n].faceValue)
                            {
                                cardFive currCardsFive = new cardFive();
                                currCardsFive.cards[0] = cards[i];
                                currCardsFive.cards[1] = cards[j];
                                currCardsFive.cards[2] = cards[l];
                                currCardsFive.cards[3] = cards[m];
                                currCardsFive.cards[4] = cards[n];
                                _cardsStraight.Add(currCardsFive);
                            }
                        }
                    }
                }
            }
        }
#endregion

#region "A, T, J, Q, K" ways
        // Pass two: in faceValueBig2 order, runs whose first card is at most 10, so the top card
        // is at most 14 and no run here reaches 15.
        cards.Sort(new SortByNumbersThenSuit());
        for (int i = 0; i < _numCards; i++)
        {
            for (int j = i + 1; j < _numCards; j++)
            {
                for (int l = j + 1; l < _numCards; l++)
                {
                    for (int m = l + 1; m < _numCards; m++)
                    {
                        for (int n = m + 1; n < _numCards; n++)
                        {
                            // The same early exit as pass one, here for a first card above 10.
                            if (cards[i].faceValueBig2 > 10)
                                break;
                            if (cards[i].faceValueBig2 + 1 == cards[j].faceValueBig2 &&
                                cards[j].faceValueBig2 + 1 == cards[l].faceValueBig2 &&
                                cards[l].faceValueBig2 + 1 == cards[m].faceValueBig2 &&
                                cards[m].faceValueBig2 + 1 == cards[n].faceValueBig2)
                            {
                                cardFive currCardsFive = new cardFive();
                                currCardsFive.cards[0] = cards[i];
                                currCardsFive.cards[1] = cards[j];
                                currCardsFive.cards[2] = cards[l];
                                currCardsFive.cards[3] = cards[m];
                                currCardsFive.cards[4] = cards[n];
                                _cardsStraight.Add(currCardsFive);
                            }
                        }
                    }
                }
            }
        }
#endregion

#region "2, A, T, J, Q" ways
        // Pass three: back in faceValue order, runs starting at exactly faceValue 2, that is 2 to
        // 6.
        cards.Sort(new SortByNormNumbersThenSuit());
        for (int i = 0; i < _numCards; i++)
        {
            for (int j = i + 1; j < _numCards; j++)
            {
                for (int l = j + 1; l < _numCards; l++)
                {
                    for (int m = l + 1; m < _numCards; m++)
                    {
                        for (int n = m + 1; n < _numCards; n++)
                        {
                            // Skips first cards of 1, already covered by pass one, and ends the
                            // loop once the first card passes 2.
                            if (cards[i].faceValue == 1 || cards[i].faceValue > 2)
                                break;
                            if (cards[i].faceValue == 2 &&
                                cards[i].faceValue + 1 == cards[j].faceValue &&
                                cards[j].faceValue + 1 == cards[l].faceValue &&
                                cards[l].faceValue + 1 == cards[m].faceValue &&
                                cards[m].faceValue + 1 == cards[n].faceValue)
                            {
                                cardFive currCardsFive = new cardFive();
                                currCardsFive.cards[0] = cards[i];
                                currCardsFive.cards[1] = cards[j];
                                currCardsFive.cards[2] = cards[l];
                                currCardsFive.cards[3] = cards[m];
                                currCardsFive.cards[4] = cards[n];
                                _cardsStraight.Add(currCardsFive);
                            }
                        }
                    }
                }
            }
        }
#endregion
        // Restores number order, which searchForAllFlush, searchForAllFourOfAKind and the hand's
        // callers expect.
        cards.Sort(new SortByNumbersThenSuit());
    }

    /// <summary>
    /// Every five-card combination sharing one suit, so six cards of a suit give six flushes. They
    /// are stored in number order, so cards[4] is the highest card, which the flush comparisons
    /// read.
    /// </summary>
    private void searchForAllFlush()
    {
        _cardsFlush.Clear();
        for (int i = 0; i < _numCards; i++)
        {
            for (int j = i + 1; j < _numCards; j++)
            {
                for (int l = j + 1; l < _numCards; l++)
                {
                    for (int m = l + 1; m < _numCards; m++)
                    {
                        for (int n = m + 1; n < _numCards; n++)
                        {
                            if (cards[i].suit == cards[j].suit &&
                                cards[j].suit == cards[l].suit &&
                                cards[l].suit == cards[m].suit &&
                                cards[m].suit == cards[n].suit)
                            {
                                cardFive currCardsFive = new cardFive();
                                currCardsFive.cards[0] = cards[i];
                                currCardsFive.cards[1] = cards[j];
                                currCardsFive.cards[2] = cards[l];
                                currCardsFive.cards[3] = cards[m];
                                currCardsFive.cards[4] = cards[n];
                                _cardsFlush.Add(currCardsFive);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Joins each triple with each pair of another value, triple first, so cards[0] carries the
    /// value of the three. Example: three 9s and a pair of 5s give 9, 9, 9, 5, 5, and four 9s with
    /// that pair give four entries.
    /// </summary>
    private void searchForAllFullHouse()
    {
        _cardsFullHouse.Clear();
        for (int i = 0; i < _cardsTriples.Count; i++)
        {
            for (int j = 0; j < _cardsPairs.Count; j++)
            {
                if (_cardsTriples[i].cards[0].faceValue != _cardsPairs[j].cards[0].faceValue)
                {
                    cardFive currCardsFive = new cardFive();
                    currCardsFive.cards[0] = _cardsTriples[i].cards[0];
                    currCardsFive.cards[1] = _cardsTriples[i].cards[1];
                    currCardsFive.cards[2] = _cardsTriples[i].cards[2];
                    currCardsFive.cards[3] = _cardsPairs[j].cards[0];
                    currCardsFive.cards[4] = _cardsPairs[j].cards[1];
                    _cardsFullHouse.Add(currCardsFive);
                }
            }
        }
    }

    /// <summary>
    /// Each four-card group of one faceValue, completed with every other card in turn as the fifth.
    /// Example: four 8s in a 13-card hand give nine entries, each with an 8 in cards[0].
    /// </summary>
    private void searchForAllFourOfAKind()
    {
        _cardsFourOfAKind.Clear();
        for (int i = 0; i < _numCards; i++)
        {
            for (int j = i + 1; j < _numCards; j++)
            {
                for (int l = j + 1; l < _numCards; l++)
                {
                    for (int m = l + 1; m < _numCards; m++)
                    {
                        if (cards[i].faceValue == cards[j].faceValue &&
                            cards[j].faceValue == cards[l].faceValue &&
                            cards[l].faceValue == cards[m].faceValue)
                        {
                            for (int n = 0; n < _numCards; n++)
                            {
                                if (n != i && n != j && n != l && n != m)
                                {
                                    cardFive currCardsFive = new cardFive();
                                    currCardsFive.cards[0] = cards[i];
                                    currCardsFive.cards[1] = cards[j];
                                    currCardsFive.cards[2] = cards[l];
                                    currCardsFive.cards[3] = cards[m];
                                    currCardsFive.cards[4] = cards[n];
                                    _cardsFourOfAKind.Add(currCardsFive);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Straights whose five cards share one suit, copied into new holders that reference the same
    /// cards, so cards[0] is the same lead card as in the straight.
    /// </summary>
    private void searchForAllStraightFlush()
    {
        _cardsStraightFlush.Clear();
        for (int i = 0; i < _cardsStraight.Count; i++)
        {
            if (_cardsStraight[i].cards[0].suit == _cardsStraight[i].cards[1].suit &&
                _cardsStraight[i].cards[1].suit == _cardsStraight[i].cards[2].suit &&
                _cardsStraight[i].cards[2].suit == _cardsStraight[i].cards[3].suit &&
                _cardsStraight[i].cards[3].suit == _cardsStraight[i].cards[4].suit)
            {
                cardFive currCardsFive = new cardFive();
                currCardsFive.cards[0] = _cardsStraight[i].cards[0];
                currCardsFive.cards[1] = _cardsStraight[i].cards[1];
                currCardsFive.cards[2] = _cardsStraight[i].cards[2];
                currCardsFive.cards[3] = _cardsStraight[i].cards[3];
                currCardsFive.cards[4] = _cardsStraight[i].cards[4];
                _cardsStraightFlush.Add(currCardsFive);
            }
        }
    }

    /// <summary>
    /// Lays the hand out as a centred row, resetting each card's widget depths and then stacking
    /// the cards left to right. Example: 13 cards at scale 1 give a gap of 510 / 12 = 42.5 and a
    /// first card at x = -255, while 5 cards would give 127.5, which is capped at 55.
    /// </summary>
    public void rearrangeCardsDepthPosition()
    {
        // Float division: with one card the result is infinity, which the cap turns into
        // MAX_X_INCR * cardsScale, and the single card sits at 0.
        xIncr = MAX_LENGTH * cardsScale / (_numCards - 1);
        if (xIncr / cardsScale > MAX_X_INCR)
            xIncr = MAX_X_INCR * cardsScale;
        _pos.x = 0;
        // Shifting left by half the row's width centres the cards on the parent's origin.
        _pos.x -= (_numCards - 1) * xIncr / 2;
        _pos.z = 0;

        // Restarts stacking from 0. The first loop sets base depths by widget name, so repeated
        // layouts do not keep adding offsets.
        zDepthIncr = 0;
        for (int i = 0; i < _numCards; i++)
        {
            UIWidget[] uiWidgetList = cards[i].cardFront.GetComponentsInChildren<UIWidget>(true);
            if (uiWidgetList.Length > 0)
            {
                for (int j = 0; j < uiWidgetList.Length; j++)
                {
                    if (uiWidgetList[j].name == "Background")
                        uiWidgetList[j].depth = MIN_DEPTH_BG;
                    else if (uiWidgetList[j].name == "SpriteShadow2")
                        uiWidgetList[j].depth = MIN_DEPTH_SHADOW;
                    else
                        uiWidgetList[j].depth = MIN_DEPTH_IMG;
                }
            }
        }
        // The second pass positions, scales and offsets each card in list order, so the current
        // sort becomes the left-to-right order.
        for (int i = 0; i < _numCards; i++)
        {
            _pos.y = 0;
            cards[i].cardFront.transform.localPosition = _pos;
            _pos.x += xIncr;
            _pos.z -= DEPTH_DECREMENT;


            cards[i].cardFront.transform.localScale = new Vector3(cardsScale, cardsScale, 1);

            UIWidget[] uiWidgetList = cards[i].cardFront.GetComponentsInChildren<UIWidget>(true);
            if (uiWidgetList.Length > 0)
            {
                for (int j = 0; j < uiWidgetList.Length; j++)
                {
                    uiWidgetList[j].depth += zDepthIncr;
                }
            }
            // zDepthIncr ends at 2 × _numCards, so cards added afterwards draw above this row.
            zDepthIncr += 2;
        }
    }

    /// <summary>
    /// Reorders only the list, not the scene, of a five-card play so that cards[0] and cards[4]
    /// hold the cards other hands compare against, based on currFiveCardsSet. Hands of any other
    /// size are left as they are.
    /// </summary>
    public void rearrangeOnlyFiveCardsSetWithoutMoving()
    {
        if (_numCards == 5)
        {
            switch (currFiveCardsSet)
            {
                case FiveCardsSet.STRAIGHT:
                    // For the two straights whose faceValueBig2 values are exactly 14, 15, 3, 4, 5
                    // or 15, 3, 4, 5, 6, faceValue order puts the lowest faceValue card first, the
                    // same position the faceValue straight passes use for the lead. Other
                    // straights use number order.
                    if ((numOfCardsOnHand(14) == 1 && numOfCardsOnHand(15) == 1 && numOfCardsOnHand(3) == 1 && numOfCardsOnHand(4) == 1 && numOfCardsOnHand(5) == 1) ||
                        (numOfCardsOnHand(15) == 1 && numOfCardsOnHand(3) == 1 && numOfCardsOnHand(4) == 1 && numOfCardsOnHand(5) == 1 && numOfCardsOnHand(6) == 1))
                    {
                        cards.Sort(new SortByNormNumbersThenSuit());
                    }
                    else
                    {
                        cards.Sort(new SortByNumbersThenSuit());
                    }
                    break;
                case FiveCardsSet.FLUSH:
                    // Number order puts the highest card of a flush at cards[4].
                    cards.Sort(new SortByNumbersThenSuit());
                    break;
                case FiveCardsSet.FULL_HOUSE:
                    cards.Sort(new SortByNumbersThenSuit());
                    // If the second and third cards differ, the pair has sorted first, as in 5, 5,
                    // 9, 9, 9. Descending order gives 9, 9, 9, 5, 5, so cards[0] belongs to the
                    // three.
                    if (cards[1].faceValueBig2 != cards[2].faceValueBig2)
                    {
                        cards.Sort(new SortByBigNumbersThenSuit());
                    }
                    break;
                case FiveCardsSet.FOUR_OF_A_KIND:
                    cards.Sort(new SortByNumbersThenSuit());
                    // A lower fifth card sorts first, as in 3, 8, 8, 8, 8. Descending order moves
                    // it last, so cards[0] is one of the four.
                    if (cards[0].faceValueBig2 != cards[1].faceValueBig2)
                    {
                        cards.Sort(new SortByBigNumbersThenSuit());
                    }
                    break;
                case FiveCardsSet.STRAIGHT_FLUSH:
                    if ((numOfCardsOnHand(14) == 1 && numOfCardsOnHand(15) == 1 && numOfCardsOnHand(3) == 1 && numOfCardsOnHand(4) == 1 && numOfCardsOnHand(5) == 1) ||
                        (numOfCardsOnHand(15) == 1 && numOfCardsOnHand(3) == 1 && numOfCardsOnHand(4) == 1 && numOfCardsOnHand(5) == 1 && numOfCardsOnHand(6) == 1))
                    {
                        cards.Sort(new SortByNormNumbersThenSuit());
                    }
                    else
                    {
                        cards.Sort(new SortByNumbersThenSuit());
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Clears isMarked on every card and leaves isMoveUp as it is.
    /// </summary>
    public void resetMarked()
    {
        for (int i = 0; i < _numCards; i++)
        {
            cards[i].isMarked = false;
        }
    }

    /// <summary>
    /// Rebuilds cardsToCheck from the raised cards, in hand order, and returns how many there are.
    /// The other selection methods call it before reading cardsToCheck.
    /// </summary>
    public int getMoveUpCards()
    {
        cardsToCheck.Clear();
        int numMoveUpCards = 0;
        for (int i = 0; i < _numCards; i++)
        {
            if (_cards[i].isMoveUp)
            {
                cardsToCheck.Add(_cards[i]);
                numMoveUpCards++;
            }
        }
        return numMoveUpCards;
    }

    /// <summary>
    /// For each opponent, adds their cards left minus this hand's count, tripled when the
    /// difference is 13 or more either way and doubled at 10 to 12. Example: holding 0 against 13,
    /// 5 and 10 gives 39 + 5 + 20 = 64, and holding 12 against an opponent with 2 contributes -20.
    /// </summary>
    public int calculateScore(int player1CardsLeft, int player2CardsLeft, int player3CardsLeft)
    {
        int iScore = 0;

        int retVal = player1CardsLeft - _numCards;
        if (Math.Abs(retVal) >= 13)
        {
            iScore += (retVal) * 3;
        }
        else if (Math.Abs(retVal) >= 10)
        {
            iScore += (retVal) * 2;
        }
        else
        {
            iScore += (retVal);
        }

        retVal = player2CardsLeft - _numCards;
        if (Math.Abs(retVal) >= 13)
        {
            iScore += (retVal) * 3;
        }
        else if (Math.Abs(retVal) >= 10)
        {
            iScore += (retVal) * 2;
        }
        else
        {
            iScore += (retVal);
        }

        retVal = player3CardsLeft - _numCards;
        if (Math.Abs(retVal) >= 13)
        {
            iScore += (retVal) * 3;
        }
        else if (Math.Abs(retVal) >= 10)
        {
            iScore += (retVal) * 2;
        }
        else
        {
            iScore += (retVal);
        }

        return (iScore);
    }


    /// <summary>
    /// An empty hand collects the weighted losses of all three opponents; otherwise the hand pays
    /// its own weighted loss as a negative score. Example: opponents on 13, 10 and 4 give the
    /// winner 39 + 20 + 4 = 63, and a loser holding 11 gets -22.
    /// </summary>
    public int calculateWinnerTakesAllScore(int player1CardsLeft, int player2CardsLeft, int player3CardsLeft)
    {
        if (_numCards == 0)
        {
            return calculateLoss(player1CardsLeft) + calculateLoss(player2CardsLeft) + calculateLoss(player3CardsLeft);
        }
        return calculateLoss(_numCards) * -1;
    }

    /// <summary>
    /// Weights leftover cards: 13 or more count triple, 10 to 12 count double, and fewer count as
    /// they are.
    /// </summary>
    int calculateLoss(int cardsLeft)
    {
        int lossScore = 0;
        if (cardsLeft >= 13)
        {
            lossScore = (cardsLeft) * 3;
        }
        else if (cardsLeft >= 10)
        {
            lossScore = (cardsLeft) * 2;
        }
        else
        {
            lossScore = cardsLeft;
        }
        return lossScore;
    }

    /// <summary>
    /// Money result for this hand, as a decimal scaled by betAmt. An empty hand wins 13 bets plus a
    /// third of a bet for every card the opponents still hold. Otherwise the result is 13 minus the
    /// cards held, minus an extra penalty at 10 or more cards, times betAmt. Tracking and the
    /// stored counters update only when player is true.
    /// </summary>
    public decimal calculateFinalScore(int player1CardsLeft, int player2CardsLeft, int player3CardsLeft, decimal betAmt, bool player = false)
    {
        if (_numCards == 0)
        {
            //You Win!!!
            if (player)
            {
                App.Tracker.track(Events.UNPLAYED_CARDS_PLAYER_WIN, "UnplayedCardsAIs", player1CardsLeft + player2CardsLeft + player3CardsLeft);
                // Both stored counters are read before being raised, so the percentage includes
                // this game. Example: 3 wins in 9 games becomes 4 / 10 × 100 = 40.
                int wins = PlayerPrefs.GetInt("Player_Win_Num", 0) + 1;
                App.Tracker.track(Events.PLAYER_WIN_PERCENT, "PlayerWinPercent", (float)wins / (PlayerPrefs.GetInt("Player_Played", 0) + 1) * 100f);
                PlayerPrefs.SetInt("Player_Win_Num", wins);
                PlayerPrefs.SetInt("Player_Played", PlayerPrefs.GetInt("Player_Played", 0) + 1);
            }

			// Example: a bet of 10 with opponents holding 5, 6 and 7 gives floor(130 + 18 × 10 /
			// 3) = 190.
			return System.Math.Floor(13 * betAmt + (player1CardsLeft + player2CardsLeft + player3CardsLeft) * betAmt / 3);
		}
        // Extra penalty on top of the plain count: 0 below 10 cards, 2 × count at 10 to 12, and 3
        // × count at 13 or more.
        int finalScore = 0;
        if (_numCards >= 13)
            finalScore = (_numCards) * 3;
        else if (_numCards >= 10)
            finalScore = (_numCards) * 2;
        if (player)
        {
            App.Tracker.track(Events.UNPLAYED_CARDS_PLAYER_LOSE, "UnplayedCardsPlayer", _numCards);
        }

        // Example at a bet of 10: 4 cards left give 90, 10 cards give (13 - 10 - 20) × 10 = -170,
        // and 13 cards give -390. The loss branch changes no stored counter.
        return System.Math.Floor((13 - _numCards - finalScore) * betAmt);
    }

    /// <summary>
    /// Checks a dealt hand for an immediate win. It reads cards[0] to cards[12], so the hand needs
    /// at least 13 cards in ascending number order; with fewer cards it throws.
    /// </summary>
    public bool checkForInstantWin()
    {
        // Thirteen cards with faceValueBig2 running 3 through 15 in order count as DRAGON.
        if (cards[0].faceValueBig2 == 3 && cards[1].faceValueBig2 == 4 && cards[2].faceValueBig2 == 5 && cards[3].faceValueBig2 == 6 &&
            cards[4].faceValueBig2 == 7 && cards[5].faceValueBig2 == 8 && cards[6].faceValueBig2 == 9 && cards[7].faceValueBig2 == 10 &&
            cards[8].faceValueBig2 == 11 && cards[9].faceValueBig2 == 12 && cards[10].faceValueBig2 == 13 && cards[11].faceValueBig2 == 14 &&
            cards[12].faceValueBig2 == 15)
        {
            immediateWinType = ImmediateWinType.DRAGON;
            return true;
        }
        // In a 13-card hand sorted ascending, any four 15s occupy the last four slots, 9 to 12,
        // which is the GOLDEN_WHOOPIN case.
        if (cards[9].faceValueBig2 == 15 && cards[10].faceValueBig2 == 15 && cards[11].faceValueBig2 == 15 && cards[12].faceValueBig2 == 15)
        {
            immediateWinType = ImmediateWinType.GOLDEN_WHOOPIN;
            return true;
        }
        immediateWinType = ImmediateWinType.NONE;
        return false;
    }
}
