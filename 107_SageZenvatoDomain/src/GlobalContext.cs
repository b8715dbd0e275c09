namespace Sage.Zenvato.Domain
{
    using System;
    using Sage.Zenvato.BusinessLogic;
    using Sage.Zenvato.Domain.Exceptions;
    using frameworkBusinessLogic = Sage.DALRONO.RALNONO.Framework.BusinessLogic;

    /// <summary>
    /// Defines the operational context of the Zenvato application.
    /// A GlobalContext enables access to global data within the Zenvato application,
    /// such as configuration and flavor information.
    /// </summary>
    public abstract class GlobalContext : frameworkBusinessLogic.ContextBase, IDisposable
    {
        /// <summary>
        /// Gets a value indicating whether this instance is disposed.
        /// </summary>
        /// <value><c>true</c> if this instance is disposed; otherwise, <c>false</c>.</value>
        protected bool IsDisposed { get; private set; }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public void Dispose()
        {
            // The public Dispose always passes true, so subclasses close their context only on
            // this path.
            this.Dispose(true);
            // Tells the garbage collector to skip finalization once disposal has been done.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">Called by dispose (true) or be destructor (false).</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.IsDisposed)
            {
                // Set once and never cleared, so every later Dispose call does nothing.
                this.IsDisposed = true;
            }
        }
    }
}
