using System;
using System.Text;
using System.Windows.Forms;
using Sage.Zenvato.OnlineUpdate;
using Sage.Zenvato.OnlineUpdate.BusinessLogic;
using Sage.Zenvato.BusinessLogic.ApplicationLogic;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.OnlineUpdate.UI
{
    /// <summary>
    /// <para>Responsibilty: Check For Updates functionality</para>
    /// </summary>
    public class CheckForOnlineUpdates
    {
        /// <summary>
        /// Set by CheckForUpdates and read by DoPassiveCheck to decide on the reminder; stays false
        /// until a check finds unseen updates.
        /// </summary>
        private bool m_bNewUpdatesAvailable = false;
        /// <summary>
        /// When false, CheckForUpdates shows no message boxes and leaves OUREnabled unchanged when
        /// nothing new is found.
        /// </summary>
        private bool m_DisplayErrorMessages = true;

        /// <summary>
        /// Since synchronous file downloads move on without a callback notification telling us of new updates
        /// we need to bubble up notification ourselves that the update process was completed successfully and to
        /// refresh the data view or other actions according to the NewUpdateAvailable property.
        /// </summary>
        public bool NewUpdatesAvailable
        {
            set { m_bNewUpdatesAvailable = value; }
            get { return m_bNewUpdatesAvailable; }
        }

        /// <summary>
        /// Use this property to specify whether or not to display error messages
        /// </summary>
        public bool DisplayErrorMessages
        {
            get { return m_DisplayErrorMessages; }
        }
        
        /// <summary>
        /// Constructor for check for online updates
        /// </summary>
        /// <param name="displayErrorMessages"></param>
        public CheckForOnlineUpdates(bool displayErrorMessages)
        {
            m_DisplayErrorMessages = displayErrorMessages;
        }

        

        /// <summary>
        /// Performs an online update.  The user is prompted if running from a dial-up connection
        /// </summary>
        /// <returns></returns>
        public bool CheckForUpdates()
        {
            // change cursor to an hour glass
            Cursor oldCursor;
            oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            // Returns false only when the sync fails and messages are enabled, so LastCheckDate is
            // not stamped. With messages disabled, a failed sync continues as if it had succeeded.
            if (!UpdateProgramInfoStorage.Instance.SyncOupawXMLWithTaxAndSRUpdates(
                SerialNumberManager.Instance.CustomerID,
                SerialNumberManager.Instance.CurrentSerialNumber, true,
                OnlineUpdateSettings.TaxAutoUpdateVersion, true,//get future tax updates by overriding the TaxAutoUpdateVersion
                OnlineUpdateCore.Instance.UpdateCollection) && m_DisplayErrorMessages)
			{
				// Restore the cursor before any message box so the dialog does not appear under
				// the wait cursor.
				Cursor.Current = oldCursor;
				// The networking warning is shown only on a high-speed connection; otherwise the
				// failure is silent.
				if (OnlineUpdateHelper.IsNetworkConnectionHighSpeed())
				{
					MessageBox.Show(ResourceManager.Instance.GetString("Sage.Zenvato.OnlineUpdate.ErrorNetworking"), ResourceManager.Instance.GetString("Sage.Zenvato.OnlineUpdate.GenericCaption"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					LoggingOnlineUpdate.LogOutput(ResourceManager.Instance.GetString("Sage.Zenvato.OnlineUpdate.ErrorNetworking"));
				}
				return false;
			}

            // if we've made it this far, update the last check date
			OnlineUpdateSettings.LastCheckDate = System.DateTime.Now;

            // Runs before CheckForUnseenUpdates so that check sees the refreshed collections.
            OnlineUpdateCore.Instance.RefreshCollectionsForNewlyAddedProducts();
            
			if (OnlineUpdateCore.Instance.CheckForUnseenUpdates())
			{
				Cursor.Current = oldCursor;
				// Modal; the cursor is restored first because the user interacts with this dialog.
				SelectUpdates.DisplaySelectUpdatesDialog(OnlineUpdateCore.Instance.UpdateCollection);
				NewUpdatesAvailable = true;
			}
			else
			{
				Cursor.Current = oldCursor;
				NewUpdatesAvailable = false;
				// Only interactive callers turn off OUREnabled here; silent callers keep the
				// reminder setting as it was.
				if (m_DisplayErrorMessages)
				{
					MessageBox.Show(ResourceManager.Instance.GetString("Sage.Zenvato.OnlineUpdate.ErrorNoUpdatesAvailable"), ResourceManager.Instance.GetString("Sage.Zenvato.OnlineUpdate.GenericCaption"), MessageBoxButtons.OK, MessageBoxIcon.None);
					LoggingOnlineUpdate.LogOutput(ResourceManager.Instance.GetString("Sage.Zenvato.OnlineUpdate.ErrorNoUpdatesAvailable"));
					// set passive to false since we know that there are no available updates in the release version
					OnlineUpdateSettings.OUREnabled = false;
				}
			}

            // True means the sync step passed, not that updates exist; read NewUpdatesAvailable
            // for that.
            return true;
		}


		/// <summary>
		/// This method executes proceeding from actions that should result in a dialog prompting the user with available Online Updates.
        /// This method is public and accessible for testing purposes only
		/// </summary>
        public void ExecuteCheckForUpdates(bool showReminderOnError)
        {
			// Test to see if we can connect to the Internet
			if (!Sage.DALRONO.RALNONO.Framework.Common.InternetConnection.CheckForConnection())
			{
                LoggingOnlineUpdate.LogOutput(ResourceManager.Instance.GetString("Sage.Zenvato.OnlineUpdate.Download.ErrorConnectInternet"));
				// No connection is only logged; the user sees nothing.
				return;
			}

            Cursor oldCursor;
            oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            LoggingOnlineUpdate.LogOutput(Properties.Resources.LogConnectInternetSuccessfully);

			// Test to see if we are using an authenticated proxy server
			if (OnlineUpdateSettings.UsingAuthenticatedProxyServer)
			{
                Cursor.Current = oldCursor;
				// An authenticated proxy is reported to the user as a connection error, and no
				// download is attempted.
				Sage.Zenvato.UI.ZenvatoMessageBox.Show(null, 0,
                    ResourceManager.Instance.GetString("Sage.Zenvato.OnlineUpdate.Download.ErrorConnectInternet"),
                    ResourceManager.Instance.GetString("Sage.Zenvato.UI.GenericCaption"),
                    MessageBoxExButtons.OK, MessageBoxIcon.Warning);
                LoggingOnlineUpdate.LogOutput(Properties.Resources.LogUsingAuthenticatedProxyServer);
                return;
            }

            ProductAndServiceProcess probs = new ProductAndServiceProcess();
            probs.ProductAndServicesUpdate(true);

            // Reset our pointer back
            Cursor.Current = oldCursor;

			// Downloading the Update Program Collection
			CheckForUpdates();

			// Display the Active Online Update Reminder Dialog
			if (!OnlineUpdateCore.Instance.IsValidInstance
				& showReminderOnError)
			{
				// Shown only when the core instance is not valid and the caller asked for it; the
				// result of CheckForUpdates plays no part in this.
				ActiveOnlineUpdateCheck.ShowActiveOnlineUpdateReminder();
			}
		}

		/// <summary>
		/// Uses the same gates as ExecuteCheckForUpdates but a different connectivity test, and it
		/// shows no dialogs. The wait cursor is set only after the proxy test, so early exits leave
		/// the cursor untouched.
		/// </summary>
		public void ExecuteProductAndServices()
		{
			// Test to see if we can connect to the Internet
			if (!Sage.DALRONO.RALNONO.Framework.Common.Win32.IsInternetConnected())
			{
				LoggingOnlineUpdate.LogOutput(ResourceManager.Instance.GetString("Sage.Zenvato.OnlineUpdate.Download.ErrorConnectInternet"));
				return;
			}
			
			LoggingOnlineUpdate.LogOutput(Properties.Resources.LogConnectInternetSuccessfully);

			// Test to see if we are using an authenticated proxy server
			if (OnlineUpdateSettings.UsingAuthenticatedProxyServer)
			{
				LoggingOnlineUpdate.LogOutput(Properties.Resources.LogUsingAuthenticatedProxyServer);
				return;
			}

			Cursor oldCursor;
			oldCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			ProductAndServiceProcess probs = new ProductAndServiceProcess();
			probs.ProductAndServicesUpdate(true);

			// Reset our pointer back
			Cursor.Current = oldCursor;
		}

        /// <summary>
        /// This is the main checking routine that synchronizes and downloads the xml files and displays alerts.
        /// This method should be 'fire and forget'
        /// </summary>
        public void DoPassiveCheck()
        {
			// Each gate below logs the end marker before it returns, so start and end entries stay
			// paired.
			LoggingOnlineUpdate.LogOutput(Properties.Resources.LogStartPassiveOnlineUpdate);

			// if the product isn't activated, we don't want to check for updates/products/tax
            if (!ActivationModel.IsProductActivated())
            {
                LoggingOnlineUpdate.LogOutput(Properties.Resources.LogProductNotActivated);
				LoggingOnlineUpdate.LogOutput(Properties.Resources.LogEndPassiveOnlineUpdate);
                return;
            }
            else if (!FlavorManager.FeatureEnabled("Online Update"))
			{
				LoggingOnlineUpdate.LogErrorTrialVersion();
				LoggingOnlineUpdate.LogOutput(Properties.Resources.LogEndPassiveOnlineUpdate);
				return;
			}
            else if (OnlineUpdateSettings.Disabled)
			{
				LoggingOnlineUpdate.LogOutput(Properties.Resources.LogOnlineUpdateDisabled);
				LoggingOnlineUpdate.LogOutput(Properties.Resources.LogEndPassiveOnlineUpdate);
				return;
			}

            if (Sage.DALRONO.RALNONO.Framework.Common.Win32.IsInternetConnected())
            {
                #region Online
                try
                {
                    // Execute product and services udpate
					if (OnlineUpdateSettings.IsProductAndServicesIntervalReached)
					{
						LoggingOnlineUpdate.LogOutput(Properties.Resources.LogProductAndServicesIntervalReached);

						// Test to see if we are using an authenticated proxy server
						if (OnlineUpdateSettings.UsingAuthenticatedProxyServer)
						{
							LoggingOnlineUpdate.LogOutput(Properties.Resources.LogUsingAuthenticatedProxyServer);
							// Returning here skips both the update-list check and the end-of-check
							// log entry.
							return;
						}

						ProductAndServiceProcess probs = new ProductAndServiceProcess();
						probs.ProductAndServicesUpdate(false);
					}

                    // On a high-speed connection the passive check only logs; the update list is
                    // fetched only over dial-up.
                    if (!OnlineUpdateHelper.IsNetworkConnectionHighSpeed())
                    {
						// NewUpdatesAvailable is refreshed only when CheckForUpdates runs below.
						// Otherwise it keeps its earlier value on this instance, which is false
						// for a new one.
						LoggingOnlineUpdate.LogOutput(Properties.Resources.LogNetworkConnectionDialUp);
						
						//we only want to check for updates over a dial up connection
						//if:  1) we haven't checked today
						//     2) we checked today and we didn't find any updates
						//     3) the update collection contains a count of 0
						if ((!OnlineUpdateSettings.IsCheckedRecently ||
							 	!UpdateProgramInfoStorage.Instance.ValidateUpdateProgramCollection()))
						{
							// Test to see if we are using an authenticated proxy server
							if (OnlineUpdateSettings.UsingAuthenticatedProxyServer)
							{
								LoggingOnlineUpdate.LogOutput(Properties.Resources.LogUsingAuthenticatedProxyServer);
								return;
							}

							// Downloading the Update Program Collection
							this.CheckForUpdates();
						}

						//Only when over a dial up connection, we want to show the reminder dialog
						//  If we found new updates, we check the online update reminder intervals
						//  but not the active reminder intervals!
						if (OnlineUpdateSettings.OUREnabled &&
							OnlineUpdateSettings.IsOnlineUpdateIntervalReached &&
							NewUpdatesAvailable)
						{
							// Display the Online Reminder Dialog.
								ShowPassiveOnlineUpdateReminder();
						}
                    }
					else
					{
						LoggingOnlineUpdate.LogOutput(Properties.Resources.LogNetworkConnectionHighSpeed);
					}
                }
                catch (Exception e)
                {
                    // Exceptions are only logged so the background check never interrupts the
                    // user; the end marker below is still written.
                    LoggingOnlineUpdate.LogOutput(string.Format(Properties.Resources.LogSystemException, "DoPassiveCheck", e.Message));
                }
                #endregion
            }
            else
            {
                // If we aren't connected...
                #region Offline
                // Check to see if we should display the active reminder
                if (!OnlineUpdateSettings.OUREnabled)
                {
                    // Offline, with OUREnabled off, locally known unseen updates take priority.
                    // The active reminder is shown only if there are none and the interval is
                    // reached.
                    if (OnlineUpdateCore.Instance.CheckForUnseenUpdates())
                    {
                        SelectUpdates.DisplaySelectUpdatesDialog(OnlineUpdateCore.Instance.UpdateCollection);
                    }
                    else if (OnlineUpdateSettings.IsOnlineUpdateIntervalReached)
                    {
                        ActiveOnlineUpdateCheck.ShowActiveOnlineUpdateReminder();
                    }                    
                }
                else
                {
                    if (OnlineUpdateSettings.IsOnlineUpdateIntervalReached)
                            ShowPassiveOnlineUpdateReminder();
                }
                #endregion
            }

            LoggingOnlineUpdate.LogOutput(Properties.Resources.LogEndPassiveOnlineUpdate);
        }

		/// <summary>
		/// Reads the stored list afresh instead of using the core collection. Returns true only
		/// when the filter gives a non-empty collection; null counts as none.
		/// </summary>
		public bool IsTaxUpdateWaitingToBeInstalled(string taxRegistrationYear)
		{
			bool isTaxUpdateAvailable = false;
			UpdateProgramInfoCollection collUpdates = new UpdateProgramInfoCollection();
			UpdateProgramInfoStorage.Instance.ReadUpdatesCollection(collUpdates);

			UpdateProgramInfoCollection collTaxUpdatesToInstall = UpdateProgramInfoStorage.Instance.FilterTaxUpdatesReadyToBeInstalled(collUpdates, taxRegistrationYear);
			if (collTaxUpdatesToInstall != null && collTaxUpdatesToInstall.Count > 0)
				isTaxUpdateAvailable = true;

			return isTaxUpdateAvailable;
		}

        /// <summary>
        /// Displays the online update reminder dialog
        /// </summary>
        private void ShowPassiveOnlineUpdateReminder()
        {
            // Modal; the passive check waits here until the user closes the reminder.
            PassiveOnlineUpdateReminder onlineUpdateReminder = new PassiveOnlineUpdateReminder();
            onlineUpdateReminder.ShowDialog();
        }

    }
}
