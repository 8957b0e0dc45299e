using System.Collections;
using UnityEngine;
using Crystal;

/// <summary>
/// Plays the intro when the intro event fires, then starts the game.
/// </summary>
public class PlayerIntro : MonoBehaviour
{
    /// <summary> Intro length in seconds of game time. </summary>
    [SerializeField] private float Length = 3f;

    /// <summary> Set once an intro has played, so that later plays go straight to the game. </summary>
    public static bool Played { get; private set; }

    private void OnEnable()
    {
        EventManager.OnIntro += OnIntro;
    }

    private void OnDisable()
    {
        EventManager.OnIntro -= OnIntro;
    }

    private void OnIntro()
    {
        StartCoroutine(Play());
    }

    private IEnumerator Play()
    {
        LogWrap.LogFormat(LogCat.Game, "Intro plays for {0}s", Length);
        yield return new WaitForSeconds(Length);
        Played = true;
        EventManager.FireGame();
    }
}
