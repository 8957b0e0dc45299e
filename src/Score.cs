using UnityEngine;
using Crystal;

/// <summary>
/// The best score of each game mode, saved.
/// </summary>
public static class Score
{
    private const string KeyPrefix = "ffc630";

    public static void Init()
    {
        EventManager.OnScore += OnScore;
    }

    public static int GetHighScore(GameMode mode)
    {
        string key = GetKey(mode);
        return PlayerPrefs.HasKey(key) ? Crypto.DecryptInt32(PlayerPrefs.GetString(key)) : 0;
    }

    private static void OnScore(ScoreEventArgs e)
    {
        if (e.Score > GetHighScore(Settings.Mode))
        {
            PlayerPrefs.SetString(GetKey(Settings.Mode), Crypto.EncryptInt32(e.Score));
            LogWrap.LogFormat(LogCat.Game, "New high score {0} in mode {1}", e.Score, Settings.Mode);
        }
    }

    /// <summary> One key per mode: ffc63000, ffc63001 and so on. </summary>
    private static string GetKey(GameMode mode)
    {
        return KeyPrefix + ((int)mode).ToString("d2");
    }
}
