/*
 * Lazily created singleton log for the QuickBooks conversion, built on the shared LogFile base.
 * Its private constructor reads the logging switch, level and category filters from the
 * application settings, then activates the log. Any failure during that setup turns logging off.
 * Records go to IntuitConversion.log under the static LogFilePath, with a fixed-width type prefix
 * and a date-only timestamp.
 */
using System;
using System.Diagnostics;
using Sage.DALRONO.RALNONO.Framework.Common;
using System.Configuration;

namespace Sage.Zenvato.Import
{
    public class QuickBooksConversionLogFile : LogFile
    {
        private QuickBooksConversionLogFile()
        {
            // The array is sized so every category index from 0 through m_HighestCategory has a
            // slot, and it is built only if not already present.
            if (m_CategoryFlags == null)
            {
                m_CategoryFlags = new bool[m_HighestCategory + 1];
            }
            try
            {
                // A missing or empty Logging_State setting leaves logging off.
                if (String.IsNullOrEmpty(ConfigurationManager.AppSettings["Logging_State"]))
                {
                    LoggingState = false;
                }
                else
                {
                    // Only the exact, case-sensitive value "On" enables logging, so "on" or "ON"
                    // leave it off.
                    LoggingState = (ConfigurationManager.AppSettings["Logging_State"] == "On" ? true : false);
                }
                if (String.IsNullOrEmpty(ConfigurationManager.AppSettings["Debug_LogLevel"]))
                {
                    CurrentLoggingLevel = LoggingLevel.Low;
                }
                else
                {
                    // The setting is parsed as an integer and cast, so "2" becomes the level whose
                    // value is 2. A non-numeric value throws, and the catch below then turns
                    // logging off.
                    CurrentLoggingLevel = (LoggingLevel)Convert.ToInt32(ConfigurationManager.AppSettings["Debug_LogLevel"]);
                }
                DisplayCategories = ConfigurationManager.AppSettings["Display_Categories"];
                DoNotDisplayCategories = ConfigurationManager.AppSettings["DoNotDisplay_Categories"];
                // Activate is reached only if every setting above was read without an exception.
                Activate();
            }
            catch (Exception)
            {
                // A bad setting or a throw from Activate leaves logging off instead of failing
                // construction of the singleton.
                LoggingState = false;
            }
        }

        public override string LogFilePathName
        {
            get
            {
                // A LogFilePath of "C:\Logs" gives "C:\Logs\IntuitConversion.log", and a null path
                // gives "\IntuitConversion.log".
                return string.Format("{0}\\IntuitConversion.log", LogFilePath);
            }
        }

        public static string LogFilePath { get; set; }

        /// <summary>The category the conversion's own records are written under.</summary>
        public static new LogFile.LogCategory LogCategory => LogFile.LogCategory.QuickBooksConversion;

        private static QuickBooksConversionLogFile m_instance;

        public static QuickBooksConversionLogFile Instance
        {
            get 
            {
                // Built on first access, which is when the configuration is read.
                if (m_instance == null)
                {
                    m_instance = new QuickBooksConversionLogFile();
                }
                return m_instance;
            }
        }

        #region LogFile Members

        public override string NewLogFileHeaderLine
        {
            get { return "Conversion started : " + System.DateTime.Now.ToLongDateString() + " " + System.DateTime.Now.ToLongTimeString(); }
        }

        public override bool IsLoggingEnabled
        {
            get
            {
                // Both branches report the activation flag, but only once m_myType or the
                // singleton exists; otherwise the result is false.
                if (m_myType != null)
                {
                    return m_IsActivated;
                }
                else if (m_instance != null)
                {
                    return m_IsActivated;
                }
                return false;
            }
        }

        protected override bool WriteEventRecord(StackTrace stackTrace, string callingAssemblyName, RecordType eventLogType, string description)
        {
            string logDesc;
            string prefix = "I";
            // Record types not listed keep the prefix "I". The listed prefixes are padded to nine
            // characters, the length of "Exception", so the descriptions line up.
            switch (eventLogType)
            {
                case RecordType.Exception:
                    prefix = "Exception";
                    break;
                case RecordType.Error:
                    prefix = "Error    ";
                    break;
                case RecordType.Warning:
                    prefix = "Warning  ";
                    break;
                case RecordType.Information:
                    prefix = "Info     ";
                    break;
                case RecordType.Debug:
                    prefix = "Debug    ";
                    break;
                default:
                    break;
            }
            logDesc = string.Format("{0} {1}", prefix, description);
            return WriteRecord(logDesc);
        }

        protected override string GetTimeStamp()
        {
            // Only the date is written, with zero padding to four and two digits, so month 3 and
            // day 5 become "03" and "05".
            return String.Format("{0:000#}.{1:0#}.{2:0#}", CurrentRecordTime.Year, CurrentRecordTime.Month,
                                              CurrentRecordTime.Day);
        }


        #endregion
    }
}
