/*
 * Bridges native callers to managed windows, dialogs and services through static methods on the
 * partial Module1 class. Native strings arrive as zero-terminated sbyte pointers, are read into
 * managed strings, and any string returned goes back as an ANSI copy in unmanaged memory that is
 * either copied into a caller buffer and freed, or handed to the caller. Bool parameters and
 * returns are marshalled as single bytes. Several entry points first check the current user's
 * access level and show a shared warning message when it is too low. Most window launches set the
 * wait cursor, route exceptions to HandleManagedException and then restore the default cursor.
 */
using Sage.Zenvato.DataTypes;
using System;
using System.Runtime.InteropServices;

#pragma warning disable 1591

internal partial class Module1
{
    /// <summary>
    /// Opens the weekly time tickets window as a modal or modeless window, depending on the modal
    /// flag.
    /// </summary>
    internal static unsafe void ShowWeeklyTimeTickets(sbyte* ID, [MarshalAs(UnmanagedType.U1)] bool modal)
    {
        // The access level is cast to int and must be above zero, so level 0 falls through to the
        // warning dialog.
        if ((int)Sage.Zenvato.BusinessLogic.CompanyContext.Instance.CurrentUser.GetAccessLevel(PermissionType.AccessReportsWindow) > 0)
        {
            try
            {
                // The wait cursor is set inside the try, and the reset below sits after the catch,
                // so the default cursor comes back even when the launch throws and the exception
                // is handled.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                // Null parameters launch the window without arguments in both the modal and the
                // modeless branch.
                object[] theParameters = null;

                if (modal)
                {
                    // The modal launch blocks until the window closes; the empty using block only
                    // disposes the returned form, and the as cast yields null for any other form
                    // type, which using accepts.
                    using (Sage.Zenvato.UI.Tasks.Tickets.WeeklyTimeTicketView localForm = Sage.Zenvato.UI.ZenvatoWindowManager.LaunchWindowModal(Sage.Zenvato.DataTypes.DialogID.WeeklyTimeTickets, theParameters) as Sage.Zenvato.UI.Tasks.Tickets.WeeklyTimeTicketView)
                    {
                    }
                }
                else
                {
                    // The modeless launch returns at once and the window stays open, so nothing is
                    // disposed here.
                    Sage.Zenvato.UI.ZenvatoWindowManager.LaunchWindow(Sage.Zenvato.DataTypes.DialogID.WeeklyTimeTickets, theParameters);
                }
            }
            catch (Exception theException)
            {
                // The exception is reported here instead of being passed up to the native caller.
                HandleManagedException(theException);
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }
        else
        {
            // This is the same call made whenever a permission check fails: message 6595 with an
            // exclamation icon and Help buttons, passed as ints and cast back inside
            // ShowMessageDialog.
            ShowMessageDialog(6595, (int)System.Windows.Forms.MessageBoxIcon.Exclamation, (int)Sage.Framework.EFT.MessageBoxExButtons.Help);
        }
    }
    /// <summary>
    /// Shows a numbered message box whose owner is the currently active window, or the main window
    /// when there is none; icon and buttons arrive as ints and are cast back to their enum types.
    /// </summary>
    internal static void ShowMessageDialog(int messageNumber, int icon, int buttons)
    {
        var hWnd = Sage.DALRONO.RALNONO.Framework.Common.Win32.GetActiveWindow();

        System.Windows.Forms.IWin32Window owner;
        // A zero handle means there is no active window to own the box, so the main application
        // window is used instead.
        if (hWnd.ToInt64() != 0)
        {
            // Wraps the raw handle so that it can serve as an IWin32Window owner.
            owner = new Sage.DALRONO.RALNONO.Framework.UI.NativeWindowWrapper(hWnd);
        }
        else
        {
            owner = Sage.Zenvato.UI.ApplicationSession.MainWindow;
        }
        Sage.Zenvato.UI.ZenvatoMessageBox.Show(owner, messageNumber, (System.Windows.Forms.MessageBoxIcon)icon, (Sage.Framework.EFT.MessageBoxExButtons)buttons);
    }
    /// <summary>
    /// Returns true only when the wizard closes with OK, after both names have been copied into the
    /// caller's buffers; a non-OK result or a handled exception returns false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ShowQuickBooksConversionWizard(sbyte* companyShortName, sbyte* companyLongName, sbyte* quickBooksCompanyFileName)
    {
        try
        {
            object[] theParameters = null;

            // A null file name pointer gives an empty parameter array; otherwise the file name is
            // the single parameter. The two name pointers are only written, never read.
            if (quickBooksCompanyFileName != null)
            {
                // Reads bytes up to the first zero terminator into a managed string.
                string quickBooksCompanyFile; quickBooksCompanyFile = new string(quickBooksCompanyFileName);

                theParameters = new object[] { quickBooksCompanyFile };
            }
            else
            {
                theParameters = new object[] { };
            }

            using (Sage.Zenvato.Import.QuickBooks.UI.ConversionWizard localForm = Sage.Zenvato.UI.ZenvatoWindowManager.LaunchWindowModal(Sage.Zenvato.DataTypes.DialogID.QuickBooksConversionWizard, theParameters) as Sage.Zenvato.Import.QuickBooks.UI.ConversionWizard)
            {
                // Only an OK result writes to the caller's buffers; any other result leaves them
                // as they were.
                if (localForm.DialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    // The short name is converted to an ANSI copy in unmanaged memory, passed to
                    // sstrcpy with a limit of 256 and freed straight after the copy.
                    System.IntPtr ptrCompanyShortName = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(localForm.CompanyShortName);
                    sbyte* hgTmpCompanyShortName = (sbyte*)ptrCompanyShortName.ToPointer();
                    Module1.sstrcpy(companyShortName, hgTmpCompanyShortName, 256);
                    System.Runtime.InteropServices.Marshal.FreeHGlobal((System.IntPtr)hgTmpCompanyShortName);

                    // The long name uses a limit of 40 rather than 256, so the two caller buffers
                    // are bounded differently.
                    System.IntPtr ptrCompanyLongName = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(localForm.CompanyLongName);
                    sbyte* hgTmpCompanyLongName = (sbyte*)ptrCompanyLongName.ToPointer();
                    Module1.sstrcpy(companyLongName, hgTmpCompanyLongName, 40);
                    System.Runtime.InteropServices.Marshal.FreeHGlobal((System.IntPtr)hgTmpCompanyLongName);

                    return true;
                }
            }
        }
        catch (Exception theException)
        {
            HandleManagedException(theException);
        }
        // Reached after a non-OK close or a handled exception.
        return false;
    }
    internal static void LaunchWarmStart()
    {
        Sage.Zenvato.UI.ApplicationSession.LaunchWarmStart();
    }
    /// <summary>
    /// Page 0 is the default start; each wrapper below passes the Page of a newly created option
    /// object instead.
    /// </summary>
    internal static void ShowPayrollWizard()
    {
        ShowPayrollWizard(0);
    }
    internal static void ShowPayrollWizardNavAidWizard()
    {
        // The NavAid and Menu wrappers differ only in which option class supplies the starting
        // page.
        ShowPayrollWizard(new Sage.Zenvato.Payroll.BusinessLogic.NavAidWizardOption().Page);
    }
    internal static void ShowPayrollWizardNavAidBenefits()
    {
        ShowPayrollWizard(new Sage.Zenvato.Payroll.BusinessLogic.NavAidBenefitsOption().Page);
    }
    internal static void ShowPayrollWizardNavAidTaxes()
    {
        ShowPayrollWizard(new Sage.Zenvato.Payroll.BusinessLogic.NavAidTaxesOption().Page);
    }
    internal static void ShowPayrollWizardMenuWizard()
    {
        ShowPayrollWizard(new Sage.Zenvato.Payroll.BusinessLogic.MenuWizardOption().Page);
    }
    internal static void ShowPayrollWizardMenuBenefits()
    {
        ShowPayrollWizard(new Sage.Zenvato.Payroll.BusinessLogic.MenuBenefitsOption().Page);
    }
    internal static void ShowPayrollWizardMenuTaxes()
    {
        ShowPayrollWizard(new Sage.Zenvato.Payroll.BusinessLogic.MenuTaxesOption().Page);
    }
    /// <summary>
    /// Opens the payroll wizard modally at the given page, provided the user has enough access to
    /// both payroll permissions.
    /// </summary>
    internal static void ShowPayrollWizard(int initialPageID)
    {

        // Both levels must be above 3; for example, levels 4 and 3 fail the second test and show
        // the warning instead.
        if ((int)Sage.Zenvato.BusinessLogic.CompanyContext.Instance.CurrentUser.GetAccessLevel(PermissionType.View2010Payroll) > 3
            && (int)Sage.Zenvato.BusinessLogic.CompanyContext.Instance.CurrentUser.GetAccessLevel(PermissionType.View2010PayrollTaxes) > 3)
        {
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                // The page id travels as the only launch parameter, and the form is disposed once
                // the modal window closes.
                using (System.Windows.Forms.Form theForm = Sage.Zenvato.UI.ZenvatoWindowManager.LaunchWindowModal(Sage.Zenvato.DataTypes.DialogID.PayrollWizard, new object[] { initialPageID }))
                {
                }
            }
            catch (Sage.Zenvato.Common.AccessProhibitedException)
            {
            }
            catch (Exception theException)
            {
                HandleManagedException(theException);
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }
        else
        {
            ShowMessageDialog(6595, (int)System.Windows.Forms.MessageBoxIcon.Exclamation, (int)Sage.Framework.EFT.MessageBoxExButtons.Help);
        }
    }

    internal static void ShowWebMailConfig()
    {
        // Shown modally with no explicit owner window.
        new Sage.Zenvato.UI.WebEmail.WebMailConfig().ShowDialog();
    }
    /// <summary>
    /// The return attribute makes the bool a single byte for the native caller; this method and the
    /// settings method below return false whatever the interface call does.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool Office365Sync()
    {
        Sage.Zenvato.UI.SageOverDrive.OverDriveInterface.Office365Sync();
        return false;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool Office365Settings()
    {
        Sage.Zenvato.UI.SageOverDrive.OverDriveInterface.Office365Settings();
        return false;
    }
    internal static void OnDemandOffice365Sync()
    {
        Sage.Zenvato.UI.SageOverDrive.OverDriveInterface.OnDemandOffice365Sync();
    }
    internal static void DisconnectOffice365Sync()
    {
        Sage.Zenvato.UI.SageOverDrive.OverDriveInterface.DisconnectOffice365Sync();
    }
    internal static void LogOffice365Sync()
    {
        Sage.Zenvato.UI.SageOverDrive.OverDriveInterface.LogOffice365Sync();
    }
    /// <summary>
    /// This check and the manual sync check pass the controller's result straight through.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CheckErrorOffice365ConnectWizard()
    {
        return Sage.Zenvato.UI.SageOverDrive.OverDriveController.CheckErrorOffice365ConnectWizard();
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CheckErrorOffice365ManualSync()
    {
        return Sage.Zenvato.UI.SageOverDrive.OverDriveController.CheckErrorOffice365ManualSync();
    }
    internal static void ShowDataSyncWarning()
    {
        Sage.Zenvato.UI.SageOverDrive.OverDriveController.ShowDataSyncWarningForSageDrive();
    }
    internal static void ConfigureCloudBackup()
    {
        Sage.Zenvato.UI.SageOverDrive.OverDriveInterface.ConfigureCloudBackup();    
    }
    internal static void RunOnDemandBackup()
    {
        Sage.Zenvato.UI.SageOverDrive.OverDriveInterface.RunOnDemandBackup();
    }
    /// <summary>
    /// These parameterless entry points forward null to the one-argument overload of the same name.
    /// </summary>
    internal static void ShowChangeIdDialog()
    {
        ShowChangeIdDialog(null);
    }
    internal static void ShowRemoteOnboardingWizard()
    {
        ShowRemoteOnboardingWizard(null);
    }
    internal static void ShowRebaseDialog()
    {
        Sage.Zenvato.UI.SageDrive.RebaseController.ShowRebaseDialog();
    }
    internal static void ShowRebaseUploadPrompt()
    {
        try
        {
            // The prompt is owned by the main window, and its exceptions are handled here rather
            // than reaching the native caller.
            Sage.Zenvato.UI.SageDrive.RebaseUploadPrompt.ShowWindow(Sage.Zenvato.UI.ApplicationSession.MainWindow);
        }
        catch (Exception theException)
        {
            HandleManagedException(theException);
        }
    }
    internal static void OpenManagementCenter()
    {
        // AppSettings returns null for a missing key, and that null is passed on to LaunchURL
        // unchanged.
        var managementCenter = System.Configuration.ConfigurationSettings.AppSettings["SageDriveManagementCenterURL"];

        Sage.Zenvato.Common.WebUtility.LaunchURL(managementCenter);
    }
    internal static void ShowEndSharingDialog()
    {
        ShowEndSharingDialog(null);
    }
    internal static void ShowPauseSharingDialog()
    {
        ShowPauseSharingDialog(null);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool PauseSharing()
    {
        return Sage.Zenvato.UI.SageDrive.SageDriveController.PauseSharing();
    }
    internal static void ShowResumeRebaseUploadProgress([MarshalAs(UnmanagedType.U1)] bool showSuccessMessage)
    {
        try
        {
            // The success flag goes to the dialog's constructor; the dialog is owned by
            // GetOwnerWindow and disposed when it closes.
            using (var dlg = new Sage.Zenvato.UI.SageDrive.ResumeRebaseUploadProgress(showSuccessMessage))
            {
                dlg.ShowDialog(GetOwnerWindow());
            }
        }
        catch (Exception theException)
        {
            HandleManagedException(theException);
        }
    }
    internal static void ShowPauseResumeNonOwnerMessage()
    {
        ShowPauseResumeNonOwnerMessage(null);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsPausedCompanyClosingCanceled()
    {
        // Only Cancel counts as canceled; OK or any other result lets the closing go ahead. The
        // two data-sync variants below follow the same rule.
        return ShowPausedCompanyClosingWarning(null) == System.Windows.Forms.DialogResult.Cancel;
    }
    internal static void PerformUploadProgress()
    {
        Sage.Zenvato.UI.SageDrive.SageDriveProgress.PerformUploadProgress();
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsPausedCompanyClosingWithDataSyncCanceled()
    {
        return ShowPausedCompanyClosingWarningWithDataSync(null) == System.Windows.Forms.DialogResult.Cancel;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsActiveCompanyCloseWithDataSyncCanceled()
    {
        return ShowActiveCompanyCloseWarningWithDataSync(null) == System.Windows.Forms.DialogResult.Cancel;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ShowCompanyInaccessibleMessage(int errorType, sbyte* owner, sbyte* companyName)
    {
        bool result = false;
        try
        {
            // Both pointers are read as zero-terminated strings, while the error type is passed on
            // unchanged.
            using (var dlg = new Sage.Zenvato.UI.SageDrive.SageDriveCompanyInaccessibleMessage(errorType, new string(owner), new string(companyName)))
            {
                var localOwner = GetOwnerWindow();
                dlg.ShowDialog(localOwner);
                result = dlg.DialogResult == System.Windows.Forms.DialogResult.OK;
            }
        }
        catch (Exception theException)
        {
            HandleManagedException(theException);
        }
        return result;
    }
    internal static void ShowLogOutOtherUsersProgress()
    {
        ShowLogOutOtherUsersProgress(null);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool yh(sbyte* CzUserID, [MarshalAs(UnmanagedType.U1)] bool modal, ATL.ba* szNewPassword)
    {
        bool userNeedsPasswordReset = false;

        // The caller's string is cleared first, so after a cancel or an exception it holds an
        // empty value rather than stale text.
        EmptySimpleString((ATL.bb*)szNewPassword);

        try
        {
            Sage.Zenvato.UI.Users.Forms.ChangePassword dlg = new Sage.Zenvato.UI.Users.Forms.ChangePassword(new string(CzUserID), modal);

            CWnd* mainWnd = AfxGetMainWnd();
            // Reads the 32-bit value at byte offset 32 of the main window object and uses it as
            // the owner handle; a null main window gives handle 0.
            IntPtr owner = new IntPtr(mainWnd == null ? 0 : *(int*)((byte*)mainWnd + 32));
            Sage.DALRONO.RALNONO.Framework.UI.NativeWindowWrapper ownerWindow = new Sage.DALRONO.RALNONO.Framework.UI.NativeWindowWrapper(owner);

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // The flag is set before the copy, so it reflects the dialog result even if the copy
            // then throws.
            if (dlg.ShowDialog(ownerWindow) == System.Windows.Forms.DialogResult.OK)
            {
                userNeedsPasswordReset = true;

                // The new password gets an ANSI copy in unmanaged memory, is handed to SetString
                // and freed straight after.
                IntPtr newPasswordValue = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(dlg.NewPassword);

                SetString((ATL.bb*)szNewPassword, (sbyte*)newPasswordValue);
                System.Runtime.InteropServices.Marshal.FreeHGlobal(newPasswordValue);
            }

            // The normal path returns here, so only a handled exception reaches the cursor reset
            // below.
            return userNeedsPasswordReset;
        }
        catch (Exception theException)
        {
            HandleManagedException(theException);
        }

        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

        return userNeedsPasswordReset;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool yi(sbyte* CzUserID, sbyte* szPasswordTypedByUser)
    {
        return Sage.Zenvato.UI.Users.Forms.ChangePassword.CheckExpiredPassword(new string(CzUserID), new string(szPasswordTypedByUser));
    }
    internal static unsafe void yj(sbyte* CzPass)
    {
        // Create runs before the string is read, so it is called even for an empty password.
        CSecurePasswordSingleton.Create();

        // Copies characters until a zero terminator; bytes 0x80 and above, which read as negative
        // sbyte values, are added like any other character.
        sbyte current = *CzPass;

        // An empty string adds no characters.
        if (current != 0)
        {
            sbyte* temp = CzPass;
            do
            {
                CSecurePasswordSingleton.AddChar(current);
                temp++;
                current = *temp;
            }
            while (current != 0);
        }
    }
    internal static unsafe void yk(cb* szUserPassword)
    {
        // Passes the caller's buffer to the same singleton that yj adds characters to.
        CSecurePasswordSingleton.GetPassword(szUserPassword);
    }
    /// <summary>
    /// Returns 0 when the user and password both validate, or the error value carried by a name or
    /// password validation exception.
    /// </summary>
    internal static unsafe int yl(sbyte* CzUserID, sbyte* szPasswordTypedByUser)
    {
        Sage.Zenvato.BusinessLogic.User user = new Sage.Zenvato.BusinessLogic.User();
        // Loading runs outside the try, so any exception it throws goes to the caller rather than
        // becoming an error code.
        user.LoadUserBasedOnCredentials(new string(CzUserID), new string(szPasswordTypedByUser));

        try
        {
            // User validation runs first, so a name error is returned before the password is
            // checked.
            user.ValidateUser();
            user.ValidatePassword(new string(szPasswordTypedByUser));
            return 0;
        }
        catch (Sage.Zenvato.BusinessLogic.UserNameValidationException theException)
        {
            // Exceptions of any type other than these two are not caught and reach the caller.
            return (int)(theException.Error);
        }
        catch (Sage.Zenvato.BusinessLogic.UserPasswordValidationException theException)
        {
            return (int)(theException.Error);
        }
    }
    internal static unsafe sbyte* ym()
    {
        // The salt's ANSI copy is allocated with StringToHGlobalAnsi and not freed here; the
        // caller owns it and must release it with the matching HGlobal free.
        return (sbyte*)Marshal.StringToHGlobalAnsi(Sage.Zenvato.BusinessLogic.PTKmsServices.GetRandomSalt()).ToPointer();
    }
    /// <summary>
    /// Hashes data1 with a salt. With genSalt set, a new salt is generated and written into data2;
    /// without it, data2 is read as the salt. The hash comes back as a caller-owned unmanaged ANSI
    /// string.
    /// </summary>
    internal static unsafe sbyte* yn(sbyte* data1, ce* data2, [MarshalAs(UnmanagedType.U1)] bool genSalt)
    {
        string dataString; dataString = new string(data1);
        string saltSeedString;
        if (genSalt)
        {
            // The generated salt is both stored for the caller and used as the seed for this hash.
            saltSeedString = Sage.Zenvato.BusinessLogic.PTKmsServices.GetRandomSalt();

            IntPtr ptrTemp = Marshal.StringToHGlobalAnsi(saltSeedString);
            sbyte* stmp = (sbyte*)ptrTemp;

            // The copy into data2 is bounded to 89 bytes, terminator included.
            strcpy_s((sbyte*)data2, 89, stmp);

            // Only the temporary copy is freed; the salt now lives in data2.
            Marshal.FreeHGlobal((IntPtr)stmp);
        }
        else
        {
            // In this branch data2 must already hold a zero-terminated salt, such as one written
            // by an earlier call with genSalt set.
            saltSeedString = new string((sbyte*)data2);
        }
        // As in ym, the returned allocation passes to the caller.
        return (sbyte*)Marshal.StringToHGlobalAnsi(Sage.Zenvato.BusinessLogic.PTKmsServices.HashData(dataString, saltSeedString)).ToPointer();
    }
    internal static void ShowEmailSettings()
    {
        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

        // The single parameter is the string "0", not a number.
        object[] parms = { "0" };

        try
        {
            Sage.Zenvato.UI.ZenvatoWindowManager.LaunchWindow(Sage.Zenvato.DataTypes.DialogID.EmailSettings, parms);
        }
        catch (Exception theException)
        {
            HandleManagedException(theException);
        }

        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
    }
    internal static void ShowAddOns()
    {
        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

        // Same launch pattern as email settings: one string parameter "0" and a modeless window.
        object[] parms = { "0" };

        try
        {
            Sage.Zenvato.UI.ZenvatoWindowManager.LaunchWindow(Sage.Zenvato.DataTypes.DialogID.AddOns, parms);
        }
        catch (Exception theException)
        {
            HandleManagedException(theException);
        }

        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
    }
    internal static void ShowMarketPlace(int destinationPage)
    {
        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

        Sage.Zenvato.DataTypes.MarketPlaceTargets targetPage; targetPage = default(Sage.Zenvato.DataTypes.MarketPlaceTargets);
        try
        {
            // The integer is cast straight to MarketPlaceTargets with no range check before it is
            // passed on.
            targetPage = (Sage.Zenvato.DataTypes.MarketPlaceTargets)destinationPage;
        }
        catch (System.ArgumentOutOfRangeException)
        {
            targetPage = default(Sage.Zenvato.DataTypes.MarketPlaceTargets);
        }

        // Parameters are the int 0 followed by the target page, in that order.
        object[] parms = { 0, targetPage };

        try
        {
            Sage.Zenvato.UI.ZenvatoWindowManager.LaunchWindow(Sage.Zenvato.DataTypes.DialogID.MarketPlace, parms);
        }
        catch (Exception theException)
        {
            HandleManagedException(theException);
        }

        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
    }
    internal static void ShowBillTicketsPreferences()
    {
        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

        // Both values are passed as strings, so ignoreStatus is the text "False", not a bool.
        string selectedModuleName; selectedModuleName = "BillTickets";
        string ignoreStatus; ignoreStatus = "False";
        object[] parms = { selectedModuleName, ignoreStatus };

        try
        {
            Sage.Zenvato.UI.ZenvatoWindowManager.LaunchWindow(Sage.Zenvato.DataTypes.DialogID.SystemPreferences, parms);
        }
        catch (Exception theException)
        {
            HandleManagedException(theException);
        }

        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
    }
    internal static void yt()
    {
        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

        try
        {
            // Opens the ConvertDemo window modelessly with no parameters, using the same cursor
            // and exception handling as the launches above.
            Sage.Zenvato.UI.ZenvatoWindowManager.LaunchWindow(Sage.Zenvato.DataTypes.DialogID.ConvertDemo);
        }
        catch (Exception theException)
        {
            HandleManagedException(theException);
        }

        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsPrimaryZenvatoInstance()
    {
        return Sage.Zenvato.UI.ZenvatoInstanceManager.Instance.IsPrimaryZenvato;
    }
    internal static unsafe void DisplayMultiLimitNotification(uint handle, [MarshalAs(UnmanagedType.U1)] bool isSpecific, sbyte* info)
    {
        // The handle stays a uint and the info text is read as a zero-terminated string.
        Sage.Zenvato.UI.ZenvatoInstanceManager.Instance.DisplayMultiLimitNotification(handle, isSpecific, new string(info));
    }

    internal static void LaunchAutomaticBackup()
    {
        // The access level must be above zero; this method has no try/catch, so exceptions from
        // the backup helper reach the caller.
        if ((int)Sage.Zenvato.BusinessLogic.CompanyContext.Instance.CurrentUser.GetAccessLevel(PermissionType.AccessBackup) > 0)
        {
            Sage.Zenvato.UI.AutomaticBackupHelper.LaunchAutomaticBackup();
        }
        else
        {
            ShowMessageDialog(6595, (int)System.Windows.Forms.MessageBoxIcon.Exclamation, (int)Sage.Framework.EFT.MessageBoxExButtons.Help);
        }
    }

    internal static void ShowCompanyCheckMaintenance()
    {
        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

        try
        {
            // Modal launch with no parameters; the form is disposed when it closes and the cursor
            // is reset after the catch.
            using (Sage.Zenvato.UI.Maintenance.BaseMaintenanceView localForm = Sage.Zenvato.UI.ZenvatoWindowManager.LaunchWindowModal(Sage.Zenvato.DataTypes.DialogID.CompanyCheckMaintenance) as Sage.Zenvato.UI.Maintenance.BaseMaintenanceView)
            {
            }
        }
        catch (Exception theException)
        {
            HandleManagedException(theException);
        }

        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
    }
    internal static void CheckForIdleLockout()
    {
        Sage.Zenvato.UI.IdleLockoutMessageFilter.Instance.CheckForIdleLockout();
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CheckFeatureObsolete(sbyte* featureName)
    {
        // The second argument is always false; a feature that is not obsolete returns false and
        // shows no dialog.
        if (Sage.Zenvato.Common.ObsoleteService.IsFeatureObsolete(new string(featureName), false))
        {
            // Buttons value 0 here, unlike Help in the access-denied warnings; returns true so
            // the caller can stop using the feature.
            ShowMessageDialog(20386, (int)System.Windows.Forms.MessageBoxIcon.Exclamation, 0);
            return true;
        }
        return false;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CheckFASDownloadConnection(sbyte* czPhoneNumber, sbyte* czURL)
    {
        bool result = false;
        // The window is created with the URL, and its connectionAvailable value is checked before
        // the dialog is shown.
        using (Sage.Zenvato.UI.FASDownloadWindow fasDownloadWindow = new Sage.Zenvato.UI.FASDownloadWindow(new string(czURL)))
        {
            if (!fasDownloadWindow.connectionAvailable)
            {
                // The phone number is set only in the failure case, before the dialog is shown.
                fasDownloadWindow.contactPhone = new string(czPhoneNumber);
                fasDownloadWindow.ShowDialog();
            }
            // The result is read after any dialog has closed, so the value at that moment is what
            // gets returned.
            result = fasDownloadWindow.connectionAvailable;
        }
        return result;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ShowFASUpdateMessage([MarshalAs(UnmanagedType.U1)] bool checkForBestFASFirstStep)
    {
        bool userWantsToUpgrade = false;
        // Both checks must pass before the message appears; && skips VerifyPeriod when the version
        // check fails, and false is returned without a dialog.
        if (Sage.Zenvato.Common.FASVersionUtility.IsFASCurrentVersion(checkForBestFASFirstStep) && Sage.Zenvato.Common.FASVersionUtility.VerifyPeriod())
        {
            using (Sage.Zenvato.UI.FASUpdateMessage fasUpdateMessage = new Sage.Zenvato.UI.FASUpdateMessage())
            {
                fasUpdateMessage.ShowDialog();
                // The choice is read before the form is disposed at the end of the using block.
                userWantsToUpgrade = fasUpdateMessage.UserWantsToUpgrade;
            }
        }
        return userWantsToUpgrade;
    }
    internal static void UpdateFASNextCheckDate()
    {
        // Passes the enum's default value, 0, as the remind-me interval.
        Sage.Zenvato.Common.FASVersionUtility.UpdateNextCheckDate(default(Sage.Zenvato.DataTypes.FASRemindMeIn));
    }
    internal static void LaunchCustomerSupportLearnMore()
    {
        Sage.Zenvato.Common.TrackedURLUtilities.LaunchTrackUrlForCustSupLearnMore();
    }
    internal static void CheckForThirdPartyAccess()
    {
        Sage.Zenvato.UI.API.ThirdPartyApplicationAccessController.CheckForThirdPartyAccess();
    }
    internal static void DoActiveOnlineUpdateCheck()
    {
        // The active check is given the main window as its owner, while the passive check below is
        // given none.
        System.Windows.Forms.IWin32Window mWindow = Sage.Zenvato.UI.ApplicationSession.MainWindow;
        Sage.Zenvato.OnlineUpdate.ActiveOnlineUpdateCheck onlineUpdateCheck =
            new Sage.Zenvato.OnlineUpdate.ActiveOnlineUpdateCheck();
        onlineUpdateCheck.DoActiveCheck(mWindow);
    }
    internal static void DoPassiveOnlineUpdateCheck()
    {
        // The passive check and ExecuteProductAndServices each build a new CheckForOnlineUpdates
        // with false.
        var onlineUpdateCheck =
            new Sage.Zenvato.OnlineUpdate.UI.CheckForOnlineUpdates(false);
        onlineUpdateCheck.DoPassiveCheck();
    }
    internal static void LogOnlineUpdateDisabled()
    {
        Sage.Zenvato.OnlineUpdate.BusinessLogic.LoggingOnlineUpdate.LogOnlineUpdateDisabled();
    }

    internal static void zm()
    {
       // Logs through the same online-update logging class as LogOnlineUpdateDisabled.
       Sage.Zenvato.OnlineUpdate.BusinessLogic.LoggingOnlineUpdate.LogErrorTrialVersion();
    }

    internal static void ExecuteProductAndServices()
    {
        var onlineUpdateCheck =
            new Sage.Zenvato.OnlineUpdate.UI.CheckForOnlineUpdates(false);
        onlineUpdateCheck.ExecuteProductAndServices();
    }

    internal static void ShowTopics()
    {
        // Same access pattern as the other launches: a level above zero opens the window
        // modelessly, and zero shows the shared warning.
        if ((int)Sage.Zenvato.BusinessLogic.CompanyContext.Instance.CurrentUser.GetAccessLevel(PermissionType.AccessTopicList) > 0)
        {
            try
            {
                Sage.Zenvato.UI.ZenvatoWindowManager.LaunchWindow(Sage.Zenvato.DataTypes.DialogID.Topics);
            }
            catch (Exception theException)
            {
                HandleManagedException(theException);
            }
        }
        else
        {
            ShowMessageDialog(6595, (int)System.Windows.Forms.MessageBoxIcon.Exclamation, (int)Sage.Framework.EFT.MessageBoxExButtons.Help);
        }
    }
    
    internal static int zq(int transactionDateMonth, int transactionDateYear)
    {
        // Month and year are passed through in that order, and the count comes back unchanged.
        return Sage.Zenvato.BusinessLogic.PayrollService.GetCurrentNumOfUniqueEmployeesPerMonthAndYear(transactionDateMonth, transactionDateYear);
    }
    internal static int zs()
    {
        return Sage.Zenvato.BusinessLogic.Collections.EmployeeList.GetNumberOfActiveEmployees();
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool zt(int transactionDateMonth, int transactionDateYear, int employeeNumber)
    {
        // Passes month, year and employee number in that order and returns the service's answer.
        return Sage.Zenvato.BusinessLogic.PayrollService.IsEmployeeUniqueThisMonthAndYear(transactionDateMonth, transactionDateYear, employeeNumber);
    }
    internal static unsafe int GetVendorAPPaymentMethod(ATL.ba* vendorID)
    {
        // The vendor id is read from the caller's string object through GetString and then copied
        // into a managed string.
        string v = new string(Module1.GetString((ATL.bb*)vendorID));
        return Sage.Zenvato.BusinessLogic.Vendor.VendorAPPaymentMethod(v);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool zw()
    {
        // Returns the trial screen's result as it is.
        if (Sage.Zenvato.UI.Activation.TrialController.ShowTrialStartupScreen())
        {
            return true;
        }

        return false;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsAIDCAvailableAndOnboarded()
    {
        return Sage.Zenvato.BusinessLogic.AIDocCapture.AIDocCaptureModel.IsAIDCAvailableAndOnboarded;
    }
    internal static unsafe void DownloadAndShowInvoiceDoc(_GUID* orchestrationId, ATL.ba* filename)
    {
        // The pointer cast reuses the 16-byte GUID layout, which matches System.Guid, so no
        // field-by-field conversion is needed.
        Guid guid = *(Guid*)orchestrationId;
        // The file name is read through GetString, the same way as the vendor id.
        string filenameStr; filenameStr = new string(Module1.GetString((ATL.bb*)filename));
        Sage.Zenvato.AIDocCapture.AIDocCaptureController.DownloadAndShowInvoiceDoc(guid, filenameStr);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ConfirmAIDCCreditUsage()
    {
        return Sage.Zenvato.AIDocCapture.AIDocCaptureUtils.ConfirmAIDCCreditUsage();
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsAIDCTransRegistered(_GUID* orchestrationId)
    {
        // Uses the same GUID cast as the download method above before the registration lookup.
        Guid guid = *(Guid*)orchestrationId;
        return Sage.Zenvato.AIDocCapture.AIDocCaptureUtils.IsAIDCTransRegistered(guid);
    }
}
