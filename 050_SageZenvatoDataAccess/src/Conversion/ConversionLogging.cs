/*
 * Writes conversion progress messages to a text file. ConversionBaseLog wraps a StreamWriter that
 * flushes after every line, and ConversionTextLog is its concrete form. ConversionMasterLog is one
 * static instance, created by ConversionMasterLogInstance; Instance returns null until that call.
 * It also counts date and amount adjustments, and WriteAdjustmentsToUserLog writes a per-table
 * summary and resets both counts.
 */
using System;
using System.IO;

namespace Sage.Zenvato.DataAccess.Conversion
{
    public class ConversionBaseLog
    {
        protected StreamWriter _fileWriter;
        protected string _fileName = string.Empty;

        protected ConversionBaseLog()
        {
        }

        public virtual bool Open(string filename)
        {
            bool retval = true;

            _fileName = filename;
            // A StreamWriter on a path creates the file, or overwrites it if it exists.
            _fileWriter = new StreamWriter(filename); ;
            return retval;
        }

        public virtual void Write(string text)
        {
            _fileWriter.WriteLine(text);
            // Flushing each line keeps the file current even if Close is never reached.
            _fileWriter.Flush();
        }
        
        public virtual void Close()
        {
            _fileWriter.Close();
        }
    }

    public class ConversionMasterLog
    {
        #region Singleton stuff
        private ConversionTextLog _textLog = null;

        private string _userLogFileName = String.Empty;

        private string _dbLogFileName = String.Empty;

        private static ConversionMasterLog _instance = null;

        public static ConversionMasterLog Instance
        {
            get
            {
                return _instance;
            }
        }

        private ConversionMasterLog()
        {
        }

        protected ConversionMasterLog(string userLogFileName)
        {
            _textLog = new ConversionTextLog();
            _textLog.Open(userLogFileName);
        }

        /// <summary>
        /// Only the first call creates the instance and opens its file; later calls return it and
        /// ignore their file name.
        /// </summary>
        public static ConversionMasterLog ConversionMasterLogInstance(string userLogFileName)
        {
            if(_instance == null)
            {
                _instance = new ConversionMasterLog(userLogFileName);
            }
            return _instance;
        }

        /// <summary>
        /// Only drops the reference and leaves the text log open; CloseAllLogs is what closes the
        /// file.
        /// </summary>
        public static void DeleteInstance()
        {
            _instance = null;
        }
        #endregion
          
        #region Major Methods
        private int _decimalsAdjusted = 0;
        public bool WriteAdjustmentsToUserLog(string tableName)
        {
            bool retval = false;
            // Example: 2 dates and 0 amounts for one table write a summary naming both counts and
            // return true. With both counts 0 nothing is written and false is returned. The counts
            // reset either way.
            if ((0 < _decimalsAdjusted) ||
                (0 < _datesAdjusted))
            {
                string summaryEntry = String.Format("{0} data was reviewed.  {1} dates and {2} amounts were found with possible invalid data.", tableName, _datesAdjusted, _decimalsAdjusted);
                WriteToUserLog(summaryEntry);
                retval = true;
            }
            _decimalsAdjusted = 0;
            _datesAdjusted = 0;
            return retval;
        }
        public void NoteDecimalAdjustment()
        {
            ++_decimalsAdjusted;
        }
        private int _datesAdjusted = 0;
        public void NoteDateAdjustment()
        {
            ++_datesAdjusted;
        }

        public void WriteToLogs(string text)
        {
            _textLog.Write(text);
        }

        public void WriteToUserLog(string text)
        {
            _textLog.Write(text);
        }

        public void CloseAllLogs()
        {
            _textLog.Close();
        }
        #endregion
    }

    public class ConversionTextLog : ConversionBaseLog
    {
        public ConversionTextLog()
        {
        }
    }
}
