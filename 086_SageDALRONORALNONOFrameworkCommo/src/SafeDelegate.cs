using System;
using System.Collections;
using System.Reflection;
using System.Security.Permissions;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.DALRONO.RALNONO.Framework.Common
{
    /// <summary>
    /// This class wraps a delegate to prevent problems that would come
    /// up if referenced objects happen to no longer be referenced.
    /// As a result you get null out of invoke, and it throws an exception.
    /// 
    /// This also prevents you from having to hardcode the signatures for the delegates.
    /// 
    /// In order to be thread safe, you must call RemoveDeadSafeDelegates from a thread/method where
    /// the whole chain can't change under you.  The GC will not sync on the weak reference
    /// either.
    /// </summary>
    public class SafeDelegate
    {
        private System.WeakReference m_weakReference;
        private bool m_isStaticMethod;
        private MethodInfo m_method;
        private SafeDelegate m_previous;

        /// <summary>
        /// Creates the entry point to the chain
        /// </summary>
        /// <param name="realDelegate"></param>
        public SafeDelegate(Delegate realDelegate)
            : this(realDelegate, null, new Hashtable())
        {
            // The entry point counts itself once in the shared table, just like every node added
            // later.
            m_delegateHash.Add(this, 1);
        }

        private ArrayList m_exceptionList = new ArrayList();

        /// <summary>
        /// Instance targets are held only through a WeakReference, so a listener can be garbage
        /// collected while still subscribed; static methods need no target.
        /// </summary>
        private SafeDelegate(Delegate realDelegate, SafeDelegate previous, Hashtable delegateHash)
        {
            m_hashCode = 0;
            if (realDelegate.Target == null)
                m_isStaticMethod = true;
            else
                m_weakReference = new WeakReference(realDelegate.Target);
            m_method = realDelegate.Method;
            m_previous = previous;
            m_delegateHash = delegateHash;
        }

        /// <summary>
        /// After a call to your safe delegate, check this, to see if there were any exceptions thrown
        /// </summary>
        public ArrayList ExceptionList
        {
            get { return m_exceptionList; }
        }

        /// <summary>
        /// New nodes are spliced in right after the head, so the head runs first and later
        /// additions run in reverse order of addition.
        /// </summary>
        private SafeDelegate Combine(Delegate realDelegate)
        {
            SafeDelegate safeD = new SafeDelegate(realDelegate, m_previous, m_delegateHash);
            AddToHash(safeD);
            m_previous = safeD;
            return this;
        }

        private SafeDelegate CombineUnique(Delegate realDelegate)
        {
            SafeDelegate safeD = new SafeDelegate(realDelegate, m_previous, m_delegateHash);
            // Equality is by method and target, so the same handler on the same object is not
            // added twice.
            if (!m_delegateHash.Contains(safeD))
            {
                AddToHash(safeD);
                m_previous = safeD;
            }
            return this;
        }

        /// <summary>
        /// Clears out all safe delegates that are no longer valid.  A weak reference in the safe delegate will
        /// be dead if there is no other reference to the object it's pointing at.
        /// </summary>
        public void RemoveDeadSafeDelegates()
        {
            // The head is never checked here, so a dead head stays in the chain.
            SafeDelegate culprit = m_previous;
            SafeDelegate previous = this;
            while (culprit != null)
            {

                if (culprit.m_weakReference != null && !culprit.m_weakReference.IsAlive)
                {
                    // After an unlink, culprit already points at the next node, and the following
                    // block steps once more, so the node right after a removed one is not examined
                    // on this pass.
                    RemoveHash(culprit);
                    previous.m_previous = culprit.m_previous;
                    culprit = culprit.m_previous;
                }
                if (culprit != null)
                {
                    previous = culprit;
                    culprit = culprit.m_previous;
                }
            }

        }

        /// <summary>
        /// The table counts duplicates, so a handler added twice through Combine needs two removals
        /// before its entry goes away.
        /// </summary>
        private void AddToHash(SafeDelegate safeDelegate)
        {
            if (!m_delegateHash.Contains(safeDelegate))
            {
                m_delegateHash.Add(safeDelegate, 1);
            }
            else
            {
                int val = (int)m_delegateHash[safeDelegate];
                val++;
                m_delegateHash[safeDelegate] = val;
            }
        }

        public void RemoveHash(SafeDelegate safeDelegate)
        {
            int val = (int)m_delegateHash[safeDelegate];
            val--;
            if (0 >= val)
                m_delegateHash.Remove(safeDelegate);
            else
                m_delegateHash[safeDelegate] = val;


        }

        /// <summary>
        /// When the head itself matches, the caller receives the next node as the new head;
        /// otherwise the head is returned unchanged. Only the first match is removed.
        /// </summary>
        private SafeDelegate Remove(Delegate realDelegate)
        {
            if (m_isStaticMethod || (m_weakReference.Target == realDelegate.Target))
            {
                if (m_method == realDelegate.Method)
                {
                    RemoveHash(this);
                    return m_previous;
                }
            }
            SafeDelegate culprit = m_previous;
            SafeDelegate previous = this;
            while (!(culprit == null))
            {
                if (culprit.m_isStaticMethod || (culprit.m_weakReference.Target == realDelegate.Target))
                {
                    if (culprit.m_method == realDelegate.Method)
                    {
                        RemoveHash(culprit);
                        previous.m_previous = culprit.m_previous;
                        break;
                    }
                }
                previous = culprit;
                culprit = culprit.m_previous;
            }

            return this;
        }

        /// <summary>
        /// You can arbitrarily invoke this delegate with any arguments, even if it was authored 
        /// with specific arguments in mind
        /// </summary>
        public void Invoke(params object[] args)
        {
            m_exceptionList.Clear();
            SafeDelegate culprit = this;
            while (culprit != null)
            {

                // Exceptions are not caught here, so the first handler that throws stops the rest
                // of the chain.
                if (culprit.m_isStaticMethod)
                    culprit.m_method.Invoke(null, args);
                else if (culprit.m_weakReference.Target != null)
                    culprit.m_method.Invoke(culprit.m_weakReference.Target, args);
                culprit = culprit.m_previous;
            }
        }

        /// <summary>
        /// You can arbitrarily invoke this delegate with any arguments, even if it was authored 
        /// with specific arguments in mind
        /// </summary>
        public void InvokeSafe(params object[] args)
        {
            m_exceptionList.Clear();
            SafeDelegate culprit = this;
            while (culprit != null)
            {
                try
                {
                    if (culprit.m_isStaticMethod)
                        culprit.m_method.Invoke(null, args);
                    else if (culprit.m_weakReference.Target != null)
                        culprit.m_method.Invoke(culprit.m_weakReference.Target, args);
                }
                catch (Exception ex)
                {
                    ex = BacktraceException(ex);
                    // ObjectDisposedException from a handler is treated as harmless and not
                    // reported.
                    if (!(ex is ObjectDisposedException))
                        m_exceptionList.Add(ex);
                }
                culprit = culprit.m_previous;
            }
            if (m_exceptionList.Count != 0)
            {
                InvokeSafeException isex = null;
                if (1 == m_exceptionList.Count)
                    isex = new InvokeSafeException("An event handler threw an exception.", m_exceptionList[0] as Exception);
                else
                    isex = new InvokeSafeException("Event handlers threw exceptions.  Inspect the ExceptionList for a list of exceptions during invocation of event handlers.");
                isex.ExceptionList = m_exceptionList;
                throw isex;
            }

        }

        /// <summary>
        /// A null handler returns null, discarding any existing chain passed in.
        /// </summary>
        public static SafeDelegate Combine(SafeDelegate safeDelegate, Delegate realDelegate)
        {
            if (realDelegate == null)
                return null;
            if (safeDelegate != null)
            {
                return safeDelegate.Combine(realDelegate);
            }
            else
            {
                return new SafeDelegate(realDelegate);
            }
        }

        public static SafeDelegate CombineUnique(SafeDelegate safeDelegate, Delegate realDelegate)
        {
            if (realDelegate == null)
                return null;
            if (safeDelegate != null)
            {
                return safeDelegate.CombineUnique(realDelegate);
            }
            else
            {
                return new SafeDelegate(realDelegate);
            }
        }

        public static SafeDelegate Remove(SafeDelegate safeDelegate, Delegate realDelegate)
        {
            if (realDelegate == null || safeDelegate == null)
                return null;
            return safeDelegate.Remove(realDelegate);
        }

        private Hashtable m_delegateHash;
        private int m_hashCode;


        /// <summary>
        /// The hash is computed once and cached; if it works out to 0 it is recomputed on each
        /// call.
        /// </summary>
        public override int GetHashCode()
        {
            if (0 == m_hashCode)
            {
                // With a collected target only the method contributes, so a node's hash can change
                // if it was first taken after collection.
                if (m_weakReference != null && null != m_weakReference.Target)
                    m_hashCode += m_weakReference.Target.GetHashCode();
                m_hashCode ^= m_method.GetHashCode();

            }
            return m_hashCode;
        }

        public override bool Equals(object obj)
        {
            SafeDelegate rhs = obj as SafeDelegate;
            if (rhs == null)
            {
                return false;
            }

            // Static and instance handlers never compare equal, even with the same method.
            if (rhs.m_method != m_method || rhs.m_isStaticMethod != m_isStaticMethod)
                return false;

            if (rhs.m_isStaticMethod && m_isStaticMethod)
                return true;

            return rhs.m_weakReference.Target == m_weakReference.Target;
        }

        /// <summary>
        /// Unwraps the TargetInvocationException layers added by reflection so the handler's own
        /// exception is reported.
        /// </summary>
        private static Exception BacktraceException(Exception ex)
        {
            Exception bottomEx = ex;
            while (bottomEx is TargetInvocationException && null != bottomEx)
                bottomEx = bottomEx.InnerException;
            if (null != bottomEx)
                return bottomEx;
            return ex;
        }


    }
}
