using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace DiagnosticTest
{
    /// <summary>
    /// The Windows calls the diagnostic tests make (kernel32, advapi32, mpr, netapi32, shlwapi).
    /// Where a library is absent (Mono off Windows), INI reading, PathIsUNC and the DNS machine-name
    /// check are done here by the same rules; the rest answer as the call fails on Windows, so the
    /// tests take their own error paths.
    /// </summary>
    public static class Win32
    {
        private const int ERROR_INVALID_NAME = 123;
        private const uint ERROR_NO_NETWORK = 1222;

        public enum TokenInformationClass
        {
            TokenUser = 1,
            TokenGroups,
            TokenPrivileges,
            TokenOwner,
            TokenPrimaryGroup,
            TokenDefaultDacl,
            TokenSource,
            TokenType,
            TokenImpersonationLevel,
            TokenStatistics,
            TokenRestrictedSids,
            TokenSessionId,
            TokenGroupsAndPrivileges,
            TokenSessionReference,
            TokenSandBoxInert,
            TokenAuditPolicy,
            TokenOrigin,
            TokenElevationType,
            TokenLinkedToken,
            TokenElevation
        }

        public enum TokenElevationType
        {
            TokenElevationTypeDefault = 1,
            TokenElevationTypeFull,
            TokenElevationTypeLimited
        }

        public enum NetsetupNameType
        {
            NetSetupUnknown = 0,
            NetSetupMachine,
            NetSetupWorkgroup,
            NetSetupDomain,
            NetSetupNonExistentDomain,
            NetSetupDnsMachine
        }

        private static class Native
        {
            [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
            public static extern int GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, int nSize, string lpFileName);

            [DllImport("shlwapi.dll", CharSet = CharSet.Auto)]
            [return: MarshalAs(UnmanagedType.Bool)]
            public static extern bool PathIsUNC(string pszPath);

            [DllImport("mpr.dll", CharSet = CharSet.Auto)]
            public static extern uint WNetGetUniversalName(string lpLocalPath, uint dwInfoLevel, IntPtr lpBuffer, ref uint lpBufferSize);

            [DllImport("advapi32.dll", SetLastError = true)]
            [return: MarshalAs(UnmanagedType.Bool)]
            public static extern bool GetTokenInformation(IntPtr tokenHandle, TokenInformationClass tokenInformationClass, IntPtr tokenInformation, int tokenInformationLength, out int returnLength);

            [DllImport("kernel32.dll")]
            public static extern IntPtr GetCurrentProcess();

            [DllImport("kernel32.dll", SetLastError = true)]
            [return: MarshalAs(UnmanagedType.Bool)]
            public static extern bool IsWow64Process(IntPtr hProcess, [MarshalAs(UnmanagedType.Bool)] out bool wow64Process);

            [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
            public static extern IntPtr GetModuleHandle(string lpModuleName);

            [DllImport("kernel32.dll", CharSet = CharSet.Ansi, ExactSpelling = true)]
            public static extern IntPtr GetProcAddress(IntPtr hModule, string procName);

            [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
            [return: MarshalAs(UnmanagedType.Bool)]
            public static extern bool GetVersionEx(ref OSVERSIONINFOEX osVersionInfo);

            [DllImport("netapi32.dll", CharSet = CharSet.Unicode)]
            public static extern int NetValidateName(string lpServer, string lpName, string lpAccount, string lpPassword, NetsetupNameType nameType);
        }

        private static bool Missing(Exception ex)
        {
            return ex is DllNotFoundException || ex is EntryPointNotFoundException;
        }

        /// <summary>
        /// Copies the value of [section] key from an INI file (or lpDefault) into lpReturnedString,
        /// cut to nSize - 1 characters, and returns the number of characters copied.
        /// </summary>
        public static int GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, int nSize, string lpFileName)
        {
            try
            {
                return Native.GetPrivateProfileString(lpAppName, lpKeyName, lpDefault, lpReturnedString, nSize, lpFileName);
            }
            catch (Exception ex) when (Missing(ex))
            {
                string value = ReadIniValue(lpAppName, lpKeyName, lpFileName) ?? (lpDefault ?? string.Empty).Trim();
                if (nSize <= 0)
                    return 0;
                if (value.Length > nSize - 1)
                    value = value.Substring(0, nSize - 1);
                lpReturnedString.Length = 0;
                lpReturnedString.Append(value);
                return value.Length;
            }
        }

        private static string ReadIniValue(string section, string key, string fileName)
        {
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
                return null;
            bool inSection = false;
            foreach (string rawLine in File.ReadAllLines(fileName))
            {
                string line = rawLine.Trim();
                if (line.StartsWith("[") && line.Contains("]"))
                {
                    inSection = string.Equals(line.Substring(1, line.IndexOf(']') - 1).Trim(), section, StringComparison.OrdinalIgnoreCase);
                    continue;
                }
                int eq = line.IndexOf('=');
                if (!inSection || eq <= 0 || line.StartsWith(";"))
                    continue;
                if (string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    string value = line.Substring(eq + 1).Trim();
                    // A value in matching quotes is returned without them.
                    if (value.Length >= 2 && (value[0] == '"' || value[0] == '\'') && value[value.Length - 1] == value[0])
                        value = value.Substring(1, value.Length - 2);
                    return value;
                }
            }
            return null;
        }

        /// <summary>True for "\\server\share..." and "\\?\UNC\..." paths.</summary>
        public static bool PathIsUNC(string pszPath)
        {
            try
            {
                return Native.PathIsUNC(pszPath);
            }
            catch (Exception ex) when (Missing(ex))
            {
                if (string.IsNullOrEmpty(pszPath))
                    return false;
                if (pszPath.StartsWith(@"\\?\", StringComparison.Ordinal))
                    return pszPath.StartsWith(@"\\?\UNC\", StringComparison.OrdinalIgnoreCase);
                return pszPath.StartsWith(@"\\", StringComparison.Ordinal);
            }
        }

        public static uint WNetGetUniversalName(string lpLocalPath, uint dwInfoLevel, IntPtr lpBuffer, ref uint lpBufferSize)
        {
            try
            {
                return Native.WNetGetUniversalName(lpLocalPath, dwInfoLevel, lpBuffer, ref lpBufferSize);
            }
            catch (Exception ex) when (Missing(ex))
            {
                return ERROR_NO_NETWORK;
            }
        }

        public static bool GetTokenInformation(IntPtr tokenHandle, TokenInformationClass tokenInformationClass, IntPtr tokenInformation, int tokenInformationLength, out int returnLength)
        {
            return Native.GetTokenInformation(tokenHandle, tokenInformationClass, tokenInformation, tokenInformationLength, out returnLength);
        }

        public static IntPtr GetCurrentProcess()
        {
            return Native.GetCurrentProcess();
        }

        public static bool IsWow64Process(IntPtr hProcess, out bool wow64Process)
        {
            return Native.IsWow64Process(hProcess, out wow64Process);
        }

        /// <summary>Zero when the module is not loaded (no kernel32 at all off Windows).</summary>
        public static IntPtr GetModuleHandle(string lpModuleName)
        {
            try
            {
                return Native.GetModuleHandle(lpModuleName);
            }
            catch (Exception ex) when (Missing(ex))
            {
                return IntPtr.Zero;
            }
        }

        public static IntPtr GetProcAddress(IntPtr hModule, string procName)
        {
            return Native.GetProcAddress(hModule, procName);
        }

        /// <summary>False (no version information) where kernel32 is absent.</summary>
        public static bool GetVersionEx(ref OSVERSIONINFOEX osVersionInfo)
        {
            try
            {
                return Native.GetVersionEx(ref osVersionInfo);
            }
            catch (Exception ex) when (Missing(ex))
            {
                return false;
            }
        }

        /// <summary>
        /// 0 (NERR_Success) when the name is valid for its type. Without netapi32 only a DNS machine
        /// name can be judged (by the DNS host-name rules); other types give ERROR_INVALID_NAME.
        /// </summary>
        public static int NetValidateName(string lpServer, string lpName, string lpAccount, string lpPassword, NetsetupNameType nameType)
        {
            try
            {
                return Native.NetValidateName(lpServer, lpName, lpAccount, lpPassword, nameType);
            }
            catch (Exception ex) when (Missing(ex))
            {
                if (nameType == NetsetupNameType.NetSetupDnsMachine && !string.IsNullOrEmpty(lpName)
                    && lpName.Length <= 255 && Uri.CheckHostName(lpName) == UriHostNameType.Dns)
                    return 0;
                return ERROR_INVALID_NAME;
            }
        }
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct OSVERSIONINFOEX
    {
        public int dwOSVersionInfoSize;
        public int dwMajorVersion;
        public int dwMinorVersion;
        public int dwBuildNumber;
        public int dwPlatformId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string szCSDVersion;
        public short wServicePackMajor;
        public short wServicePackMinor;
        public short wSuiteMask;
        public byte wProductType;
        public byte wReserved;
    }
}
