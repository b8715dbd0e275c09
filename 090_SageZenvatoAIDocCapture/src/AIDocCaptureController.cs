using Newtonsoft.Json;
using Sage.Extraction;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.AIDocCapture;
using Sage.Zenvato.Common;
using Sage.Zenvato.Common.Logging;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.InterOp.Managed;
using Sage.Zenvato.UI;
using Sage.Zenvato.UI.CloudOnboarding;
using Sage.Zenvato.UI.Operations;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.UI;
using Privolia.AIDocCapture;
using Privolia.AIDocCapture.Interfaces;
using Privolia.UI.Controls;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;

using ACSNativeWindowWrapper = Sage.DALRONO.RALNONO.Framework.UI.NativeWindowWrapper;
using AIDocCaptureModel = Sage.Zenvato.BusinessLogic.AIDocCapture.AIDocCaptureModel;

namespace Sage.Zenvato.AIDocCapture
{
  // $:MARKER:CLASS: AIDocCaptureController
  public class AIDocCaptureController
  {
    // $SUMMARY: Lazy singleton instance - initialized on first access
    private static readonly System.Lazy<AIDocCaptureController> m_Instance =
        new System.Lazy<AIDocCaptureController>(() => new AIDocCaptureController());

    // $SUMMARY: Windows that require administrative rights
    private static readonly HashSet<AIDocCaptureWindowID> s_WindowsForAdministrativeTask =
        new HashSet<AIDocCaptureWindowID>() { AIDocCaptureWindowID.SetupWizard, AIDocCaptureWindowID.DisconnectWizard };

    private Form m_OpenedAIDCForm = null;

    // $SUMMARY: Flag indicating if the RDA lock was acquired by this controller (for proper lock release)
    private bool m_RdaLockAcquired = false;
    public enum AIDocCaptureWindowID
    {
      SetupWizard,
      AIDocCapture,
      SyncVendors,
      DisconnectWizard
    }
    // $:MARKER:METHOD: AIDocCaptureController private Constructor
    // $PURPOSE: private constructor to ensure singleton property
    // $RETURNS: none
    // $NOTES: none
    private AIDocCaptureController()
    {
      // The UI support and product function hooks are installed once, when the singleton is first
      // used and before any window opens.
      Sage50UIControlSupport.Instance = new ZenvatoUIControlSupport.ZenvatoUIControlSupport();
      ProductFunctions.SetProductFunctions(new ZenvatoProductFunctions.ZenvatoProductFunctions());
    }

    // $:MARKER:OBJECT: AIDocCaptureController Instance
    // $PURPOSE: Singleton instance of AIDocCaptureController. This is used to access the AIDocCaptureController methods for AI Document Capture feature.
    // $RETURNS: AIDocCaptureController - the singleton instance of AIDocCaptureController.
    // $NOTES: none
    private static AIDocCaptureController Instance => m_Instance.Value;
    private SingleUserAccess AIDocCaptureSUA { get; set; }

    // $:MARKER:PROPERTY:GET: AIDocCaptureController OwnerWindow
    // $SUMMARY: Returns a wrapper around the application's active window
    // $RETURNS: IWin32Window
    // $NOTES: Used to set the owner for modal dialogs
    public static IWin32Window OwnerWindow
    {
      get
      {
        // A new wrapper is built on every read, so the owner follows whatever window is active at
        // the time of the call.
        return new ACSNativeWindowWrapper(Win32.GetActiveWindow());
      }
    }

    /// <summary>
    /// $SUMMARY: Handler for AIDocCapture window closing to release locks
    /// </summary>
    private void OnAIDocCaptureWindowClosed(object sender, EventArgs e)
    {
      // The handler is detached and the field cleared so that the next launch counts as a new
      // opening and takes SUA again.
      if (m_OpenedAIDCForm != null)
      {
        m_OpenedAIDCForm.FormClosed -= OnAIDocCaptureWindowClosed;
        m_OpenedAIDCForm = null;
      }

      //This will release the lock only if this product acquired it (Check done for safety reasons)
      ReleaseCloudLock();
      EndSUA();
    }


    // $:MARKER:METHOD: AIDocCaptureController CheckPrerequisiteConditions
    // $PURPOSE: Checks for prerequisites to open the requested window.
    // $RETURNS: bool - true if all prerequisites are met, false otherwise.
    // $NOTES: none
    private bool CheckPrerequisites(AIDocCaptureWindowID windowId)
    {
      // Disconnect is exempt from the plan check so a company whose plan has lapsed can still be
      // unlinked from the service. Every later step runs only while the status is still true, so
      // the first failing check stops the chain and only that one check shows its own message.
      bool checkPrerequisitesStatus = AIDocCaptureWindowID.DisconnectWizard == windowId ||
                                   AIDocCaptureModel.IsEntitled();
      if (!checkPrerequisitesStatus)
      {
        ShowNoPlanMessage();
      }

      if (checkPrerequisitesStatus)
      {
        checkPrerequisitesStatus = AIDocCaptureModel.IsValidCompany();
        if (!checkPrerequisitesStatus)
        {
          ShowErrorInvalidCompany();
        }
      }

      if (checkPrerequisitesStatus)
      {
        checkPrerequisitesStatus = HasInternetConnection();
      }

      // Check access rights based on window type
      if (checkPrerequisitesStatus)
      {
        // Setup and disconnect need administrator rights. Every other window needs only some level
        // of access.
        checkPrerequisitesStatus = s_WindowsForAdministrativeTask.Contains(windowId)
          ? AdministrativeTaskAllowed() // Administrator only access for setup and disconnect wizards
          : AnyAccessAllowed();         // Any user access for AIDocCapture and Sync Vendors
      }

      //Checks if cloud is online and user is Cloud Onboarded. Cloud SDK only works if Cloud Connected, even if DMV is detailed, DMV has no effect on Cloud SDK
      if (checkPrerequisitesStatus && !CloudConnect.IsCloudOnboardedAndOnline(DataTypes.SummaryAccountManagement.SrcAppGuid.AIDocCapture)) 
      {
        checkPrerequisitesStatus = false;
      }

      // Start SUA early to prevent concurrent access
      if (checkPrerequisitesStatus && WindowRequiresSUA(windowId))
      {
        checkPrerequisitesStatus = StartSUA();
      }

      // The cloud lock is skipped for disconnect because LaunchDisconnectProcess requests its own
      // RDA lock. Holding one here as well would stop that request from being granted.
      if (checkPrerequisitesStatus && windowId != AIDocCaptureController.AIDocCaptureWindowID.DisconnectWizard &&
       Sage.Collaboration.CollaborationUtil.Instance.IsCompanyInCollaboration())
      {
        checkPrerequisitesStatus = AcquireCloudLock();
      }

      // This is evaluated even when an earlier check has failed, because it has no lock or user
      // check of its own. Its result decides between a silent repair of the connection and the
      // reconnect dialog.
      bool isComprehensiveReconnectNeeded = AIDocCaptureUtils.IsConnectionInfoValid();

      // To get email enabled status, AIDocCaptureIsReady() calls our GetConnectionInformation, which requires a lock.
      // For certain scenarios (reconnectWizardAction), we don't need to check if the email is enabled.
      if (checkPrerequisitesStatus && WindowRequiresConnectionIntegrity(windowId) && !isComprehensiveReconnectNeeded)
      {
        RepairConnectionInfo();
      }
      // The reconnect dialog appears only when email is not enabled. Disconnect never asks to
      // reconnect, so a broken connection can still be removed.
      if (checkPrerequisitesStatus && windowId != AIDocCaptureController.AIDocCaptureWindowID.DisconnectWizard && isComprehensiveReconnectNeeded && !AIDocCallbacks.CheckEmailEnabled())
      {
        checkPrerequisitesStatus = ShowReconnectDialog();
      }

      return checkPrerequisitesStatus;
    }

    private bool ShowReconnectDialog()
    {
      bool retVal = false;
      using (var dialog = new Sage.Zenvato.AIDocCapture.UI.RepairConnection.CloudDisconnectedDialog())
      {
        if (dialog.ShowDialog(OwnerWindow) == System.Windows.Forms.DialogResult.OK)
        {
          var reconnectOperation = new AIDocCapture.UI.RepairConnection.ReconnectOperation();
          using (var progressDialog = new ProgressDialogForAsyncOperation(reconnectOperation))
          {
            progressDialog.ShowDialog(OwnerWindow);
          }

          retVal = reconnectOperation.IsSuccessful;
          if (!reconnectOperation.IsSuccessful)
          {
            ShowErrorReconnecting();
          }
        }
      }
      return retVal;
    }

    /// <summary>
    /// $SUMMARY: Starts SUA with PayablesUpdateDocuments area
    /// </summary>
    /// <param name="closeAllWindows">If true, attempts to close all windows before starting SUA.</param>
    /// <returns>True if SUA started successfully; otherwise, false.</returns>
    private bool StartSUA(bool closeAllWindows = true)
    {
      // The true argument shows the SUA failure message, so callers only need to check the return
      // value.
      AIDocCaptureSUA = StartSUAExternal(closeAllWindows, true);
      return AIDocCaptureSUA != null;
    }

    /// <summary>
    /// $SUMMARY: Ends SUA if it was started
    /// </summary>
    private void EndSUA()
    {
      EndSUAExternal(AIDocCaptureSUA);
    }

    /// <summary>
    /// $SUMMARY: Displays SUA failure message
    /// </summary>
    private static void ShowSUAMessage()
    {
      Sage.Zenvato.UI.ZenvatoMessageBox.Show(
        OwnerWindow,
        (long)DialogID.generic,
        ResourceManager.Instance.GetString("AIDocCapture.SingleUserAccess"),
        MessageBoxIcon.Warning);
    }

    private bool WindowRequiresConnectionIntegrity(AIDocCaptureWindowID id)
    {
        return id != AIDocCaptureWindowID.SetupWizard;
    }

    private bool WindowRequiresSUA(AIDocCaptureWindowID id)
    {
      bool result = true;

      switch (id)
      {
        case AIDocCaptureWindowID.SetupWizard:
        case AIDocCaptureWindowID.SyncVendors:
          // These windows don't require SUA to avoid unnecessary blocking
          result = false;
          break;
        case AIDocCaptureWindowID.AIDocCapture:
          // Require SUA only when the AIDC window is not already open
          result = m_OpenedAIDCForm == null;
          break;
        case AIDocCaptureWindowID.DisconnectWizard:
          result = true;
          break;
      }

      return result;
    }

    // $:MARKER:METHOD: AIDocCaptureController ShowNoPlanMessage
    // $PURPOSE: Shows a message box indicating that the user is not entitled to use the feature.
    // $RETURNS: none
    // $NOTES: none
    private void ShowNoPlanMessage()
    {
      string learnMoreUrl;
      using (var msgbox = new ZenvatoMessageBoxWithLink())
      {
        ContactIni.ReadValue(Sage.Zenvato.Common.ContactIni.ContactIniKeyEnum.ContactGeneralInfo);
        learnMoreUrl = Sage.Zenvato.Common.ResourceManager.Instance.GetString("AIDocCapture.NotEntitled.LearnMoreURL");
        string learnMoreMsg = Sage.Zenvato.Common.ResourceManager.Instance.GetString("AIDocCapture.NotEntitled.Message1");
        string learnMoreLink = Sage.Zenvato.Common.ResourceManager.Instance.GetString("AIDocCapture.NotEntitled.LearnMoreLink");

        msgbox.Show(null, ResourceManager.Instance.GetString("MessageBoxDefaultCaption"), learnMoreMsg, learnMoreLink, Environment.NewLine, learnMoreUrl,
          MessageBoxIcon.Warning, MessageBoxButtons.OK);
      }
    }

    // $:MARKER:METHOD: AIDocCaptureManager Check Internet Connectivity
    // $PURPOSE: Checks for internet connection point.
    // $RETURNS: bool - true if internet connection is established, false otherwise.
    // $PARAM Name: None
    // $NOTES: none
    private bool HasInternetConnection()
    {
      bool hasInternetConnection = false;
      if (Win32.IsInternetConnected())
      {
        hasInternetConnection = true;
      }
      else
      {
        ZenvatoMessageBox.Show(OwnerWindow, (long)DialogID.generic, ResourceManager.Instance.GetString("AIDocCapture.NoInternetConnection"), MessageBoxIcon.Error, MessageBoxExButtons.OK);
      }
      return hasInternetConnection;
    }

    private void RepairConnectionInfo()
    {
      var repairConnection = new AIDocCapture.UI.RepairConnection.RepairConnectionOperation();
      using (var progressDialog = new ProgressDialogForAsyncOperation(repairConnection))
      {
        progressDialog.ShowDialog(OwnerWindow);
      }
    }

    private static void ShowErrorReconnecting()
    {
      ZenvatoMessageBox.Show(OwnerWindow, (long)DialogID.generic,
        ResourceManager.Instance.GetString("AIDocCapture.Reconnect.Error"),
        ResourceManager.Instance.GetString("AIDocCapture.CloudDisconnected.WindowTitle"),
        MessageBoxExButtons.OK,
        MessageBoxIcon.Error);
    }

    private void Disconnect()
    {
      var disconnectOperation = new AIDocCapture.UI.Disconnect.DisconnectOperation();
      using (var progressDialog = new ProgressDialogForAsyncOperation(disconnectOperation))
      {
        progressDialog.ShowDialog(OwnerWindow);
      }

      if (disconnectOperation.IsSuccessful)
      {
        ShowDisconnectSuccess();
      }
      else
      {
        ShowErrorDisconnecting();
      }
    }

    /// <summary>
    /// Checks if the current user has administrative rights for the AIDocCapture feature.
    /// </summary>
    /// <returns>True if the user has administrative rights; otherwise, false.</returns>
    private bool AdministrativeTaskAllowed()
    {
      var adminAccess = AIDocCaptureModel.AdministrativeTaskAllowed();
      if (!adminAccess)
      {
        ZenvatoMessageBox.Show(
          OwnerWindow,
          (long)DialogID.generic,
          Sage.Zenvato.Common.ResourceManager.Instance.GetString("AIDocCapture.AdminTaskNotAllowed"),
          MessageBoxIcon.Warning);
      }
      return adminAccess;
    }

    /// <summary>
    /// Checks if the current user has any access (administrative or non-administrative).
    /// </summary>
    /// <returns>True if the user has any access; otherwise, false.</returns>
    private bool AnyAccessAllowed()
    {
      var anyAccess = AIDocCaptureModel.AIDocCapture_isAnyAccessAllowed;
      if (!anyAccess)
      {
        ZenvatoMessageBox.Show(
          OwnerWindow,
          (long)DialogID.generic,
          Sage.Zenvato.Common.ResourceManager.Instance.GetString("AIDocCapture.NoTaskAllowed"),
          MessageBoxIcon.Warning);
      }
      return anyAccess;
    }

    private static bool GetConfirmationForDisconnect()
    {
      var result = ZenvatoMessageBox.Show(OwnerWindow, 
        (long)DialogID.generic, 
        Sage.Zenvato.Common.ResourceManager.Instance.GetString("AIDocCapture.Disconnect.Confirmation"), 
        Sage.Zenvato.Common.ResourceManager.Instance.GetString("AIDocCapture.Disconnect.WindowTitle"),
        MessageBoxExButtons.NoYes,
        MessageBoxIcon.Warning);
      return result == DialogResult.Yes;
    }

    private static void ShowErrorDisconnecting()
    {
      ZenvatoMessageBox.Show(OwnerWindow, (long)DialogID.generic,
        ResourceManager.Instance.GetString("AIDocCapture.Disconnect.Error"),
        ResourceManager.Instance.GetString("AIDocCapture.Disconnect.WindowTitle"),
        MessageBoxExButtons.OK,
        MessageBoxIcon.Error);
    }

    private static void ShowDisconnectSuccess()
    {
      ZenvatoMessageBox.Show(OwnerWindow, (long)DialogID.generic,
        ResourceManager.Instance.GetString("AIDocCapture.Disconnect.Success"),
        ResourceManager.Instance.GetString("AIDocCapture.Disconnect.WindowTitle"),
        MessageBoxExButtons.OK,
        MessageBoxIcon.Information);
    }

    private void LaunchDisconnectProcess()
    {
      bool isRDALockSet = false;

      try
      {
        if (GetConfirmationForDisconnect())
        {
          if (Sage.Collaboration.CollaborationUtil.Instance.IsCompanyInCollaboration())
          {
            // Set RDA lock to prevent any other Sage Product accessing data until we are done
            const int lockTimeoutDisabled = 1;
            const Sage.Collaboration.Common.CollaborationLockLayer lockLayer = Sage.Collaboration.Common.CollaborationLockLayer.OuterLayerLock;
            const bool synchronousClearRdaCache = false;

            // This lock is tracked only by the local variable and not by m_RdaLockAcquired, so
            // ReleaseCloudLock never releases it. The finally block here does.
            isRDALockSet = Sage.Collaboration.CollaborationUtil.Instance.RequestLock(lockTimeoutDisabled, lockLayer);

            if (!isRDALockSet)
            {
              throw new ConcurrencyException(
                                "Unable to obtain Remote Data Access lock.",
                                new TableLockedException("Unable to obtain Remote Data Access lock."));
            }
          }
          Disconnect();
        }
      }
      catch (ConcurrencyException e) when (e.InnerException is TableLockedException)
      {
        // Do nothing, the Remote Data Access lock could not be obtained
      }
      catch (Exception error)
      {
        ShowErrorDisconnecting();
        ZenvatoLogFile.Instance.ErrorFormat(LogCategoryType.AIDocCapture, "error disconnecting: \n{0}", error.ToString());
      }
      finally
      {
        if (isRDALockSet)
        {
          const Sage.Collaboration.Common.CollaborationLockLayer lockLayer = Sage.Collaboration.Common.CollaborationLockLayer.OuterLayerLock;
          Sage.Collaboration.CollaborationUtil.Instance.ReleaseLock(1, lockLayer);
        }
      }
    }

    private void LaunchSetupWizard()
    {
      try
      {
        if (Sage.Zenvato.InterOp.Managed.GeneralInterop.StartExclusiveAccess(true))
        {
          using (var aidocOnboardingWizard = new Sage.Zenvato.AIDocCapture.UI.SetupWizard.AIDocCaptureOnboardingWizard())
          {
            aidocOnboardingWizard.ShowDialog();
          }
        }
      }
      catch (Exception e)
      {
        ZenvatoMessageBox.Show(OwnerWindow, (long)DialogID.generic,
          ResourceManager.Instance.GetString("AIDocCapture.Onboarding.Wizard.UnexpectedError"), MessageBoxIcon.Error);
        ZenvatoLogFile.Instance.ErrorFormat(LogCategoryType.AIDocCapture, "error launching setup wizard: \n{0}", e.ToString());
      }
      finally
      {
        // The company's state is checked instead of the value StartExclusiveAccess returned, so
        // exclusive access is ended whenever it is found active.
        if (Sage.Zenvato.InterOp.Managed.GeneralInterop.IsCompanyInExclusiveAccess())
        {
          Sage.Zenvato.InterOp.Managed.GeneralInterop.EndExclusiveAccess();
        }
      }
    }

    private static void UpdateTotalCredits()
    {
      (ProductFunctions.Instance as ProductFunctions).TotalCredits = AIDocCaptureModel.GetAIDCMonthlyCredits();
    }

    /// <summary>
    /// $SUMMARY: Launches AI Doc Capture window and handles pending feedback
    /// </summary>
    /// <returns>True if UI launched successfully; otherwise, false.</returns>
    private bool LaunchAIDocCapture()
    {
      bool bLaunchSuccessful = false;

      try
      {
        // When the window is already open, pending feedback is not resubmitted. LaunchWindow is
        // still called so that the existing window is brought forward.
        bool isWindowAlreadyOpened = m_OpenedAIDCForm != null;

        // Submit any pending feedback before opening the window.
        // This is placed here because the company has been opened at this point and other APIs might be used by the UI.
        if (isWindowAlreadyOpened || AIDocCaptureUtils.SubmitPendingFeedback())
        {
          UpdateTotalCredits();
          m_OpenedAIDCForm = ZenvatoWindowManager.LaunchWindow(DialogID.AIDocCapture, false);

          // The closed handler is attached only on the first launch. Attaching it again on a
          // relaunch would run the release twice when the window closes.
          if (!isWindowAlreadyOpened)
          {
            m_OpenedAIDCForm.FormClosed += OnAIDocCaptureWindowClosed;
          }
          bLaunchSuccessful = true;
        }
        else
        {
          ZenvatoLogFile.Instance.Error(LogCategoryType.AIDocCapture, "AI Document Capture launch aborted due to failure in submitting pending feedback.");
        }
      }
      catch (Exception e)
      {
        ZenvatoMessageBox.Show(OwnerWindow, (long)DialogID.generic, ResourceManager.Instance.GetString("AIDocCapture.Launch.UnexpectedError"), MessageBoxIcon.Error);
        ZenvatoLogFile.Instance.ErrorFormat(LogCategoryType.AIDocCapture, "error launching AI Document Capture: \n{0}", e.ToString());
      }

      return bLaunchSuccessful;
    }

    /// <summary>
    /// Launches the Sync Vendors window.
    /// </summary>
    /// <param name="closeAllWindows">If true, attempts to close all windows before opening Sync Vendors.</param>
    private void LaunchSyncVendors(bool closeAllWindows = true)
    {
      try
      {
        bool syncSuccessful = true;

        if (closeAllWindows)
        {
          syncSuccessful = GeneralInterop.CloseAllWindows();
          if (!syncSuccessful)
          {
            ZenvatoMessageBox.Show(OwnerWindow, (long)DialogID.generic, ResourceManager.Instance.GetString("Sage.CloseAllWindows.Compex_OtherWindows"), MessageBoxIcon.Warning);
          }
        }

        if (syncSuccessful)
        {
          ZenvatoWindowManager.LaunchWindow(DialogID.syncVendors, false);
        }        
      }
      catch (Exception e)
      {
        ZenvatoMessageBox.Show(OwnerWindow, (long)DialogID.generic, ResourceManager.Instance.GetString("AIDocCapture.SyncVendors.UnexpectedError"), MessageBoxIcon.Error);
        ZenvatoLogFile.Instance.ErrorFormat(LogCategoryType.AIDocCapture, "error launching Sync Vendors UI: \n{0}", e.ToString());
      }
    }

    private static void LaunchUI(AIDocCaptureWindowID id, bool closeAllWindows = true)
    {
      bool releaseSUA = id != AIDocCaptureWindowID.SyncVendors || Instance.m_OpenedAIDCForm == null;

      try
      {
        if (Instance.CheckPrerequisites(id))
        {
          switch (id)
          {
            case AIDocCaptureWindowID.SetupWizard:
              Instance.LaunchSetupWizard();
              break;
            case AIDocCaptureWindowID.AIDocCapture:
              // When the capture window opens, SUA and the cloud lock stay held after this call.
              // They are released later by OnAIDocCaptureWindowClosed, not by the finally block
              // below. If the launch fails, both are released at once.
              releaseSUA = !Instance.LaunchAIDocCapture();
              break;
            case AIDocCaptureWindowID.SyncVendors:
              Instance.LaunchSyncVendors(closeAllWindows);
              break;
            case AIDocCaptureWindowID.DisconnectWizard:
              Instance.LaunchDisconnectProcess();
              break;
          }
        }
      }
      catch (Exception error)
      {
        ZenvatoMessageBox.Show(OwnerWindow, (long)DialogID.generic,
          ResourceManager.Instance.GetString("AIDocCapture.UnexpectedError"), MessageBoxIcon.Error);
        ZenvatoLogFile.Instance.ErrorFormat(Sage.Zenvato.Common.Logging.LogCategoryType.AIDocCapture, "AI Document Capture Entry Point Exception: \n{0}", error.ToString());
      }
      finally
      {
        // This also runs when the prerequisites fail part way through. ReleaseCloudLock does
        // nothing unless the lock flag is set, and EndSUA does nothing on a null SUA, so partial
        // acquisition is unwound safely.
        if (releaseSUA)
        {
          Instance.ReleaseCloudLock();
          Instance.EndSUA();
        }
      }
    }

    /// <summary>
    /// $SUMMARY: Acquires cloud lock (RDA lock) if company is in collaboration
    /// </summary>
    /// <returns>True if lock acquired successfully; otherwise, false.</returns>
    private bool AcquireCloudLock()
    {
      bool success = true;

      if (Sage.Collaboration.CollaborationUtil.Instance.IsCompanyInCollaboration())
      {
        try
        {
          // The flag records whether this instance now owns the lock. ReleaseCloudLock releases
          // nothing unless the flag is set.
          m_RdaLockAcquired = Sage.Collaboration.CollaborationUtil.Instance.RequestLock(1, Sage.Collaboration.Common.CollaborationLockLayer.OuterLayerLock, false);
          success = m_RdaLockAcquired;
        }
        catch (Exception e)
        {
          ZenvatoLogFile.Instance.ErrorFormat(Sage.Zenvato.Common.Logging.LogCategoryType.AIDocCapture, "Error acquiring cloud lock: \n{0}", e.ToString());
          success = false;
        }
      }

      return success;
    }

    /// <summary>
    /// $SUMMARY: Releases cloud lock (RDA lock) if this product previously acquired it
    /// Uses the tracking flag to ensure we only release locks that were acquired by this class instance
    /// </summary>
    private void ReleaseCloudLock()
    {
      // Release the lock only if this product acquired it in this session.
      // The flag resets to false once the lock is released.
      if (m_RdaLockAcquired && Sage.Collaboration.CollaborationUtil.Instance.IsCompanyInCollaboration())
      {
        try
        {
          Sage.Collaboration.CollaborationUtil.Instance.ReleaseLock(1, Sage.Collaboration.Common.CollaborationLockLayer.OuterLayerLock);
          // The flag is cleared only after the release succeeds. If the release throws, the flag
          // stays set and a later call retries it.
          m_RdaLockAcquired = false;
        }
        catch (Exception e)
        {
          ZenvatoLogFile.Instance.ErrorFormat(Sage.Zenvato.Common.Logging.LogCategoryType.AIDocCapture, "Error releasing cloud lock: \n{0}", e.ToString());
        }
      }
    }

    #region External - Zenvato Calls

    /// <summary>
    /// $SUMMARY: Launches AI Document Capture UI based on window ID
    /// $PARAM id: Window ID
    /// </summary>
    /// <param name="id">The window ID for the UI to launch</param>
    public static void ShowAIDocCaptureUI(AIDocCaptureWindowID id)
    {
      // A company that has not been onboarded is always sent to setup. An onboarded company that
      // asks for setup is sent to the capture window instead.
      if (!AIDocCaptureModel.IsAIDocCaptureOnboarded())
      {
        id = AIDocCaptureWindowID.SetupWizard;
      }
      else if (id == AIDocCaptureWindowID.SetupWizard)
      {
        id = AIDocCaptureWindowID.AIDocCapture;
      }

      LaunchUI(id, true);

      // The onboarded state is checked again after the wizard, so the capture and sync windows
      // open only if setup actually completed.
      if (id == AIDocCaptureWindowID.SetupWizard && AIDocCaptureModel.IsAIDocCaptureOnboarded())
      {
        LaunchUI(AIDocCaptureWindowID.AIDocCapture, true);
        // Do not close other windows, this would prevent users to open the AID at the same time than Sync Vendors.
        LaunchUI(AIDocCaptureWindowID.SyncVendors, false);
      }
    }

    // $:MARKER:METHOD: AIDocCaptureController ErrorInvalidCompanyTypeMessage
    // $PURPOSE: Shows the invalid company type error Message.
    // $RETURNS: none
    // $PARAM Name: None
    // $NOTES: none
    public static void ShowErrorInvalidCompany()
    {
      ZenvatoMessageBox.Show(OwnerWindow, (long)DialogID.generic, ResourceManager.Instance.GetString("AIDocCapture.SampleCompany"), MessageBoxIcon.Warning);
    }

    // $:MARKER:METHOD: DownloadAndShowInvoiceDoc
    // $PURPOSE: Downloads the file and opens it for viewing.
    // $PARAM orchestrationId: The orchestration ID
    // $PARAM filename: The filename of the document
    // $NOTES: none
    public static void DownloadAndShowInvoiceDoc(Guid orchestrationId, string filename)
    {
      try
      {
        AIDocCallbacks.DownloadAndShowFile(orchestrationId, filename);
      }
      catch (Exception error)
      {
        ZenvatoMessageBox.Show(OwnerWindow, (long)DialogID.generic, ResourceManager.Instance.GetString("AIDocCapture.DownloadAndShowFile.Error"), MessageBoxIcon.Error);
        ZenvatoLogFile.Instance.ErrorFormat(LogCategoryType.AIDocCapture, "Error downloading and showing invoice document: \n{0}", error.ToString());
      }
    }

    // $:MARKER:METHOD: RegisterAIDCTransInReview
    // $PURPOSE: Registers the transaction in review.
    // $PARAM orchestrationId: The orchestration ID
    // $PARAM journalExType: The journal type
    // $NOTES: none
    public static void RegisterAIDCTransInReview(Guid orchestrationId, JournalExType journalExType)
    {
      try
      {
        ZenvatoProductFunctions.ZenvatoProductFunctions.RegisterAIDCTransInReview(orchestrationId, journalExType);
      }
      catch (Exception error)
      {
        ZenvatoLogFile.Instance.ErrorFormat(LogCategoryType.AIDocCapture, "Error registering transaction in review for orchestration Id: {0} \n{1}", orchestrationId, error.ToString());
      }
    }

    // $:MARKER:METHOD: UnregisterAIDCTransInReview
    // $PURPOSE: Unregisters the transaction in review.
    // $PARAM orchestrationId: The orchestration ID
    // $PARAM journalExType: The journal type
    // $NOTES: none
    public static void UnregisterAIDCTransInReview(Guid orchestrationId, JournalExType journalExType)
    {
      try
      {
        ZenvatoProductFunctions.ZenvatoProductFunctions.UnregisterAIDCTransInReview(orchestrationId, journalExType);
      }
      catch (Exception error)
      {
        ZenvatoLogFile.Instance.ErrorFormat(LogCategoryType.AIDocCapture, "Error unregistering transaction in review for orchestration Id: {0} \n{1}", orchestrationId, error.ToString());
      }
    }
    #endregion //External - Zenvato Calls

    /// <summary>
    /// $SUMMARY: Starts SUA (Single User Access) for AIDocCapture
    /// </summary>
    /// <param name="closeAllWindows">If true, attempts to close all windows before starting SUA.</param>
    /// <param name="showMessage">If true, shows a message when SUA fails to start.</param>
    /// <returns>SingleUserAccess instance if successful, null otherwise</returns>
    public static SingleUserAccess StartSUAExternal(bool closeAllWindows, bool showMessage)
    {
      SingleUserAccess susa = null;
      // When closeAllWindows is true and windows cannot all be closed, SUA is not attempted and
      // the result is null.
      if (!closeAllWindows || GeneralInterop.CloseAllWindows())
      {
        susa = new SingleUserAccess(SingleUserAccess.Area.PayablesUpdateDocuments);
        // A SingleUserAccess that fails to start is dropped, so a non-null result always means SUA
        // is active.
        if (!susa.Start())
        {
          susa = null;
        }
      }
      if (susa == null && showMessage)
      {
        ShowSUAMessage();
      }
      return susa;
    }

    /// <summary>
    /// $SUMMARY: Ends SUA
    /// </summary>
    /// <param name="sua">SUA instance to end</param>
    public static void EndSUAExternal(SingleUserAccess sua)
    {
      sua?.End();
    }

    /// <summary>
    /// Handles vendor sync from AIDocCapture for mainline product events (shows UI).
    /// This is the AIDocCapture-specific vendor sync method called by mainline products.
    /// </summary>
    /// <param name="vendorObj">Vendor object from mainline product.</param>
    /// <param name="action">VendorSyncAction: 0=Add/Modify, 1=Delete.</param>
    /// <param name="showError">For delete operations, true to show error if delete fails.</param>
    /// <returns>True if sync succeeded or was not eligible; false if sync failed.</returns>
    public static bool SyncVendorToAIDC(object vendorObj, int action, bool showError)
    {
      return ExecuteVendorSync(vendorObj, action, (vendor, act) =>
      {
        // The result is ignored here. The call only shows the no-internet message, and the
        // progress dialog still opens afterwards.
        Instance.HasInternetConnection();
        using (var progressDialog = 
          new AIDocCapture.UI.VendorSync.VendorSyncProgress(vendor, (VendorSyncAction)act, showError))
        {
          return progressDialog.ShowDialog() == DialogResult.OK;
        }
      });
    }

    /// <summary>
    /// Handles vendor sync from AIDocCapture for mainline product events (silent mode, no UI).
    /// Used when sync completes before mainline product windows open (during boot/second instance).
    /// </summary>
    /// <param name="vendorObj">Vendor object from mainline product.</param>
    /// <param name="action">VendorSyncAction: 0=Add/Modify, 1=Delete.</param>
    /// <returns>True if sync succeeded or was not eligible; false if sync failed.</returns>
    public static bool SyncVendorToAIDCSilent(object vendorObj, int action)
    {
      return ExecuteVendorSync(vendorObj, action, (vendor, act) =>
      {
        // Check network availability before attempting sync
        if (!Sage.DALRONO.RALNONO.Framework.Common.Win32.IsInternetConnected())
        {
          throw new InvalidOperationException(ResourceManager.Instance.GetString("AIDocCapture.VendorSync.NoInternetConnection"));
        }

        // Execute sync on worker thread and wait for the result
        Task.Run(() =>
        {
          switch ((VendorSyncAction)act)
          {
            case VendorSyncAction.UploadOrModify:
              AIDocCapture.VendorSync.VendorSyncHelper.UploadVendor(vendor);
              break;
            case VendorSyncAction.Delete:
              AIDocCapture.VendorSync.VendorSyncHelper.DeleteVendor(vendor);
              break;
            default:
              throw new InvalidOperationException(
                string.Format("Unsupported vendor sync action: {0}", act));
          }
        }).GetAwaiter().GetResult();
        return true; // Success
      });
    }

    /// <summary>
    /// $SUMMARY: Executes vendor sync operation with eligibility check and exception handling.
    /// $RETURNS: True if operation succeeded or was not eligible; false if operation failed.
    /// </summary>
    /// <param name="vendorObj">Vendor object from mainline product.</param>
    /// <param name="action">VendorSyncAction: 0=Add/Modify, 1=Delete.</param>
    /// <param name="syncOperation">The specific sync operation to execute (UI or silent).</param>
    private static bool ExecuteVendorSync(object vendorObj, int action, Func<Vendor, int, bool> syncOperation)
    {
      bool syncSucceeded = false;
      bool startedSuaHere = false;
      try
      {
        var vendor = vendorObj as Vendor;
        if (IsVendorEligibleForSync(vendor, action))
        {
          // A new SUA is started only when none exists for the area, for example when the capture
          // window already holds one. startedSuaHere ensures only an SUA taken here is ended. If
          // StartSUA fails, the sync still runs without one.
          startedSuaHere = !SingleUserAccess.ExistingLockForArea(SingleUserAccess.Area.PayablesUpdateDocuments) && Instance.StartSUA(false);
          // The syncOperation delegate may throw. The catch below then logs the error and leaves
          // the result false.
          syncSucceeded = syncOperation(vendor, action);
        }
        else
        {
          // An ineligible vendor returns true so that the caller does not treat a skipped sync as
          // a failure.
          syncSucceeded = true; // Not eligible = success (not a failure)
        }
      }
      catch (Exception e)
      {
        ZenvatoLogFile.Instance.ErrorFormat(LogCategoryType.AIDocCapture,
          "Error syncing vendor to AIDC: \n{0}", e);
      }
      finally
      {
        if (startedSuaHere)
        {
          Instance.EndSUA();
        }
      }
      return syncSucceeded;
    }

    /// <summary>
    /// $SUMMARY: Checks if a vendor is eligible for syncing with AIDC.
    /// $RETURNS: True if vendor is eligible for the specified action; otherwise, false.
    /// </summary>
    /// <param name="vendor">Vendor object to check.</param>
    /// <param name="action">VendorSyncAction: 0=Add/Modify, 1=Delete.</param>
    public static bool IsVendorEligibleForSync(Vendor vendor, int action)
    {
      bool isEligible = true;
      VendorSyncAction vendorSyncAction = (VendorSyncAction)action;
      // A vendor that is null or fails upload validation is never synced. The null check also
      // guards the vendor.Guid access further down.
      if (vendor == null || !VendorSyncValidation.ValidateForUpload(vendor))
      {
        isEligible = false;
      }
      // For Delete: Only sync if vendor exists in AIDC_VendorSync (meaning it was synced before)
      if (isEligible && vendorSyncAction == VendorSyncAction.Delete)
      {
        var vendorSync = Sage.Zenvato.AIDocCapture.VendorSync.VendorSyncHelper.GetAIDocVendorSync(vendor.Guid);
        // A delete is sent only when the last upload status is Synced. Otherwise the service has
        // no copy of the vendor to remove.
        if (vendorSync == null || (short)SyncedVendorStatusType.Synced != vendorSync.LastUploadStatus)
        {
          // Vendor was never synced to AIDC, skip deletion
          isEligible = false;
        }
      }
      return isEligible;
    }
  }
}
