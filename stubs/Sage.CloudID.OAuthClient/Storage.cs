// Stand-in for the token storages of the cloud sign-in client library (Sage.CloudID.OAuthClient.Storage),
// not in the repository and not served. The interfaces have the members 036's own storages implement
// (SharedOAuthRefreshTokenStorage, SageNetworkOAuthRefreshTokenStorage); the in-memory access-token
// storage is the one 036's TokenStorage and CloudIDAuthModel use.
using System;
using System.Collections.Generic;

namespace Sage.CloudID.OAuthClient.Storage
{
    public interface IOAuthAccessTokenStorageOverride
    {
        Token Read(string clientID, string scope, string audience, string storagePartition = null);
        void Store(Token accessToken, string clientID, string scope, string audience, string storagePartition = null);
    }

    public interface IOAuthRefreshTokenStorageOverride
    {
        Token Read(string clientID, string scope, string audience, string storagePartition = null);
        void Store(Token refreshToken, string clientID, string scope, string audience, string storagePartition = null);
    }

    /// <summary>Keeps access tokens for the life of the process, one per client, scope, audience and partition.</summary>
    public class InMemoryOAuthAccessTokenStorage : IOAuthAccessTokenStorageOverride
    {
        private readonly Dictionary<string, Token> _tokens = new Dictionary<string, Token>();

        /// <param name="storagePartition">Partition used when a call gives none</param>
        public InMemoryOAuthAccessTokenStorage(string storagePartition = null)
        {
            DefaultPartition = storagePartition;
        }

        public string DefaultPartition { get; }

        private string KeyOf(string clientID, string scope, string audience, string storagePartition) =>
            string.Join("\n", clientID, scope, audience, storagePartition ?? DefaultPartition);

        public Token Read(string clientID, string scope, string audience, string storagePartition = null)
        {
            lock (_tokens)
                return _tokens.TryGetValue(KeyOf(clientID, scope, audience, storagePartition), out var token) ? token : null;
        }

        public void Store(Token accessToken, string clientID, string scope, string audience, string storagePartition = null)
        {
            lock (_tokens)
                _tokens[KeyOf(clientID, scope, audience, storagePartition)] = accessToken;
        }

        public void Clear(string clientID, string scope, string audience, string storagePartition = null)
        {
            lock (_tokens)
                _tokens.Remove(KeyOf(clientID, scope, audience, storagePartition));
        }

        /// <summary>Forgets every access token kept.</summary>
        public void Clear()
        {
            lock (_tokens)
                _tokens.Clear();
        }
    }
}
