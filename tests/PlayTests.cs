using Crystal;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Checks the play button. A click loads play over several frames and swaps the main menu for the
/// intro and game menus. What a click does depends on game mode, challenge progress, room and
/// avatar ownership. Icon, price text and interactable state follow avatar events and the platform.
/// </summary>
public class PlayTests : SceneTest
{
    private static void Click()
    {
        Find<PlayBuy>().GetComponent<Button>().onClick.Invoke();
    }

    [Fact]
    public void PlayLoadsOverFramesClosesMainMenuAndPlaysIntroOnlyOnce()
    {
        Click();
        Assert.Equal(1, Count<PlayLoad>());
        // After the first frame the player already holds two children, but the main menu goes only
        // on the next frame.
        Host.Frame();
        Assert.Equal(2, Scene.Player.transform.childCount);
        Assert.Equal(1, Count<MainMenu>());
        Host.Frame();
        Assert.Equal(0, Count<MainMenu>());
        Assert.Equal(1, Count<IntroMenu>());
        Assert.Equal(0, Count<GameMenu>());
        Host.Run(3f);
        Assert.Equal(0, Count<PlayLoad>());
        Assert.Equal(1, Count<GameMenu>());

        EventManager.FireRestart();
        Host.Frame();
        // After the restart a second click opens a second game menu, but the intro menu count
        // stays at one.
        Click();
        Host.Run(0.1f);
        Assert.Equal(1, Count<IntroMenu>());
        Assert.Equal(2, Count<GameMenu>());
        Assert.DoesNotContain(Host.Logs, l => l.StartsWith("Error"));
    }

    [Fact]
    public void ButtonShowsPlayPadlockPurchaseIconOrPrice()
    {
        PlayBuy pb = Find<PlayBuy>();
        Button btn = pb.GetComponent<Button>();
        Image img = pb.GetComponentInChildren<Image>();
        Text price = pb.GetComponentInChildren<Text>();
        Assert.Equal("Play", img.sprite.name);
        AvatarDef gift = Avatars.GetDefinition(1), paid = Avatars.GetDefinition(2);

        // A gift avatar in this event shows the padlock, turns the button off and uses the
        // Disabled sprite. A paid one shows the purchase icon, and once a price string comes the
        // icon hides and the price shows.
        EventManager.FireAvatar(new AvatarEventArgs(false, gift, ""));
        Assert.Equal("Padlock", img.sprite.name);
        Assert.False(btn.interactable);
        Assert.Equal("Disabled", btn.spriteState.disabledSprite.name);

        EventManager.FireAvatar(new AvatarEventArgs(false, paid, ""));
        Assert.Equal("Purchase", img.sprite.name);
        Assert.True(btn.interactable && img.enabled);

        EventManager.FireAvatar(new AvatarEventArgs(false, paid, "$1.99"));
        Assert.False(img.enabled);
        Assert.Equal("$1.99", price.text);

        // On Tizen the paid avatar shows the padlock with the button off and no price, even though
        // a price is given.
        Host.Platform = RuntimePlatform.TizenPlayer;
        EventManager.FireAvatar(new AvatarEventArgs(false, paid, "$1.99"));
        Assert.Equal("Padlock", img.sprite.name);
        Assert.True(img.enabled && !btn.interactable);
        Assert.Equal("", price.text);

        // With the first argument true the button plays again and the price is cleared.
        EventManager.FireAvatar(new AvatarEventArgs(true, paid, "$1.99"));
        Assert.Equal("Play", img.sprite.name);
        Assert.True(img.enabled && btn.interactable);
        Assert.Equal("", price.text);
    }

    [Fact]
    public void ClickPlaysChallengeUntilCompletedAsksAnteOutsideRoomBuysWhenNotOwned()
    {
        Settings.Mode = GameMode.Challenge;
        Click();
        Host.Run(0.6f);
        Assert.Equal(1, Count<IntroMenu>());
        EventManager.FireRestart();
        Host.Frame();
        // Saving the level as the number of levels and reinitialising makes the next challenge
        // click show the ChEnd message instead of playing.
        PlayerPrefs.SetString("ffc64000", Crypto.EncryptInt32(Challenge.Levels.Length));
        Challenge.Init();
        Click();
        Assert.Equal("ChEnd", Find<ModalMsgMenu>().transform.GetChild(1).GetComponent<LocText>().GetKey());

        Settings.Mode = GameMode.Versus;
        // In versus mode a click outside a room opens the ante menu; once a room exists it plays.
        Click();
        Assert.Equal(1, Count<AnteMenu>());
        PhotonNetwork.CreateRoom("r");
        Click();
        Host.Run(0.6f);
        Assert.Equal(1, Count<IntroMenu>());
        Assert.Equal(1, Count<GameMenu>());

        EventManager.FireRestart();
        // Selecting avatar 2 makes the click open a wait whose id is the avatar prefix plus 002,
        // and nothing loads.
        Avatars.SetIdx(2);
        Avatars.FireNewSelection();
        Click();
        Assert.Equal(Shop.PrefixAvatar + "002", Find<WaitMenu>().Id);
        Assert.Equal(0, Count<PlayLoad>());
    }
}
