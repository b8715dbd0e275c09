using System;
using System.Collections.Generic;
using Privolia.AIDocCapture.Interfaces;
using Sage.Extraction.Api;
using Sage.Extraction.Client;
using Sage.Extraction.Model;
using Sage.Zenvato.AIDocCapture.VendorSync;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Xunit;

namespace Sage.Zenvato.AIDocCapture.Tests
{
    // Vendor sync: a vendor of the company goes up to the extraction service (stubs/ExtractionServer) as a
    // business of the company's customer, and the service's answer for it is read back as a success.
    [Collection("AIDocCompany")]
    public class VendorSyncTests : IDisposable
    {
        private const string BasePath = "http://127.0.0.1:18190/external/";
        private readonly ExtractionServer.Server _server = new ExtractionServer.Server(BasePath);

        public VendorSyncTests()
        {
            _server.Start();
            var host = new ProductFunctions();
            ProductFunctions.SetProductFunctions(host);
            host.PaymentCloudToken = "token-090";
            host.AIDocCustomerUniqueID = new ClientManagementApi(new Configuration { BasePath = BasePath, AccessToken = "token-090" })
                .CreateCompanyEndpointV2CompanyCreatePost(new CompanyCreateRequest(new CompanyEvent("Bellwether Garden Supply", Guid.NewGuid().ToString())))
                .CustomerUniqueId as string;
        }

        public void Dispose() => _server.Dispose();

        // The company schema (050's company.sql) lacks the aidocvendorsync table the sync record is kept in.
        [Fact]
        public void AVendorIsUploadedAndItsStatusKept()
        {
            var vendor = new Vendor { ID = "FOREST", Description = "Forest Timber Ltd.", VendorSince = new DateTime(2026, 3, 1) };
            vendor.Save();

            VendorSyncHelper.UploadVendor(vendor);

            Assert.Equal((short)AIDocVendorSyncUploadStatus.Success, VendorSyncHelper.GetAIDocVendorSync(vendor.Guid).LastUploadStatus);
            Assert.Contains(vendor.Guid.ToString(), _server.Companies[ProductFunctions.Instance.AIDocCustomerUniqueID].Businesses.Keys);
        }
    }
}
