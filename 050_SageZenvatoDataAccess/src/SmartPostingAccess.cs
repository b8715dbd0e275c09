/*
 * Reads and changes rows of the SmartPostingStatus table, which keeps a posting status, error
 * count, insert time and scan time for each company folder. Methods that take a CompanyKey open
 * their own SYSTEM operation context and match rows by FolderCreationTime. Methods that take a
 * DbOperationContext run inside the caller's context and match rows by SPStatusRecNo. The status
 * codes in the SQL move between 'A', the stop requests 'RS' and 'RHS', and their answered forms
 * 'S' and 'HS', and the rollbacks return them to 'A'. Every query uses positional '?'
 * placeholders, so parameters must be added in the order those placeholders appear.
 */
using System;
using System.Data;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataAccess;
using Pervasive.Data.SqlClient;
using Sage.DALRONO.RALNONO.Framework.DataAccess;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Summary description for SmartPostingAccess.
    /// </summary>
    public class SmartPostingAccess
    {
        //decalared as structure to make it possible to replace it with guid if needed
        public struct CompanyKey
        {
            /// <summary>
            /// The key's only field, which AddCompanyKeyParams binds to the FolderCreationTime
            /// placeholder.
            /// </summary>
            public uint FolderCreationTime;
        }

        public SmartPostingAccess()
        {
        }

        public static int GetErrorCount(CompanyKey key)
        {
            int errorCount = 0;

            // The using block disposes the context from DbManager once this single query is done.
            using (DbOperationContext dbo = DbManager.Instance.GetOperationContext(true, CONNECTION_NAME))
            {
                IDbCommand command = dbo.CreateCommand();
                command.CommandText = "SELECT ErrorCount FROM SmartPostingStatus WHERE FolderCreationTime=?";
                command.CommandType = System.Data.CommandType.Text;
                AddCompanyKeyParams(command, key);
                using (IDataReader reader = command.ExecuteReader())
                {
                    // If no row matches, errorCount stays 0. A row whose trimmed text is not an
                    // integer throws instead of returning a default. Only the first matching row
                    // is read.
                    if (reader.Read() && !Int32.TryParse(reader[0].ToString().Trim(), out errorCount))
                        throw new ApplicationException("Unable to read error count from SmartPostingStatus table");
                }
            }

            return errorCount;
        }

        public static string GetStatus(CompanyKey key)
        {
            string status = String.Empty;

            using (DbOperationContext dbo = DbManager.Instance.GetOperationContext(true, CONNECTION_NAME))
            {
                IDbCommand command = dbo.CreateCommand();
                command.CommandText = "SELECT status FROM SmartPostingStatus WHERE FolderCreationTime=?";
                command.CommandType = System.Data.CommandType.Text;
                AddCompanyKeyParams(command, key);
                using (IDataReader reader = command.ExecuteReader())
                {
                    // Stays empty when no row matches. Otherwise the text is upper-cased and
                    // trimmed, so a stored "a " reads back as "A".
                    if (reader.Read())
                        status = reader[0].ToString().ToUpper().Trim();
                }
            }

            return status;
        }

        public static void SetStatusActive(SmartPostingAccess.CompanyKey key)
        {
            using (DbOperationContext dbo = DbManager.Instance.GetOperationContext(true, CONNECTION_NAME))
            {
                IDbCommand command = dbo.CreateCommand();
                // Sets 'A' on every row with that FolderCreationTime, whatever its current status.
                command.CommandText = "Update SmartPostingStatus set Status='A' WHERE FolderCreationTime=?";
                command.CommandType = System.Data.CommandType.Text;
                AddCompanyKeyParams(command, key);
                command.ExecuteNonQuery();
            }
        }

        public static void RequestSoftStop(CompanyKey key)
        {
            using (DbOperationContext dbo = DbManager.Instance.GetOperationContext(true, CONNECTION_NAME))
            {
                IDbCommand command = dbo.CreateCommand();
                // Only an active row becomes 'RS', and a row in any other state is left unchanged.
                // No affected-row count is returned, so callers cannot tell which case occurred.
                command.CommandText = "Update SmartPostingStatus set Status='RS' WHERE Status='A' and FolderCreationTime=?";
                command.CommandType = System.Data.CommandType.Text;
                AddCompanyKeyParams(command, key);
                command.ExecuteNonQuery();
            }
        }

        public static void RequestHardStop(CompanyKey key)
        {
            using (DbOperationContext dbo = DbManager.Instance.GetOperationContext(true, CONNECTION_NAME))
            {
                IDbCommand command = dbo.CreateCommand();
                // Uses the same guard as the soft stop, so only 'A' rows become 'RHS'.
                command.CommandText = "Update SmartPostingStatus set Status='RHS' WHERE Status='A' and FolderCreationTime=?";
                command.CommandType = System.Data.CommandType.Text;
                AddCompanyKeyParams(command, key);
                command.ExecuteNonQuery();
            }
        }

        public static void RollbackSoftStopRequest(CompanyKey key)
        {
            using (DbOperationContext dbo = DbManager.Instance.GetOperationContext(true, CONNECTION_NAME))
            {
                IDbCommand command = dbo.CreateCommand();
                // Returns the row to 'A' from either the pending 'RS' or the answered 'S', and
                // leaves hard-stop codes alone.
                command.CommandText = "Update SmartPostingStatus set Status='A' WHERE (Status='RS' or Status='S') and FolderCreationTime=?";
                command.CommandType = System.Data.CommandType.Text;
                AddCompanyKeyParams(command, key);
                command.ExecuteNonQuery();
            }
        }

        public static void RollbackHardStopRequest(CompanyKey key)
        {
            using (DbOperationContext dbo = DbManager.Instance.GetOperationContext(true, CONNECTION_NAME))
            {
                IDbCommand command = dbo.CreateCommand();
                // Mirrors the soft rollback for 'RHS' and 'HS', and leaves soft-stop codes alone.
                command.CommandText = "Update SmartPostingStatus set Status='A' WHERE (Status='RHS' or Status='HS') and FolderCreationTime=?";
                command.CommandType = System.Data.CommandType.Text;
                AddCompanyKeyParams(command, key);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs on the caller's context, so committing or rolling back is up to the caller.
        /// </summary>
        public static void DeleteRecord(DbOperationContext dbo, int recordNumber)
        {
            IDbCommand command = dbo.CreateCommand();
            command.CommandText = "DELETE FROM SmartPostingStatus WHERE SPStatusRecNo=?";
            command.CommandType = System.Data.CommandType.Text;
            AddRecordNumberParam(command, recordNumber);
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Record-number form of GetStatus, with the same empty-string result and upper-case,
        /// trimmed text.
        /// </summary>
        public static string GetStatus(DbOperationContext dbo, int recordNumber)
        {
            string status = string.Empty;
            IDbCommand command = dbo.CreateCommand();
            command.CommandText = "SELECT status FROM SmartPostingStatus WHERE SPStatusRecNo=?";
            command.CommandType = System.Data.CommandType.Text;
            AddRecordNumberParam(command, recordNumber);
            using (IDataReader reader = command.ExecuteReader())
            {
                if (reader.Read())
                    status = reader[0].ToString().ToUpper().Trim();
            }

            return status;
        }

        public static void UpdateStoppedStatus(DbOperationContext dbo, int recordNumber)
        {
            IDbCommand command = dbo.CreateCommand();
            // Answers a pending stop on one record, turning 'RS' into 'S' and 'RHS' into 'HS'. The
            // IN filter keeps the ELSE-less CASE from writing NULL over any other status.
            command.CommandText = "update SmartPostingStatus set status = (case status when 'RS' then 'S' when 'RHS' then 'HS' END) WHERE SPStatusRecNo=? and status in ('RS', 'RHS')";
            command.CommandType = System.Data.CommandType.Text;
            AddRecordNumberParam(command, recordNumber);
            command.ExecuteNonQuery();
        }

        public static void AnswerStopRequests(DbOperationContext dbo, int idSkipRecordNumber)
        {
            IDbCommand command = dbo.CreateCommand();
            // Applies the same mapping as UpdateStoppedStatus to every record except
            // idSkipRecordNumber.
            command.CommandText = "update SmartPostingStatus set status = (case status when 'RS' then 'S' when 'RHS' then 'HS' END) WHERE SPStatusRecNo<>? and status in ('RS', 'RHS')";
            command.CommandType = System.Data.CommandType.Text;
            AddRecordNumberParam(command, idSkipRecordNumber);
            command.ExecuteNonQuery();
        }

        public static void UpdateInsertTime(DbOperationContext dbo, int recordNumber, DateTime time, uint lastInsertTime)
        {
            IDbCommand command = dbo.CreateCommand();
            // The update applies only while InsertTime still equals lastInsertTime, so a row whose
            // InsertTime has changed since it was read is left as it is.
            command.CommandText = "Update SmartPostingStatus SET InsertTime=? WHERE SPStatusRecNo=? and InsertTime=?";
            command.CommandType = System.Data.CommandType.Text;
            IDbDataParameter insertTime = null;
            // The time argument only chooses the branch: DateTime.MinValue stores NULL, and any
            // other value stores DateTime.Now converted by TimeUtility.DateTime2time32_t.
            if (time != DateTime.MinValue)
            {
                uint nInsertTime = TimeUtility.DateTime2time32_t(DateTime.Now);
                insertTime = DbManager.Instance.CreateParameter(":Time", nInsertTime, DbType.UInt32, ParameterDirection.Input);
            }
            else
                insertTime = DbManager.Instance.CreateParameter(":Time", DBNull.Value, DbType.UInt32, ParameterDirection.Input);

            // Parameters are added in placeholder order: the new time, then the record number,
            // then lastInsertTime.
            command.Parameters.Add(insertTime);
            AddRecordNumberParam(command, recordNumber);

            IDbDataParameter lastInsertTimeParamater = DbManager.Instance.CreateParameter(":LastInsertTime", lastInsertTime, DbType.UInt32, ParameterDirection.Input);
            command.Parameters.Add(lastInsertTimeParamater);

            command.ExecuteNonQuery();
        }

        public static void GetNextCompanyForPosting(DbOperationContext dbo, ref SmartPostingStatusDHO dho, int scanGap)
        {
            // A RecordNumber of 0 on return means no row qualified, and the other dho fields are
            // then left untouched.
            dho.RecordNumber = 0;
            IDbCommand command = dbo.CreateCommand();
            // Only active rows with a non-null InsertTime are considered, and the least recently
            // scanned come first.
            command.CommandText = "SELECT SPStatusRecNo, FolderCreationTime, CompanyId, CompanyPath, InsertTime, LastScanTime "
                                + "FROM SmartPostingStatus WHERE InsertTime IS NOT NULL AND Status='A' ORDER BY LastScanTime ASC";
            command.CommandType = System.Data.CommandType.Text;
            using (IDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    // Rows whose InsertTime is 0 are skipped even though they passed the NOT NULL
                    // filter.
                    if ((uint)reader[4] != 0)
                    {

                        uint lastScanTime = (uint)reader[5];
                        uint timerNow = TimeUtility.DateTime2time32_t(DateTime.UtcNow);

                        // Takes the first row last scanned more than scanGap units ago. For
                        // example, with lastScanTime 1000 and now 1400, a scanGap of 300 selects
                        // the row because 400 > 300, while a scanGap of 500 moves on to the next
                        // row.
                        if ((timerNow - lastScanTime) > scanGap)
                        {
                            dho.RecordNumber = Convert.ToInt32(reader[0]);
                            dho.FolderCreationTime = Convert.ToUInt32(reader[1]);
                            // CompanyId is stored as raw bytes and rebuilt with the Guid
                            // byte-array constructor, which requires exactly 16 bytes.
                            byte[] companyIDDatabaseFormat = (byte[])reader[2];
                            dho.CompanyID = new Guid(companyIDDatabaseFormat);
                            dho.CompanyPath = reader[3].ToString();
                            dho.InsertTime = (uint)reader[4];
                            // Stops at the first qualifying row, which the ORDER BY makes the one
                            // scanned longest ago.
                            break;
                        }
                    }
                }
            }
        }

        public static void UpdateLastScanTime(DbOperationContext dbo, int recordNumber)
        {
            IDbCommand command = dbo.CreateCommand();
            command.CommandText = "Update SmartPostingStatus set LastScanTime=? WHERE SPStatusRecNo=?";
            command.CommandType = System.Data.CommandType.Text;
            // Stamps UTC now, the same clock GetNextCompanyForPosting compares against.
            uint time = TimeUtility.DateTime2time32_t(DateTime.UtcNow);
            IDbDataParameter tm = DbManager.Instance.CreateParameter(":LastScanTime", time, DbType.Int32, ParameterDirection.Input);
            command.Parameters.Add(tm);
            AddRecordNumberParam(command, recordNumber);
            command.ExecuteNonQuery();
        }

        public static void UpdatePostedCount(DbOperationContext dbo, int recordNumber, int postedCount)
        {
            IDbCommand command = dbo.CreateCommand();
            command.CommandText = "Update SmartPostingStatus set CountPosted=? WHERE SPStatusRecNo=?";
            command.CommandType = System.Data.CommandType.Text;
            IDbDataParameter countPostedParameter = DbManager.Instance.CreateParameter(":CountPosted", postedCount, DbType.Int32, ParameterDirection.Input);
            command.Parameters.Add(countPostedParameter);
            AddRecordNumberParam(command, recordNumber);
            command.ExecuteNonQuery();
        }

        public static void UpdateErrorInfo(DbOperationContext dbo, int recordNumber, int errorCount, int journalType)
        {
            IDbCommand command = dbo.CreateCommand();
            // Recording errors also sets Status to 'HS', which drops the company out of
            // GetNextCompanyForPosting's 'A' filter until a rollback restores it.
            command.CommandText = "Update SmartPostingStatus set ErrorCount=?, ErrorJournal=?, Status='HS' WHERE SPStatusRecNo=?";
            command.CommandType = System.Data.CommandType.Text;

            IDbDataParameter errorCountParameter = DbManager.Instance.CreateParameter(":ErrorCount", errorCount, DbType.Int32, ParameterDirection.Input);
            command.Parameters.Add(errorCountParameter);

            IDbDataParameter errorJournalParameter = DbManager.Instance.CreateParameter(":ErrorJrnl", journalType, DbType.Int32, ParameterDirection.Input);
            command.Parameters.Add(errorJournalParameter);

            AddRecordNumberParam(command, recordNumber);
            command.ExecuteNonQuery();
        }
        protected static void AddCompanyKeyParams(IDbCommand command, CompanyKey key)
        {
            // Binds the key to the single placeholder used by every CompanyKey query.
            IDbDataParameter creationTimeParam = DbManager.Instance.CreateParameter(":CreationTime", key.FolderCreationTime, DbType.Int32, ParameterDirection.Input);
            command.Parameters.Add(creationTimeParam);
        }

        protected static void AddRecordNumberParam(IDbCommand command, int  recordNumber)
        {
            IDbDataParameter recordNumberParam = DbManager.Instance.CreateParameter(":RecordNumber", recordNumber, DbType.UInt32, ParameterDirection.Input);
            command.Parameters.Add(recordNumberParam);
        }

        /// <summary>
        /// Connection name passed to DbManager by each method that opens its own context.
        /// </summary>
        private const string CONNECTION_NAME = "SYSTEM";
    }
}
