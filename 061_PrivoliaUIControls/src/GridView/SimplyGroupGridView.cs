using Sage.DALRONO.RALNONO.Framework.DataTypes;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Privolia.UI.Controls.GridView
{
    /// <summary>
    /// Blanks a cell's displayed value when it matches the cell above, so runs of equal values read
    /// as one group. Borders between grouped cells are dropped when painting.
    /// </summary>
    public class SimplyGroupGridView : SimplyGridView
    {
        private DataGridViewColumn m_primaryGroup = null;
        private List<DataGridViewColumn> m_secondaryGroups = new List<DataGridViewColumn>();


        /// <summary>
		/// Enable or disable the grouping of cells with the same values in adjacent cells.
		/// </summary>
		public bool EnableGrouping { get; set; }

        /// <summary>
        /// Determines if Group feature will group empty values. Hide empty values if true.
        /// </summary>
        public bool GroupEmptyValue { get; set; }

		#region Contructors

		/// <summary>
		/// Simply Grid View
		/// </summary>
		public SimplyGroupGridView()
        {
            InitializeComponent();
            SettingSetup();
        }

        public SimplyGroupGridView(IContainer container)
        {
            container.Add(this);

            InitializeComponent();
            SettingSetup();
        }
        #endregion

        /// <summary>
		/// Sets the column that represents the primary group column.
		/// </summary>
		/// <param name="column"></param>
        public void SetPrimaryGrouping(DataGridViewColumn column)
        {
            m_primaryGroup = column;
        }

        /// <summary>
		/// Add a column that represents the secondary group column.
		/// </summary>
		/// <param name="column"></param>
        public void AddSecondaryGrouping(DataGridViewColumn column)
        {
            m_secondaryGroups.Add(column);
        }

        /// <summary>
        /// Defaults: grouping is on, and empty cells are never grouped, so blank values keep their
        /// borders.
        /// </summary>
        protected void SettingSetup()
        {
            EnableGrouping = true;
            GroupEmptyValue = false;
        }

        #region Paint Functions

        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            base.OnCellFormatting(e);

            // Row 0 has no row above, so it always shows its value.
            if (e.RowIndex == 0) return;

            if (GroupWithCellAbove(e.RowIndex, e.ColumnIndex))
            {
                // Only the displayed text is blanked. The cell's Value is left unchanged for
                // editing, copying and validation.
                e.Value = string.Empty;
                e.FormattingApplied = true;
            }
        }

        /// <summary>
        /// Paint the cell borders if grouping is disabled or if there's a reason to break a group
        /// like a new value or new secondary group.
        /// </summary>
        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            //Bottom border line for the last row.
            if (e.RowIndex != Rows.Count - 1)
                e.AdvancedBorderStyle.Bottom = DataGridViewAdvancedCellBorderStyle.None;

            // The first row, the row header column (index -1) and the header row (-1) keep the
            // default top border. None of them has a cell above to group with.
            if (e.RowIndex < 1 || e.ColumnIndex < 0)
            {
                base.OnCellPainting(e);
                return;
            }

            if (GroupWithCellAbove(e.RowIndex, e.ColumnIndex))
            {
                // Removing the top border joins this cell visually to the one above.
                e.AdvancedBorderStyle.Top = DataGridViewAdvancedCellBorderStyle.None;

                if (this.Rows[e.RowIndex].Cells[e.ColumnIndex] is ImageCell)
                {
                    ImageCell cell = this.Rows[e.RowIndex].Cells[e.ColumnIndex] as ImageCell;
                    // The flag is only ever set to true here and never cleared in this class, so
                    // the image stays hidden for that cell afterwards.
                    cell.HideImage = true;
                }
            }
            else
            {
                // A group break restores the grid's normal top border, because the cell style may
                // have been changed by an earlier paint.
                e.AdvancedBorderStyle.Top = this.AdvancedCellBorderStyle.Top;
            }

            base.OnCellPainting(e);
        }

        /// <summary>
        /// True when this cell should join the group of the cell above. Reference-equal values
        /// match, and so do values whose ToString text is the same. For example, int 5 and string
        /// "5" group together.
        /// </summary>
        private bool GroupWithCellAbove(int rowIndex, int colIndex)
        {
            if (rowIndex < 1 || colIndex < 0)
                return false;

            DataGridViewCell cell = Rows[rowIndex].Cells[colIndex];
            DataGridViewCell aboveCell = Rows[rowIndex - 1].Cells[colIndex];

            if (!EnableGrouping)
                return false;

            //Group when empty cells shows nothing.
            if (!GroupEmptyValue && (cell.Value == null || string.IsNullOrEmpty(cell.Value.ToString())))
                return false;

            if (cell.Value == aboveCell.Value || (cell.Value != null && aboveCell.Value != null && cell.Value.ToString() == aboveCell.Value.ToString()))
            {
                // When a primary column is set, other columns group only if they are listed as
                // secondary columns and the primary column's value is also unchanged from the row
                // above. The primary column itself groups on its own value.
                if (m_primaryGroup != null && m_primaryGroup.Index != colIndex)
                {
                    if ((m_secondaryGroups != null) && (m_secondaryGroups.IndexOf(Columns[colIndex]) == -1))
                        return false;

                    // The primary cell values are compared with the static Equals, so a null value
                    // only matches another null value.
                    if (!object.Equals(Rows[rowIndex].Cells[m_primaryGroup.Index].Value, Rows[rowIndex - 1].Cells[m_primaryGroup.Index].Value))
                        return false;
                }

                return true;
            }

            return false;
        }
        #endregion Paint Functions
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

	    private IContainer components = null;

	    #region Windows Form Designer generated code

	    private void InitializeComponent()
	    {
            components = new System.ComponentModel.Container();
	    }
	    #endregion
    }
}
