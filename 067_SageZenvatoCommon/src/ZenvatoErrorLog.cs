using System;
using System.IO;

using Sage.Zenvato.InterOp.Managed;

namespace Sage.Zenvato.Common
{
    /// <summary>
    /// class ZenvatoErrorLog records any messages to the log file
    /// </summary>
    public class ZenvatoErrorLog
    {
        private ZenvatoErrorLog() { }

        #region Public Methods
        
        /// <summary>
        /// Records messages to the Error Log file
        /// </summary>
        /// <param name="messageNumber">Long</param>
        /// <param name="message">String</param>
        public static void Write(long messageNumber, string message)
        {
            // The long is cast to int without a check. Values outside the int range wrap instead
            // of throwing.
            GeneralInterop.WriteErrorLogTxt((int)messageNumber, message);
        }

        public static void WriteDumpFile(string message)
        {
            StreamWriter file = null;
            try
            {
                // append is false, so each call overwrites the dump file with only this message.
                file = new StreamWriter(ZenvatoPaths.DumpFileName, false);
                file.Write(message);
                file.Flush();
            }
            catch 
            { }
            finally
            {
                // file is null if the constructor threw, so close only when it was opened.
                if (file != null)
                    file.Close();
            }
        }

        #endregion

        public static void LogInternalPEPError(string errorMessage)
        {
            string className = "Internal_PEP";
            // Message number 0 and an "Internal_PEP: Error - " prefix mark these entries in the
            // XML store.
            ZenvatoErrorLog.StoreMessageXMLInterop(0, className + ": Error - " + errorMessage);
        }

        public static void StoreMessageXMLInterop(long number, string message)
        {
            try
            {
                // number is truncated to int here as well.
                GeneralInterop.CallStoreMessageXML((int) number, message);
            }
            catch (Exception)
            { 
                // Not logging this internal PEP failure as that most 
                // often leads to a loop of errors which can't be logged 
            }
        }
    }
}
