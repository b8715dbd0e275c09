using System;
using System.Collections.Generic;

using Sage.Collaboration;
using Sage.Collaboration.Common;
using Sage.Zenvato.InterOp.Managed;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections;

namespace Sage.DALRONO.RALNONO.Framework.BusinessLogic
{
    /// <summary>
    /// Class allows code to specify transactions for potentially many 
    /// DLO level operations.
    /// 
    /// Typicaly, the calls to the TransactionManager will be as such:
    /// 
    /// BeginTransaction();
    /// try
    /// {
    ///   user code
    ///   
    ///   Commit();
    ///   AcceptChanges()
    /// }
    /// catch
    /// {
    ///   Rollback();
    ///   RejectChanges();
    ///   throw;
    /// }
    /// 
    /// A more convenient way to do this would probably be:
    /// 
    /// DoTransaction( TransactionMethodWithParam method, object param)
    /// 
    /// where param is the exact parameter that would get passed to 
    /// the TranactionMethodWithParam's Invoke method.
    /// 
    /// OR
    /// 
    /// DoTransaction( TransactionMethod method)
    /// 
    /// </summary>
    public class TransactionManager : IDisposable
    {
        #region Construction and destruction

        protected internal TransactionManager()
        {
        }

        /// <summary>
        /// The finalizer clears the collaboration link and closes; it runs on the finalizer thread,
        /// not the thread that owned this manager, and only for a manager dropped without Close.
        /// </summary>
        ~TransactionManager()
        {
            CollaborationUtil.Instance.SetTransactionManager(null);
            Close();
        }

        #endregion

        #region Properties

        public bool InTransaction
        {
            get
            {
                // False when no context has been made yet or after Close has dropped it.
                return (m_dbOperation != null && m_dbOperation.IsInATransaction);
            }
        }

        public bool ExternalDbOperation
        {
            get
            {
                return m_useExternalDbOperation;
            }
        }

        /// <summary>
        /// Set only by Commit; stays from the last commit and is not reset by BeginTransaction.
        /// </summary>
        public bool CommittedSave
        {
            get;
            private set;
        } = false;

        #endregion

        #region Public methods

        /// <summary>
        /// Method used for a single transaction that does not return a value.
        /// This method will do a begin tran, invoke the method passed in, 
        /// and then do a commit.
        /// </summary>
        /// <param name="method">Method to call as part of the transaction.</param>
        /// <param name="param">Parameter to pass to the method when called.</param>
        public virtual void DoTransaction(TransactionMethodWithParam method, object param)
        {
            // Begin sits outside the try, so a failure to get the lock or a context does not call
            // Rollback.
            BeginTransaction();
            try
            {
                method(param);
                // Commit may itself roll back and reject when the upload fails or the company is
                // read-only; AcceptChanges still runs afterwards.
                Commit();
            }
            catch
            {
                Rollback();
                RejectChanges();
                throw;
            }
            // Accepting changes after the try means an exception in an entity AcceptChanges is not
            // followed by a rollback.
            AcceptChanges();
        }

        /// <summary>
        /// Method used for a single transaction that does not return a value.
        /// This method will do a begin tran, invoke the method passed in, 
        /// and then do a commit.
        /// </summary>
        /// <param name="method">Method to call as part of the transaction with no parrameters.</param>
        public virtual void DoTransaction(TransactionMethod method)
        {
            DoTransaction( DoTransactionNoParam, method);
        }

        /// <summary>
        /// Method used for a single transaction that accepts one parameter 
        /// and returns a boolean value as the result of the method called for 
        /// the transaction.  This method will do a begin tran, invoke the method 
        /// passed in, and then do a comit if the return value from the method is true.
        /// In other words, if the method passed in returns true, the transaction is
        /// committed, otherwise the transaction is rolled back.
        /// </summary>
        /// <param name="method">Method to call as part of the transaction.</param>
        /// <param name="param">Parameter to pass to the method when called.</param>
        /// <returns>True if the commit succeeds, and values returned by the method passed in
        /// were true.  False otherwise.  </returns>
        public virtual bool DoTransaction( BoolTransactionMethodWithParam method, object param)
        {
            bool returnValue = false;
            BeginTransaction();
            try
            {
                returnValue = method(param);
                // A false result with no exception is rolled back in the finally block, not
                // committed.
                if (returnValue == true)
                {
                    Commit();
                    // Commit rolls back by itself when the upload fails or the company is
                    // read-only; that result is false as well.
                    returnValue = CommittedSave;
                }
            }
            catch
            {
                // Forces the finally block to roll back and reject when the method throws, even
                // after it returned true and Commit ran.
                returnValue = false;
                throw;
            }
            finally
            {                
                if (returnValue == false)
                {
                    Rollback();
                    RejectChanges();
                }
            }
            if (returnValue == true)
            {
                AcceptChanges();
            }
            return returnValue;
        }

        /// <summary>
        /// Method used for a single transaction that does not return a value.
        /// This method will do a begin tran, invoke the method passed in, 
        /// and then do a commit if the method passed in returns true.  
        /// 
        /// In other words, if the method passed in returns true, the transaction is
        /// committed, otherwise the transaction is rolled back.
        /// 
        /// </summary>
        /// <param name="method">Method to call as part of the transaction.</param>
        /// <returns>True if the commit succeeds, and values returned by the method passed in
        /// were true.  False otherwise.  </returns>
        public virtual bool DoTransaction( BoolTransactionMethod method)
        {
            return DoTransaction(BoolDoTransactionNoParam, method);
        }

        public virtual void BeginTransaction(bool skipRequestLock = false)
        {
            // The shared-company lock is taken before any database work; skipRequestLock lets a
            // caller that already holds it avoid asking twice.
            if (CollaborationUtil.Instance.IsCompanyInCollaboration() && !skipRequestLock)
            {
                // The last argument is waitForLock. Waiting here causes locking issues, so the lock is requested
                // without waiting and a ConcurrencyException is thrown if it fails. That behaves like a busy
                // database and keeps the wait on the client.
                m_obtainedSageDriveLock = CollaborationUtil.Instance.RequestLock(1 /*CollaborationLockLayer.REPO_DATA_ACCESS*/, CollaborationLockLayer.REPO_DATA_ACCESS, false);
                if (m_obtainedSageDriveLock == false)
                {
                    throw new ConcurrencyException("Unable to obtain Remote Data Access lock.",new TableLockedException("Unable to obtain Remote Data Access lock."));
                }
            }

            try
            {
                // An external context was assigned with AssignDbOperation and is used as is; otherwise
                // one is made once and reused until Close.
                if (!m_useExternalDbOperation && (m_dbOperation == null))
                {
                    m_dbOperation = DbManager.Instance.GetOperationContext(useSecondaryConnection:true);
                }
                else if (m_dbOperation == null)
                {
                    throw new InvalidOperationException("BeginTransaction called without a valid DbOperationContext");
                }

                m_dbOperation.BeginTransaction();
            }
            catch
            {
                // No transaction began, so no Rollback or Close follows: the lock is given back here.
                if (m_obtainedSageDriveLock && !InTransaction)
                {
                    CollaborationUtil.Instance.ReleaseLock(1 /*CollaborationLockLayer.REPO_DATA_ACCESS*/, CollaborationLockLayer.REPO_DATA_ACCESS);
                    m_obtainedSageDriveLock = false;
                }
                throw;
            }
            // Subscribers from an earlier transaction that was never accepted or rejected are
            // dropped here.
            m_subscribers.Clear();
        }

        public virtual void Commit(bool capturePayload = true)
        {
            if (m_dbOperation != null && m_dbOperation.IsInATransaction)
            {
                bool uploadedChangesetSuccessfully = true;
                if (capturePayload)
                {
                    // Captured changes are uploaded before the database commit, so a failed upload
                    // leaves the local data uncommitted.
                    uploadedChangesetSuccessfully = CollaborationUtil.Instance.UploadCapturedChangesets(m_dbOperation);
                }

                // On a read-only shared company nothing is committed unless capture was turned off
                // by the caller.
                if ((!GeneralInterop.IsSageDriveCompanyReadOnly() || !capturePayload) && uploadedChangesetSuccessfully)
                {
                    m_dbOperation.Commit();
                    CommittedSave = true;
                }
                else
                {
                    // Fall through to rollback and reject changes.
                    CommittedSave = false;
                    // This path also runs RejectChanges, which closes the manager; a caller that
                    // then rolls back finds no context and does nothing.
                    Rollback();
                    RejectChanges();
                }
            }
        }

        public virtual void Rollback()
        {
            if (m_dbOperation != null)
            {
                // Captured changes are discarded even when no database transaction is open.
                CollaborationUtil.Instance.DiscardCapturedChangeset(m_dbOperation);

                if (m_dbOperation.IsInATransaction)
                {
                    m_dbOperation.Rollback();
                }
            }
        }

        public virtual void AcceptChanges()
        {
            // When we are about to accept all changes, if a post event in the form of an anonymous delegate is registered
            // to be invoked after the commit operation has occured - then we -MUST- let go of the entities whose changes
            // are about to  be accepted.  Because if the change set that they reference is changed after the entities have
            // gone through commit already, then there is no good that they can do, and it in fact just causes the exact same bug
            // because the db op that was moontsone is now in a new DB op.
            List<object> be = m_subscribers;
            // The list is swapped out before Close and before any callback, so an entity that
            // subscribes again during AcceptChanges lands in a fresh list.
            m_subscribers = new List<object>();
            // Close releases the lock and the context before entities accept, so the next
            // transaction can start during those callbacks.
            Close();
            foreach (Object o in be)
            {
                Entity e = o as Entity;
                if (e != null)
                {
                    e.AcceptChanges();
                }
                else
                {
                    EntityList list = o as EntityList;
                    if (list != null)
                    {
                        list.AcceptChanges();
                    }
                    else
                    {
                        // Thrown after earlier subscribers have already accepted; the rest of the
                        // list is skipped.
                        throw new InvalidOperationException("Subscribers of TransactionManager is neither an Entity nor an EntityList");
                    }
                }
            }
        }

        public virtual void RejectChanges()
        {
            // When we are about to accept all changes, if a post event in the form of an anonymous delegate is registered
            // to be invoked after the commit operation has occured - then we -MUST- let go of the entities whose changes
            // are about to  be accepted.  Because if the change set that they reference is changed after the entities have
            // gone through commit already, then there is no good that they can do, and it in fact just causes the exact same bug
            // because the db op that was moontsone is now in a new DB op.
            List<object> be = m_subscribers;
            // Same ordering as AcceptChanges: detach the list and close first, then tell each
            // subscriber.
            m_subscribers = new List<object>();
            Close();
            foreach (Object o in be)
            {
                Entity e = o as Entity;
                if (e != null)
                {
                    e.RejectChanges();
                }
                else
                {
                    EntityList list = o as EntityList;
                    if (list != null)
                    {
                        list.RejectChanges();
                    }
                    else
                    {
                        throw new InvalidOperationException("Subscribers of TransactionManager is neither an Entity nor an EntityList");
                    }
                }
            }
        }

        /// <summary>
        /// Assigns <see cref="DbOperationContext"/> to transaction manager.
        /// 
        /// No transactions can be in play when calling this member (if a transaction is in progress, this exception is thrown).
        /// 
        /// </summary>
        /// <exception cref="InvalidOperationException"/>
        /// <param name="dbOperation"></param>
        public virtual void AssignDbOperation( DbOperationContext dbOperation)
        {
            if (m_dbOperation != null && m_dbOperation.IsInATransaction)
            {
                throw new InvalidOperationException("Cannot assign a DbOperation when in a transacation.");
            }

            // Passing null returns the manager to making its own context on the next
            // BeginTransaction.
            m_dbOperation = dbOperation;
            m_useExternalDbOperation = (dbOperation != null);
            // Registers this manager with the collaboration layer; Close and the finalizer clear
            // that registration.
            CollaborationUtil.Instance.SetTransactionManager(this);
        }

        public virtual void Close()
        {
            // An external context belongs to the caller and is only dropped here, never closed.
            if (m_dbOperation != null && !m_useExternalDbOperation && m_dbOperation.IsOpen)
            {
                m_dbOperation.Close();
            }
            m_dbOperation = null;
            m_useExternalDbOperation = false;
            CollaborationUtil.Instance.SetTransactionManager(null);
            // A closed manager holds nothing more, so its finalizer must not later clear the
            // registration of whichever manager is current by then.
            GC.SuppressFinalize(this);

            // The lock is released only if this manager obtained it, so a skipped or
            // collaboration-free begin releases nothing.
            if (m_obtainedSageDriveLock)
            {
                CollaborationUtil.Instance.ReleaseLock(1 /*CollaborationLockLayer.REPO_DATA_ACCESS*/, CollaborationLockLayer.REPO_DATA_ACCESS);
                m_obtainedSageDriveLock = false;
            }
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Provide a way for any code that wants a <see cref="TransactionManager"/> to do anything
        /// that makes use of the current <see cref="DbOperationContext"/>, to specify itself as a subscriber
        /// to the lifetime of this transaction. The changes made by the entity, if it's really
        /// done in a transaction, will be accepted at the right time by the combination of
        /// AcceptChanges() code in the transaction manager, and the provided collection data sink code below.
        /// </summary>
        /// <param name="subscriber">Object that is entitled to accept changes that may have been committed.</param>
        /// <returns><see cref="DbOperationContext"/> for the current transaction or null</returns>
        /// <remarks><structure><list type="definition">
        /// <item><term>Upstream</term><description>Processes that all rely on this dependency must be weeded out and depend on Factory instead.</description></item>
        /// </list></structure></remarks>
        public virtual DbOperationContext CurrentDBOperation(object subscriber)
        {
            DbOperationContext dbOperation = m_dbOperation;
            // Subscribes only while a context exists; a caller outside any transaction gets null
            // and is not tracked.
            if (dbOperation != null && subscriber != null && !m_subscribers.Contains(subscriber))
            {
                m_subscribers.Add(subscriber);
            }
            return dbOperation;
        }


        #endregion

        #region Private methods

        private void DoTransactionNoParam(object methodAsParam)
        {
            // Expects the delegate passed by DoTransaction(TransactionMethod); any other object
            // gives a null delegate and a NullReferenceException.
            TransactionMethod method = methodAsParam as TransactionMethod;
            method();
        }

        private bool BoolDoTransactionNoParam(object methodAsParam)
        {
            BoolTransactionMethod method = methodAsParam as BoolTransactionMethod;
            return method();
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Close();
        }

        #endregion

        #region Private members

        private DbOperationContext m_dbOperation = null;
        private bool m_useExternalDbOperation = false;
        /// <summary>
        /// Contains checks use Equals, so two entities that compare equal count as one subscriber.
        /// </summary>
        private List<object> m_subscribers = new List<object>(); // cannot use a hashtable, because entity overrides GetHashCode
        private bool m_obtainedSageDriveLock = false;
        #endregion
    }
}
