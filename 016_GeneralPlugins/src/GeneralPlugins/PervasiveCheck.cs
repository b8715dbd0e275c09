/*
 * Reads the installed database engine's version from two registry trees under HKEY_LOCAL_MACHINE
 * and prints what each tree reports. For each tree, InstalledPervasiveVersion opens one key per
 * edition name and keeps the edition with the highest major.minor VersionLevel. It returns that
 * edition's label and passes back its ProductVersion and any mismatch warning through ref
 * parameters. ParseVersionInfo turns a dotted version string into its first two numbers. Execute
 * returns false only when neither tree yields a version.
 */
using System;
using System.Windows.Forms;
using DiagnosticTest;
using Microsoft.VisualBasic;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Collections;

namespace GeneralPlugins
{
    class PervasiveCheck : ZenvatoDiagnosticTestBase, IDiagnosticTest
    {

        public string Name { get { return "Actian Zen Version Check"; } }
        public string Description { get { return "Check installed version of Actian Zen."; } }
        public string Category { get { return "Database"; } }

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
            string productVersion = string.Empty;
            string psqlProductVersion = string.Empty;
            string pervasiveWarning = string.Empty;
            string actianWarning = string.Empty;
            // Each template's {0} is filled with one edition name in turn, and separate ref
            // variables keep the two trees' results apart.
            string pervasiveVersion = InstalledPervasiveVersion(PERVASIVE_PRODUCT_INFO_KEY, new List<string>() { WGE_KEY, CLIENT_KEY, SE_KEY }, ref productVersion, ref pervasiveWarning);
            string actianVersion = InstalledPervasiveVersion(ACTIAN_PRODUCT_INFO_KEY, new List<string>() { ACT_WGE_KEY, ACT_CLIENT_KEY, ACT_SE_KEY }, ref psqlProductVersion, ref actianWarning);
            
            if (string.IsNullOrEmpty(pervasiveVersion) && string.IsNullOrEmpty(actianVersion))
            {
                WriteLine("Actian Zen not found.");
                return false;
            }
            if (!String.IsNullOrEmpty(pervasiveVersion))
            {
                WriteFormatLine("{0} installed.", pervasiveVersion);
                // The warning text begins with a space, so it follows the period; with no warning
                // the line simply ends in a period.
                WriteFormatLine("Product version {0}.{1}", productVersion, pervasiveWarning);
            }
            if (!String.IsNullOrEmpty(actianVersion))
            {
                WriteFormatLine("{0} installed.", actianVersion);
                WriteFormatLine("Product version {0}.{1}", psqlProductVersion, actianWarning);
            }

            return (true);
        }

        private char[] VERSION_SEPARATOR = new char[] { '.' };
        private const string PERVASIVE_PRODUCT_INFO_KEY = @"SOFTWARE\Pervasive Software\Products\{0}\InstallInfo";
        private const string ACTIAN_PRODUCT_INFO_KEY = @"SOFTWARE\Actian\Zen\InstallInfo\{0}";
        private const string WGE_KEY = "Pervasive.SQL Workgroup";
        private const string CLIENT_KEY = "Pervasive.SQL Client";
        private const string SE_KEY = "Pervasive.SQL NT Server";
        private const string ACT_WGE_KEY = "Workgroup";
        private const string ACT_CLIENT_KEY = "Client";
        private const string ACT_SE_KEY = "Server";
        private const string VERSION_VAL_NAME = "VersionLevel";
        private const string PRODUCT_VERSION_VAL_NAME = "ProductVersion";
        private const int MAJOR_VERSION_INDEX = 0;
        private const int MINOR_VERSION_INDEX = 1;
        /// <summary>
        /// Edition order breaks ties, so an equal major.minor found later does not replace the
        /// earlier one, and because the maxima start at 0 a VersionLevel of 0.0 is never chosen.
        /// Example: Workgroup 13.10 and then Server 13.20 gives "Server version 13.20".
        /// </summary>
        private string InstalledPervasiveVersion(string pervasiveRegKey, List<string> strProductsToSearch, ref string psqlProductVersion, ref string warning)
        {
            string versionValue = string.Empty;
            string productVersionValue = string.Empty;
            int versionValueMajor = 0;
            int versionValueMinor = 0;
            string retVal = string.Empty;

            int maxMajor = 0;
            int maxMinor = 0;

            foreach (var iterator in strProductsToSearch) {

                string keyName = string.Format(pervasiveRegKey, iterator);

                using (RegistryKey rk = Registry.LocalMachine.OpenSubKey(keyName))
                {
                    if (rk != null)
                    {
                        // The as cast turns a missing or non-string value into null, which the
                        // IsNullOrEmpty test below treats as absent.
                        versionValue = rk.GetValue(VERSION_VAL_NAME) as string;
                        productVersionValue = rk.GetValue(PRODUCT_VERSION_VAL_NAME) as string;
                        rk.Close();
                    }
                }
                if (!string.IsNullOrEmpty(versionValue) && ParseVersionInfo(versionValue, ref versionValueMajor, ref versionValueMinor))
                {
                    if ((versionValueMajor > maxMajor) || ((versionValueMajor == maxMajor) && (versionValueMinor > maxMinor)))
                    {
                        maxMajor = versionValueMajor;
                        maxMinor = versionValueMinor;
                        retVal = string.Format("{0} version {1}", iterator, versionValue);
                        psqlProductVersion = productVersionValue;

                        int tempMajorVersion = 0;
                        int tempMinorVersion = 0;

                        // Only the first two numbers of the product version are compared:
                        // VersionLevel 13.20 with ProductVersion 13.20.015 gives 13 and 20 on both
                        // sides and no warning, while 13.10.004 would set it.
                        ParseVersionInfo(psqlProductVersion, ref tempMajorVersion, ref tempMinorVersion);

                        if (versionValueMajor != tempMajorVersion || versionValueMinor != tempMinorVersion)
                        {
                            warning = " Warning: Product version differs from version level";
                        }
                    }
                }

            }
            return retVal;
        }

        private bool ParseVersionInfo(string version, ref int majorVersion, ref int minorVersion)
        {
            if (string.IsNullOrEmpty(version))
                return false;
            string[] versionParts = version.Split(VERSION_SEPARATOR);
            if (versionParts.Length <= MINOR_VERSION_INDEX)
                return false;
            // The single & runs both TryParse calls even if the first fails, so both ref values
            // are always written; "12.11.001" gives 12 and 11, while "12" stops at the length
            // check with false.
            return int.TryParse(versionParts[MAJOR_VERSION_INDEX], out majorVersion) & int.TryParse(versionParts[MINOR_VERSION_INDEX], out minorVersion);
        }

    }
}
