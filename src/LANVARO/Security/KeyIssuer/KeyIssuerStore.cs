/*
 * Registry of key issuers, built once in the static constructor by creating an instance of each
 * type listed in the security mapping under its name. Lookups lower-case the requested name, so
 * only issuers registered under lower-case keys can be found. HasAccess and GetSigninInformation
 * route an AuthenticationToken to the issuer named by its Type. GenerateToken asks the named
 * issuer for raw tokens and wraps each one with the issuer name, so later calls can route the
 * token back to that issuer. Empty or unknown names throw SecurityException.
 */
using System;
using System.Collections.Generic;
using CALRIBEX.LANVARO.API;
using CALRIBEX.LANVARO.Security.Principal;

namespace CALRIBEX.LANVARO.Security.KeyIssuer
{
    public class KeyIssuerStore
    {
        private static Dictionary<string, IKeyIssuer> _issuers;

        static KeyIssuerStore()
        {
            _issuers = new Dictionary<string, IKeyIssuer>();
            foreach (var item in Application.Current.Mapping.Security.KeyIssuers)
            {
                // Each issuer type needs a public parameterless constructor, and a duplicate key
                // makes Add throw, which fails the static constructor.
                var issuer = (IKeyIssuer) Activator.CreateInstance(item.Value);
                _issuers.Add(item.Key, issuer);
            }
        }

        private static IKeyIssuer GetKeyIssuer(string name)
        {
            if (string.IsNullOrEmpty(name)) throw new SecurityException("Key issuer not found");
            var lowerName = name.ToLower();
            return _issuers.ContainsKey(lowerName) ? _issuers[lowerName] : throw new SecurityException("Key issuer not found");
        }

        public static bool HasAccess(IAPIContext context, AuthenticationToken key)
        {
            var issuer = GetKeyIssuer(key.Type);
            if (issuer == null) return false;
            return issuer.HasAccess(context, key.Token);
        }

        public static ISecurityProfile GetSigninInformation(AuthenticationToken key)
        {
            var issuer = GetKeyIssuer(key.Type);
            if (issuer == null) return null;

            var info =  issuer.GetSigninInformation(key.Token);
            // A profile that exists but is not allowed to log in is rejected just like an
            // unreadable token.
            if (info == null || !info.IsAllowedLogin())
            {
                throw new InvalidTokenException();
            }
            return info;
        }

        public static GeneratedToken GenerateToken(string name, ISecurityProfile user)
        {
            var token = GetKeyIssuer(name).GenerateKey(user);
            // The result is copied into a new object so that only the wrapped forms leave this
            // method; empty raw tokens stay null.
            var exportToken = new GeneratedToken();
            exportToken.Expires = token.Expires;
            if (!string.IsNullOrEmpty(token.AccessToken))
            {
                exportToken.AccessToken = new AuthenticationToken(name, token.AccessToken).ToString();
            }
            if (!string.IsNullOrEmpty(token.RefreshToken))
            {
                exportToken.RefreshToken = new AuthenticationToken(name, token.RefreshToken).ToString();
            }
            return exportToken;
        }
    }
}
