using System;
using System.Drawing;
using System.Windows.Forms;
using Sage.Zenvato.UI.Controls;

namespace Sage.Zenvato.UI.Users.PriteBex
{
    /// <summary>
    /// The text box a DataGridViewAlwaysVisibleTextBoxCell edits in: it passes each change to its
    /// column (EditingControlTextChanged) and can show a warning mark while the text is not valid.
    /// </summary>
    public class TextBoxWithWarningIcon : DataGridViewTextBoxEditingControl
    {
        private readonly PictureBox m_warning = new PictureBox
        {
            Image = SystemIcons.Warning.ToBitmap(),
            SizeMode = PictureBoxSizeMode.Zoom,
            Visible = false,
            Cursor = Cursors.Default,
        };

        public TextBoxWithWarningIcon()
        {
            Controls.Add(m_warning);
        }

        public bool ShowWarningIcon
        {
            get { return m_warning.Visible; }
            set { m_warning.Visible = value; }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            int size = Math.Max(8, ClientSize.Height - 2);
            m_warning.Bounds = new Rectangle(ClientSize.Width - size - 1, 1, size, size);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            DataGridView grid = EditingControlDataGridView;
            if (grid?.CurrentCell != null && grid.Columns[grid.CurrentCell.ColumnIndex] is DataGridViewAlwaysVisibleTextBoxColumn column)
            {
                column.OnTextChanged(this, e);
            }
        }
    }
}
