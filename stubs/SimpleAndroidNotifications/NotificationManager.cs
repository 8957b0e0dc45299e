// Stand-in for Simple Android Notifications (Assets.SimpleAndroidNotifications): the device's notification
// schedule, kept in a list.
using System;
using System.Collections.Generic;
using Assets.SimpleAndroidNotifications.Enums;

namespace Assets.SimpleAndroidNotifications.Enums
{
    public enum NotificationIcon
    {
        Bell,
        Clock,
        Diamond,
        Event,
        Heart,
        Message,
        Star
    }
}

namespace Assets.SimpleAndroidNotifications
{
    public static class NotificationManager
    {
        /// <summary>The notifications scheduled on the device, in order.</summary>
        public static List<(int Id, TimeSpan Delay, string Title, string Message)> Scheduled =
            new List<(int Id, TimeSpan Delay, string Title, string Message)>();

        private static int LastId;

        /// <summary>Schedules a notification after the delay and returns its id.</summary>
        public static int SendWithAppIcon(TimeSpan delay, string title, string message, UnityEngine.Color smallIconColor,
            NotificationIcon smallIcon, bool silent)
        {
            LastId++;
            Scheduled.Add((LastId, delay, title, message));
            return LastId;
        }

        public static void CancelAll()
        {
            Scheduled.Clear();
        }
    }
}
