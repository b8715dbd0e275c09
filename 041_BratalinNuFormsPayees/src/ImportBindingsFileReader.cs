/*
 * Reads import binding definitions from text. Load reads a whole file into one string and hands it
 * to Parse. Parse lets the inherited ParseFileData split the text, under the import-bindings
 * title, into header values and named sections of field lines. Each BINDINGS line becomes one
 * ImportBinding, in line order.
 */
using System.Collections.Generic;
using System.IO;

namespace Bratalin.NuForms.Payees
{
    public class ImportBindingsFileReader:NuFormDataReader
    {
        /// <summary>
        /// Column positions within a BINDINGS line: 0 is the class name, 1 the property path, 2 the
        /// source name.
        /// </summary>
        private readonly int FIELD_CLASSNAME = 0;
        private readonly int FIELD_PROPERTYNAME = 1;
        private readonly int FIELD_FIELDNAME = 2;

        public ImportBindings Load(string path)
        {
            string text = File.ReadAllText(path);
            return Parse(text);
        }

        public ImportBindings Parse(string text)
        {
            ImportBindings results = new ImportBindings();

            Dictionary<string, string> headerData = null;
            Dictionary<string, List<List<string>>> sectionData = null;

            ParseFileData(text, "NUFORM PAYEE IMPORT BINDINGS", out headerData, out sectionData);

            // Every section is walked, but only BINDINGS lines produce bindings; lines in other
            // sections are passed over.
            foreach (string sectionName in sectionData.Keys)
            {
                foreach (List<string> line in sectionData[sectionName])
                {
                    switch (sectionName)
                    {
                        case "BINDINGS":
                            results.Add(new ImportBinding()
                            {
                                ClassName = GetLineField_String(line, FIELD_CLASSNAME),
                                PropertyExpr = GetLineField_String(line, FIELD_PROPERTYNAME),
                                BindTo = GetLineField_String(line, FIELD_FIELDNAME)
                            });
                            break;
                        default:
                            break;
                    }
                }
            }

            return results;
        }
    }
}
