/*
 * Plays hands at the Big Two table of the booted scene and checks the money around them. A stake
 * is a bet per card times 13 cards; the deal charges it, the score screen settles it, and quitting
 * mid-hand charges a bet for each card held. Level-ups, coupons, leaderboards and the daily bribe
 * pay as shown. Tests that need a hand to finish on its own set Game.playerIsAI, step game time
 * with RunUntil, and use PlayerPrefs with Restart for what must last across runs. The player
 * starts with 5000 credits.
 */
using System;
using System.Collections.Generic;
using pririto.storage;
using UnityEngine;
using Xunit;

public class GameTests : SceneTest
{
	GameController Game { get { return Obj("Table/GameController").GetComponent<GameController>(); } }

	/// <summary>Game time until the condition holds (a hand of AI turns takes a few minutes at most).</summary>
	static void RunUntil(Func<bool> condition)
	{
		// Caps the wait at 36,000 frames (60 × 600); if the condition never holds, the assert
		// below fails instead of the loop running forever.
		for (int i = 0; i < 60 * 600 && !condition(); i++) Step.Frame();
		Assert.True(condition());
	}

	[Fact]
	public void AHandRunsFromTheBetToTheScoreScreenAndItsContinueDealsTheNext()
	{
		Game.playerIsAI = true;
		// The deal button takes clicks only once its UIButtonMessage exists.
		RunUntil(() => Obj("Table/GameController/dealButton").GetComponent<UIButtonMessage>() != null);
		Assert.Equal("5000", Obj("Table/GameController/couponCreditsLabel").GetComponent<UILabel>().text);
		Do("click Table/GameController/dealButton");
		// The default stake is 130, 13 cards at a bet of 10, and it is charged at the deal.
		Assert.Equal(5000 - 130, App.Player.credits);

		// A finished hand counts toward the in-game interstitial.
		AdsWrapper.gamesToShowAds = 1;
		// With gamesToShowAds at 1, the end of this first hand is enough to log the in-game
		// interstitial.
		Assert.Contains("interstitial at ingame", Logged(() => RunUntil(() => Active("Table/scoresPanel"))));
		Assert.Equal(0, App.Player.experience);
		// The first hand hands out the first-time coupon, which the NewCoupon window then shows at
		// 42,000.
		Assert.Contains(App.Player.coupons, c => c.Id == "first_time_coupon1");
		RunUntil(() => Active("UIRoot/Windows/NewCoupon"));
		Assert.Equal("1", Obj("UIRoot/HUD/Coupons/amountLabel").GetComponent<UILabel>().text);
		Assert.True(Active("UIRoot/HUD/Coupons/numberBG"));
		Assert.True(Obj("UIRoot/HUD/Coupons/buttonShine").GetComponent<Animation>().isPlaying);
		Assert.Equal("First Time Buyer Only!", Obj("UIRoot/Windows/NewCoupon/couponTitleLabel").GetComponent<UILabel>().text);
		Assert.Equal("42,000", Obj("UIRoot/Windows/NewCoupon/totalAmountLabel").GetComponent<UILabel>().text);
		Do("click UIRoot/Windows/NewCoupon/redeemButton");
		Assert.Single(App.Player.coupons);
		// Credits after the coupon is redeemed; they must be saved as they are on quit and stay
		// unchanged once the next hand is ready to deal.
		decimal settled = App.Player.credits;
		Assert.NotEqual(5000 - 130, settled);
		// Leaving on the score screen costs nothing more: the cards held were paid.
		Do("send Table/GameController OnApplicationQuit");
		Assert.Equal(settled.ToString(), PlayerPrefs.GetString("player_credits"));

		Do("click Table/scoresPanel/Continue");
		Assert.False(Active("Table/scoresPanel"));
		// Continue applies the hand's experience; it is either above zero or has rolled over into
		// a level.
		Assert.True(App.Player.experience > 0 || App.Player.level > 1);
		RunUntil(() => Active("Table/GameController/dealButton"));
		Assert.Equal(settled, App.Player.credits);
	}

	[Fact]
	public void SpaceGoesBackToAFreshHandAndQuittingMidHandCostsABetACardHeld()
	{
		RunUntil(() => Obj("Table/GameController/dealButton").GetComponent<UIButtonMessage>() != null);
		// After two seconds the player's seat holds all 13 cards.
		Do("click Table/GameController/dealButton", "wait 2");
		PlayerAI human = Obj("Table/playerHandParent").GetComponent<PlayerAI>();
		Assert.Equal(13, human.getHand().getNumCards());
		// Space clears the hand and shows the deal button again.
		Do("key space", "frames 2");
		Assert.Equal(0, human.getHand().getNumCards());
		Assert.True(Active("Table/GameController/dealButton"));

		Do("click Table/GameController/dealButton", "wait 2");
		decimal before = App.Player.credits;
		int held = human.getHand().getNumCards();
		// Bet per card is the stake label divided by 13, e.g. 130 / 13 = 10.
		int bet = int.Parse(Obj("Table/GameController/currentBetLabel").GetComponent<UILabel>().text) / 13;
		Do("quit");
		// Quitting mid-hand saves the credits less one bet for each card held, e.g. 13 × 10 = 130
		// with a full hand.
		Assert.Equal((before - held * bet).ToString(), PlayerPrefs.GetString("player_credits"));
	}

	[Fact]
	public void EveryStakeIsAWholeBetACardAndAHandAtLevelSixSettlesInWholeCredits()
	{
		// Starts the run at level 6 for the stake ladder and the settlement checked below.
		PlayerPrefs.SetInt("player_level", 6);
		PlayerPrefs.Save();
		Restart();
		Game.playerIsAI = true;
		Do("wait 1");
		// Nine decreases bring the ladder down to its first step, 65.
		for (int i = 0; i < 9; i++) Do("click Table/GameController/adjustBetParent/DecreaseBet");
		List<int> stakes = new List<int>();
		for (int i = 0; i < 7; i++)
		{
			stakes.Add(int.Parse(Text("Table/GameController/currentBetLabel")));
			Do("click Table/GameController/adjustBetParent/IncreaseBet");
		}
		// Each step is 13 bets per card: 13 × 5, 10, 25, 50, 100 and 250.
		Assert.Equal(new[] { 65, 130, 325, 650, 1300, 3250 }, stakes.GetRange(0, 6));
		// The seventh step only has to be a larger multiple of 13.
		Assert.True(stakes[6] > stakes[5] && stakes[6] % 13 == 0);

		// The loop ends one increase past the seventh step, so two decreases land on 3250, shown
		// on the score screen as a bet of 250 per card.
		Do("click Table/GameController/adjustBetParent/DecreaseBet", "click Table/GameController/adjustBetParent/DecreaseBet", "click Table/GameController/dealButton");
		RunUntil(() => Active("Table/scoresPanel"));
		Assert.Equal("250", Text("Table/scoresPanel/betAmtLabels0"));
		// Settlement leaves no fraction of a credit.
		Assert.Equal(decimal.Truncate(App.Player.credits), App.Player.credits);
		Do("click Table/scoresPanel/Continue");
		WaitFor(() => Text("UIRoot/HUD/creditsLabel") == App.Player.credits.ToString());
	}

	[Fact]
	public void AHandSettlesAndEarnsItsExperienceAtTheStakeChargedAtTheDeal()
	{
		Game.playerIsAI = true;
		WaitFor(() => App.Player.Properties.keys == 25);
		// Bet25 picks a bet of 25 per card, a stake of 13 × 25 = 325.
		Do("click Table/GameController/adjustBetParent/betFlyoutButton", "click Table/GameController/adjustBetParent/BetFlyout/Bet25", "click Table/GameController/dealButton");
		Assert.Equal(5000 - 325, App.Player.credits);
		RunUntil(() => Active("Table/scoresPanel"));
		Assert.Equal("25", Text("Table/scoresPanel/betAmtLabels0"));
		// The experience earned equals the stake charged at the deal, 325.
		Assert.Equal("+325", Text("Table/scoresPanel/playerXPLabel"));
		Assert.Equal(App.Player.credits.ToString(), Text("Table/scoresPanel/amtAfterLabels0"));
		Do("click Table/scoresPanel/Continue");

		// The default stake of a rich player is a share of the credits, which the charge lowers.
		App.Player.credits = 50000;
		Do("send Table/GameController DoRenderLabels");
		RunUntil(() => Active("Table/GameController/dealButton"));
		// Read after rendering at 50,000 credits; the deal charges exactly this stake, and the
		// score screen shows stake / 13 per card.
		int stake = int.Parse(Text("Table/GameController/currentBetLabel"));
		Do("click Table/GameController/dealButton");
		Assert.Equal(50000 - stake, App.Player.credits);
		RunUntil(() => Active("Table/scoresPanel"));
		Assert.Equal((stake / 13).ToString(), Text("Table/scoresPanel/betAmtLabels0"));
		Assert.Equal(App.Player.credits.ToString(), Text("Table/scoresPanel/amtAfterLabels0"));
		Do("click Table/scoresPanel/Continue");
		// Continue saves the settled credits to PlayerPrefs.
		Assert.Equal(App.Player.credits.ToString(), PlayerPrefs.GetString("player_credits"));

		// A hand that leaves less than the stake lowers the bet to what the credits cover.
		RunUntil(() => Active("Table/GameController/dealButton"));
		Do("click Table/GameController/adjustBetParent/betFlyoutButton", "click Table/GameController/adjustBetParent/BetFlyout/Bet25", "click Table/GameController/dealButton", "wait 2");
		// Set after the deal, so endOfRound settles against 1200.
		App.Player.credits = 1200;
		Do("send Table/GameController endOfRound", "click Table/scoresPanel/Continue", "frames 10");
		// 1200 − 225 = 975, which is 39 bets of 25, the count given below for a hand ended with
		// every seat holding its cards.
		Assert.Equal(225, App.Player.credits);
		// 221 is 13 × 17, the largest multiple of 13 not above 225; 13 × 18 = 234 would be more
		// than the credits.
		Assert.Equal("221", Text("Table/GameController/currentBetLabel"));
		// A later render at the next bet (a reward collected) keeps a stake the credits cover.
		Do("key space", "frames 2", "send Table/GameController DoRenderLabels");
		Assert.True(int.Parse(Text("Table/GameController/currentBetLabel")) <= 225);
	}

	[Fact]
	public void AHandLostBelowZeroCreditsRendersOnceAndStartsTheOutOfCreditsFlow()
	{
		WaitFor(() => App.Player.Properties.keys == 25);
		// At 100 credits and the lowered bet of 5, losing 39 × 5 = 195 takes the credits below
		// zero.
		App.Player.credits = 100;
		Do("click Table/GameController/adjustBetParent/DecreaseBet", "click Table/GameController/dealButton", "wait 2");
		// The hand ends with every seat holding its cards: 39 bets of 5 lost.
		string log = Logged("send Table/GameController endOfRound", "frames 10");
		Assert.True(App.Player.credits < 0);
		Assert.True(Active("Table/scoresPanel"));
		Assert.True(Active("UIRoot/Windows/OutOfCreditsMessage"));
		// At most two "Resetting Deductible" lines: splitting on it gives at most three parts.
		Assert.True(log.Split("Resetting Deductible").Length <= 3);
		// The shell's scene listing must still contain the score panel.
		Assert.Equal("", shell.Run("show").Contains("Table/scoresPanel") ? "" : "no score panel");
	}

	[Fact]
	public void EachLevelGainedShowsItsWindowWhoseContinuePaysAndTheQueueGoesOn()
	{
		Step.Frames(3);
		// Four CheatXP calls reach level 2, whose LevelUp window shows a bonus of 750; its Close
		// pays it, 5000 + 750 = 5750.
		for (int i = 0; i < 4; i++) Do("send Table/GameController CheatXP");
		Do("frames 2");
		Assert.Equal(2, App.Player.level);
		Assert.Equal("+750", Obj("UIRoot/Windows/LevelUp/bonusLabel").GetComponent<UILabel>().text);
		Do("click UIRoot/Windows/LevelUp/Close", "frames 2");
		Assert.Equal(5750, App.Player.credits);
		Assert.False(Active("UIRoot/Windows/LevelUp"));
		// The gift overlay of the first levels follows, and closes.
		Do("click UIRoot/Windows/feedbackOverlayGift/Close", "frames 2");

		// Closes any LevelUp window as it appears, until level 4.
		while (App.Player.level < 4)
		{
			Do("send Table/GameController CheatXP", "frames 2");
			if (Active("UIRoot/Windows/LevelUp")) Do("click UIRoot/Windows/LevelUp/Close", "frames 2");
		}
		Assert.False(Active("UIRoot/Windows/LevelUp"));
		// A hand played at level 4 ends with a NewCoupon window.
		Do("click Table/GameController/dealButton", "wait 2", "send Table/GameController endOfRound", "wait 4");
		Assert.True(Active("UIRoot/Windows/NewCoupon"));
	}

	[Fact]
	public void CouponsAreSpacedAndKeptWithThePlayer()
	{
		Step.Frames(3);
		// Awards begin with the first of the first-time coupons.
		Assert.Equal("first_time_coupon1", CouponsHandler.Instance.AwardCoupon().Id);
		// The second first-time coupon waits a day after the install.
		Assert.Null(CouponsHandler.Instance.AwardCoupon());
		// Created 25 hours ago, past the day's wait for the second first-time coupon.
		App.Player.created_at = DateTime.UtcNow.AddHours(-25);
		Assert.Equal("first_time_coupon2", CouponsHandler.Instance.AwardCoupon().Id);

		// A buyer gets the next coupon once the periodic interval has passed twice.
		App.Player.TotalPurchase = 1.99f;
		Assert.Null(CouponsHandler.Instance.AwardCoupon());
		App.Player.last_coupon = DateTime.UtcNow.AddSeconds(-2 * Economy.periodicIntervalSeconds);
		Assert.NotNull(CouponsHandler.Instance.AwardCoupon());
		Restart();
		// Three coupons survive the restart: the two first-time ones and the buyer's one, and the
		// first is still active.
		Assert.Equal(3, App.Player.coupons.Count);
		Assert.True(CouponsHandler.IsActiveCoupon(App.Player.coupons[0]));
	}

	[Fact]
	public void TheLeaderboardsRankTheCreditsWonAndAnEndedWeekWithThePlayerOnItIsWon()
	{
		Step.Frames(3);
		// More credits won than any rival has: the player tops the hour.
		App.Player.AddCredits(100000000);
		Do("frames 1", "click UIRoot/HUD/Leaderboard", "click UIRoot/Windows/Leaderboard/Hourly");
		LeaderboardData hourly = LeaderboardLogic.GetLeaderboard("hourly");
		Assert.Equal(100000000, hourly.userCredits);
		List<LeaderboardPlayer> leaders = hourly.getLeaders();
		// The board lists 20 rivals in falling order, every one below the player's 100,000,000,
		// and the first plate shows the player's name.
		Assert.Equal(20, leaders.Count);
		Assert.True(leaders[0].credits >= leaders[19].credits && leaders[0].credits < 100000000);
		Assert.Equal(App.Player.Properties.profile_name, Text("UIRoot/Windows/Leaderboard/Grid/01_RankPlate/playerName"));

		// No prize plate until a period ends with the player ranked; Collect pays the plate's prize.
		Assert.Null(Shell.Find("UIRoot/Windows/Leaderboard/RankWin/rankPlates2/Collect"));
		// Moving the stored week back by one makes the current week look ended, with 50,000,000
		// recorded for the player, which ranks first on the prize plates.
		long week = long.Parse(PlayerPrefs.GetString("leaderboard_weekly_period"));
		PlayerPrefs.SetString("leaderboard_weekly_period", (week - 1).ToString());
		PlayerPrefs.SetInt("leaderboard_weekly", 50000000);
		Do("frames 1");
		Assert.True(Obj("UIRoot/Windows/Leaderboard/RankWin/rankPlates2").activeSelf);
		Assert.False(Obj("UIRoot/Windows/Leaderboard/RankWin/rankPlates0").activeSelf);
		Assert.Equal("1", Text("UIRoot/Windows/Leaderboard/RankWin/rankPlates2/rankLabel"));
		// The new week starts the player's weekly credits from 0.
		Assert.Equal(0, LeaderboardLogic.GetLeaderboard("weekly").userCredits);
		decimal before = App.Player.credits;
		Do("click UIRoot/Windows/Leaderboard/RankWin/rankPlates2/Collect");
		// The first-place plate pays 5000.
		Assert.Equal(before + 5000, App.Player.credits);
		Assert.False(Obj("UIRoot/Windows/Leaderboard/RankWin/rankPlates2").activeSelf);
		WaitFor(() => Text("UIRoot/HUD/creditsLabel") == (before + 5000).ToString());
	}

	[Fact]
	public void ADayAwayBringsTheNextBribeOfTheCycle()
	{
		Assert.False(Active("UIRoot/Windows/Bribe/Popup"));
		// Backdated 25 hours in round-trip format, so a day has passed since the last bribe and
		// the restart pays the cycle's 500.
		PlayerPrefs.SetString("bribe_cycle_last", DateTime.UtcNow.AddHours(-25).ToString("o"));
		PlayerPrefs.Save();
		decimal before = App.Player.credits;
		Restart();
		Assert.Equal(before + 500, App.Player.credits);
		Assert.True(Active("UIRoot/Windows/Bribe/Popup"));
		Assert.Equal("+500", Text("UIRoot/Windows/Bribe/Popup/bribeWindowLabel"));
		Assert.Equal("bribesCoins", Obj("UIRoot/Windows/Bribe/Popup/bribeWindowSprite").GetComponent<UISprite>().spriteName);
		Do("click UIRoot/Windows/Bribe/Popup/Close");
		Assert.False(Active("UIRoot/Windows/Bribe/Popup/bribeWindowLabel"));
		// A second restart within the same day pays nothing more.
		Restart();
		Assert.Equal(before + 500, App.Player.credits);
	}
}
