namespace Sage.Zenvato.UI.Controls
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// A panel whose single-line border (BorderStyle FixedSingle) is drawn in BorderColor.
    /// </summary>
    [DesignTimeVisible(true)]
    public class ZenvatoPanel : Panel
    {
        private Color m_borderColor = SystemColors.ControlDark;

        public ZenvatoPanel()
        {
            this.SetStyle(ControlStyles.ResizeRedraw, true);
        }

        [Category("Appearance")]
        public Color BorderColor
        {
            get { return m_borderColor; }
            set
            {
                m_borderColor = value;
                this.Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (this.BorderStyle == BorderStyle.FixedSingle)
            {
                // The system border is drawn outside the client area; the coloured one covers the
                // client area's outer line.
                using (Pen pen = new Pen(m_borderColor))
                {
                    e.Graphics.DrawRectangle(pen, 0, 0, this.ClientSize.Width - 1, this.ClientSize.Height - 1);
                }
            }
        }
    }
}
