using System;
using System.IO;

namespace Sage.Framework.EFT
{
    /// <summary>
    /// Reads the program's settings the EFT client needs: the program folder (this assembly's
    /// folder, where the program runs) and the payment support telephone number from the
    /// program's contact.ini ([Zenvato Contacts] ContactTORDALORSupport).
    /// </summary>
    internal static class ZenvatoINIFile
    {
        public static string GetProgramPath()
        {
            return Path.GetDirectoryName(typeof(ZenvatoINIFile).Assembly.Location);
        }

        public static string GetTORDALORSupportTelephoneNumber()
        {
            return ReadValue(Path.Combine(GetProgramPath(), "contact.ini"), "Zenvato Contacts", "ContactTORDALORSupport");
        }

        /// <summary>
        /// An empty string when the file, the section or the key is missing.
        /// </summary>
        private static string ReadValue(string fileName, string section, string key)
        {
            if (!File.Exists(fileName))
            {
                return string.Empty;
            }
            bool inSection = false;
            foreach (string rawLine in File.ReadAllLines(fileName))
            {
                string line = rawLine.Trim();
                if (line.StartsWith("["))
                {
                    inSection = string.Equals(line.Trim('[', ']').Trim(), section, StringComparison.OrdinalIgnoreCase);
                }
                else if (inSection && line.Contains("="))
                {
                    int equals = line.IndexOf('=');
                    if (string.Equals(line.Substring(0, equals).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    {
                        return line.Substring(equals + 1).Trim();
                    }
                }
            }
            return string.Empty;
        }
    }
}
