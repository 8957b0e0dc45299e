/*
 * Plays the load screen's tween-outs when the post-play event fires, subscribing only while
 * enabled. Deactivate destroys the whole object.
 */
using UnityEngine;
using Crystal;

public class PlayLoad : MonoBehaviour
{
#pragma warning disable 0649
    [SerializeField] private TweenCollection TwnLoad;
#pragma warning restore 0649

    private void OnEnable()
    {
        EventManager.OnPostPlay += RunTweenOuts;
    }

    private void OnDisable()
    {
        EventManager.OnPostPlay -= RunTweenOuts;
    }

    public void Deactivate()
    {
        Destroy(this.gameObject);
    }

    private void RunTweenOuts()
    {
        TwnLoad.RunTweenOuts();
    }
}
