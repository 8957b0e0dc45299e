using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static EventManager;

public class RecordingTests : SceneTest
{
    [Fact]
    public void PlayRecordsKnockoutTakesFourThumbnailsAndGameOverShares()
    {
        EveryplayManager.Record = true;
        Find<PlayBuy>().GetComponent<Button>().onClick.Invoke();
        Host.Run(0.2f);
        Assert.True(EveryplayManager.IsRecording());

        FireKnockout();
        Assert.Equal(1, Everyplay.ThumbnailCount);
        Host.Run(0.45f);
        // The first thumbnail comes at the knockout and the second between 0.45 s and 0.55 s
        // later; by 3.55 s the count stops at four.
        Assert.Equal(1, Everyplay.ThumbnailCount);
        Host.Run(0.1f);
        Assert.Equal(2, Everyplay.ThumbnailCount);
        Host.Run(3f);
        Assert.Equal(4, Everyplay.ThumbnailCount);

        FireGameOver();
        Assert.False(EveryplayManager.IsRecording());
        Assert.Equal(1, Everyplay.SharingModalCount);
        Assert.DoesNotContain(Host.Logs, l => l.StartsWith("Error"));
    }

    [Fact]
    public void RecordOffNeitherStartsNorStopsCaptureEndsWithRecordingXiaomiUnsupported()
    {
        FirePlay();
        FireKnockout();
        Assert.False(EveryplayManager.IsRecording());
        Assert.Equal(0, Everyplay.ThumbnailCount);
        Everyplay.StartRecording();
        FireGameOver();
        // A capture started outside the manager is left running by game over while Record is off,
        // and no sharing modal opens.
        Assert.True(EveryplayManager.IsRecording());
        Assert.Equal(0, Everyplay.SharingModalCount);

        EveryplayManager.Record = true;
        FireKnockout();
        FireGameOver();
        Host.Run(2f);
        // With game over fired right after the knockout, only the immediate thumbnail is taken,
        // even after 2 s.
        Assert.Equal(1, Everyplay.ThumbnailCount);
        Assert.Equal(1, Everyplay.SharingModalCount);

        Assert.True(EveryplayManager.IsSupported());
        Settings.Xiaomi = true;
        Assert.False(EveryplayManager.IsSupported());
    }
}
