using System;
using Microsoft.Win32;
using System.Data; 

namespace Sage.Zenvato.Common
{
	/// <summary>
	/// Checks for installed COM automation servers by reading HKEY_CLASSES_ROOT. Every failure is
	/// swallowed and reported as "not present".
	/// </summary>
	public class ThirdPartySoftware
    {
        
    
       
        
        public enum ExcelVersion
        {
            V97 = 8,
            V2000 = 9,
            V2002 = 10,
            V2003 = 11,
            V2007 = 12
        }

      
        
        public static bool IsExcelPresent
        {
            get
            {
                int versionNumber = 0;
               return GetExcelVersion(out versionNumber);
            }
        }
        /// <summary>
        /// Returns true only when CurVer names a version of at least V97 and that version's CLSID
        /// has a LocalServer32 entry. versionNum keeps the parsed number even when the result is
        /// false, and stays 0 when CurVer is missing or not numeric.
        /// </summary>
        public static bool GetExcelVersion( out int versionNum)
        {
            bool bExcelPresent = false;
            versionNum = 0;
            try
            {
                // If major version  8 (97) or greater exists, we know the server is registered
                string excelCurVer = GetClassesRootRegistryValue("Excel.Application\\CurVer", string.Empty);
                // CurVer holds the ProgID with a numeric suffix; removing the prefix from a value
                // ending in ".12" leaves "12".
                string excelResolvedVer = excelCurVer.Replace("Excel.Application.", string.Empty);
                try
                {
                    versionNum = int.Parse(excelResolvedVer);
                }
                catch  {
                }
                if (versionNum >= (int)ExcelVersion.V97)
                {
                    // The Excel key will have a Guid value in it's default Value entry
                    // Which is the Guid that registry will return if we query the
                    // CLSID key for the named key. That Guid will be the own by the
                    // LocalServer32 for the Excel Server
                    string excelCLSID = GetClassesRootRegistryValue(excelCurVer+"\\CLSID", string.Empty);
                    // Only the length of a braced GUID (38 characters) is compared, not its
                    // format.
                    if ((excelCLSID.Length == "{00024500-0000-0000-C000-000000000046}".Length) &&
                        (GetClassesRootRegistryValue(@"CLSID\" + excelCLSID + @"\LocalServer32", string.Empty) != string.Empty))
                    {
                        bExcelPresent = true;
                    }
                }
            }
            catch (Exception)
            {
            }
            return bExcelPresent;
        }

        public static bool IsWordPresent
        {
            get
            {
                bool bWordPresent = false;
                int wordVersionNum = 0;
                try
                {

                    string wordCurVer = GetClassesRootRegistryValue("Word.Application\\CurVer", string.Empty);
                    string wordResolvedVer = wordCurVer.Replace("Word.Application.", string.Empty);
                    try
                    {
                        wordVersionNum = int.Parse(wordResolvedVer);
                    }
                    catch
                    {
                    }
                    // Same checks as GetExcelVersion, with a minimum version of 9 instead of
                    // ExcelVersion.V97.
                    if (wordVersionNum >= 9)
                    {

                        // The Word key will have a Guid value in it's default Value entry
                        // Which is the Guid that registry will return if we query the
                        // CLSID key for the named key. That Guid will be the own by the
                        // LocalServer32 for the Word Server
                        string wordCLSID = GetClassesRootRegistryValue(wordCurVer + "\\CLSID", string.Empty);
                        if ((wordCLSID.Length == "{000209FF-0000-0000-C000-000000000046}".Length) &&
                            (GetClassesRootRegistryValue(@"CLSID\" + wordCLSID + @"\LocalServer32", string.Empty) != string.Empty))
                        {
                            bWordPresent = true;
                        }
                    }
                }
                catch (Exception)
                {
                }
                return bWordPresent;
            }
        }

        /// <summary>
        /// Passing string.Empty as key reads the key's default value.
        /// </summary>
        private static string GetClassesRootRegistryValue(string path, string key)
        {
            return GetRegistryValue(Registry.ClassesRoot, path, key);
        }

        /// <summary>
        /// Returns an empty string when the key or value is absent or reading fails. A non-string
        /// value also ends as empty, because the cast throws inside the try.
        /// </summary>
        private static string GetRegistryValue(RegistryKey rootKey, string path, string key)
        {
            string registryValue = string.Empty;
            try
            {
                using (RegistryKey pPath = rootKey.OpenSubKey(path, false))
                {
                    if (pPath != null)
                    {
                        registryValue = (string)pPath.GetValue(key, string.Empty);
                    }
                }

            }
            catch
            {

            }
            return registryValue;
        }
    }
}
