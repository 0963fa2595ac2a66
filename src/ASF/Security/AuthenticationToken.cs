namespace CALRIBEX.ASF.Security
{
    /// <summary>
    /// Authentication token.
    /// </summary>
    public class AuthenticationToken
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:CALRIBEX.ASF.Security.AuthenticationToken"/> class.
        /// </summary>
        /// <param name="tokenData">Token data.</param>
        public AuthenticationToken(string tokenData)
        {
            // Null, empty or space-free input leaves Type and Token null instead of throwing.
            if (!string.IsNullOrEmpty(tokenData))
            {
                // Only the first space splits the input, so "Bearer a b" gives the type Bearer and
                // the token "a b".
                var idx = tokenData.IndexOf(" ");
                // A leading space (idx 0) counts as no type, and both values stay null.
                if (idx > 0)
                {
                    Type = tokenData.Substring(0, idx);
                    Token = tokenData.Substring(idx + 1);
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:CALRIBEX.ASF.Security.AuthenticationToken"/> class.
        /// </summary>
        /// <param name="type">Type.</param>
        /// <param name="tokenData">Token data.</param>
        public AuthenticationToken(string type, string tokenData)
        {
            Type = type;
            Token = tokenData;
        }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        public string Type { get; private set; }

        /// <summary>
        /// Gets or sets the token.
        /// </summary>
        /// <value>The token.</value>
        public string Token { get; private set; }

        /// <summary>
        /// Returns the type and the token separated by a space.
        /// </summary>
        /// <returns>A string that represents this token.</returns>
        public override string ToString()
        {
            // If either value is null it prints as empty, so a token parsed from bad input returns
            // a single space.
            return string.Format("{0} {1}", Type, Token);
        }
    }
}
