using Sage.BusinessMonitor.Shared;
using Sage.Zenvato.BusinessLogic;
using Xunit;

// The Business Monitor finds the program's pairing export in Sage.Zenvato.UI.dll (MEF, through its
// settings) and keeps the pairing token in the open company, encrypted with the company's GUID.
[Collection("TestCompany")]
public class BusinessMonitorPairingTests
{
    public BusinessMonitorPairingTests()
    {
        TestCompany.Open();
    }

    [Fact]
    public void PairingTokenIsKeptInTheOpenCompanyAndRemovedOnUnpairing()
    {
        IBusinessMonitorPairing pairing = BizmonPairingController.Instance.BusinessMonitorPairing;
        Assert.Equal("Sage.Zenvato.UI.AccountantsBusinessMonitor.AccountantsBusinessMonitorController", pairing.GetType().FullName);
        Assert.Equal(CompanyContext.Instance.CompanyGuid.ToString(), pairing.GetCompanyGUID());

        Token token = Token.deserializeToken("{\"pairing_token\":\"PT-4711\",\"key\":\"0123456789abcdef0123456789abcdef\"}");
        Assert.True(pairing.SaveToken(token));
        Assert.NotEqual(string.Empty, pairing.GetToken());
        DecryptToken stored = TokenHelper.GetToken(pairing);
        Assert.Equal("PT-4711", stored.Token);
        Assert.Equal("0123456789abcdef0123456789abcdef", stored.Key);

        Token.UnpairClientToken(token);
        Assert.Equal(string.Empty, pairing.GetToken());
    }
}
