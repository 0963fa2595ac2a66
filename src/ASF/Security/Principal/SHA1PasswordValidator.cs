/*
 * Hashes and checks passwords with salts stored as Base64. HashPassword makes a 16-byte random
 * salt and encodes through EncodePassword; CheckPassword re-encodes the plain text with the stored
 * salt and compares the Base64 strings ordinally.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace CALRIBEX.ASF.Security.Principal
{
    public class SHA1PasswordValidator : PasswordValidator
    {
        #region Methods

        /// <summary>
        /// A salt of 8 bytes marks a hash of one SHA1 round, stored before the hashes were derived
        /// with PBKDF2 over SHA1; longer salts take the derivation.
        /// </summary>
        private string EncodePassword(string pass, string salt)
        {
            byte[] bytesToEncode = Encoding.Unicode.GetBytes(pass);
            // The salt must be valid Base64 or FromBase64String throws; salts of 8 bytes or fewer
            // take the single-hash path below.
            byte[] saltValueBytes = Convert.FromBase64String(salt);
            // PBKDF2 here runs 100000 iterations and yields 20 bytes, which encode to a
            // 28-character Base64 hash.
            if (saltValueBytes.Length > 8)
                return Convert.ToBase64String(Rfc2898DeriveBytes.Pbkdf2(bytesToEncode, saltValueBytes, 100000, HashAlgorithmName.SHA1, 20));

            // Salt bytes come first, then the password as UTF-16; an 8-byte salt and the password
            // "ab" (4 bytes) give 12 bytes to hash.
            byte[] dst = new byte[saltValueBytes.Length + bytesToEncode.Length];
            System.Buffer.BlockCopy(saltValueBytes, 0, dst, 0, saltValueBytes.Length);
            System.Buffer.BlockCopy(bytesToEncode, 0, dst, saltValueBytes.Length, bytesToEncode.Length);
            HashAlgorithm sha = HashAlgorithm.Create("SHA1");

            return Convert.ToBase64String(sha.ComputeHash(dst));
        }

        public override bool CheckPassword(string plaintext, string hashed, string salt)
        {
            return string.Equals(EncodePassword(plaintext, salt), hashed);
        }

        private static string GenerateSalt(int saltSize)
        {
            RNGCryptoServiceProvider provider = new RNGCryptoServiceProvider();

            byte[] data = new byte[saltSize];
            provider.GetBytes(data);
            return Convert.ToBase64String(data);
        }

        public override Password HashPassword(string plainText)
        {
            // 16 bytes is over the 8-byte limit in EncodePassword, so new hashes always take the
            // PBKDF2 path; the salt encodes to 24 Base64 characters.
            var salt = GenerateSalt(16);

            var hashed = EncodePassword(plainText, salt);

            return new Password() { PasswordHash = hashed, Salt = salt };
        }

        #endregion Methods
    }
}
