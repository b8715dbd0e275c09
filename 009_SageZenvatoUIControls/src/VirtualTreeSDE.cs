using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using Sage.Zenvato.Common;
using Sage.Zenvato.InterOp.Managed;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.UI;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using Sage.DALRONO.RALNONO.Framework.UI.Controls.DropContentControls;
using Win32 = Sage.DALRONO.RALNONO.Framework.Common.Win32;

namespace Sage.Zenvato.UI.Controls
   {
   /// <summary>
   /// A base class for virtual name browser textboxes also to reduce some of the clutter in the actual implementations classes
   /// </summary>
   [DesignTimeVisible(true)]
   public class VirtualTreeSDE: SageBaseTextboxDropControl<VirtualSDETreeList>
      {
      #region Constants
      private const Int32 SDE_HELP_ID = 863;

      private const Int32 WM_MOVE = 0x0003;
      private const Int32 WM_SETFOCUS = 0x0007;
      private const Int32 WM_KILLFOCUS = 0x0008;
      private const Int32 WM_PAINT = 0x000F;
      private const Int32 WM_ERASEBKGND = 0x0014;
      private const Int32 WM_CONTEXTMENU = 0x007B;
      private const Int32 WM_KEYDOWN = 0x0100;
      private const Int32 WM_MOUSEWHEEL = 0x020A;

      private const Int32 WM_SELECTION_MADE = 11025;
      private const Int32 WM_SELECTION_WILL_CHANGE = 11026;
      private const Int32 WM_SELECTION_DID_CHANGE = 11027;
      #endregion

      #region Private members
      private SafeDelegate m_SelectionChangeCommitted;
      private SafeDelegate m_NewEntryCommitted;
      private SafeDelegate m_SelectionMade;

      private bool m_AutoCompleteOccurred;
      private bool m_NoInvalidChar;

      private static char[] s_invalidChars = new char[] { '*', '+', '?' };

      private string m_lastTypedString = String.Empty;
      private string m_lastExtendedText = String.Empty;
      private string m_lastExtendedTextKey = String.Empty;

      private Color m_originalForeColor;
      private Color m_originalBackColor;

      private IContainer components;
      #endregion

      #region Con(De)structors

      /// <summary>
      /// Creates an instance of <see cref="VirtualTreeSDE"/>.
      /// </summary>
      public VirtualTreeSDE()
          : base()
          {
          //Initialize the designer interface.
#pragma warning disable CA2214
          InitializeComponent();
#pragma warning restore CA2214

          //Sign up for the list events.
          m_list.NewButtonPressed += m_list_NewButtonPressed;
          m_list.HelpButtonPressed += m_list_HelpButtonPressed;
          m_list.SelectionChanged += m_list_SelectionChanged;
          m_list.OkButtonPressed += m_list_OkButtonPressed;

          ControlValidationMode = ValidationMode.OnFocusLostOrClosing;
          ValidateOnKeyPress = true;

          if (!BaseUserControl.IsDesignMode)
              Cursor = CreateCursor();

          m_originalForeColor = ForeColor;
          m_originalBackColor = BackColor;
          ReadOnlyForeColor = SystemColors.GrayText;
          }

      /// <summary>
      /// Releases the list event handlers and the designer components.
      /// </summary>
      /// <param name="disposing"><c>true</c> to release managed resources.</param>
      protected override void Dispose(bool disposing)
         {
         // Unhooks the list handlers so the list holds no references to this control.
         if (disposing)
            {
            m_list.NewButtonPressed -= m_list_NewButtonPressed;
            m_list.HelpButtonPressed -= m_list_HelpButtonPressed;
            m_list.SelectionChanged -= m_list_SelectionChanged;
            m_list.OkButtonPressed -= m_list_OkButtonPressed;

            if (components != null)
               components.Dispose();
            }

         base.Dispose(disposing);
         }
      #endregion

      #region Properties

      #region Appearance

      [Category("Appearance")]
      [DefaultValue(typeof(SystemColors), "GrayText")]
      [Description("The ForeColor for this control when the control is read-only.")]
      [Localizable(false)]
      public Color ReadOnlyForeColor
         {
         get;
         set;
         }

      [Category("Appearance")]
      [DefaultValue(false)]
      [Description("should the extended text be painted when the control is not in focus")]
      [Localizable(false)]
      public Boolean ShowExtendedText
         {
         get { return InternalVirtualSDEStyle.ShowExtendedText; }
         set { InternalVirtualSDEStyle.ShowExtendedText = value; }
         }
      #endregion

      #region Behavior

      public ISageTreeDataSource DataSource
         {
         get { return m_list.DataSource; }
         set { m_list.DataSource = value; }
         }

      /// <summary></summary>
      [Category("Behavior")]
      [Description("is edit/new allowed")]
      public Boolean EditEnabled
         {
         get
            {
            return m_list.EditEnabled;            
            }
         set
            {
            m_list.EditEnabled = value;
            if (DesignMode == false && BaseUserControl.IsDesignMode == false)
               Cursor = CreateCursor();
            }
         }

      /// <summary>
      /// Whether the typed text is completed from the list, taken from the user preferences
      /// </summary>
      protected virtual Boolean AutoComplete
         {
         get
            {
            return MachineUserPreferences.GetValue(PreferenceGroup.General, Preference.AutoComplete, true);
            }
         }

      /// <summary>
      /// Whether the list drops down while typing, taken from the user preferences
      /// </summary>
      protected virtual Boolean AutoDropDown
         {
         get
            {
            return MachineUserPreferences.GetValue(PreferenceGroup.General, Preference.AutoDropDown, false);
            }
         }
      #endregion

      #region Helpful

      [Browsable(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public ToolStripItemCollection ToolbarButtons
         {
         get
            {
            return m_list.Buttons;
            }
         }
      #endregion
      #endregion

      #region Overrides

      public override string Text
      { 
         get 
            {
            return base.Text; 
            }
         set 
            {
            // Change the last typed string to prevent a re-search that will select all the text and cause confusion to the user
            base.Text = value;
            // Reads Text back after setting it, so the stored value is whatever base.Text holds.
            m_lastTypedString = Text;
            }
         }

      protected bool NoInvalidChar
         {
         set
            {
            m_NoInvalidChar = value;
            }
         }

      [Category("Property Changed")]
      [Description("Event raised when the user types or selects an existing entry and leaves the control")]
      public event EventHandler SelectionChangeCommitted
         {
         add { m_SelectionChangeCommitted = SafeDelegate.CombineUnique(m_SelectionChangeCommitted, value); }
         remove { m_SelectionChangeCommitted = SafeDelegate.Remove(m_SelectionChangeCommitted, value); }
         }

      [Category("Property Changed")]
      [Description("Event raised when the user types in a new name and Leaves the control")]
      public event EventHandler NewEntryCommitted
         {
         add { m_NewEntryCommitted = SafeDelegate.CombineUnique(m_NewEntryCommitted, value); }
         remove { m_NewEntryCommitted = SafeDelegate.Remove(m_NewEntryCommitted, value); }
         }

      public event EventHandler SelectionMade
         {
         add { m_SelectionMade = SafeDelegate.CombineUnique(m_SelectionMade, value); }
         remove { m_SelectionMade = SafeDelegate.Remove(m_SelectionMade, value); }
         }

      protected override void OnReadOnlyChanged(EventArgs e)
         {
         base.OnReadOnlyChanged(e);

         m_list.ToolStripVisible = !ReadOnly;
            
         // Back color is reset on every read-only change. Fore color switches to the read-only
         // color while read-only.
         BackColor = m_originalBackColor;
         ForeColor = ReadOnly ? ReadOnlyForeColor : m_originalForeColor;

         // The cursor shows whether adding or editing is possible, so it is rebuilt when read-only
         // changes.
         Cursor = CreateCursor();
         }

      /// <summary>
      /// Raises the double-click event.
      /// </summary>
      /// <param name="e"></param>
      protected override void OnDoubleClick(EventArgs e)
        {
        base.OnDoubleClick(e);

        if (EditEnabled == true && ReadOnly == false)
			   LaunchEditScreen(this.Text, this.ParentIsModal);
        }

      /// <summary>
      /// Called when the data source changes.
      /// </summary>
      /// <param name="e">
      /// An <see cref="EventArgs"/> object that contains the event data.
      /// </param>
      protected virtual void OnDataSourceChanged(EventArgs e)
        {          
        }
      #endregion
      #region Actions

      private void m_list_SelectionChanged(Object sender, EventArgs e)
         {
         // A list selection fills the text and puts the caret at the end. It is ignored when
         // read-only.
         if (ReadOnly == false && m_list.SelectedItem != null)
            {
            base.dirtyText = m_list.SelectedItem.ToString();
            SelectionStart = this.Text.Length;
            OnSelectionChangeCommitted(EventArgs.Empty);
            }
         }

      private void m_list_HelpButtonPressed(Object sender, EventArgs e)
         {
         PAWHelp.ShowOurHelp(0, SDE_HELP_ID);
         }

      private void m_list_NewButtonPressed(Object sender, EventArgs e)
         {
         if (this.EditEnabled)
            LaunchEditScreen(String.Empty, ParentIsModal);
         }

      private void m_list_OkButtonPressed(Object sender, EventArgs e)
      {
          // User clicked the ok button -- do the same as pressing enter with selected text
          this.OnSelectionMade(EventArgs.Empty);
      }
      #endregion

      #region Virtual members
      public virtual String GetExtendedText(String key)
         {
         return String.Empty;
         }
      #endregion

	  #region PrivateProperties

      /// <summary>
      /// Gets or sets the virtual SDE style.
      /// </summary>
      /// <value>The extended virtual SDE style.</value>
      [Browsable(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [DefaultValue((string)null)]
      public VirtualSDEStyle ExtendedVirtualSDEStyle
      {
          get
          {
              return ExtendedStyle as VirtualSDEStyle;
          }
          set
          {
              ExtendedStyle = value;
          }
      }

      /// <summary>
      /// Gets or sets the internal virtual SDE style.
      /// </summary>
      /// <value>The internal virtual SDE style.</value>
      [Browsable(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [DefaultValue((string)null)]
      internal VirtualSDEStyle InternalVirtualSDEStyle
      {
          get
          {
              return InternalStyle as VirtualSDEStyle;
          }
          set
          {
              InternalStyle = value;
          }
      }

      protected virtual System.Windows.Forms.Cursor CreateCursor()
      {
          string name;
          // Uses the add cursor only when editing is enabled and the box can be edited. Cursor
          // files are loaded as resources relative to the runtime type.
          if (EditEnabled && ReadOnly == false)
          {
              name = "SDEAddCursor.cur";
          }
          else
          {              
              name = "SDECursor.cur";
          }
          return new System.Windows.Forms.Cursor(this.GetType(), name);
      }

      protected bool ParentIsModal
         {
         get
            {
            Boolean retVal = false;
            // In a native host the host's modal state is used. Otherwise the owning form's state
            // is used, and it is false when there is no form.
            if (IsWin32Hosted)
               {
               retVal = IsHostModal;
               }
            else
               {
               Form frm = this.FindForm();
               if (frm != null)
                  retVal = frm.Modal;
               }

            return retVal;
            }
         }

      /// <summary>
      /// The last string the user typed
      /// </summary>
      protected string LastTypedString
         {
         get { return m_lastTypedString; }
         }

      /// <summary>
      /// Flag that indicates if there was an auto complete
      /// </summary>
      protected bool AutoCompleteOccurred
		   {
		   get { return m_AutoCompleteOccurred; }
		   }

	   protected String ExtendedText
         {
         get 
            {
            String strExtTxt = String.Empty;

            // Extended text is cached per text value, so GetExtendedText runs only when Text
            // changes, even though painting repeats often.
            if (!(m_lastExtendedTextKey == Text))
					{
					m_lastExtendedTextKey = Text;
					strExtTxt = GetExtendedText(Text);
					m_lastExtendedText = strExtTxt;
					}
			    else
				 strExtTxt = m_lastExtendedText;

			  return strExtTxt; 
			  }
		   }
      #endregion
      #region Methods

      /// <summary>
      /// Launch the edit screen
      /// </summary>
      /// <param name="ID"></param>
      protected virtual void LaunchEditScreen(String ID, Boolean modal)
         {
         }

      /// <summary>
      /// Raises the <see cref="NewEntryCommitted"/> event.
      /// </summary>
      /// <param name="e">
      /// An <see cref="EventArgs"/> object that contains the event data.
      /// </param>
      protected virtual void OnNewEntryCommitted(EventArgs e)
         {
         m_NewEntryCommitted?.Invoke(this, e);
         }

      /// <summary>
      /// Raises the <see cref="SelectionChangeCommitted"/> event.
      /// </summary>
      /// <param name="e">
      /// An <see cref="EventArgs"/> object that contains the event data.
      /// </param>
      protected virtual void OnSelectionChangeCommitted(EventArgs e)
         {
            m_SelectionChangeCommitted?.Invoke(this, e);
         }

      protected virtual void OnSelectionMade(EventArgs e)
      {
          if (this.ReadOnly == false)
          {
              // The native parent is notified by a posted message, so it runs after this handler
              // returns. Read-only controls raise nothing.
              if (this.IsWin32Hosted == true)
              {
                  Win32.PostMessage(this.ParentControlHandle, WM_SELECTION_MADE, this.WrapperControlHandle, IntPtr.Zero);
              }
              m_SelectionMade?.Invoke(this, e);
          }
      }
      /// <summary>
      /// Paint the text when we are not in focus
      /// </summary>
      protected void PaintExtendedText()
         {
         // Extended text is drawn only outside a grid, with the option on, when the control has no
         // focus and there is text to show.
         if (EditingControlDataGridView == null && InternalVirtualSDEStyle.ShowExtendedText == true && this.Focused == false && this.ExtendedText.Length > 0)
            {
            using (Graphics g = CreateGraphics())
               {
               Rectangle rect = ClientRectangle;
               if ( EditingControlDataGridView == null )
               {
                  // Moves the text one pixel left and one down to line it up with the normal text
                  // position.
                  rect.Location = new Point(rect.Location.X - 1, rect.Location.Y + 1);
               }
               using (SolidBrush brush = new SolidBrush(ForeColor))
                  {
                  StringFormat strFmt = new StringFormat();
                  strFmt.FormatFlags = StringFormatFlags.NoWrap;
                  switch (this.TextAlign)
                     {
                     case HorizontalAlignment.Left:
                        strFmt.Alignment = StringAlignment.Near;
                        break;
                     case HorizontalAlignment.Center:
                        strFmt.Alignment = StringAlignment.Center;
                        break;
                     case HorizontalAlignment.Right:
                        strFmt.Alignment = StringAlignment.Far;
                        break;
                     }
                  g.DrawString(ExtendedText, Font, brush, rect, strFmt);
                  }
               }
            }
         }

      public override SageTextBoxStyle CreateExtendedStyle()
      {
          return new VirtualSDEStyle();
      }

      protected override void OpenList()
         {
         OpenList(AutoComplete);
         }

      protected virtual void OpenList(Boolean performMatch)
      {
          // Opening an already visible list does nothing, so the search or clearing is not
          // repeated. If no match is wanted, the selection is cleared so a stale row is not taken.
          if (!m_list.Visible)
          {
              base.OpenList();
              if (performMatch == true)
              {
                  m_list.Search(this.Text, false);
              }
              else
                  m_list.ClearSelection();
          }
      }

      protected override void OnKeyPress(KeyPressEventArgs e)
         {
         // Toggle the list if the user typed a ?
         if (!m_NoInvalidChar && e.KeyChar == '?')
            {
            ToggleList();
            e.Handled = true;
            }
         else if (!Char.IsControl(e.KeyChar))
            {
            // Letters, digits, space and dash open the list without matching when auto drop-down
            // is on. When invalid characters are allowed, any printable ASCII character does the
            // same.
            if (Char.IsLetterOrDigit(e.KeyChar) ||
                e.KeyChar == ' ' || e.KeyChar == '-' ||
                (m_NoInvalidChar && e.KeyChar >= ' ' && e.KeyChar < 128))
               {
               if (AutoDropDown)
                  OpenList(false);
               }
            }

         base.OnKeyPress(e);
         }

      protected override void OnKeyDown(KeyEventArgs e)
         {
         base.OnKeyDown(e);

         if ((e.Handled == false) && (m_list.Visible == true))
            {
            if (e.KeyCode == Keys.Escape)
               e.Handled = true;
            // Keys not handled yet are forwarded as WM_KEYDOWN to the open list so it can move its
            // selection. Escape is marked handled first so nothing else also acts on it.
            Win32.SendMessage(m_list.Handle, 0x0100, (IntPtr)(Int32)e.KeyData, IntPtr.Zero);
            }

         // With auto drop-down on, Left opens a closed list.
         if (m_list.Visible == false && e.KeyData == Keys.Left && AutoDropDown)
            {
            OpenList();
            }

         if (e.KeyData == Keys.Up || e.KeyData == Keys.Down)
            {
            // Stops Up and Down from reaching the text box as key presses.
            e.SuppressKeyPress = true;
            }
         }


      protected override Boolean ProcessDialogKey(Keys keyData)
         {
         Keys key = (keyData & Keys.KeyCode);

         // Enter, Tab and Escape act on the list only while it is created and shown.
         if (m_list.Created == true && m_list.Visible == true)
            {
            if (key == Keys.Return)
               {
               if (ReadOnly == false)
                  {
                  // Select the current row value
                  if (!String.IsNullOrEmpty(m_list.CurrentRowValue))
                     {
                     base.dirtyText = m_list.CurrentRowValue;
                     }
                  CloseList(SageDropControlHostClosedReason.Accepted);
                  }
               else
                  {
                  CloseList(SageDropControlHostClosedReason.Canceled);
                  }
               }
            else if (key == Keys.Tab || key == Keys.Escape)
               {
               CloseList(SageDropControlHostClosedReason.Canceled);

               //Return handled so that .NET Framework does not
               //process Escape key as shortcut key to close Form.
               if (key == Keys.Escape)
                  return true;
               }
            }
         else
            {
            // Ctrl with plus opens the list only when auto drop-down is on. Shift with plus acts
            // like a double click and opens the edit screen.
            if (AutoDropDown && !m_list.Visible && (keyData & Keys.Modifiers) == Keys.Control)
               {
               if (key == Keys.Add || key == Keys.Oemplus)
                  {
                  OpenList();
                  }
               }

            if ((keyData & Keys.Modifiers) == Keys.Shift)
               {
               if (key == Keys.Add || key == Keys.Oemplus)
                  {
                  // Force a double click event on shift plus keys
                  OnDoubleClick(EventArgs.Empty);
                  }
               }
            }

         return base.ProcessDialogKey(keyData);
         }


      protected override void OnKeyUp(KeyEventArgs e)
         {
         base.OnKeyUp(e);

         // Dont process if they hit up or down 
         if (e.KeyData == Keys.Up || e.KeyData == Keys.Down)
            return;

         if (AutoComplete && m_lastTypedString != Text)
            {
            // This may be a long running operation so show the wait cursor
            using (AutoRevertCursor aRC = new AutoRevertCursor(Cursors.WaitCursor))
               {
               object retVal = null;

               // The condition order required for the REQ and a 300 WE to handle hitting the del key and the next key 
               if (e.KeyData == Keys.Delete || e.KeyData == Keys.Back || e.Alt || e.Control || e.KeyData == Keys.Tab || e.KeyData == (Keys.Shift | Keys.Back | Keys.LButton))
                  retVal = m_list.Search(Text, false);
               else if (m_lastTypedString != Text)
                  {
                  retVal = m_list.Search(Text, true);
                  }

               // Recorded before completing, so the completed text differs from this value. Typing
               // over the selection then triggers a new search.
               m_lastTypedString = Text;

               // is there a match we can complete
               if (retVal != null && AutoComplete)
                  {
                  string matchedValue = retVal.ToString();

                  if (this.Text.Length < matchedValue.Length)
                     {
                     string inputValue = this.Text;
                     base.dirtyText = inputValue + matchedValue.Substring(inputValue.Length, matchedValue.Length - inputValue.Length);
                     this.SelectionStart = inputValue.Length;
                     this.SelectionLength = matchedValue.Length - inputValue.Length;
                     }
                  }
               }
            }
         }

      /// <summary>
      /// Raises the <see cref="E:InputValidation"/> event.
      /// </summary>
      /// <param name="args">The <see cref="Sage.SBD.ACS.Framework.UI.Controls.InputValidationEventArgs"/> instance containing the event data.</param>
      protected override void OnInputValidation(InputValidationEventArgs args)
         {
         // Dont allow some invalid characters
         if (m_NoInvalidChar == false)
            args.Cancel |= (args.Value.IndexOfAny(s_invalidChars) >= 0 ? true : false);

         base.OnInputValidation(args);
         }

      protected override void OnEnter(EventArgs e)
         {
         base.OnEnter(e);

         // An empty box searches for the empty string, selects what it finds and selects all the
         // text.
         if (string.IsNullOrEmpty(this.Text))
            {
            m_list.SelectedItem = m_list.Search(this.Text, false);
            this.SelectAll();
            }
         }

      protected override void OnLeave(EventArgs e)
         {
         // Ask the list if the SearchText exists, if not its new
         m_list.SelectedItem = null;
         if (Modified == true)
            {
            if (ItemExists(this.Text) == true)
               OnSelectionChangeCommitted(EventArgs.Empty);
            else
               OnNewEntryCommitted(EventArgs.Empty);
            }

         base.OnLeave(e);

         // Clear the flag
         m_AutoCompleteOccurred = false;
         }

      protected virtual Boolean ItemExists( String entry )
         {
         return m_list.Search(entry, false) != null;
         }




      protected override void WndProc(ref Message m)
         {
         switch (m.Msg)
            {
            case WM_MOUSEWHEEL:
               {
               // pass on if list visible or not
               if (m_list.Visible == true)
                  {
                  // The wheel scrolls the open list instead of the text box, and the list's result
                  // is returned to the sender.
                  m.Result = (IntPtr)Win32.SendMessage(m_list.Handle, m.Msg, m.WParam, m.LParam);
                  }
               else
                  {
                  base.WndProc(ref m);
                  }
               return;
               }

            case WM_CONTEXTMENU:
               {
               // The context menu key or right click opens the list in place of a menu.
               OpenList();
               return;
               }

            case WM_PAINT:
               {
               // Extended text is drawn after base painting so the normal paint does not wipe it
               // out.
               base.WndProc(ref m);

               // Keep the text painted
               PaintExtendedText();
               return;
               }

            case WM_ERASEBKGND:
               {
               // Extended text is drawn again after the background is erased.
               base.WndProc(ref m);

               // Keep the text painted
               PaintExtendedText();
               return;
               }

            case WM_SETFOCUS:
               {
               base.WndProc(ref m);

               PaintExtendedText();
               if (IsWin32Hosted == true)
                  {
                  // In a native host the focus gain is reported to the parent and base focus
                  // handling stops here. The handle that lost focus is passed on.
                  Win32.PostMessage(this.ParentControlHandle, WM_SELECTION_WILL_CHANGE, m.WParam, this.WrapperControlHandle);
                  return;
                  }
               break;
               }

            case WM_KILLFOCUS:
               {
               if (IsWin32Hosted == true)
                  {
                  // When focus moves to this control or its own drop list, the host is not told
                  // and base handling is skipped, so the list stays open.
                  if ((m.WParam == this.Handle) || (m_list != null && m_list.IsHandleCreated && m.WParam == m_list.Handle))
                     {
                     // If the new window that got focus is this control or the attached list we can ignore this message
                     m.Result = IntPtr.Zero;
                     return;
                     }

                  // Tells the host window that the selection is done only when focus has left this
                  // control and all its children.
                  if (!this.ContainsFocus == true)
                     {
                     Win32.PostMessage(this.ParentControlHandle, WM_SELECTION_DID_CHANGE, m.WParam, this.WrapperControlHandle);
                     }
                  }
               base.WndProc(ref m);

               // Keep the text painted
               PaintExtendedText();
               return;
               }

            case WM_MOVE:
               {
               if (IsWin32Hosted == true)
                  {
                  // Moving the native host window would leave the drop list behind, so it is
                  // closed.
                  CloseList(SageDropControlHostClosedReason.NameChanged);
                  }

               base.WndProc(ref m);
               return;
               }

            default:
               base.WndProc(ref m);
               break;
            }
         }

      public override Boolean PreProcessMessage(ref Message msg)
         {
         if (IsWin32Hosted == true &&
            msg.Msg == WM_KEYDOWN)
            {
            // In a native host, Enter is caught here because the host would otherwise use it. The
            // current row is taken or the list is cancelled, then the selection is reported and
            // the key is consumed.
            if (msg.WParam.ToInt32() == (Int32)Keys.Return)
               {
               if (ReadOnly == false)
                  {
                  // Select the current row value
                  if (!String.IsNullOrEmpty(m_list.CurrentRowValue))
                     {
                     base.dirtyText = m_list.CurrentRowValue;
                     }

                  CloseList(SageDropControlHostClosedReason.Accepted);
                  }
               else
                  {
                  CloseList(SageDropControlHostClosedReason.Canceled);
                  }
               this.OnSelectionMade(EventArgs.Empty);
               return true;
               }
            }
         return base.PreProcessMessage(ref msg);
         }

      /// <summary>
      /// Determines whether the specified key is a regular input key or a special                 
      /// key that requires preprocessing.
      /// </summary>
      /// <param name="keyData">One of the <see cref="Keys"/> values.</param>
      /// <param name="dataGridViewWantsInputKey">
      /// <c>true</c> when the <see cref="DataGridView"/> wants to use the specified key; 
      /// otherwise, <c>false</c>.
      /// </param>
      /// <returns>
      /// <c>true</c> if the specified key is a regular input key or a
      /// special key that the form does not use to process accelerators;
      /// otherwise, <c>false</c>.
      /// </returns>
      public override bool EditingControlWantsInputKey(Keys keyData, Boolean dataGridViewWantsInputKey)
         {
         Boolean wantsKey = base.EditingControlWantsInputKey(keyData, dataGridViewWantsInputKey) ||
                           (m_list.Visible == true && (keyData == Keys.Up || keyData == Keys.Down));

         // Pass in the keys if the list is visible => up and down for list selection
         //                                            page up and page down for list resizing
         if (!wantsKey && m_list.Visible == true)
            {
            Keys key = (keyData & Keys.KeyCode);
            if (key == Keys.PageUp || key == Keys.PageDown || key == Keys.Up || key == Keys.Down)
               {
               wantsKey = true;
               }
            }

         return wantsKey;
         }

      /// <summary>
      /// Processes a command key.
      /// </summary>   
      /// <param name="msg">A <see cref="Message"/>, passed by reference, that represents the window message to process.</param>
      /// <param name="keyData">One of the <see cref="Keys"/> values that represents the key to process.</param>
      /// <returns>
      /// <c>true</c> if the keystroke was processed and consumed by the control; otherwise, <c>false</c> to allow further processing.
      /// </returns>
      /// <remarks>
      /// The ProcessCmdKey method is called during message preprocessing to handle command keys.
      /// <para>
      /// ProcessCmdKey is the primary method responsible for handling command keys, such as access keys and shortcut keys. It is called before the KeyDown and public bool PreProcessMessage events.
      /// </para>
      /// <para>
      /// Even if the KeyPreview property of the Form is set to true, the form's ProcessCmdKey method will still be called before this method, unless the control has focus.
      /// </para>
      /// </remarks>
      protected override Boolean ProcessCmdKey(ref Message msg, Keys keyData)
         {
         Keys key = (keyData & Keys.KeyCode);

         // Enter is caught here because a DataGridView would otherwise use the key first, and so
         // the row value is in the text before the selection made is raised.
         if (m_list.Visible == true)
            {
            if (m_list.Created == true)
               {
               if (key == Keys.Return)
                  {
                  if (this.ReadOnly == false)
                     {
                     // Select the current row value
                     if (!string.IsNullOrEmpty(m_list.CurrentRowValue))
                        {
                        base.dirtyText = m_list.CurrentRowValue;
                        }

                     CloseList(SageDropControlHostClosedReason.Accepted);
                     }
                  else
                     {
                     CloseList(SageDropControlHostClosedReason.Canceled);
                     }
                  }
               }
            }

         // Raise the selection made for every Enter key, also inside a datagridview
         if (key == Keys.Return)
         {
            OnSelectionMade(EventArgs.Empty);
         }

         return base.ProcessCmdKey(ref msg, keyData);
         }


      private void InitializeComponent()
      {
          this.SuspendLayout();
          this.ResumeLayout(false);

      }

      #endregion
      }
   }
