using System;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.InterOp.Managed;

namespace Sage.Zenvato.BusinessLogic.SmartPosting
{
    /// <summary>
    /// The posting queue in the global database (table SmartPostingStatus, one row per company) as the
    /// service works it: the status codes as StatusEnum, the queue operations of SmartPostingAccess.
    /// </summary>
    public static class SmartPostingStatus
    {
        public enum StatusEnum
        {
            Unknown,
            Active,
            StopRequested,
            Stopped,
            HardStopped,
            BackupRequested,
            TakeoverRequested,
            DbResetRequested
        }

        public static StatusEnum GetStatus(DbOperationContext dbo, int recordNumber)
        {
            switch (SmartPostingAccess.GetStatus(dbo, recordNumber))
            {
                case "A": return StatusEnum.Active;
                case "RS":
                case "RHS": return StatusEnum.StopRequested;
                case "S": return StatusEnum.Stopped;
                case "HS": return StatusEnum.HardStopped;
                case "RB": return StatusEnum.BackupRequested;
                case "RT": return StatusEnum.TakeoverRequested;
                case "RD": return StatusEnum.DbResetRequested;
                default: return StatusEnum.Unknown;
            }
        }

        public static void GetNextCompanyForPosting(DbOperationContext dbo, ref SmartPostingStatusDHO dho, int scanGap)
        {
            SmartPostingAccess.GetNextCompanyForPosting(dbo, ref dho, scanGap);
        }

        public static void UpdateLastScanTime(DbOperationContext dbo, int recordNumber)
        {
            SmartPostingAccess.UpdateLastScanTime(dbo, recordNumber);
        }

        public static void UpdatePostedCount(DbOperationContext dbo, int recordNumber, int postedCount)
        {
            SmartPostingAccess.UpdatePostedCount(dbo, recordNumber, postedCount);
        }

        public static void UpdateStoppedStatus(DbOperationContext dbo, int recordNumber)
        {
            SmartPostingAccess.UpdateStoppedStatus(dbo, recordNumber);
        }

        /// <summary>A posting error stops the company ('HS') with the journal that failed.</summary>
        public static void UpdateErrorInfo(DbOperationContext dbo, int recordNumber, int errorJournal)
        {
            SmartPostingAccess.UpdateErrorInfo(dbo, recordNumber, 1, errorJournal);
        }

        /// <summary>
        /// Takes the company off the queue (its InsertTime emptied) when nothing was queued since
        /// lastInsertTime; time other than MinValue queues it again from now.
        /// </summary>
        public static void UpdateInsertTime(DbOperationContext dbo, SingleUserAccess sua, int recordNumber, DateTime time, uint lastInsertTime)
        {
            SmartPostingAccess.UpdateInsertTime(dbo, recordNumber, time, lastInsertTime);
        }

        public static void DeleteSPRecord(DbOperationContext dbo, int recordNumber)
        {
            SmartPostingAccess.DeleteRecord(dbo, recordNumber);
        }
    }
}
