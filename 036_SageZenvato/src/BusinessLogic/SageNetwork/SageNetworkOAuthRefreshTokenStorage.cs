/*
 * Keeps the OAuth refresh token as a serialised string in SageNetworkSystemPreferences. Store
 * serialises the token through SerialisableToken and saves it, Read deserialises it back, and
 * Clear saves an empty string, which Read turns into null. The client id, scope, audience and
 * partition arguments are not used, so every caller shares one stored token.
 */
using Sage.CloudID.OAuthClient;
using Sage.CloudID.OAuthClient.Storage;
using Sage.CloudID.OAuthClient.Storage.Internal;
using System;
using System.Security;

namespace Sage.Zenvato.BusinessLogic.SageNetwork
{
    /// <summary>
    /// An OAuth refresh token storage override that stores the refresh token for Sage Network.
    /// </summary>
    public class SageNetworkOAuthRefreshTokenStorage : IOAuthRefreshTokenStorageOverride
    {
        /// <summary>
        /// The lock is static so that separate SageNetworkAuthModel instances, each holding its own
        /// storage object, still serialise their Store and Clear writes.
        /// </summary>
        private static readonly object _refreshTokenLock = new object();

        /// <summary>
        /// Convert a text value into a secure string
        /// </summary>
        /// <param name="text">Text to convert. Cannot be null</param>
        /// <returns>SecureString version of text.</returns>
        public static SecureString ConvertToSecureString(string text)
        {
            if (text == null)
                throw new ArgumentNullException("text");

            var TransformResult = new SecureString();
            foreach (char c in text)
                TransformResult.AppendChar(c);

            TransformResult.MakeReadOnly();
            return TransformResult;
        }

        public Token Read(string clientID, string scope, string audience, string storagePartition = null)
        {
            Token refreshToken = null;
            var sysPref = new SageNetworkSystemPreferences();
            // An empty or missing string yields null instead of a deserialisation attempt.
            if (!string.IsNullOrEmpty(sysPref.SageNetworkRefreshToken))
            {
                refreshToken = SerialisableToken.Deserialise(sysPref.SageNetworkRefreshToken).ToToken();
            }
            return refreshToken;
        }

        public void Store(Token refreshToken, string clientID, string scope, string audience, string storagePartition = null)
        {
            // A null token leaves the stored value untouched; only Clear removes it.
            if (refreshToken != null)
            {
                var sysPref = new SageNetworkSystemPreferences();

                lock (_refreshTokenLock)
                {
                    sysPref.SageNetworkRefreshToken =
                        new SerialisableToken(refreshToken).Serialise();
                    sysPref.Save();
                }
            }
        }

        public void Clear()
        {
            var sysPref = new SageNetworkSystemPreferences();
            lock (_refreshTokenLock)
            {
                sysPref.SageNetworkRefreshToken = string.Empty;
                sysPref.Save();
            }
        }
    }
}
