namespace Sage.Zenvato.Domain
{
    using framework = Sage.DALRONO.RALNONO.Framework;
    using frameworkBusinessLogic = Sage.DALRONO.RALNONO.Framework.BusinessLogic;
    using FrameworkCommon = Sage.DALRONO.RALNONO.Framework.Common;
    using frameworkDataTypes = Sage.DALRONO.RALNONO.Framework.DataTypes;

    /// <summary>
    /// Class CompanyContextInternal
    /// </summary>
    public sealed class CompanyContextInternal : CompanyContext
    {
        #region Internal Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="CompanyContextInternal"/> class.
        /// </summary>
        /// <param name="domainGlobalContext">The domain global context.</param>
        /// <exception cref="ContextUnavailableException"></exception>
        public CompanyContextInternal(GlobalContext domainGlobalContext)
            : base(domainGlobalContext)
        {
            // Opens straight away in the constructor, so the object is usable only inside a host
            // that already has a company open; otherwise construction throws.
            this.OpenTemplateMethod(false);
        }
        #endregion

        #region Overridden properties
        /// <summary>
        /// Gets the company path.
        /// </summary>
        /// <value>
        /// The company path.
        /// </value>
        protected override string CompanyPath
        {
            get
            {
                //// use the business logic context, which has the data path for the current company that is open in the zenvato app.
                return BusinessLogic.CompanyContext.Instance.CompanyDataPath;
            }
        }
        #endregion

        #region Overridden methods
        /// <summary>
        /// Called  before anything in Open is executed record exclusions.
        /// </summary>
        protected override void PreOpen()
        {
            base.PreOpen();

            // Valid only inside the Zenvato host itself with a company open there.
            if (!FrameworkCommon.HostApplication.IsZenvato
                || BusinessLogic.CompanyContext.Instance.IsClosed)
            {
                throw new frameworkDataTypes.ContextUnavailableException();
            }

            // This wraps the host's live business context rather than creating a new one.
            this.WrappedContext = BusinessLogic.CompanyContext.Instance;

            // Subscribe for the Company Closed from Command Manager
            // when the company gets closed from zenvato make the modeless UIs also to close as they
            // work off of the CompanyCntext that was created from this class.
            if (this.WrappedContext != null)
            {
                this.WrappedContext.CompanyClosed += new BusinessLogic.CompanyClosedEventHandler(this.WrappedContext_CompanyClosed);
            }
        }

        /// <summary>
        /// Handles the CompanyClosed event of the WrappedContext control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void WrappedContext_CompanyClosed(object sender, System.EventArgs e)
        {
            // Dispose unhooks nothing by itself, so the handler removes itself here before
            // disposing, so it does not fire again for the same context.
            if (!this.IsDisposed)
            {
                if (this.WrappedContext != null)
                {
                    this.WrappedContext.CompanyClosed -= new BusinessLogic.CompanyClosedEventHandler(this.WrappedContext_CompanyClosed);
                }

                this.Dispose();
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
                // Closes only when called from Dispose and still open, since a finalizer must not
                // run the close sequence.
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
