/*
 * Contention hooks that, as written, take no action: ShouldNotAssert returns true and SleepTime
 * returns zero for any id, and Freeze returns at once.
 */
using System;
using System.Collections;
using Microsoft.Win32;

namespace Sage.Zenvato.Common.Tools
{
    public static class ContentionTool
    {
        #region Constants

        private const string INI_FILE_NAME = @"Contention.ini";

        private const string SECTION_NAME = @"ContentionID";

        #endregion Constants

        public static bool ShouldNotAssert(string id)
        {
            return true;
        }

        /// <summary>
        /// Important: returns the number of ms to sleep!!
        /// </summary>
        public static int SleepTime(string id)
        {
            return 0;           
        }

        public static void Freeze(string id, string title, string message)
        {
        }
    }

    /// <summary>
    /// Treats x as equal to y when x starts with y. GetHashCode needs obj to parse as an integer
    /// and hashes its canonical form, so "007" and "7" hash alike.
    /// </summary>
    class MyIniComparer : System.Collections.Generic.IEqualityComparer<String>
    {
        public bool Equals(string x, string y)
        {
            return x.StartsWith(y);
        }

        public int GetHashCode(string obj)
        {
            return int.Parse(obj).ToString().GetHashCode();
        }
    }

} 
