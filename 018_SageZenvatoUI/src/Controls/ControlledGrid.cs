using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using FarPoint.Win.Spread;

namespace Sage.Zenvato.UI.Controls
{
    /// <summary>
    /// The rows a ControlledGrid shows: the controller reads them (on a pool thread) into DataSource
    /// and raises OnGridControllerUpdate when they are in.
    /// </summary>
    public abstract class GridController
    {
        public delegate void GridControllerUpdateHandler();

        public event GridControllerUpdateHandler OnGridControllerUpdate;

        public DataTable DataSource { get; protected set; }

        /// <summary>Takes rows kept from an earlier load (the dashboard cache) as the data.</summary>
        public void LoadDataSet(DataTable data)
        {
            DataSource = data;
            RaiseUpdate();
        }

        protected void RaiseUpdate()
        {
            OnGridControllerUpdate?.Invoke();
        }
    }

    /// <summary>
    /// A spreadsheet grid fed by a GridController: LoadDataIntoGrid shows the controller's rows (the
    /// default sort applied, numbers right-aligned); a double click or Enter on a row drills down when
    /// allowed.
    /// </summary>
    public class ControlledGrid : UserControl
    {
        private readonly FpSpread m_spread = new FpSpread { Dock = DockStyle.Fill, Name = "m_spread" };
        private float m_rowHeight = 16F;
        private float m_headerHeight = 18F;
        private bool m_horizontalScroll = true;

        public ControlledGrid()
        {
            Controls.Add(m_spread);
            DefaultSortColumn = -1;
        }

        public FpSpread SpreadSheetCtrl
        {
            get { return m_spread; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GridController Controller { get; set; }

        /// <summary>The rows the grid shows.</summary>
        public DataTable DataSource
        {
            get { return m_spread.DataSource as DataTable; }
        }

        public OperationMode OpMode
        {
            get { return m_spread.OperationMode; }
            set { m_spread.OperationMode = value; }
        }

        public SelectionStyles SelectStyle { get; set; }

        public bool AllowColumnMove
        {
            get { return m_spread.AllowUserToOrderColumns; }
            set { m_spread.AllowUserToOrderColumns = value; }
        }

        public float RowHeight
        {
            get { return m_rowHeight; }
            set { m_rowHeight = value; m_spread.RowTemplate.Height = (int)Math.Ceiling(value); }
        }

        public float HeaderHeight
        {
            get { return m_headerHeight; }
            set { m_headerHeight = value; m_spread.ColumnHeadersHeight = Math.Max(4, (int)Math.Ceiling(value)); }
        }

        public bool HorizontalScrollEnabled
        {
            get { return m_horizontalScroll; }
            set { m_horizontalScroll = value; m_spread.ScrollBars = value ? ScrollBars.Both : ScrollBars.Vertical; }
        }

        public bool AllowDoubleClickDrillDown { get; set; }

        public bool AllowEnterForDrillDown { get; set; }

        public bool AutoAddUnBoundRows { get; set; }

        public bool AutoSort { get; set; }

        public bool DefaultSortAscending { get; set; }

        public int DefaultSortColumn { get; set; }

        public bool IsMetroLinkStyle { get; set; }

        public bool KeepHighlightingWhenDblClicked { get; set; }

        public int MinColumnPercentageWidth { get; set; }

        public bool ResetDefaultColumns { get; set; }

        /// <summary>The rows the grid makes room for before data comes.</summary>
        public int RowCount { get; set; }

        /// <summary>Shows the controller's rows, sorted by the default column when AutoSort is on.</summary>
        public void LoadDataIntoGrid(bool keepSelection, bool keepScrollPosition)
        {
            int first = keepScrollPosition ? m_spread.FirstDisplayedScrollingRowIndex : -1;
            DataTable data = Controller == null ? null : Controller.DataSource;
            if (data != null && AutoSort && DefaultSortColumn >= 0 && DefaultSortColumn < data.Columns.Count)
            {
                DataView view = new DataView(data) { Sort = data.Columns[DefaultSortColumn].ColumnName + (DefaultSortAscending ? " ASC" : " DESC") };
                data = view.ToTable();
            }
            m_spread.DataSource = data;
            foreach (DataGridViewColumn column in m_spread.Columns)
            {
                Type type = column.ValueType;
                if (type == typeof(decimal) || type == typeof(double) || type == typeof(float) || type == typeof(int) || type == typeof(long))
                    column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            }
            if (!keepSelection)
                m_spread.ClearSelection();
            if (first >= 0 && first < m_spread.RowCount)
                m_spread.FirstDisplayedScrollingRowIndex = first;
        }

        public void ClearGridView()
        {
            m_spread.DataSource = null;
            m_spread.Rows.Clear();
        }

        public void ClearListSortIndicator()
        {
            foreach (DataGridViewColumn column in m_spread.Columns)
                column.HeaderCell.SortGlyphDirection = SortOrder.None;
        }

        /// <summary>Shows the vertical scroll bar only when the rows don't fit.</summary>
        public void ShowForVerticalScrollbar()
        {
            int rows = m_spread.Rows.GetRowsHeight(DataGridViewElementStates.Visible) + m_spread.ColumnHeadersHeight;
            bool needed = rows > m_spread.ClientSize.Height;
            m_spread.ScrollBars = needed ? (HorizontalScrollEnabled ? ScrollBars.Both : ScrollBars.Vertical)
                                         : (HorizontalScrollEnabled ? ScrollBars.Horizontal : ScrollBars.None);
        }
    }
}
