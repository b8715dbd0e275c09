using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using System;

namespace Sage.Zenvato.BusinessLogic.SageNetwork
{
    /// <summary>
    /// Runs an action inside a database transaction, or joins one that is already open.
    /// </summary>
    public static class TransactionHelper
    {
        public static void RunInTransaction(Action action)
        {
            TransactionManager transactionManager = TransactionManagerFactory.TransactionManager;
            // Disposing closes the manager, which rolls back a transaction still open on it, so a
            // transaction opened by an outer caller is left open for that caller to close.
            using (transactionManager.InTransaction ? null : transactionManager)
            {
                try
                {
                    // If a caller already opened a transaction, this call joins it instead of
                    // starting a nested one.
                    bool startedTransaction = false;
                    if(!transactionManager.InTransaction)
                    {
                        transactionManager.BeginTransaction(false);
                        startedTransaction = true;
                    }

                    action();

                    // Commits only a transaction that this call opened; one opened by an outer
                    // caller is left for that caller to commit.
                    if (startedTransaction && transactionManager.InTransaction)
                    {
                        transactionManager.Commit(true);
                        transactionManager.AcceptChanges();
                    }
                }
                catch (Exception)
                {
                    // On failure the open transaction is rolled back and in-memory changes are
                    // rejected. The exception is then rethrown unchanged.
                    if (transactionManager.InTransaction)
                    {
                        transactionManager.Rollback();
                        transactionManager.RejectChanges();
                    }
                    throw;
                }
            }
        }
    }
}
