using Sage.ConnectedBridge.API.Interfaces;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.SageNetwork;
using Sage.Zenvato.BusinessLogic.CloudService;
using Sage.Zenvato.BusinessLogic.CloudID;
using Sage.Zenvato.Common;
using Sage.Zenvato.ConnectedBridge;
using Sage.Zenvato.InterOp.Managed;
using Sage.Zenvato.Network.Common.Helpers;
using Sage.Zenvato.Network.UI.Properties;
using Sage.Zenvato.SageNetwork.UI.Disconnect;
using Sage.Zenvato.SageNetwork.UI.MakePrimary;
using Sage.Zenvato.SageNetwork.UI.SetupWizard;
using Sage.Zenvato.DorveNix;
using Sage.Zenvato.UI;
using Sage.Zenvato.UI.CloudOnboarding;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.UI;
using System;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Sage.Zenvato.SageNetwork.UI
{
    public class SageNetworkController
    {
        #region Protected Methods

        protected SageNetworkController()
        {
        }
        #endregion

        #region Public Methods

        public enum SageNetworkWindowID
        {
            SetupWizard,
            DisconnectSageNetwork,
            SyncNow,
            SyncSettings,
            FullSync,
            MakePrimarySync
        }

        public static IWin32Window OwnerWindow
        {
            get
            {
                return new NativeWindowWrapper(Win32.GetActiveWindow());
            }
        }
        #endregion
        #region Private Members
        private SingleUserAccess SageNetworkSUA { get; set; }
        #endregion

        #region Static

        public static Uri CurrentCompanyUri
        {
            get
            {
                Uri uri = null;

                if (!string.IsNullOrEmpty(CompanyContext.Instance.CompanyDataPath))
                {
                    uri = new Uri(CompanyContext.Instance.CompanyDataPath);

                    if (!uri.IsUnc)
                    {
                        string localName = string.Empty;
                        UncResults result = ActivationManager.GetUniversalName(CompanyContext.Instance.CompanyDataPath, ref localName);

                        if (result == UncResults.ConnectionError || result == UncResults.ConnectionResult)
                        {
                            uri = new Uri(localName);
                        }
                    }
                }

                return uri;
            }
        }
        private bool CheckPrerequisites(bool requireSUA, SageNetworkWindowID windowId)
        {
            // Disconnect skips the plan check so a company that has lost its plan can still leave
            // the service; every other window needs an entitlement.
            bool success = SageNetworkModel.IsEntitled() || SageNetworkWindowID.DisconnectSageNetwork == windowId;

            if (!success)
            {
                ShowNoPlanMessage();
            }

            if (success)
            {
                success = Company.IsEligibleForCloudFeatures();

                if (!success)
                {
                    ShowErrorInvalidCompany();
                }
            }

            if (success)
            {
                success = HasInternetConnection();
            }

            if (success)
            {
                // A company that is not onboarded and online stops the chain here with no message
                // shown from this method.
                if (!CloudConnect.IsCloudOnboardedAndOnline(5))
                {
                    success = false;
                }
                else if (IsMigrationRequired())
                {
                    CloudConnect.Connect(true, 5);
                    success = false;
                }
            }

            // The checks run in a fixed order and each runs only if every earlier one passed, so
            // at most one failure message is shown per request.
            if (success)
            {
                success = CheckSageDriveOnboardingLocation(windowId);
            }

            if (success)
            {
                success = CheckConnectorServiceAvailable();
            }

            if (success)
            {
                success = SignInHelper(windowId);
            }

            // The non-drive location check can open the primary-location dialog, so it runs after
            // sign-in so that dialog never appears for a user who failed to sign in.
            if (success)
            {
                success = CheckNonSageDriveOnboardingLocation(windowId);
            }

            // Single-user access is taken last, after every dialog-raising check, because taking
            // it closes all windows first.
            if (success && requireSUA)
            {
                success = StartSUA(closeAllWindows: true);
            }

            return success;
        }

        /// <summary>
        /// The access object is kept on the instance so EndSUA can release it in
        /// ShowSageNetworkUI's finally block.
        /// </summary>
        private bool StartSUA(bool closeAllWindows = true)
        {
            bool isStarted = false;
            SageNetworkSUA = StartSUAExternal(closeAllWindows, showMessage: true);
            if (SageNetworkSUA != null)
            {
                isStarted = true;
            }

            return isStarted;
        }

        private void EndSUA()
        {
            EndSUAExternal(SageNetworkSUA);
        }

        /// <summary>
        /// Sync, full sync and the setup wizard run without single-user access; the wizard takes
        /// exclusive access itself. Every other window, including any new enum value, requires it
        /// by default.
        /// </summary>
        private static bool WindowRequiresSUA(SageNetworkWindowID id)
        {
            bool required = true;

            switch (id)
            {
                case SageNetworkWindowID.SyncNow:
                case SageNetworkWindowID.SetupWizard:
                case SageNetworkWindowID.FullSync:
                    required = false;
                    break;

                default:
                    required = true;
                    break;
            }

            return required;
        }

        private void LaunchSageNetworkSetupWizard()
        {
            try
            {
                // The wizard is shown only if exclusive access starts; otherwise it is skipped
                // silently.
                if (GeneralInterop.StartExclusiveAccess(true))
                {
                    using (SageNetworkOnboardingWizard setupWizard = new SageNetworkOnboardingWizard(false))
                    {
                        setupWizard.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                ZenvatoMessageBox.Show(OwnerWindow, 0L, ResourceManager.Instance.GetString("SageNetwork.UnexpectedError"), MessageBoxIcon.Hand);
                ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.SageNetwork, $"error launching setup wizard: \n{ex.ToString()}");
            }
            finally
            {
                // Exclusive access is ended whether the wizard closed normally or threw, but only
                // if the company is still in that state.
                if (GeneralInterop.IsCompanyInExclusiveAccess())
                {
                    GeneralInterop.EndExclusiveAccess();
                }
            }

            // After the wizard, a full sync runs with messages suppressed if the company ended up
            // authorized, even when the wizard was not shown.
            if (SageNetworkModel.IsSageNetworkAuthorized())
            {
                SyncNow(true, true);
            }
        }

        /// <summary>
        /// Settings and the wizard need no sign-in here. Disconnect authorizes the cloud ID for the
        /// network service. Sync and primary-location requests reauthorize only when needed. Any
        /// other window fails.
        /// </summary>
        private bool SignInHelper(SageNetworkWindowID windowId)
        {
            bool success = false;

            switch (windowId)
            {
                case SageNetworkWindowID.SetupWizard:
                case SageNetworkWindowID.SyncSettings:
                    success = true;

                    break;

                case SageNetworkWindowID.DisconnectSageNetwork:
                    success = CloudConnect.AuthorizeCloudIdForService(SageNetworkModel.INTERNAL_SHORTNAME_NETWORK);
                    break;

                case SageNetworkWindowID.SyncNow:
                case SageNetworkWindowID.FullSync:
                case SageNetworkWindowID.MakePrimarySync:
                    success = SageNetworkModel.ReauthorizeIfNeeded();

                    break;

                default:
                    break;
            }

            return success;
        }

        private void LaunchDisconnectSageNetwork()
        {
            // The authorized-account check runs before the confirmation, so a user without rights
            // never sees the warning prompt.
            bool proceed = SageNetworkController.HasAuthorizedAccount() && SageNetworkController.IsDisconnectConfirmed();

            bool isOffBoard = false;
            if (proceed)
            {
                using (DisconnectOffboard disconnectOffboard = new DisconnectOffboard())
                {
                    if (DialogResult.OK == disconnectOffboard.ShowDialog(OwnerWindow))
                    {
                        // The offboard choice is read only when the dialog returns OK; any other
                        // result cancels the disconnect.
                        isOffBoard = disconnectOffboard.IsOffboard;
                        proceed = true;
                    }
                    else
                    {
                        proceed = false;
                    }
                }
            }

            if (proceed)
            {
                if (!UIHelper.CallWithWaitCursor(() => DisconnectHelper(isOffBoard)))
                {
                    SageNetworkController.ShowErrorDisconnecting();
                }
            }
        }

        /// <summary>
        /// Offboarding runs first and local data is deleted only if offboarding succeeded or was
        /// not requested. A failed offboard leaves local data in place.
        /// </summary>
        private static bool DisconnectHelper(bool offBoarding)
        {
            bool success = true;
            ZenvatoLogFile.Instance.WarnFormat(LogFile.LogCategory.SageNetwork, $"Sage Connect disconnect for {Company.Instance.Guid.ToString()} offboarding {offBoarding}");
            if (offBoarding)
            {
                // Task.Run blocks this thread on Result until the offboard call finishes. An
                // exception from it reaches ShowSageNetworkUI wrapped in an AggregateException.
                success = Task.Run(() => ConnectedBridgeService.Instance.OffboardSageNetwork()).Result;
            }

            if (success)
            {
                success = ServiceCallHelper.DeleteLocalData(Company.Instance.Guid, CurrentCompanyUri);
            }

            return success;
        }

        private static bool CheckConnectorServiceAvailable()
        {
            bool runningSuccess = false;
            if (ServiceCallHelper.IsServiceRunning(CurrentCompanyUri))
            {
                runningSuccess = true;
            }
            else
            {
                ZenvatoMessageBox.Show(OwnerWindow, 0L, ResourceManager.Instance.GetString("SageNetwork.ConnectorIsNotRunning"), MessageBoxIcon.Exclamation);
            }

            return runningSuccess;
        }

        /// <summary>
        /// Applies only when the drive is in use and this is not the onboarding location. The
        /// wizard passes, and each other known window shows its own message and fails.
        /// </summary>
        private static bool CheckSageDriveOnboardingLocation(SageNetworkWindowID windowId)
        {
            bool checkSuccess = true;

            if (Company.Instance.IsSageDriveInUse && !SageNetworkModel.IsOnboardingLocation)
            {
                switch (windowId)
                {
                    case SageNetworkWindowID.SetupWizard:
                        break;

                    case SageNetworkWindowID.DisconnectSageNetwork:
                        ZenvatoMessageBox.Show(OwnerWindow, 0L, ResourceManager.Instance.GetString("SageNetwork.UnauthorizedLocation.Disconnect"), MessageBoxIcon.Exclamation);
                        checkSuccess = false;
                        break;

                    case SageNetworkWindowID.SyncNow:
                    case SageNetworkWindowID.FullSync:
                        ZenvatoMessageBox.Show(OwnerWindow, 0L, ResourceManager.Instance.GetString("SageNetwork.UnauthorizedLocation.SyncNow"), MessageBoxIcon.Exclamation);
                        checkSuccess = false;
                        break;

                    case SageNetworkWindowID.MakePrimarySync:
                        ZenvatoMessageBox.Show(OwnerWindow, 0L, ResourceManager.Instance.GetString("SageNetwork.UnauthorizedLocation.MakePrimary"), MessageBoxIcon.Exclamation);
                        checkSuccess = false;
                        break;

                    case SageNetworkWindowID.SyncSettings:
                        ZenvatoMessageBox.Show(OwnerWindow, 0L, ResourceManager.Instance.GetString("SageNetwork.UnauthorizedLocation.SyncSettings"), MessageBoxIcon.Exclamation);
                        checkSuccess = false;
                        break;

                    default:
                        break;
                }
            }

            return checkSuccess;
        }

        /// <summary>
        /// Applies only when the drive is not in use and this is not the onboarding location. The
        /// wizard asks for a primary location only if one already exists elsewhere. A
        /// primary-location request never asks again, because the dialog is its own purpose.
        /// </summary>
        private static bool CheckNonSageDriveOnboardingLocation(SageNetworkWindowID windowId)
        {
            bool checkSuccess = true;

            if (!Company.Instance.IsSageDriveInUse && !SageNetworkModel.IsOnboardingLocation)
            {
                bool makePrimary = false;
                switch (windowId)
                {
                    case SageNetworkWindowID.SetupWizard:
                        makePrimary = SageNetworkModel.HasOnboardingLocation;
                        break;

                    case SageNetworkWindowID.DisconnectSageNetwork:
                    case SageNetworkWindowID.SyncNow:
                    case SageNetworkWindowID.FullSync:
                    case SageNetworkWindowID.SyncSettings:
                        makePrimary = true;
                        break;

                    case SageNetworkWindowID.MakePrimarySync:
                    default:
                        break;
                }

                if (makePrimary)
                {
                    // Declining the primary-location dialog fails the whole prerequisite chain.
                    checkSuccess = MakePrimarySync(isMachine: false);
                }
            }

            return checkSuccess;
        }

        private static void ShowSyncNowMessage(bool success)
        {
            if (success)
            {
                ZenvatoMessageBox.Show(OwnerWindow, 0L, ResourceManager.Instance.GetString("SageNetwork.SyncNow.SyncNowAcceptedMessage"), MessageBoxIcon.Asterisk);
            }
            else
            {
                ZenvatoMessageBox.Show(OwnerWindow, 0L, ResourceManager.Instance.GetString("SageNetwork.UnexpectedError"), MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Entry point for every window. Each call uses a new controller, so single-user access
        /// never carries over between calls.
        /// </summary>
        public static void ShowSageNetworkUI(SageNetworkWindowID id)
        {
            SageNetworkController controller = new SageNetworkController();

            try
            {
                bool required = WindowRequiresSUA(id);
                // No message is shown here on failure because each check shows its own.
                bool success = controller.CheckPrerequisites(required, id);
                if (success)
                {
                    switch (id)
                    {
                        case SageNetworkWindowID.SetupWizard:
                            controller.LaunchSageNetworkSetupWizard();
                            break;

                        case SageNetworkWindowID.DisconnectSageNetwork:
                            controller.LaunchDisconnectSageNetwork();
                            break;

                        case SageNetworkWindowID.SyncNow:
                            SyncNow(false);
                            break;

                        case SageNetworkWindowID.FullSync:
                            SyncNow(true);
                            break;

                        case SageNetworkWindowID.MakePrimarySync:
                            MakePrimarySync(true);
                            break;

                        case SageNetworkWindowID.SyncSettings:
                            controller.SyncSettings();
                            break;

                        default:
                            break;
                    }
                }

            }
            catch (Exception ex)
            {
                ZenvatoMessageBox.Show(OwnerWindow, 0L, ResourceManager.Instance.GetString("SageNetwork.UnexpectedError"), MessageBoxIcon.Hand);
                ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.SageNetwork, $"Sage Connect Entry Point Exception: \n{ex.ToString()}");
            }
            finally
            {
                // Releases single-user access even after an exception; EndSUAExternal ignores null
                // when access was never taken.
                controller.EndSUA();
            }
        }
        public static bool HasInternetConnection()
        {
            bool hasInternet = false;
            if (Win32.IsInternetConnected())
            {
                hasInternet = true;
            }
            else
            {
                ZenvatoMessageBox.Show(OwnerWindow, 0L, ResourceManager.Instance.GetString("SageNetwork.NoInternetConnection"), MessageBoxIcon.Hand);
            }

            return hasInternet;
        }

        public static bool HasAuthorizedAccount()
        {
            bool success = false;

            if (SageNetworkModel.AdministrativeTaskAllowed())
            {
                success = true;
            }
            else
            {
                ZenvatoMessageBox.Show(OwnerWindow, 0L, ResourceManager.Instance.GetString("SageNetwork.UnauthorizedAccount"), MessageBoxIcon.Exclamation);
            }

            return success;
        }

        public static bool IsDisconnectConfirmed()
        {
            bool confirm = false;
            if (DialogResult.Yes == ZenvatoMessageBox.Show(OwnerWindow, 0L, ResourceManager.Instance.GetString("SageNetwork.DisconnectSageConnectFirstWarning"), ResourceManager.Instance.GetString("SageNetwork.DisconnectSageConnectTitle"), MessageBoxExButtons.YesNo, MessageBoxIcon.Exclamation))
            {
                confirm = true;
            }

            return confirm;
        }

        public static SingleUserAccess StartSUAExternal(bool closeAllWindows, bool showMessage)
        {
            SingleUserAccess sua = null;

            // When closeAllWindows is set, access is attempted only if every window closed;
            // otherwise no access object is created.
            if (!closeAllWindows || GeneralInterop.CloseAllWindows())
            {
                sua = new SingleUserAccess(SingleUserAccess.Area.SageNetworkManager);

                if (!sua.Start())
                {
                    sua = null;
                }
            }

            // A single message covers both failures: windows that did not close and access that
            // did not start.
            if (sua == null && showMessage)
            {
                ShowSUAMessage();
            }

            return sua;
        }

        public static void EndSUAExternal(SingleUserAccess sua)
        {
            if (sua != null)
            {
                sua.End();
            }
        }

        public static void ShowSUAMessage()
        {
            ZenvatoMessageBox.Show(OwnerWindow, 0L, ResourceManager.Instance.GetString("SageNetwork.SingleUserAccess"), MessageBoxIcon.Exclamation);
        }

        public static void ShowErrorDisconnecting()
        {
            ZenvatoMessageBox.Show(OwnerWindow, 0L, ResourceManager.Instance.GetString("SageNetwork.ErrorDisconnecting"), MessageBoxIcon.Hand);
        }

        public static void ShowNoPlanMessage()
        {
            using (ZenvatoMessageBoxWithLink zenvatoMessageBox = new ZenvatoMessageBoxWithLink())
            {
                string supportNumber = ContactIni.ReadValue(ContactIni.ContactIniKeyEnum.ContactInfoTollFreeSupport);
                string learnMoreURL = ResourceManager.Instance.GetString("SageNetwork.NotEntitled.LearnMoreURL");

                string message = ResourceManager.Instance.GetString("SageNetwork.NotEntitled.Message1");
                message += ResourceManager.Instance.GetString("SageNetwork.NotEntitled.Message2");
                // The third resource string is a format string whose first placeholder gets the
                // support phone number.
                message += string.Format(ResourceManager.Instance.GetString("SageNetwork.NotEntitled.Message3"), supportNumber);

                string learnMoreLink = ResourceManager.Instance.GetString("SageNetwork.NotEntitled.LearnMoreLink");

                zenvatoMessageBox.Show(null, ResourceManager.Instance.GetString("MessageBoxDefaultCaption"), message,
                    learnMoreLink, Environment.NewLine, learnMoreURL, MessageBoxIcon.Exclamation, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Migration is needed only for an onboarded company that is neither archived nor expired
        /// and whose account was provisioned with V3.
        /// </summary>
        private static bool IsMigrationRequired()
        {
            return Company.Instance.IsCloudOnboarded && !Company.Instance.IsArchivedCoOrExpired && CloudServiceModel.AccountProvisionedWithV3();
        }

        public static async Task<bool> ProvisionSageNetworkAccount()
        {
            bool hasProvisionedSuccessfully = false;

            ProvisionAccountResult provisionAccountResult = new ProvisionAccountResult();
            // This default is always replaced by the awaited result; an exception from the call
            // propagates to the caller.
            provisionAccountResult.BridgeResult = BridgeResult.ServerUnavailable;
            provisionAccountResult = await ConnectedBridgeService.Instance.ProvisionSageNetworkAccount(CloudIDAuthModel.LastUserLogin, CloudIDAuthModel.LastUserName);

            if (provisionAccountResult.BridgeResult == BridgeResult.Success)
            {
                hasProvisionedSuccessfully = true;
            }

            return hasProvisionedSuccessfully;
        }

        public static void SyncNow(bool fullSync, bool suppressMessages = false)
        {
            bool success = ServiceCallHelper.SyncNow(Company.Instance.Guid, CurrentCompanyUri, fullSync);
            if (!suppressMessages)
            {
                ShowSyncNowMessage(success);
            }
        }

        public static void PauseService(bool pause)
        {
            ServiceCallHelper.PauseService(CurrentCompanyUri, pause);
        }
        public static bool MakePrimarySync(bool isMachine)
        {
            bool success = true;
            using (MakePrimarySync primary = new MakePrimarySync(isMachine))
            {
                // The assignment inside the condition makes the dialog result the return value.
                // The location preference is saved only on OK.
                if (success = (DialogResult.OK == primary.ShowDialog(OwnerWindow)))
                {
                    SageNetworkSystemPreferences prefs = new SageNetworkSystemPreferences();
                    SageNetworkModel.SetLocation(prefs);
                    prefs.Save();
                }
            }

            return success;
        }

        /// <summary>
        /// The same wizard as setup opens with true, and it takes no exclusive access here.
        /// </summary>
        public void SyncSettings()
        {
            using (SageNetworkOnboardingWizard setupWizard = new SageNetworkOnboardingWizard(true))
            {
                setupWizard.ShowDialog();
            }
        }

        public static void ShowErrorInvalidCompany()
        {
            ZenvatoMessageBox.Show(OwnerWindow, 0L, ResourceManager.Instance.GetString("SageNetwork.SampleCompany"), MessageBoxIcon.Exclamation);
        }


        #endregion
    }

}
