using System;
using System.Threading;

namespace MelmeNex.Rules
{
    /// <summary>
    /// The RuleContext holds the owning rule, the rule's evaluation lock
    /// and the persistence events used by the rule's expression tree.
    /// </summary>
    public class RuleContext
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="owner"></param>
        public RuleContext(Rule owner)
        {
            OwningRule = owner;
        }
        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets the value of the OwningRule property
        /// </summary>
        public Rule OwningRule { get; private set; }

        internal Boolean IsLocked {
            get
            {
                // Comparing 1 with 1 reads the value atomically without changing it: the exchange
                // writes 1 only when the value is already 1.
                return Interlocked.CompareExchange(ref m_evaludationLock, 1, 1) == 1;
            }
        }

        /// <summary>
        /// A link within the rule that evaluates to boolean can attempt
        /// to "lock" the state of the rule until the async function call
        /// (that is calling propagation) completes.  Once a link locks
        /// the rule, no other link in the rule can lock the state of the
        /// rule. 
        /// </summary>
        internal Boolean TryLockEvaluation()
        {
            Boolean lockValue = false;

            // Only the caller that changes the lock from 0 to 1 gets true. The lock is not
            // reentrant, so a second attempt fails even from the same link.
            if (Interlocked.CompareExchange (ref m_evaludationLock, 1, 0) == 0)
            {
                lockValue = true;
            }

            return lockValue;
        }

        /// <summary>
        /// Unlock the Rule.
        /// </summary>
        internal void UnlockEvaluation()
        {
            // Unlocks without checking who holds the lock, so any caller can release a lock taken
            // by another link.
            Interlocked.Exchange (ref m_evaludationLock, 0);
        }


        /// <summary>
        /// Expression tree's need to access persistence APIs.  To adhere to the single-
        /// responsibility principle, we establish this property to decouple these classes,
        /// thereby making it easier to perform Unit testing of the expression tree, since it doesn't
        /// need to care about the implementation details of "how" rule state is persisted.
        /// </summary>
        internal RulePersistence RulePersistenceEvents { get; set; }
        #endregion

        #region Fields
        private        int     m_evaludationLock;
        #endregion
    }
}
