/*
 * Drives the promo feature through fired events, clicks on the spawned menu and the simulated
 * host. A claim opens the promo's link and pays coins only once. The claimed flag persists through
 * the prefs file across a restart. Promos are offered on a knockout schedule while an unclaimed
 * def is off cooldown. The link depends on the platform and the store-build flags.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static EventManager;
using static UnityEngine.RuntimePlatform;

public class PromoTests : SceneTest
{
    [Fact]
    public void PromoClaimOpensLinkPaysOnceAndSavesTheRewardFlag()
    {
        // GetTempFileName creates the file, and deleting it leaves a unique path with no saved
        // prefs, so this start reads no saved state.
        string prefs = Path.GetTempFileName();
        File.Delete(prefs);
        Start(false, prefs);
        int coins = Coins.Total;
        for (int i = 0; i < 2; i++)
        {
            FirePromo(new PromoEventArgs(new[] { PromoItem.Twitter }));
            PromoMenu menu = Find<PromoMenu>();
            // The first pass expects "get 500 coins" and the second expects "get 0 coins" (500 -
            // 500 * 1). The coin total and TotalReward stay at one payout, so a repeated claim
            // only opens the link.
            Assert.EndsWith("Twitter and get " + (500 - 500 * i) + " coins.", menu.GetComponentInChildren<Text>().text);
            menu.GetComponentInChildren<Button>().onClick.Invoke();
            // The menu count is checked only after a frame, so removal is expected to take effect
            // by the next frame rather than inside the click.
            Host.Frame();
            Assert.Equal(0, Count<PromoMenu>());
            Assert.Equal("https://play.example/Twitter", Host.LastUrl);
            Assert.Equal(coins + 500, Coins.Total);
            Assert.Equal(1, Stats.TotalReward);
        }
        Host.Quit();

        // Restarting with the same prefs path must restore the Twitter flag written in the first
        // session; the file is deleted afterwards only for cleanup.
        Start(false, prefs);
        File.Delete(prefs);
        Assert.True(Promo.Get(PromoItem.Twitter));
        Assert.False(Promo.Get(PromoItem.Facebook));
        Assert.Equal(4, Promo.GetUnrewardedCount());
    }

    [Fact]
    public void PromoIsOfferedOnKnockouts6912WhileAnUnclaimedDefIsOffCooldown()
    {
        string at = "";
        for (int ko = 1; ko <= 13; ko++)
        {
            FireKnockout();
            // Collects the knockout numbers at which a promo is available; of 13 knockouts, only
            // the 6th, 9th and 12th qualify.
            at += Promo.IsAvailable() ? ko + " " : "";
        }
        Assert.Equal("6 9 12 ", at);

        Promo.Set(PromoItem.Facebook, true);
        Promo.GetDef(PromoItem.Review).ComingSoon = true;
        Assert.Equal(3, Promo.GetUnrewardedCount());
        // GetUnrewarded hands out Twitter, Instagram, YouTube and then Facebook in turn, and the
        // unrewarded count stays at 3 throughout.
        Assert.Equal(PromoItem.Twitter, Promo.GetUnrewarded());
        Assert.Equal(PromoItem.Instagram, Promo.GetUnrewarded());
        FireKnockout();
        FireKnockout();
        Assert.True(Promo.IsAvailable());
        Assert.Equal(PromoItem.YouTube, Promo.GetUnrewarded());
        // Two more knockouts make a promo available again, and handing out YouTube makes it
        // unavailable at once.
        Assert.False(Promo.IsAvailable());
        Assert.Equal(PromoItem.Facebook, Promo.GetUnrewarded());
        Assert.Equal(3, Promo.GetUnrewardedCount());
    }

    [Fact]
    public void PromoLinkFollowsPlatformAndStoreBuild()
    {
        string links = "";
        foreach (var (p, amazon, xiaomi) in new[] { (Android, false, false), (Android, true, true), (Android, false, true),
            (IPhonePlayer, true, false), (WindowsEditor, false, true), (WebGLPlayer, false, false) })
        {
            Host.Platform = p;
            Settings.Amazon = amazon;
            Settings.Xiaomi = xiaomi;
            links += Promo.GetDef(PromoItem.YouTube).GetLink().Split('.')[0] + ";";
        }
        // Amazon wins over Xiaomi on Android. The iPhone and Windows editor both get the iOS link
        // whatever the flags are, and WebGL gets no link.
        Assert.Equal("https://play;https://amazon;https://xiaomi;https://ios;https://ios;;", links);
    }
}
