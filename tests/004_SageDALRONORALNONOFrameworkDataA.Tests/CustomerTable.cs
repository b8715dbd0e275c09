using System;
using System.Data;
using System.IO;
using System.Text;
using Npgsql;
using Sage.Zenvato.DataAccess;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.DALRONO.RALNONO.Framework.DataAccess.Tests
{
    /// <summary>
    /// The engine-specific DbManager the program joins to the framework (050's PervasiveDbManager, over the
    /// PostgreSQL server .ci/run starts), on a database of its own holding one Customer table.
    /// </summary>
    public static class CustomerTable
    {
        public const string Server = "127.0.0.1", Database = "zv_004_dal", User = "master", Password = "<database-password>";

        static bool s_created;

        // The database is made once a run; each test starts on an empty Customer table.
        public static void Create()
        {
            if (!s_created)
            {
                string admin = string.Format("Host={0};Database=postgres;Username={1};Password={2}", Server, User, Password);
                using (var c = new NpgsqlConnection(admin))
                {
                    c.Open();
                    using (var cmd = new NpgsqlCommand("DROP DATABASE IF EXISTS " + Database + "; CREATE DATABASE " + Database, c))
                        cmd.ExecuteNonQuery();
                }
                s_created = true;
            }
            PervasiveDbManager.SetSingletonInstance();
            DbManager.Instance.SetDefaultDatabase(new ConnectionParameters(Server, Database, User, Password));
            using (DbOperationContext op = DbManager.Instance.GetOperationContext(true))
            using (IDbCommand cmd = op.CreateCommand("DROP TABLE IF EXISTS Customer; CREATE TABLE Customer (CustomerId INTEGER PRIMARY KEY, Name VARCHAR(40) NOT NULL, Balance NUMERIC(19,4), Revision INTEGER)"))
                cmd.ExecuteNonQuery();
        }
    }

    public enum CustomerProperty { CustomerId, Name, Balance }

    /// <summary>One Customer row as a table's DHO holds it.</summary>
    public sealed class CustomerDHO : EntityDHO
    {
        public int Id;
        public string Name;
        public decimal Balance;
        public override KeyInfoBase Key { get { return new KeyInfo<int>(Id); } }
        public override Revision CreateNewRevision() { return new IntRevision(); }
    }

    /// <summary>The Customer table's DLO: its columns, insert/update text and parameters.</summary>
    public sealed class CustomerDLO : EntityDLO
    {
        public override string TableName { get { return "Customer"; } }
        public override string RevisionColumnNames { get { return "Revision"; } }
        public override string PrimaryKeyColumnNames { get { return "CustomerId"; } }
        public override EntityDHO CreateDHO() { return new CustomerDHO(); }
        public override KeyInfoBase GetKeyFromReader(IDataRecord reader) { return new KeyInfo<int>(Convert.ToInt32(reader["CustomerId"])); }
        public override Revision GetRevisionFromReader(IDataRecord reader, int columnIndex) { return new IntRevision(Convert.ToUInt32(reader.GetValue(columnIndex))); }
        protected override string[] LookupKeyColumnNames(KeyInfoBase key) { return new[] { "CustomerId" }; }
        public override string ColumnNameFromEnum(Enum value) { return value.ToString(); }
        protected override string SelectFieldsForGroup(int groupNumber) { return "CustomerId, Name, Balance, Revision"; }
        protected override string GetUpdateColumnsForGroup(int groupNumber) { return "Name = @Name, Balance = @Balance, Revision = @NewRevision"; }
        protected override string GetWhereClause() { return "CustomerId = @Id AND Revision = @Revision"; }

        protected override void GetInsertColumns(StringBuilder columnNames, StringBuilder paramStr)
        {
            columnNames.Append("CustomerId, Name, Balance, Revision");
            paramStr.Append("@Id, @Name, @Balance, @NewRevision");
        }

        protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO dho, ref int currentColumn)
        {
            var row = (CustomerDHO)dho;
            row.Id = Convert.ToInt32(record.GetValue(currentColumn++));
            row.Name = record.GetString(currentColumn++);
            row.Balance = Convert.ToDecimal(record.GetValue(currentColumn++));
            row.Revision = GetRevisionFromReader(record, currentColumn++);
            row.IsUnchanged = true;
        }

        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext op, bool isReusingCmd)
        {
            var row = (CustomerDHO)baseDHO;
            AddParameter(command, isReusingCmd, "@Id", DbType.Int32, row.Id);
            AddParameter(command, isReusingCmd, "@Name", DbType.String, row.Name);
            AddParameter(command, isReusingCmd, "@Balance", DbType.Decimal, row.Balance);
            AddParameter(command, isReusingCmd, "@NewRevision", DbType.Int64, ((IntRevision)row.Revision).RevisionNumber + 1);
        }

        protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext op, bool isReusingCmd)
        {
            var row = (CustomerDHO)baseDHO;
            AddParameter(command, isReusingCmd, "@Name", DbType.String, row.Name);
            AddParameter(command, isReusingCmd, "@Balance", DbType.Decimal, row.Balance);
            AddParameter(command, isReusingCmd, "@NewRevision", DbType.Int64, ((IntRevision)row.Revision).RevisionNumber + 1);
        }

        protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
        {
            var row = (CustomerDHO)dho;
            IDbDataParameter parm = (CustomerProperty)sortOrder.Property == CustomerProperty.Name
                ? DbManager.Instance.CreateParameter(parameterName, row.Name, DbType.String)
                : DbManager.Instance.CreateParameter(parameterName, row.Id, DbType.Int32);
            command.Parameters.Add(parm);
            return parm;
        }

        protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext op, bool isReusingCmd)
        {
            var row = (CustomerDHO)baseDHO;
            AddParameter(command, isReusingCmd, "@Id", DbType.Int32, row.Id);
            AddParameter(command, isReusingCmd, "@Revision", DbType.Int64, ((IntRevision)row.Revision).RevisionNumber);
        }
    }
}
