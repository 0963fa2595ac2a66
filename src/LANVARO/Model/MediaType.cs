namespace CALRIBEX.LANVARO.Model
{
    /// <summary>
    /// Defines a list of possible by the  <see cref="CALRIBEX.LANVARO.Security.AccessPolicy.DenyMediaAttribute"/> or <see cref="CALRIBEX.LANVARO.Security.AccessPolicy.AllowMediaAttribute"/>
    /// </summary>
    public enum MediaType
    {
        /// <summary>
        /// Values are implicit (Image 0, Video 1, Attachment 2), so inserting a member renumbers
        /// later ones.
        /// </summary>
        Image,
        Video,
        Attachment
    }
}
