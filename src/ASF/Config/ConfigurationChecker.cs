/*
 * At initialization, fills a missing encryption key or IV in the security settings with newly
 * generated Rijndael values, and saves the configuration only when something was generated. Values
 * already present are kept, so later runs reuse the persisted pair.
 */
using System;
using System.Security.Cryptography;

namespace CALRIBEX.ASF.Config
{
    public class ConfigurationChecker : IApplicationInitializer
    {
        /// <summary>
        /// RijndaelManaged generates a 256-bit key by default; each value comes from its own new
        /// instance.
        /// </summary>
        private static Byte[] GenerateEncryptionKey()
        {
            RijndaelManaged rijndael = new RijndaelManaged();
            rijndael.GenerateKey();
            return rijndael.Key;
        }

        /// <summary>
        /// The IV length follows the default 128-bit block size, giving 16 bytes.
        /// </summary>
        private static Byte[] GenerateEncryptionVector()
        {
            RijndaelManaged rijndael = new RijndaelManaged();
            rijndael.GenerateIV();
            return rijndael.IV;
        }

        public void Initialize()
        {
            Boolean save = false;
            if (Application.Current.Configuration.Security.PrivateKey == null)
            {
                save = true;
                Application.Current.Configuration.Security.PrivateKey = GenerateEncryptionKey();
            }
            if (Application.Current.Configuration.Security.IV == null)
            {
                save = true;
                Application.Current.Configuration.Security.IV = GenerateEncryptionVector();
            }
            // Saving writes both values as base64, which SecurityConfiguration.WriteXml needs to
            // be non-null.
            if(save)
            {
                Application.Current.Configuration.Save();
            }
        }
    }
}
