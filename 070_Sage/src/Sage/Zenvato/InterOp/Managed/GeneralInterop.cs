using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Sage.Zenvato.InterOp.Managed
{
   /// <summary>
   /// Interop wrapper for Silk functions mainly in ATLMFCWrapper.
   /// They are all currently static.
   /// </summary>
   public class GeneralInterop : IDisposable
   {
      #region Interfaces

      #region Constructors, Destructors and Duplicators

      /// <summary>
      /// Private constructor
      /// </summary>
      private GeneralInterop()
      {
      }

      #endregion
      #endregion

      private const int WM_ACTIVATE = 0x0006;
      private const int WM_COMMAND = 0x0111;
      private const int WM_MENUSELECT = 0x011F;

      #region Functions and Procedures
      /// <summary>
      /// calls CompanyOpenAuto function in ATLMFCWrapper
      /// </summary>
      /// <param name="pWnd">Handle to a window that determines what window to be parent to the dialog box</param>
      /// <param name="OpenDir">in String with a fully qualified path to the directory to open</param>
      /// <param name="pPlaceChildHere">Pointer to place child here struct if all children are documents</param>
      /// <param name="bSuppressAskForFlavor">Set True to suppress Ask For Flavor</param>
      /// <param name="bAddToMRU">Set True to add to Most Recently Used</param>
      /// <returns>True for Success and False for Failure</returns>
      [return: MarshalAs(UnmanagedType.I1)]
      public static unsafe bool CompanyOpenAuto([In] IntPtr pWnd, [In] String OpenDir, IntPtr pPlaceChildHere, [In] Boolean bSuppressAskForFlavor, [MarshalAs(UnmanagedType.I1), In] Boolean bAddToMRU, [In] Boolean bOpenSilently)
      {
         // The path is copied to an ANSI buffer in unmanaged memory because the native side takes
         // a char pointer. Characters that the current code page cannot represent are lost in that
         // conversion. The buffer is freed only after the native call returns.
         IntPtr ptr = Marshal.StringToHGlobalAnsi(OpenDir);
         // Both pWnd and pPlaceChildHere are passed through as raw window pointers. IntPtr.Zero
         // becomes a null pointer.
         Boolean ret = Module1.CallCompanyOpenAuto((HWND__*)pWnd.ToPointer(), (sbyte*)ptr.ToPointer(), (HWND__*)pPlaceChildHere.ToPointer(), bSuppressAskForFlavor, bAddToMRU, bOpenSilently);
         Marshal.FreeHGlobal(ptr);
         return ret;
      }

      /// <summary>
      /// calls CompanyOpenAuto function in ATLMFCWrapper
      /// </summary>
      /// <param name="pWnd">Handle to a window that determines what window to be parent to the dialog box</param>
      /// <param name="OpenDir">in String with a fully qualified path to the directory to open</param>
      /// <param name="pPlaceChildHere">Pointer to place child here struct if all children are documents</param>
      /// <param name="bSuppressAskForFlavor">Set True to suppress Ask For Flavor</param>
      /// <param name="bAddToMRU">Set True to add to Most Recently Used</param>
      /// <returns>True for Success and False for Failure</returns>
      [return: MarshalAs(UnmanagedType.I1)]
      public static Boolean CompanyOpenAuto([In] IntPtr pWnd, [In] String OpenDir, IntPtr pPlaceChildHere, [In] Boolean bSuppressAskForFlavor, [MarshalAs(UnmanagedType.I1), In] Boolean bAddToMRU)
      {
         // This overload opens without the silent flag. The overloads below fill in defaults in
         // this order: suppress the flavor prompt = true, add to the most recently used list =
         // true, open silently = false.
         return CompanyOpenAuto(pWnd, OpenDir, pPlaceChildHere, bSuppressAskForFlavor, bAddToMRU, false);
      }

      /// <summary>
      /// calls CompanyOpenAuto function in ATLMFCWrapper
      /// </summary>
      /// <param name="pWnd">Handle to a window that determines what window to be parent to the dialog box</param>
      /// <param name="OpenDir">in String with a fully qualified path to the directory to open</param>
      /// <param name="pPlaceChildHere">Pointer to place child here struct if all children are documents</param>
      /// <param name="bSuppressAskForFlavor">Set True to suppress Ask For Flavor</param>
      /// <returns>True for Success and False for Failure</returns>
      [return: MarshalAs(UnmanagedType.I1)]
      public static Boolean CompanyOpenAuto([In] IntPtr pWnd, [In] String OpenDir, IntPtr pPlaceChildHere, [In] Boolean bSuppressAskForFlavor)
      {
         // Whenever the caller omits add-to-MRU, it defaults to true.
         return CompanyOpenAuto(pWnd, OpenDir, pPlaceChildHere, bSuppressAskForFlavor, true, false);
      }

      /// <summary>
      /// calls CompanyOpenAuto function in ATLMFCWrapper
      /// </summary>
      /// <param name="pWnd">Handle to a window that determines what window to be parent to the dialog box</param>
      /// <param name="OpenDir">in String with a fully qualified path to the directory to open</param>
      /// <param name="pPlaceChildHere">Pointer to place child here struct if all children are documents</param>
      /// <returns>True for Success and False for Failure</returns>
      [return: MarshalAs(UnmanagedType.I1)]
      public static Boolean CompanyOpenAuto([In] IntPtr pWnd, [In] String OpenDir, IntPtr pPlaceChildHere)
      {
         // By default the flavor prompt is suppressed.
         return CompanyOpenAuto(pWnd, OpenDir, pPlaceChildHere, true, true, false);
      }

      /// <summary>
      /// calls CompanyOpenAuto function in ATLMFCWrapper
      /// </summary>
      /// <param name="pWnd">Handle to a window that determines what window to be parent to the dialog box</param>
      /// <param name="OpenDir">in String with a fully qualified path to the directory to open</param>
      /// <returns>True for Success and False for Failure</returns>
      [return: MarshalAs(UnmanagedType.I1)]
      public static Boolean CompanyOpenAuto([In] IntPtr pWnd, [In] String OpenDir)
      {
         // With no place-child-here struct supplied, a null pointer is passed to the native open.
         IntPtr ptrPlaceChildHere = IntPtr.Zero;

         return CompanyOpenAuto(pWnd, OpenDir, ptrPlaceChildHere, true, true, false);
      }

      /// <summary>
      /// calls CompanyClose function in ATLMFCWrapper
      /// </summary>
      /// <param name="pWnd">Handle to a window that determines what window to be parent to the dialog box</param>
      /// <param name="AskFirst">Set True to ask user to confirm before closing</param>
      /// <param name="bCloseForRestore">Boolean to indicate if close is being called during a company restore</param>
      /// <param name="bFromOpenCompanyAs">Boolean to indicate if close is being called by open company as</param>
      /// <returns>True for Success and False for Failure</returns>
      [return: MarshalAs(UnmanagedType.I1)]
      public static unsafe bool CompanyClose(IntPtr pWnd, [In, MarshalAs(UnmanagedType.I1)] bool AskFirst, [In, MarshalAs(UnmanagedType.I1)] bool bCheckForUnsyncedPaychecks, [In, MarshalAs(UnmanagedType.I1)] bool bCloseAllHiddenViews, [In, MarshalAs(UnmanagedType.I1)] bool bCheckForPaymentsToTransmit, [In, MarshalAs(UnmanagedType.I1)] bool bCloseForRestore, [In, MarshalAs(UnmanagedType.I1)] bool bFromOpenCompanyAs)
      {
         // Do the work
         return Module1.CallCompanyClose((HWND__*)pWnd.ToPointer(), AskFirst ? 1 : 0, bCheckForUnsyncedPaychecks ? 1 : 0, bCloseAllHiddenViews ? 1 : 0, bCheckForPaymentsToTransmit ? 1 : 0, bCloseForRestore ? 1 : 0, bFromOpenCompanyAs ? 1 : 0);
      }

      /// <summary>
      /// calls CompanyClose function in ATLMFCWrapper
      /// </summary>
      /// <param name="pWnd">Handle to a window that determines what window to be parent to the dialog box</param>
      /// <param name="AskFirst">Set True to ask user to confirm before closing</param>
      /// <param name="bCloseForRestore">Boolean to indicate if close is being called during a company restore</param>
      /// <returns>True for Success and False for Failure</returns>
      [return: MarshalAs(UnmanagedType.I1)]
      public static unsafe bool CompanyClose(IntPtr pWnd, [In, MarshalAs(UnmanagedType.I1)] bool AskFirst, [In, MarshalAs(UnmanagedType.I1)] bool bCheckForUnsyncedPaychecks, [In, MarshalAs(UnmanagedType.I1)] bool bCloseAllHiddenViews, [In, MarshalAs(UnmanagedType.I1)] bool bCheckForPaymentsToTransmit, [In, MarshalAs(UnmanagedType.I1)] bool bCloseForRestore)
      {
         // Do the work
         return Module1.CallCompanyClose((HWND__*)(IntPtr)pWnd, AskFirst ? 1 : 0, bCheckForUnsyncedPaychecks ? 1 : 0, bCloseAllHiddenViews ? 1 : 0, bCheckForPaymentsToTransmit ? 1 : 0, bCloseForRestore ? 1 : 0, 0);
      }

      /// <summary>
      /// calls CompanyClose function in ATLMFCWrapper
      /// </summary>
      /// <param name="pWnd">Handle to a window that determines what window to be parent to the dialog box</param>
      /// <param name="AskFirst">Set True to ask user to confirm before closing</param>
      /// <returns>True for Success and False for Failure</returns>
      [return: MarshalAs(UnmanagedType.I1)]
      public static unsafe bool CompanyClose(IntPtr pWnd, [In, MarshalAs(UnmanagedType.I1)] bool AskFirst, [In, MarshalAs(UnmanagedType.I1)] bool bCheckForUnsyncedPaychecks, [In, MarshalAs(UnmanagedType.I1)] bool bCloseAllHiddenViews, [In, MarshalAs(UnmanagedType.I1)] bool bCheckForPaymentsToTransmit)
      {
         // Do the work
         return Module1.CallCompanyClose((HWND__*)(IntPtr)pWnd, AskFirst ? 1 : 0, bCheckForUnsyncedPaychecks ? 1 : 0, bCloseAllHiddenViews ? 1 : 0, bCheckForPaymentsToTransmit ? 1 : 0, 0, 0);
      }

      /// <summary>
      /// calls CompanyClose function in ATLMFCWrapper
      /// </summary>
      /// <param name="pWnd">Handle to a window that determines what window to be parent to the dialog box</param>
      /// <param name="AskFirst">Set True to ask user to confirm before closing</param>
      /// <returns>True for Success and False for Failure</returns>
      [return: MarshalAs(UnmanagedType.I1)]
      public static unsafe bool CompanyClose(IntPtr pWnd, [In, MarshalAs(UnmanagedType.I1)] bool AskFirst, [In, MarshalAs(UnmanagedType.I1)] bool bCheckForUnsyncedPaychecks, [In, MarshalAs(UnmanagedType.I1)] bool bCloseAllHiddenViews)
      {
         // Do the work
         return Module1.CallCompanyClose((HWND__*)(IntPtr)pWnd, AskFirst ? 1 : 0, bCheckForUnsyncedPaychecks ? 1 : 0, bCloseAllHiddenViews ? 1 : 0, 1, 0, 0);
      }

      /// <summary>
      /// calls CompanyClose function in ATLMFCWrapper
      /// </summary>
      /// <param name="pWnd">Handle to a window that determines what window to be parent to the dialog box</param>
      /// <param name="AskFirst">Set True to ask user to confirm before closing</param>
      /// <returns>True for Success and False for Failure</returns>
      [return: MarshalAs(UnmanagedType.I1)]
      public static unsafe bool CompanyClose(IntPtr pWnd, [In, MarshalAs(UnmanagedType.I1)] bool AskFirst, [In, MarshalAs(UnmanagedType.I1)] bool bCheckForUnsyncedPaychecks)
      {
         // Do the work
         return Module1.CallCompanyClose((HWND__*)(IntPtr)pWnd, AskFirst ? 1 : 0, bCheckForUnsyncedPaychecks ? 1 : 0, 0, 1, 0, 0);
      }

      /// <summary>
      /// calls CompanyClose function in ATLMFCWrapper using default checking for unsynced checks
      /// </summary>
      /// <param name="pWnd">Handle to a window that determines what window to be parent to the dialog box</param>
      /// <param name="AskFirst">Set True to ask user to confirm before closing</param>
      /// <returns>True for Success and False for Failure</returns>
      [return: MarshalAs(UnmanagedType.I1)]
      public static unsafe bool CompanyClose(IntPtr pWnd, [In, MarshalAs(UnmanagedType.I1)] bool AskFirst)
      {
         // Do the work
         return Module1.CallCompanyClose((HWND__*)(IntPtr)pWnd, AskFirst ? 1 : 0, 0, 0, 1, 0, 0);
      }


      /// <summary>
      /// calls IsCompanyRealtime in End User 
      /// </summary>
      /// <returns>True if is Realtime and False if not</returns>
      [return: MarshalAs(UnmanagedType.I1)]
      public static bool IsCurrentCompanyRealtime()
      {
         return (Module1.IsCompanyRealtime());
      }

      /// <summary>
      /// calls IsCompanyArchived in End User 
      /// </summary>
      /// <returns>true if the current Company is an archived company</returns>
      [return: MarshalAs(UnmanagedType.I1)]
      public static bool IsCurrentCompanyArchived()
      {
         return (Module1.IsArchivedCompany());
      }

      /// <summary>
      /// calls WindowMenuHandler in End User
      /// </summary>
      /// <param name="msg">Windows Message Object</param>
      /// <returns>True is Handled and False if not handled</returns>
      [return: MarshalAs(UnmanagedType.I1)]
      public static unsafe bool WindowMenuHandler(ref Message msg)
      {
         // Only activate, command and menu-select messages are forwarded to the native window-menu
         // handler. Any other message returns false at once, without a native call.
         if (msg.Msg == WM_MENUSELECT
         || msg.Msg == WM_COMMAND
         || msg.Msg == WM_ACTIVATE)
         {
            bool result;

            // Only a native return value of exactly 1 counts as handled. Zero and any other value
            // give false.
            result = (Module1.HandleWindowMenu((HWND__*)msg.HWnd.ToPointer(), (uint)msg.Msg, (uint)msg.WParam.ToInt64(), (int)msg.LParam.ToInt64()) == 1);
            return result;
         }
         else
         {
            return false;
         }
      }

      /// <summary>
      /// calls ChangePositionHandler in End User
      /// </summary>
      /// <param name="msg">Windows Message Object</param>
      /// <returns>True is Handled and False if not handled</returns>
      [return: MarshalAs(UnmanagedType.I1)]
      public static unsafe bool ChangePositionHandler(ref Message msg)
      {
         // This is a fixed value that the native result is compared with. It is not an output.
         bool forwardMessage = true;
         bool result;

         // The native result is compared with forwardMessage, which is always true. The method
         // therefore returns true only when bpb yields true.
         result = (Module1.CallHandleWindowMessage((HWND__*)msg.HWnd.ToPointer(), (uint)msg.Msg, (uint)msg.WParam.ToInt64(), (int)msg.LParam.ToInt64()) == forwardMessage);
         return result;
      }

      /// <summary>
      /// calls FindModalWindow in Silk
      /// </summary>
      /// <returns>IntPtr address of application modal window</returns>

      public static unsafe IntPtr FindModalWindow()
      {
         return (IntPtr)Module1.FindModalWindow();
      }

      /// <summary>
      /// calls FindModalWindowInProcess in Silk
      /// </summary>
      /// <returns>IntPtr address of application modal window in this process</returns>

      public static unsafe IntPtr FindModalWindowInProcess()
      {
         return (IntPtr)Module1.FindModalWindowInProcess();
      }

      /// <summary>
      /// Sends A string to Silk and it tries to step in to the debugger
      /// </summary>
      /// <param name="text"></param>
      public static unsafe void SendMessageToSilk(string text)
      {
         // The text is copied to ANSI and freed after the native call returns. The native side
         // must not keep the pointer.
         IntPtr ptr = Marshal.StringToHGlobalAnsi(text);
         Module1.SendStringToSilk((sbyte*)ptr.ToPointer());
         Marshal.FreeHGlobal(ptr);
      }

      /// <summary>
      /// Gets the QAP_GETITEMTEXTMessageValue.
      /// </summary>
      /// <returns></returns>
      public static UInt32 GetQAP_GETITEMTEXTMessageValue()
      {
         return Module1.GetQAP_GETITEMTEXTMMsgValue();
      }

      /// <summary>
      /// Calls ami yuni, the windows printer spooler driver options
      /// </summary>
      /// <param name="fileName">name of the file</param>
      /// <param name="options">coded options for the print driver:
      /// 1 - display save as file dialog    
      /// 2 - turn on append     
      /// 4 - Do not add extension to file
      /// 8 - Show success message box
      /// 256 - Batch Mode
      /// </param>
      public static unsafe void AmyuniDriverFileOptions(string fileName, int options)
      {
         // A null fileName is passed to the native side as a null pointer rather than as an empty
         // string.
         sbyte* ptrSbyte = null;
         if (fileName != null)
         {
            IntPtr ptrFileName = Marshal.StringToHGlobalAnsi(fileName);
            ptrSbyte = (sbyte*)ptrFileName.ToPointer();            
         }
         // options is a set of bit flags that can be ORed together. For example, 1 | 8 = 9 shows
         // the save-as dialog and also the success message box, and 256 adds batch mode.
         Module1.AmyuniDriverFileOptionsInterOp(ptrSbyte, options);
         // Memory is freed only when it was allocated above, so a null fileName frees nothing.
         if (ptrSbyte != null)
         {
            Marshal.FreeHGlobal(new IntPtr(ptrSbyte));
         }        
      }

      /// <summary>
      ///  Launches the Marketing page for that product using the url passed
      /// </summary>
      /// <param name="url"></param>
      public static unsafe void LaunchMarketingPage(string url)
      {
         // The ANSI copy lives only for the duration of LaunchServicePage.
         IntPtr ptrUrl = Marshal.StringToHGlobalAnsi(url);         
         Module1.LaunchServicePage((sbyte*)ptrUrl.ToPointer());
         Marshal.FreeHGlobal(new IntPtr(ptrUrl.ToPointer()));
      }

      /// <summary>
      /// Purge all transactions during OCI for a given account number
      /// </summary>
      /// <param name="zenvatoAccountNumber"></param>
      public static void PurgeRecordsForGLAccount(int zenvatoAccountNumber)
      {
         Module1.PurgeAllRecordsForGLAccount(zenvatoAccountNumber);
      }

      /// <summary>
      /// Generates a postall by json files but does not call the file.   This is used in ocp
      /// </summary>
      /// <param name="launchingWindow"></param>
      /// <param name="postFlag"></param>
      /// <returns></returns>

      [return: MarshalAs(UnmanagedType.I1)]
      public static unsafe bool PostAllJournals(IntPtr launchingWindow, [MarshalAs(UnmanagedType.I1), In] Boolean postFlag)
      {
         return Module1.CallPostAllJournals((HWND__*)launchingWindow.ToPointer(), postFlag);
      }

      /// <summary>
      /// Saves a string to the ErrorLog.txt
      /// </summary>
      /// <param name="Message"></param>
      public static unsafe void WriteErrorLogTxt(int messageNumber, String message)
      {
         // The message is converted to ANSI for SaveTheMessage and released right after it.
         // messageNumber is passed through unchanged.
         IntPtr ptrMessage = Marshal.StringToHGlobalAnsi(message);

         // The same buffer is turned back into an IntPtr below, so the free matches the
         // StringToHGlobalAnsi allocation.
         sbyte* sMessage = (sbyte*)(void*)ptrMessage;
         Module1.SaveTheMessage(messageNumber, sMessage);
         IntPtr ptr = new IntPtr(sMessage);
         Marshal.FreeHGlobal(ptr);
      }

      /// <summary>
      /// Gets a string from the Document Entitlement listed in CInterOpUtil::GetContactInfoString
      /// </summary>
      /// <param name="key"></param>
      /// <returns></returns>
      public static unsafe String GetContactInfoString(ContactInfoKey key)
      {
         // The native object is made with a 4-byte allocation and must be released with the
         // matching 4-byte delete further down. Passing any other size to either call would break
         // that pairing.
         ATL.fg* cString;
         ATL.fg* c = (ATL.fg*)Module1.@new(4u);

        // If the allocation returned null, cString stays null and is still passed to the calls
        // below.
        if (c != null)
        {
           cString = Module1.ConstructString(c);
        }
        else
        {
           cString = null;
        }

        // This call runs before the native lookup fills the value. The 20 is passed through as
        // given.
        Module1.GetBuffer((ATL.ga*)cString, 20);

         Module1.GetContactInfoString(key, cString);

         // The result is copied into a managed string before the native object is released,
         // because the buffer it reads from is gone once bok and delete have run.
         string result = new string(Module1.GetSimpleString((ATL.ga*)cString));
         if (cString != null)
         {
            // Cleanup is done only for a non-null object: bok runs first and the 4-byte delete
            // runs second.
            Module1.DestroyString(cString);
            Module1.delete(cString, 4u);
         }
         return result;
      }

      /// <summary>
      /// Calls ShowAllWindows in End User
      /// </summary>
      /// <param name="showAll"></param>
      public static void ShowAllWindows([MarshalAs(UnmanagedType.I1), In] Boolean showAll)
      {
         // The boolean is sent to the native side as 1 or 0.
         Module1.ShowAllWindows(showAll ? 1 : 0);
      }

      /// <summary>
      /// Checks for Oversell in POS
      /// </summary>
      /// <param name="hDlg">dialog box</param>
      /// <param name="pJrnl"> journal entries</param>
      /// <param name="invoiceCount"> number of invoices</param>
      /// <param name="day"> day of batch</param> 
      /// <param name="month"> month</param>
      /// <param name="year"> year</param>
      /// <returns></returns>
      [return: MarshalAs(UnmanagedType.I1)]
      public static unsafe bool CheckForOversell(IntPtr hDlg, IntPtr pJrnl, Int32 invoiceCount, Int32 day, Int32 month, Int32 year)
      {
         return Module1.CallCheckForOversell((HWND__*)(hDlg).ToPointer(), (pJrnl).ToPointer(), invoiceCount, day, month, year);
      }

      /// <summary>
      /// Calls CashFlowPostFirst
      /// </summary>
      /// <param name="launchingWindow">hWnd of the calling window</param>
      /// <returns></returns>

      [return: MarshalAs(UnmanagedType.I1)]
      public static unsafe bool CashFlowPostFirst(IntPtr launchingWindow)
      {
         return Module1.CallCashFlowPostFirst((HWND__*)launchingWindow.ToPointer());
      }

      /// <summary>
      /// Resets the entitlement service
      /// </summary>
      public static void ResetEntitlementService()
      {
         Module1.CallResetEntitlementService();
      }

      /// <summary>
      /// Indicates whether the entitlement test is allowed
      /// </summary>
      /// <returns>bool</returns>
      [return: MarshalAs(UnmanagedType.I1)]
      public static bool EntitlementTestAllowed()
      {
         return Module1.CallEntitlementTestAllowed();
      }

      /// <summary>
      /// Indicates whether the obsolete notification is enabled
      /// </summary>
      /// <returns>bool</returns>
      [return: MarshalAs(UnmanagedType.I1)]
      public static bool IsObsoleteNotificationEnabled()
      {
         return Module1.CallIsObsoleteNotificationEnabled();
      }

      /// <summary>
      /// Calls vOptionDB in End User
      /// </summary>
      /// <param name="postOrder">post order</param>
      /// <param name="action">database action</param>
      public static void vOptionDB(int postOrder, EventDBAction action)
      {
         // The enum is passed as its underlying int value, so the enum values must match the ones
         // the native side expects.
         Module1.vOptionDB(postOrder, (int)action);
      }

      /// <summary>
      /// Launches Backup Wizard
      /// </summary>
      /// <param name="hDlg">hWND of the window calling</param>
      /// <param name="doReminder">should remind to get payroll data to agent.</param>
      /// <param name="inExcMode">Company database in exclusive access mode flag, needed for online backup restore operations</param>
      /// <returns>was wizard aborted, used in Exclusive Access code to reopen the company</returns>
      [return: MarshalAs(UnmanagedType.I1)]
      public static unsafe bool LaunchBackupWizard(IntPtr hDlg, [MarshalAs(UnmanagedType.I1), In] Boolean doReminder, [MarshalAs(UnmanagedType.I1), In] Boolean inExcMode, [MarshalAs(UnmanagedType.I1), In] Boolean hideOnlineBackup)
      {
          // The fourth native argument is always true in both overloads. The only difference
          // between them is hideOnlineBackup.
          return Module1.LaunchBackupWizardInterop((HWND__*)hDlg.ToPointer(), doReminder ? 1 : 0, inExcMode ? 1 : 0, true, hideOnlineBackup);
      }

       [return: MarshalAs(UnmanagedType.I1)]
      public static unsafe bool LaunchBackupWizard(IntPtr hDlg, [MarshalAs(UnmanagedType.I1), In] Boolean doReminder, [MarshalAs(UnmanagedType.I1), In] Boolean inExcMode)
      {
          // When hideOnlineBackup is omitted, the online backup option stays visible.
          return Module1.LaunchBackupWizardInterop((HWND__*)hDlg.ToPointer(), doReminder ? 1 : 0, inExcMode ? 1 : 0, true, false);
      }


      /// <summary>
      /// Tests Entitlement code to indicate if user has a current subscription to a given Payroll Type 
      /// </summary>
      /// <param name="nQuarter">enum PayrollType</param>
      /// <returns>bool</returns>
      [return: MarshalAs(UnmanagedType.I1)]
      public static bool HasCurrentPayrollSubscriptionByQuarter(int nQuarter)
      {
         // nQuarter is passed unchanged to the native check. No range check is done here.
         return Module1.CallHasCurrentPayrollSubscriptionByQuarter(nQuarter);
      }

      [return: MarshalAs(UnmanagedType.I1)]
      public static bool HasCurrentPPUSubscription([MarshalAs(UnmanagedType.I1)] bool includeGracePeriod)
      {
         // includeGracePeriod is passed straight to the native subscription check.
         return Module1.CallHasCurrentPPUSubscription(includeGracePeriod);
      }

      [return: MarshalAs(UnmanagedType.I1)]
      public static bool PayrollRequiresPayrollPlan()
      {
         return Module1.CallPayrollRequiresPayrollPlan();
      }

      /// <summary>
      /// Adds switch version menu items to the Window File menu
      /// </summary>
      public static void AddSwitchVersionMenu()
      {
         Module1.CallAddSwitchVersionMenu();
      }

      /// <summary>
      /// Fixes South versions downloaded from PROD get Quantum pervasive licenses
      /// </summary>
      public static void AddPervasiveLicensesForQuantum()
      {
         Module1.CallAddPervasiveLicensesForQuantum();
      }

      /// <summary>
      /// Start the SmartPostingService via CPWThreadPool
      /// </summary>
      /// <returns>bool if company is in dual database mode</returns>
      [return: MarshalAs(UnmanagedType.I1)]
      public static bool StartSmartPostingService()
      {
         return Module1.CallStartSmartPostingService();
      }

      /// <summary>
      /// Call GetExclusiveAccess to switch DB to swExclusiveAccessMode if not yet in it
      /// </summary>
      /// <returns>false if already in swExclusiveAccess(for backup) or we fail to switch</returns>
      [return: MarshalAs(UnmanagedType.I1)]
      public static bool GetExclusiveAccess()
      {
         // Returns false both when the database is already in exclusive access and when the switch
         // fails, so false alone does not tell these two cases apart.
         return Module1.CallGetExclusiveAccess();
      }

      /// <summary>
      /// Call RemoveExclusiveAccess to switch DB to swExclusiveAccessMode if not yet in it
      /// </summary>
      /// <returns>n/a</returns>
      public static void RemoveExclusiveAccess()
      {
         Module1.CallRemoveExclusiveAccess();
      }

      /// <summary>
      /// Call StartExclusiveAccess to start the DB to swExclusiveAccessMode
      /// first we check whether other users/views are opened and ask user to continue or not
      /// </summary>
      /// <param name="bshuMsg">should show message</param>
      /// <returns>false if already in swExclusiveAccess(for backup) or we fail to switch</returns>
      [return: MarshalAs(UnmanagedType.I1)]
      public static bool StartExclusiveAccess([MarshalAs(UnmanagedType.I1), In] Boolean bShowMsg)
      {
         // Any prompt about other open users or views is shown only when bShowMsg is true.
         return Module1.CallStartExclusiveAccess(bShowMsg);
      }

      /// <summary>
      /// Call StartExclusiveAccess to switch DB back to swOpenModeStandard if in swExclusiveAccessMode 
      /// we do not ask user whether to continue or not because we could end
      /// up closing all windows and ungracefully
      /// </summary>
      public static void EndExclusiveAccess()
      {
         // Switching back to standard mode asks the user nothing.
         Module1.CallEndExclusiveAccess();
      }


      /// <summary>
      /// Call GetDualDatabaseMode to see if DB is in swExclusiveAccessMode if not yet in it
      /// </summary>
      /// <returns>false if already in swExclusiveAccess(for backup) or we fail to switch</returns>
      [return: MarshalAs(UnmanagedType.I1)]
      public static bool IsCompanyInExclusiveAccess()
      {
         return Module1.CallCompanyInExclusiveAccess();
      }

      /// <summary>
      /// Call OpenCompany mode to swOpenModePostSmartWhileListening, the DBNeedsPosting is still true.
      /// </summary>
      [return: MarshalAs(UnmanagedType.I1)]
      public static bool BeginTransitionToRealTimePostingForSageDrive()
      {
         // After this transition the database still needs posting.
         return Module1.CallBeginTransitionToRealTimePostingForSageDrive();
      }

      /// <summary>
      /// Call OpenCompany mode from swOpenModePostSmartWhileListening back to swOpenModeRealtime
      /// </summary>
      [return: MarshalAs(UnmanagedType.I1)]
      public static bool SwitchBackToSmartPostingForSageDriveShareFailure()
      {
         return Module1.CallSwitchBackToSmartPostingForSageDriveShareFailure();
      }

      /// <summary>
      /// Call DisconnectSageDrive function in Module1.cpp for moving OD to server share
      /// </summary>
      [return: MarshalAs(UnmanagedType.I1)]
      public static bool DisconnectSageDrive()
      {
         // Any positive native result counts as success. Zero and negative values give false.
         return Module1.CallDisconnectSageDrive() > 0;
      }

      /// <summary>
      /// Call is current company fully open
      /// </summary>
      [return: MarshalAs(UnmanagedType.I1)]
      public static bool IsCompanyFullyOpen()
      {
         return Module1.CallIsCompanyFullyOpen();
      }

      /// <summary>
      /// Determine if Slicsoft is runing in a terminal services session
      /// </summary>
      /// <returns></returns>
      [return: MarshalAs(UnmanagedType.I1)]
      public static bool IsTerminalServicesSession()
      {
         return Module1.IsTermainalServicesSessionInterop();
      }

      /// <summary>
      /// Get handle of main window
      /// </summary>
      /// <returns></returns>
      public static int GetMainWindowHandle()
      {
         // The main window handle is returned as an int, not as an IntPtr.
         return Module1.CallGetMainWindowHandle();
      }

      /// <summary>
      /// Close all open windows
      /// </summary>
      /// <returns></returns>
      [return: MarshalAs(UnmanagedType.I1)]
      public static bool CloseAllWindows()
      {
         return Module1.CallCloseAllWindows();
      }

      /// <summary>
      /// indicates if the current company is attached to Sage Drive
      /// </summary>
      /// <returns>true if company is on Sage Drive</returns>
      [return: MarshalAs(UnmanagedType.I1)]
      public static bool IsSageDriveCompanyReadOnly()
      {
         // Any positive native value means read-only.
         return Module1.CallIsSageDriveCompanyReadOnly() > 0;
      }

      /// <summary>
      /// Sets a Sage drive company to read only or not 
      /// </summary>
      /// <param name="readOnly"></param>
      public static void SetSageDriveCompanyToReadOnly([MarshalAs(UnmanagedType.I1), In] Boolean readOnly)
      {
         Module1.CallSetSageDriveCompanyToReadOnly(readOnly);
      }
      #endregion Functions and Procedures 

      #region Properties

      /// <summary>
      /// This is a fixed schema major version reported by this assembly. It does not depend on
      /// which company is open.
      /// </summary>
      public static int GetDatabaseSchemaMajor()
      {
         return 32;
      }

      /// <summary>
      /// This is a fixed schema minor version; together with the major version it reports schema
      /// 32.1.
      /// </summary>
      public static int GetDatabaseSchemaMinor()
      {
         return 1;
      }
      #endregion
      #region Operators
      /// <summary>
      /// Rebuilds a managed Guid from a native GUID field by field, using the standard GUID layout:
      /// a 4-byte Data1 at offset 0, a 2-byte Data2 at offset 4, a 2-byte Data3 at offset 6 and
      /// eight single bytes from offset 8 to 15. For example, the bytes at offsets 4 and 6 become
      /// the second and third groups of the text form. The pointer must refer to at least 16
      /// readable bytes, and it is never checked for null.
      /// </summary>
      public static unsafe Guid FromGUID(_GUID* guid)
      {
         // Data2 and Data3 are read as signed shorts and then cast to UInt16, so a stored 0xFFFF
         // comes out as 65535 rather than -1. Data4 is copied one byte at a time so that its byte
         // order is kept exactly as stored.
         Guid newGuid = new Guid((UInt32)(*(Int32*)(guid)),
            (UInt16)(*(short*)((IntPtr)guid + 4)),
            (UInt16)(*(short*)((IntPtr)guid + 6)),
            *(Byte*)((IntPtr)guid + 8),
            *(Byte*)((IntPtr)guid + 9),
            *(Byte*)((IntPtr)guid + 10),
            *(Byte*)((IntPtr)guid + 11),
            *(Byte*)((IntPtr)guid + 12),
            *(Byte*)((IntPtr)guid + 13),
            *(Byte*)((IntPtr)guid + 14),
            *(Byte*)((IntPtr)guid + 15));
         return newGuid;
      }
      #endregion Operators

      /// <summary>
      /// Has the host check the signature of the calling assembly file; the host ends the program
      /// when it fails.
      /// </summary>
      public static unsafe void ValidateFile(string fileName)
      {
         IntPtr ptr = Marshal.StringToHGlobalAnsi(fileName);
         try
         {
            Module1.CallValidateFile((sbyte*)ptr.ToPointer());
         }
         finally
         {
            Marshal.FreeHGlobal(ptr);
         }
      }

      /// <summary>
      /// Checks the signature of the calling assembly file together with the company access
      /// string; the host answers whether both are valid.
      /// </summary>
      [return: MarshalAs(UnmanagedType.U1)]
      public static unsafe bool ValidateFile(string fileName, string companyAccess)
      {
         IntPtr ptrFile = Marshal.StringToHGlobalAnsi(fileName);
         IntPtr ptrAccess = Marshal.StringToHGlobalAnsi(companyAccess);
         try
         {
            return Module1.CallValidateFile((sbyte*)ptrFile.ToPointer(), (sbyte*)ptrAccess.ToPointer());
         }
         finally
         {
            Marshal.FreeHGlobal(ptrAccess);
            Marshal.FreeHGlobal(ptrFile);
         }
      }

      /// <summary>Reads the banking-cloud product signing key from the host.</summary>
      public static unsafe void GetBCAppInfo(out string value)
      {
         ATL.fg* str = Module1.NewString();
         try
         {
            Module1.CallGetBCAppInfo(str);
            value = Module1.ToManagedString(str);
         }
         finally
         {
            Module1.FreeString(str);
         }
      }

      /// <summary>Reads the credit-card service's product id and public key modulus.</summary>
      public static unsafe void GetTORDALORAppInfo(ref string productId, ref string publicKey)
      {
         ATL.fg* id = Module1.NewString(productId);
         ATL.fg* key = Module1.NewString(publicKey);
         try
         {
            Module1.CallGetTORDALORAppInfo(id, key);
            productId = Module1.ToManagedString(id);
            publicKey = Module1.ToManagedString(key);
         }
         finally
         {
            Module1.FreeString(key);
            Module1.FreeString(id);
         }
      }

      /// <summary>Fills the credit-card service's message info and nonce for a request URL.</summary>
      public static unsafe void GetTORDALORMessageInfo(ref string messageInfo, ref string nonce, string url)
      {
         ATL.fg* info = Module1.NewString(messageInfo);
         ATL.fg* n = Module1.NewString(nonce);
         ATL.fg* u = Module1.NewString(url);
         try
         {
            Module1.CallGetTORDALORMessageInfo(info, n, u);
            messageInfo = Module1.ToManagedString(info);
            nonce = Module1.ToManagedString(n);
         }
         finally
         {
            Module1.FreeString(u);
            Module1.FreeString(n);
            Module1.FreeString(info);
         }
      }

      /// <summary>Reads the client id and secret of the banking service for an API environment.</summary>
      public static unsafe void GetS1ClientInfo(int apiEnvironment, ref string clientId, ref string clientSecret)
      {
         ATL.fg* id = Module1.NewString(clientId);
         ATL.fg* secret = Module1.NewString(clientSecret);
         try
         {
            Module1.CallGetS1ClientInfo(apiEnvironment, id, secret);
            clientId = Module1.ToManagedString(id);
            clientSecret = Module1.ToManagedString(secret);
         }
         finally
         {
            Module1.FreeString(secret);
            Module1.FreeString(id);
         }
      }

      /// <summary>Reads the app id and secret of the banking service for an API environment.</summary>
      public static unsafe void GetS1AppInfo(int apiEnvironment, ref string appId, ref string appSecret)
      {
         ATL.fg* id = Module1.NewString(appId);
         ATL.fg* secret = Module1.NewString(appSecret);
         try
         {
            Module1.CallGetS1AppInfo(apiEnvironment, id, secret);
            appId = Module1.ToManagedString(id);
            appSecret = Module1.ToManagedString(secret);
         }
         finally
         {
            Module1.FreeString(secret);
            Module1.FreeString(id);
         }
      }

      /// <summary>Returns the host's key for the given client system information.</summary>
      public static unsafe string GetKeyInfo(string clientSystemInformation)
      {
         ATL.fg* input = Module1.NewString(clientSystemInformation);
         ATL.fg* result = Module1.NewString();
         try
         {
            return Module1.ToManagedString(Module1.CallGetKeyInfo(result, input));
         }
         finally
         {
            Module1.FreeString(result);
            Module1.FreeString(input);
         }
      }

      /// <summary>Tells the host the database server and name that the API session works on.</summary>
      public static unsafe void SetGlobalDBName(string serverName, string dbName)
      {
         IntPtr ptrServer = Marshal.StringToHGlobalAnsi(serverName);
         IntPtr ptrDb = Marshal.StringToHGlobalAnsi(dbName);
         try
         {
            Module1.CallSetGlobalDBName((sbyte*)ptrServer.ToPointer(), (sbyte*)ptrDb.ToPointer());
         }
         finally
         {
            Marshal.FreeHGlobal(ptrDb);
            Marshal.FreeHGlobal(ptrServer);
         }
      }

      /// <summary>
      /// Reads a value of the program's ini file; defaultValue comes back when the key is not set.
      /// </summary>
      public static unsafe string GetPAWProfileString(PeachIniSections section, string key, string defaultValue)
      {
         const short bufferSize = 256;
         sbyte* buffer = stackalloc sbyte[bufferSize];
         buffer[0] = 0;
         IntPtr ptrKey = Marshal.StringToHGlobalAnsi(key);
         IntPtr ptrDefault = Marshal.StringToHGlobalAnsi(defaultValue);
         try
         {
            Module1.GetPAWProfileString(section, (sbyte*)ptrKey.ToPointer(), (sbyte*)ptrDefault.ToPointer(), buffer, bufferSize);
            return new string(buffer);
         }
         finally
         {
            Marshal.FreeHGlobal(ptrDefault);
            Marshal.FreeHGlobal(ptrKey);
         }
      }

      /// <summary>Adds a company to the host's company list by its GUID and opens it without prompts.</summary>
      [return: MarshalAs(UnmanagedType.U1)]
      public static unsafe bool AddCompanyAndOpenSilently(IntPtr hWnd, Guid companyGuid, string shortName, string longName)
      {
         _GUID guid;
         *(Guid*)&guid = companyGuid;
         IntPtr ptrShort = Marshal.StringToHGlobalAnsi(shortName);
         IntPtr ptrLong = Marshal.StringToHGlobalAnsi(longName);
         try
         {
            return Module1.CallAddCompanyAndOpenSilently((HWND__*)hWnd.ToPointer(), guid, (sbyte*)ptrShort.ToPointer(), (sbyte*)ptrLong.ToPointer());
         }
         finally
         {
            Marshal.FreeHGlobal(ptrLong);
            Marshal.FreeHGlobal(ptrShort);
         }
      }

      /// <summary>Returns the quantity on hand that the host shows for an inventory item.</summary>
      public static unsafe string GetInventoryItemSDEQuantityOnHand(string itemId)
      {
         IntPtr ptrId = Marshal.StringToHGlobalAnsi(itemId);
         ATL.fg* value = Module1.NewString();
         try
         {
            Module1.GI_GetInventoryItemSDEQuantityOnHand((sbyte*)ptrId.ToPointer(), value);
            return Module1.ToManagedString(value);
         }
         finally
         {
            Module1.FreeString(value);
            Marshal.FreeHGlobal(ptrId);
         }
      }

      /// <summary>
      /// Has the host save the serialized invoice built from tickets; result receives the host's
      /// serialized posting result.
      /// </summary>
      public static unsafe void SaveInvoiceFromTickets(string serializedInvoice, ref string result, IntPtr sendSplitDataHandle, [MarshalAs(UnmanagedType.U1)] bool needsIntegrityCheck)
      {
         ATL.fg* invoice = Module1.NewString(serializedInvoice);
         ATL.fg* ret = Module1.NewString(result);
         try
         {
            Module1.SaveInvoiceFromTicketsInterop(invoice, ret, sendSplitDataHandle.ToPointer(), needsIntegrityCheck);
            result = Module1.ToManagedString(ret);
         }
         finally
         {
            Module1.FreeString(ret);
            Module1.FreeString(invoice);
         }
      }

      /// <summary>Returns the pay-now link of the payment service for an invoice reference.</summary>
      public static unsafe string GeneratePCPayNowUrl(string reference)
      {
         ATL.fg* input = Module1.NewString(reference);
         ATL.fg* result = Module1.NewString();
         try
         {
            return Module1.ToManagedString(Module1.CallGeneratePCPayNowUrl(result, input));
         }
         finally
         {
            Module1.FreeString(result);
            Module1.FreeString(input);
         }
      }

      /// <summary>Stores an error message (XML) under its number in the host's error log.</summary>
      public static unsafe void CallStoreMessageXML(int messageNumber, string message)
      {
         ATL.fg* msg = Module1.NewString(message);
         try
         {
            Module1.StoreMessageXML(messageNumber, msg);
         }
         finally
         {
            Module1.FreeString(msg);
         }
      }

      /// <summary>
      /// Restores a Sage Drive rebase backup; restoreLocation receives the new company location.
      /// </summary>
      [return: MarshalAs(UnmanagedType.U1)]
      public static unsafe bool LaunchRestoreRebase(ref string restoreLocation, string fileName, string companyName, [MarshalAs(UnmanagedType.U1)] bool overwriteLocalCopy)
      {
         ATL.fg* location = Module1.NewString(restoreLocation);
         IntPtr ptrFile = Marshal.StringToHGlobalAnsi(fileName);
         IntPtr ptrCompany = Marshal.StringToHGlobalAnsi(companyName);
         try
         {
            bool ret = Module1.RestoreRebaseInterop(location, (sbyte*)ptrFile.ToPointer(), (sbyte*)ptrCompany.ToPointer(), overwriteLocalCopy);
            restoreLocation = Module1.ToManagedString(location);
            return ret;
         }
         finally
         {
            Marshal.FreeHGlobal(ptrCompany);
            Marshal.FreeHGlobal(ptrFile);
            Module1.FreeString(location);
         }
      }

      /// <summary>Opens the Sage Drive company restored at newCompanyLocation.</summary>
      [return: MarshalAs(UnmanagedType.U1)]
      public static unsafe bool LaunchCompanyOpenAfterRestoreRebase(string newCompanyLocation, string dataSetId, string key, [MarshalAs(UnmanagedType.U1)] bool useCurrentCredentials)
      {
         ATL.fg* location = Module1.NewString(newCompanyLocation);
         ATL.fg* id = Module1.NewString(dataSetId);
         ATL.fg* k = Module1.NewString(key);
         try
         {
            return Module1.OpenSageDriveCompanyAfterRestoreInterop(location, id, k, useCurrentCredentials ? 1 : 0);
         }
         finally
         {
            Module1.FreeString(k);
            Module1.FreeString(id);
            Module1.FreeString(location);
         }
      }

      /// <summary>Tells the host the Sage Drive state of the open company, with its data set and key.</summary>
      public static unsafe void SendUpdateSageDriveActiveMessage(uint sageDriveStatus, string dataSetId, string key)
      {
         ATL.fg* id = Module1.NewString(dataSetId);
         ATL.fg* k = Module1.NewString(key);
         try
         {
            Module1.CallSendUpdateSageDriveActiveMessage(sageDriveStatus, id, k);
         }
         finally
         {
            Module1.FreeString(k);
            Module1.FreeString(id);
         }
      }

      /// <summary>
      /// The payroll tax-service subscription level that the host's entitlements give for the
      /// date (999 is unlimited payroll).
      /// </summary>
      public static unsafe int GetTaxServiceSubscriptionLevel(DateTime date)
      {
         DatesType nativeDate;
         byte* p = (byte*)&nativeDate;
         p[0] = (byte)date.Day;
         p[1] = (byte)date.Month;
         ((short*)p)[1] = (short)date.Year;
         return Module1.CallGetTaxServiceSubscriptionLevel(nativeDate);
      }

      public static void ForceCloudOnboarding()
      {
         Module1.CallForceCloudOnboarding();
      }


      /// <summary>
      /// There is nothing to release here, because this class holds no state. The method exists
      /// only to complete the dispose pattern.
      /// </summary>
      protected virtual void Dispose([MarshalAs(UnmanagedType.I1)] bool disposing)
      {
      }
      public void Dispose()
      {
         Dispose(true);
         // Finalization is suppressed after Dispose. The class declares no finalizer.
         GC.SuppressFinalize(this);
      }
   }
}
