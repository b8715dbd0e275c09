/*
 * Prints the entries of the hosts file found under the folder that Environment reports as System,
 * reading it line by line. Lines that start with '#' and empty lines are skipped; each other line
 * is split at its first tab or space and the text before it is parsed as an IP address. Lines with
 * a parsed address are echoed as written, and the others are reported as invalid. Loopback entries
 * are capped at MAX_IPLOOPBACK_COUNTER, with one notice when the cap is hit. Execute returns true
 * on every path, including a missing file.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualBasic;
using System.IO;
using DiagnosticTest;
using System.Net;

namespace GeneralPlugins
{
    public class NetworkHostTest : ZenvatoDiagnosticTestBase, IDiagnosticTest
    {

        public string Name { get { return "Host File Check"; } }
        public string Description { get { return "Display the IP addresses from the host file."; } }
        public string Category { get { return "Network Access"; } }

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
        /// <summary>
        /// Counts loopback lines only: counts 0 to 14 print, the 16th loopback line prints the
        /// notice, and later ones are dropped silently.
        /// </summary>
        private const int MAX_IPLOOPBACK_COUNTER = 15;

        public bool Execute()
        {
            WriteLine();
            string sPath = "drivers\\etc\\hosts";
            string filePath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.System), sPath);

            System.IO.FileInfo fileInfo = new System.IO.FileInfo(filePath);

            if (fileInfo.Exists == true)
            {
                using (System.IO.StreamReader sr = fileInfo.OpenText())
                {
                    string sLine = string.Empty;
                    bool valid = false;
                    WriteLine("Information contained in the hosts file: \n");
                    int counter = 0;
                    string aux = string.Empty;

                    while ((sLine = sr.ReadLine()) != null)
                    {
                        // These tests run on the untrimmed line, so a line with whitespace before
                        // '#' is still processed as an entry.
                        if (!sLine.StartsWith("#") && sLine != string.Empty)
                        {
                            aux = sLine.Trim();
                            int index = 0;
                            int indTab = aux.IndexOf("\t");
                            int indSpace = aux.IndexOf(" ");
                            if (indTab > 0 && (indTab < indSpace || indSpace == -1))
                                index = indTab;
                            else if (indSpace > 0 && (indSpace < indTab || indTab == -1))
                                index = indSpace;

                            IPAddress ipAddress = null;
                            // After Trim no separator sits at position 0, so index stays 0 only
                            // when the line has no tab or space, and such a line is neither
                            // printed nor reported.
                            if (index > 0)
                            {
                                if (IPAddress.TryParse(aux.Substring(0, index).Trim(), out ipAddress))
                                {
                                    if (IPAddress.IsLoopback(ipAddress))
                                    {
                                        if (counter == MAX_IPLOOPBACK_COUNTER)
                                        {
                                            WriteLine("Only the first 15 loopback addresses are being displayed");
                                            WriteLine();
                                        }
                                        else
                                            if (counter < MAX_IPLOOPBACK_COUNTER)
                                            {
                                                WriteLine(sLine);
                                            }

                                        counter++;
                                    }
                                    else
                                    {
                                        WriteLine(sLine);
                                    }
                                }
                                else
                                {
                                    WriteFormatLine("Invalid entry in your hosts file: {0}", aux);
                                }
                            }
                            // Set for every non-comment, non-empty line, whether or not it held a
                            // valid address.
                            valid = true;

                        }
                    }
                    if (!valid)
                    {
                        WriteLine("No valid entries were found");
                    }
                }
            }
            else
            {
                WriteFormatLine("The file {0} cannot be found", filePath);
            }

            //Always return TRUE, because this test will always run successfully.
            return (true);
        }
    }
}
