// Stands in for PsqlCommand of the database engine's ADO.NET provider Pervasive.Data.SqlClient. The command
// text is put into PostgreSQL's dialect (SqlTranslator) and run through Npgsql; ? markers take the parameters
// in their order, :name markers by name. A stored procedure is run as CALL name(..) (as SELECT * FROM
// name(..) where rows are read), with the parameters in their order. Rows are read in full when the command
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
                StringBuilder call = new StringBuilder(rows ? "SELECT * FROM " : "CALL ");
                call.Append(m_text.Trim()).Append("(");
                for (int i = 0; i < m_parameters.Count; i++)
                    call.Append(i > 0 ? ", ?" : "?");
                call.Append(")");
                sql = SqlTranslator.Translate(call.ToString(), out positional);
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
