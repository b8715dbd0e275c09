/*
 * Reads OFX bank files through the OFXSharp parser, returning either the document for one account
 * or the list of accounts in the file. Both methods follow one path: clear the read-only
 * attribute, open the file, pass the stream to OFXDocumentParser, and hand the result back through
 * a ref parameter. Failures are logged under the Banking category and reported as an
 * OFXParseStatus instead of being thrown.
 */
using OFXSharp;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.Common;
using System;
using System.Collections.Generic;
using System.IO;

namespace Sage.Zenvato.Banking.BusinessLogic
{
    public static class ManualBankingManager
    {
        /// <summary>
        /// Success is set only after the import call returns; InvalidFile marks an
        /// OFXParseException; any other exception leaves UnknownError.
        /// </summary>
        public enum OFXParseStatus
        {
            Success,
            UnknownError,
            InvalidFile
        }

        /// <summary>
        /// Parses the specified OFX File using OFX Sharp
        /// </summary>
        /// <param name="ofxFileName">The OFX File name to parse</param>
        /// <param name="accountID">The account whose transactions are read from the file</param>
        public static OFXParseStatus ParseOFXFile(string ofxFileName, string accountID, ref OFXDocument ofxDocument)
        {
            // Starts as UnknownError because the general catch block never assigns retVal, so that
            // path returns this value.
            var retVal = OFXParseStatus.UnknownError;
            // Cleared first so that, on any failure, the caller's variable holds null instead of
            // an earlier document.
            ofxDocument = null;

            try
            {
                // FileMode.Open without an access argument opens for read and write, which a
                // read-only file would refuse.
                ZenvatoPaths.RemoveReadOnlyFlag(ofxFileName);

                var ofxParser = new OFXDocumentParser();
                var fileStream = new FileStream(ofxFileName, FileMode.Open);
                ofxDocument = ofxParser.Import(fileStream, accountID);

                retVal = OFXParseStatus.Success;
            }
            catch (OFXParseException exOFXParseException)
            {
                retVal = OFXParseStatus.InvalidFile;
                ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.Banking,
                    string.Format("OFX Import - Parsing error getting bank transactions from the OFX file:\n{0}", exOFXParseException.ToString()));
            }
            catch (Exception exUnknown)
            {
                ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.Banking,
                    string.Format("OFX Import - Unexpected error getting bank transactions from the OFX file:\n{0}", exUnknown.ToString()));
            }

            return retVal;
        }

        /// <summary>
        /// Parses Accounts from the specified OFX File using OFX Sharp
        /// </summary>
        /// <param name="ofxFileName">The OFX File name to parse</param>
        public static OFXParseStatus ParseAccountsFromOFXFile(string ofxFileName, ref List<OFXSharp.Account> ofxAccounts)
        {
            var retVal = OFXParseStatus.UnknownError;
            // Cleared first so a failed parse leaves the caller's list null.
            ofxAccounts = null;

            try
            {
                ZenvatoPaths.RemoveReadOnlyFlag(ofxFileName);

                var ofxParser = new OFXDocumentParser();
                var fileStream = new FileStream(ofxFileName, FileMode.Open);
                ofxAccounts = ofxParser.ImportAccounts(fileStream);

                retVal = OFXParseStatus.Success;
            }
            catch (OFXParseException exOFXParseException)
            {
                // Separates malformed OFX content from other failures, such as a missing file,
                // which stay UnknownError.
                retVal = OFXParseStatus.InvalidFile;
                ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.Banking,
                    string.Format("OFX Import - Parsing error getting accounts from the OFX file:\n{0}", exOFXParseException.ToString()));
            }
            catch (Exception exUnknown)
            {
                ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.Banking,
                    string.Format("OFX Import - Unexpected error getting accounts from the OFX file:\n{0}", exUnknown.ToString()));
            }

            return retVal;
        }
    }
}
