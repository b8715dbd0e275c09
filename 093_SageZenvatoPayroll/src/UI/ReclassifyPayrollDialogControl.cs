using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.UI;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.UI.Controls.RalnefenGridView;
using Sage.Zenvato.Payroll.Properties;
using Sage.Zenvato.InterOp.Managed;

namespace Sage.Zenvato.Payroll.UI
{
  /// <summary>
  /// Summary description for ReclassifyPayrollDialogControl.
  /// </summary>
  [DesignTimeVisible(false)]
  public class ReclassifyPayrollDialogControl : PayrollSetupDialogBaseControl
  {
    #region Construction/Destruction

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Default c'tor
    /// </summary>
    public ReclassifyPayrollDialogControl()
    {
      InitializeComponent();
    }

    /// <summary>
    /// C'tor with our controller
    /// </summary>
    /// <param name="controller"></param>
    public ReclassifyPayrollDialogControl(ReclassifyPayrollController controller)
    {
      // Required designer variable.
      InitializeComponent();

      // Assign before the null check, because the check reads the field through the Controller
      // property.
      m_controller = controller;

      if(Controller == null)
        throw new System.ArgumentNullException("controller", "Value is null");
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected void MyDispose(bool disposing)
    {
      // no more references to our controller since we aren't doing a modal dialog anymore
      if (disposing)
        m_controller = null;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets/Sets our dialog text, which is basically our title
    /// </summary>
    public override string DialogText
    {
      get
      {
        // The title is fixed, and the setter ignores any assigned value.
        return "Reclassify and Rename Payroll Fields";
      }
      set
      {
      }
    }
    /// <summary>
    /// Get the HelpID for this dialog.
    /// 
    /// 
    /// </summary>
    public override int HelpTopicId
    {
      get
      {
        // A fixed help topic id, also used by the Help button handler.
        return 17724;
      }
    }

    /// <summary>
    /// Our Controller
    /// </summary>
    public ReclassifyPayrollController Controller
    {
      get
      {
        return m_controller;
      }
    }

    /// <summary>
    /// The value used from our caller's perspective during WindowClosing() of what we need to do after this dialog closes
    /// </summary>
    public CloseAndShowWindows ShowOnClose
    {
      get
      {
        return m_closeAndShowWindow;
      }
      set
      {
        m_closeAndShowWindow = value;
      }
    }

    #endregion


    #region Public Dialog Members

    /// <summary>
    /// The event handler for the form closing event.  This checks if we have data that has yet to be saves and prompts
    /// the user to verify they want to close 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public override void WindowClosing(object sender, FormClosingEventArgs e)
    {
      // Close() returns true when the user chose to stay, so its result maps straight onto
      // e.Cancel and keeps the form open.
      e.Cancel = Close();
    }

    /// <summary>
    ///  Checks to see if we have data that has yet to be save and prompted the user if they wish to close
    /// the dialog.
    /// </summary>
    /// <returns>True - When the users aborts the close, otherwise False</returns>
    protected bool Close()
    {
      // This stays false on every path that reaches the end, so getting past the save prompt
      // always lets the close go ahead.
      bool close = false;

      // get a quick copy so when we exit the dialog, if we've closed, then we can show the window requested.

      CloseAndShowWindows show_on_close = ShowOnClose;

      // This is UID check to see data needs to be saved

      if(m_controller.UIModel.PRDefaultsNeedSave())
      {
        // We need to inform the user there is data that needs to be saved.  Prompt the user with a Yes,No or Cancel.  Cancel
        // will return us to the Reclassify dialog.  No will continue to close the the dialog without the affect changes.
        // Yes will close the dialog and save the changes. The Yes and No will do this close the dialog.
        // If, however, the save receives an error (either level 1,2 or 3) we will need to remain in the dialog so
        // the user can correct the error.

        String msg =  Sage.Zenvato.Payroll.Properties.Resources.ReclassifyWindow_DoYouWantToSaveMsg;               
        // Cancel keeps the dialog open. No closes without saving. Yes saves first and still keeps
        // the dialog open if the save fails, so the user can correct the error.
        DialogResult prompt_r = ZenvatoMessageBox.Show(this as IWin32Window, ZenvatoMessageBox.NO_HELP_ID, msg, MessageBoxIcon.Question, 
          MessageBoxExButtons.YesNoCancel);

        // did the save ask to be cancelled
        if(prompt_r == DialogResult.Cancel)
          return true;

        // if they clicked yes then we need to close, doSave will fail if there are errors, otherwise
        if ((prompt_r == DialogResult.Yes) && (!DoSave()))
          return true;		// return only if we got an error

      }

      // if they didn't say cancel and previously didn't say Show Wizard then show our prompt to view the pay wizard
      // OR the caller is the Wizard, then just assume they want to show it, no need to prompt for a wizard reclassify to show a wizard
      // when they are currently choosing a reclassify .

      if(show_on_close != CloseAndShowWindows.PayrollWizard)
      {
        string str = Sage.Zenvato.Payroll.Properties.Resources.ReclassifyWindow_ReviewPayrollMsg;
        // This prompt has a Help button, so it passes its own help id instead of NO_HELP_ID.
        if ((ZenvatoMessageBox.Show(this as IWin32Window, 17722, str, MessageBoxIcon.Question, MessageBoxExButtons.YesNo | MessageBoxExButtons.Help) == DialogResult.Yes))
        {
          ShowOnClose = CloseAndShowWindows.PayrollWizard;
        }
      }
      else
        ShowOnClose = show_on_close;      // restore, since if caller passed in a show wizard, then leave it, i.e. the user never had a save

      return close;
    }

    /// <summary>
    /// The click handler for the ok button.  Lets us do validation before closing the dialog.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public override void OkButtonClickHandler(object sender, EventArgs e)
    {
      // set our return value so no one thinks we want to cancel the save now.
      DialogResultValue = DialogResult.None;

      // DoSave will handle all messages/errors
      DoSave();
    }

    /// <summary>
    ///   We don't need to cancel because we are already stored in the UI When this event fires.  If you vew the original source
    ///   for this control its designer defaults to Ok and Close button displayed, and any modfied data is checked before
    ///   allowing you to close
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public override void CancelButtonClickHandler(object sender, EventArgs e)
    {
      // do nothing, no need to cancel since we only hold the UID in memory until the OK button actually
      // saves it
    }

    /// <summary>
    /// The help button event handler
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public override void HelpButtonClickHandler(object sender, EventArgs e)
    {
      // The window handle is narrowed to an int for the help call.
      PAWHelp.ShowOurHelp(this.Handle.ToInt32(), HelpTopicId);
    }

    /// <summary>
    /// Called when intialization is finished
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

      // the initializations appears to be needed in this event and not MyInitialization, at least for C#
      FirstTimeInitialization();            
    }

    /// <summary>
    /// Called before we are to draw ourself
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public override void PageActivated(object sender, EventArgs e)
    {
      // reset this value any time we get the focus so callers will know nothing was specifically clicked to show another
      // window.
      ShowOnClose = CloseAndShowWindows.None;

      // If this is our first time, then the initializations we did for the grid need refreshing for the grid to be displayed correctly.
      // need for benefit grid only
      if(m_FromLoad)
      {
        // Clearing CurrentCell on the taxes grid leaves only the benefits grid with a selection,
        // and the move buttons are then enabled to match.
        if(m_dataGridViewBenefits.Rows.Count > 0)
        {
          //Clear the selection from the tax grid
          this.m_dataGridTaxes.CurrentCell = null;
          SetButtonState();
        }
      }

      // From here on, activations skip the first-time selection refresh.
      m_FromLoad = false;
    }
    #endregion

    #region Local Members

    #region Types
    /// <summary>
    /// Used when the dialog is closed indicating what windows should be displayed
    /// </summary>
    public enum CloseAndShowWindows
    {
      /// <summary>
      /// None means nothing follows the close. PayrollWizard asks the caller to open the payroll
      /// settings wizard after closing.
      /// </summary>
      None = 0,
      PayrollWizard = 1,
    };
    #endregion

    #region Variables
    private System.Windows.Forms.Panel m_panel1;
    private RalnefenGrid m_dataGridViewBenefits;
    private RalnefenGrid m_dataGridTaxes;
    private ReclassifyPayrollUI reclassifyPayrollUI;

    private System.Windows.Forms.Button m_toBenefitBtn;
    private System.Windows.Forms.Button m_toTaxFieldBtn;
    
    private ReclassifyPayrollController m_controller;
    /// <summary>
    /// This is the backing field for ShowOnClose. Writing it directly skips nothing, since the
    /// property has no extra logic.
    /// </summary>
    public CloseAndShowWindows m_closeAndShowWindow;
    private bool m_FromLoad;
    private Label m_benefitFieldsLbl;
    private Label m_taxFieldsLbl;
    private Label m_HeadingLine1;
    private Label m_HeadingLine1Bullet2;
    private Label m_HeadingLine1Bullet1;
    private Label m_HeadingLine2;
    private ZenvatoLabel m_openPayrollSettings;
    private PictureBox pictureBox1;
    private PictureBox pictureBox2;
    private DataGridViewTextBoxColumn PRBenefitFieldNameColumn;
    private DataGridViewComboBoxColumn BenefitsBenefitTypeColumn;
    private DataGridViewTextBoxColumn BenefitsBenefitTypeSortColumn;
    private DataGridViewTextBoxColumn BenefitsFieldIdxColumn;
    private DataGridViewTextBoxColumn BenefitsContributorTypeValueColumn;
    private DataGridViewTextBoxColumn BenefitsRelatedFieldIdxColumn;
    private DataGridViewTextBoxColumn PRFieldNameColumn;
    private DataGridViewComboBoxColumn BenefitTypeColumn;
    private DataGridViewTextBoxColumn FieldIdxColumn;
    private DataGridViewTextBoxColumn ContributorTypeValueColumn;
    private DataGridViewTextBoxColumn RelatedFieldIdxColumn;
    private DataGridViewTextBoxColumn BenefitTypeSortColumn;
    private Button m_RenameFieldBtn;
    // To save state for our grid when the selection changes for benefit and taxes types, we save off the old color
    // to restore it.
    private Color m_BenefitTypeColumnOldColor = Color.Black;

    /// <summary>
    /// Sets the color to display the benefit type if it has had no value assigned to it.
    /// </summary>
    private System.Drawing.Color   m_notAssignedFontColor = System.Drawing.Color.FromArgb(183, 47, 47);
    #endregion 

    /// <summary>
    /// Basic setup for our grid and dialog.
    /// </summary>
    protected void FirstTimeInitialization()
    {
      // Hook this before the grids are bound. The Reset raised by binding is what installs the
      // alternate category lists on each cell.
      this.m_dataGridViewBenefits.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.m_dataGridViewBenefits_DataBindingComplete);
      (this.ParentForm as PayrollSetupDialogView).OKButton.Text = "&Save";
      (this.ParentForm as PayrollSetupDialogView).CANCELButton.Text = "&Close";

      // set up the benefits dropdown list.
      this.BenefitsBenefitTypeColumn.DisplayMember = "Name";
      this.BenefitsBenefitTypeColumn.ValueMember = "UniqueValue";
      // The benefits dropdown uses the standard view and the taxes dropdown uses the tax view.
      // Both share Name as display text and UniqueValue as the stored int.
      this.BenefitsBenefitTypeColumn.DataSource = m_controller.UIModel.BenefitTypeList.GetStandardView();

      // Set up the tax dropdown list
      this.BenefitTypeColumn.DisplayMember = "Name";
      this.BenefitTypeColumn.ValueMember = "UniqueValue";
      this.BenefitTypeColumn.DataSource = m_controller.UIModel.BenefitTypeList.GetTaxView();

      // Must be off before DataSource is assigned. Otherwise the grid adds its own columns beside
      // the designer columns, and the lookups by column name no longer match the intended cells.
      this.m_dataGridViewBenefits.AutoGenerateColumns = false;
      this.m_dataGridTaxes.AutoGenerateColumns = false;

      this.RefreshBenefitGrid();
      this.RefreshTaxesGrid();

      this.m_dataGridViewBenefits.Enter += new System.EventHandler(this.m_dataGridViewBenefits_Enter);
      this.m_dataGridViewBenefits.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_dataGridViewBenefits_RowEnter);
      this.m_dataGridTaxes.Enter += new System.EventHandler(this.m_dataGridTaxes_Enter);
      this.m_dataGridTaxes.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_dataGridTaxes_RowEnter);

      this.m_dataGridViewBenefits.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.m_dataGridViewBenefits_ColumnHeaderMouseClick);
      // The taxes grid reuses the benefits handlers. Each handler works out which grid it is
      // serving from the sender or the column name.
      this.m_dataGridTaxes.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.m_dataGridViewBenefits_ColumnHeaderMouseClick);

      this.m_dataGridViewBenefits.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.m_dataGridViewBenefits_CellBeginEdit);
      this.m_dataGridTaxes.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.m_dataGridViewBenefits_CellBeginEdit);

      this.m_dataGridViewBenefits.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.m_dataGridViewBenefits_CellFormatting);
      this.m_dataGridTaxes.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.m_dataGridViewBenefits_CellFormatting);

      this.m_dataGridViewBenefits.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.m_dataGridViewBenefits_EditingControlShowing);
      this.m_dataGridTaxes.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.m_dataGridViewBenefits_EditingControlShowing);

      this.m_dataGridViewBenefits.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.m_dataGridViewBenefits_DataError);
      this.m_dataGridTaxes.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.m_dataGridViewBenefits_DataError);

      this.m_dataGridViewBenefits.Focus();

      // Set last, so the first PageActivated after load knows it follows initialization and tidies
      // the selection once.
      m_FromLoad = true;
    }

    /// <summary>
    /// Each move button is enabled only while its source grid has a selected cell.
    /// </summary>
    protected void SetButtonState()
    {

      if (m_dataGridViewBenefits.SelectedCells.Count == 0)
      {
          m_toTaxFieldBtn.Enabled = false;
      }
      else
      {

          m_toTaxFieldBtn.Enabled = true;
      }


      if (m_dataGridTaxes.SelectedCells.Count == 0)
      {
          m_toBenefitBtn.Enabled = false;
      }
      else
      {
          m_toBenefitBtn.Enabled = true;
      }
                      
    }
    /// <summary>
    /// Called after the dataset is up to date, makes sure we are set with the proper data we want to
    /// show.
    /// </summary>
    protected void RefreshBenefitGrid()
    {
        this.m_dataGridViewBenefits.DataSource = m_controller.UIModel.GetBindingSourceForBenefitsTable();
    }

    /// <summary>
    /// Lets the data display the latest
    /// </summary>
    protected void RefreshTaxesGrid()
    {
        this.m_dataGridTaxes.DataSource = m_controller.UIModel.GetBindingSourceForTaxTable();
    }

    /// <summary>
    /// This is the method that validates and tries to save our data.
    /// </summary>
    /// <returns></returns>
    public bool DoSave()
    {
      try
      {
        // this will do some validation first
        m_controller.UIModel.SavePRFields();

        // if we got this far our data is legal, now go collect and save our defintions to cmp/fw
        m_controller.Save();

        // Only the missing vacation or sick accrual error is caught here. Any other exception
        // propagates to the caller.
        return true;
      }
      catch(ReclassifyPayrollUI.VacationSickAccureMissing e)
      {

        // Anytime this fails the fields he wants to reclassifyhave to be defined before he can reclassify.  The wizard
        // however just sets the base accural value, not the max value.  In order to make them easier to find and resolve,
        // we restructured how the wizard used to set 'not defined' to the value 1.  Now it will just say I'll set it later
        // which is zero.
        //
        // Due to the importance of this error we had to verify if it were a benefit/company or tax field and position
        // properly the grid and field accordingly

        // We need to move to either the benefit or tax grid appropriately
        int row_idx = GetGridRowByPRFieldIdx(e.PRFieldIdxInError, m_dataGridViewBenefits);

        if(row_idx == -1)
          return false;



        String prefered_benefit_type = null;
        String Err_Field = null;
        

        // decide if the tax was sick or vaction
        Sage.Zenvato.DataTypes.PayrollBenefitType benefit_type_id = m_controller.UIModel.BenefitTypeList.
          GetBenefitTypeForUniqueValue(e.UniqueBenefitValue);

        // Only the two sick types produce "Sick". Every other benefit type, including unknown
        // ones, is reported as "Vacation".
        if((benefit_type_id == PayrollBenefitType.Sick36) ||
          (benefit_type_id == PayrollBenefitType.SickOther))
        {
          prefered_benefit_type = "Sick";
        }
        else
        {
          prefered_benefit_type = "Vacation";
        }

        Err_Field = m_controller.UIModel.BenefitTypeList.GetDisplayNameForUniqueValue(e.UniqueBenefitValue);

        
        // The resource text takes the category display name as {0} and "Sick" or "Vacation" as
        // {1}.
        string err_msg = string.Format(Resources.Reclassify_Vacation_Sick_Not_Defined_ReclassifyRename_Error, Err_Field, prefered_benefit_type);

        // This UI describes how to get to the two screens they can go to and which to choose.
        ZenvatoMessageBox.Show(this as IWin32Window, ZenvatoMessageBox.NO_HELP_ID,
        err_msg, MessageBoxIcon.Exclamation, MessageBoxExButtons.OK);

        return false;
      }

    }

    /// <summary>
    /// Given the reference field idx, located within the payroll field, traverse through our grid
    /// see if we find it within the PRFieldIdx column.
    /// </summary>
    /// <param name="PRFieldIdx"></param>
    /// <returns></returns>
    protected static int GetGridRowByPRFieldIdx(int PRFieldIdx, DataGridView grid)
    {
      string get_other_col = null;

      // These strings must match the Name values set in InitializeComponent. Any other grid name
      // falls through to the taxes column names.
      if(grid.Name.Equals("m_dataGridViewBenefits"))
        get_other_col = "BenefitsFieldIdxColumn";
      else
        get_other_col = "FieldIdxColumn";

      // note: this is a read only field we are grabbing, so the comparison is ok, since the UI
      // is bypassed.
      foreach(DataGridViewRow row in grid.Rows)
      {
        // The hidden index column holds an int, so unboxing it with a cast must match the bound
        // column type exactly.
        if(PRFieldIdx == (int) row.Cells[get_other_col].Value)
        return row.Index;
      }

      // -1 means no row in this grid carries the given payroll field index.
      return -1;

    }

    /// <summary>
    /// Called when we need to move a row from one grid to another. 
    /// </summary>
    /// <param name="row"></param>
    protected void MoveRowFromBenefitToTax(int row)
    {
      if(row == -1)
        return;

      int RowPRFieldIdx = GetGridRowsPRFieldIdx(row,m_dataGridViewBenefits);

      // -1 from the lookup means the row index was out of range, and nothing is moved.
      if(RowPRFieldIdx > -1)
      {
        // The moved field arrives with an Unknown category and type, so it appears in the "not
        // assigned" color until the user picks a category.
        m_controller.UIModel.MoveRowFromBenefitTableToTaxTable(RowPRFieldIdx, PayrollFieldCategory.Unknown, PayrollTaxType.Unknown);

        // Based on row counts rather than selection, so emptying a grid disables its move button.
        m_toTaxFieldBtn.Enabled = (m_dataGridViewBenefits.Rows.Count > 0);
        m_toBenefitBtn.Enabled = (m_dataGridTaxes.Rows.Count > 0);
      }
    }


    /// <summary>
    /// Takes the row of the tax selected and moves it from benefit/taxes.
    /// </summary>
    /// <param name="row"></param>
    protected void MoveRowFromTaxToBenefit(int row)
    {
      if(row == -1)
        return;

      int RowPRFieldIdx = GetGridRowsPRFieldIdx(row,m_dataGridTaxes);

      if(RowPRFieldIdx > -1)
      {
        m_controller.UIModel.MoveRowFromTaxTableToBenefitTable(RowPRFieldIdx, PayrollFieldCategory.Unknown, PayrollBenefitType.Unknown);
 
        m_toBenefitBtn.Enabled = (m_dataGridTaxes.Rows.Count > 0);
        m_toTaxFieldBtn.Enabled = (m_dataGridViewBenefits.Rows.Count > 0);

      }
    }

    /// <summary>
    /// Given a PRFieldIdx, locate it in the grid
    /// </summary>
    /// <param name="rowidx"></param>
    /// <param name="grid"></param>
    /// <returns></returns>
    protected static int GetGridRowsPRFieldIdx(int rowidx, DataGridView grid)
    {
      // Guards against -1 or stale row indices. For example, rowidx 5 in a 5-row grid returns -1.
      if((rowidx > -1) && (rowidx < grid.Rows.Count))
      {
        string get_other_col = null;
        if(grid.Name.Equals("m_dataGridViewBenefits"))
          get_other_col = "BenefitsFieldIdxColumn";
        else
          get_other_col = "FieldIdxColumn";

        return (int) grid.Rows[rowidx].Cells[get_other_col].Value;
      }

      return -1;
    }

    /// <summary>
    /// This is overload used when the grid is sorted by a shadow property instead of the benefit itself.  This
    /// will 
    /// </summary>
    /// <param name="colname"></param>
    protected void SortBenefitTaxesGrids(DataGridView grid, string colname)
    {
      // The Category columns display combo text but sort on hidden shadow columns. Clicking
      // BenefitsBenefitTypeColumn sorts by BenefitsBenefitTypeSortColumn, while the glyph stays on
      // the visible Category header.
      DataGridViewColumn newColumn = grid.Columns[colname];
      DataGridViewColumn newGlyphColumn = newColumn;
      DataGridViewColumn oldGlyphColumn = grid.SortedColumn;
    
      // set for any shadow columns
      switch(newColumn.Name)
      {
        case "BenefitsBenefitTypeColumn":
          newColumn = grid.Columns["BenefitsBenefitTypeSortColumn"];
          break;
        case "BenefitsBenefitTypeSortColumn":
          newGlyphColumn = grid.Columns["BenefitsBenefitTypeColumn"];
          break;
        case "BenefitTypeColumn":
          newColumn = grid.Columns["BenefitTypeSortColumn"];
          break;
        case "BenefitTypeSortColumn":
          newGlyphColumn = grid.Columns["BenefitTypeColumn"];
          break;
      }

      this.SortGrid(grid, newColumn, newGlyphColumn, oldGlyphColumn);
    }
    /// <summary>
    /// Ensures the SortGlyphDirection=> Ascending/Descending gets shown in the proper column header
    /// </summary>
    /// <param name="newColumn"></param>
    /// <param name="oldColumn"></param>
    protected void SortGrid(DataGridView grid,DataGridViewColumn newColumn, DataGridViewColumn newGlyphColumn, DataGridViewColumn oldGlyphColumn)
    {
      // Read before Sort runs, because sorting changes SortedColumn. Clicking the same column
      // again flips the order, for example Ascending to Descending. A different column always
      // starts Ascending.
      DataGridViewColumn oldColumn = grid.SortedColumn;
      ListSortDirection sortDirection = ListSortDirection.Ascending;

      if (oldColumn != null)
      {
        // Sort the same column again, reversing the SortOrder.
        if (oldColumn == newColumn)
          sortDirection = grid.SortOrder == SortOrder.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
        else
        {
          // sort by new column and clean up old glyph.
          sortDirection = ListSortDirection.Ascending;

          // Clear the glyph on the previously sorted column, or two headers would show arrows.
          if(oldGlyphColumn != null)
            oldGlyphColumn.HeaderCell.SortGlyphDirection = SortOrder.None;

        }
      }
      else
        // Sort a new column and remove setting from old column.
        sortDirection = ListSortDirection.Ascending;

      // do the actual sort
      grid.Sort(newColumn, sortDirection);

      // display the glyph
      if(newGlyphColumn != null)
        newGlyphColumn.HeaderCell.SortGlyphDirection = sortDirection == ListSortDirection.Ascending ? SortOrder.Ascending : SortOrder.Descending;
    }

    /// <summary>
    /// Used when a dataset error occurs a mulitply selected item
    /// </summary>
    /// <param name="dataGridView"></param>
    /// <param name="rowidx"></param>
    /// <param name="colidx"></param>
    protected void BenefitsGridErrorOccured(DataGridView grid, int rowidx, int colidx, ReclassifyPayrollUI.ValidationErrorDupBenefit validationerr)
    {
      // Captured before the message box opens, so the error text and selection land on the cell
      // that failed even if the grid changes focus meanwhile.
      DataGridViewCell CurrentCell = grid.Rows[rowidx].Cells[colidx];		// must conver TO a display cell to humanize the Benefits being shown

      ReclassifyPayrollUI.PRFieldContributor ContribType = ReclassifyPayrollUI.PRFieldContributor.Unknown;

      // The contributor value lives in a different hidden column in each grid, so the column is
      // chosen by grid name.
      if (grid.Name.Equals("m_dataGridViewBenefits") == true)
        ContribType = (ReclassifyPayrollUI.PRFieldContributor)m_dataGridViewBenefits.Rows[rowidx].Cells["BenefitsContributorTypeValueColumn"].Value;
      else
        ContribType = (ReclassifyPayrollUI.PRFieldContributor)m_dataGridTaxes.Rows[rowidx].Cells["ContributorTypeValueColumn"].Value;


      String Benefit = m_controller.UIModel.BenefitTypeList.GetDisplayNameForUniqueValue(validationerr.DuplicateUniqueBenefitValue);

      String err_msg = string.Empty;      
 
      // Company contributors get the company duplicate message. Every other contributor value,
      // including Unknown, gets the employee message.
      if (ReclassifyPayrollUI.PRFieldContributor.Company == ContribType)
      {
        err_msg = string.Format(Resources.Reclassify_Duplicate_Company_Field_Error, Benefit);
      }
      else
      {
        err_msg = string.Format(Resources.Reclassify_Duplicate_Employee_Field_Error, Benefit);
      }

      // popup a dialog box
      ZenvatoMessageBox.Show(this as IWin32Window, ZenvatoMessageBox.NO_HELP_ID,
        err_msg, MessageBoxIcon.Exclamation, MessageBoxExButtons.OK);

      // post an icon in the scanned cell, so the user can refer to this spot
      CurrentCell.ErrorText = err_msg;

      // select the bad cell, it's highlighting is part of the first step in a 3-step process for displaying errors
      CurrentCell.Selected = true;

    }

    /// <summary>
    /// gets fired when our grid requires a format change like multiple selections by the same benefit
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void m_dataGridViewBenefits_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
    {
      // Only a full reset of the list needs the alt benefit lists set up again.
      if (e.ListChangedType != System.ComponentModel.ListChangedType.Reset)
      {
        // Item-level changes keep each cell's DataSource, so only a full Reset, such as a rebind
        // or a sort, needs the alternate lists reapplied.
        return;
      }

      // check to see if the dataview was populated fine, normally I'd check this at the begining,
      // but I don't want a potential fail when the data gets pre-scrubbed behind the scene after this point.

      for(int k = 0; k < m_dataGridViewBenefits.Rows.Count; k++)
      {
        DataGridViewComboBoxCell cell_benefittype = m_dataGridViewBenefits.Rows[k].Cells["BenefitsBenefitTypeColumn"] as DataGridViewComboBoxCell;

        if(cell_benefittype != null)
        {
          // see if the dropdown needs reseting
          int row_prfield_idx = GetGridRowsPRFieldIdx(k,m_dataGridViewBenefits);

          // A field that uses the alternate category list gets it on its own cell, overriding the
          // column-wide standard list for that row only.
          if((row_prfield_idx > -1) && m_controller.UIModel.BenefitFields.UsesAltBenefitCatagoryList(row_prfield_idx))
          {
            cell_benefittype.DisplayMember = "Name";
            cell_benefittype.ValueMember = "UniqueValue";
            cell_benefittype.DataSource = m_controller.UIModel.BenefitTypeList.GetAltView();
          }
        }
      }
    }

    /// <summary>
    /// Called before a cell is editted, gets the cell that is being editted.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void m_dataGridViewBenefits_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
    {
      DataGridView grid = (DataGridView) sender;

      string dlookup = grid.Columns[e.ColumnIndex].Name;
      
	  
      // Starting an edit on a Category cell clears any duplicate-error icon left on it.
      if (dlookup.Equals("BenefitsBenefitTypeColumn"))
      {
        DataGridViewComboBoxCell c = m_dataGridViewBenefits.Rows[e.RowIndex].Cells[e.ColumnIndex] as DataGridViewComboBoxCell;

        if (c == null)
          return;

        c.ErrorText = null;
      }
      else if (dlookup.Equals("BenefitTypeColumn"))
      {
        DataGridViewComboBoxCell c = m_dataGridTaxes.Rows[e.RowIndex].Cells[e.ColumnIndex] as DataGridViewComboBoxCell;

        if (c == null)
          return;

        c.ErrorText = null;
      }
    }

    /// <summary>
    /// Called when the header values are being selected.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void m_dataGridViewBenefits_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
    {
      DataGridView grid = (DataGridView) sender;

      // Only the two Category columns sort here. Their SortMode is Programmatic, so the other
      // headers are left to the grid's own handling.
      string drilldowncheck = grid.Columns[e.ColumnIndex].Name;

      // If a column that we want sorted to be used when the value actually comes back from the cmp/fw, we need
      // to do some extra work to get the field sorted and visibly displayed.
      if(drilldowncheck.Equals("BenefitsBenefitTypeColumn"))
      {
        SortBenefitTaxesGrids(grid,drilldowncheck);
      }
      else if (drilldowncheck.Equals("BenefitTypeColumn"))
      {
        SortBenefitTaxesGrids(grid,drilldowncheck);
      }
    }

    /// <summary>
    /// Handler for the move to tax button.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void m_toTaxFieldBtn_Click(object sender, EventArgs e)
    {
      MoveRowFromBenefitToTax(m_dataGridViewBenefits.CurrentCell == null ? -1 : m_dataGridViewBenefits.CurrentCell.RowIndex);
    }

    /// <summary>
    /// Handler when the move to benefit button is pressed
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void m_toBenefitBtn_Click(object sender, EventArgs e)
    {
     MoveRowFromTaxToBenefit(m_dataGridTaxes.CurrentCell == null ? -1 : m_dataGridTaxes.CurrentCell.RowIndex);
    }

    /// <summary>
    /// Opens the payroll settings wizard once this dialog closes.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void m_openPayrollSettings_HotSpotClicked(object sender, Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotMouseEventArgs e)
    {
      // Set before closing, because Close() reads ShowOnClose to decide whether to ask about the
      // wizard.
      this.ShowOnClose = CloseAndShowWindows.PayrollWizard;

      // Marking the result OK and closing the parent form sends this through WindowClosing and
      // Close(). Because ShowOnClose is already PayrollWizard, only the unsaved-changes prompt can
      // still appear there.
      this.DialogResultValue = DialogResult.OK;

      this.ParentForm.Close();
    }

    /// <summary>
    /// Displays an icon in red on the form where the error occurs, this is caused by UID being used defaultgridstyle
    /// to check for errors.  This code requires 3, and only one here is needed to draw the icon in the proper location.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void m_dataGridViewBenefits_DataError(object sender, DataGridViewDataErrorEventArgs e)
    {
      ReclassifyPayrollUI.ValidationErrorDupBenefit validationerr = e.Exception as ReclassifyPayrollUI.ValidationErrorDupBenefit;

      if (validationerr != null)
      {
        // Only commit-time duplicate errors are handled. Errors from other contexts, or of other
        // exception types, fall through to the grid's default handling.
        if (e.Context == DataGridViewDataErrorContexts.Commit)
        {
          // The sender decides which grid is marked, because the taxes grid shares this handler.
          this.BenefitsGridErrorOccured((DataGridView)sender, e.RowIndex, e.ColumnIndex, validationerr);

          // choose not to cancel the error, the only time this event handler is hit is 
          // only when we're trying to post a end edit value, so by canceling it, we're aborting the 
          // new entry.  We need to let it stay so it may be changed and this handler will run again and it will
          // get corrected.
          e.Cancel = true;
        }
      }
      
    }

    void m_dataGridViewBenefits_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
    {
      DataGridView grid = (DataGridView) sender;
      string dlookup = grid.Columns[e.ColumnIndex].Name;

      if (dlookup.Equals("BenefitsBenefitTypeColumn"))
      {
        // The cell holds the UniqueValue int bound from BenefitType. A benefit counts as not
        // assigned only when both its category and its type are Unknown.
        int cur_value = (int) m_dataGridViewBenefits.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
        Sage.Zenvato.DataTypes.PayrollBenefitType benefit_id = m_controller.UIModel.BenefitTypeList.GetBenefitTypeForUniqueValue(cur_value);

        if((m_controller.UIModel.BenefitTypeList.GetBenefitCategoryForUniqueValue(cur_value) == PayrollFieldCategory.Unknown) &&
          (benefit_id == PayrollBenefitType.Unknown))
        {
          // The original color is saved so EditingControlShowing can restore it, keeping the red
          // "not assigned" color out of the open dropdown.
          this.m_BenefitTypeColumnOldColor = e.CellStyle.ForeColor;
          e.CellStyle.ForeColor = m_notAssignedFontColor;
          return;
        }
      }
      else if (dlookup.Equals("BenefitTypeColumn"))
      {
        int cur_value = (int) m_dataGridTaxes.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;

        // A tax cell counts as not assigned when its tax type is Unknown.
        if(m_controller.UIModel.BenefitTypeList.GetTaxTypeForUniqueValue(cur_value) == PayrollTaxType.Unknown)
        {
          this.m_BenefitTypeColumnOldColor = e.CellStyle.ForeColor;
          e.CellStyle.ForeColor = m_notAssignedFontColor;
        }
      }
    }

    /// <summary>
    /// we use Display text instead of the actual value to be displayed, so we need to handle it
    /// as asynch.  This can happen anywhere anyway, but since we had to do it for the benefit box, we'll also
    /// do it here.  Careful not to call Getxml because BMID will be 0 and recurse on explicit can't convert to TYPE.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void m_dataGridViewBenefits_EditingControlShowing(object sender,DataGridViewEditingControlShowingEventArgs e)
    {
      DataGridViewCell current_cell = ((DataGridView) sender).CurrentCell;
      
      string dlookup = current_cell.OwningColumn.Name;

      if (dlookup.Equals("BenefitsBenefitTypeColumn"))
      {
        Sage.Zenvato.DataTypes.PayrollBenefitType benefit_id = m_controller.UIModel.BenefitTypeList.GetBenefitTypeForUniqueValue((int) current_cell.Value);

        if(benefit_id == PayrollBenefitType.Unknown)
        {
          // Restores the color saved by CellFormatting for an unassigned value, so the editor does
          // not inherit the red text.
          e.CellStyle.ForeColor = this.m_BenefitTypeColumnOldColor;
          return;
        }
      }
      else if (dlookup.Equals("BenefitTypeColumn"))
      {
        if(m_controller.UIModel.BenefitTypeList.GetTaxTypeForUniqueValue((int) current_cell.Value) == PayrollTaxType.Unknown)
        {
          e.CellStyle.ForeColor = this.m_BenefitTypeColumnOldColor;
        }
      }
    }
    /// <summary>
    /// Called to make sure the proper grid has the currentcell explicitly set to null
    /// so the proper grid can color in the selection
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void m_dataGridViewBenefits_Enter(object sender, EventArgs e)
    {
      // Only one grid keeps a current cell at a time, and the rename and move actions rely on that
      // to tell which grid is active.
      this.m_dataGridTaxes.CurrentCell = null;
    }

    /// <summary>
    /// Called when our row entry has focus.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void m_dataGridViewBenefits_RowEnter(object sender, DataGridViewCellEventArgs e)
    {
      // Entering a benefits row allows only a move to taxes. The taxes handler mirrors this.
      m_toBenefitBtn.Enabled = false;
      m_toTaxFieldBtn.Enabled = true;
    }

    /// <summary>
    /// Called to make sure the proper grid has the currentcell explicitly set to null
    /// so the proper grid can color in the selection
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void m_dataGridTaxes_Enter(object sender, EventArgs e)
    {
      this.m_dataGridViewBenefits.CurrentCell = null;
    }

    /// <summary>
    /// Called when our row entry has focus.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void m_dataGridTaxes_RowEnter(object sender, DataGridViewCellEventArgs e)
    {
      m_toTaxFieldBtn.Enabled = false;
      m_toBenefitBtn.Enabled = true;

    }

    private void RenameFieldBtn_Click(object sender, EventArgs e)
    {
        // 0 means no field is selected. If both grids had a selection, the taxes grid would win
        // because it is checked second.
        int idx = 0;

        //Figure out in which grid the user is
        if (m_dataGridViewBenefits.SelectedCells.Count > 0)
        {
            idx = GetGridRowsPRFieldIdx(m_dataGridViewBenefits.SelectedCells[0].OwningRow.Index,
                                                       m_dataGridViewBenefits);
        }

        if (m_dataGridTaxes.SelectedCells.Count > 0)
        {
            idx = GetGridRowsPRFieldIdx(m_dataGridTaxes.SelectedCells[0].OwningRow.Index,
                                                       m_dataGridTaxes);

        }


        //Is either grid has a selected field then idx will not be 0
        if (idx != 0)
        {
            
            // The rename dialog edits the same BenefitFields the grids are bound to. It is shown
            // modally and disposed once it returns.
            PayrollSetupDialogView dlg = new PayrollSetupDialogView(new RenameFieldDialogControl(m_controller.UIModel.BenefitFields, idx));

            dlg.IsModal = true;
            dlg.ShowInTaskbar = false;
            dlg.ShowDialog(this);

            dlg.Dispose();
        }
    }

    #region Component Designer generated code
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if (components != null) 
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
      // Runs after base.Dispose, so controls torn down by the base class no longer use the
      // controller once it is released here.
      MyDispose(disposing);
    }

    #region Windows Form Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
			Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo1 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
			Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo2 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
			Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo3 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
			DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
			this.m_panel1 = new System.Windows.Forms.Panel();
			this.m_RenameFieldBtn = new System.Windows.Forms.Button();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.m_openPayrollSettings = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
			this.m_HeadingLine2 = new System.Windows.Forms.Label();
			this.m_HeadingLine1Bullet2 = new System.Windows.Forms.Label();
			this.m_HeadingLine1Bullet1 = new System.Windows.Forms.Label();
			this.m_HeadingLine1 = new System.Windows.Forms.Label();
			this.m_taxFieldsLbl = new System.Windows.Forms.Label();
			this.m_benefitFieldsLbl = new System.Windows.Forms.Label();
			this.m_toBenefitBtn = new System.Windows.Forms.Button();
			this.m_toTaxFieldBtn = new System.Windows.Forms.Button();
			this.m_dataGridViewBenefits = new Sage.Zenvato.UI.Controls.RalnefenGridView.RalnefenGrid();
			this.PRBenefitFieldNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.BenefitsBenefitTypeColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.BenefitsBenefitTypeSortColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.BenefitsFieldIdxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.BenefitsContributorTypeValueColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.BenefitsRelatedFieldIdxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.m_dataGridTaxes = new Sage.Zenvato.UI.Controls.RalnefenGridView.RalnefenGrid();
			this.PRFieldNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.BenefitTypeColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.FieldIdxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ContributorTypeValueColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.RelatedFieldIdxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.BenefitTypeSortColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.reclassifyPayrollUI = new Sage.Zenvato.Payroll.UI.ReclassifyPayrollUI();
			this.m_panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewBenefits)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_dataGridTaxes)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.reclassifyPayrollUI)).BeginInit();
			this.SuspendLayout();
			// 
			// m_panel1
			// 
			this.m_panel1.Controls.Add(this.m_RenameFieldBtn);
			this.m_panel1.Controls.Add(this.pictureBox2);
			this.m_panel1.Controls.Add(this.pictureBox1);
			this.m_panel1.Controls.Add(this.m_openPayrollSettings);
			this.m_panel1.Controls.Add(this.m_HeadingLine2);
			this.m_panel1.Controls.Add(this.m_HeadingLine1Bullet2);
			this.m_panel1.Controls.Add(this.m_HeadingLine1Bullet1);
			this.m_panel1.Controls.Add(this.m_HeadingLine1);
			this.m_panel1.Controls.Add(this.m_taxFieldsLbl);
			this.m_panel1.Controls.Add(this.m_benefitFieldsLbl);
			this.m_panel1.Controls.Add(this.m_toBenefitBtn);
			this.m_panel1.Controls.Add(this.m_toTaxFieldBtn);
			this.m_panel1.Controls.Add(this.m_dataGridViewBenefits);
			this.m_panel1.Controls.Add(this.m_dataGridTaxes);
			this.m_panel1.Location = new System.Drawing.Point(0, 8);
			this.m_panel1.Name = "m_panel1";
			this.m_panel1.Size = new System.Drawing.Size(698, 468);
			this.m_panel1.TabIndex = 0;
			// 
			// m_RenameFieldBtn
			// 
			this.m_RenameFieldBtn.Location = new System.Drawing.Point(289, 238);
			this.m_RenameFieldBtn.Name = "m_RenameFieldBtn";
			this.m_RenameFieldBtn.Size = new System.Drawing.Size(81, 23);
			this.m_RenameFieldBtn.TabIndex = 9;
			this.m_RenameFieldBtn.Text = "&Rename Field";
			this.m_RenameFieldBtn.UseVisualStyleBackColor = true;
			this.m_RenameFieldBtn.Click += new System.EventHandler(this.RenameFieldBtn_Click);
			// 
			// pictureBox2
			// 
			this.pictureBox2.Image = global::Sage.Zenvato.Payroll.Properties.Resources.BulletImage;
			this.pictureBox2.Location = new System.Drawing.Point(29, 48);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(3, 3);
			this.pictureBox2.TabIndex = 101;
			this.pictureBox2.TabStop = false;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = global::Sage.Zenvato.Payroll.Properties.Resources.BulletImage;
			this.pictureBox1.Location = new System.Drawing.Point(29, 33);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(3, 3);
			this.pictureBox1.TabIndex = 100;
			this.pictureBox1.TabStop = false;
			// 
			// m_openPayrollSettings
			// 
			this.m_openPayrollSettings.BackColor = System.Drawing.Color.Transparent;
			this.m_openPayrollSettings.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			hotSpotInfo1.Color = null;
			hotSpotInfo1.HelpId = null;
			hotSpotInfo1.HoverColor = null;
			hotSpotInfo1.ID = null;
			hotSpotInfo1.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
			hotSpotInfo1.Value = "Review the details of all benefits and calculations using the ";
			hotSpotInfo2.Color = null;
			hotSpotInfo2.HelpId = null;
			hotSpotInfo2.HoverColor = null;
			hotSpotInfo2.ID = null;
			hotSpotInfo2.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.HotSpot;
			hotSpotInfo2.Value = "Payroll Settings";
			hotSpotInfo3.Color = null;
			hotSpotInfo3.HelpId = null;
			hotSpotInfo3.HoverColor = null;
			hotSpotInfo3.ID = null;
			hotSpotInfo3.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text;
			hotSpotInfo3.Value = ".";
			this.m_openPayrollSettings.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo1,
        hotSpotInfo2,
        hotSpotInfo3};
			this.m_openPayrollSettings.Location = new System.Drawing.Point(15, 446);
			this.m_openPayrollSettings.Name = "m_openPayrollSettings";
			this.m_openPayrollSettings.Size = new System.Drawing.Size(380, 16);
			this.m_openPayrollSettings.StatusString = null;
			this.m_openPayrollSettings.TabIndex = 12;
			this.m_openPayrollSettings.HotSpotClicked += new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotEventHandler(this.m_openPayrollSettings_HotSpotClicked);
			// 
			// m_HeadingLine2
			// 
			this.m_HeadingLine2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_HeadingLine2.Location = new System.Drawing.Point(15, 66);
			this.m_HeadingLine2.Name = "m_HeadingLine2";
			this.m_HeadingLine2.Size = new System.Drawing.Size(680, 31);
			this.m_HeadingLine2.TabIndex = 4;
			this.m_HeadingLine2.Text = "A benefit that is \"not assigned\" will not display in the Payroll Settings Wizard." +
    " Changing a category updates the section where the benefit displays in the wiza" +
    "rd.";
			// 
			// m_HeadingLine1Bullet2
			// 
			this.m_HeadingLine1Bullet2.AutoSize = true;
			this.m_HeadingLine1Bullet2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_HeadingLine1Bullet2.Location = new System.Drawing.Point(36, 42);
			this.m_HeadingLine1Bullet2.Name = "m_HeadingLine1Bullet2";
			this.m_HeadingLine1Bullet2.Size = new System.Drawing.Size(120, 13);
			this.m_HeadingLine1Bullet2.TabIndex = 3;
			this.m_HeadingLine1Bullet2.Text = "Specify all payroll taxes";
			// 
			// m_HeadingLine1Bullet1
			// 
			this.m_HeadingLine1Bullet1.AutoSize = true;
			this.m_HeadingLine1Bullet1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_HeadingLine1Bullet1.Location = new System.Drawing.Point(36, 26);
			this.m_HeadingLine1Bullet1.Name = "m_HeadingLine1Bullet1";
			this.m_HeadingLine1Bullet1.Size = new System.Drawing.Size(290, 13);
			this.m_HeadingLine1Bullet1.TabIndex = 2;
			this.m_HeadingLine1Bullet1.Text = "Update the category for each benefit your company offers";
			// 
			// m_HeadingLine1
			// 
			this.m_HeadingLine1.AutoSize = true;
			this.m_HeadingLine1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_HeadingLine1.Location = new System.Drawing.Point(15, 6);
			this.m_HeadingLine1.Name = "m_HeadingLine1";
			this.m_HeadingLine1.Size = new System.Drawing.Size(97, 13);
			this.m_HeadingLine1.TabIndex = 1;
			this.m_HeadingLine1.Text = "Use this screen to:";
			// 
			// m_taxFieldsLbl
			// 
			this.m_taxFieldsLbl.AutoSize = true;
			this.m_taxFieldsLbl.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_taxFieldsLbl.Location = new System.Drawing.Point(387, 107);
			this.m_taxFieldsLbl.Name = "m_taxFieldsLbl";
			this.m_taxFieldsLbl.Size = new System.Drawing.Size(41, 13);
			this.m_taxFieldsLbl.TabIndex = 10;
			this.m_taxFieldsLbl.Text = "Taxes";
			// 
			// m_benefitFieldsLbl
			// 
			this.m_benefitFieldsLbl.AutoSize = true;
			this.m_benefitFieldsLbl.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_benefitFieldsLbl.Location = new System.Drawing.Point(28, 107);
			this.m_benefitFieldsLbl.Name = "m_benefitFieldsLbl";
			this.m_benefitFieldsLbl.Size = new System.Drawing.Size(53, 13);
			this.m_benefitFieldsLbl.TabIndex = 5;
			this.m_benefitFieldsLbl.Text = "Benefits";
			// 
			// m_toBenefitBtn
			// 
			this.m_toBenefitBtn.Location = new System.Drawing.Point(289, 194);
			this.m_toBenefitBtn.Name = "m_toBenefitBtn";
			this.m_toBenefitBtn.Size = new System.Drawing.Size(81, 23);
			this.m_toBenefitBtn.TabIndex = 8;
			this.m_toBenefitBtn.Text = "<    &Benefit";
			this.m_toBenefitBtn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_toBenefitBtn.UseVisualStyleBackColor = true;
			this.m_toBenefitBtn.Click += new System.EventHandler(this.m_toBenefitBtn_Click);
			// 
			// m_toTaxFieldBtn
			// 
			this.m_toTaxFieldBtn.Location = new System.Drawing.Point(289, 165);
			this.m_toTaxFieldBtn.Name = "m_toTaxFieldBtn";
			this.m_toTaxFieldBtn.Size = new System.Drawing.Size(81, 23);
			this.m_toTaxFieldBtn.TabIndex = 7;
			this.m_toTaxFieldBtn.Text = "&Tax       >";
			this.m_toTaxFieldBtn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_toTaxFieldBtn.UseVisualStyleBackColor = true;
			this.m_toTaxFieldBtn.Click += new System.EventHandler(this.m_toTaxFieldBtn_Click);
			// 
			// m_dataGridViewBenefits
			// 
			this.m_dataGridViewBenefits.AllowUserToAddRows = false;
			this.m_dataGridViewBenefits.AllowUserToDeleteRows = false;
			this.m_dataGridViewBenefits.AllowUserToResizeColumns = false;
			this.m_dataGridViewBenefits.AllowUserToResizeRows = false;
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(243)))), ((int)(((byte)(251)))));
			this.m_dataGridViewBenefits.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
			this.m_dataGridViewBenefits.AutofillColumns = false;
			this.m_dataGridViewBenefits.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.m_dataGridViewBenefits.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.m_dataGridViewBenefits.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.PRBenefitFieldNameColumn,
            this.BenefitsBenefitTypeColumn,
            this.BenefitsBenefitTypeSortColumn,
            this.BenefitsFieldIdxColumn,
            this.BenefitsContributorTypeValueColumn,
            this.BenefitsRelatedFieldIdxColumn});
			this.m_dataGridViewBenefits.Location = new System.Drawing.Point(28, 125);
			this.m_dataGridViewBenefits.MultiSelect = false;
			this.m_dataGridViewBenefits.Name = "m_dataGridViewBenefits";
			this.m_dataGridViewBenefits.PaintOurBackgroundGridLines = true;
			this.m_dataGridViewBenefits.RowHeadersVisible = false;
			this.m_dataGridViewBenefits.RowTemplate.Height = 19;
			this.m_dataGridViewBenefits.Selectable = true;
			this.m_dataGridViewBenefits.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.m_dataGridViewBenefits.Size = new System.Drawing.Size(244, 309);
			this.m_dataGridViewBenefits.TabIndex = 6;
			// 
			// PRBenefitFieldNameColumn
			// 
			this.PRBenefitFieldNameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.PRBenefitFieldNameColumn.DataPropertyName = "PRFieldName";
			this.PRBenefitFieldNameColumn.FillWeight = 88.32487F;
			this.PRBenefitFieldNameColumn.HeaderText = "Payroll Field";
			this.PRBenefitFieldNameColumn.MinimumWidth = 87;
			this.PRBenefitFieldNameColumn.Name = "PRBenefitFieldNameColumn";
			this.PRBenefitFieldNameColumn.ReadOnly = true;
			// 
			// BenefitsBenefitTypeColumn
			// 
			this.BenefitsBenefitTypeColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.BenefitsBenefitTypeColumn.DataPropertyName = "BenefitType";
			this.BenefitsBenefitTypeColumn.FillWeight = 111.6751F;
			this.BenefitsBenefitTypeColumn.HeaderText = "Category";
			this.BenefitsBenefitTypeColumn.MaxDropDownItems = 12;
			this.BenefitsBenefitTypeColumn.MinimumWidth = 136;
			this.BenefitsBenefitTypeColumn.Name = "BenefitsBenefitTypeColumn";
			this.BenefitsBenefitTypeColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			// 
			// BenefitsBenefitTypeSortColumn
			// 
			this.BenefitsBenefitTypeSortColumn.DataPropertyName = "sort_BenefitType";
			this.BenefitsBenefitTypeSortColumn.HeaderText = "BenefitsBenefitTypeSort";
			this.BenefitsBenefitTypeSortColumn.Name = "BenefitsBenefitTypeSortColumn";
			this.BenefitsBenefitTypeSortColumn.Visible = false;
			// 
			// BenefitsFieldIdxColumn
			// 
			this.BenefitsFieldIdxColumn.DataPropertyName = "PRFieldIdx";
			this.BenefitsFieldIdxColumn.HeaderText = "PRFIeldIdx";
			this.BenefitsFieldIdxColumn.Name = "BenefitsFieldIdxColumn";
			this.BenefitsFieldIdxColumn.Visible = false;
			// 
			// BenefitsContributorTypeValueColumn
			// 
			this.BenefitsContributorTypeValueColumn.DataPropertyName = "PRFieldContributor";
			this.BenefitsContributorTypeValueColumn.HeaderText = "ContributorTypeValue";
			this.BenefitsContributorTypeValueColumn.Name = "BenefitsContributorTypeValueColumn";
			this.BenefitsContributorTypeValueColumn.Visible = false;
			// 
			// BenefitsRelatedFieldIdxColumn
			// 
			this.BenefitsRelatedFieldIdxColumn.DataPropertyName = "RelatedIdx";
			this.BenefitsRelatedFieldIdxColumn.HeaderText = "RelatedFieldIdx";
			this.BenefitsRelatedFieldIdxColumn.Name = "BenefitsRelatedFieldIdxColumn";
			this.BenefitsRelatedFieldIdxColumn.Visible = false;
			// 
			// m_dataGridTaxes
			// 
			this.m_dataGridTaxes.AllowUserToAddRows = false;
			this.m_dataGridTaxes.AllowUserToDeleteRows = false;
			this.m_dataGridTaxes.AllowUserToResizeColumns = false;
			this.m_dataGridTaxes.AllowUserToResizeRows = false;
			dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(243)))), ((int)(((byte)(251)))));
			this.m_dataGridTaxes.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle2;
			this.m_dataGridTaxes.AutofillColumns = false;
			this.m_dataGridTaxes.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.m_dataGridTaxes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.m_dataGridTaxes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.PRFieldNameColumn,
            this.BenefitTypeColumn,
            this.FieldIdxColumn,
            this.ContributorTypeValueColumn,
            this.RelatedFieldIdxColumn,
            this.BenefitTypeSortColumn});
			this.m_dataGridTaxes.Location = new System.Drawing.Point(389, 125);
			this.m_dataGridTaxes.MultiSelect = false;
			this.m_dataGridTaxes.Name = "m_dataGridTaxes";
			this.m_dataGridTaxes.PaintOurBackgroundGridLines = true;
			this.m_dataGridTaxes.RowHeadersVisible = false;
			this.m_dataGridTaxes.RowTemplate.Height = 19;
			this.m_dataGridTaxes.Selectable = true;
			this.m_dataGridTaxes.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.m_dataGridTaxes.Size = new System.Drawing.Size(284, 309);
			this.m_dataGridTaxes.TabIndex = 11;
			// 
			// PRFieldNameColumn
			// 
			this.PRFieldNameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.PRFieldNameColumn.DataPropertyName = "PRFieldName";
			this.PRFieldNameColumn.FillWeight = 88.32487F;
			this.PRFieldNameColumn.HeaderText = "Payroll Field";
			this.PRFieldNameColumn.MinimumWidth = 87;
			this.PRFieldNameColumn.Name = "PRFieldNameColumn";
			this.PRFieldNameColumn.ReadOnly = true;
			// 
			// BenefitTypeColumn
			// 
			this.BenefitTypeColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.BenefitTypeColumn.DataPropertyName = "BenefitType";
			this.BenefitTypeColumn.FillWeight = 111.6751F;
			this.BenefitTypeColumn.HeaderText = "Category";
			this.BenefitTypeColumn.MaxDropDownItems = 12;
			this.BenefitTypeColumn.MinimumWidth = 176;
			this.BenefitTypeColumn.Name = "BenefitTypeColumn";
			this.BenefitTypeColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.BenefitTypeColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			// 
			// FieldIdxColumn
			// 
			this.FieldIdxColumn.DataPropertyName = "PRFieldIdx";
			this.FieldIdxColumn.HeaderText = "PRFieldIdx";
			this.FieldIdxColumn.Name = "FieldIdxColumn";
			this.FieldIdxColumn.Visible = false;
			// 
			// ContributorTypeValueColumn
			// 
			this.ContributorTypeValueColumn.DataPropertyName = "PRFieldContributor";
			this.ContributorTypeValueColumn.HeaderText = "PRContributorValue";
			this.ContributorTypeValueColumn.Name = "ContributorTypeValueColumn";
			this.ContributorTypeValueColumn.Visible = false;
			// 
			// RelatedFieldIdxColumn
			// 
			this.RelatedFieldIdxColumn.DataPropertyName = "RelatedFieldIdx";
			this.RelatedFieldIdxColumn.HeaderText = "RelatedFieldIdx";
			this.RelatedFieldIdxColumn.Name = "RelatedFieldIdxColumn";
			this.RelatedFieldIdxColumn.Visible = false;
			// 
			// BenefitTypeSortColumn
			// 
			this.BenefitTypeSortColumn.DataPropertyName = "sort_BenefitType";
			this.BenefitTypeSortColumn.HeaderText = "BenefitTypeSort";
			this.BenefitTypeSortColumn.Name = "BenefitTypeSortColumn";
			this.BenefitTypeSortColumn.Visible = false;
			// 
			// reclassifyPayrollUI
			// 
			this.reclassifyPayrollUI.DataSetName = "ReclassifyPayrollUI";
			this.reclassifyPayrollUI.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
			// 
			// ReclassifyPayrollDialogControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.m_panel1);
			this.Name = "ReclassifyPayrollDialogControl";
			this.Size = new System.Drawing.Size(701, 479);
			this.m_panel1.ResumeLayout(false);
			this.m_panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewBenefits)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_dataGridTaxes)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.reclassifyPayrollUI)).EndInit();
			this.ResumeLayout(false);

    }
    #endregion
    #endregion 
    #endregion
  }
}
