/*
 * Data source whose value is the decimal sum of its Operands, which may themselves be additions.
 */
using System.Collections.Generic;

namespace Bratalin.NuForms.DelimitedImporter
{
    public class DelimAdditionDataSource : IDelimDataSource
    {
        public List<IDelimDataSource> Operands { get; set; }

        public DelimAdditionDataSource()
        {
            Operands = new List<IDelimDataSource>();
        }
    }
}
