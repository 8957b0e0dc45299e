using Crystal;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static EventManager;

/// <summary>
/// Checks the wait overlay, the play loading overlay, the main gradient and the mega coin label. A
/// wait overlay closes only on its own id. An optional closing key replaces its message, and an
/// optional delay keeps it up that long. The loading overlay outlives PostPlay by a short outro,
/// and the gradient's tweens go out on play and come back on restart.
/// </summary>
public class OverlayTests : SceneTest
{
    private static string Msg(WaitMenu w)
    {
        return w.transform.GetChild(0).GetComponent<Text>().text;
    }

    [Fact]
    public void WaitOverlayClosesOnItsIdAfterTheDelayWithTheClosingMessage()
    {
        FireWait(new WaitEventArgs(true, "buy", "Store"));
        WaitMenu w = Find<WaitMenu>();
        Assert.Equal("Store", Msg(w));
        FireWait(new WaitEventArgs(false, "other"));
        Assert.Equal(1, Count<WaitMenu>());
        // The key Err is shown as Error. With a 1 s delay the overlay is still up at 0.95 s and
        // gone by 1.05 s.
        FireWait(new WaitEventArgs(false, "buy", "Err", 1f));
        Assert.Equal("Error", Msg(w));
        Host.Run(0.95f);
        Assert.Equal(1, Count<WaitMenu>());
        Host.Run(0.1f);
        Assert.Equal(0, Count<WaitMenu>());
    }

    [Fact]
    public void WaitOverlayKeepsItsMessageWithoutAClosingKeyAndClosesAtOnceWithoutDelay()
    {
        FireWait(new WaitEventArgs(true, "a", "Store"));
        // A null closing key keeps Store. The 0.5 s delay has passed after 0.55 s, so the wait
        // with id b gets the only overlay.
        FireWait(new WaitEventArgs(false, "a", null, 0.5f));
        Assert.Equal("Store", Msg(Find<WaitMenu>()));
        Host.Run(0.55f);
        FireWait(new WaitEventArgs(true, "b"));
        Assert.Equal(1, Count<WaitMenu>());
        FireWait(new WaitEventArgs(false, "b"));
        Assert.Equal(0, Count<WaitMenu>());
    }

    [Fact]
    public void LoadingOverlayGoesAfterPostPlayOutroGradientTweensOutOnPlayInOnRestart()
    {
        FirePrePlay();
        Host.Run(2f);
        Assert.Equal(1, Count<PlayLoad>());
        // PostPlay closes the loading overlay after an outro: still there at 0.45 s, gone by 0.55
        // s.
        FirePostPlay();
        Host.Run(0.45f);
        Assert.Equal(1, Count<PlayLoad>());
        Host.Run(0.1f);
        Assert.Equal(0, Count<PlayLoad>());

        TweenCollection gradient = Find<MainGradient>().GetComponent<TweenCollection>();
        FirePlay();
        Assert.True(gradient.IsOut);
        FireRestart();
        Assert.False(gradient.IsOut);
    }

    [Fact]
    public void MegaCoinTextShowsFiveTimesTheMultiplier()
    {
        // Expected label +10 is 5 × Mult 2.
        Coins.Mult = 2;
        GameObject go = new GameObject("MegaCoin");
        go.AddComponent<TextMesh>();
        go.AddComponent<MegaCoinText>();
        Assert.Equal("+10", go.GetComponent<TextMesh>().text);
    }
}
