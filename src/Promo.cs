/*
 * Keeps the claimed state of promotions as a 512-bit set, indexed by each promo id's integer value
 * and stored encrypted in PlayerPrefs. Awake publishes the serialized definitions as the static
 * Defs, which the lookup methods need. Get and Set load the bits lazily, and Set saves after every
 * change. The availability checks combine this state with knockout counts and a per-definition
 * cooldown.
 */
using System.Collections;
using UnityEngine;
using Crystal;

public class Promo : MonoBehaviour
{
#pragma warning disable 0649
    [SerializeField] private PromoDef[] PromoDefs;
#pragma warning restore 0649
    private const int RewardSize = 512;
    public const string RewardKey = "promo";
    private static BitArray Rewards;
    public static PromoDef[] Defs { get; private set; }

    private void Awake()
    {
        Defs = PromoDefs;
        Init();
    }

    private static void Init()
    {
        if (Rewards == null)
        {
            // When no saved value exists, every bit starts false, so no promo counts as claimed.
            // Ids must be below RewardSize or BitArray throws.
            Rewards = PlayerPrefs.HasKey("ffc47000") ? Crypto.DecryptBitArray(PlayerPrefs.GetString("ffc47000"), RewardSize) : new BitArray(RewardSize);
        }
    }

    /// <summary>
    /// Returns null when no definition has the id. Defs must already be set by Awake.
    /// </summary>
    public static PromoDef GetDef(PromoItem id)
    {
        for (int i = 0; i < Defs.Length; i++)
        {
            if (Defs[i].Id == id)
            {
                return Defs[i];
            }
        }
        return null;
    }

    public static bool Get(PromoItem id)
    {
        Init();
        return Rewards.Get((int)id);
    }

    public static void Set(PromoItem id, bool status)
    {
        Init();
        // The reward event fires before the save, so listeners see the new bit before it is
        // written to PlayerPrefs.
        Rewards.Set((int)id, status);
        EventManager.FireReward(new RewardEventArgs(RewardKey));
        Save();
    }

    private static void Save()
    {
        if (Rewards != null)
        {
            PlayerPrefs.SetString("ffc47000", Crypto.EncryptBitArray(Rewards));
        }
    }

    public static bool IsReady()
    {
        return Rewards != null && Settings.IsServerTime() && Stats.TotalKO >= 3;
    }

    public static bool IsAvailable()
    {
        // A promo is offered only on knockout totals above 5 that are multiples of 3. For example,
        // 6, 9 and 12 qualify, but 7 and 3 do not. At least one definition must also be unclaimed
        // and off cooldown.
        if (IsReady() && Stats.TotalKO > 5 && Stats.TotalKO % 3 == 0)
        {
            for (int i = 0; i < Defs.Length; i++)
            {
                if (!Defs[i].IsRewarded() && !Defs[i].OnCooldown)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the first unclaimed, off-cooldown definition and marks it on cooldown, so a later
    /// call moves on to the next one. If none qualifies, it returns a fixed enum member.
    /// </summary>
    public static PromoItem GetUnrewarded()
    {
        if (Defs != null)
        {
            for (int i = 0; i < Defs.Length; i++)
            {
                if (!Defs[i].IsRewarded() && !Defs[i].OnCooldown)
                {
                    Defs[i].OnCooldown = true;
                    return Defs[i].Id;
                }
            }
        }
        return PromoItem.Facebook;
    }

    /// <summary>
    /// Unlike the methods above, this count ignores cooldown.
    /// </summary>
    public static int GetUnrewardedCount()
    {
        int count = 0;
        if (Defs != null)
        {
            for (int i = 0; i < Defs.Length; i++)
            {
                if (!Defs[i].IsRewarded())
                {
                    count++;
                }
            }
        }
        return count;
    }
}
