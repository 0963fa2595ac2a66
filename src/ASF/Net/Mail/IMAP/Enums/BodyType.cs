using System;
using System.ComponentModel;

namespace CALRIBEX.ASF.Net.Mail.IMAP.Enums
{
    /// <summary>
    /// Enumeration that represents the body type to be retrieved.
    /// </summary>
    [DefaultValue(None)]
    [Flags]
    public enum BodyType
    {
        /// <summary>
        /// Default value when the body has not been specified yet.
        /// </summary>
        None = 1,

        /// <summary>
        /// Retrieve little or no plain text.
        /// </summary>
        Text = 1 << 1,

        /// <summary>
        /// Retrieve the source HTML.
        /// </summary>
        Html = 1 << 2,

        /// <summary>
        /// Retrieve both HTML and plain text.
        /// </summary>
        TextAndHtml = Text | Html
    }
}
