/*
 * Encrypts and decrypts strings with AES, deriving the AES key from a string key by SHA-512
 * hashing. Encryption emits Base64 of the random IV followed by the ciphertext, and decryption
 * splits that same layout, so both sides must use the same key string.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace CALRIBEX.LANVARO.Security {

	public class Encryptor : IEncryptor {

		/// <summary>
		/// Uses a random key created at construction and kept only in this instance, so its output
		/// decrypts only through this same instance.
		/// </summary>
		public static readonly Encryptor Default = new Encryptor();

		readonly string _key;

		public Encryptor() {
			using (Aes aes = Aes.Create()) {
				aes.GenerateKey();
				// The random 32 bytes serve only as key text; they are hashed again like any
				// supplied key.
				_key = Base65Encoding.Encode(aes.Key);
			}
		}

		public Encryptor(string key) {
			_key = key;
		}

        /// <summary>
        /// Encrypts a string
        /// </summary>
        /// <param name="text">The text to encrypt.</param>
        /// <returns></returns>
        public string EncryptString(string text) {

			// Null or empty text returns null instead of throwing, unlike DecryptString.
			if (string.IsNullOrEmpty(text))
				return null;

			if (string.IsNullOrEmpty(_key)) {
				throw new ArgumentException("Key must have valid value.", nameof(_key));
			}

			if (string.IsNullOrEmpty(text)) {
				throw new ArgumentException("The text must have valid value.", nameof(text));
			}

			byte[] textBytes = Encoding.UTF8.GetBytes(text);

            //  Create a hashed key

            SHA512CryptoServiceProvider provider = new SHA512CryptoServiceProvider();

			// The first 24 bytes of the 64-byte SHA-512 digest make a 192-bit AES key.
			byte[] encryptionKeyBytes = new byte[24];
			Buffer.BlockCopy(provider.ComputeHash(Encoding.UTF8.GetBytes(_key)), 0, encryptionKeyBytes, 0, 24);

            using (Aes aes = Aes.Create()) {

				if (aes == null) {
					throw new ArgumentException("Parameter must not be null.", nameof(aes));
				}

				aes.Padding = PaddingMode.PKCS7;
				aes.Key = encryptionKeyBytes;

				// The IV is the random one Aes.Create generated, and the mode is the default CBC.
				using (ICryptoTransform encryptor = aes.CreateEncryptor(aes.Key, aes.IV)) {

					using (MemoryStream msEncrypt = new MemoryStream()) {

						using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write)) {

							using (MemoryStream msTextSource = new MemoryStream(textBytes)) {

								msTextSource.CopyTo(csEncrypt);

							}
							
						}

						//  Combine data an after iv 

						byte[] encrypted = msEncrypt.ToArray();

						byte[] combinedBytes = new byte[aes.IV.Length + encrypted.Length];

                        Array.ConstrainedCopy (aes.IV, 0, combinedBytes, 0, aes.IV.Length);
						Array.ConstrainedCopy (encrypted, 0, combinedBytes, aes.IV.Length, encrypted.Length);

						// Example: "abc" is 3 UTF-8 bytes, PKCS7 pads it to 16, plus the 16-byte
						// IV gives 32 bytes and a 44-character Base64 string.
						return Convert.ToBase64String(combinedBytes);

					}
				}
			}
		}

		/// <summary>
		/// Decrypts a string
		/// </summary>
		/// <param name="encryptedText"></param>
		/// <returns></returns>
		public string DecryptString(string encryptedText) {

			if (string.IsNullOrEmpty(_key)) {
				throw new ArgumentException("Key must have valid value.", nameof(_key));
			}

			if (string.IsNullOrEmpty(encryptedText)) {
				throw new ArgumentException("The encrypted text must have valid value.", nameof(encryptedText));
			}

			byte[] combined = Convert.FromBase64String(encryptedText);

			//  Create a hashed key

			SHA512CryptoServiceProvider provider = new SHA512CryptoServiceProvider();

			byte[] encryptionKeyBytes = new byte[24];
			Buffer.BlockCopy(provider.ComputeHash(Encoding.UTF8.GetBytes(_key)), 0, encryptionKeyBytes, 0, 24);

			using (Aes aes = Aes.Create()) {

				if (aes == null) {
					throw new ArgumentException("Parameter must not be null.", nameof(aes));
				}

				aes.Padding = PaddingMode.PKCS7;
				aes.Key = encryptionKeyBytes;

                byte[] iv = new byte[aes.IV.Length];
                // A decoded input shorter than the IV makes this length negative, so the
                // allocation throws.
                byte[] data = new byte[combined.Length - iv.Length];

                Array.ConstrainedCopy(combined, 0, iv, 0, iv.Length);
                Array.ConstrainedCopy(combined, iv.Length, data, 0, data.Length);

                // Takes the IV from the first 16 bytes written by EncryptString; the rest is
                // ciphertext.
                aes.IV = iv;

				using (ICryptoTransform decryptor = aes.CreateDecryptor(aes.Key, aes.IV)) {

					using (MemoryStream msDecrypt = new MemoryStream()) {

						using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Write)) {

							using (MemoryStream msTextSource = new MemoryStream(data)) {

								msTextSource.CopyTo(csDecrypt);

							}

						}

						// A wrong key or altered data usually surfaces as a padding exception when
						// the CryptoStream is disposed.
						return Encoding.UTF8.GetString(msDecrypt.ToArray());

					}
				}
			}
		}

	}

}
