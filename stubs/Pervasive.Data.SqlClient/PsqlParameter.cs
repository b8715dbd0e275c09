// Stands in for PsqlParameter and PsqlParameterCollection of the database engine's ADO.NET provider
// Pervasive.Data.SqlClient. Values go to PostgreSQL as untyped text (byte arrays as bytea), so that the server
// converts them to the column's type as the engine does (a bool or a number into a SMALLINT or BIT column, a
// DateTime into a DATE column).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using Npgsql;
using NpgsqlTypes;

namespace Pervasive.Data.SqlClient
{
    public sealed class PsqlParameter : DbParameter
    {
        private DbType m_dbType = DbType.String;
        private string m_name = string.Empty;
        private string m_sourceColumn = string.Empty;

        public PsqlParameter()
        {
            Direction = ParameterDirection.Input;
            SourceVersion = DataRowVersion.Current;
        }

        public override DbType DbType { get { return m_dbType; } set { m_dbType = value; } }

        public PsqlDbType PsqlDbType { get; set; }

        public override ParameterDirection Direction { get; set; }

        public override bool IsNullable { get; set; }

        public override string ParameterName { get { return m_name; } set { m_name = value ?? string.Empty; } }

        public override int Size { get; set; }

        public override string SourceColumn { get { return m_sourceColumn; } set { m_sourceColumn = value ?? string.Empty; } }

        public override bool SourceColumnNullMapping { get; set; }

        public override DataRowVersion SourceVersion { get; set; }

        public override object Value { get; set; }

        public override byte Precision { get; set; }

        public override byte Scale { get; set; }

        public override void ResetDbType()
        {
            m_dbType = DbType.String;
        }

        internal NpgsqlParameter ToNpgsql(string name)
        {
            NpgsqlParameter p = new NpgsqlParameter();
            p.ParameterName = name;
            object v = Value;
            if (v == null || v is DBNull)
            {
                p.NpgsqlDbType = NpgsqlDbType.Unknown;
                p.Value = DBNull.Value;
            }
            else if (v is byte[])
            {
                p.NpgsqlDbType = NpgsqlDbType.Bytea;
                p.Value = v;
            }
            else
            {
                p.NpgsqlDbType = NpgsqlDbType.Unknown;
                p.Value = Text(v);
            }
            return p;
        }

        private static string Text(object v)
        {
            if (v is bool)
                return (bool)v ? "1" : "0";
            if (v is DateTime)
                return ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture).TrimEnd('.');
            if (v is DateTimeOffset)
                return ((DateTimeOffset)v).ToString("yyyy-MM-dd HH:mm:ss.FFFFFFFzzz", CultureInfo.InvariantCulture);
            if (v is TimeSpan)
                return ((TimeSpan)v).ToString("c", CultureInfo.InvariantCulture);
            if (v is Enum)
                return Convert.ToInt64(v, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
            if (v is double)
                return ((double)v).ToString("R", CultureInfo.InvariantCulture);
            if (v is float)
                return ((float)v).ToString("R", CultureInfo.InvariantCulture);
            IConvertible c = v as IConvertible;
            string text = c != null ? c.ToString(CultureInfo.InvariantCulture) : v.ToString();
            // The engine's strings end at their first NUL (a one-character field left at '\0' is
            // empty); PostgreSQL's text holds no NUL.
            int end = text.IndexOf('\0');
            return end < 0 ? text : text.Substring(0, end);
        }
    }

    public sealed class PsqlParameterCollection : DbParameterCollection
    {
        private readonly List<PsqlParameter> m_list = new List<PsqlParameter>();

        internal List<PsqlParameter> List { get { return m_list; } }

        public override int Count { get { return m_list.Count; } }

        public override object SyncRoot { get { return ((ICollection)m_list).SyncRoot; } }

        public override bool IsFixedSize { get { return false; } }

        public override bool IsReadOnly { get { return false; } }

        public override bool IsSynchronized { get { return false; } }

        public new PsqlParameter this[int index] { get { return m_list[index]; } set { m_list[index] = value; } }

        public new PsqlParameter this[string name] { get { return (PsqlParameter)GetParameter(name); } set { SetParameter(name, value); } }

        public override int Add(object value)
        {
            m_list.Add((PsqlParameter)value);
            return m_list.Count - 1;
        }

        public PsqlParameter Add(PsqlParameter value)
        {
            m_list.Add(value);
            return value;
        }

        public override void AddRange(Array values)
        {
            foreach (object v in values) Add(v);
        }

        public override void Clear() { m_list.Clear(); }

        public override bool Contains(object value) { return m_list.Contains(value as PsqlParameter); }

        public override bool Contains(string value) { return IndexOf(value) >= 0; }

        public override void CopyTo(Array array, int index) { ((ICollection)m_list).CopyTo(array, index); }

        public override IEnumerator GetEnumerator() { return m_list.GetEnumerator(); }

        protected override DbParameter GetParameter(int index) { return m_list[index]; }

        protected override DbParameter GetParameter(string parameterName)
        {
            int i = IndexOf(parameterName);
            if (i < 0) throw new IndexOutOfRangeException("No parameter named " + parameterName);
            return m_list[i];
        }

        public override int IndexOf(object value) { return m_list.IndexOf(value as PsqlParameter); }

        public override int IndexOf(string parameterName)
        {
            string wanted = Bare(parameterName);
            for (int i = 0; i < m_list.Count; i++)
                if (string.Equals(Bare(m_list[i].ParameterName), wanted, StringComparison.OrdinalIgnoreCase)) return i;
            return -1;
        }

        public override void Insert(int index, object value) { m_list.Insert(index, (PsqlParameter)value); }

        public override void Remove(object value) { m_list.Remove(value as PsqlParameter); }

        public override void RemoveAt(int index) { m_list.RemoveAt(index); }

        public override void RemoveAt(string parameterName) { m_list.RemoveAt(IndexOf(parameterName)); }

        protected override void SetParameter(int index, DbParameter value) { m_list[index] = (PsqlParameter)value; }

        protected override void SetParameter(string parameterName, DbParameter value) { m_list[IndexOf(parameterName)] = (PsqlParameter)value; }

        /// <summary>A parameter name without the marker it may carry (:name, @name, ?name).</summary>
        internal static string Bare(string name)
        {
            return (name ?? string.Empty).TrimStart(':', '@', '?');
        }
    }
}
