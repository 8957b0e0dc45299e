// Stand-in for the Unity engine (UnityEngine.Social, UnityEngine.Analytics.Analytics): the sign-in service and the
// analytics service record what the game sends them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Social
    {
        /// <summary>Every achievement report the game made, in order.</summary>
        public static List<(string Id, double Progress)> Reports = new List<(string Id, double Progress)>();

        /// <summary>Answers false (signed out) unless the host signed the player in.</summary>
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Reports.Add((achievementID, progress));
            callback?.Invoke(Host.SignedIn);
        }
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok,
        NotInitialized,
        AnalyticsDisabled
    }

    public static class Analytics
    {
        /// <summary>Every custom event the game sent, in order.</summary>
        public static List<(string Name, IDictionary<string, object> Data)> Events =
            new List<(string Name, IDictionary<string, object> Data)>();

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Events.Add((customEventName, eventData));
            return AnalyticsResult.Ok;
        }
    }
}
