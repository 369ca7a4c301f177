/*
 * Holds one seat's cards in a Big Two game. Cards go into a PokerHand and appear as NGUI children
 * of _parent, and on a human seat each card is wired to a click handler. Selected cards are raised
 * 10 units and counted in _cardsUp, whether they were chosen by clicks, by gesture highlighting,
 * or by the toggle* hint methods that step through the hand's precomputed combinations.
 * removePlayerCards checks the raised set against the starter, first-play and middle-pile rules,
 * moves the cards onto the middle pile's PlayerMiddle, drops them from the hand and re-sorts.
 * _cardsUp must stay in step with the cards' isMoveUp flags, because validation reads the count
 * while moving reads the flags.
 */
using UnityEngine;

public class BigTwoPlayer : MonoBehaviour {
	protected PokerHand					_playerHand;
  /// <summary>
  /// Copied from the hand in Start and used as the horizontal spacing when played cards are laid
  /// out on the middle pile.
  /// </summary>
  protected float             xIncr;
  /// <summary>
  /// Running local position, reused for each card laid on the middle pile.
  /// </summary>
  protected Vector3           _pos;
	
	public PlayerMiddle middlePlayer;
	
	public GameObject           pokerCardPrefab;
  public GameObject           _parent;
	public GameObject           _middlePile;
  public bool                 isAI = false;
	
  /// <summary>
  /// Index of the next pair the pairs hint will raise. Each hint type keeps its own cursor, and
  /// resetCardsHints clears them all after a play or a manual click.
  /// </summary>
  private int                 currPair = 0;
  private int                 currTriples = 0;
	private int                 currStraight = 0;
	private int                 currFlush =0;
  private int                 currFullHouse =0;
  private int                 currFourOfAKind= 0;
  private int currStraightFlush = 0;
	public bool	                firstPlay = false;
	public bool                 playerTurn = false;
  public bool                 cardStarter = false;
  public bool                 flickCards = false;
  /// <summary>
  /// Number of raised cards, changed together with each card's isMoveUp flag. checkCardsBeforeThrow
  /// reads it as the size of the attempted play.
  /// </summary>
  private int                 _cardsUp = 0;
	
	    
  /// <summary>
  /// True while the hand is sorted by number and false while sorted by suit; arrangeCards
  /// re-applies the current order after a play.
  /// </summary>
  private bool                _arrangeNum = true;
	
	public bool                 isWinner = false;
	
	/// <summary>
	/// _middlePile must be assigned before Start runs, because middlePlayer is fetched from it
	/// here.
	/// </summary>
	void Start () {
    _playerHand = new PokerHand();
    _pos = new Vector3(0,0,0);
    xIncr = _playerHand.xIncr;
		middlePlayer = _middlePile.GetComponent<PlayerMiddle>();
  }
  
  public void addCard(PokerCard card){
    _playerHand.addCard(card);
  }
  
  /// <summary>
  /// On a human seat the new card gets a gesture component linked back to this player and a button
  /// that sends cardButtonClickHandler to _parent. On an AI seat the gesture component is destroyed
  /// and the hand is drawn smaller, at scale 0.4 with a maximum width of 300.
  /// </summary>
  public void addCard(PokerCard card, bool AI, bool flipped=true){
		GameObject card_obj = NGUITools.AddChild (_parent, pokerCardPrefab);
		GestureCardObject go = card_obj.gameObject.GetComponent<GestureCardObject>();
		if(!AI)
    {
			go.mParent = _parent.transform;
			go.playerParent = this;
			go.cardObject = card_obj;
			go.card=card;		
    }
		else
		{
			_playerHand.cardsScale = 0.4f;
			_playerHand.MAX_LENGTH = 300f;
			Destroy(go);
		}

		card.flipped = flipped;		
		_playerHand.addCard(card, card_obj, _middlePile.transform.position, false);

		if(!AI)
    {
			UIButton card_button = card_obj.gameObject.GetComponent<UIButton>();
			bindButton(card_button, "cardButtonClickHandler");						
    }
  }
  
  public PokerHand getHand(){
    return _playerHand;
  }
  
  public bool getSorting(){
    return _arrangeNum;
  }
	
	/// <summary>
	/// Destroys every card object under _parent and clears all turn and selection state so the seat
	/// can be dealt again; sorting goes back to by-number.
	/// </summary>
	public void resetHand()
	{	
		foreach (Transform child in  _parent.transform)
		{
				Destroy(child.gameObject);				
		}					

		_playerHand.reset();
		playerTurn = false;
    firstPlay = false;
    cardStarter = false;
    isWinner = false;
    _cardsUp = 0;
    _arrangeNum = true;
    _pos.Set(0,0,0);	
	}
  
	/// <summary>
	/// Zeroes only the hand's count and the turn flags. Unlike resetHand, it leaves the card
	/// objects and _cardsUp as they are.
	/// </summary>
	public void setCardsToZero()
  {
    _playerHand._numCards = 0;
    playerTurn = false;
    firstPlay = false;
    cardStarter = false;
	}
	
  public void renderCards()
	{	
		foreach (PokerCard card in _playerHand.cards)
		{
			card.renderLabels();
		}		
	}
  
  /// <summary>
  /// Returns false and leaves the selection untouched when the raised cards are not a legal play.
  /// On success the cards are moved and every hint cursor restarts from the first combination.
  /// </summary>
  public bool removePlayerCards()
  {
    if (checkCardsBeforeThrow())
    {     
			removeCards(_cardsUp);
			resetCardsHints();			

      return true;
    }
    else
    {
      return false;
    }
  }
	
	//can remove the card from player hand and add it to the middle hand
 protected void removeCards(int noOfCards)
 {


		// When this player starts the round, the hand's five-card category is passed to the middle
		// pile even if it is NO_SET, and the starter flag is used up. Otherwise the category is
		// passed on only when a five-card set was played.
		if(cardStarter==true)
		{
			middlePlayer._playerHand.currFiveCardsSet = _playerHand.currFiveCardsSet;
			cardStarter = false;
		}	
		else if (_playerHand.currFiveCardsSet != PokerHand.FiveCardsSet.NO_SET)
		{
			middlePlayer._playerHand.currFiveCardsSet = _playerHand.currFiveCardsSet;
		}	
		// The previous trick's cards are cleared before the new ones are laid out.
		removeOldMiddleCards();
		_pos.Set(0,0,0);			
		// Centres the row. For example, with 3 cards and xIncr 40, x starts at -(3-1)*40/2 = -40,
		// so the cards land at -40, 0 and 40.
		_pos.x -= (noOfCards-1) * xIncr /2;
		int numCards = _playerHand._numCards;	
		for(var i=0;i<numCards;i++)
		{
			if(_playerHand.cards[i].isMoveUp==true)
			{
				_playerHand.cards[i].flipped = true;
			  _playerHand.cards[i].renderLabels();
				_playerHand.cards[i].cardFront.transform.parent = _middlePile.transform;
				_playerHand.cards[i].cardFront.transform.rotation = new Quaternion(0,0,0,0);
				_playerHand.cards[i].cardFront.transform.localPosition = _pos;			
				_playerHand.cards[i].cardFront.transform.localScale = new Vector3(1f,1f,1f);
				middlePlayer.addCard(_playerHand.cards[i]);
				middlePlayer.addDiscardedCard(_playerHand.cards[i]);
				_pos.x = _pos.x + xIncr;
				// Each later card sits 0.1 closer on z so it draws on top of the card before it.
				_pos.z = _pos.z - 0.1f;
				
				// Restores a full white tint and strips the gesture and button components so cards
				// on the pile no longer respond to touch.
				_playerHand.cards[i].cardFront.transform.GetChild(0).GetComponentInChildren<UISprite>().color = new Color(1,1,1,1);
				GestureCardObject donor= _playerHand.cards[i].cardFront.GetComponent<GestureCardObject>();
				if(donor!=null)Destroy(donor);
				UIButtonMessage btnDonor= _playerHand.cards[i].cardFront.GetComponent<UIButtonMessage>();
				if(btnDonor!=null)Destroy(btnDonor);
					
					
			}//end if isMoveUp			
		}
		
		// Removal runs in a separate pass because removing a card shifts the array. After each
		// removal the count drops by one and i is set to -1, so the scan restarts from index 0.
		for(var i=0;i<numCards;i++)
		{
			if(_playerHand.cards[i].isMoveUp==true)
			{
				_playerHand.removeCard(i);				
				numCards--;
				i=-1;
			}
		}
		middlePlayer.getHand().rearrangeOnlyFiveCardsSetWithoutMoving();
		_cardsUp = 0;
    // Clears the selection and the five-card set so the next turn starts fresh, then re-sorts the
    // remaining cards in the current order.
    _playerHand.currFiveCardsSet = PokerHand.FiveCardsSet.NO_SET;
    arrangeCards();
		// The smallest-card check in checkCardsBeforeThrow applies only until this player's first
		// successful play.
		firstPlay = false;
		
 }
 
 
  public void resetCards()
  {
    resetCardsMoveUp();
    resetCardsHints();
  }
  
  public void removeOldMiddleCards()
  {
		middlePlayer.resetHand();		
  }
	
	/// <summary>
	/// resetHand alone clears only the current trick on the middle pile; this method also clears
	/// its discarded-card record.
	/// </summary>
	public void removeAllMiddleCards()
  {
		middlePlayer.resetHand();
		middlePlayer.resetDiscardedCards();
  }
	
	private void rearrangeCardsDepthPositionDelay()
	{
		_playerHand.rearrangeCardsDepthPosition();
	}
	
	/// <summary>
	/// Sorts at once but defers the depth redraw by delay seconds, by invoking the private method
	/// above through its name as a string.
	/// </summary>
	public void rearrangeCardsInNumbersWithDelay(float delay){
    _playerHand.sortCardsInNumbers();
		Invoke("rearrangeCardsDepthPositionDelay", delay);			
  }

  public void rearrangeCardsInNumbers(){
    _playerHand.sortCardsInNumbers();
		_playerHand.rearrangeCardsDepthPosition();		
  }
  
  public void rearrangeCardsInSuits(){
    _playerHand.sortCardsInSuits();
		_playerHand.rearrangeCardsDepthPosition();		
  }
  
  /// <summary>
  /// Switches the sort order, then lifts every card whose isMoveUp is still set by 10 again,
  /// without changing _cardsUp.
  /// </summary>
  public void toggleArrangeCards()
  {
    if (_arrangeNum) {
      rearrangeCardsInSuits();
      cardsMoveUpRemain();
      _arrangeNum = false;
    }else{
      rearrangeCardsInNumbers();
      cardsMoveUpRemain();
      _arrangeNum = true;
    }
  }
  
  private void arrangeCards()
  {
    if (_arrangeNum) {
      rearrangeCardsInNumbers();
    }else{
      rearrangeCardsInSuits();
    }
  }
  
  
  /// <summary>
  /// Each press lowers the current selection, then marks and raises the next pair. Once the cursor
  /// passes the last pair it resets to 0 and nothing is raised. With two pairs, successive presses
  /// raise pair 0, then pair 1, then nothing, then pair 0 again.
  /// </summary>
  public void togglePairs()
  {
    resetCardsMoveUp();
    if (currPair < _playerHand.cardsPairs.Count) {
      _playerHand.cardsPairs[currPair].cards[0].isMarked = true;
      _playerHand.cardsPairs[currPair].cards[1].isMarked = true;
		  currPair++;
      cardsMoveUp();

    }else{
      currPair = 0;
    }
  }
  /// <summary>
  /// Same cycle as togglePairs, marking the three cards of each triple.
  /// </summary>
  public void toggleTriples()
  {
    resetCardsMoveUp();
    if (currTriples < _playerHand.cardsTriples.Count) {
      _playerHand.cardsTriples[currTriples].cards[0].isMarked = true;
      _playerHand.cardsTriples[currTriples].cards[1].isMarked = true;
      _playerHand.cardsTriples[currTriples].cards[2].isMarked = true;
		  currTriples++;
      cardsMoveUp();

    }else{
      currTriples = 0;
    }
  }
  
  /// <summary>
  /// Same cycle as togglePairs, marking five cards per straight.
  /// </summary>
  public void toggleStraights()
  {
    resetCardsMoveUp();
    if (currStraight < _playerHand.cardsStraight.Count) {
      _playerHand.cardsStraight[currStraight].cards[0].isMarked = true;
      _playerHand.cardsStraight[currStraight].cards[1].isMarked = true;
      _playerHand.cardsStraight[currStraight].cards[2].isMarked = true;
      _playerHand.cardsStraight[currStraight].cards[3].isMarked = true;
      _playerHand.cardsStraight[currStraight].cards[4].isMarked = true;

		  currStraight++;
      cardsMoveUp();

    }else{
      currStraight = 0;
    }
  }
  
  public void toggleFlushes()
  {
    resetCardsMoveUp();
    if (currFlush < _playerHand.cardsFlush.Count) {
      _playerHand.cardsFlush[currFlush].cards[0].isMarked = true;
      _playerHand.cardsFlush[currFlush].cards[1].isMarked = true;
      _playerHand.cardsFlush[currFlush].cards[2].isMarked = true;
      _playerHand.cardsFlush[currFlush].cards[3].isMarked = true;
      _playerHand.cardsFlush[currFlush].cards[4].isMarked = true;

		  currFlush++;
      cardsMoveUp();

    }else{
      currFlush = 0;
    }
  }
  
  public void toggleFullHouse()
  {
    resetCardsMoveUp();
    if (currFullHouse < _playerHand.cardsFullHouse.Count) {
      _playerHand.cardsFullHouse[currFullHouse].cards[0].isMarked = true;
      _playerHand.cardsFullHouse[currFullHouse].cards[1].isMarked = true;
      _playerHand.cardsFullHouse[currFullHouse].cards[2].isMarked = true;
      _playerHand.cardsFullHouse[currFullHouse].cards[3].isMarked = true;
      _playerHand.cardsFullHouse[currFullHouse].cards[4].isMarked = true;

		  currFullHouse++;
      cardsMoveUp();

    }else{
      currFullHouse = 0;
    }
  }
  /// <summary>
  /// Same cycle, marking five cards of each entry in cardsFourOfAKind.
  /// </summary>
  public void toggleFourOfAKind()
  {
    resetCardsMoveUp();
    if (currFourOfAKind < _playerHand.cardsFourOfAKind.Count) {
      _playerHand.cardsFourOfAKind[currFourOfAKind].cards[0].isMarked = true;
      _playerHand.cardsFourOfAKind[currFourOfAKind].cards[1].isMarked = true;
      _playerHand.cardsFourOfAKind[currFourOfAKind].cards[2].isMarked = true;
      _playerHand.cardsFourOfAKind[currFourOfAKind].cards[3].isMarked = true;
      _playerHand.cardsFourOfAKind[currFourOfAKind].cards[4].isMarked = true;

		  currFourOfAKind++;
      cardsMoveUp();

    }else{
      currFourOfAKind = 0;
    }
  }

  public void toggleStraightFlush()
  {
	resetCardsMoveUp();
	if (currStraightFlush < _playerHand.cardsStraightFlush.Count) {
	  _playerHand.cardsStraightFlush[currStraightFlush].cards[0].isMarked = true;
	  _playerHand.cardsStraightFlush[currStraightFlush].cards[1].isMarked = true;
	  _playerHand.cardsStraightFlush[currStraightFlush].cards[2].isMarked = true;
	  _playerHand.cardsStraightFlush[currStraightFlush].cards[3].isMarked = true;
	  _playerHand.cardsStraightFlush[currStraightFlush].cards[4].isMarked = true;

		  currStraightFlush++;
	  cardsMoveUp();
	}else{
	  	currStraightFlush = 0;
	}
  }

  
  /// <summary>
  /// The order of checks matters. On the first play the raised cards must pass the hand's
  /// smallest-card check. A round starter may lead 1, 2, 3 or 5 cards: any single is accepted, and
  /// larger counts must form a set the hand recognises. Anyone else must beat the middle pile's
  /// hand with _cardsUp cards.
  /// </summary>
  private bool checkCardsBeforeThrow()
  {    
    if (firstPlay && !_playerHand.checkCardsMoveUpIsThereSmallest()){
      return false;
    }
    else if (cardStarter)
    {    

      if (_cardsUp!=1 && _cardsUp!=2 && _cardsUp!=3 && _cardsUp!=5 ){
        return false;
      }
      else if (_cardsUp==1){
        return true;
      }
      else{
        return _playerHand.checkInCardsSets(_cardsUp);
      }
    }
    else
    {
      return _playerHand.comparePlayedHandIsBigger(_cardsUp, middlePlayer._playerHand);
    }
    
    
  }
  
  /// <summary>
  /// Signals an automatic pass only when checkForAvailability returns -1 for the middle pile's card
  /// count and hand.
  /// </summary>
  public bool checkForAutoPass()
  {
    int check = _playerHand.checkForAvailability(middlePlayer._playerHand.getNumCards(),middlePlayer.getHand());
		if (check != -1)
    {
      return false;
    }
    else
    {
      return true;
    }
  }
  
  public int checkAvailability() 
  {
    return _playerHand.checkForAvailability(middlePlayer._playerHand.getNumCards(), middlePlayer.getHand());
  }
	
  /// <summary>
  /// Raises every marked card and counts it. It does not check isMoveUp, so the toggle methods call
  /// resetCardsMoveUp first, which also clears the marks.
  /// </summary>
  private void cardsMoveUp()
  {
    int numCards = _playerHand.getNumCards();
    for (int i = 0; i < numCards; i++)
    {
      if (_playerHand.cards[i].isMarked)
      { 
        Vector3 pos = _playerHand.cards[i].cardFront.transform.localPosition;
        pos.y = pos.y + 10;
        _playerHand.cards[i].cardFront.transform.localPosition = pos;
        _cardsUp++;
        _playerHand.cards[i].isMoveUp = true;
      }
      
    }
  }
	
	
  private void cardsMoveUpRemain()
  {
    int numCards = _playerHand.getNumCards();
    for (int i = 0; i < numCards; i++)
    {
      if (_playerHand.cards[i].isMoveUp)
      { 
        Vector3 pos = _playerHand.cards[i].cardFront.transform.localPosition;
        pos.y = pos.y + 10;
        _playerHand.cards[i].cardFront.transform.localPosition = pos;
      }
      
    }
  }
	
	 /// <summary>
	 /// Lowers every raised card, decrementing _cardsUp once per card and clearing both flags; when
	 /// the counts were in step, _cardsUp ends at 0.
	 /// </summary>
	 private void resetCardsMoveUp()
	 {
	   int numCards = _playerHand.getNumCards();
	   for (int i = 0; i < numCards; i++)
	   {
	     if (_playerHand.cards[i].isMoveUp)
	     { 
	        Vector3 pos = _playerHand.cards[i].cardFront.transform.localPosition;
	        pos.y = pos.y - 10;
	        _playerHand.cards[i].cardFront.transform.localPosition = pos;
	        _cardsUp--;
	        _playerHand.cards[i].isMoveUp = false;		
					_playerHand.cards[i].isMarked = false;			
			 }      
	   }
	 }
	
	 private void resetCardsHints()
	 {
	   currPair = 0;
	   currTriples = 0;
	   currStraight = 0;
	   currFlush =0;
	   currFullHouse =0;
	   currFourOfAKind= 0;
	   currStraightFlush = 0;
	 }
	
	 /// <summary>
	 /// Clears the flags only; card positions and _cardsUp are left unchanged.
	 /// </summary>
	 private void resetCardsValues()
	 {
	   int numCards = _playerHand.getNumCards();
	   for (int i = 0; i < numCards; i++)
	   { 
	     _playerHand.cards[i].isMoveUp = false;		
			_playerHand.cards[i].isMarked = false;			            
	   }
	 }
	
	/// <summary>
	/// Relies on every card carrying a GestureCardObject, and addCard leaves that component only on
	/// human-seat cards.
	/// </summary>
	public void sendPressDownOnCards(bool press)
  {
		int numCards = _playerHand.getNumCards();
		for (int i = 0; i < numCards; i++)
	  { 
			GestureCardObject go = _playerHand.cards[i].cardFront.GetComponent<GestureCardObject>();
      go.pressStart = press;
	  }	 
  }
	public void resetPressDownOnCards(bool press)
  {
		int numCards = _playerHand.getNumCards();
		for (int i = 0; i < numCards; i++)
	  { 
			GestureCardObject go = _playerHand.cards[i].cardFront.GetComponent<GestureCardObject>();
      go.pressStart = press;
			go.touchOn = press;
			_playerHand.cards[i].cardFront.transform.GetChild(0).GetComponentInChildren<UISprite>().color = new Color(1,1,1,1);
	  }	 
  }
	
	
	/// <summary>
	/// Applies a gesture selection. Each marked card flips between raised and lowered, with
	/// _cardsUp updated to match, and its mark is cleared. Every card's tint and touch state are
	/// then reset. Does nothing on an AI seat.
	/// </summary>
	public void moveUpHighlightedCards()
  {
		if(!isAI)
		{
			int numCards = _playerHand.getNumCards();
			for (int i = 0; i < numCards; i++)
	    {
	      if (_playerHand.cards[i].isMarked)
	      { 
	         //check the card is marked up or not
	        if(_playerHand.cards[i].isMoveUp == false)
	        {
	          Vector3 pos = _playerHand.cards[i].cardFront.transform.localPosition;
	          pos.y = pos.y + 10;
	          _playerHand.cards[i].cardFront.transform.localPosition = pos;
	          _cardsUp++;
	          _playerHand.cards[i].isMoveUp = true;
	        }
	        else
	        {
	          Vector3 pos2 = _playerHand.cards[i].cardFront.transform.localPosition;
	          pos2.y = pos2.y - 10;
	          _playerHand.cards[i].cardFront.transform.localPosition = pos2;
	          _cardsUp--;
	          _playerHand.cards[i].isMoveUp  = false;
	        }
					_playerHand.cards[i].isMarked = false;			
				}
				
				_playerHand.cards[i].cardFront.transform.GetChild(0).GetComponentInChildren<UISprite>().color = new Color(1,1,1,1);
				GestureCardObject go = _playerHand.cards[i].cardFront.GetComponent<GestureCardObject>();
				go.touchOn = false;
				go.pressStart = false;
			}
		}
  }
  
  /// <summary>
  /// Target of the message that bindButton sets up. A click toggles the card's raised state by 10
  /// units and restarts hint cycling, so the next hint press begins at the first combination.
  /// </summary>
  void cardButtonClickHandler(GameObject card)
  { 
		if(!isAI)
		{
	    PokerCardAttached obj = card.GetComponent<PokerCardAttached>();
	    if (obj.cardAttached.isMoveUp == false)
	    {
	      Vector3 pos = card.transform.localPosition;
	      pos.y = pos.y + 10;
	      card.transform.localPosition = pos;
	      _cardsUp++;
	      obj.cardAttached.isMoveUp = true;
	    }
	    else
	    {
	      Vector3 pos = card.transform.localPosition;
	      pos.y = pos.y - 10;
	      card.transform.localPosition = pos;
	      _cardsUp--;
	      obj.cardAttached.isMoveUp = false;
	    }
	    resetCardsHints();
		}
  }

  /// <summary>
  /// Reuses an existing UIButtonMessage so repeated binding does not stack components; messages go
  /// to _parent under methodName.
  /// </summary>
  private void bindButton(UIButton button, string methodName)
  {
    UIButtonMessage btn = button.gameObject.GetComponent<UIButtonMessage>();
    if (null == btn )
    {
      btn = button.gameObject.AddComponent<UIButtonMessage>();
    }
    btn.target = _parent;
    btn.functionName = methodName;
    button.isEnabled = true;
  }

	/// <summary>
	/// The count is read on every pass, so only the hand's live cards are flipped and relabelled.
	/// </summary>
	public void flipAllCards(bool flipped){
		for (int i = 0; i < _playerHand.getNumCards(); i++) {
			_playerHand.cards[i].flipped = flipped;
		  _playerHand.cards[i].renderLabels();
		}
	}
}
