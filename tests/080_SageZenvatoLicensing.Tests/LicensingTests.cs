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
    public void CustomerLookupWithoutTheClientCertificateIsRefusedAndTheReasonLogged()
    {
        // The program's INI file (named by the host) gives its folder, whose config points the
        // licence service at the stand-in; the client certificates are not in the repository.
        string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "z080_" + Guid.NewGuid().ToString("N"));
        System.IO.Directory.CreateDirectory(dir);
        Environment.SetEnvironmentVariable("ZENVATO_PROGRAM_DATA", dir);
        using (var server = new LicenceServer.StandIn.LicenceServer(FreePort()))
        {
            System.IO.File.WriteAllText(Sage.Zenvato.Common.FlavorManager.GetIniFileName(),
                "[Lib]\nDATAPATH=" + dir + "\n[Install]\nProgramPath=" + dir + "\n");
            System.IO.File.WriteAllText(System.IO.Path.Combine(dir, "Welvivio.exe.config"),
                "<configuration><appSettings><add key=\"LicenseServiceURL\" value=\"" + server.Url + "\"/></appSettings></configuration>");

            Assert.Equal(LicensingServiceFaultCode.ServiceTimedOut, new Sage50ActivationService().LookupCustomer("SERIAL-1"));
            Assert.Empty(server.Requests);
            Assert.Contains("  0  ", System.IO.File.ReadAllText(System.IO.Path.Combine(dir, "ERRORLOG.TXT")));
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

    private static XmlNode Workstation(string statCode, string statCodeSp)
    {
        var doc = new XmlDocument();
        doc.LoadXml("<SoftwareInstallation><SoftwareSerialNumber>SN1</SoftwareSerialNumber><HardwareSignature>HW1</HardwareSignature>" +
            "<SoftwareVersion>27.0</SoftwareVersion><Properties>" +
            "<Property><Name>MachineName</Name><Value>PC1</Value></Property>" +
            "<Property><Name>MachineModel</Name><Value>M</Value></Property>" +
            "<Property><Name>MachineManufacturer</Name><Value>F</Value></Property>" +
            "<Property><Name>MACAddress</Name><Value>00-11</Value></Property>" +
            (statCode == null ? "" : "<Property><Name>StatCode</Name><Value>" + statCode + "</Value></Property>") +
            "<Property><Name>StatCodeSp</Name><Value>" + statCodeSp + "</Value></Property></Properties></SoftwareInstallation>");
        return doc.DocumentElement;
    }

    [Fact]
    public void WorkstationStatusComesFromTheInstallationListAndALockTiesItToThisMachine()
    {
        var lockedIn = new SoftwareInstallation(Workstation("X", "Z"));
        Assert.Equal(AuthorizationStatus.Authorized_LockedByUser, lockedIn.AuthorizationStatus);
        Assert.True(lockedIn.Active);
        Assert.Equal("SN1|PC1|M|F|HW1|Authorized (locked by user)", lockedIn.ToString());
        Assert.Equal(AuthorizationStatus.Authorized, new SoftwareInstallation(Workstation("X", "")).AuthorizationStatus);
        Assert.Equal(AuthorizationStatus.Not_Authorized_LockedBySage, new SoftwareInstallation(Workstation(null, "K")).AuthorizationStatus);
        Assert.Equal(AuthorizationStatus.Not_Authorized, new SoftwareInstallation(Workstation(null, "")).AuthorizationStatus);

        var csi = new ClientSystemInformation();
        string thisMachine = Sage50ActivationService.GetHardwareSignatureForActivation(csi);
        Assert.Equal(csi.ComputerUUID + "." + csi.FirstMACAddress, thisMachine);
        Assert.True(SoftwareInstallation.HasAccessToMachine(AuthorizationStatus.Authorized_LockedByUser, thisMachine));
        Assert.False(SoftwareInstallation.HasAccessToMachine(AuthorizationStatus.Authorized_LockedByUser, "other.00-00"));
        Assert.True(SoftwareInstallation.HasAccessToMachine(AuthorizationStatus.Not_Authorized, "other.00-00"));
        Assert.False(SoftwareInstallation.HasAccessToMachine(AuthorizationStatus.Not_Authorized_LockedBySage, thisMachine));
    }

    [Fact]
    public void PendingActivationKeepsItsRecordAndBecomesTheSoftwareSentForActivation()
    {
        // (The machine's model and maker come from WMI, which only Windows has: the record is filled here.)
        var pending = new PendingActivation { ComputerName = "PC1", SerialNumber = "SN-9", HardwareSignature = "uuid.00-11", Version = "27.1",
            InstallationDateTime = new DateTime(2026, 3, 4, 5, 6, 7), IsLocalDataPath = true };
        var doc = new XmlDocument();

        var back = PendingActivation.Create(pending.BuildNode(doc));
        Assert.Equal("SN-9", back.SerialNumber);
        Assert.Equal("PC1", back.ComputerName);
        Assert.Equal(pending.HardwareSignature, back.HardwareSignature);
        Assert.Equal(pending.InstallationDateTime, back.InstallationDateTime);
        Assert.True(back.IsLocalDataPath);
        Assert.Null(PendingActivation.Create(new PendingActivation { ComputerName = "PC1" }.BuildNode(doc)));

        Software software = Sage50ActivationService.MapSoftwareFromPendingActivation(back);
        Assert.Equal("SN-9", software.SerialNumber);
        Assert.Equal("27.1", software.VersionID);
        Assert.Equal("PC1", software.Properties.Single(p => p.Name == "sage.machineName").Value);
        Assert.Equal("True", software.Properties.Single(p => p.Name == ClientInfoXmlTags.XmlIsLocalDataPathString).Value);
        Assert.Null(Sage50ActivationService.MapSoftwareFromPendingActivation(null));
    }
}
