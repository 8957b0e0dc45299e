using System;
using UnityEngine;
using Crystal;

/// <summary>
/// The build's settings and the player's saved options.
/// </summary>
public static class Settings
{
    /// <summary> The build's version number. </summary>
    public const int Version = 17;

    /// <summary> Store-build flags; this is the Google build, so both are off. </summary>
    public static bool Amazon = false;
    public static bool Xiaomi = false;

    private const string KeyNotify = "ffc60000";
    private const string KeyNotifyRequested = "ffc60010";

    /// <summary> The mode chosen in the mode menu. </summary>
    public static GameMode Mode { get; set; }

    /// <summary> The time at which the game started; taken at Init. </summary>
    public static DateTime StartupTime { get; private set; }

    public static void Init()
    {
        // There is no time server, so the device clock stands in for it: StartupTime plus
        // Time.realtimeSinceStartup is now.
        StartupTime = DateTime.UtcNow.AddSeconds(-Time.realtimeSinceStartup);
        LogWrap.LogFormat(LogCat.Game, "Settings: version {0}, startup time {1:u}", Version, StartupTime);
    }

    /// <summary> Whether Init has taken the startup time. </summary>
    public static bool IsServerTime()
    {
        return StartupTime != default(DateTime);
    }

    /// <summary> Notifications are on unless the player turned them off. </summary>
    public static bool GetNotify()
    {
        return !PlayerPrefs.HasKey(KeyNotify) || Crypto.DecryptInt32(PlayerPrefs.GetString(KeyNotify)) != 0;
    }

    public static bool GetNotifyRequested()
    {
        return PlayerPrefs.HasKey(KeyNotifyRequested) && Crypto.DecryptInt32(PlayerPrefs.GetString(KeyNotifyRequested)) != 0;
    }

    public static void SetNotifyRequested()
    {
        PlayerPrefs.SetString(KeyNotifyRequested, Crypto.EncryptInt32(1));
    }
}
