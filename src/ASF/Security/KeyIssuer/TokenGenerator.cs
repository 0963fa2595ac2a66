/*
 * Builds and reads tokens of the form header:cipher. Encrypt turns a TokenHeaderData and the
 * payload into JSON. EncryptString lays each one out as a 4-byte length followed by a random byte
 * before every data byte, encrypts that buffer with Rijndael using the configured key and IV, and
 * encodes the result with Base65Encoding. Decrypt<T> reverses each part, checks the lifetime
 * stored in the header and deserializes the payload, reporting bad JSON or an expired header as
 * InvalidTokenException.
 */
using CALRIBEX.ASF.Security.Principal;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace CALRIBEX.ASF.Security.KeyIssuer
{
    public class TokenData
    {
        public Guid ID { get; set; }
        public String ValidityTimeStamp { get; set; }
    }
    
    public class TokenGenerator
    {
        /// <summary>
        /// Second counts for building expires values; for example, 2 * DAY = 172800.
        /// </summary>
        public const int MINUTE = 60;
        public const int HOUR = 60 * MINUTE;
        public const int DAY = 24 * HOUR;

        private static readonly RandomNumberGenerator _rand = RandomNumberGenerator.Create();

        /// <summary>
        /// expires is a lifetime in seconds, and zero or less turns off the expiry check in
        /// Decrypt&lt;T&gt;. The header and the data are encrypted separately and joined with ':'.
        /// </summary>
        public static string Encrypt<T>(T data, int expires)
        {
            var headerJson = JsonConvert.SerializeObject(new TokenHeaderData
            {
                Expires = expires,
                TimeStamp = DateTime.UtcNow.Ticks,
                Issuer = "LANVARO"
            });

            var dataJson = JsonConvert.SerializeObject(data);


            var header = EncryptString(headerJson);
            var cipher = EncryptString(dataJson);

            return String.Format("{0}:{1}", header, cipher);
        }

        private static string DecryptString(string data)
        {
            return DecryptString(FromBase65(data));
        }

        /// <summary>
        /// Reads the length from the first four bytes and then takes only the data bytes at the odd
        /// offsets 5, 7, 9 and onward, skipping the random byte before each one.
        /// </summary>
        private static string DecryptString(byte[] bytes)
        {
            var d = Decrypt(bytes);

            var l = new byte[4];
            Array.Copy(d, l, 4);
            var copied = new byte[BitConverter.ToInt32(l, 0)];
            for(int i = 0; i< copied.Length; i++)
            {
                var c = 4 + i * 2;
                copied[i] = d[c + 1];
            }
            return Encoding.UTF8.GetString(copied);
        }

        private static string EncryptString(string data)
        {
            return EncryptString(Encoding.UTF8.GetBytes(data));
        }
        /// <summary>
        /// For 3 input bytes the buffer is 3 * 2 + 4 = 10 bytes long: offsets 0-3 hold the length,
        /// random bytes sit at 4, 6 and 8, and the data sits at 5, 7 and 9. Because of the random
        /// bytes, equal input gives different output under the same key and IV.
        /// </summary>
        private static string EncryptString(byte[] bytes)
        {
            var l = BitConverter.GetBytes(bytes.Length);
            var r = GetRandomBytes(bytes.Length);

            var d = new byte[bytes.Length * 2 + 4];
            d[0] = l[0];
            d[1] = l[1];
            d[2] = l[2];
            d[3] = l[3];
            for (int i = 0; i < bytes.Length; i++)
            {
                var c = 4 + i * 2;
                d[c] = r[i];
                d[c + 1] = bytes[i];
            }

            return ToBase65(Encrypt(d));
        }

        private static byte[] GetRandomBytes(int count)
        {
            var b = new byte[count];
            _rand.GetBytes(b);
            return b;
        }

        /// <summary>
        /// The split must give exactly two parts, matching the layout Encrypt builds. Errors raised
        /// while decoding or decrypting either part pass through as they are. Only the part count,
        /// JSON failures, a null header and an expired header raise InvalidTokenException.
        /// </summary>
        public static T Decrypt<T>(string token)
        {
            var parts = token.Split(':');
            if (parts.Length != 2)
                throw new InvalidTokenException();
            var headerHash = parts[0];
            var contentHash = parts[1];



            var headerJson = DecryptString(headerHash);
            var dataJson = DecryptString(contentHash);

            TokenHeaderData header;
            try
            {

                header = JsonConvert.DeserializeObject<TokenHeaderData>(headerJson);
            }
            catch(Exception)
            {
                throw new InvalidTokenException();
            }

            if (header == null)
                throw new InvalidTokenException();

            // Example: a header stamped at 12:00 UTC with Expires = HOUR (3600) is rejected from
            // just after 13:00 UTC.
            if (header.Expires > 0)
            {
                var ts = new DateTime(header.TimeStamp, DateTimeKind.Utc);
                if (DateTime.UtcNow > ts.AddSeconds(header.Expires))
                    throw new InvalidTokenException();
            }

            // Parse out data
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
        /// Key and IV are read from the application's security configuration on every call, so only
        /// tokens made under the same key and IV can be decrypted again. PKCS7 padding lengthens
        /// the output to a whole block.
        /// </summary>
        private static byte[] Encrypt(byte[] bytes)
        {
            using (var myRijndael = new RijndaelManaged())
            {
                myRijndael.Key = Application.Current.Configuration.Security.PrivateKey;
                myRijndael.IV = Application.Current.Configuration.Security.IV;
                myRijndael.Padding = PaddingMode.PKCS7;
                // Encrypt the string to an array of bytes.
                ICryptoTransform encryptor = myRijndael.CreateEncryptor(myRijndael.Key, myRijndael.IV);
                using (MemoryStream msEncrypt = new MemoryStream())
                {
                    using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {
                        csEncrypt.Write(bytes, 0, bytes.Length);
                        csEncrypt.FlushFinalBlock();

                        return msEncrypt.ToArray();
                    }
                }
            }
        }

        private static byte[] Decrypt(byte[] bytes)
        {
            using (var myRijndael = new RijndaelManaged())
            {
                myRijndael.Key = Application.Current.Configuration.Security.PrivateKey;
                myRijndael.IV = Application.Current.Configuration.Security.IV;
                myRijndael.Padding = PaddingMode.PKCS7;
                ICryptoTransform encryptor = myRijndael.CreateDecryptor(myRijndael.Key, myRijndael.IV);
                using (MemoryStream msEncrypt = new MemoryStream(bytes))
                {
                    using (CryptoStream csDecrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Read))
                    {
                        // The buffer has the ciphertext's length, which is at least the
                        // plaintext's length. DecryptString ignores the extra bytes by relying on
                        // the length prefix.
                        byte[] data = new byte[msEncrypt.Length];
                        csDecrypt.Read(data, 0, data.Length);

                        return data;
                    }
                }
            }
        }

        private static String ToBase65(Byte[] inArray)
        {
            var b = new Base65Encoding();
            return b.Encode(inArray);
        }

        private static Byte[] FromBase65(String inString)
        {
            var b = new Base65Encoding();
            return b.Decode(inString);
        }
    }
}
