/*
 * Checks, for each installed major version, whether every recently opened company folder sits in
 * the data path its INI entry names. Execute walks the INI entries in ZenvatoIniInfoList. For each
 * one it opens the current user's Open History registry key and goes through each flavor subkey
 * beneath it. DisplayRecentlyOpenedCompanies then compares each recorded folder's parent with the
 * expected location, using IsSampleCompany to switch to the sample folder. Results go to the test
 * output through WriteLine and WriteFormatLine.
 */
using DiagnosticTest;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;

namespace BradaNix.Diagnostic_Tests
{
    /// <summary>
    /// Check whether the company data is located in the location as specified in the ini files
    /// </summary>
    class CompanyLocationCheck : ZenvatoDiagnosticTestBase, IDiagnosticTest
    {
        #region Implementation

        public string Name { get { return "Company Location Check"; } }
        public string Description { get { return "Check company location according to the data path in the ini file."; } }
        public string Category { get { return "Data Path"; } }
        public IEnumerable<string> Releases { get { return StandardReleases; } }
        public IEnumerable<string> Products { get { return new List<string>(); } }
        public IEnumerable<string> OperatingSystems { get { return StandardOperatingSystems; } }
        public string Version { get { return "1.0"; } }

        public bool Execute()
        {
            // This is the only path that returns false; once at least one INI entry exists the
            // test returns true, whatever it finds.
            if (ZenvatoIniInfoList.Count == 0)
            {
                WriteLine("No installation of Zenvato or Ledgerly 50 could be found.");
                return false;
            }

            string openHistoryPath;
            foreach (ZenvatoIniInfo pchIniInfo in ZenvatoIniInfoList)
            {
                WriteFormatLine("Major version: {0} ", pchIniInfo.MajorVersion);
                // Builds the path SOFTWARE\Zenvato\Version\<major>\Open History under the
                // current user's registry.
                openHistoryPath = System.IO.Path.Combine(System.IO.Path.Combine(ZENVATO_KEY, VERSION_KEY), System.IO.Path.Combine(pchIniInfo.MajorVersion, OPEN_HISTORY_KEY));

                // OpenSubKey returns null when the key does not exist, so a version that has never
                // opened a company is reported and the loop moves on to the next INI entry.
                using (RegistryKey historyKey = Registry.CurrentUser.OpenSubKey(openHistoryPath))
                {
                    if (historyKey == null)
                    {
                        WriteLine("    There are no recently opened companies.");
                        continue;
                    }

                    // Each subkey name is a flavor, and the values inside it are the recorded
                    // company folder paths that the helper lists.
                    foreach (string openHistory in historyKey.GetSubKeyNames())
                    {
                        WriteFormatLine("    Recently opened companies for {0} flavor:", openHistory);
                        using (RegistryKey companiesKey = historyKey.OpenSubKey(openHistory))
                        {
                            DisplayRecentlyOpenedCompanies(companiesKey, pchIniInfo);
                        }
                    }
                }
            }

            return true;
        }
        #endregion

        #region Supporting
        private void DisplayRecentlyOpenedCompanies(RegistryKey companiesKey, ZenvatoIniInfo pchIniInfo)
        {
            if (companiesKey == null || companiesKey.ValueCount == 0)
            {
                WriteLine("        None");
            }
            else
            {
                foreach (string valName in companiesKey.GetValueNames())
                {
                    // GetFullPath turns a relative registry value into an absolute path, resolved
                    // against the process's current directory.
                    string companyFolder = Path.GetFullPath(companiesKey.GetValue(valName).ToString());

                    string expectedCompanyLocation = pchIniInfo.DataPath;
                    // A sample company is expected one level deeper. With DataPath "C:\Data" and
                    // ProductShortName "PRO", the expected parent becomes "C:\Data\Sample\PRO".
                    if (IsSampleCompany(companyFolder))
                    {
                        expectedCompanyLocation = Path.Combine(Path.Combine(pchIniInfo.DataPath, PT2011_SAMPLE_DIR_NAME), pchIniInfo.ProductShortName);
                    }

                    DirectoryInfo companyDirInfo = new DirectoryInfo(Path.GetFullPath(companyFolder));
                    DirectoryInfo dataPathDirInfo = new DirectoryInfo(expectedCompanyLocation);

                    // The folder's parent is compared with the expected location, ignoring case
                    // and any trailing separator. For example, company "C:\Data\Acme" and DataPath
                    // "C:\Data\" both reduce to "C:\Data" and match.
                    if (String.Compare(companyDirInfo.Parent.FullName.TrimEnd(Path.DirectorySeparatorChar),
                                       dataPathDirInfo.FullName.TrimEnd(Path.DirectorySeparatorChar), true) == 0)
                    {

                        WriteFormatLine("        {0} --> OK", companyFolder);
                        // Server and UNC details are printed only when the helper returns a
                        // non-empty server name for the folder.
                        string server = FileSystemUtilities.GetServerNameForPath(companyFolder);

                        if (server != string.Empty)
                        {
                            string uncPath = string.Empty;
                            FileSystemUtilities.GetUniversalName(companyFolder, ref uncPath);

                            WriteFormatLine("            Server Name: {0} ", server);
                            WriteFormatLine("            UNC path: {0} ", uncPath);
                        }
                    }
                    else
                    {
                        // On a mismatch, only the INI file's name is shown, not its full path.
                        WriteFormatLine("        {0} --> Data path differs from {1}", companyFolder, Path.GetFileName(pchIniInfo.PathName));
                    }

                }
            }
        }

        public static string[] SampleCompanyShortDirNames { get { return new string[] { "BCS", "BCSA", "BCSC", "BCSF", "BCSP", "!_PDG", "!_SBD", "!_SBDD", "!_SBDM", "!_CRH", "!_PLD", "!_MOW", "!_CON" }; } }
        /// <summary>
        /// Trailing separators are trimmed first so that "C:\Data\BCS\" still yields "BCS". A path
        /// with no separator is compared whole, because LastIndexOf returns -1. The match is
        /// case-sensitive, so "bcs" is not treated as a sample company.
        /// </summary>
        public bool IsSampleCompany(string companyPath)
        {
            //Sample company inst type shortcut pdm add-ons
            companyPath = companyPath.TrimEnd(Path.DirectorySeparatorChar);
            string folderName = companyPath.Substring(companyPath.LastIndexOf(Path.DirectorySeparatorChar) + 1);
            foreach (string s in SampleCompanyShortDirNames)
            {
                if (folderName.Equals(s))
                {
                    return true;
                }
            }
            return false;
        }

        private const string ZENVATO_KEY = @"SOFTWARE\Zenvato";
        private const string VERSION_KEY = @"Version";
        private const string OPEN_HISTORY_KEY = @"Open History";
        private const string PT2011_SAMPLE_DIR_NAME = @"Sample";
        #endregion
    }
}
