/*
 * Counts the player's jumps, knockouts, victories, rewards, quests, scores, versus wins and play
 * time from game events. Init subscribes the private handlers, and each handler rewrites its total
 * in PlayerPrefs as soon as it changes. Play time is measured from a game start or a revive to the
 * next knockout.
 */
using System;
using UnityEngine;
using Crystal;

/// <summary>
/// The player's totals, counted from the game's events and saved as they change.
/// </summary>
public static class Stats
{
    /// <summary> The reward key of a claimed quest; such rewards also count as TotalQuest. </summary>
    public const string QuestRewardKey = "quest";

    /// <summary>
    /// Each total has its own PlayerPrefs key; a key never written reads as 0 through Load.
    /// </summary>
    private const string KeyJump = "ffc62000";
    private const string KeyKO = "ffc62010";
    private const string KeyQuest = "ffc62020";
    private const string KeyReward = "ffc62030";
    private const string KeyRun = "ffc62040";
    private const string KeyTime = "ffc62050";
    private const string KeyVsWin = "ffc62060";
    private const string KeyVictory = "ffc62070";
    private const string KeyLastRun = "ffc62080";

    /// <summary> Game time at which the current play began, while Playing. </summary>
    private static float PlayStart;
    /// <summary>
    /// Set by a game start or revive and cleared by the knockout that adds the elapsed time, so a
    /// knockout outside play adds no time.
    /// </summary>
    private static bool Playing;

    public static int TotalJump { get { return Load(KeyJump); } }
    public static int TotalKO { get { return Load(KeyKO); } }
    public static int TotalQuest { get { return Load(KeyQuest); } }
    public static int TotalReward { get { return Load(KeyReward); } }
    public static int TotalRun { get { return Load(KeyRun); } }
    public static int TotalVsWin { get { return Load(KeyVsWin); } }
    public static int TotalVictory { get { return Load(KeyVictory); } }
    public static int LastRun { get { return Load(KeyLastRun); } }

    /// <summary> Seconds of play, from the start of a game (or a revive) to the knockout. </summary>
    public static float TotalTime
    {
        // The float's bits are stored as an int so that it can use the same encrypted int storage;
        // a missing key gives bits 0, which is 0f.
        get { return BitConverter.Int32BitsToSingle(Load(KeyTime)); }
        private set { Save(KeyTime, BitConverter.SingleToInt32Bits(value)); }
    }

    public static void Init()
    {
        EventManager.OnJump += OnJump;
        EventManager.OnKnockout += OnKnockout;
        EventManager.OnVictory += OnVictory;
        EventManager.OnReward += OnReward;
        EventManager.OnScore += OnScore;
        EventManager.OnGame += OnPlayStart;
        EventManager.OnRevive += OnPlayStart;
        EventManager.OnVsResult += OnVsResult;
    }

    private static void OnJump()
    {
        Save(KeyJump, TotalJump + 1);
    }

    private static void OnKnockout()
    {
        Save(KeyKO, TotalKO + 1);

        if (Playing)
        {
            Playing = false;
            // Example: a play that starts at Time.time 12.5 and is knocked out at 40 adds 27.5
            // seconds.
            TotalTime += Time.time - PlayStart;
        }
    }

    private static void OnVictory()
    {
        Save(KeyVictory, TotalVictory + 1);
    }

    private static void OnReward(RewardEventArgs e)
    {
        Save(KeyReward, TotalReward + 1);

        if (e.Key == QuestRewardKey)
        {
            Save(KeyQuest, TotalQuest + 1);
        }
    }

    private static void OnScore(ScoreEventArgs e)
    {
        // LastRun keeps only the latest score while TotalRun sums them all; a score of 120 after a
        // total of 300 gives LastRun 120 and TotalRun 420.
        Save(KeyLastRun, e.Score);
        Save(KeyRun, TotalRun + e.Score);
    }

    private static void OnPlayStart()
    {
        // A revive restarts the clock, so the time between a knockout and the revive is not
        // counted.
        PlayStart = Time.time;
        Playing = true;
    }

    private static void OnVsResult(VsResultEventArgs e)
    {
        // Only a win by the local player is counted; the pot is not recorded.
        if (e.WinnerId == PhotonNetwork.player.ID)
        {
            Save(KeyVsWin, TotalVsWin + 1);
        }
    }

    private static int Load(string key)
    {
        // Every total in this class, TotalTime included, is read and written through Load and
        // Save, each an int passed through Crypto under its key.
        return PlayerPrefs.HasKey(key) ? Crypto.DecryptInt32(PlayerPrefs.GetString(key)) : 0;
    }

    private static void Save(string key, int value)
    {
        PlayerPrefs.SetString(key, Crypto.EncryptInt32(value));
    }
}
