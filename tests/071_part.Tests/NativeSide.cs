using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Npgsql;
using Xunit;

namespace PAWLegacy.Tests
{
    // The native side of the host image as the tests play it: it calls Module1's hand-offs by name,
    // with its strings as zero-terminated ANSI strings it owns.
    public static class NativeSide
    {
        private static readonly Type Module = Assembly.Load("PAWLegacy").GetType("Module1", true);

        public static object Call(string name, params object[] args)
        {
            MethodInfo method = Module.GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic);
            List<IntPtr> strings = new List<IntPtr>();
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
    }

    // The host's start as the native program makes it: the session of the main application, the
    // database server, and the connection of the test company (a PostgreSQL database made from 050's
    // schema script, reached through the engine stand-in).
    public sealed class HostStart
    {
        public const string Server = "127.0.0.1", Database = "zv_071_company", Global = "zv_071_global", DbUser = "master", DbPassword = "<database-password>";
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "zv071-" + Guid.NewGuid().ToString("N"));
        public readonly int Session;

        public HostStart()
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllText(Path.Combine(Folder, "ZENVATO260.ini"), "[Lib]\nDATAPATH=" + Folder + "/\n");
            Environment.SetEnvironmentVariable("ZENVATO_PROGRAM_DATA", Folder);
            Create(Database, "company.sql");
            Create(Global, "global.sql");
            Session = (int)NativeSide.Call("AppSession_Initialize", 0);
            NativeSide.Call("Init_DBServer", Server);
            NativeSide.Call("SetupConnectionInfo", Server, Database, DbUser, DbPassword, "DEFAULT");
            NativeSide.Call("SetupConnectionInfo", Server, Global, DbUser, DbPassword, "GLOBAL");
        }

        private static void Create(string database, string script)
        {
            string admin = string.Format("Host={0};Database=postgres;Username={1};Password={2}", Server, DbUser, DbPassword);
            using (var c = new NpgsqlConnection(admin))
            {
                c.Open();
                using (var cmd = new NpgsqlCommand("DROP DATABASE IF EXISTS " + database + "; CREATE DATABASE " + database, c))
                    cmd.ExecuteNonQuery();
            }
            NpgsqlConnection.ClearAllPools();
            using (var c = new NpgsqlConnection(admin.Replace("Database=postgres", "Database=" + database)))
            {
                c.Open();
                using (var cmd = new NpgsqlCommand(File.ReadAllText(Script(script)), c))
                    cmd.ExecuteNonQuery();
            }
        }

        private static string Script(string name)
        {
            for (var d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
            {
                string path = Path.Combine(d.FullName, "050_SageZenvatoDataAccess", "schema", name);
                if (File.Exists(path))
                    return path;
            }
            throw new FileNotFoundException(name);
        }
    }

    [CollectionDefinition("Host")]
    public sealed class HostCollection : ICollectionFixture<HostStart>
    {
    }
}
