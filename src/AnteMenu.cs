using Crystal;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Script controlling Ante menu
/// </summary>
public class AnteMenu : BackMenu
{
    [SerializeField]
    private TweenCollection TwnCol;
    [SerializeField]
    private Button BtnAnte0;
    [SerializeField]
    private Button BtnAnte1;
    [SerializeField]
    private Button BtnAnte2;
    [SerializeField]
    private Text TxtAnte0;
    [SerializeField]
    private Text TxtAnte1;
    [SerializeField]
    private Text TxtAnte2;

    protected override void Awake()
    {
        base.Awake();

        // Buttons are set once in Awake; a change to the coin total while the menu is open is not
        // reflected.
        RefreshButtons();
    }

    /// <summary> Destroys this gameobject </summary>
    public void Deactivate()
    {
        Destroy(gameObject);
    }

    private void RefreshButtons()
    {
        // A stake can be chosen only when the coin total covers it; an exact match is enough.
        // Antes needs at least three entries.
        BtnAnte0.interactable = Coins.Total >= Versus.Antes[0];
        BtnAnte1.interactable = Coins.Total >= Versus.Antes[1];
        BtnAnte2.interactable = Coins.Total >= Versus.Antes[2];
        TxtAnte0.text = Versus.Antes[0].ToString();
        TxtAnte1.text = Versus.Antes[1].ToString();
        TxtAnte2.text = Versus.Antes[2].ToString();
    }

    /// <summary> Passes the ante integer to the manager when one of the ante buttons is pressed </summary>
    public void BtnAnte(int anteId)
    {
        EventManager.FireMatchmake(new MatchmakeEventArgs(anteId));
        // Starts the tween out after matchmaking has been requested; the menu is not destroyed in
        // this method.
        TwnCol.RunTweenOuts();
    }
}
