using UnityEngine;

namespace Crystal
{
    /// <summary>
    /// Log lines go to the engine's log, each tagged with its category.
    /// </summary>
    public static class LogWrap
    {
        public static void Log(LogCat cat, string msg)
        {
            Debug.Log(cat + ": " + msg);
        }

        public static void LogFormat(LogCat cat, string fmt, params object[] args)
        {
            Log(cat, string.Format(fmt, args));
        }

        public static void LogError(string msg)
        {
            Debug.LogError(msg);
        }

        public static void LogErrorFormat(string fmt, params object[] args)
        {
            LogError(string.Format(fmt, args));
        }
    }
}
