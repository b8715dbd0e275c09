/*
 * Searches each INI entry's data path, including every folder below it, for copies of Welvivio.exe
 * and for files matching WBT*.*, and reports each match found. The found flag is shared across all
 * entries, so the closing message depends on the whole run and not on a single data path. Entries
 * with an empty data path are skipped, and entries whose data path cannot be read are reported and
 * skipped.
 */
using DiagnosticTest;
using System.Collections.Generic;
using System.IO;
using System;

namespace PririRix.Diagnostic_Tests
{
    class CompanyFoldersCheck : ZenvatoDiagnosticTestBase, IDiagnosticTest
    {
        public string Name { get { return "Company Folders Check"; } }
        public string Description { get { return "Checks for Welvivio.exe and WBT*.* Files in all company folders"; } }
        public string Category { get { return "Data Path"; } }
        public IEnumerable<string> Releases { get { return StandardReleases; } }
        public IEnumerable<string> Products { get { return new List<string>(); } }
        public IEnumerable<string> OperatingSystems { get { return StandardOperatingSystems; } }
        public string Version { get { return "1.0"; } }

        public bool Execute()
        {

            WriteLine("");
            // found becomes true on any match in any entry. It stays false when the INI list is
            // empty, and when every data path is empty, unreadable or free of matches.
            bool found = false;
            if (ZenvatoIniInfoList.Count > 0)
            {
                foreach (ZenvatoIniInfo ini in ZenvatoIniInfoList)
                {
                    if (!String.IsNullOrEmpty(ini.DataPath))
                    {
                        DirectoryInfo di = new DirectoryInfo(ini.DataPath);
                        // Searches every subfolder of the data path. A data path that is missing
                        // or cannot be read is reported, and the next INI entry is checked.
                        FileInfo[] matchFiles;
                        FileInfo[] matchFiles2;
                        try
                        {
                            // With AllDirectories, files directly inside the data path are also
                            // matched. "WBT*.*" matches any file name that begins with WBT.
                            matchFiles = di.GetFiles("Welvivio.exe", System.IO.SearchOption.AllDirectories);
                            matchFiles2 = di.GetFiles("WBT*.*", System.IO.SearchOption.AllDirectories);
                        }
                        catch (Exception ex)
                        {
                            WriteFormatLine("Error: Data Path {0} could not be read: {1}", ini.DataPath, ex.Message);
                            continue;
                        }
                    
                        if (matchFiles.Length != 0)
                        {
                            found = true;
                            foreach (FileInfo f in matchFiles)
                            {
                                WriteFormatLine("{0} - found {1} inside a company folder", di.ToString(), f);
                            }
                        }

                        if (matchFiles2.Length != 0)
                        {
                            found = true;
                            foreach (FileInfo f in matchFiles2)
                            {
                                WriteFormatLine("{0} - found {1} inside a company folder", di.ToString(), f);
                            }
                        }
                    }
                }
            }        
            // The all-clear line is printed even when some data paths could not be read, as long
            // as no matches turned up anywhere. The method always returns true.
            if (!found)
            {
                WriteLine("No orphaned installations of Welvivio.exe or WBT*.* found in company directories");
            }
            return true;
        }
    }
}
