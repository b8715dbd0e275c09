using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Npgsql;
using Sage.Zenvato.BusinessLogic;
using Xunit;

namespace MFCNet.Tests
{
    // The native side of the bridge image as the tests play it: it calls Module1's hand-offs by
    // name, with its strings as zero-terminated ANSI strings it owns, and keeps its objects (the
    // image's windows and sites, 32-bit as the image is) in memory below 4 GB.
    public static class NativeSide
    {
        private static readonly Type Module = Assembly.Load("MFCNet").GetType("Module1", true);

        public static object Call(string name, params object[] args)
        {
            MethodInfo method = Module.GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic);
            var strings = new List<IntPtr>();
            try
            {
                for (int i = 0; i < args.Length; i++)
                    if (args[i] is string s)
                    {
                        IntPtr p = Marshal.StringToHGlobalAnsi(s);
                        strings.Add(p);
                        args[i] = p;
                    }
                return method.Invoke(null, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            finally
            {
                strings.ForEach(Marshal.FreeHGlobal);
            }
        }

        /// <summary>A native pointer a hand-off returns.</summary>
        public static unsafe IntPtr Pointer(object returned)
        {
            return (IntPtr)System.Reflection.Pointer.Unbox(returned);
        }

        [DllImport("libc")] private static extern IntPtr mmap(IntPtr addr, UIntPtr length, int prot, int flags, int fd, IntPtr offset);

        /// <summary>A zeroed native object of the given size at a 32-bit address (read/write, private, anonymous, low 2 GB).</summary>
        public static IntPtr Object(int size)
        {
            IntPtr p = mmap(IntPtr.Zero, (UIntPtr)(uint)size, 3, 0x02 | 0x20 | 0x40, -1, IntPtr.Zero);
            Assert.True(p.ToInt64() > 0 && p.ToInt64() < uint.MaxValue);
            return p;
        }

        /// <summary>The image keeps a managed object for a native one as a GCHandle in a 32-bit slot.</summary>
        public static void Hold(IntPtr slot, object target)
        {
            Marshal.WriteInt32(slot, GCHandle.ToIntPtr(GCHandle.Alloc(target)).ToInt32());
        }

        /// <summary>Runs the window loop until the condition holds (or fails after 30 seconds).</summary>
        public static void PumpUntil(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Answers the next message box (Mono's) that a hand-off shows, giving its text.</summary>
        public static Func<string> AnswerNextMessageBox()
        {
            string said = null;
            EventHandler idle = null;
            idle = (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible);
                if (box == null)
                    return;
                Application.Idle -= idle;
                said = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                box.Close();
            };
            Application.Idle += idle;
            return () => said;
        }
    }

    // The company the host has open: a PostgreSQL database of this part's own made from 050's
    // schema script, with its accounting periods, opened as the program opens one.
    public sealed class OpenCompany
    {
        public const string Server = "127.0.0.1", DbUser = "master", DbPassword = "<database-password>";
        public static readonly string Database = "zv_010_bridge";

        public OpenCompany()
        {
            string admin = string.Format("Host={0};Database=postgres;Username={1};Password={2}", Server, DbUser, DbPassword);
            using (var c = new NpgsqlConnection(admin))
            {
                c.Open();
                using (var cmd = new NpgsqlCommand("DROP DATABASE IF EXISTS " + Database + "; CREATE DATABASE " + Database, c))
                    cmd.ExecuteNonQuery();
            }
            NpgsqlConnection.ClearAllPools();
            Sql(File.ReadAllText(Script()));
            Sql("INSERT INTO company (guid, dbnguidkey, companyname, dbnserver, dbn, federalein, iscashbasis) " +
                "VALUES ('\\x0102030405060708090a0b0c0d0e0f10', '\\x1112131415161718191a1b1c1d1e1f20', 'Bellwether Garden Supply', '127.0.0.1', '" + Database + "', '58-1234567', 0)");
            Sql(Periods());
            CompanyContext.Instance.SetupConnectionStringInfo(Server, Database, DbUser, DbPassword, "DEFAULT");
            CompanyContext.Instance.SetCompanyDataPath(Path.GetTempPath());
            CompanyContext.Instance.OpenCompany();
            new User().Save();        // the company-level user (empty user ID) that every company holds
        }

        public static object Sql(string sql)
        {
            string cs = string.Format("Host={0};Database={1};Username={2};Password={3}", Server, Database, DbUser, DbPassword);
            using (var c = new NpgsqlConnection(cs))
            {
                c.Open();
                using (var cmd = new NpgsqlCommand(sql, c))
                    return cmd.ExecuteScalar();
            }
        }

        // 2025 to 2027 by month, 14 slots a year, the current period December 2026.
        private static string Periods()
        {
            var columns = new System.Text.StringBuilder("acctgmodule, guid, nummonthinyr, currentperiod, calendaryear");
            var values = new System.Text.StringBuilder("4, '\\x5a454e5641544f50455249304453a010', 12, 26, 2026");
            for (int i = 0; i < 42; i++)
            {
                int year = 2025 + i / 14, month = i % 14 + 1;
                DateTime from = month <= 12 ? new DateTime(year, month, 1) : new DateTime(1900, 1, 1);
                DateTime to = month <= 12 ? from.AddMonths(1).AddDays(-1) : from;
                columns.AppendFormat(", periods{0}frmdate, periods{0}todate", i);
                values.AppendFormat(", '{0:yyyy-MM-dd}', '{1:yyyy-MM-dd}'", from, to);
            }
            return "INSERT INTO general_gl (" + columns + ") VALUES (" + values + ")";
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

    [CollectionDefinition("Host")]
    public sealed class HostCollection : ICollectionFixture<OpenCompany>
    {
    }
}
