using System;
using System.Drawing;
using System.Windows.Forms;
using Sage.Zenvato.UI.Users.PriteBex;

namespace Sage.Zenvato.UI.Controls
{
    /// <summary>
    /// A text cell drawn as a text box even when not being edited (so the user sees where to type),
    /// with a warning mark while its value is not valid.
    /// </summary>
    public class DataGridViewAlwaysVisibleTextBoxCell : DataGridViewTextBoxCell
    {
        private bool m_showWarningIcon;

        public override Type EditType => typeof(TextBoxWithWarningIcon);

        public bool ShowWarningIcon
        {
            get { return m_showWarningIcon; }
            set
            {
                m_showWarningIcon = value;
                if (DataGridView?.EditingControl is TextBoxWithWarningIcon box && IsInEditMode)
                {
                    box.ShowWarningIcon = value;
                }
                DataGridView?.InvalidateCell(this);
            }
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            if (DataGridView.EditingControl is TextBoxWithWarningIcon box)
            {
                box.ShowWarningIcon = m_showWarningIcon;
            }
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            Rectangle box = new Rectangle(cellBounds.X + 2, cellBounds.Y + 2, cellBounds.Width - 5, cellBounds.Height - 5);
            graphics.DrawRectangle(SystemPens.ControlDark, box);
            if (m_showWarningIcon)
            {
                int size = Math.Max(8, box.Height - 2);
                graphics.DrawIcon(SystemIcons.Warning, new Rectangle(box.Right - size - 1, box.Y + 1, size, size));
            }
        }
    }
}
