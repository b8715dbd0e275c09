using System;
using System.IO;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using Npgsql;
using Sage.Zenvato.Common;
using Xunit;

// The service as the service host runs it (OnStart, OnStop), against a global database made from 050's
// schema script on the PostgreSQL server .ci/run starts (master/<database-password>).
public class PostingServiceTests
{
    private const string Admin = "Host=127.0.0.1;Username=master;Password=<database-password>;Database=";
    private const string Global = "zvsp_global";

    private static string Script()
    {
        for (DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
        {
            string path = Path.Combine(d.FullName, "050_SageZenvatoDataAccess", "schema", "global.sql");
            if (File.Exists(path))
                return path;
        }
        throw new FileNotFoundException("global.sql");
    }

    private static object Sql(string database, string sql, params object[] args)
    {
        using (NpgsqlConnection c = new NpgsqlConnection(Admin + database))
        {
            c.Open();
            using (NpgsqlCommand cmd = new NpgsqlCommand(sql, c))
            {
                for (int i = 0; i < args.Length; i++)
                    cmd.Parameters.AddWithValue("p" + i, args[i]);
                return cmd.ExecuteScalar();
            }
        }
    }

    private static void Run(ServiceBase service, string method, params object[] args)
    {
        typeof(ServiceBase).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(service, args);
    }

    // Started, the service takes the queued company from the global database, posts its queued journals
    // through the engine, takes it off the queue (no insert time left) and keeps the count posted; stopped, it ends.
    // On the way it drops a queued company whose folder is gone and answers another company's stop request.
    // (One start per process: the dispatcher is the process's single instance.)
    [Fact]
    public void StartPostsTheQueuedCompanyAndStops()
    {
        Sql("postgres", "DROP DATABASE IF EXISTS " + Global + "; CREATE DATABASE " + Global);
        NpgsqlConnection.ClearAllPools();
        Sql(Global, File.ReadAllText(Script()));
        // The company folder; a path with a drive is taken as local, not looked up among the shares.
        DirectoryInfo company = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "zvsp", "C:", "Bellwether"));
        string path = company.FullName;
        uint now = TimeUtility.DateTime2time32_t(DateTime.UtcNow);
        Sql(Global, "INSERT INTO smartpostingstatus (foldercreationtime, companyid, companypath, status, lastscantime, inserttime, counttopost) " +
                    "VALUES (@p0::bigint::oid, @p1, @p2, 'A', 5, @p3::bigint::oid, 7)",
            (long)TimeUtility.DateTime2time32_t(company.CreationTimeUtc), Guid.NewGuid().ToByteArray(), path, (long)now);

        Sql(Global, "INSERT INTO smartpostingstatus (companypath, status, inserttime) VALUES ('/tmp/zvsp/C:/Gone', 'A', 1)");
        Sql(Global, "INSERT INTO smartpostingstatus (companypath, status, inserttime) VALUES ('/tmp/zvsp/C:/Other', 'RS', 1)");

        ServiceBase service = new Sage.Zenvato.SmartPostingService.SmartPostingService();
        Run(service, "OnStart", new object[] { new string[0] });
        object inserted = 0;
        for (int i = 0; i < 100 && inserted != null && !(inserted is DBNull); i++)
        {
            Thread.Sleep(200);
            inserted = Sql(Global, "SELECT inserttime FROM smartpostingstatus WHERE companypath = @p0", path);
        }
        Run(service, "OnStop");

        Assert.IsType<DBNull>(inserted);
        Assert.Equal(7L, Convert.ToInt64(Sql(Global, "SELECT countposted FROM smartpostingstatus WHERE companypath = @p0", path)));
        Assert.Equal(0L, Sql(Global, "SELECT count(*) FROM smartpostingstatus WHERE companypath LIKE '%Gone'"));
        Assert.Equal("S", Sql(Global, "SELECT status FROM smartpostingstatus WHERE companypath LIKE '%Other'"));
    }
}
