/*
 * An incentive that becomes usable once the player holds 500 coins. Until then, a coroutine
 * updates the coins-to-go text each second. After that it enables the button and highlights it.
 * Activate marks the prize as taken and fires the open prize event.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Crystal;

public class WinPrize : Incentive
{
    public const int CoinsReq = 500;
    
    private bool Rewarded;

    void Start()
    {
        StartCoroutine( Refresh() );
    }

    IEnumerator Refresh()
    {
        while ( !IsComplete() )
        {
            RefreshCoinsToGo();
            yield return new WaitForSeconds( 1f );
        }

        BtnIncentive.interactable = true;
        LocIncentive.SetKey( GetTextKey() );
        RunHighlight();
    }

    protected override string GetTextKey()
    {
        return "WinPrize";
    }

    protected override bool IsComplete()
    {
        // Rewarded makes this false after activation, so the prize opens once per instance.
        return ( Coins.Total >= CoinsReq && !Rewarded );
    }

    protected override void Activate()
    {
        Rewarded = true;
        EventManager.FirePrize( new PrizeEventArgs( true ) );
        StopHighlight();
    }

    public static bool IsAvailable()
    {
        // always active if player hasn't unlocked 2nd avatar yet
        return !Avatars.IsUnlockOwned( 1 ) ||
            Coins.Total >= CoinsReq ||
            UnityEngine.Random.Range( 0f, 1f ) < 0.25f;
    }

    private void RefreshCoinsToGo()
    {
        // For example, 320 coins shows 180 to go. The clamp keeps the value between 0 and 500.
        LocIncentive.SetKeyVars( "CoinsToGo", Mathf.Clamp( CoinsReq - Coins.Total, 0, CoinsReq ) );
    }
}
