using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.EFT;
using Xunit;

namespace Sage.Zenvato.EFT.Tests
{
    // Card requests through 098 as the program sends them: each inside the host's critical process
    // (its stand-in), to the EFT engine (068) that 098 loads by file name.
    public class EFTTests
    {
        const string ExchangeKey = @"Software\Sage Payment Solutions\Application Deployment";
        const string MerchantId = "417227771521", MerchantKey = "I5T2R2K6V1Q3";

        // Runs the call, answering each message box it raises; returns the box texts.
        static List<string> AnsweringBoxes(Action call)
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
                        box.DialogResult = DialogResult.OK;
                    }
                };
                timer.Start();
                call();
            }
            return shown;
        }

        [Fact]
        public void StoredCardDeleteCarriesTheHostsRetiredSwitchToTheEngine()
        {
            // The exchange module counts as installed when its deployment path names a file.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ExchangeKey))
                key.SetValue("Path", typeof(clSedApi.ModuleClient).Assembly.Location);
            string log = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "Sage", "EFT", DateTime.Now.ToString("yyyyMMdd") + " EFT.log");
            long logStart = File.Exists(log) ? new FileInfo(log).Length : 0;

            // The host reports card processing retired ("Credit Cards").
            Environment.SetEnvironmentVariable("ZENVATO_RETIRED_FEATURES", "Credit Cards");
            try
            {
                bool deleted = true;
                AnsweringBoxes(() => deleted = new StoredAccountData().Delete(MerchantId, MerchantKey, Guid.NewGuid().ToString("N")));
                Assert.False(deleted);
            }
            finally
            {
                Environment.SetEnvironmentVariable("ZENVATO_RETIRED_FEATURES", null);
                Registry.LocalMachine.DeleteSubKeyTree(ExchangeKey, false);
            }

            // The engine's request log shows the switch in the request it received.
            using (var reader = new StreamReader(new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                reader.BaseStream.Seek(logStart, SeekOrigin.Begin);
                string sent = reader.ReadToEnd();
                Assert.Contains("TransactionCode: DeleteAccountData", sent);
                Assert.Contains("AuthorizationRetired: True", sent);
            }
            // The request ran inside the host's critical process, which it has left.
            Assert.False(Sage.Zenvato.InterOp.Managed.PAWCriticalProcess.DoIsCriticalProcessRunning());
        }

        // A card stored for the merchant in the vault (its stand-in at the EFT configuration's wsVault.Url)
        // comes back with its record id, expiry and masked number, and is deleted by that id.
        [Fact]
        public void StoredCardComesBackWithItsRecordIdAndIsDeletedByIt()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ExchangeKey))
                key.SetValue("Path", typeof(clSedApi.ModuleClient).Assembly.Location);
            var config = new System.Xml.XmlDocument();
            config.Load(Sage.Framework.EFT.EFTClientFactory.ConfigurationLocation);
            try
            {
                using (var vault = new VaultService.VaultServer(config.SelectSingleNode("//add[@key='wsVault.Url']/@value").Value))
                {
                    var card = new StoredAccountData();
                    var stored = StoredAccountData.SADResultCodes.Declined;
                    Assert.Empty(AnsweringBoxes(() => stored = card.CreateRecordForMerchant(MerchantId, MerchantKey, "4111111111111111", new DateTime(2029, 2, 10))));
                    Assert.Equal(StoredAccountData.SADResultCodes.AccountDataSaved, stored);
                    Assert.Equal("4111111111111111", vault.Records[card.RecordId][1]);
                    Assert.Equal(new DateTime(2029, 2, 28), card.ExpirationDate);
                    Assert.Equal("XXXXXXXXXXXX1111", card.MaskedPAN);

                    bool deleted = false;
                    Assert.Empty(AnsweringBoxes(() => deleted = new StoredAccountData().Delete(MerchantId, MerchantKey, card.RecordId)));
                    Assert.True(deleted);
                    Assert.Empty(vault.Records);
                }
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(ExchangeKey, false);
            }
        }

        // A manual charge for an invoice, approved where the test sets it, and a credit the module
        // declines for the full refundable amount, which the program voids at once.
        [Fact]
        public void InvoiceChargeIsApprovedAndAFullCreditDeclinedIsVoided()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ExchangeKey))
                key.SetValue("Path", typeof(clSedApi.ModuleClient).Assembly.Location);
            clSedApi.ModuleClient.Requests.Clear();
            try
            {
                clSedApi.ModuleClient.ApproveRequests = true;
                var sale = new EFTCreditCardInfo { MerchantId = MerchantId, MerchantKey = MerchantKey, Amount = 42.50m,
                    ReceiptReference = "INV-2001", Name = "Ann B. Lee", PAN = "4111111111111111", ExpirationDate = DateTime.Today.AddYears(2) };
                AnsweringBoxes(() => new EFTTransaction(CreditCardAccessPoint.Receipt, 0).DoManual(sale));
                Assert.True(sale.Approved);
                Assert.Equal(42.50m, sale.Amount);
                Assert.Equal("INV-2001", sale.ReceiptReference);
                Assert.Equal(6, sale.AuthorizationCode.Length);
                Assert.Contains("<Reference1>INV-2001</Reference1><Amount>42.50</Amount>", clSedApi.ModuleClient.Requests.Last());

                clSedApi.ModuleClient.ApproveRequests = false;
                var credit = new EFTCreditCardInfo { MerchantId = MerchantId, MerchantKey = MerchantKey, Amount = -42.50m,
                    MaxCreditAmount = -42.50m, VANReference = sale.VANReference, ReceiptReference = "INV-2001" };
                AnsweringBoxes(() => new EFTTransaction(CreditCardAccessPoint.Receipt, 0).DoManual(credit));
                Assert.False(credit.Approved);
                Assert.Equal(3, clSedApi.ModuleClient.Requests.Count);
                Assert.Contains("<VANReference>" + sale.VANReference + "</VANReference>", clSedApi.ModuleClient.Requests.Last());
            }
            finally
            {
                clSedApi.ModuleClient.ApproveRequests = false;
                Registry.LocalMachine.DeleteSubKeyTree(ExchangeKey, false);
            }
        }

        // With AVS verification switched off in the preferences, a refund against a charge is
        // still sent to the module and approved.
        [Fact]
        public void RefundIsSentWhenAvsVerificationIsSwitchedOff()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ExchangeKey))
                key.SetValue("Path", typeof(clSedApi.ModuleClient).Assembly.Location);
            using (MachineUserPreferences mup = new MachineUserPreferences(PreferenceGroup.Cache, RegistryOpenMode.Write))
                mup.SetValue(Preference.AVSVerificationDisabled, true);
            clSedApi.ModuleClient.Requests.Clear();
            try
            {
                clSedApi.ModuleClient.ApproveRequests = true;
                var sale = new EFTCreditCardInfo { MerchantId = MerchantId, MerchantKey = MerchantKey, Amount = 42.50m,
                    ReceiptReference = "INV-2002", Name = "Ann B. Lee", PAN = "4111111111111111", ExpirationDate = DateTime.Today.AddYears(2) };
                AnsweringBoxes(() => new EFTTransaction(CreditCardAccessPoint.Receipt, 0).DoManual(sale));
                Assert.True(sale.Approved);

                var credit = new EFTCreditCardInfo { MerchantId = MerchantId, MerchantKey = MerchantKey, Amount = -10.00m,
                    MaxCreditAmount = -42.50m, VANReference = sale.VANReference, ReceiptReference = "INV-2002" };
                AnsweringBoxes(() => new EFTTransaction(CreditCardAccessPoint.Receipt, 0).DoManual(credit));
                Assert.True(credit.Approved);
                Assert.Equal(2, clSedApi.ModuleClient.Requests.Count);
                Assert.Contains("<VANReference>" + sale.VANReference + "</VANReference>", clSedApi.ModuleClient.Requests.Last());
            }
            finally
            {
                clSedApi.ModuleClient.ApproveRequests = false;
                using (MachineUserPreferences mup = new MachineUserPreferences(PreferenceGroup.Cache, RegistryOpenMode.Write))
                    mup.SetValue(Preference.AVSVerificationDisabled, false);
                Registry.LocalMachine.DeleteSubKeyTree(ExchangeKey, false);
            }
        }
    }
}
