/*
 * Drives the built scene through SceneTest's shell to check the rewards around the card table: the
 * daily bonus, the Friday VIP gift and the feedback prompt after a purchase, the coin-stack
 * animation, the level-five secret gift and its teaser, the progressive jackpot with the knobs a
 * sync brings, and the consolation award. Each test starts from a fresh data folder and game
 * server. Restart rebuilds the scene on the same saved data, which is how the tests check that
 * state survives a new run. Credit checks compare against a value read just before the action, so
 * they hold whatever the starting balance is.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RewardsTests : SceneTest
{
	[Fact]
	public void TheDailyBonusPaysWhenReadyOnceAPeriodAndSchedulesItsReminder()
	{
		// A fresh save has never collected the bonus, so once the HUD has run its first frames the
		// label must read READY!.
		Do("frames 40");
		Assert.Equal("READY!", Text("UIRoot/HUD/DailyBonus/collectLabel"));
		decimal before = App.Player.credits;
		// Logged captures stderr only while the click runs, so the notification call has to be
		// made during the click itself, in the same step that pays.
		Assert.Contains("postNotification(DAILYSPINREADY", Logged("click UIRoot/HUD/DailyBonus"));
		Assert.Equal(before + Economy.periodicCredits, App.Player.credits);
		// The credits label catches up over later frames, so the test waits for it instead of
		// reading it at once. For example, with 1000 before and a periodic payment of P, the label
		// must end at the text of 1000 + P.
		WaitFor(() => Text("UIRoot/HUD/creditsLabel") == (before + Economy.periodicCredits).ToString());
		Do("frames 40");
		// After collecting, the label shows a countdown, and a few frames later it must begin with
		// 2:59:.
		Assert.StartsWith("2:59:", Text("UIRoot/HUD/DailyBonus/collectLabel"));

		// Inside the period, even across a restart, a click pays nothing.
		Restart();
		Do("frames 40");
		// The button is forced on so that the click reaches the bonus logic; the test then proves
		// the payment itself is refused, not just the click.
		Obj("UIRoot/HUD/DailyBonus").GetComponent<UIButton>().isEnabled = true;
		Do("click UIRoot/HUD/DailyBonus");
		// Credits stay at the first payment's total, so the collect time was saved and read back
		// by the new run.
		Assert.Equal(before + Economy.periodicCredits, App.Player.credits);
	}

	[Fact]
	public void TheVipGiftsComeOnFridayOrCheatOnceAWeekAndTheFeedbackAsksOnce()
	{
		Do("frames 3");
		// The total purchase is set before any check that depends on past spending, both the
		// Friday gift and the later feedback prompt.
		App.Player.TotalPurchase = 100f;
		VipRecognitionFriday friday = Obj("Managers/VipRecognitionFriday").GetComponent<VipRecognitionFriday>();
		decimal before = App.Player.credits;
		// Outside Friday morning the plain check must pay nothing. On a Friday morning this branch
		// is skipped, since a real payout here would break the sum checked below.
		if (!VipRecognitionFriday.IsFridayMorning)
		{
			friday.SendMessage("DoCheckFridayReward");
			Assert.Equal(before, App.Player.credits);
		}
		// The private cheat field is set by reflection to force the gift on any day. Renaming that
		// field breaks this test only when it runs, not when it compiles.
		typeof(VipRecognitionFriday).GetField("cheat", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(friday, true);
		friday.SendMessage("DoCheckFridayReward");
		// The gift adds 2500 credits, its window is titled HAPPY FRIDAY!, and last_friday_reward
		// is no longer empty once it is paid.
		Assert.Equal(before + 2500, App.Player.credits);
		Assert.Equal("HAPPY FRIDAY!", Text("UIRoot/Windows/ItemsGranted/_TitleLabel"));
		Assert.NotEqual("", PlayerPrefs.GetString("last_friday_reward"));

		// A purchase by a whale asks for feedback, once.
		Do("click UIRoot/Windows/ItemsGranted/Collect");
		// AnswerPaidForTest is called before every purchase that should succeed. The store tests
		// show that without it the purchase is refused as unpaid.
		Billing.Store.AnswerPaidForTest();
		App.Purchases.Purchase("big_two_credits1");
		Do("frames 3", "click UIRoot/Windows/PurchaseComplete/Close", "frames 3");
		// Closing the purchase window is what leads to the feedback prompt for this player.
		Assert.True(Active("UIRoot/Windows/VipFeedback/feedbackPrompt"));
		Do("click UIRoot/Windows/VipFeedback/feedbackPrompt/Yes");
		Assert.True(Active("UIRoot/Windows/VipFeedback/thankYouPrompt"));
		Do("click UIRoot/Windows/VipFeedback/thankYouPrompt/Close", "frames 2");
		Assert.False(Active("UIRoot/Windows/VipFeedback"));
		// A second paid purchase must not bring the prompt back, so the first answer is
		// remembered.
		Billing.Store.AnswerPaidForTest();
		App.Purchases.Purchase("big_two_credits1");
		Do("frames 3");
		Assert.False(Active("UIRoot/Windows/VipFeedback"));
	}

	[Fact]
	public void TheCoinStacksFlyToTheCreditsAndTheFirstArrivalIsTold()
	{
		// Credits are changed only after the player holds the 25 keys this test starts from.
		WaitFor(() => App.Player.Properties.keys == 25);
		// Credits granted behind the stacks show when the first coin lands on the label.
		string shown = Text("UIRoot/HUD/creditsLabel");
		// Credits rise without the label being told, so the label keeps its old text until a coin
		// arrives.
		App.Player.credits += 500;
		// The shell's send command calls PlayStackAnimation with 5. Ten frames are too few for a
		// coin to land, so the label must be unchanged.
		Do("send UIRoot/CoinStacks PlayStackAnimation 5", "frames 10");
		Assert.Equal(shown, Text("UIRoot/HUD/creditsLabel"));
		Do("wait 3");
		// Within the 5 s that WaitFor allows after the 3 s wait, the label must show the full
		// credits, the 500 included.
		WaitFor(() => Text("UIRoot/HUD/creditsLabel") == App.Player.credits.ToString());
	}

	[Fact]
	public void TheSecretGiftPaysAtLevelFiveAndNamesTheNextGiftLevel()
	{
		// A saved level of 4 leaves the player one level short of the gift, and Restart loads it
		// into the new run.
		PlayerPrefs.SetInt("player_level", 4);
		PlayerPrefs.Save();
		Restart();
		Assert.Equal("5", Text("UIRoot/HUD/SecretGift/levelCounterLabel"));
		while (App.Player.level < 5) Do("send Table/GameController CheatXP");
		// CheatXP is sent until level 5 is reached, and the level-up window must be closed before
		// the gift animation is checked.
		Do("frames 2", "click UIRoot/Windows/LevelUp/Close", "frames 2");
		Assert.True(Active("UIRoot/Windows/SecretGiftAnimation"));
		decimal before = App.Player.credits;
		Do("click UIRoot/Windows/SecretGiftAnimation/Close", "frames 2");
		// Closing the animation pays 2000 credits and moves the counter on to 10.
		Assert.Equal(before + 2000, App.Player.credits);
		Assert.Equal("10", Text("UIRoot/HUD/SecretGift/levelCounterLabel"));
	}

	[Fact]
	public void TheGiftLabelShowsTheLevelFiveTeaserWhichClosesItself()
	{
		Do("frames 3", "click Table/GameController/giftLabel", "frames 2");
		Assert.True(Active("UIRoot/Windows/Level5GiftTeaser"));
		// Four seconds are enough for the teaser to close by itself. A second click opens it
		// again, so closing does not use it up.
		Do("wait 4");
		Assert.False(Active("UIRoot/Windows/Level5GiftTeaser"));
		Do("click Table/GameController/giftLabel", "frames 2");
		Assert.True(Active("UIRoot/Windows/Level5GiftTeaser"));
	}

	[Fact]
	public void TheJackpotGrowsAndTheKnobsHappyHourAndNewsFlashShow()
	{
		Do("frames 3");
		// The label is parsed as a plain integer, so it must carry no thousands separators.
		int jackpot = int.Parse(Text("Table/GameController/progressiveJackpotLabel"));
		Assert.True(jackpot >= 250000);
		Do("wait 2");
		// After 2 s the jackpot must be strictly larger than the first reading.
		Assert.True(int.Parse(Text("Table/GameController/progressiveJackpotLabel")) > jackpot);

		// The knobs the first sync brings.
		Restart();
		// The knobs are written straight into the stored knob data after the restart. The happy
		// hour began a minute ago and ends in an hour, so now falls inside it.
		long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		IDictionary knobs = App.Storage.getKnobs().getData();
		knobs["happy_hours"] = new Dictionary<string, object> { { "2x_Key_Rate", new Dictionary<string, object> { { "start", now - 60 }, { "end", now + 3600 } } } };
		knobs["news_flash"] = new Dictionary<string, object> { { "id", "n1" }, { "title", "News" }, { "message", "Double keys today!" } };
		// Five seconds let the game pick up the changed knobs: the happy hour's name shows on the
		// table and the news flash shows in the error popup.
		Do("wait 5");
		Assert.Equal("2x_Key_Rate", Text("Table/GameController/currentHappyHourLabel"));
		Assert.Equal("Double keys today!", Text("UIRoot/Windows/ErrorPopup/messageLabel"));
		// In the key happy hour a bet of half the level's chance wins a key for sure.
		int keys = App.Player.Properties.keys;
		// A deal starts a round. The private currentBet is then forced to 100 by reflection, so
		// endOfRound settles the round with that bet.
		Do("click Table/GameController/dealButton", "wait 2");
		typeof(GameController).GetField("currentBet", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
			.SetValue(Obj("Table/GameController").GetComponent<GameController>(), 100m);
		Do("send Table/GameController endOfRound");
		// Exactly one key is added.
		Assert.Equal(keys + 1, App.Player.Properties.keys);

		// The popup is closed and the prefs are saved before the restart. The same news flash,
		// with id n1, is put back and must not show again, so having seen it is kept in the saved
		// data.
		Do("click UIRoot/Windows/ErrorPopup/Close");
		PlayerPrefs.Save();
		Restart();
		App.Storage.getKnobs().getData()["news_flash"] = knobs["news_flash"];
		Do("wait 5");
		Assert.False(Active("UIRoot/Windows/ErrorPopup"));
	}

	[Fact]
	public void AfterALowPackageALowCreditHandEndsWithTheConsolationAward()
	{
		WaitFor(() => App.Player.Properties.keys == 25);
		// A paid purchase of the package comes before the hand.
		Billing.Store.AnswerPaidForTest();
		App.Purchases.Purchase("big_two_credits1");
		Do("frames 2", "click UIRoot/Windows/PurchaseComplete/Close", "click Table/GameController/dealButton", "wait 2");
		// The hand ends with all seats holding their cards (39 bets of 10 lost): the player's
		// credits are below the stake, not below the minimum.
		App.Player.credits = 490;
		// Ending the round with 490 credits must raise the ConsolationAward window offering 250.
		Do("send Table/GameController endOfRound", "frames 3");
		Assert.True(Active("UIRoot/Windows/ConsolationAward"));
		Assert.Equal("250", Text("UIRoot/Windows/ConsolationAward/creditsGrantedLabel"));
		decimal before = App.Player.credits;
		Do("click UIRoot/Windows/ConsolationAward/Collect");
		Assert.Equal(before + 250, App.Player.credits);
		Assert.False(Active("UIRoot/Windows/ConsolationAward"));
		// Collecting pays the 250, closes the window and leaves the locred_award pref at 0.
		Assert.Equal(0f, PlayerPrefs.GetFloat("locred_award"));
	}
}
