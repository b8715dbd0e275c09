using System;
using Sage.DALRONO.RALNONO.Framework.UI;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.StatusNote;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.UI;
using Sage.Zenvato.UI.Dashboard.CustomControls;
using Sage.Zenvato.UI.ListView;
using Sage.Zenvato.UI.ProcessFlow.Properties;

namespace Sage.Zenvato.UI.Tasks.ProcessFlow
{
	public partial class ProcessFlowPanel : Sage.DALRONO.RALNONO.Framework.UI.BaseHostedForm
	{
        #region Constants
        private const int WM_SHOW_PROCESSFLOW_PANEL = 0x13AA;
        private const int WM_GET_PROCESSFLOW_PANEL_STATE = 0x13AC;
        private const int ELEM_HAS_NEXT_TAB_CELL = 1183;
        private const int WM_CHANGEUISTATE = 0x0127;
        private const int WM_UPDATEUISTATE = 0x0128;
        private const short UIS_CLEAR = 2;
        private const short UISF_HIDEFOCUS = 1;
        private const int HELP_ADD_ASSIGNEE = 17764;
        private const long MSG_NO_RIGHTS_NOTIFICATION_RULE = 17780;
        #endregion

        #region Members
        private IntPtr m_hostingControlHWND = IntPtr.Zero;
        private ProcessFlowControllerBase m_controller = null;
        private ProcessFlowNoteDialog m_noteEntryDialog = null;
        private NativeWindowWrapper m_hostDialog = null;
        private SafeNativeMethods.HookProc m_KeyDownFilterDelegate = null;
        private IntPtr m_hookHandle = IntPtr.Zero;
        private bool m_parentMaximized = false;
        List<HistoryChangeType> m_listHistChanges = new List<HistoryChangeType>();
        private bool m_loading;
        #endregion

        #region Constructors
        public ProcessFlowPanel()
		{
			InitializeComponent();
            this.Dock = DockStyle.Fill;

            AlignTrackItUsingControl();

            //Enable WS_EX_CONTROLPARENT extended window style for tab control
            int NativeStyle = Win32.GetWindowLong(m_tabControlWorkflow.Handle, Win32.WindowLongAttribute.GWL_EXSTYLE);
            // 0x00010000 is WS_EX_CONTROLPARENT, which lets the dialog manager's tab traversal
            // descend into the tab control's children instead of treating the tab control as a
            // single stop.
            NativeStyle |= 0x00010000;
            Win32.SetWindowLong(m_tabControlWorkflow.Handle, Win32.WindowLongAttribute.GWL_EXSTYLE, NativeStyle);
        }
        #endregion

        #region Destructors
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (m_noteEntryDialog != null)
                {
                    m_noteEntryDialog.Dispose();
                    m_noteEntryDialog = null;
                }
            }
            // This runs on the finalizer path too, because the thread hook is an unmanaged
            // resource that must be removed either way.
            CleanupUnmanagedResources();

            base.Dispose(disposing);
        }
        #endregion

        #region Methods
        public void CleanupWindowHook()
        {
            if (m_hookHandle != IntPtr.Zero)
            {
                SafeNativeMethods.UnhookWindowsHookEx(m_hookHandle);
                // The hook is removed before the delegate is released, so Windows never calls into
                // a collected delegate. This is idempotent and can be called again after cleanup.
                m_KeyDownFilterDelegate = null;
                m_hookHandle = IntPtr.Zero;
            }
        }
        #endregion

        #region Properties
        public Sage.Zenvato.UI.Dashboard.CustomControls.OLDShortcutLink AddEditStatusButton
        {
            get { return m_linkLabelAddStatus; }
            set { m_linkLabelAddStatus = value; }
        }

        #endregion

        #region Private Properties
        private ProcessFlowNoteDialog NoteEntryPopup
        {
            get
            {
                if (m_noteEntryDialog == null)
                {
                    // The dialog is built lazily on first use and needs m_controller, so it must
                    // not be touched before InitializeController. BindControls touches it, which
                    // creates it there.
                    m_noteEntryDialog = new ProcessFlowNoteDialog(m_controller);
                }
                return m_noteEntryDialog;
            }
        }              
        #endregion

        #region Public Properties
        public bool TabControlEnabled
        {
            get { return m_tabControlWorkflow.Enabled; }
            set { m_tabControlWorkflow.Enabled = value;}
        }

        public bool ParentMaximized
        {
            get { return m_parentMaximized; }
            set { m_parentMaximized = value; }
        }

        public int PostOrder
        {
            get { return m_controller.PostOrder; }
            set { m_controller.PostOrder = value; }
        }

        /// <summary>
        /// Returns 0 when nothing is selected. A non-null SelectedValue must be an int; the
        /// ValueMember is RecordNumber.
        /// </summary>
        public int StatusCodeRecordNumber
        {
            get
            {
                int statusCodeRN = 0;
                object obj = m_comboBoxTrackingStatus.SelectedValue;
                if (obj != null)
                {
                    statusCodeRN = (int)obj;
                }
                return statusCodeRN;
            }
        }
        
        public string AssigneeId
        {
            get
            {
                string assigneId = string.Empty;
                Object obj = m_comboBoxAssignedTo.SelectedItem;
                if (obj != null)
                {
                    assigneId = ((StatusAssignee)obj).Key;
                }
                return assigneId;
            }
        }

        public int AssigneeType
        {
            get
            {
                int assigneeType = 0;
                Object obj = m_comboBoxAssignedTo.SelectedItem;
                if (obj != null)
                {
                    assigneeType = (int)((StatusAssignee)obj).AssigneeType;
                }
                return assigneeType;
            }
        }
        #endregion

        #region Public Methods for setting up the Processflow Panel form
        /// <summary>
        /// Order matters here. The controller must exist before the combos are populated and bound,
        /// bindings must exist before New sets defaults, and the hook is installed last, once every
        /// handle it uses is set.
        /// </summary>
        public void InitializeController(IntPtr hostDialogHWND, IntPtr myHostingControlHWND, StatusCodeType trackableTransactionType)
        {
           
            m_hostDialog = new NativeWindowWrapper(hostDialogHWND);
            m_hostingControlHWND = myHostingControlHWND;
            //Assemble the controller that we need based on the transaction type sent in
            m_controller = ProcessFlowControllerFactory.CreateController(trackableTransactionType);
            m_controller.Initialize(this);

            LoadEventHandlers();

            // Call load function to load combobox item lists.
            LoadComboChangeListValues();

            //Bind the UserControl variables to the Controller Model variables
            BindControls();

            //Editable JE - No rights prevents User from editing the status.
            //Check whether the user has the appropriate rights for viewing the process flow panel
            if (CompanyContext.Instance.CurrentUser.HasNoRights(PermissionType.TrackingStatusSettings))
            {
                // Users lacking the tracking status settings right do not see the status setup link.
                m_linkLabelAddStatus.Visible = false;
            }

            //set the defaults that are needed
            m_controller.New();

            //when the tab control gets focus, display focus cues
            //this is needed because on the JP2008, the main window gets focus
            //when the process flow panel gets closed and should display cues.

            m_tabControlWorkflow.GotFocus += new EventHandler(m_tabControlWorkflow_GotFocus);

            //Set up the keyboard message filter
            uint threadId = SafeNativeMethods.GetCurrentThreadId();

            // GetCurrentThreadId returns 0 only on failure, so no hook is installed then and Tab
            // and mnemonic keys from the host dialog pass through untouched.
            if (threadId != 0)
            {
                //Save away the Instance of the delegate that we construct off of the delegate type
                //This assignment is done on the managed side so it doesnt move when we pass it to unmanaged land
                //this takes care of the marshaling issues.
                m_KeyDownFilterDelegate = new SafeNativeMethods.HookProc(this.KeyDownMessageFilterHook);
				
                // WH_MSGFILTER on the current thread sees messages while the native host dialog
                // runs its own modal loop, where WinForms' ProcessDialogKey never gets Tab or Alt
                // keys. The delegate stays in a field so the garbage collector cannot reclaim it
                // while the native hook still points at it.
                m_hookHandle = SafeNativeMethods.SetWindowsHookEx(SafeNativeMethods.HookType.WH_MSGFILTER,
                    m_KeyDownFilterDelegate,
                    IntPtr.Zero,
                    threadId);
            }
            //Query the parent for the state of the process flow panel
            IntPtr lParam = IntPtr.Zero;
            try
            {
                IntPtr wParam = IntPtr.Zero;
                // The buffer is sized for one Int32, and the host writes into it during the
                // synchronous SendMessage. The value read back is not kept. The finally block
                // frees the buffer even if SendMessage or ReadInt32 throws.
                lParam = Marshal.AllocCoTaskMem(Marshal.SizeOf(0));

                // Call SendMessage
                Win32.SendMessage(m_hostDialog.Handle, WM_GET_PROCESSFLOW_PANEL_STATE, wParam, lParam);
                Marshal.ReadInt32(lParam);
            }
            finally
            {
                Marshal.FreeCoTaskMem(lParam);
            }
        }

        void m_tabControlWorkflow_GotFocus(object sender, EventArgs e)
        {
            DisplayFocusCues();
        }

        public void BindControls()
        {
            // Bind Tracking Status DataListControl control.
            m_controller.AddControlMapping(m_comboBoxTrackingStatus, "SelectedValue", "StatusId");
            
            // Bind Status Assignee DataListControl control.
            m_controller.AddControlMapping(m_comboBoxAssignedTo, "SelectedValue", "StatusAssigneeBind");

            // Bind Notes field.
            m_controller.AddControlMapping(m_richTextBoxStatusNotes, "Rtf", "NotesField");
            m_controller.AddControlMapping(m_richTextBoxHistoryNotes, "Rtf", "NotesHistory");
            m_controller.AddControlMapping(NoteEntryPopup.TextBoxNotes, "Text", "FixedNotes");
        }
        #endregion

        #region Public Methods for form functions
        /// <summary>
        //Set focus to the appropriate first tab control item based on the 
        //direction curosr is moving. If bPrevious is true, then user pressed 
        //shift+tab which means, they did not reach the tabcontrol in 
        //forward direction
        /// </summary>
        /// <param name="bPrevious"></param>
        private void FocusInitialTabItem(bool bPrevious)
        {
            if (bPrevious)
            {
                if (m_tabControlWorkflow.SelectedIndex == 0)
                {
                    //Status Tab was selected
                    if (m_radioBtnAllNotes.Checked)
                        m_radioBtnAllNotes.Focus();
                    else
                        m_radioBtnRecentNote.Focus();
                }
                else
                {
                    //History Tab was selected
                    m_chkBoxNotes.Focus();
                }
            }
            else
            {
                m_tabControlWorkflow.Focus();
            }

            //Display the cues since they will not be showing up
            //if the tab moment was controlled by us
            DisplayFocusCues();
        }

        //When the tab control receives the focus, then display the cues
        //otherwise the cues will not be visible.
        private void DisplayFocusCues()
        {
            // WM_UPDATEUISTATE and WM_CHANGEUISTATE with UIS_CLEAR/UISF_HIDEFOCUS make focus
            // rectangles visible. Without this, they stay hidden when the move into the panel came
            // from the keyboard hook and not a real Tab.
            int data = Win32.MakeWParam(UIS_CLEAR, UISF_HIDEFOCUS);
            Win32.SendMessage(this.Handle, WM_UPDATEUISTATE, data, 0);
            Win32.SendMessage(this.Handle, WM_CHANGEUISTATE, data, 0);
        }

        /// <summary>
        /// Returns true if Focus should move from managed code (ProcessFlowPanel)  
        /// to unmanaged code. This is the case when:
        /// a) User presses shift+tab and focus is on the tab control
        /// b) User presses tab key and focus is on the last visible tab control item
        ///		- Status tab 
        ///			- All Notes radio button
        ///			- if All notes  is not selected, then recent note
        ///		- History tab
        ///			- notes check box
        /// </summary>
        /// <param name="bPrevious"> 
        /// true if tab key was combined with shift key
        /// false otherwise
        /// </param>
        /// <returns></returns>
        private bool ShouldFocusMoveToUnManaged(bool bPrevious)
        {
            bool bFocusMove = false;
            if (bPrevious)
            {
                if (this.ActiveControl == m_tabControlWorkflow)
                {
                    //Reverse tab direction from Tab Control. 
                    //Seems like, a tab was pressed when focus was on the Tab Control.
                    //Yes, the focus moved from unmananaged to managed code.
                    //Now before moving back the focus to unmanaged code
                    //	confirm that if tab direction were in backward, then
                    //	tab control indeed received the focus
                    //	then we will move focus to the unmanaged code
                    bFocusMove = true;
                }
            }
            else if (m_tabControlWorkflow.SelectedIndex == 0)
            {
			    //Status Tab was selected
                if (m_radioBtnAllNotes.Checked)
                {
				    //AllNotes radio Button is selected				
				    if (this.ActiveControl == m_radioBtnAllNotes)
				    {
					    //AllNotes - last control in the direction
					    bFocusMove = true;
				    }
			    }
			    else
			    {
				    //AllNotes radio Button is not selected means
				    //Recent radio button is selected				
				    if (this.ActiveControl == m_radioBtnRecentNote)
				    {
					    //Recent radio button - 
					    //last control in the direction
					    bFocusMove = true;
				    }
			    }
            }
            else if (this.ActiveControl == m_chkBoxNotes)
            {
                //History Tab was selected. 
                //last control in the direction
                bFocusMove = true;
            }
            return bFocusMove;
        }   
        
        public void LoadRecord(int postOrder)
        {
            // m_loading stops the tracking-status handler from overwriting the loaded assignee
            // with the status default while bound data is pushed into the combos.
            m_loading = true;
            m_controller.Load(postOrder);
            // The model shares this list instance, so the history checkbox handlers change the
            // filter in place before each pull.
            m_controller.Model.ModelStatusNote.HistoryChangesList = m_listHistChanges;
            m_controller.Model.ModelStatusNote.NoteHistType = m_radioBtnAllNotes.Checked ? NoteHistoryType.AllNotes : NoteHistoryType.RecentNote;
            this.NoteEntryPopup.OriginalNote = string.Empty;
            // This pull must come after the history filter and note type are set, or the history
            // text would be built from stale settings.
            m_controller.ControllerBindingAgent.PullDataFromAllBoundObjects();
            m_loading = false;
        }
        public bool HasChanges()
        {
            return m_controller.HasChanges();
        }

        public void Save()
        {
            m_controller.Save();
            this.NoteEntryPopup.OriginalNote = string.Empty;
        }

        public void New()
        {
            m_controller.New();
        }

        public void Delete()
        {
            m_controller.Delete();
            // Pull new data.
            m_controller.ControllerBindingAgent.PullDataFromAllBoundObjects();
        }
        #endregion

        #region Hook Proc
        public void CleanupUnmanagedResources()
        {
           CleanupWindowHook();
        }

        #endregion

        #region Message Filter Hook
        /// <summary>
        /// Hook to handle tab and mnemonic key messages of the host dialog
        /// </summary>
        /// <returns>0 if we didnt do anything with the message, -1 if we swallowed the message</returns>
        private Int32 KeyDownMessageFilterHook(SafeNativeMethods.MessageFilterCode code, UInt32 wParam, ref Message lParam)
        {
            Int32 retVal = 0;
            // A negative hook code means the hook must pass the message on without touching it, so
            // CallNextHookEx is returned directly.
            if (code < 0)
            {
                retVal = SafeNativeMethods.CallNextHookEx(m_hookHandle, (int)code, wParam, ref lParam);
                return retVal;
            }
            else if (code == SafeNativeMethods.MessageFilterCode.MSGF_DIALOGBOX)
            {
                switch (lParam.Msg)
                {
                    case WindowsMessages.WM_KEYDOWN:
                        //Check if we were processing a tab ourselves
                        if (lParam.WParam == (IntPtr)(int)Keys.Tab)
                        {
                            bool shiftPressed = (Form.ModifierKeys & Keys.Shift) == Keys.Shift;
                            // Only Tab presses inside the host dialog's own window tree are
                            // handled. For a dialog nested in another top-level window, this
                            // compares against the host's root as well. Keys from unrelated
                            // windows fall through to the next hook.
                            if (SafeNativeMethods.GetAncestor(lParam.HWnd, SafeNativeMethods.GetAncestorFlags.GA_ROOT) == m_hostDialog.Handle ||
                                SafeNativeMethods.GetAncestor(lParam.HWnd, SafeNativeMethods.GetAncestorFlags.GA_ROOT) == SafeNativeMethods.GetAncestor(m_hostDialog.Handle, SafeNativeMethods.GetAncestorFlags.GA_ROOT))
                            {
                                IntPtr curFocus = SafeNativeMethods.GetFocus();
                                IntPtr editContainer = this.GetEListEditContainer(curFocus);
                                // When focus sits inside an EListEdit grid, the grid is asked with
                                // ELEM_HAS_NEXT_TAB_CELL whether it has another cell in the Tab
                                // direction. Only a non-zero answer lets the panel take focus.
                                // Outside a grid (IntPtr.Zero), the check is skipped.
                                if (editContainer == IntPtr.Zero || Win32.SendMessage(editContainer, ELEM_HAS_NEXT_TAB_CELL, Convert.ToInt32(shiftPressed), 0) != 0)
                                {
                                    IntPtr nextFocus;
                                    // For Port transactions the tab order is computed from the
                                    // host's root window, not the host dialog, so that the next
                                    // item can lie outside the host dialog.
                                    if (m_controller.TrackableTransactionType == StatusCodeType.Port)
                                    {
                                        nextFocus = SafeNativeMethods.GetNextDlgTabItem(SafeNativeMethods.GetAncestor(m_hostDialog.Handle, SafeNativeMethods.GetAncestorFlags.GA_ROOT), curFocus, shiftPressed);
                                    }
                                    else
                                    {
                                        nextFocus = SafeNativeMethods.GetNextDlgTabItem(m_hostDialog.Handle, curFocus, shiftPressed);
                                    }
                                    // The key is taken only when the native tab order would land
                                    // inside the tab control. Otherwise retVal stays 0 and the
                                    // dialog manager moves focus normally.
                                    if (Win32.IsChild(m_tabControlWorkflow.Handle, nextFocus))
                                    {
                                        //do the manual focus shifting only if the newfocus is in our
                                        //process flow panel
                                        bool focusIsInProcessFlow = true;
                                        // On a forward Tab out of a grid, the Tab is replayed to
                                        // the grid first and the cell question is asked again. If
                                        // the grid then has no next cell, focus stays in the grid
                                        // and is not moved into the panel.
                                        if (editContainer != IntPtr.Zero && !shiftPressed)
                                        {
                                            Win32.SendMessage(editContainer, WindowsMessages.WM_KEYDOWN, (int)Keys.Tab, 0);
                                            focusIsInProcessFlow = Win32.SendMessage(editContainer, ELEM_HAS_NEXT_TAB_CELL, Convert.ToInt32(shiftPressed), 0) != 0;
                                        }
                                        if (focusIsInProcessFlow)
                                            FocusInitialTabItem(shiftPressed);

                                        // Returning -1 (non-zero) tells Windows the message was
                                        // handled, so the dialog does not also move focus.
                                        retVal = -1;
                                    }
                                }
                            }
                        }
                        break;

                    case WindowsMessages.WM_SYSKEYDOWN:
                        //When the fkey or alt key combination are down, only the ancestor has an alt window key, so this catches those messages
                        if (((((int)lParam.LParam & 0x20000000) != 0)) && SafeNativeMethods.GetAncestor(lParam.HWnd, SafeNativeMethods.GetAncestorFlags.GA_ROOT) == m_hostDialog.Handle)
                        {
                            char mnemonicChar = (char)Win32.MapVirtualKey((UInt32)lParam.WParam.ToInt32() & 0xffff, (UInt32)Win32.MapVirtualKeyType.MAPVK_VK_TO_CHAR);
                            List<Control> ctrl = this.FindManagedControlWithMnemonic(this, mnemonicChar);
                            if (ctrl.Count > 0)
                            {
                                Control ctrlToFocus = ctrl[0];
                                // With previous=true this finds the item before the mnemonic
                                // control, so a label's mnemonic focuses the control that follows
                                // it in tab order.
                                IntPtr nextFocus = Win32.GetNextDlgTabItem(m_hostDialog.Handle, ctrl[0].Handle, true);
                                if (nextFocus != IntPtr.Zero)
                                {
                                    Control ctrlNext = Control.FromHandle(nextFocus);
                                    if (ctrlNext != null)
                                        ctrlToFocus = ctrlNext;
                                }

                                ctrlToFocus.Focus();
                                // Focus has already moved before ProcessMnemonic runs. The message
                                // is swallowed only if a control reports it handled the mnemonic.
                                retVal = (this.ProcessMnemonic(mnemonicChar)) ? -1 : 0;
                            }
                        }
                        break;
                }
                // Messages this hook did not handle must still reach the other hooks in the chain.
                if (retVal == 0)
                {
                    retVal = SafeNativeMethods.CallNextHookEx(m_hookHandle, (int)code, wParam, ref lParam);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Get the parent Elist if it belongs to us otherwise return IntPtr.Zero
        /// </summary>
        /// <param name="cntrl">window to start looking from</param>
        /// <returns>The parent Elist if it exists and if it belongs to us otherwise IntPtr.Zero</returns>
        private IntPtr GetEListEditContainer(IntPtr cntrl)
        {
            //hack alert did not want to expose the EList handle from unmanaged code
            StringBuilder className = new StringBuilder(10);
            // The walk stops at the host dialog, so only an EListEdit inside this host is
            // returned. A zero parent (top of the tree) also ends the search.
            while (cntrl != IntPtr.Zero && cntrl != m_hostDialog.Handle)
            {
                // A buffer of 10 holds a class name up to 9 characters, which is exactly
                // "EListEdit". Longer names are truncated and so never match.
                Win32.GetClassName(cntrl.ToInt32(), className, className.Capacity);
                if (className.ToString() == "EListEdit")
                {
                    return cntrl;
                }
                // Clearing the buffer keeps the previous window's name from surviving if
                // GetClassName writes nothing.
                className.Length = 0;
                cntrl = new IntPtr(Win32.GetParent(cntrl.ToInt32()));
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Overriden by us to intercept the tab key.  This basically watches the active control and 
        /// only aggrees to return true (to give up the tab) when they are on
        /// the last control or the first control while doing backwards tab, 
        /// from our definition of tab
        /// which is left->right and top->bottom
        /// </summary>
        /// <param name="keyData">Key that was pressed</param>
        /// <returns>true if the tab was processed by ourselves otherwise false</returns>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Return is treated like Tab, so Enter on the last item also hands focus back to the
            // host.
            if ((keyData & Keys.KeyCode) == Keys.Return ||
                (keyData & Keys.KeyCode) == Keys.Tab)
            {
                bool shiftPressed = (keyData & Keys.Modifiers) == Keys.Shift;
                if (ShouldFocusMoveToUnManaged(shiftPressed))
                {
                    IntPtr hParent = m_hostDialog.Handle;
                    IntPtr hControl = m_hostingControlHWND;
                        
                    // The next native item is found relative to the window that hosts this panel,
                    // not to the panel's inner controls. Posting WM_NEXTDLGCTL with lParam
                    // non-zero makes wParam the exact window to focus. Posting instead of sending
                    // lets the current key processing finish first.
                    IntPtr nextFocus = SafeNativeMethods.GetNextDlgTabItem(hParent, hControl, shiftPressed);
                    if (nextFocus != (IntPtr)0)
                    {
                        Win32.PostMessage(hParent,Win32.WM_NEXTDLGCTL, (int)nextFocus, -1);
                    }
                    // true is returned even when no next item exists, so WinForms does not wrap
                    // the Tab back inside the panel.
                    return true;
                }
            }
            // Keys WinForms did not use are offered to the native dialog manager, so Escape,
            // Alt+F4/F6 and native mnemonics still work from inside the panel.
            if (base.ProcessDialogKey(keyData)) return true;
            else return IsDialogMessage(keyData);
        }

        /// <summary>
        /// Process the alt key combinations such as alt+f4,alt+space,shift+f10
        /// Processes mnemonics for all the visible window handles related to the JP form window handle
        /// </summary>
        /// <param name="keyData">The keydata that was pressed</param>
        /// <returns>True if we processed the mnemonic otherwise false</returns>
        private bool IsDialogMessage(Keys keyData)
        {
            Keys keyCode = keyData & Keys.KeyCode;
            Win32.MSG msg;
            msg = new Win32.MSG();
            msg.hwnd = this.Handle;
            msg.message = WindowsMessages.WM_SYSKEYDOWN;
            msg.wParam = new IntPtr((int)keyCode);
            // lParam is built like a real key message: repeat count 1, scan code in bits 16–23,
            // and bit 29 when Alt is down. See MapVirtualKeyToScanCode.
            msg.lParam = new IntPtr(MapVirtualKeyToScanCode(keyData));
            msg.time = (uint)DateTime.Now.Ticks;
            msg.pt = new Win32.POINT();

            if (keyCode == Keys.Escape)
            {
                // Escape is redirected to the host dialog as a plain WM_KEYDOWN so that the host's
                // cancel handling runs.
                msg.hwnd = m_hostDialog.Handle;
                msg.message = WindowsMessages.WM_KEYDOWN;
                return Win32.IsDialogMessage(msg.hwnd,
                        ref msg);
            }

            if ((keyData & Keys.Modifiers) == Keys.Alt)
            {
                if (keyCode == Keys.F4 || keyCode == Keys.F6)
                {
                    return Win32.IsDialogMessage(msg.hwnd,
                        ref msg);
                }

                //try to process the mnemonic ourself for the unmanaged control
                char mnemonicchar = (char)Win32.MapVirtualKey((UInt32)keyCode, (UInt32)Win32.MapVirtualKeyType.MAPVK_VK_TO_CHAR);
                List<IntPtr> nonManagedControl = FindNativeControlWithMnemonic(mnemonicchar);
                if (nonManagedControl.Count > 0)
                {
                    // Get the parent or sibling window.
                    IntPtr wndToFocus = Win32.GetNextDlgTabItem(m_hostDialog.Handle, nonManagedControl[0], true);
                    if (wndToFocus == IntPtr.Zero)
                    {
                        wndToFocus = nonManagedControl[0];                       
                    }

                    // Set the focus.
                    Win32.SetFocus(wndToFocus); 

                    string actionString = string.Format("%{0}", mnemonicchar);
                    // SendKeys replays Alt+char after focus moves to the native window, so the
                    // native control acts on its own mnemonic. "%" is SendKeys notation for Alt.
                    SendKeys.Send(actionString);

                    return true;
                }
            }

            return false;
        }

        //Translates a forms.keys to an int where for low -> high word
        //16-23 bits = scan code
        // bit 24 = extended key,
        // bit 29 = context code = 1 if alt is down 
        private uint MapVirtualKeyToScanCode(Keys keyData)
        {
            // 0x20000000 is bit 29, the Alt context flag. Example: scan code 0x21 with Alt gives
            // 0x20000000 | 0x00210000 | 1 = 0x20210001.
            UInt32 scanCode = 0x20000000;
            UInt32 keypressState = 1; //Key Pressed

            //Used to determine the scancode from the virtual keydata structure
            uint vkk = (uint)keyData & 0x0000ffff;
            uint scancode = Win32.MapVirtualKey(vkk, (uint)Win32.MapVirtualKeyType.MAPVK_VK_TO_VSC);
            if ((keyData & Keys.Modifiers) == Keys.Alt)
            {
                return scanCode | keypressState | (scancode << 16);
            }
            return keypressState | (scancode << 16);
        }

        /// <summary>
        /// Recursively searches all the controls in the control tree 
        /// for the control with the mnemonic that we are looking for.  The control                      
        /// is then focused in the calling code.
        /// </summary>
        /// <param name="control">The root which we are starting to walk from</param>
        /// <param name="charCode">The charactercode that represents the mnemonic we are looking for</param>
        /// <returns>List of all the controls with the mnemonic provided</returns>
        private List<Control> FindManagedControlWithMnemonic(Control control, char charCode)
        {
            List<Control> retVal = new List<Control>();
            // This matches the root control too, so the panel itself is checked, and every match
            // in the subtree is returned in depth-first order. Callers use only the first match.
            if (Control.IsMnemonic(charCode, control.Text))
            {
                retVal.Add(control);
            }
            foreach (Control c in control.Controls)
            {
                retVal.AddRange(FindManagedControlWithMnemonic(c, charCode));
            }
            return retVal;
        }

        /// <summary>
        /// Retults the list of all the nonmanaged controls with the specific mnemonic
        /// only used in the case where the form window receives the ALT fkey messages
        /// and calls DefWindowProc (the default handler)
        /// these alt messages are only sent to the root window.
        /// </summary>
        /// <param name="charCode">The characterCode wehich we are checking against</param>
        /// <returns>List of all the IntPtrs to the windows with mnemonic provided</returns>
        private List<IntPtr> FindNativeControlWithMnemonic(char charCode)
        {
            //get all the child windows
            List<IntPtr> windows = GetNativeChildWindows(m_hostDialog.Handle);

            //process the mnemonics for each of the windows
            //remove windows that do not have the mnemonic
            int i = 0;
            // The index advances only when nothing is removed, because RemoveAt shifts the next
            // window into the current slot.
            while (i < windows.Count)
            {
                if (!Control.IsMnemonic(charCode, this.GetNativeWindowText(windows[i])))
                {
                    windows.RemoveAt(i);
                    continue;
                }
                i++;
            }
            return windows;
        }

        /// <summary>
        /// GEts the window text of that native
        /// </summary>
        /// <param name="nativeWindow"> the native window</param>
        /// <returns>The string representing the window</returns>
        private string GetNativeWindowText(IntPtr nativeWindow)
        {
            int txtLength = Win32.SendMessage(nativeWindow, WindowsMessages.WM_GETTEXTLENGTH, 0, 0);
            if (txtLength > 0)
            {
                // The buffer is one larger than the text length to leave room for the terminating
                // null that WM_GETTEXT writes. txtLength is bumped so the same count goes to
                // WM_GETTEXT.
                System.Text.StringBuilder windowText = new System.Text.StringBuilder(txtLength += 1);
                Win32.SendMessage(nativeWindow, WindowsMessages.WM_GETTEXT, txtLength, windowText);
                return windowText.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Helper method for finding all child windows
        /// </summary>
        /// <param name="pParent">Parent Handle's children to retrieve</param>
        /// <returns>List of all child windows</returns>
        private List<IntPtr> GetNativeChildWindows(IntPtr pParent)
        {
            List<IntPtr> children = new List<IntPtr>();
            if (pParent != IntPtr.Zero)
            {
                // The list is passed to the native callback through a GCHandle. The handle is
                // freed in finally so the list is not pinned after enumeration ends.
                // EnumChildWindows walks all descendants, not only direct children.
                GCHandle childWindowHandle = GCHandle.Alloc(children);
                try
                {
                    Win32.EnumWindowsProc enumChildProc = new Win32.EnumWindowsProc(EnumerateWindows);
                    // This always enumerates the host dialog, whatever pParent is; pParent serves
                    // only as the non-zero guard.
                    Win32.EnumChildWindows(m_hostDialog.Handle, enumChildProc, GCHandle.ToIntPtr(childWindowHandle));
                }
                finally
                {
                    if (childWindowHandle.IsAllocated)
                    {
                        childWindowHandle.Free();
                    }
                }
            }
            return children;

        }

        /// <summary>
        /// Helper method for EnumChildWindows
        /// </summary>
        /// <param name="handle">The handle to add to our windows list</param>
        /// <param name="pointer">The pointer which we will get a target to add the window to</param>
        /// <returns>Always returns true</returns>
        private static bool EnumerateWindows(IntPtr handle, IntPtr pointer)
        {
            List<IntPtr> windows = GCHandle.FromIntPtr(pointer).Target as List<IntPtr>;
            if (windows == null) throw new InvalidCastException("GCHandle Target could not be cast as List<IntPtr>");
            windows.Add(handle);
            return true;
        }
        #endregion

        #region Functions (Public and Private)
        private void LoadComboChangeListValues()
        {
            // Populate Assigned To combobox
            m_comboBoxAssignedTo.DataSource = m_controller.Model.AvailableAssigneesDataSource;
            m_comboBoxAssignedTo.DisplayMember = "DisplayText";
            m_comboBoxAssignedTo.ValueMember = "Key";

            BindStatusCodeCollection();

            m_listHistChanges.Add(HistoryChangeType.TrackingStatus);
            m_listHistChanges.Add(HistoryChangeType.AssignedTo);
            m_listHistChanges.Add(HistoryChangeType.Notes);
        }

        private void LoadEventHandlers()
        {
            // Events of Tracking status DataListControl control.

            this.m_comboBoxTrackingStatus.SelectedIndexChanged += new EventHandler(TrackinStatusComboBox_SelectedIndexChanged);
            
            // Events for Status Assignee combobox.
            this.m_comboBoxAssignedTo.SelectedIndexChanged += new EventHandler(StatusAssigneeComboBox_SelectedIndexChanged);

            // Events of Status Notes DataListControl control.
            this.m_linkLabelAddNote.Click += new System.EventHandler(this.AddNoteButton_Click);
            this.m_linkLabelAddStatus.Click += new System.EventHandler(AddStatusButton_Click);

            // Events of work flow notification link
            this.m_linkLabelWFNotif.Click += new System.EventHandler(this.m_linkLabelWFNotif_Click);

            //Wire up Help link
            this.m_linkLabelHelp.Click += new EventHandler(this.LinkLabelHelp_LinkClicked);

            //Events for HistoryTab
            //Events for RadioButton control for the chosen notes to be displayed
            this.m_radioBtnAllNotes.CheckedChanged+=new EventHandler(this.RButtonAllNotes_CheckedChanged);
            this.m_chkBoxStatus.CheckedChanged += new EventHandler(this.ChkBoxStatus_CheckedChanged);
            this.m_chkBoxAssigned.CheckedChanged += new EventHandler(this.ChkBoxAssigned_CheckedChanged);
            this.m_chkBoxNotes.CheckedChanged += new EventHandler(this.ChkBoxNotes_CheckedChanged);

            //Eevent handler for TrackIt panel paint
            this.m_panelTrackIt.Paint += new PaintEventHandler(this.m_panelTrackIt_Paint);

            //Event for TrackIt panel close button    
            this.m_closeButton.Click += new System.EventHandler(this.m_closeButton_Click);
        }
        #endregion

        #region Private Methods
        private void AddEditButtonAction()
        {
            if (!string.IsNullOrEmpty(m_controller.Model.ModelStatusNote.Notes) &&
                m_controller.Model.ModelStatusNote.NoteAdded)
            {
                this.NoteEntryPopup.Text = Sage.Zenvato.Common.ResourceManager.Instance.GetString("ProcessFlow.ProcessFlowNoteDialog.EditNote");
            }
            else
            {
                this.NoteEntryPopup.Text = Sage.Zenvato.Common.ResourceManager.Instance.GetString("ProcessFlow.ProcessFlowNoteDialog.AddNote");
            }
            NoteEntryPopup.Location = new Point(this.Location.X +35, 40 + this.Height/2);
            switch (NoteEntryPopup.ShowDialog(m_hostDialog))
            {
                case DialogResult.OK:
                    OkButton_Click();
                    break;
                case DialogResult.Abort:
                    CancelButton_Click();
                    break;
            }
        }
        private void BindStatusCodeCollection()
        {
            object selectedValue = null;
            // Store current selected value before repopulating the combo.
            if (m_comboBoxTrackingStatus.DataSource != null)
            {
                selectedValue = m_comboBoxTrackingStatus.SelectedValue;
            }
            m_comboBoxTrackingStatus.DataSource = m_controller.Model.AvailableCodesDataSource;
            m_comboBoxTrackingStatus.DisplayMember = "StatusName";
            m_comboBoxTrackingStatus.ValueMember = "RecordNumber";

            // The previous selection is restored only if it was a real status (non-zero) and the
            // list holds more than just the first entry. If the status is gone after setup edits,
            // selection falls back to value 0. Otherwise the default status applies.
            if (selectedValue != null && (int)selectedValue != 0 && m_controller.Model.AvailableCodesDataSource.Count > 1 )
            {
                m_comboBoxTrackingStatus.SelectedValue = selectedValue;
                if (m_comboBoxTrackingStatus.SelectedValue == null)
                {
                    m_comboBoxTrackingStatus.SelectedValue = 0;
                }
            }
            else if (m_controller.Model.AvailableCodesDataSource.Count > 1)
            {
                SetDefaultTrackingStatus();
            }
        }

        /// <summary>
        ///  Set the tracking status to selected for the default status code.
        /// </summary>
        private void SetDefaultTrackingStatus()
        {
            if (!m_controller.Model.HasTrackingStatus())
            {
                m_comboBoxTrackingStatus.SelectedIndex = m_controller.Model.DefaultStatusCodeIndex;
            }
        }
        /// <summary>
        /// Lists of different lengths return false here, so callers must compare counts separately.
        /// Names are compared by position after trimming.
        /// </summary>
        private bool IsStatusNameOrderChanged(IList<StatusCode> iOriginalList, IList<StatusCode> iChangedList)
        {
            if (iOriginalList.Count == iChangedList.Count)
            {
                for (int i = 0; i < iOriginalList.Count; i++)
                {
                    if (iOriginalList[i].StatusName.Trim() != iChangedList[i].StatusName.Trim())
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        private bool IsAssigneListChanged(IList<StatusAssignee> iOriginalList, IList<StatusAssignee> iChangedList)
        {
            if (iOriginalList.Count == iChangedList.Count)
            {
                for (int i = 0; i < iOriginalList.Count; i++)
                {
                    if (iOriginalList[i].DisplayText.Trim() != iChangedList[i].DisplayText.Trim())
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        private void AlignTrackItUsingControl()
        {
            int y = m_tabControlWorkflow.Location.Y + 3;

            int width = m_tabControlWorkflow.Size.Width;
            int widthTracIt = m_usingTrackIt.Width;
            // Right-aligns the control to the tab control's width. The +5 offset moves it slightly
            // past that edge.
            int x = width - widthTracIt + 5;//right alignment
            m_usingTrackIt.Location = new Point(x, y);

            m_usingTrackIt.BackColor = m_tabPageHistory.BackColor;
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Event handler for the tracking status selection change
        /// </summary>
        /// <param name="sender">Tracking status combo box</param>
        /// <param name="e">selection change event object</param>
        void TrackinStatusComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 counts as no status: the next-step text is cleared and the assignee is left
            // alone.
            if (m_comboBoxTrackingStatus.SelectedIndex > 0)
            {                
                m_textBoxNextStep.Text = m_controller.Model.LoadNextStep(int.Parse(m_comboBoxTrackingStatus.SelectedValue.ToString()));
                if (!m_loading)
                {
                    int trackingStatusId = int.Parse(m_comboBoxTrackingStatus.SelectedValue.ToString());
                    string sDefaultAssignee = m_controller.Model.GetDefaultAssignee(trackingStatusId);
                    int defaultAssignee = m_comboBoxAssignedTo.FindString(sDefaultAssignee);
                    // Index 0 also catches an assignee that was not found (FindString returns -1),
                    // so a missing or first-position default leaves the first entry selected.
                    if (defaultAssignee > 0)
                        m_comboBoxAssignedTo.SelectedIndex = defaultAssignee;
                    else
                        m_comboBoxAssignedTo.SelectedIndex = 0;
                }
            }
            else
            {
                m_textBoxNextStep.Text = string.Empty;
            }
        }

        /// <summary>
        /// Event handler for the assignees selection change
        /// </summary>
        /// <param name="sender">Assignees combo box</param>
        /// <param name="e">selection change event object</param>
        void StatusAssigneeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = m_comboBoxAssignedTo.SelectedIndex;

            IList<StatusAssignee> originalList = m_controller.Model.CheckAssigneeDeletion();
            IList<StatusAssignee> changedList = (IList<StatusAssignee>)m_comboBoxAssignedTo.DataSource;

            // Update the list, if the deletion of assignee is done in orginizer.
            if ((originalList.Count != changedList.Count) || this.IsAssigneListChanged(changedList, originalList))
            {
                m_comboBoxAssignedTo.SelectedIndexChanged -= new EventHandler(StatusAssigneeComboBox_SelectedIndexChanged);

                m_comboBoxAssignedTo.DataSource = originalList;
                m_comboBoxAssignedTo.SelectedIndex = index;

                m_comboBoxAssignedTo.SelectedIndexChanged += new EventHandler(StatusAssigneeComboBox_SelectedIndexChanged);
            }

            if (m_comboBoxAssignedTo.SelectedItem != null)
            {
                this.m_controller.Model.ModelStatusNote.AssigneeType = (int)((StatusAssignee)m_comboBoxAssignedTo.SelectedItem).AssigneeType;
            }
        }

        /// <summary>
        /// Handle the Draw event for items in the Assigned To combobox.
        /// Display deleted assignes / users in GRAY colour
        /// </summary>
        /// <param name="sender">Assignees combo box</param>
        /// <param name="e">Draw event object</param>
        void StatusAssigneeComboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Default.
            Color col; // The colour to use to draw the item
            string sItem = string.Empty; // The string to draw

            e.DrawBackground();
            e.DrawFocusRectangle();

            // Index -1 means the combo's own edit area with no item, so only the background and
            // focus rectangle are drawn.
            if (e.Index > -1)
            {
                StatusAssignee item = (StatusAssignee)m_comboBoxAssignedTo.Items[e.Index];
                if (item.IsDeleted)
                {
                    col = Color.Gray;
                }
                else
                {
                    col = e.ForeColor;
                }
                sItem = item.DisplayText;

                // Draw item text.
                using (Font font = new Font(m_comboBoxAssignedTo.Font.Name,
                    m_comboBoxAssignedTo.Font.Size,
                    FontStyle.Regular,
                    m_comboBoxAssignedTo.Font.Unit))
                {
                    e.Graphics.DrawString(sItem, font, new SolidBrush(col), e.Bounds);
                }
            }
        }

        /// <summary>
        /// Handle the Add/Edit Note button click
        /// </summary>
        /// <param name="sender">Add/Edit Note button object</param>
        /// <param name="e">event object</param>
        private void AddNoteButton_Click(object sender, EventArgs e)
        {
            AddEditButtonAction();
            m_tabControlWorkflow.Focus();
            DisplayFocusCues();
        }

        /// <summary>
        /// Handle the Add/Edit status button click
        /// </summary>
        /// <param name="sender">Add/Edit status button object</param>
        /// <param name="e">event object</param>
        private void AddStatusButton_Click(object sender, EventArgs e)
        {
            using (TransactionStatusSettings dlg = new TransactionStatusSettings(m_controller.TrackableTransactionType))
            {
                dlg.ShowDialog(m_hostDialog);
            }
            // The status list is rebound after the settings dialog closes, since statuses may have
            // been added, renamed or removed there. See BindStatusCodeCollection for how the
            // selection is kept.
            BindStatusCodeCollection();
        }

        private void OkButton_Click()
        {
            // An empty note editor reverts Notes to the last saved note. Otherwise the FixedNotes
            // bound from the editor are stamped with the current time and user, using a
            // placeholder name if the user name is empty.
            if (!string.IsNullOrEmpty(NoteEntryPopup.TextBoxNotes.Text))
            {
                m_controller.Model.ModelStatusNote.Notes = m_controller.Model.ModelStatusNote.FixedNotes;
                m_controller.Model.ModelStatusNote.CreationDate = DateTime.Now;
                m_controller.Model.ModelStatusNote.CreatedBy = string.IsNullOrEmpty(CompanyContext.Instance.CurrentUser.Name) ? ResourceManager.Instance.GetString("ProcessFlow.StatusNote.UnnamedUser") : CompanyContext.Instance.CurrentUser.Name;
            }
            else
            {
                //Reverting back the changes
                m_controller.Model.ModelStatusNote.Notes = m_controller.Model.OriginalSavedNote;
            }
            m_controller.ControllerBindingAgent.PullDataFromAllBoundObjects();
        }

        private void CancelButton_Click()
        {
            // On cancel the editor text returns to the note that was open before, or to empty if
            // no note had been added.
            if (!this.m_controller.Model.ModelStatusNote.NoteAdded)
                this.NoteEntryPopup.TextBoxNotes.Text = string.Empty;
            else
               this.NoteEntryPopup.TextBoxNotes.Text = this.NoteEntryPopup.OriginalNote;
        }

        private void ShowOurHelp(int HWND, int MapID)
        {
            PEPDataCollector.Instance.HelpPressed(this.GetType().ToString());
            Sage.Zenvato.InterOp.Managed.PAWHelp.ShowOurHelp(HWND, MapID);
        }

        private void LinkLabelHelp_LinkClicked(object sender, EventArgs e)
        {
            ShowOurHelp(0, HELP_ADD_ASSIGNEE);
        }

        //Launching the ListView notification rule
        void m_linkLabelWFNotif_Click(object sender, EventArgs e)
        {          
                if (ListViewNotificationRuleController.CurrentUserHasAccess())
                {
                    // make sure we have rights to view notification rules
                    Sage.Zenvato.InterOp.Managed.LaunchUnmanagedWindow.LaunchNotificationRulesListView(new string[0]);
                }
                else
                {
                    //Show Message in case there is no permission for the listview       
                    ZenvatoMessageBox.Show(this.m_hostDialog, MSG_NO_RIGHTS_NOTIFICATION_RULE,
                            global::System.Windows.Forms.MessageBoxIcon.Exclamation, MessageBoxExButtons.OK);                    
                }            
        }
        #endregion

        #region Eventhandlers for History Tab
        /// <summary>
        /// Eventhandler for the radio button for the choice of history logging
        /// </summary>
        /// <param name="sender">radioBtnAllNotes</param>
        /// <param name="e">Eventargs</param>
        private void RButtonAllNotes_CheckedChanged(object sender, EventArgs e)
        {
            if (this.m_radioBtnAllNotes.Checked)
            {
                this.m_controller.Model.ModelStatusNote.NoteHistType = NoteHistoryType.AllNotes;
            }
            else if (this.m_radioBtnRecentNote.Checked)
            {
                this.m_controller.Model.ModelStatusNote.NoteHistType = NoteHistoryType.RecentNote;
            }
            this.m_controller.ControllerBindingAgent.PullDataFromAllBoundObjects();
        }

        /// <summary>
        /// Eventhandler for the 3 checkbox buttons for the choice of history logging
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChkBoxStatus_CheckedChanged(object sender, EventArgs e)
        {
            // The list may contain duplicates if Add runs when the type is already present. Remove
            // takes out only one occurrence.
            if (this.m_chkBoxStatus.Checked)
            {
                this.m_listHistChanges.Add(HistoryChangeType.TrackingStatus);
            }
            else
            {
                this.m_listHistChanges.Remove(HistoryChangeType.TrackingStatus);
            }
            this.m_controller.ControllerBindingAgent.PullDataFromAllBoundObjects();
        }
        private void ChkBoxAssigned_CheckedChanged(object sender, EventArgs e)
        {
            if (this.m_chkBoxAssigned.Checked)
            {
                this.m_listHistChanges.Add(HistoryChangeType.AssignedTo);
            }
            else
            {
                this.m_listHistChanges.Remove(HistoryChangeType.AssignedTo);
            }
            this.m_controller.ControllerBindingAgent.PullDataFromAllBoundObjects();
        }
        private void ChkBoxNotes_CheckedChanged(object sender, EventArgs e)
        {
            if (this.m_chkBoxNotes.Checked)
            {
                this.m_listHistChanges.Add(HistoryChangeType.Notes);
            }
            else
            {
                this.m_listHistChanges.Remove(HistoryChangeType.Notes);
            }
            this.m_controller.ControllerBindingAgent.PullDataFromAllBoundObjects();
        }
        #endregion

        #region TrackIt Panel Methods
        /// <summary>
        /// Close button click event when the P/l panel is smart panel
        /// </summary>
        /// <param name="sender">the panel which send the msg to parent</param>
        /// <param name="ea">object used for triggering the event</param>
        private void m_closeButton_Click(Object sender, EventArgs ea)
        {
            //The processflow panel message will be disable if the parent is bigger in screen
            if (this.ParentMaximized == false)
            {
                Win32.SendMessage(m_hostDialog.Handle, WM_SHOW_PROCESSFLOW_PANEL, 0, 0);

                ////To erase the entire panel
                Invalidate(true);
                Update();
            }
        }

        /// <summary>
        /// This function is used for showing the UI part in different themes
        /// </summary>
        /// <param name="sender">panel, ex. trackIt</param>
        /// <param name="e">object used for triggering the event</param>
        private void m_panelTrackIt_Paint(Object sender, PaintEventArgs e)
        {
            Brush g=new TextureBrush(global::Sage.Zenvato.UI.ProcessFlow.Properties.Resources.Workflow_panel_tab_open_bgtile);
            e.Graphics.FillRectangle(g, e.ClipRectangle);
            e.Graphics.DrawImage(global::Sage.Zenvato.UI.ProcessFlow.Properties.Resources.Workflow_panel_tab_open_no_bg, 0, 0);  
        }

        private void contextMenuStatusNotes_Opening(object sender, EventArgs e)
        {
            // Item 0 is Copy. It is enabled only while text is selected.
            m_contextMenuStatusNotes.MenuItems[0].Enabled = (m_richTextBoxStatusNotes.SelectedText.Length > 0);
        }

        private void copyStatusNotesContextMenuItem_Click(object sender, EventArgs e)
        {
            m_richTextBoxStatusNotes.Copy();
        }

        private void selectAllStatusNotesContextMenuItem_Click(object sender, EventArgs e)
        {
            m_richTextBoxStatusNotes.Focus();
            m_richTextBoxStatusNotes.SelectAll();
        }

        private void contextMenuHistoryNotes_Opening(object sender, EventArgs e)
        {
            m_contextMenuHistoryNotes.MenuItems[0].Enabled = (m_richTextBoxHistoryNotes.SelectedText.Length > 0);
        }

        private void copyHistoryNotesContextMenuItem_Click(object sender, EventArgs e)
        {
            m_richTextBoxHistoryNotes.Copy();
        }

        private void selectAllHistoryNotesContextMenuItem_Click(object sender, EventArgs e)
        {
            m_richTextBoxHistoryNotes.Focus();
            m_richTextBoxHistoryNotes.SelectAll();
        }

        #endregion
    }
}
