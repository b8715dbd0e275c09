/*
 * Holds the process-wide token stores used by the Cloud ID login: an in-memory access-token store,
 * and a refresh-token store spanning the per-user AppData folder and a machine-wide shared folder.
 * Read loads one token file for a client from disk through the encrypted file storage.
 */
using Sage.CloudID.OAuthClient;
using Sage.CloudID.OAuthClient.Storage;
using Sage.CloudID.OAuthClient.Storage.Internal;
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Sage.Zenvato.BusinessLogic.CloudID
{
    public static class TokenStorage
    {
        public static readonly string SharedStorageLocation = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Sage", "Zenvato", "Sage Network", "Shared");
        /// <summary>
        /// Recomputed on every access and ends with a backslash. RefreshTokenStorage captured this
        /// value once, at type initialization.
        /// </summary>
        public static string TokenStorageLocation => Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Sage\Welvivio\";

        public static readonly InMemoryOAuthAccessTokenStorage AccessTokenStorage = new InMemoryOAuthAccessTokenStorage();

        public static readonly SharedOAuthRefreshTokenStorage RefreshTokenStorage = new SharedOAuthRefreshTokenStorage(TokenStorageLocation, SharedStorageLocation);

        /// <summary>
        /// Searches the directory named by the client ID hash under TokenStorageLocation for .cid
        /// files whose path matches the pattern, where each dot matches any character. It reads the
        /// first match, or returns null when none match. If the directory is missing,
        /// Directory.GetFiles throws.
        /// </summary>
        public static Token Read(string clientID, string scope, string audience, string storagePartition)
        {
            var machineId = clientID.GetSHA1(true, 12);

            using (var storage = GetEncryptedFileStorage(clientID))
            {
                var storageDirPath = Path.Combine(TokenStorageLocation, machineId);
                var accessTokenReg = new Regex(@"rt-.*oa.cid");
                var accessTokenPath = Directory.GetFiles(storageDirPath, "*.cid")
                                            .Where(path => accessTokenReg.IsMatch(path))
                                            .ToList();
                Token token = null;
                if (accessTokenPath.Count > 0)
                {
                    token = storage.ReadToken(accessTokenPath.First());
                }
                return token;
            }
        }

        private static IEncryptedFileStorage GetEncryptedFileStorage(string clientID)
        {
            return new EncryptedFileStorage(clientID, TokenStorageLocation);
        }
    }
}
