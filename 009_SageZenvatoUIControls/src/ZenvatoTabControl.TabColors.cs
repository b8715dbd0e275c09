using System.Drawing;
using System.Windows.Forms;

namespace Sage.Zenvato.UI.Controls
{
    // The tab colours Users and Roles (018) gives its tab control: the tabs are drawn in them.
    public partial class ZenvatoTabControl
    {
        private Color m_tabBackColor = SystemColors.Control;
        private Color m_tabBorderColor = SystemColors.ControlDark;
        private Color m_tabForeColor = SystemColors.ControlText;
        private Color m_tabSelectedBackColor = SystemColors.Window;
        private Color m_tabSelectedBorderColor = SystemColors.ControlDark;
        private Color m_tabSelectedForeColor = SystemColors.ControlText;

        public Color TabBackColor { get { return m_tabBackColor; } set { m_tabBackColor = value; OwnerDrawn(); } }
        public Color TabBorderColor { get { return m_tabBorderColor; } set { m_tabBorderColor = value; OwnerDrawn(); } }
        public Color TabForeColor { get { return m_tabForeColor; } set { m_tabForeColor = value; OwnerDrawn(); } }
        public Color TabSelectedBackColor { get { return m_tabSelectedBackColor; } set { m_tabSelectedBackColor = value; OwnerDrawn(); } }
        public Color TabSelectedBorderColor { get { return m_tabSelectedBorderColor; } set { m_tabSelectedBorderColor = value; OwnerDrawn(); } }
        public Color TabSelectedForeColor { get { return m_tabSelectedForeColor; } set { m_tabSelectedForeColor = value; OwnerDrawn(); } }

        /// <summary>How far the selected tab is raised above the others, in pixels.</summary>
        public int TabSelectionVerticalShift { get; set; }

        private void OwnerDrawn()
        {
            DrawMode = TabDrawMode.OwnerDrawFixed;
            Invalidate();
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            bool selected = e.Index == SelectedIndex;
            Rectangle bounds = e.Bounds;
            if (selected) bounds.Offset(0, -TabSelectionVerticalShift);
            using (var back = new SolidBrush(selected ? m_tabSelectedBackColor : m_tabBackColor))
            using (var border = new Pen(selected ? m_tabSelectedBorderColor : m_tabBorderColor))
            {
                e.Graphics.FillRectangle(back, bounds);
                e.Graphics.DrawRectangle(border, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
            }
            TextRenderer.DrawText(e.Graphics, TabPages[e.Index].Text, Font, bounds, selected ? m_tabSelectedForeColor : m_tabForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
