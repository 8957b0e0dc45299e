/*
 * Wraps Unity Ads for the game. It initializes the SDK with a game ID chosen per platform. It
 * shows a placement with a result callback that turns the ad outcome into a video-end event. It
 * also keeps two time gates: LastOffer, which callers read through IsCooldownComplete and set
 * through ResetCooldown, and an interstitial counter and timer that restarts advance and that
 * every finished ad resets. Everyplay recording is paused by ShowVideo and resumed by the
 * callback.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Advertisements;
using Crystal;

public class AdManager : MonoBehaviour
{
    public const bool TestMode = false;

    // placement IDs
    public const string VideoCoinsId = "video_coins";
    public const string VideoReviveId = "video_revive";
    public const string VideoVsId = "video_vs";

    /// <summary>
    /// Offer cooldown in seconds: 2 * 60 = 120.
    /// </summary>
    private const float Cooldown = 2 * 60f;

    /// <summary>
    /// Starts at 0, so IsCooldownComplete stays false until Time.time passes 120, even if
    /// ResetCooldown is never called.
    /// </summary>
    private static float LastOffer;

    private static bool UseInterstitials;

    private static int InterstitialCounter;
    private static float InterstitialTimer;

    public static bool DebugMode = false;

    public static string UserId
    {
        get { return SystemInfo.deviceUniqueIdentifier; }
    }

    public static string GameIdUnity
    {
        get
        {
            // The Windows player is checked first, so it gets its own ID even when Settings.Xiaomi
            // is set.
            if ( Application.platform == RuntimePlatform.WindowsPlayer )
                return "UNITY_GAME_ID_WINDOWS";
            else if ( Settings.Xiaomi )
                return "UNITY_GAME_ID_XIAOMI";
            else
                return "UNITY_GAME_ID";
        }
    }

    void OnEnable()
    {
        EventManager.OnRestart += OnRestart;
    }

    void OnDisable()
    {
        EventManager.OnRestart -= OnRestart;
    }

    private static void OnUnityVideoEnd( ShowResult result )
    {
        switch ( result )
        {
        case ShowResult.Finished:
            EventManager.FireVideoEnd( new VideoEndEventArgs( VideoResult.Succeeded ) );
            LogWrap.Log( LogCat.Game, "The Unity ad was successfully shown" );
            break;

        case ShowResult.Skipped:
            EventManager.FireVideoEnd( new VideoEndEventArgs( VideoResult.Skipped ) );
            LogWrap.Log( LogCat.Game, "The Unity ad was skipped before reaching the end" );
            break;

        case ShowResult.Failed:
            EventManager.FireVideoEnd( new VideoEndEventArgs( VideoResult.Failed ) );
            LogWrap.LogError( "The Unity ad failed to be shown" );
            break;
        default:
            LogWrap.LogError( "Unhandled case in Unity ad result" );
            break;
        }

        // reset the cooldown
        InterstitialCounter = 0;
        InterstitialTimer = Time.time;

        // Undoes the pause made in ShowVideo.
        if ( EveryplayManager.IsPaused() )
            EveryplayManager.ResumeRecording();
    }

    public static void Init()
    {
        InitUnityAds();
    }

    private static void InitUnityAds()
    {
        // Amazon builds never call Initialize here, so Advertisement stays uninitialized for them.
        if ( Advertisement.isSupported &&
             !Settings.Amazon ) // Unity Ads is not compatible with Amazon store, so below lines will throw an error
        {
            Advertisement.debugMode = DebugMode;
            Advertisement.Initialize( GameIdUnity, TestMode );
            LogWrap.LogFormat( LogCat.Game, "Unity Ads is v{0} with UserId {1}", Advertisement.version, UserId );
        }
    }

    public static bool IsInit()
    {
        return Advertisement.isInitialized;
    }

    public static bool IsSupported()
    {
        return Advertisement.isSupported;
    }

    public static bool IsVideoReady( string placementId )
    {
        return Advertisement.IsReady( placementId );
    }

    public static bool IsVideoShowing()
    {
        return Advertisement.isShowing;
    }

    public static void ShowVideo( string placementId )
    {
        if ( EveryplayManager.IsRecording() )
            EveryplayManager.PauseRecording();

        ShowOptions opt = new ShowOptions();
        opt.resultCallback = OnUnityVideoEnd;
        Advertisement.Show( placementId, opt );
    }

    public static bool IsCooldownComplete()
    {
        // Strict comparison: exactly 120 seconds after ResetCooldown is still not complete.
        return ( Time.time - LastOffer ) > Cooldown;
    }

    public static void ResetCooldown()
    {
        LastOffer = Time.time;
    }

    void OnRestart()
    {
        if ( UseInterstitials )
        {
            InterstitialCounter++;

            // All four must hold. The counter is only reset when an ad ends, so once it reaches 3
            // every later restart may show an ad until one plays.
            bool show = !Shop.GetIapOwned() &&
                        Stats.TotalTime > 15 * 60 &&
                        InterstitialCounter >= 3 &&
                        ( Time.time - InterstitialTimer > 3 * 60f );

            if ( show )
                ShowVideo( VideoVsId );
        }
    }
}
