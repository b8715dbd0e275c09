/*
 * Hands each managed thread its own TransactionManager, kept in a synchronized Hashtable keyed by
 * ManagedThreadId and created on first request through the overridable CreateTransactionManager.
 * The static members go through one factory instance, created lazily or installed by a subclass
 * through SetSingleton. The overload taking a DbOperationContext attaches an external context to
 * the thread's manager and refuses while a transaction is open. No member here removes a thread's
 * entry.
 */
using System;
using System.Threading;
using System.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
namespace Sage.DALRONO.RALNONO.Framework.BusinessLogic
{
    /// <summary>
    /// Provides support for TransactionManagers using ASLObject object management code.
    /// </summary>
    public class TransactionManagerFactory
    {
        #region Construction and destruction

        protected TransactionManagerFactory()
        {
            // Each factory starts with an empty table, so ClearSingleton followed by Instance
            // yields a factory that creates fresh managers for every thread.
            m_ThreadSpecificManagers = Hashtable.Synchronized(new Hashtable());
        }

        #endregion

        #region Public methods

        public virtual TransactionManager ThreadSpecificTransactionManager()
        {
            TransactionManager transactionManager = null;
            // The key is the calling thread's id and only that thread adds it, so the
            // Contains-then-Add pair cannot collide with another thread's entry; a new thread that
            // receives an ended thread's id gets that thread's manager.
            int threadID = System.Threading.Thread.CurrentThread.ManagedThreadId;

            // The Hashtable is synchronized, so two threads adding their first manager at once
            // do not corrupt it.
            if (m_ThreadSpecificManagers.Contains(threadID))
            {
                transactionManager = m_ThreadSpecificManagers[threadID] as TransactionManager;
            }
            else
            {
                transactionManager = CreateTransactionManager();
                m_ThreadSpecificManagers.Add(threadID, transactionManager);
            }
            return transactionManager;
        }

        public virtual TransactionManager ThreadSpecificTransactionManager(DbOperationContext dbOperation)
        {
            TransactionManager transactionManager = null;
            int threadID = System.Threading.Thread.CurrentThread.ManagedThreadId;

            if (m_ThreadSpecificManagers.Contains(threadID))
            {
                transactionManager = m_ThreadSpecificManagers[threadID] as TransactionManager;
                // Replacing the context mid-transaction is refused here, before AssignDbOperation
                // is reached.
                if (transactionManager.InTransaction)
                {
                    throw new InvalidOperationException("The current transaction manager is in a transaction and cannot be supplied a DbOperationContext");
                }
                transactionManager.AssignDbOperation(dbOperation);
            }
            else
            {
                transactionManager = CreateTransactionManager();
                // A new manager gets the external context before it is stored, so later lookups on
                // this thread find it with that context.
                transactionManager.AssignDbOperation(dbOperation);

                m_ThreadSpecificManagers.Add(threadID, transactionManager);
            }

            return transactionManager;
        }

        /// <summary>
        /// Overridable so a subclass factory installed with SetSingleton can supply its own
        /// TransactionManager type.
        /// </summary>
        public virtual TransactionManager CreateTransactionManager()
        {
            return new TransactionManager();
        }
        #endregion

        #region Static methods and properties

        public static TransactionManager TransactionManagerWithExternalDbOperation(DbOperationContext dbOperation)
        {
            return TransactionManagerFactory.Instance.ThreadSpecificTransactionManager(dbOperation);
        }
        #endregion

        public static TransactionManager TransactionManager
        {
            get
            {
                return TransactionManagerFactory.Instance.ThreadSpecificTransactionManager();
            }
        }

        public static bool InTransaction
        {
            get
            {
                bool result = false;
                // Reading this creates a manager for the calling thread if it has none; the null
                // check only matters if an override returns null.
                TransactionManager trxMngr = TransactionManager;
                if(trxMngr != null)
                {
                    result = trxMngr.InTransaction;
                }

                return result;
            }
        }

        #region Public members

        public static TransactionManagerFactory Instance
        {
            get
            {
                // Created lazily; threads that ask at once keep the one factory that is set first,
                // and a factory set earlier through SetSingleton is kept.
                if (s_Instance == null)
                {
                    Interlocked.CompareExchange(ref s_Instance, new TransactionManagerFactory(), null);
                }
                return s_Instance;
            }
        }

        public static bool HasInstanceBeenSet
        {
            get
            {
                return (s_Instance != null);
            }
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Replaces any existing factory, along with its table of per-thread managers.
        /// </summary>
        protected static void SetSingleton(TransactionManagerFactory instance)
        {
            s_Instance = instance;
        }

        public static void ClearSingleton()
        {
            s_Instance = null;
        }

        #endregion

        #region Private member

        private static TransactionManagerFactory s_Instance = null;
        private Hashtable m_ThreadSpecificManagers;

        #endregion
    }
}
