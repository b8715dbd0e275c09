// Stands in for PsqlTransaction of the database engine's ADO.NET provider Pervasive.Data.SqlClient: a
// PostgreSQL transaction (Npgsql). Each command run inside it is guarded by a savepoint, so that, as in the
// engine, a failed statement does not void the rest of the transaction.
using System;
using System.Data;
using System.Data.Common;
using Npgsql;

namespace Pervasive.Data.SqlClient
{
    public sealed class PsqlTransaction : DbTransaction
    {
        private PsqlConnection m_connection;
        internal NpgsqlTransaction Inner;

        internal PsqlTransaction(PsqlConnection connection, NpgsqlTransaction inner)
        {
            m_connection = connection;
            Inner = inner;
        }

        public new PsqlConnection Connection { get { return m_connection; } }

        protected override DbConnection DbConnection { get { return m_connection; } }

        public override IsolationLevel IsolationLevel { get { return Inner.IsolationLevel; } }

        public override void Commit()
        {
            try { Inner.Commit(); }
            catch (Exception e) { throw PsqlException.From(e); }
            finally { Done(); }
        }

        public override void Rollback()
        {
            try { Inner.Rollback(); }
            catch (Exception e) { throw PsqlException.From(e); }
            finally { Done(); }
        }

        private void Done()
        {
            if (m_connection != null && m_connection.CurrentTransaction == this)
                m_connection.CurrentTransaction = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && Inner != null)
            {
                Inner.Dispose();
                Done();
            }
            base.Dispose(disposing);
        }
    }
}
