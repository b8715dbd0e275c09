using System;
using System.Windows.Forms;
using Sage.Collaboration;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.UI.SageDriveSetup;
using Sage.Zenvato.UI.SageDrive;
using System.Threading.Tasks;

namespace Sage.Zenvato.UI.CloudOnboarding
{
    public partial class StartCollaborationProgress : BaseZenvatoForm
    {
        public StartCollaborationProgress()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs on Shown so the progress dialog is visible before any warning or background work
        /// starts.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // New logic to check if part of onboarding
            bool proceed = SetupSageDriveController.PrepareForCollaboration(this);
            if (proceed)
            {
                bool isPreviouslyConnected = SetupSageDriveController.IsDisconnectedCompany();

                if (isPreviouslyConnected)
                {
                    using (ForceRebaseWarning disconnectWarning = new ForceRebaseWarning(true))
                    {
                        if (disconnectWarning.ShowDialog() == DialogResult.OK)
                        {
                            // The dataset ID is replaced with SageDriveKey before the restore, and
                            // that ID is what gets restored.
                            Company.Instance.SageDriveDataSetID = Company.Instance.SageDriveKey;
                            bool restored = CollaborationUtil.Instance.RestoreDataset(Company.Instance.SageDriveDataSetID);

                            // if success...
                            if (restored)
                            {
                                RebaseController.ForceRebaseFromAnyClient();
                                DialogResult = DialogResult.OK;
                            }
                        }
                        // Closes whether or not the warning was accepted. DialogResult is OK only
                        // after a successful restore and rebase.
                        Close();
                    }
                }
                else
                {
                    // Use a separate thread so the UI is more responsive
                    Task.Run(RunFunctionInBackground);
                }
            }
            else
            {               
                // Wanted to show something special, but didn't want to break this thing's DialogResult
                // so I am closing without notifying the caller.
                Close();
            }

        }

        /// <summary>
        /// Runs in the background on a separate thread, but still has to invoke the UI thread.
        /// </summary>
        private void RunFunctionInBackground()
        {
            bool success = CollaborationUtil.Instance.StartCollaboration(string.Empty, Company.Instance.SageDriveDataSetID);

            // StartCollaboration runs off the UI thread, so DialogResult must be set through
            // Invoke.
            Invoke(new Action(() =>
            {
                DialogResult = success ? DialogResult.OK : DialogResult.Abort;
            }));
        }
    }
}
