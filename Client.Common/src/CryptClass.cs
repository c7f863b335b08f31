/*
 * Turns strings into reversible ciphertext strings in two separate ways. EncryptDES and DecryptDES
 * use DES with Base64 text, with the static Keys array as IV and the first eight key characters as
 * the DES key. Encode and Decode use a keyed substitution over a 64-character URL-safe alphabet.
 * Encode hides three random alphabet characters in its output; Decode pulls them out to rebuild
 * the same MD5-based keystream. Both sides must keep the same alphabet, salt text, default key and
 * hash chain, or older ciphertext stops decoding.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Client.Common
{
    public class CryptClass
    {
        /// <summary>
        /// 加密方法
        /// </summary>
        /// <param name="encryptString"></param>
        /// <param name="encryptKey"></param>
        /// <returns></returns>
        public static string EncryptDES(string encryptString, string encryptKey)
        {
            // DES takes an 8-byte key, so the key must have at least eight characters (Substring
            // throws otherwise), and those eight should be single-byte in UTF-8.
            byte[] rgbKey = System.Text.Encoding.UTF8.GetBytes(encryptKey.Substring(0, 8));
            byte[] rgbIV = Keys;
            byte[] inputByteArray = Encoding.UTF8.GetBytes(encryptString);
            DESCryptoServiceProvider dCSP = new DESCryptoServiceProvider();
            MemoryStream mStream = new MemoryStream();
            CryptoStream cStream = new CryptoStream(mStream, dCSP.CreateEncryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
            cStream.Write(inputByteArray, 0, inputByteArray.Length);
            // FlushFinalBlock pads and writes the last block; without it mStream would miss the
            // final block.
            cStream.FlushFinalBlock();
            return Convert.ToBase64String(mStream.ToArray());
        }

        /// <summary>
        /// 解密方法
        /// </summary>
        /// <param name="decryptString"></param>
        /// <param name="decryptKey"></param>
        /// <returns></returns>
        public static string DecryptDES(string decryptString, string decryptKey)
        {
            // Null input fails later inside the try and also yields an empty string.
            if (decryptString == "")
                return "";
            try
            {
                byte[] rgbKey = System.Text.Encoding.UTF8.GetBytes(decryptKey.Substring(0, 8));
                byte[] rgbIV = Keys;
                byte[] inputByteArray = Convert.FromBase64String(decryptString);
                DESCryptoServiceProvider DCSP = new DESCryptoServiceProvider();
                MemoryStream mStream = new MemoryStream();
                CryptoStream cStream = new CryptoStream(mStream, DCSP.CreateDecryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
                cStream.Write(inputByteArray, 0, inputByteArray.Length);
                cStream.FlushFinalBlock();
                return System.Text.Encoding.UTF8.GetString(mStream.ToArray());
            }
            catch
            {
                // Bad Base64, a short key or a wrong key all end here, so callers cannot tell
                // failure from empty plaintext.
                return "";
            }
        }

        /// <summary>
        /// The shared IV for both DES methods; changing it makes stored DES ciphertext
        /// undecryptable.
        /// </summary>
        private static byte[] Keys = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };

        public static string Encode(string text, string keystr)
        {
            // Decode uses the same fallback, so a null and an empty key are interchangeable.
            var lo = string.IsNullOrEmpty(keystr) ? "DEFAULT_KEY_PLACEHOLDER" : keystr;
            var chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789-_.";
            var saltChars = "SALT_PLACEHOLDER";     // 干扰字符串，采用固定值，惟有如此才能保证无论何时都能正确解密数据
            var rng = RandomNumberGenerator.Create();
            Func<int> r = () =>
            {
                byte[] buffer = new byte[1];
                rng.GetBytes(buffer);
                // The result is always 0..63, so the trailing '.' of chars is never picked.
                return buffer[0] % 64;
            };
            int xm = r(), ym = r(), zm = r();
            var x = chars[xm];                      // 用于干扰MD5值的字符
            var y = chars[ym];                      // 用于干扰MD5值的字符
            var z = chars[zm];                      // 用于计算索引增量
            // md ranges 0..189 and shifts every output index.
            var md = xm + ym + zm;
            int an = 0;

            // The key's character codes are summed; for key "ab", 97+98=195, so an%8=3 and the
            // salt slice is 19 characters long.
            foreach (var ct in lo)
                an += ct;
            // 取用加盐MD5值片段是为了加大破解的难度 
            Func<string, string> _md5 = (o) =>
            {
                #region 生成MD5
                byte[] valueArray = Encoding.Default.GetBytes(o);
                valueArray = new MD5CryptoServiceProvider().ComputeHash(valueArray);
                StringBuilder sb = new StringBuilder(32);
                for (int index = 0; index < valueArray.Length; ++index)
                {
                    sb.Append(valueArray[index].ToString("x").PadLeft(2, '0'));
                }
                return sb.ToString();
                #endregion
            };

            // The start md%8 (0..7) plus the length an%8+16 (16..23) stays within the 32-character
            // hex digest.
            var mdString = _md5(_md5(_md5(lo + x) + y + saltChars) + z).Substring(md % 8, an % 8 + 16);
            // URL-safe Base64 without padding keeps every character inside chars indices 0..63.
            var result = Convert.ToBase64String(Encoding.UTF8.GetBytes(text)).Replace('+', '-').Replace('/', '_').TrimEnd('=');
            var cipher = string.Empty;

            int i, j, txtLength = result.Length, saltLength = mdString.Length, tempIndex;
            for (i = 0, j = 0; i < txtLength; ++i)
            {
                j = j == saltLength ? 0 : j;        // 如果盐值索引到达末端就从首字符开始
                // For example, md=10, 'B' (index 1) and salt character 'a' (97) give
                // (10+1+97)%64=44, which is 's'.
                tempIndex = (md + chars.IndexOf(result[i]) + mdString[j++]) % 64;
                cipher += chars[tempIndex];
            }

            var ml = cipher.Length;
            // z, y and x go in at positions taken modulo the growing length; x goes in last, at an
            // % final length, so Decode can find it first.
            cipher = cipher.Insert(ym % (ml += 1), z.ToString()).Insert(xm % (ml += 1), y.ToString()).Insert(an % (ml += 1), x.ToString());
            Console.WriteLine(cipher);

            return cipher;
        }


        public static string Decode(string txt, string keystr)
        {
            var lo = string.IsNullOrEmpty(keystr) ? "DEFAULT_KEY_PLACEHOLDER" : keystr;
            var chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789-_.";
            var saltChars = "SALT_PLACEHOLDER";     // 干扰字符串，采用固定值，惟有如此才能保证无论何时都能正确解密数据

            // This must match Encode's an, or the hidden characters are read from the wrong
            // positions.
            int an = 0;
            foreach (var ct in lo)
                an += ct;

            int mathCodeSum = 0, gLength = txt.Length, MathNum, nc;
            int x, y, z;   // 反映射x、y、z在chars中的位置
            char xChar, yChar, zChar;

            // Each removal decrements gLength, so the next index uses the length before that
            // character was inserted; this undoes Encode's insertions in reverse order.
            xChar = txt[an % gLength];
            x = chars.IndexOf(xChar);
            txt = txt.Remove(an % gLength--, 1);

            yChar = txt[x % gLength];
            y = chars.IndexOf(yChar);
            txt = txt.Remove(x % gLength--, 1);

            zChar = txt[y % gLength];
            z = chars.IndexOf(zChar);
            txt = txt.Remove(y % gLength--, 1);

            mathCodeSum = x + y + z;

            Func<string, string> _md5 = (o) =>
            {
                #region 生成MD5
                byte[] valueArray = Encoding.Default.GetBytes(o);
                valueArray = new MD5CryptoServiceProvider().ComputeHash(valueArray);
                StringBuilder sb = new StringBuilder(32);
                for (int index = 0; index < valueArray.Length; ++index)
                {
                    sb.Append(valueArray[index].ToString("x").PadLeft(2, '0'));
                }
                return sb.ToString();
                #endregion
            };

            // This is the same hash chain as Encode, with the recovered characters, so it gives
            // the same slice.
            var mdString = _md5(_md5(_md5(lo + xChar) + yChar + saltChars) + zChar).Substring(mathCodeSum % 8, an % 8 + 16);
            var result = string.Empty;
            int i, j; j = 0; nc = txt.Length; var ml = mdString.Length;
            for (i = 0; i < nc; i++)
            {
                j = j == ml ? 0 : j;        // 如果盐值索引到达末端就从首字符开始
                // This reverses Encode's addition; adding 64 until non-negative equals mod 64,
                // e.g. 44-10-97=-63, then +64 gives 1, which is 'B'.
                MathNum = chars.IndexOf(txt[i]) - mathCodeSum - mdString[j++];
                while (MathNum < 0)
                    MathNum += 64;
                result += chars[MathNum];
            }
            // Restores standard Base64 and pads to a multiple of four; length 6 gets two '='.
            result = result.Replace('-', '+').Replace('_', '/').PadRight((result.Length + 3) / 4 * 4, '=');
            // With a wrong key the Base64 here may throw or decode to wrong text.
            result = Encoding.UTF8.GetString(Convert.FromBase64String(result));
            return result;
        }
    }
}
