using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Privolia.UI.Controls.GridView
{
    /// <summary>
    /// Column to display text format
    /// </summary>
    public class TextColumn : DataGridViewTextBoxColumn, IStatusString, ISimplyGridColumn, ISimplyPastableGridColumn, 
        IGridClickEventsHandler, ISimplyAdjustableGridColumn, IImageHeaderColumn
    {
        #region Constants

        /// <summary>
        /// Bit flags for CharsAllowedMask. They can be combined with OR, for example NUM | MINUS =
        /// 24.
        /// </summary>
        public const int SIMCHAR_NONE = 0;
        public const int SIMCHAR_ANY = 1;
        public const int SIMCHAR_ALPHA = 2;
        public const int SIMCHAR_ALPHA_NUM = 4;
        public const int SIMCHAR_NUM = 8;
        public const int SIMCHAR_MINUS = 16;
        public const int SIMCHAR_DECPT = 32;
        public const int SIMCHAR_COMMA = 64;
        public const int SIMCHAR_COLON = 128;
        #endregion

        #region Properties

        /// <summary>
        /// Paste input longer than this is truncated in ConvertPasteString.
        /// </summary>
        private short m_maxLength = 256;
        /// <summary>
        /// Defines the max length of string
        /// </summary>
        public short MaxLength
        {
            get { return m_maxLength; }
            set { m_maxLength = value; }
        }

        public DataGridViewColumn DataGridViewColumn
        {
            get { return this; }
        }

        public int ColumnID
        {
            get { return m_columnID; }
            set { m_columnID = value; }
        }

        public string StatusString
        {
            get { return m_statusString; }
            set { m_statusString = value; }
        }

        /// <summary>
        /// Provide the string lib file name when we need to read the header text from the string lib
        /// </summary>
        public string HeaderTextStringFile
        {
            get { return m_headerTextFile; }
            set
            {
                m_headerTextFile = value;
                UpdateHeaderText();
            }
        }

        /// <summary>
        /// Provide the string lib ID when we need to read the header text from the string lib
        /// </summary>
        public string HeaderTextStringID
        {
            get { return m_headerTextID; }
            set
            {
                m_headerTextID = value;
                UpdateHeaderText();
            }
        }

        #endregion

        #region Member Variables

        private int m_columnID;
        private string m_statusString;
        private string m_headerTextFile;
        private string m_headerTextID;
        #endregion Member Variables

        #region Constructors
        public TextColumn()
        {
            m_statusString = "";
            m_headerTextFile = "";
            m_headerTextID = "";
            //disable column sorting
            SortMode = DataGridViewColumnSortMode.NotSortable;
            // Uses the alignment setter, so the header cell is centred from the start.
            HeaderAlignment = HorizontalAlignment.Center;//default alignment of Header
            this.CellTemplate = new TextCell();
        }

        /// <summary>
        /// The header text is looked up right away when both the file and the ID are non-empty.
        /// </summary>
        public TextColumn (string labelTextFile, string labelTextID): this()
        {
            m_headerTextFile = labelTextFile;
            m_headerTextID = labelTextID;
            this.UpdateHeaderText();
        }
        #endregion

        #region Color Change properites
        private Color m_trueStateColor;
        private Color m_falseStateColor;
        private string m_stateDataPropertyName;

        private Color m_trueStateBackColor;
        private Color m_falseStateBackColor;
        private string m_falseStateText; //Text for false state ToolTip
        private System.Drawing.Image m_falseStateIcon; //Icon for false state ToolTip

        /// <summary>
        /// Set the true text color.
        /// </summary>
        public Color TrueStateColor
        {
            set { m_trueStateColor = value; }
            get { return m_trueStateColor; }
        }

        /// <summary>
        /// Set the false text color.
        /// </summary>
        public Color FalseStateColor
        {
            set { m_falseStateColor = value; }
            get { return m_falseStateColor; }
        }

        /// <summary>
        /// Set the  true background color.
        /// </summary>
        public Color TrueStateBackColor
        {
            set { m_trueStateBackColor = value; }
            get { return m_trueStateBackColor; }
        }

        /// <summary>
        /// Set the false background color.
        /// </summary>
        public Color FalseStateBackColor
        {
            set { m_falseStateBackColor = value; }
            get { return m_falseStateBackColor; }
        }

        /// <summary>
        /// Set the false state text message.
        /// </summary>
        public string FalseStateText
        {
            set { m_falseStateText = value; }
            get { return m_falseStateText; }
        }

        /// <summary>
        /// Set the false state Icon image.
        /// </summary>
        public System.Drawing.Image FalseStateIcon
        {
            set { m_falseStateIcon = value; }
            get { return m_falseStateIcon; }
        }

        /// <summary>
        /// Set the coloring data source property name of the current row. 
        /// The data type of the selected property has to be boolean. For example, if the property for bank rec grid cleared column is "IsCleared", then we need to
        /// set the m_stateDataPropertyName to "IsCleared". SimplyGridView will use the property data as the state data, and display the true/false state(foreground/background) color.
        /// </summary>
        public string StateDataPropertyName
        {
            set { m_stateDataPropertyName = value; }
            get { return m_stateDataPropertyName; }
        }
        #endregion Color Change properites

        #region Investigation Controls
        private ColumnDrillInfo m_columnDrillInfo = null;
        public ColumnDrillInfo ColumnDrillInfo
        {
            get
            {
                return m_columnDrillInfo;
            }
            set
            {
                m_columnDrillInfo = value;
            }
        }

        public GridEventHandler DoubleClick;
        public GridEventHandler CellValidated;
        public GridEventHandler CellBeforeEdit;
        public GridEventHandler CellFormatting;
        public GridValidEventHandler CellValidating;

        /// <summary>
        /// Notify direct for not setting the cell value when Read Only
        /// </summary>
        private bool m_skipReadOnly = false;
        public bool SkipReadOnlyCell
        {
            get { return m_skipReadOnly; }
            set { m_skipReadOnly = value; }
        }

        /// <summary>
        /// Determine if we should check the cell value and jump over it when tabbing
        /// if the cell is read only.
        /// </summary>
        public GridValidEventHandler CellSkip;
        public GridValidEventHandler CellEditable;

        /// <summary>
        /// Notify the grid's each editing control when the text changed during editing.
        /// </summary>
        public GridEventHandler CellValueChanged;
        #endregion Investigation Controls

        #region Paste Control
        /// <summary>
        /// The default allows any character. Only the NUM-without-ALPHA combination is checked in
        /// CharAllowed.
        /// </summary>
        private int m_charsAllowedMask = SIMCHAR_ANY;
        public int CharsAllowedMask
        {
            get { return m_charsAllowedMask; }
            set { m_charsAllowedMask = value; }
        }
        #endregion Paste Control

        #region Alignment
        /// <summary>
        /// Sets the alignment of the cells in all rows.
        /// </summary>
        public HorizontalAlignment DataAlignment
        {
            set { this.DefaultCellStyle.Alignment = Sage50UIControlSupport.ConvertAlignment(value, true); }
        }

        /// <summary>
        /// Sets the alignment in the column header.
        /// </summary>
        public HorizontalAlignment HeaderAlignment
        {
            set { this.HeaderCell.Style.Alignment = Sage50UIControlSupport.ConvertAlignment(value, false); }
        }
        #endregion

        #region ReadOnly
        private bool m_disposed = false;
        private bool m_required = false;
        public bool Required
        {
            get { return m_required; }
            set { m_required = value; }
        }
        #endregion Panels

        #region Tabbing Control

        /// <summary>
        /// Grey out if read only.  
        /// </summary>
        private bool m_greyoutReadOnly = false;
        public bool GreyoutReadOnly
        {
            get { return m_greyoutReadOnly; }
            set { m_greyoutReadOnly = value; }
        }

        private bool m_originalReadOnly = false;
        public bool OriginalReadOnly
        {
            get { return m_originalReadOnly; }
            set { m_originalReadOnly = value; }
        }
        #endregion Tabbing Control

        #region Enable Functions
        bool m_onSetReadOnly = false;
        /// <summary>
        /// Specifies whether it is possible for the user to edit the cells in this column.
        /// </summary>
        public override bool ReadOnly
        {
            get { return base.ReadOnly; }
            set
            {
                // Setting the same value does nothing, so a no-op assignment never triggers
                // validation.
                if (base.ReadOnly == value)
                    return;
                // While the column is changing to read-only, IsReadOnly already reports true,
                // before base.ReadOnly has changed.
                if (!this.ReadOnly & value)
                    m_onSetReadOnly = true;
                if (this.DataGridView != null)
                {
                    // Validation is switched off while the base property changes and the earlier
                    // setting is restored afterwards. Requires the grid to be a SimplyGridView.
                    bool notVal = (this.DataGridView as SimplyGridView).DoNotValidate;
                    (this.DataGridView as SimplyGridView).DoNotValidate = true;
                    base.ReadOnly = value;
                    (this.DataGridView as SimplyGridView).DoNotValidate = notVal;
                }
                else
                {
                    base.ReadOnly = value;
                }
                // The flag is cleared only after the change succeeds. If base.ReadOnly throws, it
                // stays set.
                m_onSetReadOnly = false;
            }
        }

        /// <summary>
        /// Odd columns will not lose default readonly image when we turn off default readonly image display
        /// We need to add a flag to them and it will always display.
        /// </summary>
        public virtual bool ShowImageForReadOnly
        {
            get
            {
                return false;
            }
            set { }
        }

        /// <summary>
        /// We set false as default, so the column can skip reading the image file from the dll.
        /// Some odd columns will not call GetBitmapByFileName only for the image they don't have.
        /// It will cause performance problem.
        /// </summary>
        public virtual bool SkipOnFocus
        {
            get
            {
                return false;
            }
        }

        private System.Windows.Forms.Control m_total = null;
        public virtual System.Windows.Forms.Control TotalBox
        {
            get { return m_total; }
            set { m_total = value; }
        }

        private Control m_total_backup = null;
        public Control TotalBoxBackUp
        {
            get { return m_total_backup; }
            set { m_total_backup = value; }
        }

        private ColumnHeaderImageInfo m_columnHeaderImageInfo = null;
        public ColumnHeaderImageInfo ColumnHeaderImageInfo
        {
            get
            {
                // Created on first access, so this getter never returns null.
                if (m_columnHeaderImageInfo == null)
                    m_columnHeaderImageInfo = new ColumnHeaderImageInfo();
                return m_columnHeaderImageInfo;
            }
            set
            {
                m_columnHeaderImageInfo = value;
            }
        }
        #endregion Enable Functions

        #region Virtual Function
        /// <summary>
        /// Copies the custom fields that base.Clone does not copy. Drill info, colours other than
        /// the two fore colours, tooltip state and the handlers are not copied.
        /// </summary>
        public override object Clone()
        {
            TextColumn col = base.Clone() as TextColumn;
            col.m_statusString = this.m_statusString;
            col.m_headerTextFile = this.m_headerTextFile;
            col.m_headerTextID = this.m_headerTextID;
            col.m_columnID = this.m_columnID;
            col.m_skipReadOnly = this.m_skipReadOnly;
            // Header image info is cloned deeply so the two columns do not share state.
            col.m_columnHeaderImageInfo = m_columnHeaderImageInfo == null ? null : m_columnHeaderImageInfo.Clone() as ColumnHeaderImageInfo;
            col.m_trueStateColor = this.m_trueStateColor;
            col.m_falseStateColor = this.m_falseStateColor;
            col.m_stateDataPropertyName = m_stateDataPropertyName == null ? null : string.Copy(m_stateDataPropertyName);

            return col;
        }

        /// <summary>
        /// This function lets the sub class implement its version of cell validating.
        /// This column only supports the string value.
        /// The handler I passed is just only legacy GridValidEventHandler : GridEventHandler.
        /// </summary>
        /// <param name="e"></param>
        public virtual void OnCellValidating(DataGridViewCellValidatingEventArgs e)
        {
            this.OnTextColumnCellValidating(e);
        }

        /// <summary>
        /// See if the specific cell can get focus when it's read only.
        /// By default, all columns don't get focus when it's read only.
        /// Sub class can have its own implementation for this functions.
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <returns></returns>
        public bool CanTabWhenReadOnly(int rowIndex)
        {
            // Indexes outside the grid's rows are never tab stops.
            if (rowIndex >= 0 && rowIndex < this.DataGridView.Rows.Count)
                return this.CanTabWhenReadOnly(this.DataGridView.Rows[rowIndex].DataBoundItem);
            return false;
        }

        /// <summary>
        /// See if the specific cell can get focus when it's read only.
        /// By default, all columns don't get focus when it's read only.
        /// Sub class can have its own implementation for this functions.
        /// </summary>
        /// <param name="rowData"></param>
        /// <returns></returns>
        public virtual bool CanTabWhenReadOnly(object rowData)
        {
            return false;
        }

        /// <summary>
        /// Check if the specific row or the column is read only.
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <returns></returns>
        public virtual bool IsReadOnly(int rowIndex)
        {
            // Indexes outside the grid's rows count as editable.
            if (rowIndex >= 0 && rowIndex < this.DataGridView.Rows.Count)
                return this.IsReadOnly(this.DataGridView.Rows[rowIndex].DataBoundItem);
            return false;
        }

        /// <summary>
        /// Check if the specific row or the column is read only.
        /// </summary>
        /// <param name="rowData"></param>
        /// <returns></returns>
        public virtual bool IsReadOnly(object rowData)
        {
            //We use the general check to verify it if the datagridview is in read only mode.
            if (this.DataGridView.ReadOnly) return true;

            // m_onSetReadOnly covers the window while ReadOnly is being changed to true.
            if (ReadOnly || m_onSetReadOnly) return true;

            // With no bound item, only grid and column read-only state apply.
            if (rowData == null) return false;

            if (rowData is IDataGridRow && (rowData as IDataGridRow).ReadOnly) return true;

            // A CellEditable handler can lock single rows. The cell is read-only when the handler
            // leaves Valid false.
            if (CellEditable != null)
            {
                GridValidEventArgs args = new GridValidEventArgs(rowData);
                CellEditable(this, args);
                return !args.Valid;
            }
            return false;
        }

        public bool IsErrorState(int rowIndex)
        {
            // Any failure in the row lookup is reported as not in an error state.
            try
            {
                return this.IsErrorState(this.DataGridView.Rows[rowIndex].DataBoundItem);
            }
            catch
            {
                return false;
            }
        }

        public virtual bool IsErrorState(object rowData)
        {
            IDataGridRow r = rowData as IDataGridRow;
            if (r != null && r.IsErrorState)
                return true;
            return false;
        }

        public bool IsInfoOnly(int rowIndex)
        {
            try
            {
                return this.IsInfoOnly(this.DataGridView.Rows[rowIndex].DataBoundItem);
            }
            catch
            {
                return false;
            }
        }

        public bool IsInfoOnly(object rowData)
        {
            IDataGridRow r = rowData as IDataGridRow;
            if (r != null && r.IsInfoOnly)
                return true;
            return false;
        }

        public object GetLineByPosition(int position)
        {
            return (this.DataGridView as SimplyGridView).GetLineByIndex(position);
        }

        public object GetSelectedLine()
        {
            return this.GetLineByPosition(this.DataGridView.CurrentRow.Index);
        }

        /// <summary>
        /// Validate the char when user input it.
        /// </summary>
        /// <param name="thechar"></param>
        /// <returns></returns>
        public virtual bool CharAllowed(char thechar)
        {
            // Only digits pass when NUM is set without ALPHA. For example, a mask of 8 rejects '-'
            // unless that is handled elsewhere. Every other mask allows any character.
            if ((CharsAllowedMask & SIMCHAR_NUM) > 0 && (CharsAllowedMask & SIMCHAR_ALPHA) == 0)
            {
                if (!Char.IsDigit(thechar))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Validate the content for this column.
        /// Sub class really needs to override it.
        /// Return: true: processed     false: cancel paste, and need to throw exception.
        /// </summary>
        /// <param name="pastedText"></param>
        /// <param name="outValue"></param>
        public virtual bool ConvertPasteString(string pastedText, out object outValue)
        {
            // Example: with MaxLength 5, "123456" pastes as "12345". Throws on a null pastedText.
            if (pastedText.Length > MaxLength)
                outValue = pastedText.Substring(0, MaxLength);
            else
                outValue = pastedText;
            return true;
        }
        #endregion Virtual Function

        #region Non Virtual Function
        /// <summary>
        /// Fire the event when user type in the text box or hit the keypad or drag the check button.
        /// </summary>
        /// <param name="row"></param>
        /// <param name="text"></param>
        public virtual void OnEditValueChanged(int row, string text)
        {
            // The handler receives the bound row item for the given position, not the row index.
            if (CellValueChanged != null)
            {
                GridEventArgs args = new GridEventArgs(this.GetLineByPosition(row), text);
                CellValueChanged(this, args);
            }
        }

   
        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Only the first call does any work. Later calls neither touch the flag nor call
            // base.Dispose again.
            if (!m_disposed)
            {
                try
                {
                    m_disposed = true;
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
        }

        /// <summary>
        /// Returns the value of this column's property on an instance of the Datasource
        /// </summary>
        /// <param name="rowData">The instance of the objecct in the Datasource</param>
        /// <returns>The value of this column's property</returns>
        protected virtual object GetValue(object rowData)
        {
            return GetValue(rowData, this.ValuePropertyName);
        }

        /// <summary>
        /// Returns the value of the supplied property on this column's Datasource's instance
        /// </summary>
        /// <param name="rowData">The instance of the object for which to retrieve the value of its property</param>
        /// <param name="propertyName">The name of the property for which to retrieve the value</param>
        /// <returns>The value of the supplied property</returns>
        protected virtual object GetValue(object rowData, string propertyName)
        {
            // A null row gives 0, not null, so callers see a number.
            if (rowData == null)
                return 0;
            Type type = rowData.GetType();
            PropertyInfo _pi = type.GetProperty(propertyName);
            // Throws if the row type has no such public property.
            return _pi.GetValue(rowData, null);
        }

        /// <summary>
        /// Sets the value of the property on an object instance
        /// </summary>
        /// <param name="rowData">The object instance data</param>
        /// <param name="propertyName">Name of the property</param>
        /// <param name="value">Value to be set on the property</param>
        protected void SetValue(object rowData, string propertyName, object value)
        {
            Type type = rowData.GetType();
            // Throws if the property is missing. It must also be writable.
            PropertyInfo _pi = type.GetProperty(propertyName);
            _pi.SetValue(rowData, value, null);
        }

        protected virtual string ValuePropertyName
        {
            get { return this.DataPropertyName; }
        } 

        /// <summary>
        /// When user input the cell value, this return value will be set to the cell.
        /// That means we can tell user's exact input value in the Validate Event.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected virtual object ConvertCellValidatingValue(object value)
        {
            return value;
        }

        /// <summary>
        /// It will be triggered when user is leaving the cell and changed the value in the cell
        /// </summary>
        /// <param name="e"></param>
        protected void OnTextColumnCellValidating(DataGridViewCellValidatingEventArgs e)
        {
            if (CellValidating == null) 
                return;

            // The bound item of the row being left is passed. CurrentItem then carries the
            // typed-in value, which handlers may replace.
            GridValidEventArgs args = new GridValidEventArgs(this.DataGridView.Rows[e.RowIndex].DataBoundItem);

            //This could be new value or very old value
            args.CurrentItem = ConvertCellValidatingValue(e.FormattedValue);//converted
            CellValidating(this, args);
            if (!args.Valid)
            {
                // Keeps focus in the cell and shows the value the handler put back.
                e.Cancel = true;
                ResetText(e, args);
                return;
            }

            //if we changed the current item in the event handler and will cause the total change for the grid
            
            if (args.ValueChanged)
            {
                // Handler changes can affect other cells and totals, so the row is repainted and
                // totals are recalculated.
                this.DataGridView.InvalidateRow(e.RowIndex);
                (this.DataGridView as SimplyGridView).ResetDecimalColumnTotals(this);
            }
        }

        /// <summary>
        /// Reset the new value into this cell.
        /// </summary>
        /// <param name="e"></param>
        /// <param name="args"></param>
        protected virtual void ResetText(DataGridViewCellValidatingEventArgs e, GridValidEventArgs args)
        {
            // The editor text is rewritten only when the handler's value differs from what was
            // typed. CurrentItem must not be null.
            if (args.CurrentItem.ToString() != e.FormattedValue.ToString())
            {
                //Refresh back the actual/real value
                if (CellFormatting != null)
                    CellFormatting(args.CurrentItem, args);
                this.DataGridView.EditingControl.Text = args.CurrentItem.ToString();
            }
        }

        private void UpdateHeaderText()
        {
            if (m_headerTextID != null && m_headerTextID != "" && m_headerTextFile != null && m_headerTextFile != "")
                this.HeaderText = Sage50UIControlSupport.Instance.GetString(m_headerTextFile, m_headerTextID);
        }
        #endregion Non Virtual Function

        
        #region IImageHeaderColumn Members

        private int m_defaultDisplayIndex = 0;
        /// <summary>
        /// Customize column display index. When you call CustomizeValue("Restore Default"). You could get the default display index.
        /// </summary>
        public int DefaultDisplayIndex
        {
            get
            {
                return m_defaultDisplayIndex;
            }
            set
            {
                m_defaultDisplayIndex = value;
            }
        }

    
        #endregion


        public virtual void DoubleClickEventHandler(int row)
        {
            if (DoubleClick != null)
                DoubleClick(this, new GridEventArgs(GetLineByPosition(row)));
        }

        public virtual void ClickEventHandler(int row)
        {

        }

        int m_boolColumnIdCellClick = -1;

        public int BoolColumnIdCellClick
        {
            get { return m_boolColumnIdCellClick; }
            set { m_boolColumnIdCellClick = value; }
        }
    }
}
