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
            using (TransactionManager transactionManager = TransactionManagerFactory.TransactionManager)
            {
                try
                {
                    // If a caller already opened a transaction, this call joins it instead of
                    // starting a nested one.
                    if(!transactionManager.InTransaction)
                    {
                        transactionManager.BeginTransaction(false);
                    }

                    action();

                    // Commits whenever a transaction is open, including one that was opened by an
                    // outer caller.
                    if (transactionManager.InTransaction)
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
