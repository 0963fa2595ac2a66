/*
 * Application initializer that makes sure the security section holds an encryption key and IV. It
 * generates any that are missing and saves the configuration once, only if something was added.
 */
using System.Security.Cryptography;
using CALRIBEX.LANVARO.Config;
using CALRIBEX.LANVARO.Diagnostics;
using System.Data.Common;
using System.Xml.Serialization;
using CALRIBEX.LANVARO.ProcessManagement;

namespace CALRIBEX.LANVARO.Config
{
    public class ConfigurationChecker : IApplicationInitializer
    {
        /// <summary>
        /// RijndaelManaged defaults to a 256-bit key and a 128-bit block, so this yields 32 random
        /// bytes, and the IV method below yields 16.
        /// </summary>
        private static byte[] GenerateEncryptionKey()
        {
            RijndaelManaged rijndael = new RijndaelManaged();
            rijndael.GenerateKey();
            return rijndael.Key;
        }

        private static byte[] GenerateEncryptionVector()
        {
            RijndaelManaged rijndael = new RijndaelManaged();
            rijndael.GenerateIV();
            return rijndael.IV;
        }

        public void Initialize()
        {
            bool modified = false;

            if (Application.Current.Configuration.Security.PrivateKey == null)
            {
                modified = true;
                Application.Current.Configuration.Security.PrivateKey = GenerateEncryptionKey();
            }

            if (Application.Current.Configuration.Security.IV == null)
            {
                modified = true;
                Application.Current.Configuration.Security.IV = GenerateEncryptionVector();
            }

            // Skipping the save when both values already existed avoids rewriting the file on
            // every start.
            if (modified)
            {
                Application.Current.Configuration.Save();
            }
        }
    }
}
