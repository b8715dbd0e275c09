using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;
using Npgsql;
using PAWLegacy;
using Sage.Zenvato.UI.ListView;
using Sage.Zenvato.VelbeVo;
using Xunit;

/// <summary>
/// The screen automation service (045) in the running program, as an outside program uses it: the
/// program (111's start) runs on a PostgreSQL test company, its main window starts the service, a
/// client of the contract asks to view a customer, and the program's customer window opens on it;
/// asked to view all customers, the program's list window opens on its thread with the customers.
/// </summary>
public class ProgramScreenTests
{
    private const string Server = "127.0.0.1", Database = "zv_045_program", DbUser = "master", DbPassword = "<database-password>";

    [Fact]
    public void CustomerRequestsOpenTheCustomerWindowAndTheCustomerList()
    {
        MakeCompany();
        var started = new ManualResetEventSlim();
        EventHandler onStarted = (s, e) => started.Set();
        WelvivioApp.Started += onStarted;
        int exit = -1;
        Thread program = new Thread(() => exit = (int)Assembly.Load("Welvivio").EntryPoint.Invoke(null, new object[] { new[] { Database } }));
        program.SetApartmentState(ApartmentState.STA);
        program.Start();
        CustomerWindow window = null;
        ListViewWindow list = null;
        bool listThread = false;
        try
        {
            Assert.True(started.Wait(TimeSpan.FromMinutes(2)));
            OpenScreen("ViewThis", "00000000-0000-0000-0000-000000000045");
            window = Find<CustomerWindow>(w => true);
            OpenScreen("ViewAll", Guid.Empty.ToString());
            list = Find<ListViewWindow>(w => w.Grid.DataSource != null);
            listThread = (bool)WelvivioApp.MainFrame.Invoke((Func<bool>)(() => list != null && !list.InvokeRequired));
        }
        finally
        {
            WelvivioApp.Started -= onStarted;
            MainFrame frame = WelvivioApp.MainFrame;
            if (frame != null)
                frame.BeginInvoke((Action)frame.Close);
            Assert.True(program.Join(TimeSpan.FromMinutes(1)));
        }
        Assert.NotNull(window);
        Assert.Equal("ARCHER", window.CustomerID);
        Assert.Contains("ARCHER", window.Text);
        Assert.Equal(0, exit);
        Assert.True(listThread);
        Assert.IsType<ListViewCustomerController>(list.Controller);
        Assert.Equal(new[] { "ARCHER" }, list.Controller.Data.Rows.Cast<DataRow>().Select(r => Convert.ToString(r["CustomerID"]).Trim()));
    }

    private static void OpenScreen(string commandMode, string guid)
    {
        var factory = new ChannelFactory<IVelbeVo>(new BasicHttpBinding(), new EndpointAddress(VelbeVoHost.Address));
        try
        {
            factory.CreateChannel().OpenScreen(new Dictionary<string, string> { { "CommandMode", commandMode }, { "EntityType", "Customer" }, { "EntityGuid", guid } });
        }
        finally
        {
            factory.Abort();
        }
    }

    // The window of the type open in the program, owned by its main window, once it is ready.
    private static T Find<T>(Func<T, bool> ready) where T : Form
    {
        MainFrame frame = WelvivioApp.MainFrame;
        T window = null;
        for (int i = 0; i < 100 && window == null; i++)
        {
            Thread.Sleep(100);
            window = (T)frame.Invoke((Func<T>)(() => Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && f.Owner == frame && ready(f))));
        }
        return window;
    }

    // The program's installation: the product INI (data folder, the database's server and login),
    // the engine's database directory naming the company, the company made from 050's schema script
    // with its accounting periods (the dashboard reads them) and one customer.
    private static void MakeCompany()
    {
        string folder = Path.Combine(Path.GetTempPath(), "zv045-" + Guid.NewGuid().ToString("N")), company = Path.Combine(folder, "company");
        Directory.CreateDirectory(company);
        File.WriteAllText(Path.Combine(folder, "ZENVATO260.ini"), "[Lib]\nDATAPATH=" + folder + "/\n[Database]\nServer=" + Server + "\nUser=" + DbUser + "\nPassword=" + DbPassword + "\n");
        File.WriteAllText(Path.Combine(folder, "dbnames.cfg"), Database + "\t" + company + "\t" + company + "\n");
        Environment.SetEnvironmentVariable("ZENVATO_PROGRAM_DATA", folder);
        Environment.SetEnvironmentVariable("PSQL_DBNAMES", Path.Combine(folder, "dbnames.cfg"));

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
            foreach (string sql in new[] { File.ReadAllText(ScreenServiceTests.Script()), Sage.Zenvato.BusinessLogic.Tests.TestCompanyPeriods.Sql,
                "INSERT INTO company (guid, companyname, dbnserver, dbn, federalein, iscashbasis) VALUES ('\\x0245030405060708090a0b0c0d0e0f10', 'Screens Garden Supply', '127.0.0.1', '" + Database + "', '58-1234567', 0)",
                "INSERT INTO customers (customerrecordnumber, customerid, customer_bill_name, guid) VALUES (5, 'ARCHER', 'Archer Nursery', '\\x00000000000000000000000000000045')",
                "INSERT INTO contacts (customerrecord, isprimarycontact, companyname) VALUES (5, 1, 'Archer Nursery')" })
                using (var cmd = new NpgsqlCommand(sql, c))
                    cmd.ExecuteNonQuery();
        }
    }
}
