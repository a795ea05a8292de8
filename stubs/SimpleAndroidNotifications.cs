// Plain stand-in for Simple Android Notifications: pending notifications are kept by id in NotificationManager.pending.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
	public enum NotificationIcon
	{
		Star
	}

	public class NotificationParams
	{
		public int Id;
		public TimeSpan Delay;
		public string Title;
		public string Message;
		public string Ticker;
		public bool Sound;
		public bool Vibrate;
		public bool Light;
		public NotificationIcon SmallIcon;
		public Color SmallIconColor;
		public string LargeIcon;
	}

	public static class NotificationManager
	{
		public static readonly Dictionary<int, NotificationParams> pending = new Dictionary<int, NotificationParams>();

		/// <summary>
		/// Only stores the params by Id; the library schedules a native Android notification
		/// instead.
		/// </summary>
		public static void SendCustom(NotificationParams notificationParams)
		{
			pending[notificationParams.Id] = notificationParams;
		}

		public static void Cancel(int id)
		{
			pending.Remove(id);
		}
	}
}
