using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.UI.CloudOnboarding;

namespace Sage.Zenvato.UI.SageDriveSetup
{
    /// <summary>
    /// The steps around starting to share a company (StartCollaborationProgress and
    /// CloudConnect.SetCompanyShareStatus): the checks before, and the messages after.
    /// </summary>
    public static class SetupSageDriveController
    {
        /// <summary>Sharing needs a current plan; without one the user is told so and nothing starts.</summary>
        public static bool PrepareForCollaboration(IWin32Window owner)
        {
            if (!SageDriveService.HasCurrentPlan())
            {
                CloudConnect.ShowRequiresSubscriptionMessage();
                return false;
            }
            return true;
        }

        /// <summary>A company that was shared once keeps its key after it was disconnected.</summary>
        public static bool IsDisconnectedCompany()
        {
            return !Company.Instance.IsSageDriveInUse && !string.IsNullOrEmpty(Company.Instance.SageDriveKey);
        }

        public static void FinishCollaborationSetup(IWin32Window parent, bool succeeded)
        {
            if (!succeeded)
            {
                MessageBox.Show(parent, "The company could not be shared. Try again later.", "Sage 50", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>Once shared, the dashboard shows the new sharing state.</summary>
        public static void PostCollaborationSetup(bool succeeded)
        {
            if (succeeded)
            {
                ApplicationSession.RefreshDashboard();
            }
        }
    }
}
