namespace CALRIBEX.LANVARO.Security.KeyIssuer
{
    using API;
    using CALRIBEX.LANVARO.Security.Principal;

    /// <summary>
    /// Implements the Keyissuer behavior.
    /// </summary>
    public interface IKeyIssuer
    {
        /// <summary>
        /// Get information about the Identity on whose bihalf the Token has been generated.
        /// </summary>
        /// <param name="token">The token to inquire</param>
        /// <returns>Returns the information of the principal which has delegated his authority to the token.</returns>
        ISecurityProfile GetSigninInformation(string token);

        /// <summary>
        /// Generates a key for the given identity principal.
        /// </summary>
        /// <param name="user">Security principal to generate the key</param>
        /// <returns>Returns the generated <see cref="GeneratedToken"/></returns>
        GeneratedToken GenerateKey(ISecurityProfile user);

        /// <summary>
        /// Inquires wether the provided token has permissions to access the given <paramref name="context"/>.
        /// </summary>
        /// <param name="context"><see cref="IAPIContext"/> to inquire</param>
        /// <param name="token">Token presented to execute the requests</param>
        /// <returns>Returns true if the given Token is permitted to execute the request. else false</returns>
        /// <exception cref="MexSecException">Thrown if the authentication on base of the given token cannot be verified.</exception>
        bool HasAccess(IAPIContext context, string token);
    }

}
