/*
 * Disconnects document capture for the current customer as an async progress-dialog operation. It
 * asks the purchase automation service to disable the customer's email address. Only when the
 * service reports success does it delete the stored system preferences, mark itself successful and
 * raise the onboarding-updated notification.
 */
using System.Threading.Tasks;
using Sage.Zenvato.BusinessLogic.AIDocCapture;
using Sage.Zenvato.Common;
using Sage.Zenvato.UI.Operations;
using Sage.DALRONO.RALNONO.Framework.Common;
using Privolia.AIDocCapture;
using Privolia.AIDocCapture.Interfaces;
using AIDocCaptureModel = Sage.Zenvato.BusinessLogic.AIDocCapture.AIDocCaptureModel;

namespace Sage.Zenvato.AIDocCapture.UI.Disconnect
{
    public class DisconnectOperation : IAsyncOperationForProgressDialog
    {
        public string WindowTitle => ResourceManager.Instance.GetString("AIDocCapture.Disconnect.WindowTitle");

        public string StatusMessage => ResourceManager.Instance.GetString("AIDocCapture.Disconnect.StatusMessage");

        /// <summary>
        /// On a fresh instance this stays false when the service returns false; an exception from
        /// the service call propagates out of ExecuteAsync.
        /// </summary>
        public bool IsSuccessful { get; private set; }

        public async Task ExecuteAsync()
        {
            bool isServiceResponseValid = await new PurchaseAutomationService().UpdateEmailAddressEnable(
                ProductFunctions.Instance.AIDocCustomerUniqueID,
                enable: false);

            // If email has been successfully disabled we'll delete the system preferences
            // so preferences are all defaulted like a new company upon subsequent reconnection
            if (isServiceResponseValid)
            {
                ZenvatoLogFile.Instance.Info(LogFile.LogCategory.DATA_FLOW, "AIDC Disconnect: Successfully disabled email");
                AIDocCaptureSystemPreferences.Delete();

                IsSuccessful = true;
            }
            else
            {
                ZenvatoLogFile.Instance.Debug(LogFile.LogCategory.DATA_FLOW, "AIDC Disconnect: Failed to disable email");
            }

            // Raised only after the preferences are deleted, so anything reacting to it runs
            // against preferences that are already removed.
            if (IsSuccessful)
            {
                AIDocCaptureModel.RaiseAIDCOnboardingUpdated();
            }
        }
    }
}
