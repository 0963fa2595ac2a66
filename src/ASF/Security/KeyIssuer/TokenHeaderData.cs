namespace CALRIBEX.ASF.Security.KeyIssuer
{
    /// <summary>
    /// Token header: issuer, creation time in UTC ticks, and lifetime in seconds.
    /// </summary>
    public class TokenHeaderData
    {
        public string Issuer { get; set; }
        public long TimeStamp { get; set; }
        public long Expires { get; set; }
    }
}
