/*
 * Checks the base UI pieces in the running scene: the window queue's priority order, the ticker
 * label's count-up, the avatar choice kept across a restart, and the sound toggle saved to
 * PlayerPrefs.
 */
using UnityEngine;
using Xunit;

public class FoundationTests : SceneTest
{
	[Fact]
	public void WindowQueueShowsLowestPriorityFirstAndHandsOverOnClose()
	{
		GameObject error = Obj("UIRoot/Windows/ErrorPopup");
		GameObject contacts = Obj("UIRoot/Windows/NoContactsFoundPopup");
		GameObject offline = Obj("UIRoot/Windows/NoInternetConnectionMessage");
		// Priorities 200, 50 and -5, and the lowest number is shown first. Adding the same window
		// a second time leaves the queue at three entries, not four.
		AbstractWindowsManager.Instance.AddToQueue(error, 200);
		AbstractWindowsManager.Instance.AddToQueue(contacts, 50);
		AbstractWindowsManager.Instance.AddToQueue(offline, -5);
		AbstractWindowsManager.Instance.AddToQueue(offline, 1);
		Step.Frame();
		Assert.True(offline.activeSelf);
		Assert.False(contacts.activeSelf || error.activeSelf);
		Assert.Equal(3, AbstractWindowsManager.Instance.DebugGetQueuedWindowsCount());

		// Closing the shown window hands the screen to the next lowest, the contacts popup at 50.
		Do("click UIRoot/Windows/NoInternetConnectionMessage/Close", "frames 1");
		Assert.True(contacts.activeSelf);
		Assert.False(offline.activeSelf || error.activeSelf);

		// A window removed from the queue before its turn is never shown.
		AbstractWindowsManager.Instance.RemoveFromQueue(error);
		Do("click UIRoot/Windows/NoContactsFoundPopup/Close", "frames 2");
		Assert.False(error.activeSelf);
		Assert.Equal("None", AbstractWindowsManager.Instance.DebugGetCurrentWindowName());
	}

	[Fact]
	public void TickerLabelCountsUpOverFramesAndJumpsDown()
	{
		GameObject go = new GameObject("Ticker");
		TickerLabel ticker = go.AddComponent<TickerLabel>();
		Step.Frame();
		UILabel label = go.GetComponent<UILabel>();
		ticker.text = "100";
		// After 10 frames the label is partway between 0 and 100; after 55 frames in all it has
		// reached the target.
		Step.Frames(10);
		int shown = int.Parse(label.text);
		Assert.InRange(shown, 1, 99);
		Step.Frames(45);
		Assert.Equal("100", label.text);

		// A lower value is not animated: it shows on the next frame.
		ticker.text = "40";
		Step.Frame();
		Assert.Equal("40", label.text);
	}

	[Fact]
	public void ChosenAvatarIsShownAndBackAfterRestart()
	{
		Do("click UIRoot/HUD/PlayerIcon");
		Assert.True(Obj("UIRoot/Windows/AvatarSelection").activeSelf);
		Do("click UIRoot/Windows/AvatarSelection/Carousel/avatar_player");
		Assert.False(Obj("UIRoot/Windows/AvatarSelection").activeSelf);
		Assert.Equal("avatar_player", Obj("UIRoot/HUD/PlayerIcon").GetComponent<UISprite>().spriteName);

		// The restart reads the chosen avatar back from saved state.
		Restart();
		Assert.Equal("avatar_player", Obj("UIRoot/HUD/PlayerIcon").GetComponent<UISprite>().spriteName);
		Assert.Equal(4, AvatarManager.Instance.AvatarList.Count);
	}

	[Fact]
	public void SoundToggleMutesAndUnmutesAndAMuteIsKeptAcrossARestart()
	{
		Do("click UIRoot/HUD/SoundButton");
		Assert.Equal(0f, AudioListener.volume);
		Do("click UIRoot/HUD/SoundButton");
		Assert.Equal(1f, AudioListener.volume);
		Do("click UIRoot/HUD/SoundButton", "quit");
		PlayerPrefs.Save();
		// Forced back to full volume so that the 0 seen after the restart can come only from the
		// saved mute.
		AudioListener.volume = 1f;
		Restart();
		Do("frames 2");
		Assert.Equal(0f, AudioListener.volume);
		Assert.False(Obj("UIRoot/HUD/SoundButton").GetComponent<UIToggle>().value);
	}
}
