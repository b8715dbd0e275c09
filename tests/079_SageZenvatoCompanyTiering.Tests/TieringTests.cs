using System;
using System.Collections;
using System.IO;
using System.Linq;
using Npgsql;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.Zenvato.CompanyTiering.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Xunit;
using BLL = Sage.Zenvato.BusinessLogic;

namespace Tiering
{
    // The installation's global database, made once from 050's global.sql.
    public sealed class GlobalDatabase
    {
        private const string Server = "127.0.0.1", Database = "zv_079_global", DbUser = "master", DbPassword = "<database-password>";

        public GlobalDatabase()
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
            }
            BLL.CompanyContext.Initialize();
            DbManager.Instance.CacheConnectionParameterSet("GLOBAL", new ConnectionParameters(Server, Database, DbUser, DbPassword));
        }

        private static string Script()
        {
            for (var d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
            {
                string path = Path.Combine(d.FullName, "050_SageZenvatoDataAccess", "schema", "global.sql");
                if (File.Exists(path))
                    return path;
            }
            throw new FileNotFoundException("global.sql");
        }
    }

    [CollectionDefinition("Global")]
    public sealed class GlobalCollection : ICollectionFixture<GlobalDatabase>
    {
    }

    // The metering store over the installation's settings: one row per company in category CTC,
    // and the plan.
    [Collection("Global")]
    public class MeteredCompanyStoreTests
    {

        private static MeteredCompany Company(string name, AccessLevel status)
        {
            return new MeteredCompany { ID = Guid.NewGuid(), Name = name, Path = @"C:\Data\" + name, LastAccess = new DateTime(2026, 12, 1), Status = status };
        }

        // Saved companies are read back by ID and listed by status; a changed status is stored on the
        // company's row; deleting all leaves only the companies saved after.
        [Fact]
        public void CompaniesAreStoredListedByStatusAndDeleted()
        {
            var store = new MeteredCompanyEnvSetFile();
            MeteredCompany garden = Company("Garden", AccessLevel.Full), bakery = Company("Bakery", AccessLevel.Read);
            Assert.True(store.Save(garden));
            Assert.True(store.Save(bakery));

            MeteredCompany read = store.Load(bakery.ID);
            Assert.Equal("Bakery", read.Name);
            Assert.Equal(@"C:\Data\Bakery", read.Path);
            Assert.Equal(AccessLevel.Read, read.Status);

            read.Status = AccessLevel.Full;
            Assert.True(store.Save(read));
            Assert.Equal(AccessLevel.Full, store.Load(bakery.ID).Status);
            Assert.Equal(2, store.LoadAll(false, AccessLevel.Full).Count);
            Assert.Empty(store.LoadAll(false, AccessLevel.Read));

            Assert.True(store.DeleteAll());
            Assert.Null(store.Load(garden.ID));
            MeteredCompany florist = Company("Florist", AccessLevel.Full);
            Assert.True(store.Save(florist));
            Assert.Equal(florist.ID, store.LoadAll().Cast<MeteredCompany>().Single().ID);
        }

        // The subscription plan is kept beside the companies and read back whole.
        [Fact]
        public void PlanIsSavedAndLoaded()
        {
            var store = new MeteredCompanyEnvSetFile();
            Assert.Null(store.LoadPlan());
            Assert.True(store.SavePlan(new TieringPlan { StartDate = new DateTime(2026, 1, 1), EndDate = new DateTime(2026, 12, 31), Limit = 3 }));
            TieringPlan plan = store.LoadPlan();
            Assert.Equal(3, plan.Limit);
            Assert.Equal(new DateTime(2026, 12, 31), plan.EndDate);
        }
    }
}
