/*
 * Encrypts and decrypts text with Triple DES in ECB mode with PKCS7 padding. Encrypt turns UTF-8
 * text into Base64 ciphertext, and Decrypt reverses both steps. Both methods build the key from
 * the static _key field. The useHashing flag must be the same in both calls, because it decides
 * whether the key is the MD5 digest of _key or its raw UTF-8 bytes.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace MControls.Business
{
    internal class CryptorEngine
    {
        /// <summary>
        /// Both methods read this field. With useHashing false its UTF-8 bytes become the key
        /// directly, so their count must be a Triple DES key size (16 or 24 bytes), or setting
        /// tdes.Key throws.
        /// </summary>
        private static string _key = "<ENCRYPTION_KEY>";
        public static string Encrypt(string toEncrypt, bool useHashing)
        {
            byte[] keyArray;
            byte[] toEncryptArray = Encoding.UTF8.GetBytes(toEncrypt);

            if (useHashing)
            {
                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                // An MD5 digest is always 16 bytes, which is a valid two-key Triple DES key
                // whatever the length of _key.
                keyArray = hashmd5.ComputeHash(Encoding.UTF8.GetBytes(_key));

                hashmd5.Clear();
            }
            else
                keyArray = Encoding.UTF8.GetBytes(_key);

            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            tdes.Key = keyArray;
            // ECB uses no IV, so the key alone reproduces the transform; Decrypt sets the same
            // mode and padding so it can invert it.
            tdes.Mode = CipherMode.ECB;
            tdes.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = tdes.CreateEncryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            tdes.Clear();

            return Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }

        public static string Decrypt(string cipherString, bool useHashing)
        {
            byte[] keyArray;
            // Invalid Base64 throws FormatException here. A key or useHashing value different from
            // the one used to encrypt usually fails in TransformFinalBlock with a padding error.
            byte[] toEncryptArray = Convert.FromBase64String(cipherString);

            if (useHashing)
            {
                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                keyArray = hashmd5.ComputeHash(Encoding.UTF8.GetBytes(_key));

                hashmd5.Clear();
            }
            else
                keyArray = Encoding.UTF8.GetBytes(_key);

            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            tdes.Key = keyArray;
            tdes.Mode = CipherMode.ECB;
            tdes.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = tdes.CreateDecryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            tdes.Clear();

            return Encoding.UTF8.GetString(resultArray);

        }
    }
}
