namespace CALRIBEX.LANVARO.Model
{
    /// <summary>
    /// With search text ab, StartsWith matches ab%, Contains %ab%, Endswith %ab, and Equals ab.
    /// </summary>
    public enum QuickSearchMode
    {

        /// <summary>
        /// Default is 0, so an unset QuickSearchMode field holds Default.
        /// </summary>
        Default,
        /// <summary>
        /// Search string concatinated on db server via append('%') 
        /// </summary>
        StartsWith,

        /// <summary>
        /// Search string concatinated on db server via concat('%',concat(x,'%'))
        /// </summary>
        Contains,

        /// <summary>
        /// search string un concatinated. Sql like operator defaults to =
        /// </summary>
        Equals,


        /// <summary>
        /// Search string concatinated on db server via prepend('%') 
        /// </summary>
        Endswith
    }

}
