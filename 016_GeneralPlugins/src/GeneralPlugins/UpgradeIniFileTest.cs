using System;
using System.Collections.Generic;
using System.IO;
using DiagnosticTest;

namespace GeneralPlugins
{
    /// <summary>
    /// Class used to check if the PXX*.ini_upg20XX exists in the path
    /// C:\ProgramData\Sage\Zenvato\ or C:\Program Files\Common Files\Peach
    /// </summary>
    public  class UpgradeIniFileTest : DiagnosticTest.ZenvatoDiagnosticTestBase, DiagnosticTest.IDiagnosticTest
    {

        #region IDiagnosticTest Members

        /// <summary>
        /// Name of the Test
        /// </summary>
        public string Name
        {
            get { return "Upgrade Check"; }
        }

        /// <summary>
        /// Description of the test
        /// </summary>
        public string Description
        {
            get { return "Check if PXX*.ini_upg20XX  files exist"; }
        }

        /// <summary>
        /// Test category
        /// </summary>
        public string Category
        {
            get { return "Upgrade"; }
        }

        /// <summary>
        /// Versions of Zenvato on which the test can run
        /// </summary>
        public IEnumerable<string> Releases
        {
            get { return StandardReleases; }
        }

        /// <summary>
        /// Zenvato Products on which the test can run
        /// </summary>
        public IEnumerable<string> Products
        {
            get { return new List<string>() { }; }
        }

        /// <summary>
        /// Versions of OperatingSystem on which the test can run
        /// </summary>
        public IEnumerable<string> OperatingSystems
        {
            get { return StandardOperatingSystems; }
        }

        /// <summary>
        /// Version of this test
        /// </summary>
        public string Version
        {
            get { return "1.0"; }
        }

        /// <summary>
        /// List of Upgrade Files found
        /// </summary>
        public bool Execute()
        {
            // Lists the files collected by UpgradeIniInfoList; this test does no searching of its
            // own. The list is cached statically and rebuilt only after ResetIniInfo, which
            // PrepareToExecute calls before each run.
            WriteLine();

            // Finding no files is not treated as a failure, and the method returns true either
            // way.
            if (UpgradeIniInfoList.Count > 0)
            {
                WriteLine("List of Upgrade files found:");
                WriteLine();

                foreach (UpgradeIniInfo upgrageIniInfo in UpgradeIniInfoList)
                {
                    WriteFormatLine("Path Name: {0}", upgrageIniInfo.PathName);
                }
            }
            else
            {
                WriteLine("No Upgrade files were found");
            }
            return true;
        }

        #endregion
    }

}
