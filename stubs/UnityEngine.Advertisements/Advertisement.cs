// Stand-in for Unity Ads (UnityEngine.Advertisements): a video shows through the next frame and then ends with the
// result the host set for the viewer.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        // Host side: how the viewer ends the next videos.
        public static ShowResult ViewerResult = ShowResult.Finished;

        public static bool isSupported { get { return true; } }
        public static bool isInitialized { get; private set; }
        public static bool isShowing { get; private set; }
        public static bool debugMode { get; set; }
        public static string version { get { return "3.7.5"; } }

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
        }

        /// <summary>Every placement is ready once initialised.</summary>
        public static bool IsReady(string placementId)
        {
            return isInitialized;
        }

        /// <summary>
        /// Shows the video through the next frame (its Update sees it showing); at the start of the frame after, it
        /// ends and the callback gets the viewer's result.
        /// </summary>
        public static void Show(string placementId, ShowOptions options)
        {
            bool ready = IsReady(placementId);
            isShowing = ready;
            Host.Later(() => Host.Later(() =>
            {
                isShowing = false;
                options?.resultCallback?.Invoke(ready ? ViewerResult : ShowResult.Failed);
            }));
        }
    }
}
