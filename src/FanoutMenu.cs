using Crystal;
using UnityEngine;

/// <summary>
/// The fan-out menu; its tween's OnOutEnd is wired in the prefab to Deactivate, so it goes once
/// its outro ends.
/// </summary>
public class FanoutMenu : MonoBehaviour
{
    public TweenCollection TwnFanout;

    public void TweenIn()
    {
        TwnFanout.RunTweenIns();
    }

    public void TweenOut()
    {
        TwnFanout.RunTweenOuts();
    }

    public void Deactivate()
    {
        Destroy(gameObject);
    }
}
