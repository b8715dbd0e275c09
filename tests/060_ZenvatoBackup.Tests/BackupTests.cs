using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Npgsql;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Xunit;
using ZenvatoBackup;

namespace Backup
{
    // A company of its own: a PostgreSQL database made from 050's schema, its folder (COMPANY.DAT,
    // COSESS.DAT, VERSION.TXT and the locator file naming the database server), the engine's database
    // directory naming the folder, and a user with the right to back up.
    public sealed class BackupCompany
    {
        public const string Server = "127.0.0.1", Database = "zv_060_backup", DbUser = "master", DbPassword = "<database-password>";
        public readonly string Root = Path.Combine(Path.GetTempPath(), "zv_060_backup");
        public string CompanyPath { get { return Path.Combine(Root, "company") + Path.DirectorySeparatorChar; } }

        public BackupCompany()
        {
            if (Directory.Exists(Root))
                Directory.Delete(Root, true);
            Directory.CreateDirectory(CompanyPath);
            File.WriteAllText(Path.Combine(CompanyPath, "COMPANY.DAT"), "company");
            File.WriteAllText(Path.Combine(CompanyPath, "COSESS.DAT"), "sessions");
            File.WriteAllText(Path.Combine(CompanyPath, "VERSION.TXT"), "26.201\r\n");
            File.WriteAllText(CompanyPath + "~PVSW~.LOC", Server + "\r\n");
            string directory = Path.Combine(Root, "dbnames.cfg");
            File.WriteAllText(directory, Database + "\t" + CompanyPath.ToLower() + "\t" + CompanyPath.ToLower() + "\n");
            Environment.SetEnvironmentVariable("PSQL_DBNAMES", directory);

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
                using (var cmd = new NpgsqlCommand("INSERT INTO company (guid, companyname, dbnserver, dbn, iscashbasis) " +
                    "VALUES ('\\x0102030405060708090a0b0c0d0e0f10', 'Bellwether Garden Supply', '127.0.0.1', 'zv_060_backup', 0)", c))
                    cmd.ExecuteNonQuery();
            }
            // The server login the backup logs on with, as the program's database set-up gives it.
            CompanyContext.Instance.SetupConnectionStringInfo(Server, Database, DbUser, DbPassword, "DEFAULT");
            CompanyContext.Instance.SetCompanyDataPath(CompanyPath);
            CompanyContext.Instance.OpenCompany();
            User admin2 = new User();
            admin2.Name = "Admin";
            admin2.SetHashAndSalt("Garden42");
            admin2.SetFullAccess();
            admin2.IsAdmin = true;
            admin2.Save();
            CompanyContext.Instance.CloseCompany();
        }

        public string Config(string name, string backupPath, string userId)
        {
            string file = Path.Combine(Root, name + ".ptc");
            BackupConfig config = new BackupConfig();
            config.CompanyPath = CompanyPath;
            config.BackupPath = backupPath;
            config.UserId = userId;
            config.Password = "Garden42";
            config.Save(file);
            return file;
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

    [CollectionDefinition("BackupCompany")]
    public sealed class BackupCompanyCollection : ICollectionFixture<BackupCompany>
    {
    }

    [Collection("BackupCompany")]
    public class BackupTests
    {
        private readonly BackupCompany m_company;

        public BackupTests(BackupCompany company)
        {
            m_company = company;
        }

        // -Backup=<config>, the program in its own process with the engine login in the product INI: the
        // company's files are zipped into the backup folder, the log beside the configuration tells of
        // it, and the exit code is the status OK.
        [Fact]
        public void BackupWritesTheZipAndTheLog()
        {
            string target = Path.Combine(m_company.Root, "backups");
            Directory.CreateDirectory(target);
            string config = m_company.Config("daily", target, "Admin");
            File.WriteAllText(Path.Combine(m_company.Root, "ZENVATO260.ini"),
                "[Database]\nUser=" + BackupCompany.DbUser + "\nPassword=" + BackupCompany.DbPassword + "\n");
            var start = new ProcessStartInfo("mono", "ZenvatoBackup.exe \"-Backup=" + config + "\"") { UseShellExecute = false };
            start.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
            start.EnvironmentVariables["ZENVATO_PROGRAM_DATA"] = m_company.Root;
            using (Process backup = Process.Start(start))
            {
                Assert.True(backup.WaitForExit(120000));
                Assert.Equal((int)BackupStatus.STATUS_OK, backup.ExitCode);
            }

            string zip = Directory.GetFiles(target).Single();
            using (var archive = Ionic.Zip.ZipFile.Read(zip))
                Assert.Contains(archive.Entries, e => e.FileName.EndsWith("COMPANYX.DAT", StringComparison.OrdinalIgnoreCase));
            Assert.Contains("Backup started at", File.ReadAllText(Path.ChangeExtension(config, ".log")));
        }

        // The statuses that stop a backup: a configuration that is not one, a company folder the
        // database server doesn't hold, a backup folder that doesn't exist (the zip can't be written).
        [Fact]
        public void BackupStopsWithTheMatchingStatus()
        {
            string bad = Path.Combine(m_company.Root, "bad.ptc");
            File.WriteAllText(bad, "not a configuration");
            Assert.Equal(BackupStatus.STATUS_ERR_GENERAL, new BackupController().RunBackup(bad));

            string noCompany = Path.Combine(m_company.Root, "nocompany.ptc");
            BackupConfig config = new BackupConfig();
            config.CompanyPath = Path.Combine(m_company.Root, "elsewhere") + Path.DirectorySeparatorChar;
            config.BackupPath = m_company.Root;
            Directory.CreateDirectory(config.CompanyPath);
            File.WriteAllText(config.CompanyPath + "~PVSW~.LOC", BackupCompany.Server);
            config.Save(noCompany);
            Assert.Equal(BackupStatus.STATUS_ERR_DATABASEPATH_NOT_ON_SERVER, new BackupController().RunBackup(noCompany));
            Assert.Contains("could not determine database name", File.ReadAllText(Path.ChangeExtension(noCompany, ".log")));

            string missing = m_company.Config("missing", Path.Combine(m_company.Root, "no such folder"), "Admin");
            Assert.Equal(BackupStatus.STATUS_ERR_ZIP_UNKNOWN, new BackupController().RunBackup(missing));
        }

        // A configuration file whose extension is upper case: the log goes beside it under its own
        // name, and the configuration stays as it was saved.
        [Fact]
        public void LogOfAnUpperCaseConfigurationIsNotWrittenIntoTheConfiguration()
        {
            string upper = Path.Combine(m_company.Root, "WEEKLY.PTC");
            File.Move(m_company.Config("weekly", Path.Combine(m_company.Root, "no such folder"), "Admin"), upper);
            string saved = File.ReadAllText(upper);

            Assert.Equal(BackupStatus.STATUS_ERR_ZIP_UNKNOWN, new BackupController().RunBackup(upper));
            Assert.Equal(saved, File.ReadAllText(upper));
            Assert.Contains("Backup started at", File.ReadAllText(Path.Combine(m_company.Root, "WEEKLY.log")));
        }
    }
}
