/*
 * Creates the game's object tree in code and then switches it on. Build makes four inactive roots
 * (Assets, UIRoot, Table, Managers), calls helper steps that each build one area of the interface,
 * runs the reflective field filler over every root but Assets, activates the roots in the order
 * they were made and calls Step.Frame once. Obj and Add find or create, so a later step that names
 * a child or component made earlier gets that same instance back, and several steps reach objects
 * made elsewhere this way. Objects under Assets serve as prefabs and are filled one at a time with
 * Fill where they are made. The static atlas and roots fields are shared by every step, so atlas
 * must be set before AvatarSlotPrefab or any Fill runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds in code what the lost Unity scene held. A generic rule fills each unset serialized field
/// of the game's scripts: a GameObject, Transform or widget field gets a child named after the
/// field, a field of a scene-object type points at the one object of that type. By hand: prefabs,
/// array lengths, what a GameObject field must carry and the button bindings.
/// </summary>
public static class SceneBuilder
{
	/// <summary>
	/// FillFields gives GameObject, Transform and component children only to behaviours whose type
	/// comes from this assembly.
	/// </summary>
	static readonly Assembly Game = typeof(WindowsManager).Assembly;
	/// <summary>
	/// The assembly that defines GameObject: FillFields gives a field of a concrete component type
	/// from here a child of its own, while other component types are looked up among existing
	/// objects.
	/// </summary>
	static readonly Assembly Stubs = typeof(GameObject).Assembly;
	/// <summary>
	/// Set by Build before anything reads it. AvatarSlotPrefab and every empty UIAtlas field that
	/// FillFields finds receive this same instance.
	/// </summary>
	static UIAtlas atlas;
	/// <summary>
	/// Every object made by Root, in creation order. Build fills and activates them in this order,
	/// and the steps find Managers in it by name.
	/// </summary>
	static readonly List<GameObject> roots = new List<GameObject>();

	/// <summary>Sprite names of the avatar atlas (the one non-avatar is "bigstar").</summary>
	static readonly string[] AvatarSprites = { "avatar_player", "avatar_lady", "avatar_man", "avatar_richman", "bigstar" };

	public static void Build()
	{
		// Clears the list so the fill and activation loops only see the roots of this call.
		roots.Clear();
		GameObject assets = Root("Assets");
		Step.MakePrefab(assets);
		atlas = Add<UIAtlas>(Obj("Atlas", assets));
		// One sprite entry per name, so the atlas holds the five names above.
		foreach (string name in AvatarSprites) atlas.spriteList.Add(new UISpriteData(name));

		GameObject ui = Root("UIRoot");
		ui.AddComponent<AspectRatioManager>();
		// The UICamera's object also carries a Camera. FillFields never creates a Camera child, so
		// empty Camera fields are filled by lookup and can find this one.
		Add<UICamera>(Obj("Camera", ui)).gameObject.AddComponent<Camera>();
		GameObject windows = Obj("Windows", ui);

		// Avatar picker: the HUD's icon opens the carousel of avatar slots.
		GameObject hud = Obj("HUD", ui);
		// Window leaves the picker inactive, with its own Close button.
		GameObject selection = Window("AvatarSelection", windows);
		GameObject carousel = Obj("Carousel", selection);
		Add<UICarousel>(carousel);
		AvatarPopulator populator = Add<AvatarPopulator>(carousel);
		// The slot prefab lives under Assets, which the fill loop skips, so AvatarSlotPrefab sets
		// its icon and atlas itself; atlas must already be assigned.
		populator.prefab = AvatarSlotPrefab(assets);
		// Table is made before Managers, so the activation loop turns on the table before the App
		// under Managers.
		GameObject table = Root("Table");
		GameObject managers = Root("Managers");
		// The table's widgets start before App posts OnDataReady.
		Table(table, assets);
		// Runs after Table because it looks up the seats and scoresPanel by name, and after
		// Managers exists because it searches roots for it.
		GameTable(table, hud, windows, assets);
		AvatarManager avatars = Add<AvatarManager>(Obj("AvatarManager", managers));
		avatars.avatarAtlas = atlas;
		// Bind gives PlayerIcon a UIButton that activates the selection window, and the UISprite
		// goes on the same object.
		avatars.playerIcon = Bind(Obj("PlayerIcon", hud), selection, true).AddComponent<UISprite>();
		avatars.avatarSelection = selection;

		// Mute toggle, on unless the player muted it.
		UIToggle sound = Add<UIToggle>(Obj("SoundButton", hud));
		// A missing key reads as 1, so the toggle starts on; a stored 0 starts it off.
		sound.startsActive = PlayerPrefs.GetInt("AudioPlaybackEnabled", 1) != 0;
		Add<SoundButtonManager>(Obj("SoundButtonManager", managers)).soundButton = sound;
		Add<SoundManager>(Obj("SoundManager", managers));
		Add<WindowsManager>(Obj("WindowsManager", managers));
		Add<App>(Obj("App", managers));
		Add<AuditTracker>(Obj("AuditTracker", managers));
		Add<Localization>(Obj("Localization", managers));

		Add<ErrorPopup>(Window("ErrorPopup", windows));
		Add<NoInternetConnectionMessage>(Window("NoInternetConnectionMessage", windows));
		Add<NoContactsFoundPopup>(Window("NoContactsFoundPopup", windows));


		// Prefab fields are set by hand or at run time.
		foreach (GameObject root in roots) if (root != assets) Fill(root);
		// Roots have been inactive since Root made them. They turn on here in list order (UIRoot,
		// Table, then Managers) once every field is set.
		foreach (GameObject root in roots) if (root != assets) root.SetActive(true);
		Step.Frame();
	}

	/// <summary>The table: the pile, the human's seat and three AI seats in turn order, the score panel.</summary>
	static void Table(GameObject table, GameObject assets)
	{
		// One card prefab under Assets is shared by the pile and all four seats.
		GameObject card = CardPrefab(assets);
		GameObject pile = Obj("MiddlePile", table);
		// The pile is a seat too: Seat makes it its own parent and its own middle pile.
		Seat(Add<PlayerMiddle>(pile), pile, card);
		PlayerAI[] seats = new PlayerAI[4];
		// Index order is turn order. The last entry is the human's seat, and GameTable looks these
		// names up again.
		string[] names = { "playerAI1HandParent", "playerAI2HandParent", "playerAI3HandParent", "playerHandParent" };
		// Characters pair with names by index: AI1 LADY, AI2 RICH_MAN, AI3 MAN, the human LADY.
		PlayerAI.Character[] characters = { PlayerAI.Character.LADY, PlayerAI.Character.RICH_MAN, PlayerAI.Character.MAN, PlayerAI.Character.LADY };
		for (int i = 0; i < seats.Length; i++)
		{
			seats[i] = Add<PlayerAI>(Obj(names[i], table));
			Seat(seats[i], pile, card);
			seats[i].character = characters[i];
			// Only indices 0 to 2 are AI; index 3, the human, gets false.
			seats[i].isAI = i < 3;
			// Beside the seat: a new hand clears every child of the seat.
			seats[i].animationSprite = Add<UISprite>(Obj(names[i] + "Glow", table));
		}
		// Each seat lists the other three in turn order, starting after itself: seat 0 gets 1, 2,
		// 3 and seat 3 gets 0, 1, 2.
		for (int i = 0; i < seats.Length; i++)
			seats[i].opponents = new[] { seats[(i + 1) % 4], seats[(i + 2) % 4], seats[(i + 3) % 4] };

		GameObject panel = Obj("scoresPanel", table);
		// The panel is switched off before its ScoreScreen is added, and it stays off when the
		// Table root is activated.
		panel.SetActive(false);
		ScoreScreen score = Add<ScoreScreen>(panel);
		// Each Widgets call makes four children, field0 to field3, one per player.
		score.columnsSprites = Widgets<UISprite>(panel, "columnsSprites");
		score.avatarsSprites = Widgets<UISprite>(panel, "avatarsSprites");
		score.avatarsLabels = Widgets<UILabel>(panel, "avatarsLabels");
		score.medalsSprites = Widgets<UISprite>(panel, "medalsSprites");
		score.noOfCardsLeftLabels = Widgets<UILabel>(panel, "noOfCardsLeftLabels");
		score.betAmtLabels = Widgets<UILabel>(panel, "betAmtLabels");
		score.amtBeforeLabels = Widgets<UILabel>(panel, "amtBeforeLabels");
		score.amtDiffLabels = Widgets<UILabel>(panel, "amtDiffLabels");
		score.amtAfterLabels = Widgets<UILabel>(panel, "amtAfterLabels");
		score.penaltyLabels = Widgets<UILabel>(panel, "penaltyLabels");
		// Add<Transform> returns the Transform every GameObject already has, so this makes four
		// children and keeps their GameObjects.
		score.penaltyObjects = Array.ConvertAll(Widgets<Transform>(panel, "penaltyObjects"), t => t.gameObject);
	}

	/// <summary>
	/// The GameController and what it drives: the seats and score panel of the table, the HUD, the
	/// bet and play controls, the banners and the windows it opens.
	/// </summary>
	static void GameTable(GameObject table, GameObject hud, GameObject windows, GameObject assets)
	{
		GameController game = Add<GameController>(Obj("GameController", table));
		// The seats are found by the names Table gave them. If those names change there, Find
		// returns null and this line throws.
		game.playerAI1HandParent = table.transform.Find("playerAI1HandParent").gameObject;
		game.playerAI2HandParent = table.transform.Find("playerAI2HandParent").gameObject;
		game.playerAI3HandParent = table.transform.Find("playerAI3HandParent").gameObject;
		game.playerHandParent = table.transform.Find("playerHandParent").gameObject;
		GameObject panel = table.transform.Find("scoresPanel").gameObject;
		game.scoresPanel = panel;
		// The Continue button lives inside the inactive score panel and sends
		// scoreScreenContinueButton to the controller.
		Message(Obj("Continue", panel), game.gameObject, "scoreScreenContinueButton");

		GameObject credits = Obj("creditsLabel", hud);
		credits.AddComponent<UILabel>();
		// One object holds both the UILabel and the TickerLabel, and the controller keeps the
		// TickerLabel.
		game.creditsLabel = credits.AddComponent<TickerLabel>();
		SecretGiftIndicator gift = Add<SecretGiftIndicator>(Obj("SecretGift", hud));
		Message(gift.gameObject, gift.gameObject, "ShowSecretGiftPopUp");
		// Creates Leaderboard under windows early, as the button's target. The Window call below
		// finds this same child and makes it inactive.
		Bind(Obj("Leaderboard", hud), Obj("Leaderboard", windows), true);

		// Bets: the flyout of stakes a card, the steps up and down, the deal.
		GameObject bets = Obj("adjustBetParent", game.gameObject);
		game.adjustBetParent = bets;
		Message(Obj("IncreaseBet", bets), game.gameObject, "increaseBetButton");
		Message(Obj("DecreaseBet", bets), game.gameObject, "decreaseBetButton");
		// Message returns the button, so its UIButton can be read back for the controller.
		game.betFlyoutButton = Message(Obj("betFlyoutButton", bets), game.gameObject, "betFlyoutButtonActualClickHandler").GetComponent<UIButton>();
		GameObject flyout = Obj("BetFlyout", bets);
		flyout.AddComponent<TweenScale>();
		// Four bet buttons, Bet5, Bet10, Bet25 and Bet50, all sending betButtonClickHandler.
		// betButtons keeps them in this order, and each carries its stake in
		// GameObjectData.intData.
		int[] stakes = { 5, 10, 25, 50 };
		game.betButtons = new UIButton[stakes.Length];
		for (int i = 0; i < stakes.Length; i++)
		{
			GameObject bet = Message(Obj("Bet" + stakes[i], flyout), game.gameObject, "betButtonClickHandler");
			Add<GameObjectData>(bet).intData = stakes[i];
			game.betButtons[i] = bet.GetComponent<UIButton>();
		}
		game.betAllButton = Message(Obj("betAllButton", game.gameObject), game.gameObject, "betAllButtonClickHandler").GetComponent<UIButton>();
		game.doubleBetButton = Message(Obj("doubleBetButton", game.gameObject), game.gameObject, "doubleBetButtonClickHandler").GetComponent<UIButton>();
		// A sort button with a Label child and no message binding.
		Add<UILabel>(Obj("Label", Add<UIButton>(Obj("sortButton", game.gameObject)).gameObject));

		game.passLabels = Widgets<UILabel>(game.gameObject, "passLabels");
		game.typesOfAILabels = Widgets<UILabel>(game.gameObject, "typesOfAILabels");
		// Three entries here instead of the default four of Widgets.
		game.noOfCardsLeftLabels = Widgets<UILabel>(game.gameObject, "noOfCardsLeftLabels", 3);
		game.noOfCardsLeftBG = Widgets<UISprite>(game.gameObject, "noOfCardsLeftBG", 3);
		game.cardsButtonBgOffSprites = Widgets<UISprite>(game.gameObject, "cardsButtonBgOffSprites", 7);
		// Each banner gets only a TweenAlpha; nothing is assigned to the controller here.
		foreach (string banner in new[] { "cardsToHoldLabel", "specialCardsSprite", "specialCardsRaySprite", "specialCardsDarkenBgSprite" })
			Obj(banner, game.gameObject).AddComponent<TweenAlpha>();
		// Rest later finds this same Fireworks child and adds its particle effects.
		Obj("Fireworks", Obj("playerWinnerEffect", game.gameObject)).AddComponent<TweenAlpha>();
		// The clips carry only a name.
		game.cardThrowSound = new AudioClip { name = "cardThrow" };
		game.specialCardsSound = new AudioClip { name = "specialCards" };
		game.playerWinFireworks = new AudioClip { name = "fireworks" };

		// The happy hours of the week, a block a day.
		GameObject calendarEvent = Obj("CalendarEvent", assets);
		// CalendarEvent sits under Assets, which the fill loop skips, so it is filled here at
		// once; its type lookups see only the objects made so far.
		Fill(Add<UICalendarEvent>(calendarEvent).gameObject);
		game.happyHourCalendars = Widgets<UICalendarBlock>(game.gameObject, "happyHourCalendars", 7);
		// All seven blocks share the one prefab.
		foreach (UICalendarBlock block in game.happyHourCalendars) block.prefab = calendarEvent;

		// Windows the game opens.
		BribeWindow bribe = Add<BribeWindow>(Obj("Bribe", windows));
		// The bribe popup is an inactive child of Bribe with its own Close button; its label and
		// sprite belong to the controller.
		bribe.bribeWindow = Window("Popup", bribe.gameObject);
		game.bribeWindowLabel = Add<UILabel>(Obj("bribeWindowLabel", bribe.bribeWindow));
		game.bribeWindowSprite = Add<UISprite>(Obj("bribeWindowSprite", bribe.bribeWindow));
		// The level-up gift overlay of the first levels, closed through hideGift.
		game.feedbackOverlayGift = Window("feedbackOverlayGift", windows, false);
		Message(Obj("Close", game.feedbackOverlayGift), game.gameObject, "hideGift");
		GameObject coupon = Window("NewCoupon", windows);
		Add<NewCouponWindow>(coupon);
		foreach (string label in new[] { "couponTitleLabel", "descriptionLabel", "expirationLabel", "windowTitleLabel", "totalAmountLabel" })
			Add<UILabel>(Obj(label, coupon));
		Message(Obj("saveButton", coupon), coupon, "Save");
		Message(Obj("redeemButton", coupon), coupon, "Redeem");
		// The table's gift label shows the level-5 teaser, which closes itself when its tween ends.
		Message(Add<UILabel>(Obj("giftLabel", game.gameObject)).gameObject, game.gameObject, "showTeaser");
		Level5GiftTeaser teaser = Add<Level5GiftTeaser>(Window("Level5GiftTeaser", windows));
		TweenAlpha teaserTween = Add<TweenAlpha>(teaser.gameObject);
		teaserTween.duration = 3f;
		teaserTween.eventReceiver = teaser.gameObject;
		// When the 3 second tween ends, the teaser's object gets OnFinished.
		teaserTween.callWhenFinished = "OnFinished";
		Add<OnDisableResetTweens>(teaser.gameObject);
		Add<Level5Award>(Window("Level5Award", windows));
		Add<SecretGiftWindow>(Window("SecretGiftWindow", windows));
		Add<SecretGiftAnimation>(Window("SecretGiftAnimation", windows));
		GameObject levelUp = Window("LevelUp", windows, false);
		Message(Obj("Close", levelUp), levelUp, "Continue");
		Add<LevelUpWindow>(levelUp);
		GameObject ratings = Window("Ratings", windows, false);
		Add<RatingsFlow>(ratings);
		Message(Obj("Rate", ratings), ratings, "Rate");
		Message(Obj("Close", ratings), ratings, "Decline");

		GameObject leaderboard = Window("Leaderboard", windows);
		UILeaderboard board = Add<UILeaderboard>(leaderboard);
		GameObject plate = Obj("RankPlate", assets);
		// RankPlate is under Assets too, so it is filled here rather than by the loop in Build.
		Fill(Add<UIRankPlate>(plate).gameObject);
		board.rankPlate = plate;
		// Each tab: a button with its label, and the overlay that dims it while another tab is shown.
		Func<string, GameObject> tab = name => {
			GameObject button = Message(Obj(name, leaderboard), leaderboard, "Press" + name);
			Add<UILabel>(Obj("Label", button));
			return Obj("Overlay", button);
		};
		board.hourlyOverlay = tab("Hourly");
		board.dailyOverlay = tab("Daily");
		board.weeklyOverlay = tab("Weekly");
		board.profileGroup = Add<UIProfile>(Window("Profile", leaderboard));
		GameObject rankWin = Obj("RankWin", leaderboard);
		UIRankWin win = Add<UIRankWin>(rankWin);
		// Three plates, rankPlates0 to rankPlates2, kept as GameObjects, each given a rewardLabel
		// and a rankLabel.
		win.rankPlates = Array.ConvertAll(Widgets<Transform>(rankWin, "rankPlates", 3), t => t.gameObject);
		win.rewardLabels = Array.ConvertAll(win.rankPlates, p => Add<UILabel>(Obj("rewardLabel", p)));
		win.rankLabels = Array.ConvertAll(win.rankPlates, p => Add<UILabel>(Obj("rankLabel", p)));
		string[] collects = { "CollectHourly", "CollectDaily", "CollectWeekly" };
		// The Collect button of plate i sends collects[i]: plate 0 CollectHourly, plate 1
		// CollectDaily, plate 2 CollectWeekly.
		for (int i = 0; i < collects.Length; i++)
		{
			Message(Obj("Collect", win.rankPlates[i]), rankWin, collects[i]);
			// A plate shows only when a win is reported.
			win.rankPlates[i].SetActive(false);
		}

		// The order of these steps matters. Rest looks up Store, Settings (made in Platform),
		// ItemsGranted, BonusImpulse, CoinStacks and the Coin prefab by name, so it runs last.
		Store(game, hud, windows, assets);
		// Managers was made before GameTable was called, so this Find returns it.
		OutOfCredits(windows, roots.Find(r => r.name == "Managers"));
		Platform(hud, windows, assets);
		Rewards(game, hud, windows, assets, roots.Find(r => r.name == "Managers"));
		Rest(game, hud, windows, assets, roots.Find(r => r.name == "Managers"));
	}

	/// <summary>
	/// The store window with its packages, previews and buttons, the HUD's store, no-ads and coupon
	/// buttons, and the store's own windows (VIP offer, receipts, messages).
	/// </summary>
	static void Store(GameController game, GameObject hud, GameObject windows, GameObject assets)
	{
		// The store window has no Close button of its own; the Close child below sends Close to
		// the StoreManager instead.
		GameObject store = Window("Store", windows, false);
		GeneralPurchaseWindow purchase = Add<GeneralPurchaseWindow>(Obj("StoreManager", windows));
		purchase.storeWindow = store;
		Message(Obj("Close", store), purchase.gameObject, "Close");
		// AddComponent(Type) adds each of these eight to the store window directly, without the
		// existing-component check that Add makes.
		foreach (Type t in new[] { typeof(StoreWindow), typeof(StoreWindowManager), typeof(StoreController), typeof(StoreViewUI), typeof(StoreCouponQueuer), typeof(CouponDisplay), typeof(ScalePurchasesWindow), typeof(ExternalStoreWindowControl) })
			store.AddComponent(t);
		ScalePurchaseOnShow packages = Add<ScalePurchaseOnShow>(Obj("Packages", store));
		purchase.packages = packages;
		// Package1 to Package3, each a button with a SaleText child, fill the three containers in
		// order.
		BuyItem[] items = new BuyItem[3];
		for (int i = 0; i < items.Length; i++)
		{
			items[i] = Add<BuyItem>(Obj("Package" + (i + 1), packages.gameObject));
			Add<UIButton>(items[i].gameObject);
			Add<BuyItemSaleText>(Obj("SaleText", items[i].gameObject));
		}
		packages.containerOne = items[0];
		packages.containerTwo = items[1];
		packages.containerThree = items[2];
		GameObject buyOne = Add<UIButton>(Obj("BuyPackage1", store)).gameObject;
		// BuyPackage1 targets the StoreManager object.
		Add<PurchaseWithCaller>(buyOne).target = purchase.gameObject;
		Add<UIButton>(Obj("NoAds", store)).gameObject.AddComponent<NoAdsButton>();
		Add<UIButton>(Obj("Restore", store)).gameObject.AddComponent<ButtonRestoreTransactions>();
		Add<GeneralFreeItemOffer>(Obj("FreeItemOffer", store));
		Add<IfPurchaserDisable>(Add<UILabel>(Obj("FirstPurchaseBonus", store)).gameObject);

		// The previews of what a package gives: falling eggs, key rings and power-up icons.
		GameObject egg = Obj("Egg", assets);
		Add<UISprite>(egg).spriteName = "egg";
		Add<Rigidbody>(Obj("Shell", egg));
		Add<StoreEggs>(Obj("Eggs", store)).eggPrefab = egg;
		GameObject ring = Obj("KeyRing", assets);
		Add<UISprite>(ring).spriteName = "key_ring";
		// The key is a child of the ring, carrying a Rigidbody and a SpringPosition.
		Add<SpringPosition>(Add<Rigidbody>(Obj("Key", ring)).gameObject);
		Add<storeKeys>(Obj("Keys", store)).keyRing = ring;
		GameObject powerUp = Obj("PowerUp", assets);
		Add<UISprite>(powerUp).spriteName = "powerup";
		Add<storePowerUps>(Obj("PowerUps", store)).powerUp = powerUp;

		// The HUD: the store, the no-ads upgrade or more credits in its place, the coupons.
		Add<ButtonOpenStore>(Add<UIButton>(Obj("StoreButton", hud)).gameObject);
		// The HUD's NoAds and BuyMore are separate buttons, both kept by the controller: one
		// carries NoAdsButton, the other opens the store.
		game.noAds = Add<UIButton>(Obj("NoAds", hud));
		game.noAds.gameObject.AddComponent<NoAdsButton>();
		game.buyMore = Add<UIButton>(Obj("BuyMore", hud));
		game.buyMore.gameObject.AddComponent<ButtonOpenStore>();
		GameObject coupons = Add<UIButton>(Obj("Coupons", hud)).gameObject;
		Add<ButtonOpenStore>(coupons);
		// The counter label is kept by the controller and also given to CouponsButton as a
		// GameObject.
		game.couponCounter = Add<UILabel>(Obj("amountLabel", coupons));
		Add<CouponsButton>(coupons).amountLabel = game.couponCounter.gameObject;
		Add<UISprite>(Obj("numberBG", coupons)).spriteName = "coupon_badge";
		CouponShineButton shine = Add<CouponShineButton>(coupons);
		shine.frame = 30;
		// The chained assignment makes the coupon shine and the controller's buttonShine the same
		// object.
		shine.buttonShine = game.buttonShine = Obj("buttonShine", coupons);
		Add<Animation>(Add<UISprite>(shine.buttonShine).gameObject);
		GameObject adsTag = Add<UISprite>(Obj("RemoveAdsTag", hud)).gameObject;
		// Only the tag is set on this object; SlotsRemoveAdsTagHandler goes on the HUD itself.
		adsTag.tag = "AdsState";
		Add<SlotsRemoveAdsTagHandler>(hud);

		// The store's own windows.
		BonusImpulseWindow impulse = Add<BonusImpulseWindow>(Window("BonusImpulse", windows));
		impulse.itemOne = Add<PurchaseItem>(Obj("itemOne", impulse.gameObject));
		impulse.itemTwo = Add<PurchaseItem>(Obj("itemTwo", impulse.gameObject));
		impulse.itemThree = Add<PurchaseItem>(Obj("itemThree", impulse.gameObject));
		// The offer window reports to the same GeneralPurchaseWindow as the store.
		Add<GeneralOfferWindow>(Window("Offer", windows)).windowManager = purchase;
		Add<GeneralPurchaseCompleteWindow>(Window("PurchaseComplete", windows));
		Add<GeneralStoreMessagePopup>(Window("StoreMessage", windows));
		// One window per receipt type, named after the type (for example CreditsReceipt), each
		// with a Close button.
		foreach (Type t in new[] { typeof(CreditsReceipt), typeof(ClubsReceipt), typeof(EggsReceipt), typeof(KeysReceipt) })
			Window(t.Name, windows).AddComponent(t);
		Add<SpecialPurchasesManager>(Obj("SpecialPurchasesManager", roots.Find(r => r.name == "Managers")));
	}

	/// <summary>The out-of-credits flow and its popups: message, whale reward, video, Facebook, ad, coupon, share.</summary>
	static void OutOfCredits(GameObject windows, GameObject managers)
	{
		// Made without a Close button; here the message gets only its header label.
		GameObject message = Window("OutOfCreditsMessage", windows, false);
		Add<OutOfCreditsMessage>(message).header = Add<UILabel>(Obj("header", message));
		// Setup runs now, while the window's root is still inactive.
		message.GetComponent<OutOfCreditsMessage>().Setup(null);
		Add<OOCFlow>(Obj("OOCFlow", managers));
		Add<StoreClosedContextHandler>(Obj("StoreClosedContextHandler", managers));

		GameObject whale = Window("OOCWhaleReward", windows, false);
		Add<OOCWhaleRewardWindow>(whale);
		Message(Obj("Collect", whale), whale, "Collected");
		GameObject video = Window("WatchVideosPopup", windows, false);
		Add<WatchVideosPopupStandalone>(video);
		Add<EarnMoreWindow>(video);
		Message(Obj("videoButton_enabled", video), video, "videoClicked");
		// Bind with false: the close button deactivates the video popup.
		Bind(Obj("closeButton", video), video, false);
		GameObject login = Window("FacebookLogin", windows, false);
		Add<FacebookLoginPopup>(login);
		// Connect both sends Connect to the popup and deactivates it; one UIButton carries both
		// bindings because Add reuses it.
		Bind(Message(Obj("Connect", login), login, "Connect"), login, false);
		Message(Obj("Close", login), login, "Close");
		GameObject receipt = Window("FacebookLoginReceipt", windows, false);
		Add<FacebookLoginReceiptPopup>(receipt);
		Bind(Message(Obj("Collect", receipt), receipt, "Collect"), receipt, false);
		GameObject invite = Window("FacebookInvite", windows, false);
		Add<FacebookInvitePopup>(invite);
		Bind(Message(Obj("Invite", invite), invite, "Invite"), invite, false);
		Message(Obj("Close", invite), invite, "Close");
		Add<DisplayAdWindow>(Window("DisplayAd", windows, false));
		GameObject bonus = Window("BonusCollect", windows);
		Add<GeneralBonusCollectWindow>(bonus);
		Message(Obj("Collect", bonus), bonus, "Collect");
		GameObject share = Window("ShareViral", windows);
		Add<ShareViralPopup>(share);
		// Both share buttons send the same DoShare method.
		Message(Obj("FacebookButton", share), share, "DoShare");
		Message(Obj("PinterestButton", share), share, "DoShare");
	}

	/// <summary>
	/// The daily bonus button, the server awards and their "you have earned" window, the VIP gifts,
	/// the consolation award, the coin stacks and the prize board.
	/// </summary>
	static void Rewards(GameController game, GameObject hud, GameObject windows, GameObject assets, GameObject managers)
	{
		// The controller keeps the daily bonus button, and Rest later adds a rotating Glow child
		// to it.
		game.bonusCollectButton = Add<UIButton>(Obj("DailyBonus", hud));
		Add<CollectDailyBonusButton>(game.bonusCollectButton.gameObject);
		Add<BonusCollectEffect>(game.bonusCollectButton.gameObject);
		// Each manager gets an object named after its type under Managers.
		foreach (Type t in new[] { typeof(AwardController), typeof(VipRecognitionFriday), typeof(VipRecognitionFeedback), typeof(ConsolationAward) })
			Obj(t.Name, managers).AddComponent(t);

		GameObject granted = Window("ItemsGranted", windows, false);
		ItemsGrantedWithDescription items = Add<ItemsGrantedWithDescription>(granted);
		string[] groups = { "_CreditsLabel", "_KeysLabel", "_EggsLabel", "_PowerupsLabel", "_ClubsLabel" };
		// For "_CreditsLabel", Substring(1, 13 - 6) is "Credits", so the label sits at
		// ItemsGranted/Groups/CreditsGroup/_CreditsLabel. Each label is stored by reflection into
		// the private field of the same name. If a field is renamed, GetField returns null and
		// this throws.
		foreach (string label in groups)
			typeof(ItemsGrantedWithDescription).GetField(label, BindingFlags.NonPublic | BindingFlags.Instance)
				.SetValue(items, Add<UILabel>(Obj(label, Obj(label.Substring(1, label.Length - 6) + "Group", Obj("Groups", granted)))));
		// Nothing granted: every group hides, and the window with them.
		Add<DeactivateParentWhenAllChildrenAreInactive>(Obj("Groups", granted));
		// The granted groups stand in rows, from the top.
		Vector3[] rows = new Vector3[groups.Length];
		// Row i sits 60 units lower: y is 0, -60, -120, -180 and -240 for the five groups. The
		// rows go into the private GroupPositions.
		for (int i = 0; i < rows.Length; i++) rows[i] = new Vector3(0, -60 * i, 0);
		typeof(ItemsGrantedWithDescription).GetField("GroupPositions", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(items, rows);
		// Collect sends CollectButtonPressed and deactivates the window.
		Bind(Message(Obj("Collect", granted), granted, "CollectButtonPressed"), granted, false);

		GameObject feedback = Window("VipFeedback", windows, false);
		Add<VipFeedbackPopup>(feedback);
		// Yes and No sit under a feedbackPrompt child, while the thankYouPrompt child has only a
		// closing button.
		Message(Obj("Yes", Obj("feedbackPrompt", feedback)), feedback, "yesFeedback");
		Message(Obj("No", Obj("feedbackPrompt", feedback)), feedback, "noFeedback");
		Bind(Obj("Close", Obj("thankYouPrompt", feedback)), feedback, false);
		GameObject consolation = Window("ConsolationAward", windows, false);
		Add<ConsolationAwardPopup>(consolation);
		Message(Obj("Collect", consolation), consolation, "collectButtonPressed");

		// The coin stacks fly to the credits; each coin tells its stack when it lands.
		GameObject coin = Obj("Coin", assets);
		Add<UISprite>(coin).spriteName = "coin";
		coin.AddComponent<GeneralCoin>();
		// The stacks live under UIRoot, the HUD's parent, where Rest later finds CoinStacks.
		GeneralCoinStackManager stacks = Add<GeneralCoinStackManager>(Obj("CoinStacks", hud.transform.parent.gameObject));
		stacks.coinStacks = new GeneralCoinStack[3];
		// Three stacks, Stack0 to Stack2. Each uses the coin's UISprite as its prefab and flies to
		// the credits label made in GameTable.
		for (int i = 0; i < stacks.coinStacks.Length; i++)
		{
			stacks.coinStacks[i] = Add<GeneralCoinStack>(Obj("Stack" + i, stacks.gameObject));
			stacks.coinStacks[i].coinPrefab = coin.GetComponent<UISprite>();
			stacks.coinStacks[i].cashOutTarget = game.creditsLabel.transform;
		}
		stacks.coinEndSound = new AudioClip { name = "coinEnd" };
		stacks.SendCoinReachedEventTo = game.gameObject;

		// Obj finds the Leaderboard window made in GameTable rather than making a new one.
		GameObject prizes = Obj("Prizes", Obj("Leaderboard", windows));
		GameObject plate = Obj("PrizePlate", assets);
		Fill(Add<UIPrizePlate>(plate).gameObject);
		Add<UIPrizeboard>(prizes).prizePlate = plate;
		// BonusImpulse and NewCoupon must already exist; Store and GameTable made them.
		Add<UIPlayerCard>(Obj("PlayerCard", Obj("BonusImpulse", windows)));
		Add<SecretGiftTeaser>(Window("SecretGiftTeaser", windows));
		Add<CouponInfo>(Obj("CouponInfo", Obj("NewCoupon", windows)));
	}

	/// <summary>
	/// More games and the cross-promotion, the debug tools behind the device check, the feedback
	/// overlay, the language picker, and the first commit's effects on what they animate.
	/// </summary>
	static void Rest(GameController game, GameObject hud, GameObject windows, GameObject assets, GameObject managers)
	{
		game.showAICards = false;
		GameObject tile = Obj("GameTile", assets);
		Add<UIButton>(tile);
		MoreGamesTile gameTile = Add<MoreGamesTile>(tile);
		// Fill sets the tile's fields, including buttonLabel, which the next line reads.
		Fill(tile);
		gameTile.buttonLabel.text = "GET IT";
		GameObject moreGames = Window("MoreGames", windows);
		MoreGames grid = Add<MoreGames>(moreGames);
		grid.prefab = tile;
		foreach (string icon in new[] { "SlotsHeaven", "VPoker", "Blackjack", "Solitaire" })
			grid.gameIcons.Add(new Texture2D(1, 1) { name = icon });
		// UIButtonLog goes on first; Bind then adds the button and the activation of MoreGames.
		Bind(Add<UIButtonLog>(Obj("MoreGamesButton", hud)).gameObject, moreGames, true);
		GameObject promo = Obj("CrosspromoItem", assets);
		CrosspromoItem item = Add<CrosspromoItem>(promo);
		Fill(promo);
		// The promo prefab is its own button and sends ClickedPromo to itself.
		Message(promo, promo, "ClickedPromo");
		GameObject crossPromo = Window("CrossPromo", windows);
		Add<MoreGamesWindow>(crossPromo).itemPrefab = promo;
		Bind(Obj("CrossPromoButton", hud), crossPromo, true);

		// The debug panel opens on a double click of the trigger, or a swipe, on an allowed device.
		DebugGameTriggerBox trigger = Add<DebugGameTriggerBox>(Obj("DebugTrigger", hud));
		DebugGame panel = Add<DebugGame>(Obj("DebugPanel", trigger.gameObject));
		panel.guiSkin = new GUISkin();
		// Both Obj calls name the same child. The first creates it with a CouponCheater and the
		// second finds it, so the button sends JustGiveMeACoupon to itself and panel.couponCheater
		// is that same object.
		Message(Add<CouponCheater>(Obj("couponCheater", panel.gameObject)).gameObject, panel.couponCheater = Obj("couponCheater", panel.gameObject), "JustGiveMeACoupon");
		trigger.debugObject = panel.gameObject;
		// The trigger and the swipe both point at the one debug panel.
		Add<DebugGameSwipeGesture>(Obj("DebugSwipe", hud)).debugObject = panel.gameObject;

		// FeedbackOverlay sits under UIRoot, and its four children are inactive and have no Close
		// buttons.
		FeedbackOverlay overlay = Add<FeedbackOverlay>(Obj("FeedbackOverlay", hud.transform.parent.gameObject));
		foreach (string name in new[] { "levelUpGameobject", "redeemHandGameobject", "getKeyGameobject", "tryAgainGameobject" })
			Window(name, overlay.gameObject, false);
		Add<GameAppBootstrapper>(Obj("GameAppBootstrapper", managers));
		Add<WebviewPlugin>(Obj("WebviewPlugin", managers));
		Add<ShaderQuality>(Obj("ShaderQuality", managers));

		// The language picker in the settings, and the dim behind the settings while open.
		GameObject settings = windows.transform.Find("Settings").gameObject;
		GameObject language = Obj("LanguageToggle", assets);
		Add<UIToggle>(language);
		Add<SetColorOnSelection>(Add<UILabel>(Obj("Label", language)).gameObject);
		LanguageRadioButtons languages = Add<LanguageRadioButtons>(Obj("Languages", settings));
		// The toggle under Assets is the button prefab of the languages, and the settings
		// transform is their window root.
		languages.buttonPrefab = language.GetComponent<UIToggle>();
		languages.windowRoot = settings.transform;
		GameObject dim = Add<UISprite>(Obj("Dim", windows)).gameObject;
		dim.GetComponent<UISprite>().spriteName = "dim";
		// The dim starts inactive and sets alpha 0.5 on enable; ActivePartners on Settings lists
		// it as its one partner.
		dim.SetActive(false);
		Add<SetAlphaOnEnable>(dim).alpha = 0.5f;
		Add<ActivePartners>(settings).partners = new[] { dim };

		// Effects on what they animate.
		Add<WelcomeEffect>(game.welcomeScreen = Obj("welcomeScreen", game.gameObject));
		// Finds the Fireworks child made in GameTable, which already has a TweenAlpha.
		GameObject fireworks = Obj("Fireworks", Obj("playerWinnerEffect", game.gameObject));
		Add<FireworkColorChanger>(fireworks);
		// The ParticleSystem goes on Fireworks, and the particle cleanup goes on its parent,
		// playerWinnerEffect.
		Add<OnDisableDestroyParticles>(fireworks.transform.parent.gameObject).particleSystems = new[] { Add<ParticleSystem>(fireworks) };
		game.invalidThrowLabel = Add<UILabel>(Obj("invalidThrowLabel", game.gameObject));
		Add<TweenAlpha>(game.invalidThrowLabel.gameObject);
		Add<HideSelfAfterTweens>(game.invalidThrowLabel.gameObject);
		game.eggIndicator = Add<UISprite>(Obj("eggIndicator", game.gameObject));
		Add<SpriteChange>(game.eggIndicator.gameObject).sprite = game.eggIndicator;
		// Coin is the prefab Rewards made under Assets; the colour changer gets its UISprite.
		Add<ChangeFlatChipColor>(assets.transform.Find("Coin").gameObject).sprite = assets.transform.Find("Coin").GetComponent<UISprite>();
		Add<OnDisableResetTweens>(windows.transform.Find("LevelUp").gameObject);
		Add<OnDisableResetTweensAdvanced>(game.adjustBetParent.transform.Find("BetFlyout").gameObject);
		// The details label goes into ItemsGranted beside the Groups child, and the two private
		// string fields of its replacer are set by name.
		OnLocalizeReplaceStringAll replace = Add<OnLocalizeReplaceStringAll>(Add<UILabel>(Obj("_DetailsLabel", windows.transform.Find("ItemsGranted").gameObject)).gameObject);
		typeof(OnLocalizeReplaceStringAll).GetField("oldValue", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(replace, "(space)(space)");
		typeof(OnLocalizeReplaceStringAll).GetField("newValue", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(replace, "(space)");
		GameObject leaderboard = windows.transform.Find("Leaderboard").gameObject;
		// The scroll bar is a child of the leaderboard, handed to a ResetScrollBar on the Hourly
		// tab button made in GameTable.
		Add<ResetScrollBar>(leaderboard.transform.Find("Hourly").gameObject).bar = Add<UIScrollBar>(Obj("ScrollBar", leaderboard));
		Add<rotate>(Add<UISprite>(Obj("Glow", game.bonusCollectButton.gameObject)).gameObject);
		Add<shake>(hud.transform.Find("SecretGift").gameObject);
		Add<Spin>(Add<UISprite>(Obj("Rays", windows.transform.Find("SecretGiftAnimation").gameObject)).gameObject);
		// Transform.Find follows the path AvatarSelection/Carousel down from the windows object.
		GameObject carousel = windows.transform.Find("AvatarSelection/Carousel").gameObject;
		Add<SpinWithMouse>(carousel).target = carousel.transform;
		// The arrow turns the carousel through the hinge on its body.
		Add<Rigidbody>(carousel);
		// ArrowLeft sits beside the carousel in AvatarSelection, and its spinner gets the
		// HingeJoint added to the carousel, which already has a Rigidbody.
		Add<UICarouselArrowSpin>(Add<UIButton>(Obj("ArrowLeft", carousel.transform.parent.gameObject)).gameObject).hinge = Add<HingeJoint>(carousel);
		Add<UISliderColors>(Add<UISlider>(Obj("progressBar", windows.transform.Find("BonusImpulse").gameObject)).gameObject);
		// CoinStacks is found under UIRoot, where Rewards put it.
		GameObject coinGlow = Obj("coinGlow", hud.transform.parent.Find("CoinStacks").gameObject);
		Add<FreezeRotation>(coinGlow);
		Add<FreezeLocalPosition>(coinGlow);
		Add<WindowAutoYaw>(windows.transform.Find("Store").gameObject);
		// The list of platforms to disable holds only ANDROID.
		DisableObjectOnPlatform iosOnly = Add<DisableObjectOnPlatform>(Add<UIButton>(Obj("GameCenterButton", hud)).gameObject);
		iosOnly.platformsToDisable = new[] { DisableObjectOnPlatform.Platform.ANDROID };

		// NGUI's example inventory: a random item on click, shown in its slot.
		InvEquipment equipment = Add<InvEquipment>(Obj("Inventory", hud.transform.parent.gameObject));
		Add<EquipItems>(equipment.gameObject);
		Add<UIButton>(equipment.gameObject);
		Add<EquipRandomItem>(equipment.gameObject).equipment = equipment;
		Add<InvDatabase>(equipment.gameObject).items.Add(new InvBaseItem { name = "Sword" });
		Add<UIEquipmentSlot>(Obj("Slot", equipment.gameObject)).equipment = equipment;
	}

	/// <summary>The update prompt, and the settings window with a notification switch per type.</summary>
	static void Platform(GameObject hud, GameObject windows, GameObject assets)
	{
		GameObject update = Window("UpdateAppPrompt", windows);
		Add<UpdateAppPrompt>(update);
		Message(Obj("clickButton", update), update, "updateClicked");

		// The switch prefab under Assets is filled here so that slider and light, read next, are
		// set.
		GameObject switchPrefab = Obj("PushSlider", assets);
		UIPushSlider slider = Add<UIPushSlider>(switchPrefab);
		Fill(switchPrefab);
		// Each switch calls its own OnSliderChange when its slider changes.
		slider.slider.onChange.Add(new EventDelegate(slider, "OnSliderChange"));
		Add<UISprite>(slider.light).spriteName = "switch_on";
		GameObject settings = Window("Settings", windows);
		PushNotificationSliders sliders = Add<PushNotificationSliders>(settings);
		sliders.prefab = switchPrefab;
		// pushList gets every value of UI_PUSH_TYPE, in the ascending value order Enum.GetValues
		// returns.
		sliders.pushList.AddRange((PushNotificationSliders.UI_PUSH_TYPE[])Enum.GetValues(typeof(PushNotificationSliders.UI_PUSH_TYPE)));
		Bind(Obj("SettingsButton", hud), settings, true);
	}

	/// <summary>A button that sends a method of the target, as the scene's UIButtonMessage bindings did.</summary>
	static GameObject Message(GameObject button, GameObject target, string method)
	{
		// Add reuses an existing UIButton, so one button can carry several bindings.
		// UIButtonMessage is reused too, so a second Message on the same object overwrites its
		// target and method.
		Add<UIButton>(button);
		UIButtonMessage message = Add<UIButtonMessage>(button);
		message.target = target;
		message.functionName = method;
		return button;
	}

	/// <summary>
	/// Points a seat's parent at its own object, its middle pile at pile and its card prefab at
	/// card; the pile itself goes through this as well.
	/// </summary>
	static void Seat(BigTwoPlayer seat, GameObject pile, GameObject card)
	{
		seat._parent = seat.gameObject;
		seat._middlePile = pile;
		seat.pokerCardPrefab = card;
	}

	/// <summary>One widget a player (or count of them), children named field0, field1...</summary>
	static T[] Widgets<T>(GameObject parent, string field, int count = 4) where T : Component
	{
		// Children are named field plus index, and existing children with those names are reused
		// with their components.
		T[] widgets = new T[count];
		for (int i = 0; i < widgets.Length; i++) widgets[i] = Add<T>(Obj(field + i, parent));
		return widgets;
	}

	/// <summary>The card: a button with the gesture, its Background, shadow and face.</summary>
	static GameObject CardPrefab(GameObject assets)
	{
		GameObject card = Obj("Card", assets);
		card.AddComponent<UIButton>();
		card.AddComponent<GestureCardObject>();
		card.AddComponent<PokerCardAttached>();
		Add<UISprite>(Obj("Background", card)).spriteName = "card_back";
		Add<UISprite>(Obj("SpriteShadow2", card)).spriteName = "card_shadow";
		Add<UILabel>(Obj("Face", card));
		return card;
	}

	static GameObject AvatarSlotPrefab(GameObject assets)
	{
		GameObject slot = Obj("Avatar", assets);
		AvatarSlot avatarSlot = Add<AvatarSlot>(slot);
		avatarSlot.icon = Add<UISprite>(slot);
		avatarSlot.icon.atlas = atlas;
		return slot;
	}

	/// <summary>An inactive window, with a Close button that deactivates it unless the window closes itself.</summary>
	static GameObject Window(string name, GameObject parent, bool closeButton = true)
	{
		GameObject window = Obj(name, parent);
		// Inactive from the start, so the window shows only once something activates it.
		window.SetActive(false);
		if (closeButton) Bind(Obj("Close", window), window, false);
		return window;
	}

	/// <summary>A button that sets the target active or inactive, as UIButtonActivate does.</summary>
	static GameObject Bind(GameObject button, GameObject target, bool state)
	{
		Add<UIButton>(button);
		// Unlike Add, this calls AddComponent directly, so each call on the same button adds
		// another UIButtonActivate.
		UIButtonActivate activate = button.AddComponent<UIButtonActivate>();
		activate.target = target;
		activate.state = state;
		return button;
	}

	static GameObject Root(string name)
	{
		GameObject go = new GameObject(name);
		// Inactive so nothing under it is enabled before Build has filled the fields; Build's loop
		// does the first activation.
		go.SetActive(false);
		roots.Add(go);
		return go;
	}

	static GameObject Obj(string name, GameObject parent)
	{
		// Find or create: a child of that name is returned as it is, so repeated calls return the
		// same child and later steps reach objects made earlier.
		Transform found = parent.transform.Find(name);
		if (found != null) return found.gameObject;
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	static T Add<T>(GameObject go) where T : Component
	{
		// Get or add, so this helper puts at most one component of type T on an object.
		T c = go.GetComponent<T>();
		return c != null ? c : go.AddComponent<T>();
	}

	static void Fill(GameObject root)
	{
		// includeInactive is true, so objects left inactive by Window are filled too.
		foreach (MonoBehaviour mb in root.GetComponentsInChildren<MonoBehaviour>(true)) FillFields(mb);
	}

	static bool Serialized(FieldInfo f)
	{
		// A field counts as serialized when it is an instance field, not readonly, not marked
		// NonSerialized, and either public or marked SerializeField.
		return !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)
			&& (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
	}

	static void FillFields(MonoBehaviour mb)
	{
		// Only behaviours from the game's assembly get children and lookups; other behaviours have
		// only strings, arrays, lists and UIAtlas fields filled.
		bool own = mb.GetType().Assembly == Game;
		// Walks from the script's type up to MonoBehaviour. DeclaredOnly reads only each level's
		// own fields, so each base class's private fields are visited once.
		for (Type t = mb.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (!Serialized(f)) continue;
				Type ft = f.FieldType;
				object value = f.GetValue(mb);
				// A null string becomes empty; a string already set is kept.
				if (ft == typeof(string)) { if (value == null) f.SetValue(mb, ""); continue; }
				// A null array becomes an empty array of its element type; a null UILabel[], for
				// example, becomes a UILabel[0].
				if (ft.IsArray) { if (value == null) f.SetValue(mb, Array.CreateInstance(ft.GetElementType(), 0)); continue; }
				// A null List<T> gets a new, empty list.
				if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) { if (value == null) f.SetValue(mb, Activator.CreateInstance(ft)); continue; }
				// Fields of non-Unity types, and Unity objects already set, are left untouched.
				if (!typeof(UnityEngine.Object).IsAssignableFrom(ft) || (value as UnityEngine.Object) != null) continue;
				// Every empty UIAtlas field, in a behaviour from any assembly, gets the one atlas.
				if (ft == typeof(UIAtlas)) { f.SetValue(mb, atlas); continue; }
				if (!own) continue;
				// For a GameObject field named panel, the child "panel" is found or made under the
				// behaviour's object.
				if (ft == typeof(GameObject)) f.SetValue(mb, Obj(f.Name, mb.gameObject));
				else if (ft == typeof(Transform)) f.SetValue(mb, Obj(f.Name, mb.gameObject).transform);
				else if (typeof(Component).IsAssignableFrom(ft) && ft.Assembly == Stubs && !ft.IsAbstract && ft != typeof(Camera))
				{
					// A concrete component type from the GameObject assembly, other than Camera,
					// gets a child named after the field that carries that component.
					GameObject child = Obj(f.Name, mb.gameObject);
					Component c = child.GetComponent(ft) ?? child.AddComponent(ft);
					f.SetValue(mb, c);
					// The new component is filled at once by the same rules.
					if (c is MonoBehaviour) FillFields((MonoBehaviour)c);
				}
				else if (typeof(Component).IsAssignableFrom(ft))
				{
					// Other component types, Camera among them, come from existing objects: the
					// first one Resources.FindObjectsOfTypeAll returns. When none is found, the
					// field stays null.
					UnityEngine.Object[] found = Resources.FindObjectsOfTypeAll(ft);
					if (found.Length > 0) f.SetValue(mb, found[0]);
				}
			}
		}
	}
}
