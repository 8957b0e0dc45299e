/*
 * Simulates a first start. The test class passes false to the base constructor so it can call
 * Start(true) itself, without the returning-player prefs. The first start shows the what's-new
 * notice, grants one Oriental avatar and selects it, and opens one shop. The fireworks sound plays
 * only after the notice is closed. A second start with the same prefs file repeats none of these.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : SceneTest
{
    public StartTests() : base(false) { }

    /// <summary>
    /// Counts how many indices of the Oriental 1 pack are unlocked; exactly one is expected after
    /// any number of starts.
    /// </summary>
    private static int OwnedOriental()
    {
        int owned = 0;
        foreach (int idx in Shop.IdxOriental1)
        {
            owned += Avatars.IsUnlockOwned(idx) ? 1 : 0;
        }
        return owned;
    }

    [Fact]
    public void FirstStartShowsNoticeGivesOrientalAvatarOnceAndFireworksAfterNotice()
    {
        string prefs = Path.GetTempFileName();
        // A fresh temporary path, with the file itself removed, so the first start finds no saved
        // prefs.
        File.Delete(prefs);
        Start(true, prefs);

        Assert.NotNull(GameObject.FindWithTag("MainMenu"));
        WhatsNewMenu notice = Find<WhatsNewMenu>();
        Assert.NotNull(notice);
        Assert.Equal(1, OwnedOriental());
        Assert.Contains(Avatars.Idx, Shop.IdxOriental1);
        Assert.Equal(1, Count<ShopMenu>());
        Assert.DoesNotContain(Object.FindObjectsOfType<AudioSource>(), a => a.isPlaying);

        notice.GetComponent<ModalMsgMenu>().Deactivate();
        // Closing the notice starts exactly one playing sound, the fireworks clone, at 0.8 units
        // above the spawn point.
        AudioSource fireworks = Assert.Single(Object.FindObjectsOfType<AudioSource>(), a => a.isPlaying);
        Assert.Equal("Fireworks(Clone)", fireworks.gameObject.name);
        Assert.Equal(Scene.Spawn.transform.position + new Vector3(0f, 0.8f, 0f), fireworks.transform.position);
        Host.Quit();

        // The second start sees what the first saved: no notice, no second avatar, no shop.
        Start(true, prefs);
        File.Delete(prefs);
        Assert.NotNull(GameObject.FindWithTag("MainMenu"));
        Assert.Null(Find<WhatsNewMenu>());
        Assert.Equal(1, OwnedOriental());
        Assert.Equal(0, Count<ShopMenu>());
    }
}
