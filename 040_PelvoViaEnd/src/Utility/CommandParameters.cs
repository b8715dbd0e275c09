using System;
using System.Text;
using System.Runtime.InteropServices;

namespace PelvoVia.End.Utility
{
    /// <summary>
    /// This class exists to hide some of the details about the command line strings s another class
    /// does not need to have ini and switch characters hard coded etc.
    /// </summary>
    static class CommandParameters
    {
        #region Public Constants
        public const string CommandIniPathName = "ini";
        #endregion
        #region Interop API
        /// <summary>
        /// The ANSI entry point takes a buffer of nSize characters and returns the default value
        /// when the file, section or key is missing.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileStringA")]
        public static extern int GetPrivateProfileString(string lpApplicationName, string lpKeyName, string lpDefault,
            StringBuilder lpReturnedString, int nSize, string lpFileName);
        #endregion

        /// <summary>
        /// Parses expected command line format for one time request entries from the the command line.
        /// </summary>
        /// <param name="args">Command line passed into Main</param>
        /// <param name="parameter">Command line option to search for</param>
        /// <returns></returns>
        public static string GetCommandLineParam(string[] args, string parameter)
        {
            if (String.IsNullOrEmpty(parameter)) // ensure variable is set
            {
                return String.Empty;
            }

            // Prepend the slash to the parameter.
            parameter = "/" + parameter;

            // loop through command line entries
            for (int x = 0; x < args.Length; ++x)
            {
                string arg = args[x].Trim();

                // Check for equal sign
                int index = arg.IndexOf("=");
                if (index != -1)
                {
                    // Only the name part is lowercased, so the parameter must be given in
                    // lowercase while the switch may be typed in any case.
                    string tmp = arg.Substring(0, index).ToLower();
                    if (String.Compare(parameter, tmp) == 0)
                    {
                        index += 1; // move past equal sign
                        // "/ini=C:\a=b" gives "C:\a=b"; an argument without an equals sign is
                        // skipped.
                        return arg.Substring(index, (arg.Length - index));
                    }
                }
            }
            return String.Empty;
        }
    }
}
