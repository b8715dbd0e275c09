using System;
using System.IO;
using Microsoft.Win32;

namespace Sage.InProductGuide.Utilities
{
    public class RegistryInformation
    {
        /// <summary>
        /// This function gets the registry key information from the HKLM location with the value provided for registry key.
        /// </summary>
        /// <param name="regkeyPathAfterRootSoftware">Has the value after Software folder. Wont change based of X86 or 64.</param>
        /// <param name="registryKeyValueName">key name over which the value to be fetched</param>
        /// <returns>Returns string value</returns>
        public static string GetRegistryInfoFromHKLM(string regkeyPathAfterRootSoftware, string registryKeyValueName)
        {
            // A missing key or a non-string value returns the empty string, because the exception
            // is caught. A missing value under an existing key returns null.
            string hklmKeyValue = string.Empty;
            try
            {
                string rootKeyAfterSoftwareFolder = GetRedirectedHKLMPath();
                // Joins the parts with a backslash. For example, "SOFTWARE" plus "A\B" gives
                // "SOFTWARE\A\B".
                rootKeyAfterSoftwareFolder = Path.Combine(rootKeyAfterSoftwareFolder, regkeyPathAfterRootSoftware);
                RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(rootKeyAfterSoftwareFolder, RegistryKeyPermissionCheck.ReadSubTree);
                hklmKeyValue = (string)registryKey.GetValue(registryKeyValueName);
                registryKey.Close();
            }
            catch (ApplicationException ax)
            {
                System.Diagnostics.Debug.WriteLine(ax);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex);
            }

            return hklmKeyValue;
        }

        private static string GetRedirectedHKLMPath()
        {
            bool isX86OS = false;
            // Only a 64-bit process (pointer size 8) that finds SOFTWARE\WOW6432Node reads under
            // that node. A 32-bit process always reads under SOFTWARE.
            if (IntPtr.Size == 8)
            {
                RegistryKey checkWow6432Node = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node",
                                       RegistryKeyPermissionCheck.ReadSubTree);
                if (checkWow6432Node != null)
                    isX86OS = true;
            }
            string redirectedRegKey = string.Empty;
            if (isX86OS)
            {
                redirectedRegKey = @"SOFTWARE\WOW6432Node";
            }
            else
            {
                redirectedRegKey = @"SOFTWARE";
            }
            return redirectedRegKey;
        }
    }


}
