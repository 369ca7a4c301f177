/*
 * Runs one table of a four-seat Big Two card game as a Unity component. Three computer seats
 * (indices 0 to 2) and the player's seat (index 3) each get 13 cards from a fresh deck and play in
 * turn, and the first seat to empty its hand wins. A state machine keyed by strings drives the
 * hand: processState and setState invoke the method named by the current state. Update polls that
 * state every frame to schedule AI moves, react to the player's throws and run the frame-counted
 * display timers. Betting is per card: the chosen stake times 13 is the total checked and charged
 * at the deal, and the stake is picked from a ladder of setpoints built from default values and
 * fractions of the player's credits. NotificationCenter posts registered in Awake refresh labels,
 * buttons and popups, and OnDataReady starts the first hand once player data exists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using pririto.storage.utils;

public class GameController : MonoBehaviour {

    public TickerLabel      creditsLabel;
    public UILabel          couponCreditsLabel;
    public UILabel          keysLabel;
    public UILabel          levelLabel;
    public UILabel          currentXpLabel;
    public UILabel          neededXpLabel;
    public UISlider         xpSlider;
    public UILabel          supportIdLabel;
    public UILabel          currentBetLabel;
    public UISprite         currentBetSprite;
    public UIButton         bonusCollectButton;
    public UIButton         betAllButton;
    public UIButton         betAllPopUpButton;
    public GameObject       betAllLock;
    public UIButton         doubleBetButton;
    public UIButton         dealButton;
    public GameObject       adjustBetParent;
    public UIButton         betFlyoutButton;
    public UIButton[]       betButtons;
    public GameObject[]     cardBacks;
    public GameObject[]     cardFronts;
    public GameObject[]     cardBackgrounds;
    public Level5GiftTeaser giftTeaser;
    public GameObject       feedbackOverlayGift;
    public UILabel          giftLabel;
    public SoundManager     sound;
    /// <summary>
    /// The TIMER_ values read in Update are counted down by 0.01 per frame, not by elapsed time, so
    /// 0.5 lasts 50 Update calls and 2.1 lasts 210. TIMER_CARDS_DISPLAY also serves as the Invoke
    /// delay, in seconds, before each scheduled move.
    /// </summary>
    private const float     TIMER_INVALID_THROW = 0.5f;
    private const float     TIMER_CARDS_DISPLAY = 1.5f;
    private const float     TIMER_WINNER_DISPLAY = 2.1f;
    private const float     TIMER_SPECIAL_CARDS_DISPLAY = 0.85f;
    /// <summary>
    /// When false, checkForInstantWinToEnd returns false at once: deals are never redrawn for an AI
    /// instant win, and no seat wins on its dealt hand.
    /// </summary>
    public bool             instantWin = true;
    /// <summary>
    /// Passed as the third argument of addCard for each AI card in dealCards; the player's own
    /// cards always get false there.
    /// </summary>
    public bool             showAICards = true;
    /// <summary>
    /// When false, setCardsButtonsVisibility and enableCardsButton override their argument, so the
    /// seven combination hint buttons stay hidden and disabled.
    /// </summary>
    public bool             showCardsHint = true;

    // 2016-04-08 Big2 ADJUSTMENTS
    // 2016-04-08 Sort Button
    public UILabel          cardsToHoldLabel;
    public UIButton[]       cardDealButtons;

    public UISprite             eggIndicator;
    public GameObject           eggToolTip;
    public GeneralPurchaseWindow storePurchaseWindow;
    public BribeWindow          bribeWindow;
    public UILabel              bribeWindowLabel;
    public UISprite             bribeWindowSprite;
    public GameObject           freeEggPopup;
    public GameObject           welcomeScreen;
    public UILabel              progressiveJackpotLabel;
    public NewCouponWindow      newCouponWindow;
    public UILeaderboard        uiLeaderboard;
    public UICalendarBlock[]    happyHourCalendars;
    public UILabel              currentHappyHourLabel;
    public GameObject           buttonShine;
    public UILabel              couponCounter;
    public UIButton             noAds;
    public UIButton             buyMore;

    /// <summary>
    /// The player's own seat, which is index PLAYER_TURN_NUM in turn order. setFreshHand fetches it
    /// from playerHandParent, and generateNewCards fetches it again on each redeal.
    /// </summary>
    private PlayerAI        gamePlayer;
    /// <summary>
    /// The computer seats. An index here is also the value of turn when that seat moves, and the
    /// index of its pass label, card-count label and profile label.
    /// </summary>
    private PlayerAI[]      gamePlayerAIs = new PlayerAI[NUMBER_OF_AI];
    public GameObject       playerHandParent;
    /// <summary>
    /// When true, makeMove plays the player's seat on the same delayed schedule as the AIs, and the
    /// hint buttons are disabled on its turns.
    /// </summary>
    public bool             playerIsAI;
    public GameObject       playerAI1HandParent; 
    public GameObject       playerAI2HandParent; 
    public GameObject       playerAI3HandParent;
    /// <summary>
    /// Whose move is next: 0 to 2 for an AI, 3 for the player. A move that empties a hand leaves
    /// turn unchanged, so displayTheWinner can still tell whether the player made the last throw.
    /// </summary>
    private int             turn;
    private const int       PLAYER_TURN_NUM = 3;
    private const int       NUMBER_OF_AI = 3;
    /// <summary>
    /// Counts passes since cards were last played. Any successful move resets it to 0, and
    /// checkGameStarter frees the next seat to lead once it reaches 3.
    /// </summary>
    private int             turnPassed;
    /// <summary>
    /// Latch that lets Update schedule only one delayed move per turn. AIMove clears it when it
    /// finishes, and so does the automated branch of playerMove.
    /// </summary>
    private bool            turnInProgress;
    private const float     TIMER_WAIT_TIME = 9f;
    private bool            isAIInstantWin;
    public UIButton         playButton;
    public UIButton         sortButton;
    public UIButton         pairsButton;
    public UIButton         triplesButton;
    public UIButton         straightButton;
    public UIButton         flushButton;
    public UIButton         fullHouseButton;
    public UIButton         fourOfAKindButton;
    public UIButton         straightFlushButton;
    public UIButton         cardsDownButton;
    public UISprite[]       cardsButtonBgOffSprites;
    public UILabel[]        passLabels;
    public UIButton         passButton;
    public UILabel[]        noOfCardsLeftLabels;
    public UISprite[]       noOfCardsLeftBG;
    public UILabel          invalidThrowLabel;
    /// <summary>
    /// Shared frame countdown. In PlayerTurn it times the invalid-throw label; in DisplayTheCards
    /// and DisplayTheWinner it times those phases. Whatever moves into a state sets it first.
    /// </summary>
    private float           timer;
    public UILabel[]        typesOfAILabels;

    // 2016-04-08 Audio
    public AudioClip       cardThrowSound;
    public AudioClip       specialCardsSound;
    public AudioClip       playerWinFireworks;


    // 2016-04-10 Last Card
    private const float     TIMER_LAST_CARD = 0.7f;
    private bool            waitAnimation;
    /// <summary>
    /// Frames left on the LAST_CARD label of the seat in lastCardPlayer. Update hides that label
    /// when the countdown runs out, as long as lastCardFound is set.
    /// </summary>
    private float           timerLastCard;
    private int             lastCardPlayer;
    private bool            lastCardFound;


    // 2016-04-10 Score Screen
    public GameObject       scoresPanel;
    private ScoreScreen     scoreScreen;
    public GameObject       playerWinnerEffect;


    // 2016-04-10 Special Cards
    public UILabel          specialCardsLabel;
    public UISprite         specialCardsDarkenBgSprite;
    public UISprite         specialCardsRaySprite;
    public UISprite         specialCardsSprite;
    /// <summary>
    /// Frames left on the special-cards banner. Update hides the banner when this reaches 0, but
    /// only during PlayerTurn or WaitForTurn.
    /// </summary>
    private float           timerSpecial;


    // 2016-04-10 Cheat hand
    public static int       PLAYER_CHEAT_HAND = 0;


    // 2016-03 testing
    public UILabel          creditsRequiredLabel;


    /// <summary>
    /// Total stake for a hand, always 13 times currentBet. setCurrentBet is the only place that
    /// assigns it, and the deal compares it with the player's credits.
    /// </summary>
    private decimal         totalCreditsRequired;
    /// <summary>
    /// Null until startGame runs from the first OnDataReady. Update, DoEnableButtonCheck,
    /// DoRenderLabels and OnApplicationQuit check for null before reading currentState.
    /// </summary>
    private StateMachine    state;
    private float           timerWait = TIMER_WAIT_TIME;
    private Player          player;
    private PokerDeck       deck;
    /// <summary>
    /// Stake per card. setCurrentBet never stores less than MIN_BET, so the smallest total is 5 ×
    /// 13 = 65.
    /// </summary>
    private decimal         currentBet = MIN_BET;

    // Notif Data
    private string          bribeType;
    private int             bribeAmount;
    private decimal         expGained;

    // Constants
    private const decimal   MIN_BET = 5;
    /// <summary>
    /// The number of cards dealt to each seat, and also the multiplier from a per-card stake to the
    /// total charged.
    /// </summary>
    const int               NO_OF_CARDS = 13;
    private const float     DEAL_DELAY = 0.5f;
    private const float     ADDITIONAL_DEAL_DELAY = 0.5f;
    private const float     TIMER_WELCOME = 6.5f;
    private const string    FIRST_TIME_OUT_OF_CREDITS_FREE_EGG = "first_time_out_of_credits_free_egg";

    /// <summary>
    /// Hides the loading dialog and runs the first shine check. Shine reads App.Player directly
    /// because the player field is only assigned in OnDataReady.
    /// </summary>
    void Start() {
        LoadingDialogPlugin.hide();
        Shine();
    }

    void Update() {
        ProgressiveJackpot.Update();
        LeaderboardLogic.Update();

        // Pressing space jumps to the SetFreshHand state from any state, which starts a new deal.
        if (Input.GetKeyDown("space")) {
            setState(StateMachine.SetFreshHand);
        }

        // 2016-04-08 Big2 Adjustments
        if (state != null) {
            // During AI turns, the AI whose turn it is loses its old pass label and starts to
            // glow. Its move runs TIMER_CARDS_DISPLAY seconds later through AIMove, and
            // turnInProgress stops later frames from scheduling it again.
            if (state.currentState == StateMachine.WaitForTurn) {
                if (!turnInProgress) {
                    setPassVisibility(false, turn);
                    gamePlayerAIs[turn].playAnimation(PlayerAI.AIAnimationState.GLOW);
                    turnInProgress = true;
                    Invoke("AIMove", TIMER_CARDS_DISPLAY);
                }
            } else if (state.currentState == StateMachine.PlayerTurn) {
                if (!(playerIsAI)) {
                    // A human player's throw can also come from the cards themselves. When the
                    // seat sets flickCards, the move is made here and the flag is cleared so the
                    // throw fires once.
                    if (gamePlayer.flickCards) {
                        playerMove();
                        gamePlayer.flickCards = false;
                    }
                    // The invalid-throw label stays while the countdown set by a rejected move
                    // runs (TIMER_INVALID_THROW, 50 frames), and it is hidden once the countdown
                    // passes 0.
                    if (timer > 0) {
                        timer = timer - 0.01f;
                    } else {
                        setInvalidThrowVisibility(false);
                    }
                } else {
                    // An automated player seat is scheduled like an AI, with one delayed
                    // playerMove per turn.
                    if (!(turnInProgress)) {
                        turnInProgress = true;
                        Invoke("playerMove", TIMER_CARDS_DISPLAY);
                    }
                }
            } else if (state.currentState == StateMachine.DisplayTheCards) {
                // The timer was set to TIMER_CARDS_DISPLAY when the hand ended. When it runs out,
                // it is reloaded with TIMER_WINNER_DISPLAY for the next phase before the state
                // advances.
                if (timer > 0) {
                    timer = timer - 0.01f;
                } else {
                    timer = TIMER_WINNER_DISPLAY;
                    processState(true, 0f);
                }
            } else if (state.currentState == StateMachine.DisplayTheWinner) {
                // When the winner countdown ends, the state machine advances with no delay.
                if (timer > 0) {
                    timer = timer - 0.01f;
                } else {
                    processState(true, 0f);
                }
            }

            // This runs whatever the state is. The LAST_CARD label set by checkLastCard is hidden
            // when its countdown ends, and setPassVisibility also puts the label back to its PASS
            // text and width.
            if (lastCardFound) {
                if (timerLastCard > 0) {
                    timerLastCard = timerLastCard - 0.01f;
                } else {
                    setPassVisibility(false, lastCardPlayer);
                    lastCardFound = false;
                }
            }

            // The banner only times out during turns. A banner shown by an instant win therefore
            // stays up through DisplayTheCards until displayTheWinner hides it.
            if (state.currentState == StateMachine.PlayerTurn || state.currentState == StateMachine.WaitForTurn) {
                if (timerSpecial > 0) {
                    timerSpecial = timerSpecial - 0.01f;
                } else {
                    setSpecialCardsVisibility(false, SpecialCardsType.BIG2);
                }
            }
        }
    }




    /// <summary>
    /// Each registered name matches a method of this class with the same name.
    /// </summary>
    void Awake() {
        NotificationCenter.DefaultCenter.AddObserver (this, "OnDataReady");
        NotificationCenter.DefaultCenter.AddObserver (this, "OnCollectBonus");
        NotificationCenter.DefaultCenter.AddObserver (this, "DoEnableButtonCheck");
        NotificationCenter.DefaultCenter.AddObserver (this, "DoRenderLabels");
        NotificationCenter.DefaultCenter.AddObserver (this, "DoRenderEggIndicator");
        NotificationCenter.DefaultCenter.AddObserver (this, "OpenStore");
        NotificationCenter.DefaultCenter.AddObserver (this, "OnPlayerDataUpdate");
        NotificationCenter.DefaultCenter.AddObserver (this, "OnPlayerBribed");
        NotificationCenter.DefaultCenter.AddObserver (this, "OnLeaderboardWin");
        NotificationCenter.DefaultCenter.AddObserver (this, "CheatXP");
        NotificationCenter.DefaultCenter.AddObserver (this, "UpdatePlayerStats");
    }

    /// <summary>
    /// Runs once player data is available and may run again later. Only the first call starts a
    /// game; later calls just recheck the deal button. calcBetAmounts must come before
    /// setInitialBet, which reads the setpoints it builds.
    /// </summary>
    void OnDataReady() {
        player = App.Player;
        Economy.setLevel(player.level);
        calcBetAmounts();
        setInitialBet();
        renderLabels();
        creditsLabel.skip();

        couponCreditsLabel.text = player.credits.ToString ();
        supportIdLabel.text = player.support;
        renderEggIndicator();

        BribeCycle.DataReady ();
        ProgressiveJackpot.DataReady(progressiveJackpotLabel);
        // Delayed one-off calls: the award shine recheck after 25 seconds, the news flash after
        // 4.2, and hiding the welcome screen after TIMER_WELCOME, 6.5 seconds.
        Invoke("Shine", 25);
        Invoke("OnNewsFlash", 4.2f);
        giftLabel.text = string.Format (Localization.Localize("earn_gift"), 5);
        Invoke("welcomeOff", TIMER_WELCOME);
        LeaderboardLogic.DataReady ();


        KnobUIManager.DataReady();

        if (state == null) {
            startGame();
        } else {
            DoEnableButtonCheck ();
        }
        // Free credits are tallied per calendar day. Total_Free_Credits accumulates
        // (levelUpWindowContinueButton adds to it), and on the first launch of a new day the
        // previous tally is reported and reset. Days are compared as short-date strings.
        if (PlayerPrefs.GetString ("Date_Free_Credits", "none") != "none") {
            if (PlayerPrefs.GetString ("Date_Free_Credits", "none") != System.DateTime.Today.Date.ToString ("d")) {
                App.Tracker.track(Events.FREE_CREDITS_COLLECTED, "FreeCredits",
                    PlayerPrefs.GetInt ("Total_Free_Credits", 0));
                PlayerPrefs.SetInt ("Total_Free_Credits", 0);
                PlayerPrefs.SetString ("Date_Free_Credits", System.DateTime.Today.Date.ToString ("d"));
            }
        } else {
            // The first launch only records today's date, so nothing is reported.
            PlayerPrefs.SetString ("Date_Free_Credits", System.DateTime.Today.Date.ToString ("d"));
        }
    }

    void OnNewsFlash() {
        NewsFlash.DataReady();
    }

    void OnPlayerDataUpdate() {
        supportIdLabel.text = player.support;
    }

    private void startGame() {
        state = new StateMachine ();
        processState(false, 0f);
    }

    /// <summary>
    /// Collecting a bonus changes credits, so the labels and setpoints are rebuilt, and the deal
    /// button is re-enabled if a bet is awaited.
    /// </summary>
    void OnCollectBonus(Notification note = null) {
        DoRenderLabels();
        DoEnableButtonCheck ();
    }

    /// <summary>
    /// This acts only in AwaitingBet, so a post that arrives during a hand cannot re-enable
    /// dealing.
    /// </summary>
    void DoEnableButtonCheck() {
        if (state != null && state.currentState == StateMachine.AwaitingBet) {
            enableDealButton (true);
        }
    }

    // The coin stacks' first coin reached the credits label.
    void FirstCoinHasReachedDestination() {
        DoRenderLabels();
    }

    // Posted when a reward or a popup changed the player's credits or keys: the labels render on
    // the next frame. The post that a render makes itself (the HUD's deductions reset) needs none.
    private bool rendering;
    void UpdatePlayerStats() {
        if (!rendering) Invoke("DoRenderLabels", 0f);
    }

    /// <summary>
    /// The labels are drawn, then the setpoint ladder is rebuilt from current credits. Outside a
    /// hand, setUpdatedBet then reapplies the stake at betNum, which draws the labels a second time
    /// with the new total.
    /// </summary>
    public void DoRenderLabels() {
        renderLabels();
        calcBetAmounts();
        // A hand in play keeps the stake it was charged.
        if (state == null || state.currentState == StateMachine.AwaitingBet) {
            setUpdatedBet();
        }
    }

    public void noAdsCheck() {
        // PlayerPrefs.GetInt returns 0 when player_no_ads is unset, so only a stored 2 swaps the
        // noAds button for buyMore.
        if (PlayerPrefs.GetInt ("player_no_ads") == 2) {
            NGUITools.SetActive(noAds.gameObject, false);
            NGUITools.SetActive(buyMore.gameObject, true);
        } else {
            NGUITools.SetActive(noAds.gameObject, true);
            NGUITools.SetActive(buyMore.gameObject, false);
        }
    }

    void DoRenderEggIndicator() {
        DoRenderLabels ();
        DoEnableButtonCheck ();
        renderEggIndicator();
    }

    private void NotEnoughCreditsStore(Notification note = null)
    {
        storePurchaseWindow.context = GeneralPurchaseWindow.CALLER_CONTEXT.OutOfCredits;
        // The flow shows a buyer the store or a coupon, and anyone a coupon held: the store opens
        // here only for a player who never bought and holds none.
        if (player.MaxItemPurchased == " " && CouponsHandler.Instance.GetBestCoupon() == null) {
            OpenStore(note);
        }
        // JustOOC is set and the out-of-credits flow is shown in every case, after the store if
        // the store opened.
        player.JustOOC = true;
        OOCFlow.Show();
    }

    /// <summary>
    /// Opens the credits tab of the purchase window and closes the free egg popup. A non-empty
    /// TabMessage string in the note is then sent to the window through SendMessage, so it has to
    /// name a method on that window's object.
    /// </summary>
    private void OpenStore(Notification note = null)
    {
        storePurchaseWindow.ShowBuyWindow(GeneralPurchaseWindow.StoreCategoryNames.Credits.ToString());

        App.Tracker.track(Events.STORE_OPENED, "StoreOpen");
        freeEggPopup.SetActive(false);

        // Without a note, or without data in it, the window stays on the credits tab opened above.
        if ((note != null) && (note.data != null))
        {
            string tabMsg = note.data["TabMessage"] as string;
            if ((tabMsg != null) && (tabMsg != string.Empty)) //safety
            {
                storePurchaseWindow.SendMessage(tabMsg);
            }
        }
    }

    /// <summary>
    /// Reads PrizeAmount and PrizeType from the note's data, so the note must carry both. A
    /// PrizeType other than keys, eggs or credits closes the bribe window instead of showing it.
    /// </summary>
    void OnPlayerBribed(Notification note = null) {
        DoEnableButtonCheck();
        bribeWindowLabel.text = "+" + note.data["PrizeAmount"].ToString();
        if (note.data["PrizeType"].ToString () == "keys") {
            bribeWindow.OnKeyBribe(null);
            bribeWindowSprite.spriteName = "bribesKeys";
            bribeWindowSprite.MakePixelPerfect();
        } else if (note.data["PrizeType"].ToString() == "eggs") {
            bribeWindow.OnEggBribe(null);
            bribeWindowSprite.spriteName = "bribeEggs";
            bribeWindowSprite.MakePixelPerfect();
        } else if (note.data["PrizeType"].ToString() == "credits") {
            bribeWindow.OnCreditBribe(null);
            bribeWindowSprite.spriteName = "bribesCoins";
            bribeWindowSprite.MakePixelPerfect();
        } else {
            bribeWindow.closeEffects();
            NGUITools.SetActive(bribeWindow.gameObject, false);
        }
    }

    /// <summary>
    /// The unboxing casts need UserRank and UserCredits stored as int; a boxed long or any other
    /// numeric type throws InvalidCastException.
    /// </summary>
    void OnLeaderboardWin(Notification note = null) {
        Debug.Log ("OnLeaderboardWin FIRED!");
        var leaderName = (string)note.data["LeaderboardName"];
        var leaderRank = (int)note.data["UserRank"];
        var leaderCredits = (int)note.data["UserCredits"];
        uiLeaderboard.showWinner (leaderName, leaderRank, leaderCredits);
    }

    /// <summary>
    /// Routes the button's click to methodName on this object through NGUI's UIButtonMessage. An
    /// existing component is reused, so binding again replaces the target rather than adding a
    /// second one. The button is enabled as well.
    /// </summary>
    private void bindButton(UIButton button, string methodName) {
        var message = button.gameObject.GetComponent<UIButtonMessage>();
        if (message == null) {
            message = button.gameObject.AddComponent<UIButtonMessage> ();
        }
        message.target = gameObject;
        message.functionName = methodName;
        button.isEnabled = true;
    }

    private void disableDealButton() {
        dealButton.isEnabled = false;
    }

    /// <summary>
    /// Showing the deal button also rebinds it to dealButtonClickHandler; hiding it also disables
    /// it.
    /// </summary>
    private void enableDealButton(bool enable = true) {

        if (enable) {
            NGUITools.SetActive(dealButton.gameObject, true);
            dealButton.isEnabled = true;
            bindButton(dealButton, "dealButtonClickHandler");
        } else {
            NGUITools.SetActive(dealButton.gameObject, false);
            dealButton.isEnabled = false;
        }
    }

    // 2016-04-08 Play Button
    private void enablePlayButton(bool enable = true) {

        if (enable) {
            NGUITools.SetActive(playButton.gameObject, true);
            playButton.isEnabled = true;
            bindButton(playButton, "playButtonClickHandler");
        } else {
            NGUITools.SetActive(playButton.gameObject, false);
            playButton.isEnabled = false;
        }
    }

    private void disableBetButtons() {
        betAllButton.isEnabled = false;
        doubleBetButton.isEnabled = false;
    }

    /// <summary>
    /// betAll and doubleBet are hidden whichever value is passed; only the bet adjuster and the
    /// stake label and sprite follow visible.
    /// </summary>
    private void setBetButtonsVisibility(bool visible) {
        NGUITools.SetActive(betAllButton.gameObject, false);
        NGUITools.SetActive(doubleBetButton.gameObject, false);
        NGUITools.SetActive(adjustBetParent, visible);
        NGUITools.SetActive(currentBetLabel.gameObject, visible);
        NGUITools.SetActive(currentBetSprite.gameObject, visible);
    }

    // 2016-04-08 Show Cards to hold hint
    private void setHoldLabelVisibility(bool visible) {
        NGUITools.SetActive(cardsToHoldLabel.gameObject, visible);
        if (visible) {
            cardsToHoldLabel.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
            cardsToHoldLabel.gameObject.GetComponent<TweenAlpha>().Play(true);
        } else {
            cardsToHoldLabel.alpha = 0;
        }
    }

    private void enableHoldButtons() {
        foreach (GameObject card in cardFronts) {
            UIButton cardButton = card.GetComponent<UIButton>();
            bindButton(cardButton, "cardButtonClickHandler"); 
        }
    }

    private void betFlyoutButtonActualClickHandler() {
        this.betFlyoutButtonClickHandler(true);
    }

    private bool _betFlyoutOpen = false;
    /// <summary>
    /// The tween plays in the direction given by the flag's value before it flips, so successive
    /// clicks alternate between the tween's two directions.
    /// </summary>
    private void betFlyoutButtonClickHandler(bool userClick) {
        betButtons[0].transform.parent.GetComponent<TweenScale>().Play(_betFlyoutOpen);

        _betFlyoutOpen = !_betFlyoutOpen;
    }

    private void betButtonClickHandler(GameObject betButton) {
        if (state.currentState == StateMachine.AwaitingBet) {
            // The button holds a per-card amount, but setpoints are totals, so a button of 10 is
            // looked up as 130. If no setpoint equals it, IndexOf gives -1 and betNum falls back
            // to 0, while the stake still becomes the button's amount.
            int betAmount = betButton.GetComponentInChildren<GameObjectData>().intData;
            // The flyout's stakes are the first setpoints; the steps up and down go on from it.
            betNum = Math.Max(0, betSetpoints.IndexOf(betAmount * NO_OF_CARDS));
            setCurrentBet(betAmount);
        }

        //This triggers every time now, new tracking to record it's not "state" dependent. But the tracker itself checks to optimize
        App.Tracker.track(Events.GAMEPLAY_CHANGE_BET, "ChangedBetAmount", currentBet);
    }

    private void betAllButtonClickHandler() {
        if (state.currentState == StateMachine.AwaitingBet) {
            setCurrentBet((int)player.credits);
        }
    }

    private void doubleBetButtonClickHandler() {
        App.Tracker.track(Events.GAMEPLAY_DOUBLE_BET, "Amount", currentBet);
    }

    /// <summary>
    /// The stake is charged only when credits cover the full total; a bet of 10 needs 130 credits.
    /// The same total is also taken from the credits stored for each of the three AIs before the
    /// state advances.
    /// </summary>
    private void dealButtonClickHandler() {
        if (state.currentState == StateMachine.AwaitingBet) {
            if (player.credits < totalCreditsRequired) {
                App.Tracker.track(Events.GAMEPLAY_DEAL, "DealNotEnoughCredits");
                NotEnoughCreditsStore();
            } else {
                player.AddCredits(-totalCreditsRequired);
                player.Properties.creditsAI1 -= totalCreditsRequired;
                player.Properties.creditsAI2 -= totalCreditsRequired;
                player.Properties.creditsAI3 -= totalCreditsRequired;
                App.Tracker.track(Events.GAMEPLAY_DEAL, "DealedHand", currentBet);
                disableDealButton();
                disableBetButtons();
                bonusCollectButton.isEnabled = false;
                setBetButtonsVisibility(false); //this is done to prevent someone from pressing a button after pressing the deal
                processState(true);
            }
        }
    }

    // 2016-04-08 Handler for playButton - Calls playerMove
    private void playButtonClickHandler() {
        // Ignored outside PlayerTurn, so a click during AI turns does nothing.
        if (state.currentState == StateMachine.PlayerTurn) {
            playerMove();
        }
    }

    /// <summary>
    /// Opens the out-of-credits flow, but only while a bet is awaited.
    /// </summary>
    private void notEnoughButtonClickHandler() {
        if(state.currentState == StateMachine.AwaitingBet)
        {
            App.Tracker.track(Events.GAMEPLAY_DEAL, "DealNotEnoughCredits");
            NotEnoughCreditsStore();
        }
    }


    private void cardButtonClickHandler(GameObject card) {
        if(state.currentState == StateMachine.PlayerTurn)
        {
            int cardPos = int.Parse (card.name.Substring (card.name.Length - 1));
        }
    }

    /// <summary>
    /// Handles Decrease Bet button click
    /// </summary>
    private void decreaseBetButton()
    {
        // Steps one setpoint down, stopping at index 0. The per-card stake is the setpoint divided
        // by 13, so 130 gives 10.
        betNum--;
        if(betNum < 0)
        {
            betNum = 0;
        }

        setCurrentBet(betSetpoints[betNum] / NO_OF_CARDS);
    }

    /// <summary>
    /// Handles Increase Bet button click
    /// </summary>
    private void increaseBetButton()
    {
        // Steps one setpoint up, stopping at the last index of the current ladder.
        betNum++;
        if(betNum >= betSetpoints.Count)
        {
            betNum = betSetpoints.Count - 1;
        }  

        setCurrentBet(betSetpoints[betNum] / NO_OF_CARDS);
    }

    /// <summary>
    /// Fractions of the player's credits that extend the ladder past the default setpoints. The
    /// first fraction also sets the opening stake in setInitialBet.
    /// </summary>
    static decimal[]             BET_PERCENTAGES = {
        0.05M,
        0.15M,
        0.25M,
        0.5M,
        0.65M,
        0.75M,
        0.9M,
        1M
    };
    /// <summary>
    /// Totals per hand (13 × stake): the default list first, then values derived from credits.
    /// calcBetAmounts rebuilds it whenever labels are redrawn through DoRenderLabels, so its length
    /// shifts with the player's credits.
    /// </summary>
    private List<decimal>            betSetpoints = new List<decimal>();
    /// <summary>
    /// Index of the chosen setpoint. setUpdatedBet clamps it when a rebuild shortens the list.
    /// </summary>
    private int                      betNum;

    /// <summary>
    /// Initialize the bet numbers in form of percentages from player's credits
    /// </summary>
    private void calcBetAmounts() {
        // The list is rebuilt from scratch each time, so values derived from an earlier balance do
        // not linger.
        betSetpoints.Clear();

        //Add all default set points in the beginning of the list
        for (int x = 0; x < Economy.betListDefaultBigTwo.Length; x++) {
            betSetpoints.Add((decimal)Economy.betListDefaultBigTwo [x]);
        }

        //calculate bet amounts from credit percentages
        for (int i = 0; i < BET_PERCENTAGES.Length; i++) {
            // Each fraction is rounded down to a whole multiple of 13. With 1000 credits, 5% is
            // 50, and 50 / 13 truncates to 3, giving 39; 100% gives 76 × 13 = 988.
            int betAmount = (int)Math.Truncate(BET_PERCENTAGES[i] * player.credits / NO_OF_CARDS ) * NO_OF_CARDS;

            //Add bet amount if it is bigger than the largest default bet
            if (betAmount > Economy.betListDefaultBigTwo [Economy.betListDefaultBigTwo.Length - 1]) {
                betSetpoints.Add(betAmount);
            }
        }
    }

    /// <summary>
    /// Sets the initial bet from player's credits
    /// </summary>
    private void setInitialBet() {
        //calculate the first bet percentage from initial credits
        int amount = (int)Math.Truncate(BET_PERCENTAGES[0] * player.credits / NO_OF_CARDS) * NO_OF_CARDS;

        //find bet setpoint of just less than calculated amount
        for (int i = 0; i < betSetpoints.Count; i++) {

            // The opening stake is the setpoint just before the first one larger than 5% of
            // credits. With setpoints 65, 130, 260 and an amount of 200, 260 at index 2 is the
            // first larger, so betNum becomes 1 and the stake 130 / 13 = 10. If no setpoint
            // exceeds the amount, betNum keeps its previous value.
            if (amount < betSetpoints [i]) {
                betNum = i - 1 >= 0 ? i - 1 : 0;
                break;
            }
        }

        setCurrentBet(betSetpoints [betNum] / NO_OF_CARDS);
    }

    /// <summary>
    /// Load the bet list after collecting bonus
    /// </summary>
    private void setUpdatedBet()
    {
        // After a rebuild, the old index may point past a shorter list, so it is pulled back to
        // the last setpoint.
        betNum = betNum >= betSetpoints.Count ? betSetpoints.Count - 1 : betNum;
        setCurrentBet(betSetpoints [betNum] / NO_OF_CARDS);
    }

    private void renderLabels()
    {
        rendering = true;
        // The flag spans only this assignment. The HUD balance is credits less
        // PlayerStatsUIDeductibles.credits: 1000 credits with 65 in deductibles reads 935, while
        // couponCreditsLabel shows the full 1000.
        creditsLabel.text = (player.credits - decimal.ToInt32(PlayerStatsUIDeductibles.credits)).ToString();
        rendering = false;
        couponCreditsLabel.text = player.credits.ToString ();
        keysLabel.text = player.Properties.keys.ToString();
        currentBetLabel.text = totalCreditsRequired.ToString();
        creditsRequiredLabel.text = totalCreditsRequired.ToString ();
        renderExperience();
        updateCouponCounter();
        noAdsCheck();
    }

    void renderEggIndicator() {
        // Any egg whose stored time is before the current UTC time makes the indicator cracked and
        // ends the scan. Otherwise, holding eggs shows egg and holding none shows empty. Shine
        // reads this sprite name to decide on the award shine.
        if (player.Properties.Eggs.Count > 0) {
            foreach (KeyValuePair<int, DateTime> kvp in player.Properties.Eggs) {
                //Egg time has passed
                if (System.DateTime.Compare(System.DateTime.UtcNow, kvp.Value) > 0) {
                    eggIndicator.spriteName = "cracked";
                    return;
                }
            }

            eggIndicator.spriteName = "egg";
        } else {
            eggIndicator.spriteName = "empty";
        }
    }

    private void renderExperience()
    {
        levelLabel.text = player.level.ToString();
        // Experience is shown as a percentage of the level's requirement with two decimals, so 250
        // of 1000 reads 25.00%.
        float displayPercentage = (float)player.experience / Economy.xpNeeded * 100;
        currentXpLabel.text = (displayPercentage).ToString("F2") + "%";

        float value = (float)player.experience / Economy.xpNeeded;

        // The slider runs inverted, 1 minus the fraction, so 25% progress sets 0.75. Growing
        // progress lowers the value and animates over one second through xpSliderUpdateValue. A
        // drop in progress, as after a level-up, raises the value and snaps straight to it.
        value = 1 - value;
          
        //Animation here
        if(this.xpSlider.sliderValue>value)
        {
            //Allow animation for leveling
            Hashtable htableXP = new Hashtable();
            htableXP.Add("from", xpSlider.sliderValue);
            htableXP.Add("to", value);
            htableXP.Add("time", 1.0f);
            htableXP.Add("easetype", iTween.EaseType.easeInOutQuad);
            htableXP.Add("onupdate", "xpSliderUpdateValue");

            iTween.ValueTo(gameObject, htableXP);
        }
        else
        {
            //No animation
            this.xpSlider.sliderValue = value;
        }

    }
    /// <summary>
    /// Per-step callback named in the iTween hash; it copies the tweened value into the slider.
    /// </summary>
    void xpSliderUpdateValue(float val)
    {
        xpSlider.sliderValue = val;
    }





    private void renderCards()
    {
        for (int i = 1; i <= 5; i++) {
            renderCard (i, i);
        }
    }

    private void renderCard(int position, int delayMultiplier)
    {
        GameObject cardBack = cardBacks [(position - 1)];
        GameObject cardFront = cardFronts [(position - 1)];
        GameObject cardBackground = cardFronts [(position - 1)];
    }






    /// <summary>
    /// States are method names: the current state string is passed to Invoke, so each state
    /// constant must match a method of this class. Incrementing first makes the call run the next
    /// state's method after delay seconds.
    /// </summary>
    private void processState(bool incrementState = false, float delay = 0)
    {
        if(incrementState)
        {
            state.incrementState();
        }

        Invoke(state.currentState, delay);
    }





    /// <summary>
    /// Jumps to a named state outside the machine's order and runs its method with no delay. The
    /// turn logic uses this to move between PlayerTurn, WaitForTurn and DisplayTheCards.
    /// </summary>
    private void setState(string stateName) {
        state.currentState = stateName;
        Invoke(state.currentState, 0f);
    }

    /// <summary>
    /// Gets the four seats' PlayerAI components and a new deck, clears the table, and then advances
    /// to the next state at once.
    /// </summary>
    private void setFreshHand() {
        disableDealButton();
        deck = new PokerDeck();
        gamePlayer       = playerHandParent.GetComponent<PlayerAI>();
        gamePlayerAIs[0] = playerAI1HandParent.GetComponent<PlayerAI>();
        gamePlayerAIs[1] = playerAI2HandParent.GetComponent<PlayerAI>();
        gamePlayerAIs[2] = playerAI3HandParent.GetComponent<PlayerAI>();
        resetGame();
        scoreScreen      = scoresPanel.GetComponent<ScoreScreen>();
        processState(true, 0f);
    }

    /// <summary>
    /// Waits for the player: the deal button and bet controls stay up until dealButtonClickHandler
    /// charges the stake and advances the state.
    /// </summary>
    private void awaitingBet() {
        enableDealButton (true);
        setBetButtonsVisibility (true);
    }

    /// <summary>
    /// Credits were already deducted in dealButtonClickHandler, so this only redraws the labels and
    /// advances.
    /// </summary>
    private void chargeCredits() {
        DoRenderLabels ();
        processState(true);
    }

    private void generateNewCards() {
        enableDealButton (false);
        dealCards();
        // Passing true skips the player's check. While any AI is dealt an instant win, the whole
        // deal is redrawn with a new deck and reset seats, so with instantWin on no AI wins on its
        // dealt hand. isAIInstantWin is cleared before each redraw, so the loop ends on a deal
        // with no AI instant win.
        while(checkForInstantWinToEnd(true) && isAIInstantWin) {
            deck = new PokerDeck();
            gamePlayer       = playerHandParent.GetComponent<PlayerAI>();
            gamePlayerAIs[0] = playerAI1HandParent.GetComponent<PlayerAI>();
            gamePlayerAIs[1] = playerAI2HandParent.GetComponent<PlayerAI>();
            gamePlayerAIs[2] = playerAI3HandParent.GetComponent<PlayerAI>();
            resetGame();
            isAIInstantWin = false;
            dealCards();
        }
        processState(true, 1f);
    }

    private void firstCheck() {
        gamePlayer.flipAllCards(true);
        // The player's cards are turned face up before the instant-win check. If the player has an
        // instant win, the check has already jumped to DisplayTheCards and no starter is sought.
        // Otherwise the seat holding the smallest card leads: the player through the next state,
        // or an AI through WaitForTurn with turn set to its index.
        if (!checkForInstantWinToEnd(false)) {
            turn = checkForStart();
            if (turn == PLAYER_TURN_NUM) {
                processState(true);
            } else {
                setState(StateMachine.WaitForTurn);
            }
            setNoOfCardsLeftVisibility(true);
        }
        setCardsButtonsVisibility(true);
        enableCardsButton(true);
        setSortButtonVisibility(true);
        enableSortButton(true);
        setCardsDownButtonVisibility(true);
        enableCardsDownButton(true);
    }

    /// <summary>
    /// Clears flickCards so Update reacts only to a throw made during this turn.
    /// </summary>
    private void playerTurn() {
        gamePlayer.flickCards = false;
        setPassVisibility(false, PLAYER_TURN_NUM);
        gamePlayer.playerTurn = true;
        if (!(playerIsAI)) {
            // A seat that is not leading, and for which checkForAutoPass holds, passes
            // automatically. The turn goes to AI 0, and the pass counts toward the three that free
            // the next lead.
            if (!(gamePlayer.cardStarter) && gamePlayer.checkForAutoPass()){
                setPassVisibility(true, PLAYER_TURN_NUM);
                turnPassed++;
                setState(StateMachine.WaitForTurn);
                turn = 0;
            } else {
                timerWait = TIMER_WAIT_TIME;
                waitAnimation = false;
                // A leading seat cannot pass, so the pass button appears only when following. When
                // leading, the hint buttons are enabled again instead, if hints are on.
                if(!(gamePlayer.cardStarter)) {
                    setPassButtonVisibility(true);
                    enablePassButton(true);
                } else {
                    if (showCardsHint) {
                        enableCardsButton(true);
                    }
                }
                enablePlayButton(true);
            }
        } else {
            enableCardsButton(false);
        }
    }

    private void waitForTurn() {
        gamePlayer.playerTurn = false;
        setPassButtonVisibility(false);
        enablePassButton(false);
        enablePlayButton(false);
        setInvalidThrowVisibility(false);
        // All the player's turn controls are removed. A human keeps the hint buttons enabled
        // between turns; an automated seat has them disabled.
        if (!(playerIsAI)) {
            enableCardsButton(true);
        } else {
            enableCardsButton(false);
        }
    }

    /// <summary>
    /// End of the hand: the AIs' cards are turned up and every turn control and label is hidden.
    /// The player's seat is then marked as AI and off turn, and resetGame restores it at the next
    /// deal.
    /// </summary>
    private void displayTheCards() {
        gamePlayer.resetCards();
        toggleAICardsSides(true);
        setPassesVisibility(false);
        setPassButtonVisibility(false);
        enablePassButton(false);
        enablePlayButton(false);
        setInvalidThrowVisibility(false);
        setNoOfCardsLeftVisibility(false);
        setCardsButtonsVisibility(false);
        enableCardsButton(false);
        setSortButtonVisibility(false);
        enableSortButton(false);
        setCardsDownButtonVisibility(false);
        enableCardsDownButton(false);
        gamePlayer.playerTurn = false;
        gamePlayer.isAI = true;
    }

    private void displayTheWinner() {
        setSpecialCardsVisibility(false);
        // turn still holds the seat that emptied its hand, so the middle cards are cleared here
        // only when the player won; endOfRound clears them in every case.
        if (turn == PLAYER_TURN_NUM) {
            gamePlayer.removeOldMiddleCards();
        }
        setWinnerText();
    }

    private static int finishedGames = 0;
    private void endOfRound() {
        // finishedGames is static, so it counts hands across every instance for as long as the
        // process runs and is never reset by a new deal. The achievement fires on exactly the
        // tenth hand.
        finishedGames++;
        showAds();
        Debug.Log("NUMBER OF FINISHED GAMES: " + finishedGames);
        if (finishedGames == 10) {
            AchievementsManager.UnlockAchievement(AchievementsManager.BIG_TWO_PLAY_TEN_HANDS);
        }
        gamePlayer.removeOldMiddleCards();
        gameEndScore();
        bonusCollectButton.isEnabled = true;

        // A hand can win a key: the bet against the level's chance, doubled in the key happy hour.
        if (gamePlayer.getHand().determineKeyResult((int)currentBet, player.level) >= 0) {
            player.Properties.keys++;
            App.Tracker.track(Events.KEY_WIN, "Amount", 1);
        }
        // An awarded coupon is stored on the window and shown three seconds later, and the counter
        // is updated at once.
        Coupon coupon = CouponsHandler.Instance.AwardCoupon();
        if (coupon != null) {
            newCouponWindow.currentCoupon = coupon;
            updateCouponCounter();
            newCouponWindow.Invoke ("Show", 3f);
        }
        // After a loss leaves too few credits for the stake, the bet is reduced to what they
        // cover. Below the minimum stake, the bet drops to the minimum and the store opens.
        if (totalCreditsRequired > player.credits){
            ConsolationAward.GrantLowCreditAward();
            if (player.credits >= NO_OF_CARDS * MIN_BET) {
                // Example: after a loss leaves 400 credits against a stake of 50 (650 total), the
                // stake becomes 400 / 13 = 30.77, truncated to 30, for a total of 390.
                setCurrentBet(decimal.Truncate(player.credits / NO_OF_CARDS));
                // A later render sets the stake from betNum: step it down to one the credits cover.
                while (betNum > 0 && betSetpoints[betNum] > player.credits) betNum--;
            } else {
                setCurrentBet(MIN_BET);
                NotEnoughCreditsStore();
            }
        }
        // The end of a hand: an owed consolation award shows now.
        NotificationCenter.DefaultCenter.PostNotification(this, "OnSpinEnd");
    }

    public void firstFreeEgg(){
        AbstractWindowsManager.Instance.AddToQueue(freeEggPopup);
    }

    private int minimumBetCount = 0;
    private bool betTipShown = false;
    public GameObject betTip;
    public GameObject doubleBetTip;
    public GameObject betTipBlocker;
    private void betTipCheck(bool winHand) {
        if (currentBet == MIN_BET) {
            minimumBetCount++;
        }
        if (!(winHand)) {
            if ((minimumBetCount >= 10) && (!(betTipShown))) {
                if (UnityEngine.Random.Range(0, 2) == 0) {
                    betTipBlocker.SetActive(true);
                    showBetTip();
                    App.Tracker.track(Events.BET_TIP_1, "ShowingBetTip1");
                } else {
                    betTipBlocker.SetActive(true);
                    showDoubleBetTip();
                    App.Tracker.track(Events.BET_TIP_2, "ShowingBetTip2");
                }
                betTipShown = true;
            }
        }
    }

    void showDoubleBetTip() {
        betTipBlocker.SetActive(false);
        DoTip(doubleBetTip);
    }

    void showBetTip() {
        betTipBlocker.SetActive(false);
        DoTip(betTip);
    }

    void DoTip(GameObject go) {
        AbstractWindowsManager.Instance.AddToQueue(go);
    }

    public void showTeaser() {
        AbstractWindowsManager.Instance.AddToQueue(giftTeaser.gameObject, 128);
    }

    public void showGift() {
        feedbackOverlayGift.SetActive(false);
        AbstractWindowsManager.Instance.AddToQueue(feedbackOverlayGift, 200);
    }

    public void hideGift() {
        feedbackOverlayGift.SetActive (false);
    }

    public void showAnimation() {
        ConnectionlessPopupManager.EnableWindow<Level5Award>(128, true);
    }

    public void updateCouponCounter() {
        couponCounter.text = player.coupons.Count.ToString();
        // The counter sits on the HUD's coupons button, which shows its badge.
        couponCounter.SendMessageUpwards("UpdateCounter", null, SendMessageOptions.DontRequireReceiver);
    }

    public void Shine() {
        Player player = App.Player;
        // Shows the shine when the player holds a coupon or an egg has cracked. Otherwise Dull
        // hides it and retries in 30 seconds, so the check repeats until there is an award and
        // then stops rescheduling.
        bool probAwards = (player.coupons.Count > 0) || (eggIndicator.spriteName == "cracked");
        if (probAwards) {
            buttonShine.SetActive(true);
        } else {
            Dull();
        }
    }

    public void Dull() {
        buttonShine.SetActive(false);
        Invoke("Shine", 30);
    }

    public void welcomeOff() {
        NGUITools.SetActive(welcomeScreen, false);
    }

    /// <summary>
    /// Overload that sets the shine directly, without scheduling a recheck.
    /// </summary>
    public void Shine(bool b) {
        if (b) {
            buttonShine.SetActive(true);
        } else {
            buttonShine.SetActive(false);
        }
    }

    private void firstTimeOutOfCreditsFreeEgg(){
        App.Tracker.trackOnce(Events.FIRST_TIME_OUT_OF_CREDITS, "DisplayedWindow", null);
        Debug.Log("Egg problem found");
        player.Properties.AddEgg ();
        player.PLAYER_STATS.Add (FIRST_TIME_OUT_OF_CREDITS_FREE_EGG, 1);
        renderEggIndicator();
        player.SaveState();
        NotEnoughCreditsStore();
    }





    private void setCurrentBet(decimal newBet)
    {
        if(newBet >= MIN_BET)
        {
            currentBet = newBet;
        }
        else
        {
            currentBet = MIN_BET;
        }
        // Values below MIN_BET are raised to 5 before the total is derived: 3 becomes 5 with a
        // total of 65, and 30 gives 390. The labels are redrawn at once so the shown total
        // matches.
        totalCreditsRequired = NO_OF_CARDS * currentBet;
        renderLabels();
    }

    private void showAds()
    {
        AdsWrapper.ShowIngameInterstitial();
    }

    //2016-04-18 DECK CODES
    private void dealCards()
    {
        PokerCard dealtCard;
        // Deals round-robin for 13 rounds, the player first and then AIs 0 to 2, so 52 cards are
        // drawn from the new deck.
        for (int i = 0; i < NO_OF_CARDS; i++) {
            // PLAYER_CHEAT_HAND is passed only for the player's cards; AI cards use the draw with
            // no argument.
            dealtCard = deck.drawCard(PLAYER_CHEAT_HAND);
            gamePlayer.addCard(dealtCard, false, false);
            for (int j = 0; j < NUMBER_OF_AI; j++) {
                dealtCard = deck.drawCard();
                gamePlayerAIs[j].addCard(dealtCard, true, showAICards);
            }
        }
        // Each seat's hand is rearranged with a 0.5 delay and rendered only after all cards are
        // in.
        gamePlayer.rearrangeCardsInNumbersWithDelay( 0.5f );
        gamePlayer.renderCards();
        for (int i = 0; i < NUMBER_OF_AI; i++) {
            gamePlayerAIs[i].rearrangeCardsInNumbersWithDelay( 0.5f );
            gamePlayerAIs[i].renderCards();
        }
    }

    /// <summary>
    /// The player's hand is checked first, then AIs 0 to 2. The first seat whose hand passes
    /// checkForSmallest leads: it is marked as first play and as card starter, and its turn index
    /// is returned. If none passes, -1 is returned.
    /// </summary>
    private int checkForStart() {
        if (gamePlayer.getHand().checkForSmallest()) {
            gamePlayer.firstPlay = true;
            gamePlayer.cardStarter = true;
            return PLAYER_TURN_NUM;
        } else {
            for (int i = 0; i < NUMBER_OF_AI; i++) {
                if (gamePlayerAIs[i].getHand().checkForSmallest()) {
                    gamePlayerAIs[i].firstPlay = true;
                    gamePlayerAIs[i].cardStarter = true;
                    return i;
                }
            }
        }
        return -1;
    }

    // 2016-04-08 Player's Actual Move
    private void playerMove() {
        if (!(playerIsAI)) {
            // For a human, removePlayerCards decides whether the selected cards make a legal
            // throw. A legal throw resets the pass count and, unless it empties the hand, hands
            // the turn to AI 0. An illegal one keeps the turn and shows the invalid-throw label
            // for 50 frames.
            if (gamePlayer.removePlayerCards()) {
                checkForSpecialCard(gamePlayer);
                turnPassed = 0;
                if (!checkEndGame(gamePlayer)) {
                    turn = 0;
                    setState(StateMachine.WaitForTurn);
                }
                AudioSource.PlayClipAtPoint(cardThrowSound, Vector3.one);
                for (int i = 0; i < NUMBER_OF_AI; i++) {
                    gamePlayerAIs[i].playAnimation(PlayerAI.AIAnimationState.NOTHING);
                }
            } else {
                setInvalidThrowVisibility(true);
                timer = TIMER_INVALID_THROW;
            }
        } else {
            // An automated seat first becomes starter if the other three passed; then makeMove
            // either plays or, on false, passes to AI 0. turnInProgress is cleared last so Update
            // can schedule the next automated move.
            checkGameStarter(gamePlayer);
            if (gamePlayer.makeMove()) {
                checkForSpecialCard(gamePlayer);
                turnPassed = 0;
                if (!checkEndGame(gamePlayer)) {
                    turn = 0;
                    setState(StateMachine.WaitForTurn);
                }
                AudioSource.PlayClipAtPoint(cardThrowSound, Vector3.one);
            } else {
                setPassVisibility(true, turn);
                turnPassed++;
                turn = 0;
                setState(StateMachine.WaitForTurn);
            }
            turnInProgress = false;
        }
    }

    // 2016-04-08 AI's Moves
    private void AIMove() {
        // Plays the AI at index turn. A successful move that doesn't end the hand advances turn,
        // and reaching 3 switches to PlayerTurn. A pass also advances turn, and when the player is
        // next, checkGameStarter may first free the player to lead.
        checkGameStarter(gamePlayerAIs[turn]);
        if (gamePlayerAIs[turn].makeMove()) {
            turnPassed = 0;
            if (!checkEndGame(gamePlayerAIs[turn])) {
                gamePlayerAIs[turn].playAnimation(PlayerAI.AIAnimationState.PLAY);
                // checkLastCard labels the seat given by turn, so it must run before turn is
                // incremented.
                checkLastCard(gamePlayerAIs[turn]);
                turn++;
                if (turn == PLAYER_TURN_NUM) {
                    setState(StateMachine.PlayerTurn);
                }
            }
            AudioSource.PlayClipAtPoint(cardThrowSound, Vector3.one);
        } else {
            gamePlayerAIs[turn].playAnimation(PlayerAI.AIAnimationState.NOTHING);
            setPassVisibility(true, turn);
            turnPassed++;
            turn++;
            
            if (turn == PLAYER_TURN_NUM) {
                checkGameStarter(gamePlayer);
                setState(StateMachine.PlayerTurn);
            }
        }
        // While still in WaitForTurn, clearing turnInProgress lets Update schedule the next AI on
        // a later frame. The card counts are refreshed after every AI move or pass.
        updateNoOfCardsLeft();
        turnInProgress = false;
    }
  
    /// <summary>
    /// An empty hand ends the game: the seat is flagged as winner, the cards phase gets a 150-frame
    /// countdown, and the state jumps to DisplayTheCards. Callers skip passing the turn when this
    /// returns true.
    /// </summary>
    private bool checkEndGame(BigTwoPlayer player) {
        bool isEndGame = (player.getHand().getNumCards() <= 0);
        if (isEndGame) {
            player.isWinner = true;
            timer = TIMER_CARDS_DISPLAY;
            setState(StateMachine.DisplayTheCards);
        }
        return isEndGame;
    }

    private bool checkLastCard(BigTwoPlayer player) {
        bool isLastCard = (player.getHand().getNumCards() == 1);
        if (isLastCard) {
            // A seat down to one card has its pass label reused as LAST_CARD at width 150 for
            // TIMER_LAST_CARD (70 frames), and its card-count background switched to number_bg2.
            // setPassVisibility later restores the label's PASS text and width.
            passLabels[turn].lineWidth = 150;
            passLabels[turn].text = Localization.Localize("LAST_CARD");
            NGUITools.SetActive(passLabels[turn].gameObject, true);
            timerLastCard = TIMER_LAST_CARD;
            lastCardPlayer = turn;
            lastCardFound = true;
            noOfCardsLeftBG[turn].spriteName = "number_bg2";
        }
        return isLastCard;
    }

    /// <summary>
    /// Looks at the cards just played to the middle. A single card with faceValueBig2 of 15 and
    /// suit Spade shows the BIG2 banner and unlocks its achievement. A five-card full house, four
    /// of a kind or straight flush shows its own banner. Each banner runs for
    /// TIMER_SPECIAL_CARDS_DISPLAY, 85 frames, and other plays show none.
    /// </summary>
    private void checkForSpecialCard(BigTwoPlayer player) {
        if (player.middlePlayer.getHand().getNumCards() == 1 &&
            player.middlePlayer.getHand().cards[0].faceValueBig2 == 15 &&
            player.middlePlayer.getHand().cards[0].suit == PokerCard.Suit.Spade) {
            AchievementsManager.UnlockAchievement(AchievementsManager.BIG_TWO_PLAY_TWO_SPADES);
            setSpecialCardsVisibility(true, SpecialCardsType.BIG2);
            timerSpecial = TIMER_SPECIAL_CARDS_DISPLAY;
        } else {
            if (player.middlePlayer.getHand().getNumCards() == 5) {
                if (player.middlePlayer.getHand().currFiveCardsSet ==
                    PokerHand.FiveCardsSet.FULL_HOUSE) {
                    setSpecialCardsVisibility(true, SpecialCardsType.FULL_HOUSE);
                    timerSpecial = TIMER_SPECIAL_CARDS_DISPLAY;
                } else if (player.middlePlayer.getHand().currFiveCardsSet ==
                           PokerHand.FiveCardsSet.FOUR_OF_A_KIND) {
                    AchievementsManager.UnlockAchievement(AchievementsManager.BIG_TWO_PLAY_FOUR_OF_KIND);
                    setSpecialCardsVisibility(true, SpecialCardsType.FOUR_OF_A_KIND);
                    timerSpecial = TIMER_SPECIAL_CARDS_DISPLAY;
                } else if (player.middlePlayer.getHand().currFiveCardsSet ==
                           PokerHand.FiveCardsSet.STRAIGHT_FLUSH) {
                    setSpecialCardsVisibility(true, SpecialCardsType.STRAIGHT_FLUSH);
                    timerSpecial = TIMER_SPECIAL_CARDS_DISPLAY;
                }
            }
        }
    }

    /// <summary>
    /// Three passes in a row mean every other seat declined the last play, so the seat about to
    /// move may lead anything. Example: AI 0 plays, then AI 1, AI 2 and the player pass; turnPassed
    /// reaches 3, and AI 0 becomes starter on its next turn.
    /// </summary>
    private void checkGameStarter(BigTwoPlayer player) {
        if ( turnPassed >= 3 )
        {
            player.cardStarter = true;
            turnPassed = 0;
        }
    }

    private void setSpecialCardsVisibility(bool visible, SpecialCardsType specialCardsType = SpecialCardsType.BIG2, string text = "") {
        // Hiding also rewinds the three alpha tweens, so the next show fades in from the start.
        // The sprite name follows the type even when hiding.
        if (!visible) {
            TweenAlpha specialCardsAlpha = specialCardsSprite.GetComponent<TweenAlpha>();
            specialCardsAlpha.enabled = true;
            specialCardsAlpha.ResetToBeginning();
            specialCardsAlpha = specialCardsRaySprite.GetComponent<TweenAlpha>();
            specialCardsAlpha.enabled = true;
            specialCardsAlpha.ResetToBeginning();
            specialCardsAlpha = specialCardsDarkenBgSprite.GetComponent<TweenAlpha>();
            specialCardsAlpha.enabled = true;
            specialCardsAlpha.ResetToBeginning();

        }
        NGUITools.SetActive(specialCardsSprite.gameObject, visible);
        switch (specialCardsType) {
            case SpecialCardsType.BIG2:
                specialCardsSprite.spriteName = "special_big2";
                break;
            case SpecialCardsType.FULL_HOUSE:
                specialCardsSprite.spriteName = "special_fullhouse";
                break;
            case SpecialCardsType.FOUR_OF_A_KIND:
                specialCardsSprite.spriteName = "special_4ofakind";
                break;
            case SpecialCardsType.STRAIGHT_FLUSH:
                specialCardsSprite.spriteName = "special_straightflush";
                break;
            case SpecialCardsType.DRAGON:
                specialCardsSprite.spriteName = "special_dragon";
                break;
            case SpecialCardsType.GOLDEN_WHOOPIN:
                specialCardsSprite.spriteName = "special_goldenwhoopin";
                break;
        }
        NGUITools.SetActive(specialCardsRaySprite.gameObject, visible);
        NGUITools.SetActive(specialCardsDarkenBgSprite.gameObject, visible);
        if (visible) {
            AudioSource.PlayClipAtPoint(specialCardsSound, Vector3.one);
        }
    }

    /// <summary>
    /// Banners for notable plays: the first four come from checkForSpecialCard, and DRAGON and
    /// GOLDEN_WHOOPIN only from an instant win at the deal.
    /// </summary>
    private enum SpecialCardsType {
        BIG2,
        FULL_HOUSE,
        FOUR_OF_A_KIND,
        STRAIGHT_FLUSH,
        DRAGON,
        GOLDEN_WHOOPIN
    }

    /// <summary>
    /// With showCardsHint off, visible is overridden, so the seven hint buttons can appear only
    /// when hints are on.
    /// </summary>
    private void setCardsButtonsVisibility(bool visible) {
        if (!(showCardsHint)) {
            visible = false;
        }
        NGUITools.SetActive(pairsButton.gameObject, visible);
        NGUITools.SetActive(triplesButton.gameObject, visible);
        NGUITools.SetActive(straightButton.gameObject, visible);
        NGUITools.SetActive(flushButton.gameObject, visible);
        NGUITools.SetActive(fullHouseButton.gameObject, visible);
        NGUITools.SetActive(fourOfAKindButton.gameObject, visible);
        NGUITools.SetActive(straightFlushButton.gameObject, visible);
    }

    private void setSortButtonVisibility(bool visible) {
        NGUITools.SetActive(sortButton.gameObject, visible);
    }

    private void setCardsDownButtonVisibility(bool visible) {
        NGUITools.SetActive(cardsDownButton.gameObject, visible);
    }

    private void setPassButtonVisibility(bool visible) {
        NGUITools.SetActive(passButton.gameObject, visible);
    }

    /// <summary>
    /// The pass label is shared with the LAST_CARD and WINNER texts at width 150, so each use
    /// resets it to PASS at width 75 before toggling it.
    /// </summary>
    private void setPassVisibility(bool visible, int playerNo) {
        passLabels[playerNo].lineWidth = 75;
        passLabels[playerNo].text = Localization.Localize("PASS");
        NGUITools.SetActive(passLabels[playerNo].gameObject, visible);
    }

    /// <summary>
    /// A winning AI gets the WINNER label and animation; the other AIs have their animations
    /// stopped and labels hidden. The player's label is hidden either way, and a player win shows
    /// the winner effect instead.
    /// </summary>
    private void setWinnerText() {
        for (int i = 0; i < NUMBER_OF_AI; i++) {
            if (gamePlayerAIs[i].isWinner) {
                passLabels[i].lineWidth = 150;
                passLabels[i].text = Localization.Localize("WINNER");
                NGUITools.SetActive(passLabels[i].gameObject, true);
                gamePlayerAIs[i].playAnimation(PlayerAI.AIAnimationState.WINNER);
            } else {
                gamePlayerAIs[i].playAnimation(PlayerAI.AIAnimationState.NOTHING);
                gamePlayerAIs[i].stopAnimation();
                NGUITools.SetActive(passLabels[i].gameObject, false);
            }
        }
        if (gamePlayer.isWinner) {
            setPlayerWinnerVisibility(true);
            NGUITools.SetActive(passLabels[PLAYER_TURN_NUM].gameObject, false);
        } else {
            NGUITools.SetActive(passLabels[PLAYER_TURN_NUM].gameObject, false);
        }
    }

    /// <summary>
    /// When hiding, every child alpha tween is rewound so the next win starts its fade from the
    /// beginning. Each direct child is toggled along with the effect object, and the fireworks clip
    /// plays on show.
    /// </summary>
    private void setPlayerWinnerVisibility(bool visible) {
        if (!visible) {
            TweenAlpha[] tweenAlphas = playerWinnerEffect.GetComponentsInChildren<TweenAlpha>();
            foreach (TweenAlpha tweenAlpha in tweenAlphas) {
                tweenAlpha.enabled = true;
                tweenAlpha.ResetToBeginning();
            }
        }
        NGUITools.SetActive(playerWinnerEffect.gameObject, visible);
        foreach (Transform playerWinnerTx in playerWinnerEffect.transform) {
            NGUITools.SetActive(playerWinnerTx.gameObject, visible);
        }
        if (visible) {
            AudioSource.PlayClipAtPoint(playerWinFireworks, Vector3.one);
        }
    }

    /// <summary>
    /// Returns seats 0 to 2 and the player's index 3 to hidden PASS labels at width 75, undoing any
    /// LAST_CARD or WINNER text.
    /// </summary>
    private void setPassesVisibility(bool visible) {
        NGUITools.SetActive(passLabels[0].gameObject, visible);
        NGUITools.SetActive(passLabels[1].gameObject, visible);
        NGUITools.SetActive(passLabels[2].gameObject, visible);
        NGUITools.SetActive(passLabels[PLAYER_TURN_NUM].gameObject, visible);
        passLabels[0].lineWidth = 75;
        passLabels[1].lineWidth = 75;
        passLabels[2].lineWidth = 75;
        passLabels[PLAYER_TURN_NUM].lineWidth = 75;
        passLabels[0].text = Localization.Localize("PASS");
        passLabels[1].text = Localization.Localize("PASS");
        passLabels[2].text = Localization.Localize("PASS");
        passLabels[PLAYER_TURN_NUM].text = Localization.Localize("PASS");
    }

    private void setInvalidThrowVisibility(bool visible) {
        NGUITools.SetActive(invalidThrowLabel.gameObject, visible);
    }

    private void setNoOfCardsLeftVisibility(bool visible) {
        NGUITools.SetActive(noOfCardsLeftLabels[0].gameObject, visible);
        NGUITools.SetActive(noOfCardsLeftLabels[1].gameObject, visible);
        NGUITools.SetActive(noOfCardsLeftLabels[2].gameObject, visible);
        // Each AI's count background goes back from the last-card highlight to number_bg, and the
        // counts are refreshed.
        noOfCardsLeftBG[0].spriteName = "number_bg";
        NGUITools.SetActive(noOfCardsLeftBG[0].gameObject, visible);
        noOfCardsLeftBG[1].spriteName = "number_bg";
        NGUITools.SetActive(noOfCardsLeftBG[1].gameObject, visible);
        noOfCardsLeftBG[2].spriteName = "number_bg";
        NGUITools.SetActive(noOfCardsLeftBG[2].gameObject, visible);
        updateNoOfCardsLeft();
    }

    private void updateNoOfCardsLeft() {
        int numCards = 0;
        for (int i = 0; i < NUMBER_OF_AI; i++) {
            numCards = gamePlayerAIs[i].getHand().getNumCards();
            // Label width follows the digit count: 9 cards gets width 11, and 13 cards gets width
            // 20.
            if (numCards < 10) {
                noOfCardsLeftLabels[i].lineWidth = 11;
                noOfCardsLeftLabels[i].text = numCards.ToString();
            } else {
                noOfCardsLeftLabels[i].lineWidth = 20;
                noOfCardsLeftLabels[i].text = numCards.ToString();
            }
        }
    }

    private void enableSortButton(bool enable) {
        if (enable) {
            sortButton.isEnabled = true;
            bindButton(sortButton, "sortButtonClickHandler");
        } else {
            sortButton.isEnabled = false;
        }
    }

    /// <summary>
    /// With hints off, enable is forced to false. Enabling binds all seven buttons, and
    /// checkAvailableCardsButton then disables those with no matching cards in the hand. Disabling
    /// shows all seven off sprites.
    /// </summary>
    private void enableCardsButton(bool enable)
    {
        if (!(showCardsHint)) {
            enable = false;
        }
        if (enable) {
            pairsButton.isEnabled = true;
            bindButton(pairsButton, "pairsButtonClickHandler");
            triplesButton.isEnabled = true;
            bindButton(triplesButton, "triplesButtonClickHandler");
            straightButton.isEnabled = true;
            bindButton(straightButton, "straightButtonClickHandler");
            flushButton.isEnabled = true;
            bindButton(flushButton, "flushButtonClickHandler");
            fullHouseButton.isEnabled = true;
            bindButton(fullHouseButton, "fullHouseButtonClickHandler");
            fourOfAKindButton.isEnabled = true;
            bindButton(fourOfAKindButton, "fourOfAKindButtonClickHandler");
            straightFlushButton.isEnabled = true;
            bindButton(straightFlushButton, "straightFlushButtonClickHandler");
            checkAvailableCardsButton();
        } else {
            pairsButton.isEnabled = false;
            triplesButton.isEnabled = false;
            straightButton.isEnabled = false;
            flushButton.isEnabled = false;
            fullHouseButton.isEnabled = false;
            fourOfAKindButton.isEnabled = false;
            straightFlushButton.isEnabled = false;
            // The off sprites are indexed in button order: 0 pairs, 1 triples, 2 straight, 3
            // flush, 4 full house, 5 four of a kind, 6 straight flush.
            NGUITools.SetActive(cardsButtonBgOffSprites[0].gameObject, true);
            NGUITools.SetActive(cardsButtonBgOffSprites[1].gameObject, true);
            NGUITools.SetActive(cardsButtonBgOffSprites[2].gameObject, true);
            NGUITools.SetActive(cardsButtonBgOffSprites[3].gameObject, true);
            NGUITools.SetActive(cardsButtonBgOffSprites[4].gameObject, true);
            NGUITools.SetActive(cardsButtonBgOffSprites[5].gameObject, true);
            NGUITools.SetActive(cardsButtonBgOffSprites[6].gameObject, true);
        }
    }

    /// <summary>
    /// A button stays enabled only when the player's hand lists at least one such combination. An
    /// empty list disables the button and shows its off sprite, so a hand with no pairs greys out
    /// button 0.
    /// </summary>
    private void checkAvailableCardsButton()
    {
        if (gamePlayer.getHand().cardsPairs.Count <= 0) {
            pairsButton.isEnabled = false;
            NGUITools.SetActive(cardsButtonBgOffSprites[0].gameObject, true);
        } else {
            NGUITools.SetActive(cardsButtonBgOffSprites[0].gameObject, false);
        }
        if (gamePlayer.getHand().cardsTriples.Count <= 0) {
            triplesButton.isEnabled = false;
            NGUITools.SetActive(cardsButtonBgOffSprites[1].gameObject, true);
        } else {
            NGUITools.SetActive(cardsButtonBgOffSprites[1].gameObject, false);
        }
        if (gamePlayer.getHand().cardsStraight.Count <= 0) {
            straightButton.isEnabled = false;
            NGUITools.SetActive(cardsButtonBgOffSprites[2].gameObject, true);
        } else {
            NGUITools.SetActive(cardsButtonBgOffSprites[2].gameObject, false);
        }
        if (gamePlayer.getHand().cardsFlush.Count <= 0) {
            flushButton.isEnabled = false;
            NGUITools.SetActive(cardsButtonBgOffSprites[3].gameObject, true);
        } else {
            NGUITools.SetActive(cardsButtonBgOffSprites[3].gameObject, false);
        }
        if (gamePlayer.getHand().cardsFullHouse.Count <= 0) {
            fullHouseButton.isEnabled = false;
            NGUITools.SetActive(cardsButtonBgOffSprites[4].gameObject, true);
        } else {
            NGUITools.SetActive(cardsButtonBgOffSprites[4].gameObject, false);
        }
        if (gamePlayer.getHand().cardsFourOfAKind.Count <= 0) {
            fourOfAKindButton.isEnabled = false;
            NGUITools.SetActive(cardsButtonBgOffSprites[5].gameObject, true);
        } else {
            NGUITools.SetActive(cardsButtonBgOffSprites[5].gameObject, false);
        }
        if (gamePlayer.getHand().cardsStraightFlush.Count <= 0) {
            straightFlushButton.isEnabled = false;
            NGUITools.SetActive(cardsButtonBgOffSprites[6].gameObject, true);
        } else {
            NGUITools.SetActive(cardsButtonBgOffSprites[6].gameObject, false);
        }
    }

    private void checkCurrentAvailableCardsButton() {
        switch (gamePlayer.checkAvailability()) {
            case 1:
                enableCardsButton(false);
                break;
            case 2:
                enableCardsButton(false);
                pairsButton.isEnabled = true;
                NGUITools.SetActive(cardsButtonBgOffSprites[0].gameObject, false);
                break;
            case 3:
                enableCardsButton(false);
                triplesButton.isEnabled = true;
                NGUITools.SetActive(cardsButtonBgOffSprites[1].gameObject, false);
                break;
            case 4:
                enableCardsButton(false);
                straightButton.isEnabled = true;
                NGUITools.SetActive(cardsButtonBgOffSprites[2].gameObject, false);
                checkOtherFiveCards(4);
                break;
            case 5:
                enableCardsButton(false);
                flushButton.isEnabled = true;
                NGUITools.SetActive(cardsButtonBgOffSprites[3].gameObject, false);
                checkOtherFiveCards(5);
                break;
            case 6:
                enableCardsButton(false);
                fullHouseButton.isEnabled = true;
                NGUITools.SetActive(cardsButtonBgOffSprites[4].gameObject, false);
                checkOtherFiveCards(6);
                break;
            case 7:
                enableCardsButton(false);
                fourOfAKindButton.isEnabled = true;
                NGUITools.SetActive(cardsButtonBgOffSprites[5].gameObject, false);
                checkOtherFiveCards(7);
                break;
            case 8:
                enableCardsButton(false);
                straightFlushButton.isEnabled = true;
                NGUITools.SetActive(cardsButtonBgOffSprites[6].gameObject, false);
                break;
        }
    }

    private void checkOtherFiveCards(int num) {
        switch (num) {
            case 4:
                if (gamePlayer.getHand().cardsFlush.Count > 0) {
                    flushButton.isEnabled = true;
                    NGUITools.SetActive(cardsButtonBgOffSprites[3].gameObject, false);
                }
                goto case 5;
            case 5:
                if (gamePlayer.getHand().cardsFullHouse.Count > 0) {
                    fullHouseButton.isEnabled = true;
                    NGUITools.SetActive(cardsButtonBgOffSprites[4].gameObject, false);
                }
                goto case 6;
            case 6:
                if (gamePlayer.getHand().cardsFourOfAKind.Count > 0) {
                    fourOfAKindButton.isEnabled = true;
                    NGUITools.SetActive(cardsButtonBgOffSprites[5].gameObject, false);
                }
                goto case 7;
            case 7:
                if (gamePlayer.getHand().cardsStraightFlush.Count > 0) {
                    straightFlushButton.isEnabled = true;
                    NGUITools.SetActive(cardsButtonBgOffSprites[6].gameObject, false);
                }
                break;
        }
    }

    /// <summary>
    /// Enabling also binds the click to passButtonClickHandler; disabling leaves the button visible
    /// but inert.
    /// </summary>
    private void enablePassButton(bool enable) {
        if (enable) {
            passButton.isEnabled = true;
            bindButton(passButton, "passButtonClickHandler");
        } else {
            passButton.isEnabled = false;
        }
    }

    private void enableCardsDownButton(bool enable) {
        if (enable) {
            cardsDownButton.isEnabled = true;
            bindButton(cardsDownButton, "cardsDownButtonClickHandler");
        } else {
            cardsDownButton.isEnabled = false;
        }
    }

    private void sortButtonClickHandler() {
        gamePlayer.toggleArrangeCards();
        UILabel sortText = sortButton.GetComponentInChildren<UILabel>();
        // After the arrangement is toggled, the button label is set from getSorting: false shows
        // CARDS_SORT_NUMBERS, true shows CARDS_SORT_SUITS.
        if (!(gamePlayer.getSorting())) {
            sortText.text = Localization.Localize("CARDS_SORT_NUMBERS");
        } else {
            sortText.text = Localization.Localize("CARDS_SORT_SUITS");
        }
    }

    private void pairsButtonClickHandler() {
        gamePlayer.togglePairs();
    }

    private void triplesButtonClickHandler() {
        gamePlayer.toggleTriples();
    }

    private void straightButtonClickHandler() {
        gamePlayer.toggleStraights();
    }

    private void flushButtonClickHandler() {
        gamePlayer.toggleFlushes();
    }

    private void fullHouseButtonClickHandler() {
        gamePlayer.toggleFullHouse();
    }

    private void fourOfAKindButtonClickHandler() {
        gamePlayer.toggleFourOfAKind();
    }

    private void straightFlushButtonClickHandler() {
        gamePlayer.toggleStraightFlush();
    }

    private void cardsDownButtonClickHandler() {
        gamePlayer.resetCards();
    }

    private void passButtonClickHandler() {
        // A leading seat cannot pass. Otherwise the AIs' animations stop, the player's PASS label
        // shows, the selection is cleared, the pass is counted and AI 0 moves next.
        if (!(gamePlayer.cardStarter)) {
            for (int i = 0; i < NUMBER_OF_AI; i++) {
                gamePlayerAIs[i].playAnimation(PlayerAI.AIAnimationState.NOTHING);
            }
            setPassVisibility(true, PLAYER_TURN_NUM);
            gamePlayer.resetCards();
            turnPassed++;
            turn = 0;
            setState(StateMachine.WaitForTurn);
        }
    }

    private void gameEndScore() {
        NGUITools.SetActive(scoresPanel, true);
        // The hand's experience is worked out now but held in expGained until the score screen's
        // continue applies it. The screen gets all four seats, the stake and that amount. The
        // ratings flow is queued when either of its prompts may show.
        expGained = this.getPlayerExperience(gamePlayer.getHand().getNumCards());
        scoreScreen.setScoreScreenPlayers(gamePlayer, gamePlayerAIs[0], gamePlayerAIs[1], gamePlayerAIs[2], currentBet, player, expGained);
        if (RatingsFlow.CanShowRatingPrompt || RatingsFlow.CanShowInviterPrompt)
        {
            ConnectionlessPopupManager.EnableWindow<RatingsFlow>(128, true);
        }
    }

    // The score screen's continue: the hand's experience is applied, then the next hand starts.
    private void scoreScreenContinueButton() {
        // Guarded to EndOfRound, so a repeated press after the state has advanced does nothing.
        if (state.currentState == StateMachine.EndOfRound) {
            NGUITools.SetActive(scoresPanel, false);
            addPlayerExperience();
            processState(true);
        }
    }

    /// <summary>
    /// Experience for a hand is its total stake, 13 × the per-card bet, so a bet of 10 yields 130.
    /// </summary>
    private decimal getPlayerExperience(int cardLeft) {
        decimal exp = NO_OF_CARDS * currentBet;
        return exp;
    }

    /// <summary>
    /// Caps one hand's experience at a share of the current level's requirement that shrinks with
    /// level: 32.7% up to level 3, 23.9% up to 7, 14.3% up to 12, and 8.7% above. With 1000 needed
    /// at level 5, a gain of 650 is capped at 239.
    /// </summary>
    private decimal throttleExperience(decimal exp)
    {
        if (player.level <= 3)
        {
            return Math.Min(exp, Convert.ToDecimal(.327f * Economy.xpNeeded));
        }
        else if (player.level <= 7)
        {
            return Math.Min(exp, Convert.ToDecimal(.239f * Economy.xpNeeded));
        }
        else if (player.level <= 12)
        {
            return Math.Min(exp, Convert.ToDecimal(.143f * Economy.xpNeeded));
        }
        else
        {
            return Math.Min(exp, Convert.ToDecimal(.087f * Economy.xpNeeded));
        }
        
    }

    private void addPlayerExperience() {
        // The capped amount is added, while the tracked ExperienceGained is the uncapped
        // expGained.
        player.experience = player.experience + throttleExperience(expGained);
        var props = new Dictionary<string, object>();
        props.Add("PlayerLevel", player.level);
        props.Add("ExperienceGained", expGained);
        App.Tracker.track(Events.XP_GAINED, props, false);
        bool hasLevelUp = false;
        // Loops so one gain can cross several levels, carrying the remainder: 900 of 1000 plus 239
        // leaves 139 at the next level. Economy.setLevel is called for each new level before the
        // loop compares again with Economy.xpNeeded.
        while (player.experience >= Economy.xpNeeded) {
            player.experience -= Economy.xpNeeded;
            player.level++;
            if (player.level == Economy.nextSecretGiftCreditsLevel) {
                SecretGiftIndicator.Instance.ToggleLevelLabel(false);
                ConnectionlessPopupManager.EnableWindow<SecretGiftAnimation>(160, true);
            }
            Economy.setLevel(player.level);
            hasLevelUp = true;

            if (player.level < 3) {
                showGift();
            }
            AchievementsManager.UnlockAchievement(AchievementsManager.BIG_TWO_LVL_2);

            if (player.isNew) {
                switch (player.level) {
                    case 2:
                        App.Tracker.trackOnce(Events.LEVEL_UP_2_FTUX);
                        break;
                    case 3:
                        App.Tracker.trackOnce(Events.LEVEL_UP_3_FTUX);
                        break;
                    case 4:
                        App.Tracker.trackOnce(Events.LEVEL_UP_4_FTUX);
                        break;
                    case 5:
                        App.Tracker.trackOnce(Events.LEVEL_UP_5_FTUX);
                        break;
                    case 6:
                        App.Tracker.trackOnce(Events.LEVEL_UP_6_FTUX);
                        break;
                    case 7:
                        App.Tracker.trackOnce(Events.LEVEL_UP_7_FTUX);
                        break;
                    case 8:
                        App.Tracker.trackOnce(Events.LEVEL_UP_8_FTUX);
                        break;
                    case 9:
                        App.Tracker.trackOnce(Events.LEVEL_UP_9_FTUX);
                        break;
                    case 10:
                        App.Tracker.trackOnce(Events.LEVEL_UP_10_FTUX);
                        break;
                }
            }

            if (hasLevelUp){
                showLevelUpWindow();
            }
        }
        // State is saved and labels redrawn once, after all level-ups.
        player.SaveState();
        DoRenderLabels();
    }

    private void showLevelUpWindow() {
        ConnectionlessPopupManager.EnableWindow<LevelUpWindow>(0, true);
    }

    void levelUpWindowContinueButton() {
        // Grants the level credit bonus unless Economy.incMaxBet is set. The bonus is also added
        // to the daily Total_Free_Credits tally that OnDataReady reports when the day changes.
        if (!(Economy.incMaxBet)) {
            player.AddCredits(Economy.levelCreditBonus);
            PlayerPrefs.SetInt("Total_Free_Credits", PlayerPrefs.GetInt("Total_Free_Credits", 0) + Economy.levelCreditBonus);
        }
        player.SaveState();
        DoRenderLabels();
    }



    /// <summary>
    /// Check for instant win after dealing hand
    /// </summary>
    private bool checkForInstantWinToEnd(bool justCheckingAIs = false)
    {
        // With instantWin off, nothing ends early. Otherwise, unless only AIs are checked, a
        // player instant win zeroes the player's cards and marks the player as winner. Any AI
        // instant win then sets isAIInstantWin and returns true before the player's banner or
        // state change. A player win alone shows the DRAGON or GOLDEN_WHOOPIN banner, starts both
        // countdowns, jumps to DisplayTheCards and returns true.
        if (instantWin) {
            PokerHand.ImmediateWinType newImmediateWinType = PokerHand.ImmediateWinType.NONE;
            bool checkedPlayer = false;

            if (!(justCheckingAIs) && gamePlayer.getHand().checkForInstantWin()) {
                gamePlayer.isWinner = true;
                gamePlayer.setCardsToZero();
                checkedPlayer = true;
                newImmediateWinType = gamePlayer.getHand().immediateWinType;
            } 
            for (int i = 0; i < NUMBER_OF_AI; i++) {
                if (gamePlayerAIs[i].getHand().checkForInstantWin()) {
                    isAIInstantWin = true;
                    return true;
                }
            }
            if (checkedPlayer && !(justCheckingAIs)) {
                if (newImmediateWinType == PokerHand.ImmediateWinType.DRAGON) {
                    setSpecialCardsVisibility(true, SpecialCardsType.DRAGON);
                } else if (newImmediateWinType == PokerHand.ImmediateWinType.GOLDEN_WHOOPIN) {
                    setSpecialCardsVisibility(true, SpecialCardsType.GOLDEN_WHOOPIN);
                }
                timerSpecial = TIMER_SPECIAL_CARDS_DISPLAY;
                timer = TIMER_CARDS_DISPLAY;
                setState(StateMachine.DisplayTheCards);
            }
            return checkedPlayer;
        }
        return false;
    }

    /// <summary>
    /// Labels each AI with its profile, which is randomized per hand. The player's label shows a
    /// profile only for an automated seat and is hidden otherwise.
    /// </summary>
    private void SetAITypesLabels() {
        for (int i = 0; i < NUMBER_OF_AI; i++) {
            typesOfAILabels[i].text = gamePlayerAIs[i].profile.ToString();
        }
        if (playerIsAI) {
            typesOfAILabels[PLAYER_TURN_NUM].text = gamePlayer.profile.ToString();
        } else {
            NGUITools.SetActive(typesOfAILabels[PLAYER_TURN_NUM].gameObject, false);
        }
    }

    private void toggleAICardsSides(bool open) {
        for (int i = 0; i < NUMBER_OF_AI; i++) {
            gamePlayerAIs[i].flipAllCards(open);
        }
    }

    /// <summary>
    /// Redraws the labels 1.3 seconds after the collection.
    /// </summary>
    void PlayerCollected() {
        Debug.Log("Player collected");
        Invoke ("DoRenderLabels", 1.3f);
    }

    /// <summary>
    /// Clears every seat and hides all table UI. turnPassed is reset so passes from the last hand
    /// do not count toward the next lead.
    /// </summary>
    private void resetGame() {
        setSpecialCardsVisibility(false);
        setPlayerWinnerVisibility(false);
        gamePlayer.resetHand();
        for (int i = 0; i < NUMBER_OF_AI; i++) {
            gamePlayerAIs[i].resetHand();
            // Each AI gets a new random profile every hand.
            gamePlayerAIs[i].randomAIProfileType();
            gamePlayerAIs[i].playAnimation(PlayerAI.AIAnimationState.NOTHING);
        }
        // The player's seat gets the NORMAL profile and goes back to automated play only when
        // playerIsAI, undoing the switch made by displayTheCards.
        gamePlayer.isAI = playerIsAI;
        gamePlayer.profile = PlayerAI.ProfileType.NORMAL;
        gamePlayerAIs[0].isAI = true;
        gamePlayerAIs[1].isAI = true;
        gamePlayerAIs[2].isAI = true;
        SetAITypesLabels();
        gamePlayer.removeAllMiddleCards();
        turnPassed = 0;
        setPassesVisibility(false);
        setInvalidThrowVisibility(false);
        setNoOfCardsLeftVisibility(false);
        setCardsButtonsVisibility(false);
        enableCardsButton(false);
        setPassButtonVisibility(false);
        enablePassButton(false);
        setSortButtonVisibility(false);
        enableSortButton(false);
        setCardsDownButtonVisibility(false);
        enableCardsDownButton(false);
        enablePlayButton(false);
    }

    void OnApplicationQuit(){
        // Credits are taken only while a hand is in play; a settled hand's cards were paid at its end.
        if(state != null && state.currentState != StateMachine.SetFreshHand && state.currentState != StateMachine.AwaitingBet && state.currentState != StateMachine.EndOfRound) {
            // The cards still held are charged at the per-card stake, so quitting with 6 cards at
            // a stake of 10 costs 60 credits.
            player.AddCredits(-gamePlayer.getHand().getNumCards() * currentBet);
        }
        player.SaveState();
    }

    #region CHEAT
    /// <summary>
    /// Applies a fixed 500 experience through the normal path, so the level cap still applies: at
    /// level 2 with 1000 needed, 327 is added.
    /// </summary>
    private void CheatXP() {
        expGained = 500;
        addPlayerExperience();
    }
    #endregion
}
