/*
 * Lists installed firewall and antivirus products through the FWDetect.FWDetectAPI library.
 * Execute initializes the library with a buffer size, runs the firewall listing and then the
 * antivirus listing, and shuts the library down only if initialization succeeded. Each listing
 * asks the library for a count, then requests details by index from 0 to count - 1, printing one
 * line per product or a failure line.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DiagnosticTest;

namespace GeneralPlugins
{
    class FirewallsCheck : ZenvatoDiagnosticTestBase, IDiagnosticTest
    {
        /// <summary>
        /// Passed both to Initialize and as the capacity of every StringBuilder that receives
        /// details, so the two sizes stay the same.
        /// </summary>
        private const Int32 MAX_OUTPUT_STRING_BUFFER_SIZE = 64;
        private const String DETAIL_SEPARATOR = " - ";

        #region IDiagnosticTest Members
        public string Name { get { return "Firewalls Check"; } }
        public string Description { get { return "Check what firewall and antivirus is being used on the system."; } }
        public string Category { get { return "Network Access"; } }
        public IEnumerable<string> Releases { get { return StandardReleases; } }
        public IEnumerable<string> Products { get { return new List<string>(new string[0]); } }
        public IEnumerable<string> OperatingSystems { get { return StandardOperatingSystems; } }
        public string Version { get { return "1.0"; } }
        #endregion

        #region IDiagnosticTest Members
        /// <summary>
        /// Returns false only when Initialize fails. Both listing methods always return true, so
        /// once the library is initialized the result is true and the &amp;&amp; always lets the
        /// antivirus listing run too.
        /// </summary>
        public bool Execute()
        {
            bool ok = false;

            // Initialize Firewall detect library.
            if (FWDetect.FWDetectAPI.Initialize(MAX_OUTPUT_STRING_BUFFER_SIZE))
            {
                // Execute firewall related tests
                if (ExecuteFirewallTest() && ExecuteAntivirusTest()) 
                { 
                    ok = true;
                }

                // Deinitialize Firewall detect library
                FWDetect.FWDetectAPI.ShutDown();
            }

            return ok;
        }
        #endregion

        private bool ExecuteFirewallTest()
        {
            // The three builders are created once and passed to every detail call in the loop
            // below.
            StringBuilder companyName = new StringBuilder(MAX_OUTPUT_STRING_BUFFER_SIZE);
            StringBuilder productName = new StringBuilder(MAX_OUTPUT_STRING_BUFFER_SIZE);
            StringBuilder productVersion = new StringBuilder(MAX_OUTPUT_STRING_BUFFER_SIZE);

            // Detect firewalls.
            uint detectedFirewallsCount = FWDetect.FWDetectAPI.DetectFirewalls();

            // Write information to the log file
            WriteLine();
            WriteLine("List of installed firewalls detected:");
            // With a count of zero, only the header line is written.
            for (uint i = 0; i < detectedFirewallsCount; i++ )
            {
                // Get detected firewall information
                if (FWDetect.FWDetectAPI.GetFirewallDetails(i, companyName, productName, productVersion))
                {
                    // Each line reads " - Product (Version x) from Company", using the builders
                    // just filled by the detail call.
                    WriteFormatLine("{0}{1} (Version {2}) from {3}",
                        DETAIL_SEPARATOR,
                        productName,
                        productVersion,
                        companyName);
                }
                else
                {
                    // Specified firewall information could not be retrieved.
                    WriteFormatLine("{0}Firewall information request failed.", DETAIL_SEPARATOR);
                }
            }

            return true;
        }

        /// <summary>
        /// Follows the same pattern as ExecuteFirewallTest, using the antivirus count and detail
        /// calls.
        /// </summary>
        private bool ExecuteAntivirusTest()
        {
            StringBuilder companyName = new StringBuilder(MAX_OUTPUT_STRING_BUFFER_SIZE);
            StringBuilder productName = new StringBuilder(MAX_OUTPUT_STRING_BUFFER_SIZE);
            StringBuilder productVersion = new StringBuilder(MAX_OUTPUT_STRING_BUFFER_SIZE);

            // Detect Antiviruses.
            uint detectedAntivirusesCount = FWDetect.FWDetectAPI.DetectAntiViruses();

            // Write information to the log file
            WriteLine();
            WriteLine("List of installed antivirus programs detected:");
            for (uint i = 0; i < detectedAntivirusesCount; i++)
            {
                // Get detected antivirus information
                if (FWDetect.FWDetectAPI.GetAntiVirusDetails(i, companyName, productName, productVersion))
                {
                    WriteFormatLine("{0}{1} (Version {2}) from {3}",
                        DETAIL_SEPARATOR,
                        productName,
                        productVersion,
                        companyName);
                }
                else
                {
                    // Specified antivirus information could not be retrieved.
                    WriteFormatLine("{0}Antivirus information request failed.", DETAIL_SEPARATOR);
                }
            }

            return true;
        }
    }
}
