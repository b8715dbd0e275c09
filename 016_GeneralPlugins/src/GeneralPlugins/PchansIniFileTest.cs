/*
 * Prints the path, program path, data path, install source and version of each PchansXXX INI entry
 * the base class collected. No drive lookups are made, and empty values print as empty text with
 * no placeholder. Execute returns true whether or not any entry is printed.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualBasic;
using System.IO;
using DiagnosticTest;

namespace GeneralPlugins
{
    public class PchansIniFileTest : ZenvatoDiagnosticTestBase, IDiagnosticTest
    {

        public string Name { get { return "PchansXXX.ini Check"; } }
        public string Description { get { return "Display the data of the PchAnsXXX.ini file."; } }
        public string Category { get { return "Ini Files"; } }

        public IEnumerable<string> Releases
        {
            get { return StandardReleases; }
        }

        public IEnumerable<string> Products
        {
            get { return new List<string>(); }
        }

        public IEnumerable<string> OperatingSystems
        {
            get { return StandardOperatingSystems; }
        }

        public string Version { get { return "1.0"; } }
        public bool Execute()
        {
            WriteLine();

            // The count is taken from the Zenvato INI list, while the loop runs over the Pchans
            // list.
            if (ZenvatoIniInfoList.Count > 0)
            {
                WriteLine("List of PchansXXX.ini files found:");
                WriteLine();
                // If the counted list has entries but this one is empty, only the header prints;
                // if the counted list is empty, the not-found text prints even when this list has
                // entries.
                foreach (PchansIniInfo pIni in PchansIniInfoList)
                {
                    WriteFormatLine("Path Name: {0}", pIni.PathName);
                    WriteFormatLine("Program Path: {0}", pIni.ProgramPath);
                    WriteFormatLine("Data Path: {0}", pIni.DataPath);
                    WriteFormatLine("Install Source: {0}", pIni.InstallSource);
                    WriteFormatLine("Version: {0}", pIni.Version);
                    WriteLine();
                }
            }
            else
            {
                WriteLine("No PchansXXX.ini file found");
                WriteLine();
            }
            return (true);
        }
    }
}
