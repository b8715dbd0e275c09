using System;
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic.ApplicationLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.UI;

using Sage.Zenvato.OnlineUpdate.BusinessLogic;
using Sage.Zenvato.OnlineUpdate.UI;
using Sage.Zenvato.OnlineUpdate.Properties;

namespace Sage.Zenvato.OnlineUpdate
{
    /// <summary>
    /// This class handles the scenario where a user choose Help --> Check for Online Update.
    /// </summary>
    public class ActiveOnlineUpdateCheck
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ActiveOnlineUpdateCheck()
        {
        }

        /// <summary>
        /// Function that handles performing the active online update when the user select the invoking command.
        /// </summary>
        public bool DoActiveCheck(IWin32Window owner)
        {
            // The method always logs the end marker before returning, so every exit path below
            // repeats the end log line; a new branch must do the same to keep start and end
            // entries paired.
            LoggingOnlineUpdate.LogOutput(Resources.LogStartManualOnlineUpdate);

            // Activation is tested before the disabled setting, so an unactivated product is told
            // to register even when online update is turned off.
            if (!ActivationModel.IsProductActivated())
            {
                // Product not activated
                String message = ResourceManager.Instance.GetString("Sage.Zenvato.OnlineUpdate.ActiveOnlineUpdate.MustRegister");
                MessageBox.Show(owner, message, ResourceManager.Instance.GetString("Sage.Zenvato.OnlineUpdate.GenericCaption"),
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                LoggingOnlineUpdate.LogOutput(Resources.LogProductNotActivated);
                LoggingOnlineUpdate.LogOutput(Resources.LogEndManualOnlineUpdate);
                return false;
            }
            else if (!OnlineUpdateSettings.Disabled)
            {
                // The feature string must match the flavor's feature name exactly; a trial flavor
                // without it gets a warning and false instead of the reminder.
                if (!FlavorManager.FeatureEnabled("Online Update"))
                {
                    // This is the trial version - OU is not enabled
                    MessageBox.Show(ResourceManager.Instance.GetString("Sage.Zenvato.OnlineUpdate.ErrorTrialVersion"),
                        ResourceManager.Instance.GetString("Sage.Zenvato.OnlineUpdate.GenericCaption"),
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    LoggingOnlineUpdate.LogErrorTrialVersion();
                    LoggingOnlineUpdate.LogOutput(Resources.LogEndManualOnlineUpdate);
                    return false;
                }
                else
                {
                    ShowActiveOnlineUpdateReminder();
                    LoggingOnlineUpdate.LogOutput(Resources.LogEndManualOnlineUpdate);
                    return true;
                }
            }
            else
            {
                // When online update is disabled the user sees no message; only the log records
                // why nothing happened.
                LoggingOnlineUpdate.LogOutput(Resources.LogOnlineUpdateDisabled);
                LoggingOnlineUpdate.LogOutput(Resources.LogEndManualOnlineUpdate);
                return false;
            }
        }

        /// <summary>
        /// Function that displays the manual online update prompt
        /// When the online update prompt opens, test to see if we need to
        /// warn the user about not checking for updates in a given number of
        /// days (the configurable setting). 
        /// </summary>
        public static void ShowActiveOnlineUpdateReminder()
        {
            String warningMsg;

            // The first run records the current time as the last check date, so the next call
            // reports days counted from this moment rather than from an unset date.
            if (OnlineUpdateSettings.FirstTimeRunning)
            {
                OnlineUpdateSettings.FirstTimeRunning = false;
                OnlineUpdateSettings.LastCheckDate = DateTime.Now;
                warningMsg = ResourceManager.Instance.GetString("Sage.Zenvato.OnlineUpdate.ActiveOnlineUpdateReminder.FirstCall");
            }
            else
            {
                // The resource string must contain a {0} placeholder for the day count, or
                // string.Format throws a FormatException.
                warningMsg = string.Format(ResourceManager.Instance.GetString("Sage.Zenvato.OnlineUpdate.ActiveOnlineUpdateReminder.SubsequentCalls"), OnlineUpdateSettings.DaysSinceLastUpdateCheck);
            }
            LoggingOnlineUpdate.LogOutput(warningMsg);

            ActiveOnlineUpdateReminder reminderForm = new ActiveOnlineUpdateReminder(warningMsg.ToString());
            if (reminderForm.ShowDialog() == DialogResult.OK)
            {
                // Only one download may run at a time; starting a check while a download thread is
                // active would compete for the same progress state.
                if (OnlineUpdateCore.Instance.IsDownloadActive)
                {
                    String busyDownloadMsg = ResourceManager.Instance.GetString("Sage.Zenvato.OnlineUpdate.ActiveOnlineUpdateReminder.DonwloadOnlineUpdateIsBusy");
                    MessageBox.Show(busyDownloadMsg, ResourceManager.Instance.GetString("Sage.Zenvato.OnlineUpdate.GenericCaption"),
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    LoggingOnlineUpdate.LogOutput(busyDownloadMsg);
                }
                else
                {
                    UI.CheckForOnlineUpdates checkUpdates = new UI.CheckForOnlineUpdates(true);
                    checkUpdates.ExecuteCheckForUpdates(true);
                }

            }
        }
    }
}
