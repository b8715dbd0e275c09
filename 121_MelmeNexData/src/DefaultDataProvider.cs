using System;
using System.IO;
using MelmeNex.Core;
using MelmeNex.Shared.Logging;
using Microsoft.Data.Sqlite;

namespace MelmeNex.Data
{
    /// <summary>
    /// The advisor's default database: a SQLite file "Advisor.db" in the CommonFilesPath setting's
    /// folder (default %ProgramData%\&lt;ProductIdentification&gt;\Advisor). InitializeDB creates
    /// it and its tables (AdvisorSchema.sql); DataAdapter gives the adapter over it.
    /// </summary>
    public static class DefaultDataProvider
    {
        public const string DATABASE_FILE_NAME = "Advisor.db";

        /// <summary>
        /// The schema version this build writes and reads (SQLite user_version).
        /// </summary>
        public const int SCHEMA_VERSION = 1;

        private static readonly object s_lock = new object();
        private static SqliteDataAccess s_adapter;

        /// <summary>
        /// Creates the database and its tables when missing. Safe to call more than once.
        /// </summary>
        public static void InitializeDB()
        {
            lock (s_lock)
            {
                string path = DatabasePath();
                if (s_adapter != null && s_adapter.DatabasePath == path)
                    return;

                Directory.CreateDirectory(Path.GetDirectoryName(path));
                var adapter = new SqliteDataAccess(path);
                using (SqliteConnection connection = adapter.OpenConnection())
                {
                    long version = (long)new SqliteCommand("PRAGMA user_version;", connection).ExecuteScalar();
                    if (version == 0)
                    {
                        new SqliteCommand(ReadSchema(), connection).ExecuteNonQuery();
                        new SqliteCommand("PRAGMA user_version = " + SCHEMA_VERSION + ";", connection).ExecuteNonQuery();
                    }
                }
                s_adapter = adapter;
                AdvisorTraceSource.Instance.TraceInfo("DefaultDataProvider: using database " + path);
            }
        }

        /// <summary>
        /// The adapter over the default database. Throws DatabaseVersionException when the file
        /// was written by another schema version.
        /// </summary>
        public static ISQLDataAccess DataAdapter
        {
            get
            {
                InitializeDB();
                SqliteDataAccess adapter = s_adapter;
                using (SqliteConnection connection = adapter.OpenConnection())
                {
                    long version = (long)new SqliteCommand("PRAGMA user_version;", connection).ExecuteScalar();
                    if (version != SCHEMA_VERSION)
                        throw new DatabaseVersionException("The advisor database has another schema version.", null, SCHEMA_VERSION.ToString(), version.ToString());
                }
                return adapter;
            }
        }

        private static string DatabasePath()
        {
            var config = AdvisorSystem.Instance.Configuration;
            string product = config.GetValue("System", "ProductIdentification") ?? string.Empty;
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), product, "Advisor");
            return Path.Combine(Path.GetFullPath(config.GetValue("System", "CommonFilesPath", folder)), DATABASE_FILE_NAME);
        }

        private static string ReadSchema()
        {
            using (Stream stream = typeof(DefaultDataProvider).Assembly.GetManifestResourceStream("MelmeNex.Data.AdvisorSchema.sql"))
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
