using System.ComponentModel;

namespace CALRIBEX.ASF.Net.Mail.IMAP.Enums
{
    /// <summary>
    /// Enumeration that represents the folder tree browsing mode.
    /// </summary>
    [DefaultValue(Lazy)]
    public enum FolderTreeBrowseMode
    {
        /// <summary>
        /// Lazy mode will browse each folder only when necessary. Recommended when working with a large structure.
        /// </summary>
        Lazy,

        /// <summary>
        /// Full mode will browse each folder and all of its subfolders on demand.
        /// </summary>
        Full
    }
}
