/*
 * Teleports the ragdolled player back to a stored position when a teleport event fires, and
 * decides whether a revive may be offered. SetPos stores the position, and a restart clears it
 * along with Claims. The teleport waits 0.4 seconds, plays an effect on the ragdoll, waits 0.75
 * seconds, then moves the player, ends the ragdoll and fires the revive event.
 */
using UnityEngine;
using System.Collections;
using Crystal;

public class Revive : MonoBehaviour
{
    private static Vector3 Pos;
    public static int Claims = 0;

    void OnEnable()
    {
        EventManager.OnTeleport += Activate;
        EventManager.OnRestart += Deactivate;
    }

    void OnDisable()
    {
        EventManager.OnTeleport -= Activate;
        EventManager.OnRestart -= Deactivate;
    }
    
    void Activate()
    {
        StartCoroutine( Teleport() );
    }

    void Deactivate()
    {
        Pos = Vector3.zero;
        Claims = 0;
    }

    IEnumerator Teleport()
    {
        yield return new WaitForSeconds( 0.4f );
        
        GameObject plr = GameObject.FindWithTag( "Player" );
        PlayerRagdoll plrRagdoll = plr.GetComponent<PlayerRagdoll>();

        GameObject vfx1 = (GameObject)Instantiate( Vfx.PfbTeleport, plrRagdoll.GetRagdollRoot().position, Quaternion.identity );
        // Parenting makes the effect follow the ragdoll. It is unparented before the move so it
        // stays where the ragdoll was.
        vfx1.transform.SetParent( plrRagdoll.GetRagdollRoot() );
        vfx1.GetComponent<AudioNode>().Play();

        yield return new WaitForSeconds( 0.75f );

        vfx1.transform.SetParent( null );
        plr.transform.position = Pos;
        plrRagdoll.Deactivate();

        GameObject vfx2 = (GameObject)Instantiate( Vfx.PfbTeleport, plr.transform.position + new Vector3( 0f, 1f, 0f ), Quaternion.identity );
        vfx2.GetComponent<AudioNode>().Play();

        EventManager.FireRevive();
    }

    public static void SetPos( Vector3 pos )
    {
        Pos = pos;
    }

    public static bool IsAvailable()
    {
        // One in three odds, no earlier claim since the last restart, a last run over 30, more
        // than 3 total KOs, a way to pay, and a valid mode.
        return UnityEngine.Random.Range( 0f, 1f ) <= 0.333f &&
               Claims < 1 &&
               Stats.LastRun > 30 &&
               Stats.TotalKO > 3 &&
               CanPay() &&
               IsModeValid();
    }

    private static bool CanPay()
    {
        // Paying needs either a shield or a supported, cooled-down and ready revive ad.
        return Shields.Total > 0 ||
            ( AdManager.IsSupported() &&
              AdManager.IsCooldownComplete() &&
              AdManager.IsVideoReady( AdManager.VideoReviveId ) );
    }

    private static bool IsModeValid()
    {
        // In Challenge mode a revive is only offered while the challenge is not completed.
        return Settings.Mode == GameMode.Endless ||
                    Settings.Mode == GameMode.Scream ||
                    ( Settings.Mode == GameMode.Challenge && !Challenge.Completed );
    }
}
