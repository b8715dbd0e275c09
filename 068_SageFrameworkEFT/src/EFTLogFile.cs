/*
 * Base for comma-separated log files. WriteRecord opens the file named by the derived class's
 * LogFilePathName and writes NewLogFileHeaderLine first if the file did not exist. It then appends
 * one line of date, time and the caller's record data and closes the file.
 */
using System;
using System.IO;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Sage.Framework.EFT.Interfaces;

namespace Sage.Framework.EFT
{
  public abstract class EFTLogFile
    {
        public enum RecordType
        {
            Exception    = 0,
            Warning      = 1,
            RequestResponse = 2,
            Info1        = 3,
            Info2        = 4,
            Info3        = 5,
            // Names callers use for the record types above.
            Information  = Info1,
            ErrorWarning = Warning,
            Error2       = Exception
            
        }

        protected DateTime CurrentRecordTime { get; set; }

        public bool WriteRecord(string recordData)
        {
            StreamWriter m_writer = null;

            // Existence is checked before opening, because AppendText creates a missing file; the
            // header is written only when the file was missing at this check.
            bool m_newFile = !File.Exists(LogFilePathName);
            bool m_retry = true;
            DateTime m_retryDelayLimit = DateTime.Now.AddSeconds(30);

            // On an IOException, such as the file being held open elsewhere, the loop tries again
            // until 30 seconds have passed, and ends with m_writer null if time runs out. The
            // DirectoryNotFoundException catch must stay above the IOException catch, since it
            // derives from IOException.
            while (m_retry && DateTime.Now < m_retryDelayLimit)
            {
                m_retry = false;

                try
                {
                    m_writer = File.AppendText(LogFilePathName);
                }
                catch(DirectoryNotFoundException)
                {
                    return false;
                }
                catch (IOException)
                {
                    m_retry = true;
                }
                catch (ArgumentException)
                {
                    return false;
                }
            }

            if (m_writer == null)
            {
                return false;
            }

            // CurrentRecordTime is taken just before formatting, so derived classes can read the
            // time of the last record written.
            CurrentRecordTime = DateTime.Now;

            if (m_newFile)
            {
                m_writer.WriteLine(NewLogFileHeaderLine);
            }

            // Custom formats pad with zeros: month 7 gives 07 and millisecond 5 gives 005, so
            // every line starts yyyy.MM.dd,HH:mm:ss.fff with a 24-hour clock.
            string m_datePart = string.Format("{0:000#}.{1:0#}.{2:0#}", CurrentRecordTime.Year, CurrentRecordTime.Month, CurrentRecordTime.Day);
            string m_timePart = string.Format("{0:0#}:{1:0#}:{2:0#}.{3:00#}", 
                CurrentRecordTime.Hour, CurrentRecordTime.Minute, CurrentRecordTime.Second, CurrentRecordTime.Millisecond);
            string m_recordData = string.Format("{0},{1},{2}", m_datePart, m_timePart, recordData);

            // Write the data to our file.
            m_writer.WriteLine(m_recordData);
            m_writer.Close();

            return true;
        }

        public abstract string LogFilePathName { get; }
        public abstract string NewLogFileHeaderLine { get; }
    }
}
