/*
 * Keeps the shield count encrypted in PlayerPrefs; a missing key reads as zero, and Add writes
 * back the summed total.
 */
using UnityEngine;
using Crystal;

public static class Shields
{
    private const string Key = "ffc61100";

    public static int Total
    {
        get { return PlayerPrefs.HasKey(Key) ? Crypto.DecryptInt32(PlayerPrefs.GetString(Key)) : 0; }
        private set { PlayerPrefs.SetString(Key, Crypto.EncryptInt32(value)); }
    }

    public static void Add(int amount)
    {
        Total += amount;
    }
}
