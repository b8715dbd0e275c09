using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using Sage.Framework.EFT;
using Sage.Framework.EFT.Client;
using Sage.Framework.EFT.Interfaces;
using Xunit;

namespace Sage.Framework.EFT.Tests
{
    // Card transactions through the EFT client as the program sends them: client, transaction
    // handler, EFT server, acquirer, and the payment-module and vault stand-ins.
    public class EFTClientTests : IDisposable
    {
        const string ExchangeKey = @"Software\Sage Payment Solutions\Application Deployment";

        public EFTClientTests()
        {
            // The exchange module counts as installed when its deployment path names a file.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ExchangeKey))
                key.SetValue("Path", typeof(clSedApi.ModuleClient).Assembly.Location);
            clSedApi.ModuleClient.ApproveRequests = false;
            clSedApi.ModuleClient.Requests.Clear();
        }

        public void Dispose()
        {
            Registry.LocalMachine.DeleteSubKeyTree(ExchangeKey, false);
        }

        static EFTClient Request(TransactionCodes code, AccountDataAcquisitionModes mode)
        {
            EFTClient client = new EFTClient();
            client.AcquirerValues["MerchantId"] = "417227771521";
            client.AcquirerValues["MerchantKey"] = "I5T2R2K6V1Q3";
            client.AcquirerValues["AccessPoint"] = 1;
            client.AcquirerValues["hMainWnd"] = 0;
            client.RequestValues[RequestValueKeys.TransactionCode] = code;
            client.RequestValues[RequestValueKeys.AccountDataAcquisitionMode] = mode;
            client.RequestValues[RequestValueKeys.AuthorizationAmount] = 25.00m;
            client.RequestValues[RequestValueKeys.ReceiptReference] = "INV-1001";
            client.RequestValues[RequestValueKeys.CardHolderName] = "Ann B. Lee";
            return client;
        }

        // Runs the request, answering each message box it raises (and closing any other window
        // of the given type with that answer); returns the box texts.
        static List<string> Execute(IEFTClientRequestResponse client, DialogResult answer = DialogResult.OK, Type window = null)
        {
            List<string> shown = new List<string>();
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().FullName.Contains("MessageBox")).ToList())
                    {
                        shown.Add(string.Join(" ", box.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                            .Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(box))));
                        box.DialogResult = answer;
                    }
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.GetType() == window && f.Visible).ToList())
                        form.DialogResult = answer;
                };
                timer.Start();
                client.Execute();
            }
            return shown;
        }

        static string VaultUrl()
        {
            XmlDocument config = new XmlDocument();
            config.Load(EFTClientFactory.ConfigurationLocation);
            return ((XmlElement)config.SelectSingleNode("//add[@key='wsVault.Url']")).GetAttribute("value");
        }

        [Fact]
        public void AuthorizationIsDeclinedByThePaymentModuleAndTheUserIsTold()
        {
            EFTClient client = Request(TransactionCodes.Authorization, AccountDataAcquisitionModes.MSR);

            List<string> boxes = Execute(client);

            Assert.Equal(ResultCodes.Error, client.ResponseValues["ResultCode"]);
            Assert.Equal("DECLINED", client.ResponseValues["Message"]);
            Assert.Contains("<TransactionType>12</TransactionType>", clSedApi.ModuleClient.Requests.Single());
            Assert.Contains(boxes, b => b.Contains("SEM status failure"));
        }

        [Fact]
        public void SaleApprovedWhereTheTestSetsItCarriesTheAuthorizationBack()
        {
            clSedApi.ModuleClient.ApproveRequests = true;
            EFTClient client = Request(TransactionCodes.Sale, AccountDataAcquisitionModes.MSRWithManualBackup);

            List<string> boxes = Execute(client);

            Assert.Empty(boxes);
            Assert.Equal(ResultCodes.Approved, client.ResponseValues["ResultCode"]);
            Assert.Equal(25.00m, client.ResponseValues["AuthorizationAmount"]);
            Assert.Equal(6, ((string)client.ResponseValues["AuthorizationCode"]).Length);
            string sent = clSedApi.ModuleClient.Requests.Single();
            Assert.Contains("<TransactionType>11</TransactionType><Reference1>INV-1001</Reference1><Amount>25.00</Amount>", sent);
            Assert.Contains("<FirstName>Ann</FirstName><MI>B</MI><LastName>Lee</LastName>", sent);

            // A void of that sale by its reference.
            EFTClient voidRequest = Request(TransactionCodes.Void, AccountDataAcquisitionModes.MSR);
            voidRequest.RequestValues[RequestValueKeys.PriorTransactionReference] = client.ResponseValues["Reference"];
            Execute(voidRequest);
            Assert.Equal(ResultCodes.Approved, voidRequest.ResponseValues["ResultCode"]);
            Assert.Contains("<VANReference>" + client.ResponseValues["Reference"] + "</VANReference>", clSedApi.ModuleClient.Requests.Last());
        }

        [Fact]
        public void UnderACommaDecimalLocaleTheAmountIsSentAndReadBackWithADot()
        {
            CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("de-DE");
            try
            {
                clSedApi.ModuleClient.ApproveRequests = true;
                EFTClient client = Request(TransactionCodes.Sale, AccountDataAcquisitionModes.MSRWithManualBackup);

                Execute(client);

                Assert.Equal(ResultCodes.Approved, client.ResponseValues["ResultCode"]);
                Assert.Contains("<Amount>25.00</Amount>", clSedApi.ModuleClient.Requests.Single());
                Assert.Equal(25.00m, client.ResponseValues["AuthorizationAmount"]);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
                CultureInfo.DefaultThreadCurrentCulture = null;
            }
        }

        [Fact]
        public void TheSameClientRunsASecondRequest()
        {
            EFTClient client = Request(TransactionCodes.Authorization, AccountDataAcquisitionModes.MSR);

            Execute(client);
            Execute(client);

            Assert.Equal(2, clSedApi.ModuleClient.Requests.Count);
            Assert.Equal("DECLINED", client.ResponseValues["Message"]);
        }

        [Fact]
        public void ACreditByReferenceNeedsNoAcquisitionMode()
        {
            EFTClient client = Request(TransactionCodes.Credit, AccountDataAcquisitionModes.MSR);
            client.RequestValues.Remove(RequestValueKeys.AccountDataAcquisitionMode);
            client.RequestValues[RequestValueKeys.PriorTransactionReference] = "ABC";

            Execute(client);

            Assert.Contains("<VANReference>ABC</VANReference>", clSedApi.ModuleClient.Requests.Single());
        }

        [Fact]
        public void CardIsStoredInTheVaultAndABadCheckDigitIsRefusedBeforeAnyCall()
        {
            using (VaultService.VaultServer vault = new VaultService.VaultServer(VaultUrl()))
            {
                EFTClient bad = Request(TransactionCodes.StoreAccountData, AccountDataAcquisitionModes.Manual);
                bad.RequestValues[RequestValueKeys.PrimaryAccountNumber] = "4111 1111 1111 1112";
                bad.RequestValues[RequestValueKeys.ExpirationDate] = new DateTime(2029, 2, 10);
                Execute(bad);
                Assert.Equal(ResultCodes.RequestValueError, bad.ResponseValues["ResultCode"]);
                Assert.Equal("Invalid credit card number", bad.ResponseValues["Message"]);
                Assert.Empty(vault.Records);

                EFTClient good = Request(TransactionCodes.StoreAccountData, AccountDataAcquisitionModes.Manual);
                good.RequestValues[RequestValueKeys.PrimaryAccountNumber] = "4111-1111-1111-1111";
                good.RequestValues[RequestValueKeys.ExpirationDate] = new DateTime(2029, 2, 10);
                Execute(good);
                Assert.Equal(ResultCodes.StoredIndicator, good.ResponseValues["ResultCode"]);
                Assert.Equal("Stored", good.ResponseValues["Message"]);
                Assert.Equal(new DateTime(2029, 2, 28), good.ResponseValues["ExpirationDate"]);
                string[] record = vault.Records[(string)good.ResponseValues["AccountDataReference"]];
                Assert.Equal(new[] { "417227771521", "4111111111111111", "0229" }, record);
                Assert.DoesNotContain("4111111111111111", (string)good.ResponseValues["MaskedPrimaryAccountNumber"]);

                // The day's EFT event log has the transaction with the card number masked.
                string log = File.ReadAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    "Sage", "EFT", DateTime.Now.ToString("yyyyMMdd") + " EFT.log"));
                Assert.Contains("PrimaryAccountNumber: XXXXXXXXXXXXXXX1111", log);
                Assert.DoesNotContain("4111-1111-1111-1111", log);
                Assert.DoesNotContain("4111111111111111", log);
            }
        }

        [Fact]
        public void ACardStoredInTheVaultOutlivesTheDisposedRequest()
        {
            using (VaultService.VaultServer vault = new VaultService.VaultServer(VaultUrl()))
            {
                string reference;
                using (Sage.Framework.EFT.Acquirer.VaultWebServiceRequest request = new Sage.Framework.EFT.Acquirer.VaultWebServiceRequest("417227771521", "I5T2R2K6V1Q3"))
                {
                    Assert.True(request.Create("4111111111111111", new DateTime(2029, 2, 10)));
                    reference = request.GuidAsString;
                }
                Assert.True(vault.Records.ContainsKey(reference));
            }
        }

        [Fact]
        public void ObsoleteOrRetiredCardProcessingIsRefusedWithoutACall()
        {
            foreach (string flag in new[] { RequestValueKeys.AuthorizationObsolete, RequestValueKeys.AuthorizationRetired })
            {
                EFTClient client = Request(TransactionCodes.Sale, AccountDataAcquisitionModes.MSR);
                client.RequestValues[flag] = true;
                List<string> boxes = Execute(client);
                Assert.Equal("Obsolete or retired", client.ResponseValues["Message"]);
                Assert.Contains(boxes, b => b.Contains("Cannot authorize transaction"));
            }
            Assert.Empty(clSedApi.ModuleClient.Requests);
        }

        [Fact]
        public void WithoutTheExchangeModuleTheUserIsOfferedTheInstallAndNothingIsSent()
        {
            Registry.LocalMachine.DeleteSubKeyTree(ExchangeKey, false);
            EFTClient client = Request(TransactionCodes.Sale, AccountDataAcquisitionModes.MSR);

            List<string> boxes = Execute(client, DialogResult.No);

            Assert.Equal(false, client.ResponseValues["IsSageExchangeInstalled"]);
            Assert.Equal(ResultCodes.Unknown, client.ResponseValues["ResultCode"]);
            Assert.Single(boxes);
            Assert.Empty(clSedApi.ModuleClient.Requests);
        }

        [Fact]
        public void MissingMerchantCredentialsStopTheAcquirerWithAHostConfigurationResult()
        {
            EFTClient client = Request(TransactionCodes.Void, AccountDataAcquisitionModes.CardPresent);
            client.AcquirerValues["MerchantKey"] = "";
            client.RequestValues[RequestValueKeys.PriorTransactionReference] = "ABC";

            Execute(client);

            Assert.Equal(ResultCodes.HostNoConfiguration, client.ResponseValues["ResultCode"]);
            Assert.Equal("Acquirer merchant key missing", client.ResponseValues["Message"]);
            Assert.Empty(clSedApi.ModuleClient.Requests);
        }

        [Fact]
        public void MerchantAccountSetUpCanceledByTheUserReportsCanceled()
        {
            EFTClient client = Request(TransactionCodes.AddMerchantAccount, AccountDataAcquisitionModes.Automatic);
            client.RequestValues[RequestValueKeys.CompanyName] = "Bellwether Garden Supply";

            Execute(client, DialogResult.Cancel, typeof(CreateMerchantAccountDialog2));

            Assert.Equal(ResultCodes.UserCanceled, client.ResponseValues["ResultCode"]);
            Assert.Equal("User canceled", client.ResponseValues["Message"]);
            Assert.Empty(clSedApi.ModuleClient.Requests);
        }
    }
}
