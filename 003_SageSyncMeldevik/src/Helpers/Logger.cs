/*
 * Appends timestamped lines to a per-machine log file and can delete the file first. The shorter
 * LogIt overloads pass empty strings to the four-argument overload, which builds each line. A
 * failed delete is ignored, and a failed write goes to Trace, so logging never throws.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;

namespace Sage.Sync.Meldevik.Helpers
{
    internal class Logger
    {
        #region "Properties"
        private string FileName { get; set; }
        #endregion

        public Logger()
        {
            // File name is TORDALORSync_<machine>.log, or TORDALORSync.log without a machine name, relative
            // to the current directory.
            var sb = new StringBuilder("TORDALORSync");

            if (!string.IsNullOrWhiteSpace(Environment.MachineName))
            {
                sb.Append("_");
                sb.Append(Environment.MachineName);
            }

            sb.Append(".log");
            FileName = sb.ToString();
        }

        public void LogIt(string strCaller, bool clearLog = false)
        {
            LogIt(strCaller, string.Empty, clearLog);
        }

        public void LogIt(string strCaller, string strLogText, bool clearLog = false)
        {
            LogIt(strCaller, strLogText, string.Empty, clearLog);
        }

        public void LogIt(string strCaller, string strLogText, string strLogInfo, bool clearLog = false)
        {
            if (clearLog)
            {
                try
                {
                    File.Delete(FileName);
                }
                catch
                { }
            }

            try
            {
                var sb = new StringBuilder();
                // For caller "Run", text "start" and no info, the line is the invariant-culture
                // timestamp, a tab, then "Run LOG: start" and a newline.
                sb.AppendFormat("{0}\t{1}", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.ffff", CultureInfo.InvariantCulture), strCaller);

                if (!string.IsNullOrWhiteSpace(strLogText))
                {
                    sb.AppendFormat(" LOG: {0}", strLogText);
                }

                // Text or info that is whitespace-only is dropped rather than written as an empty
                // LOG or INFO tag.
                if (!string.IsNullOrWhiteSpace(strLogInfo))
                {
                    sb.AppendFormat(" INFO: {0}", strLogInfo);
                }

                sb.AppendLine();
                // AppendAllText creates the file if it is missing, so a log cleared above starts
                // over here.
                File.AppendAllText(FileName, sb.ToString());
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format("Could not write to log. Error: {0}", ex.Message));
            }
        }
    }
}
