/*
 * Extends the log4net rolling file appender so the log file can be moved to a directory named in
 * pepconfig.ini, found next to the executing assembly.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using log4net.Appender;

namespace Sage.PEP.Logging
{
    [ComVisible(false)]
    public class PEPLogFileAppender : RollingFileAppender
    {
        #region Constructor/Destructor
        public PEPLogFileAppender()
            : base()
        {
        }
        #endregion


        #region Properties
        public override string File
        {
            get
            {
                return base.File;
            }
            set
            {
                // m_configured is set before reading, so the ini file is read at most once, even
                // when the read fails.
                if (m_configured == false)
                {
                    m_configured = true;

                    try
                    {
                        String peppath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                        StreamReader settingsFile = new StreamReader(Path.Combine(peppath, PEPINIFILE));
                        while (settingsFile.EndOfStream == false)
                        {
                            String currentKeyVal = settingsFile.ReadLine();
                            // The first line that starts with the key wins. Substring(15) skips
                            // the 14-character key plus one separator: "PEPLogLocation=C:\Logs"
                            // gives "C:\Logs".
                            if (currentKeyVal.StartsWith(PEPLOGPATH))
                            {
                                m_logPath = currentKeyVal.Substring(15).Trim();
                                break;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                // With no path found, for example when the ini file is missing and the error was
                // swallowed, the configured name is used unchanged; otherwise "pep.log" becomes
                // "C:\Logs\pep.log".
                if (string.IsNullOrEmpty(m_logPath) == true)
                {
                    base.File = value;
                }
                else
                {
                    base.File = Path.Combine(m_logPath, value);
                }
            }
        }
        #endregion

        #region Fields
        private const string PEPINIFILE = "pepconfig.ini";
        private const string PEPLOGPATH = "PEPLogLocation";
        private bool m_configured;
        private string m_logPath = string.Empty;
        #endregion
    }
}
