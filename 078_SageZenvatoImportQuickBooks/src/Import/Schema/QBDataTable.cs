// The common shape of the typed data sets of the source company's data: a table whose rows are of one
// typed row class (so that Select and the indexer hand out typed rows), and a row whose string columns
// read as empty when the source left them out.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema
{
    public abstract class QBDataTable<TRow> : DataTable, IEnumerable<TRow> where TRow : DataRow
    {
        protected QBDataTable(string name, params (string Name, Type Type)[] columns) : base(name)
        {
            foreach (var c in columns)
                Columns.Add(c.Name, c.Type);
        }

        public TRow this[int index] => (TRow)Rows[index];

        public int Count => Rows.Count;

        public IEnumerator<TRow> GetEnumerator()
        {
            foreach (DataRow row in Rows)
                yield return (TRow)row;
        }

        IEnumerator IEnumerable.GetEnumerator() => Rows.GetEnumerator();

        protected override DataTable CreateInstance() => (DataTable)Activator.CreateInstance(GetType());

        protected override Type GetRowType() => typeof(TRow);

        protected override DataRow NewRowFromBuilder(DataRowBuilder builder) =>
            (TRow)Activator.CreateInstance(typeof(TRow), builder);

    }

    public abstract class QBDataRow : DataRow
    {
        protected QBDataRow(DataRowBuilder builder) : base(builder) { }

        protected string GetString(string column) => IsNull(column) ? string.Empty : (string)this[column];

        protected T Get<T>(string column)
        {
            if (IsNull(column))
                throw new StrongTypingException("The value for column '" + column + "' in table '" + Table.TableName + "' is DBNull.", null);
            return (T)this[column];
        }
    }
}
