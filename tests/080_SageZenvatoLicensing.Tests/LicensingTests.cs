using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Web.Services.Protocols;
using System.Xml;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Licensing;
using Sage.Zenvato.Licensing.SSLS;
using Xunit;

public class LicensingTests
{
    private static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    private static SoapException Fault(string faultXml)
    {
        var doc = new XmlDocument();
        doc.LoadXml("<detail xmlns:lic=\"http://licence.lic.ssdp.sage.com/types\">" + faultXml + "</detail>");
        return new SoapException("fault", SoapException.ClientFaultCode, "", doc.DocumentElement);
    }

    [Fact]
    public void LicenceCheckIsRefusedByTheStandInServerAndReadAsAFaultCode()
    {
        using (var server = new LicenceServer.StandIn.LicenceServer(FreePort()))
        using (var client = new LicenceServiceSoap(server.Url))
        {
            var ex = Assert.Throws<SoapException>(() => client.GetSessionID(new GetSessionID
            {
                SerialNumber = "SERIAL-1",
                ClientDateTime = DateTime.Now,
                AdditionalInfo = new[] { new Property { Name = "sage.softwareID", Value = Sage50ActivationService.SOFTWARE_ID } }
            }));

            Assert.Equal(LicensingServiceFaultCode.GeneralFault, Sage50ActivationService.TransformSoapException(ex));
            var request = server.Requests.Single();
            Assert.Equal("GetSessionID", request.Key);
            var body = new XmlDocument();
            body.LoadXml(request.Value);
            var ns = new XmlNamespaceManager(body.NameTable);
            ns.AddNamespace("lic", LicenceServiceSoap.TypesNamespace);
            Assert.Equal("SERIAL-1", body.SelectSingleNode("//lic:GetSessionID/lic:SerialNumber", ns).InnerText);
            Assert.Equal("sage.softwareID", body.SelectSingleNode("//lic:GetSessionID/lic:AdditionalInfo/lic:Property/lic:Name", ns).InnerText);
        }
    }

    [Fact]
    public void ServiceFaultsMapToTheProgramsFaultCodes()
    {
        Assert.Equal(LicensingServiceFaultCode.SerialNumberAlreadyUsed, Sage50ActivationService.TransformSoapException(Fault("<lic:DataMismatchFault/>")));
        Assert.Equal(LicensingServiceFaultCode.InvalidVerificationcodeFault, Sage50ActivationService.TransformSoapException(Fault("<lic:VerificationMismatchFault/>")));
        Assert.Equal(LicensingServiceFaultCode.EmailNotVerifiedFault, Sage50ActivationService.TransformSoapException(Fault("<lic:CustomMessageFault>8</lic:CustomMessageFault>")));
        Assert.Equal(LicensingServiceFaultCode.ServiceTimedOut, Sage50ActivationService.TransformSoapException(Fault("<lic:CustomMessageFault>3</lic:CustomMessageFault>")));
        Assert.Equal(LicensingServiceFaultCode.ServiceTimedOut, Sage50ActivationService.TransformSoapException(null));
    }

    [Fact]
    public void UnsignedEntitlementsAreNotValid()
    {
        var doc = new SignedDocument(null);
        Assert.False(doc.Validate("<Entitlements><Customer ID=\"42\"/></Entitlements>"));
        Assert.False(string.IsNullOrEmpty(doc.ErrorMessage));
    }
}
