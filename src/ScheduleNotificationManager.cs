using System;
using pririto.plugins;

/// <summary>
/// Schedules the game's local notifications: the daily reminder comes a day after the last start.
/// </summary>
public class ScheduleNotificationManager
{
	public static void scheduleLocalNotifications(NotificationType type)
	{
		if (type == NotificationType.DAILY_REMINDER)
			LocalNotificationsPlugin.PostNotification(type, DateTime.UtcNow.AddDays(1), App.Config.gameName, Localization.Localize("daily_reminder"));
	}
}
