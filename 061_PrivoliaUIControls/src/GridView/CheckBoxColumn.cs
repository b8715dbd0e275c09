using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Reflection;
using System.Collections;

namespace Privolia.UI.Controls.GridView
{
	/// <summary>
	/// CheckBoxColumn - contains a cell with a checkbox object and text (for resizing purposes)
	/// </summary>
	public class CheckBoxColumn : DataGridViewCheckBoxColumn, IStatusString, ISimplyGridColumn,
        IImageHeaderColumn, IBooleanHeaderColumn
	{
        #region Variables
        public GridEventHandler CellClicked;
        public GridValidEventHandler CellValidating;
        public GridValidEventHandler CellEditable;
        public GridEventHandler CellValueChanged;
        private int m_columnID;
        private bool m_required = false;
        private string m_statusString = string.Empty;

        private bool m_greyoutReadOnly = false;
        private bool m_originalReadOnly = false;

        CheckBoxColumnInfo.CBHeaderType m_headerType = CheckBoxColumnInfo.CBHeaderType.Text;
        private ColumnHeaderImageInfo m_columnHeaderImageInfo = null;
        private BooleanColumnHeaderInfo m_booleanColumnHeaderInfo = null;
        #endregion
        public CheckBoxColumn()
        {
            // Set the column to have the passed in or calculated width, but don't
            // have it auto size.  This also allows the column width to be neither
            // too small or too big.
            AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;

            // Note: This property setting may not appear to have any effect when the 
            // DataGridViewCheckBoxColumn.ThreeState property is set to false. The ThreeState 
            // and FlatStyle properties work together to determine the visual style 
            // of the cells in a DataGridViewCheckBoxColumn. For more information, 
            // see the remarks in the FlatStyle.
            FlatStyle = FlatStyle.Standard;

            // Get rid of the third state (indeterminate)
            ThreeState = false;

            // Set the cell template to have a check box.
            CellTemplate = new CheckBoxCell();
        }

        #region IStatusString Implementation
        public string StatusString
        {
            get { return m_statusString; }
            set { m_statusString = value; }
        }
        #endregion

        #region Implementation of ISimplyGridColumn
        #region Method Summary
	    public DataGridViewColumn DataGridViewColumn
        {
            get { return this; }
        }
        /// <summary>
        /// Unique ColumnId of the DataGridViewColumn
        /// </summary>
        public int ColumnID
        {
            get { return m_columnID; }
            set { m_columnID = value; }
        }

        public bool GreyoutReadOnly
        {
            get { return m_greyoutReadOnly; }
            set { m_greyoutReadOnly = value; }
        }
        
        public bool OriginalReadOnly
        {
            get { return m_originalReadOnly; }
            set { m_originalReadOnly = value; }
        }

        public string WarningProperty
        {
            get;
            set;
        }

        public ColumnDrillInfo ColumnDrillInfo
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// When true, cell can be tabbed into even if the row is read only
        /// </summary>
        public bool Required
        {
            get { return m_required; }
            set { m_required = value; }
        }

        public CheckBoxColumnInfo.CBHeaderType  HeaderType
        {
            get { return m_headerType; }
            set { m_headerType = value; }
        }

        public HorizontalAlignment DataAlignment
        {
            set
            {
                // Styles the template, so the alignment reaches cells created after this point;
                // cells that already exist keep their own style.
                CellTemplate.Style.Alignment = Sage50UIControlSupport.ConvertAlignment(value, false);
            }
        }
        public HorizontalAlignment HeaderAlignment
        {
            set
            {
                HeaderCell.Style.Alignment = Sage50UIControlSupport.ConvertAlignment(value, false);
            }
        }

        public ColumnHeaderImageInfo ColumnHeaderImageInfo
        {
            get
            {
                if (m_columnHeaderImageInfo == null)
                    m_columnHeaderImageInfo = new ColumnHeaderImageInfo();

                return m_columnHeaderImageInfo;
            }
            set { m_columnHeaderImageInfo = value; }
        }

        public BooleanColumnHeaderInfo BooleanColumnHeaderInfo
        {
            get
            {
                if (m_booleanColumnHeaderInfo == null)
                    m_booleanColumnHeaderInfo = new BooleanColumnHeaderInfo(this);

                return m_booleanColumnHeaderInfo;
            }
            set { m_booleanColumnHeaderInfo = value; }
        }

        public List<string> ImageFiles
        {
            get;
            set;
        }

        public string StatusProperty
        {
            get;
            set;
        }
        #endregion

        #region Method: InitializeCheckBoxHeaderEvents
        public virtual void InitializeCheckBoxHeaderEvents(SimplyGridView grid)
        {
            // Column Header Click Event
            if (HeaderType == CheckBoxColumnInfo.CBHeaderType.CheckBox)
            {
                // Checkbox handler
                (HeaderCell as CheckBoxColumnHeaderCell).OnCheckedBoxClicked += new CheckBoxClickedHandler(CheckBoxColumnHeaderChanged);
                
                // We added these two, so they get added to the end of the 
                // list and are processed after the OnAttachFromCollection
                // is processed.
                grid.RowsRemoved += new DataGridViewRowsRemovedEventHandler(
                    (HeaderCell as CheckBoxColumnHeaderCell).OnDataGridLinesClear);
                // Double clicks go through the same handler, so fast toggles still raise
                // CellValueChanged.
                grid.CellContentClick +=new DataGridViewCellEventHandler(CheckBoxCellContentClick);
                grid.CellContentDoubleClick +=new DataGridViewCellEventHandler(CheckBoxCellContentClick);
            }
        }

        /// <summary>
        /// m_originalReadOnly, the status string and the property names are not copied, so the
        /// clone starts with their defaults.
        /// </summary>
        public override object Clone()
        {
            var cnb = base.Clone() as CheckBoxColumn;
            cnb.m_greyoutReadOnly = m_greyoutReadOnly;
            cnb.m_required = m_required;
            cnb.m_columnID = m_columnID;
            cnb.m_columnHeaderImageInfo = m_columnHeaderImageInfo == null ? null : m_columnHeaderImageInfo.Clone() as ColumnHeaderImageInfo;
            cnb.m_booleanColumnHeaderInfo = m_booleanColumnHeaderInfo == null ? null : m_booleanColumnHeaderInfo.Clone() as BooleanColumnHeaderInfo;
            return cnb;
        }

        /// <summary>
        /// Determine whether we can tab to a read only cell (should not implemen for default OP columns - only generic ones)
        /// </summary>
        /// <param name="rowIndex"></param>
        public bool CanTabWhenReadOnly(int rowIndex)
        {
            // If they pass in a good index
            if (rowIndex >= 0 &&
                rowIndex < DataGridView.Rows.Count)
            {
                return CanTabWhenReadOnly(DataGridView.Rows[rowIndex].DataBoundItem);
            }
            else return false;
        }

        public virtual bool CanTabWhenReadOnly(object rowData)
        {
            return false;
        }

        /// <summary>
        /// Any failure, such as a bad index, reads as editable rather than throwing, which hides
        /// errors during painting.
        /// </summary>
        public virtual bool IsReadOnly(int rowIndex)
        {
            try
            {
                return IsReadOnly(DataGridView.Rows[rowIndex].DataBoundItem);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The checks run from broad to narrow: grid, column, row object, then the CellEditable
        /// callback. Only the callback can make an otherwise editable row read-only.
        /// </summary>
        public virtual bool IsReadOnly(object rowData)
        {
            if (DataGridView.ReadOnly)
                return true;
            else if (ReadOnly)
                return true;
            else if(rowData is IDataGridRow && ((IDataGridRow)rowData).ReadOnly)
                return true;
            else if (CellEditable !=null)
            {
                var cellEditableEvent = new GridValidEventArgs(rowData);
                // Fire the event, if any callee methods return false
                // Then we return read-only
                // if all of them return true then we don't return read only
                // We use true/false in here, because we added it as bool for
                // [DataGridViewColumn] IsReadOnly,
                // But, the callee methods use valid/not valid 
                // when returning
                CellEditable(this, cellEditableEvent);
                // With several handlers attached, only the Valid left by the last one to change it
                // counts.
                return !cellEditableEvent.Valid;
            }
            else
                return false;
        }

        public virtual bool GetValue(int rowIndex)
        {
            // Reads the cell value rather than the bound item; a null or non-bool cell value makes
            // the cast throw.
            return (bool)(DataGridView.Rows[rowIndex].Cells[Index].Value);
        }

        public virtual void DoCellEventsAndSetValue(int rowIndex, object value)
        {
            object currentRow = DataGridView.Rows[rowIndex].DataBoundItem;
            var cell = DataGridView.Rows[rowIndex].Cells[Index];
            if (CellValidating != null)
            {
                var e = new GridValidEventArgs(currentRow, value);
                CellValidating(this, e);
                if (!e.Valid)
                {
                    // A rejected value still refreshes the edit, so a checkbox the user already
                    // toggled goes back to its stored value.
                    DataGridView.RefreshEdit();
                    return;
                }
            }
            if (CellClicked != null)
            {
                var e = new GridEventArgs(currentRow, value);
                CellClicked(this, e);
            }

            // Writing through the cell lets the grid push the value to the bound item and raise
            // its own value-changed events.
            cell.Value = value;

            DataGridView.RefreshEdit();
        }
        #endregion
        #endregion


        #region Event Handlers
        protected virtual void CheckBoxColumnHeaderChanged(CheckBoxHeaderCellEventArgs e)
        {
            // e.Checked is always passed, so the header info never has to work out the new value
            // itself.
            BooleanColumnHeaderInfo.ClickColumnHeader(e.Checked);

            if (CellValueChanged !=null)
                CellValueChanged(this, new GridEventArgs());
        }
        protected virtual void CheckBoxCellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (CellValueChanged != null)
            {
                // Ignore the header
                if (e.RowIndex != -1 && e.ColumnIndex == Index)
                CellValueChanged(sender,
                    new GridEventArgs(DataGridView.Rows[e.RowIndex].DataBoundItem,
                    DataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value));
            }
        }
		#endregion
	}

    #region CheckBoxCell Class
    /// <summary>
    /// CheckBoxCell - Cell object which can display and switch true/false - cell size sizeof(bool))
    /// <remarks>This cell is used inside the CheckBoxColumn</remarks>
    /// </summary>
	public class CheckBoxCell : DataGridViewCheckBoxCell
	{
        private bool m_updateOnClick = false;
        public CheckBoxCell()
        {
        }

        public CheckBoxCell(bool threestate, bool updateOnClick) : base(threestate)
        {
            m_updateOnClick = updateOnClick;
        }
        public CheckBoxCell(bool threeState)
            : base(threeState)
        {
        }
        internal void SwitchValue(int rowIndex)
        {
            var column = (CheckBoxColumn)OwningColumn;

            // A null cell value makes the cast throw; the column is expected to be bound to a
            // non-null bool.
            column.DoCellEventsAndSetValue(rowIndex, !(bool)(OwningRow.Cells[column.Index].Value));

            if (DataGridView != null)
                DataGridView.InvalidateRow(rowIndex);
        }
        /// <summary>
        /// Click into the cell....either go into edit mode, or update the value of the cell 
        /// on the first click (depending if we're in edit mode)
        /// </summary>
        protected override void OnContentClick(DataGridViewCellEventArgs e)
        {
            // Read-only state is worked out again on every click because it depends on the row
            // data and warning status, which can change between clicks.
            ReadOnly = IsReadOnly(e.RowIndex);
            if (ReadOnly)
                return;

            // The base handler puts the cell into edit mode. Only cells built with updateOnClick
            // also commit the toggled value right away.
            base.OnContentClick(e);
            if (m_updateOnClick)
                SwitchValue(e.RowIndex);
        }

        protected override void OnContentDoubleClick(DataGridViewCellEventArgs e)
        {
            ReadOnly = IsReadOnly(e.RowIndex);
            if (ReadOnly)
                return;

            base.OnContentDoubleClick(e);
            if (m_updateOnClick)
                SwitchValue(e.RowIndex);
        }

        public override object Clone()
        {
            var cnb = base.Clone() as CheckBoxCell;
            cnb.m_updateOnClick = m_updateOnClick;
            return cnb;
        }

		protected override void Paint(
			System.Drawing.Graphics graphics, 
			System.Drawing.Rectangle clipBounds, 
			System.Drawing.Rectangle cellBounds, 
			int rowIndex, 
			DataGridViewElementStates elementState, 
			object value, 
			object formattedValue, 
			string errorText, 
			DataGridViewCellStyle cellStyle, 
			DataGridViewAdvancedBorderStyle advancedBorderStyle, 
			DataGridViewPaintParts paintParts)
		{
			// Editable cells paint as normal. Read-only and warning rows are drawn by hand as
			// disabled or as an icon, since the base cell does not show read-only that way.
			if (!IsReadOnly(rowIndex)) 
			{
				base.Paint(
					graphics, 
					clipBounds, 
					cellBounds, 
					rowIndex, 
					elementState, 
					value, 
					formattedValue, 
					errorText, 
					cellStyle, 
					advancedBorderStyle,
					paintParts );
			}
			else
			{
				//The base class won't know to draw a read-only cell without the style
				//of read-only lying down elsewhere in the grid

				// Draw the cell background
				if ((paintParts & DataGridViewPaintParts.Background) == DataGridViewPaintParts.Background) 
				{
					// The brush is made per paint and disposed right away to avoid leaking GDI
					// handles.
					System.Drawing.Brush cellBackground = new SolidBrush(Selected? cellStyle.SelectionBackColor : cellStyle.BackColor);
					graphics.FillRectangle(cellBackground, cellBounds);
					cellBackground.Dispose();
				}

				// Draw the cell border
				if ((paintParts & DataGridViewPaintParts.Border) == DataGridViewPaintParts.Border) 
				{
					PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);
				}

				// Determine the state of the read-only box
				CheckState currentState = CheckState.Unchecked;
				if (formattedValue != null) 
				{
					if (formattedValue is System.Windows.Forms.CheckState) 
					{
						currentState = (CheckState)formattedValue;
					}
					else if (formattedValue is bool) 
					{
						if ((bool)formattedValue == true) 
						{
							currentState = CheckState.Checked;
						}
					}
				}

				// Set the corresponding properties for painting.
				System.Windows.Forms.VisualStyles.CheckBoxState checkboxState = 
					(currentState == CheckState.Checked) ? 
					System.Windows.Forms.VisualStyles.CheckBoxState.CheckedDisabled : 
					System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedDisabled;

				// Figure out where the Read-only box lives.
				Size checkBoxSize = 
					System.Windows.Forms.CheckBoxRenderer.GetGlyphSize(graphics, checkboxState);
				Point checkBoxPoint = new Point(cellBounds.X, cellBounds.Y);
				// Centred with a one-pixel shift to the left, for example a 13 pixel glyph in a 30
				// pixel wide cell starting at x=0 lands at x=7.
				checkBoxPoint.X += (cellBounds.Width - checkBoxSize.Width) / 2 - 1;
				checkBoxPoint.Y += (cellBounds.Height - checkBoxSize.Height) / 2;


                // Warning rows show an icon where the check box would be, whatever the checked
                // state.
                if (IsWarningStatus(rowIndex))
                {
                    // Draw the check mark - hide the check box
                    var b = Sage50UIControlSupport.GetBitmapByFileName(GetImageFile(rowIndex));
                    // The pixel at (1,1) is taken as the background colour, so every pixel of that
                    // colour in the icon becomes transparent.
                    b.MakeTransparent(b.GetPixel(1, 1));
                    graphics.DrawImageUnscaled(b, checkBoxPoint);
                }
                else
                    // Draw the Read-only box (if not in edit mode)
                    if (checkBoxSize.Width + 4 < cellBounds.Width)
                    {
                        bool bCellCurrent =
                            OwningColumn.Index == DataGridView.CurrentCellAddress.X &&
                            rowIndex == DataGridView.CurrentCellAddress.Y;

                        CheckBoxRenderer.DrawCheckBox(graphics, checkBoxPoint, cellBounds,
                            string.Empty, null, bCellCurrent, checkboxState);
                    }
			}
		}
        private bool IsReadOnly(int rowIndex)
        {
            // Rows with a warning are always read-only, even when the column and grid allow
            // editing.
            if (IsWarningStatus(rowIndex))
                return true;
            CheckBoxColumn column = OwningColumn as CheckBoxColumn;
            return column.IsReadOnly(rowIndex);
        }
        private bool IsWarningStatus(int rowIndex)
        {
            CheckBoxColumn column = OwningColumn as CheckBoxColumn;
            // A non-null WarningProperty value wins. StatusProperty is read only when there is no
            // warning value, and ImageFiles must then be set.
            object warning = GetValue(column.WarningProperty, rowIndex);
            if (warning != null)
                return (bool)warning;
            else
            {
                object status = GetValue(column.StatusProperty, rowIndex);
                if (status != null)
                    return (int)status > 0 && (int)status <= column.ImageFiles.Count;
                else
                    return false;
            }
        }
        private object GetValue(string property, int rowIndex)
        {
            // A null or empty property name means the feature is off and gives null. A named
            // property that the row type lacks makes GetProperty return null and the next call
            // throw.
            if (string.IsNullOrEmpty(property))
                return null;
            else
            {
                object value = DataGridView.Rows[rowIndex].DataBoundItem;
                if (value == null)
                    return null;
                Type valueType = value.GetType();
                PropertyInfo valueProperty = valueType.GetProperty(property);
                return valueProperty.GetValue(value, null);
            }
        }
        private string GetImageFile(int rowIndex)
        {
            CheckBoxColumn column = OwningColumn as CheckBoxColumn;
            object warning = GetValue(column.WarningProperty, rowIndex);
            if (warning != null && (bool)warning)
                return "icon-warning.png";
            else
            {
                object status = GetValue(column.StatusProperty, rowIndex);
                // A status of n picks ImageFiles[n - 1], for example status 1 picks the first
                // file.
                if (status!=null && ((int)status <= column.ImageFiles.Count))
                    return column.ImageFiles[(int)status - 1];
                else
                    return null;
            }
        }
	}
    #endregion
    public class BooleanColumnHeaderInfo : ICloneable
    {
        #region Variables
        private bool m_doRowSelection = false;
        private bool m_checkUncheckAll = false;
        private bool m_allowUnselectAll = true;
        private DataGridViewColumn m_column;
        #endregion

        #region Public EventHandlers
        // Each row to be marked is validated one by one - set Valid to false to leave a given row unmarked
        public GridValidEventHandler ValidateRowDataOnHeaderClick;
        // When the header is clicked without a value, decides whether all rows get marked (Valid true) or unmarked
        public GridValidEventHandler CheckMarkAllRowsOnHeaderClick;
        // This event handler allows the standard logic to work on check/uncheck and fire a some code after the 
        // standard code (eg, fix the list box below the grid as the users switches)
        public GridEventHandler BeforeHeaderClick;
        public GridEventHandler AfterHeaderClick;
        // Allow client code to Fire before the cell is validating
        public GridEventHandler BeforeCellValidating;

        // Allow the ability to directly handle the DataGridView.SelectAll() method
        public GridEventHandler SelectAllHandler;
        #endregion

        #region Public Methods

        public BooleanColumnHeaderInfo(DataGridViewColumn column)
        {
            m_column = column;
        }
    
        /// <summary>
        /// Property DoRowSelection manipulation
        /// When false, clicking the header changes no rows.
        /// When true, the rows are marked or unmarked
        /// according to the header click.
        /// </summary>
        public bool DoRowSelection
        {
            get { return m_doRowSelection; }
            set { m_doRowSelection = value; }
        }

        /// <summary>
        /// CheckUncheckAll - when True check or uncheck all rows, otherwise only the selected ones - 
        /// no effect when DoRowSelection is False
        /// </summary>
        public bool CheckUncheckAll
        {
            get { return m_checkUncheckAll; }
            set { m_checkUncheckAll = value; }
        }

        /// <summary>
        /// When true, a header click may unmark all the non-readonly rows.
        /// When false, a header click that would unmark the rows
        /// does nothing; rows can only be marked.
        /// </summary>
        public bool AllowUnselectAll
        {
            get { return m_allowUnselectAll; }
            set { m_allowUnselectAll = value; }
        }
        #endregion
        #region ICloneable(BooleanColumnHeaderInfo) Members

        public virtual object Clone()
        {
            // The clone keeps the same column reference and copies no event handlers, so a cloned
            // column must assign its own info before using header clicks.
            var headerInfo = new BooleanColumnHeaderInfo(m_column);
            headerInfo.m_doRowSelection = m_doRowSelection;
            headerInfo.m_checkUncheckAll = m_checkUncheckAll;
            headerInfo.m_allowUnselectAll = m_allowUnselectAll;
            return headerInfo;
        }

        #endregion

        #region Member ClickColumnHeader

        public void ClickColumnHeader(bool? headerValue)
        {
            var grid = m_column.DataGridView;
            IList rows;
            var col = m_column as IBooleanHeaderColumn;

            if (col == null)
                return;

            // Allow the client code to do whatever they would like on all the selectedRows
            if (BeforeHeaderClick != null)
                BeforeHeaderClick(m_column, new GridEventArgs(null, null));

            // BeforeHeaderClick fires even when row selection is off; AfterHeaderClick does not.
            if (!m_doRowSelection)
                return;

            // In the case of the DataGridView.MultiSelect being false, we still
            // need to select all of the rows we are going through, so we
            // use a separate logic at the end.

            // If there is a header value then use it, otherwise, figure it out by
            // locking at all of the check marks
            if (headerValue != null)
            {
                // Check all check boxes vs just the selected ones
                if (col.BooleanColumnHeaderInfo.CheckUncheckAll)
                    rows = grid.Rows;
                else
                    rows = grid.SelectedRows;
            }
            else
            {
                // User is just clicking all or none, probably because the MultiSelect is false.
                if (!grid.MultiSelect && col.BooleanColumnHeaderInfo.CheckUncheckAll)
                {
                    // With MultiSelect off and CheckUncheckAll on, every row is processed
                    // directly, since only one row could be selected.
                    rows = grid.Rows;
                }
                else
                {
                    // We still set the rows as selected, because MultiSelect is false
                    if (col.BooleanColumnHeaderInfo.CheckUncheckAll == true)
                    {
                        // Selecting every row first means SelectedRows then covers the whole grid.
                        for (int i = 0; i < grid.Rows.Count; i++)
                            grid.Rows[i].Selected = true;
                    }
                    rows = grid.SelectedRows;
                }
            }

            // Handle a no data condition
            if (rows == null || rows.Count <= 0)
                return;

            bool bNewVal = false;
            if (headerValue == null)
            {
                if (CheckMarkAllRowsOnHeaderClick != null)
                {
                    var e = new GridValidEventArgs(col, col.ColumnID);
                    CheckMarkAllRowsOnHeaderClick(col, e);
                    // Valid true means mark all the rows and false means unmark them, which
                    // overrides the count done by ShouldMarkAllRows.
                    bNewVal = e.Valid;
                }
                else
                    bNewVal = ShouldMarkAllRows(rows);
            }
            else
            {
                bNewVal = headerValue.Value;
            }

            // When unmarking is not allowed, the method leaves here without invalidating the
            // column or raising AfterHeaderClick.
            if (bNewVal == false && AllowUnselectAll == false)
                return;

            // A SelectAllHandler takes over the whole marking; it is never used for unmarking.
            if (bNewVal == true && SelectAllHandler != null)
                SelectAllHandler(this, new GridEventArgs());
            else
            {
                // Process all the rows
                foreach (DataGridViewRow grdRow in rows)
                {
                    // The column must implement ISimplyGridColumn, otherwise this cast yields null
                    // and throws.
                    if ((m_column as ISimplyGridColumn).IsReadOnly(grdRow.Index))
                        continue;
                    else
                    {
                        var currRow = grid.Rows[grdRow.Index].DataBoundItem;
                        // BeforeCellValidating and ValidateRowDataOnHeaderClick share the same
                        // args, so Valid set by the first is seen by the second.
                        var e = new GridValidEventArgs(currRow, grdRow.Index);

                        // Allow the client code to do pre-validation
                        if (BeforeCellValidating != null)
                            BeforeCellValidating(this, e);

                        // If the row should be marked, set it to true (unless it already is true)
                        if (bNewVal == true)
                        {
                            // Rows already true are skipped, so their CellValidating and
                            // CellClicked never fire again.
                            bool bValue = col.GetValue(grdRow.Index);
                            if (bValue == true)
                                continue;
                            if (ValidateRowDataOnHeaderClick != null)
                            {
                                // So we know which item is being modified
                                ValidateRowDataOnHeaderClick(currRow, e);
                                if (e.Valid)
                                    col.DoCellEventsAndSetValue(grdRow.Index, true);
                            }
                            else
                                col.DoCellEventsAndSetValue(grdRow.Index, true);
                        }
                        else
                        {
                            // Unmark it
                            col.DoCellEventsAndSetValue(grdRow.Index, false);
                        }
                    }
                }
            }

            grid.InvalidateColumn(m_column.Index);

            // Force the display to update
            if (grid.CurrentRow != null)
            {
                // Reselecting the current row and raising row-enter refreshes whatever depends on
                // the current row after the bulk change.
                grid.Rows[grid.CurrentRow.Index].Selected = true;
                (grid as SimplyGridView).DoOnRowEnter(
                    new System.Windows.Forms.DataGridViewCellEventArgs(m_column.Index, grid.CurrentRow.Index));
            }

            // Allow the client code to do whatever they would like on all the selectedRows
            if (AfterHeaderClick !=null)
                AfterHeaderClick(m_column, new GridEventArgs(null, null));
        }
        /// <summary>
        /// Utility method to determine, when a user clicks on the header, if we should mark all rows or unmark them..
        /// Standard practice is to mark the rows unless ALL the selected rows (not read-only) are marked.
        /// </summary>
        /// <param name="selectedRows">Rows that are selected in the grid view</param>
        /// <returns>True -> Mark all rows
        ///      False -> Unmark all rows</returns>
        private bool ShouldMarkAllRows(IList selectedRows)
        {
            int nFalseCount = 0;
            int nTotal = 0;
            bool bValue = false;
            var col = m_column as IBooleanHeaderColumn;
            if (col == null)
                return false;
            // Read-only rows are left out of the count, since the header click will not change
            // them.
            foreach (DataGridViewRow grdRow in selectedRows)
            {
                // We don't care about the rows that are read-only....since they won;t be modified.
                if ((m_column as ISimplyGridColumn).IsReadOnly(grdRow.Index))
                    continue;

                // Count the total rows, and count the rows that are true for this column
                nTotal++;
                bValue = col.GetValue(grdRow.Index);
                // Despite its name, nFalseCount counts true rows. When every editable row is true,
                // including when none is editable (0 of 0), the result is to unmark.
                if (bValue == true) nFalseCount++;
            }

            // Only when all rows are true, do we want to make them all false,
            // otherwise set them to be all true
            if (nFalseCount == nTotal)
                return false;
            else
                return true;
        }
        #endregion
    }

    #region EventArgs
    public class CheckBoxHeaderCellEventArgs : EventArgs
    {
        private bool m_checked;

        public CheckBoxHeaderCellEventArgs(bool bChecked)
        {
            m_checked = bChecked;
        }

        public bool Checked
        {
            get
            {
                return m_checked;
            }
        }
    }
    #endregion EventArgs
}
