using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class QuestTests : SceneTest
{
    /// <summary> One unit of progress for any goal: a jump, a knockout, a victory and a run of 1. </summary>
    private static void Step(int n)
    {
        for (; n > 0; n--)
        {
            EventManager.FireJump();
            EventManager.FireKnockout();
            EventManager.FireVictory();
            EventManager.FireScore(new ScoreEventArgs(1));
        }
    }

    /// <summary> The quest menu, as the game adds it under the canvas. </summary>
    private static Quest Open()
    {
        Component pfb = (Component)typeof(MainCanvas).GetField("PfbQuestMenu", (BindingFlags)36).GetValue(Scene.Canvas);
        return UnityEngine.Object.Instantiate(pfb.gameObject, Scene.Canvas.transform, false).GetComponentInChildren<Quest>();
    }

    [Fact]
    public void QuestProgressIsSavedOnRestartReloadedAndClaimPaysRewardThenCountsDown()
    {
        string prefs = Path.GetTempFileName();
        File.Delete(prefs);
        Start(false, prefs);
        QuestTracker.Refresh();
        string key = QuestTracker.TextKey;
        int target = QuestTracker.Target, reward = QuestTracker.RewardAmt;
        Step(target - 1);
        EventManager.FireRestart();
        Assert.Equal(1, Count<QuestMenu>());
        Assert.EndsWith(": " + (target - 1) + "/" + target, Find<Quest>().GetComponentInChildren<Text>().text);
        Host.Quit();

        Start(false, prefs);
        Assert.Equal((key, target - 1, target, reward), (QuestTracker.TextKey, QuestTracker.Progress, QuestTracker.Target, QuestTracker.RewardAmt));
        Step(2);
        Assert.Equal(target, QuestTracker.Progress);

        Quest quest = Open();
        int coins = Coins.Total;
        quest.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(coins + reward, Coins.Total);
        Assert.Equal(1, Stats.TotalQuest);
        Assert.False(QuestTracker.IsActive());
        Assert.False(quest.GetComponent<Button>().interactable);
        Host.Run(1.1f);
        Assert.StartsWith("Next quest in 2:59:5", quest.GetComponentInChildren<Text>().text);
        TimeSpan now = DateTime.Now.TimeOfDay;
        Assert.Equal(now >= TimeSpan.FromHours(5) && now <= TimeSpan.FromHours(18) ? 1 : 0,
            NotificationManager.Scheduled.FindAll(n => n.Delay == TimeSpan.FromHours(3) && n.Message == "A new quest is ready!").Count);
        Assert.DoesNotContain(Host.Logs, l => l.StartsWith("Error"));
        Host.Quit();

        // The next start keeps the claimed quest's cooldown; the quest rolled after it counts each event once.
        Start(false, prefs);
        File.Delete(prefs);
        Host.Frame(3 * 3600f - 5f);
        Assert.False(Quest.IsAvailable());
        Host.Frame(5f);
        Assert.True(Quest.IsAvailable());
        Open();
        Step(1);
        Assert.Equal(1, QuestTracker.Progress);
    }

    [Fact]
    public void QuestGoalsRollTheirTargetsAndRewardsRoundedUp()
    {
        UnityEngine.Random.InitState(1);
        SortedSet<string> rolls = new SortedSet<string>(StringComparer.Ordinal);
        for (int i = 0; i < 1000; i++)
        {
            QuestTracker.Clear();
            QuestTracker.Refresh();
            rolls.Add(QuestTracker.TextKey + QuestTracker.Target + "=" + QuestTracker.RewardAmt);
        }
        Assert.Equal("QJump10=50 QJump15=80 QJump20=100 QJump25=130 QJump30=150 QKO3=80 QKO4=100 QKO5=130 " +
            "QRun100=50 QRun150=80 QRun200=100 QRun250=130 QRun300=150 QVictory10=100 QVictory11=110 QVictory12=120 " +
            "QVictory13=130 QVictory14=140 QVictory15=150 QVictory5=50 QVictory6=60 QVictory7=70 QVictory8=80 QVictory9=90",
            string.Join(" ", rolls));
    }

    [Fact]
    public void QuestProgressStopsAtTargetForEveryGoal()
    {
        UnityEngine.Random.InitState(1);
        Assert.False(QuestTracker.IsComplete());
        HashSet<string> goals = new HashSet<string>();
        for (int i = 0; i < 20; i++)
        {
            QuestTracker.Refresh();
            goals.Add(QuestTracker.TextKey);
            int target = QuestTracker.Target;
            EventManager.FireScore(new ScoreEventArgs(999));
            Step(target + 1);
            Assert.Equal(target + "/" + target, QuestTracker.Status);
            QuestTracker.Clear();
            Assert.False(QuestTracker.IsComplete());
        }
        Assert.Equal(4, goals.Count);
    }

    [Fact]
    public void QuestIsAvailableWhenCooldownIsOverOrActiveQuestIsComplete()
    {
        Assert.False(Quest.IsAvailable());
        QuestTracker.Refresh();
        Assert.False(Quest.IsAvailable());
        Step(QuestTracker.Target);
        Assert.True(Quest.IsAvailable());
        Open().GetComponent<Button>().onClick.Invoke();
        Assert.False(Quest.IsAvailable());
        Host.Frame(3 * 3600f - 1f);
        Assert.False(Quest.IsAvailable());
        Host.Frame(1.1f);
        Assert.True(Quest.IsAvailable());
    }
}
