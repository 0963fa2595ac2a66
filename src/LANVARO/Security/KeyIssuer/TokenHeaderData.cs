/*
 * Header kept in the first part of a token: issuer name, UTC tick timestamp, lifetime in seconds
 * and the hash of the data part.
 */
namespace CALRIBEX.LANVARO.Security.KeyIssuer
{
    public class TokenHeaderData
    {
        public string Issuer { get; set; }

        public long TimeStamp { get; set; }

        public long Expires { get; set; }

        public string Payload { get; set; }
    }
}
