using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.SmartPosting;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.UI;
using Sage.Zenvato.UI.Open;
using Xunit;

[Collection("TestCompany")]
public class SessionAndWindowTests
{
    static readonly string DataFolder = Path.Combine(Path.GetTempPath(), "zv_018_data");

    static SessionAndWindowTests()
    {
        Directory.CreateDirectory(Path.Combine(DataFolder, "BELLWETH"));
        File.WriteAllText(Path.Combine(DataFolder, "ZENVATO260.ini"), "[Lib]\nDATAPATH=" + DataFolder + "\n");
        Environment.SetEnvironmentVariable("ZENVATO_PROGRAM_DATA", DataFolder);
    }

    /// <summary>Runs act once the first shown window of type T is up (it runs in that window's loop).</summary>
    static void WhenShown<T>(Action<T> act) where T : Form
    {
        EventHandler idle = null;
        idle = (s, e) =>
        {
            T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
            if (form == null)
                return;
            Application.Idle -= idle;
            act(form);
        };
        Application.Idle += idle;
    }

    // The job: Open Company lists the companies of the data folder (the host's listing), and the one
    // chosen is opened.
    [Fact]
    public void OpenCompanyListsTheCompaniesAndTheChosenOneOpens()
    {
        string companyFolder = Path.Combine(DataFolder, "BELLWETH");
        string listed = null;
        OpenCompanyView.CompanyListDelegate list = dir =>
        {
            listed = dir;
            return Directory.GetDirectories(dir.TrimEnd('\\')).Select(d => new CompanyListItem
            {
                m_companyName = "Bellwether Garden Supply", m_lastModifiedDate = "12/13/2026", m_companyPath = d
            }).ToArray();
        };
        CompanyContext.Instance.CloseCompany();
        using (var main = new Form())
        {
            ApplicationSession.SetMainWindowHandle((int)main.Handle);
            WhenShown<OpenCompanyView>(view =>
            {
                var grid = Ui.Find<DataGridView>(view, "m_gridCompanyList");
                Assert.Equal(1, grid.Rows.Count);
                Ui.Find<Button>(view, "m_btnOK").PerformClick();
            });
            using (var view = (OpenCompanyView)ZenvatoWindowManager.LaunchWindowModal(DialogID.OPEN_COMPANY, list))
            {
                Assert.Equal(DialogResult.OK, view.DialogResult);
                Assert.Equal("Bellwether Garden Supply", view.SelectedCompanyName);
                Assert.Equal(companyFolder, view.SelectedCompanyPath.TrimEnd('/'));
                Assert.StartsWith(DataFolder, listed);
                CompanyContext.Instance.SetupConnectionStringInfo(TestCompany.Server, TestCompany.Database, TestCompany.DbUser, TestCompany.DbPassword, "DEFAULT");
                CompanyContext.Instance.SetCompanyDataPath(view.SelectedCompanyPath);
                CompanyContext.Instance.OpenCompany();
            }
        }
        Assert.True(CompanyContext.Instance.CompanyIsOpen);
        Assert.Equal(companyFolder, CompanyContext.Instance.CompanyDataPath);
        Assert.Equal("Bellwether Garden Supply", Company.Instance.CompanyName);
    }

    // The job: Open Company when the data folder can't be read (here it is gone): the user is told
    // once, and the window opens.
    [Fact]
    public void OpenCompanyOnAFolderThatCantBeReadTellsTheUserOnce()
    {
        string ini = Path.Combine(DataFolder, "ZENVATO260.ini"), gone = Path.Combine(DataFolder, "gone");
        File.WriteAllText(ini, "[Lib]\nDATAPATH=" + gone + "\n");
        int told = 0;
        bool opened = false;
        EventHandler idle = (s, e) =>
        {
            Form box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm");
            if (box != null)
            {
                if (++told > 1)
                    Directory.CreateDirectory(gone);                 // told again: let the folder be found
                box.Close();
                box.Owner = null;
                return;
            }
            OpenCompanyView view = Application.OpenForms.OfType<OpenCompanyView>().FirstOrDefault(f => f.Visible);
            if (view != null && !opened)
            {
                opened = true;
                Ui.Find<Button>(view, "m_btnCancel").PerformClick();
            }
        };
        Application.Idle += idle;
        try
        {
            using (var main = new Form())
            {
                ApplicationSession.SetMainWindowHandle((int)main.Handle);
                OpenCompanyView.CompanyListDelegate list = dir => new CompanyListItem[0];
                ZenvatoWindowManager.LaunchWindowModal(DialogID.OPEN_COMPANY, list).Dispose();
            }
        }
        finally
        {
            Application.Idle -= idle;
            File.WriteAllText(ini, "[Lib]\nDATAPATH=" + DataFolder + "\n");
            if (Directory.Exists(gone))
                Directory.Delete(gone);
        }
        Assert.Equal(1, told);
        Assert.True(opened);
    }

    // The job: the open-company folder window lists the server's companies whose folder (holding the
    // company files) is the data folder or in it, by the names their company tables hold; the window
    // draws the company, which Sage Drive doesn't share (no icon). A folder the caller gives is listed as it opens.
    [Theory, InlineData(false), InlineData(true)]
    public void OpenCompanyFolderWindowListsTheCompanyNames(bool callerSetsPath)
    {
        foreach (string file in new[] { "COMPANY.DAT", "CHART.DAT", "VERSION.TXT", "ATTRIB.DDF" })
            File.WriteAllText(Path.Combine(DataFolder, file), string.Empty);
        File.WriteAllText(Path.Combine(DataFolder, "dbnames.cfg"), TestCompany.Database + "\t" + DataFolder + "\t" + DataFolder + "\n");
        Environment.SetEnvironmentVariable("PSQL_DBNAMES", Path.Combine(DataFolder, "dbnames.cfg"));
        string[] names = null;
        using (var dialog = new OpenCompanyDirectoryDialog())
        {
            if (callerSetsPath)
                dialog.Path = DataFolder;
            Ui.ShowModal(dialog, () =>
            {
                var grid = Ui.Find<DataGridView>(dialog, "gridCompanies");
                grid.Refresh();
                names = grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["colCompanyName"].Value).ToArray();
                dialog.Close();
            });
        }
        Assert.Equal(new[] { "Bellwether Garden Supply" }, names);
    }

    // The job: the session starts (business operations, smart posting notices, the session timer's
    // logout check) and its idle task keeps running on each idle beat without closing the program.
    [Fact]
    public void InitializeSetsTheSessionGoingAndItsIdleTaskKeepsRunning()
    {
        ApplicationSession.Initialize(APP_TYPE_ENUM.ZENVATO);
        Assert.IsType<ZenvatoOperationHandlerFactory>(BusinessOperationHandlerFactory.Instance);
        Assert.False(SmartPostingStatusWatcher.Instance.Disabled);
        Assert.Same(PersistenceHelpers.Instance, ZenvatoBusinessObject.PersistenceHelper);
        using (var main = new Form())
        {
            main.Show();
            ApplicationSession.SetMainWindowHandle((int)main.Handle);
            for (int i = 0; i < 12; i++)
                ApplicationSession.OnApplicationIdle();
            Application.DoEvents();
            Assert.False(main.IsDisposed);
        }
    }

    // The job: the host asks whether a company database is the one it expects (the key it holds):
    // 0 when it is, 1 when the database holds another company's key.
    [Fact]
    public void ValidateDatabaseConnectionTellsTheExpectedCompanyDatabaseFromAnother()
    {
        Assert.Equal(0, ApplicationSession.ValidateDatabaseConnection("14131211-1615-1817-191a-1b1c1d1e1f20",
            TestCompany.Server, TestCompany.Database, TestCompany.DbPassword, "Company"));
        Assert.Equal(1, ApplicationSession.ValidateDatabaseConnection(Guid.NewGuid().ToString(),
            TestCompany.Server, TestCompany.Database, TestCompany.DbPassword, "Company"));
    }

    // The job: the host secures the company database (the owner's password kept): the report user
    // then logs in with its own password and reads the company's tables.
    [Fact]
    public void EnableDatabaseSecuritySetsUpTheReportUser()
    {
        TestCompany.Open();
        Assert.True(ApplicationSession.EnableDatabaseSecurity(TestCompany.Server, TestCompany.Database, TestCompany.DbPassword,
            "zv018report", "Rep0rts!", TestCompany.DbPassword));
        string report = string.Format("Host={0};Database={1};Username=zv018report;Password=Rep0rts!", TestCompany.Server, TestCompany.Database);
        string owner = string.Format("Host={0};Database={1};Username={2};Password={3}", TestCompany.Server, TestCompany.Database, TestCompany.DbUser, TestCompany.DbPassword);
        try
        {
            using (var c = new Npgsql.NpgsqlConnection(report))
            using (var cmd = new Npgsql.NpgsqlCommand("SELECT companyname FROM company", c))
            {
                c.Open();
                Assert.Equal("Bellwether Garden Supply", cmd.ExecuteScalar());
            }
        }
        finally
        {
            Npgsql.NpgsqlConnection.ClearAllPools();
            using (var c = new Npgsql.NpgsqlConnection(owner))
            using (var cmd = new Npgsql.NpgsqlCommand("REVOKE ALL ON ALL TABLES IN SCHEMA public FROM zv018report; DROP ROLE zv018report", c))
            {
                c.Open();
                cmd.ExecuteNonQuery();
            }
        }
    }
}
