/*
 * Provides a DataGridView text cell whose editor is one of several lookup controls, chosen by a
 * ControlType value that the owning RalnefenGridSDEColumn also writes into every cell. When not
 * being edited, a GLAccount cell can paint the account ID with its description, or an inactive
 * cue, in place of the raw key. It caches that text for the last key it looked up, and a static
 * AccountSaved subscription resets those caches across the column so later paints reload them. The
 * column decides whether a combo-style drop button is drawn. Once the two static handlers are
 * wired to a grid's MouseClick and CellClick, they post a context-menu message to the editor when
 * its button area is clicked and enter edit mode on a second click.
 */
using System;
using System.Linq;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using Win32 = Sage.DALRONO.RALNONO.Framework.Common.Win32;
using Sage.Zenvato.DataTypes;
using Winforms = System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Data;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.Zenvato.Common;
using Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.UI.Controls.RalnefenGridView
{
  public class RalnefenGridSDECell : DataGridViewTextBoxCell
  {
    #region member variable declarations
    /// <summary>
    /// Single-entry cache holding the extended text and the key it was built from;
    /// Account_AccountSaved blanks both so the next paint looks the account up again.
    /// </summary>
    private string m_lastExtendedText = string.Empty;
    private string m_lastExtendedTextKey = string.Empty;
    /// <summary>
    /// Half-height of the painted arrow and the vertical inset of the drop button: DrawArrowDown
    /// draws this many rows, and BUTTON_DEFORMATION shrinks the button by this much at top and
    /// bottom.
    /// </summary>
    private const int nArrowSize = 4;
    /// <summary>
    /// Standard Win32 WM_CONTEXTMENU message number, posted to the editing control by
    /// DataGridView_MouseClick.
    /// </summary>
    private const int WM_CONTEXTMENU = 0x007B;
    private bool m_ShowExtendedText;
    /// <summary>
    /// Set by the ShowExtendedText setter; once true, this cell's own value wins over the column's,
    /// even when that value is false.
    /// </summary>
    private bool m_hasCustomShowExtendedTextSetting;
    /// <summary>
    /// Tracks whether Account_AccountSaved is currently subscribed, so Dispose and
    /// OnDataGridViewChanged each add or remove the handler at most once.
    /// </summary>
    private bool m_accountSavedHook;
    /// <summary>
    /// Selects the editor returned by EditType and the setup done in InitializeEditingControl; only
    /// GLAccount also gets extended text in ExtendedText.
    /// </summary>
    public enum ControlType
    {
      None,
      CostCode,
      Phase,
      GLAccount,
      SalesTaxCode,
      W2Box12Codes,
      JobPhaseCostCode,
      ActivityItems,
      Customer,
      // 093's GL account grids' name for the account lookup cell.
      Account = GLAccount
    };
    protected ControlType mControlType = ControlType.None;
    /// <summary>
    /// Inflate amount for the drop button: width unchanged, height reduced by nArrowSize at top and
    /// bottom, so a 20-pixel-high cell gives a 12-pixel button.
    /// </summary>
    public readonly Size BUTTON_DEFORMATION = new Size(0, -nArrowSize);
    #endregion member variable declarations

    #region	constructors
    /// <summary>
    /// Every instance, including column templates and clones, subscribes to a static event. That
    /// event keeps the cell reachable until Dispose(true) unhooks it or the cell leaves its grid.
    /// </summary>
    public	RalnefenGridSDECell()
    {
      // listen to the account saved event so our cache of extended texts
      // for GLAccount fields will stay up to date.
      Sage.Zenvato.BusinessLogic.Account.AccountSaved +=
        new Sage.DALRONO.RALNONO.Framework.BusinessLogic.SavedEventHandler(
          Account_AccountSaved);
      m_accountSavedHook = true;
    }

    /// <summary>
    /// Chains to the parameterless constructor so the AccountSaved hook is in place before the type
    /// is set.
    /// </summary>
    public RalnefenGridSDECell(ControlType controlType) : this()
    {
      CellControlType = controlType;
    }
    #endregion constructors

    #region
    /// <summary>
    /// Unsubscribes only on explicit disposal; the flag prevents a second removal when
    /// OnDataGridViewChanged has already dropped the hook.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      //make sure to always remove our hook
      if ((disposing) && m_accountSavedHook)
      {
        Sage.Zenvato.BusinessLogic.Account.AccountSaved -=
          new Sage.DALRONO.RALNONO.Framework.BusinessLogic.SavedEventHandler(
            Account_AccountSaved);
        m_accountSavedHook = false;
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// The flag pairing means the handler is never added twice, and a cell removed from every grid
    /// is no longer referenced by the static event.
    /// </summary>
    protected override void OnDataGridViewChanged()
    {
      // drop the hook when the cell leaves its grid and restore it when it joins one again
      if ((this.DataGridView == null) && m_accountSavedHook)
      {
        Sage.Zenvato.BusinessLogic.Account.AccountSaved -=
          new Sage.DALRONO.RALNONO.Framework.BusinessLogic.SavedEventHandler(
            Account_AccountSaved);
        m_accountSavedHook = false;
      }
      else if ((this.DataGridView != null) && !m_accountSavedHook)
      {
        Sage.Zenvato.BusinessLogic.Account.AccountSaved +=
          new Sage.DALRONO.RALNONO.Framework.BusinessLogic.SavedEventHandler(
            Account_AccountSaved);
        m_accountSavedHook = true;
      }
      base.OnDataGridViewChanged();
    }

    /// <summary>
    /// Maps the control type to the editor class the grid will create; Account resolves through
    /// GLAccount, and a value outside the enum throws FieldAccessException.
    /// </summary>
    public override Type EditType
    {
      get {	
          if (ControlType.None == CellControlType)
              return base.EditType;
          else if (ControlType.GLAccount == CellControlType)
              return typeof(AccountSDEControl);
          else if (ControlType.CostCode == CellControlType)
              return typeof(CostCodeSDEControl);
          else if (ControlType.Phase == CellControlType)
              return typeof(PhaseSDEControl);
          else if (ControlType.SalesTaxCode == CellControlType)
              return typeof(SalesTaxCodeSDEControl);
          else if (ControlType.W2Box12Codes == CellControlType)
              return typeof(W2Box12IRSCodeSDE);
          else if (ControlType.Customer == CellControlType)
              return typeof(CustomerSDEControl);
          else if (ControlType.JobPhaseCostCode == CellControlType)
              return typeof(JobPhaseCostSDE);
          else if (ControlType.ActivityItems == CellControlType)
              return typeof(InventoryClassItemSDEControl);
          else
              throw new FieldAccessException("In Grid, SDE Cell - Not a valid Cell Control Type");

        }
      }
    #endregion
    
    #region

      /// <summary>
      /// Values are always strings; GetFormattedValue and ParseFormattedValue enforce this on the
      /// way out and in.
      /// </summary>
      public override Type ValueType
      {
        get { return typeof(string); }
      }

      /// <summary>
      /// New rows start with an empty string, so ExtendedText finds no key and no account lookup
      /// happens.
      /// </summary>
      public override object DefaultNewRowValue
      {
        get { return ""; }
      }
      #endregion

      #region
      /// <summary>
      /// Each case casts the grid's editing control to the EditType class for that case and copies
      /// Value through a string cast, so Value must be a string or null. The grid must implement
      /// ISageDataGridView to supply the automation ID for the owning column's name.
      /// </summary>
      public override void InitializeEditingControl(int rowIndex, 
        object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
      {
        base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
        switch (CellControlType)
          {
            case Controls.RalnefenGridView.RalnefenGridSDECell.ControlType.None:
                {
                  // Make sure NOT to allow "Drop SDE".
                  var dgvControl = (this.DataGridView.EditingControl as DataGridViewTextBoxEditingControl);
                  // None keeps the plain text box editor but disables it, so the cell cannot be
                  // typed into.
                  dgvControl.Enabled = false;
                  break;
                }
                case Controls.RalnefenGridView.RalnefenGridSDECell.ControlType.GLAccount:
                {
                      AccountSDEControl ctl = (this.DataGridView.EditingControl as AccountSDEControl);
                      ctl.EditEnabled      = true;
                      ctl.Text             = (string)this.Value;
                      ctl.OverridesAutomationID = (this.DataGridView as ISageDataGridView).GetAutomationID(this.OwningColumn.Name);
                      break;
                }
                case Controls.RalnefenGridView.RalnefenGridSDECell.ControlType.CostCode:
                {
                      CostCodeSDEControl ctl = (this.DataGridView.EditingControl as CostCodeSDEControl);
                      ctl.EditEnabled      = true;
                      ctl.Text             = (string)this.Value;
                      ctl.OverridesAutomationID = (this.DataGridView as ISageDataGridView).GetAutomationID(this.OwningColumn.Name);
                      break;
                    }
                      case Controls.RalnefenGridView.RalnefenGridSDECell.ControlType.Phase:
                    {
                          PhaseSDEControl ctl = (this.DataGridView.EditingControl as PhaseSDEControl);
                          ctl.EditEnabled      = true;
                          ctl.Text             = (string)this.Value;
                          ctl.OverridesAutomationID = (this.DataGridView as ISageDataGridView).GetAutomationID(this.OwningColumn.Name);
                          break;
                        }
                      case Controls.RalnefenGridView.RalnefenGridSDECell.ControlType.SalesTaxCode :
                        {
                          SalesTaxCodeSDEControl ctl = (this.DataGridView.EditingControl as SalesTaxCodeSDEControl);
                          ctl.EditEnabled      = true;
                          ctl.Text             = (string)this.Value;
                          ctl.OverridesAutomationID = (this.DataGridView as ISageDataGridView).GetAutomationID(this.OwningColumn.Name);
                          break;
                        }
                      case Controls.RalnefenGridView.RalnefenGridSDECell.ControlType.W2Box12Codes :
                        {
                          W2Box12IRSCodeSDE ctl = (this.DataGridView.EditingControl as W2Box12IRSCodeSDE);
                          ctl.EditEnabled      = false;
                          ctl.Text             = (string)this.Value;
                          ctl.OverridesAutomationID = (this.DataGridView as ISageDataGridView).GetAutomationID(this.OwningColumn.Name);
                          break;
                        }
                      case Controls.RalnefenGridView.RalnefenGridSDECell.ControlType.ActivityItems:
                        {
                            InventoryClassItemSDEControl ctl = (this.DataGridView.EditingControl as InventoryClassItemSDEControl);
                            // Limits this lookup to non-inventory items before the text is set.
                            ctl.AddClassFilter(Sage.Zenvato.DataTypes.InventoryItemType.NonInventory);
                            ctl.EditEnabled = true;
                            ctl.Text = (string)this.Value;
                            ctl.OverridesAutomationID = (this.DataGridView as ISageDataGridView).GetAutomationID(this.OwningColumn.Name);
                            break;
                        }
                        case Controls.RalnefenGridView.RalnefenGridSDECell.ControlType.Customer:
                        {
                            CustomerSDEControl ctl = (this.DataGridView.EditingControl as CustomerSDEControl);
                            ctl.EditEnabled = true;
                            ctl.Text = (string)this.Value;
                            ctl.OverridesAutomationID = (this.DataGridView as ISageDataGridView).GetAutomationID(this.OwningColumn.Name);
                            break;
                        }
                        case Controls.RalnefenGridView.RalnefenGridSDECell.ControlType.JobPhaseCostCode:
                        {
                            JobPhaseCostSDE ctl = (this.DataGridView.EditingControl as JobPhaseCostSDE);
                            ctl.Text = (string)this.Value;
                            // This case sets a fixed drop box size and leaves EditEnabled at
                            // whatever the control already holds.
                            ctl.DropBoxSize = new Size(519, 190);
                            ctl.OverridesAutomationID = (this.DataGridView as ISageDataGridView).GetAutomationID(this.OwningColumn.Name);
                            break;
                        }
                        
            // Account needs no case of its own because it equals GLAccount.
            default : 
          break;
        }
      }
      #endregion

      #region
      /// <summary>
      /// Null passes through unchanged; a non-string value, or a FormatException from the base
      /// formatting, yields null instead of raising the exception.
      /// </summary>
      protected override object GetFormattedValue (object value, int rowIndex, 
        ref DataGridViewCellStyle cellStyle,TypeConverter valueTypeConverter,
        TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
      {
        try
        {
          if (value == null )
            return value;
          if (!(value is string))
            throw (new FormatException("Invalid format for cell value."));

          return (base.GetFormattedValue (value, rowIndex, ref cellStyle, valueTypeConverter,
            formattedValueTypeConverter, context));
        }
        catch(FormatException)
        {
          return null;
        }
        
      }

      #endregion

		#region	
		/// <summary>
		/// Converts edited text back into a cell value. A null result from string input becomes an
		/// empty string. Any other non-string result, or a FormatException from the base parse,
		/// returns the current Value, so the edit is dropped and the old value is kept.
		/// </summary>
		public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle,
			TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
		{
			try
			{
				object value = base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
				if ((formattedValue is string) && (value == null))
				{
					value = string.Empty;
				}
				
				if (!(value is string))
					throw (new FormatException("Invalid format for cell value."));

				return value;
			}
			catch (FormatException)
			{
				return this.Value;
			}
		}
		#endregion 

      #region
      public override object Clone()
      {
        RalnefenGridSDECell textBoxCell = base.Clone() as RalnefenGridSDECell;
        // Carries the control type over so clones, such as template copies for new rows, use the
        // same editor.
        textBoxCell.mControlType = this.mControlType;
              return textBoxCell;
      }
      #endregion

      #region
      /// <summary>
      /// Paints in two passes: the base text paint, possibly with substituted text, then a drop
      /// button drawn over the right end of the cell.
      /// </summary>
      protected override void Paint(Graphics g, Rectangle clipBounds, Rectangle cellBounds, 
        int rowIndex, DataGridViewElementStates cellState, object value, 
        object formattedValue, string errorText, DataGridViewCellStyle cellStyle, 
        DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
      {
		// When extended text is on and this cell is not being edited, the looked-up text replaces
		// the formatted value; while editing, the raw key shows. Example: an account with ID 1000
		// and description Cash paints as "1000 - Cash".
		if ((RowIndex > -1) && (ColumnIndex > -1) &&
			ShowExtendedText)
	{
	  string extendedtext = ExtendedText;
	  if ((extendedtext.Length > 0) &&
			  ((DataGridView.CurrentCell != this) ||
			   (!DataGridView.CurrentCell.IsInEditMode)))
			formattedValue = extendedtext;
	}

  base.Paint(g, clipBounds, cellBounds, rowIndex, cellState,
			value, formattedValue, errorText, cellStyle,
			advancedBorderStyle, paintParts);

	// The button is skipped for the current cell while it is in edit mode, and for header or
	// template cells with a negative index.
	if ((rowIndex > -1) && (ColumnIndex > -1) && (PaintDropButton) &&
	  ((DataGridView.CurrentCell != this) || (!DataGridView.CurrentCell.IsInEditMode)))
		{

		  // The button sits at the right end of the cell and is one scroll-bar width wide.
		  // Example: X 100, width 80 and a 17-pixel scroll bar give X 162 through 178, with the
		  // right edge at 179, one pixel inside the cell's right edge at 180.
		  Rectangle buttonRectangle = new Rectangle(
			cellBounds.X - 1 + (cellBounds.Width - SystemInformation.VerticalScrollBarWidth),
			cellBounds.Y,
			SystemInformation.VerticalScrollBarWidth,
			cellBounds.Size.Height);

		  // Skips drawing when the repainted area does not reach the button.
		  if(clipBounds.IntersectsWith(buttonRectangle))
		  {
			buttonRectangle.Inflate(BUTTON_DEFORMATION);
			// Uses the themed combo-box button when visual styles are available; otherwise it
			// draws a classic 3D button by hand.
			if (ComboBoxRenderer.IsSupported)
			{
			  ComboBoxRenderer.DrawDropDownButton(g, buttonRectangle, ComboBoxState.Normal);
			}
			else
			{
				  // The container saves the graphics state, so the clip set below is undone by
				  // EndContainer and does not affect later painting.
				  GraphicsContainer gContainer = g.BeginContainer();

				  // Moves the button up one pixel and clips one pixel off its right side before
				  // drawing the bevel and arrow.
				  buttonRectangle.Offset(0, -1);
				  Rectangle buttonClip = buttonRectangle;
				  buttonClip.Width -= 1;
				  g.SetClip(buttonClip);

			  DrawButtonBackground(g, buttonRectangle);
				  DrawButtonFace(g, buttonRectangle);

				  g.EndContainer(gContainer);
			}
		  }
		}
      }
      #endregion

      #region properties
      /// <summary>
      /// Resolution order: a value set on this cell, then the owning SDE column's setting, then the
      /// field's default of false when the column is not an SDE column.
      /// </summary>
      public bool ShowExtendedText
      {
		get
		{
                    RalnefenGridSDEColumn col = this.OwningColumn as RalnefenGridSDEColumn;

                    if((m_hasCustomShowExtendedTextSetting)
			||(col == null))
				return m_ShowExtendedText;
			else
                        return col.ShowExtendedText;
		}
		set
		{
			m_hasCustomShowExtendedTextSetting = true;
	          m_ShowExtendedText = value;
		}
	}

	      /// <summary>
	      /// Builds the text only for GLAccount cells, and only when the key differs from the
	      /// cached one; for other types it stays empty, so Paint keeps the normal value.
	      /// </summary>
	      protected string ExtendedText
	      {
		      get
		      {
                    string keyString = Value as string;
                    if ((!String.IsNullOrEmpty(keyString)) && (keyString != m_lastExtendedTextKey))
                    {
                        m_lastExtendedTextKey = keyString;
                        m_lastExtendedText = string.Empty;
                        
                        if (CellControlType == ControlType.GLAccount)
                        {
                            // optimize so we don't have to load a full GLAccount!!!
                            MiniAccount account = new MiniAccount();
                            try
                            {
                                account.Load(new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<String>(m_lastExtendedTextKey));
                                // Inactive accounts show the ID with a localized inactive cue
                                // instead of the description.
                                if (account.Inactive)
                                    m_lastExtendedText = string.Format("{0} - {1}", account.ID, ResourceManager.Instance.GetString("SDE.InactiveCue", false));
                                else
                                    m_lastExtendedText = string.Format("{0} - {1}", account.ID, account.Description);
                            }
                            catch (Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException)
                            {
                                // With no matching account the text stays empty, so Paint falls
                                // back to the raw key.
                                m_lastExtendedText = string.Empty;
                            }
                        }
                    }
                    else
                    {
                        // A null or empty value clears the cached text, so nothing replaces the
                        // blank cell.
                        if (string.IsNullOrEmpty(keyString))
                            m_lastExtendedText = string.Empty;
                        m_lastExtendedTextKey = string.Empty;
                    }
                    return m_lastExtendedText;
		      }
          }
		

	      /// <summary>
	      /// Taken only from the owning SDE column; a cell outside such a column never draws the
	      /// button.
	      /// </summary>
	      protected bool PaintDropButton
	      {
		      get
		      {
			RalnefenGridSDEColumn col = this.OwningColumn as RalnefenGridSDEColumn;
			if (col == null)
				return false;
			else
			{
			        return col.PaintDropButton;
				}
		      }
	      }
		#endregion

		/// <summary>
		/// Every subscribed cell receives this event, and each one resets the caches of all account
		/// cells in its own column.
		/// </summary>
		private void Account_AccountSaved(object sender, Sage.DALRONO.RALNONO.Framework.BusinessLogic.SavedEventArgs e)
		{
		    // if a GLAccount is saved at any time, we need to check to see if that account is in our cache.  If it is 
		    // then we need to clear the cached extended text for that account.

		    // To clear the the cache for the account is kind of a pain given we only 
		    // store the extended text for the last account key we looked for.
		    // so we have to loop though all of the grid and clear any cells for the
		    // GLAccount column.  - which is a waste for all the other cells in that column that didn't change.

		    // check validity
		    if (this.DataGridView == null)
		        return;

		    // loop though all rows
		    bool foundOne = false;
		    foreach (DataGridViewRow row in this.DataGridView.Rows)
		    {
		        // find our cell
		        DataGridViewCell cell = row.Cells[this.ColumnIndex];
		        // Matching on EditType picks both GLAccount and Account cells, whose editor is
		        // AccountSDEControl.
		        if (cell.EditType == typeof(AccountSDEControl))
		        {
                    //  reset this cell's extended text cache.
		            RalnefenGridSDECell vgCell = cell as RalnefenGridSDECell;
		            if (vgCell != null)
		            {
                        vgCell.m_lastExtendedText = string.Empty;
                        vgCell.m_lastExtendedTextKey = string.Empty;

		                // need to repaint this cell.
                        foundOne = true;
		            }
		        }
		    }
		    // Invalidation is requested only when at least one cell was reset.
		    if (foundOne)
		        this.DataGridView.Parent.Invalidate();
		}

      #region event handlers

	      /// <summary>
	      /// Static, so one handler can serve a whole grid. It acts only on a left click while the
	      /// current SDE cell is editing and its column paints a drop button. The button area is
	      /// rebuilt in screen coordinates from the editor's display rectangle, using the same
	      /// layout as Paint.
	      /// </summary>
	      public static void DataGridView_MouseClick(object sender, MouseEventArgs e) 
	      {
		      DataGridView dataGridView = sender as DataGridView;
		      if (dataGridView != null)
		      {
            RalnefenGridSDECell vgCell = dataGridView.CurrentCell as RalnefenGridSDECell;
            if ((vgCell != null) && 
                (vgCell.PaintDropButton) && (vgCell.IsInEditMode) && 
                (e.Button == MouseButtons.Left))
            {
              EntitySDE sdeCtl = (dataGridView.EditingControl as EntitySDE);
              if (sdeCtl != null)
              {
                Rectangle ctlScreenBounds = sdeCtl.RectangleToScreen(sdeCtl.DisplayRectangle);
                
                Rectangle buttonRectangle = new Rectangle(
                    ctlScreenBounds.X - 1 + (ctlScreenBounds.Width - SystemInformation.VerticalScrollBarWidth),
                    ctlScreenBounds.Y,
                    SystemInformation.VerticalScrollBarWidth,
                    ctlScreenBounds.Size.Height);

                if (buttonRectangle.Contains(dataGridView.PointToScreen(e.Location)))
                {
                    // Posting rather than sending queues the message, so the editor handles it
                    // after the current mouse event has been processed.
                    Win32.PostMessage(sdeCtl.Handle, WM_CONTEXTMENU, 0, 0);
                }
              }
            }
          }
	      }

	      /// <summary>
	      /// A click on the cell that is already current starts editing with its contents selected,
	      /// so the first click only makes the cell current. Header clicks (index -1) and indexes
	      /// beyond the grid's rows or columns are ignored.
	      /// </summary>
	      public static void DataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
	      {
		      if ((e.RowIndex > -1) && (e.ColumnIndex > -1))
		      {
		      DataGridView dataGridView = sender as DataGridView;

                    if ((dataGridView != null) && 
                        (e.RowIndex < dataGridView.Rows.Count) && 
                        (e.ColumnIndex < dataGridView.Columns.Count))
                    {
                        RalnefenGridSDECell vgCell = dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex] as RalnefenGridSDECell;
                        if (vgCell != null)
                        {
                            if (dataGridView.CurrentCell == vgCell)
                            {
                                dataGridView.BeginEdit(true);
                            }
                        }
                    }
                }
		}
      #endregion event handlers

      #region private methods

	/// <summary>
	/// Draws a classic raised bevel inside a rectangle one pixel smaller, so the right and bottom
	/// lines stay in bounds: dark outer and shadow inner lines run along the bottom and right, and
	/// light outer and highlight inner lines run along the top and left.
	/// </summary>
	private void	DrawButtonBackground(Graphics g, Rectangle buttonRectangle)
	{
		Rectangle thin = new Rectangle(buttonRectangle.X, buttonRectangle.Y, 
			buttonRectangle.Width - 1, buttonRectangle.Height - 1);

		g.FillRectangle(SystemBrushes.ButtonFace, buttonRectangle);
		g.DrawLines(SystemPens.ControlDarkDark,    new Point[] { new Point(thin.Right, thin.Top), new Point(thin.Right, thin.Bottom), new Point(thin.Left, thin.Bottom) } );
		g.DrawLines(SystemPens.ButtonShadow,       new Point[] { new Point(thin.Right - 1, thin.Top + 1), new Point(thin.Right - 1, thin.Bottom - 1), new Point(thin.Left + 1, thin.Bottom - 1) } );
		g.DrawLines(SystemPens.ButtonHighlight, new Point[] { new Point(thin.Left + 1, thin.Bottom - 2), new Point(thin.Left + 1, thin.Top + 1), new Point(thin.Right - 2, thin.Top + 1) } );
		g.DrawLines(SystemPens.ControlLight,   new Point[] { new Point(thin.Left, thin.Bottom - 1), new Point(thin.Left, thin.Top), new Point(thin.Right - 1, thin.Top) } );
	}


	/// <summary>
	/// Anchors the arrow at the button's centre, shifted one pixel left and one pixel down.
	/// </summary>
	private void	DrawButtonFace(Graphics g, Rectangle buttonRectangle)
	{
		PointF point = new PointF(buttonRectangle.X - 1 + buttonRectangle.Size.Width / 2f, buttonRectangle.Y + 1 + buttonRectangle.Size.Height / 2f);
		DrawArrowDown(g, point);
	}

	/// <summary>
	/// Draws a downward triangle above the anchor: a two-pixel stem, then rows that widen upward.
	/// With nArrowSize 4 and an anchor at (10, 10), the rows at y 9, 8 and 7 span x 9–11, 8–12 and
	/// 7–13.
	/// </summary>
	private void 	DrawArrowDown(Graphics g, PointF anchorPoint)
	{
		g.DrawLine(SystemPens.ControlDarkDark, anchorPoint, new PointF(anchorPoint.X, anchorPoint.Y - 1));
		for (int i = 1; i < nArrowSize; i++)
		{
			g.DrawLine(SystemPens.ControlDarkDark, new PointF(anchorPoint.X - i, anchorPoint.Y - i), new PointF(anchorPoint.X + i, anchorPoint.Y - i));
		}
	}
	
      #endregion private methods

      #region

      public ControlType CellControlType
      {
        get {return mControlType; }
        set 
        {
                mControlType = value;
        }
      }

      /// <summary>
      /// Returns the column at this cell's index when it is an SDE column, else null; a cell with
      /// ColumnIndex -1, such as a column template, throws instead.
      /// </summary>
      protected RalnefenGridSDEColumn GetColumnOrCreateCellInfo()
      {
        if (ColumnIndex > -1)
        {
          if (this.DataGridView.Columns[this.ColumnIndex] is RalnefenGridSDEColumn)
            return (RalnefenGridSDEColumn)this.DataGridView.Columns[this.ColumnIndex];
          else
            return null;
        }
        else
          throw new FieldAccessException("In HierarchyCommitChgImmediately - ColumnIndex cannot be < 0");
      }
      #endregion    
  }
}
