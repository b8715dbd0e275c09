using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Sage.Zenvato.DataTypes.Open;

namespace Sage.Zenvato.UI.Open
{
    /// <summary>
    /// The base of the company-choosing windows (Open Company's folder list): the derived window's grid
    /// (CompanyGrid, its columns bound to SageDriveIcon, Name, LastModified and Path) shows the companies
    /// it is given (SetCompanyList); SetSelected takes the company of the grid's current row as Selected
    /// (none when no row is current); a letter typed in the grid moves to the next company whose name
    /// starts with it (GridKeyDown).
    /// </summary>
    public class BaseCompanyDialog : ZenvatoDialog
    {
        private const string COLUMN_INFO = "CompanyPathInfo";

        /// <summary>A company that Sage Drive doesn't share shows a blank picture: the grid's image cell under Mono
        /// can't show an empty (DBNull) value.</summary>
        private static readonly Image NoSageDriveIcon = new Bitmap(1, 1);

        /// <summary>The derived window's company grid.</summary>
        protected DataGridView CompanyGrid { get; set; }

        /// <summary>The company chosen (SetSelected), or null.</summary>
        public CompanyPathInfo Selected { get; private set; }

        protected void SetCompanyList(IEnumerable<CompanyPathInfo> companies)
        {
            var table = new DataTable();
            table.Columns.Add("SageDriveIcon", typeof(Image));
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("LastModified", typeof(DateTime));
            table.Columns.Add("Path", typeof(string));
            table.Columns.Add(COLUMN_INFO, typeof(CompanyPathInfo));
            foreach (CompanyPathInfo company in companies)
                table.Rows.Add(SageDriveIcon(company.SageDriveStatus), company.Name, company.LastModified, company.Path, company);
            CompanyGrid.DataSource = table;
            Selected = null;
        }

        protected void SetSelected()
        {
            DataGridViewRow row = CompanyGrid.CurrentRow;
            DataRowView item = row == null ? null : row.DataBoundItem as DataRowView;
            Selected = item == null ? null : item[COLUMN_INFO] as CompanyPathInfo;
        }

        protected void GridKeyDown(KeyEventArgs e)
        {
            char letter = (char)e.KeyValue;
            if (e.Control || e.Alt || !char.IsLetterOrDigit(letter) || CompanyGrid.Rows.Count == 0)
                return;
            int start = CompanyGrid.CurrentRow == null ? -1 : CompanyGrid.CurrentRow.Index;
            for (int i = 1; i <= CompanyGrid.Rows.Count; i++)
            {
                DataGridViewRow row = CompanyGrid.Rows[(start + i) % CompanyGrid.Rows.Count];
                DataRowView item = row.DataBoundItem as DataRowView;
                string name = item == null ? null : item["Name"] as string;
                if (!string.IsNullOrEmpty(name) && char.ToUpperInvariant(name[0]) == char.ToUpperInvariant(letter))
                {
                    CompanyGrid.CurrentCell = row.Cells[CompanyGrid.Columns.GetFirstColumn(DataGridViewElementStates.Visible).Index];
                    e.Handled = true;
                    return;
                }
            }
        }

        private static Image SageDriveIcon(CompanyPathInfo.SAGE_DRIVE_STATUS status)
        {
            switch (status)
            {
                case CompanyPathInfo.SAGE_DRIVE_STATUS.SHARED: return Properties.Resources.icon_sagedrive_shared;
                case CompanyPathInfo.SAGE_DRIVE_STATUS.PAUSED: return Properties.Resources.icon_sagedrive_paused;
                default: return NoSageDriveIcon;
            }
        }
    }
}
