/*
 * On main-thread initialization, logs a message, initializes the local notifications plugin with
 * the game name, then schedules the daily reminder only after the plugin has been initialized.
 */
using UnityEngine;
using pririto.components;
using pririto.plugins;

public class LocalNotificationsComponent : AppComponent {

	public LocalNotificationsComponent(string gameName, string gameObjectName) : base(gameName, gameObjectName) {
		componentName = "LocalNotificationsComponent";
	}
	
	public override bool RunInMainThread {
		get { return true; }
	}
	
	public override void initializeOnMainThread () {
        Log ("clearNotifications!");
        LocalNotificationsPlugin.Initialize(gameName, true);
        ScheduleNotificationManager.scheduleLocalNotifications(NotificationType.DAILY_REMINDER);
	}
}
