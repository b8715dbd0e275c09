using System.Windows.Forms;

namespace Sage.Zenvato.ClientSync.COMReferences
{
	/// <summary>
	/// A class that represents a top level COM component for the VC Integration server side code.
	/// </summary>
	internal class SyncClientComObject : BaseComObject
	{
		#region Initialization

		/// <summary>
		/// Constructor.
		/// </summary>
		public SyncClientComObject()
			: base("Sage50Sync2.SyncClient")
		{
		} // constructor

		#endregion

		#region COM wrappers

        /// <summary>
        /// Launches the Sync Wizard modally.
        /// </summary>
        /// <param name="owner">The owner form</param>
        public void LaunchSyncWizard(IWin32Window owner, int payrollServiceType)
        {
            // Late-bound call: argument types and method names are resolved at run time, so a
            // mismatch surfaces as a RuntimeBinderException, not a compile error.
            dynamic com = Instance;
            // The owner window is passed through as is, so the wizard can be parented to it.
            com.LaunchSyncWizard(owner, payrollServiceType);
        } // LaunchSyncWizard(...)
        
        /// <summary>
        /// Launches the Sync Wizard.
        /// </summary>
        public void LaunchSyncWizard(int payrollServiceType)
        {
            dynamic com = Instance;
            com.LaunchSyncWizard(payrollServiceType);
        } // LaunchSyncWizard()

        /// <summary>
        /// Launches the transaction center.
        /// </summary>
        /// <param name="owner">The owner form</param>
        /// <param name="modal">True to show the dialog modally.</param>
        public void LaunchTransactionCenter(IWin32Window owner, bool modal = false, bool showProcessed = true)
        {
            dynamic com = Instance;
            // modal defaults to false and showProcessed to true when the caller omits them.
            com.LaunchTransactionCenter(owner, modal, showProcessed);
        } // LaunchTransactionCenter(...)

        /// <summary>
        /// Closes the transaction center if it was opened.
        /// </summary>
        public void CloseTransactionCenter()
        {
            dynamic com = Instance;
            // Reading Instance here creates the component if none exists yet, even though nothing
            // can be open.
            com.CloseTransactionCenter();
        } // CloseTransactionCenter()

        /// <summary>
        /// Gets an indication whether the transaction center is open.
        /// </summary>
        public bool TransactionCenterOpen
        {
            get
            {
                dynamic com = Instance;
                // The dynamic result is converted to bool on return; a non-boolean value from the
                // component throws at run time.
                return com.TransactionCenterOpen;
            } // get
        } // TransactionCenterOpen

		#endregion
	} // class SyncClientComObject
} // namespace Sage.Zenvato.ClientSync.COMReferences
