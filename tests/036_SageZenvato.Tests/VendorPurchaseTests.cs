using System;
using System.IO;
using System.Linq;
using Npgsql;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Xunit;

namespace VendorPurchases
{
    // A company database of its own (050's schema script) for the vendor, item, purchase and payment
    // tests, handed to the company context as the program does it.
    public sealed class PurchasesCompany
    {
        private const string Server = "127.0.0.1", Database = "zvbl_purchases", User = "master", Password = "<database-password>";

        public PurchasesCompany()
        {
            string admin = string.Format("Host={0};Database=postgres;Username={1};Password={2}", Server, User, Password);
            using (var c = new NpgsqlConnection(admin))
            {
                c.Open();
                using (var cmd = new NpgsqlCommand("DROP DATABASE IF EXISTS " + Database + "; CREATE DATABASE " + Database, c))
                    cmd.ExecuteNonQuery();
            }
            NpgsqlConnection.ClearAllPools();
            using (var c = new NpgsqlConnection(admin.Replace("Database=postgres", "Database=" + Database)))
            {
                c.Open();
                using (var cmd = new NpgsqlCommand(File.ReadAllText(Script()) + global::Sage.Zenvato.BusinessLogic.Tests.TestCompanyPeriods.Sql, c))
                    cmd.ExecuteNonQuery();
            }
            CompanyContext.Instance.SetupConnectionStringInfo(Server, Database, User, Password, "DEFAULT");
        }

        private static string Script()
        {
            for (var d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
            {
                string path = Path.Combine(d.FullName, "050_SageZenvatoDataAccess", "schema", "company.sql");
                if (File.Exists(path))
                    return path;
            }
            throw new FileNotFoundException("company.sql");
        }
    }

    [CollectionDefinition("PurchasesCompany")]
    public sealed class PurchasesCompanyCollection : ICollectionFixture<PurchasesCompany>
    {
    }

    [Collection("PurchasesCompany")]
    public class VendorPurchaseTests
    {
        private static Vendor NewVendor(string id)
        {
            var vendor = new Vendor();
            vendor.ID = id;
            vendor.Description = "Brennan Timber";
            vendor.Save();
            return vendor;
        }

        private static int NewAccount(string id, AccountType type)
        {
            var account = new Account();
            account.ID = id;
            account.Description = "Account " + id;
            account.Type = type;
            account.Save();
            return account.GLAccountNumber;
        }

        private static ValidationProblemList Problems(InventoryItem item)
        {
            var problems = new ValidationProblemList();
            item.Validate(problems);
            return problems;
        }

        // Maintain a vendor: add, validate, change (the e-mail delivery flag among them), delete.
        [Fact]
        public void VendorIsAddedChangedAndDeleted()
        {
            Vendor added = NewVendor("BRENNAN");
            Assert.True(Vendor.DoesVendorExist("BRENNAN"));

            var vendor = new Vendor();
            vendor.Load("BRENNAN");
            Assert.Equal("Brennan Timber", vendor.Description);
            vendor.Description = "Brennan Timber & Millwork";
            vendor.FormDeliveryEmail = true;
            Assert.True(vendor.Validate(new ValidationProblemList()));
            vendor.Save();

            var changed = new Vendor();
            changed.Load(added.Guid);
            Assert.Equal("Brennan Timber & Millwork", changed.Description);
            Assert.True(changed.FormDeliveryEmail);
            Assert.False(changed.CCPurchaseRep);
            changed.Delete();
            Assert.False(Vendor.DoesVendorExist("BRENNAN"));
        }

        // The ID rule: a vendor without an ID is not valid.
        [Fact]
        public void VendorWithoutIdIsRejected()
        {
            var problems = new ValidationProblemList();
            Assert.False(new Vendor().Validate(problems));
            Assert.IsType<ValidationProblemInvalidID>(problems.Single());
        }

        // Maintain an inventory item: a stock item with its three accounts is added, validated,
        // changed and deleted.
        [Fact]
        public void InventoryItemIsAddedChangedAndDeleted()
        {
            var item = new InventoryItem();
            item.ID = "NAIL-3IN";
            item.Description = "Nails, 3 in.";
            item.Class = InventoryItemType.StockItem;
            item.SaleAcctRecordNumber = NewAccount("40000", AccountType.Income);
            item.InvAcctRecordNumber = NewAccount("12000", AccountType.Inventory);
            item.COGSAcctRecordNumber = NewAccount("50000", AccountType.CostOfSales);
            Assert.True(item.Validate(new ValidationProblemList()));
            item.Save();
            Assert.True(InventoryItem.DoesInventoryItemExist("NAIL-3IN"));

            var loaded = new InventoryItem();
            loaded.Load("NAIL-3IN");
            loaded.Description = "Nails, 3 in., box";
            loaded.Save();

            var changed = new InventoryItem();
            changed.Load(item.Guid);
            Assert.Equal("Nails, 3 in., box", changed.Description);
            changed.Delete();
            Assert.False(InventoryItem.DoesInventoryItemExist("NAIL-3IN"));
        }

        // The item rules, one bad case each: a sales account that does not exist; a stock item
        // without inventory and cost of goods sold accounts; a tax type past the sales types.
        [Fact]
        public void InventoryItemRulesRejectBadAccountsAndTaxType()
        {
            var service = new InventoryItem();
            service.ID = "HAUL";
            service.Class = InventoryItemType.Service;
            service.SaleAcctRecordNumber = 9999;
            Assert.Equal(ValidationProblemInventoryItem.InventoryItemValidationType.SalesAcct_InvalidAccount,
                Problems(service).Cast<ValidationProblemInventoryItem>().Single().ProblemType);

            var stock = new InventoryItem();
            stock.ID = "BOLT";
            stock.Class = InventoryItemType.StockItem;
            stock.SaleAcctRecordNumber = NewAccount("40100", AccountType.Income);
            Assert.Equal(new[] { ValidationProblemInventoryItem.InventoryItemValidationType.InventoryAcct_InvalidAccount,
                                 ValidationProblemInventoryItem.InventoryItemValidationType.COGS_InvalidAccount },
                Problems(stock).Cast<ValidationProblemInventoryItem>().Select(p => p.ProblemType).ToArray());

            service.SaleAcctRecordNumber = stock.SaleAcctRecordNumber;
            service.TaxFlag = 99;
            Assert.Equal(ValidationProblemInventoryItem.InventoryItemValidationType.InvalidSalesTaxType,
                Problems(service).Cast<ValidationProblemInventoryItem>().Single().ProblemType);
        }

        // A purchase invoice with two lines, and a payment against it; the lines come back under
        // their headers and the payment line leads to the invoice it pays.
        [Fact]
        public void PurchaseInvoiceWithLinesAndAPaymentAgainstIt()
        {
            Vendor vendor = NewVendor("HOLT");
            var invoice = new PurchaseInvoice();
            invoice.LedgerKey.RecordNumber = vendor.RecordNumber;
            invoice.LedgerKey.Date = new DateTime(2026, 3, 4);
            invoice.Reference = "B-7781";
            invoice.MainAmount = -240m;
            for (int lot = 1; lot <= 2; lot++)
            {
                var line = new PurchaseInvoiceDetail();
                line.RowDescription = "Lumber, lot " + lot;
                line.Amount = 120m;
                invoice.PurchaseInvoiceDetails.Add(line);
            }
            invoice.Save();

            var savedInvoice = new PurchaseInvoice(invoice.Key);
            Assert.Equal("B-7781", savedInvoice.Reference);
            Assert.Equal(new[] { "Lumber, lot 1", "Lumber, lot 2" },
                savedInvoice.PurchaseInvoiceDetails.Cast<PurchaseInvoiceDetail>().OrderBy(l => l.RowNumber).Select(l => l.RowDescription));

            var payment = new CashDisbursement();
            payment.LedgerKey.RecordNumber = vendor.RecordNumber;
            payment.LedgerKey.Date = new DateTime(2026, 3, 25);
            payment.Reference = "1042";
            payment.MainAmount = -240m;
            var paid = new CashDisbursementDetail();
            paid.LinkToAnotherTrx = invoice.PostOrder;
            paid.Amount = 240m;
            payment.CashDisbursementDetails.Add(paid);
            payment.Save();

            var savedPayment = new CashDisbursement(payment.Key);
            Assert.Equal("1042", savedPayment.Reference);
            CashDisbursementDetail savedLine = savedPayment.CashDisbursementDetails.Cast<CashDisbursementDetail>().Single();
            Assert.Equal(invoice.PostOrder, savedLine.LinkToAnotherTrx);
            Assert.Equal("B-7781", savedLine.PurchaseInvoice.Reference);
        }
    

        // The vendor search box: a name search matches the start of the name; a phone search looks in
        // either telephone number (the first column is the vendor ID).
        [Fact]
        public void VendorSearchFindsByNameAndEitherPhone()
        {
            var ashford = new Vendor { ID = "QS-ASHFORD", Description = "Quarry Stone Ashford", PhoneNumber = "770-555-0101" };
            ashford.Save();
            var briar = new Vendor { ID = "QS-BRIAR", Description = "Briar Quarry Stone", PhoneNumber2 = "770-555-0199" };
            briar.Save();

            Func<Sage.Zenvato.BusinessLogic.Query.VendorSearchType, string, string[]> search = (type, text) =>
                Sage.Zenvato.BusinessLogic.Query.VendorSearchFactory.CreateQueryManager(type, text).Execute()
                    .Tables[0].Rows.Cast<System.Data.DataRow>().Select(r => ((string)r[0]).Trim()).OrderBy(id => id).ToArray();

            Assert.Equal(new[] { "QS-ASHFORD" }, search(Sage.Zenvato.BusinessLogic.Query.VendorSearchType.VendorName, "quarry"));
            Assert.Equal(new[] { "QS-ASHFORD", "QS-BRIAR" }, search(Sage.Zenvato.BusinessLogic.Query.VendorSearchType.Phone, "770-555-01"));
            ashford.Delete();
            briar.Delete();
        }

        // The search box's vendor ID choice (AlphaKey) matches the start of the vendor ID, not the name.
        [Fact]
        public void VendorSearchByIdMatchesTheVendorId()
        {
            var cedar = new Vendor { ID = "CEDAR-01", Description = "Quarry Cedar Supply" };
            cedar.Save();
            var quarry = new Vendor { ID = "QS-CEDAR", Description = "Cedar Lane Quarry" };
            quarry.Save();

            var rows = Sage.Zenvato.BusinessLogic.Query.VendorSearchFactory.CreateQueryManager(Sage.Zenvato.BusinessLogic.Query.VendorSearchType.AlphaKey, "cedar").Execute()
                .Tables[0].Rows.Cast<System.Data.DataRow>().Select(r => ((string)r[0]).Trim()).ToArray();
            Assert.Equal(new[] { "CEDAR-01" }, rows);
            cedar.Delete();
            quarry.Delete();
        }
    }
}
