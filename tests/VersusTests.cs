/*
 * Covers versus mode and the stats screen. The ante menu enables the stakes the coin total covers,
 * and a chosen stake joins a matching room. The versus timer counts down, sounds at zero and
 * knocks the player out a second later, unless a result arrives first. Result pays the win, draw
 * or loss and checks when game over appears. The stats tests check how jumps, knockouts, rewards,
 * score, survival time and versus wins are totalled, and that high scores are kept per mode.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class VersusTests : SceneTest
{
    [Fact]
    public void AnteEnablesStakesCoveredByCoinsAndChoiceJoinsRoom()
    {
        Coins.Add(500);
        EventManager.FireAnte();
        AnteMenu ante = Find<AnteMenu>();
        string s = "";
        for (int i = 0; i < 3; i++)
        {
            Button b = ante.transform.GetChild(i).GetComponent<Button>();
            s += b.interactable + b.GetComponentInChildren<Text>().text;
        }
        // With 500 coins added, the 100 and 500 stakes are enabled and 1000 is not.
        Assert.Equal("True100True500False1000", s);

        ante.transform.GetChild(1).GetComponent<Button>().onClick.Invoke();
        Assert.Equal(1, Count<MatchingMenu>());
        Assert.True(PhotonNetwork.inRoom);
        // Choosing the 500 stake joins room Versus500 and logs the ante; the ante menu is gone
        // within 0.35 s.
        Assert.Contains("Game: Matchmaking in room Versus500 for ante 500", Host.Logs);
        Host.Run(0.35f);
        Assert.Equal(0, Count<AnteMenu>());
    }

    [Fact]
    public void VsTimerCountsDownSoundsAtZeroAndKnocksOutASecondLater()
    {
        EventManager.FireVsTimer();
        Host.Frame();
        VsTimerMenu timer = Find<VsTimerMenu>();
        Text txt = timer.GetComponentInChildren<Text>();
        AudioSource aud = timer.GetComponentInChildren<AudioSource>();
        // The display starts at 5 and, after 4.5 s, shows 1 with no sound yet.
        Assert.Equal("5", txt.text);
        Host.Run(4.5f);
        Assert.Equal("1", txt.text);
        Assert.False(aud.isPlaying);
        Host.Run(1f);
        Assert.Equal("0", txt.text);
        // At 5.5 s it shows 0 and the sound plays, but the knockout menu appears only one second
        // later, logged with VsTimer as the cause.
        Assert.True(aud.isPlaying);
        Assert.Equal(0, Count<KnockoutMenu>());
        Host.Run(1f);
        Assert.Contains(Host.Logs, l => l.EndsWith("knocked out: VsTimer"));
        Assert.Equal(1, Count<KnockoutMenu>());
    }

    [Fact]
    public void VsResultRemovesTimerBeforeItKnocksOut()
    {
        EventManager.FireVsTimer();
        Host.Run(5.5f);
        EventManager.FireVsResult(new VsResultEventArgs(2, 100));
        Host.Run(2f);
        Assert.Equal(0, Count<VsTimerMenu>());
        // A result at 5.5 s removes the timer before its delayed knockout, so no knockout is
        // counted.
        Assert.Equal(0, Count<KnockoutMenu>());
        Assert.Equal(0, Stats.TotalKO);
    }

    /// <summary> Shows a result, clicks Continue and checks that game over comes after the delay; returns the coins won. </summary>
    private static int Result(int winner, int pot, string text, float delay)
    {
        int coins = Coins.Total;
        EventManager.FireVsResult(new VsResultEventArgs(winner, pot));
        VsResultMenu menu = Find<VsResultMenu>();
        Assert.Equal(text, menu.GetComponentInChildren<Text>().text);
        // The clip is named Win only for "You win!"; draws and losses play Lose.
        Assert.Equal(text == "You win!" ? "Win" : "Lose", menu.GetComponentInChildren<AudioSource>().clip.name);
        menu.GetComponentInChildren<Button>().onClick.Invoke();
        // Game over must be absent 0.1 s before the delay and present 0.1 s after it.
        Host.Run(delay - 0.1f);
        Assert.Equal(0, Count<GameOverMenu>());
        Host.Run(0.2f);
        Assert.Equal(1, Count<GameOverMenu>());
        Assert.Equal(0, Count<VsResultMenu>());
        // The game over menu is removed and a frame is run, so the next call's counts start from
        // zero.
        Object.Destroy(Find<GameOverMenu>().gameObject);
        Host.Frame();
        return Coins.Total - coins;
    }

    [Fact]
    public void VsWinPaysPotThenGameOver()
    {
        Assert.Equal(800, Result(1, 800, "You win!", 4f));
    }

    [Fact]
    public void VsDrawPaysHalfLossNothingInStepsOfPotOver16From500Else8()
    {
        List<int> steps = new List<int>();
        EventManager.OnCoinShower += e => steps.Add(e.IconRep);
        // A draw (winner -10) pays half the pot: 500 gives 250.
        Assert.Equal(250, Result(-10, 500, "Draw!", 4f));
        Assert.Equal(499, Result(1, 499, "You win!", 4f));
        // A loss pays nothing, and its game over follows after 1 s instead of 4 s.
        Assert.Equal(0, Result(2, 800, "You lose!", 1f));
        // Coin shower steps are pot / 16 from 500 upwards and pot / 8 below, with integer
        // division. The draw's 250 gives no step, 500 / 16 = 31 and 499 / 8 = 62, so the asserted
        // 31 and 62 come from the 500 pot and the 499 win. The loss adds no step.
        Assert.Equal(new[] { 31, 62 }, steps);
    }

    [Fact]
    public void StatsMenuShowsWhatTheGameRaised()
    {
        Settings.Mode = GameMode.Scream;
        EventManager.FireGame();
        EventManager.FireJump();
        Host.Run(2.5f);
        EventManager.FireKnockout();
        EventManager.FireScore(new ScoreEventArgs(30));
        EventManager.FireVictory();
        EventManager.FireReward(new RewardEventArgs("quest"));
        EventManager.FireReward(new RewardEventArgs("winprize"));
        EventManager.FireVsResult(new VsResultEventArgs(1, 0));
        EventManager.FireStats();
        // Survival time of 2.5 s is shown as "2s". The score of 30 becomes both the distance run
        // and the Scream high score, because Scream is the current mode. Both reward events count
        // as rewards, but only the one named quest counts as a quest reward.
        Assert.Equal("Jumps: 1\nKnockouts: 1\nQuest rewards: 1\nRewards: 2\nDistance run: 30\nTime survived: 2s\n"
            + "Versus wins: 1\nVictories: 1\nEndless - High score: 0\nScream - High score: 30\nVersus - High score: 0\n"
            + "Challenge - Level 1", Find<StatsMenu>().GetComponentInChildren<Text>().text);
    }

    [Fact]
    public void StatsTimeRunsFromGameOrReviveToKnockoutVsWinsLocalHighScorePerMode()
    {
        EventManager.FireKnockout();
        EventManager.FireGame();
        Host.Run(1.5f);
        EventManager.FireKnockout();
        Host.Run(3f);
        EventManager.FireKnockout();
        EventManager.FireRevive();
        Host.Run(1f);
        EventManager.FireKnockout();
        // Time runs only from a game or revive to the next knockout: 1.5 s plus 1 s gives 2.5. The
        // 3 s after a knockout does not count, yet all four knockouts are counted.
        Assert.Equal(2.5f, Stats.TotalTime, 1);
        Assert.Equal(4, Stats.TotalKO);

        EventManager.FireVsResult(new VsResultEventArgs(-10, 0));
        EventManager.FireVsResult(new VsResultEventArgs(2, 0));
        // Neither a draw nor winner 2 counts as a versus win.
        Assert.Equal(0, Stats.TotalVsWin);

        Settings.Mode = GameMode.Endless;
        EventManager.FireScore(new ScoreEventArgs(50));
        EventManager.FireScore(new ScoreEventArgs(20));
        Settings.Mode = GameMode.Versus;
        EventManager.FireScore(new ScoreEventArgs(10));
        // Each mode keeps its own maximum: Endless keeps 50 over 20, and Versus gets 10.
        Assert.Equal(50, Score.GetHighScore(GameMode.Endless));
        Assert.Equal(10, Score.GetHighScore(GameMode.Versus));
        Assert.Equal(0, Score.GetHighScore(GameMode.Scream));
        // TotalRun sums every score (50 + 20 + 10 = 80), and LastRun holds the latest one.
        Assert.Equal(80, Stats.TotalRun);
        Assert.Equal(10, Stats.LastRun);
    }
}
