namespace Sage.Zenvato.Collaboration
{
    /// <summary>
    /// Used in the return of RequestLockScheduler.RequestLock
    /// </summary>
    public enum RequestLockReturn
    {
        /// <summary>
        /// Used when we have a generic failure of: an exception, it timed-out, or it doesn't know the reason why.
        /// </summary>
        Fail_Generic,

        /// <summary>
        /// Used when the company/live-data is out-of-date: out-of-date is not human-friendly, but we think it conveys what we mean
        /// (we're not up-to-date with the synchronized data).
        /// </summary>
        Fail_OutOfDate,


        /// <summary>
        /// Used when we succeeded in getting lock from back-office, but had to download new dataset to create the local lock in SQL-Server.
        /// </summary>
        Succeed_NewLock,

        /// <summary>
        /// Used when we Succeeded, but the reason was we already had lock on client-side.
        /// </summary>
        Succeed_ExistingLock,

        /// <summary>
        /// Used when we Succeeded too, but the lock was not required because there are no unsynchronized (up-load/down-loaded) changes, or the changed data isn't locked: DDL/DML/etc operations.
        /// </summary>
        Succeed_NotRequired,
    }
}
