// Stand-in for the token storage interfaces of the cloud sign-in client library
// (Sage.CloudID.OAuthClient.Storage), not in the repository and not served. Shape taken from 036's
// implementations (SharedOAuthRefreshTokenStorage) and CloudIDAuthModel's calls.
namespace Sage.CloudID.OAuthClient.Storage
{
    public interface IOAuthAccessTokenStorageOverride
    {
        Token Read(string clientID, string scope, string audience, string storagePartition = null);
        void Store(Token accessToken, string clientID, string scope, string audience, string storagePartition = null);
        void Clear(string clientID, string scope, string audience, string storagePartition = null);
    }

    public interface IOAuthRefreshTokenStorageOverride
    {
        Token Read(string clientID, string scope, string audience, string storagePartition = null);
        void Store(Token refreshToken, string clientID, string scope, string audience, string storagePartition = null);
        void Clear(string clientID, string scope, string audience, string storagePartition = null);
        void ClearAll(string clientID);
    }
}
