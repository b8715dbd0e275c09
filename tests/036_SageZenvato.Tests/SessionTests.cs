using System;
using System.IO;
using Npgsql;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Xunit;

namespace Sessions
{
    // The product's seats are rows of the global database (050's global.sql), counted while their
    // heartbeat is fresh: a seat another workstation holds uses up a one-user licence until it is given up.
    public class SessionTests
    {
        private const string Server = "127.0.0.1", Database = "zvbl_global", User = "master", Password = "<database-password>";

        [Fact]
        public void SeatHeldByAnotherWorkstationUsesUpTheLicenceUntilReleased()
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
                using (var cmd = new NpgsqlCommand(File.ReadAllText(Schema()), c))
                    cmd.ExecuteNonQuery();
            }
            CompanyContext.Instance.SetupConnectionStringInfo(Server, Database, User, Password, "GLOBAL");

            Assert.True(EnvironmentSession.IsAPISessionAvailableEnv(1, LicenseUseType.APIUse));
            // Taken as the product licence takes it: the seat, then its first heartbeat.
            EnvironmentSession seat = EnvironmentSession.GetEnvironmentSession("WS-OTHER", "anna", LicenseUseType.APIUse);
            seat.UpdateSession();
            Assert.False(EnvironmentSession.IsAPISessionAvailableEnv(1, LicenseUseType.APIUse));
            Assert.True(EnvironmentSession.IsAPISessionAvailableEnv(2, LicenseUseType.APIUse));
            Assert.True(EnvironmentSession.IsAPISessionAvailableEnv(1, LicenseUseType.Company));

            seat.Release();
            Assert.True(EnvironmentSession.IsAPISessionAvailableEnv(1, LicenseUseType.APIUse));
        }

        private static string Schema()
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
}
