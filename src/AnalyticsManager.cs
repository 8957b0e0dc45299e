using System.Collections.Generic;
using UnityEngine.Analytics;
using Crystal;

public static class AnalyticsManager
{
    /// <summary> Records a new (not restored) purchase with the analytics service. </summary>
    public static void Purchase(string productId)
    {
        AnalyticsResult result = Analytics.CustomEvent("purchase", new Dictionary<string, object> { { "productId", productId } });
        LogWrap.LogFormat(LogCat.Game, "Analytics purchase {0}: {1}", productId, result);
    }
}
