/*
 * Fades the screen gradient using the TweenCollection on the same object: it runs the tween-outs
 * when play starts and the tween-ins on restart. The collection is looked up once in Awake.
 */
using UnityEngine;
using Crystal;

/// <summary>
/// Screen Gradient Effect Control
/// </summary>
public class MainGradient : MonoBehaviour
{
    private TweenCollection TwnCol;

    private void Awake()
    {
        TwnCol = GetComponent<TweenCollection>();
    }

    private void OnEnable()
    {
        EventManager.OnPlay += OnPlay;
        EventManager.OnRestart += OnRestart;
    }

    private void OnDisable()
    {
        EventManager.OnPlay -= OnPlay;
        EventManager.OnRestart -= OnRestart;
    }

    private void OnPlay() { TwnCol.RunTweenOuts(); }

    private void OnRestart() { TwnCol.RunTweenIns(); }
}
