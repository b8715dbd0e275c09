/*
 * Data source resolved by looking up ColumnName in a DelimitedLine; unknown names yield an empty
 * string.
 */
using System;

namespace Bratalin.NuForms.DelimitedImporter
{
    public class DelimColumnDataSource : IDelimDataSource
    {
        public string ColumnName { get; set; }

        public override string ToString()
        {
            return String.Format("Column Name={0}", ColumnName);
        }
    }
}
