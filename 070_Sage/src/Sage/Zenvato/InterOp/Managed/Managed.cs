/*
 * Opens native windows and drives the main window by posting or sending messages through Module1.
 * Most launchers call the private LaunchWindow with a window-type number, either a PegMenuCommands
 * value or a raw number, plus a modal flag and a focus value. LaunchWindow copies the IDs into a
 * null-terminated array of ANSI strings, builds a native UnmanagedMessageParameters object from
 * them, frees the strings and the array, and passes the object's address as wParam of
 * WM_USER_LAUNCH. That message is sent, waiting for the main window, when modal, and posted
 * otherwise. Other methods send or post fixed messages with small flag or id parameters, and the
 * remaining classes only hold page ids, key names and parameter positions as static fields.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;
using Sage.Zenvato.DataTypes;


namespace Sage.Zenvato.InterOp.Managed
{
    public partial class LaunchUnmanagedWindow
    {
        public LaunchUnmanagedWindow( )
        {
            
        }
        /// <summary>
        /// The caller's modal flag is passed through and focus is always 0.
        /// </summary>
        public static void LaunchCustomerWindow(string[] IDs, bool modal)
        {
            LaunchWindow(IDs, (int)PegMenuCommands.PEGCMD_CUSTOMERCODE, modal, 0);
        }

        public static void LaunchVendorWindow(string[] IDs, bool modal)
        {
            LaunchWindow(IDs, (int)PegMenuCommands.PEGCMD_VENDORCODE, modal, 0);
        }
        public static void LaunchAccountWindow(string[] IDs)
        {
            
        }

        public static void LaunchMaintainAccountsWindow(string[] IDs, bool modal)
        {
            LaunchWindow(IDs, (int)PegMenuCommands.PEGCMD_MAINTAIN_CHART_OF_ACCOUNTS, modal, 0);
        }
        public static void LaunchMaintainCompanyWindow(string[] IDs)
        {
            // Uses a raw window-type number rather than a PegMenuCommands value, always non-modal.
            LaunchWindow(IDs, 136, false, 0);
        }
        public static void LaunchInventoryItemWindow(string[] IDs, bool modal)
        {
            LaunchWindow(IDs, (int)PegMenuCommands.PEGCMD_INVENTORY_ITEM_CODE, modal, 0);
        }
        public static void LaunchEmployeeWindow(string[] IDs, bool modal)
        {
            LaunchWindow(IDs, (int)PegMenuCommands.PEGCMD_EMPLOYEE_CODE, modal, 0);
        }
        public static void LaunchJobWindow(string[] IDs, bool modal)
        {
            LaunchWindow(IDs, (int)PegMenuCommands.PEGCMD_JOB_CODE, modal, 0);
        }
        public static void LaunchPhasesWindow(string[] IDs, bool modal)
        {
            LaunchWindow(IDs, (int)PegMenuCommands.PEGCMD_PHASE_CODE, modal, 0);
        }
        public static void LaunchCostCodesWindow(string[] IDs, bool modal)
        {
            LaunchWindow(IDs, (int)PegMenuCommands.PEGCMD_COST_CODE, modal, 0);
        }
        public static void LaunchMaintainChangeOrder(string[] IDs, bool modal)
        {
            LaunchWindow(IDs, (int)PegMenuCommands.PEGCMD_MAINTAIN_CHANGE_ORDER, modal, 0);
        }
        public static void LaunchSalesTaxCodes(string[] IDs, bool modal)
        {
            LaunchWindow(IDs, (int)PegMenuCommands.PEGCMD_SALES_TAX_CODE, modal, 0);
        }
        public static void LaunchSalesTaxAuthority(string[] IDs)
        {
            LaunchWindow(IDs, (int)PegMenuCommands.PEGCMD_SALES_TAX_AUTHORITY_CODE, false, 0);
        }
        public static void LaunchBudgetsWindow(string[] IDs, bool modal)
        {
            LaunchWindow(IDs, (int)PegMenuCommands.PEGCMD_BUDGET_CODE, modal, 0);
        }
        public static void LaunchUserTaxTableWindow(string[] IDs, bool modal)
        {
            LaunchWindow(IDs, (int)PegMenuCommands.PEGCMD_USER_TAX_TABLE_CODE, modal, 0);
        }
        public static void LaunchZenvatoTaxTableWindow(string[] IDs, bool modal)
        {
            LaunchWindow(IDs, (int)PegMenuCommands.PEGCMD_PEACH_TAX_TABLE_CODE, modal, 0);
        }

        /// <summary>
        /// From here the transaction windows all launch non-modal with focus 0, so LaunchWindow
        /// posts rather than sends.
        /// </summary>
        public static void LaunchSalesInvoicesWindow(string[] IDs)
        {
            LaunchWindow(IDs, (int)PegMenuCommands.PEGCMD_SALESINVOICES, false, 0);
        }
        public static void LaunchSalesOrdersWindow(string[] IDs)
        {
            LaunchWindow(IDs, (int)PegMenuCommands.PEGCMD_SALESORDERS, false, 0);
        }
        public static void LaunchQuotesWindow(string[] IDs)
        {
            LaunchWindow(IDs, (int)PegMenuCommands.PEGCMD_QUOTES, false, 0);
        }
        public static void LaunchProposalsWindow(string[] IDs)
        {
            LaunchWindow(IDs, (int)PegMenuCommands.PEGCMD_PROPOSALS, false, 0);
        }
        public static void LaunchReceiptsWindow(string[] IDs)
        {
            LaunchWindow(IDs, (int)PegMenuCommands.PEGCMD_RECEIPTS, false, 0);
        }
        public static void LaunchAccountRegisterWindow(string[] IDs)
        {
            LaunchWindow(IDs, (int)PegMenuCommands.PEGCMD_ACCOUNTS, false, 0);
        }
        public static void LaunchAccountReconciliationWindow(string[] IDs)
        {
            LaunchWindow(IDs, (int)PegMenuCommands.PEGCMD_ACCOUNTRECONCILIATION, false, 0);
        }
        /// <summary>
        /// Repeats LaunchWindow's marshalling but always builds parameters for account
        /// reconciliation, non-modal with focus 0, and posts a different message whose lParam is 1
        /// or 0 from bankingCloud.
        /// </summary>
        public static void LaunchAccountReconciliationWithBankingWindow(string[] IDs, bool bankingCloud)
        {
            IntPtr ppszIDs;
            int i;
            IntPtr tmp;
            IntPtr tmpDest;
            unsafe
            {
                // Four bytes per ID pointer plus four for the null terminator, so three IDs take
                // 16 bytes.
                ppszIDs = Marshal.AllocHGlobal((IDs.Length * 4) + 4);
                sbyte** pszIDs = (sbyte**)ppszIDs.ToPointer();

                i = 0;
                while (i < IDs.Length)
                {
                    // Each ID gets its own ANSI buffer from the global heap, freed in the loop
                    // below.
                    IntPtr pUMP = Marshal.StringToHGlobalAnsi(IDs[i]);
                    void* ptrString = pUMP.ToPointer();

                    pszIDs[i] = (sbyte*)ptrString;

                    // Write the pointer to memory
                    IntPtr ptrDest = (IntPtr)ptrString;
                    IntPtr ptrArray = (IntPtr)pszIDs;
                    Marshal.WriteIntPtr(ptrArray, i * 4, ptrDest);

                    ++i;
                }

                // Terminator after the last ID; for an empty IDs array the block holds only this
                // null.
                pszIDs[i] = (sbyte*)0;

                UnmanagedMessageParameters* pUmp;
                // The size passed to @new is the sum of the listed field sizes, and the memory is
                // allocated before construction.
                UnmanagedMessageParameters* pLaunchParams = (UnmanagedMessageParameters*)Module1.@new(1 + 4 + 4 + 1 + 4 + 4 + 4);
                bool constructed = false;
                try
                {
                    if (pLaunchParams != null)
                    {
                        // The window type is fixed to account reconciliation, with modal false and
                        // focus 0.
                        pUmp = Module1.ConstructUnmanagedMessageParameters(pLaunchParams, (int)PegMenuCommands.PEGCMD_ACCOUNTRECONCILIATION, pszIDs, 0, 0, false, 0);
                    }
                    else
                    {
                        // When the allocation fails, a null pointer is what gets posted as wParam.
                        pUmp = (UnmanagedMessageParameters*)0;
                    }
                    // Set only after construction returns, so the finally block frees the
                    // allocation just when construction threw.
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        Module1.delete(pLaunchParams, 21u);
                    }
                }

                // Frees each ID buffer and then the pointer array; the terminator slot points at
                // nothing and is not freed.
                int j = 0;
                while (j < IDs.Length)
                {
                    tmp = new System.IntPtr(pszIDs[j]);

                    Marshal.FreeHGlobal(tmp);
                    ++j;
                }

                tmpDest = (IntPtr)pszIDs;
                Marshal.FreeHGlobal(tmpDest);

                // Post the message to launch the window
                Module1.PostMessageToMainWindow((uint)LaunchUnmanagedMessages.WM_USER_PORTFOLIO_LAUNCH, (uint)pUmp, bankingCloud ? 1 : 0);
            }
        }
        /// <summary>
        /// Needs no IDs, so no parameter object is built and both message parameters are 0.
        /// </summary>
        public static void LaunchAccountReconciliationBaseWindow()
        {
            // Post the message to launch the window
            Module1.PostMessageToMainWindow((uint)LaunchUnmanagedMessages.WM_USER_PORTFOLIO_LAUNCH_AR_BASE, 0, 0);
        }
        public static void LaunchIntAccountingReviewWindow(string[] IDs)
        {
            LaunchWindow(IDs, (int)PegMenuCommands.PEGCMD_INTACCREVIEW, false, 0);
        }
        public static void LaunchPurchaseOrdersWindow(string[] IDs)
        {
            LaunchWindow(IDs, (int)PegMenuCommands.PEGCMD_PURCHASEORDERS, false, 0);
        }
        public static void LaunchPurchasesWindow(string[] IDs)
        {
            LaunchWindow(IDs, (int)PegMenuCommands.PEGCMD_PURCHASES, false, 0);
        }
        public static void LaunchPaymentsWindow(string[] IDs)
        {
            LaunchWindow(IDs, (int)PegMenuCommands.PEGCMD_PAYMENTS, false, 0);
        }
        public static void LaunchCustomerCreditMemosWindow(string[] IDs)
        {
            LaunchWindow(IDs, (int)PegMenuCommands.PEGCMD_CUSTOMERCREDITS, false, 0);
        }
        public static void LaunchVendorCreditMemosWindow(string[] IDs)
        {
            LaunchWindow(IDs, (int)PegMenuCommands.PEGCMD_VENDORCREDITS, false, 0);
        }
        public static void LaunchPayrollEntryWindow(string[] IDs)
        {
            LaunchWindow(IDs, (int)PegMenuCommands.PEGCMD_PAYROLLENTRY, false, 0);
        }
        public static void LaunchTimeTicketWindow(string[] IDs)
        {
            LaunchWindow(IDs, (int)PegMenuCommands.PEGCMD_TIMETICKETS, false, 0);
        }
        public static void LaunchExpenseTicketWindow(string[] IDs)
        {
            LaunchWindow(IDs, (int)PegMenuCommands.PEGCMD_EXPENSETICKETS, false, 0);
        }
        public static void LaunchSelectForPayrollEntryWindow(string[] IDs)
        {
            LaunchWindow(IDs, (int)PegMenuCommands.PEGCMD_SELECT_PAY, false, 0);
        }
        public static void LaunchGeneralJournalWindow(string[] IDs)
        {
            LaunchWindow(IDs, (int)PegMenuCommands.PEGCMD_GENERALJOURNAL, false, 0);
        }
        public static void LaunchInventoryAdjustments(string[] IDs)
        {
            LaunchWindow(IDs, (int)PegMenuCommands.PEGCMD_INVENTORYADJUSTMENTS, false, 0);
        }
        public static void LaunchBuildUnbuildAssembly(string[] IDs)
        {
            LaunchWindow(IDs, (int)PegMenuCommands.PEGCMD_BUILD_UNBUILD_ASSEMBLY, false, 0);
        }
        public static void LaunchItemPrices(string[] IDs)
        {
            LaunchWindow(IDs, (int)PegMenuCommands.PEGCMD_ITEM_PRICES, false, 0);
        }
        public static void LaunchDepositTicketWindow(string[] IDs)
        {
            LaunchWindow(IDs, (int)PegMenuCommands.PEGCMD_DEPOSIT_TICKET, false, 0);
        }
        public static void LaunchWriteChecksWindow(string[] IDs)
        {
            LaunchWindow(IDs, (int)PegMenuCommands.PEGCMD_WRITE_CHECKS, false, 0);
        }
        public static void LaunchPayrollSolutions()
        {
            Module1.PostMessageToMainWindow(WindowsMessages.WM_COMMAND, (int)PegMenuCommands.PEGCMD_PAYROLL_SOLUTIONS, 0);
        }
        public static void LaunchPayrollSetupWizard(string[] IDs, bool modal)
        {
            // The modal argument travels in the focus slot as 1 or 0, while LaunchWindow's own
            // modal flag is always false, so this window is always posted.
            LaunchWindow(IDs, (int)PegMenuCommands.PEGCMD_LAUNCH_PAYROLL_WIZARD, false, modal ? 1 : 0);
        }
        public static void LaunchRegistration(string[] IDs)
        {
            LaunchWindow(IDs, 134, false, 0);
        }
        public static void LaunchTrialStartScreen(string[] IDs)
        {
           LaunchWindow(IDs, 137, false, 0);
        }

        public static void LaunchLog(string[] IDs)
        {
            LaunchWindow(IDs, 138, false, 0);
        }

        public static void LaunchEventLog(string[] IDs)
        {
            LaunchWindow(IDs, 139, false, 0);
        }
        public static void LaunchWriteLetters(string[] IDs)
        {
            LaunchWindow(IDs, 140, false, 0);
        }
        public static void LaunchSalesInvoiceTemplateWindow(string[] IDs)
        {
            LaunchWindow(IDs, 145, false, 0);
        }

        public static void LaunchFinanceChargesWindow(string[] IDs)
        {
            // Always modal, so LaunchWindow sends and waits for the main window.
            LaunchWindow(IDs, (int)PegMenuCommands.PEGCMD_FINANCELATECHARGES, true, 0);
        }

        public static void LaunchCustomerDefaults(string[] IDs, FocusId focus)
        {
            // The FocusId value is passed through as the focus int.
            LaunchWindow(IDs, 125, false, (int)focus);

        }
        public static void LaunchStatementInvoiceDefaults(string[] IDs)
        {
            LaunchWindow(IDs, 126, false, 0);
        }
        public static void LaunchJobDefaults(string[] IDs, FocusId focus)
        {
            LaunchWindow(IDs, 127, false, (int)focus);

        }
        public static void LaunchVendorDefaults(string[] IDs, FocusId focus)
        {
            LaunchWindow(IDs, 128, false, (int)focus);

        }
        public static void LaunchInventoryDefaults(string[] IDs, bool modal, FocusId focus)
        {
            LaunchWindow(IDs, 129, modal, (int)focus);

        }
        public static void LaunchEmployeeDefaults(string[] IDs, FocusId focus)
        {
            // Employee defaults always open modal, unlike the customer, job and vendor defaults
            // above.
            LaunchWindow(IDs, 130, modal: true, (int)focus);

        }
        public static void LaunchGLDefaults(string[] IDs)
        {
            LaunchWindow(IDs, 131, false, 0);

        }
        public static void LaunchCustomerBeginningBalances(string[] IDs)
        {
            // The customer, vendor, account and employee beginning-balance windows are modal; the
            // job one at 141 is not.
            LaunchWindow(IDs, 142, modal: true, 0);

        }
        public static void LaunchJobBeginningBalances(string[] IDs)
        {
            LaunchWindow(IDs, 141, false, 0);
        }
        public static void LaunchVendorBeginningBalances(string[] IDs)
        {
            LaunchWindow(IDs, 143, modal: true, 0);

        }
        public static void LaunchAccountBeginningBalances(string[] IDs)
        {
            LaunchWindow(IDs, 144, modal: true, 0);

        }
        public static void LaunchEmployeeBeginningBalances(string[] IDs)
        {
            LaunchWindow(IDs, 146, modal: true, 0);

        }
        public static void LaunchMenuCommandID(int menuCommandID, string[] IDs)
        {
            //Converts ID to Comp CommndID
            int menucmdID = Module1.PegMenuCmdToCompCmd((uint)menuCommandID);
            // The menu command is first converted with PegMenuCmdToCompCmd, and the converted
            // value becomes the window type, non-modal.
            LaunchWindow(IDs, 
                         menucmdID, 
                         false, 
                         0);
        }

        public static void LaunchMenuCommandID(int menuCommandID)
        {
            // Casting to ushort keeps only the low 16 bits, so 0x10005 posts command 5.
            Module1.PostMessageToMainWindow(WindowsMessages.WM_COMMAND, (ushort)menuCommandID, 0);
        }

        public static void LaunchMenuCommandIDModal(int menuCommandID)
        {
			// Same as the overload above but sent, so the caller waits until the main window has
			// handled the command.
			Module1.SendMessageToMainWindow(WindowsMessages.WM_COMMAND, (ushort)menuCommandID, 0);

        }
        /// <summary>
        /// Raw pass-through that posts any message with the given parameters.
        /// </summary>
        public static void LaunchMessage(uint message, uint wParam, int lParam)
        {
            Module1.PostMessageToMainWindow(message, wParam, lParam);
        }

        public static bool HasAtLeastReadAccess(int menuCommandID)
        {
            // Any nonzero native result gives true.
            byte ret = (byte)( Module1.AtLeastReadAccess(menuCommandID) != 0 ? 1 : 0);
            return ret !=0;
        }

        public class MenuCommands
        {
            /// <summary>
            /// Exposes the report-groups command as a uint.
            /// </summary>
            public static uint ReportGroups()
            {
                return (uint)PegMenuCommands.PEGCMD_REPORTGROUPS;
            }
        }

        public static void LaunchGlobalOptions(bool InitCtrlInactiveCheckbox)
        {
            // Convert.ToUInt32 turns the bool into 1 or 0 for wParam.
            uint wParam = Convert.ToUInt32(InitCtrlInactiveCheckbox);
            Module1.PostMessageToMainWindow(WindowsMessages.WM_USER_VERTICAL, wParam, 0);
        }

        public static void LaunchCollectionManagerWindow(string[] IDs)
        {
            LaunchWindow(IDs,
                    147,
                    false,
                    0);
        }

        public static void LaunchPrintDunningLetters(string[] IDs)
        {
            LaunchWindow(IDs,
                148,
                false,
                0);
        }

        public static void LaunchNotificationRulesListView(string[] IDs)
        {
            // Both notification list views launch modal, so LaunchWindow sends and waits.
            LaunchWindow(IDs, 
                160, 
                modal: true, 
                0);
        }

        public static void LaunchMyNotificationsListView(string[] IDs)
        {
            LaunchWindow(IDs, 
                161, 
                modal: true, 
                0);
        }
        public static void LaunchFullPayrollWebsite()
        {
            Module1.PostMessageToMainWindow((uint)LaunchUnmanagedMessages.WM_USER_PORTFOLIO_LAUNCH_FULL_SITE, 0, 0);
        }

        public static void PostSageDriveRefreshLockFailure()
        {
            // Post-based methods return at once; the Send-based ones below wait until the main
            // window has handled the message.
            Module1.PostMessageToMainWindow((uint)LaunchUnmanagedMessages.WM_USER_PORTFOLIO_REFRESH_LOCK_FAILURE_MESSAGE, 0, 0);
        }

        public static void SendSageDriveRebase()
        {
            Module1.SendMessageToMainWindow((uint)LaunchUnmanagedMessages.WM_USER_PORTFOLIO_SEND_REBASE_MSG, 0, 0);
        }

        public static void SendSageDriveResumeRebase(bool showSuccessMessage)
        {
            // The bool becomes wParam 1 or 0; the Post variant further down passes the same
            // parameter without waiting.
            uint paramUint = Convert.ToUInt32(showSuccessMessage);
            Module1.SendMessageToMainWindow((uint)LaunchUnmanagedMessages.WM_USER_PORTFOLIO_SEND_RESUME_REBASE_MSG, paramUint, 0);
        }

        public static void SendSageDrivePayloadProgress()
        {
            Module1.SendMessageToMainWindow((uint)LaunchUnmanagedMessages.WM_USER_PORTFOLIO_SEND_PAYLOAD_PROGRESS_MSG, 0, 0);
        }

        public static void SendSageDriveLogoutOtherUsersWarning()
        {
            Module1.SendMessageToMainWindow((uint)LaunchUnmanagedMessages.WM_USER_PORTFOLIO_SEND_LOGOUT_OTHER_USERS_MSG, 0, 0);
        }

        public static void SetupSageDrive()
        {
            Module1.SendMessageToMainWindow((uint)LaunchUnmanagedMessages.WM_USER_PORTFOLIO_SEND_SAGEDRIVE_CONFIG_MSG, 0, 0);
        }

        public static void AccessSageDrive()
        {
            Module1.SendMessageToMainWindow((uint)LaunchUnmanagedMessages.WM_USER_PORTFOLIO_SEND_SAGEDRIVE_ACCESS_MSG, 0, 0);
        }

        public static void PostRebaseUploadPrompt()
        {
            Module1.PostMessageToMainWindow((uint)LaunchUnmanagedMessages.WM_USER_PORTFOLIO_SEND_REBASE_UPLOAD_PROMPT_MSG, 0, 0);
        }

        public static void PostSageDriveResumeRebase(bool showSuccessMessage)
        {
            uint paramUint = Convert.ToUInt32(showSuccessMessage);
            Module1.PostMessageToMainWindow((uint)LaunchUnmanagedMessages.WM_USER_PORTFOLIO_SEND_RESUME_REBASE_MSG, paramUint, 0);
        }

        public static void PostSageDriveErrorMessageHandler(int error)
        {
            // The error is cast to uint, so a negative code wraps: -1 arrives as 4294967295.
            uint paramUint = (uint)error;
            Module1.PostMessageToMainWindow((uint)LaunchUnmanagedMessages.WM_USER_PORTFOLIO_SEND_ERROR_MSG_HANDLER_MSG, paramUint, 0);
        }

        public static void MessageFailureToConsumePayloads()
        {
            Module1.PostMessageToMainWindow((uint)LaunchUnmanagedMessages.WM_USER_PORTFOLIO_SEND_FAILURE_TO_CONSUME_PAYLOADS_MSG, 0, 0);
        }

        public static void EmailConfirmation()
        {
            Module1.PostMessageToMainWindow((uint)LaunchUnmanagedMessages.WM_USER_PORTFOLIO_SEND_EMAIL_CONFIRMATION_MSG, 0, 0);
        }

        public static void LaunchOnboardingWizard(int serviceType)
        {
            // The service type goes as wParam and is cast to uint, so a negative value wraps.
            Module1.PostMessageToMainWindow((uint)LaunchUnmanagedMessages.WM_USER_PORTFOLIO_LAUNCH_ONBOARDING_WIZARD_MSG, (uint)serviceType, 0);
        }

        public static void LaunchUserSecurityWindow(bool resumeAfter)
        {
            int msg = (int)LaunchUnmanagedMessages.WM_USER_PORTFOLIO_LAUNCH_SEND_LAUNCH_SECURITY_MSG;

            // resumeAfter switches to the resume message; otherwise the plain launch message is
            // posted.
            if (resumeAfter == true)
                msg = (int)LaunchUnmanagedMessages.WM_USER_PORTFOLIO_LAUNCH_SEND_RESUME_SECURITYLAUNCH_MSG;

            Module1.PostMessageToMainWindow((uint)msg, 0, 0);
        }

        public static void SelectCSJTab()
        {
            Module1.PostMessageToMainWindow((uint)LaunchUnmanagedMessages.WM_USER_PORATFOLIO_SELECT_CSJ_TAB, 0, 0);
        }

        private static void LaunchWindow(string[] ID, int windowType, bool modal, int focus)
        {
            // Make a UnmanagedMessageParameters object
            IntPtr ppszIDs;
            int i;
            IntPtr tmp;
            IntPtr tmpDest;
            unsafe
            {
                // Assumes four-byte pointers: 4 bytes per ID plus 4 for the terminator, so two IDs
                // take 12 bytes.
                ppszIDs = Marshal.AllocHGlobal((ID.Length * 4) + 4);
                sbyte** pszIDs = (sbyte**)ppszIDs.ToPointer();

                i = 0;
                while (i < ID.Length)
                {
                    // Each ID is copied to its own ANSI buffer on the global heap, freed after the
                    // parameter object is built.
                    IntPtr pUMP = Marshal.StringToHGlobalAnsi(ID[i]);
                    void* ptrString = pUMP.ToPointer();

                    pszIDs[i] = (sbyte*)ptrString;

                    // Write the pointer to memory
                    IntPtr ptrDest = (IntPtr)ptrString;
                    IntPtr ptrArray = (IntPtr)pszIDs;
                    Marshal.WriteIntPtr(ptrArray, i * 4, ptrDest);

                    ++i;
                }

                // Null entry that marks the end of the array; an empty ID array yields just this
                // entry.
                pszIDs[i] = (sbyte*)0;

                UnmanagedMessageParameters* pUmp;
                // Allocated before construction; freed below only if construction throws.
                UnmanagedMessageParameters* pLaunchParams = (UnmanagedMessageParameters*)Module1.@new(1 + 4 + 4 + 1 + 4 + 4 + 4);
                bool constructed = false;
                try
                {
                    if (pLaunchParams != null)
                    {
                        // The caller's modal flag and focus value are stored in the parameter
                        // object along with the ID array.
                        pUmp = Module1.ConstructUnmanagedMessageParameters(pLaunchParams, windowType, pszIDs, 0, 0, modal, focus);
                    }
                    else
                    {
                        // A failed allocation leaves pUmp null, and that null is still sent or
                        // posted as wParam.
                        pUmp = (UnmanagedMessageParameters*)(void*)0;
                    }
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        // Reached only when construction threw, because constructed is still false
                        // then; on success the object is passed on in the message.
                        Module1.delete(pLaunchParams, 21);
                    }
                }

                // Frees every ID buffer and then the array itself once construction has finished
                // with them.
                int j = 0;
                while (j < ID.Length)
                {
                    tmp = new System.IntPtr(pszIDs[j]);

                    Marshal.FreeHGlobal(tmp);
                    ++j;
                }

                tmpDest = (IntPtr)pszIDs;
                Marshal.FreeHGlobal(tmpDest);

                // Send the message and wait when modal, otherwise post it
                if (modal == true)
                {
                    // Sending blocks the caller until the main window has handled the launch,
                    // which is what makes a modal launch wait.
                    Module1.SendMessageToMainWindow((uint)LaunchUnmanagedMessages.WM_USER_LAUNCH, (uint)pUmp, 0);
                }
                else
                {
                    // Posting returns at once, before the window is opened.
                    Module1.PostMessageToMainWindow((uint)LaunchUnmanagedMessages.WM_USER_LAUNCH, (uint)pUmp, 0);
                }
            }
        }

        private static void LaunchWindow(string[] ID, int windowType, int focus)
        {
            // Shorthand for a non-modal launch with a focus value.
            LaunchWindow(ID, windowType, false, focus);
        }
    }

    /// <summary>
    /// Page ids kept as decimal strings; the fields are static but not readonly, so any code can
    /// reassign them.
    /// </summary>
    public class PayrollSolutionPage
    {
        public PayrollSolutionPage()
        {

        }
        public static string ACT_FOR_ZENVATO = "1";
        public static string BACKUP_DATA_REMOTELY = "2";
        public static string CHECKS_AND_FORMS = "3";
        public static string CREDIT_CARD_PROCESSING = "4";
        public static string CRYSTAL_REPORTS_FOR_ZENVATO = "5";
        public static string CUSTOMER_SUPPORT = "6";
        public static string ZENVATO_PAYROLL = "8";
        public static string SAGE_BUSINESS_CARE = "9";
        public static string TIME_TRACKING_BILLING = "12";
        public static string TRACK_MORE_FIXED_ASSETS = "13";
        public static string WEBSITE_CREATION_STOREFRONT = "14";
        public static string INDUSTRY_SPECIFIC_SOLUTIONS = "15";
        public static string PRODUCT_COMPARISON = "16";
        public static string MID_SIZED_BUSINESSES = "17";

        public static string PAYROLL_SOLUTIONS = "18";
        public static string ELECTRONIC_BILL_PAY = "19";
        public static string EFILING_ADVANTAGE = "22";
        public static string REMOTE_ACCESS = "23";
        public static string CREDIT_CARD_PROCESSING_ONLINE = "24";
    }      
    
    public class LaunchUnmanagedWindowKeys
    {
        public LaunchUnmanagedWindowKeys()
        {

        }
        public static string JOURNALKEYID = "JOURNALKEYID";
        public static string JOURNALKEYID_SEC = "JOURNALKEYID_SEC";
        public static string TICKETID = "TICKETID";
        public static string LINEITEMID = "LINEITEMID";
        public static string COPY_TRANSACTION = "COPY_TRANSACTION";
        /// <summary>
        /// Positions 0 to 4 index the launch ID array that the callers build.
        /// </summary>
        public static int PARAMETER_POSITION_JOURNAL_ID_OR_CMD = 0;
        public static int PARAMETER_POSITION_PARTNER = 1;
        public static int PARAMETER_POSITION_PERIOD = 2;
        public static int PARAMETER_POSITION_SHADOW = 3;
        public static int PARAMETER_POSITION_TRNX_NUMBER = 4;
    }

    public class CopyTransactionCommandPostion
    {
        public CopyTransactionCommandPostion()
        {

        }
        /// <summary>
        /// Continues the positions in LaunchUnmanagedWindowKeys, which end at 4, with slot 5.
        /// </summary>
        public static int PARAMETER_POSITION_COPY_TRANSACTION = 5;
    }
}
