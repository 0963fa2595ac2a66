/*
 * Keeps one instance of each configured key issuer, keyed by name, and routes tokens to them.
 * Sign-in takes an AuthenticationToken, picks the issuer named by its Type and asks it for a
 * security profile. Token generation asks the named issuer for keys and wraps each non-empty key
 * in an AuthenticationToken carrying that name. The name therefore travels with the token and
 * picks the same issuer at sign-in.
 */
using CALRIBEX.ASF.Security.Principal;
using System;
using System.Collections.Generic;

namespace CALRIBEX.ASF.Security.KeyIssuer
{
    public class KeyIssuerStore
    {
        private static Dictionary<string, IKeyIssuer> _issuers = new Dictionary<string, IKeyIssuer>();
        /// <summary>
        /// Runs once, before the store is first used, and creates each issuer from its mapped type
        /// through Activator.CreateInstance. A duplicate key makes Dictionary.Add throw.
        /// </summary>
        static KeyIssuerStore()
        {
            foreach(var item in Application.Current.Mapping.Security.KeyIssuers)
            {
                var issuer = (IKeyIssuer)Activator.CreateInstance(item.Value);
                _issuers.Add(item.Key, issuer);
            }
        }

        /// <summary>
        /// A null, empty or unknown name throws SecurityException; it never returns null. The name
        /// is lowercased before the lookup, so only issuers registered under lower-case keys can be
        /// found; for example, "User" and "user" both reach the "user" entry.
        /// </summary>
        private static IKeyIssuer GetKeyIssuer(string name)
        {
            if(String.IsNullOrEmpty(name))
            {
                throw new SecurityException("Key issuer not found");
            }
            var lowerName = name.ToLower();
            if(_issuers.ContainsKey(lowerName) == false)
            {
                throw new SecurityException("Key issuer not found");
            }
            return _issuers[lowerName];
        }

        public static ISecurityProfile GetSigninInformation(AuthenticationToken key)
        {

            var issuer = GetKeyIssuer(key.Type);
            if(issuer == null)
            {
                return null;
            }
            var result = issuer.GetSigninInformation(key.Token);
            // A null profile, or one whose IsAllowedLogin returns false, is reported as an invalid
            // token.
            if(result == null || result.IsAllowedLogin() == false)
            {
                throw new InvalidTokenException();
            }
            return result;
        }

        public static GeneratedToken GenerateToken(string name, ISecurityProfile user)
        {
            var issuer = GetKeyIssuer(name);
            var generated = issuer.GenerateKey(user);
            var result = new GeneratedToken()
            {
                Expires = generated.Expires,
            };
            // An empty key leaves its property null; for example, an issuer that returns no
            // refresh token fills only AccessToken.
            if (String.IsNullOrEmpty(generated.AccessToken) == false)
            {
                result.AccessToken = new AuthenticationToken(name, generated.AccessToken).ToString();
            }
            if (String.IsNullOrEmpty(generated.RefreshToken) == false)
            {
                result.RefreshToken = new AuthenticationToken(name, generated.RefreshToken).ToString();
            }

            return result;
        }
    }
}
