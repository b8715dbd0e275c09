using System;
using System.Threading;

namespace Sage.Zenvato.Import.QuickBooks
{
    /// <summary>
    /// ConversionAsyncHelper is used to simplify raising events in the
    /// conversion in a standard way on a threadpool thread.
    /// </summary>
    public class ConversionAsyncHelper
    {
        /// <summary>
        /// Created once so every queued call reuses the same callback.
        /// </summary>
        private static WaitCallback m_dynamicInvokeShim = new WaitCallback(DynamicInvokeShim);

        private class TargetInfo
        {
            internal readonly Delegate Target;
            internal readonly object[] Args;

            internal TargetInfo(Delegate d, object[] args)
            {
                Target = d;
                Args = args;
            }
        }

        // Public methods for async calls...

        /// <summary>
        /// This method fires a threadpool thread to call a delegate.
        /// </summary>
        /// <param name="d">Delegate to call</param>
        /// <param name="args">Delegate arguments</param>
        public static void FireAndForget(Delegate d, params object[] args)
        {
            // Add this method to the thread pool
            ThreadPool.QueueUserWorkItem(m_dynamicInvokeShim, new TargetInfo(d, args));
        }

        /// <summary>
        /// This method sends a conversion event.
        /// </summary>
        /// <param name="conversionEvent">Delegate to call</param>
        /// <param name="args">Delegate arguments</param>
        public static void SendConversionEvent(Delegate conversionEvent, params object[] args)
        {
            // DynamicInvoke runs synchronously on the calling thread; a null event is ignored.
            if (conversionEvent != null)
                conversionEvent.DynamicInvoke(args);
        }

        private static void DynamicInvokeShim(object o)
        {
            TargetInfo ti = (TargetInfo)o;
            ti.Target.DynamicInvoke(ti.Args);
        }
    }
}
