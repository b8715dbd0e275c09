using System;
using System.Runtime.InteropServices;

namespace Sage.Zenvato.InternetProducts
{
    [ComVisible(false)]
    sealed class ThreadState
    {
        public ThreadState()
        {
            m_Completed = false;
        }

        public bool Completed { get { return m_Completed; } }
        /// <summary>
        /// Used as an AsyncCallback, so AsyncState must be the ThreadState given to the Begin call.
        /// Pollers of Completed should lock that same object.
        /// </summary>
        public static void ThreadState_Callback(IAsyncResult ar)
        {
            lock (ar.AsyncState)
            {
                ((ThreadState)ar.AsyncState).m_Completed = true;
            }
        }

        private bool m_Completed;
    }
}
