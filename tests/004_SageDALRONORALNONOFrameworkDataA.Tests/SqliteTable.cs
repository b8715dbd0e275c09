using System;
using System.Data;
using System.IO;
using System.Text;
using System.Data.Common;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.DALRONO.RALNONO.Framework.DataAccess.Tests
{
    /// <summary>
    /// The engine-specific DbManager (the part leaves the engine to its subclass), here over an
    /// SQLite file through Mono's own ADO.NET provider, reached only by its System.Data interfaces.
    /// </summary>
    public sealed class SqliteDbManager : DbManager
    {
        static readonly DbProviderFactory Sqlite = (DbProviderFactory)Type.GetType(
            "Mono.Data.Sqlite.SqliteFactory, Mono.Data.Sqlite, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756", true)
            .GetField("Instance").GetValue(null);

        readonly string m_folder;

        /// <summary>Each database is a file named after it in the folder.</summary>
        public SqliteDbManager(string folder)
        {
            m_folder = folder;
            SetDefaultDatabase(new ConnectionParameters("localhost", "company"));
            SetSingleton(this);
        }

        protected override void BuildConnectionString(ConnectionParameters parameters)
        {
            parameters.ConnectionString = "Data Source=" + Path.Combine(m_folder, parameters.Database + ".db") + ";Version=3";
        }

        public override DbOperationContext GetOperationContext(bool openConnection)
        {
            return GetOperationContext(openConnection, DefaultConnectionParameters);
        }

        public override DbOperationContext GetOperationContext(bool openConnection, ConnectionParameters parameters)
        {
            IDbConnection connection = Sqlite.CreateConnection();
            connection.ConnectionString = parameters.ConnectionString;
            if (openConnection) connection.Open();
            return new DbOperationContext(connection);
        }

        public override IDbDataAdapter CreateDataAdapter(IDbCommand selectCmd)
        {
            DbDataAdapter adapter = Sqlite.CreateDataAdapter();
            adapter.SelectCommand = (DbCommand)selectCmd;
            return adapter;
        }
        public override void FillDataAdapter(IDbDataAdapter adapter, DataSet dataSet) { adapter.Fill(dataSet); }
        public override Exception TranslateDatabaseException(Exception exp) { return exp; }
        public override IDbDataParameter CreateParameter() { return Sqlite.CreateParameter(); }
        public override IDbDataParameter CreateParameter(string name, object value, DbType type, ParameterDirection direction)
        {
            DbParameter parameter = Sqlite.CreateParameter();
            parameter.ParameterName = name;
            parameter.DbType = type;
            parameter.Value = value;
            parameter.Direction = direction;
            return parameter;
        }
        public override IDbDataParameter CreateParameter(string name, object value, DbType type, ParameterDirection direction, int size)
        {
            IDbDataParameter parameter = CreateParameter(name, value, type, direction);
            parameter.Size = size;
            return parameter;
        }

        public static SqliteDbManager WithCustomerTable()
        {
            string folder = Path.Combine(Path.GetTempPath(), "dal" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var manager = new SqliteDbManager(folder);
            using (DbOperationContext op = manager.GetOperationContext(true))
            using (IDbCommand cmd = op.CreateCommand("CREATE TABLE Customer (CustomerId INTEGER PRIMARY KEY, Name TEXT NOT NULL, Balance NUMERIC, Revision INTEGER)"))
                cmd.ExecuteNonQuery();
            return manager;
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
            Add(command, "@Id", row.Id, DbType.Int32);
            Add(command, "@Name", row.Name, DbType.String);
            Add(command, "@Balance", row.Balance, DbType.Decimal);
            Add(command, "@NewRevision", ((IntRevision)row.Revision).RevisionNumber + 1, DbType.Int64);
        }

        protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext op, bool isReusingCmd)
        {
            var row = (CustomerDHO)baseDHO;
            Add(command, "@Name", row.Name, DbType.String);
            Add(command, "@Balance", row.Balance, DbType.Decimal);
            Add(command, "@NewRevision", ((IntRevision)row.Revision).RevisionNumber + 1, DbType.Int64);
        }

        protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext op, bool isReusingCmd)
        {
            var row = (CustomerDHO)baseDHO;
            Add(command, "@Id", row.Id, DbType.Int32);
            Add(command, "@Revision", ((IntRevision)row.Revision).RevisionNumber, DbType.Int64);
        }

        static void Add(IDbCommand command, string name, object value, DbType type)
        {
            command.Parameters.Add(DbManager.Instance.CreateParameter(name, value, type));
        }
    }
}
