/*
 * Parsed TDX definition: Columns gives the field layout by list position and Bindings maps payee
 * properties to sources; both start empty.
 */
using System.Collections.Generic;

namespace Bratalin.NuForms.DelimitedImporter
{
    public class TdxFile
    {
        public DelimitedImportBindings Bindings { get; set; }
        public List<DelimitedColumn> Columns { get; set; }

        public TdxFile()
        {
            Bindings = new DelimitedImportBindings();
            Columns = new List<DelimitedColumn>();
        }
    }
}
