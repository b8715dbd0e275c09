using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using Sage.ConnectedBridge.API.Interfaces;
using Sage.ConnectedServices.StandIn;

namespace Sage.ConnectedBridge.API.Tests
{
    // The provisioning request as the bridge's caller (056's contracts, not built yet) hands it over.
    public sealed class ProvisionRequest : IProvisionAccountInfo, IServiceFabricInfo, IUserInfo, IAccountInfo, IProductSubscriptionInfo, IBusinessInfo, IProductInstanceInfo, ISageDriveInfo
    {
        public string Email = "owner@example.test";
        public IServiceFabricInfo ServiceFabric => this;
        public bool WithDrive;
        public ISageDriveInfo SageDrive => WithDrive ? this : null;
        public Guid? DatasetIdentifier { get; } = Guid.NewGuid();
        List<string> ISageDriveInfo.Scopes => new List<string> { "company" };
        Dictionary<string, object> ISageDriveInfo.Properties => new Dictionary<string, object> { { "product", "ACCT" } };
        string ISageDriveInfo.Region => "us";
        string ISageDriveInfo.AuthorizationToken => null;
        IList<IDriveChildScope> ISageDriveInfo.Children => null;
        public IUserInfo User => this;
        public IAccountInfo Account => this;
        public IProductSubscriptionInfo ProductSubscription => this;
        public IList<IProductLicenseInfo> ProductLicenses => new List<IProductLicenseInfo> { new ProductLicenseInfo { Product = "ACCT", ProductLicenseType = "Subscription", Expires = DateTime.UtcNow.AddYears(1) } };
        public IBusinessInfo Business => this;
        public IProductInstanceInfo ProductInstance => this;
        string IServiceFabricInfo.Application => "Zenvato";
        string IServiceFabricInfo.Version => "33.0";
        string IServiceFabricInfo.Provider => "Desktop";
        string IServiceFabricInfo.LicenseData => null;
        Guid? IServiceFabricInfo.AuthOrganizationId => null;
        Guid? IServiceFabricInfo.AuthCompanyId => null;
        string IServiceFabricInfo.AuthCountryCode => "US";
        string IUserInfo.Email => Email;
        string IUserInfo.FirstName => "Olive";
        string IUserInfo.LastName => "Owner";
        string IUserInfo.Initials => "OO";
        string IUserInfo.Locale => "en-US";
        string IUserInfo.ExternalId => "u-1";
        string IUserInfo.ExternalSource => "desktop";
        Guid? IAccountInfo.Id => null;
        string IAccountInfo.ExternalId => "a-1";
        string IAccountInfo.ExternalSource => "desktop";
        string IProductSubscriptionInfo.ManagingAccountId => null;
        string IProductSubscriptionInfo.SubscriptionId => "sub-1";
        string IProductSubscriptionInfo.Origin => "desktop";
        public string BackOfficeId = Guid.NewGuid().ToString();
        string IProductSubscriptionInfo.BackOfficeId => BackOfficeId;
        string IProductSubscriptionInfo.BackOfficeSource => "BackOffice";
        Guid? IBusinessInfo.Id => null;
        public string Name { get; set; } = "Bellwether Supplies";
        string IBusinessInfo.ExternalId => "c-1";
        string IBusinessInfo.ExternalSource => "desktop";
        string IBusinessInfo.Telephone => "555-0100";
        string IBusinessInfo.Mobile => null;
        string IBusinessInfo.Website => null;
        string IBusinessInfo.RegisteredLocation => null;
        string IBusinessInfo.RegistrationNumber => null;
        string IBusinessInfo.TaxNumber => "12-3456789";
        string IBusinessInfo.RegisteredCountry => "US";
        string IBusinessInfo.AddressType => "main";
        string IBusinessInfo.Line1 => "1 Main St";
        string IBusinessInfo.Line2 => null;
        string IBusinessInfo.City => "Springfield";
        string IBusinessInfo.CountyStateProvince => "IL";
        string IBusinessInfo.PostalCode => "62701";
        string IBusinessInfo.Country => "US";
        Guid? IProductInstanceInfo.ProductId => null;
        Guid? IProductInstanceInfo.TenantId => null;
        string IProductInstanceInfo.ProductCode => "ACCT";
        string IProductInstanceInfo.PrimaryProductCode => "ACCT";
        IList<IProductLicenseInfo> IProductInstanceInfo.ProductLicenses => ProductLicenses;
    }

    public sealed class StandInFixture : IDisposable
    {
        public readonly ConnectedServicesStandIn Server;

        public StandInFixture()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Server = new ConnectedServicesStandIn(port);
            Server.Start();
        }

        public void Dispose() { Server.Dispose(); }
    }
}
