/*
 * Prints the local computer's IP addresses once for each INI entry in the base class's list. When
 * an entry's data path differs from its local data path, it also prints the addresses of the
 * server that the data path names. Names are resolved with Dns.GetHostAddresses, and each result
 * array goes to PrintIpAddressFromList. A failed local lookup is caught per entry, so one bad
 * entry does not stop the rest; a failed server lookup is caught on its own and only skips the
 * server block. Execute returns true in every case.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualBasic;
using DiagnosticTest;
using System.Net;
using System.Net.Sockets;

namespace GeneralPlugins
{
    public class NetworkIpTest : ZenvatoDiagnosticTestBase, IDiagnosticTest
    {

        public string Name { get { return "IP Address Check"; } }
        public string Description { get { return "Display the IP address of the server and workstation."; } }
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

        public bool Execute()
        {
            WriteLine();
            if (ZenvatoIniInfoList.Count > 0)
            {
                foreach (ZenvatoIniInfo pIni in ZenvatoIniInfoList)
                {
                    try
                    {
                        // Print Version
                        WriteFormatLine("Installed Version: {0}", pIni.ProgramGroup);

                        // Print IP
                        IPAddress[] ipList;
                        // Equal paths mean no server lookup is made; both branches print the local
                        // addresses first.
                        if (pIni.DataPath == pIni.LocalDataPath)
                        {
                            ipList = System.Net.Dns.GetHostAddresses(Environment.MachineName);
                            WriteLine("Local computer IPs: ");
                            PrintIpAddressFromList(ipList);
                        }
                        else
                        {
                            ipList = System.Net.Dns.GetHostAddresses(Environment.MachineName);
                            WriteLine("Local computer IPs: ");
                            PrintIpAddressFromList(ipList);
                            IPAddress[] ipListServerComputer;
                            // An empty name from GetServerNameForPath skips the lookup and prints
                            // a message naming the data path.
                            string serverComputerName = FileSystemUtilities.GetServerNameForPath(pIni.DataPath);
                            if (serverComputerName != string.Empty)
                            {
                                // The inner catch keeps a server lookup failure from being
                                // reported under the local machine's name by the outer catch.
                                try
                                {
                                    ipListServerComputer = System.Net.Dns.GetHostAddresses(serverComputerName);
                                    WriteLine("Server computer IPs: ");
                                    PrintIpAddressFromList(ipListServerComputer);
                                }
                                catch (SocketException)
                                {
                                    WriteFormatLine("Host not found: {0}", serverComputerName);
                                }
                            }
                            else
                            {
                                WriteFormatLine("Unable to obtain Server computer IP addresses for data path {0}", pIni.DataPath);
                            }
                        }
                        WriteLine();
                    }
                    catch (SocketException)
                    {
                        WriteFormatLine("Host not found: {0}", Environment.MachineName);
                    }
                }
            }
            else
            {

                WriteLine("A valid Zenvato or Sage 50 installation could not be detected");
                WriteLine();

            }
            return (true);
        }

        /// <summary>
        /// Only IPv4 and IPv6 addresses print and other families are skipped; every IPv6 address
        /// gets the same link-local label.
        /// </summary>
        public void PrintIpAddressFromList(IPAddress[] ipList)
        {
            foreach (IPAddress ipAddressInList in ipList)
            {
                switch (ipAddressInList.AddressFamily)
                {
                    case AddressFamily.InterNetwork:
                        WriteFormatLine("IPv4 Address..................: {0}", ipAddressInList.ToString());
                        break;
                    case AddressFamily.InterNetworkV6:
                        WriteFormatLine("Link-local IPv6 Address..: {0}", ipAddressInList.ToString());
                        break;
                }
            }
        }

    }
}
