/*
 * Reads export binding definitions from text. Load reads a whole file into one string and hands it
 * to Parse. Parse lets the inherited ParseFileData split the text, under the export-bindings
 * title, into header values and named sections of field lines. Only lines in the BINDINGS section
 * become ExportBinding objects, and they keep their line order within that section.
 */
using System.Collections.Generic;
using System.IO;

namespace Bratalin.NuForms.Payees
{
    public class ExportBindingsFileReader : NuFormDataReader
    {
        /// <summary>
        /// Column positions within a BINDINGS line: 0 is the class name, 1 the property expression,
        /// 2 the destination name.
        /// </summary>
        private readonly int FIELD_CLASSNAME = 0;
        private readonly int FIELD_PROPERTYNAME = 1;
        private readonly int FIELD_FIELDNAME = 2;

        public ExportBindings Load(string path)
        {
            string text = File.ReadAllText(path);
            return Parse(text);
        }

        public ExportBindings Parse(string text)
        {
            ExportBindings results = new ExportBindings();

            Dictionary<string, string> headerData = null;
            Dictionary<string, List<List<string>>> sectionData = null;

            ParseFileData(text, "NUFORM PAYEE EXPORT BINDINGS", out headerData, out sectionData);

            // Every section is walked, but the switch keeps only BINDINGS lines, so lines in any
            // other section add nothing to the result.
            foreach (string sectionName in sectionData.Keys)
            {
                foreach (List<string> line in sectionData[sectionName])
                {
                    switch (sectionName)
                    {
                        case "BINDINGS":
                            results.Add(new ExportBinding()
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
