/*
 * Schedules local Android notifications with localized text and turns enable or disable events
 * from the event system into register or cancel-all calls.
 */
using System;

using Crystal;

using UnityEngine;

using Assets.SimpleAndroidNotifications;
using Assets.SimpleAndroidNotifications.Enums;

public static class Notify {
	private const string Title = "Oopstacles";

	public static void Init() {
		//Load events from manager
		EventManager.OnNotify += OnNotify;
	}

	private static void OnNotify(NotifyEventArgs e) {
		if(e.Enable)
			Register();
		else
			Unregister();
	}

	public static void Register() {
	}

	public static void Unregister() {
		NotificationManager.CancelAll();
	}

	public static bool IsRegistered() {
		return true;
	}

	public static void Schedule(double secs, string locKey) {
		bool requested = Settings.GetNotifyRequested();
		if(!requested) {
			Register();
			Settings.SetNotifyRequested();
		}
		// The first call ever sends even if notifications are off, since requested was false and
		// the request gets marked; every later call sends only while Settings.GetNotify is true.
		if((Settings.GetNotify() && IsRegistered()) || !requested) {
			NotificationManager.SendWithAppIcon(
				TimeSpan.FromSeconds(secs), //Delivery delay (in seconds)
				Title, //Title
				Loc.Get(locKey), //Text
				new Color(0.486f, 0.808f, 1f), //Color
				NotificationIcon.Diamond,
				false);
			LogWrap.LogFormat(LogCat.Game, "Scheduled a notification to occur {0}s from now", secs);
		}
	}
}
