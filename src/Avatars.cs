using System;
using System.Collections;
using UnityEngine;
using Crystal;

/// <summary>
/// The avatars: their definitions, which ones the player owns and which one is selected, saved.
/// </summary>
public static class Avatars
{
    private const int Total = 86;
    private const string KeyIdx = "ffc65000";
    private const string KeyUnlocks = "ffc65100";

    private static AvatarDef[] Definitions;
    private static BitArray Unlocks;

    /// <summary> The selected avatar. </summary>
    public static int Idx
    {
        get { return PlayerPrefs.HasKey(KeyIdx) ? Crypto.DecryptInt32(PlayerPrefs.GetString(KeyIdx)) : 0; }
    }

    public static int GetTotal()
    {
        return Total;
    }

    public static AvatarDef GetDefinition(int idx)
    {
        if (Definitions == null)
        {
            LoadDefinitions();
        }
        return Definitions[idx];
    }

    public static AvatarDef GetActiveDefinition()
    {
        return GetDefinition(Idx);
    }

    public static bool IsUnlockOwned(int idx)
    {
        LoadUnlocks();
        return Unlocks.Get(idx);
    }

    public static bool IsUnlocksOwned(int[] idx)
    {
        for (int i = 0; i < idx.Length; i++)
        {
            if (!IsUnlockOwned(idx[i]))
            {
                return false;
            }
        }
        return true;
    }

    public static void SetUnlocks(params int[] idx)
    {
        LoadUnlocks();
        for (int i = 0; i < idx.Length; i++)
        {
            Unlocks.Set(idx[i], true);
        }
        PlayerPrefs.SetString(KeyUnlocks, Crypto.EncryptBitArray(Unlocks));
    }

    public static void SetIdx(int idx)
    {
        PlayerPrefs.SetString(KeyIdx, Crypto.EncryptInt32(idx));
    }

    /// <summary> Tells the listeners about the selected avatar: owned, its definition and price. </summary>
    public static void FireNewSelection()
    {
        EventManager.FireAvatar(new AvatarEventArgs(IsUnlockOwned(Idx), GetActiveDefinition(), Shop.GetPriceString(Idx)));
    }

    public static GameObject GetRscModel(int idx)
    {
        return Util.LoadResourceGO(ResourceNames.Get((AvatarRsc)idx));
    }

    /// <summary> Gifts cannot be bought; every other avatar has a store product. </summary>
    public static bool IsPurchasable(int idx)
    {
        return GetDefinition(idx).Lock != AvatarLock.Gift;
    }

    /// <summary> Avatar 0 is owned from the start. </summary>
    private static void LoadUnlocks()
    {
        if (Unlocks == null)
        {
            Unlocks = PlayerPrefs.HasKey(KeyUnlocks) ? Crypto.DecryptBitArray(PlayerPrefs.GetString(KeyUnlocks), Total) : new BitArray(Total);
            Unlocks.Set(0, true);
        }
    }

    /// <summary> One line per avatar in the Avatars resource: Name,Lock,Theme,PrizeController. </summary>
    private static void LoadDefinitions()
    {
        string[] lines = Resources.Load<TextAsset>("Avatars").text.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
        Definitions = new AvatarDef[lines.Length];
        for (int i = 0; i < lines.Length; i++)
        {
            string[] fields = lines[i].Split(',');
            Definitions[i] = new AvatarDef(fields[0],
                (AvatarLock)Enum.Parse(typeof(AvatarLock), fields[1]),
                (ThemeRsc)Enum.Parse(typeof(ThemeRsc), fields[2]),
                (ControllerRsc)Enum.Parse(typeof(ControllerRsc), fields[3]));
        }
    }
}
