/*
 * Returns the MD5 digest of the input's UTF-8 bytes as 32 uppercase hex characters without dashes.
 */
using System;
using System.Text;

namespace SolviTec.AAA
{
    public class CryptoUtils
    {
        public static string Hash(string input)
        {
            System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
            md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(input));
            return System.BitConverter.ToString(md5.Hash).Replace("-", "");
        }
    }
}
