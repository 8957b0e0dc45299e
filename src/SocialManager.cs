using UnityEngine;
using Crystal;

public static class SocialManager
{
    /// <summary>
    /// Reports an achievement's progress (100 completes it) to the sign-in service; its answer is
    /// logged unless silent.
    /// </summary>
    public static void ReportAchievement(string id, double progress, bool silent)
    {
        Social.ReportProgress(id, progress, (success) =>
        {
            if (!silent)
            {
                LogWrap.LogFormat(LogCat.Game, "Achievement {0} at {1}% reported: {2}", id, progress, success);
            }
        });
    }
}
