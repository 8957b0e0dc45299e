/*
 * Drives the Play/Buy button of the avatar menu. Each avatar event sets the button to one of three
 * states: play an owned avatar, a padlocked and disabled avatar, or a buy button showing the
 * price. A click then either starts the game or hands the purchase to the avatar panel. Starting
 * runs a short coroutine that fires the pre-play, play, intro or game, and post-play events across
 * separate frames, then closes the main menu.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Crystal;

public class PlayBuy : MonoBehaviour
{
#pragma warning disable 0649
    [SerializeField] private MainMenu PnlMainMenu;
    [SerializeField] private AvatarPanel PnlAvatars;
    [SerializeField] private Image ImgPlay;
    [SerializeField] private Sprite SprPlay;
    [SerializeField] private Sprite SprPadlock;
    [SerializeField] private Sprite SprPurchase;
    [SerializeField] private Sprite SprDisabled;
    [SerializeField] private Text TxtBuy;
#pragma warning restore 0649

    private Button BtnPlay;
    /// <summary>
    /// Chooses the click path. It stays false until the first avatar event, so a click before any
    /// Refresh goes to the purchase path.
    /// </summary>
    private bool Play;

    private void Awake()
    {
        BtnPlay = GetComponent<Button>();
    }

    private void OnEnable()
    {
        EventManager.OnAvatar += Refresh;
    }

    private void OnDisable()
    {
        EventManager.OnAvatar -= Refresh;
    }

    /// <summary>
    /// Called for every avatar event while enabled. The branches are checked in order, so an owned
    /// avatar shows Play even if it is a gift or the shop is unsupported.
    /// </summary>
    private void Refresh(AvatarEventArgs e)
    {
        if (e.Owned)
        {
            BtnPlay.interactable = true;
            ImgPlay.sprite = SprPlay;
            ImgPlay.enabled = true;
            TxtBuy.text = string.Empty;
            Play = true;
        }
        else if (e.Definition.Lock == AvatarLock.Gift || !Shop.IsSupported())
        {
            AddDisabledState();
            BtnPlay.interactable = false;
            ImgPlay.sprite = SprPadlock;
            ImgPlay.enabled = true;
            TxtBuy.text = string.Empty;
            Play = false;
        }
        else
        {
            BtnPlay.interactable = true;
            // The price text replaces the icon. The image is shown only when there is no price to
            // display.
            TxtBuy.text = e.Price;
            Play = false;
            if (string.IsNullOrEmpty(e.Price))
            {
                // Product definition does not exist
                ImgPlay.sprite = SprPurchase;
                ImgPlay.enabled = true;
            }
            else
            {
                ImgPlay.enabled = false;
            }
        }
    }

    /// <summary>
    /// SpriteState is a struct, so it is copied, changed and assigned back; changing
    /// BtnPlay.spriteState in place would not compile. The check avoids reassigning when the sprite
    /// already matches.
    /// </summary>
    private void AddDisabledState()
    {
        if (BtnPlay.spriteState.disabledSprite != SprDisabled)
        {
            SpriteState state = BtnPlay.spriteState;
            state.disabledSprite = SprDisabled;
            BtnPlay.spriteState = state;
        }
    }

    public void ClkPlayBuy()
    {
        if (Play)
        {
            // A finished challenge shows the end message instead of starting a run. In versus mode
            // outside a network room, the ante event fires instead of loading.
            if (Settings.Mode == GameMode.Challenge && Challenge.Completed)
            {
                EventManager.FireModalMsg(new ModalMsgEventArgs(true, "ChWin", "ChEnd", ModalMsgId.None));
            }
            else if (Settings.Mode == GameMode.Versus && !PhotonNetwork.inRoom)
            {
                EventManager.FireAnte();
            }
            else
            {
                StartCoroutine(Load());
            }
        }
        else
        {
            PnlAvatars.PurchaseAvatar();
        }
    }

    /// <summary>
    /// The frame yields split the work. Listeners of the pre-play event run a frame before the
    /// avatar is configured and its theme is preloaded, and both come a frame before the play
    /// events.
    /// </summary>
    private IEnumerator Load()
    {
        EventManager.FirePrePlay();
        yield return null;

        PnlAvatars.ConfigureAvatar();
        ResourceNames.Preload(Avatars.GetActiveDefinition().Theme);
        yield return null;

        EventManager.FirePlay();
        // The intro plays only once and is always skipped in versus mode. Otherwise the game event
        // fires directly. The post-play event comes after either one.
        if (!PlayerIntro.Played && Settings.Mode != GameMode.Versus)
        {
            EventManager.FireIntro();
        }
        else
        {
            EventManager.FireGame();
        }
        EventManager.FirePostPlay();

        PnlMainMenu.Deactivate();
    }
}
