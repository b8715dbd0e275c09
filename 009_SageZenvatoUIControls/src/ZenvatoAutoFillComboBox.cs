/*
 * A combo box that fills its drop-down list either from a query source chosen by AutoFillSource or
 * from a DataTable supplied by the caller, and can save newly typed tax-location entries. The
 * query runs lazily through LoadData, on the first key, item check or list opening.
 * OnDataSourceChanged sets ListLoaded and OnLeave clears it, so a query source is re-read after
 * each focus visit. The list pulls cell values through ValueNeeded from the wrapped DataTable,
 * matched by the columns' DataPropertyName. Up and Down step through the rows and copy the
 * selected value into the text.
 */
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.UI;
using Sage.DALRONO.RALNONO.Framework.UI.Controls.DropContentControls;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

#nullable disable
namespace Sage.Zenvato.UI.Controls
{
  [DesignTimeVisible(true)]
  public class ZenvatoAutoFillComboBox : VirtualSDE
  {
    /// <summary>
    /// True while DataSource wraps a DataTable; while it is true, LoadData skips the query.
    /// </summary>
    private bool m_ListLoaded;
    private bool m_bHideButtonOnLeave;
    private bool m_bWidenControlOnShowDropDownButton;
    /// <summary>
    /// UnKnown means there is no query source, so LoadData and OnAutoFillSourceChanged do nothing.
    /// </summary>
    protected AutoFillQueryManager.AutoFillSourceType m_afSource;
    /// <summary>
    /// Set on entry when the box already has text; while it is set, AutoComplete and AutoDropDown
    /// report false.
    /// </summary>
    private bool m_SupressAutoSettigns;
    /// <summary>
    /// Cache for ItemExists: the last entry checked and its result, so repeated checks of the same
    /// text skip loading and searching.
    /// </summary>
    private bool m_lastExistResult;
    private string m_lastExistChecked;
    /// <summary>
    /// Last key pressed; m_list_CurrentRowChanged copies the row into the text only when this is Up
    /// or Down.
    /// </summary>
    private Keys m_lastKeyCode;
    /// <summary>
    /// Backing store for the SelectionChanged event.
    /// </summary>
    private SafeDelegate m_SelectedIndexChanged;

    public ZenvatoAutoFillComboBox()
    {
      this.m_afSource = AutoFillQueryManager.AutoFillSourceType.UnKnown;
      this.m_lastExistChecked = string.Empty;
      this.PrioritizeCaseMatching = true;
      this.m_list.ToolStripVisible = false;
      // These three handlers are detached again in Dispose.
      this.m_dropButton.VisibleChanged += new EventHandler(this.DropButtonVisibleChanged);
      this.m_list.ValueNeeded += new ValueNeededEventHander(this.m_list_ValueNeeded);
      this.m_list.CurrentRowChanged += new EventHandler(this.m_list_CurrentRowChanged);
      this.EditEnabled = false;
      this.SortEnabled = false;
      this.Cursor = this.DefaultCursor;
      // The initial list width leaves room for a vertical scroll bar.
      this.m_list.Width = this.Width + SystemInformation.VerticalScrollBarWidth;
      this.NoInvalidChar = true;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        this.m_dropButton.VisibleChanged -= new EventHandler(this.DropButtonVisibleChanged);
        this.m_list.ValueNeeded -= new ValueNeededEventHander(this.m_list_ValueNeeded);
        this.m_list.CurrentRowChanged -= new EventHandler(this.m_list_CurrentRowChanged);
      }
      base.Dispose(disposing);
    }

    [Browsable(true)]
    [RefreshProperties(RefreshProperties.All)]
    [DefaultValue(false)]
    [Category("Behavior")]
    [Description("Is dropdown button hidden after control looses focus. If set to false, then WidenControlOnShowDropDownButton is ignored.")]
    public bool HideDropDownButtonOnLeave
    {
      get => this.m_bHideButtonOnLeave;
      set
      {
        // Turning this on hides the button now, and OnEnter shows it again. Turning it off forces
        // widening off, because widening only reacts to the button's visibility changing.
        this.m_bHideButtonOnLeave = value;
        if (this.m_bHideButtonOnLeave)
          this.ButtonVisible = false;
        else
          this.WidenControlOnShowDropDownButton = false;
      }
    }

    [Browsable(true)]
    [DefaultValue(false)]
    [Category("Behavior")]
    [Description("Widen control to show dropdown button. If HideDropDownButtonOnLeave is set to false, then this property is ignored.")]
    public bool WidenControlOnShowDropDownButton
    {
      get => this.m_bWidenControlOnShowDropDownButton;
      set
      {
        // When HideDropDownButtonOnLeave is false, any value is stored as false, so that property
        // has to be set first.
        if (value == this.m_bWidenControlOnShowDropDownButton)
          return;
        if (!this.HideDropDownButtonOnLeave)
          this.m_bWidenControlOnShowDropDownButton = false;
        else
          this.m_bWidenControlOnShowDropDownButton = value;
      }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual DataTable AutoFillDataSource
    {
      get => this.dataTable;
      set
      {
        // Clearing the query source first stops LoadData from replacing this table with a query
        // result.
        this.AutoFillSource = AutoFillQueryManager.AutoFillSourceType.UnKnown;
        if (value != null)
          this.DataSource = new BasicListDataTableWrapper(value);
        else
          this.DataSource = null;
      }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string DisplayMember
    {
      get
      {
        // Returns the first column's bound name, or empty when there are no columns.
        string displayMember = string.Empty;
        if (this.Columns.Count > 0)
          return this.Columns[0].DataPropertyName;
        return displayMember;
      }
      set
      {
        // Clearing the source first, then binding one column to the given name, keeps
        // OnAutoFillSourceChanged from overwriting the column.
        this.AutoFillSource = AutoFillQueryManager.AutoFillSourceType.UnKnown;
        this.Columns.Clear();
        this.AddColumn("Col1", value, false, 100);
      }
    }

    protected override bool ItemExists(string entry)
    {
      // Loads the data before the base check, so the check sees the source's rows; the result is
      // cached per entry.
      if (this.m_lastExistChecked != entry)
      {
        this.LoadData();
        this.m_lastExistChecked = entry;
        this.m_lastExistResult = base.ItemExists(entry);
      }
      return this.m_lastExistResult;
    }

    public override bool EditingControlWantsInputKey(
      Keys keyData,
      bool dataGridViewWantsInputKey)
    {
      // Inside a grid cell, claims Up and Down so they reach OnKeyDown and move the list row
      // instead of the grid row.
      return base.EditingControlWantsInputKey(keyData, dataGridViewWantsInputKey) || keyData == Keys.Up || keyData == Keys.Down;
    }

    protected override void OnEnter(EventArgs e)
    {
      base.OnEnter(e);
      if (this.m_bHideButtonOnLeave)
        this.ButtonVisible = true;
      // For example, entering a box that already shows "Main" sets the flag, so the existing text
      // is neither auto-completed nor dropped down.
      this.m_SupressAutoSettigns = this.Text.Length > 0;
    }

    protected override bool AutoComplete
    {
      get => !this.m_SupressAutoSettigns && base.AutoComplete;
    }

    protected override void OnTextChanged(EventArgs e)
    {
      base.OnTextChanged(e);
      // Once set, the flag clears only when the text becomes empty; after that, typing
      // auto-completes again.
      if (!this.m_SupressAutoSettigns)
        return;
      this.m_SupressAutoSettigns = this.Text.Length != 0;
    }

    protected override bool AutoDropDown
    {
      get => !this.m_SupressAutoSettigns && base.AutoDropDown;
    }

    protected override void OnLeave(EventArgs e)
    {
      this.m_lastKeyCode = Keys.None;
      // If auto-complete filled text that equals the current row ignoring case, the row's own
      // casing is committed; for example, "main st" is kept as "Main St".
      if (this.AutoCompleteOccurred && string.Compare(this.m_list.CurrentRowValue, this.Text, true) == 0)
        this.dirtyText = this.m_list.CurrentRowValue;
      base.OnLeave(e);
      // Makes the next LoadData run the query again.
      this.ListLoaded = false;
      if (!this.m_bHideButtonOnLeave)
        return;
      this.ButtonVisible = false;
    }

    protected override void OnSizeChanged(EventArgs e)
    {
      base.OnSizeChanged(e);
      // The list grows to match the control but is never narrowed here.
      if (this.Width <= this.m_list.Width)
        return;
      this.m_list.Width = this.Width;
    }

    [Category("Data")]
    [Description("The datasource ID for autofill")]
    public AutoFillQueryManager.AutoFillSourceType AutoFillSource
    {
      get => this.m_afSource;
      set
      {
        // Ignored in design mode and when unchanged, so OnAutoFillSourceChanged runs only on a
        // real change at run time.
        if (BaseUserControl.IsDesignMode || this.m_afSource == value)
          return;
        this.m_afSource = value;
        this.OnAutoFillSourceChanged(EventArgs.Empty);
      }
    }

    protected virtual void OnAutoFillSourceChanged(EventArgs e)
    {
      if (this.AutoFillSource == AutoFillQueryManager.AutoFillSourceType.UnKnown)
        return;
      // Replaces all columns with one column bound to the query's display member; DataSource
      // itself is left as it is.
      this.Columns.Clear();
      this.AddColumn("Col1", new AutoFillQueryManager(this.AutoFillSource).DisplayMember, false, 100);
    }

    protected DataTable dataTable
    {
      get
      {
        DataTable dataTable = null;
        // Null when DataSource is null or is not a table wrapper.
        BasicListDataTableWrapper dataSource = this.DataSource as BasicListDataTableWrapper;
        if (dataSource != null)
          dataTable = dataSource.DataTable;
        return dataTable;
      }
    }

    [Browsable(false)]
    protected bool ListLoaded
    {
      get => this.m_ListLoaded;
      set => this.m_ListLoaded = value;
    }

    protected override bool ProcessDialogKey(Keys keyData)
    {
      bool handled = false;
      // Masking with KeyCode makes F4 toggle the list whatever modifiers are held.
      if ((keyData & Keys.KeyCode) == Keys.F4)
      {
        if (this.m_list.Created && this.m_list.Visible)
        {
          this.CloseList(SageDropControlHostClosedReason.Canceled);
          handled = true;
        }
        else
        {
          this.OpenList(false);
          handled = true;
        }
      }
      if (!handled)
        handled = base.ProcessDialogKey(keyData);
      return handled;
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
      // Recorded first, so the CurrentRowChanged event raised by setting CurrentRowIndex below
      // sees Up or Down.
      this.m_lastKeyCode = e.KeyCode;
      if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
      {
        this.LoadData();
        object rowRecord = null;
        if (this.Text.Length > 0)
          rowRecord = this.m_list.Search(this.Text, false);
        // With empty text or no match, the first row is selected if there is one, and the text is
        // selected.
        if (this.Text.Length == 0 || rowRecord == null)
        {
          if (this.dataTable != null && this.dataTable.Rows != null && this.dataTable.Rows.Count > 0)
            this.m_list.CurrentRowIndex = 0;
          this.SelectAll();
        }
        else if (this.m_list.CurrentRowIndex > -1)
        {
          // Steps one row from the current one and keeps the result in range; for example, Up on
          // row 0 gives -1 and nothing changes.
          int rowIndex = this.m_list.CurrentRowIndex;
          if (e.KeyCode == Keys.Up)
            --rowIndex;
          else if (e.KeyCode == Keys.Down)
            ++rowIndex;
          if (rowIndex != this.m_list.CurrentRowIndex && rowIndex >= 0 && rowIndex < this.dataTable.Rows.Count)
          {
            this.m_list.CurrentRowIndex = rowIndex;
            this.SelectAll();
          }
        }
        // Consumes the key so no character reaches the text.
        e.Handled = true;
        e.SuppressKeyPress = true;
      }
      else if (this.m_list.Visible && (e.KeyData == Keys.Tab || e.KeyData == (Keys.Shift | Keys.Tab)))
      {
        // Tab or Shift+Tab with the list open accepts the current row into the text before the
        // list closes.
        if (!string.IsNullOrEmpty(this.m_list.CurrentRowValue))
          this.dirtyText = this.m_list.CurrentRowValue;
        this.CloseList(SageDropControlHostClosedReason.Accepted);
        e.Handled = true;
      }
      base.OnKeyDown(e);
    }

    protected override void OnKeyUp(KeyEventArgs e)
    {
      // Reloads only when the text differs from the last typed string.
      if (this.LastTypedString != this.Text)
        this.LoadData();
      base.OnKeyUp(e);
    }

    protected void LoadData()
    {
      if (this.ListLoaded || this.AutoFillSource == AutoFillQueryManager.AutoFillSourceType.UnKnown)
        return;
      // Setting DataSource raises OnDataSourceChanged, which sets ListLoaded and stops further
      // queries.
      this.DataSource = new BasicListDataTableWrapper(new AutoFillQueryManager(this.AutoFillSource).AutoFill());
    }

    protected override void OpenList()
    {
      // When suppressed, the base AutoComplete value is read directly, because this class's
      // override would report false.
      if (this.m_SupressAutoSettigns && base.AutoComplete)
      {
        this.LoadData();
        this.ResizeListToData();
        base.OpenList(base.AutoComplete);
      }
      else
        base.OpenList();
    }

    protected override void OpenList(bool performMatch)
    {
      // The data must be loaded before resizing, because the size is measured from the table's
      // rows.
      this.LoadData();
      this.ResizeListToData();
      base.OpenList(performMatch);
    }

    protected void ResizeListToData()
    {
      DataTable dataTable = this.dataTable;
      if (dataTable == null)
        return;
      // The width starts at the control's width and grows to the widest display value, measured in
      // the list's font.
      int width = this.Width;
      // Only the first column's values are measured.
      int ordinal = dataTable.Columns[this.Columns[0].DataPropertyName].Ordinal;
      using (Graphics graphics = this.m_list.CreateGraphics())
      {
        foreach (DataRow row in dataTable.Rows)
        {
          object cellValue = row[ordinal];
          if (cellValue != null)
            width = Math.Max(Convert.ToInt32(graphics.MeasureString(cellValue.ToString(), this.m_list.Font).Width), width);
        }
      }
      // Inside a grid, one more scroll bar width is added.
      if (this.EditingControlDataGridView != null)
        width += SystemInformation.VerticalScrollBarWidth;
      int listWidth = width + SystemInformation.VerticalScrollBarWidth;
      // Height is clamped to between 1 and 7 rows; for example, 0 rows gives 1 and 20 rows gives
      // 7.
      this.m_list.ResizeToRows(Math.Min(7, Math.Max(1, dataTable.Rows.Count)));
      this.m_list.Width = listWidth;
    }

    protected override void OnDataSourceChanged(EventArgs e)
    {
      base.OnDataSourceChanged(e);
      // Also true for a table set through AutoFillDataSource, so LoadData does not replace that
      // table.
      this.ListLoaded = this.dataTable != null;
      this.m_list.Reset();
    }

    public override object GetEditingControlFormattedValue(
      DataGridViewDataErrorContexts context)
    {
      // Same casing commit as in OnLeave, so the value the grid reads matches the row.
      if (this.AutoCompleteOccurred && string.Compare(this.m_list.CurrentRowValue, this.Text, true) == 0)
        this.dirtyText = this.m_list.CurrentRowValue;
      return base.GetEditingControlFormattedValue(context);
    }

    private void m_list_CurrentRowChanged(object sender, EventArgs e)
    {
      // Only Up/Down navigation onto a non-empty row updates the text and raises SelectionChanged;
      // any other row change is ignored.
      if (this.m_lastKeyCode != Keys.Up && this.m_lastKeyCode != Keys.Down || string.IsNullOrEmpty(this.m_list.CurrentRowValue))
        return;
      this.dirtyText = this.m_list.CurrentRowValue;
      this.SelectAll();
      this.OnSelectionChanged(EventArgs.Empty);
    }

    protected override void OnSelectionChangeCommitted(EventArgs e)
    {
      base.OnSelectionChangeCommitted(e);
      this.OnSelectionChanged(e);
    }

    protected virtual void OnSelectionChanged(EventArgs e)
    {
      // Copied to a local before the null check and the invoke.
      SafeDelegate selectedIndexChanged = this.m_SelectedIndexChanged;
      if (selectedIndexChanged == null)
        return;
      selectedIndexChanged.Invoke(new object[] { this, e });
    }

    [Category("Property Changed")]
    [Description("Event raised when the changed the selected item in the list")]
    public event EventHandler SelectionChanged
    {
      add => this.m_SelectedIndexChanged = SafeDelegate.CombineUnique(this.m_SelectedIndexChanged, value);
      remove => this.m_SelectedIndexChanged = SafeDelegate.Remove(this.m_SelectedIndexChanged, value);
    }

    private void m_list_ValueNeeded(object sender, VirtualGridControllerValueEventArgs e)
    {
      DataTable dataTable = this.dataTable;
      if (dataTable == null)
        return;
      // Maps the list column to a table column by its bound name. The row index is used directly
      // as a table row, so list rows must keep the table's order, and the constructor turns
      // sorting off.
      int ordinal = dataTable.Columns[this.Columns[e.ColumnIndex].DataPropertyName].Ordinal;
      e.Value = dataTable.Rows[e.RowIndex][ordinal];
    }

    private void DropButtonVisibleChanged(object sender, EventArgs e)
    {
      // For example, a 100-wide control with a 20-wide button becomes 120 when the button shows
      // and 100 when it hides.
      if (!this.WidenControlOnShowDropDownButton)
        return;
      if (this.m_dropButton.Visible)
        this.Width += this.m_dropButton.Width;
      else
        this.Width -= this.m_dropButton.Width;
    }

    public void Save()
    {
      // Only the four TaxLocation sources are saved; any other source does nothing.
      switch (this.AutoFillSource)
      {
        case AutoFillQueryManager.AutoFillSourceType.TaxLocation1:
          this.UpdateAutoFillLocationTable(AutoFillLocationType.TaxLocation1);
          break;
        case AutoFillQueryManager.AutoFillSourceType.TaxLocation2:
          this.UpdateAutoFillLocationTable(AutoFillLocationType.TaxLocation2);
          break;
        case AutoFillQueryManager.AutoFillSourceType.TaxLocation3:
          this.UpdateAutoFillLocationTable(AutoFillLocationType.TaxLocation3);
          break;
        case AutoFillQueryManager.AutoFillSourceType.TaxLocation4:
          this.UpdateAutoFillLocationTable(AutoFillLocationType.TaxLocation4);
          break;
      }
    }

    public void ForceLoadData()
    {
      // The flag must be cleared first, or LoadData returns early.
      this.ListLoaded = false;
      this.LoadData();
    }

    private void UpdateAutoFillLocationTable(AutoFillLocationType recordType)
    {
      string text = this.Text.Trim();
      if (text.Length <= 0)
        return;
      // Nothing is saved when the list already holds an exact, case-sensitive match or the stored
      // record already exists.
      object match = this.m_list.Search(text, false);
      if (match != null && string.Compare(match.ToString(), text, false) == 0 || AutoFillLocation.DoesAutoFillLocationExist(Convert.ToUInt32(recordType), text))
        return;
      AutoFillLocation entity = new AutoFillLocation();
      // The record type is stored as the numeric value of the location type.
      entity.RecType = Convert.ToUInt32(recordType);
      entity.LocationText = text;
      try
      {
        entity.Save();
        // Reloads so the new entry appears in the list; on a duplicate, the exception is swallowed
        // and no reload happens.
        this.ForceLoadData();
      }
      catch (DuplicateValueException)
      {
      }
    }
  }
}
