using System;
using UnityEngine;
using Crystal;

public static partial class Challenge
{
    private const string KeyLevelId = "ffc64000";

    /// <summary>
    /// Loads the levels from the shipped text resource Challenge (one level per line) and the
    /// level reached from the saved progress.
    /// </summary>
    public static void Init()
    {
        string[] lines = Resources.Load<TextAsset>("Challenge").text.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
        Levels = new CL[lines.Length];
        for (int i = 0; i < lines.Length; i++)
        {
            Levels[i] = new CL(int.Parse(lines[i]));
        }

        LevelId = PlayerPrefs.HasKey(KeyLevelId) ? Crypto.DecryptInt32(PlayerPrefs.GetString(KeyLevelId)) : 0;
        LogWrap.LogFormat(LogCat.Game, "Challenge: {0} levels, level id {1}", Levels.Length, LevelId);
    }

    /// <summary> The level reached, counted from 1; the last level once all are completed. </summary>
    public static int GetProgress()
    {
        return Mathf.Min(LevelId + 1, Levels.Length);
    }
}
