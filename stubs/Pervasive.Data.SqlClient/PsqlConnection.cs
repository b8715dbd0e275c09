// Stands in for PsqlConnection of the database engine's ADO.NET provider Pervasive.Data.SqlClient (a vendor
// assembly no registry serves). The engine's connection string (Server=..;DBQ=..;UID=..;PWD=..) is mapped to
// the PostgreSQL database of that name (lower case, as the engine ignores case) on that server, reached
// through Npgsql. The environment variables PSQL_PG_HOST and PSQL_PG_PORT, when set, point every connection
// at that PostgreSQL server instead (e.g. 127.0.0.1); the port is 5432 otherwise. A statement waits at most two
// seconds for a lock held by another connection, then fails as the engine's locked record or table.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Npgsql;

namespace Pervasive.Data.SqlClient
{
    public sealed class PsqlConnection : DbConnection
    {
        private string m_connectionString = string.Empty;
        private NpgsqlConnection m_inner;
        private string m_database = string.Empty;
        internal PsqlTransaction CurrentTransaction;

        public PsqlConnection()
        {
        }

        public PsqlConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString
        {
            get { return m_connectionString; }
            set
            {
                if (m_inner != null && m_inner.State != ConnectionState.Closed)
                    throw new InvalidOperationException("The connection string cannot be changed while the connection is open.");
                m_connectionString = value ?? string.Empty;
                m_inner = null;
            }
        }

        public override string Database { get { return m_inner != null && m_inner.State == ConnectionState.Open ? m_inner.Database : m_database; } }

        public override string DataSource { get { return Parse(m_connectionString).Get("server"); } }

        public override string ServerVersion { get { return Inner.ServerVersion; } }

        public override ConnectionState State { get { return m_inner == null ? ConnectionState.Closed : m_inner.State; } }

        internal NpgsqlConnection Inner
        {
            get
            {
                if (m_inner == null)
                    m_inner = new NpgsqlConnection(BuildNpgsqlConnectionString(m_connectionString, out m_database));
                return m_inner;
            }
        }

        public override void Open()
        {
            try
            {
                Inner.Open();
                using (NpgsqlCommand lockWait = new NpgsqlCommand("SET lock_timeout = '2s'", m_inner))
                    lockWait.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw PsqlException.From(e);
            }
        }

        public override void Close()
        {
            if (CurrentTransaction != null)
                CurrentTransaction.Dispose();
            CurrentTransaction = null;
            if (m_inner != null)
                m_inner.Close();
        }

        public override void ChangeDatabase(string databaseName)
        {
            Inner.ChangeDatabase(databaseName.ToLowerInvariant());
        }

        public new PsqlTransaction BeginTransaction()
        {
            return (PsqlTransaction)BeginDbTransaction(IsolationLevel.Unspecified);
        }

        public new PsqlTransaction BeginTransaction(IsolationLevel isolationLevel)
        {
            return (PsqlTransaction)BeginDbTransaction(isolationLevel);
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            try
            {
                // PostgreSQL has no dirty reads; the engine's ReadUncommitted becomes ReadCommitted.
                if (isolationLevel == IsolationLevel.ReadUncommitted || isolationLevel == IsolationLevel.Chaos)
                    isolationLevel = IsolationLevel.ReadCommitted;
                else if (isolationLevel == IsolationLevel.Snapshot)
                    isolationLevel = IsolationLevel.RepeatableRead;
                CurrentTransaction = new PsqlTransaction(this, Inner.BeginTransaction(isolationLevel));
                return CurrentTransaction;
            }
            catch (Exception e)
            {
                throw PsqlException.From(e);
            }
        }

        public new PsqlCommand CreateCommand()
        {
            return new PsqlCommand(null, this);
        }

        protected override DbCommand CreateDbCommand()
        {
            return CreateCommand();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Close();
                if (m_inner != null)
                    m_inner.Dispose();
                m_inner = null;
            }
            base.Dispose(disposing);
        }

        public static void ClearAllPools()
        {
            NpgsqlConnection.ClearAllPools();
        }

        public static void ClearPool(PsqlConnection connection)
        {
            if (connection != null && connection.m_inner != null)
                NpgsqlConnection.ClearPool(connection.m_inner);
        }

        // ---- connection string ------------------------------------------------------------------------

        private sealed class Keys : Dictionary<string, string>
        {
            public Keys() : base(StringComparer.OrdinalIgnoreCase) { }
            public string Get(string key) { string v; return TryGetValue(key, out v) ? v : null; }
        }

        private static Keys Parse(string connectionString)
        {
            Keys keys = new Keys();
            foreach (string part in (connectionString ?? string.Empty).Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq <= 0) continue;
                string key = part.Substring(0, eq).Trim().ToLowerInvariant();
                string value = part.Substring(eq + 1).Trim();
                switch (key)
                {
                    case "server": case "server name": case "host": case "data source": key = "server"; break;
                    case "dbq": case "database": case "database name": case "server dsn": case "initial catalog": case "location": key = "database"; break;
                    case "uid": case "user id": case "user": case "username": key = "user"; break;
                    case "pwd": case "password": key = "password"; break;
                }
                keys[key] = value;
            }
            return keys;
        }

        internal static string BuildNpgsqlConnectionString(string connectionString, out string database)
        {
            Keys keys = Parse(connectionString);
            NpgsqlConnectionStringBuilder b = new NpgsqlConnectionStringBuilder();
            string host = Environment.GetEnvironmentVariable("PSQL_PG_HOST");
            if (string.IsNullOrEmpty(host))
                host = keys.Get("server");
            if (string.IsNullOrEmpty(host))
                host = "localhost";
            b.Host = host.ToLowerInvariant();
            string port = Environment.GetEnvironmentVariable("PSQL_PG_PORT");
            b.Port = string.IsNullOrEmpty(port) ? 5432 : int.Parse(port);
            database = (keys.Get("database") ?? string.Empty).ToLowerInvariant();
            if (database.Length > 0)
                b.Database = database;
            string user = keys.Get("user");
            if (!string.IsNullOrEmpty(user))
                b.Username = user.ToLowerInvariant();
            string password = keys.Get("password");
            if (password != null)
                b.Password = password;
            int lifetime;
            if (int.TryParse(keys.Get("connection lifetime"), out lifetime) && lifetime > 0)
            {
                // Npgsql refuses an idle lifetime shorter than its pruning interval.
                b.ConnectionPruningInterval = Math.Min(b.ConnectionPruningInterval, lifetime);
                b.ConnectionIdleLifetime = lifetime;
            }
            return b.ConnectionString;
        }
    }
}
