using System.Text;

namespace CALRIBEX.ASF.Net.Mail.IMAP.Enums
{
    /// <summary>
    /// Enumeration that represents the Content-Transfer-Encoding mode as described in http://www.w3.org/Protocols/rfc1341/5_Content-Transfer-Encoding.html
    /// </summary>
    public enum ContentTransferEncoding
    {
        /// <summary>
        /// Unknown is 0, so an unset or default value reads as an unknown encoding, never SevenBit.
        /// </summary>
        Unknown,

        SevenBit,

        EightBit,

        Binary,

        QuotedPrintable,

        Base64,
    }
}
