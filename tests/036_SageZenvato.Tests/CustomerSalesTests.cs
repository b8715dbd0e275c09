using System;
using System.IO;
using System.Linq;
using Npgsql;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataAccess;
using Xunit;

namespace CustomerSales
{
    // A company database of its own (050's schema script) for the customer and sales tests, handed to
    // the company context as the program does it.
    public sealed class SalesCompany
    {
        private const string Server = "127.0.0.1", Database = "zvbl_sales", User = "master", Password = "<database-password>";

        public SalesCompany()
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

    [CollectionDefinition("SalesCompany")]
    public sealed class SalesCompanyCollection : ICollectionFixture<SalesCompany>
    {
    }

    [Collection("SalesCompany")]
    public class CustomerSalesTests
    {
        private static Customer NewCustomer(string id)
        {
            var customer = new Customer();
            customer.ID = id;
            customer.Description = "Aldred Builders";
            customer.SalesTaxCode = "NC";
            customer.Save();
            return customer;
        }

        // Maintain a customer: add (with its bill-to address), validate, change, delete.
        [Fact]
        public void CustomerIsAddedChangedAndDeleted()
        {
            Customer added = NewCustomer("ALDRED");
            Assert.True(Customer.DoesCustomerExist("ALDRED"));

            var customer = new Customer();
            customer.Load("ALDRED");
            Assert.Equal("Aldred Builders", customer.Description);
            Assert.Equal("NC", customer.SalesTaxCode);
            Assert.Equal(added.RecordNumber, customer.BillToAddress.CustomerRecordNumber);

            customer.Description = "Aldred & Sons";
            customer.IsCOD = true;
            Assert.True(customer.Validate(new ValidationProblemList()));
            customer.Save();

            var changed = new Customer();
            changed.Load(added.Guid);
            Assert.Equal("Aldred & Sons", changed.Description);
            Assert.True(changed.IsCOD);

            changed.Delete();
            Assert.False(Customer.DoesCustomerExist("ALDRED"));
        }

        // A saved customer's ID is changed in its stored row (the row's change counter moves on, as the
        // caller's copy does); a new customer with forced ID generation gets the first unused number.
        [Fact]
        public void CustomerIDIsChangedOrGenerated()
        {
            Customer customer = NewCustomer("HOLLIS");
            customer.ChangeID("HOLLIS2", "New ID");
            customer.Revision.Increment();
            Assert.False(Customer.DoesCustomerExist("HOLLIS"));
            customer.Description = "Hollis Lumber";
            customer.Save();
            var renamed = new Customer();
            renamed.Load("HOLLIS2");
            Assert.Equal("Hollis Lumber", renamed.Description);

            var generated = new Customer();
            generated.ID = "TYPED";
            generated.ForceIdGeneration = true;
            generated.Description = "Walk-in";
            generated.Save();
            Assert.Equal("1", generated.ID);
            Assert.True(Customer.DoesCustomerExist("1"));
            Assert.False(Customer.DoesCustomerExist("TYPED"));
        }

        // The ID rule: an ID must be given (a customer without one is not valid), and may not hold a
        // character the lists search with.
        [Fact]
        public void CustomerIDMustBeGivenAndPlain()
        {
            var customer = new Customer();
            var problems = new ValidationProblemList();
            Assert.False(customer.Validate(problems));
            Assert.IsType<ValidationProblemInvalidID>(problems.Single());

            customer.ID = "AB*C";
            problems = new ValidationProblemList();
            Assert.False(customer.ValidateID(problems));
            Assert.IsType<ValidationProblemInvalidID>(problems.Single());
        }

        // A sales invoice with two lines, and a receipt paying it; the lines come back under their
        // headers; and the customer, having sales, can no longer be turned into a prospect.
        [Fact]
        public void SalesInvoiceWithLinesAndAReceiptAgainstIt()
        {
            Customer customer = NewCustomer("BAXTER");

            var invoice = new SalesInvoice();
            invoice.LedgerKey.RecordNumber = customer.RecordNumber;
            invoice.LedgerKey.Date = new DateTime(2026, 3, 2);
            invoice.Reference = "10311";
            invoice.MainAmount = 150m;
            for (int day = 1; day <= 2; day++)
            {
                var line = new SalesInvoiceDetail();
                line.RowDescription = "Framing, day " + day;
                line.Amount = -75m;
                invoice.SalesInvoiceDetails.Add(line);
            }
            invoice.Save();

            var savedInvoice = new SalesInvoice(invoice.Key);
            Assert.Equal("10311", savedInvoice.Reference);
            Assert.Equal(new[] { "Framing, day 1", "Framing, day 2" },
                savedInvoice.SalesInvoiceDetails.Cast<SalesInvoiceDetail>().OrderBy(l => l.RowNumber).Select(l => l.RowDescription));

            var receipt = new CashReceipt();
            receipt.LedgerKey.RecordNumber = customer.RecordNumber;
            receipt.LedgerKey.Date = new DateTime(2026, 3, 20);
            // The receipt takes the company's next receipt reference; the one after it is stored.
            var receiptPreferences = new CashReceiptSystemPreferences();
            receiptPreferences.NextReceiptReference = "CHK 2041";
            receiptPreferences.Save();
            receipt.Reference = CompanyContext.Instance.Services.ReferenceNumber.TakeNextReceiptReference();
            Assert.Equal("CHK 2042", new CashReceiptSystemPreferences().NextReceiptReference);
            receipt.PaymentMethod = "Check";
            receipt.MainAmount = 150m;
            var paid = new CashReceiptDetail();
            paid.LinkToAnotherTrx = invoice.PostOrder;
            paid.Amount = -150m;
            receipt.CashReceiptDetails.Add(paid);
            receipt.Save();

            var savedReceipt = new CashReceipt(receipt.Key);
            Assert.Equal("Check", savedReceipt.PaymentMethod);
            Assert.Equal("CHK 2041", savedReceipt.Reference);
            CashReceiptDetail savedLine = savedReceipt.CashReceiptDetails.Cast<CashReceiptDetail>().Single();
            Assert.Equal(invoice.PostOrder, savedLine.LinkToAnotherTrx);
            Assert.Equal("10311", savedLine.SalesInvoice.Reference);

            var again = new Customer();
            again.Load("BAXTER");
            again.IsProspect = true;
            var problems = new ValidationProblemList();
            Assert.False(again.Validate(problems));
            Assert.IsType<ValidationProblemInvalidProspect>(problems.Single());
        }

        // An invoice takes its customer's terms: the terms text, the due and discount dates
        // counted from the invoice date, and the discount on the amount.
        [Fact]
        public void InvoiceTakesTheCustomersTerms()
        {
            var customer = new Customer();
            customer.ID = "CARVER";
            customer.UseStandardTerms = false;
            customer.PaymentTerms = new PaymentTermsData(30, 10, 2m, 5000m, false, false, false, false, false);
            customer.Save();

            var invoice = new SalesInvoice();
            invoice.LedgerKey.RecordNumber = customer.RecordNumber;
            invoice.LedgerKey.Date = new DateTime(2026, 3, 2);
            invoice.UpdatePaymentTerms(true);
            invoice.UpdateDiscountAmount(150m);

            Assert.Equal("2.00% 10, Net 30 Days", invoice.TermsDescription);
            Assert.Equal(new DateTime(2026, 4, 1), invoice.DateDue);
            Assert.Equal(new DateTime(2026, 3, 12), invoice.Discountdate);
            Assert.Equal(3m, invoice.DiscountAmount);
        }
    }
}
