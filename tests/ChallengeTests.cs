using System.IO;
using Crystal;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static EventManager;

public class ChallengeTests : SceneTest
{
    public ChallengeTests() : base(false) { }

    private static void StartAtLevel(int level)
    {
        string prefs = Path.GetTempFileName();
        // GetTempFileName creates the file, so it is deleted to start the prefs from nothing but
        // the key set below, and deleted again once the scene has read it.
        File.Delete(prefs);
        Host.PrefsFile = prefs;
        PlayerPrefs.SetString("ffc64000", Crypto.EncryptInt32(level));
        PlayerPrefs.Save();
        Start(false, prefs);
        File.Delete(prefs);
    }

    private static string StatsLine()
    {
        FireStats();
        string[] lines = Find<StatsMenu>().GetComponentInChildren<Text>().text.Split('\n');
        // The level line is the last line of the stats text.
        return lines[lines.Length - 1];
    }

    [Fact]
    public void StatsShowTheSavedChallengeLevel()
    {
        StartAtLevel(2);
        Assert.Equal("Challenge - Level 3", StatsLine());
    }

    [Fact]
    public void CompletedChallengePlayShowsCompleteMessageAndOffersNoRevive()
    {
        StartAtLevel(5);
        Assert.Equal("Challenge - Level 5", StatsLine());
        Shields.Add(1);
        FireScore(new ScoreEventArgs(40));
        for (int i = 0; i < 4; i++)
        {
            FireKnockout();
        }
        // Both IsAvailable calls are reseeded with the same value, so they get the same random
        // draws and only the game mode differs between them.
        Random.InitState(1);
        Assert.True(Revive.IsAvailable());

        Settings.Mode = GameMode.Challenge;
        Random.InitState(1);
        Assert.False(Revive.IsAvailable());
        Find<PlayBuy>().GetComponent<Button>().onClick.Invoke();
        Host.Run(0.5f);
        Assert.Equal(0, Count<PlayLoad>());
        Transform msg = Find<ModalMsgMenu>().transform;
        Assert.Equal("Challenge complete!", msg.GetChild(0).GetComponent<Text>().text);
    }
}
