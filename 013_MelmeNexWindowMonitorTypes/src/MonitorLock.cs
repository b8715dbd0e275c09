/*
 * Owns one ReaderWriterLockSlim that is passed to
 * IWindowMonitorProviderFactory.GetWindowMonitorInterface, and releases it on Dispose.
 */
using System;
using System.Threading;

namespace MelmeNex.WindowMonitor.Types
{
    public class MonitorLock : IDisposable
    {
        private bool m_disposed;
        public ReaderWriterLockSlim ClassLock { get; private set; }

    	public MonitorLock()
        {
            // With NoRecursion, a thread that tries to enter a lock it already holds gets a
            // LockRecursionException instead of nesting.
            ClassLock = new ReaderWriterLockSlim(LockRecursionPolicy.NoRecursion);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Repeated Dispose calls return here, so ClassLock is disposed at most once.
            if (m_disposed)
            {
                return;
            }
            if (disposing)
            {
                ClassLock.Dispose();
            }
            m_disposed = true;
        }
    }
}
