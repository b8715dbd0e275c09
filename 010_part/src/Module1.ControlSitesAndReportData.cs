/*
 * Bridges native callers to managed code: most functions take raw native pointers, read fields at
 * fixed byte offsets and forward the values to managed services, dialogs or controls. Native GUIDs
 * and 8-bit strings are rebuilt as managed Guid and string values before document-capture calls.
 * Managed objects kept inside native structures are reached through GCHandles stored as 32-bit
 * ints; the Get and Deref helpers resolve them, and the Destruct helpers free them and then zero
 * the field. The process-flow host and control-site functions chain these lookups, and
 * report-specific data is a run of 43-byte typed-value slots read and written at fixed offsets.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.VisualC;
using Microsoft.VisualC.MFC;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.InterOp.Managed;
using Sage.Zenvato.OnlineUpdate;
using Sage.Zenvato.Payroll;
using Sage.Zenvato.PlatformServices;
using Sage.Zenvato.UI;
using Sage.Zenvato.UI.Open;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.UI;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using Sage.Zenvato.AIDocCapture;
using Sage.Zenvato.DataTypes.Open;
using Sage.Zenvato.UI.SageDrive;
using Sage.Zenvato.UI.CloudOnboarding;
using Sage.Zenvato.UI.Tasks.ProcessFlow;

internal partial class Module1 {
    /// <summary>
    /// Rebuilds two managed Guids and a string from native memory, then passes them to
    /// AIDocCaptureUtils.SaveAIDCTransaction with the file name between the two Guids. None of the
    /// pointers is checked, so each must point to readable native data.
    /// </summary>
    internal static unsafe void SaveAIDCTransaction(_GUID* orchestrationId, cf* fileName, _GUID* jrnlGuid) {
        Guid orchestrationGuid;
        Guid journalGuid;
        string sFileName;
        // Reads the native _GUID layout field by field: bytes 0-3 as Data1, bytes 4-5 and 6-7 as
        // Data2 and Data3, and bytes 8-15 one at a time as Data4. Reading Data1 through an int
        // pointer in host byte order keeps its value, so the managed Guid equals the native one.
        orchestrationGuid = new Guid((uint)(*(int*)orchestrationId),
                *(ushort*)((nint)orchestrationId + 4), 
                *(ushort*)((nint)orchestrationId + 6), 
                *(byte*)((nint)orchestrationId + 8), 
                *(byte*)((nint)orchestrationId + 9), 
                *(byte*)((nint)orchestrationId + 10), 
                *(byte*)((nint)orchestrationId + 11), 
                *(byte*)((nint)orchestrationId + 12), 
                *(byte*)((nint)orchestrationId + 13), 
                *(byte*)((nint)orchestrationId + 14), 
                *(byte*)((nint)orchestrationId + 15));
        // The journal Guid is rebuilt with the same 16-byte field mapping as the orchestration
        // Guid above.
        journalGuid = new Guid((uint)(*(int*)jrnlGuid), 
                *(ushort*)((nint)jrnlGuid + 4), 
                *(ushort*)((nint)jrnlGuid + 6), 
                *(byte*)((nint)jrnlGuid + 8), 
                *(byte*)((nint)jrnlGuid + 9), 
                *(byte*)((nint)jrnlGuid + 10), 
                *(byte*)((nint)jrnlGuid + 11), 
                *(byte*)((nint)jrnlGuid + 12), 
                *(byte*)((nint)jrnlGuid + 13), 
                *(byte*)((nint)jrnlGuid + 14), 
                *(byte*)((nint)jrnlGuid + 15));
        // The file name is read as a null-terminated 8-bit string, so the native buffer must end
        // with a zero byte.
        sFileName = new string((sbyte*)fileName);
        AIDocCaptureUtils.SaveAIDCTransaction(orchestrationGuid, sFileName, journalGuid);
    }

    /// <summary>
    /// Rebuilds the orchestration Guid inline with the same byte mapping as SaveAIDCTransaction.
    /// The journal type is read as a 4-byte int and cast by number to the managed JournalExType, so
    /// the native and managed enums must keep the same numeric values.
    /// </summary>
    internal static unsafe void RegisterAIDCTransInReview(_GUID* orchestrationId, JournalExType* journalExType) {
        AIDocCaptureController.RegisterAIDCTransInReview(
                new Guid(
                        (uint)(*(int*)orchestrationId), 
                        *(ushort*)((nint)orchestrationId + 4), 
                        *(ushort*)((nint)orchestrationId + 6), 
                        *(byte*)((nint)orchestrationId + 8), 
                        *(byte*)((nint)orchestrationId + 9), 
                        *(byte*)((nint)orchestrationId + 10), 
                        *(byte*)((nint)orchestrationId + 11), 
                        *(byte*)((nint)orchestrationId + 12), 
                        *(byte*)((nint)orchestrationId + 13), 
                        *(byte*)((nint)orchestrationId + 14), 
                        *(byte*)((nint)orchestrationId + 15)), 
                (Sage.Zenvato.DataTypes.JournalExType)(*(int*)journalExType));
    }

    /// <summary>
    /// Mirrors RegisterAIDCTransInReview exactly, with the same Guid rebuild and enum cast, so a
    /// pair of calls with the same arguments refers to the same transaction key.
    /// </summary>
    internal static unsafe void UnregisterAIDCTransInReview(_GUID* orchestrationId, JournalExType* journalExType) {
        AIDocCaptureController.UnregisterAIDCTransInReview(
                new Guid(
                        (uint)(*(int*)orchestrationId), 
                        *(ushort*)((nint)orchestrationId + 4), 
                        *(ushort*)((nint)orchestrationId + 6), 
                        *(byte*)((nint)orchestrationId + 8), 
                        *(byte*)((nint)orchestrationId + 9), 
                        *(byte*)((nint)orchestrationId + 10), 
                        *(byte*)((nint)orchestrationId + 11), 
                        *(byte*)((nint)orchestrationId + 12), 
                        *(byte*)((nint)orchestrationId + 13), 
                        *(byte*)((nint)orchestrationId + 14), 
                        *(byte*)((nint)orchestrationId + 15)), 
                (Sage.Zenvato.DataTypes.JournalExType)(*(int*)journalExType));
    }

    /// <summary>
    /// Only the orchestration Guid identifies the registration to delete; it is rebuilt with the
    /// same 16-byte mapping as the methods above.
    /// </summary>
    internal static unsafe void DeleteRegisteredAIDCTrans(_GUID* orchestrationId) {
        AIDocCaptureUtils.DeleteRegisteredAIDCTrans(
                new Guid(
                        (uint)(*(int*)orchestrationId), 
                        *(ushort*)((nint)orchestrationId + 4), 
                        *(ushort*)((nint)orchestrationId + 6), 
                        *(byte*)((nint)orchestrationId + 8), 
                        *(byte*)((nint)orchestrationId + 9), 
                        *(byte*)((nint)orchestrationId + 10), 
                        *(byte*)((nint)orchestrationId + 11), 
                        *(byte*)((nint)orchestrationId + 12), 
                        *(byte*)((nint)orchestrationId + 13), 
                        *(byte*)((nint)orchestrationId + 14), 
                        *(byte*)((nint)orchestrationId + 15)));
    }

    /// <summary>
    /// Shows a modal form and returns its DialogResult, or DialogResult.None if anything throws. If
    /// the constructor throws, form stays null, the null-conditional Dispose is skipped and None is
    /// returned; if ShowDialog throws, the exception goes to HandleManagedException instead of the
    /// caller.
    /// </summary>
    internal static DialogResult ShowChangeIdDialog(IWin32Window forceOwner) {
        SageDriveChangeId form = null;
        DialogResult dRet = DialogResult.None;
        try {
            form = new SageDriveChangeId();
            IWin32Window owner;
            // A caller-supplied owner takes priority; only when it is null does GetOwnerWindow
            // choose one.
            if (forceOwner != null) {
                owner = forceOwner;
            }
            else {
                owner = GetOwnerWindow();
            }
            form.ShowDialog(owner);
            // The result is read from the form after ShowDialog returns, and before the finally
            // block disposes it.
            dRet = form.DialogResult;
        }
        catch (Exception exc) {
            HandleManagedException(exc);
        }
        finally {
            ((IDisposable)form)?.Dispose();
        }
        // dRet keeps its initial None on every path where an exception was handled.
        return dRet;
    }

    /// <summary>
    /// This dialog uses the same owner fallback, exception handling and disposal as ShowChangeIdDialog.
    /// </summary>
    internal static DialogResult ShowRemoteOnboardingWizard(IWin32Window forceOwner) {
        RemoteOnboardingWizard form = null;
        DialogResult dRet = DialogResult.None;
        try {
            form = new RemoteOnboardingWizard();
            IWin32Window owner;
            if (forceOwner != null) {
                owner = forceOwner;
            }
            else {
                owner = GetOwnerWindow();
            }
            form.ShowDialog(owner);
            dRet = form.DialogResult;
        }
        catch (Exception exc) {
            HandleManagedException(exc);
        }
        finally {
            ((IDisposable)form)?.Dispose();
        }
        return dRet;
    }

    /// <summary>
    /// This dialog uses the same owner fallback, exception handling and disposal as ShowChangeIdDialog.
    /// </summary>
    internal static DialogResult ShowEndSharingDialog(IWin32Window forceOwner) {
        SageDriveEndSharing form = null;
        DialogResult dRet = DialogResult.None;
        try {
            form = new SageDriveEndSharing();
            IWin32Window owner;
            if (forceOwner != null) {
                owner = forceOwner;
            }
            else {
                owner = GetOwnerWindow();
            }
            form.ShowDialog(owner);
            dRet = form.DialogResult;
        }
        catch (Exception exc) {
            HandleManagedException(exc);
        }
        finally {
            ((IDisposable)form)?.Dispose();
        }
        return dRet;
    }

    /// <summary>
    /// This dialog uses the same owner fallback, exception handling and disposal as ShowChangeIdDialog.
    /// </summary>
    internal static DialogResult ShowPauseSharingDialog(IWin32Window forceOwner) {
        SageDrivePauseSharing form = null;
        DialogResult dRet = DialogResult.None;
        try {
            form = new SageDrivePauseSharing();
            IWin32Window owner;
            if (forceOwner != null) {
                owner = forceOwner;
            }
            else {
                owner = GetOwnerWindow();
            }
            form.ShowDialog(owner);
            dRet = form.DialogResult;
        }
        catch (Exception exc) {
            HandleManagedException(exc);
        }
        finally {
            ((IDisposable)form)?.Dispose();
        }
        return dRet;
    }

    /// <summary>
    /// This dialog uses the same owner fallback, exception handling and disposal as ShowChangeIdDialog.
    /// </summary>
    internal static DialogResult ShowPauseResumeNonOwnerMessage(IWin32Window forceOwner) {
        SageDrivePauseResumeNonOwnerMessage form = null;
        DialogResult dRet = DialogResult.None;
        try {
            form = new SageDrivePauseResumeNonOwnerMessage();
            IWin32Window owner;
            if (forceOwner != null) {
                owner = forceOwner;
            }
            else {
                owner = GetOwnerWindow();
            }
            form.ShowDialog(owner);
            dRet = form.DialogResult;
        }
        catch (Exception exc) {
            HandleManagedException(exc);
        }
        finally {
            ((IDisposable)form)?.Dispose();
        }
        return dRet;
    }

    /// <summary>
    /// This dialog uses the same owner fallback, exception handling and disposal as ShowChangeIdDialog.
    /// </summary>
    internal static DialogResult ShowPausedCompanyClosingWarning(IWin32Window forceOwner) {
        SageDrivePausedCompanyClosingWarning form = null;
        DialogResult dRet = DialogResult.None;
        try {
            form = new SageDrivePausedCompanyClosingWarning();
            IWin32Window owner;
            if (forceOwner != null) {
                owner = forceOwner;
            }
            else {
                owner = GetOwnerWindow();
            }
            form.ShowDialog(owner);
            dRet = form.DialogResult;
        }
        catch (Exception exc) {
            HandleManagedException(exc);
        }
        finally {
            ((IDisposable)form)?.Dispose();
        }
        return dRet;
    }

    /// <summary>
    /// This dialog uses the same owner fallback, exception handling and disposal as ShowChangeIdDialog.
    /// </summary>
    internal static DialogResult ShowPausedCompanyClosingWarningWithDataSync(IWin32Window forceOwner) {
        SageDrivePausedCompanyClosingWarningWithDataSync form = null;
        DialogResult dRet = DialogResult.None;
        try {
            form = new SageDrivePausedCompanyClosingWarningWithDataSync();
            IWin32Window owner;
            if (forceOwner != null) {
                owner = forceOwner;
            }
            else {
                owner = GetOwnerWindow();
            }
            form.ShowDialog(owner);
            dRet = form.DialogResult;
        }
        catch (Exception exc) {
            HandleManagedException(exc);
        }
        finally {
            ((IDisposable)form)?.Dispose();
        }
        return dRet;
    }

    /// <summary>
    /// This dialog uses the same owner fallback, exception handling and disposal as ShowChangeIdDialog.
    /// </summary>
    internal static DialogResult ShowActiveCompanyCloseWarningWithDataSync(IWin32Window forceOwner) {
        SageDriveActiveCompanyCloseWarningWithDataSync form = null;
        DialogResult dRet = DialogResult.None;
        try {
            form = new SageDriveActiveCompanyCloseWarningWithDataSync();
            IWin32Window owner;
            if (forceOwner != null) {
                owner = forceOwner;
            }
            else {
                owner = GetOwnerWindow();
            }
            form.ShowDialog(owner);
            dRet = form.DialogResult;
        }
        catch (Exception exc) {
            HandleManagedException(exc);
        }
        finally {
            ((IDisposable)form)?.Dispose();
        }
        return dRet;
    }

    /// <summary>
    /// This dialog uses the same owner fallback, exception handling and disposal as ShowChangeIdDialog.
    /// </summary>
    internal static DialogResult ShowLogOutOtherUsersProgress(IWin32Window forceOwner) {
        SageDriveLogOutOtherUsersProgress form = null;
        DialogResult dRet = DialogResult.None;
        try {
            form = new SageDriveLogOutOtherUsersProgress();
            IWin32Window owner;
            if (forceOwner != null) {
                owner = forceOwner;
            }
            else {
                owner = GetOwnerWindow();
            }
            form.ShowDialog(owner);
            dRet = form.DialogResult;
        }
        catch (Exception exc) {
            HandleManagedException(exc);
        }
        finally {
            ((IDisposable)form)?.Dispose();
        }
        return dRet;
    }

    /// <summary>
    /// The window argument is ignored, so every instance gets the same result from GetMFCNetWndMessageMap().
    /// </summary>
    internal static unsafe AFX_MSGMAP* CMFCNetWnd_GetMessageMap(CMFCNetWnd* thisCMFCNetWnd) {
        return GetMFCNetWndMessageMap();
    }

    internal static unsafe void aau(CMFCNetWnd* thisCMFCNetWnd, CDC* pDC) {
    }

    /// <summary>
    /// Returns 1 when the slot at offset 128 holds a control. Otherwise it returns 0 after calling
    /// Default on the window.
    /// </summary>
    internal static unsafe int CMFCNetWnd_OnEraseBkgnd(CMFCNetWnd* thisCMFCNetWnd, CDC* pDC) {
        // dRet starts at 0, so the only way to return 1 is a non-null handle in the slot.
        int dRet;
        bt* control;
        dRet = 0;
        // The handle slot sits 128 bytes into the native window object. This offset must match the
        // layout used by CMFCNetWnd_RemoveHostedControl.
        control = (bt*)((nint)thisCMFCNetWnd + 128);
        if ((object)HostedFormHandle_Get(control) != null) {
            dRet = 1;
        }
        else {
            // Default runs only when no control is hosted; with a control present, this call
            // returns 1 without default processing.
            Default((CWnd*)thisCMFCNetWnd);
        }
        return dRet;
    }

    /// <summary>
    /// Hides and detaches the control held in the slot at offset 128, then repaints the native
    /// window. When the slot is already empty, nothing happens.
    /// </summary>
    internal static unsafe void CMFCNetWnd_RemoveHostedControl(CMFCNetWnd* thisCMFCNetWnd) {
        bt* control;
        Control managedControl;
        control = (bt*)((nint)thisCMFCNetWnd + 128);
        if ((object)HostedFormHandle_Get(control) != null) {
            // The control is hidden before the slot is cleared, because after HostedFormHandle_Assign(control, null) it
            // can no longer be reached from here.
            managedControl = (Control)HostedFormHandle_Deref(control);
            managedControl.Visible = false;
            HostedFormHandle_Assign(control, null);
            // The window handle is read from offset 32 of the native object. A null rectangle
            // invalidates the whole client area and the final 1 asks for the background to be
            // erased, which sends the next erase through the Default path of
            // CMFCNetWnd_OnEraseBkgnd since the slot is now empty.
            InvalidateRect((HWND__*)*(int*)((nint)thisCMFCNetWnd + 32), null, 1);
        }
    }

    /// <summary>
    /// Resolves the GCHandle stored as an int in the first 4 bytes of the site and returns its
    /// target as a Control. A zero field makes the GCHandle conversion throw
    /// InvalidOperationException, and a target of another type makes the cast throw
    /// InvalidCastException.
    /// </summary>
    [
        SecuritySafeCritical]
    internal static unsafe Control ControlHandle_Get(cn* thisCManagedControlSite) {
        IntPtr intPtr;
        GCHandle gCHandle;
        intPtr = new IntPtr(*(int*)thisCManagedControlSite);
        gCHandle = (GCHandle)intPtr;
        return (Control)gCHandle.Target;
    }

    /// <summary>
    /// Frees the GCHandle held in the first field and writes 0 back. Zeroing means a later
    /// ControlHandle_Get throws instead of reading a freed handle; a second Destruct on the same
    /// object also throws, so it must run once per allocated handle.
    /// </summary>
    [
        DebuggerStepThrough]
    [
        SecurityCritical]
    internal static unsafe void ControlHandle_Destruct(cn* thisCManagedControlSite) {
        IntPtr intPtr;
        GCHandle gCHandle;
        intPtr = new IntPtr(*(int*)thisCManagedControlSite);
        gCHandle = (GCHandle)intPtr;
        gCHandle.Free();
        *(int*)thisCManagedControlSite = 0;
    }

    [
        SecurityCritical]
    [
        DebuggerStepThrough]
    internal static unsafe void HostedFormHandle_Destruct(bt* thisGCHackStruct) {
        IntPtr intPtr;
        GCHandle gCHandle;
        // This method uses the same free-then-zero rule as ControlHandle_Destruct, applied to the first field of the
        // handle struct.
        intPtr = new IntPtr(*(int*)thisGCHackStruct);
        gCHandle = (GCHandle)intPtr;
        gCHandle.Free();
        *(int*)thisGCHackStruct = 0;
    }

    internal static unsafe OpenCompanyViewLauncher* OpenCompanyViewLauncher_Construct(OpenCompanyViewLauncher* thisOpenCompanyViewLauncher) {
        return thisOpenCompanyViewLauncher;
    }

    /// <summary>
    /// Shows the recent-company dialog with no explicit owner and, on OK, copies the selected name
    /// into companyLongName and returns a newly allocated 260-byte buffer holding the selected
    /// path. Any other result returns null and leaves companyLongName unchanged.
    /// </summary>
    internal static unsafe CPathNameString* ShowOpenRecentDialog(CPathNameString* companyLongName) {
        OpenRecentDialog dialog;
        CPathNameString* result;
        dialog = new OpenRecentDialog();
        try {
            dialog.ShowDialog();
            if (dialog.DialogResult == DialogResult.OK) {
                // UseLocalLogin is stored before any copying, so it is recorded on every OK
                // result, even if a later step throws.
                jc = dialog.UseLocalLogin;
                CompanyPathInfo selected;
                IntPtr iPtr;
                selected = dialog.Selected;
                // The name is converted to an ANSI copy and sstrcpy writes at most 260 bytes, so
                // companyLongName must have room for 260 bytes.
                iPtr = Marshal.StringToHGlobalAnsi(selected.Name);
                sbyte* unmanagedString;
                unmanagedString = (sbyte*)iPtr.ToPointer();
                sstrcpy((sbyte*)companyLongName, unmanagedString, 260);
                CPathNameString* companyWorkingFilepath;
                IntPtr pathPtr;
                CPathNameString* returnValue;
                // The caller owns the returned buffer; it was allocated with a size of 260,
                // matching the size passed to delete on the failure path below.
                companyWorkingFilepath = (CPathNameString*)@new(260u);
                bool bFlag;
                bFlag = false;
                // bFlag turns true only after the copy completes, so if the conversion or sstrcpy
                // throws, the finally block frees the 260-byte buffer instead of leaking it, and
                // the exception continues to the caller.
                try {
                    if (companyWorkingFilepath != null) {
                        pathPtr = Marshal.StringToHGlobalAnsi(selected.Path);
                        sbyte* unmanagedPath;
                        unmanagedPath = (sbyte*)pathPtr.ToPointer();
                        sstrcpy((sbyte*)companyWorkingFilepath, unmanagedPath, 260);
                        returnValue = companyWorkingFilepath;
                    }
                    else {
                        // A null allocation result is passed through as a null return, the same
                        // value the caller gets on cancel.
                        returnValue = null;
                    }
                    bFlag = true;
                }
                finally {
                    if (!bFlag) {
                        delete((void*)companyWorkingFilepath, 260u);
                    }
                }
                result = returnValue;
            }
            else {
                result = null;
            }
        }
        finally {
            ((IDisposable)dialog)?.Dispose();
        }
        // The outer finally disposes the dialog on every path, including OK, cancel and
        // exceptions.
        return result;
    }

    /// <summary>
    /// The first 4 bytes of the object hold the address of an array, which DeleteArray releases.
    /// </summary>
    internal static unsafe void DestroyCharBuffer(msclr.interop.details.cs* thisCPPGCHandle) {
        DeleteArray((void*)*(int*)thisCPPGCHandle);
    }

    internal static unsafe CPAWManagedInfo* CPAWManagedInfo_CopyFrom(CPAWManagedInfo* thisCPAWManagedInfo, CPAWManagedInfo* source) {
        return thisCPAWManagedInfo;
    }

    /// <summary>
    /// This function and GetVideoCardRenderingTier forward directly to PAWInfo, so any exception
    /// from PAWInfo reaches the native caller unchanged.
    /// </summary>
    internal static long GetCompanyDirectorySize() {
        return PAWInfo.CompanyDirectorySize();
    }

    internal static int GetVideoCardRenderingTier() {
        return PAWInfo.GetVideoCardRenderingTier();
    }

    /// <summary>
    /// The pointer received points 240 bytes into the site object; subtracting 240 gives the start
    /// of the site that OnControlHandleCreated expects.
    /// </summary>
    internal static unsafe void CWinFormsControlSite_OnHandleCreated(CWinFormsControlSite* thisCWinFormsControlSite, object sender, EventArgs e) {
        OnControlHandleCreated((CWinFormsControlSite*)((nint)thisCWinFormsControlSite - 240));
    }

    internal static unsafe void CWinFormsControlSite_OnHandleDestroyed(CWinFormsControlSite* thisCWinFormsControlSite, object sender, EventArgs e) {
        // This uses the same 240-byte adjustment as CWinFormsControlSite_OnHandleCreated, with the result viewed as the site base.
        DetachWindow((COleControlSite*)((nint)thisCWinFormsControlSite - 240));
    }

    [
        SecurityCritical]
    [
        DebuggerStepThrough]
    internal static unsafe void ControlCreationInfoHandle_Destruct(ct* thisCControlCreationInfo) {
        IntPtr intPtr;
        GCHandle gCHandle;
        // The first field holds the handle. It is freed once and then zeroed, following the same
        // rule as ControlHandle_Destruct.
        intPtr = new IntPtr(*(int*)thisCControlCreationInfo);
        gCHandle = (GCHandle)intPtr;
        gCHandle.Free();
        *(int*)thisCControlCreationInfo = 0;
    }

    /// <summary>
    /// Reads the same first field as EventsHelperHandle_Get and returns its target as a
    /// CWinFormsEventsHelper; a zero field makes the GCHandle conversion throw.
    /// </summary>
    [
        SecuritySafeCritical]
    internal static unsafe CWinFormsEventsHelper EventsHelperHandle_Deref(cu* thisCWinFormsControlComponent) {
        IntPtr intPtr;
        GCHandle gCHandle;
        intPtr = new IntPtr(*(int*)thisCWinFormsControlComponent);
        gCHandle = (GCHandle)intPtr;
        return (CWinFormsEventsHelper)gCHandle.Target;
    }

    /// <summary>
    /// Frees the events-helper GCHandle and zeroes the field, with the same free-once rule as
    /// ControlHandle_Destruct.
    /// </summary>
    [
        SecurityCritical]
    [
        DebuggerStepThrough]
    internal static unsafe void EventsHelperHandle_Destruct(cu* thisCWinFormsControlComponent) {
        IntPtr intPtr;
        GCHandle gCHandle;
        intPtr = new IntPtr(*(int*)thisCWinFormsControlComponent);
        gCHandle = (GCHandle)intPtr;
        gCHandle.Free();
        *(int*)thisCWinFormsControlComponent = 0;
    }

    /// <summary>
    /// Compares the two 16-byte GUIDs as four 32-bit words and returns 1 only when all four match.
    /// For example, GUIDs that differ only in byte 15 fail on the fourth word (bytes 12-15) and
    /// give 0. The &amp;&amp; stops at the first mismatch.
    /// </summary>
    internal static unsafe int InlineIsEqualGUID(_GUID* rguid1, _GUID* rguid2) {
        int dRet;
        if (*(int*)rguid1 == *(int*)rguid2 && *(int*)((nint)rguid1 + 4) == *(int*)((nint)rguid2 + 4) && *(int*)((nint)rguid1 + 8) == *(int*)((nint)rguid2 + 8) && *(int*)((nint)rguid1 + 12) == *(int*)((nint)rguid2 + 12)) {
            dRet = 1;
        }
        else {
            dRet = 0;
        }
        return dRet;
    }

    internal static unsafe CPayrollUpdateLauncher* acj(CPayrollUpdateLauncher* thisCPayrollUpdateLauncher1, CPayrollUpdateLauncher* source) {
        return thisCPayrollUpdateLauncher1;
    }

    internal static unsafe CPayrollUpdateLauncher* arj(CPayrollUpdateLauncher* thisCPayrollUpdateLauncher, CPayrollUpdateLauncher* source) {
        return thisCPayrollUpdateLauncher;
    }

    internal static unsafe CZenvatoLogFile* CZenvatoLogFile_CopyFrom(CZenvatoLogFile* thisLogFile, CZenvatoLogFile* source) {
        return thisLogFile;
    }

    /// <summary>
    /// Writes an error-level entry to the log when both the error level and the given category are
    /// enabled.
    /// </summary>
    internal static unsafe void CZenvatoLogFile_LogError(CZenvatoLogFile.LogCategory enCategory, sbyte* szMessage) {
        try {
            ZenvatoLogFile zenvatoLogFile;
            zenvatoLogFile = ZenvatoLogFile.Instance;
            // The level and category are checked before the native message is converted, so no
            // string is built when logging is off. The category is cast by number, so the native
            // and managed LogCategory values must match.
            if (zenvatoLogFile.IsErrorEnabled && zenvatoLogFile.IsCategoryEnabled((LogFile.LogCategory)enCategory)) {
                string sMsg;
                // szMessage must be a null-terminated 8-bit string, but it is only read when the
                // checks above pass.
                sMsg = new string(szMessage);
                zenvatoLogFile.Error((LogFile.LogCategory)enCategory, sMsg);
            }
        }
        catch (Exception exc) {
            // Exceptions are passed to HandleManagedException rather than propagated, so logging never throws back
            // into the native caller.
            HandleManagedException(exc);
        }
    }

    internal static unsafe CPepBridge* act(CPepBridge* thisCPepBridge, CPepBridge* source) {
        return thisCPepBridge;
    }

    internal static unsafe CPepBridge* ark(CPepBridge* thisCPepBridge, CPepBridge* source) {
        return thisCPepBridge;
    }

    /// <summary>
    /// Only the record's address is wrapped in an IntPtr and handed to
    /// PEPDataCollector.Instance.StoreData; no bytes of the record are read here.
    /// </summary>
    internal static unsafe void StorePEPData(void* record) {
        IntPtr intPtr;
        intPtr = new IntPtr(record);
        PEPDataCollector.Instance.StoreData(intPtr);
    }

    /// <summary>
    /// Forwards to the ANSI GetClassNameA, which writes at most nMaxCount characters, including the
    /// terminator, into lpClassName and returns the number copied, or 0 on failure.
    /// </summary>
    internal static unsafe int GetClassName(HWND__* hWnd, sbyte* lpClassName, int nMaxCount) {
        return GetClassNameA(hWnd, lpClassName, nMaxCount);
    }

    /// <summary>
    /// In this structure the GCHandle sits at offset 4 rather than 0; it is freed and that field is
    /// zeroed, so it must also be destructed only once.
    /// </summary>
    internal static unsafe void CControlCreationInfoEx_Destruct(CControlCreationInfoEx* thisCWinFormsControlCreationInfoEx) {
        GCHandle gCHandle;
        gCHandle = (GCHandle)(IntPtr)(*(int*)((nint)thisCWinFormsControlCreationInfoEx + 4));
        gCHandle.Free();
        *(int*)((nint)thisCWinFormsControlCreationInfoEx + 4) = 0;
    }

    /// <summary>
    /// Construction clears only the first 4-byte field.
    /// </summary>
    internal static unsafe CPrebuilder* CPrebuilder_Construct(CPrebuilder* thisCPrebuilder) {
        *(int*)thisCPrebuilder = 0;
        return thisCPrebuilder;
    }

    internal static unsafe void CPrebuilder_Destruct(CPrebuilder* thisCPrebuilder) {
    }

    /// <summary>
    /// The first field is reset to 0 before each Prebuild, so every call starts from the same state
    /// whatever a previous run left there. The bool is marshalled as a single byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CPrebuilder_Prebuild(CPrebuilder* thisCPrebuilder) {
        *(int*)thisCPrebuilder = 0;
        return Prebuild(thisCPrebuilder);
    }

    /// <summary>
    /// The form pointer is passed as a CWnd pointer, so the object must begin with a CWnd layout
    /// for DestroyWnd to work on it.
    /// </summary>
    internal static unsafe void CZenvatoForm_Destroy(dg* thisCZenvatoForm) {
        DestroyWnd((CWnd*)thisCZenvatoForm);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool adr(CProcessFlowHost* thisCProcessFlowHost) {
        // The byte at offset 4 is the flag that ads writes and CProcessFlowHost_Construct clears. Any non-zero value
        // reads as true.
        return *(byte*)((nint)thisCProcessFlowHost + 4) != 0;
    }

    /// <summary>
    /// Stores the flag in the byte at offset 4 that adr reads back.
    /// </summary>
    internal static unsafe void ads(CProcessFlowHost* thisCProcessFlowHost, [MarshalAs(UnmanagedType.U1)] bool bValue) {
        *(bool*)((nint)thisCProcessFlowHost + 4) = bValue;
    }

    /// <summary>
    /// Reaches the events-helper handle 244 bytes into the given site and returns the helper's
    /// m_pControl. A null m_pControl, or a null result from EventsHelperHandle_Get, ends in
    /// AfxThrowInvalidArgException rather than a null return.
    /// </summary>
    internal static unsafe Control CWinFormsControlSite_GetControl(CWinFormsControlSite* thisCProcessFlowHost) {
        Control control;
        CWinFormsControlSite* pCWinFormsControlSite;
        pCWinFormsControlSite = (CWinFormsControlSite*)((nint)thisCProcessFlowHost + 244);
        control = EventsHelperHandle_Deref((cu*)pCWinFormsControlSite).m_pControl;
        if (EventsHelperHandle_Get((cu*)pCWinFormsControlSite) == null || control == null) {
            AfxThrowInvalidArgException();
        }
        return control;
    }

    /// <summary>
    /// Clears both fields the other CProcessFlowHost functions test: the flag byte at offset 4 and
    /// the 4-byte value at offset 0. With offset 0 left at zero, CProcessFlowHost_DeleteTracking
    /// does nothing and CProcessFlowHost_GetMinimumSize reports 0 by 0.
    /// </summary>
    internal static unsafe CProcessFlowHost* CProcessFlowHost_Construct(CProcessFlowHost* thisCProcessFlowHost) {
        *(sbyte*)((nint)thisCProcessFlowHost + 4) = 0;
        *(int*)thisCProcessFlowHost = 0;
        return thisCProcessFlowHost;
    }

    /// <summary>
    /// Loads the record at postOrder into the hosted ProcessFlowPanel and deletes it. The host's
    /// first field is read as a pointer; when it is 0 the method returns without doing anything.
    /// </summary>
    internal static unsafe void CProcessFlowHost_DeleteTracking(CProcessFlowHost* thisCProcessFlowHost, int postOrder) {
        uint param;
        dg* zenvatoFormManagedWrapper;
        try {
            param = (uint)(*(int*)thisCProcessFlowHost);
            if (param != 0) {
                zenvatoFormManagedWrapper = (dg*)param;
                CWinFormsControlSite* ptr1;
                CWinFormsControlSite* ptr2;
                Control control;
                // The control site pointer sits at offset 116 of the object the host points to;
                // CWinFormsControlSite_GetControl then resolves the managed control through it.
                ptr1 = (CWinFormsControlSite*)(*(int*)((nint)zenvatoFormManagedWrapper + 116));
                control = null;
                if (ptr1 != null) {
                    control = CWinFormsControlSite_GetControl(ptr1);
                }
                ((ProcessFlowPanel)control).LoadRecord(postOrder);
                // The site pointer is read again before Delete rather than reused from the
                // LoadRecord step.
                ptr2 = (CWinFormsControlSite*)(*(int*)((nint)zenvatoFormManagedWrapper + 116));
                control = null;
                if (ptr2 != null) {
                    control = CWinFormsControlSite_GetControl(ptr2);
                }
                ((ProcessFlowPanel)control).Delete();
            }
        }
        catch (RecordNotFoundException) {
        }
    }

    /// <summary>
    /// Fills param with the hosted control's minimum size and returns the same pointer. Both fields
    /// are zeroed first, so a host whose first field is 0 reports 0 by 0.
    /// </summary>
    internal static unsafe CSize* CProcessFlowHost_GetMinimumSize(CProcessFlowHost* thisCProcessFlowHost, CSize* param) {
        *(int*)param = 0;
        *(int*)((nint)param + 4) = 0;
        uint wrapperValue;
        wrapperValue = (uint)(*(int*)thisCProcessFlowHost);
        if (wrapperValue != 0) {
            System.Drawing.Size minNSize;
            Control control;
            CWinFormsControlSite* ptr1;
            dg* zenvatoFormManagedWrapper;
            CWinFormsControlSite* ptr2;
            Control hostedControl;

            zenvatoFormManagedWrapper = (dg*)wrapperValue;
            // The control is found through the site pointer at offset 116 of the host's target, as
            // in CProcessFlowHost_DeleteTracking.
            ptr2 = (CWinFormsControlSite*)(*(int*)((nint)zenvatoFormManagedWrapper + 116));
            hostedControl = null;
            if (ptr2 != null) {
                hostedControl = CWinFormsControlSite_GetControl(ptr2);
            }
            // Width goes to the first int of param and, after a second lookup, Height to the int
            // at offset 4. For a control with MinimumSize 300 by 200, param ends up as {300, 200}.
            minNSize = hostedControl.MinimumSize;
            *(int*)param = minNSize.Width;
            ptr1 = (CWinFormsControlSite*)(*(int*)((nint)zenvatoFormManagedWrapper + 116));
            control = null;
            if (ptr1 != null) {
                control = CWinFormsControlSite_GetControl(ptr1);
            }
            minNSize = control.MinimumSize;
            *(int*)((nint)param + 4) = minNSize.Height;
        }
        return param;
    }

    /// <summary>
    /// Resolves the same GCHandle field as EventsHelperHandle_Deref;
    /// CWinFormsControlSite_GetControl calls both on the same pointer.
    /// </summary>
    [
        SecuritySafeCritical]
    internal static unsafe CWinFormsEventsHelper EventsHelperHandle_Get(cu* thisCWinFormsControlSite) {
        IntPtr intPtr;
        GCHandle gCHandle;
        intPtr = new IntPtr(*(int*)thisCWinFormsControlSite);
        gCHandle = (GCHandle)intPtr;
        return (CWinFormsEventsHelper)gCHandle.Target;
    }

    internal static unsafe void aer(CReportOptionsReportInfoData* thisCReportOptionsReportInfoData) {
    }

    /// <summary>
    /// Copies 43 typed-value slots one by one with AssignTypedValue. Each slot is 43 bytes wide and
    /// slot k starts at 4 + 43 × k, so slot 0 is at 4 and slot 42 at 1810. The first 4 bytes are
    /// not copied, and a new slot must get its own line here.
    /// </summary>
    internal static unsafe CReportSpecificData* CReportSpecificData_CopyFrom(CReportSpecificData* thisReportSpecificData, CReportSpecificData* param) {
        AssignTypedValue((CTypedValue*)((nint)thisReportSpecificData + 4), (CTypedValue*)((nint)param + 4));
        AssignTypedValue((CTypedValue*)((nint)thisReportSpecificData + 47), (CTypedValue*)((nint)param + 47));
        AssignTypedValue((CTypedValue*)((nint)thisReportSpecificData + 90), (CTypedValue*)((nint)param + 90));
        AssignTypedValue((CTypedValue*)((nint)thisReportSpecificData + 133), (CTypedValue*)((nint)param + 133));
        AssignTypedValue((CTypedValue*)((nint)thisReportSpecificData + 176), (CTypedValue*)((nint)param + 176));
        AssignTypedValue((CTypedValue*)((nint)thisReportSpecificData + 219), (CTypedValue*)((nint)param + 219));
        AssignTypedValue((CTypedValue*)((nint)thisReportSpecificData + 262), (CTypedValue*)((nint)param + 262));
        AssignTypedValue((CTypedValue*)((nint)thisReportSpecificData + 305), (CTypedValue*)((nint)param + 305));
        AssignTypedValue((CTypedValue*)((nint)thisReportSpecificData + 348), (CTypedValue*)((nint)param + 348));
        AssignTypedValue((CTypedValue*)((nint)thisReportSpecificData + 391), (CTypedValue*)((nint)param + 391));
        AssignTypedValue((CTypedValue*)((nint)thisReportSpecificData + 434), (CTypedValue*)((nint)param + 434));
        AssignTypedValue((CTypedValue*)((nint)thisReportSpecificData + 477), (CTypedValue*)((nint)param + 477));
        AssignTypedValue((CTypedValue*)((nint)thisReportSpecificData + 520), (CTypedValue*)((nint)param + 520));
        AssignTypedValue((CTypedValue*)((nint)thisReportSpecificData + 563), (CTypedValue*)((nint)param + 563));
        AssignTypedValue((CTypedValue*)((nint)thisReportSpecificData + 606), (CTypedValue*)((nint)param + 606));
        AssignTypedValue((CTypedValue*)((nint)thisReportSpecificData + 649), (CTypedValue*)((nint)param + 649));
        AssignTypedValue((CTypedValue*)((nint)thisReportSpecificData + 692), (CTypedValue*)((nint)param + 692));
        AssignTypedValue((CTypedValue*)((nint)thisReportSpecificData + 735), (CTypedValue*)((nint)param + 735));
        AssignTypedValue((CTypedValue*)((nint)thisReportSpecificData + 778), (CTypedValue*)((nint)param + 778));
        AssignTypedValue((CTypedValue*)((nint)thisReportSpecificData + 821), (CTypedValue*)((nint)param + 821));
        AssignTypedValue((CTypedValue*)((nint)thisReportSpecificData + 864), (CTypedValue*)((nint)param + 864));
        AssignTypedValue((CTypedValue*)((nint)thisReportSpecificData + 907), (CTypedValue*)((nint)param + 907));
        AssignTypedValue((CTypedValue*)((nint)thisReportSpecificData + 950), (CTypedValue*)((nint)param + 950));
        AssignTypedValue((CTypedValue*)((nint)thisReportSpecificData + 993), (CTypedValue*)((nint)param + 993));
        AssignTypedValue((CTypedValue*)((nint)thisReportSpecificData + 1036), (CTypedValue*)((nint)param + 1036));
        AssignTypedValue((CTypedValue*)((nint)thisReportSpecificData + 1079), (CTypedValue*)((nint)param + 1079));
        AssignTypedValue((CTypedValue*)((nint)thisReportSpecificData + 1122), (CTypedValue*)((nint)param + 1122));
        AssignTypedValue((CTypedValue*)((nint)thisReportSpecificData + 1165), (CTypedValue*)((nint)param + 1165));
        AssignTypedValue((CTypedValue*)((nint)thisReportSpecificData + 1208), (CTypedValue*)((nint)param + 1208));
        AssignTypedValue((CTypedValue*)((nint)thisReportSpecificData + 1251), (CTypedValue*)((nint)param + 1251));
        AssignTypedValue((CTypedValue*)((nint)thisReportSpecificData + 1294), (CTypedValue*)((nint)param + 1294));
        AssignTypedValue((CTypedValue*)((nint)thisReportSpecificData + 1337), (CTypedValue*)((nint)param + 1337));
        AssignTypedValue((CTypedValue*)((nint)thisReportSpecificData + 1380), (CTypedValue*)((nint)param + 1380));
        AssignTypedValue((CTypedValue*)((nint)thisReportSpecificData + 1423), (CTypedValue*)((nint)param + 1423));
        AssignTypedValue((CTypedValue*)((nint)thisReportSpecificData + 1466), (CTypedValue*)((nint)param + 1466));
        AssignTypedValue((CTypedValue*)((nint)thisReportSpecificData + 1509), (CTypedValue*)((nint)param + 1509));
        AssignTypedValue((CTypedValue*)((nint)thisReportSpecificData + 1552), (CTypedValue*)((nint)param + 1552));
        AssignTypedValue((CTypedValue*)((nint)thisReportSpecificData + 1595), (CTypedValue*)((nint)param + 1595));
        AssignTypedValue((CTypedValue*)((nint)thisReportSpecificData + 1638), (CTypedValue*)((nint)param + 1638));
        AssignTypedValue((CTypedValue*)((nint)thisReportSpecificData + 1681), (CTypedValue*)((nint)param + 1681));
        AssignTypedValue((CTypedValue*)((nint)thisReportSpecificData + 1724), (CTypedValue*)((nint)param + 1724));
        AssignTypedValue((CTypedValue*)((nint)thisReportSpecificData + 1767), (CTypedValue*)((nint)param + 1767));
        AssignTypedValue((CTypedValue*)((nint)thisReportSpecificData + 1810), (CTypedValue*)((nint)param + 1810));
        return thisReportSpecificData;
    }

    internal static unsafe void CReportSpecificData_SetAsOfDate(CReportSpecificData* thisReportSpecificData, DatesType* dtAsOfDate) {
        // Offset 176 is slot 4 (4 + 4 × 43) in the layout copied by CReportSpecificData_CopyFrom.
        SetTypedValue((CTypedValue*)((nint)thisReportSpecificData + 176), dtAsOfDate);
    }

    internal static unsafe void CReportSpecificData_SetAccountID(CReportSpecificData* thisReportSpecificData, sbyte* sAccountID) {
        // Offset 563 is slot 13. CReportSpecificData_HasAccountID tests the same slot.
        SetTypedValue((CTypedValue*)((nint)thisReportSpecificData + 563), sAccountID);
    }

    /// <summary>
    /// The period range uses two adjacent slots: slot 11 (4 + 43 × 11 = 477) for the first period
    /// and slot 12 (520) for the last. No check is made that the first period is less than or equal
    /// to the last.
    /// </summary>
    internal static unsafe void CReportSpecificData_SetPeriodRange(CReportSpecificData* thisReportSpecificData, int* nFromPeriod, int* nToPeriod) {
        SetTypedValue((CTypedValue*)((nint)thisReportSpecificData + 477), nFromPeriod);
        SetTypedValue((CTypedValue*)((nint)thisReportSpecificData + 520), nToPeriod);
    }

    /// <summary>
    /// Offset 219 is slot 5 (4 + 43 × 5), the slot just after the as-of date.
    /// </summary>
    internal static unsafe void CReportSpecificData_SetAsOfPeriod(CReportSpecificData* thisReportSpecificData, int* nAsOfPeriod) {
        SetTypedValue((CTypedValue*)((nint)thisReportSpecificData + 219), nAsOfPeriod);
    }

    internal static unsafe void CReportSpecificData_SetBudgetGuidOne(CReportSpecificData* thisReportSpecificData, sbyte* sBudgetGuidOne) {
        // The two budget values are adjacent: slot 24 (1036) here and slot 25 (1079) in CReportSpecificData_SetBudgetGuidTwo.
        SetTypedValue((CTypedValue*)((nint)thisReportSpecificData + 1036), sBudgetGuidOne);
    }

    internal static unsafe void CReportSpecificData_SetBudgetGuidTwo(CReportSpecificData* thisReportSpecificData, sbyte* sBudgetGuidTwo) {
        SetTypedValue((CTypedValue*)((nint)thisReportSpecificData + 1079), sBudgetGuidTwo);
    }

    /// <summary>
    /// Offset 1423 is slot 33 (4 + 43 × 33). The string overload of SetTypedValue is chosen because
    /// the argument is an sbyte pointer.
    /// </summary>
    internal static unsafe void CReportSpecificData_SetCalcName(CReportSpecificData* thisReportSpecificData, sbyte* sCalcName) {
        SetTypedValue((CTypedValue*)((nint)thisReportSpecificData + 1423), sCalcName);
    }

    /// <summary>
    /// Offset 1595 is slot 37 (4 + 43 × 37) in the layout copied by CReportSpecificData_CopyFrom.
    /// </summary>
    internal static unsafe void CReportSpecificData_SetCode(CReportSpecificData* thisReportSpecificData, sbyte* sCode) {
        SetTypedValue((CTypedValue*)((nint)thisReportSpecificData + 1595), sCode);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CReportSpecificData_HasAccountID(CReportSpecificData* thisReportSpecificData) {
        int num;
        // Returns true when the account-ID slot written by CReportSpecificData_SetAccountID holds any value.
        if (GetValueType((CTypedValue*)((nint)thisReportSpecificData + 563)) != CTypedValue.VType.Empty) {
            num = 1;
        }
        else {
            num = 0;
        }
        return num != 0;
    }
}
