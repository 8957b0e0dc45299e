/*
 * Acts as the root UI canvas. On Awake it creates the main menu, plus a what's-new modal when one
 * is due. While enabled, it answers EventManager events by instantiating the matching prefab as a
 * child of this canvas and passing the event data to the new menu. It also holds static state that
 * other code reads: whether a pause menu exists, the gameplay and action flags, and the canvas
 * reference resolution. A static stack of UnityEvents drives Back/Escape: menus push their close
 * actions, and PopBackMenu runs the newest one that still has a live target, falling back to the
 * quit menu on the main screen.
 */
using System.Collections;
using System.Collections.Generic;
using Crystal;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Script controlling Main canvas
/// </summary>
public class MainCanvas : MonoBehaviour
{
    /// <summary>
    /// The open fanout menu, or null when it is closed; TweenFanoutMenu uses it to decide between
    /// opening and closing.
    /// </summary>
    private FanoutMenu MnuFanout;
    /// <summary>
    /// True while a fanout tween runs, so repeated toggles during an animation are ignored.
    /// </summary>
    private bool IsFanoutTweening;
    /// <summary>
    /// Static so that IsPaused can be read without an instance; a non-null value means the game is
    /// paused.
    /// </summary>
    private static PauseMenu MnuPause;
    /// <summary>
    /// Holds the current wait menu; while it is set, further wait requests create nothing.
    /// </summary>
    private WaitMenu MnuWait;
    /// <summary>
    /// Assigned in Awake; reading RefRes before then dereferences null.
    /// </summary>
    private static CanvasScaler Scaler;
    /// <summary>
    /// Close actions pushed by menus, newest on top; it is only filled on platforms accepted by
    /// IsBackPlatform.
    /// </summary>
    private static Stack<UnityEvent> BackStack;

    /// <summary>
    /// Each prefab below is instantiated in response to its event and parented under this canvas
    /// without keeping world position.
    /// </summary>
    [SerializeField]
    private Debug3dTouchMenu Pfb3dTouchMenu;

    [SerializeField]
    private AnteMenu PfbAnteMenu;

    [SerializeField]
    private AvatarInfoMenu PfbAvatarInfoMenu;

    [SerializeField]
    private ChallengeMenu PfbChallengeMenu;

    [SerializeField]
    private CloudSave PfbCloudSave;

    /// <summary>
    /// The coin and shield showers (see PfbShieldShower) share the CurrencyShower type but use
    /// separate prefabs.
    /// </summary>
    [SerializeField]
    private CurrencyShower PfbCoinShower;

    [SerializeField]
    private CompeteMenu PfbCompete;

    [SerializeField]
    private CreditsMenu PfbCreditsMenu;

    [SerializeField]
    private FanoutMenu PfbFanoutMenu;

    [SerializeField]
    private FeedbackMenu PfbFeedbackMenu;

    [SerializeField]
    private GameMenu PfbGameMenu;

    [SerializeField]
    private GameOverMenu PfbGameOverMenu;

    [SerializeField]
    private IntroMenu PfbIntroMenu;

    [SerializeField]
    private KnockoutMenu PfbKnockoutMenu;

    [SerializeField]
    private LanguageMenu PfbLanguageMenu;

    [SerializeField]
    private PlayLoad PfbLoading;

    [SerializeField]
    private MainMenu PfbMainMenu;

    [SerializeField]
    private MatchingMenu PfbMatchingMenu;

    [SerializeField]
    private ModalMsgMenu PfbModalMsgMenu;

    [SerializeField]
    private ModeMenu PfbModeMenu;

    [SerializeField]
    private OptionsMenu PfbOptionsMenu;

    [SerializeField]
    private PauseMenu PfbPauseMenu;

    [SerializeField]
    private PrizeMenu PfbPrizeMenu;

    [SerializeField]
    private PromoMenu PfbPromoMenu;

    [SerializeField]
    private QuestMenu PfbQuestMenu;

    [SerializeField]
    private QuitMenu PfbQuitMenu;

    [SerializeField]
    private RecordMenu PfbRecordMenu;

    [SerializeField]
    private ReviveMenu PfbReviveMenu;

    [SerializeField]
    private ShareMenu PfbShareMenu;

    [SerializeField]
    private CurrencyShower PfbShieldShower;

    [SerializeField]
    private ShopMenu PfbShopMenu;

    [SerializeField]
    private StatsMenu PfbStatsMenu;

    [SerializeField]
    private VsResultMenu PfbVsResultMenu;

    [SerializeField]
    private VsTimerMenu PfbVsTimerMenu;

    [SerializeField]
    private WaitMenu PfbWaitMenu;

    /// <summary> Check if the game is paused (even in menus) </summary>
    public static bool IsPaused { get { return MnuPause != null; } }

    /// <summary> Check if first person player controller enabled</summary>
    public static bool IsGameplay { get; private set; }

    /// <summary> Check if main camera controller using effects (e.g. score emitters) </summary>
    public static bool IsAction { get; private set; }

    /// <summary> Gets the reference resolution </summary>
    public static Vector2 RefRes { get { return Scaler.referenceResolution; } }

    /// <summary>
    /// Runs before OnEnable, so the back stack and scaler exist before any event handler can fire.
    /// </summary>
    private void Awake()
    {
        // Settings.Init is only called here inside the editor; on devices this call is skipped.
        if (Application.isEditor)
        {
            Settings.Init();
        }

        // Recreated on every Awake, so a reloaded canvas starts without back actions from a
        // previous instance.
        BackStack = new Stack<UnityEvent>();
        Scaler = GetComponent<CanvasScaler>();
        // Created before the what's-new modal, which is therefore added later as a sibling and is
        // drawn above it.
        InstanceMainMenu();

        if (WhatsNewMenu.IsNew())
        {
            InstanceWhatsNewMenu();
        }
    }

    /// <summary>
    /// Every subscription here has a matching removal in OnDisable. Keep the two lists in step, or
    /// a disabled or destroyed canvas would still receive events.
    /// </summary>
    private void OnEnable()
    {
        EventManager.On3dTouch += Instance3dTouchMenu;
        EventManager.OnAnte += InstanceAnteMenu;
        EventManager.OnAvatarInfo += InstanceAvatarInfoMenu;
        EventManager.OnChallenge += InstanceChallengeMenu;
        EventManager.OnCloudSave += InstanceCloudSave;
        EventManager.OnCoinShower += InstanceCoinShower;
        EventManager.OnCompete += InstanceCompeteMenu;
        EventManager.OnCredits += InstanceCreditsMenu;
        EventManager.OnFanout += ToggleFanoutMenu;
        EventManager.OnFeedback += InstanceFeedbackMenu;
        EventManager.OnGame += InstanceGameMenu;
        EventManager.OnGameOver += InstanceGameOverMenu;
        EventManager.OnIntro += InstanceIntroMenu;
        EventManager.OnKnockout += InstanceKnockoutMenu;
        EventManager.OnLanguage += InstanceLanguageMenu;
        EventManager.OnMatchmake += InstanceMatchMenu;
        EventManager.OnModalMsg += InstanceModalMsgMenu;
        EventManager.OnModalMsgClosed += OnModalMsgClosed;
        EventManager.OnModeMenu += InstanceModeMenu;
        EventManager.OnOptions += InstanceOptionsMenu;
        EventManager.OnPause += InstancePauseMenu;
        EventManager.OnPrePlay += InstanceLoadingText;
        EventManager.OnPrize += InstancePrizeMenu;
        EventManager.OnPromo += InstancePromoMenu;
        EventManager.OnQuitMenu += InstanceQuitMenu;
        EventManager.OnRecord += InstanceRecordMenu;
        // Restart reopens the main menu and then may open the quest menu, which, being created
        // second, sits above it.
        EventManager.OnRestart += InstanceMainMenu;
        EventManager.OnRestart += ShowQuestMenu;
        EventManager.OnRevive += OnRevive;
        EventManager.OnReviveOffer += InstanceReviveMenu;
        EventManager.OnShare += InstanceShareMenu;
        EventManager.OnShieldShower += InstanceShieldShower;
        EventManager.OnShop += InstanceShopMenu;
        EventManager.OnStats += InstanceStatsMenu;
        EventManager.OnUnpause += ClosePauseMenu;
        EventManager.OnVsResult += InstanceVsResultMenu;
        EventManager.OnVsTimer += InstanceVsTimerMenu;
        EventManager.OnWait += InstanceWaitMenu;
    }

    private void OnDisable()
    {
        EventManager.On3dTouch -= Instance3dTouchMenu;
        EventManager.OnAnte -= InstanceAnteMenu;
        EventManager.OnAvatarInfo -= InstanceAvatarInfoMenu;
        EventManager.OnChallenge -= InstanceChallengeMenu;
        EventManager.OnCloudSave -= InstanceCloudSave;
        EventManager.OnCoinShower -= InstanceCoinShower;
        EventManager.OnCompete -= InstanceCompeteMenu;
        EventManager.OnCredits -= InstanceCreditsMenu;
        EventManager.OnFanout -= ToggleFanoutMenu;
        EventManager.OnFeedback -= InstanceFeedbackMenu;
        EventManager.OnGame -= InstanceGameMenu;
        EventManager.OnGameOver -= InstanceGameOverMenu;
        EventManager.OnIntro -= InstanceIntroMenu;
        EventManager.OnKnockout -= InstanceKnockoutMenu;
        EventManager.OnLanguage -= InstanceLanguageMenu;
        EventManager.OnMatchmake -= InstanceMatchMenu;
        EventManager.OnModalMsg -= InstanceModalMsgMenu;
        EventManager.OnModalMsgClosed -= OnModalMsgClosed;
        EventManager.OnModeMenu -= InstanceModeMenu;
        EventManager.OnOptions -= InstanceOptionsMenu;
        EventManager.OnPause -= InstancePauseMenu;
        EventManager.OnPrePlay -= InstanceLoadingText;
        EventManager.OnPrize -= InstancePrizeMenu;
        EventManager.OnPromo -= InstancePromoMenu;
        EventManager.OnQuitMenu -= InstanceQuitMenu;
        EventManager.OnRecord -= InstanceRecordMenu;
        EventManager.OnRestart -= InstanceMainMenu;
        EventManager.OnRestart -= ShowQuestMenu;
        EventManager.OnRevive -= OnRevive;
        EventManager.OnReviveOffer -= InstanceReviveMenu;
        EventManager.OnShare -= InstanceShareMenu;
        EventManager.OnShieldShower -= InstanceShieldShower;
        EventManager.OnShop -= InstanceShopMenu;
        EventManager.OnStats -= InstanceStatsMenu;
        EventManager.OnUnpause -= ClosePauseMenu;
        EventManager.OnVsResult -= InstanceVsResultMenu;
        EventManager.OnVsTimer -= InstanceVsTimerMenu;
        EventManager.OnWait -= InstanceWaitMenu;
    }

    /// <summary>
    /// Escape is ignored while an ad video is showing; on Android the hardware Back button is
    /// reported as Escape.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && !AdManager.IsVideoShowing())
        {
            PopBackMenu();
        }
    }

    private void OnApplicationQuit()
    {
        // Lets other listeners react to the application closing.
        EventManager.FireQuit();
    }

    private void ShowQuestMenu()
    {
        // The quest menu needs server time, an active quest and a quest not yet complete; if any
        // check fails, restart shows only the main menu.
        if (Settings.IsServerTime() && QuestTracker.IsActive() && !QuestTracker.IsComplete())
        {
            InstanceQuestMenu();
        }
    }

    /// <summary>
    /// Runs the toggle as a coroutine so it can wait for tweens to finish.
    /// </summary>
    private void ToggleFanoutMenu() { StartCoroutine(TweenFanoutMenu()); }
    private IEnumerator TweenFanoutMenu()
    {
        if (!IsFanoutTweening)
        {
            IsFanoutTweening = true;
            if (MnuFanout == null)
            {
                MnuFanout = Instantiate(PfbFanoutMenu.gameObject).GetComponent<FanoutMenu>();
                MnuFanout.transform.SetParent(transform, false);
                MnuFanout.TweenIn();

                // Waits for the longest tween-in, so the guard is not lifted before the menu has
                // finished opening.
                yield return new WaitForSeconds(MnuFanout.TwnFanout.GetMaxInTime());
            }
            else
            {
                MnuFanout.TweenOut();

                yield return new WaitForSeconds(MnuFanout.TwnFanout.GetMaxOutTime());
                // The reference is dropped only after the tween-out, so the next toggle creates a
                // new instance.
                MnuFanout = null;
            }
            IsFanoutTweening = false;
        }
    }

    private void Instance3dTouchMenu()
    {
        Instantiate(Pfb3dTouchMenu.gameObject).transform.SetParent(transform, false);
    }

    private void InstanceAnteMenu()
    {
        Instantiate(PfbAnteMenu.gameObject).transform.SetParent(transform, false);
    }

    private void InstanceAvatarInfoMenu()
    {
        Instantiate(PfbAvatarInfoMenu.gameObject).transform.SetParent(transform, false);
    }

    /// <summary>
    /// The End challenge type opens no challenge menu; it shows a localised win modal instead.
    /// </summary>
    private void InstanceChallengeMenu(ChallengeEventArgs e)
    {
        if (e.Type == Chal.End)
        {
            EventManager.FireModalMsg(new ModalMsgEventArgs(true, "ChWin", "ChEnd", ModalMsgId.None));
        }
        else
        {
            // For any other type, a challenge menu is created and given the type and level id.
            ChallengeMenu challenge = Instantiate(PfbChallengeMenu.gameObject).GetComponent<ChallengeMenu>();
            challenge.transform.SetParent(transform, false);
            challenge.Set(e.Type, e.LogicalLevelId);
        }
    }

    private void InstanceCloudSave()
    {
        // Uses the Instantiate overload that parents directly; false has the same effect as
        // SetParent(transform, false) in the other handlers.
        Instantiate(PfbCloudSave.gameObject, transform, false);
    }

    private void InstanceCoinShower(CoinShowerEventArgs e)
    {
        CurrencyShower coins = Instantiate(PfbCoinShower.gameObject).GetComponent<CurrencyShower>();
        coins.transform.SetParent(transform, false);
        // Plays the shower with the event's amount, icon count and multiplier choice.
        coins.Play(e.Amount, e.IconRep, e.UseMult);
    }

    private void InstanceCompeteMenu()
    {
        Instantiate(PfbCompete.gameObject).transform.SetParent(transform, false);
    }

    private void InstanceCreditsMenu()
    {
        Instantiate(PfbCreditsMenu.gameObject).transform.SetParent(transform, false);
    }

    private void InstanceFeedbackMenu(FeedbackEventArgs e)
    {
        // Only the Open state creates a feedback menu; other states make no change here.
        if (e.State == FeedbackState.Open)
        {
            Instantiate(PfbFeedbackMenu.gameObject, transform, false);
        }
    }

    private void InstanceGameMenu()
    {
        // IsGameplay is set by the game menu and by revive, and cleared by the knockout menu.
        IsGameplay = true;
        Instantiate(PfbGameMenu.gameObject).transform.SetParent(transform, false);
    }

    private void InstanceGameOverMenu()
    {
        // IsAction is cleared at game over and set again by the pre-play loading text.
        IsAction = false;
        Instantiate(PfbGameOverMenu.gameObject).transform.SetParent(transform, false);
    }

    private void InstanceIntroMenu()
    {
        Instantiate(PfbIntroMenu.gameObject).transform.SetParent(transform, false);
    }

    private void InstanceKnockoutMenu()
    {
        IsGameplay = false;
        Instantiate(PfbKnockoutMenu.gameObject).transform.SetParent(transform, false);
    }

    private void InstanceLanguageMenu()
    {
        Instantiate(PfbLanguageMenu.gameObject).transform.SetParent(transform, false);
    }

    private void InstanceLoadingText()
    {
        IsAction = true;
        Instantiate(PfbLoading.gameObject).transform.SetParent(transform, false);
    }

    private void InstanceMainMenu()
    {
        Instantiate(PfbMainMenu.gameObject).transform.SetParent(transform, false);
    }

    private void InstanceMatchMenu(MatchmakeEventArgs e)
    {
        MatchingMenu menu = Instantiate(PfbMatchingMenu.gameObject).GetComponent<MatchingMenu>();
        menu.transform.SetParent(transform, false);
        // Forwards the ante index chosen in the ante menu to matchmaking.
        menu.StartMatchmaking(e.AnteId);
    }

    private void InstanceModalMsgMenu(ModalMsgEventArgs e)
    {
        ModalMsgMenu menu = Instantiate(PfbModalMsgMenu.gameObject).GetComponent<ModalMsgMenu>();
        menu.transform.SetParent(transform, false);
        // The id travels with the modal and is returned in the closed event that OnModalMsgClosed
        // checks.
        menu.SetId(e.Id);

        // Localised messages pass keys for lookup; otherwise the title and body are shown as
        // given.
        if (e.Localised)
        {
            menu.SetKeys(e.Title, e.Body);
        }
        else
        {
            menu.SetText(e.Title, e.Body);
        }
    }

    private void InstanceModeMenu()
    {
        Instantiate(PfbModeMenu.gameObject).transform.SetParent(transform, false);
    }

    private void InstanceOptionsMenu()
    {
        Instantiate(PfbOptionsMenu.gameObject).transform.SetParent(transform, false);
    }

    private void InstancePauseMenu()
    {
        // Only one pause menu can exist; a second pause request while paused is ignored.
        if (!IsPaused)
        {
            MnuPause = Instantiate(PfbPauseMenu.gameObject).GetComponent<PauseMenu>();
            MnuPause.transform.SetParent(transform, false);
            // The time scale stays at 0 while the pause menu exists and goes back to 1 in
            // ClosePauseMenu.
            TimeScale.Set(0f);
        }
    }

    private void ClosePauseMenu(UnpauseEventArgs e)
    {
        // Unpause without a pause menu does nothing, so the time scale is left untouched.
        if (IsPaused)
        {
            Destroy(MnuPause.gameObject);
            // Clearing the reference makes IsPaused false again.
            MnuPause = null;
            TimeScale.Set(1f);
        }
    }

    private void InstancePrizeMenu(PrizeEventArgs e)
    {
        if (e.Open)
        {
            Instantiate(PfbPrizeMenu.gameObject).transform.SetParent(transform, false);
        }
    }

    private void InstancePromoMenu(PromoEventArgs e)
    {
        PromoMenu menu = Instantiate(PfbPromoMenu.gameObject, transform, false).GetComponent<PromoMenu>();
        // The new promo menu is filled from the event's items right after creation.
        menu.Populate(e.Items);
    }

    private void InstanceQuestMenu()
    {
        Instantiate(PfbQuestMenu.gameObject).transform.SetParent(transform, false);
    }

    private void InstanceQuitMenu()
    {
        Instantiate(PfbQuitMenu.gameObject).transform.SetParent(transform, false);
    }

    private void InstanceRecordMenu()
    {
        Instantiate(PfbRecordMenu.gameObject).transform.SetParent(transform, false);
    }

    private void InstanceReviveMenu()
    {
        Instantiate(PfbReviveMenu.gameObject).transform.SetParent(transform, false);
    }

    private void OnRevive()
    {
        IsGameplay = true;
    }

    private void InstanceShareMenu()
    {
        // While EveryplayManager.Record is true, its own sharing modal replaces the share menu.
        if (EveryplayManager.Record)
        {
            EveryplayManager.ShowSharingModal();
        }
        else
        {
            Instantiate(PfbShareMenu.gameObject).transform.SetParent(transform, false);
        }
    }

    private void InstanceShieldShower(ShieldShowerEventArgs e)
    {
        CurrencyShower shields = Instantiate(PfbShieldShower.gameObject).GetComponent<CurrencyShower>();
        shields.transform.SetParent(transform, false);
        shields.Play(e.Amount, e.IconRep, e.UseMult);
    }

    private void InstanceShopMenu(ShopEventArgs e)
    {
        GameObject menu = Instantiate(PfbShopMenu.gameObject);
        menu.transform.SetParent(transform, false);
        // Fills the shop with the event's items and offerwall id.
        menu.GetComponent<ShopMenu>().Populate(e.Items, e.OfferwallPid);
    }

    private void InstanceStatsMenu()
    {
        Instantiate(PfbStatsMenu.gameObject).transform.SetParent(transform, false);
    }

    private void InstanceVsResultMenu(VsResultEventArgs e)
    {
        VsResultMenu result = Instantiate(PfbVsResultMenu.gameObject).GetComponent<VsResultMenu>();
        result.transform.SetParent(transform, false);
        // Shows the winner id and the pot on the result menu.
        result.DisplayResult(e.WinnerId, e.Pot);
    }

    private void InstanceVsTimerMenu()
    {
        Instantiate(PfbVsTimerMenu.gameObject).transform.SetParent(transform, false);
    }

    private void InstanceWaitMenu(WaitEventArgs e)
    {
        // A wait menu is created only when the event enables one and none exists yet; disable
        // events make no change here.
        if (e.Enable && MnuWait == null)
        {
            MnuWait = Instantiate(PfbWaitMenu.gameObject).GetComponent<WaitMenu>();
            MnuWait.transform.SetParent(transform, false);
            MnuWait.Set(e.Id, e.LocKey);
        }
    }

    /// <summary>
    /// Reuses the modal prefab, marks it with the WhatsNew id and adds WhatsNewMenu to it, so that
    /// closing it is recognised in OnModalMsgClosed.
    /// </summary>
    private void InstanceWhatsNewMenu()
    {
        GameObject go = Instantiate(PfbModalMsgMenu.gameObject);
        go.transform.SetParent(transform, false);
        go.GetComponent<ModalMsgMenu>().SetId(ModalMsgId.WhatsNew);
        go.AddComponent<WhatsNewMenu>();
    }

    private void OnModalMsgClosed(ModalMsgClosedEventArgs e)
    {
        // The login bonus check waits until the what's-new modal is closed; other modal ids are
        // ignored.
        if (e.Id == ModalMsgId.WhatsNew)
        {
            LoginBonus.CheckCurrentPostWhatsNew();
        }
    }

    /// <summary>
    /// Adds a functional back menu event to a stack which the player can use to close
    /// menus using the Back button on Android devices or Esc key in the editor.
    /// </summary>
    public static void PushBackMenu(UnityEvent evt)
    {
        // On other platforms nothing is pushed, so the stack stays empty and PopBackMenu does
        // nothing.
        if (IsBackPlatform())
        {
            BackStack.Push(evt);
        }
    }

    /// <summary>
    /// Pops a back menu event off the back menu event stack and executes it.
    /// Player can initiate this using the Esc key in the editor.
    /// </summary>
    public static void PopBackMenu()
    {
        // Back is blocked while any object tagged WaitMenu exists.
        if (IsBackPlatform() && GameObject.FindWithTag("WaitMenu") == null)
        {
            bool isExecuted = false;

            // Pops events until one is run. Events whose persistent targets have all been
            // destroyed are thrown away, and the next one is tried.
            while (!isExecuted && BackStack.Count > 0)
            {
                UnityEvent evt = BackStack.Pop();
                int eventCount = evt.GetPersistentEventCount();
                int eventDestroyedCount = 0;

                for (int i = 0; i < eventCount; i++)
                {
                    if (evt.GetPersistentTarget(i) == null)
                    {
                        // Turning off a listener whose target is gone stops Invoke from calling
                        // into a destroyed object.
                        evt.SetPersistentListenerState(i, UnityEventCallState.Off);
                        eventDestroyedCount++;
                    }
                }

                // For example, with 2 listeners of which 1 is destroyed, 2 is not equal to 1, so
                // the event runs. With both destroyed, or with no persistent listeners at all (0
                // equals 0), the event is skipped even if it has listeners added at runtime.
                if (eventCount != eventDestroyedCount)
                {
                    evt.Invoke();
                    isExecuted = true;
                }
            }

            // With no event run and the main menu open, Back offers to quit instead.
            if (!isExecuted && GameObject.FindWithTag("MainMenu") != null)
            {
                EventManager.FireQuitMenu();
            }
        }
    }

    /// <summary>
    /// Drops every pending back action without running any of them.
    /// </summary>
    public static void ClearBackMenu()
    {
        BackStack.Clear();
    }

    /// <summary>
    /// Number of back actions still pending, including any whose targets have since been destroyed.
    /// </summary>
    public static int GetBackCount()
    {
        return BackStack.Count;
    }

    private static bool IsBackPlatform()
    {
        // Back handling is accepted on Android and Tizen, when Util.IsStandaloneEditor holds, or
        // when debug automation is enabled.
        return Application.platform == RuntimePlatform.Android ||
            Application.platform == RuntimePlatform.TizenPlayer ||
            Util.IsStandaloneEditor() || DebugAutomation.IsEnabled;
    }
}
