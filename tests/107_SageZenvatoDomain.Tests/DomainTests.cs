using System;
using System.IO;
using System.Linq;
using Npgsql;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.Zenvato.Domain;
using Sage.Zenvato.Domain.Entities;
using Xunit;
using BLL = Sage.Zenvato.BusinessLogic;

namespace Domain
{
    // A company database of its own (050's schema script), opened in the business layer as the
    // program opens it; the domain contexts then open over it.
    public sealed class DomainCompany
    {
        public const string Server = "127.0.0.1", Database = "zv_107_domain", DbUser = "master", DbPassword = "<database-password>";

        public DomainCompany()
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
                using (var cmd = new NpgsqlCommand(File.ReadAllText(Script()), c))
                    cmd.ExecuteNonQuery();
                using (var cmd = new NpgsqlCommand(Rows, c))
                    cmd.ExecuteNonQuery();
                using (var cmd = new NpgsqlCommand(BLL.Tests.TestCompanyPeriods.Sql, c))
                    cmd.ExecuteNonQuery();
            }
            BLL.CompanyContext.Instance.SetupConnectionStringInfo(Server, Database, DbUser, DbPassword, "DEFAULT");
            BLL.CompanyContext.Instance.SetCompanyDataPath(Path.GetTempPath());
            if (!BLL.CompanyContext.Instance.CompanyIsOpen)
                BLL.CompanyContext.Instance.OpenCompany();
            Context = new CompanyContextInternal(new GlobalContextInternal());
        }

        public CompanyContext Context { get; private set; }

        private const string Rows =
            "INSERT INTO company (guid, companyname, dbnserver, dbn) VALUES ('\\x1102030405060708090a0b0c0d0e0f10', 'Domain Garden Supply', '127.0.0.1', 'zv_107_domain')";

        internal static string Script()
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

    [CollectionDefinition("DomainCompany")]
    public sealed class DomainCompanyCollection : ICollectionFixture<DomainCompany>
    {
    }

    [Collection("DomainCompany")]
    public partial class DomainTests
    {
        private readonly CompanyContext m_context;

        public DomainTests(DomainCompany company)
        {
            m_context = company.Context;
        }

        // A customer is created, listed with a filter, changed, validated and deleted through the
        // internal context's factory.
        [Fact]
        public void CustomerIsMaintainedThroughTheFactory()
        {
            Customer customer = m_context.Factories.CustomerFactory.Create();
            customer.ID = "ALDRED";
            customer.Name = "Aldred Builders";
            customer.Save();
            Customer other = m_context.Factories.CustomerFactory.Create();
            other.ID = "BROWN";
            other.Name = "Brown Homes";
            other.Save();

            var list = m_context.Factories.CustomerFactory.List();
            var modifiers = new LoadModifiers();
            modifiers.Filters = FilterExpression.Equal(FilterExpression.Property("Customer.ID"), FilterExpression.Constant("ALDRED"));
            list.Load(modifiers);
            Assert.Single(list);
            Assert.Equal("Aldred Builders", list[0].Name);

            Customer loaded = m_context.Factories.CustomerFactory.Load(customer.Key);
            loaded.Name = "Aldred & Sons";
            Assert.True(loaded.Validate());
            loaded.Save();
            Assert.Equal("Aldred & Sons", m_context.Factories.CustomerFactory.Load(customer.Key).Name);

            loaded.Delete();
            Customer gone;
            Assert.False(m_context.Factories.CustomerFactory.TryLoad(customer.Key, out gone));
        }

        // A stock item is created with two price levels, listed (the stock-item list filters on the
        // item kind), priced for a customer on the second level, changed and deleted.
        [Fact]
        public void ItemIsPricedAtTheCustomersLevel()
        {
            StockItem item = m_context.Factories.StockItemFactory.Create();
            item.ID = "WIDGET";
            item.Description = "Garden widget";
            item.SalesAccountReference = NewAccount("40000", Sage.Zenvato.DataTypes.AccountType.Income);
            item.InventoryAccountReference = NewAccount("12000", Sage.Zenvato.DataTypes.AccountType.Inventory);
            item.COGSAccountReference = NewAccount("50000", Sage.Zenvato.DataTypes.AccountType.CostSales);
            item.PriceLevels[0].UnitPrice = 10m;
            item.PriceLevels[1].UnitPrice = 9m;
            item.Save();
            Customer customer = m_context.Factories.CustomerFactory.Create();
            customer.ID = "CARTER";
            customer.Name = "Carter Landscaping";
            customer.PriceLevel = 1;
            customer.Save();

            var items = m_context.Factories.StockItemFactory.List();
            items.Load();
            Assert.Equal("WIDGET", items.Single().ID);
            Assert.Equal(9m, m_context.Services.Pricing.CalculateUnitPrice(customer, items.Single(), 1));

            item.Description = "Garden widget, large";
            item.Save();
            Assert.Equal("Garden widget, large", m_context.Factories.StockItemFactory.Load(item.Key).Description);
            item.Delete();
            StockItem gone;
            Assert.False(m_context.Factories.StockItemFactory.TryLoad(item.Key, out gone));
        }

        // Each receipt reference taken is the one after the last.
        [Fact]
        public void ReceiptReferencesFollowEachOther()
        {
            string first = m_context.Services.ReferenceNumber.TakeNextReceiptReference();
            string second = m_context.Services.ReferenceNumber.TakeNextReceiptReference();
            Assert.Equal(int.Parse(first) + 1, int.Parse(second));
        }

        // The business layer refuses a stock item without its accounts; the caller gets the domain's
        // own validation exception, with the business problems translated.
        [Fact]
        public void BusinessValidationFailureIsTranslated()
        {
            StockItem item = m_context.Factories.StockItemFactory.Create();
            item.ID = "NOACCTS";
            var ex = Assert.Throws<Sage.Zenvato.Domain.Exceptions.ValidationException>(() => item.Save());
            Assert.Equal(3, ex.ProblemList.Count);
            Assert.Contains("Sales Account", ex.Message);
        }

        private EntityReference<Account> NewAccount(string id, Sage.Zenvato.DataTypes.AccountType type)
        {
            Account account = m_context.Factories.AccountFactory.Create();
            account.ID = id;
            account.Description = type.ToString();
            account.Classification = type;
            account.Save();
            return account.Key;
        }

        // The companies of the database server are listed from the engine's database directory:
        // the test company, whose folder holds the company files.
        [Fact]
        public void CompaniesOfTheServerAreListed()
        {
            string folder = Path.Combine(Path.GetTempPath(), "zv_107_companies", "domain");
            Directory.CreateDirectory(folder);
            foreach (string file in new[] { "COMPANY.DAT", "CHART.DAT", "VERSION.TXT", "ATTRIB.DDF" })
                File.WriteAllText(Path.Combine(folder, file), string.Empty);
            string directory = Path.Combine(Path.GetTempPath(), "zv_107_companies", "dbnames.cfg");
            File.WriteAllText(directory, DomainCompany.Database + "\t" + folder + "\t" + folder + "\n");
            Environment.SetEnvironmentVariable("PSQL_DBNAMES", directory);

            var company = CompanyDirectory.Instance.GetCompanyList(DomainCompany.Server).Single();
            Assert.Equal(DomainCompany.Database, company.DbName);
            Assert.Equal(folder.ToLower(), company.Path);
        }

        // The product is not activated (the native host answers so): the company's entitlements are
        // refused with the domain's own exception.
        [Fact]
        public void UnregisteredProductIsRefused()
        {
            Assert.Throws<Sage.Zenvato.Domain.Exceptions.ProductNotRegisteredException>(() => m_context.Services.Entitlement.Refresh());
        }

        // API seats of the environment: with one seat allowed, a live seat of another workstation
        // leaves none; a second allowed seat is free.
        [Fact]
        public void ApiSeatBeyondTheAllowedCountIsRefused()
        {
            const string global = "zv_107_global";
            string admin = string.Format("Host={0};Database=postgres;Username={1};Password={2}", DomainCompany.Server, DomainCompany.DbUser, DomainCompany.DbPassword);
            using (var c = new NpgsqlConnection(admin))
            {
                c.Open();
                using (var cmd = new NpgsqlCommand("DROP DATABASE IF EXISTS " + global + "; CREATE DATABASE " + global, c))
                    cmd.ExecuteNonQuery();
            }
            int productType = (int)Sage.Zenvato.Common.FlavorManager.GetProductType();
            using (var c = new NpgsqlConnection(admin.Replace("Database=postgres", "Database=" + global)))
            {
                c.Open();
                string script = File.ReadAllText(Path.Combine(Path.GetDirectoryName(DomainCompany.Script()), "global.sql"));
                using (var cmd = new NpgsqlCommand(script, c))
                    cmd.ExecuteNonQuery();
                using (var cmd = new NpgsqlCommand("INSERT INTO environmentsession (username, workstation, usetype, producttypecode, timestamp) " +
                    "VALUES ('OTHER', 'OTHERPC', 1, " + productType + ", now())", c))
                    cmd.ExecuteNonQuery();
            }
            Sage.DALRONO.RALNONO.Framework.DataAccess.DbManager.Instance.CacheConnectionParameterSet("GLOBAL",
                new Sage.DALRONO.RALNONO.Framework.DataAccess.ConnectionParameters(DomainCompany.Server, global, DomainCompany.DbUser, DomainCompany.DbPassword));

            Assert.False(ProductLicense.IsAPISessionAvailableEnv(1, Sage.Zenvato.DataTypes.LicenseUseType.APIUser));
            Assert.True(ProductLicense.IsAPISessionAvailableEnv(2, Sage.Zenvato.DataTypes.LicenseUseType.APIUser));
        }
    }
}
