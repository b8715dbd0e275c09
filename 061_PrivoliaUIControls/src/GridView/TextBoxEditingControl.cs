/*
 * Customises the text box that a DataGridView hosts while a cell is being edited. A paste is
 * forwarded to the owning SimplyGridView before the default handling runs. Enter runs the column's
 * drill action when the column has one, and Escape can restore the cell's formatted value. Each
 * text change is reported to the TextColumn being edited. All of these lookups go through the
 * current cell of EditingControlDataGridView, so they expect a cell to be in edit mode.
 */
using System;
using System.Windows.Forms;

namespace Privolia.UI.Controls.GridView
{
    public class TextBoxEditingControl : DataGridViewTextBoxEditingControl
    {
        /// <summary>
        /// Defaults to true, so Escape is handled here unless a caller turns it off.
        /// </summary>
        bool m_processEscape = true;

        #region Constructors

        public TextBoxEditingControl()
        {
            Multiline = true;
            Padding = new Padding(0, 0, 0, 0);
        }

        #endregion

        #region Properties

        public bool ProcessEscape
        {
            get { return m_processEscape; }
            set { m_processEscape = value; }
        }

        #endregion

        #region Methods

        protected override void WndProc(ref Message m)
        {
            const Int32 wm_paste = 770;

            // intercept the paste message
            if (m.Msg == wm_paste && EditingControlDataGridView as SimplyGridView != null)
                ((SimplyGridView)EditingControlDataGridView).HandleGridPaste();

            // The grid's paste handler runs first, and the message still reaches the default
            // handler, so the text box also performs its own paste.
            base.WndProc(ref m);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Return)
            {
                if (EnterKeyPressed())
                {
                    return true;
                }
            }

            if (ProcessEscape && keyData == Keys.Escape &&
                EditingControlDataGridView != null && EditingControlDataGridView.CurrentCell != null)
            {
                // Resets the editor text to the cell's displayed value and returns true, so base
                // processing never sees this Escape.
                Text = EditingControlDataGridView.CurrentCell.FormattedValue.ToString();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);

            TextColumn column = EditingControlDataGridView.Columns[EditingControlDataGridView.CurrentCell.ColumnIndex] as TextColumn;
            if (column != null)
                column.OnEditValueChanged(EditingControlDataGridView.CurrentCell.RowIndex, Text);
        }

        protected virtual bool EnterKeyPressed()
        {
            ISimplyGridColumn column = EditingControlDataGridView.Columns[EditingControlDataGridView.CurrentCell.ColumnIndex] as ISimplyGridColumn;
            if (column != null && column.ColumnDrillInfo != null)
            {
                // A drill action consumes Enter. A column without drill info returns false, so the
                // default Enter handling continues.
                column.ColumnDrillInfo.DrillClicked();
                return true;
            }

            return false;
        }

        #endregion
    }
}
