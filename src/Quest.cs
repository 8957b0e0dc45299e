/*
 * Shows the current QuestTracker quest as a timed incentive. Awake makes sure a quest exists
 * before base setup and shows its progress. A coroutine switches the text to a countdown each
 * second while the cooldown runs. Activate records the activation time, pays the reward, clears
 * the quest and may schedule a notification.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Crystal;

public class Quest : IncentiveTimed
{
    /// <summary>
    /// 3 * 3600 = 10800 seconds, three hours.
    /// </summary>
    private const int Cooldown = 3 * 3600;
    private const string KeyNextQuest = "QNext";
    private const string KeyLastActivation = "ffc40200";

    private static DateTime LastActivation;

    /// <summary>
    /// Notifications are only scheduled when activation happens between 05:00 and 18:00 local time.
    /// </summary>
    private TimeSpan NotifyMin = new TimeSpan( 5, 0, 0 );
    private TimeSpan NotifyMax = new TimeSpan( 18, 0, 0 );

    protected override void Awake()
    {
        QuestTracker.Refresh();
        base.Awake();

        LocIncentive.SetVars( QuestTracker.Status );
        GetComponentInChildren<IncentiveImg>().Set( IncentImg.Coin );
    }

    void Start()
    {
        if ( IsComplete() )
            RunHighlight();

        StartCoroutine( UpdateProperties() );
    }

    IEnumerator UpdateProperties()
    {
        while ( gameObject != null )
        {
            // update text when cooldown has begun
            if ( !IsCooldownComplete( KeyLastActivation, Cooldown ) )
            {
                // For example, 3725 seconds remaining shows as 1 hour, 2 minutes, 5 seconds.
                int cooldownRem = CooldownRemaining( LastActivation, Cooldown );

                if ( cooldownRem > 0 )
                {
                    TimeSpan ts = new TimeSpan( 0, 0, cooldownRem );
                    LocIncentive.SetVars( ts.Hours, ts.Minutes, ts.Seconds );
                    if ( !LocIncentive.GetKey().Equals( KeyNextQuest ) )
                        LocIncentive.SetKey( KeyNextQuest );
                }
            }

            yield return new WaitForSeconds( 1f );
        }
    }

    protected override string GetTextKey()
    {
        return QuestTracker.TextKey;
    }

    protected override bool IsComplete()
    {
        return QuestTracker.IsComplete();
    }

    protected override void Activate()
    {
        // The activation time is derived from the startup time plus real time elapsed since
        // startup.
        LastActivation = Settings.StartupTime.AddSeconds( Time.realtimeSinceStartup );
        SetLastActivation( KeyLastActivation, LastActivation );

        EventManager.FireCoinShower( new CoinShowerEventArgs( QuestTracker.RewardAmt, 0, true ) );
        FireReward();

        QuestTracker.Clear();
        StopHighlight();

        if ( Util.IsInRange( System.DateTime.Now.TimeOfDay, NotifyMin, NotifyMax ) )
            Notify.Schedule( Cooldown, "NotifQuest" );
    }

    public static bool IsAvailable()
    {
        // With server time and no stored activation, the startup time is stored so the cooldown
        // has a starting point.
        if ( Settings.IsServerTime() && !PlayerPrefs.HasKey( KeyLastActivation ) )
        {
            SetLastActivation( KeyLastActivation, Settings.StartupTime );
        }

        // Also available before the cooldown ends if a server-timed quest is active and complete.
        return IsCooldownComplete( KeyLastActivation, Cooldown ) ||
            ( Settings.IsServerTime() && QuestTracker.IsActive() && QuestTracker.IsComplete() );
    }
}
