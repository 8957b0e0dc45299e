using System;
using Crystal;
using UnityEngine;

/// <summary>
/// An incentive with a cooldown after each claim. The last claim's time is saved under a key; time
/// is the startup time plus the real time since startup, not the device clock.
/// </summary>
public abstract class IncentiveTimed : Incentive
{
    /// <summary> True when nothing was saved under the key or its cooldown has run out. </summary>
    public static bool IsCooldownComplete(string key, int seconds)
    {
        return !PlayerPrefs.HasKey(key) || CooldownRemaining(GetLastActivation(key), seconds) <= 0;
    }

    /// <summary> Whole seconds left until the cooldown after last ends, 0 once it has. </summary>
    public static int CooldownRemaining(DateTime last, int seconds)
    {
        double remaining = (last.AddSeconds(seconds) - Now()).TotalSeconds;
        return remaining > 0 ? (int)Math.Ceiling(remaining) : 0;
    }

    public static void SetLastActivation(string key, DateTime time)
    {
        PlayerPrefs.SetString(key, Crypto.EncryptInt64(time.Ticks));
    }

    private static DateTime GetLastActivation(string key)
    {
        return new DateTime(Crypto.DecryptInt64(PlayerPrefs.GetString(key)));
    }

    private static DateTime Now()
    {
        return Settings.StartupTime.AddSeconds(Time.realtimeSinceStartup);
    }

    /// <summary> Raises a quest reward. </summary>
    protected void FireReward()
    {
        EventManager.FireReward(new RewardEventArgs(Stats.QuestRewardKey));
    }
}
