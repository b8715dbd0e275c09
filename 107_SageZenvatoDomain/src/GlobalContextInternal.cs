namespace Sage.Zenvato.Domain
{
    using Sage.Zenvato.BusinessLogic;
    using FrameworkCommon = Sage.DALRONO.RALNONO.Framework.Common;
    using frameworkDataTypes = Sage.DALRONO.RALNONO.Framework.DataTypes;

    /// <summary>
    /// Class GlobalContextInternal.
    /// </summary>
    public sealed class GlobalContextInternal : GlobalContext
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="GlobalContextInternal" /> class.
        /// </summary>
        /// <exception cref="ContextUnavailableException"></exception>
        public GlobalContextInternal()
            : base()
        {
            // Opens straight away in the constructor and throws when not hosted inside Zenvato.
            this.OpenTemplateMethod(false);         
        }
        #endregion

        #region Overridden methods

        /// <summary>
        /// Called  before anything in Open is executed record exclusions.
        /// </summary>
        protected override void PreOpen()
        {
            base.PreOpen();

            // Checked after the base pre-open, so the base step runs even when the host check then
            // fails.
            if (!FrameworkCommon.HostApplication.IsZenvato)
            {
                throw new frameworkDataTypes.ContextUnavailableException();
            }
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">Called by dispose (true) or be destructor (false).</param>
        protected override void Dispose(bool disposing)
        {
            if (!this.IsDisposed)
            {
                // Closes only when called from Dispose and still open; the finalizer path skips
                // the close sequence.
                if (disposing && !base.IsClosed)
                {
                    this.CloseTemplateMethod();
                }

                base.Dispose(disposing);
            }
        }
        #endregion
    }
}
