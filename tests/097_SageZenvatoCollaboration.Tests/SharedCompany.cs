using System;
using System.Collections.Generic;
using System.IO;
using Npgsql;
using Sage.Collaboration;
using Sage.Collaboration.Common;
using Sage.Collaboration.StandIn;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Collaboration;
using Sage.Zenvato.Common;
using Xunit;

namespace Collaboration
{
    // A company of this part's own (050's schema script) shared in the collaboration service
    // stand-in: the program's folder holds the config naming the service, the company record holds
    // the dataset and its key, and the back office is set up as the API host sets it up.
    public sealed class SharedCompany : IDisposable
    {
        public const string Server = "127.0.0.1", Database = "zv_097_collaboration", DbUser = "master", DbPassword = "<database-password>";
        public const int Port = 18197;

        public readonly CollaborationStandInServer Cloud = new CollaborationStandInServer(Port);
        public readonly string DatasetId;
        public readonly CollaborationBackOffice BackOffice = new CollaborationBackOffice();
        public readonly ReturnValue Opened;
        public readonly CollaborationService Service;

        public SharedCompany()
        {
            Cloud.Start();
            string root = Path.Combine(Path.GetTempPath(), "zv097-" + Guid.NewGuid().ToString("N"));
            string data = Path.Combine(root, "BELLWETH") + "/";
            Directory.CreateDirectory(data);
            Environment.SetEnvironmentVariable("ZENVATO_PROGRAM_DATA", root);
            File.WriteAllText(FlavorManager.GetIniFileName(), "[Lib]\nDATAPATH=" + root + "\n[Install]\nProgramPath=" + root + "/program\n");
            // ZenvatoPaths.ProgramPath ends in '\', so on this system the config lies in "program\".
            Directory.CreateDirectory(root + "/program\\");
            File.WriteAllText(Path.Combine(root + "/program\\", ZenvatoPaths.ZenvatoAppConfig),
                "<configuration><appSettings><add key=\"SageDriveURL\" value=\"" + Cloud.Url + "/\" /></appSettings></configuration>");

            DatasetId = Owner().CreateDataset(new List<string> { "/" }, "Bellwether Garden Supply", FlavorManager.GetMarketingFullVersion(),
                new Dictionary<string, object> { { "Version", FlavorManager.GetMarketingFullVersion() }, { "SageDriveStatus", "1" } }).UUID;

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
                foreach (string schema in new[] { "company.sql", "global.sql" })
                    using (var cmd = new NpgsqlCommand(File.ReadAllText(Find("050_SageZenvatoDataAccess/schema/" + schema)), c))
                        cmd.ExecuteNonQuery();
                using (var cmd = new NpgsqlCommand("INSERT INTO company (guid, companyname, dbnserver, dbn, sagedrivestatus, sagedrivedatasetid, sagedrivekey) " +
                    "VALUES ('\\x0102030405060708090a0b0c0d0e0f10', 'Bellwether Garden Supply', @server, @db, 1, @dataset, 'Bellwether drive key')", c))
                {
                    cmd.Parameters.AddWithValue("server", Server);
                    cmd.Parameters.AddWithValue("db", Database);
                    cmd.Parameters.AddWithValue("dataset", DatasetId);
                    cmd.ExecuteNonQuery();
                }
            }
            CompanyContext.Instance.SetupConnectionStringInfo(Server, Database, DbUser, DbPassword, "DEFAULT");
            CompanyContext.Instance.SetupConnectionStringInfo(Server, Database, DbUser, DbPassword, "GLOBAL");
            CompanyContext.Instance.SetCompanyDataPath(data);
            CompanyContext.Instance.OpenCompany();

            // The company opens as the API host (107's APICompanyContext) opens it: changes waiting
            // in the cloud are pulled, then the session's lock is taken (single user: the
            // multi-user entitlement is refused here).
            Service = new CollaborationService();
            BackOffice.InitializeCloudService(Service, true);
            Opened = BackOffice.SetupCloudCompanyProperties();
        }

        /// <summary>Another workstation's client of the same dataset.</summary>
        public CollaborationService Owner(string datasetId = null)
        {
            var service = new CollaborationService { ServiceRootURL = Cloud.Url + "/", ApplicationName = "Zenvato", AccessToken = "token" };
            if (datasetId != null)
                Assert.NotNull(service.GetDataset(datasetId));
            return service;
        }

        public static object Scalar(string sql)
        {
            using (var c = new NpgsqlConnection(string.Format("Host={0};Database={1};Username={2};Password={3}", Server, Database, DbUser, DbPassword)))
            {
                c.Open();
                using (var cmd = new NpgsqlCommand(sql, c))
                    return cmd.ExecuteScalar();
            }
        }

        public static string Find(string relative)
        {
            for (var d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
            {
                string path = Path.Combine(d.FullName, relative);
                if (File.Exists(path))
                    return path;
            }
            throw new FileNotFoundException(relative);
        }

        public void Dispose()
        {
            Cloud.Dispose();
        }
    }

    [CollectionDefinition("SharedCompany")]
    public sealed class SharedCompanyCollection : ICollectionFixture<SharedCompany>
    {
    }
}
