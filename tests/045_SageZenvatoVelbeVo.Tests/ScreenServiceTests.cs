using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using System.Threading.Tasks;
using Npgsql;
using Sage.Zenvato.VelbeVo;
using Xunit;
using BLL = Sage.Zenvato.BusinessLogic;

/// <summary>
/// The screen automation service (045) as an outside program reaches it: through its host, by a
/// client of its contract.
/// </summary>
public class ScreenServiceTests : IDisposable
{
    private const string Server = "127.0.0.1", Database = "zv_045_screens", DbUser = "master", DbPassword = "<database-password>";

    public ScreenServiceTests()
    {
        // Started away from the test runner's synchronization context, as on a thread of its own.
        Task.Run(() => VelbeVoHost.Start()).Wait();
    }

    public void Dispose()
    {
        VelbeVoHost.Stop();
        BLL.CompanyContext.Instance.CloseCompany();
    }

    private static readonly Lazy<bool> s_database = new Lazy<bool>(MakeDatabase);

    private static Dictionary<string, string> Request(string commandMode, string entityType, Guid guid)
    {
        return new Dictionary<string, string> { { "CommandMode", commandMode }, { "EntityType", entityType }, { "EntityGuid", guid.ToString() } };
    }

    // A request before a company is open is answered with the company-not-open fault; once the
    // company is open, a customer it doesn't hold is answered with the record-not-found fault.
    [Fact]
    public void RequestsTheProgramCantServeAreAnsweredWithTheirFaults()
    {
        var factory = new ChannelFactory<IVelbeVo>(new BasicHttpBinding(), new EndpointAddress(VelbeVoHost.Address));
        IVelbeVo client = factory.CreateChannel();
        try
        {
            var closed = Assert.Throws<FaultException<CompanyNotOpenFault>>(() => client.OpenScreen(Request("ViewThis", "Customer", Guid.NewGuid())));
            Assert.Equal("Company not open", closed.Detail.Reason);

            OpenCompany();
            var missing = Assert.Throws<FaultException<RecordNotFoundFault>>(() => client.OpenScreen(Request("ViewThis", "Customer", Guid.NewGuid())));
            Assert.Equal("Customer", missing.Detail.RecordType);
        }
        finally
        {
            factory.Abort();
        }
    }

    private static void OpenCompany()
    {
        Assert.True(s_database.Value);
        BLL.CompanyContext.Instance.SetupConnectionStringInfo(Server, Database, DbUser, DbPassword, "DEFAULT");
        BLL.CompanyContext.Instance.SetCompanyDataPath(Path.GetTempPath());
        BLL.CompanyContext.Instance.OpenCompany();
    }

    private static bool MakeDatabase()
    {
        string admin = string.Format("Host={0};Database=postgres;Username={1};Password={2}", Server, DbUser, DbPassword);
        using (var c = new NpgsqlConnection(admin))
        using (var cmd = new NpgsqlCommand("DROP DATABASE IF EXISTS " + Database + "; CREATE DATABASE " + Database, c))
        {
            c.Open();
            cmd.ExecuteNonQuery();
        }
        NpgsqlConnection.ClearAllPools();
        using (var c = new NpgsqlConnection(admin.Replace("Database=postgres", "Database=" + Database)))
        {
            c.Open();
            foreach (string sql in new[] { File.ReadAllText(Script()),
                "INSERT INTO company (guid, companyname, dbnserver, dbn) VALUES ('\\x0145030405060708090a0b0c0d0e0f10', 'Screens Garden Supply', '127.0.0.1', '" + Database + "')",
                "INSERT INTO customers (customerid, customer_bill_name, guid) VALUES ('ARCHER', 'Archer Nursery', '\\x00000000000000000000000000000045')" })
                using (var cmd = new NpgsqlCommand(sql, c))
                    cmd.ExecuteNonQuery();
        }
        return true;
    }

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
