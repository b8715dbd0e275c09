/*
 * Reads a payee export bindings file and turns each line of its BINDINGS section into a
 * PayeeToFormExportBinding. The base reader splits the text into header properties and named
 * sections of column lists. This class maps only the columns of BINDINGS lines. It ignores the
 * properties and every other section.
 */
using System.Collections.Generic;
using System.IO;

namespace Bratalin.NuForms.Payees
{
    public class PayeeToFormExportBindingsFileReader : NuFormDataReader
    {
        /// <summary>
        /// Column positions within a BINDINGS line: the form field name is column 0, then source
        /// class, property expression, binding type and item number in columns 1 to 4.
        /// </summary>
        readonly int NUBCOLUMN_BINDINGS_SOURCECLASS = 1;
        readonly int NUBCOLUMN_BINDINGS_SOURCEEXPR = 2;
        readonly int NUBCOLUMN_BINDINGS_SOURCEBINDINGTYPE = 3;
        readonly int NUBCOLUMN_BINDINGS_SOURCEITEMNUMBER = 4;
        readonly int NUBCOLUMN_BINDINGS_FIELDNAME = 0;

        public PayeeToFormExportBindings Load(string path)
        {
            return Parse(File.ReadAllText(path));
        }

        public PayeeToFormExportBindings Parse(string nubFileText)
        {
            var bindings = new PayeeToFormExportBindings();

            Dictionary<string, string> properties = null;
            Dictionary<string, List<List<string>>> sectionData = null;

            base.ParseFileData(nubFileText, "NUFORM PAYEE EXPORT BINDINGS", out properties, out sectionData);

            // Bindings are added in section order and then line order, so the returned collection
            // follows the file.
            foreach (var section in sectionData.Keys)
            {
                foreach (var line in sectionData[section])
                {
                    switch (section)
                    {
                        case "BINDINGS":

                            // BindingType must match a PayeeToFormBindingType member name, since
                            // Enum.Parse throws otherwise; ItemNumber goes through the
                            // nullable-int helper, so it can come back null.
                            PayeeToFormExportBinding binding = new PayeeToFormExportBinding
                            {
                                BindTo = GetLineField_String(line, NUBCOLUMN_BINDINGS_FIELDNAME),
                                ClassName = GetLineField_String(line, NUBCOLUMN_BINDINGS_SOURCECLASS),
                                PropertyExpr = GetLineField_String(line, NUBCOLUMN_BINDINGS_SOURCEEXPR),
                                BindingType = (PayeeToFormBindingType)System.Enum.Parse(typeof(PayeeToFormBindingType), GetLineField_String(line, NUBCOLUMN_BINDINGS_SOURCEBINDINGTYPE)),
                                ItemNumber = GetLineField_NullableInt(line, NUBCOLUMN_BINDINGS_SOURCEITEMNUMBER)
                            };

                            bindings.Add(binding);
                            break;
                    }
                }
            }
            
            return bindings;
        }
    }
}
