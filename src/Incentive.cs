using Crystal;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A reward offer with a claim button that is enabled while the offer is complete.
/// </summary>
public abstract class Incentive : MonoBehaviour
{
    [SerializeField] protected Button BtnIncentive;
    [SerializeField] protected LocText LocIncentive;

    /// <summary> True while the offer draws attention to itself. </summary>
    public bool IsHighlighted { get; private set; }

    protected virtual void Awake()
    {
        LocIncentive.SetKey(GetTextKey());
        BtnIncentive.interactable = IsComplete();
    }

    protected abstract string GetTextKey();

    protected abstract bool IsComplete();

    protected abstract void Activate();

    protected void RunHighlight()
    {
        IsHighlighted = true;
    }

    protected void StopHighlight()
    {
        IsHighlighted = false;
    }

    /// <summary> The button's click: claims the offer, then the button follows IsComplete again. </summary>
    public void ClkIncentive()
    {
        if (BtnIncentive.interactable)
        {
            Activate();
            BtnIncentive.interactable = IsComplete();
        }
    }
}
