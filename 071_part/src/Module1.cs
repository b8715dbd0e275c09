/*
 * Exposes managed business logic to native code as static entry points. Each one reads raw
 * null-terminated byte strings, handles and ints, converts them to managed strings or enums, calls
 * a service or singleton such as CompanyContext.Instance, EventDispatcher.Instance or
 * ZenvatoInstanceManager.Instance, and turns the result back into an int, a one-byte bool or
 * unmanaged text. Text goes back to native code in one of two ways: it is copied into a native
 * string object (COWStr or ATL CString) through a temporary HGlobal buffer that is freed at once,
 * or it is returned as an HGlobal buffer that the caller then owns. Many entry points catch every
 * exception and return a default value so that no exception crosses back into native code; some of
 * them also log the error or assert in debug.
 */
#define TRACE
#define DEBUG

using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using Sage.Zenvato.Banking.BusinessLogic;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.ApplicationLogic;
using Sage.Zenvato.BusinessLogic.CloudID;
using Sage.Zenvato.BusinessLogic.CloudService;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.BusinessLogic.CreditCard;
using Sage.Zenvato.BusinessLogic.EmailPreferences;
using Sage.Zenvato.CloudServices.PaymentCloud;
using Sage.Zenvato.Collaboration;
using Sage.Zenvato.Common;
using Sage.Zenvato.CompanyTiering.BusinessLogic;
using Sage.Zenvato.ConnectedBridge;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.UI;
using Sage.Zenvato.UI.Activation;
using Sage.Zenvato.UI.CloudOnboarding;
using Sage.Zenvato.UI.CreditCard;
using Sage.Zenvato.UI.Dashboard.Common;
using Sage.Zenvato.UI.Pendo;
using Sage.Zenvato.UI.SageDrive;
using Sage.Zenvato.UI.SageDrive.CompanyOpenWizard;
using Sage.Zenvato.UI.SageOverDrive;
using Sage.Zenvato.UI.Subscription;
using Sage.Zenvato.UI.WebEmail;
using Sage.DALRONO.RALNONO.Framework.Common;

internal partial class Module1
{
    /// <summary>
    /// Native import that uses the thiscall convention, so p0 is the CString object being assigned
    /// to and p1 is the null-terminated bytes copied into it. The library name comes from the
    /// NativeImage constant. ConstructCloudHostedBackupPathForCompany uses this to hand a managed
    /// path back to native code.
    /// </summary>
    [DllImport(NativeImage, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ATL.CString* AssignCString(ATL.CString* p0, sbyte* p1);

    /// <summary>
    /// Native code passes an opaque handle made from a GCHandle, and this method turns it back into
    /// its managed target. Only a PurchaseInvoice target is used. The shared transaction fields are
    /// copied into pNativeData first, then the material and service fields from the invoice's
    /// detail lines. Any other target type leaves pNativeData untouched. No exception reaches the
    /// native caller: each one is asserted in debug and logged with its stack trace.
    /// </summary>
    internal static unsafe void PopulateManagedPurchaseInvoice(void* hAIDocTransactionHandle, ManagedAIDocTransactionNative* pNativeData)
    {
        try
        {
            // The pointer must be the IntPtr form of a live, allocated GCHandle. If FromIntPtr
            // rejects it, the exception lands in the catch below.
            IntPtr ptr = new IntPtr(hAIDocTransactionHandle);
            GCHandle gCHandle = GCHandle.FromIntPtr(ptr);
            if (gCHandle.Target is PurchaseInvoice purchaseInvoice)
            {
                PopulateManagedAIDocTransactionNative(purchaseInvoice, pNativeData);
                PopulateManagedMaterialServiceFields(purchaseInvoice.PurchaseInvoiceDetails, pNativeData);
            }
        }
        catch (Exception ex)
        {
            // DEBUG is defined at the top of the file, so this assert is compiled in whatever the
            // build configuration. Here it fires before the error is logged.
            Debug.Assert(false, ex.Message);
            ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.LEGACYINTEROP, $"PopulateManagedPurchaseInvoice Error: {ex.Message}\nStack Trace: {ex.StackTrace}", new object[0]);
        }
    }

    /// <summary>
    /// Takes the same steps as PopulateManagedPurchaseInvoice for a VendorCreditMemo target: header
    /// fields first, then the memo's detail lines. A target of another type makes the as-cast yield
    /// null, and nothing is written.
    /// </summary>
    internal static unsafe void PopulateManagedVendorCreditMemo(void* hAIDocTransactionHandle, ManagedAIDocTransactionNative* pNativeData)
    {
        try
        {
            IntPtr ptr = new IntPtr(hAIDocTransactionHandle);
            GCHandle gCHandle = GCHandle.FromIntPtr(ptr);
            var target = (gCHandle.Target as VendorCreditMemo);
            if (target != null)
            {
                PopulateManagedAIDocTransactionNative(target, pNativeData);
                PopulateManagedMaterialServiceFields(target.VendorCreditMemoDetails, pNativeData);
            }
        }
        catch (Exception ex)
        {
            // The order here is the reverse of the purchase invoice path: the log entry is written
            // before the debug assert, so the message is recorded even while the assert dialog is
            // waiting.
            ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.LEGACYINTEROP, $"PopulateManagedVendorCreditMemo Error: {ex.Message}\nStack Trace: {ex.StackTrace}", new object[0]);
            Debug.Assert(false, ex.Message);
        }
    }

    /// <summary>
    /// Reads acctGUID as a null-terminated byte string and uses it as the account key. The managed
    /// bool becomes 1 or 0 for the native side; for example, an onboarded account gives 1 and any
    /// other account gives 0.
    /// </summary>
    internal static unsafe int BankFeedOnboarded(sbyte* acctGUID)
    {
        int result;
        if (!BankAcntIDMap.BankFeedOnboarded(new string(acctGUID)))
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result;
    }

    /// <summary>
    /// Uses the same 1 or 0 translation as BankFeedOnboarded, here for whether the bank account
    /// setup should be shown for the given account.
    /// </summary>
    internal static unsafe int ShowSetupBankAccount(sbyte* acctGUID)
    {
        int result;
        if (!BankingCloudManager.ShowSetupBankAccount(new string(acctGUID)))
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result;
    }

    /// <summary>
    /// Builds a new BankingCloudManager for each call. Its disconnect status enum goes back to
    /// native code as it is, so both sides must share that enum's numbering.
    /// </summary>
    internal static unsafe BankingCloudManager.BankingDisconnectStatus DisconnectBankAccount(sbyte* ZenvatoAccountGUID)
    {
        string account_guid = new string(ZenvatoAccountGUID);
        return new BankingCloudManager().DisconnectBankAccount(account_guid);
    }

    /// <summary>
    /// MarshalAs U1 sends the bool back as a single byte, to match a native one-byte bool. If the
    /// tiering service throws, the error is logged under COMPANYTIERING and the company is reported
    /// as not read-only.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsCompanyOpenReadOnlyInteropImp()
    {
        bool result = false;
        try
        {
            // Any exception raised while reading this property leaves result at its initial false.
            result = CompanyTieringService.Instance.IsCompanyOpenReadOnly;
        }
        catch (Exception ex)
        {
            object[] args = new object[0];
            ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.COMPANYTIERING, $"IsCompanyOpenReadOnlyInteropImp Unexpected Error:\n{ex.Message}", args);
            Debug.Assert(false, ex.Message);
        }
        return result;
    }

    /// <summary>
    /// Follows the same pattern as IsCompanyOpenReadOnlyInteropImp: on any exception it logs,
    /// asserts in debug and answers false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsOverCompanyLimitInteropImp()
    {
        bool result = false;
        try
        {
            result = CompanyTieringService.Instance.IsOverCompanyLimit;
        }
        catch (Exception ex)
        {
            object[] args = new object[0];
            ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.COMPANYTIERING, $"IsOverCompanyLimitInteropImp Unexpected Error:\n{ex.Message}", args);
            Debug.Assert(false, ex.Message);
        }
        return result;
    }

    /// <summary>
    /// Decrypts the native string with the shared Rijndael helper. The plain text is then written
    /// into the native string object through ManagedStringToUnmanaged.
    /// </summary>
    internal static unsafe void DecryptRijndaelSimple(sbyte* value, COWStr* decryptedString)
    {
        ManagedStringToUnmanaged(Sage.Zenvato.Common.Encryption.DecryptRijndaelSimple(new string(value)), decryptedString);
    }

    /// <summary>
    /// The encrypting counterpart of DecryptRijndaelSimple; it uses the same copy-out path into the
    /// native string object.
    /// </summary>
    internal static unsafe void EncryptRijndaelSimple(sbyte* value, COWStr* encryptedString)
    {
        ManagedStringToUnmanaged(Sage.Zenvato.Common.Encryption.EncryptRijndaelSimple(new string(value)), encryptedString);
    }

    /// <summary>
    /// Copies a managed string into a native COWStr. The text is converted to a temporary ANSI
    /// buffer on the HGlobal heap, its length is found by scanning for the terminating zero, and
    /// the start pointer and byte count go to AssignStdString. The buffer is freed before the
    /// method returns, so output must not keep ptr.
    /// </summary>
    internal static unsafe void ManagedStringToUnmanaged(string source, COWStr* output)
    {
        sbyte* ptr;
        sbyte* ptr2;
        int length;

        IntPtr intPtr = Marshal.StringToHGlobalAnsi(source);
        ptr = (ptr2 = (sbyte*)intPtr.ToPointer());
        // Counts bytes up to the terminator. For "abc", ptr2 stops three bytes past ptr and the
        // length is 3; an empty string skips the loop and gives 0.
        if (*ptr2 != 0)
        {
            do
            {
                ptr2++;
            }
            while (*ptr2 != 0);
        }
        // The length is measured in ANSI bytes, which is what AssignStdString receives, not the
        // managed character count.
        length = (int)(ptr2 - ptr);
        AssignStdString(output, ptr, (uint)length);
        // The buffer is freed only after AssignStdString returns. Freeing it earlier would leave
        // ptr pointing at released memory during the copy.
        Marshal.FreeHGlobal(intPtr);
    }

    /// <summary>
    /// Returns 0 on success and -1 if ApplicationSession.Initialize throws; the exception itself is
    /// dropped. appType is cast straight to APP_TYPE_ENUM, so native callers must use that enum's
    /// values.
    /// </summary>
    internal static int AppSession_Initialize(int appType)
    {
        try
        {
            ApplicationSession.Initialize((APP_TYPE_ENUM)appType);
        }
        catch (Exception)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// Uses the same 0 or -1 convention as AppSession_Initialize, here for the installation
    /// service, with the activation flag passed through.
    /// </summary>
    internal static int AppSession_InstallationService_Initialize([MarshalAs(UnmanagedType.U1)] bool isProductActivated)
    {
        try
        {
            ApplicationSession.InitializeInstallationService(isProductActivated);
        }
        catch (Exception)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// Converts the server name and connects the shared company context to that database server; no
    /// result is reported back.
    /// </summary>
    internal unsafe static void Init_DBServer(
      sbyte* dbnServer)
    {
        CompanyContext.ConnectToDBServer(new string(dbnServer));
    }

    /// <summary>
    /// The license session wrappers below come in two groups. The environment-wide (Env) calls are
    /// keyed by user name; the company (Co) calls are keyed by serial number and extension. Each
    /// one converts its native strings and forwards to LicenseSessionManager unchanged.
    /// </summary>
    internal static uint GetSessionCountEnv()
    {
        return LicenseSessionManager.GetSessionCountEnv();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsSessionAvailableEnv(sbyte* sUsername)
    {
        return LicenseSessionManager.IsSessionAvailableEnv(new string(sUsername));
    }

    /// <summary>
    /// Converts the user name and forwards nMaxSessions unchanged; the manager's bool goes back as
    /// one byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool AcquireSessionEnv(sbyte* sUsername, uint nMaxSessions)
    {
        return LicenseSessionManager.AcquireSessionEnv(new string(sUsername), nMaxSessions);
    }

    internal unsafe static void ReleaseSessionEnv(sbyte* sUsername)
    {
        LicenseSessionManager.ReleaseSessionEnv(new string(sUsername));
    }

    internal static void DeleteInvalidTimestampsSessionEnv()
    {
        LicenseSessionManager.DeleteInvalidTimestampsSessionEnv();
    }

    internal unsafe static uint GetSessionCountCo(
      sbyte* sSerialNumber)
    {
        return LicenseSessionManager.GetSessionCountCo(new string(sSerialNumber));
    }

    internal unsafe static uint GetNextAvailableExtension(
      sbyte* sSerialNumber,
      int nLastExtension)
    {
        // nLastExtension is reinterpreted as uint, so -1 arrives as 4294967295. The manager's
        // result is then cast to uint for native code.
        return (uint)LicenseSessionManager.GetNextAvailableExtension(new string(sSerialNumber), (uint)nLastExtension);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsSessionAvailableCo(
      sbyte* sSerialNumber,
      int nExtension)
    {
        return LicenseSessionManager.IsSessionAvailableCo(new string(sSerialNumber), nExtension);
    }

    /// <summary>
    /// Converts both the serial number and the company path; the extension and nMaxSessions are
    /// passed through unchanged.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool AcquireSessionCo(
      sbyte* sSerialNumber,
      int nExtension,
      sbyte* sCompanypath,
      uint nMaxSessions)
    {
        return LicenseSessionManager.AcquireSessionCo(new string(sSerialNumber), nExtension, new string(sCompanypath), nMaxSessions);
    }

    internal unsafe static void ReleaseSessionCo(sbyte* sSerialNumber, int nExtension)
    {
        LicenseSessionManager.ReleaseSessionCo(new string(sSerialNumber), nExtension);
    }

    internal static void ClearDefaultDatabase()
    {
        CompanyContext.ClearDefaultDatabase();
    }

    /// <summary>
    /// The activation, update and subscription wrappers from here on forward to static controllers
    /// with no state of their own. Where they return a bool, it crosses as one byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CheckActivation()
    {
        return ActivationController.CheckActivation();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasServerBeenUpgraded()
    {
        return WorkstationUpdateController.HasServerBeenUpgraded();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool InstallUpdateOnClose()
    {
        return WorkstationUpdateController.InstallUpdateOnClose;
    }

    internal static void LaunchUpdateInstaller()
    {
        WorkstationUpdateController.LaunchUpdateInstaller();
    }

    internal static void DeactivateWorkstation()
    {
        ActivationController.DeactivateWorkstation();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsEnforceLimitEnabled()
    {
        return ActivationController.IsEnforceLimitEnabled();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsLocalSystemActivated()
    {
        return ActivationController.IsLocalSystemActivated();
    }

    internal static int GetSoftwareSubscriptionDaysExpired()
    {
        return SubscriptionController.GetSoftwareSubscriptionDaysExpired();
    }

    /// <summary>
    /// Takes a day count, such as the one from GetSoftwareSubscriptionDaysExpired, and returns the
    /// controller's lock-out answer.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CheckSoftwareSubscriptionLockOut(int daysExpired)
    {
        return SubscriptionController.CheckSoftwareSubscriptionLockOut(daysExpired);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CheckTrialSubscriptionLockOut()
    {
        return SubscriptionController.CheckTrialSubscriptionLockOut();
    }

    internal static void ShowSageIDInstructionOneTimeMessage()
    {
        PPUController.ShowSageIDInstructionOneTimeMessage();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ActivationRequiresRestart()
    {
        return ActivationController.ActivationRequiresRestart;
    }

    internal static void ShowActivationOptions()
    {
        ActivationController.ShowActivationOptions();
    }

    internal static void ShowManualActivation()
    {
        ActivationController.ShowManualActivation();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ConvertTrial()
    {
        return TrialController.ConvertTrial();
    }

    internal static void ShowNonInternetConnectionMessage()
    {
        ActivationController.ShowNonInternetConnectionMessage();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsAnySessionAvailableEnv(uint nMaxSessions)
    {
        return LicenseSessionManager.IsAnySessionAvailableEnv(nMaxSessions);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsAnySessionAvailableCo(
      sbyte* sSerialNumber,
      uint nMaxSessions)
    {
        return LicenseSessionManager.IsAnySessionAvailableCo(new string(sSerialNumber), nMaxSessions);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CheckForSerialNumberChange()
    {
        return ActivationModel.CheckForSerialNumberChange();
    }

    /// <summary>
    /// Closes the company through the legacy event dispatcher, then releases the database files.
    /// Returns 1 only when the dispatcher exists, the close does not throw and the release reports
    /// true; in every other case it returns 0. prepareForRestore follows C truth rules: any
    /// non-zero value, such as 2, counts as true.
    /// </summary>
    internal static int EventDispatch_CloseCompany(int prepareForRestore)
    {
        int result = 0;
        try
        {
            Sage.Zenvato.BusinessLogic.Legacy.EventDispatcher instance = Sage.Zenvato.BusinessLogic.Legacy.EventDispatcher.Instance;
            if (instance != null)
            {
                instance.CloseCompany();
                // Here the first ReleaseDatabaseFiles argument carries prepareForRestore, where
                // the other callers pass true. The second and third arguments are the show-dialog
                // and show-cancel flags, so this path shows the dialog without a cancel option.
                result = ApplicationSession.ReleaseDatabaseFiles(prepareForRestore != 0, true, false) ? 1 : 0;
            }
        }
        catch (Exception)
        {
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Raises the drive-ready event if a dispatcher exists. The result is 0 on every path, and any
    /// exception from the event's handlers is swallowed.
    /// </summary>
    internal static int EventDispatch_SageDriveReady()
    {
        int result = 0;
        try
        {
            Sage.Zenvato.BusinessLogic.Legacy.EventDispatcher instance = Sage.Zenvato.BusinessLogic.Legacy.EventDispatcher.Instance;
            if (instance != null)
            {
                instance.RaiseSageDriveReady();
            }
        }
        catch (Exception)
        {
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Always passes true as the first flag and offers the cancel option; showDialog decides
    /// whether a dialog appears. The release result becomes 1 or 0.
    /// </summary>
    internal static int ReleaseDatabaseFiles([MarshalAs(UnmanagedType.U1)] bool showDialog)
    {
        return ApplicationSession.ReleaseDatabaseFiles(true, showDialog, true) ? 1 : 0;
    }

    /// <summary>
    /// Works like ReleaseDatabaseFiles, but the caller also chooses whether the cancel option is
    /// shown.
    /// </summary>
    internal static int ReleaseDatabaseFilesWCancel([MarshalAs(UnmanagedType.U1)] bool showDialog, [MarshalAs(UnmanagedType.U1)] bool showCancel)
    {
        return ApplicationSession.ReleaseDatabaseFiles(true, showDialog, showCancel) ? 1 : 0;
    }

    /// <summary>
    /// Points the company context at companyPath when one is given, releases the database files,
    /// then applies the new database security with the supplied passwords and report user. Returns
    /// 1 when EnableDatabaseSecurity reports success, else 0.
    /// </summary>
    internal unsafe static int GrantADOWriteAccess(sbyte* dbnServer, sbyte* dbn, sbyte* newPassword, sbyte* crystalUserId, sbyte* crystalPassword, sbyte* oldPassword, sbyte* companyPath)
    {
        // A null companyPath leaves the current data path in place, and so does a missing
        // CompanyContext instance.
        if (companyPath != null)
        {
            CompanyContext instance = CompanyContext.Instance;
            if (instance != null)
            {
                instance.SetCompanyDataPath(new string(companyPath));
            }
        }
        // The release result is not checked: security is enabled afterwards either way.
        ApplicationSession.ReleaseDatabaseFiles(true, true, true);
        return ApplicationSession.EnableDatabaseSecurity(new string(dbnServer), new string(dbn), new string(newPassword), new string(crystalUserId), new string(crystalPassword), new string(oldPassword)) ? 1 : 0;
    }

    /// <summary>
    /// Returns false when there is no company context or when the update throws. The exception goes
    /// only to Debug.Fail, which is compiled in because DEBUG is defined.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool UpdateCrystalDBUser(sbyte* dbnServer, sbyte* dbn, sbyte* currentPassword, sbyte* crystalUserId, sbyte* crystalPassword)
    {
        bool result = false;
        try
        {
            CompanyContext instance = CompanyContext.Instance;
            if (instance != null)
            {
                result = instance.UpdateCrystalDBUser(new string(dbnServer), new string(dbn), new string(currentPassword), new string(crystalUserId), new string(crystalPassword));
            }
        }
        catch (Exception ex)
        {
            Debug.Fail(ex.ToString());
        }
        return result;
    }

    /// <summary>
    /// Does nothing when no CompanyContext instance exists. The native caller then gets no sign
    /// that the connection details were not stored.
    /// </summary>
    internal unsafe static void SetupConnectionInfo(sbyte* dbnServer, sbyte* dbn, sbyte* dbUser, sbyte* password, sbyte* parameterSetName)
    {
        CompanyContext instance = CompanyContext.Instance;
        if (instance != null)
        {
            instance.SetupConnectionStringInfo(new string(dbnServer), new string(dbn), new string(dbUser), new string(password), new string(parameterSetName));
        }
    }

    /// <summary>
    /// Forwards both message parameters to the dispatcher if one exists. Every exception is
    /// swallowed, so none propagates back into the native caller.
    /// </summary>
    internal static void EventDispatch_AM_Notification(uint pWParam, int pLParam)
    {
        try
        {
            Sage.Zenvato.BusinessLogic.Legacy.EventDispatcher instance = Sage.Zenvato.BusinessLogic.Legacy.EventDispatcher.Instance;
            instance?.ReceiveAMNotification(pWParam, pLParam);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Uses the same null check and exception swallowing as EventDispatch_AM_Notification, here for
    /// a single change code.
    /// </summary>
    internal static void EventDispatch_ChangeNotification(uint messageCode)
    {
        try
        {
            Sage.Zenvato.BusinessLogic.Legacy.EventDispatcher instance = Sage.Zenvato.BusinessLogic.Legacy.EventDispatcher.Instance;
            instance?.ReceiveChangeNotification(messageCode);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Converts all five native strings first, then returns ApplicationSession's validation code to
    /// native code unchanged.
    /// </summary>
    internal unsafe static int ValidateDBN(sbyte* testGUID, sbyte* serverName, sbyte* dbName, sbyte* password, sbyte* keyTableName)
    {
        return ApplicationSession.ValidateDatabaseConnection(new string(testGUID), new string(serverName), new string(dbName), new string(password), new string(keyTableName));
    }

    /// <summary>
    /// Stores the flag on the shared PEPDataCollector instance, so it affects every later user of
    /// that instance.
    /// </summary>
    internal static void SetPEPCollectData([MarshalAs(UnmanagedType.U1)] bool bCollectData)
    {
        PEPDataCollector.Instance.CollectPEPData = bCollectData;
    }

    internal static void SetMainWindowHandle(int handle)
    {
        ApplicationSession.SetMainWindowHandle(handle);
    }

    internal static int GetNumberOfShortcuts()
    {
        return Shortcuts.GetNumberOfShortcuts();
    }

    internal static void OnApplicationIdle()
    {
        ApplicationSession.OnApplicationIdle();
    }

    /// <summary>
    /// Writes the text to the System.Diagnostics trace listeners without a trailing newline. TRACE
    /// is defined at the top of the file, so this call is compiled in.
    /// </summary>
    internal unsafe static void DotNetTraceLog(sbyte* msg)
    {
        Trace.Write(new string(msg));
    }

    /// <summary>
    /// Returns a fixed page number; nothing is looked up.
    /// </summary>
    internal static int GetLastPayrollWizardPage()
    {
        return 27;
    }

    /// <summary>
    /// benefitType and category are cast directly to the payroll enums, so native codes must use
    /// the same numbering as those enums.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool CheckForReservedPayrollFieldName(sbyte* name, int benefitType, int category)
    {
        return Sage.Zenvato.Payroll.BusinessLogic.PayrollField.CheckForReservedName(new string(name), (PayrollBenefitType)benefitType, (PayrollFieldCategory)category);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ValidPayrollFieldName(sbyte* name)
    {
        return Sage.Zenvato.Payroll.BusinessLogic.PayrollField.ValidPayrollFieldName(new string(name));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool CalcIsPEPInternalDomain(sbyte* url, [MarshalAs(UnmanagedType.U1)] bool useDefaultWhenError)
    {
        return PEPDataCollector.CalcIsPEPInternalDomain(new string(url), useDefaultWhenError);
    }

    /// <summary>
    /// Each of these wrappers reads one property of the shared ZenvatoInstanceManager, fetched
    /// through Instance on every call.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsPrimaryZenvatoInstance()
    {
        return ZenvatoInstanceManager.Instance.IsPrimaryZenvato;
    }

    internal static int GetCurrentZenvatoVersion()
    {
        return ZenvatoInstanceManager.Instance.CurrentVersion;
    }

    internal static int GetPrimaryZenvatoVersion()
    {
        return ZenvatoInstanceManager.Instance.PrimaryVersion;
    }

    internal static int ZenvatoInstanceCount()
    {
        return ZenvatoInstanceManager.Instance.ZenvatoInstanceCount;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsCurrentZenvatoInstanceActive()
    {
        return ZenvatoInstanceManager.Instance.IsCurrentInstanceActive;
    }

    /// <summary>
    /// The window handle travels as a uint, and the info text is converted before both go to the
    /// instance manager with the isSpecific flag.
    /// </summary>
    internal unsafe static void DisplayMultiLimitNotification(uint handle, [MarshalAs(UnmanagedType.U1)] bool isSpecific, sbyte* info)
    {
        string info2 = new string(info);
        ZenvatoInstanceManager.Instance.DisplayMultiLimitNotification(handle, isSpecific, info2);
    }

    /// <summary>
    /// Converts the company name and returns the instance manager's answer, with the handle and
    /// ignoreCurrentCompany passed through.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool QueryCompanyAlreadyOpen(uint handle, sbyte* name, [MarshalAs(UnmanagedType.U1)] bool ignoreCurrentCompany)
    {
        string target = new string(name);
        return ZenvatoInstanceManager.Instance.QueryCompanyAlreadyOpen(handle, target, ignoreCurrentCompany);
    }

    internal static void WaitForNonCancelableThreadTasks()
    {
        ApplicationSession.WaitForNonCancelableThreadTasks();
    }

    /// <summary>
    /// Returns a new ANSI copy on the HGlobal heap. It is not freed here, so the native caller
    /// takes ownership and must release it with the matching HGlobal free.
    /// </summary>
    internal unsafe static sbyte* GetCurrentSubscriptionLevelDescription()
    {
        IntPtr intPtr = Marshal.StringToHGlobalAnsi(SubscriptionController.GetCurrentSubscriptionLevelDescription());
        return (sbyte*)intPtr.ToPointer();
    }

    /// <summary>
    /// Has the same ownership as GetCurrentSubscriptionLevelDescription: the caller frees the
    /// returned buffer.
    /// </summary>
    internal unsafe static sbyte* GetCurrentSubscriptionAutoRenewalDateAsString()
    {
        IntPtr intPtr = Marshal.StringToHGlobalAnsi(SubscriptionController.GetCurrentSubscriptionAutoRenewalDateAsString());
        return (sbyte*)intPtr.ToPointer();
    }

    /// <summary>
    /// Converts transType to pick the default email text. The returned HGlobal buffer belongs to
    /// the caller.
    /// </summary>
    internal unsafe static sbyte* GetDefaultEmailMessage(sbyte* transType)
    {
        IntPtr intPtr = Marshal.StringToHGlobalAnsi(DefaultEmailMessages.GetDefaultEmailMessage(new string(transType)));
        return (sbyte*)intPtr.ToPointer();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool SubscriptionUpdates()
    {
        return ActivationController.ShowSubscriptionUpdates();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool StartOAuthAttempt()
    {
        return CloudIdAuthClient.Instance.StartOAuthAttempt();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool UnableToConnectDueToConnectivityIssues()
    {
        return CloudIdAuthClient.Instance.UnableToConnectDueToConnectivityIssues();
    }

    internal static void ShowSageIdRequiredMessage()
    {
        PPUController.ShowSageIdRequiredMessage();
    }

    /// <summary>
    /// Builds a fresh preferences object, sets the next receipt reference and saves it right away,
    /// with no result returned.
    /// </summary>
    internal unsafe static void SetNextReceiptReference(sbyte* referenceNum)
    {
        string text = new string(referenceNum);
        CashReceiptSystemPreferences cashReceiptSystemPreferences = new CashReceiptSystemPreferences();
        cashReceiptSystemPreferences.NextReceiptReference = text;
        cashReceiptSystemPreferences.Save();
    }

    /// <summary>
    /// Splits the allowance date into year, month and day through the three out pointers. All three
    /// must point to writable ints, because they are written without checks.
    /// </summary>
    internal unsafe static void GetPayrollOneTimeAllowanceDate(int checkYear, int checkMonth, int checkDay, int* allowanceYear, int* allowanceMonth, int* allowanceDay)
    {
        DateTime payrollOneTimeAllowance = PayrollService.GetPayrollOneTimeAllowance(checkYear, checkMonth, checkDay);
        *allowanceYear = payrollOneTimeAllowance.Year;
        *allowanceMonth = payrollOneTimeAllowance.Month;
        *allowanceDay = payrollOneTimeAllowance.Day;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AutoActivateCreditCards()
    {
        return TORDALORCreditCardController.AutoActivateCreditCards();
    }

    /// <summary>
    /// Checks the certificate relation between the two files. A failed check throws
    /// SecurityException to the caller; success returns normally. Both outcomes go to a performance
    /// logger whose label names both paths.
    /// </summary>
    internal unsafe static void ValidateFile(sbyte* currentFile, sbyte* fileToCompare)
    {
        string text = new string(currentFile);
        string fileToCompare2 = new string(fileToCompare);
        Sage.Zenvato.Common.Tools.PerformanceLogger performanceLogger = new Sage.Zenvato.Common.Tools.PerformanceLogger($"ValidateFile checking {text} and {fileToCompare2}");
        if (!Sage.Zenvato.Common.Tools.SignTools.VerifyCertificateIsForSageOwnedApplication(text, fileToCompare2))
        {
            performanceLogger.WriteString("ValidateFile FAILED.");
            throw new SecurityException();
        }
        performanceLogger.WriteString("ValidateFile Success.");
    }

    internal static void StartSageDriveIdleTimer()
    {
        CollaborationExpiry.Instance.Start();
    }

    internal static void StopSageDriveIdleTimer()
    {
        CollaborationExpiry.Instance.Stop();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsRebaseTimerRunningDuringClose()
    {
        return CollaborationRebaseTimer.Instance.IsRebaseTimerRunningDuringClose();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ChangeCompanyStatusToNonSageDrive()
    {
        return CollaborationBackOffice.ChangeCompanyStatusToNonSageDrive();
    }

    internal static void ChangeCompanyStatusToSageDrive(uint sageDriveStatus)
    {
        CollaborationBackOffice.ChangeCompanyStatusToSageDrive(sageDriveStatus);
    }

    /// <summary>
    /// InhibitRebase and UninhibitRebase act on the same CollaborationRebaseTimer instance that
    /// IsRebaseTimerRunningDuringClose queries.
    /// </summary>
    internal static void InhibitRebase()
    {
        CollaborationRebaseTimer.Instance.InhibitRebase();
    }

    internal static void UninhibitRebase()
    {
        CollaborationRebaseTimer.Instance.UninhibitRebase();
    }

    /// <summary>
    /// Reports expired exactly when SageDriveService has no current plan.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsSageDriveSubscriptionExpiredInterop()
    {
        return SageDriveService.HasCurrentPlan() ? false : true;
    }

    internal static int GetSageDriveSubscriptionNumberOfDaysExpired()
    {
        return SageDriveService.GetNumberOfDaysExpired();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CheckSageDriveSubscriptionLockOut(int daysExpired)
    {
        // Takes a day count, such as the one from GetSageDriveSubscriptionNumberOfDaysExpired, and
        // returns the controller's lock-out answer.
        return SageDriveSubscriptionController.CheckSageDriveSubscriptionLockOut(daysExpired);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsSelectedAccountMAPI()
    {
        return WebEmailController.Instance.IsSelectedAccountMapi();
    }

    internal static void ResetWebMailInstance()
    {
        WebEmailController instance = WebEmailController.Instance;
        WebEmailController.ResetInstance();
    }

    internal static void ValidatePCTokenInterop()
    {
        PaymentCloudManager.ValidateToken();
    }

    /// <summary>
    /// Converts the invoice number and payment method, then passes them with the customer or vendor
    /// record number to the payment cloud tracker.
    /// </summary>
    internal unsafe static void TrackManualReceiptInterop(sbyte* invoiceNumber, sbyte* paymentMethod, int custVendRecordNumber)
    {
        string invoiceNumber2 = new string(invoiceNumber);
        string paymentMethod2 = new string(paymentMethod);
        PaymentCloudManager.TrackManualReceipt(invoiceNumber2, paymentMethod2, custVendRecordNumber);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsOverdriveInstalled()
    {
        // Each of these reads one member of OverDriveController.Instance. Unlike
        // HasOverDriveSignin, none of them catches an exception raised while getting that
        // instance.
        return OverDriveController.Instance.IsOverdriveInstalled;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsOnServer()
    {
        return OverDriveController.Instance.IsOnServer;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsOverdriveSyncEnabled()
    {
        return OverDriveController.Instance.IsSyncEnabled;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsOverdriveTokenExpired()
    {
        return OverDriveController.Instance.HasTokenExpired;
    }

    internal static void SetIsSyncedEnabledFromConfig()
    {
        OverDriveController.Instance.SetIsSyncedEnabledFromConfig();
    }

    /// <summary>
    /// The view enums are returned as their int values, so native code must share their numbering.
    /// </summary>
    internal static int CurrentCloudInvoicingViewInterop()
    {
        return (int)PaymentModel.CurrentCloudInvoicingView;
    }

    internal static int CurrentDetailCloudInvoicingViewInterop()
    {
        return (int)PaymentModel.CurrentDetailCloudInvoicingView;
    }

    internal static void InitPaymentDownloadManagerInterop()
    {
        PaymentDownloadManager.Initialize();
    }

    internal static void StartSageDriveSingleUserTimeout()
    {
        CollaborationExpirySingleUser.Instance.StartSageDriveSingleUserTimeout();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsSageDriveCompanyPaused()
    {
        return Sage.Zenvato.BusinessLogic.Company.Instance.IsSageDrivePaused;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsSageDriveInUse()
    {
        return Sage.Zenvato.BusinessLogic.Company.Instance.IsSageDriveInUse;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsSageDriveSingleUserMode()
    {
        return Sage.Collaboration.CollaborationUtil.Instance.IsSingleUserMode();
    }

    /// <summary>
    /// Converts the module and feature names, such as the ones the functions further down return,
    /// and records the interaction.
    /// </summary>
    internal static unsafe void PendoTrack(sbyte* modulea, sbyte* feature)
    {
        Sage.Zenvato.BusinessLogic.Pendo.PendoTracking.Interact(new string(modulea), new string(feature));
    }

    /// <summary>
    /// With deferReopen set, returns the result of connecting without reopening. Otherwise it runs
    /// the normal connect for serviceType and returns -1 whatever the connect did.
    /// </summary>
    internal static int StartCloudConnect([MarshalAs(UnmanagedType.U1)] bool deferReopen, int serviceType)
    {
        int notConnectedResult = -1;
        if (deferReopen)
        {
            return CloudConnect.ConnectWithoutReopen();
        }
        CloudConnect.Connect(false, serviceType);
        return notConnectedResult;
    }

    internal static void CloudOnboardingInvoicePayments()
    {
        PaymentCloudManager.ShowSetupCloudServices();
    }

    /// <summary>
    /// True only when the configured payment provider is SagePaymentSolution; any other provider
    /// gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool InvoicePaymentActive()
    {
        return new PaymentModel().GetPaymentProvider() == PaymentProvider.SagePaymentSolution;
    }

    /// <summary>
    /// Returns the entry count of a newly built bank account map list. A count of 0 means no
    /// entries; native code can treat any non-zero count as active.
    /// </summary>
    internal static int BankFeedsActive()
    {
        return new BankAcntIDMapList().Count;
    }

    /// <summary>
    /// Converts the four native strings and sets up the company for conversion with the given
    /// status.
    /// </summary>
    internal unsafe static void InitializeCompanyInstanceForConversion(uint status, sbyte* datasetId, sbyte* key, sbyte* companyName, sbyte* companyPath)
    {
        string datasetId2 = new string(datasetId);
        string key2 = new string(key);
        string companyName2 = new string(companyName);
        string companyPath2 = new string(companyPath);
        Sage.Zenvato.BusinessLogic.Company.InitializeForConversion(status, datasetId2, key2, companyName2, companyPath2);
    }

    /// <summary>
    /// Returns false if reading the company state throws, and logs nothing.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsCloudOnboarded()
    {
        bool result = false;
        try
        {
            result = Sage.Zenvato.BusinessLogic.Company.Instance.IsCloudOnboarded;
        }
        catch (Exception)
        {
        }
        return result;
    }

    /// <summary>
    /// Passes null to the ownership check and returns false on any exception, without logging.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsCloudOwner()
    {
        bool result = false;
        try
        {
            result = CloudServiceModel.IsCloudOwner(null);
        }
        catch (Exception)
        {
        }
        return result;
    }

    /// <summary>
    /// Works the same way as IsCloudOwner for the admin check: null argument, and false on any
    /// exception.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsAdmin()
    {
        bool result = false;
        try
        {
            result = CloudServiceModel.IsAdmin(null);
        }
        catch (Exception)
        {
        }
        return result;
    }

    /// <summary>
    /// Unlike IsAdmin, this has no try block, so exceptions from the auth client reach the caller.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsLoggedInUserAdmin()
    {
        return CloudIdAuthClient.Instance.IsLoggedInUserAdmin();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool PromptAndRegisterCloudID()
    {
        return CloudConnect.PromptAndRegisterCloudID(null);
    }

    /// <summary>
    /// Returns the last login name as an HGlobal ANSI buffer that the caller owns.
    /// </summary>
    internal unsafe static sbyte* GetSignedInCloudId()
    {
        IntPtr intPtr = Marshal.StringToHGlobalAnsi(Sage.Collaboration.CollaborationUtil.Instance.LastUserLogin);
        return (sbyte*)intPtr.ToPointer();
    }

    internal static void UpdateCurrentOpenBusiness()
    {
        ConnectedBridgeService.Instance.UpdateCurrentOpenBusiness();
    }

    internal static int LoginAndSetupForSageDrive()
    {
        return (int)CloudConnect.LoginAndSetupForSageDrive();
    }

    /// <summary>
    /// Stops any existing tracking, initializes it again and then reattaches the UI event handlers,
    /// so a repeat call starts from a stopped state.
    /// </summary>
    internal static void InitializePendoTracking()
    {
        PendoUI.StopPendoTracking();
        Sage.Zenvato.BusinessLogic.Pendo.PendoTracking.InitializePendoTracking();
        PendoUI.InitializeEventHandlers();
    }

    internal static int SageDriveCompanyNoConnection([MarshalAs(UnmanagedType.U1)] bool hasInternet)
    {
        return (int)CompanyOpenWizard.ShowNoConnection(hasInternet);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsSageIDServiceUnavailable()
    {
        return CloudIdAuthClient.Instance.AuthModel.IsServiceUnavailable();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsSageCBServiceUnavailable()
    {
        return ConnectedBridgeService.Instance.IsServiceUnavailable;
    }

    /// <summary>
    /// On failure, logs under BUSINESS, asserts in debug and reports false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool UserOpenedReadOnly()
    {
        bool result = false;
        try
        {
            result = Sage.Zenvato.BusinessLogic.Company.UserOpenedReadOnly;
        }
        catch (Exception ex)
        {
            object[] args = new object[0];
            ZenvatoLogFile.Instance.ErrorFormat(LogFile.LogCategory.BUSINESS, $"UserOpenedReadOnly() Unexpected Error:\n{ex.Message}", args);
            Debug.Assert(false, ex.Message);
        }
        return result;
    }

    /// <summary>
    /// MType uses the Win32 MessageBox bit layout: the low four bits select the buttons and the
    /// next four select the icon. For 0x34, the buttons are 0x4 (YesNo) and the icon is 0x30
    /// (Exclamation). The owner HWND is wrapped so the dialog has the native window as its parent,
    /// and the dialog result comes back as a short.
    /// </summary>
    internal unsafe static short ShowZenvatoMessageBoxWithLink(HWND__* owner, sbyte* caption, sbyte* msgTextBeforeLink, sbyte* msgLinkText, sbyte* msgTextAfterLink, sbyte* msgLinkURL, uint MType)
    {
        return (short)ZenvatoMessageBoxWithLink.ShowDialog(new Sage.DALRONO.RALNONO.Framework.UI.NativeWindowWrapper((IntPtr)owner), new string(caption), new string(msgTextBeforeLink), new string(msgLinkText), new string(msgTextAfterLink), new string(msgLinkURL), (MessageBoxIcon)(MType & 0xF0), (MessageBoxButtons)(MType & 0xF), 0L, false);
    }

    /// <summary>
    /// Builds the path in managed code and copies it to a temporary ANSI buffer. AssignCString then
    /// assigns it into the native CString before the buffer is freed, so the CString must hold its
    /// own copy.
    /// </summary>
    internal unsafe static void ConstructCloudHostedBackupPathForCompany(sbyte* defaultCompanyPath, ATL.CString* constructedBackupPath)
    {
        IntPtr intPtr = Marshal.StringToHGlobalAnsi(ZenvatoPaths.ConstructCloudHostedBackupPathForCompany(new string(defaultCompanyPath)));
        sbyte* str = (sbyte*)intPtr.ToPointer();
        AssignCString(constructedBackupPath, str);
        Marshal.FreeHGlobal(intPtr);
    }

    /// <summary>
    /// Each of these functions returns one fixed Pendo module or feature name, converted to
    /// unmanaged text by PendoHelper. Native and managed code therefore share one spelling per
    /// name.
    /// </summary>
    internal static unsafe sbyte* MAIN_MODULE()
    {
        return PendoHelper.ConverterToUnmamgedString("Main");
    }

    internal static unsafe sbyte* SALES_INVOICE_MODULE()
    {
        return PendoHelper.ConverterToUnmamgedString("SalesInvoice");
    }

    internal static unsafe sbyte* QUOTE_MODULE()
    {
        return PendoHelper.ConverterToUnmamgedString("Quote");
    }

    internal static unsafe sbyte* REPORTS_AND_FORMS_MODULE()
    {
        return PendoHelper.ConverterToUnmamgedString("ReportsAndForms");
    }

    internal static unsafe sbyte* PURCHASE_INVOICE_MODULE()
    {
        return PendoHelper.ConverterToUnmamgedString("PurchaseInvoice");
    }

    internal static unsafe sbyte* CUSTOMER_CREDIT_MEMO_MODULE()
    {
        return PendoHelper.ConverterToUnmamgedString("CustomerCreditMemo");
    }

    internal static unsafe sbyte* RECEIPT_MODULE()
    {
        return PendoHelper.ConverterToUnmamgedString("Receipt");
    }

    internal static unsafe sbyte* PAYMENT_MODULE()
    {
        return PendoHelper.ConverterToUnmamgedString("Payment");
    }

    internal static unsafe sbyte* ACCOUNT_RECONCILATION_MODULE()
    {
        return PendoHelper.ConverterToUnmamgedString("AccountReconcilation");
    }

    internal static unsafe sbyte* BACKUP_COMPANY_WIZARD_MODULE()
    {
        return PendoHelper.ConverterToUnmamgedString("BackupCompanyWizard");
    }

    internal static unsafe sbyte* OFFICE_365_MODULE()
    {
        return PendoHelper.ConverterToUnmamgedString("Office365");
    }

    internal static unsafe sbyte* APP_READY_MODULE()
    {
        return PendoHelper.ConverterToUnmamgedString("AppReady");
    }

    internal static unsafe sbyte* COMPANY_OPEN_MODULE()
    {
        return PendoHelper.ConverterToUnmamgedString("CompanyOpen");
    }

    internal static unsafe sbyte* COMPANY_CLOSE_MODULE()
    {
        return PendoHelper.ConverterToUnmamgedString("CompanyClose");
    }

    internal static unsafe sbyte* REPORT_FIANACIAL_STATEMENTS_MODULE()
    {
        return PendoHelper.ConverterToUnmamgedString("ReportFinancialStatements");
    }

    internal static unsafe sbyte* REPORT_ACCOUNTS_PAYABLE_MODULE()
    {
        return PendoHelper.ConverterToUnmamgedString("ReportAccountsPayable");
    }

    internal static unsafe sbyte* REPORT_ACCOUNTS_RECEIVABLE_MODULE()
    {
        return PendoHelper.ConverterToUnmamgedString("ReportAccountsReceivable");
    }

    internal static unsafe sbyte* SAGE_DRIVE_COMPANY_OPEN_MODULE()
    {
        return PendoHelper.ConverterToUnmamgedString("SageDriveCompanyOpen");
    }

    internal static unsafe sbyte* NON_SAGE_DRIVE_COMPANY_OPEN_MODULE()
    {
        return PendoHelper.ConverterToUnmamgedString("NonSageDriveCompanyOpen");
    }

    internal static unsafe sbyte* OFFICE365_COMPANY_OPEN_MODULE()
    {
        return PendoHelper.ConverterToUnmamgedString("Office365CompanyOpen");
    }

    internal static unsafe sbyte* INVOICE_PAYMENTS_COMPANY_OPEN_MODULE()
    {
        return PendoHelper.ConverterToUnmamgedString("InvoicePaymentsCompanyOpen");
    }

    internal static unsafe sbyte* SAGE_BANK_FEEDS_COMPANY_OPEN_MODULE()
    {
        return PendoHelper.ConverterToUnmamgedString("SageBankFeedsCompanyOpen");
    }

    internal static unsafe sbyte* CONSOLIDATED_COMPANY_OPEN_MODULE()
    {
        return PendoHelper.ConverterToUnmamgedString("ConsolidatedCompanyOpen");
    }

    internal static unsafe sbyte* MAIN_STARTUP_FEATURE()
    {
        return PendoHelper.ConverterToUnmamgedString("Startup");
    }

    internal static unsafe sbyte* MAIN_OPEN_COMPANY_FEATURE()
    {
        return PendoHelper.ConverterToUnmamgedString("OpenCompany");
    }

    /// <summary>
    /// Returns the same text as MAIN_OPEN_COMPANY_FEATURE.
    /// </summary>
    internal static unsafe sbyte* OPEN_COMPANY_FEATURE()
    {
        return PendoHelper.ConverterToUnmamgedString("OpenCompany");
    }

    internal static unsafe sbyte* MAIN_CLOSE_COMPANY_FEATURE()
    {
        return PendoHelper.ConverterToUnmamgedString("CloseCompany");
    }

    internal static unsafe sbyte* PRINT_FEATURE()
    {
        return PendoHelper.ConverterToUnmamgedString("Print");
    }

    internal static unsafe sbyte* EMAIL_FEATURE()
    {
        return PendoHelper.ConverterToUnmamgedString("Email");
    }

    internal static unsafe sbyte* FINANCIAL_STATEMENTS_TAB_FEATURE()
    {
        return PendoHelper.ConverterToUnmamgedString("FinancialStatementsTab");
    }

    internal static unsafe sbyte* ACCOUNTS_RECEIVABLE_TAB_FEATURE()
    {
        return PendoHelper.ConverterToUnmamgedString("AccountsReceivableTab");
    }

    internal static unsafe sbyte* ACCOUNTS_PAYABLE_TAB_FEATURE()
    {
        return PendoHelper.ConverterToUnmamgedString("AccountsPayableTab");
    }

    internal static unsafe sbyte* EMAIL_SETUP_OPEN_MODULE()
    {
        return PendoHelper.ConverterToUnmamgedString("EmailSetupOpen");
    }

    internal static unsafe sbyte* PURCHASE_INVOICE_COPY_FEATURE()
    {
        return PendoHelper.ConverterToUnmamgedString("PurchaseInvoiceCopy");
    }

    internal static unsafe sbyte* MEMORIZED_PURCHASE_INVOICE_MODULE()
    {
        return PendoHelper.ConverterToUnmamgedString("MemorizedPurchaseInvoice");
    }

    internal static unsafe sbyte* CLOUD_ID_ONBOARDING_INVITATION_MODULE()
    {
        return PendoHelper.ConverterToUnmamgedString("CloudIDOnboardingInvitation");
    }

    internal static unsafe sbyte* CLOUD_ONBOARDING_COMPANY_OPEN_MODULE()
    {
        return PendoHelper.ConverterToUnmamgedString("CloudOnboardingCompanyOpenModule");
    }

    internal static void DisableAllOfficeSchedules()
    {
        OverDriveInterface.DisableAllSchedules();
    }

    /// <summary>
    /// Clears bCancel before anything else. If getting the controller throws
    /// OperationCanceledException, bCancel is set and false is returned; any other exception
    /// returns false with bCancel still false. Otherwise the answer comes from HasToken, which sits
    /// outside the try, so its exceptions reach the caller.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool HasOverDriveSignin(bool* bCancel)
    {
        *bCancel = false;
        OverDriveController overDriveController = null;
        try
        {
            overDriveController = OverDriveController.Instance;
        }
        catch (OperationCanceledException)
        {
            *bCancel = true;
            return false;
        }
        catch (Exception)
        {
            return false;
        }
        return overDriveController.HasToken();
    }

    internal static void DestroyOverDriveConfigurationInstance()
    {
        OverDriveInterface.DestroyInstance();
    }

    internal static void PromptUserIfCloudBackupTokenExpired()
    {
        OverDriveInterface.PromptForLoginIfTokenExpired();
    }

    /// <summary>
    /// The server check, which may show an error message, runs only when the installation check
    /// passes. Otherwise false comes back without that check running.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool OverDriveCheckForCloudBackupPreconditions()
    {
        if (OverDriveController.VerifyInstallation())
        {
            return OverDriveController.VerifyOnServerShowErrorMessage();
        }
        return false;
    }

    internal static void ResetO365Workbooks([MarshalAs(UnmanagedType.U1)] bool showSuccessMessage)
    {
        OverDriveInterface.OnDemandOffice365SyncReset(showSuccessMessage);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool PromptO365IfVersionChanged()
    {
        return OverDriveController.Instance.PromptIfVersionChanged();
    }

    /// <summary>
    /// Maps between the two enums by numeric value, accepting 0 through 4. A value outside that
    /// range, say 7, asserts in debug and returns the default, which is the value 0. Both enums
    /// must keep matching numbering.
    /// </summary>
    internal static GenericTaxFieldInteropData.TaxLiabilityReportSection ConvertTaxLiabilityReportSection(Sage.Zenvato.DataTypes.TaxLiabilityReportSection rhs)
    {
        int value = (int)rhs;
        if (value < 0 || value > 4)
        {
            Debug.Assert(false, "Invalid TaxLiabilityReportSection");
            return default(GenericTaxFieldInteropData.TaxLiabilityReportSection);
        }
        return (GenericTaxFieldInteropData.TaxLiabilityReportSection)value;
    }

    /// <summary>
    /// Applies the same numeric mapping for 0 through 2. For example, 3 asserts and yields the
    /// zero-valued default.
    /// </summary>
    internal static GenericTaxFieldInteropData.GovernmentType ConvertGovernmentType(Sage.Zenvato.DataTypes.GovernmentType rhs)
    {
        int value = (int)rhs;
        if (value < 0 || value > 2)
        {
            Debug.Assert(false, "Invalid GovernmentType");
            return default(GenericTaxFieldInteropData.GovernmentType);
        }
        return (GenericTaxFieldInteropData.GovernmentType)value;
    }

    /// <summary>
    /// Works like ConvertGovernmentType, with the accepted range 0 to 2 and the zero-valued default
    /// for anything outside it.
    /// </summary>
    internal static GenericTaxFieldInteropData.PRStatusTracking ConvertPRStatusTracking(Sage.Zenvato.DataTypes.PRStatusTracking rhs)
    {
        int value = (int)rhs;
        if (value < 0 || value > 2)
        {
            Debug.Assert(false, "Invalid PRStatusTracking");
            return default(GenericTaxFieldInteropData.PRStatusTracking);
        }
        return (GenericTaxFieldInteropData.PRStatusTracking)value;
    }
}
