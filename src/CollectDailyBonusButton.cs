/*
 * Drives a periodic bonus button that counts down until Economy.periodicIntervalSeconds have
 * passed since the player's last collection, then shows READY and enables itself. Nothing runs
 * until the OnDataReady notification arrives and the last collection time is read from the player.
 * A click while ready stamps the time, adds the credits, tracks the event, saves, posts
 * OnCollectBonus and schedules a local notification, then restarts the countdown.
 */
using UnityEngine;
using System;
using pririto.plugins;
using p31;

public class CollectDailyBonusButton : MonoBehaviour {



	private string bonusText = string.Empty;
		
	private const string TIMER_STATE = "timer";
	private const string COLLECT_STATE = "collect";
		
	private bool initialized = false;
	/// <summary>
	/// While counting down, updateTimer runs about every 30 frames rather than every frame.
	/// </summary>
	private int frameSkipper = 30;
	private int currentFrame = 1;
	private bool clicked = false;
	
	private string currentState = string.Empty;
	
	private DateTime lastCollected;
	
		
	public UILabel collectLabel;
	private UIButton button;

	void Start () {
		
	}
	
	void Awake () {
		NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady" );
	}
		
	public void OnDataReady () {
		button = this.gameObject.GetComponent<UIButton>();
		
		lastCollected = App.Player.last_daily_credits;
		currentState = TIMER_STATE;
		collectLabel.text = string.Empty;
		button.isEnabled = false;
		
		initialized = true;
		
		updateTimer();
	}
		
	private void OnClick() {

		if (clicked) {
			return;
		}
		
		clicked = !clicked;
		switch (currentState) {
			
			case TIMER_STATE:
				showMoreCreditsWindow();
				break;
	
			case COLLECT_STATE:
				currentState = TIMER_STATE;
				collectCredits();
				updateTimer();
				break;
			
		}
		clicked = !clicked;
	
	}
	
	private void showMoreCreditsWindow() {
	}
	
	
	private void collectCredits() {
		button.isEnabled = false;
		lastCollected = App.Player.last_daily_credits = DateTime.UtcNow;
		App.Player.AddCredits(Economy.periodicCredits);
		App.Player.bonuses_collected++;
		App.Tracker.track(Events.PERIODIC_CREDITS, "Amount", Economy.periodicCredits);
		App.Player.SaveState();
		NotificationCenter.DefaultCenter.PostNotification(this, "OnCollectBonus");
		Debug.Log("collected");
		
		// The reminder is scheduled five seconds after the new interval ends.
		LocalNotificationsPlugin.PostNotification(NotificationType.DAILYSPINREADY, DateTime.UtcNow.AddSeconds(Economy.periodicIntervalSeconds+5));
	}
	
	private void updateTimer() {
		TimeSpan timeSinceLastCollect = DateTime.UtcNow - lastCollected;
		// Positive once the interval has passed: with a 3600 second interval, 3700 seconds since
		// collecting gives 100 and switches to the collect state.
		double secondsLeft = timeSinceLastCollect.TotalSeconds - Economy.periodicIntervalSeconds;
		
		if (secondsLeft > 0) {
			currentState = COLLECT_STATE;
			Invoke("delayedCollectNotification", 0.5f);
			collectLabel.text = "READY!";
			button.isEnabled = true;
		}
		else {
			DateTime newDate = lastCollected.AddSeconds(Economy.periodicIntervalSeconds);
			
			TimeSpan ts = newDate - DateTime.UtcNow;
			
			// Hours are not zero padded, so 5400 seconds left reads 1:30:00.
			collectLabel.text = bonusText+ts.Hours.ToString() + ":" + ts.Minutes.ToString("00") + ":" + ts.Seconds.ToString("00");
		}
	}
	
	void Update () {
		if (!initialized) {
			return;
		}
		
		currentFrame++;
		
		if (currentFrame % frameSkipper == 0) {
			if (currentState == TIMER_STATE) {
				updateTimer();
				currentFrame = 0;
			}
		}
	}
	
	private void delayedCollectNotification() {
	}
	
	
}
