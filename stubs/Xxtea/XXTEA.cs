// Stand-in for the XXTEA library the launcher uses (not on NuGet), written from scratch:
// XXTEA (Corrected Block TEA) over UTF-8 text, with Base64 cipher text.
using System;
using System.Text;

namespace Xxtea
{
    /// <summary>
    /// XXTEA encryption of strings. The byte length of the plain text is stored as the last
    /// 32-bit word of the block, so decryption gives back the exact text.
    /// </summary>
    public static class XXTEA
    {
        const uint Delta = 0x9E3779B9;

        static readonly UTF8Encoding StrictUtf8 = new UTF8Encoding(false, true);

        /// <summary>
        /// Encrypts the UTF-8 bytes of <paramref name="data"/> with <paramref name="key"/> and
        /// returns Base64 text. Empty data gives an empty string.
        /// </summary>
        public static string EncryptToBase64String(string data, string key)
        {
            if (string.IsNullOrEmpty(data))
            {
                return string.Empty;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(data);
            uint[] v = ToUInts(bytes, true);
            Encrypt(v, KeyWords(key));
            return Convert.ToBase64String(ToBytes(v));
        }

        /// <summary>
        /// Decrypts Base64 text made by <see cref="EncryptToBase64String"/>. Returns null when
        /// the text is not valid Base64, the key is wrong or the data is damaged.
        /// </summary>
        public static string DecryptBase64StringToString(string data, string key)
        {
            if (string.IsNullOrEmpty(data))
            {
                return string.Empty;
            }
            byte[] bytes;
            try
            {
                bytes = Convert.FromBase64String(data);
            }
            catch (FormatException)
            {
                return null;
            }
            if (bytes.Length < 8 || bytes.Length % 4 != 0)
            {
                return null;
            }
            uint[] v = ToUInts(bytes, false);
            Decrypt(v, KeyWords(key));

            int room = (v.Length - 1) * 4;
            uint length = v[v.Length - 1];
            if (length > room || length <= room - 4)
            {
                return null;
            }
            byte[] plain = ToBytes(v);
            try
            {
                return StrictUtf8.GetString(plain, 0, (int)length);
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        /// <summary>
        /// The UTF-8 bytes of the key, cut or zero-padded to 16 bytes, as four words.
        /// </summary>
        static uint[] KeyWords(string key)
        {
            byte[] keyBytes = new byte[16];
            byte[] raw = Encoding.UTF8.GetBytes(key ?? string.Empty);
            Array.Copy(raw, keyBytes, Math.Min(raw.Length, 16));
            return ToUInts(keyBytes, false);
        }

        /// <summary>
        /// Little-endian words of <paramref name="bytes"/>, zero-padded to a whole word; with
        /// <paramref name="appendLength"/> one more word holding the byte count is added.
        /// </summary>
        static uint[] ToUInts(byte[] bytes, bool appendLength)
        {
            int count = (bytes.Length + 3) / 4;
            uint[] result = new uint[appendLength ? count + 1 : count];
            for (int i = 0; i < bytes.Length; i++)
            {
                result[i >> 2] |= (uint)bytes[i] << ((i & 3) << 3);
            }
            if (appendLength)
            {
                result[count] = (uint)bytes.Length;
            }
            return result;
        }

        static byte[] ToBytes(uint[] words)
        {
            byte[] result = new byte[words.Length * 4];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = (byte)(words[i >> 2] >> ((i & 3) << 3));
            }
            return result;
        }

        static uint Mx(uint sum, uint y, uint z, int p, uint e, uint[] k)
        {
            return (((z >> 5) ^ (y << 2)) + ((y >> 3) ^ (z << 4))) ^ ((sum ^ y) + (k[(p & 3) ^ e] ^ z));
        }

        static void Encrypt(uint[] v, uint[] k)
        {
            int n = v.Length;
            int rounds = 6 + 52 / n;
            uint sum = 0;
            uint z = v[n - 1];
            uint y;
            while (rounds-- > 0)
            {
                sum += Delta;
                uint e = (sum >> 2) & 3;
                int p;
                for (p = 0; p < n - 1; p++)
                {
                    y = v[p + 1];
                    z = v[p] += Mx(sum, y, z, p, e, k);
                }
                y = v[0];
                z = v[n - 1] += Mx(sum, y, z, p, e, k);
            }
        }

        static void Decrypt(uint[] v, uint[] k)
        {
            int n = v.Length;
            int rounds = 6 + 52 / n;
            uint sum = unchecked((uint)rounds * Delta);
            uint y = v[0];
            uint z;
            while (rounds-- > 0)
            {
                uint e = (sum >> 2) & 3;
                int p;
                for (p = n - 1; p > 0; p--)
                {
                    z = v[p - 1];
                    y = v[p] -= Mx(sum, y, z, p, e, k);
                }
                z = v[n - 1];
                y = v[0] -= Mx(sum, y, z, p, e, k);
                sum -= Delta;
            }
        }
    }
}
