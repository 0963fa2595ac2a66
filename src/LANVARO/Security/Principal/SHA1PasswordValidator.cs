/*
 * Password validator that stores a base64 hash alongside a base64 salt. The decoded length of the
 * salt chooses between one SHA1 pass over salt and password and a PBKDF2 derivation. This lets
 * hashes from both schemes be verified side by side.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace CALRIBEX.LANVARO.Security.Principal
{
    public class SHA1PasswordValidator : PasswordValidator
    {
        /// <summary>
        /// A salt of 8 bytes marks a hash of one SHA1 round, stored before the hashes were derived
        /// with PBKDF2 over SHA1; longer salts take the derivation.
        /// </summary>
        private string EncodePassword(string pass, string salt)
        {
            byte[] bytes = Encoding.Unicode.GetBytes(pass);
            byte[] src = Convert.FromBase64String(salt);
            // New hashes use a 16-byte salt, so they take this branch: 100000 PBKDF2 rounds
            // producing 20 bytes, which is 28 base64 characters.
            if (src.Length > 8)
                return Convert.ToBase64String(Rfc2898DeriveBytes.Pbkdf2(bytes, src, 100000, HashAlgorithmName.SHA1, 20));
            // Salt bytes come first, then the UTF-16 password bytes, so an 8-byte salt and the
            // password "ab" give a 12-byte buffer.
            byte[] dst = new byte[(src.Length + bytes.Length)];
            Buffer.BlockCopy(src, 0, dst, 0, src.Length);
            Buffer.BlockCopy(bytes, 0, dst, src.Length, bytes.Length);
            HashAlgorithm algorithm = HashAlgorithm.Create("SHA1");
            return Convert.ToBase64String(algorithm.ComputeHash(dst));
        }

        #region PasswordValidator Members

        public override bool CheckPassword(string plaintext, string hashed, string salt)
        {
            return String.Equals(EncodePassword(plaintext, salt), hashed);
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
            Password password = new Password();
            // A 16-byte salt is over the 8-byte threshold, which keeps new hashes on the
            // derivation path.
            password.Salt = GenerateSalt(16);
            password.PasswordHash = EncodePassword(plainText, password.Salt);
            return password;
        }
        #endregion
    }
}
