/*
 * Shows the result of a versus match and pays it out. DisplayResult stores the winner and pot and
 * picks the win, draw or lose text and sound. DisplayReward, which relies on those stored values,
 * plays a coin shower for a win or draw, then fires game over after a delay and destroys the menu.
 */
using System.Collections;
using UnityEngine;
using Photon;
using Crystal;

public class VsResultMenu : PunBehaviour
{
#pragma warning disable 0649
    [SerializeField] private LocText LocResult;
    [SerializeField] private AudioSource AudResult;
    [SerializeField] private AudioClip ClpWin;
    [SerializeField] private AudioClip ClpLose;
    private const string VsDraw = "VsDraw";
    private const string VsLose = "VsLose";
    private const string VsWin = "VsWin";
#pragma warning restore 0649

    private int WinnerId;
    private int Pot;

    private void Deactivate()
    {
        Destroy(this.gameObject);
    }

    public void DisplayResult(int winnerId, int pot)
    {
        WinnerId = winnerId;
        Pot = pot;
        // A winner id equal to the local player's ID is a win, and -10 is a draw. Any other id is
        // a loss and plays the same sound as a draw.
        if (WinnerId == PhotonNetwork.player.ID)
        {
            LocResult.SetKey(VsWin);
            AudioWrap.Play(AudCat.Sfx, AudResult, ClpWin);
        }
        else if (WinnerId == -10)
        {
            LocResult.SetKey(VsDraw);
            AudioWrap.Play(AudCat.Sfx, AudResult, ClpLose);
        }
        else
        {
            LocResult.SetKey(VsLose);
            AudioWrap.Play(AudCat.Sfx, AudResult, ClpLose);
        }
    }

    public void DisplayReward()
    {
        float delay = 1.0f;
        // Integer division. Pot 800 gives an increment of 50, pot 400 gives 50, and pot 480 gives
        // 60.
        int increment = Pot >= 500 ? Pot / 16 : Pot / 8;
        if (WinnerId == PhotonNetwork.player.ID)
        {
            delay = 4.0f;
            EventManager.FireCoinShower(new CoinShowerEventArgs(Pot, increment, false));
        }
        else if (WinnerId == -10)
        {
            delay = 4.0f;
            EventManager.FireCoinShower(new CoinShowerEventArgs(Pot / 2, increment, false));
        }

        StartCoroutine(FireGameOver(delay));
    }

    private IEnumerator FireGameOver(float delay)
    {
        yield return new WaitForSeconds(delay);
        EventManager.FireGameOver();
        Deactivate();
    }
}
