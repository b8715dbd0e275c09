using System;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.Zenvato.UI.Controls
{
    /// <summary>
    /// The borderless window in which ZenvatoToolTipController shows a control's tip, just
    /// below the mouse pointer, instead of the standard tooltip.
    /// </summary>
    public class TooltipWindow : Form
    {
        public enum TooltipMode
        {
            Hint
        }

        private readonly TooltipMode m_mode;
        private readonly Label m_label;

        public TooltipWindow(TooltipMode mode)
        {
            m_mode = mode;
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.TopMost = true;
            this.BackColor = SystemColors.Info;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            m_label = new Label();
            m_label.AutoSize = true;
            m_label.ForeColor = SystemColors.InfoText;
            m_label.Padding = new Padding(2);
            this.Controls.Add(m_label);
        }

        public TooltipMode Mode
        {
            get { return m_mode; }
        }

        /// <summary>The window never takes the focus from the control under the pointer.</summary>
        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        /// <summary>Shows the text just below the mouse pointer.</summary>
        public void ShowHint(string text)
        {
            m_label.Text = text;
            Point p = Cursor.Position;
            this.Location = new Point(p.X, p.Y + 20);
            if (!this.Visible)
            {
                this.Show();
            }
        }
    }
}
