/*
 * Checks the quest tracker: a quest rolled by Refresh gains progress from jump, knockout, victory
 * and score events, and is reloaded from the prefs file after a restart. Claiming through the
 * quest menu pays the reward and starts a three-hour countdown. A reminder notification is
 * scheduled depending on the local hour. A seeded run of 1000 rolls pins every goal/target/reward
 * combination and shows that progress stops at the target. Step feeds all four event kinds
 * together, so whichever goal was rolled advances once per step. Open builds the quest menu from
 * the canvas's private prefab field.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static EventManager;

public class QuestTests : SceneTest
{
    // n steps of every goal.
    private static void Step(int n)
    {
        // One event of each goal kind per step, including a score of 1, so any active goal moves
        // by exactly one per step.
        for (; n > 0; n--)
        {
            FireJump();
            FireKnockout();
            FireVictory();
            FireScore(new ScoreEventArgs(1));
        }
    }

    // The quest menu, as the rest of the game adds it once a quest is complete (no caller of it is in this code).
    private static Quest Open()
    {
        // Reads MainCanvas's non-public instance field PfbQuestMenu by reflection; GetField
        // returns null if that field is renamed, and the cast then fails.
        var pfb = (Component)typeof(MainCanvas).GetField("PfbQuestMenu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Scene.Canvas);
        return UnityEngine.Object.Instantiate(pfb.gameObject, Scene.Canvas.transform, false).GetComponentInChildren<Quest>();
    }

    [Fact]
    public void QuestProgressIsSavedAndReloadedAndClaimPaysRewardThenCountsDown()
    {
        string prefs = Path.GetTempFileName();
        File.Delete(prefs);
        Start(false, prefs);
        QuestTracker.Refresh();
        // The goal, target and reward are captured as a tuple so that the session after the
        // restart can be compared to them in one assertion.
        var quest = (QuestTracker.TextKey, QuestTracker.Target, QuestTracker.RewardAmt);
        int target = quest.Target;
        Step(target - 1);
        FireRestart();
        // Stopping one step short, e.g. with target 3, the quest text must end in ": 2/3".
        Assert.EndsWith(": " + (target - 1) + "/" + target, Find<Quest>().GetComponentInChildren<Text>().text);
        Host.Quit();

        Start(false, prefs);
        Assert.Equal(quest, (QuestTracker.TextKey, QuestTracker.Target, QuestTracker.RewardAmt));
        Assert.Equal(target - 1, QuestTracker.Progress);
        Step(1);
        Quest menu = Open();
        int coins = Coins.Total;
        menu.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(coins + quest.RewardAmt, Coins.Total);
        Assert.Equal(1, Stats.TotalQuest);
        Host.Run(1.1f);
        // After 1.1 s of frames, the three-hour countdown must read 2:59:5x.
        Assert.StartsWith("Next quest in 2:59:5", menu.GetComponentInChildren<Text>().text);
        double h = DateTime.Now.TimeOfDay.TotalHours;
        // The expectation is computed from the current clock: the 3-hour reminder is expected only
        // when the local hour is between 5 and 18 inclusive, so this passes at any time of day.
        Assert.Equal(h >= 5 && h <= 18, NotificationManager.Scheduled.Exists(n => n.Delay.TotalHours == 3 && n.Message == "A new quest is ready!"));
        Host.Quit();

        // After a new start, the next quest counts each event once.
        Start(false, prefs);
        File.Delete(prefs);
        Open();
        Step(1);
        Assert.Equal(1, QuestTracker.Progress);
    }

    [Fact]
    public void QuestGoalsRollTargetsAndRoundedUpRewardsAndCountOnlyUpToTarget()
    {
        // A fixed seed makes the 1000 rolls, and therefore the set of combinations, repeat
        // exactly.
        UnityEngine.Random.InitState(1);
        // Ordinal ordering puts "QVictory10" before "QVictory5", matching the expected string, and
        // the set drops repeated rolls.
        SortedSet<string> rolls = new SortedSet<string>(StringComparer.Ordinal);
        for (int i = 0; i < 1000; i++)
        {
            QuestTracker.Clear();
            QuestTracker.Refresh();
            int target = QuestTracker.Target;
            rolls.Add(QuestTracker.TextKey + target + "=" + QuestTracker.RewardAmt);
            if (i < 20) // these hold all four goals
            {
                FireScore(new ScoreEventArgs(999));
                Step(target + 1);
                // A score of 999 and then target + 1 steps both overshoot, yet the status must
                // read target/target, so progress is capped at the target.
                Assert.Equal(target + "/" + target, QuestTracker.Status);
            }
        }
        // The rewards fit a per-unit rate rounded up to a multiple of ten. For example, 15 jumps
        // at 5 each is 75, rounded to 80, and 3 knockouts at 25 each is 75, also rounded to 80.
        Assert.Equal("QJump10=50 QJump15=80 QJump20=100 QJump25=130 QJump30=150 QKO3=80 QKO4=100 QKO5=130 " +
            "QRun100=50 QRun150=80 QRun200=100 QRun250=130 QRun300=150 QVictory10=100 QVictory11=110 QVictory12=120 " +
            "QVictory13=130 QVictory14=140 QVictory15=150 QVictory5=50 QVictory6=60 QVictory7=70 QVictory8=80 QVictory9=90",
            string.Join(" ", rolls));
    }

    [Fact]
    public void QuestIsAvailableWhenCooldownIsOverOrActiveQuestIsComplete()
    {
        Assert.False(QuestTracker.IsComplete());
        Assert.False(Quest.IsAvailable());
        QuestTracker.Refresh();
        // Before the quest is complete nothing is available, whether or not a quest has been
        // rolled.
        Assert.False(Quest.IsAvailable());
        Step(QuestTracker.Target);
        Assert.True(Quest.IsAvailable());
        Open().GetComponent<Button>().onClick.Invoke();
        Assert.False(Quest.IsAvailable());
        // A claim starts the cooldown; three hours plus a second of frame time makes a quest
        // available again.
        Host.Frame(3 * 3600f + 1f);
        Assert.True(Quest.IsAvailable());
    }
}
