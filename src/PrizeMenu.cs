using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The prize screen: runs the scene's prize machine and can be closed once it has finished.
/// </summary>
public class PrizeMenu : MonoBehaviour
{
#pragma warning disable 0649
    [SerializeField] private Button BtnClose;
#pragma warning restore 0649

    private void Start()
    {
        BtnClose.interactable = false;
        FindObjectOfType<PrizeMachine>().Play(OnComplete);
    }

    private void OnComplete()
    {
        BtnClose.interactable = true;
    }

    public void Deactivate()
    {
        EventManager.FirePrize(new PrizeEventArgs(false));
        Destroy(gameObject);
    }
}
