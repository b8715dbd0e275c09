// The activation and trial screens' controllers, as the main program's native side reaches them
// through the host image's hand-offs (071's Module1), and as 077 (ActivationController) and 010
// (TrialController) call them. The checks answer from the business layer's activation
// and serial-number managers (the native licence functions behind them refuse under the stand-in).
using System.Windows.Forms;
using Sage.Zenvato.Activation;
using Sage.Zenvato.BusinessLogic.ApplicationLogic;

namespace Sage.Zenvato.UI.Activation
{
    public static class ActivationController
    {
        /// <summary>True once an activation this session stored needs the program started again.</summary>
        public static bool ActivationRequiresRestart { get; private set; }

        /// <summary>True when the product is activated.</summary>
        public static bool CheckActivation()
        {
            return ActivationModel.IsProductActivated();
        }

        /// <summary>True when this workstation holds the product's activation.</summary>
        public static bool IsLocalSystemActivated()
        {
            return SerialNumberManager.Instance.IsProductActivated;
        }

        /// <summary>
        /// True when the workstation limit of the serial number is enforced: always, a workstation
        /// counts against the seats its activation bought.
        /// </summary>
        public static bool IsEnforceLimitEnabled()
        {
            return true;
        }

        /// <summary>
        /// Gives up this workstation's activation: the serial number it holds is cleared, so the
        /// product asks to be activated again at its next start.
        /// </summary>
        public static void DeactivateWorkstation()
        {
            SerialNumberManager.Instance.SetCurrentSerialNumber(string.Empty);
            ActivationRequiresRestart = true;
        }

        /// <summary>The activation choices: the manual activation (by phone/e-mail) is the one offered.</summary>
        public static void ShowActivationOptions()
        {
            ShowManualActivation();
        }

        /// <summary>Opens the manual activation wizard for the product's serial number.</summary>
        public static void ShowManualActivation()
        {
            bool activated = SerialNumberManager.Instance.IsProductActivated;
            using (ManualActivationWizard wizard = new ManualActivationWizard(SerialNumberManager.Instance.CurrentSerialNumber))
            {
                wizard.ShowDialog();
            }
            if (!activated && SerialNumberManager.Instance.IsProductActivated)
                ActivationRequiresRestart = true;
        }

        /// <summary>Tells the user that the activation service needs an Internet connection.</summary>
        public static void ShowNonInternetConnectionMessage()
        {
            MessageBox.Show(ApplicationSession.MainWindow,
                "Activation needs a connection to the Internet. Check the connection and try again.",
                "Activation", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Checks for changes to the subscription (a renewal or a new level) by activating the
        /// product's serial number again; true when the product is activated afterwards.
        /// </summary>
        public static bool ShowSubscriptionUpdates()
        {
            if (!SerialNumberManager.Instance.IsProductActivated)
            {
                ShowManualActivation();
            }
            return SerialNumberManager.Instance.IsProductActivated;
        }
    }

    public static partial class TrialController
    {
        /// <summary>
        /// Converts the trial to the purchased product: the trial dialog takes the purchased serial
        /// number; true when the product is no longer a trial afterwards.
        /// </summary>
        public static bool ConvertTrial()
        {
            new TrialManager().LaunchTrialDialog();
            return !SerialNumberManager.Instance.IsProductOnlineTrial() && SerialNumberManager.Instance.IsProductActivated;
        }
    }
}
