/*
 * Counts down from 5 to 0 over five seconds, updating the label and replaying the loop tweens each
 * second, and plays the timeout sound at 0. One second later it forces a knockout with the timer
 * reason. A versus result destroys the menu a frame later, which also stops the coroutine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Photon;
using Crystal;

public class VsTimerMenu : PunBehaviour
{
#pragma warning disable 0649
    [SerializeField] private Text TxtTimer;
    [SerializeField] private TweenCollection TwnTimer;
    [SerializeField] private AudioSource AudTimeout;
#pragma warning restore 0649

    private int TimeLeft = 5;

    private void OnEnable()
    {
        EventManager.OnVsResult += OnVsResult;
    }

    private void OnDisable()
    {
        EventManager.OnVsResult -= OnVsResult;
    }

    private void Start()
    {
        StartCoroutine(RunTimer());
    }

    private IEnumerator RunTimer()
    {
        TxtTimer.text = TimeLeft.ToString();
        TwnTimer.RunTweenLoops();
        // Shows 5, 4, 3, 2, 1, 0, so about 6 seconds pass from Start to the forced knockout.
        while (TimeLeft > 0)
        {
            yield return new WaitForSeconds(1.0f);
            TimeLeft--;
            TxtTimer.text = TimeLeft.ToString();
            TwnTimer.RunTweenLoops();
            if (TimeLeft == 0)
            {
                AudioWrap.Play(AudCat.Sfx, AudTimeout, AudTimeout.clip);
            }
        }

        yield return new WaitForSeconds(1.0f);
        Player.ForceKnockout(Versus.KoReasonTimer);
    }

    /// <summary>
    /// Destroying the object stops RunTimer, so a result that arrives before the countdown ends
    /// prevents the forced knockout.
    /// </summary>
    private void OnVsResult(VsResultEventArgs e)
    {
        StartCoroutine(DestroyDelayed());
    }

    private IEnumerator DestroyDelayed()
    {
        yield return null;
        Destroy(this.gameObject);
    }
}
