using System;
using System.Collections.Generic;

namespace BribeVio.Utility
{
    public class CommandLine
    {
        private static readonly Dictionary<string, string> m_options = new Dictionary<string, string>();

        /// <summary>
        /// Only arguments containing '=' are kept. Every '-' in the key is removed, extra '='
        /// pieces are joined back into the value, and surrounding quotes are trimmed. For example,
        /// --out="a=b" gives key "out" and value a=b.
        /// </summary>
        public static void Parse(string[] args)
        {
            // Clearing first means a second Parse call does not keep options from an earlier
            // argument list.
            m_options.Clear();

            string strKey = "";
            for (int i = 0; i < args.Length; i++)
            {
                string[] arg = args[i].Split('=');
                if (arg.Length > 1)
                {
                    strKey = arg[0].Replace("-", "");
                    strKey = strKey.TrimStart(new char[] { '-' });

                    var strContent = arg[1].Trim();
                    for (int y = 2; y < arg.Length; y++)
                        strContent += "=" + arg[y].Trim();

                    strContent = strContent.TrimStart(new char[] { '"' });
                    strContent = strContent.TrimEnd(new char[] { '"' });
                    // A repeated key replaces the earlier one, so the last occurrence on the
                    // command line wins.
                    if (m_options.ContainsKey(strKey))
                        m_options.Remove(strKey);

                    m_options.Add(strKey, strContent);
                    continue;
                }
            }
        }

        /// <summary>
        /// Get the value for a command line option.  If optional option is not specified return default value
        /// </summary>
        /// <param name="option">The command line option</param>
        /// <param name="defaultValue">The default value if option was not specified on the command line</param>
        /// <returns>The Command line value or defalut</returns>
        public static string GetOption(string option, string defaultValue)
        {
            // An empty default returns the stored value even when it is "". A non-empty default
            // also replaces a value that was given but left empty.
            var value = m_options.ContainsKey(option) ? m_options[option] : defaultValue;

            if (defaultValue.Length > 0)
                if (m_options.ContainsKey(option) == false || value == "")
                    value = defaultValue;

            return value;
        }

        /// <summary>
        /// Keys are stored without dashes, so this checks "year", not "-year".
        /// </summary>
        public static bool HasOption(string option)
        {
            return m_options.ContainsKey(option);
        }

        /// <summary>
        /// Get the value for a command line option.  If optional option is not specified return Emnpty string
        /// </summary>
        /// <param name="option">The command line option</param>
        /// <returns>The Command line value or Empty</returns>
        public static string GetOption(string option)
        {
            return GetOption(option, "");
        }

        /// <summary>
        /// Writes to the console only; the debugger or a redirected output shows it.
        /// </summary>
        public static void dumpOptions()
        {
            foreach (var key in m_options)
                Console.WriteLine("Key = {0}, value = {1}", key.Key, key.Value);
        }

    }
}
