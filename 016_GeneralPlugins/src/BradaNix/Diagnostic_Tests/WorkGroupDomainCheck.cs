/*
 * Reports the local computer's name, operating system, workgroup or domain, drive sizes and
 * physical RAM. It also reports the same network facts for every server that hosts an INI entry's
 * data path. Execute does the work in order: it classifies the local machine with
 * FileSystemUtilities.WithinDomain and fetches its group name, then handles each data-path server
 * whose name differs from the local one. After that it lists each ready drive through FormatBytes
 * and reads physical memory with GlobalMemoryStatusEx. GetOSDescriptionString builds the OS label
 * from Environment.OSVersion and GetVersionEx, adding a service pack and a bitness suffix that
 * comes from Is64BitOperatingSystem.
 */
using DiagnosticTest;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace BradaNix.Diagnostic_Tests
{
    class WorkGroupDomainCheck : ZenvatoDiagnosticTestBase, IDiagnosticTest
    {
        public string Name { get { return "WorkGroup/Domain Check"; } }
        public string Description { get { return "Get the WorkGroup or Domain name."; } }
        public string Category { get { return "Network Access"; } }
        public IEnumerable<string> Releases { get { return StandardReleases; } }
        public IEnumerable<string> Products { get { return new List<string>(); } }
        public IEnumerable<string> OperatingSystems { get { return StandardOperatingSystems; } }
        public string Version { get { return "1.0"; } }

        #region Code to return the workgroup/domain as well as total Hard Drive and Physical ram space

        /// <summary>
        /// Formats bytes for comparison to actual data size display calculations.
        /// </summary>
        /// <param name="bytes">The data size.</param>
        /// <returns></returns>
        public string FormatBytes(Int64 bytes)
        {
            // Worked example: 17179869184 bytes becomes 16777216 KB, then (16777216+512)/1024 =
            // 16384 MB, then (16384+512)/1024 = 16 GB. The fourth step is skipped because 16 is
            // not above 8192. A value of exactly 8192 stays "8192 bytes".
            string suffix = "bytes";
            
            // A value only moves to the next unit once it exceeds 8192 of the current unit,
            // and each step rounds to the nearest 1024.

            if (bytes > 8192)
            {
                bytes = (bytes + HALF_A_KILOBYTE) / KILOBYTES;
                suffix = "KB";
            }

            if (bytes > 8192)
            {
                bytes = (bytes + HALF_A_KILOBYTE) / KILOBYTES;
                suffix = "MB";
            }
            if (bytes > 8192)
            {
                bytes = (bytes + HALF_A_KILOBYTE) / KILOBYTES;
                suffix = "GB";
            }
            if (bytes > 8192)
            {
                bytes = (bytes + HALF_A_KILOBYTE) / KILOBYTES;
                suffix = "TB";
            }

            // The result starts with a space, so callers that put it after another placeholder
            // print two spaces.
            return String.Format(" {0} {1}", bytes, suffix);
        }
                
        public bool Execute()
        {
            // If the domain check returns a value that none of the cases below match, this label
            // stays empty, and the group line then starts with ": ".
            string wgdm = string.Empty;
            FileSystemUtilities.WithinDomainResults domainResult = FileSystemUtilities.WithinDomain(Environment.MachineName);
            switch (domainResult)
            {
                case FileSystemUtilities.WithinDomainResults.InDomain:
                    wgdm = "Domain";
                    break;
                case FileSystemUtilities.WithinDomainResults.OutsideDomain:
                    wgdm = "WorkGroup";
                    break;
                case FileSystemUtilities.WithinDomainResults.RPCServerUnavailableError:
                    wgdm = "RPCServerUnavailableError";
                    break;
                case FileSystemUtilities.WithinDomainResults.AccessDeniedError:
                    wgdm = "AccessDeniedError";
                    break;
            }

            WriteFormatLine("Local Computer Name: {0}", Environment.MachineName);
            WriteFormatLine("Operating System: {0}", GetOSDescriptionString());

            string workGroupOrDomainName = string.Empty;
            // The name is written through the ref argument, and only the three listed results
            // produce an output line. The label chosen above prefixes whichever line is printed.
            FileSystemUtilities.GetWorkGroupOrDomainNameResults ret = FileSystemUtilities.GetWorkGroupOrDomainName(Environment.MachineName, ref workGroupOrDomainName);
            switch (ret)
            {
                case FileSystemUtilities.GetWorkGroupOrDomainNameResults.Sucess:
                    WriteFormatLine("{0}: {1}", wgdm, workGroupOrDomainName);
                    break;
                case FileSystemUtilities.GetWorkGroupOrDomainNameResults.RPCServerUnavailableError:
                    WriteFormatLine("{0}: {1}", wgdm, FileSystemUtilities.ErrorMessageToUserAdministrator(WMI_ERROR_RPC_SERVER_UNAVAILABLE));
                    break;
                case FileSystemUtilities.GetWorkGroupOrDomainNameResults.AccessDeniedError:
                    WriteFormatLine("{0}: {1}", wgdm, FileSystemUtilities.ErrorMessageToUserAdministrator(WMI_ERROR_ACCESS_DENIED));
                    break;
            }

            // Only data paths whose server name differs from Environment.MachineName are examined.
            // The comparison is an exact, case-sensitive string match, so a local data path is
            // skipped.
            if (ZenvatoIniInfoList.Count > 0)
            {
                foreach (ZenvatoIniInfo ini in ZenvatoIniInfoList)
                {
                    string server = FileSystemUtilities.GetServerNameForPath(ini.DataPath);
                    if (server != Environment.MachineName)
                    {
                        WriteLine();
                        WriteFormatLine("Ini File: {0}", ini.PathName);
                        // An empty or null server name is reported as an unreachable path, and the
                        // domain lookups are skipped.
                        if (string.IsNullOrEmpty(server))
                        {
                            WriteFormatLine("Error: Path '{0}' not found! or cannot be accessed!", ini.DataPath);
                        }
                        else
                        {
                            string serverWgdm = string.Empty;
                            domainResult = FileSystemUtilities.WithinDomain(server);
                            switch (domainResult)
                            {
                                case FileSystemUtilities.WithinDomainResults.InDomain:
                                    serverWgdm = "Domain";
                                    break;
                                case FileSystemUtilities.WithinDomainResults.OutsideDomain:
                                    serverWgdm = "WorkGroup";
                                    break;
                                case FileSystemUtilities.WithinDomainResults.RPCServerUnavailableError:
                                    serverWgdm = "RPCServerUnavailableError";
                                    break;
                                case FileSystemUtilities.WithinDomainResults.AccessDeniedError:
                                    serverWgdm = "AccessDeniedError";
                                    break;
                            }

                            string serverWorkGroupOrDomainName = string.Empty;
                            WriteFormatLine("Server Computer Name: {0}", server);
                            ret = FileSystemUtilities.GetWorkGroupOrDomainName(server, ref serverWorkGroupOrDomainName);
                            switch (ret)
                            {
                                case FileSystemUtilities.GetWorkGroupOrDomainNameResults.Sucess:
                                    WriteFormatLine("{0}: {1}", serverWgdm, serverWorkGroupOrDomainName);
                                    break;
                                case FileSystemUtilities.GetWorkGroupOrDomainNameResults.RPCServerUnavailableError:
                                    WriteFormatLine("{0}: {1}", serverWgdm, FileSystemUtilities.ErrorMessageToUserAdministrator(WMI_ERROR_RPC_SERVER_UNAVAILABLE));
                                    break;
                                case FileSystemUtilities.GetWorkGroupOrDomainNameResults.AccessDeniedError:
                                    WriteFormatLine("{0}: {1}", serverWgdm, FileSystemUtilities.ErrorMessageToUserAdministrator(WMI_ERROR_ACCESS_DENIED));
                                    break;
                            }
                        }
                        
                    }
                }
            }

            // Drives that are not ready, such as an empty removable drive, are skipped, because
            // reading TotalSize on them throws.
            foreach (DriveInfo diCollect in DriveInfo.GetDrives())
            {
                if (diCollect.IsReady)
                {
                    string siTotalsize;
                    string siFreesize;

                    siTotalsize = FormatBytes(diCollect.TotalSize);
                    siFreesize = FormatBytes(diCollect.AvailableFreeSpace);

                    WriteLine(" ");
                    WriteFormatLine("Total Hard Drive Space: {0} {1}", diCollect.Name, siTotalsize);
                    WriteFormatLine("Total Free Hard Drive Space: {0} {1}", diCollect.Name, siFreesize);
                    WriteLine("");
                }
            }

            MEMORYSTATUSEX ms;
            ms = new MEMORYSTATUSEX();
            // The structure's byte size is placed in Length, the first field, which the Windows
            // memory-status call expects to find filled in.
            ms.Length = (uint)Marshal.SizeOf(typeof(MEMORYSTATUSEX));
            GlobalMemoryStatusEx(out ms);

            string totalPhy = FormatBytes((Int64)ms.TotalPhysical);

            //CURRENT RAM ALREADY GRABBED ABOVE
            WriteFormatLine("Total Physical RAM: {0}", totalPhy);

            return true;
        }

        /// <summary>
        /// Returns a label such as "Windows 7 Service Pack 1 64-bit". If GetVersionEx fails, or the
        /// version matches no case below, the label stays "Unknown" but still gets the service pack
        /// and bitness suffixes.
        /// </summary>
        private string GetOSDescriptionString()
        {
            string os = "Unknown";
            OperatingSystem osInfo = Environment.OSVersion;

            OSVERSIONINFOEX versionInfo = new OSVERSIONINFOEX();
            versionInfo.dwOSVersionInfoSize = Marshal.SizeOf(typeof(OSVERSIONINFOEX));

            // The major and minor numbers come from Environment.OSVersion. Only the product type
            // (workstation or server) is taken from the GetVersionEx structure.
            if (Win32.GetVersionEx(ref versionInfo))
            {
                int majorVersion = osInfo.Version.Major;
                int minorVersion = osInfo.Version.Minor;   

                if (osInfo.Platform == PlatformID.Win32NT)
                {
                    byte productType = versionInfo.wProductType;

                    // Worked example: major 6, minor 1, product type 1 gives "Windows 7", while
                    // product type 3 gives "Windows Server 2008 R2". A major version with no case
                    // here, such as 10, leaves "Unknown".
                    switch (majorVersion)
                    {
                        case 3:
                            os = "Windows NT 3.51";
                            break;

                        case 4:
                            switch (productType)
                            {
                                case VER_NT_WORKSTATION:
                                    os = "Windows NT 4.0";
                                    break;

                                case VER_NT_SERVER:
                                    os = "Windows NT 4.0 Server";
                                    break;
                            }
                            break;

                        case 5:
                            switch (minorVersion)
                            {
                                case 0:
                                    os = "Windows 2000";
                                    break;

                                case 1:
                                    os = "Windows XP";
                                    break;

                                case 2:
                                    os = "Windows Server 2003";
                                    break;
                            }
                            break;

                        case 6:
                            switch (minorVersion)
                            {
                                case 0:
                                    switch (productType)
                                    {
                                        case VER_NT_WORKSTATION:
                                            os = "Windows Vista";
                                            break;

                                        case VER_NT_SERVER:
                                            os = "Windows Server 2008";
                                            break;
                                    }
                                    break;

                                case 1:
                                    switch (productType)
                                    {
                                        case VER_NT_WORKSTATION:
                                            os = "Windows 7";
                                            break;

                                        case VER_NT_SERVER:
                                            os = "Windows Server 2008 R2";
                                            break;
                                    }
                                    break;

                                case 2:
                                    switch (productType)
                                    {
                                        case VER_NT_WORKSTATION:
                                            os = "Windows 8";
                                            break;

                                        case VER_NT_SERVER:
                                            os = "Windows Server 2012";
                                            break;
                                    }
                                    break;
                            }
                            break;
                    }
                }
                else
                {
                    // A non-NT platform uses the framework's own version string instead of the
                    // table.
                    os = System.Environment.OSVersion.VersionString;
                }
            }

            // ServicePack is appended whenever it is non-empty, whichever branch set the base
            // name.
            if (osInfo.ServicePack != string.Empty)
            {
                os += " " + osInfo.ServicePack;
            }
            os += " " + ((Is64BitOperatingSystem()) ? "64" : "32") + "-bit";

            return os;
        }

        /// <summary>
        /// Checks if we’re working in a 64 bit environment or not.
        /// </summary>
        /// <returns></returns>
        public static bool Is64BitOperatingSystem()
        {
            // An 8-byte pointer means a 64-bit process, which can only run on a 64-bit OS.
            if (IntPtr.Size == 8) return true;

            bool is64BitProcess;

            // A 32-bit process is on a 64-bit OS only when it runs under WOW64. The && chain calls
            // IsWow64Process only after confirming that kernel32 exports it, because calling a
            // missing export through P/Invoke throws. If the call fails, the method returns false.
            return (DoesWin32MethodExist("kernel32.dll", "IsWow64Process") && Win32.IsWow64Process(Win32.GetCurrentProcess(), out is64BitProcess) && is64BitProcess);
        }

        /// <summary>
        /// Checks whether the given module is loaded and exports the given function.
        /// </summary>
        /// <param name="moduleName"></param>
        /// <param name="methodName"></param>
        /// <returns></returns>
        private static bool DoesWin32MethodExist(string moduleName, string methodName)
        {
            // GetModuleHandle only finds modules already loaded in the process and never loads
            // one, so an unloaded module reports false.
            IntPtr moduleHandle = Win32.GetModuleHandle(moduleName);
            if (moduleHandle == IntPtr.Zero)
                return false;
            return (Win32.GetProcAddress(moduleHandle, methodName) != IntPtr.Zero);
        }

        [DllImport("kernel32.dll")]
        public static extern bool GlobalMemoryStatusEx(out MEMORYSTATUSEX lpBuffer);

        /// <summary>
        /// The field order and widths follow the Windows MEMORYSTATUSEX layout: two 32-bit fields,
        /// then seven 64-bit counters. The struct's default sequential layout is what lets the
        /// marshaller fill it, so fields must not be reordered.
        /// </summary>
        public struct MEMORYSTATUSEX
        {
            public uint Length;
            public uint MemoryLoad;
            public ulong TotalPhysical;
            public ulong AvailablePhysical;
            public ulong TotalPageFile;
            public ulong AvailablePageFile;
            public ulong TotalVirtual;
            public ulong AvailableVirtual;
            public ulong AvailableExtendedVirtual;
        }

        #endregion

        /// <summary>
        /// These texts contain a {0} placeholder and are passed to
        /// FileSystemUtilities.ErrorMessageToUserAdministrator rather than printed directly.
        /// </summary>
        private const string WMI_ERROR_RPC_SERVER_UNAVAILABLE = "<Unable to fetch server path. It could be the firewall is blocking remote access to the machine, or you lack the access rights to the machine.{0}>";
        private const string WMI_ERROR_ACCESS_DENIED = "<Unable to fetch server path. It is likely you lack the access rights to the machine.{0}>";
        
        // Constants used for calculating recorded space
        private const int KILOBYTES = 1024;
        private const int HALF_A_KILOBYTE = 512;

        // OSVERSIONINFOEX.wProductType values.
        private const byte VER_NT_WORKSTATION = 1;
        /// <summary>
        /// Values 1 and 3 are the workstation and server product types that GetOSDescriptionString
        /// switches on.
        /// </summary>
        private const byte VER_NT_SERVER = 3;
    }
}
