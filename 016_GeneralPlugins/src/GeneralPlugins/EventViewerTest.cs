/*
 * Scans the local Application event log for Error entries whose Source contains ".NET". Entries
 * from the last 90 days are printed, and all matching entries are counted. The summary splits that
 * count into recent and older entries, and Execute returns true in every case, including when the
 * log does not exist.
 */
using System;
using System.Diagnostics;
using Microsoft.Win32;
using System.Collections.Generic;
using DiagnosticTest;

namespace GeneralPlugins
{
    public class EventViewerTest : ZenvatoDiagnosticTestBase, IDiagnosticTest
    {
        #region IDiagnosticTest Members
        public string Name { get { return ".NET Error Check"; } }
        public string Description { get { return "Check for .Net errors in the Windows Event Viewer."; } }
        public string Category { get { return "Configuration"; } }
        public IEnumerable<string> Releases { get { return StandardReleases; } }
        public IEnumerable<string> Products { get { return new List<string>(new string[0]); } }
        public IEnumerable<string> OperatingSystems { get { return StandardOperatingSystems; } }
        public string Version { get { return "1.0"; } }
        #endregion

        private const String LOG_APPLICATION_NAME = "Application";
        /// <summary>
        /// The window is in whole days. TimeSpan.Days truncates, so an entry 90 days and 20 hours
        /// old still counts as recent.
        /// </summary>
        private const int DAYS_INTERVAL_TO_SHOW_ERRORS = 90;
        #region IDiagnosticTest Members
        public bool Execute()
        {
            WriteLine();
            if (!EventLog.Exists(LOG_APPLICATION_NAME, Environment.MachineName))
            {
                WriteFormatLine("The log {0} does not exist!", LOG_APPLICATION_NAME);
            }
            else
            {
                int totalErrors = 0;
                int errorsLastNDays = 0;


                EventLog appLog = new EventLog();
                appLog.Log = LOG_APPLICATION_NAME;
                appLog.MachineName = Environment.MachineName;

                DateTime today = DateTime.Now;

                foreach(EventLogEntry entry in appLog.Entries)
                {
                    // The Source match is case-sensitive, so a source spelled ".Net" is not
                    // counted.
                    if (entry.EntryType == EventLogEntryType.Error && entry.Source.Contains(".NET"))
                    {
                        if (today.Subtract(entry.TimeGenerated).Days <= DAYS_INTERVAL_TO_SHOW_ERRORS)
                        {
                            WriteFormatLine("Error: {0}", entry.Source );
                            WriteFormatLine("DateTime: {0}", entry.TimeGenerated );
                            WriteFormatLine("Description: {0}", entry.Message);
                            errorsLastNDays++;
                        }

                        // A blank line is written for every matching entry, including older ones
                        // whose details were not printed.
                        WriteLine();

                        totalErrors++;
                    }
                }
                if (errorsLastNDays == 0)
                {
                    WriteFormatLine("There were no .net errors found in the last {0} days. ", DAYS_INTERVAL_TO_SHOW_ERRORS);
                }
                else
                {
                    WriteFormatLine("You have {0} .net error(s) found in the last {1} days. ", errorsLastNDays, DAYS_INTERVAL_TO_SHOW_ERRORS);
                    // The older count is total minus recent: with 5 matches of which 2 are recent,
                    // this line prints 3.
                    WriteFormatLine("You have {0} .net error(s) found over the last {1} days. ", totalErrors-errorsLastNDays, DAYS_INTERVAL_TO_SHOW_ERRORS);
                }
                WriteFormatLine("You have a total of: {0} .Net error(s) in the event viewer.", totalErrors);
            }

            return true;
        }

        #endregion
    }
}
