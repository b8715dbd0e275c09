using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using FarPoint.Win.Spread;

namespace Sage.Zenvato.UI.Controls.RalnefenGrid
{
    public enum OperationMode { Normal, ReadOnly, RowMode, SingleSelect }

    public class CellEventArgs : EventArgs
    {
        public CellEventArgs(int row, int column) { Row = row; Column = column; }
        public int Row { get; }
        public int Column { get; }
    }

    public class CheckBoxClickedEventArgs : CellEventArgs
    {
        public CheckBoxClickedEventArgs(int row, int column, CheckState checkState) : base(row, column) { CheckState = checkState; }
        /// <summary>The new state; a handler that sets it back refuses the click.</summary>
        public CheckState CheckState { get; set; }
    }

    public class HyperlinkClickedEventArgs : CellEventArgs
    {
        public HyperlinkClickedEventArgs(int row, int column) : base(row, column) { }
    }

    public class ComboSelectionChangedArgs : CellEventArgs
    {
        public ComboSelectionChangedArgs(int row, int column, object itemData) : base(row, column) { ItemData = itemData; }
        public object ItemData { get; }
    }

    public class AddingComboEventArgs : CellEventArgs
    {
        public AddingComboEventArgs(int row, int column) : base(row, column) { }
        public string[] Items { get; set; }
        public string[] ItemData { get; set; }
    }

    public delegate void CheckBoxClickedEventHandler(object sender, CheckBoxClickedEventArgs e);
    public delegate void HyperlinkClickedEventHandler(object sender, HyperlinkClickedEventArgs e);
    public delegate void EnterCellEventHandler(object sender, CellEventArgs e);
    public delegate void ComboSelectionChangeHandler(object sender, ComboSelectionChangedArgs args);
    public delegate void AddingComboHandler(object sender, AddingComboEventArgs args);
    public delegate void ResizeColumnsHandler(object sender, EventArgs args);

    /// <summary>The sheet the grid draws: a WinForms grid raising the spreadsheet's double-click event.</summary>
    public class GridSpread : DataGridView
    {
        public new event CellClickEventHandler CellDoubleClick;
        private readonly SpreadView m_view = new SpreadView();
        private MouseButtons m_lastButton = MouseButtons.Left;

        public GridSpread()
        {
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            RowHeadersVisible = false;
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            EditMode = DataGridViewEditMode.EditOnEnter;
        }

        protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
        {
            m_lastButton = e.Button;
            base.OnCellMouseDown(e);
        }

        protected override void OnCellDoubleClick(DataGridViewCellEventArgs e)
        {
            base.OnCellDoubleClick(e);
            CellDoubleClick?.Invoke(this, new CellClickEventArgs(m_view, e.RowIndex, e.ColumnIndex, 0, 0, m_lastButton, e.RowIndex < 0, e.ColumnIndex < 0));
        }
    }

    /// <summary>The cells of the sheet, as the spreadsheet addresses them (row, column).</summary>
    public class GridSheet
    {
        private readonly GridSpread m_spread;

        internal GridSheet(GridSpread spread)
        {
            m_spread = spread;
            ColumnHeader = new HeaderCells(spread);
        }

        public int ColumnCount
        {
            get { return m_spread.ColumnCount; }
            set
            {
                while (m_spread.ColumnCount > value) m_spread.Columns.RemoveAt(m_spread.ColumnCount - 1);
                while (m_spread.ColumnCount < value) m_spread.Columns.Add(new DataGridViewTextBoxColumn());
            }
        }

        public SelectionStyles SelectionStyle
        {
            get { return m_spread.DefaultCellStyle.SelectionBackColor == m_spread.DefaultCellStyle.BackColor ? SelectionStyles.None : SelectionStyles.SelectionColors; }
            set
            {
                if (value == SelectionStyles.None)
                {
                    m_spread.DefaultCellStyle.SelectionBackColor = SystemColors.Window;
                    m_spread.DefaultCellStyle.SelectionForeColor = SystemColors.WindowText;
                }
            }
        }

        public CellAccess Cells => new CellAccess(m_spread);
        public ColumnAccess Columns => new ColumnAccess(m_spread);
        public HeaderCells ColumnHeader { get; }

        public class CellAccess
        {
            private readonly DataGridView m_view;
            internal CellAccess(DataGridView view) { m_view = view; }
            public DataGridViewCell this[int row, int column] => m_view.Rows[row].Cells[column];
        }

        public class ColumnAccess
        {
            private readonly DataGridView m_view;
            internal ColumnAccess(DataGridView view) { m_view = view; }
            public DataGridViewCellStyle this[int column] => m_view.Columns[column].DefaultCellStyle;
        }

        public class HeaderCells
        {
            private readonly DataGridView m_view;
            internal HeaderCells(DataGridView view) { m_view = view; }
            public HeaderCells Cells => this;
            public DataGridViewCellStyle Get(int row, int column) => m_view.Columns[column].HeaderCell.Style;
        }
    }

    /// <summary>
    /// The program's list grid: columns described by col-def data, rows from a list of objects
    /// (each column shows the property named by its FieldName), check boxes, links and per-row
    /// drop-downs that report back through events. Rows stay in the list's order unless AutoSort.
    /// </summary>
    public class ZenvatoGrid : UserControl
    {
        private readonly List<BaseGridColDefData> m_columns = new List<BaseGridColDefData>();
        private readonly Dictionary<DataGridViewCell, string[]> m_comboItemData = new Dictionary<DataGridViewCell, string[]>();
        private readonly List<int> m_viewToModel = new List<int>();
        private OperationMode m_operationMode = OperationMode.Normal;
        private IList m_dataSource;
        private bool m_filling;

        public ZenvatoGrid()
        {
            SpreadCtrl = new GridSpread { Dock = DockStyle.Fill };
            SpreadSheetCtrl = new GridSheet(SpreadCtrl);
            Controls.Add(SpreadCtrl);
            SpreadCtrl.CellContentClick += Spread_CellContentClick;
            SpreadCtrl.CurrentCellDirtyStateChanged += Spread_CurrentCellDirtyStateChanged;
            SpreadCtrl.CellValueChanged += Spread_CellValueChanged;
            SpreadCtrl.CellEnter += (s, e) => { if (!m_filling) EnterCell?.Invoke(this, new CellEventArgs(e.RowIndex, e.ColumnIndex)); };
            SpreadCtrl.ColumnWidthChanged += (s, e) => ColumnsResized?.Invoke(this, EventArgs.Empty);
        }

        public GridSpread SpreadCtrl { get; }
        public GridSheet SpreadSheetCtrl { get; }

        public event CheckBoxClickedEventHandler CheckBoxClicked;
        public event HyperlinkClickedEventHandler HyperlinkClicked;
        public event EnterCellEventHandler EnterCell;
        public event ComboSelectionChangeHandler ComboSelectionChanged;
        public event AddingComboHandler AddingCombo;
        public event ResizeColumnsHandler ColumnsResized;

        public bool AllowDoubleClickDrillDown { get; set; }
        public bool AutoAddUnBoundRows { get; set; }
        public bool AutoSort { get; set; }
        public bool DefaultSortAscending { get; set; } = true;
        public int DefaultSortColumn { get; set; }
        public bool ResetDefaultColumns { get; set; }
        public int MinColumnPercentageWidth { get; set; }
        public int RowCount { get; set; }
        public Color HyperlinkColor { get; set; } = Color.Blue;
        public Color HyperlinkHoverColor { get; set; }

        public bool HorizontalScrollEnabled
        {
            get { return SpreadCtrl.ScrollBars == ScrollBars.Both; }
            set { SpreadCtrl.ScrollBars = value ? ScrollBars.Both : ScrollBars.Vertical; }
        }

        public OperationMode OperationMode
        {
            get { return m_operationMode; }
            set
            {
                m_operationMode = value;
                SpreadCtrl.SelectionMode = value == OperationMode.Normal ? DataGridViewSelectionMode.CellSelect : DataGridViewSelectionMode.FullRowSelect;
                SpreadCtrl.MultiSelect = false;
                ApplyReadOnly();
            }
        }

        /// <summary>The rows' objects, in the order given.</summary>
        public object DataSource
        {
            get { return m_dataSource; }
            set { m_dataSource = value as IList; FillRows(); }
        }

        /// <summary>The rows that hold data.</summary>
        public int NonEmptyRows => SpreadCtrl.RowCount;

        public int SelectedRow => SpreadCtrl.CurrentCell != null ? SpreadCtrl.CurrentCell.RowIndex : -1;

        /// <summary>The index, in DataSource, of the row the user is on.</summary>
        public int CurrentModelRow
        {
            get
            {
                int row = SelectedRow;
                return row >= 0 && row < m_viewToModel.Count ? m_viewToModel[row] : -1;
            }
        }

        public int GetViewRowFromModelRow(int modelRow) => m_viewToModel.IndexOf(modelRow);

        public void AddColumn(BaseGridColDefData column)
        {
            m_columns.Add(column);
            TransferColumnsToGrid();
        }

        public void RemoveAllColumns()
        {
            m_columns.Clear();
            SpreadCtrl.Columns.Clear();
        }

        /// <summary>Builds the sheet's columns from the col-defs, in their order.</summary>
        public void TransferColumnsToGrid()
        {
            SpreadCtrl.Columns.Clear();
            foreach (BaseGridColDefData def in m_columns)
            {
                DataGridViewColumn column;
                if (def is ComboBoxColDefData)
                    column = new DataGridViewComboBoxColumn { DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton, FlatStyle = FlatStyle.Flat };
                else if (def is HyperLinkColDefData)
                    column = new DataGridViewLinkColumn();
                else if (def.DisplayFormatType == BaseColDisplayFormatType.CheckBoxformat)
                    column = new DataGridViewCheckBoxColumn();
                else
                    column = new DataGridViewTextBoxColumn();

                column.HeaderText = def.Title;
                column.Name = def.FieldName;
                column.Visible = def.IsVisible;
                column.FillWeight = Math.Max(1, def.PercentWidth);
                column.ReadOnly = def.ReadOnly;
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
                if (def.HeaderAlignment == BaseColAlignmentType.Center)
                    column.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                if (def.Alignment == BaseColAlignmentType.Center)
                    column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                SpreadCtrl.Columns.Add(column);
                if (column is DataGridViewLinkColumn link)
                {
                    // set once the column is in the grid: Mono's setters reach the column's grid
                    link.LinkColor = HyperlinkColor;
                    link.ActiveLinkColor = HyperlinkHoverColor;
                    link.TrackVisitedState = false;
                }
            }
            FillRows();
        }

        public void RefreshData(IList data)
        {
            DataSource = data;
        }

        public void RefreshData(int sortColumn, IList data)
        {
            DefaultSortColumn = sortColumn;
            DataSource = data;
        }

        public void SetSelectedRow(int row, int column, bool select)
        {
            if (row < 0 || row >= SpreadCtrl.RowCount || column < 0 || column >= SpreadCtrl.ColumnCount) return;
            SpreadCtrl.CurrentCell = SpreadCtrl.Rows[row].Cells[column];
            SpreadCtrl.Rows[row].Selected = select;
        }

        public void SetSelectedEditableRow(int row, int column, bool select)
        {
            SetSelectedRow(row, column, select);
        }

        public int GetColumnWidth(int column) => column < SpreadCtrl.ColumnCount ? SpreadCtrl.Columns[column].Width : 0;

        public void InvalidateCell(int row, int column)
        {
            if (row < SpreadCtrl.RowCount && column < SpreadCtrl.ColumnCount)
            {
                RefreshCell(row, column);
                SpreadCtrl.InvalidateCell(column, row);
            }
        }

        public void SetComboItems(int row, int column, string[] items)
        {
            if (SpreadCtrl.Rows[row].Cells[column] is DataGridViewComboBoxCell cell)
            {
                m_filling = true;
                cell.Items.Clear();
                cell.Items.AddRange(items);
                m_filling = false;
                RefreshCell(row, column);
            }
        }

        public void SetComboItemData(int row, int column, string[] itemData)
        {
            m_comboItemData[SpreadCtrl.Rows[row].Cells[column]] = itemData;
        }

        private void ApplyReadOnly()
        {
            SpreadCtrl.ReadOnly = m_operationMode != OperationMode.Normal && m_operationMode != OperationMode.RowMode;
        }

        private void FillRows()
        {
            m_filling = true;
            try
            {
                SpreadCtrl.Rows.Clear();
                m_comboItemData.Clear();
                m_viewToModel.Clear();
                if (m_dataSource == null || SpreadCtrl.ColumnCount == 0) return;

                List<int> order = new List<int>();
                for (int i = 0; i < m_dataSource.Count; i++) order.Add(i);
                if (AutoSort && DefaultSortColumn >= 0 && DefaultSortColumn < m_columns.Count)
                {
                    string field = m_columns[DefaultSortColumn].FieldName;
                    order.Sort((a, b) =>
                    {
                        int c = string.Compare(Convert.ToString(Read(m_dataSource[a], field)), Convert.ToString(Read(m_dataSource[b], field)), StringComparison.CurrentCultureIgnoreCase);
                        return DefaultSortAscending ? c : -c;
                    });
                }

                foreach (int model in order)
                {
                    int row = SpreadCtrl.Rows.Add();
                    m_viewToModel.Add(model);
                    for (int c = 0; c < m_columns.Count && c < SpreadCtrl.ColumnCount; c++)
                    {
                        if (m_columns[c] is ComboBoxColDefData)
                        {
                            var args = new AddingComboEventArgs(row, c);
                            AddingCombo?.Invoke(this, args);
                            var cell = (DataGridViewComboBoxCell)SpreadCtrl.Rows[row].Cells[c];
                            if (args.Items != null) cell.Items.AddRange(args.Items);
                            if (args.ItemData != null) m_comboItemData[cell] = args.ItemData;
                        }
                        RefreshCell(row, c);
                    }
                }
            }
            finally
            {
                m_filling = false;
            }
        }

        private void RefreshCell(int row, int column)
        {
            if (m_dataSource == null || row >= m_viewToModel.Count || column >= m_columns.Count) return;
            bool filling = m_filling;
            m_filling = true;
            object value = Read(m_dataSource[m_viewToModel[row]], m_columns[column].FieldName);
            DataGridViewCell cell = SpreadCtrl.Rows[row].Cells[column];
            if (cell is DataGridViewComboBoxCell combo && value != null && !combo.Items.Contains(value))
                combo.Items.Add(value);
            cell.Value = value;
            m_filling = filling;
        }

        private static object Read(object item, string field)
        {
            PropertyInfo property = item?.GetType().GetProperty(field);
            return property != null ? property.GetValue(item, null) : null;
        }

        private static void Write(object item, string field, object value)
        {
            PropertyInfo property = item?.GetType().GetProperty(field);
            if (property != null && property.CanWrite && (value == null || property.PropertyType.IsInstanceOfType(value)))
                property.SetValue(item, value, null);
        }

        private void Spread_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || e.ColumnIndex >= m_columns.Count) return;
            if (m_columns[e.ColumnIndex] is HyperLinkColDefData)
            {
                HyperlinkClicked?.Invoke(this, new HyperlinkClickedEventArgs(e.RowIndex, e.ColumnIndex));
            }
        }

        private void Spread_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Check boxes and drop-downs report at once, not when the cell is left.
            if (SpreadCtrl.IsCurrentCellDirty && (SpreadCtrl.CurrentCell is DataGridViewCheckBoxCell || SpreadCtrl.CurrentCell is DataGridViewComboBoxCell))
                SpreadCtrl.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void Spread_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (m_filling || e.RowIndex < 0 || e.ColumnIndex < 0 || e.ColumnIndex >= m_columns.Count || m_dataSource == null) return;
            DataGridViewCell cell = SpreadCtrl.Rows[e.RowIndex].Cells[e.ColumnIndex];
            object item = m_dataSource[m_viewToModel[e.RowIndex]];
            string field = m_columns[e.ColumnIndex].FieldName;

            if (cell is DataGridViewCheckBoxCell)
            {
                bool isChecked = cell.Value is bool b && b;
                var args = new CheckBoxClickedEventArgs(e.RowIndex, e.ColumnIndex, isChecked ? CheckState.Checked : CheckState.Unchecked);
                CheckBoxClicked?.Invoke(this, args);
                bool result = args.CheckState == CheckState.Checked;
                if (result != isChecked)
                {
                    m_filling = true;
                    cell.Value = result;
                    m_filling = false;
                }
                Write(item, field, result);
            }
            else if (cell is DataGridViewComboBoxCell combo)
            {
                int index = combo.Items.IndexOf(cell.Value);
                m_comboItemData.TryGetValue(cell, out string[] itemData);
                object data = itemData != null && index >= 0 && index < itemData.Length ? itemData[index] : cell.Value;
                ComboSelectionChanged?.Invoke(this, new ComboSelectionChangedArgs(e.RowIndex, e.ColumnIndex, data));
            }
            else
            {
                Write(item, field, cell.Value);
            }
        }
    }
}
