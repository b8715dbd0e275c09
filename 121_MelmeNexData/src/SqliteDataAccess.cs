using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using MelmeNex.Core;
using Microsoft.Data.Sqlite;

namespace MelmeNex.Data
{
    /// <summary>
    /// ISQLDataAccess over a SQLite database file. Each call opens its own connection, so the
    /// adapter can be used from several threads. Guids are stored as text, enums as integers.
    /// </summary>
    public class SqliteDataAccess : ISQLDataAccess
    {
        private static readonly Regex s_namedPlaceholder = new Regex(@"[:@$]([A-Za-z_][A-Za-z0-9_]*)");

        public SqliteDataAccess(string databasePath)
        {
            DatabasePath = databasePath;
        }

        public string DatabasePath { get; private set; }

        public SqliteConnection OpenConnection()
        {
            var connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = DatabasePath }.ToString());
            connection.Open();
            return connection;
        }

        public object Execute(string sql, IList<Parameter> parameters, SqlExecutionType executionType)
        {
            SqliteConnection connection = OpenConnection();
            bool keepOpen = false;
            try
            {
                SqliteCommand command = connection.CreateCommand();
                command.CommandText = BindParameters(sql, parameters ?? new List<Parameter>(), command);
                switch (executionType)
                {
                    case SqlExecutionType.ExecuteNonQuery:
                        return command.ExecuteNonQuery();
                    case SqlExecutionType.ExecuteScalar:
                        return command.ExecuteScalar();
                    case SqlExecutionType.ExecuteReader:
                        keepOpen = true;
                        return command.ExecuteReader(CommandBehavior.CloseConnection);
                    default:
                        using (SqliteDataReader reader = command.ExecuteReader())
                        {
                            DataTable table = new DataTable();
                            table.Load(reader);
                            return table;
                        }
                }
            }
            finally
            {
                if (!keepOpen)
                    connection.Dispose();
            }
        }

        /// <summary>
        /// Adds the parameters to the command and numbers the statement's "?" placeholders
        /// (?1, ?2, ...) so that the parameters not named in the statement fill them in order.
        /// </summary>
        private static string BindParameters(string sql, IList<Parameter> parameters, SqliteCommand command)
        {
            var named = new HashSet<string>(s_namedPlaceholder.Matches(sql).Cast<Match>().Select(m => m.Groups[1].Value), StringComparer.OrdinalIgnoreCase);
            sql = NumberAnonymousPlaceholders(sql);
            int position = 0;
            foreach (Parameter p in parameters)
            {
                string bare = (p.Name ?? string.Empty).TrimStart(':', '@', '$');
                string name = named.Contains(bare) ? p.Name : "?" + (++position);
                command.Parameters.AddWithValue(name, ToDbValue(p.Value));
            }
            return sql;
        }

        private static string NumberAnonymousPlaceholders(string sql)
        {
            var result = new StringBuilder(sql.Length + 8);
            int count = 0;
            char quote = '\0';
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i];
                if (quote != '\0')
                {
                    if (c == quote)
                        quote = '\0';
                }
                else if (c == '\'' || c == '"')
                {
                    quote = c;
                }
                else if (c == '?' && (i + 1 >= sql.Length || !char.IsDigit(sql[i + 1])))
                {
                    result.Append('?').Append(++count);
                    continue;
                }
                result.Append(c);
            }
            return result.ToString();
        }

        private static object ToDbValue(object value)
        {
            if (value == null)
                return DBNull.Value;
            if (value is Guid)
                return value.ToString();
            if (value is Enum)
                return Convert.ToInt64(value);
            return value;
        }
    }
}
