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
        public const int MINUTE = 60;
        public const int HOUR = 3600;
        public const int DAY = 86400;

        public static string Encrypt<T>(T data, int expires)
        {
            var header = new TokenHeaderData();
            header.Expires = expires;
            header.TimeStamp = DateTime.UtcNow.Ticks;
            header.Issuer = "LANVARO";

            var rawToken2 = JsonConvert.SerializeObject(data);
            var securedToken2 = Application.Current.Encryptor.EncryptString(rawToken2);
            header.Payload = Hash(securedToken2);
            var rawToken1 = JsonConvert.SerializeObject(header);
            var securedToken1 = Application.Current.Encryptor.EncryptString(rawToken1);
            return string.Format("{0}:{1}", securedToken1, securedToken2);
        }

        public static T Decrypt<T>(string token)
        {
            var parts = token.Split(':');
            if (parts.Length != 2)
            {
                throw new InvalidTokenException();
            }

            var securedToken1=parts[0];
            var securedToken2=parts[1];
            var rawToken1 = Application.Current.Encryptor.DecryptString(securedToken1);
            var rawToken2 = Application.Current.Encryptor.DecryptString(securedToken2);

            TokenHeaderData header;
            try
            {
                header = JsonConvert.DeserializeObject<TokenHeaderData>(rawToken1);
            }
            catch (Exception)
            {
                throw new InvalidTokenException();
            }
            // A header from before the payload hash binds no payload.
            if (header == null || (header.Payload != null && header.Payload != Hash(securedToken2)))
            {
                throw new InvalidTokenException();
            }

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
                return JsonConvert.DeserializeObject<T>(rawToken2);
            }
            catch (Exception)
            {
                throw new InvalidTokenException();
            }
        }

        private static string Hash(string securedToken)
        {
            return Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes(securedToken)));
        }
    }
}
