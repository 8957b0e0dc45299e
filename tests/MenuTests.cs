using Crystal;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks how menus react to EventManager events fired directly. Each event opens its menu under
/// the canvas, some only for certain arguments. There are rules on how many wait, pause, fanout and
/// main menus may be open, and on which menu the back key closes. Assertions count live menus, and
/// Host.Run or Host.Frame advances time where a menu tweens or closes later.
/// </summary>
public class MenuTests : SceneTest
{
    [Fact]
    public void EventsOpenTheirMenusUnderTheCanvas()
    {
        EventManager.FireOptions();
        EventManager.FireStats();
        EventManager.FireVsTimer();
        Assert.Equal(1, Count<OptionsMenu>());
        Assert.Equal(1, Count<StatsMenu>());
        Assert.Equal(1, Count<VsTimerMenu>());
    }

    [Fact]
    public void ChallengeEndPrizeAndFeedbackOpenOnlyTheirMenus()
    {
        // Chal.End with level 3 opens a modal message (keys ChWin and ChEnd) rather than the
        // challenge menu; only Chal.Start opens ChallengeMenu.
        EventManager.FireChallenge(new ChallengeEventArgs(Chal.End, 3));
        Assert.Equal(0, Count<ChallengeMenu>());
        ModalMsgMenu msg = Find<ModalMsgMenu>();
        Assert.Equal("ChWin", msg.transform.GetChild(0).GetComponent<LocText>().GetKey());
        Assert.Equal("ChEnd", msg.transform.GetChild(1).GetComponent<LocText>().GetKey());
        EventManager.FireChallenge(new ChallengeEventArgs(Chal.Start, 3));
        Assert.Equal(1, Count<ChallengeMenu>());

        EventManager.FirePrize(new PrizeEventArgs(false));
        Assert.Equal(0, Count<PrizeMenu>());
        EventManager.FirePrize(new PrizeEventArgs(true));
        Assert.Equal(1, Count<PrizeMenu>());

        EventManager.FireFeedback(new FeedbackEventArgs(FeedbackState.Close));
        Assert.Equal(0, Count<FeedbackMenu>());
        EventManager.FireFeedback(new FeedbackEventArgs(FeedbackState.Open));
        Assert.Equal(1, Count<FeedbackMenu>());
    }

    [Fact]
    public void OneWaitMenuAtATimeAndANewOneAfterItCloses()
    {
        // A second open while a wait is showing is ignored, so the menu keeps id a. Closing with a
        // removes it, and b can then open a new one.
        EventManager.FireWait(new WaitEventArgs(true, "a"));
        EventManager.FireWait(new WaitEventArgs(true, "b"));
        Assert.Equal("a", Assert.Single(Object.FindObjectsOfType<WaitMenu>()).Id);
        EventManager.FireWait(new WaitEventArgs(false, "a"));
        Assert.Equal(0, Count<WaitMenu>());
        EventManager.FireWait(new WaitEventArgs(true, "b"));
        Assert.Equal("b", Find<WaitMenu>().Id);
    }

    [Fact]
    public void ShareShowsRecorderViewOnlyWhileRecordingIsOn()
    {
        // With recording on, share opens the recorder's sharing view and no share menu. With it
        // off, the share menu opens and the sharing view count stays at one.
        EveryplayManager.Record = true;
        EventManager.FireShare();
        Assert.Equal(1, Everyplay.SharingModalCount);
        Assert.Equal(0, Count<ShareMenu>());
        EveryplayManager.Record = false;
        EventManager.FireShare();
        Assert.Equal(1, Everyplay.SharingModalCount);
        Assert.Equal(1, Count<ShareMenu>());
    }

    [Fact]
    public void RestartRebuildsMainMenuAndAddsQuestMenuOnlyWhileAQuestRuns()
    {
        // The main menu is deactivated first, so the count after the restart is just the rebuilt
        // one.
        Find<MainMenu>().Deactivate();
        EventManager.FireRestart();
        Assert.Equal(1, Count<MainMenu>());
        Assert.Equal(0, Count<QuestMenu>());

        // After Refresh the restart also adds a quest menu, and the earlier main menu stays
        // active, so main menus now number two.
        QuestTracker.Refresh();
        EventManager.FireRestart();
        Assert.Equal(2, Count<MainMenu>());
        Assert.Equal(1, Count<QuestMenu>());

        // Thirty rounds of jumps, knockouts and victories and a 300 score come before the third
        // restart; the quest menu count is still one after it.
        for (int i = 0; i < 30; i++)
        {
            EventManager.FireJump();
            EventManager.FireKnockout();
            EventManager.FireVictory();
        }
        EventManager.FireScore(new ScoreEventArgs(300));
        EventManager.FireRestart();
        Assert.Equal(3, Count<MainMenu>());
        Assert.Equal(1, Count<QuestMenu>());
    }

    [Fact]
    public void ShowersAddTheirAmountTimesTheMultiplierWhenAsked()
    {
        // The expected total is 100 + 10 × 3 = 130: the first shower (false) adds its amount as
        // is, the second (true) multiplies it by Mult. Each of the three showers leaves one
        // CurrencyShower.
        Coins.Mult = 3;
        EventManager.FireCoinShower(new CoinShowerEventArgs(100, 10, false));
        EventManager.FireCoinShower(new CoinShowerEventArgs(10, 1, true));
        EventManager.FireShieldShower(new ShieldShowerEventArgs(5));
        Assert.Equal(130, Coins.Total);
        Assert.Equal(5, Shields.Total);
        Assert.Equal(3, Count<CurrencyShower>());
    }

    [Fact]
    public void PauseOpensOneMenuAndStopsTimeUntilUnpause()
    {
        // An unpause with no pause open leaves the time scale at 1, and the second pause event
        // opens no second menu.
        EventManager.FireUnpause(new UnpauseEventArgs());
        Assert.Equal(1f, Time.timeScale);
        EventManager.FirePause();
        EventManager.FirePause();
        Assert.Equal(1, Count<PauseMenu>());
        Assert.True(MainCanvas.IsPaused);
        Assert.Equal(0f, Time.timeScale);
        EventManager.FireUnpause(new UnpauseEventArgs());
        Assert.Equal(0, Count<PauseMenu>());
        Assert.Equal(1f, Time.timeScale);
        // An unpause with no pause menu keeps whatever time scale was set instead of forcing 1.
        Time.timeScale = 0.5f;
        EventManager.FireUnpause(new UnpauseEventArgs());
        Assert.Equal(0.5f, Time.timeScale);
    }

    private static void Back()
    {
        // The Escape press is only seen once a frame runs.
        Host.Press(KeyCode.Escape);
        Host.Frame();
    }

    [Fact]
    public void BackClosesNewestLiveBackMenuThenOpensQuitMenu()
    {
        // Trace: stats, ante, stats. The first Back closes the newest stats menu, leaving one of
        // each. With the ante menu deactivated, Back closes the older stats menu and opens no quit
        // menu. The third Back, with nothing left to close, opens the quit menu. A fourth, with
        // the main menu deactivated, still leaves just one quit menu.
        EventManager.FireStats();
        EventManager.FireAnte();
        EventManager.FireStats();
        Back();
        Assert.Equal(1, Count<StatsMenu>());
        Assert.Equal(1, Count<AnteMenu>());
        Find<AnteMenu>().Deactivate();
        Back();
        Assert.Equal(0, Count<StatsMenu>());
        Assert.Equal(0, Count<QuitMenu>());
        Back();
        Assert.Equal(1, Count<QuitMenu>());
        Find<MainMenu>().Deactivate();
        Back();
        Assert.Equal(1, Count<QuitMenu>());
    }

    [Fact]
    public void BackDoesNothingWhileAWaitMenuOrAVideoShows()
    {
        EventManager.FireStats();
        EventManager.FireWait(new WaitEventArgs(true, "a"));
        Back();
        Assert.Equal(1, Count<StatsMenu>());
        EventManager.FireWait(new WaitEventArgs(false, "a"));
        // Back is ignored during this video; the Back after it closes the stats menu.
        AdManager.ShowVideo(AdManager.VideoCoinsId);
        Back();
        Assert.Equal(1, Count<StatsMenu>());
        Back();
        Assert.Equal(0, Count<StatsMenu>());
    }

    [Fact]
    public void FanoutTogglesOpenAndClosedIgnoringTogglesDuringItsTween()
    {
        // Trace: two quick toggles open one menu, since the second lands during the opening tween.
        // Closing starts, and 0.25 s later the menu is still tweening out, so the next toggle is
        // ignored. By 0.5 s later it is gone, and the final toggle opens a new menu at once.
        EventManager.FireFanout();
        EventManager.FireFanout();
        Host.Run(1f);
        Assert.Equal(1, Count<FanoutMenu>());
        EventManager.FireFanout();
        Host.Run(0.25f);
        Assert.Equal(1, Count<FanoutMenu>());
        EventManager.FireFanout();
        Host.Run(0.5f);
        Assert.Equal(0, Count<FanoutMenu>());
        EventManager.FireFanout();
        Assert.Equal(1, Count<FanoutMenu>());
    }
}
