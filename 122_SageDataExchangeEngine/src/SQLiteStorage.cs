using System;
using System.Configuration;
using Microsoft.Data.Sqlite;
using System.IO;

namespace Sage.Data.Exchange
{
    /// <summary>
    /// The engine's own store (one SQLite file): the run log, the engine settings and each
    /// connectivity adapter's configuration. The file is "Storage.db" in the folder of the
    /// appSetting "Sage.Data.Exchange.StorageFolder", else in Sage/Data Exchange under the local
    /// application data folder.
    /// </summary>
    public class SQLiteStorage
    {
        private static SQLiteStorage _instance;
        private static readonly object Sync = new object();

        public static SQLiteStorage GetInstance()
        {
            lock (Sync)
            {
                if (_instance == null)
                {
                    string folder = ConfigurationManager.AppSettings["Sage.Data.Exchange.StorageFolder"];
                    if (string.IsNullOrEmpty(folder))
                        folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Sage", "Data Exchange");
                    _instance = new SQLiteStorage(Path.Combine(folder, "Storage.db"));
                }
                return _instance;
            }
        }

        public SQLiteStorage(string path)
        {
            Path_ = path;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var connection = Open())
            {
                Execute(connection, "CREATE TABLE IF NOT EXISTS Log (Id TEXT PRIMARY KEY, Timestamp TEXT, Message TEXT, Severity INTEGER, AppAdapter TEXT, ConnectivityAdapter TEXT, Dataset TEXT, EngineType TEXT, Operation TEXT, StackTrace TEXT, ApplicationCode TEXT, Duration INTEGER)");
                Execute(connection, "CREATE TABLE IF NOT EXISTS Setting (Name TEXT PRIMARY KEY, Value TEXT)");
            }
        }

        private string Path_ { get; set; }

        public SqliteConnection Open()
        {
            var connection = new SqliteConnection("Data Source=" + Path_);
            connection.Open();
            return connection;
        }

        /// <summary>A named value (settings, adapter configuration); null when not set.</summary>
        public string GetValue(string name)
        {
            using (var connection = Open())
            using (var command = new SqliteCommand("SELECT Value FROM Setting WHERE Name = @name", connection))
            {
                command.Parameters.AddWithValue("@name", (object)(name) ?? DBNull.Value);
                return command.ExecuteScalar() as string;
            }
        }

        public void SetValue(string name, string value)
        {
            using (var connection = Open())
            using (var command = new SqliteCommand("INSERT OR REPLACE INTO Setting (Name, Value) VALUES (@name, @value)", connection))
            {
                command.Parameters.AddWithValue("@name", (object)(name) ?? DBNull.Value);
                command.Parameters.AddWithValue("@value", (object)(value) ?? DBNull.Value);
                command.ExecuteNonQuery();
            }
        }

        private static void Execute(SqliteConnection connection, string sql)
        {
            using (var command = new SqliteCommand(sql, connection))
                command.ExecuteNonQuery();
        }
    }
}
