namespace Sage.Zenvato.UI.Controls.CloudOnboarding
{
    public partial class SimpleCloudWizardPage
    {
        /// <summary>
        /// Why the last Sage ID sign-in did not go through, for callers outside a wizard page (055's HR
        /// link shows the text itself): no connection or the service down give their message; any
        /// other refusal gives no text and asks the caller to check its remaining errors.
        /// </summary>
        public static (string errors, bool forceCheckRemainingErrors) ProcessCloudIDErrors()
        {
            var client = Sage.Zenvato.BusinessLogic.CloudID.CloudIdAuthClient.Instance;
            if (client.UnableToConnectDueToConnectivityIssues())
                return ("The program could not connect to your online account. Check your Internet connection and try again.", false);
            if (client.IsServiceUnavailable())
                return ("The online account service is not available right now. Try again later.", false);
            return (string.Empty, true);
        }
    }
}
