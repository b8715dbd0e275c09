/*
 * Reads an installation INI into path and product fields, and offers static helpers that work out
 * where a path lives on the network and whether the current user is an administrator.
 * ZenvatoIniInfo pulls each key through GetPrivateProfileString, normalizes directory values with
 * DirectoryInfo, and picks the product description from one of two enums chosen by release year.
 * FileSystemUtilities chains its helpers: GetDirectoryFullPath feeds GetDriveTypeForPath, which
 * both GetServerNameForPath and GetUniversalName rely on. GetRemoteLocalPath then combines the
 * server name, the shared folder name and a remote WMI query to map a network path to the folder
 * on the machine that serves it. The helpers keep no state; results come back as return values,
 * result enums and ref strings.
 */
using System;
using System.IO;
using System.Management;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace DiagnosticTest
{
    /// <summary>
    /// Built once per INI path; every property is filled in the constructor and read-only
    /// afterwards. A key missing from the INI leaves its property null, except ReleaseYear, which
    /// becomes an empty string.
    /// </summary>
    public class ZenvatoIniInfo
    {

        /// <summary>
        /// Member names are the VERSION codes from the INI; Enum.Parse matches them
        /// case-sensitively, so a code not listed here makes the constructor throw
        /// ArgumentException.
        /// </summary>
        public enum ZenvatoFlavor
        {
            [System.ComponentModel.DescriptionAttribute("Zenvato First Accounting")]
            PFA,
            [System.ComponentModel.DescriptionAttribute("Zenvato Pro Accounting")]
            PAW,
            [System.ComponentModel.DescriptionAttribute("Zenvato Complete Accounting")]
            PCW,
            [System.ComponentModel.DescriptionAttribute("Zenvato Complete Accounting Education")]
            PCWE,
            [System.ComponentModel.DescriptionAttribute("Zenvato Complete Accounting Student")]
            PCWS,
            [System.ComponentModel.DescriptionAttribute("Zenvato Premium Accounting")]
            PPA,
            [System.ComponentModel.DescriptionAttribute("Zenvato Premium Accounting for Nonprofits")]
            PPAN,
            [System.ComponentModel.DescriptionAttribute("Zenvato Premium Accounting for Manufacturing")]
            PPAM,
            [System.ComponentModel.DescriptionAttribute("Zenvato Premium Accounting for Distribution")]
            PPAD,
            [System.ComponentModel.DescriptionAttribute("Zenvato Premium Accounting for Construction")]
            PPAC,
            [System.ComponentModel.DescriptionAttribute("Zenvato Premium Accounting Accountants' Edition")]
            PPAA,
            [System.ComponentModel.DescriptionAttribute("Zenvato Premium Accounting Accountants' Trial Edition")]
            PPAAT,
            [System.ComponentModel.DescriptionAttribute("Zenvato Quantum")]
            PTX,
            [System.ComponentModel.DescriptionAttribute("Zenvato Quantum Trial Version")]
            PTXT,
            [System.ComponentModel.DescriptionAttribute("Zenvato Quantum Accountants' Edition")]
            PTXA
        };

        /// <summary>
        /// Member names must match those in ZenvatoFlavor, because the same VERSION value from
        /// the INI is parsed into whichever enum the release year selects.
        /// </summary>
        public enum Sage50Flavor
        {
            [System.ComponentModel.DescriptionAttribute("Sage 50 First Accounting")]
            PFA,
            [System.ComponentModel.DescriptionAttribute("Sage 50 Pro Accounting")]
            PAW,
            [System.ComponentModel.DescriptionAttribute("Sage 50 Complete Accounting")]
            PCW,
            [System.ComponentModel.DescriptionAttribute("Sage 50 Complete Accounting - Educational Version")]
            PCWE,
            [System.ComponentModel.DescriptionAttribute("Sage 50 Complete Accounting - Student Version")]
            PCWS,
            [System.ComponentModel.DescriptionAttribute("Sage 50 Premium Accounting")]
            PPA,
            [System.ComponentModel.DescriptionAttribute("Sage 50 Nonprofits Accounting")]
            PPAN,
            [System.ComponentModel.DescriptionAttribute("Sage 50 Manufacturing Accounting")]
            PPAM,
            [System.ComponentModel.DescriptionAttribute("Sage 50 Distribution Accounting")]
            PPAD,
            [System.ComponentModel.DescriptionAttribute("Sage 50 Construction Accounting")]
            PPAC,
            [System.ComponentModel.DescriptionAttribute("Sage 50 Accounting Trial")]
            PPAA,
            [System.ComponentModel.DescriptionAttribute("Sage 50 Accounting Trial")]
            PPAAT,
            [System.ComponentModel.DescriptionAttribute("Sage 50 Quantum Accounting")]
            PTX,
            [System.ComponentModel.DescriptionAttribute("Sage 50 Quantum Accounting Trial")]
            PTXT,
            [System.ComponentModel.DescriptionAttribute("Sage 50 Accountant Edition")]
            PTXA
        };

        public string PathName { get; private set; }

        public string DataPath { get; private set; }

        public string ProgramPath { get; private set; }

        public string LocalDataPath { get; private set; }

        public string ProgramGroup { get; private set; }

        public string InstallSource { get; private set; }

        /// <summary>
        /// The first two digits of the digit run that ends the INI file name; see the constructor.
        /// </summary>
        public string MajorVersion { get; private set; }

        public string ProductShortName { get; private set; }

        /// <summary>
        /// The Description text of the VERSION code; null when VERSION is missing or RELEASEYEAR is
        /// not a number.
        /// </summary>
        public string ProductLongName { get; private set; }

        public string ReleaseYear { get; private set; }

        public ZenvatoIniInfo(string pathname)
        {
            PathName = pathname;
            // Uppercasing lets the pattern match a lower-case .ini extension. Example: for
            // C:\X\ABC2901.INI the digits before .INI are 2901, so MajorVersion is 29. A name with
            // fewer than two digits before the extension gives no match and an empty string.
            MajorVersion = System.Text.RegularExpressions.Regex.Match(pathname.ToUpperInvariant(), @"(\d{2})\d*\.INI$").Groups[1].Value;

            // GetPrivateProfileString returns the number of characters it copied, so 0 means the
            // key is absent or empty. Values longer than the 2048-character buffer are cut to fit.
            System.Text.StringBuilder returnString = new System.Text.StringBuilder(2048);
            int val = Win32.GetPrivateProfileString("INSTALL", "PROGRAMPATH", string.Empty, returnString, 2048, pathname);
            if (val != 0)
            {
                // DirectoryInfo resolves a relative value against the process's current directory
                // and normalizes it; it does not check that the folder exists.
                DirectoryInfo programDir = new DirectoryInfo(returnString.ToString());
                ProgramPath = programDir.FullName;
            }

            returnString = new System.Text.StringBuilder(2048);
            val = Win32.GetPrivateProfileString("LIB", "DATAPATH", string.Empty, returnString, 2048, pathname);
            if (val != 0)
            {
                DirectoryInfo dataDir = new DirectoryInfo(returnString.ToString());
                DataPath = dataDir.FullName;
            }

            returnString = new System.Text.StringBuilder(2048);
            val = Win32.GetPrivateProfileString("LIB", "LOCALDATAPATH", string.Empty, returnString, 2048, pathname);
            if (val != 0)
            {
                DirectoryInfo localDataDir = new DirectoryInfo(returnString.ToString());
                LocalDataPath = localDataDir.FullName;
            }

            returnString = new System.Text.StringBuilder(2048);
            val = Win32.GetPrivateProfileString("INSTALL", "PROGRAMGROUP", string.Empty, returnString, 2048, pathname);
            if (val != 0)
            {
                DirectoryInfo programGroup = new DirectoryInfo(returnString.ToString());
                // Only the last path segment is kept, so a group value of A\B yields B.
                ProgramGroup = programGroup.Name;
            }

            returnString = new System.Text.StringBuilder(2048);
            val = Win32.GetPrivateProfileString("INSTALL", "INSTALLSOURCE", string.Empty, returnString, 2048, pathname);
            if (val != 0)
            {
                DirectoryInfo installSource = new DirectoryInfo(returnString.ToString());
                InstallSource = installSource.FullName;
            }

            returnString = new System.Text.StringBuilder(2048);
            val = Win32.GetPrivateProfileString("INSTALL", "RELEASEYEAR", string.Empty, returnString, 2048, pathname);
            // Kept as text here; the VERSION step below parses it to choose the enum.
            ReleaseYear = (val != 0) ? returnString.ToString() : string.Empty;

            returnString = new System.Text.StringBuilder(2048);
            val = Win32.GetPrivateProfileString("INSTALL", "VERSION", string.Empty, returnString, 2048, pathname);
            if (val != 0)
            {
                ProductShortName = returnString.ToString();
                int releaseYear;
                // When RELEASEYEAR is missing or not a whole number, ProductLongName stays null
                // while ProductShortName keeps the raw code.
                if (int.TryParse(ReleaseYear, out releaseYear))
                {
                    // if the release year is less than 2013, this is a Zenvato.
                    if (releaseYear < 2013)
                    {
                        // The cast gives GetDescription a value of the right enum type, so it
                        // looks the field up on that enum's attributes.
                        ProductLongName = ZenvatoIniInfo.GetDescription((ZenvatoFlavor)Enum.Parse(typeof(ZenvatoFlavor), ProductShortName));
                    }
                    // if the release year is 2013 or greater, this is a Sage 50.
                    else
                    {
                        ProductLongName = ZenvatoIniInfo.GetDescription((Sage50Flavor)Enum.Parse(typeof(Sage50Flavor), ProductShortName));
                    }
                }
            }            
        }

        /// <summary>
        /// Finds the enum field whose name equals value.ToString() and returns its first
        /// Description attribute, falling back to the member name when the field has none. The
        /// value needs to be a single named member so that such a field exists.
        /// </summary>
        public static string GetDescription(Enum value)
        {
            System.ComponentModel.DescriptionAttribute[] attributes = (System.ComponentModel.DescriptionAttribute[])value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);
            if (attributes.Length == 0)
            {
                return value.ToString();
            }
            return attributes[0].Description;
        }
    }

    /// <summary>
    /// Stateless static helpers. The network-facing methods turn the WMI errors they catch into
    /// result enums instead of exceptions.
    /// </summary>
    public class FileSystemUtilities
    {
        public enum GetWorkGroupOrDomainNameResults
        {
            Sucess,
            RPCServerUnavailableError,
            AccessDeniedError
        }

        /// <summary>
        /// Returns Unknown for a path that does not exist as a directory and Network for an
        /// existing UNC path. Otherwise it returns the type of the drive holding the path's root,
        /// so a mapped drive letter also reports Network.
        /// </summary>
        public static DriveType GetDriveTypeForPath(string path)
        {
            // Normalizing first means a missing folder or invalid text arrives here as an empty
            // string and never reaches DriveInfo.
            path = GetDirectoryFullPath(path);

            if (string.IsNullOrEmpty(path))
            {
                return DriveType.Unknown;
            }

            if (IsUncPath(path))
            {
                DirectoryInfo di = new DirectoryInfo(path);
                if (di.Exists)
                {
                    return DriveType.Network;
                }
                else
                {
                    return DriveType.Unknown;
                }
            }
            else
            {
                // DriveInfo uses only the drive root of the path, e.g. C:\Data\Sub is reported as
                // drive C.
                DriveInfo myDrive = new DriveInfo(path);
                return myDrive.DriveType;
            }
        }

        /// <summary>
        /// Maps a path to the host that stores it. Local drives give this machine's name, network
        /// paths give the server part of their UNC form, and a path that does not exist or cannot
        /// be resolved gives an empty string.
        /// </summary>
        public static string GetServerNameForPath(string path)
        {
            path = GetDirectoryFullPath(path);

            if (string.IsNullOrEmpty(path))
            {
                return string.Empty;
            }

            DriveType type = GetDriveTypeForPath(path);

            switch (type)
            {
                case DriveType.Removable:
                case DriveType.Fixed:
                case DriveType.CDRom:
                case DriveType.Ram:
                    return Environment.MachineName;

                case DriveType.Network:
                    // A UNC path such as \\srv\share\dir gives a Uri with Host srv. A mapped drive
                    // path such as Z:\dir becomes a file URI with no host, which is why it is
                    // translated to UNC first.
                    Uri myUri = new Uri(path);
                    if (string.IsNullOrEmpty(myUri.Host))
                    {
                        string uncPath = string.Empty;
                        // The UNC form carries the server name as its host; when the translation
                        // does not succeed, no server can be named.
                        if (GetUniversalName(path, ref uncPath) == UncResults.Success)
                        {
                            //Note: It may be just me, but once I have a UNC path it always has a host
                            myUri = new Uri(uncPath);
                        }
                        else
                        {
                            return string.Empty;
                        }
                    }
                    return myUri.Host;

                case DriveType.Unknown:
                case DriveType.NoRootDirectory:
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Delegates to the shell's PathIsUNC test, which looks at the text only, not at whether
        /// the share exists.
        /// </summary>
        public static bool IsUncPath(string path)
        {
            return Win32.PathIsUNC(path);
        }

        /// <summary>
        /// Outcome of GetUniversalName. LocalPath also covers paths that do not exist, because
        /// those report drive type Unknown and fall through to the local branch.
        /// </summary>
        public enum UncResults
        {
            Success,
            Empty,
            LocalPath,
            ConnectionError,
            OtherError
        }

        /// <summary>
        /// Always sets uncPath: to the input for UNC or non-network paths, to the resolved name on
        /// success, and to empty when the network lookup fails.
        /// </summary>
        public static UncResults GetUniversalName(string path, ref string uncPath)
        {
            uncPath = string.Empty;
            UncResults result;

            // if this is already a UNC path just return it.
            if (IsUncPath(path))
            {
                uncPath = path;
                result = UncResults.Success;
            }
            else if (GetDriveTypeForPath(path) == DriveType.Network)
            {
                // The 1024 bytes must hold the structure plus the name it refers to. A longer UNC
                // name makes the call return nonzero, which ends in OtherError.
                UInt32 bufferSize = 1024;
                IntPtr uncBuffer = Marshal.AllocCoTaskMem((int)bufferSize);

                // Put the target path on UniversalNameInfoLevel (1u)
                UInt32 retVal = Win32.WNetGetUniversalName(path, 1u, uncBuffer, ref bufferSize);

                if (retVal == 0)
                {
                    // The structure is read from uncBuffer here, before FreeCoTaskMem releases the
                    // buffer below.
                    UNIVERSAL_NAME_INFO uncInfo = (UNIVERSAL_NAME_INFO)Marshal.PtrToStructure(uncBuffer, typeof(UNIVERSAL_NAME_INFO));
                    uncPath = uncInfo.lpUniversalName;

                    if (string.IsNullOrEmpty(uncPath))
                    {
                        result = UncResults.Empty;
                    }
                    else
                    {
                        result = UncResults.Success;
                    }
                }
                else if (retVal == 0x8CA)
                {
                    result = UncResults.ConnectionError;
                }
                else
                {
                    result = UncResults.OtherError;
                }

                // Runs on every branch of the network case, after any result has been read out of
                // the buffer.
                Marshal.FreeCoTaskMem(uncBuffer);

            }
            else
            {
                // must be a local drive - return local path
                uncPath = path;
                result = UncResults.LocalPath;
            }

            return result;
        }

        // works best on a local machine.  When working against a remote machine, the machine name may be required.
        public static string GetLocalSharedFolderName(string path)
        {
            // Lists every share on the local machine through WMI and returns the Name of the first
            // share whose Path equals the argument. The comparison is case-sensitive and
            // whole-string, so C:\Data and C:\Data\ do not match, and no match gives an empty
            // string.
            ManagementObjectSearcher searcher =
                new ManagementObjectSearcher(new ObjectQuery(
                string.Format("SELECT * FROM Win32_Share")));

            foreach (ManagementObject share in searcher.Get())
            {
                if (share["Path"].ToString() == path)
                {
                    return share["Name"].ToString();
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// For this machine, looks the share up by its local path. For another machine, turns the
        /// path into UNC form and returns its last folder name, so Z:\Acct mapped to
        /// \\srv\share\Acct yields Acct. machineName is compared case-sensitively with
        /// Environment.MachineName.
        /// </summary>
        public static string GetSharedFolderName(string path, string machineName)
        {
            string returnValue = string.Empty;

            // if this is a local machine, use the local share name.
            if (machineName == Environment.MachineName)
            {
                returnValue = GetLocalSharedFolderName(path);
            }
            else
            {
                // if this is not a network drive, just use the folder name.
                string uncPath = string.Empty;
                // A UNC path is used as it is; anything else, including a local path, goes through
                // GetUniversalName.
                if (!IsUncPath(path))
                {
                    // The result code is not checked. On failure uncPath is empty or the local
                    // path, and the Directory.Exists test below decides what is returned.
                    GetUniversalName(path, ref uncPath);
                }
                else
                {
                    uncPath = path;
                }

                // kind of kludgey, but, no Shared folder information for drives that are attached to the remote computer but not shared (like the C: drive) is exposed except through COM
                // so, base the shared folder name on the folder name and assume it's shared.
                if (Directory.Exists(uncPath))
                {
                    returnValue = new DirectoryInfo(uncPath).Name;
                }            
            }

            return returnValue;
        }

        /// <summary>
        /// Leaves workGroupOrDomainName unchanged and returns Sucess when machineName is null or
        /// empty. Otherwise it reads the Domain property of Win32_ComputerSystem, which holds the
        /// domain name for a joined machine and the workgroup name for one that is not joined. If
        /// several rows come back, the last one wins.
        /// </summary>
        public static GetWorkGroupOrDomainNameResults GetWorkGroupOrDomainName(string machineName, ref string workGroupOrDomainName)
        {
            GetWorkGroupOrDomainNameResults returnValue = GetWorkGroupOrDomainNameResults.Sucess;
            if (!string.IsNullOrEmpty(machineName))
            {
                try
                {
                    ManagementScope scope = new ManagementScope(string.Format(@"\\{0}\root\CIMV2", machineName));
                    scope.Connect();
                    ObjectQuery query = new ObjectQuery(
                        string.Format("SELECT * FROM Win32_ComputerSystem"));
                    ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, query);

                    foreach (ManagementObject share in searcher.Get())
                    {
                        workGroupOrDomainName = share["Domain"].ToString();
                    }
                }
                catch (COMException)
                {
                    // A COMException is reported as the RPC server being unavailable. Exception
                    // types other than the three caught here reach the caller.
                    returnValue = GetWorkGroupOrDomainNameResults.RPCServerUnavailableError;
                }
                catch (UnauthorizedAccessException)
                {
                    returnValue = GetWorkGroupOrDomainNameResults.AccessDeniedError;
                }
                catch (ManagementException)
                {
                    // WMI management errors are folded into the same access-denied result as
                    // UnauthorizedAccessException.
                    returnValue = GetWorkGroupOrDomainNameResults.AccessDeniedError;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Starts from OutsideDomain and switches to InDomain only when a PartOfDomain value is a
        /// boolean true. Connection and permission errors map to the same categories as in
        /// GetWorkGroupOrDomainName.
        /// </summary>
        public static WithinDomainResults WithinDomain(string machineName)
        {
            WithinDomainResults returnValue = WithinDomainResults.OutsideDomain;
            try
            {
                ManagementScope scope = new ManagementScope(string.Format(@"\\{0}\root\CIMV2", machineName));
                scope.Connect();
                ObjectQuery query = new ObjectQuery(
                    string.Format("SELECT * FROM Win32_ComputerSystem"));
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, query);

                foreach (ManagementObject share in searcher.Get())
                {
                    // The type test keeps the unboxing cast from throwing when the value is not a
                    // bool.
                    if (share["partofdomain"].GetType() == typeof(bool) && (bool)share["partofdomain"])
                    {
                        returnValue = WithinDomainResults.InDomain;
                    }
                }
            }
            catch (COMException)
            {
                returnValue = WithinDomainResults.RPCServerUnavailableError;
            }
            catch (UnauthorizedAccessException)
            {
                returnValue = WithinDomainResults.AccessDeniedError;
            }
            catch (ManagementException)
            {
                returnValue = WithinDomainResults.AccessDeniedError;
            }

            return returnValue;
        }

        public enum WithinDomainResults
        {
            InDomain,
            OutsideDomain,
            RPCServerUnavailableError,
            AccessDeniedError
        }

        /// <summary>
        /// Returns the absolute path of an existing directory and an empty string otherwise. A file
        /// path, a missing folder, null, or malformed text all end up empty, because any exception
        /// from DirectoryInfo is swallowed.
        /// </summary>
        public static string GetDirectoryFullPath(string path)
        {
            string fullPath = string.Empty;

            try
            {
                DirectoryInfo di = new DirectoryInfo(path);
                if (di.Exists)
                {
                    fullPath = di.FullName;
                }
            }
            catch (Exception)
            {
            }

            return fullPath;
        }

        public enum RemoteLocalPathResults
        {
            Success,
            RemoteMachineNameNotFound,
            PathNotShared,
            LocalPath,
            RPCServerUnavailableError,
            AccessDeniedError,
        };

        /// <summary>
        /// Finds the folder, on the machine that serves it, behind a network path. A path with no
        /// resolvable host, including one that does not exist, gives RemoteMachineNameNotFound. A
        /// path on this machine gives LocalPath with an empty remoteLocalPath, and no folder name
        /// gives PathNotShared. Otherwise the method queries that host's Win32_Share by name.
        /// </summary>
        public static RemoteLocalPathResults GetRemoteLocalPath(string path, ref string remoteLocalPath)
        {
            remoteLocalPath = string.Empty;
            RemoteLocalPathResults returnValue = RemoteLocalPathResults.LocalPath;

            // This also normalizes the path and requires it to exist, through
            // GetDirectoryFullPath.
            string remoteMachine = GetServerNameForPath(path);
            if (string.IsNullOrEmpty(remoteMachine))
            {
                return RemoteLocalPathResults.RemoteMachineNameNotFound;
            }

            // Compared case-sensitively with this machine's name, as GetSharedFolderName also
            // does.
            if (remoteMachine != Environment.MachineName)
            {
                // This is the last folder name of the UNC form, taken as the share name; e.g.
                // \\srv\Acct gives Acct.
                string sharedFolderName = GetSharedFolderName(path, remoteMachine);
                if (string.IsNullOrEmpty(sharedFolderName))
                {
                    return RemoteLocalPathResults.PathNotShared;
                }

                // connect to remote machine's wmi
                string escapedFolderName = sharedFolderName.Replace("\\", "\\\\").Replace("'", "\\'");
                // WQL string literals use backslash as the escape character. The Replace calls
                // above therefore double backslashes and escape single quotes before the name goes
                // inside quotes, so A'B becomes A\'B.
                string query = string.Format("SELECT * FROM Win32_Share " +
                                " WHERE Name='{0}'", escapedFolderName);
                ManagementScope scope = new ManagementScope(@"\\" + remoteMachine + @"\root\cimv2");
                try
                {
                    scope.Connect();
                    ManagementObjectSearcher searcher =
                        new ManagementObjectSearcher(scope,
                        new ObjectQuery(query));

                    // If several shares match, the last path read wins.
                    foreach (ManagementObject share in searcher.Get())
                    {
                        remoteLocalPath = share["path"].ToString();
                    }
                }
                catch (COMException)
                {
                    return RemoteLocalPathResults.RPCServerUnavailableError;
                }
                catch (UnauthorizedAccessException)
                {
                    return RemoteLocalPathResults.AccessDeniedError;
                }
                catch (ManagementException)
                {
                    return RemoteLocalPathResults.AccessDeniedError;
                }

                // Success is returned even when no share matched, in which case remoteLocalPath is
                // still empty.
                returnValue = RemoteLocalPathResults.Success;
            }

            return returnValue;
        }

        /// <summary>
        /// Returns true when the token is in the Administrators role. Otherwise, on Windows NT
        /// version 6 or later, it decides from the token's elevation type. Failures other than
        /// UnauthorizedAccessException, including the InvalidOperationException thrown inside,
        /// reach the caller.
        /// </summary>
        public static bool IsUserAdministrator()
        {
            try
            {

                WindowsIdentity identity = WindowsIdentity.GetCurrent();
                if (identity == null)
                {
                    throw new InvalidOperationException("Couldn't get the current user identity");
                }

                WindowsPrincipal principal = new WindowsPrincipal(identity);
                if (principal.IsInRole(WindowsBuiltInRole.Administrator))
                {
                    return true;
                }

                // Vista or Windows 7?
                if (Environment.OSVersion.Platform != PlatformID.Win32NT
                    || Environment.OSVersion.Version.Major < 6)
                {
                    // Before Windows NT 6 there is no elevation type to read, so a failed role
                    // check is final.
                    return false;
                }

                // The elevation type is a 32-bit value, so the buffer is one int in size; the
                // finally block below frees it.
                int elevationResultSize = Marshal.SizeOf(typeof(int));
                IntPtr elevationTypePtr = Marshal.AllocHGlobal(elevationResultSize);

                try
                {
                    // On failure, the last Win32 error is turned into an exception and wrapped in
                    // InvalidOperationException.
                    if (!Win32.GetTokenInformation(identity.Token,
                        Win32.TokenInformationClass.TokenElevationType,
                        elevationTypePtr,
                        elevationResultSize,
                        out elevationResultSize))
                    {
                        Exception ex = Marshal.GetExceptionForHR(Marshal.GetHRForLastWin32Error());
                        throw new InvalidOperationException("Couldn't get token information", ex);
                    }

                    // Reads the int the call wrote into the buffer. Full and Limited return true,
                    // while Default and any unlisted value return false.
                    switch ((Win32.TokenElevationType)Marshal.ReadInt32(elevationTypePtr))
                    {
                        case Win32.TokenElevationType.TokenElevationTypeDefault:
                            // TokenElevationTypeDefault - User account is either disabled or running with admin privileges
                            return false;

                        case Win32.TokenElevationType.TokenElevationTypeFull:
                            return true;

                        case Win32.TokenElevationType.TokenElevationTypeLimited:
                            // UAC is on, but the process is not elevated 
                            return true;

                        default:
                            return false;
                    }
                }
                finally
                {
                    if (elevationTypePtr != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(elevationTypePtr);
                    }
                }
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>
        /// Message is a composite format string whose {0} receives the administrator hint for users
        /// who are not administrators and nothing otherwise. For such a user, "Access denied.{0}"
        /// becomes "Access denied. Try running this test again as an administrator." Any other
        /// braces in Message must be doubled, or string.Format throws.
        /// </summary>
        public static string ErrorMessageToUserAdministrator(string Message)
        {
            string returnString = string.Empty;
            string ADMIN_USER_MSG = " Try running this test again as an administrator.";

            // Calls IsUserAdministrator, so its exceptions can surface here.
            if (!IsUserAdministrator())
            {
                returnString = string.Format(Message, ADMIN_USER_MSG);
            }
            else
            {
                returnString = string.Format(Message, string.Empty);
            }
            return returnString;
        }
    }
}
