using System;
using System.ComponentModel;
using System.Windows.Forms;
using Sage.Zenvato.InterOp.Managed;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using Win32 = Sage.DALRONO.RALNONO.Framework.Common.Win32;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.UI;
using Sage.DALRONO.RALNONO.Framework.UI.Controls.DropContentControls;
using System.Drawing;


namespace Sage.Zenvato.UI.Controls
{
    /// <summary>
    ///  Virtual SDE(Select or Define Entry) control.
    /// </summary>
    [DesignTimeVisible(true)]
    public class VirtualSDE : SageBaseTextboxDropControl<VirtualSDEList>
    {
        #region Constants
        private const int WM_PAINT = 0xf;
        private const int WM_PASTE = 0x302;
        private const int WM_ERASEBKGND = 0x14;
        private const int WM_SETFOCUS = 0x07;
        private const int WM_KILLFOCUS = 0x08;
        private const int WM_CONTEXTMENU = 0x007B;
        private const int WM_MOUSEWHEEL = 0x020A;
        private const int SDE_HELP_ID = 863;
        #endregion


        #region Event Handling

        private SafeDelegate m_SelectionChangeCommitted;
        private SafeDelegate m_NewEntryCommitted;

        /// <summary>
        /// Event raised when the user types or selects an existing entry and leaves the control
        /// </summary>
        [Category("Property Changed"),
        Description("Event raised when the user types or selects an existing entry and leaves the control")]
        public event EventHandler SelectionChangeCommitted
        {
            // CombineUnique keeps a handler from being added twice, so each subscriber is called
            // at most once per raise.
            add { m_SelectionChangeCommitted = SafeDelegate.CombineUnique(m_SelectionChangeCommitted, value); }
            remove { m_SelectionChangeCommitted = SafeDelegate.Remove(m_SelectionChangeCommitted, value); }
        }

        /// <summary>
        /// Event raised when the user types in a new name and Leaves the control
        /// </summary>
        [Category("Property Changed"),
        Description("Event raised when the user types in a new name and Leaves the control")]
        public event EventHandler NewEntryCommitted
        {
            add { m_NewEntryCommitted = SafeDelegate.CombineUnique(m_NewEntryCommitted, value); }
            remove { m_NewEntryCommitted = SafeDelegate.Remove(m_NewEntryCommitted, value); }
        }
        #endregion

        #region UI Properties

        /// <summary>
        /// should the extended text be painted when the control is not in focus
        /// if true extended text needs to be defined in derived classes where this object is being used.
        /// </summary>
        [Category("Appearance"),
        DefaultValue(false),
        Description("should the extended text be painted when the control is not in focus"),
        Localizable(false)]
        public bool ShowExtendedText
        {
            get { return InternalVirtualSDEStyle.ShowExtendedText; }
            set { InternalVirtualSDEStyle.ShowExtendedText = value; }
        }


        /// <summary>
        /// is edit/new allowed
        /// </summary>
        [Category("Behavior"),
       Description("is edit/new allowed")]
        public bool EditEnabled
        {
            get { return m_list.EditEnabled; }
            set
            {
                m_list.EditEnabled = value;

                // Cursors are not set at design time, because they are loaded only outside design
                // mode.
                if (!DesignMode && !Sage.DALRONO.RALNONO.Framework.UI.BaseUserControl.IsDesignMode)
                    Cursor = EditEnabled ? m_sdeAddCursor : m_sdeCursor; 
            }
        }

        /// <summary>
        /// Selection from list required
        /// </summary>
        [Category("Behavior"),
        Description("Selection from list required")]
        public bool ListSelectionRequired
        {
            get
            {
                return m_listSelectionRequired;
            }
            set
            {
                m_listSelectionRequired = value;
            }
        }

        /// <summary>
        /// is sorting allowed
        /// </summary>
        [Category("Behavior"),
        Description("is sorting allowed"),
        DefaultValue(true)]
        public bool SortEnabled
        {
            get { return m_list.SortEnabled; }
            set { m_list.SortEnabled = value; }
        }

        /// <summary>
        /// data source of the list
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual Sage.DALRONO.RALNONO.Framework.Common.Collections.IBasicList DataSource
        {
            get { return m_list.DataSource; }
            set
            {
                m_list.DataSource = value;
                // Derived controls are notified after every assignment, even when the same source
                // is assigned again.
                OnDataSourceChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// collection of columns to display
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataGridViewColumnCollection Columns
        {
            get { return m_list.Columns; }
        }

        /// <summary>
        /// buttons of the list's toolbar
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ToolStripItemCollection ToolbarButtons
        {
            get { return m_list.Buttons; }
        }

        public int CurrentSelection
        {
            get { return m_list.CurrentRowIndex; }
        }

        public int SelectedIndex
        {
            get { return m_list.SelectedIndex; }
        }
        #endregion


        #region Properties

        protected virtual bool AutoComplete
        {
            get
            {
                // Autocomplete defaults to on and automatic opening to off when no machine or user
                // preference is stored.
                return MachineUserPreferences.GetValue(PreferenceGroup.kVirtualSDE, Preference.EnableAutoComplete, true);
            }
        }

        protected virtual bool AutoDropDown
        {
            get
            {
                return MachineUserPreferences.GetValue(PreferenceGroup.kVirtualSDE, Preference.EnableAutoOpen, false); ;
            }
        }

        public override string Text
        {
            get { return base.Text; }
            // Programmatic text is recorded as the last typed string. The next key-up then does
            // not treat it as a fresh edit to autocomplete.
            set { base.Text = value; m_lastTypedString = Text; }
        }

        /// <summary>
        /// Should we NOT show the treats ? as an invalid char in the control
        /// examples of controls that would want this are the GL Acct and Bank Acct SDE's
        /// </summary>
        protected bool NoInvalidChar
        {
            set { m_NoInvalidChar = value; }
        }

        protected bool ParentIsModal
        {
            get
            {
                // A control not yet placed on a form counts as non-modal.
                bool isModal = false;
                Form parent = FindForm();
                if (parent != null)
                {
                    isModal = parent.Modal;
                }
                return isModal;
            }
        }

        /// <summary>
        /// should the list do a prioritize case sensitive searching instead of a loose case sensitive match
        /// </summary>
        protected bool PrioritizeCaseMatching
        {
            get { return m_PrioritizeCaseMatching; }
            set { m_PrioritizeCaseMatching = value; }
        }

        /// <summary>
        /// keep track of the key pressed.  
        /// 1.  Need them for the cases where it supports auto complete and on where the delete and back space are not pressed.
        /// 2.  for when the control is not read only, we need to support a mode when the DDL is open and you want to toggle
        ///     to the edit window.
        /// </summary>
        protected string LastTypedString
        {
            get { return m_lastTypedString; }
        }

        /// <summary>
        /// whether an autocomplete search occurred since the control was last left.
        /// </summary>
        protected bool AutoCompleteOccurred
        {
            get { return m_AutoCompleteOccurred; }
        }

        /// <summary>
        /// extended text for the current text, cached by key.
        /// </summary>
        protected string ExtendedText
        {
            get
            {
                string extendedText = string.Empty;
                // The extended text is cached against the text it was fetched for, so
                // GetExtendedText runs only when Text differs from the cached key. Clearing the
                // key, as input validation and ResetExtendedText do, forces the next read to fetch
                // again.
                if (m_lastExtendedTextKey != Text)
                {
                    m_lastExtendedTextKey = Text;
                    extendedText = GetExtendedText(Text);
                    m_lastExtendedText = extendedText;
                }
                else
                {
                    extendedText = m_lastExtendedText;
                }
                return extendedText;
            }
        }
        #endregion

        #region Member Variables
        /// <summary>
        /// keep the last typed string. 
        /// 1.  Need them for the cases where it supports auto complete and on where the delete and back space are not pressed.
        /// 2.  for when the control is not read only, we need to support a mode when the DDL is open and you want to toggle
        ///     to the edit window.
        /// </summary>
        private string m_lastTypedString = string.Empty;

        /// <summary>
        /// keep the last extended text around. this is because we may have to break desired database  design principles to
        /// display the extended text.  this text ideally shows descriptions within an SDE.  It becomes troublesome for the binding framework if this text
        /// is put within the data grid view.  To perpetuate any database design we can keep the cached 
        /// </summary>
        private string m_lastExtendedText = string.Empty;

        /// <summary>
        /// keep the last extended text key around.
        /// </summary>
        private string m_lastExtendedTextKey = string.Empty;

        private bool m_PrioritizeCaseMatching = false;
        private bool m_AutoCompleteOccurred;
        private bool m_NoInvalidChar;
        private bool m_listSelectionRequired;
        private Cursor m_sdeCursor;
        private Cursor m_sdeAddCursor;
        private IContainer components;
        #endregion



        #region Constructors/Dispose
        public VirtualSDE()
            : base()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // register for internal events
            m_list.NewButtonPressed += new EventHandler(m_list_NewButtonPressed);
            m_list.HelpButtonPressed += new EventHandler(m_list_HelpButtonPressed);
            m_list.SelectionChanged += new EventHandler(m_list_SelectionChanged);
            m_list.FindRequested += new VirtualGridControllerSearchEventHandler(m_list_FindRequested);
            m_list.ValueNeeded += new ValueNeededEventHander(m_list_ValueNeeded);

            // default values for some property values.
            ControlValidationMode = ValidationMode.PreventOnLeave;
            ValidateOnKeyPress = true;

            // Setup the caching of the cursors so we don't have to re-create it each time.
            if (!Sage.DALRONO.RALNONO.Framework.UI.BaseUserControl.IsDesignMode)
            {
                // The cursors are loaded once from resources located through this type. Each
                // control owns its pair and disposes them.
                m_sdeCursor = new Cursor(GetType(), "SDECursor.cur");
                m_sdeAddCursor = new Cursor(GetType(), "SDEAddCursor.cur");
                // Setup cursor based on EditEnabled mode
                Cursor = EditEnabled ? m_sdeAddCursor : m_sdeCursor;
            }
        }

        /// <summary>
        /// cleanup any objects allocated
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removing with new delegate instances works because delegate equality compares
                // target and method.
                m_list.NewButtonPressed -= new EventHandler(m_list_NewButtonPressed);
                m_list.HelpButtonPressed -= new EventHandler(m_list_HelpButtonPressed);
                m_list.SelectionChanged -= new EventHandler(m_list_SelectionChanged);
                m_list.ValueNeeded -= new ValueNeededEventHander(m_list_ValueNeeded);
                m_list.FindRequested -= new VirtualGridControllerSearchEventHandler(m_list_FindRequested);

                // The cursor is reset before the owned cursors are disposed, so the control is not
                // left pointing at a disposed cursor.
                Cursor = DefaultCursor;

                if (m_sdeCursor != null) { m_sdeCursor.Dispose(); }
                if (m_sdeAddCursor != null) { m_sdeAddCursor.Dispose(); }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// add a text column to the list
        /// </summary>
        public void AddColumn(string name, string DataPropertyName, bool sortable, int fillWeight)
        {
            DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
            column.Name = name;
            // Sortable columns use programmatic sorting, so clicking a header does not sort the
            // grid itself.
            column.SortMode = sortable ? DataGridViewColumnSortMode.Programmatic : DataGridViewColumnSortMode.NotSortable;
            column.DataPropertyName = DataPropertyName;
            column.FillWeight = fillWeight;
            Columns.Add(column);
        }

        /// <summary>
        /// clear the cached extended text and repaint
        /// </summary>
        public void ResetExtendedText()
        {
            // Both the text and its key are cleared so the next paint fetches again. Invalidate
            // triggers that paint.
            m_lastExtendedText = string.Empty;
            m_lastExtendedTextKey = string.Empty;
            Invalidate();
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);

            // A double-click opens the edit screen for the current text only when editing is
            // enabled.
            if (m_list.EditEnabled)
                LaunchEditScreen(Text, ParentIsModal);
        }

        #region Menu/Tool Event Handling
        void m_list_HelpButtonPressed(object sender, EventArgs e)
        {
            PAWHelp.ShowOurHelp(PAWHelp.HelpBook.kAccounting, SDE_HELP_ID);
        }

        void m_list_NewButtonPressed(object sender, EventArgs e)
        {
            // The New button opens the edit screen with an empty ID, meaning a new entry.
            if (m_list.EditEnabled)
                LaunchEditScreen(string.Empty, ParentIsModal);
        }

        private void m_list_ValueNeeded(object sender, VirtualGridControllerValueEventArgs e)
        {
            OnValueNeeded(e);
        }
        #endregion

        /// <summary>
        /// find requested within the .  let your customer know that they are typing and doint an autocomplete search.
        /// maybe in the future this could be overriden to provide more specific feedback.
        /// </summary>
        void m_list_FindRequested(object sender, VirtualGridControllerSearchEventArgs e)
        {
            m_AutoCompleteOccurred = true;
        }

        /// <summary>
        /// get the extended text(Description of the item) for the ID the user provides.  Optional.
        /// </summary>
        /// <param name="key">ID of the entry</param>
        /// <returns>Description of the ID</returns>
        public virtual string GetExtendedText(string key)
        {
            return string.Empty;
        }

        #region Style
        /// <summary>
        /// set or Get the extended style
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(null)]
        public new VirtualSDEStyle ExtendedVirtualSDEStyle
        {
            get { return ExtendedStyle as VirtualSDEStyle; }
            set { ExtendedStyle = value; }
        }

        /// <summary>
        /// set or Get the extended style
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(null)]
        internal VirtualSDEStyle InternalVirtualSDEStyle
        {
            get { return InternalStyle as VirtualSDEStyle; }
            set { InternalStyle = value; }
        }
        #endregion

        #region Event Triggers
        protected virtual void OnDataSourceChanged(EventArgs e)
        {

        }

        /// <summary>
        /// on selection changed, force the dirty text to be the selection
        /// we want to raise this event if the item selected is different than the text because enter may have
        /// been pressed.  so we need to cache off the last from and to to make the
        /// decision later on to raise the SelectionChangeCommited event.
        /// </summary>
        void m_list_SelectionChanged(object sender, EventArgs e)
        {
            // A null selection is ignored. Otherwise the selected item's text becomes the box
            // text, the caret moves to its end, and SelectionChangeCommitted is raised at once
            // rather than waiting for leave.
            if (m_list.SelectedItem != null)
            {
                dirtyText = m_list.SelectedItem.ToString();
                SelectionStart = Text.Length;
                OnSelectionChangeCommitted(EventArgs.Empty);
            }
        }

        protected virtual void LaunchEditScreen(string ID, bool modal)
        {
        }

        protected virtual void OnNewEntryCommitted(EventArgs e)
        {
            if (m_NewEntryCommitted != null)
                m_NewEntryCommitted.Invoke(new object[] { this, e });
        }

        protected virtual void OnSelectionChangeCommitted(EventArgs e)
        {
            if (m_SelectionChangeCommitted != null)
                m_SelectionChangeCommitted.Invoke(new object[] { this, e });
        }

        protected virtual void OnValueNeeded(VirtualGridControllerValueEventArgs e)
        {
            
        }
        #endregion

        #region Methods and Events
        protected void PaintExtendedText()
        {
            // The description is drawn only when the control is not hosted as a grid editing
            // control, the style asks for it, the box is unfocused, and there is something to
            // draw. While focused, the user sees only the editable value.
            if (EditingControlDataGridView == null
                && InternalVirtualSDEStyle.ShowExtendedText && !Focused && ExtendedText.Length > 0)
            {
                using (Graphics g = CreateGraphics())
                {
                    Rectangle extendedTextRectangle = ClientRectangle;

                    if (EditingControlDataGridView == null)
                    {
                        // The drawing rectangle is shifted one pixel left and one pixel down from
                        // the client area.
                        extendedTextRectangle.Location = new Point(extendedTextRectangle.Location.X - 1, extendedTextRectangle.Location.Y + 1);
                    }
                  
                    using (SolidBrush solidBrush = new SolidBrush(ForeColor))
                    {
                        // NoWrap keeps the description on one line. The alignment follows
                        // TextAlign so the description sits where the text box would put its own
                        // text.
                        StringFormat stringFormat = new StringFormat();
                        stringFormat.FormatFlags = StringFormatFlags.NoWrap;
                        switch (TextAlign)
                        {
                            case HorizontalAlignment.Left:
                                stringFormat.Alignment = StringAlignment.Near;
                                break;
                            case HorizontalAlignment.Center:
                                stringFormat.Alignment = StringAlignment.Center;
                                break;
                            case HorizontalAlignment.Right:
                                stringFormat.Alignment = StringAlignment.Far;
                                break;
                        }
                         
                        g.DrawString(ExtendedText, Font, solidBrush, extendedTextRectangle, stringFormat);
                    }
                }      
            }
        }
        #endregion

        /// <summary>
        /// create an extended style for this guy.
        /// </summary>
        /// <returns></returns>
        public override SageTextBoxStyle CreateExtendedStyle()
        {
            return new VirtualSDEStyle();
        }

        /// <summary>
        /// open up the list
        /// </summary>
        protected override void OpenList()
        {
            // Whether the typed text is matched on opening follows the AutoComplete preference.
            OpenList(AutoComplete);
        }

        protected virtual void OpenList(bool performMatch)
        {
            // Opening an already visible list does nothing, which avoids repeating the search.
            // Without a match, the current row is set to -1 so no row is highlighted.
            if (!m_list.Visible)
            {
                base.OpenList();

                if (performMatch)
                    m_list.Search(Text, false, m_PrioritizeCaseMatching);
                else
                    m_list.CurrentRowIndex = -1;
            }
        }

        #region Event overrides
        
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Unless NoInvalidChar is set, '?' toggles the list and is consumed. It is also one of
            // the invalid characters, so it never reaches the text.
            if (!m_NoInvalidChar && e.KeyChar == '?')
            {
                ToggleList();
                e.Handled = true;
            }
            else if(!char.IsControl(e.KeyChar))
            {
                // With NoInvalidChar set, any printable ASCII character (codes 32 to 127) counts
                // as typed text. Otherwise only letters, digits, space and '-' count.
                if (char.IsLetterOrDigit(e.KeyChar) || e.KeyChar == ' ' || e.KeyChar == '-' 
                    || (m_NoInvalidChar && e.KeyChar >= (char)32 && e.KeyChar < 128))
                {
                    // autocomplete sends it to the control.  We are seeing some cases where the
                    // drop down is not open and the onkeypress is not sending the first key.
                    if (AutoDropDown)
                        OpenList(false);
                }
            }

            base.OnKeyPress(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // While the list is open, every key not already handled is re-sent to the list as
            // WM_KEYDOWN, so the list gets keyboard navigation while focus stays in the text box.
            if (!e.Handled && m_list.Visible)
            {
                // stop the enter key from bubbling up it closes forms that we don't
                // want it to either.
                if (e.KeyCode == Keys.Escape)
                    e.Handled = true;

                // This is a hack of the drop down.  For some reason the items in the drop dont work, 
                // Actually our keyboard handling.  here we are taking the key and resending it to the ourselves. 
                Win32.SendMessage(m_list.Handle, Win32.WM_KEYDOWN, (IntPtr)(int)e.KeyData, IntPtr.Zero);            
            }

            // if the AutoDropDown is true, a user can hit any of the arrow keys 
            // and we will open the drop down
            if (!m_list.Visible && e.KeyData == Keys.Left && AutoDropDown)
                OpenList();

            // Windows takes the keys up and down and moves the carrot in the text to 
            // the beginning or end the we need to not let this happen
            if (e.KeyData == Keys.Up || e.KeyData == Keys.Down)
                e.SuppressKeyPress = true;
        }

        /// <summary>
        /// This one doesn't get executed unless the keys are captured like in the virtualgridviewtextboxcontrol.
        /// so that each sdes don't have to do it.
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            Keys key = (keyData & Keys.KeyCode);

            // While the list is open: Return accepts the highlighted row, if it has a value, and
            // closes the list. Tab and Escape close it without accepting, leaving the typed
            // free-form text in place.
            if (m_list.Created && m_list.Visible)
            {
                if (key == Keys.Return)
                {
                    // On the return, set focus back to the list box so a border isn't highlighted
                    if (!string.IsNullOrEmpty(m_list.CurrentRowValue))
                        dirtyText = m_list.CurrentRowValue;

                    CloseList(SageDropControlHostClosedReason.Accepted);
                }
                else if (key == Keys.Tab || key == Keys.Escape)
                {
                    // don't cancel because we are allowing the 
                    // escape person to type stuff without selecting
                    // we are allowing for free form text for count settings.                  
                    CloseList(SageDropControlHostClosedReason.Canceled);

                    // want the escape to flow through.  this way the user in the data grid view can cancel
                    // out of an edit, or functionality in the grand scheme of things can close the form.
                    if (key == Keys.Escape)
                        return true;
                }
            }
            else
            {
                // With the list closed, Ctrl+plus opens it only when AutoDropDown is on.
                // Shift+plus behaves like a double-click, which opens the edit screen for the
                // current text when editing is enabled.
                if (AutoDropDown && !m_list.Visible && (keyData & Keys.Modifiers) == Keys.Control)
                {
                    if (key == Keys.Add || key == Keys.Oemplus)
                        OpenList();
                }
                else if ((keyData & Keys.Modifiers) == Keys.Shift)
                {
                    if (key == Keys.Add || key == Keys.Oemplus)
                        OnDoubleClick(EventArgs.Empty);
                }
            }
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// On KeyUp, the control gets the current text from the DropList
        /// then finds what the closes match is and highlights the remaining 
        /// text in the colors specified in the style for the control.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);

            // If pressing up and down arrows, do nothing
            if (e.KeyData == Keys.Up || e.KeyData == Keys.Down)
                return;

            // if we are allowing the selection of any old string, let's do some extra aut complete/matching work
            if (!ListSelectionRequired)
            {
                // maintain state through keystrokes by looking at lastTypedString
                // This prevents the searching of databases if the key seq doing nothing
                if (AutoComplete && m_lastTypedString != Text)
                {
                    object currentlySelected = null;

                    // this is the last key we are so sticky about.  we need to highlight
                    // the whole string because for some reason if you press a to Account 1234
                    // and then you press backspace you get an1234 highlighted because the text doesn't match
                    if (e.KeyData == Keys.Delete || e.KeyData == Keys.Back || e.Alt || e.Control
                        || e.KeyData == Keys.Tab || e.KeyData == (Keys.Shift | Keys.Tab))
                    {
                        currentlySelected = m_list.Search(Text, false, m_PrioritizeCaseMatching);
                    }
                    else if (m_lastTypedString != Text)
                    {
                        // Ordinary typing searches with the second argument true. The result is
                        // used below to fill in and select the rest of the matched entry.
                        currentlySelected = m_list.Search(Text, true, m_PrioritizeCaseMatching);
                    }

                    // This records only what was typed, before the fill-in below. The next key-up
                    // compares against the user's own characters, not the completed text.
                    m_lastTypedString = Text;


                    // There is nothing to complete when no item matched. There is also nothing to
                    // complete when the match is not longer than the typed text, so the typed text
                    // stays untouched.
                    if ((currentlySelected != null) && AutoComplete)
                    {
                        string totest = currentlySelected.ToString();

                        if (Text.Length < totest.Length)
                        {
                            string undoString = Text;

                            // Autocomplete keeps what the user typed and appends the rest of the
                            // match, then selects the appended part so the next keystroke replaces
                            // it. For example, typing "Acc" with a match of "Account 1234" gives
                            // the text "Account 1234" with SelectionStart 3 and SelectionLength 9.
                            dirtyText = undoString + totest.Substring(undoString.Length, totest.Length - undoString.Length);

                            SelectionStart = undoString.Length;
                            SelectionLength = totest.Length - undoString.Length;
                        }
                    }
                }
            }
            else
            {
                // force an explcit match if the list is required.
                object currentlySelected = null;
                // In required-selection mode an empty box is allowed and no search is made. Only
                // non-empty text must match an entry.
                if (Text != string.Empty)
                {
                    currentlySelected = m_list.Search(Text, true, m_PrioritizeCaseMatching);

                    // the search returned null, don't let the user do this.
                    if (currentlySelected == null)
                    {
                        // When nothing matches, the text goes back to the last accepted value and
                        // the caret moves to its end. The rejected keystroke is undone instead of
                        // being kept.
                        Text = m_lastTypedString;

                        // force a selection change
                        SelectionStart = m_lastTypedString.Length;
                        SelectionLength = 0;
                    }
                    else
                    {
                        // found a match, keep what was typed and select everything after
                        SelectionStart = Text.Length;
                        SelectionLength = 0;
                        m_lastTypedString = Text;

                        string totest = currentlySelected.ToString();

                        if (Text.Length < totest.Length && e.KeyData != Keys.Delete && e.KeyData != Keys.Back)
                        {
                            string undoString = Text;

                            dirtyText = undoString + totest.Substring(undoString.Length, totest.Length - undoString.Length);

                            SelectionStart = undoString.Length;
                            SelectionLength = totest.Length - undoString.Length;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Prevent typing any symbol characters in the textbox. Regardless of the 
        /// </summary>
        protected override void OnInputValidation(InputValidationEventArgs args)
        {
            // Added the ability to turn off the invalid character to the base class
            // that way if you need it for your sde you can use this.
            if (!m_NoInvalidChar)
                args.Cancel |= args.Value.IndexOfAny(s_invalidChars) >= 0;

            // force the next extended text to be refetched - kill the extended text cache.
            m_lastExtendedTextKey = "";

            base.OnInputValidation(args);
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);

            // When the text is empty, sync the list selection and select the entire text.
            if (string.IsNullOrEmpty(Text))
            {
                this.m_list.SelectedItem = this.m_list.Search(Text, false, m_PrioritizeCaseMatching);
                SelectAll();
            }
        }

        protected override void OnLeave(EventArgs e)
        {
            // The list selection is cleared before deciding which event to raise, so that decision
            // rests only on whether the text matches an entry.
            m_list.SelectedItem = null;

            // The events fire only if the text was modified. An existing match raises
            // SelectionChangeCommitted; anything else, including empty text that finds no item,
            // raises NewEntryCommitted.
            if (Modified)
            {
                if (ItemExists(Text))
                    OnSelectionChangeCommitted(EventArgs.Empty);
                else
                    OnNewEntryCommitted(EventArgs.Empty);
            }

            base.OnLeave(e);

            // The flag is reset after base leave handling, so handlers of the commit events can
            // still read it for this visit.
            m_AutoCompleteOccurred = false;
        }

        protected virtual bool ItemExists(string entry)
        {
            return (m_list.Search(entry, false, m_PrioritizeCaseMatching) != null);
        }
        #endregion

        #region Process Key, Message Events
        /// <summary>
        /// Overloaded to cope with the list portion key message handling
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                // While the list is open, wheel messages go to the list so they scroll it rather
                // than the text box. The list's result is passed back.
                case WM_MOUSEWHEEL:

                    if (m_list.Visible)
                        m.Result = (IntPtr)Win32.SendMessage(m_list.Handle, m.Msg, m.WParam, m.LParam);
                    else
                        base.WndProc(ref m);
                    break;
                // A right-click or context-menu key opens the drop-down list instead of the
                // standard edit menu.
                case WM_CONTEXTMENU:
                    OpenList();
                    break;
                // The extended text is drawn after the base handling of each of these messages so
                // it lands on top of what the text box painted. It is redrawn on focus changes
                // because whether it shows depends on Focused.
                case WM_PAINT:
                    base.WndProc(ref m);
                    PaintExtendedText();
                    break;
                case WM_ERASEBKGND:
                    base.WndProc(ref m);
                    PaintExtendedText();
                    break;
                case WM_SETFOCUS:
                    base.WndProc(ref m);
                    PaintExtendedText();
                    break;
                case WM_KILLFOCUS:
                    base.WndProc(ref m);
                    PaintExtendedText();
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }

        }

		public override bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
		{
			// When hosted in a grid, arrow and page keys are claimed while the list is open.
			// Otherwise the grid would take them to move between cells instead of rows in the
			// list.
			bool control_wants_key =
				base.EditingControlWantsInputKey(keyData, dataGridViewWantsInputKey) ||
				m_list.Visible && (keyData == Keys.Up || keyData == Keys.Down);

			if (!control_wants_key && m_list.Visible)
			{
				Keys key = (keyData & Keys.KeyCode);

				if (key == Keys.PageUp || key == Keys.PageDown || key == Keys.Up || key == Keys.Down)
				{
					control_wants_key = true;
				}
			}
			return control_wants_key;
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // If our List is visible.
            // And a valid grid is hosting this control.
            // And the key pressed is the Enter key.
            if (EditingControlDataGridView != null &&
                m_list.Visible &&
                m_list.Created &&
                ((keyData & Keys.KeyCode) == Keys.Return))
            {
                if (!string.IsNullOrEmpty(m_list.CurrentRowValue))
                {
                    dirtyText = m_list.CurrentRowValue;
                }
                // Hides the list and raises the OnItemSelected event - needed because the keypress never reaches the OnKeyDown handler.
                CloseList(SageDropControlHostClosedReason.Accepted);
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        public override bool PreProcessMessage(ref Message msg) // Deal with accelerator keys.
        {
            // When hosted in Win32, Enter is handled at pre-processing. An editable control
            // accepts the highlighted row; a read-only one only closes the list as cancelled.
            if (IsWin32Hosted && msg.Msg == Win32.WM_KEYDOWN)
            {
                if (msg.WParam.ToInt32() == (int)Win32.VirtualKeys.VK_RETURN)
                {
                    if (!ReadOnly)
                    {
                        // The row value is copied only while the list is visible. A row left
                        // current from an earlier opening does not overwrite the text.
                        if (!string.IsNullOrEmpty(m_list.CurrentRowValue) && m_list.Visible) // || else It can toggle a negative value past a previously selected positive, etc.
                        {
                            dirtyText = m_list.CurrentRowValue;
                        }
                        CloseList(SageDropControlHostClosedReason.Accepted);
                    }
                    else
                    {
                        CloseList(SageDropControlHostClosedReason.Canceled); // been around for a while, but seems odd to cancel with enter.
                    }
                }
            }
            
            return base.PreProcessMessage(ref msg);
        }
		#endregion

		#region Private Fields/Methods
		/// <summary>
		/// characters that are not allowed in the text.
		/// </summary>
		private static char[] s_invalidChars = { '*', '+', '?'};
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // VirtualSDE
            // 
            SuspendLayout();
            ResumeLayout(false);
            PerformLayout();

        }
        #endregion
        #endregion

    }
}
