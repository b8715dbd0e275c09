using System.Collections.Generic;
using System.Linq;
using Sage.ConnectedBridge.API.Interfaces;
using Sage.ConnectedServices.StandIn;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.ConnectedBridge;
using Xunit;

public class ConnectedBridgeServiceTests
{
    // The bridge address is 067's string for the configuration in use (production: no ConnectedBridgeServer
    // setting), the connected-services stand-in on this machine. The sign-in refuses, so the user look-up of the
    // permission update goes without a token, the bridge answers 401 and no user is updated.
    [Fact]
    public void UserPermissionUpdateReachesTheBridgeWhichRefusesTheTokenlessCall()
    {
        using (var server = new ConnectedServicesStandIn(8790))
        {
            server.Start();
            UserManagement.UpdateAccountUserPermissions(new List<User> { new User { Email = "clerk@example.test" } }, true, true, true).Wait();
            Assert.Equal("GET bridge/v1/users", server.Requests.Single());
            Assert.Equal(BridgeResult.Unauthorized, ConnectedBridgeService.Instance.GetUser("clerk@example.test").BridgeResult);
        }
    }
}
