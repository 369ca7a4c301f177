using System;
using System.Collections.Generic;
using UnityEngine;

namespace pririto.plugins
{
	public enum NotificationType
	{
		ALL,
		BONUS_CREDITS,
		BRIBE_CYCLE,
		COUPON_EXPIRATION,
		DAILYSPINREADY,
		DAILY_REMINDER,
		EGG_HATCH,
		HAPPY_HOUR,
		NEW_SCRAPBOOK
	}

	/// <summary>
	/// Local notifications: each type can be switched off (the switches are saved); a posted
	/// notification of a type that is on is handed to the device to show at its time.
	/// </summary>
	public class LocalNotificationsPlugin
	{
		private static string Key(NotificationType type) { return "local_notification_" + type; }

		/// <summary>Starts the native side for the game; clear drops what it had scheduled.</summary>
		public static void Initialize(string gameName, bool clear)
		{
			using (AndroidJavaClass plugin = new AndroidJavaClass("com.pririto.plugins.localnotifications.LocalNotificationsPlugin"))
			{
				plugin.CallStatic("initialize", gameName);
				if (clear)
					plugin.CallStatic("clearNotifications");
			}
		}

		public static void EnableNotifications() { EnableNotification(NotificationType.ALL); }
		public static void DisableNotifications() { DisableNotification(NotificationType.ALL); }
		public static void EnableNotification(NotificationType type) { PlayerPrefs.SetInt(Key(type), 1); PlayerPrefs.Save(); }
		public static void DisableNotification(NotificationType type) { PlayerPrefs.SetInt(Key(type), 0); PlayerPrefs.Save(); }

		public static bool IsNotificationEnabled(NotificationType type)
		{
			return PlayerPrefs.GetInt(Key(NotificationType.ALL), 1) == 1 && PlayerPrefs.GetInt(Key(type), 1) == 1;
		}

		public static void PostNotification(NotificationType type, DateTime when, string title = null, string message = null, Dictionary<string, object> data = null)
		{
			if (!IsNotificationEnabled(type))
				return;
			using (AndroidJavaClass plugin = new AndroidJavaClass("com.pririto.plugins.localnotifications.LocalNotificationsPlugin"))
			{
				long seconds = (long)(when - DateTime.UtcNow).TotalSeconds;
				plugin.CallStatic("postNotification", type.ToString(), seconds, title ?? "", message ?? "", MiniJSON.Json.Serialize(data ?? new Dictionary<string, object>()));
			}
		}
	}
}
