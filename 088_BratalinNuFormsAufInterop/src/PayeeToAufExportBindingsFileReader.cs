using System;
using System.IO;
using System.Collections.Generic;


namespace Bratalin.NuForms.AufInterop
{
    //
    // Reads the data file
    //
    public class PayeeToAufExportBindingsFileReader : NuFormDataReader
    {

        // Object to be filled
        public PayeeToAufExportBindings Load(string path)
        {
            // The whole file is read into memory and parsed the same way as an embedded resource.
            return this.Parse(File.ReadAllText(path));
        }

        // Define the file format
        private readonly int NUBCOLUMN_BINDINGS_AUFFIELD = 0;			// Index in the column list of columns for AufField
        /// <summary>
        /// The column indexes are zero-based positions within each BINDINGS line.
        /// </summary>
        private readonly int NUBCOLUMN_BINDINGS_SOURCECLASS = 1;		// Index in the column list of columns of ClassName
        private readonly int NUBCOLUMN_BINDINGS_SOURCEEXPR = 2;		// Index in the column list of columns of Property Expression
        private readonly int NUBCOLUMN_BINDINGS_SOURCEBINDINGTYPE = 3; // Index in the column list of columns of Binding Type  (IGLBindingExpression, BoundProperty, or BoundMethod)
        private readonly int NUBCOLUMN_BINDINGS_PIMCODE = 4;			// Index in the column list of columns of Pim Code (2 Chars)

        // Create object 
        public PayeeToAufExportBindings Parse(string nubFileText)
        {
            // Object to return
            PayeeToAufExportBindings propBindings = new PayeeToAufExportBindings();

            // All data will be put into these two structures
            Dictionary<string, string> lineData;
            // Section name maps to its rows, and each row is a list of fields.
            Dictionary<string, List<List<string>>> sectionData;

            // Parse file into these to structures
            base.ParseFileData(nubFileText, "NUFORM PAYEE EXPORT BINDINGS", out lineData, out sectionData);

            // Get the section data
            foreach (string sectionName in sectionData.Keys)
            {
                foreach (List<string> fields in sectionData[sectionName])
                {
                    // Rows from any other section are ignored.
                    if (sectionName == "BINDINGS")
                    {
                        // Enum.Parse is case-sensitive and throws on an unknown binding type,
                        // which stops the whole load.
                        PayeeToAufExportBinding propBinding = new PayeeToAufExportBinding
                        {
                            BindTo = base.GetLineField_String(fields, this.NUBCOLUMN_BINDINGS_AUFFIELD),
                            ClassName = base.GetLineField_String(fields, this.NUBCOLUMN_BINDINGS_SOURCECLASS),
                            PropertyExpr = base.GetLineField_String(fields, this.NUBCOLUMN_BINDINGS_SOURCEEXPR),
                            BindingType = (PayeeToAufBindingType)Enum.Parse(typeof(PayeeToAufBindingType), base.GetLineField_String(fields, this.NUBCOLUMN_BINDINGS_SOURCEBINDINGTYPE)),
                            PimCode = base.GetLineField_String(fields, this.NUBCOLUMN_BINDINGS_PIMCODE),
                        };
                        // Bindings keep their file order, so the fields of each record are filled
                        // in that same order.
                        propBindings.Add(propBinding);
                    }
                }
            }

            // Return object
            return propBindings;
        }
    }
}
