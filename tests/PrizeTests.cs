using System.Collections.Generic;
using Crystal;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Checks the prize flow. The win-prize button counts down toward a 500-coin price as coins arrive.
/// Claiming opens the prize machine, which charges the coins and gives an avatar or shields, and
/// closing the prize menu tears its scene down. The second test runs the machine thirty times on a
/// fixed seed and checks the charge and the reward of each run.
/// </summary>
public class PrizeTests : SceneTest
{
    [Fact]
    public void WinPrizeCountsDownThenClaimOpensMachineThatGivesAvatar1()
    {
        WinPrize prize = Find<WinPrize>();
        Button btn = prize.GetComponent<Button>();
        Text txt = prize.GetComponentInChildren<Text>();
        Assert.Equal("500 coins to go", txt.text);
        // The label counts down from 500: 300 coins leave 200 to go, and 200 more make the prize
        // claimable.
        EventManager.FireCoinShower(new CoinShowerEventArgs(300, 1, false));
        Host.Run(1f);
        Assert.Equal("200 coins to go", txt.text);
        Assert.False(btn.interactable);
        EventManager.FireCoinShower(new CoinShowerEventArgs(200, 1, false));
        Host.Run(1f);
        Assert.Equal("Win a prize!", txt.text);

        btn.onClick.Invoke();
        Assert.False(btn.interactable);
        Button close = Find<PrizeMenu>().GetComponentInChildren<Button>();
        // The object at child index 4 (bg) becomes active on the next frame and inactive again
        // once the menu closes.
        GameObject bg = Scene.Prize.transform.GetChild(4).gameObject;
        Animator chest = Scene.Prize.GetComponentInChildren<Animator>();
        Host.Frame();
        Assert.True(bg.activeSelf);
        // Timeline: at 0.8 s the chest's Open flag is set and no prop shows yet. By 1.1 s all
        // coins are spent and avatar 1 is owned, selected and shown. The close button works only
        // after another second.
        Host.Run(0.8f);
        Assert.True(chest.GetBool(Animator.StringToHash("Open")));
        Assert.Null(Find<PropRotate>());
        Host.Run(0.3f);
        Assert.Equal(0, Coins.Total);
        Assert.Equal(1, Avatars.Idx);
        Assert.True(Avatars.IsUnlockOwned(1));
        Assert.Equal("Avatar01(Clone)", Find<PropRotate>().name);
        Assert.False(close.interactable);
        Host.Run(1f);
        close.onClick.Invoke();
        Host.Frame();
        Assert.Equal(0, Count<PrizeMenu>());
        Assert.Null(Find<PropRotate>());
        Assert.False(bg.activeSelf);
    }

    [Fact]
    public void PrizeChargesEveryTimeAndGivesShieldsUnlessPrizeAvatarNotOwned()
    {
        Avatars.SetUnlocks(1, 9, 26, 30);
        // Seed 6 draws gifts (0, 1, 61), owned prize avatars (9, then 33 again once won) and purchase avatars.
        Random.InitState(6);
        // owned mirrors the unlocked avatars plus 0; Add returns false if a run hands out an
        // avatar already owned.
        HashSet<int> owned = new HashSet<int> { 0, 1, 9, 26, 30 };
        int showers = 0;
        for (int i = 0; i < 30; i++)
        {
            int coins = Coins.Total, shields = Shields.Total, idx = Avatars.Idx;
            Scene.Prize.Play(() => { });
            Host.Run(1.1f);
            Assert.Equal(coins - 500, Coins.Total);
            int got = Shields.Total - shields;
            // A changed avatar counts as a prize-avatar win with no shields; otherwise the run
            // must give 2 to 4 shields.
            if (Avatars.Idx != idx)
            {
                Assert.True(owned.Add(Avatars.Idx));
                Assert.Equal(0, got);
                Assert.Equal(AvatarLock.Prize, Avatars.GetActiveDefinition().Lock);
            }
            else
            {
                showers++;
                Assert.InRange(got, 2, 4);
            }
        }
        // Starting from five owned, more than six means at least two avatars were won; TotalReward
        // equals the thirty runs.
        Assert.True(owned.Count > 6 && showers > 0);
        Assert.Equal(30, Stats.TotalReward);
        Assert.DoesNotContain(Host.Logs, l => l.StartsWith("Error"));
    }
}
