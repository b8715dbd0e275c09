/*
 * Restores the stored connection details for the authenticated company as an async progress-dialog
 * operation. It asks the purchase automation service whether email is enabled for that company id.
 * Only when it is does it save the connection info and report success. Any exception is logged and
 * leaves the operation unsuccessful instead of propagating.
 */
using Sage.Zenvato.BusinessLogic.AIDocCapture;
using Sage.Zenvato.Common;
using Sage.Zenvato.UI.Operations;
using Sage.DALRONO.RALNONO.Framework.Common;
using Privolia.AIDocCapture;
using Privolia.AIDocCapture.Interfaces;
using System;
using System.Threading.Tasks;

namespace Sage.Zenvato.AIDocCapture.UI.RepairConnection
{
    public class RepairConnectionOperation : IAsyncOperationForProgressDialog
    {
        public string WindowTitle => ResourceManager.Instance.GetString("AIDocCapture.RepairConnection.WindowTitle");

        public string StatusMessage => ResourceManager.Instance.GetString("AIDocCapture.RepairConnection.StatusMessage");

        public bool IsSuccessful { get; private set; }

        public async Task ExecuteAsync()
        {
            // Reset first so that a repeated run does not keep an earlier success.
            IsSuccessful = false;
            try
            {
                new AIDocCaptureSystemPreferences();
                string authCompanyId = ProductFunctions.Instance.AuthCompanyId;
                // A false answer is not an error: nothing is saved and IsSuccessful stays false.
                if (await IsCompanyOnboardedOnCloud(authCompanyId))
                {
                    AIDocCaptureUtils.SaveConnectionInfo(authCompanyId);
                    IsSuccessful = true;
                }
            }
            catch (Exception exception)
            {
                string logMsg = $"Exception occurred during connection info repairing - {exception}";
                ZenvatoLogFile.Instance.Exception(LogFile.LogCategory.DATA_FLOW, logMsg);
            }
        }

        /// <summary>
        /// The company counts as onboarded exactly when the service reports email as enabled for
        /// the given id.
        /// </summary>
        private async Task<bool> IsCompanyOnboardedOnCloud(string customerUniqueId)
        {
            return await new PurchaseAutomationService().GetEmailAddressEnabled(customerUniqueId);
        }
    }
}
