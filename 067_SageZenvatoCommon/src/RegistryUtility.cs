using System;
using Microsoft.Win32;

namespace Sage.Zenvato.Common
{
    /// <summary>
    /// Every method works under HKEY_LOCAL_MACHINE. Reads fall back to the default when the key is
    /// missing, while writes create the key and need write rights to that hive.
    /// </summary>
    public static class RegistryUtility
    {
        /// <summary>
        /// Read bool value from specified key and sub key.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="key"></param>
        /// <param name="defaultValue">Value to return when error occurs.</param>
        /// <returns></returns>
        public static bool GetBoolValue(string path, string key, bool defaultValue)
        {
            bool boolValue = defaultValue;
            // OpenSubKey without a writable flag opens the key read-only and returns null when the
            // key is missing.
            using (RegistryKey thisKey = Registry.LocalMachine.OpenSubKey(path))
            {
                if (thisKey != null)
                {
                    try
                    {
                        // Passing the default as 1 or 0 makes a missing value come back as the
                        // default itself.
                        int iDefault = defaultValue ? 1 : 0;

                        // Only a DWORD unboxes to int. A string or QWORD value fails the cast
                        // below and the default is returned.
                        object iTempValue = thisKey.GetValue(key, iDefault);

                        if (iTempValue != null)
                            iDefault = (int)iTempValue;
                        else
                            return boolValue;

                        // Only 1 and 0 are mapped. Any other number, such as 2, keeps the default.
                        if (iDefault == 1)
                            boolValue = true;
                        else if (iDefault == 0)
                            boolValue = false;
                    }
                    catch (Exception)
                    {
                        // fail quietly
                    }
                }
            }
            return boolValue;
        }

        /// <summary>
        /// Read bool value from specified key and sub key.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static bool GetBoolValue(string path, string key)
        {
            return GetBoolValue(path, key, false);
        }

        /// <summary>
        /// Read int value from specified key and sub key.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="key"></param>
        /// <param name="defaultValue">Value to return when error occurs.</param>
        /// <returns></returns>
        public static int GetIntValue(string path, string key, int defaultValue)
        {
            int iValue = defaultValue;

            using (RegistryKey thisKey = Registry.LocalMachine.OpenSubKey(path))
            {
                if (thisKey != null)
                {
                    try
                    {
                        // Convert.ToInt32 accepts a DWORD or numeric text such as "42". Other
                        // text, or a QWORD out of int range, throws and keeps the default.
                        object obj = thisKey.GetValue(key, defaultValue);
                        if (obj != null)
                        {
                            iValue = Convert.ToInt32(obj);
                        }
                    }
                    catch (Exception)
                    {
                        // fail quietly
                    }
                }
            }
            return iValue;
        }

        /// <summary>
        /// Read int value from specified key and sub key.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static int GetIntValue(string path, string key)
        {
            return GetIntValue(path, key, 0);
        }

        /// <summary>
        /// Read date value from specified key and sub key.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="key"></param>
        /// <param name="defaultValue">Value to return when error occurs.</param>
        /// <returns></returns>
        public static DateTime GetDateTimeValue(string path, string key, DateTime defaultValue)
        {
            DateTime dateValue = defaultValue;

            using (RegistryKey thisKey = Registry.LocalMachine.OpenSubKey(path))
            {
                if (thisKey != null)
                {
                    try
                    {
                        object obj = thisKey.GetValue(key, defaultValue);
                        if (obj != null)
                        {
                            // Parses with the current culture. Text written under another culture
                            // may fail and keep the default, and a missing value round-trips the
                            // default through its text form.
                            dateValue = Convert.ToDateTime(obj.ToString());
                        }
                    }
                    catch (Exception)
                    {
                        // fail quietly
                    }
                }
            }
            return dateValue;
        }

        /// <summary>
        /// Read date  value from specified key and sub key.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static DateTime GetDateTimeValue(string path, string key)
        {
            return GetDateTimeValue(path, key, DateTime.MinValue);
        }

        /// <summary>
        /// Read string value from specified key and sub key. 
        /// </summary>
        /// <param name="path"></param>
        /// <param name="key"></param>
        /// <param name="defaultValue">Value to return when error occurs.</param>
        /// <returns></returns>
        public static string GetStringValue(string path, string key, string defaultValue)
        {
            string sValue = defaultValue;

            using (RegistryKey thisKey = Registry.LocalMachine.OpenSubKey(path))
            {
                if (thisKey != null)
                {
                    try
                    {
                        object obj = thisKey.GetValue(key, defaultValue);
                        if (obj != null)
                        {
                            // A non-string value, such as a DWORD or a multi-string array, fails
                            // the cast and the default is returned.
                            sValue = (string)obj;
                        }
                    }
                    catch (Exception)
                    {
                        // fail quietly
                    }
                }
            }
            return sValue;
        }

        /// <summary>
        ///  Read string value from specified key and sub key. 
        /// </summary>
        /// <param name="path"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetStringValue(string path, string key)
        {
            return GetStringValue(path, key, String.Empty);
        }


        /// <summary>
        /// Write string value.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="key"></param>
        /// <param name="stringValue"></param>
        public static void SetStringValue(string path, string key, string stringValue)
        {
            // CreateHKLMSubKey creates the path when missing and either returns true or throws, so
            // failures reach the caller as exceptions.
            if (CreateHKLMSubKey(path))
            {
                // Reopened for writing, because the key returned by CreateHKLMSubKey is already
                // disposed.
                using (RegistryKey thisKey = Registry.LocalMachine.OpenSubKey(path, true))
                {
                    // Set the registry key.
                    if (thisKey != null)
                    {
                        // Stored as REG_SZ. A null stringValue makes SetValue throw
                        // ArgumentNullException.
                        thisKey.SetValue(key, stringValue);
                    }
                }
            }
        }

        /// <summary>
        /// Write int value.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="key"></param>
        /// <param name="intValue"></param>
        public static void SetIntValue(string path, string key, int intValue)
        {
            if (CreateHKLMSubKey(path))
            {
                using (RegistryKey thisKey = Registry.LocalMachine.OpenSubKey(path, true))
                {
                    if (thisKey != null)
                    {
                        // Stored as a DWORD, which GetIntValue reads back directly.
                        thisKey.SetValue(key, intValue);
                    }
                }
            }
        }

        /// <summary>
        ///  Write bool value.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="key"></param>
        /// <param name="boolValue"></param>
        public static void SetBoolValue(string path, string key, bool boolValue)
        {
            if (CreateHKLMSubKey(path))
            {
                using (RegistryKey thisKey = Registry.LocalMachine.OpenSubKey(path, true))
                {
                    if (thisKey != null)
                    {
                        // Stores true as 1 and false as 0, the only two values GetBoolValue maps
                        // back.
                        thisKey.SetValue(key, Convert.ToInt32(boolValue));
                    }
                }

            }
        }

        /// <summary>
        /// Write date time value.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="key"></param>
        /// <param name="DateTimeValue"></param>
        public static void SetDateTimeValue(string path, string key, DateTime DateTimeValue)
        {
            if (CreateHKLMSubKey(path))
            {
                using (RegistryKey thisKey = Registry.LocalMachine.OpenSubKey(path, true))
                {
                    if (thisKey != null)
                    {
                        // A DateTime is stored as its ToString text in the current culture, which
                        // GetDateTimeValue parses back. Fractions of a second are not kept.
                        thisKey.SetValue(key, DateTimeValue);
                    }
                }

            }
        }

        public static bool CreateHKLMSubKey(string subkey)
        {
            using (RegistryKey thisKey = Registry.LocalMachine.CreateSubKey(subkey))
            {
                if (thisKey == null)
                {
                    // Reached only if CreateSubKey returns null. Missing access rights make
                    // CreateSubKey throw before this point.
                    throw new Exception("The registry key does not exist");
                }

                return thisKey != null;
            }
        }

        /// <summary>
        /// Collects all the child keys in the subkey path.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string[] GetSubKeyNames(string path)
        {
            // Returns an empty array, not null, when the key is missing.
            string[] subKeyName = new string[0];
            using (RegistryKey thisKey = Registry.LocalMachine.OpenSubKey(path))
            {
                if (thisKey != null)
                {
                    subKeyName = thisKey.GetSubKeyNames();
                }
            }
            return subKeyName;
        }

        /// <summary>
        /// Collects all the names (not the values) in the subkey. This does not return subkeys, but the preserved name/value pair 
        /// data that honestly no one should be using. This should only used in very specific cases.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string[] GetValueNames(string path)
        {
            // Returns an empty array, not null, when the key is missing.
            string[] registryNames = new string[0];
            using (RegistryKey thisKey = Registry.LocalMachine.OpenSubKey(path))
            {
                if (thisKey != null)
                {
                    registryNames = thisKey.GetValueNames();
                }
            }
            return registryNames;
        }
    }
}
