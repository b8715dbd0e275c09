/*
 * Restores the AI document capture connection for the current company, as a task run under a
 * progress dialog that shows the localized title and status. ExecuteAsync asks
 * PurchaseAutomationService to re-enable email for the company ID. Only when the service returns
 * true does it save the connection info and mark success. It never throws to the caller: every
 * outcome is reported through IsSuccessful and the log.
 */
using System;
using System.Threading.Tasks;
using Sage.Zenvato.UI.Operations;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.Zenvato.Common;
using Privolia.AIDocCapture;
using Privolia.AIDocCapture.Interfaces;

namespace Sage.Zenvato.AIDocCapture.UI.RepairConnection
{
    public class ReconnectOperation : IAsyncOperationForProgressDialog
    {
        public string WindowTitle
        {
            get { return ResourceManager.Instance.GetString("AIDocCapture.Reconnect.WindowTitle"); }
        }

        public string StatusMessage
        {
            get { return ResourceManager.Instance.GetString("AIDocCapture.Reconnect.StatusMessage"); }
        }

        public bool IsSuccessful { get; private set; }

        public async Task ExecuteAsync()
        {
            // Reset first so that a failed or throwing run, including a repeated one, always
            // leaves IsSuccessful false.
            IsSuccessful = false;

            try
            {
                string customerId = ProductFunctions.Instance.AuthCompanyId;

                bool emailEnabled =
                    await new PurchaseAutomationService().UpdateEmailAddressEnable(customerId, enable: true);

                if (emailEnabled)
                {
                    // Connection info is saved only after the service confirms, so a refused
                    // request leaves the stored info as it was.
                    AIDocCaptureUtils.SaveConnectionInfo(customerId);
                    IsSuccessful = true;
                    ZenvatoLogFile.Instance.Info(LogFile.LogCategory.AIDocCapture,
                        "AIDC Reconnect: Successfully re-enabled email and saved connection info");
                }
                else
                {
                    // A false reply from the service is logged only at debug level and leaves
                    // IsSuccessful false.
                    ZenvatoLogFile.Instance.Debug(LogFile.LogCategory.AIDocCapture,
                        "AIDC Reconnect: Failed to re-enable email");
                }
            }
            catch (Exception e)
            {
                const string errMsgFormat = "Exception occurred during AIDC reconnect - {0}";
                // The exception is logged and swallowed, so callers must check IsSuccessful rather
                // than catch errors.
                ZenvatoLogFile.Instance.ExceptionFormat(LogFile.LogCategory.AIDocCapture, errMsgFormat, e);
            }
        }
    }
}
