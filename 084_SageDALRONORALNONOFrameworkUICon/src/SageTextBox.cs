/*
 * A Windows Forms text box that adds three things: a prompt drawn over the control while it is
 * empty, text validation that can put back the last accepted value, and the editing-control
 * contract for DataGridView cells. It also forwards keys, focus and help messages when it sits
 * inside a native parent window. Style settings live in a lazily created SageTextBoxStyle reached
 * through InternalStyle, and the prompt and validation properties read and write it and raise
 * their change events. Validation runs from OnValidating, or from OnValidatingExternal when the
 * control is a grid's editing control, through OnValidatingInternal. There ValidText runs the
 * InputValidation handlers, base validation runs only on success, and OnValidationComplete
 * notifies the user, restores or records LastGoodValue and raises LastLossFocus.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Security.Permissions;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using System.Windows.Automation.Provider;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    /// <summary>
    /// Sage Control
    /// </summary>
    [Description("Sage Text Edit Control"),
    DesignTimeVisible(true)]
    public class SageTextBox : TextBox, IDataGridViewEditingControl, ISageStatusString, ISageTextBoxControl, ISageTextBox, ISageControlValidation, ISageHostedControl
    {
        #region Constructor
        /// <summary>
        /// Public Default constructor
        /// </summary>
        public SageTextBox() : base()
        {
            // Creates the components container that Dispose releases later.
            InitializeComponent();
        }
        #endregion

        #region contants defines
        /// <summary>
        /// Window and edit-control message identifiers that WndProc dispatches on, and that
        /// PaintPromptInternal uses to query margins.
        /// </summary>
        private const int WM_PAINT = 0x000F;
        private const int WM_PASTE = 0x0302;
        private const int WM_ERASEBKGND = 0x0014;
        private const int WM_SETFOCUS = 0x0007;
        private const int WM_KILLFOCUS = 0x0008;
        private const int WM_KEYUP = 0x0101;
        private const int EM_GETMARGINS = 0x00D4;
        private const int EC_LEFTMARGIN = 0x1;
        private const int EC_RIGHTMARGIN = 0x2;

        private const int WM_GETOBJECT = 0x003D;
        private const int EM_SETREADONLY = 0x00CF;
        #endregion

        #region Extended Styling
        /// <summary>
        /// Backing field for InternalStyle. It stays null until the first read, when
        /// CreateExtendedStyle fills it.
        /// </summary>
        private SageTextBoxStyle m_style;
        /// <summary>
        /// Override Accessors for Designer
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        DefaultValue(null)]
        public SageTextBoxStyle ExtendedStyle
        {
            // The setter routes through InternalStyle, so a changed style raises
            // InternalStyleChanged. The getter returns the result of Clone through an "as" cast,
            // which yields null if Clone returns some other type.
            set { InternalStyle = value; }
            get { return InternalStyle.Clone() as SageTextBoxStyle; }
        }
        /// <summary>
        /// Internal use Property the backers Style object.  Only Accessible or alterable via this property.  
        /// Allowing the shell to alter the style prior to setting provides the means to detect style mutations.  
        /// While a sub class can assign a unique style object per instance.
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        DefaultValue(null)]
        protected SageTextBoxStyle InternalStyle
        {
            get 
            {
                // Lazy creation goes through the property setter, not the field, so the first read
                // of any prompt or validation property also raises InternalStyleChanged and
                // invalidates the control.
                if (m_style == null)
                {
                    this.InternalStyle = this.CreateExtendedStyle();
                }
                return this.m_style;
            }
            set
            {
                // When the new value compares equal to the current one, nothing is stored and no
                // event is raised.
                if (m_style != value)
                {
                    m_style = value;
                    OnInternalStyleChanged(new EventArgs());
                }
            }
        }
        #endregion

        #region Misc properties
        /// <summary>
        /// Defaults to true: OnEnter then selects all text, and OnLeave collapses the selection to
        /// the start and scrolls back to the beginning.
        /// </summary>
        private bool m_selectTextOnEnterScrollOnLeave = true;
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        DefaultValue(true)]
        public bool SelectTextOnEnterScrollOnLeave
        {
            get
            {
                return m_selectTextOnEnterScrollOnLeave;
            }
            set
            {
                if (m_selectTextOnEnterScrollOnLeave != value)
                {
                    m_selectTextOnEnterScrollOnLeave = value;
                }
            }
        }
        #endregion

        #region automation id

        /// <summary>
        /// Cached automation ID. It is protected so a subclass can preset it, and an empty value
        /// makes the getter compute a fallback.
        /// </summary>
        protected string m_automationId = string.Empty;
        public virtual string OverridesAutomationID
        {
            get
            {
                // Fallback order is explicit value, then Name, then PromptText, then the literal
                // "SageTextBox". The result is stored, so later changes to Name or PromptText have
                // no effect unless the setter resets it to empty. Example: an empty Name with
                // PromptText "Search" yields "Search", and that value is kept.
                if (String.IsNullOrEmpty(m_automationId))
                {
                    if (!String.IsNullOrEmpty(Name))
                    {
                        m_automationId = Name;
                    }
                    else
                    {
                        if (!String.IsNullOrEmpty(PromptText))
                        {
                            m_automationId = PromptText;
                        }
                        else
                        {
                            m_automationId = "SageTextBox";
                        }
                    }
                    
                }
                return m_automationId;
            }
            set
            {
                m_automationId = value;
            }
        }

        /// <summary>
        /// Name reported to UI Automation when WM_GETOBJECT is answered. A null value is sent as an
        /// empty string.
        /// </summary>
        public virtual string OverridesAutomationName
        {
            get;
            set;
        }

        #endregion

        #region InternalStyleChanged

        [Category("Property Changed"),
        Description("Event raised when the Extended Style changes ")]
        public event EventHandler InternalStyleChanged
        {
            // Like every event in this class, handlers are kept in a SafeDelegate field, combined
            // through CombineUnique and removed through Remove, and invoked with an object array
            // holding sender and args.
            add
            {
                m_InternalStyleChanged = SafeDelegate.CombineUnique(m_InternalStyleChanged, value);
            }
            remove
            {
                m_InternalStyleChanged = SafeDelegate.Remove(m_InternalStyleChanged, value);
            }
        }
        private SafeDelegate m_InternalStyleChanged;
        /// <summary>
        /// Invalidates before invoking handlers so the repaint is queued even if a handler throws.
        /// Subclasses overriding this should call it to keep both steps.
        /// </summary>
        protected virtual void OnInternalStyleChanged(EventArgs args)
        {
            Invalidate();
            m_InternalStyleChanged?.Invoke(new object[] { this, args });
        }

        #endregion

        #region PromptStyle

        [Category("Property Changed"),
        Description("Event raised when PromptStyle changes ")]
        public event EventHandler PromptStyleChanged
        {
            add
            {
                m_promptStyleChanged = SafeDelegate.CombineUnique(m_promptStyleChanged, value);
            }
            remove
            {
                m_promptStyleChanged = SafeDelegate.Remove(m_promptStyleChanged, value);
            }
        }
        private SafeDelegate m_promptStyleChanged;
        /// <summary>
        /// Invalidates because PromptStyle decides whether the prompt is drawn in the current focus
        /// state.
        /// </summary>
        protected virtual void OnPromptStyleChanged(EventArgs args)
        {
            Invalidate();
            m_promptStyleChanged?.Invoke(new object[] { this, args });
        }
        #endregion

        #region PromptTextChanged

        [Category("Property Changed"),
        Description("Event raised when PromptText changes ")]
        public event EventHandler PromptTextChanged
        {
            add
            {
                m_promptTextChanged = SafeDelegate.CombineUnique(m_promptTextChanged, value);
            }
            remove
            {
                m_promptTextChanged = SafeDelegate.Remove(m_promptTextChanged, value);
            }
        }
        private SafeDelegate m_promptTextChanged;
        /// <summary>
        /// Invalidates so a new prompt string replaces the old one on the next paint.
        /// </summary>
        protected virtual void OnPromptTextChanged(EventArgs args)
        {
            Invalidate();
            m_promptTextChanged?.Invoke(new object[] { this, args });
        }
        #endregion

        #region PromptAlignChanged

        [Category("Property Changed"),
        Description("Event raised when PromptAlign changes ")]
        public event EventHandler PromptAlignChanged
        {
            add
            {
                m_promptAlignChanged = SafeDelegate.CombineUnique(m_promptAlignChanged, value);
            }
            remove
            {
                m_promptAlignChanged = SafeDelegate.Remove(m_promptAlignChanged, value);
            }
        }
        private SafeDelegate m_promptAlignChanged;
        /// <summary>
        /// Invalidates so the prompt is redrawn at its new horizontal position.
        /// </summary>
        protected virtual void OnPromptAlignChanged(EventArgs args)
        {
            Invalidate();
            m_promptAlignChanged?.Invoke(new object[] { this, args });
        }
        #endregion

        #region PromptColorChanged

        [Category("Property Changed"),
        Description("Event raised when PromptColor changes ")]
        public event EventHandler PromptColorChanged
        {
            add
            {
                m_promptColorChanged = SafeDelegate.CombineUnique(m_promptColorChanged, value);
            }
            remove
            {
                m_promptColorChanged = SafeDelegate.Remove(m_promptColorChanged, value);
            }
        }
        private SafeDelegate m_promptColorChanged;
        /// <summary>
        /// Invalidates so the prompt is redrawn in the new colour.
        /// </summary>
        protected virtual void OnPromptColorChanged(EventArgs args)
        {
            this.Invalidate();
            m_promptColorChanged?.Invoke(new object[] { this, args });
        }
        #endregion

        #region ControlValidationModeChanged

        [Category("Property Changed"),
        Description("Event raised when ControlValidationMode changes")]
        public event EventHandler ControlValidationModeChanged
        {
            add
            {
                m_controlValidationModeChanged = SafeDelegate.CombineUnique(m_controlValidationModeChanged, value);
            }
            remove
            {
                m_controlValidationModeChanged = SafeDelegate.Remove(m_controlValidationModeChanged, value);
            }
        }
        private SafeDelegate m_controlValidationModeChanged;
        /// <summary>
        /// Unlike the prompt change hooks, this one does not invalidate, since the validation mode
        /// is not drawn.
        /// </summary>
        protected virtual void OnControlValidationModeChanged(EventArgs args)
        {
            m_controlValidationModeChanged?.Invoke(new object[] { this, args });
        }

        #endregion

        #region Validation Functions

        /// <summary>
        /// Wraps the candidate string in InputValidationEventArgs and runs the input validation
        /// hook. The text counts as valid unless a handler leaves Cancel set. Callers include
        /// validation, paste, key presses and the grid's formatted-value request.
        /// </summary>
        public bool ValidText(string sValue)
        {
            InputValidationEventArgs inputValidationEventArgs = new InputValidationEventArgs(sValue);
            OnInputValidation(inputValidationEventArgs);
            return !inputValidationEventArgs.Cancel;
        }

        protected virtual void OnInputValidation(InputValidationEventArgs args)
        {
            m_InputValidation?.Invoke(new object[] { this, args });
            // On rejection, records an invalid-format problem holding the rejected value. This
            // happens only if no handler already set YourValidationProblem, so a handler's more
            // specific problem is kept.
            if (args.Cancel)
            {
                if (YourValidationProblem == null)
                    YourValidationProblem = new ValidationProblemInvalidFormat(ValidationResult.Failed, args.Value);
            }
        }

        [Category("Validation"),
        Description("Event raised when Control contents are Validating")]
        public event EventHandler<InputValidationEventArgs> InputValidation
        {
            add
            {
                m_InputValidation = SafeDelegate.CombineUnique(m_InputValidation, value);
            }
            remove
            {
                m_InputValidation = SafeDelegate.Remove(m_InputValidation, value);
            }
        }
        private SafeDelegate m_InputValidation;

        // An insert is valid if all content plus inserted text is valid
        //
        protected bool ValidTextForInsert(string sValue)
        {
            // Builds the text as it would look after the insert, replacing any selection, and
            // validates the whole result. Example: Text "abcd", SelectionStart 1, SelectionLength
            // 2: removing "bc" gives "ad", inserting "X" at 1 gives "aXd", and that is what
            // ValidText sees.
            StringBuilder sb = new StringBuilder(this.Text);
            if (this.SelectionLength > 0)
            {
                sb.Remove(this.SelectionStart, this.SelectionLength);
            }
            sb.Insert(this.SelectionStart, sValue);
            return ValidText(sb.ToString());

        }

        /// <summary>
        /// Intenal method used to trigger Input Validation.  If sub classes of 
        /// this are implemented to call this function, validation will be run 
        /// prior to OnTextChanging
        /// </summary>
        /// <param name="e">Optional argument used to determine validity of current text</param>
        protected virtual void OnValidatingPreProcess(CancelEventArgs e)
        {
            // A Cancel already set by the caller is kept, and ValidText is only run while the args
            // are still uncancelled.
            if (!e.Cancel)
            {
                e.Cancel = (!ValidText(this.Text));
            }
        }

        // this is overriden for cell editing scenario - prevents double validation
        // handle in internal onto external override as edit cell is only entry point
        // for validation from CancelEventArgs 
        protected sealed override void OnValidating(CancelEventArgs e)
        {
            // Sealed so a subclass cannot skip the grid check. Extra validation belongs in
            // OnValidatingPreProcess or OnValidationComplete.
            if (EditingControlDataGridView == null)
            {
                OnValidatingInternal(e);
            }
        }
        // method is used exclusively for external edit cell validation
        public void OnValidatingExternal(CancelEventArgs e)
        {
            // Entry point for the grid-side editing code, running the same pipeline that
            // OnValidating skips while EditingControlDataGridView is set.
            OnValidatingInternal(e);
        }
        /// <summary>
        /// Internal Mediator function to prevent false sealing of OnValidation.
        /// </summary>
        /// <param name="e">CancelEventArgs, Arguments used to trigger validation</param>
        protected void OnValidatingInternal(CancelEventArgs e)
        {
            // setting to null so that it can be replaced if it doesn't pass.
            YourValidationProblem = null;
            // The order matters. The problem is cleared first, then the pre-process check runs,
            // then base validation, and finally completion always runs with the final Cancel
            // value, which drives notification, restore and LastLossFocus.
            OnValidatingPreProcess(e);
            if (!e.Cancel)
            {
                // base.OnValidating raises the Validating event. It is skipped on failure, so
                // external Validating handlers only see text that already passed ValidText.
                base.OnValidating(e);
            }
            OnValidationComplete(e);
        }
        #endregion
        #region Text
        public override string Text
        {
            set
            {
                // Assigning Text also makes the value the restore point, even if that value would
                // fail validation. Internal writes use InternalText to avoid this.
                InternalText = value;
                LastGoodValue = value; 
            }
            get
            {
                return InternalText;
            }
        }

        /// <summary>
        /// Maps the grid's dirty flag onto Modified. Changes to Modified reach the grid through
        /// OnModifiedChanged.
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool EditingControlValueChanged
        {
            get 
            { 
                return Modified; 
            }
            set 
            { 
                Modified = value; 
            }
        }
        // used to work around lack of virtual accessor on Text
        protected virtual string InternalText
        {
            get
            {
                return base.Text;
            }
            set
            {
                // Skips the base write when the string is unchanged, so re-assigning the same text
                // does not raise TextChanged or repaint the prompt.
                if (base.Text != value)
                {
                    base.Text = value;
                }
            }
        }

        

        #endregion

        #region External Message Pumping
        public override bool PreProcessMessage(ref Message msg)
        {

            // IsWin32Hosted is also true when the control has no managed Parent, so these
            // redirects apply to an unparented control as well.
            if (IsWin32Hosted && msg.Msg == (int)Win32.MSGWMS.WM_KEYDOWN)
            {
                // dialogs prefer tab when using the enter key.
                if (msg.WParam.ToInt32() == (int)ConsoleKey.Enter)
                {
                    // Enter is turned into Tab and posted to the native parent. Returning true
                    // stops the text box from handling Enter itself, so a multiline box gets no
                    // newline here.
                    msg.WParam = (IntPtr)ConsoleKey.Tab;
                    PostMessageToUnmanagedParent(msg.Msg, msg.WParam, msg.LParam);
                    msg.Result = IntPtr.Zero;
                    return true;

                }
            }
            return base.PreProcessMessage(ref msg);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Modifier bits are stripped, so Shift+Tab also matches Tab. The original wParam and
            // lParam are posted so the parent can see the direction.
            Keys keyCode = (keyData & Keys.KeyCode);

            if (IsWin32Hosted )
            {
                switch (msg.Msg)
                {
                    case (int)Win32.MSGWMS.WM_KEYDOWN:
                        if (keyCode == Keys.Tab)
                        {
                            PostMessageToUnmanagedParent(msg.Msg, msg.WParam, msg.LParam);
                            msg.Result = IntPtr.Zero;
                            return true;
                        }
                        break;

                    // When hosted, all system-key messages such as Alt combinations go to the
                    // native parent, and none reach the base handling.
                    case (int)Win32.MSGWMS.WM_SYSKEYDOWN:
                    case (int)Win32.MSGWMS.WM_SYSKEYUP:
                        PostMessageToUnmanagedParent(msg.Msg, msg.WParam, msg.LParam);
                        msg.Result = IntPtr.Zero;
                        return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // The prompt is only drawn for empty text, so clearing the box shows the prompt
            // immediately. Text becoming non-empty relies on the normal repaint to cover it.
            OnPaintPrompt(new CancelEventArgs(false));
        }


        protected override void OnHelpRequested(HelpEventArgs hevent)
        {
            // note: disregard warning CA1062; this is a VS bug
            if (IsWin32Hosted)
            {
                // F1 is posted as a key-up with the F1 key code and zero lParam. Returning before
                // the base call means HelpRequested subscribers are not notified while hosted.
                PostMessageToUnmanagedParent(WM_KEYUP, (IntPtr)ConsoleKey.F1, (IntPtr)0);
                hevent.Handled = true;
                return;
            }
            base.OnHelpRequested(hevent);
        }
        #endregion

        #region WndProc

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref Message m)
        {

            switch (m.Msg)
            {
                // When hosted, the read-only request is turned into the managed ReadOnly property
                // and the message is then passed to the base window procedure; with no parent
                // handle it is swallowed without effect.
                case EM_SETREADONLY:
                    if(IsWin32Hosted)
                    {
                        
                        if (ParentControlHandle != IntPtr.Zero)
                        {
                            // Any nonzero wParam makes the control read-only, and zero makes it
                            // editable.
                            if (m.WParam.ToInt32() == 0)
                            {
                                this.ReadOnly = false;
                            }
                            else
                            {
                                this.ReadOnly = true;
                            }
                            base.WndProc(ref m);
                        }
                        break;
                    }
                    base.WndProc(ref m);
                    break;
                case WM_PASTE:
                    // When the clipboard has no text or the pasted result fails validation, the
                    // base procedure is not called, so the text stays unchanged.
                    // ClipboardDataValidForPaste has already beeped or flashed.
                    if (!ClipboardDataValidForPaste())
                    {
                        m.Result = new IntPtr(1);
                        break;
                    }
                    base.WndProc(ref m);
                    break;
                // The prompt is drawn with CreateGraphics outside the paint cycle. It has to be
                // redrawn after each paint and each background erase, or the base painting would
                // wipe it.
                case WM_PAINT:
                    base.WndProc(ref m);
                    OnPaintPrompt(new CancelEventArgs(false));
                    break;
                case WM_ERASEBKGND:
                    base.WndProc(ref m);
                    OnPaintPrompt(new CancelEventArgs(false));
                    break;
                // Focus changes can switch the prompt on or off depending on PromptStyle, so it is
                // redrawn after the base handling.
                case WM_SETFOCUS:
                    base.WndProc(ref m);
                    OnPaintPrompt(new CancelEventArgs(false));
                    // Assign focus upstream
                    if (IsWin32Hosted)
                    {
                        // When hosted, OnEnter is raised here directly, which also applies
                        // select-all. The native parent then gets WM_SETFOCUS with the wrapper
                        // handle as lParam.
                        OnEnter(EventArgs.Empty);
                        PostMessageToUnmanagedParent((int)WindowMessage.WM_SETFOCUS, m.WParam, this.WrapperControlHandle);
                    }
                    break;
                case WM_KILLFOCUS:
                    base.WndProc(ref m);
                    OnPaintPrompt(new CancelEventArgs(false));
                    // Release focus upstream
                    if (IsWin32Hosted)
                    {
                        // OnLeave resets the selection and can raise LastLossFocus when validation
                        // is disabled.
                        OnLeave(EventArgs.Empty);
                        // focus already set to something other than our window 
                        if (!this.ContainsFocus)
                        {
                            PostMessageToUnmanagedParent((int)WindowMessage.WM_KILLFOCUS, m.WParam, WrapperControlHandle);
                        }
                    }
                    break;
                // Base processing runs first. With the base getter the automation ID is never
                // empty, so the result is always replaced by a provider carrying that ID and name
                // unless an override returns null or empty.
                case WM_GETOBJECT:
                    base.WndProc(ref m);

                    if (this.OverridesAutomationID != null && this.OverridesAutomationID.Length > 0)
                    {
                        Framework.UI.Controls.Support.AutomationElementProvider elem = new Framework.UI.Controls.Support.AutomationElementProvider();
                        elem.AutomationID = this.OverridesAutomationID;
                        elem.Name = this.OverridesAutomationName == null ? string.Empty : this.OverridesAutomationName;
                        // We don't need to guard against trying to return an element provider if we are not
                        // already returning one in the base WndProc() since m.Result would not have been set
                        m.Result = AutomationInteropProvider.ReturnRawElementProvider(this.Handle, m.WParam, m.LParam, elem);
                    }

                    break;
                // When hosted, nothing managed owns this control, so destruction of its window
                // disposes it, guarded against disposing twice.
                case 2: // WM_Destroy
                    base.WndProc(ref m);
                    if (IsWin32Hosted)
                    {
                        // force dispose if not called from owner.
                        if (!this.IsDisposed && !this.Disposing)
                            base.Dispose();
                    }

                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }

        }
        #endregion

        #region OnModifiedChanged
        protected override void OnModifiedChanged(EventArgs e)
        {
            base.OnModifiedChanged(e);
            // The dirty flag is reported only while the grid's current editing control is this
            // instance, so a control that is no longer editing marks no cell.
            if (this.EditingControlDataGridView != null
                && object.ReferenceEquals(this.EditingControlDataGridView.EditingControl, this))
            {
                this.EditingControlDataGridView.NotifyCurrentCellDirty(this.Modified);
            }

        }
        #endregion

        #region OnPaintAndPaintPrompt

        [Category("Behavior"),
        Description("event raised when prompt text is to be painted")]
        public event CancelEventHandler PaintPrompt
        {
            add
            {
                m_paintPrompt = SafeDelegate.CombineUnique(m_paintPrompt, value);
            }
            remove
            {
                m_paintPrompt = SafeDelegate.Remove(m_paintPrompt, value);
            }
        }
        private SafeDelegate m_paintPrompt;
        /// <summary>
        /// Cancel is overwritten with the visibility rule. Always paints. Otherwise, when focused,
        /// it paints only for Focused, and when unfocused, only for Unfocused. Example: PromptStyle
        /// Unfocused while focused gives Cancel true, so nothing is drawn. Non-empty text or an
        /// empty prompt leaves e untouched and draws nothing.
        /// </summary>
        protected virtual void OnPaintPrompt(CancelEventArgs e)
        {
            // only when text is empty and prompt are we interested in the event
            if (Text.Length == 0 && InternalStyle.PromptText.Length > 0)
            {
                // should be backed by ternary logic
                e.Cancel =
                    (InternalStyle.PromptStyle == PromptVisibilityStyle.Always)
                        ? false
                        : (Focused
                            ? InternalStyle.PromptStyle != PromptVisibilityStyle.Focused
                            : InternalStyle.PromptStyle != PromptVisibilityStyle.Unfocused);


                // PaintPrompt handlers see the computed decision and may flip Cancel either way
                // before drawing.
                m_paintPrompt?.Invoke(new object[] { this, e });
                if (!e.Cancel) PaintPromptInternal();
            }

        }

        /// <summary>
        /// Draws the prompt straight onto the control's surface. It does nothing when PromptText is
        /// empty, and text is never wrapped.
        /// </summary>
        protected void PaintPromptInternal()
        {
            if (PromptText.Length > 0)
            {
                using (Graphics g = this.CreateGraphics())
                {

                    Rectangle r = this.ClientRectangle;
                    // The edit control's margins come back packed: left in the low word, right in
                    // the high word. Example: left 3, right 2 and width 100 give a rectangle
                    // starting 3 pixels in and 95 pixels wide.
                    int margins = Win32.SendMessage(this.Handle, EM_GETMARGINS, 0, 0);
                    int left = Win32.LoWord(margins);
                    int right = Win32.HiWord(margins);
                    r.Location = new Point(r.Location.X + left, r.Location.Y);
                    r.Size = new Size(r.Size.Width - left - right, r.Size.Height);
                    // Outside a grid the text is shifted one pixel left and one down. Inside a
                    // grid cell the margin-adjusted rectangle is used as is.
                    if (EditingControlDataGridView == null)
                    {
                        r.Location = new Point(r.Location.X - 1, r.Location.Y + 1);
                    }


                    using (SolidBrush b = new SolidBrush(this.PromptColor))
                    {
                        StringFormat sf = new StringFormat();
                        // force word wrap to false whether multiline or not
                        sf.FormatFlags = StringFormatFlags.NoWrap;
                        // Maps the control's HorizontalAlignment onto the matching StringAlignment
                        // for DrawString.
                        switch (PromptAlign)
                        {
                            case HorizontalAlignment.Left:
                                sf.Alignment = StringAlignment.Near;
                                break;
                            case HorizontalAlignment.Center:
                                sf.Alignment = StringAlignment.Center;
                                break;
                            case HorizontalAlignment.Right:
                                sf.Alignment = StringAlignment.Far;
                                break;
                        }

                        // Uses the control's Font so the prompt matches the size and face of typed
                        // text.
                        g.DrawString(this.InternalStyle.PromptText, this.Font, b, r, sf);
                    }
                }
            }
        }
        #endregion

        #region IDataGridViewEditingControl

        /// <summary>
        /// A null style is ignored. Font and colours are copied, and the nine cell alignments fold
        /// into left, right or centre by column. NotSet leaves TextAlign unchanged.
        /// </summary>
        public virtual void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            if (dataGridViewCellStyle != null)
            {
                this.Font = dataGridViewCellStyle.Font;
                this.BackColor = dataGridViewCellStyle.BackColor;
                this.ForeColor = dataGridViewCellStyle.ForeColor;

                if (dataGridViewCellStyle.Alignment == DataGridViewContentAlignment.BottomLeft ||
                    dataGridViewCellStyle.Alignment == DataGridViewContentAlignment.TopLeft ||
                    dataGridViewCellStyle.Alignment == DataGridViewContentAlignment.MiddleLeft)
                {
                    this.TextAlign = HorizontalAlignment.Left;
                }
                else if (dataGridViewCellStyle.Alignment == DataGridViewContentAlignment.BottomRight ||
                    dataGridViewCellStyle.Alignment == DataGridViewContentAlignment.TopRight ||
                    dataGridViewCellStyle.Alignment == DataGridViewContentAlignment.MiddleRight)
                {
                    this.TextAlign = HorizontalAlignment.Right;
                }
                else if (dataGridViewCellStyle.Alignment == DataGridViewContentAlignment.BottomCenter ||
                    dataGridViewCellStyle.Alignment == DataGridViewContentAlignment.TopCenter ||
                    dataGridViewCellStyle.Alignment == DataGridViewContentAlignment.MiddleCenter)
                {
                    this.TextAlign = HorizontalAlignment.Center;
                }

                // Only WrapMode True makes the box multiline; NotSet and False both give a single
                // line.
                this.Multiline = (dataGridViewCellStyle.WrapMode == DataGridViewTriState.True);
            }
        }


        /// <summary>
        /// Non-null while the control serves a grid. Validation routing, flash suppression, prompt
        /// offset and the LastLossFocus trigger in OnLeave all branch on it.
        /// </summary>
        private DataGridView m_editingControlDataGridView = null;

        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual DataGridView EditingControlDataGridView
        {
            get
            {
                return this.m_editingControlDataGridView;
            }
            set
            {
                this.m_editingControlDataGridView = value;
            }
        }

        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual object EditingControlFormattedValue
        {
            get
            {
                return this.Text;
            }
            set
            {
                // Null is ignored, and unchanged text is not rewritten. The write goes through
                // Text, so it also resets LastGoodValue.
                if (value != null && this.Text != value.ToString())
                {
                    this.Text = value.ToString();
                }
            }
        }

        /// <summary>
        /// Stays -1 until the grid assigns the edited row.
        /// </summary>
        private int m_editingControlRowIndex = -1;

        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int EditingControlRowIndex
        {
            get
            {
                return this.m_editingControlRowIndex;
            }
            set
            {
                this.m_editingControlRowIndex = value;
            }
        }


        public virtual bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // Home, End, Left and Right always stay with the control for caret movement. Any other
            // key goes to the control only when the grid does not want it. Example: the grid wants
            // Down, so this returns false and the grid moves rows.
            bool result = !dataGridViewWantsInputKey;
            Keys keyCode = keyData & Keys.KeyCode;
            if (keyCode == Keys.Home || keyCode == Keys.End || keyCode == Keys.Left || keyCode == Keys.Right)
            {
                result = true;
            }
            return result;
        }

        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual Cursor EditingPanelCursor
        {
            get
            {
                return base.DefaultCursor;
            }
        }

        /// <summary>
        /// Runs the InputValidation handlers again. If the text fails and Restore is set, the grid
        /// receives LastGoodValue instead of the visible text.
        /// </summary>
        public virtual object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            // encapsulates try validate and restore for formatted value use, after everything else is complete
            if (!ValidText(this.Text) && (ControlValidationMode & ValidationMode.Restore) == ValidationMode.Restore)
                return LastGoodValue;

            return this.Text;
        }

        public virtual void PrepareEditingControlForEdit(bool selectAll)
        {
            // Either selects all text or puts the caret after the last character with nothing
            // selected.
            if (selectAll)
            {
                this.SelectAll();
            }
            else
            {
                this.SelectionStart = this.Text.Length;
                this.SelectionLength = 0;
            }
        }

        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool RepositionEditingControlOnValueChange
        {
            get
            {
                // False tells the grid it never needs to reposition this control when the value
                // changes.
                return false;
            }
        }
        #endregion

        #region ISageStatusString
        private string m_statusString = null;
        [Category("Behavior"),
        DefaultValue(null),
        Description("")]
        public virtual string StatusString
        {
            set
            {
                m_statusString = value;
            }
            get
            {
                return m_statusString;
            }
        }
        #endregion
        #region ISageTextBoxControl
        /// <summary>
        /// Stored on the style object. The flags are combined bitwise, and Beep, Flash and Restore
        /// are each tested on their own with a mask.
        /// </summary>
        [Category("Focus"),
        DefaultValue(ValidationMode.Flash | ValidationMode.Beep),
        Description("Behavior of the control when validation fails")]
        public virtual ValidationMode ControlValidationMode
        {
            set
            {
                if (InternalStyle.ControlValidationMode != value)
                {
                    InternalStyle.ControlValidationMode = value;
                    OnControlValidationModeChanged(new EventArgs());
                }
            }
            get { return InternalStyle.ControlValidationMode; }
        }




        [Category("Appearance"),
        DefaultValue(""),
        Description("Text shown to user when control is empty"),
        Localizable(true)]
        public string PromptText
        {
            set
            {
                // Like the other prompt properties, the value is kept on the style and a change
                // event is raised only when it differs.
                if (InternalStyle.PromptText != value)
                {
                    InternalStyle.PromptText = value;
                    OnPromptTextChanged(new EventArgs());
                }
            }
            get
            {
                return InternalStyle.PromptText;
            }
        }

        [Category("Appearance"),
        DefaultValue(PromptVisibilityStyle.Unfocused),
        Description("Defines the conditions under which the prompt is painted")]
        public PromptVisibilityStyle PromptStyle
        {
            set
            {
                if (InternalStyle.PromptStyle != value)
                {
                    InternalStyle.PromptStyle = value;
                    OnPromptStyleChanged(new EventArgs());
                }
            }
            get
            {
                return InternalStyle.PromptStyle;
            }
        }

        [Category("Appearance"),
        Description("Horizontal Alignment of the prompt text"),
        DefaultValue(HorizontalAlignment.Left),
        Localizable(true)]
        public HorizontalAlignment PromptAlign
        {
            set
            {
                if (InternalStyle.PromptAlign != value)
                {
                    InternalStyle.PromptAlign = value;
                    OnPromptAlignChanged(new EventArgs());
                }
            }
            get
            {
                return InternalStyle.PromptAlign;
            }
        }

        [Category("Appearance"),
        Description("Color of the prompt text"),
        Localizable(true)]
        public Color PromptColor
        {
            set
            {
                if (InternalStyle.PromptColor != value)
                {
                    InternalStyle.PromptColor = value;
                    OnPromptColorChanged(new EventArgs());
                }
            }
            get
            {
                return InternalStyle.PromptColor;
            }
        }

        /// <summary>
        /// Raises no change event. OnKeyPress reads it to decide whether each typed character is
        /// checked.
        /// </summary>
        [Category("Behavior"),
        Description("Should validation be run on each key press")]
        [DefaultValue(false)]
        public bool ValidateOnKeyPress
        {
            set
            {
                if (InternalStyle.ValidateOnKeyPress != value)
                {
                    InternalStyle.ValidateOnKeyPress = value;
                }
            }
            get
            {
                return InternalStyle.ValidateOnKeyPress;
            }
        }
        #endregion
        #region Indicators
        private bool ClipboardDataValidForPaste()
        {
            // Paste is allowed only when the clipboard holds text and inserting it over the
            // current selection still validates.
            bool isOK =
                Clipboard.ContainsText()
                    && ValidTextForInsert(Clipboard.GetText());
            if (!isOK)
            {
                // display unconditional with new method
                if (
                    ((ControlValidationMode & ValidationMode.Beep) == ValidationMode.Beep) ||
                    ((ControlValidationMode & ValidationMode.Flash) == ValidationMode.Flash)
                    )
                    SageControlUserNotificationManager.Instance.Notify(this,
                        (ControlValidationMode & ValidationMode.Beep) == ValidationMode.Beep,
                        EditingControlDataGridView == null && (ControlValidationMode & ValidationMode.Flash) == ValidationMode.Flash);
            }
            return isOK;
        }

        [Category("Validation"),
        Description("event raised when OnValidating Completes")]
        public event CancelEventHandler ValidationComplete
        {
            add
            {
                m_validationComplete = SafeDelegate.CombineUnique(m_validationComplete, value);
            }
            remove
            {
                m_validationComplete = SafeDelegate.Remove(m_validationComplete, value);
            }
        }
        private SafeDelegate m_validationComplete;

        /// <summary>
        /// Handlers get a fresh CancelEventArgs. Setting Cancel there skips the default
        /// restore-or-record step of DoValidationRestore.
        /// </summary>
        [Browsable(false)]
        public event CancelEventHandler PreValidationRestore
        {
            add
            {
                m_preValidationRestore = SafeDelegate.CombineUnique(m_preValidationRestore, value);
            }
            remove
            {
                m_preValidationRestore = SafeDelegate.Remove(m_preValidationRestore, value);
            }
        }
        private SafeDelegate m_preValidationRestore;

        // alert form to disable OnValidating Routine
        public bool ValidationEnabled
        {

            get
            {
                // Walks up the parent chain, and the first container with an AutoValidate other
                // than Inherit decides. With none, the default EnablePreventFocusChange applies,
                // so only an explicit Disable makes this false.
                AutoValidate autoValidateFlag = AutoValidate.EnablePreventFocusChange;

                // iterate Parent container controls - find out how they want to handle auto validation
                for (System.Windows.Forms.Control c = this.Parent; c != null; c = c.Parent)
                {
                    UserControl uc = c as UserControl;
                    Form f = c as Form;
                    ContainerControl cc = c as ContainerControl;
                    if (cc != null && cc.AutoValidate != AutoValidate.Inherit)
                    {
                        autoValidateFlag = cc.AutoValidate;
                        break;
                    }
                    else if (f != null && f.AutoValidate != AutoValidate.Inherit)
                    {
                        autoValidateFlag = f.AutoValidate;
                        break;
                    }
                    else if (uc != null && uc.AutoValidate != AutoValidate.Inherit)
                    {
                        autoValidateFlag = uc.AutoValidate;
                        break;
                    }
                }
                return autoValidateFlag != AutoValidate.Disable;
            }
        }


        /// <summary>
        /// Runs after every validation pass, whether it passed or failed, so LastLossFocus fires at
        /// its end. OnLeave raises it separately when validation is disabled outside a grid.
        /// </summary>
        protected virtual void OnValidationComplete(CancelEventArgs e)
        {
            // we selectively apply validation feedback in this control.
            // in the main body of the app we do not apply any.
            if (e.Cancel)
            {
                // display unconditional with new method
                if (
                    ((ControlValidationMode & ValidationMode.Beep) == ValidationMode.Beep) ||
                    ((ControlValidationMode & ValidationMode.Flash) == ValidationMode.Flash)
                    )
                    SageControlUserNotificationManager.Instance.Notify(this,
                        (ControlValidationMode & ValidationMode.Beep) == ValidationMode.Beep,
                        EditingControlDataGridView == null && (ControlValidationMode & ValidationMode.Flash) == ValidationMode.Flash);
            }

            // Restore runs before the ValidationComplete handlers, so they see the text as
            // restored or recorded.
            DoValidationRestore(e);
            m_validationComplete?.Invoke(new object[] { this, e });

            OnLastLossFocus(new System.EventArgs());

        }

        public virtual void DoValidationRestore(CancelEventArgs e)
        {

            // Only when a PreValidationRestore handler is attached does it get a chance to veto
            // the default restore.
            if (m_preValidationRestore != null)
            {
                CancelEventArgs eDoDefault = new CancelEventArgs();
                m_preValidationRestore.Invoke(new object[] { this, eDoDefault });
                if (eDoDefault.Cancel)
                    return;
            }

            DoValidationRestoreExternal(e);
        }

        public virtual void DoValidationRestoreExternal(CancelEventArgs e)
        {
            // A failure with Restore writes back through InternalText, leaving LastGoodValue
            // untouched, while a pass records the current text. Example: LastGoodValue "12" and
            // typed "1x" that fails: with Restore the box shows "12" again; without it "1x" stays
            // and "12" remains the restore point.
            if (e.Cancel && (ControlValidationMode & ValidationMode.Restore) == ValidationMode.Restore)
            {
                InternalText = LastGoodValue;
            }
            if (!e.Cancel)
            {
                LastGoodValue = this.Text;
            }

        }
        /// <summary>
        /// Restore point used by DoValidationRestoreExternal and GetEditingControlFormattedValue.
        /// The Text setter and each passing validation update it.
        /// </summary>
        internal virtual string LastGoodValue
        {
            get
            {
                return m_lastGoodValue;
            }
            set
            {
                m_lastGoodValue = value;
            }
        }
        private string m_lastGoodValue = null;
        /// <summary>
        /// Cleared at the start of each validation and set by OnInputValidation on failure, so it
        /// describes only the latest pass.
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ValidationProblem YourValidationProblem
        {
            get
            {
                return m_yourValidationProblem;
            }
            set
            {
                m_yourValidationProblem = value;
            }
        }
        private ValidationProblem m_yourValidationProblem = null;

        #endregion


        #region IReuseableControl
        public virtual bool IsWin32Hosted
        {
            get
            {
                // Hosted means no managed parent, or a native parent handle has been supplied.
                // Example: a freshly constructed control not yet added to a form counts as hosted.
                return (Parent == null || ParentControlHandle != IntPtr.Zero);

            }
        }

        public virtual bool IsHostModal
        {
            set;
            get;
        }


        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        DefaultValue(null)]
        public virtual IntPtr ParentControlHandle
        {
            set;
            get;
        }
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        DefaultValue(null)]
        public virtual IntPtr WrapperControlHandle
        {
            set;
            get;
        }
        public virtual Rectangle BoundsOnScreen
        {
            get
            {
                Rectangle boundsOnScreen = Rectangle.Empty;

                // if we are running with a dialog base we need to translate our capture point in a different fashion
                if (IsWin32Hosted)
                {
                    Win32.RECT rect = Win32.RECT.Empty;
                    Win32.GetWindowRect(WrapperControlHandle, ref rect);
                    boundsOnScreen = rect.Rect;
                }
                else // if we are text control our coordiates to the parent's coordinates... OnMouseDown location will be relative to our own
                {
                    // Bounds are relative to the parent's client area, so the parent converts
                    // them. Parent is non-null here because IsWin32Hosted is false only when a
                    // Parent exists.
                    boundsOnScreen = this.Parent.RectangleToScreen(this.Bounds);
                }
                return boundsOnScreen;
            }
        }
        #endregion

        #region Focus

        protected override void OnLeave(EventArgs e)
        {
            // Collapses the selection to the start and scrolls, so a long value shows its
            // beginning once focus leaves.
            if (SelectTextOnEnterScrollOnLeave)
            {
                this.SelectionStart = 0;
                this.SelectionLength = 0;
                this.ScrollToCaret();
            }
            base.OnLeave(e);
            // only fire trigger knowing control and Parent form don't want to do individual validation routines after validation
            if (!ValidationEnabled && EditingControlDataGridView == null)
            {
                OnLastLossFocus(new EventArgs());
            }
        }

        protected override void OnEnter(EventArgs e)
        {
            // Selects the whole text on entry so typing replaces it. In the hosted case this runs
            // when WndProc calls OnEnter on WM_SETFOCUS.
            if (SelectTextOnEnterScrollOnLeave)
            {
                this.SelectionStart = 0;
                this.SelectionLength = this.TextLength;
                this.ScrollToCaret();
            }
            base.OnEnter(e);
        }

        [Category("Validation"),
        Description("event raised when OnValidating Completes")]
        public event EventHandler LastLossFocus
        {
            add
            {
                m_lastFocusLoss = SafeDelegate.CombineUnique(m_lastFocusLoss, value);
            }
            remove
            {
                m_lastFocusLoss = SafeDelegate.Remove(m_lastFocusLoss, value);
            }
        }
        private SafeDelegate m_lastFocusLoss;

        protected virtual void OnLastLossFocus(EventArgs e)
        {
            m_lastFocusLoss?.Invoke(new object[] { this, e });
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Returns 0 without posting when no parent handle is set, and otherwise returns what the
        /// post call returned.
        /// </summary>
        protected int PostMessageToUnmanagedParent(int wMsg, IntPtr wParam, IntPtr lParam)
        {
            int unmanagedReturnValue = 0;
            if (ParentControlHandle != IntPtr.Zero)
            {
                unmanagedReturnValue = Win32.PostMessage(ParentControlHandle, wMsg, wParam, lParam);
            }
            return unmanagedReturnValue;
        }
        #endregion //Cleanup


        #region IsValidKeyPress
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            // Only printable characters are checked, so Backspace and other control characters
            // always pass. A key already handled by an earlier KeyPress handler is left alone.
            if (ValidateOnKeyPress && !e.Handled && !char.IsControl(e.KeyChar))
            {
                // Validates the text as it would be after inserting this one character. Example:
                // Text "12", caret at the end, key "a": "12a" is validated, and if rejected the
                // character is dropped and a beep without flash is given whatever
                // ControlValidationMode says.
                string sProvisionalValue = e.KeyChar.ToString();
                if (!ValidTextForInsert(sProvisionalValue))
                {
                    e.Handled = true;
                    // display unconditional with new method
                    Framework.UI.Controls.SageControlUserNotificationManager.Instance.Notify(this, true, false);
                }

            }

        }
        #endregion
        #region extended styles
        /// <summary>
        /// Factory used the first time InternalStyle is read. A subclass can override it to supply
        /// its own style object per instance.
        /// </summary>
        public virtual SageTextBoxStyle CreateExtendedStyle()
        {
            return new SageTextBoxStyle();
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Releases the components container before the base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion


        private System.ComponentModel.IContainer components;

        #region InitializeComponent
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

    }


}
