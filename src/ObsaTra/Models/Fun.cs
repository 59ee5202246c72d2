using System;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace ObsaTra.Models
{
    public static class Fun
    {
        /// <summary>
        /// Returns the alert for the caller to ShowDialog. AlertDialog has no place for an image,
        /// so image is not shown.
        /// </summary>
        public static AlertDialog Alert(string title, string msg, string command, string image = null)
        {
            return new AlertDialog(title, msg, command);
        }

        /// <summary>
        /// TripleDES (ECB, PKCS7) with AppsVariables.ApiAuthorizationCode as key, Base64 out.
        /// </summary>
        public static string Encrypt(string text, bool useHashing)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            return Convert.ToBase64String(Transform(data, useHashing, AppsVariables.ApiAuthorizationCode, true));
        }

        public static string Decrypt(string cipher, bool useHashing, string key)
        {
            byte[] data = Convert.FromBase64String(cipher);
            return Encoding.UTF8.GetString(Transform(data, useHashing, key, false));
        }

        /// <summary>
        /// The key is the MD5 of the key text when useHashing, else its UTF-8 bytes.
        /// </summary>
        private static byte[] Transform(byte[] data, bool useHashing, string key, bool encrypt)
        {
            byte[] keyBytes = Encoding.UTF8.GetBytes(key);
            if (useHashing)
            {
                using (var md5 = MD5.Create())
                {
                    keyBytes = md5.ComputeHash(keyBytes);
                }
            }
            using (var des = TripleDES.Create())
            {
                des.Key = keyBytes;
                des.Mode = CipherMode.ECB;
                des.Padding = PaddingMode.PKCS7;
                using (ICryptoTransform transform = encrypt ? des.CreateEncryptor() : des.CreateDecryptor())
                {
                    return transform.TransformFinalBlock(data, 0, data.Length);
                }
            }
        }

        /// <summary>
        /// A licence key as typed, with everything but letters, digits and '-' taken out.
        /// </summary>
        public static string CleanString(string text)
        {
            return Regex.Replace(text, "[^A-Za-z0-9-]", "");
        }

        /// <summary>
        /// Whether a network is up. Contacts no host.
        /// </summary>
        public static bool CheckInternetAvailability()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }
    }
}
