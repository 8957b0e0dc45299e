using Crystal;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Offers one promotion; its claim opens the link, pays the reward once and closes the menu.
/// </summary>
public class PromoMenu : MonoBehaviour
{
#pragma warning disable 0649
    [SerializeField] private LocText LocPromo;
    [SerializeField] private Image ImgPromo;
#pragma warning restore 0649

    private PromoDef Def;

    public void Populate(PromoItem[] items)
    {
        Def = Promo.GetDef(items[0]);
        LocPromo.SetKeyVars(Def.LocKey, Def.GetReward());
        ImgPromo.sprite = Def.Icon;
    }

    public void ClkClaim()
    {
        Def.OpenLink();
        int reward = Def.GetReward();
        if (reward > 0)
        {
            EventManager.FireCoinShower(new CoinShowerEventArgs(reward, 0, false));
            Def.SetRewarded();
        }
        Destroy(gameObject);
    }
}
