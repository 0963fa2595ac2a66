namespace CALRIBEX.ASF.Net.Mail.IMAP.Constants
{
    /// <summary>
    /// Static class that holds all possible status field keys returned when using the STATUS command.
    /// </summary>
    public static class FolderStatusFields
    {
        /// <summary>
        /// Defines the total number of messages in the folder.
        /// </summary>
        public const string Messages = "MESSAGES";

        /// <summary>
        /// Defines the number of recent messages in the folder.
        /// </summary>
        public const string Recent = "RECENT";

        /// <summary>
        /// Defines the next unique identifier value.
        /// </summary>
        public const string UIdNext = "UIDNEXT";

        /// <summary>
        /// Defines the mailbox's unique identifier validity value.
        /// </summary>
        public const string UIdValidity = "UIDVALIDITY";

        /// <summary>
        /// Defines the number of messages not flagged as \Seen.
        /// </summary>
        public const string Unseen = "Unseen";

    }
}
