// Belongs to 067 (Sage.Zenvato.Common, named by its users 060 and 065); kept here only until it is
// moved to 067_SageZenvatoCommon/src/WindowsCredentialValidation.cs.
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security;

namespace Sage.Zenvato.Common
{
    /// <summary>Checks a Windows user name and password with a network logon of that user.</summary>
    public static class WindowsCredentialValidation
    {
        private const int LOGON32_LOGON_NETWORK = 3;
        private const int LOGON32_PROVIDER_DEFAULT = 0;
        private const int ERROR_LOGON_FAILURE = 1326;

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool LogonUser(string userName, string domain, IntPtr password, int logonType, int logonProvider, out IntPtr token);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);

        /// <summary>
        /// "DOMAIN\user" or a plain user name (this machine). False for a wrong name or password; any
        /// other refusal of the logon (an account restriction, say) is thrown as a Win32Exception.
        /// </summary>
        public static bool ValidateUserCredentials(string userName, SecureString password)
        {
            string domain = ".";
            int slash = userName.IndexOf('\\');
            if (slash >= 0)
            {
                domain = userName.Substring(0, slash);
                userName = userName.Substring(slash + 1);
            }

            IntPtr pwd = password == null ? IntPtr.Zero : Marshal.SecureStringToGlobalAllocUnicode(password);
            try
            {
                IntPtr token;
                if (LogonUser(userName, domain, pwd, LOGON32_LOGON_NETWORK, LOGON32_PROVIDER_DEFAULT, out token))
                {
                    CloseHandle(token);
                    return true;
                }
                int error = Marshal.GetLastWin32Error();
                if (error == ERROR_LOGON_FAILURE)
                    return false;
                throw new Win32Exception(error);
            }
            finally
            {
                if (pwd != IntPtr.Zero)
                    Marshal.ZeroFreeGlobalAllocUnicode(pwd);
            }
        }
    }
}
