/*
 * Packs changesets into encrypted files and records SQL writes for collaboration.
 * ChangesetExtensions turns a changeset into UTF-8 JSON bytes, compresses and encrypts them with
 * the open company's SageDrive key, and writes the file; the checksum, byte count and compression
 * flag go back to the caller through a dictionary. ReadSecureChangesetFile reverses those steps
 * using the same dictionary keys. ChangesetRecorder keeps captured commands per DbOperationContext
 * in a dictionary that StartupChangesetRecorder creates, so that method must run before
 * StartCapture or CaptureChangeset while recording is enabled. On commit, FinishCapture moves a
 * context's commands into SqlChangeset, which stays set until ClearCommittedChangeset, while
 * RemoveChangeset discards a context's commands unsent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using Sage.Collaboration;
using Sage.Collaboration.Common;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.SageDrive;
using Sage.Zenvato.InterOp.Managed;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;

namespace Sage.Zenvato.Collaboration
{
    /// <summary>
    /// Abstracts Collaboration use (encryption, check sum, compression) from BackOffice, and other uses of CollaborationUtil
    /// </summary>
    public static class ChangesetExtensions
    {
        /// <summary>
        /// Compress, Encrypt and save a changeset to file.
        /// Checksum, Uncompressed byte count and compression flag are written to the provided dictionary.
        /// </summary>
        /// <typeparam name="T">Payload type</typeparam>
        /// <param name="changeset"></param>
        /// <param name="changesetFilePath">File path for secure file output</param>
        /// <param name="properties"></param>
        public static void GenerateSecureChangesetFile<T>(this Changeset<T> changeset, String changesetFilePath, Dictionary<String, Object> properties)
        {
            // Failures raised in these steps are logged and rethrown as they are, and other
            // exceptions are logged and wrapped, so callers catch SecurePayloadException.
            try
            {
                // The payload is the changeset's JSON text as UTF-8, and ReadSecureChangesetFile
                // decodes with the same encoding, so the two must stay in step.
                byte[] changesetData = Encoding.UTF8.GetBytes(changeset.ContentAsJsonString());
                string sum = String.Empty;
                int byteCount = 0;
                // Compress reports a flag through this variable, which is saved as the "Compress"
                // property; the reader decompresses only when that property parses as true.
                bool compress = false;
                // changesetData is passed in and replaced by the out result, so encryption below
                // works on Compress's output rather than the raw JSON bytes.
                if (!FileProcessing.Compress(changesetData, out changesetData, out compress))
                {
                    throw new SecurePayloadException("Unable to compress");
                }
                // Encryption returns the checksum and byteCount that the reader later passes to
                // Decrypt; without them in properties the file cannot be read back through
                // ReadSecureChangesetFile.
                if (!FileProcessing.Encrypt(changesetData, Company.Instance.SageDriveKey, out sum, out byteCount, out changesetData))
                {
                    throw new SecurePayloadException("Unable to encrypt");
                }

                //Pass some special properties via dictionary
                properties.Add("Checksum", sum);
                // Values are stored as strings, matching the reader's Dictionary<String, string>;
                // Dictionary.Add throws ArgumentException if a key is already present, and the
                // general catch below wraps that as an unexpected exception.
                properties.Add("PBytes", byteCount.ToString());
                // bool.ToString gives "True" or "False", both of which Boolean.TryParse in the
                // reader accepts.
                properties.Add("Compress", compress.ToString());

                // The properties are added before the write, so if writing fails the dictionary
                // already holds the three entries.
                File.WriteAllBytes(changesetFilePath, changesetData);
            }
            catch (SecurePayloadException secureEx)
            {
                ZenvatoLogFile.Instance.WriteEvent(LogFile.RecordType.Error, secureEx.Message);
                // throw; keeps the original stack trace after the message is logged.
                throw;
            }
            catch (System.Exception ex)
            {
                ZenvatoLogFile.Instance.WriteEvent(LogFile.RecordType.Error, ex.Message);
                // Other errors, such as I/O failures, a null changeset or properties dictionary,
                // or duplicate keys, are logged and wrapped with the original as inner exception.
                throw new SecurePayloadException("Unexpected Exception", ex);
            }
        }

        /// <summary>
        /// Compress, Encrypt and save a changeset to file.
        /// Checksum, Uncompressed byte count and compression flag are written to the provided dictionary.
        /// </summary>
        /// <typeparam name="T">Payload type</typeparam>
        /// <param name="changeset"></param>
        /// <param name="changesetFilePath">File path for secure file output</param>
        /// <param name="properties"></param>
        public static bool TryGenerateSecureChangesetFile<T>(this Changeset<T> changeset, String changesetFilePath, Dictionary<String, Object> properties)
        {
            // Wraps GenerateSecureChangesetFile for callers that want a result flag; true means
            // the file was written and the properties were filled.
            try
            {
                GenerateSecureChangesetFile(changeset, changesetFilePath, properties);
                return true;
            }
            catch (SecurePayloadException)
            {
                // The inner method has already logged the error and converted other exceptions it
                // caught into SecurePayloadException, so those failures come back here as false.
                return false;
            }
        }

        /// <summary>
        /// Reads, Decrypts, Decompresses and creates a changeset from file
        /// </summary>
        /// <typeparam name="T">The payload type of the changeset</typeparam>
        /// <param name="changesetFilePath"></param>
        /// <param name="properties"></param>
        /// <returns></returns>
        public static Changeset<T> ReadSecureChangesetFile<T>(String changesetFilePath, Dictionary<String, string> properties)
        {
            // Stays null unless every step succeeds.
            Changeset<T> changeset = null;
            // Same error pattern as the writer: payload failures are logged and rethrown, other
            // exceptions are logged and wrapped.
            try
            {
                //Load file
                byte[] changesetFileData = File.ReadAllBytes(changesetFilePath);

                string checkSum = String.Empty;
                int byteCount = 0;
                // The checksum and byte count saved by the writer are taken from properties here
                // and handed to Decrypt together with the company key.
                CollaborationBackOffice.CheckSumAndPaddingHelper(properties, out checkSum, out byteCount);

                //Decrypt 
                if (!FileProcessing.Decrypt(changesetFileData, Company.Instance.SageDriveKey, checkSum, byteCount,
                                                out changesetFileData))
                {
                    // A false result from Decrypt becomes a payload exception with no inner
                    // exception.
                    throw new SecurePayloadException("Unable to decrypt");
                }

                string decompressString;
                // Decompression runs only when the "Compress" property exists, parses and is true;
                // a missing, unparseable or "False" value leaves the decrypted bytes as they are.
                // Because && short-circuits, Decompress is called only in that case, and only its
                // false result raises the exception.
                bool decompress = false;
                //Decompress
                if (properties.TryGetValue("Compress", out decompressString) && Boolean.TryParse(decompressString, out decompress)
                   && decompress && !FileProcessing.Decompress(changesetFileData, out changesetFileData))
                {
                    throw new SecurePayloadException("Unable to decompress");
                }
                // The decrypted and possibly decompressed bytes are read as UTF-8 JSON text,
                // mirroring ContentAsJsonString in the writer.
                changeset = new Changeset<T>(Encoding.UTF8.GetString(changesetFileData));
            }
            catch (SecurePayloadException secureEx)
            {
                // Logged here and rethrown unchanged by the next line.
                ZenvatoLogFile.Instance.WriteEvent(LogFile.RecordType.Error, secureEx.Message);
                throw;
            }
            catch (System.Exception ex)
            {
                ZenvatoLogFile.Instance.WriteEvent(LogFile.RecordType.Error, ex.Message);
                // The original exception is kept as the inner exception of the wrapper.
                throw new SecurePayloadException("Unexpected Exception", ex);
            }
            //Cover any odd results
            if (changeset == null)
            {
                throw new SecurePayloadException("no changeset created");
            }
            // Callers get either a changeset or an exception, never null.
            return changeset;
        }
    }

    /// <summary>
    /// Collects the SQL commands issued inside each DbOperationContext so a committed unit of work
    /// can be published as one changeset in SqlChangeset.
    /// </summary>
    public class ChangesetRecorder : IChangesetRecorder
    {
        public ChangesetRecorder()
        {
            // includeTableNames is set to the includeBtrieveTableNames set itself, not to a copy,
            // and the SQL names are merged into it, so both static fields refer to one set holding
            // both lists; later constructions add nothing new.
            includeTableNames = includeBtrieveTableNames;
            includeTableNames.UnionWith(includeSqlTableNames);
        }

        private bool Enabled
        {
            // Recording is active only while a company is open, that company is in collaboration,
            // Suspended is false and the SageDrive company is not read-only; it is evaluated on
            // each call, so a change in any of these applies at the next call.
            get { return CompanyContext.Instance.CompanyIsOpen && CollaborationUtil.Instance.IsCompanyInCollaboration()
                         && !Suspended && !GeneralInterop.IsSageDriveCompanyReadOnly(); }
        }

        /// <summary>
        /// Maps each operation context to the commands captured in it; null until
        /// StartupChangesetRecorder runs, which is what IsChangeSetRecorderStarted reports.
        /// </summary>
        private Dictionary<DbOperationContext, Changeset<CollaborationSqlPayload>> TransactionDictionary;
        /// <summary>
        /// Upper-case table names without extension that IsTableIncluded matches against; static,
        /// so all instances share it.
        /// </summary>
        private static HashSet<string> includeTableNames;
        /// <summary>
        /// The last committed context's commands awaiting sending; set by FlushCapture and reset by
        /// ClearCommittedChangeset.
        /// </summary>
        public Changeset<CollaborationSqlPayload> SqlChangeset { get; private set; }
        /// <summary>
        /// Setting this true turns Enabled off, so StartCapture, FinishCapture and CaptureChangeset
        /// do nothing until it is reset.
        /// </summary>
        public bool Suspended { get; set; }

        /// <summary>
        /// Appends to the context's changeset, creating one if StartCapture never registered this
        /// context; assumes TransactionDictionary is not null.
        /// </summary>
        private void AddPayloadToDictionary(CollaborationSqlPayload mySqlPayload, DbOperationContext myContext)
        {
            Changeset<CollaborationSqlPayload> payloadToChange = null;
            if (TransactionDictionary.TryGetValue(myContext, out payloadToChange))
            {
                payloadToChange.Add(mySqlPayload);
                TransactionDictionary[myContext] = payloadToChange;
            }
            else
            {
                payloadToChange = new Changeset<CollaborationSqlPayload>();
                payloadToChange.Add(mySqlPayload);
                TransactionDictionary[myContext] = payloadToChange;
            }
        }

        /// <summary>
        /// Takes a context's changeset out of the dictionary, so each one is flushed at most once;
        /// returns null when the recorder was not started or the context is not registered.
        /// </summary>
        private Changeset<CollaborationSqlPayload> PullPayloadListFromDictionary(DbOperationContext operationContext)
        {
            Changeset<CollaborationSqlPayload> payloadList = null;
            if (TransactionDictionary != null && TransactionDictionary.TryGetValue(operationContext, out payloadList))
            {
                TransactionDictionary.Remove(operationContext);
            }

            return payloadList;
        }

        /// <summary>
        /// Returns true in both branches, and CaptureChangeset passes that value on, so a capture
        /// never reports failure.
        /// </summary>
        private bool CaptureInternal(IDbCommand sql, DbOperationContext operationContext)
        {
			if (!Enabled)
			{
				//ignore send request while offline/disabled
				return true;
			}

            AddPayloadToDictionary(new CollaborationSqlPayload(sql), operationContext);
            return true;
        }

        /// <summary>
        /// Text that starts with "select" in any case after leading whitespace is not recorded; for
        /// example "  SELECT * FROM CUSTOMER" is exempt while "UPDATE CUSTOMER SET ..." is
        /// captured.
        /// </summary>
        private bool ExemptSQL(IDbCommand sql, string tableName)
        {
            //For all sql from Native SQL file: not select
            return sql.CommandText.TrimStart().StartsWith("select", StringComparison.OrdinalIgnoreCase);
        }
        
        /// <summary>
        /// What to do if the context ends in a commit. Step 1 of 2.
        /// </summary>
        /// <param name="operationContext"></param>
        private void FlushCapture(DbOperationContext operationContext)
        {
            // The entry is removed before the checks, so an empty context leaves the dictionary
            // without publishing anything.
            var payloadList = PullPayloadListFromDictionary(operationContext);
            // A context with no captured commands leaves SqlChangeset untouched.
            if (payloadList == null || payloadList.Content.Count <= 0)
            {
                return;
            }
            // Reports an earlier committed changeset that was never cleared; if the check returns,
            // that changeset is replaced by this one.
            CollaborationBackOffice.AssertAndLog(this.SqlChangeset == null, "Flushing capture with unsent changeset.");
            this.SqlChangeset = payloadList;
        }

        public void StartupChangesetRecorder()
        {
            // Run on company open: it reports contexts left over from before, then starts with a
            // new empty dictionary, dropping any leftover entries.
            CollaborationBackOffice.AssertAndLog(TransactionDictionary == null ||
                                                (TransactionDictionary != null && TransactionDictionary.Count < 1),
                                                "Remote Data Access dictionary was not empty on company open.");
            TransactionDictionary = new Dictionary<DbOperationContext, Changeset<CollaborationSqlPayload>>();
        }
        
        public bool IsChangeSetRecorderStarted()
        {
            return TransactionDictionary != null;
        }

        /// <summary>
        /// Checks whether changes to a table are captured
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public bool IsTableIncluded(string tableName)
        {
            // Null or empty names are never included.
            if (string.IsNullOrEmpty(tableName))
            {
                return false;
            }
            // Only the upper-cased file name without extension is compared, so
            // "c:\data\customer.dat" matches "CUSTOMER" and "Vendors" matches "VENDORS".
            tableName = Path.GetFileNameWithoutExtension(tableName);
            tableName = tableName.ToUpper();
            if (includeTableNames.Contains(tableName))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Registers an empty changeset for the context when recording is enabled; an already
        /// registered context keeps its captured commands. operationContext must be a
        /// DbOperationContext or the cast throws, and the recorder must have been started.
        /// </summary>
        public void StartCapture(Object operationContext)
        {
            if (!Enabled)
            {
                return;
            }

            if (!TransactionDictionary.ContainsKey((DbOperationContext)operationContext))
            {
                var payloadList = new Changeset<CollaborationSqlPayload>();
                TransactionDictionary[(DbOperationContext) operationContext] = payloadList;
            }
        }

        /// <summary>
        /// What to do if the context ends in a commit. Step 2 of 2.
        /// </summary>
        /// <param name="operationContext"></param>
        public void FinishCapture(Object operationContext)
        {
            // If recording is disabled when this runs, the context's commands stay in the
            // dictionary instead of being flushed.
            if (Enabled)
            {
                FlushCapture((DbOperationContext)operationContext);
            }
        }
        
        public bool CaptureChangeset(IDbCommand sql, string tableName, Object operationContext)
        {
            // Returns true when disabled, the same result as a successful capture.
            if (!Enabled)
			{
				//Ignore request while offline/disabled
                return true;
			}

            // Only commands for listed tables that are not select statements reach the capture;
            // the others also return true.
            if (!IsTableIncluded(tableName) || ExemptSQL(sql, tableName))
            {
                return true;
            }

            // The cast requires operationContext to be a DbOperationContext.
            return CaptureInternal(sql, (DbOperationContext)operationContext);
        }

        public void RemoveChangeset(Object operationContext)
        {
            // Discards the context's commands unsent whether or not recording is enabled; does
            // nothing if the recorder was not started or the context is unknown.
            if (TransactionDictionary != null && TransactionDictionary.ContainsKey((DbOperationContext)operationContext))
            {
                TransactionDictionary.Remove((DbOperationContext)operationContext);
            }
        }

        public void ClearCommittedChangeset()
        {
            // Checks that a committed changeset exists; if the check returns, SqlChangeset ends up
            // null either way.
            CollaborationBackOffice.AssertAndLog(this.SqlChangeset != null, "We should only be clearing the committed changeset if we added something to the queue.");
            this.SqlChangeset = null;
        }

        /// <summary>
        /// Names compared with IsTableIncluded's upper-cased file name, so entries must be
        /// upper-case and have no extension to match.
        /// </summary>
        private static HashSet<string> includeBtrieveTableNames = new HashSet<string>() { "ADDRESS",
                                                                                 			 "AUDITTR",
                                                                                 			 "AFLOCAT",
																							 "ATMNTBDL",
                                                                                 			 "ATTCHMNT",
                                                                                 			 "BANKREC",
                                                                                 		     "BDDETAIL",
                                                                                 		     "BOMHIST",
                                                                                 		     "BOMITEMS",
                                                                                 		     "BUDGET",
                                                                                 		     "CHART",
                                                                                 		     "CONTACTS",
																							 "COST",
                                                                                             "CUSTOMER",
                                                                                 			 "DEFPRFLD",
                                                                                             "EMPLOYEE",
                                                                                		     "EMPPAYIF",
                                                                                 		     "EMPPRFLD",
                                                                                 		     "ESPRFLD",
                                                                                		     "ESWAGE",
                                                                                 		     "EARNSUMM",
                                                                                 		     "EVENTLOG",
                                                                                 		     "GENERAL",
                                                                                 		     "GENERAL_PR",
                                                                                 		     "GENERAL_W2",
                                                                                 		     "INVCHAIN",
                                                                                 		     "INVCOST",
                                                                                              "JRNLHDR",
                                                                                			 "JRNLROW",
                                                                                 		     "JRNLSNO",
                                                                                 			 "LINEITEM",
                                                                                 			 "OLTRANS",
                                                                                 			 "OLACCT",
																							 "PAYMETHD",
                                                                                             "PAYTYPES",
                                                                                			 "PERMISS",
                                                                                             "PROJECT",
                                                                                             "QTYDISC",
                                                                                		     "RAISEHST",
                                                                                			 "RECPTTAG",
                                                                                			 "RECUREX",
                                                                                 		     "S1TAXMAP",
                                                                                 		     "S1ACTMAP",
                                                                                 		     "REVIEW",
                                                                                 		     "STXHDR",
                                                                                 		     "STXROW",
                                                                                		     "SYSPREF",
                                                                                			 "TAXTABLE",
                                                                                			 "UNITMEAS",
                                                                                             "USERROLE",
                                                                                 		     "VENDINS",
                                                                                			 "VENDOR",
                                                                                			 "WORKTKT",
																							 "SNETHASH",
																							 "SNETSTAT",
																							 "PRSPFLDS",
																							 "AIDOCCAP",
																							 "AIDOCVEN"};


        /// <summary>
        /// SQL table names that the constructor merges into the same lookup set; names with spaces
        /// such as "BUDGET DETAILS" match only when the incoming name has the same space.
        /// </summary>
        private static HashSet<string> includeSqlTableNames = new HashSet<string>() { "ATTACHMENT",
                                                                                      "ATTACHMENTBUNDLE",
                                                                                      "AUDIT_TRAIL",
                                                                                      "AUTOFILLLOCATION",
                                                                                      "BANKACNTIDMAP",
                                                                                      "BUDGETS",
																					  "BUDGET DETAILS",
                                                                                      "CHANGEORDER",
                                                                                      "CHANGEORDERDETAIL",
                                                                                      "COSTCODE",
                                                                                      "CUSTOMERS",
                                                                                      "DEFAULTPAYROLLFIELD",
                                                                                      "EARNINGSUMMARY",
                                                                                      "EMPLOYEEPAYINFO",
                                                                                      "EMPLOYEEPAYROLLFIELD",
                                                                                      "EMPLOYEEREVIEW",
																					  "GENERAL_AP",
																					  "GENERAL_AR",
																					  "GENERAL_GL",
                                                                                      "GENERAL_JOBS",
																					  "GENERAL_INV",
                                                                                      "JOBEST",
                                                                                      "JOBS",
                                                                                      "NOTIFICATIONADDMSG",
                                                                                      "NOTIFICATIONCDVAL",
                                                                                      "NOTIFICATIONRECIP",
                                                                                      "NOTIFICATIONRULES",
                                                                                      "PAYMENTMETHOD",
                                                                                      "PERMISSION",
                                                                                      "PHASE",
                                                                                      "RAISE_HISTORY",
                                                                                      "ROLES",
                                                                                      "BELVIVANACNTIDMAP",
                                                                                      "BELVIVANTAXIDMAP",
                                                                                      "STATUSCODE",
                                                                                      "STATUSNOTE",
                                                                                      "STATUSHISTORY",
                                                                                      "SYSTEMPREFERENCE",
                                                                                      "TAX_CODE",
                                                                                      "TAX_AUTHORITY",
                                                                                      "TICKET",
                                                                                      "UNITMEASURE",
                                                                                      "USERROLES",
                                                                                      "VENDORS",
                                                                                      "VENDOR INSURANCE",
																					  "SAGENETWORKHASH",
																					  "SAGENETWORKSTATUS",
                                                                                      "PRSPECIALFIELDS",
																					  "AIDOCTRANSACTION",
																					  "AIDOCVENDORSYNC"};
    }
}
