using System;
using System.IO;
using Sage.CloudID.OAuthClient;
using Sage.Zenvato.BusinessLogic.CloudID;
using Sage.Zenvato.DataTypes;
using Xunit;

namespace CloudSignOut
{
    // Signing out of the cloud clears the refresh tokens: the shared copy that the network data
    // collector reads for the company (<company folder name>/rda.dat) goes with the user's own.
    public class CloudSignOutTests
    {
        [Fact]
        public void SignOutRemovesTheSharedRefreshToken()
        {
            string root = Path.Combine(Path.GetTempPath(), "zv036-signout-" + Guid.NewGuid().ToString("N"));
            EventHandler<RequestEventArgs<string>> company = (s, e) => e.Value = "/data/bellwether";
            SharedOAuthRefreshTokenStorage.RequestCurrentCompanyPath += company;
            try
            {
                var storage = new SharedOAuthRefreshTokenStorage(Path.Combine(root, "user"), Path.Combine(root, "shared"));
                string shared = Path.Combine(root, "shared", "bellwether", "rda.dat");
                storage.Store(new Token("refresh-1", DateTimeOffset.UtcNow.AddDays(30)), "client", "scope", "audience");
                Assert.True(File.Exists(shared));

                storage.ClearAll("client");
                Assert.False(File.Exists(shared));
            }
            finally
            {
                SharedOAuthRefreshTokenStorage.RequestCurrentCompanyPath -= company;
                Directory.Delete(root, true);
            }
        }
    }
}
