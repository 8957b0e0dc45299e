/*
 * Keeps the coin balance in PlayerPrefs as encrypted text, reading 0 when the key is absent; each
 * Add or Subtract reads the balance, adjusts it and writes it back.
 */
using UnityEngine;
using Crystal;

public static class Coins
{
    private const string Key = "ffc61000";

    /// <summary> The coin multiplier that showers may apply. </summary>
    public static int Mult = 1;

    public static int Total
    {
        get { return PlayerPrefs.HasKey(Key) ? Crypto.DecryptInt32(PlayerPrefs.GetString(Key)) : 0; }
        private set { PlayerPrefs.SetString(Key, Crypto.EncryptInt32(value)); }
    }

    public static void Add(int amount)
    {
        Total += amount;
    }

    public static void Subtract(int amount)
    {
        Total -= amount;
    }
}
