/*
 * Covers the revive flow and the ad manager. A teleport plays an effect on the ragdoll, moves the
 * player to the revive point, raises OnRevive and uses the saved position. Revive offers are
 * random and only appear when score, knockouts, claims, mode and a shield or a ready revive video
 * all allow. A shown ad raises OnVideoEnd with the mapped viewer result and pauses recording for
 * its duration. The ad offer cooldown counts only unpaused game time, and Amazon builds never
 * initialise ads.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using static EventManager;

public class ReviveAdTests : SceneTest
{
    /// <summary>
    /// Playing audio sources stand for the teleport effects, so the test can find them and read
    /// their position and parent.
    /// </summary>
    private static AudioSource[] Effects() => Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying).ToArray();

    [Fact]
    public void TeleportPlaysEffectMovesPlayerBackAndRaisesReviveAndRestartResetsIt()
    {
        int revives = 0;
        OnRevive += () => revives++;
        Transform player = Scene.Player.transform, ragdoll = Scene.Player.GetComponent<PlayerRagdoll>().GetRagdollRoot();
        Vector3 pos = new Vector3(1f, 0f, 5f);
        Revive.SetPos(pos);
        Revive.Claims = 1;
        player.position = new Vector3(9f, 0f, 9f);
        FireTeleport();
        Host.Run(0.45f);
        Transform first = Assert.Single(Effects()).transform;
        // At 0.45 s exactly one effect plays, parented to the ragdoll root so that it follows the
        // body.
        Assert.Equal(ragdoll, first.parent);

        Host.Run(0.75f);
        Assert.Equal(pos, player.position);
        Assert.Null(first.parent);
        // By 1.2 s the first effect is detached and left at the old spot (9, 0, 9), while a second
        // effect plays one unit above the revive point.
        Assert.Equal(new Vector3(9f, 0f, 9f), first.position);
        Assert.False(ragdoll.gameObject.activeSelf);
        Assert.Contains(Effects(), e => e.transform.position == pos + Vector3.up);
        Assert.Equal(1, revives);

        FireRestart();
        // Restart clears the claims and the saved position, so a later teleport lands at the
        // origin.
        Assert.Equal(0, Revive.Claims);
        FireTeleport();
        Host.Run(1.2f);
        Assert.Equal(Vector3.zero, player.position);
    }

    // Revives offered in 300 calls: about a third when every condition holds.
    private static int Offers() => Enumerable.Range(0, 300).Count(i => Revive.IsAvailable());

    [Fact]
    public void ReviveIsOfferedByChanceOnlyWhenEveryConditionHolds()
    {
        Random.InitState(1);
        FireScore(new ScoreEventArgs(31));
        FireKnockout();
        FireKnockout();
        FireKnockout();
        Shields.Add(1);
        // Three knockouts are not enough, even though all the other conditions hold.
        Assert.Equal(0, Offers());
        FireKnockout();
        // With score 31, four knockouts, a shield, no claims and a non-Versus mode, about a third
        // of 300 calls offer a revive; 70 to 130 allows for chance around the expected 100.
        Assert.InRange(Offers(), 70, 130);
        Revive.Claims = 1;
        Assert.Equal(0, Offers());
        Revive.Claims = 0;
        Settings.Mode = GameMode.Versus;
        Assert.Equal(0, Offers());
        Settings.Mode = GameMode.Challenge;
        Assert.InRange(Offers(), 70, 130);
        FireScore(new ScoreEventArgs(30));
        // A score of exactly 30 blocks offers, so the score has to be above 30.
        Assert.Equal(0, Offers());
        FireScore(new ScoreEventArgs(31));

        // Or a ready revive video after the ad cooldown.
        Shields.Add(-1);
        Assert.Equal(0, Offers());
        Host.Frame(120f);
        Assert.InRange(Offers(), 70, 130);
        AdManager.ResetCooldown();
        // Resetting the ad cooldown removes the video route again, since there is no shield to
        // fall back on.
        Assert.Equal(0, Offers());
    }

    [Fact]
    public void ShownAdRaisesVideoEndWithViewersResultAndPausesRecordingMeanwhile()
    {
        List<VideoResult> ends = new List<VideoResult>();
        OnVideoEnd += e => ends.Add(e.Result);
        EveryplayManager.Record = true;
        FirePlay();
        foreach (ShowResult result in new[] { ShowResult.Finished, ShowResult.Skipped, ShowResult.Failed })
        {
            Advertisement.ViewerResult = result;
            AdManager.ShowVideo(AdManager.VideoCoinsId);
            Host.Frame();
            // For one frame after ShowVideo, the video counts as showing and recording is paused;
            // the next frame ends both, while capture itself keeps running.
            Assert.True(AdManager.IsVideoShowing() && EveryplayManager.IsPaused());
            Host.Frame();
            Assert.False(AdManager.IsVideoShowing() || EveryplayManager.IsPaused());
            Assert.True(EveryplayManager.IsRecording());
        }
        // Finished maps to Succeeded; Skipped and Failed keep their meaning.
        Assert.Equal(new[] { VideoResult.Succeeded, VideoResult.Skipped, VideoResult.Failed }, ends);
    }

    [Fact]
    public void AdOfferCooldownIs120SecondsOfGameTimeAndAmazonBuildHasNoAds()
    {
        Host.Frame(120f);
        Assert.True(AdManager.IsCooldownComplete());
        AdManager.ResetCooldown();
        Host.Frame(119.9f);
        FirePause();
        Host.Frame(60f);
        // Pausing at 119.9 s and then spending 60 s of frames does not finish the cooldown, so
        // paused time is not counted.
        Assert.False(AdManager.IsCooldownComplete());
        FireUnpause(new UnpauseEventArgs());
        Host.Frame(0.2f);
        // After unpausing, 0.2 s more takes the counted time past 120 s.
        Assert.True(AdManager.IsCooldownComplete());

        Host.Reset(typeof(MainCanvas).Assembly);
        Settings.Amazon = true;
        Scene.Build();
        Host.Frame();
        // A fresh scene built with the Amazon flag set does not initialise ads, and no revive
        // video is ready.
        Assert.False(AdManager.IsInit() || AdManager.IsVideoReady(AdManager.VideoReviveId));
    }
}
