/*
 * Turns ints, longs and bit arrays into bytes, encrypts them with AES in CBC mode under a static
 * key and IV, and writes the result as Base64; the decrypt methods reverse those steps. Values are
 * converted with BitConverter, so the byte order is the platform's. Because the IV never changes,
 * equal values always produce equal text. With the default PKCS7 padding, a 4-byte int becomes a
 * 16-byte block and so 24 Base64 characters.
 */
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Text;

namespace Crystal
{
    /// <summary>
    /// The save format of saved values: the value's bytes encrypted with AES under a fixed key, as
    /// Base64 text.
    /// </summary>
    public static class Crypto
    {
        private static readonly byte[] Key = Encoding.ASCII.GetBytes("Crystal.SaveKey!");
        private static readonly byte[] Iv = Encoding.ASCII.GetBytes("Crystal.SaveIv.!");

        public static string EncryptInt32(int value)
        {
            return Encrypt(BitConverter.GetBytes(value));
        }

        public static int DecryptInt32(string text)
        {
            return BitConverter.ToInt32(Decrypt(text), 0);
        }

        public static string EncryptInt64(long value)
        {
            return Encrypt(BitConverter.GetBytes(value));
        }

        public static long DecryptInt64(string text)
        {
            return BitConverter.ToInt64(Decrypt(text), 0);
        }

        public static string EncryptBitArray(BitArray bits)
        {
            // The bytes are rounded up to whole bytes: the 86 avatar unlock bits, for example,
            // give (86 + 7) / 8 = 11 bytes.
            byte[] bytes = new byte[(bits.Length + 7) / 8];
            bits.CopyTo(bytes, 0);
            return Encrypt(bytes);
        }

        /// <summary> The result holds exactly size bits, whatever size was saved. </summary>
        public static BitArray DecryptBitArray(string text, int size)
        {
            BitArray bits = new BitArray(Decrypt(text));
            // This trims the padding bits, or fills any extra length with false: 11 decrypted
            // bytes give 88 bits, cut back here to 86.
            bits.Length = size;
            return bits;
        }

        private static string Encrypt(byte[] data)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key;
                return Convert.ToBase64String(aes.EncryptCbc(data, Iv));
            }
        }

        private static byte[] Decrypt(string text)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key;
                return aes.DecryptCbc(Convert.FromBase64String(text), Iv);
            }
        }
    }
}
