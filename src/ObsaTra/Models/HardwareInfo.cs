using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace ObsaTra.Models
{
    public static class HardwareInfo
    {
        /// <summary>
        /// This machine's id for the app: a hash of the machine name, processor count, OS version
        /// and app code, as upper-case hex in groups of four joined by '-'.
        /// </summary>
        public static string GenerateUID(string appCode)
        {
            string source = string.Join("|", Environment.MachineName, Environment.ProcessorCount, Environment.OSVersion, appCode);
            string hex;
            using (var md5 = MD5.Create())
            {
                hex = BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(source))).Replace("-", "");
            }
            return string.Join("-", Enumerable.Range(0, hex.Length / 4).Select(i => hex.Substring(i * 4, 4)));
        }
    }
}
