// Part of the native application stand-in: the host's calls that the managed parts make through 070's
// native image and that the main window carries out (handed to stubs/NativeHost when the program starts,
// see company.c and closewindows.c):
//  - CallAddCompanyAndOpenSilently (078's conversion): makes a new company and opens it in place of the
//    open one, as the native program makes its companies on this machine's engine: the company folder
//    <DATAPATH><short name> (DATAPATH from the product INI's [Lib]) with the engine's company files, a database of the short name (a
//    number appended while that name is taken in the engine's directory or on the server) made from the
//    program's schema script company.sql, its company record (GUID, long name, server, database) and its
//    general ledger record (Ledger), and the name with its folder in the engine's database directory
//    (050's PervasiveDTISession);
//  - CallPostAllJournals (078's conversion, once its journals are in): posts the open company's unposted
//    journals (marks them posted);
//  - CallCloseAllWindows (012's online-ledger link): closes the windows that the main window holds (the
//    screens and windows opened over it); true when none stayed open.
// The database server and login are the program's (WelvivioApp: the INI's [Database]); PSQL_PG_HOST and
// PSQL_PG_PORT point the server elsewhere, as for the engine provider stand-in.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Npgsql;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;

namespace PAWLegacy
{
    internal static class MainWindowCalls
    {
        private const string NativeHost = "libzenvato_nativehost.so";
        private const string DuplicateDatabase = "42P04";

        private delegate int CompanyOpener(IntPtr guid, IntPtr shortName, IntPtr longName);
        private delegate int WindowCloser();
        private delegate int JournalPoster();

        [DllImport(NativeHost)]
        private static extern void SetHostCompanyOpener(CompanyOpener function);

        [DllImport(NativeHost)]
        private static extern void SetHostWindowCloser(WindowCloser function);

        [DllImport(NativeHost)]
        private static extern void SetHostJournalPoster(JournalPoster function);

        private static readonly CompanyOpener s_opener = AddCompanyAndOpen;
        private static readonly WindowCloser s_closer = CloseAllWindows;
        private static readonly JournalPoster s_poster = PostAllJournals;

        /// <summary>Hands the calls over to the host.</summary>
        internal static void Register()
        {
            SetHostCompanyOpener(s_opener);
            SetHostWindowCloser(s_closer);
            SetHostJournalPoster(s_poster);
        }

        private static int OnMainWindow(MainFrame frame, Func<bool> call)
        {
            return (frame.InvokeRequired ? (bool)frame.Invoke(call) : call()) ? 1 : 0;
        }

        private static int AddCompanyAndOpen(IntPtr guid, IntPtr shortName, IntPtr longName)
        {
            MainFrame frame = WelvivioApp.MainFrame;
            if (frame == null)
                return 0;
            byte[] key = new byte[16];
            Marshal.Copy(guid, key, 0, key.Length);
            string name = Marshal.PtrToStringAnsi(shortName), title = Marshal.PtrToStringAnsi(longName);
            try
            {
                string database = MakeCompany(key, name, title);
                return OnMainWindow(frame, () =>
                {
                    frame.CloseCompany();
                    WelvivioApp.Database = database;
                    return frame.OpenCompany();
                });
            }
            catch (Exception ex)
            {
                // The native side reports the failure and answers false.
                Console.Error.WriteLine("The company was not made: " + ex);
                return 0;
            }
        }

        private static NpgsqlConnectionStringBuilder Server(string database)
        {
            return new NpgsqlConnectionStringBuilder
            {
                Host = Environment.GetEnvironmentVariable("PSQL_PG_HOST") is string host && host.Length > 0 ? host : WelvivioApp.Server,
                Port = int.TryParse(Environment.GetEnvironmentVariable("PSQL_PG_PORT"), out int port) ? port : 5432,
                Username = WelvivioApp.DbUser,
                Password = WelvivioApp.DbPassword,
                Database = database,
            };
        }

        /// <summary>Makes the company's folder, database and record; returns its database name.</summary>
        private static string MakeCompany(byte[] guid, string shortName, string longName)
        {
            string folder = Path.Combine(WelvivioApp.Ini("DATAPATH", "", "Lib"), shortName);
            Directory.CreateDirectory(folder);
            // The engine's company files (empty: the records are in the database) and the data's version,
            // by which 050 knows the folder for a company.
            foreach (string file in new[] { "COMPANY.DAT", "CHART.DAT", "ATTRIB.DDF", "COSESS.DAT" })
                File.WriteAllText(Path.Combine(folder, file), string.Empty);
            File.WriteAllText(Path.Combine(folder, "VERSION.TXT"), "26.201\r\n");

            NpgsqlConnectionStringBuilder server = Server("postgres");
            using (PervasiveDTISession engine = new PervasiveDTISession())
            {
                engine.Connect(WelvivioApp.Server);
                string database = null;
                for (int i = 0; database == null; i++)
                {
                    string candidate = (shortName + (i > 0 ? i.ToString() : "")).ToLowerInvariant();
                    if (engine.DBNames.Exists(n => string.Equals(n, candidate, StringComparison.OrdinalIgnoreCase)))
                        continue;
                    using (NpgsqlConnection c = new NpgsqlConnection(server.ConnectionString))
                    using (NpgsqlCommand create = new NpgsqlCommand("CREATE DATABASE \"" + candidate + "\"", c))
                    {
                        c.Open();
                        try
                        {
                            create.ExecuteNonQuery();
                            database = candidate;
                        }
                        catch (PostgresException ex) when (ex.SqlState == DuplicateDatabase)
                        {
                        }
                    }
                }

                server.Database = database;
                using (NpgsqlConnection c = new NpgsqlConnection(server.ConnectionString))
                {
                    c.Open();
                    using (NpgsqlCommand schema = new NpgsqlCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "company.sql")), c))
                        schema.ExecuteNonQuery();
                    using (NpgsqlCommand record = new NpgsqlCommand("INSERT INTO company (guid, companyname, dbnserver, dbn) VALUES (@guid, @name, @server, @dbn)", c))
                    {
                        record.Parameters.AddWithValue("guid", guid);
                        record.Parameters.AddWithValue("name", longName);
                        record.Parameters.AddWithValue("server", WelvivioApp.Server);
                        record.Parameters.AddWithValue("dbn", database);
                        record.ExecuteNonQuery();
                    }
                    using (NpgsqlCommand ledger = Ledger(c))
                        ledger.ExecuteNonQuery();
                }
                engine.CreateDBName(database, folder);
                return database;
            }
        }

        /// <summary>
        /// The general ledger's record of a new company: monthly periods of the calendar years before,
        /// of and after this one (14 slots a year, the last two unused), the current period the first of
        /// this year; the company's own fiscal year is set on it afterwards (078 sets its periods).
        /// </summary>
        private static NpgsqlCommand Ledger(NpgsqlConnection c)
        {
            const int SlotsPerYear = 14, Months = 12;
            int thisYear = DateTime.Today.Year;
            NpgsqlCommand command = new NpgsqlCommand(null, c);
            StringBuilder columns = new StringBuilder("acctgmodule, guid, nummonthinyr, currentperiod, calendaryear"), values = new StringBuilder("@module, @guid, @months, @current, @year");
            command.Parameters.AddWithValue("module", (int)ModuleType.ModuleGL);
            command.Parameters.AddWithValue("guid", Guid.NewGuid().ToByteArray());
            command.Parameters.AddWithValue("months", Months);
            command.Parameters.AddWithValue("current", SlotsPerYear + 1);
            command.Parameters.AddWithValue("year", thisYear);
            for (int slot = 0; slot < 3 * SlotsPerYear; slot++)
            {
                int year = thisYear - 1 + slot / SlotsPerYear, month = slot % SlotsPerYear + 1;
                DateTime from = month <= Months ? new DateTime(year, month, 1) : new DateTime(1900, 1, 1);
                columns.Append(", periods" + slot + "frmdate, periods" + slot + "todate");
                values.Append(", @from" + slot + ", @to" + slot);
                command.Parameters.AddWithValue("from" + slot, from);
                command.Parameters.AddWithValue("to" + slot, month <= Months ? from.AddMonths(1).AddDays(-1) : from);
            }
            command.CommandText = "INSERT INTO general_gl (" + columns + ") VALUES (" + values + ")";
            return command;
        }

        private static int PostAllJournals()
        {
            if (WelvivioApp.MainFrame == null || !CompanyContext.Instance.CompanyIsOpen)
                return 0;
            try
            {
                using (NpgsqlConnection c = new NpgsqlConnection(Server(WelvivioApp.Database.ToLowerInvariant()).ConnectionString))
                using (NpgsqlCommand post = new NpgsqlCommand("UPDATE jrnlhdr SET trxisposted = 1 WHERE trxisposted = 0", c))
                {
                    c.Open();
                    post.ExecuteNonQuery();
                }
                return 1;
            }
            catch (Exception ex)
            {
                // The native side reports the failure and answers false.
                Console.Error.WriteLine("The journals were not posted: " + ex);
                return 0;
            }
        }

        private static int CloseAllWindows()
        {
            MainFrame frame = WelvivioApp.MainFrame;
            if (frame == null)
                return 1;
            return OnMainWindow(frame, () =>
            {
                foreach (Form window in frame.OwnedForms)
                    window.Close();
                return frame.OwnedForms.Length == 0;
            });
        }
    }
}
