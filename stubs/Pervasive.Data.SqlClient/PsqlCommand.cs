// Stands in for PsqlCommand of the database engine's ADO.NET provider Pervasive.Data.SqlClient. The command
// text is put into PostgreSQL's dialect (SqlTranslator) and run through Npgsql; ? markers take the parameters
// in their order, :name markers by name. A stored procedure is run as SELECT * FROM name(ARRAY[..]::text[]):
// PostgreSQL takes at most 100 arguments and the engine's procedures take more, so the procedure gets its
// parameters, in their order, as one text array, and returns its output parameters, in their order, as the
// columns of its first row (which take their values back when the command runs as a non-query). Rows are read in full when the command
// runs (PsqlDataReader), so that another command may run on the connection while they are read, as the engine
// allows.
using System;
using System.Data;
using System.Data.Common;
using System.Text;
using Npgsql;

namespace Pervasive.Data.SqlClient
{
    public sealed class PsqlCommand : DbCommand
    {
        private const string Savepoint = "psql_statement";
        private string m_text = string.Empty;
        private PsqlConnection m_connection;
        private PsqlTransaction m_transaction;
        private readonly PsqlParameterCollection m_parameters = new PsqlParameterCollection();

        public PsqlCommand()
        {
            CommandTimeout = 30;
            CommandType = CommandType.Text;
            UpdatedRowSource = UpdateRowSource.Both;
        }

        public PsqlCommand(string commandText) : this()
        {
            CommandText = commandText;
        }

        public PsqlCommand(string commandText, PsqlConnection connection) : this(commandText)
        {
            m_connection = connection;
        }

        public override string CommandText { get { return m_text; } set { m_text = value ?? string.Empty; } }

        public override int CommandTimeout { get; set; }

        public override CommandType CommandType { get; set; }

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource { get; set; }

        public new PsqlConnection Connection { get { return m_connection; } set { m_connection = value; } }

        protected override DbConnection DbConnection { get { return m_connection; } set { m_connection = (PsqlConnection)value; } }

        public new PsqlParameterCollection Parameters { get { return m_parameters; } }

        protected override DbParameterCollection DbParameterCollection { get { return m_parameters; } }

        public new PsqlTransaction Transaction { get { return m_transaction; } set { m_transaction = value; } }

        protected override DbTransaction DbTransaction { get { return m_transaction; } set { m_transaction = (PsqlTransaction)value; } }

        public new PsqlParameter CreateParameter()
        {
            return new PsqlParameter();
        }

        protected override DbParameter CreateDbParameter()
        {
            return CreateParameter();
        }

        public override void Cancel()
        {
        }

        public override void Prepare()
        {
        }

        public override int ExecuteNonQuery()
        {
            if (CommandType == CommandType.StoredProcedure)
                return Run(true, cmd =>
                {
                    using (NpgsqlDataReader reader = cmd.ExecuteReader())
                    {
                        // The rows a procedure touched are the rows it returned (one for a void one).
                        int rows = 0;
                        if (reader.Read())
                        {
                            rows++;
                            int column = 0;
                            foreach (PsqlParameter p in m_parameters.List)
                            {
                                if (p.Direction == ParameterDirection.Input)
                                    continue;
                                if (column < reader.FieldCount)
                                    p.Value = reader.GetValue(column);
                                column++;
                            }
                        }
                        while (reader.Read())
                            rows++;
                        return rows;
                    }
                });
            return Run(false, cmd => cmd == null ? 0 : cmd.ExecuteNonQuery());
        }

        public override object ExecuteScalar()
        {
            using (PsqlDataReader reader = ExecuteReader())
            {
                return reader.Read() && reader.FieldCount > 0 ? reader.GetValue(0) : null;
            }
        }

        public new PsqlDataReader ExecuteReader()
        {
            return ExecuteReader(CommandBehavior.Default);
        }

        public new PsqlDataReader ExecuteReader(CommandBehavior behavior)
        {
            PsqlDataReader reader = Run(true, cmd =>
            {
                if (cmd == null)
                    return new PsqlDataReader(null);
                using (NpgsqlDataReader inner = cmd.ExecuteReader())
                {
                    return new PsqlDataReader(inner);
                }
            });
            if ((behavior & CommandBehavior.CloseConnection) != 0)
                reader.ConnectionToClose = m_connection;
            return reader;
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return ExecuteReader(behavior);
        }

        private T Run<T>(bool rows, Func<NpgsqlCommand, T> action)
        {
            if (m_connection == null)
                throw new InvalidOperationException("The command has no connection.");
            if (m_connection.State != ConnectionState.Open)
                throw new InvalidOperationException("The connection is not open.");
            PsqlTransaction tx = m_transaction ?? m_connection.CurrentTransaction;
            NpgsqlTransaction guard = tx != null ? tx.Inner : null;
            try
            {
                using (NpgsqlCommand cmd = Build(rows))
                {
                    if (guard != null) guard.Save(Savepoint);
                    T result = action(cmd);
                    if (guard != null) guard.Release(Savepoint);
                    return result;
                }
            }
            catch (Exception e)
            {
                if (guard != null)
                {
                    try { guard.Rollback(Savepoint); } catch (Exception) { }
                }
                throw PsqlException.From(e, m_text);
            }
        }

        private NpgsqlCommand Build(bool rows)
        {
            string sql;
            int positional;
            if (CommandType == CommandType.StoredProcedure)
            {
                // Built directly (the engine's [..] would be an identifier to the translator).
                StringBuilder call = new StringBuilder("SELECT * FROM ");
                call.Append(m_text.Trim()).Append("(ARRAY[");
                for (int i = 0; i < m_parameters.Count; i++)
                    call.Append(i > 0 ? ", " : string.Empty).Append("CAST(@").Append(SqlTranslator.PositionalPrefix).Append(i + 1).Append(" AS text)");
                call.Append("]::text[])");
                sql = call.ToString();
                positional = m_parameters.Count;
            }
            else
            {
                sql = SqlTranslator.Translate(m_text, out positional);
            }
            if (sql.Trim().Length == 0)
                return null;

            NpgsqlCommand cmd = new NpgsqlCommand(sql, m_connection.Inner);
            cmd.CommandTimeout = CommandTimeout;
            if (positional > 0)
            {
                for (int i = 0; i < positional && i < m_parameters.Count; i++)
                    cmd.Parameters.Add(m_parameters[i].ToNpgsql(SqlTranslator.PositionalPrefix + (i + 1)));
            }
            else
            {
                foreach (PsqlParameter p in m_parameters.List)
                {
                    string name = PsqlParameterCollection.Bare(p.ParameterName);
                    if (name.Length > 0 && !cmd.Parameters.Contains(name))
                        cmd.Parameters.Add(p.ToNpgsql(name));
                }
            }
            return cmd;
        }
    }
}
