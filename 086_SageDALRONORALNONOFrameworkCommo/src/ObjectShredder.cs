using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace Sage.DALRONO.RALNONO.Framework.Common
{
    /// <summary>
    /// Copies a sequence of objects (typically anonymous LINQ results) into a DataTable: one column
    /// per public property or field of T, named after it, one row per object. A simple T (a
    /// primitive, string, decimal, DateTime, Guid) gives a single column named "Value".
    /// </summary>
    public class ObjectShredder<T>
    {
        private readonly MemberInfo[] m_members;
        private readonly bool m_isSimple;

        public ObjectShredder()
        {
            Type type = typeof(T);
            m_isSimple = type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                         || type == typeof(DateTime) || type == typeof(Guid) || Nullable.GetUnderlyingType(type) != null;
            var members = new List<MemberInfo>();
            if (!m_isSimple)
            {
                members.AddRange(type.GetProperties(BindingFlags.Public | BindingFlags.Instance));
                members.AddRange(type.GetFields(BindingFlags.Public | BindingFlags.Instance));
            }
            m_members = members.ToArray();
        }

        /// <summary>
        /// Loads every item of source into table (a new table when null), adding the columns the
        /// table lacks. Rows are loaded with options, or as unchanged rows when options is null.
        /// </summary>
        public DataTable Shred(IEnumerable<T> source, DataTable table, LoadOption? options)
        {
            if (table == null)
                table = new DataTable(typeof(T).Name);

            table.BeginLoadData();
            try
            {
                if (m_isSimple)
                {
                    AddColumn(table, "Value", typeof(T));
                }
                else
                {
                    foreach (MemberInfo member in m_members)
                        AddColumn(table, member.Name, member is PropertyInfo p ? p.PropertyType : ((FieldInfo)member).FieldType);
                }

                foreach (T item in source)
                {
                    object[] values = new object[table.Columns.Count];
                    for (int i = 0; i < values.Length; i++)
                        values[i] = DBNull.Value;

                    if (m_isSimple)
                    {
                        values[table.Columns["Value"].Ordinal] = (object)item ?? DBNull.Value;
                    }
                    else if (item != null)
                    {
                        foreach (MemberInfo member in m_members)
                        {
                            object value = member is PropertyInfo p ? p.GetValue(item, null) : ((FieldInfo)member).GetValue(item);
                            values[table.Columns[member.Name].Ordinal] = value ?? DBNull.Value;
                        }
                    }

                    if (options.HasValue)
                        table.LoadDataRow(values, options.Value);
                    else
                        table.LoadDataRow(values, true);
                }
            }
            finally
            {
                table.EndLoadData();
            }
            return table;
        }

        private static void AddColumn(DataTable table, string name, Type type)
        {
            if (!table.Columns.Contains(name))
                table.Columns.Add(name, Nullable.GetUnderlyingType(type) ?? type);
        }
    }
}
