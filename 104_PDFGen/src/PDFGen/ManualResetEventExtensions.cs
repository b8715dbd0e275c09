using System;
using System.Threading;

namespace PDFGen
{
    public static class ManualResetEventExtensions
    {
        /// <summary>
        /// Waits for the event, asking the predicate every interval whether to stop waiting: true once the event is
        /// set, false once the predicate says stop.
        /// </summary>
        public static bool WaitOne(this ManualResetEvent resetEvent, Func<bool> stopWaiting, int intervalMilliseconds)
        {
            while (!resetEvent.WaitOne(intervalMilliseconds))
            {
                if (stopWaiting())
                    return false;
            }
            return true;
        }
    }
}
