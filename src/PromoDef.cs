/*
 * A data asset for one promotion. It holds the coin reward, icon, flags and a link for each
 * platform. The reward is zero when the promo is marked coming soon or its bit in Promo is already
 * set, and "rewarded" means exactly that zero.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "PromoDef", menuName = "Obstacles/Promo Definition")]
public class PromoDef : ScriptableObject
{
    public PromoItem Id;
    public string LocKey;
    public int Coins = 500;
    public Sprite Icon;
    public bool OnCooldown { get; set; }
    public bool ComingSoon;
    public bool AppReview;
    [TextArea] public string LinkAos;
    [TextArea] public string LinkAmos;
    [TextArea] public string LinkAxos;
    [TextArea] public string LinkIos;

    public string GetLink()
    {
        string url = string.Empty;
        // On Android, the two store flags in Settings are checked in order and the first true one
        // wins; otherwise LinkAos is used. Desktop players and editors reuse the iOS link. Any
        // other platform gets an empty string.
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                if (Settings.Amazon)
                {
                    url = LinkAmos;
                }
                else if (Settings.Xiaomi)
                {
                    url = LinkAxos;
                }
                else // Google
                {
                    url = LinkAos;
                }
                break;
            case RuntimePlatform.IPhonePlayer:
                url = LinkIos;
                break;
            case RuntimePlatform.OSXEditor:
            case RuntimePlatform.OSXPlayer:
            case RuntimePlatform.WindowsPlayer:
            case RuntimePlatform.WindowsEditor:
            case RuntimePlatform.LinuxPlayer:
            case RuntimePlatform.LinuxEditor:
                url = LinkIos;
                break;
        }
        return url;
    }

    public void OpenLink()
    {
        Application.OpenURL(GetLink());
    }

    /// <summary>
    /// A coming-soon promo also reads as rewarded, because GetReward returns 0 for it.
    /// </summary>
    public bool IsRewarded()
    {
        return GetReward() == 0;
    }

    public int GetReward()
    {
        if (ComingSoon || Promo.Get(Id))
        {
            return 0;
        }
        return Coins;
    }

    public void SetRewarded()
    {
        Promo.Set(Id, true);
    }
}
