// Stands in for PsqlDataReader of the database engine's ADO.NET provider Pervasive.Data.SqlClient. The rows
// of every result are read from Npgsql when the command runs and kept here; the typed getters convert as the
// engine's provider does (a SMALLINT read with GetByte or GetBoolean, a BINARY(16) read with GetGuid, a
// one-character string read with GetChar). Column names come back as PostgreSQL keeps them (lower case);
// lookups by name ignore case.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using Npgsql;

namespace Pervasive.Data.SqlClient
{
    public sealed class PsqlDataReader : DbDataReader
    {
        private sealed class Result
        {
            public string[] Names;
            public Type[] Types;
            public string[] TypeNames;
            public readonly List<object[]> Rows = new List<object[]>();
        }

        private readonly List<Result> m_results = new List<Result>();
        private readonly int m_recordsAffected = -1;
        private int m_result;
        private int m_row = -1;
        private bool m_closed;
        internal PsqlConnection ConnectionToClose;

        internal PsqlDataReader(NpgsqlDataReader inner)
        {
            if (inner == null)
            {
                m_results.Add(new Result { Names = new string[0], Types = new Type[0], TypeNames = new string[0] });
                return;
            }
            do
            {
                int n = inner.FieldCount;
                Result r = new Result { Names = new string[n], Types = new Type[n], TypeNames = new string[n] };
                for (int i = 0; i < n; i++)
                {
                    r.Names[i] = inner.GetName(i);
                    r.Types[i] = inner.GetFieldType(i);
                    r.TypeNames[i] = inner.GetDataTypeName(i);
                }
                while (inner.Read())
                {
                    object[] row = new object[n];
                    inner.GetValues(row);
                    r.Rows.Add(row);
                }
                m_results.Add(r);
            } while (inner.NextResult());
            if (m_results.Count == 0)
                m_results.Add(new Result { Names = new string[0], Types = new Type[0], TypeNames = new string[0] });
            m_recordsAffected = inner.RecordsAffected;
        }

        private Result Current { get { return m_results[m_result]; } }

        private object[] Row
        {
            get
            {
                if (m_row < 0 || m_row >= Current.Rows.Count)
                    throw new InvalidOperationException("No current row.");
                return Current.Rows[m_row];
            }
        }

        public override int Depth { get { return 0; } }

        public override int FieldCount { get { return Current.Names.Length; } }

        public override bool HasRows { get { return Current.Rows.Count > 0; } }

        public override bool IsClosed { get { return m_closed; } }

        public override int RecordsAffected { get { return m_recordsAffected; } }

        public override object this[int ordinal] { get { return GetValue(ordinal); } }

        public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }

        public override bool Read()
        {
            if (m_closed) return false;
            if (m_row < Current.Rows.Count) m_row++;
            return m_row < Current.Rows.Count;
        }

        public override bool NextResult()
        {
            if (m_closed || m_result + 1 >= m_results.Count) return false;
            m_result++;
            m_row = -1;
            return true;
        }

        public override void Close()
        {
            m_closed = true;
            if (ConnectionToClose != null)
                ConnectionToClose.Close();
            ConnectionToClose = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Close();
            base.Dispose(disposing);
        }

        public override string GetName(int ordinal) { return Current.Names[ordinal]; }

        public override int GetOrdinal(string name)
        {
            string[] names = Current.Names;
            for (int i = 0; i < names.Length; i++)
                if (names[i] == name) return i;
            for (int i = 0; i < names.Length; i++)
                if (string.Equals(names[i], name, StringComparison.OrdinalIgnoreCase)) return i;
            throw new IndexOutOfRangeException("No column named " + name);
        }

        public override Type GetFieldType(int ordinal) { return Current.Types[ordinal]; }

        public override string GetDataTypeName(int ordinal) { return Current.TypeNames[ordinal]; }

        public override object GetValue(int ordinal) { return Row[ordinal]; }

        public override int GetValues(object[] values)
        {
            int n = Math.Min(values.Length, FieldCount);
            Array.Copy(Row, values, n);
            return n;
        }

        public override bool IsDBNull(int ordinal) { return Row[ordinal] == null || Row[ordinal] is DBNull; }

        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public override bool GetBoolean(int ordinal)
        {
            object v = GetValue(ordinal);
            string s = v as string;
            if (s != null)
            {
                s = s.Trim();
                return s == "1" || s.Equals("t", StringComparison.OrdinalIgnoreCase) || s.Equals("true", StringComparison.OrdinalIgnoreCase);
            }
            return Convert.ToBoolean(v, Inv);
        }

        public override byte GetByte(int ordinal) { return Convert.ToByte(GetValue(ordinal), Inv); }

        public override short GetInt16(int ordinal) { return Convert.ToInt16(GetValue(ordinal), Inv); }

        public override int GetInt32(int ordinal) { return Convert.ToInt32(GetValue(ordinal), Inv); }

        public override long GetInt64(int ordinal) { return Convert.ToInt64(GetValue(ordinal), Inv); }

        public override float GetFloat(int ordinal) { return Convert.ToSingle(GetValue(ordinal), Inv); }

        public override double GetDouble(int ordinal) { return Convert.ToDouble(GetValue(ordinal), Inv); }

        public override decimal GetDecimal(int ordinal) { return Convert.ToDecimal(GetValue(ordinal), Inv); }

        public override string GetString(int ordinal)
        {
            object v = GetValue(ordinal);
            return v as string ?? Convert.ToString(v, Inv);
        }

        public override char GetChar(int ordinal)
        {
            object v = GetValue(ordinal);
            string s = v as string;
            if (s != null) return s.Length > 0 ? s[0] : '\0';
            return Convert.ToChar(v, Inv);
        }

        public override DateTime GetDateTime(int ordinal)
        {
            object v = GetValue(ordinal);
            if (v is TimeSpan) return new DateTime(((TimeSpan)v).Ticks);
            return Convert.ToDateTime(v, Inv);
        }

        public override Guid GetGuid(int ordinal)
        {
            object v = GetValue(ordinal);
            if (v is Guid) return (Guid)v;
            byte[] b = v as byte[];
            if (b != null) return new Guid(b);
            return new Guid(Convert.ToString(v, Inv));
        }

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            byte[] data = (byte[])GetValue(ordinal);
            if (buffer == null) return data.Length;
            int n = (int)Math.Max(0, Math.Min(length, data.Length - dataOffset));
            Array.Copy(data, dataOffset, buffer, bufferOffset, n);
            return n;
        }

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
        {
            string data = GetString(ordinal);
            if (buffer == null) return data.Length;
            int n = (int)Math.Max(0, Math.Min(length, data.Length - dataOffset));
            data.CopyTo((int)dataOffset, buffer, bufferOffset, n);
            return n;
        }

        public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }

        public override DataTable GetSchemaTable()
        {
            DataTable t = new DataTable("SchemaTable");
            t.Columns.Add("ColumnName", typeof(string));
            t.Columns.Add("ColumnOrdinal", typeof(int));
            t.Columns.Add("ColumnSize", typeof(int));
            t.Columns.Add("DataType", typeof(Type));
            t.Columns.Add("DataTypeName", typeof(string));
            t.Columns.Add("AllowDBNull", typeof(bool));
            for (int i = 0; i < FieldCount; i++)
                t.Rows.Add(GetName(i), i, -1, GetFieldType(i), GetDataTypeName(i), true);
            return t;
        }
    }
}
