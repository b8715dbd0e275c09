using System;
using System.IO;
using Npgsql;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.CloudServices.PaymentCloud;
using Xunit;

namespace Sage.Zenvato.Banking.Tests
{
    // A company database of its own (050's schema script, twelve-month periods 2025-2027), opened in the business
    // layer as the program opens it.
    public sealed class BankingCompany
    {
        public const string Server = "127.0.0.1", Database = "zv_077_banking", DbUser = "master", DbPassword = "<database-password>";

        private const string Periods = "INSERT INTO general_gl (acctgmodule, guid, nummonthinyr, currentperiod, calendaryear, periods0frmdate, periods0todate, periods1frmdate, periods1todate, periods2frmdate, periods2todate, periods3frmdate, periods3todate, periods4frmdate, periods4todate, periods5frmdate, periods5todate, periods6frmdate, periods6todate, periods7frmdate, periods7todate, periods8frmdate, periods8todate, periods9frmdate, periods9todate, periods10frmdate, periods10todate, periods11frmdate, periods11todate, periods12frmdate, periods12todate, periods13frmdate, periods13todate, periods14frmdate, periods14todate, periods15frmdate, periods15todate, periods16frmdate, periods16todate, periods17frmdate, periods17todate, periods18frmdate, periods18todate, periods19frmdate, periods19todate, periods20frmdate, periods20todate, periods21frmdate, periods21todate, periods22frmdate, periods22todate, periods23frmdate, periods23todate, periods24frmdate, periods24todate, periods25frmdate, periods25todate, periods26frmdate, periods26todate, periods27frmdate, periods27todate, periods28frmdate, periods28todate, periods29frmdate, periods29todate, periods30frmdate, periods30todate, periods31frmdate, periods31todate, periods32frmdate, periods32todate, periods33frmdate, periods33todate, periods34frmdate, periods34todate, periods35frmdate, periods35todate, periods36frmdate, periods36todate, periods37frmdate, periods37todate, periods38frmdate, periods38todate, periods39frmdate, periods39todate, periods40frmdate, periods40todate, periods41frmdate, periods41todate) VALUES (4, '\\x5a454e5641544f50455249304453a001', 12, 26, 2026, '2025-01-01', '2025-01-31', '2025-02-01', '2025-02-28', '2025-03-01', '2025-03-31', '2025-04-01', '2025-04-30', '2025-05-01', '2025-05-31', '2025-06-01', '2025-06-30', '2025-07-01', '2025-07-31', '2025-08-01', '2025-08-31', '2025-09-01', '2025-09-30', '2025-10-01', '2025-10-31', '2025-11-01', '2025-11-30', '2025-12-01', '2025-12-31', '1900-01-01', '1900-01-01', '1900-01-01', '1900-01-01', '2026-01-01', '2026-01-31', '2026-02-01', '2026-02-28', '2026-03-01', '2026-03-31', '2026-04-01', '2026-04-30', '2026-05-01', '2026-05-31', '2026-06-01', '2026-06-30', '2026-07-01', '2026-07-31', '2026-08-01', '2026-08-31', '2026-09-01', '2026-09-30', '2026-10-01', '2026-10-31', '2026-11-01', '2026-11-30', '2026-12-01', '2026-12-31', '1900-01-01', '1900-01-01', '1900-01-01', '1900-01-01', '2027-01-01', '2027-01-31', '2027-02-01', '2027-02-28', '2027-03-01', '2027-03-31', '2027-04-01', '2027-04-30', '2027-05-01', '2027-05-31', '2027-06-01', '2027-06-30', '2027-07-01', '2027-07-31', '2027-08-01', '2027-08-31', '2027-09-01', '2027-09-30', '2027-10-01', '2027-10-31', '2027-11-01', '2027-11-30', '2027-12-01', '2027-12-31', '1900-01-01', '1900-01-01', '1900-01-01', '1900-01-01');";

        public BankingCompany()
        {
            string admin = string.Format("Host={0};Database=postgres;Username={1};Password={2}", Server, DbUser, DbPassword);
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
                using (var cmd = new NpgsqlCommand(File.ReadAllText(Script()) + Periods +
                    "INSERT INTO company (guid, companyname, dbnserver, dbn) VALUES ('\\x0770770770770770770770770770770a', 'Bellwether Garden Supply', '127.0.0.1', 'zv_077_banking');", c))
                    cmd.ExecuteNonQuery();
            }
            CompanyContext.Instance.SetupConnectionStringInfo(Server, Database, DbUser, DbPassword, "DEFAULT");
            CompanyContext.Instance.SetCompanyDataPath(Path.GetTempPath());
            if (!CompanyContext.Instance.CompanyIsOpen)
                CompanyContext.Instance.OpenCompany();
        }

        public static void Execute(string sql, params object[] values)
        {
            using (var c = new NpgsqlConnection(string.Format("Host={0};Database={1};Username={2};Password={3}", Server, Database, DbUser, DbPassword)))
            {
                c.Open();
                using (var cmd = new NpgsqlCommand(sql, c))
                {
                    for (int i = 0; i < values.Length; i++)
                        cmd.Parameters.AddWithValue("p" + i, values[i]);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        public static long Count(string sql)
        {
            using (var c = new NpgsqlConnection(string.Format("Host={0};Database={1};Username={2};Password={3}", Server, Database, DbUser, DbPassword)))
            {
                c.Open();
                using (var cmd = new NpgsqlCommand(sql, c))
                    return Convert.ToInt64(cmd.ExecuteScalar());
            }
        }

        public static string Text(string sql)
        {
            using (var c = new NpgsqlConnection(string.Format("Host={0};Database={1};Username={2};Password={3}", Server, Database, DbUser, DbPassword)))
            {
                c.Open();
                using (var cmd = new NpgsqlCommand(sql, c))
                    return Convert.ToString(cmd.ExecuteScalar());
            }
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

    [CollectionDefinition("BankingCompany")]
    public sealed class BankingCompanyCollection : ICollectionFixture<BankingCompany>
    {
    }

    // The pay-now request made from a sales invoice (the first step of a pay-now link): what the payments service
    // is asked to collect, from whom; a customer without a primary contact is refused.
    [Collection("BankingCompany")]
    public class PayNowRequestTests
    {
        internal static SalesInvoice NewInvoice(string customerId, decimal amount)
        {
            var customer = new Customer();
            customer.ID = customerId;
            customer.Description = "Aldred Builders";
            customer.Save();

            var invoice = new SalesInvoice();
            invoice.LedgerKey.RecordNumber = customer.RecordNumber;
            invoice.LedgerKey.Date = new DateTime(2026, 3, 2);
            invoice.Reference = "INV-" + customerId;
            invoice.MainAmount = amount;
            var line = new SalesInvoiceDetail();
            line.RowDescription = "Framing";
            line.Amount = -amount;
            invoice.SalesInvoiceDetails.Add(line);
            invoice.Save();
            return invoice;
        }

        [Fact]
        public void RequestsTheInvoiceAmountFromThePrimaryContact()
        {
            SalesInvoice invoice = NewInvoice("ALDRED", 1234.56m);
            BankingCompany.Execute("INSERT INTO contacts (guid, firstname, lastname, email, customerrecord, isprimarycontact) VALUES (@p0, 'Ann', 'Aldred', 'ann@aldred.example', @p1, 1)",
                Guid.NewGuid().ToByteArray(), invoice.LedgerKey.RecordNumber);

            PayInvoiceRequest request = PayInvoiceRequest.Load(invoice.JournalGUID);

            Assert.Equal(invoice.JournalGUID.ToString(), request.endToEndIdentifier);
            Assert.Equal(123456, request.instructedAmount.amount);
            Assert.Equal("USD", request.instructedAmount.currency);
            Assert.Equal("ann@aldred.example", request.debtorAccount.emailAddress);
            Assert.Equal("INV-ALDRED", request.remittanceInformation.reference);
            Assert.Equal("Bellwether Garden Supply", request.creditorAccount.name);
        }

        [Fact]
        public void ACustomerWithoutAPrimaryContactIsRefused()
        {
            SalesInvoice invoice = NewInvoice("NOCONTACT", 80m);

            Assert.Throws<ValidationException>(() => PayInvoiceRequest.Load(invoice.JournalGUID));
        }
    }
}
