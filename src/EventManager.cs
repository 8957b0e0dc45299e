/// <summary>
/// The game's events: each part raises one with its Fire method and the others listen to it.
/// </summary>
public static class EventManager
{
    /// <summary>
    /// The signature of each event that carries no data; events with data use
    /// System.Action&lt;T&gt; with their own args class, and each pair below is an event plus the
    /// static Fire method that raises it.
    /// </summary>
    public delegate void GenericAction();

    /// <summary>
    /// Each Fire reads its event once through ?., so raising with no subscribers does nothing;
    /// handlers then run at once, in the order they were added, and an exception in one skips the
    /// later ones and reaches the caller.
    /// </summary>
    public static event GenericAction On3dTouch;
    public static void Fire3dTouch() { On3dTouch?.Invoke(); }

    public static event GenericAction OnAnte;
    public static void FireAnte() { OnAnte?.Invoke(); }

    /// <summary>
    /// Events are static, so a handler stays attached across scene loads until removed; components
    /// add theirs in OnEnable and remove them in OnDisable, as PlayerIntro does, or a destroyed
    /// object's handler can still be called.
    /// </summary>
    public static event System.Action<AvatarEventArgs> OnAvatar;
    public static void FireAvatar(AvatarEventArgs e) { OnAvatar?.Invoke(e); }

    public static event GenericAction OnAvatarInfo;
    public static void FireAvatarInfo() { OnAvatarInfo?.Invoke(); }

    public static event System.Action<ChallengeEventArgs> OnChallenge;
    public static void FireChallenge(ChallengeEventArgs e) { OnChallenge?.Invoke(e); }

    public static event GenericAction OnCloudSave;
    public static void FireCloudSave() { OnCloudSave?.Invoke(); }

    /// <summary>
    /// PromoMenu.ClkClaim raises this with a promotion's coin reward before marking it paid.
    /// </summary>
    public static event System.Action<CoinShowerEventArgs> OnCoinShower;
    public static void FireCoinShower(CoinShowerEventArgs e) { OnCoinShower?.Invoke(e); }

    public static event GenericAction OnCompete;
    public static void FireCompete() { OnCompete?.Invoke(); }

    public static event GenericAction OnCredits;
    public static void FireCredits() { OnCredits?.Invoke(); }

    public static event GenericAction OnFanout;
    public static void FireFanout() { OnFanout?.Invoke(); }

    public static event System.Action<FeedbackEventArgs> OnFeedback;
    public static void FireFeedback(FeedbackEventArgs e) { OnFeedback?.Invoke(e); }

    /// <summary>
    /// PlayerIntro raises this once its intro has waited Length seconds of scaled game time.
    /// </summary>
    public static event GenericAction OnGame;
    public static void FireGame() { OnGame?.Invoke(); }

    public static event GenericAction OnGameOver;
    public static void FireGameOver() { OnGameOver?.Invoke(); }

    /// <summary>
    /// PlayerIntro starts its intro coroutine on each raise, even while an earlier one is still
    /// running.
    /// </summary>
    public static event GenericAction OnIntro;
    public static void FireIntro() { OnIntro?.Invoke(); }

    public static event GenericAction OnJump;
    public static void FireJump() { OnJump?.Invoke(); }

    /// <summary>
    /// Player.ForceKnockout raises this after logging its reason.
    /// </summary>
    public static event GenericAction OnKnockout;
    public static void FireKnockout() { OnKnockout?.Invoke(); }

    public static event GenericAction OnLanguage;
    public static void FireLanguage() { OnLanguage?.Invoke(); }

    /// <summary>
    /// Its args carry the ante id; MatchingMenu.StartMatchmaking takes the same kind of id as an
    /// index into Versus.Antes.
    /// </summary>
    public static event System.Action<MatchmakeEventArgs> OnMatchmake;
    public static void FireMatchmake(MatchmakeEventArgs e) { OnMatchmake?.Invoke(e); }

    /// <summary>
    /// Its args say whether Title and Body are keys or ready text; ModalMsgMenu has SetKeys and
    /// SetText for the two cases.
    /// </summary>
    public static event System.Action<ModalMsgEventArgs> OnModalMsg;
    public static void FireModalMsg(ModalMsgEventArgs e) { OnModalMsg?.Invoke(e); }

    /// <summary>
    /// ModalMsgMenu.Deactivate raises this with the menu's id, None unless SetId was called, just
    /// before destroying the menu.
    /// </summary>
    public static event System.Action<ModalMsgClosedEventArgs> OnModalMsgClosed;
    public static void FireModalMsgClosed(ModalMsgClosedEventArgs e) { OnModalMsgClosed?.Invoke(e); }

    public static event GenericAction OnModeMenu;
    public static void FireModeMenu() { OnModeMenu?.Invoke(); }

    public static event System.Action<NotifyEventArgs> OnNotify;
    public static void FireNotify(NotifyEventArgs e) { OnNotify?.Invoke(e); }

    public static event System.Action<OfferwallEventArgs> OnOfferwall;
    public static void FireOfferwall(OfferwallEventArgs e) { OnOfferwall?.Invoke(e); }

    public static event GenericAction OnOptions;
    public static void FireOptions() { OnOptions?.Invoke(); }

    public static event GenericAction OnPause;
    public static void FirePause() { OnPause?.Invoke(); }

    public static event System.Action<PermitEventArgs> OnPermit;
    public static void FirePermit(PermitEventArgs e) { OnPermit?.Invoke(e); }

    public static event GenericAction OnPlay;
    public static void FirePlay() { OnPlay?.Invoke(); }

    public static event GenericAction OnPostPlay;
    public static void FirePostPlay() { OnPostPlay?.Invoke(); }

    public static event GenericAction OnPrePlay;
    public static void FirePrePlay() { OnPrePlay?.Invoke(); }

    /// <summary>
    /// PrizeMenu.Deactivate raises this with Open false as the prize screen closes.
    /// </summary>
    public static event System.Action<PrizeEventArgs> OnPrize;
    public static void FirePrize(PrizeEventArgs e) { OnPrize?.Invoke(e); }

    public static event System.Action<PromoEventArgs> OnPromo;
    public static void FirePromo(PromoEventArgs e) { OnPromo?.Invoke(e); }

    public static event System.Action<PurchasedEventArgs> OnPurchased;
    public static void FirePurchased(PurchasedEventArgs e) { OnPurchased?.Invoke(e); }

    public static event GenericAction OnQuit;
    public static void FireQuit() { OnQuit?.Invoke(); }

    public static event GenericAction OnQuitMenu;
    public static void FireQuitMenu() { OnQuitMenu?.Invoke(); }

    public static event GenericAction OnRecord;
    public static void FireRecord() { OnRecord?.Invoke(); }

    public static event GenericAction OnRestart;
    public static void FireRestart() { OnRestart?.Invoke(); }

    public static event GenericAction OnRevive;
    public static void FireRevive() { OnRevive?.Invoke(); }

    public static event GenericAction OnReviveOffer;
    public static void FireReviveOffer() { OnReviveOffer?.Invoke(); }

    /// <summary>
    /// IncentiveTimed.FireReward raises this with Stats.QuestRewardKey as the key.
    /// </summary>
    public static event System.Action<RewardEventArgs> OnReward;
    public static void FireReward(RewardEventArgs e) { OnReward?.Invoke(e); }

    /// <summary>
    /// Score.Init subscribes here; a score above the saved best for Settings.Mode replaces it.
    /// </summary>
    public static event System.Action<ScoreEventArgs> OnScore;
    public static void FireScore(ScoreEventArgs e) { OnScore?.Invoke(e); }

    public static event GenericAction OnShare;
    public static void FireShare() { OnShare?.Invoke(); }

    public static event System.Action<ShieldShowerEventArgs> OnShieldShower;
    public static void FireShieldShower(ShieldShowerEventArgs e) { OnShieldShower?.Invoke(e); }

    public static event System.Action<ShopEventArgs> OnShop;
    public static void FireShop(ShopEventArgs e) { OnShop?.Invoke(e); }

    public static event GenericAction OnShopClose;
    public static void FireShopClose() { OnShopClose?.Invoke(); }

    public static event GenericAction OnStats;
    public static void FireStats() { OnStats?.Invoke(); }

    public static event GenericAction OnTeleport;
    public static void FireTeleport() { OnTeleport?.Invoke(); }

    public static event System.Action<UnpauseEventArgs> OnUnpause;
    public static void FireUnpause(UnpauseEventArgs e) { OnUnpause?.Invoke(e); }

    public static event GenericAction OnVictory;
    public static void FireVictory() { OnVictory?.Invoke(); }

    public static event System.Action<VideoEndEventArgs> OnVideoEnd;
    public static void FireVideoEnd(VideoEndEventArgs e) { OnVideoEnd?.Invoke(e); }

    public static event System.Action<VsResultEventArgs> OnVsResult;
    public static void FireVsResult(VsResultEventArgs e) { OnVsResult?.Invoke(e); }

    public static event GenericAction OnVsTimer;
    public static void FireVsTimer() { OnVsTimer?.Invoke(); }

    public static event System.Action<WaitEventArgs> OnWait;
    public static void FireWait(WaitEventArgs e) { OnWait?.Invoke(e); }
}
