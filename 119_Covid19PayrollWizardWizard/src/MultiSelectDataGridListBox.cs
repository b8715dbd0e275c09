/*
 * A DataGridView subclass that acts as a checkbox list: a row's selection is mirrored by the
 * boolean cell in the column named "Selected". A left click or Space toggles a row and writes its
 * new state into that cell. Up and Down move the current cell without changing the selection, Tab
 * leaves the grid, and Return clicks the form's AcceptButton. After a data-source reset, the row
 * selection is rebuilt from the cell values.
 */
using System;
using System.Windows.Forms;

namespace Covid19PayrollWizard.Wizard
{
    internal class MultiSelectDataGridListBox : DataGridView
    {
        /// <summary>
        /// The grid needs a column named "Selected"; if there is none, Columns returns null and
        /// reading Index throws.
        /// </summary>
        private int FindSelectedColumnIndex()
        {
            return Columns["Selected"].Index;
        }

        /// <summary>
        /// Forces the focus rectangle to be drawn even when the system hides keyboard cues.
        /// </summary>
        protected override bool ShowFocusCues
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// A hit test outside any data row gives -1, which the check ignores. The cell is set to
        /// the row's new Selected value so the checkbox stays in step with it.
        /// </summary>
        protected void ToggleRowSelected(int nRow)
        {
            if (nRow >= 0)
            {
                int nSelectedColumn = FindSelectedColumnIndex();

                this.Rows[nRow].Selected = !this.Rows[nRow].Selected;

                // Manually update the underlying data, which should result in the check box
                // getting redrawn.
                this.Rows[nRow].Cells[nSelectedColumn].Value = this.Rows[nRow].Selected;
            }
        }

        /// <summary>
        /// Because base.OnMouseDown is not called, the grid's default click selection and editing
        /// do not run, and only the toggle happens.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                DataGridView.HitTestInfo hti = this.HitTest(e.X, e.Y);

                ToggleRowSelected(hti.RowIndex);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Every key is marked handled and the base handler is never called, so keys not listed
            // below do nothing.
            e.Handled = true;

            if (e.KeyCode == Keys.Tab)
            {
                bool bForward = true;
                if (e.Shift)
                {
                    bForward = false;
                }

                Form frm = this.FindForm();
                if (frm != null)
                {
                    // Tab steps forward and Shift+Tab steps back, stopping only at tab stops,
                    // searching nested controls and wrapping around.
                    frm.SelectNextControl(this, bForward, true, true, true);
                }
            }
            else if (e.KeyCode == Keys.Space)
            {
                DataGridViewCell dgvc = this.CurrentCell;
                if (dgvc != null)
                {
                    ToggleRowSelected(dgvc.RowIndex);
                }
            }
            else if (e.KeyCode == Keys.Up)
            {
                DataGridViewCell dgvc = this.CurrentCell;
                if (dgvc != null)
                {
                    int nRowIndex = dgvc.RowIndex - 1;
                    if (nRowIndex >= 0)
                    {
                        // Moves the current cell without validating it and without changing which
                        // rows are selected.
                        this.SetCurrentCellAddressCore(CurrentCell.ColumnIndex, nRowIndex, true, false, false);
                    }
                }
            }
            else if (e.KeyCode == Keys.Down)
            {
                DataGridViewCell dgvc = this.CurrentCell;
                if (dgvc != null)
                {
                    int nRowIndex = dgvc.RowIndex + 1;
                    if (nRowIndex < Rows.Count)
                    {
                        this.SetCurrentCellAddressCore(CurrentCell.ColumnIndex, nRowIndex, true, false, false);
                    }
                }
            }
            else if (e.KeyCode == Keys.Return)
            {
                Form frm = this.FindForm();
                if (frm != null)
                {
                    // In the wizard form the AcceptButton is NextButton, so Return moves to the
                    // next page.
                    frm.AcceptButton.PerformClick();
                }
            }
        }
        

        protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
        {
            // Only a full reset rebuilds the selection; item-level changes leave it as it is.
            if (e.ListChangedType == System.ComponentModel.ListChangedType.Reset)
            {
                this.ClearSelection();

                int nIsSelectedColumn = FindSelectedColumnIndex();

                foreach (DataGridViewRow dgvr in this.Rows)
                {
                    // Null and DBNull cells leave their row unselected after the ClearSelection
                    // call above.
                    if (dgvr.Cells[nIsSelectedColumn].Value != null && dgvr.Cells[nIsSelectedColumn].Value != DBNull.Value)
                    {
                        dgvr.Selected = (bool)dgvr.Cells[nIsSelectedColumn].Value;
                    }
                }

                // If no rows are selected, the UserInterface doesn't permit the user to be able
                // to CHECK one of the check boxes to select a row. That's a catch-22.
                //
                // WORKAROUND: Just set the current cell to the first row, in the column after the Selected column.
                int nSelectedColumnTemp = FindSelectedColumnIndex();
                // With "Selected" at column 0, this sets the current cell to column 1 of row 0.
                SetCurrentCellAddressCore(nSelectedColumnTemp + 1, 0, true, false, false);
            }
                        
            // The base handler runs last, so DataBindingComplete subscribers see the rebuilt
            // selection.
            base.OnDataBindingComplete(e);
        }
    }
}
