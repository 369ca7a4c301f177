/*
 * Drives the booted game scene end to end through its App: the boot that builds the components and
 * trackers, the server sync that writes the player's properties, server gifts that survive
 * restarts, the currency tracker's posts, and a run with no server. Each test leans on SceneTest
 * for the scene, the fake server, Restart and the Obj, Text, Active, Do and WaitFor helpers. What
 * is saved to PlayerPrefs before a Restart is what the next run reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using pririto.components;
using UnityEngine;
using Xunit;

public class AppTests : SceneTest
{
	/// <summary>Counts the OnDataReady it gets, and whether the player was loaded by then.</summary>
	class DataReadyProbe : OnDataReadySubscriber
	{
		/// <summary>
		/// Number of OnDataReady calls seen; the boot test expects exactly one.
		/// </summary>
		public int received;
		/// <summary>
		/// Whether App.Player was already set when the event came, which shows listeners can read
		/// the player.
		/// </summary>
		public bool playerLoaded;
		protected override void DoOnDataReady() { received++; playerLoaded = App.Player != null; }
	}

	App TheApp { get { return Obj("Managers/App").GetComponent<App>(); } }

	[Fact]
	public void BootBuildsTheComponentsAndTellsListenersTheDataIsReady()
	{
		// Resets the frame stepper before the scene is built by hand, so the probe exists before
		// the boot raises OnDataReady.
		Step.Reset();
		DataReadyProbe probe = new GameObject("Probe").AddComponent<DataReadyProbe>();
		SceneBuilder.Build();
		Assert.Equal(1, probe.received);
		Assert.True(probe.playerLoaded);
		// The components are compared in the order App keeps them, so a change of order fails this
		// check.
		Assert.Equal(new[] { "BigTwoTrackingComponent", "AdsComponent", "AppRaterComponent", "DeeplinkComponent", "GooglePlayServicesComponent", "LocalNotificationsComponent", "NativeLeaderboardsComponent" },
			TheApp.Components.ConvertAll(c => c.GetType().Name));
		Assert.Contains(App.Tracker.Trackers, t => t is CurrencyTracker);
		Assert.Contains(App.Tracker.Trackers, t => t is AmplitudeTracker);
	}

	[Fact]
	public void SyncAppliesTheServersDiffAndSavesIt()
	{
		// Keys are 10 without a sync (see the unreachable-server test), so 25 shows the server's
		// diff has been applied.
		WaitFor(() => App.Player.Properties.keys == 25);
		Assert.Equal(40, App.Player.Properties.coins);
		Assert.Equal(25, PlayerPrefs.GetInt("player_keys"));
		Assert.Equal(2, App.Player.Properties.lifetimeTournaments);
		// A diff with no more-games time sets it to a day ago.
		Assert.InRange(App.Player.Properties.last_more_games_bonus, DateTime.UtcNow.AddDays(-2), DateTime.UtcNow);
	}

	[Fact]
	public void AServerGiftIsShownAfterTheSyncAndCreditedOnceAcrossRestarts()
	{
		WaitFor(() => App.Player.Properties.keys == 25);
		server.AddAward(App.Player.id, "gift1", "credits", 700);
		decimal before = App.Player.credits;
		// Saved before the restart so the gift's 700 lands on these credits in the next run.
		App.Player.SaveState();
		PlayerPrefs.Save();
		Restart();
		WaitFor(() => Active("UIRoot/Windows/ItemsGranted"));
		Assert.Equal("A GIFT!", Text("UIRoot/Windows/ItemsGranted/_TitleLabel"));
		Assert.Equal("+700", Text("UIRoot/Windows/ItemsGranted/Groups/CreditsGroup/_CreditsLabel"));
		WaitFor(() => App.Player.credits == before + 700);
		Do("click UIRoot/Windows/ItemsGranted/Collect");
		WaitFor(() => Text("UIRoot/HUD/creditsLabel") == (before + 700).ToString());
		Assert.False(Active("UIRoot/Windows/ItemsGranted"));
		// Each kind granted has its own row.
		ItemsGrantedWithDescription.Show("A GIFT!", 0, 0, 0, 2, 3);
		Assert.NotEqual(Obj("UIRoot/Windows/ItemsGranted/Groups/PowerupsGroup").transform.localPosition, Obj("UIRoot/Windows/ItemsGranted/Groups/ClubsGroup").transform.localPosition);

		// Kept by the player, held no more by the server: a new run brings no gift back.
		App.Player.Properties.keys = 30;
		App.Player.SaveState();
		PlayerPrefs.Save();
		Restart();
		Step.Frames(60);
		WaitFor(() => ServerHandler.Awards.Count == 0);
		Assert.Equal(before + 700, App.Player.credits);
		// A later sync changes nothing the player won.
		Assert.Equal(30, App.Player.Properties.keys);
	}

	[Fact]
	public void CurrencyTrackerPostsTheSummedTotalsToTheServer()
	{
		// Stores 50 already counted and a last post ten minutes old, so the restarted tracker
		// posts: 50 + 20 = 70 is sent, the level-up event is left out, and the 5 tracked while the
		// post is in flight is kept for later.
		new DataStoring().SaveData(new Dictionary<string, object> { { Events.HAND_SPEND, 50 } }, "CurrencyTracker");
		PlayerPrefs.SetString("CurrencyTrackerLastUpdate", DateTime.UtcNow.AddMinutes(-10).ToString());
		PlayerPrefs.Save();
		Restart();
		App.Tracker.track(Events.HAND_SPEND, "Amount", 20);
		App.Tracker.track(Events.LEVEL_UP_2_FTUX, "Amount", 1);
		// Tracked while the post is in flight.
		App.Tracker.track(Events.HAND_SPEND, "Amount", 5);
		WaitFor(() => server.Events.Count == 1);
		IDictionary<string, object> data = (IDictionary<string, object>)server.Events[0]["data"];
		Assert.Equal(70L, data[Events.HAND_SPEND]);
		Assert.False(data.ContainsKey(Events.LEVEL_UP_2_FTUX));
		Assert.Equal(App.Player.id, server.Events[0]["user_public_id"]);
		// What was tracked while the post was in flight stays for the next sync.
		WaitFor(() => DateTime.Parse(PlayerPrefs.GetString("CurrencyTrackerLastUpdate")) > DateTime.UtcNow.AddMinutes(-1));
		Assert.Equal(5L, ((IDictionary<string, object>)new DataStoring().LoadData("CurrencyTracker", null))[Events.HAND_SPEND]);
	}

	[Fact]
	public void AnUnreachableServerLeavesTheGameRunning()
	{
		server.Stop();
		// Nothing listens on a free local port, so every request fails; the keys stay at the
		// unsynced 10 and the HUD still answers clicks.
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + FreePort());
		Restart();
		Assert.False(App.ApiRequester.Reachable());
		App.Tracker.track(Events.HAND_SPEND, "Amount", 20);
		Step.Frames(60);
		Assert.Equal(10, App.Player.Properties.keys);
		Do("click UIRoot/HUD/PlayerIcon");
		Assert.True(Obj("UIRoot/Windows/AvatarSelection").activeSelf);
	}
}
