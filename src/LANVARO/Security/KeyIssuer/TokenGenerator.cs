/*
 * Builds and reads tokens of the form "header:data", where both parts are encrypted by the
 * application encryptor. The header carries the issue time in UTC ticks, the lifetime in seconds
 * and a SHA-256 hash of the encrypted data part. Decrypt uses these to reject a data part taken
 * from another token and to reject expired tokens. A bad format, a hash mismatch, an expired
 * lifetime or unreadable JSON are all reported as InvalidTokenException.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using CALRIBEX.LANVARO.Model;
using CALRIBEX.LANVARO.Security.KeyIssuer;
using CALRIBEX.LANVARO.Security.Principal;
using Newtonsoft.Json;

namespace CALRIBEX.LANVARO.Security.KeyIssuer
{
    public class TokenGenerator
    {
        /// <summary>
        /// Time units in seconds, used as multipliers for expiry values.
        /// </summary>
        public const int MINUTE = 60;
        public const int HOUR = 3600;
        public const int DAY = 86400;

        public static string Encrypt<T>(T data, int expires)
        {
            var header = new TokenHeaderData();
            header.Expires = expires;
            header.TimeStamp = DateTime.UtcNow.Ticks;
            header.Issuer = "LANVARO";

            var dataJson = JsonConvert.SerializeObject(data);
            var encryptedData = Application.Current.Encryptor.EncryptString(dataJson);
            // Hashing the encrypted data text ties this header to this exact data part.
            header.Payload = Hash(encryptedData);
            var headerJson = JsonConvert.SerializeObject(header);
            var encryptedHeader = Application.Current.Encryptor.EncryptString(headerJson);
            return string.Format("{0}:{1}", encryptedHeader, encryptedData);
        }

        public static T Decrypt<T>(string token)
        {
            // Requires exactly two parts, so a token works only if the encryptor output never
            // contains a colon.
            var parts = token.Split(':');
            if (parts.Length != 2)
            {
                throw new InvalidTokenException();
            }

            var encryptedHeader=parts[0];
            var encryptedData=parts[1];
            var headerJson = Application.Current.Encryptor.DecryptString(encryptedHeader);
            var dataJson = Application.Current.Encryptor.DecryptString(encryptedData);

            TokenHeaderData header;
            try
            {
                header = JsonConvert.DeserializeObject<TokenHeaderData>(headerJson);
            }
            catch (Exception)
            {
                throw new InvalidTokenException();
            }
            // A header from before the payload hash binds no payload.
            if (header == null || (header.Payload != null && header.Payload != Hash(encryptedData)))
            {
                throw new InvalidTokenException();
            }

            // An Expires of zero or less skips the check; otherwise a token stamped at 10:00 UTC
            // with Expires 1800 is rejected after 10:30.
            if (header.Expires > 0)
            {
                var issuedDate = new DateTime(header.TimeStamp, DateTimeKind.Utc);
                if (DateTime.UtcNow > issuedDate.AddSeconds(header.Expires))
                {
                    throw new InvalidTokenException();
                }
            }

            try
            {
                return JsonConvert.DeserializeObject<T>(dataJson);
            }
            catch (Exception)
            {
                throw new InvalidTokenException();
            }
        }

        /// <summary>
        /// Returns the Base64 form of the SHA-256 digest of the string's UTF-8 bytes.
        /// </summary>
        private static string Hash(string securedToken)
        {
            return Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes(securedToken)));
        }
    }
}
