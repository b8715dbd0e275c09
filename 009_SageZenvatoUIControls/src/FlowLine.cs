using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Sage.Zenvato.UI.Controls
{
    /// <summary>
    /// A line drawn across the control (Horizontal) or down it, in the fore colour and LineWidth
    /// thick, through its middle; with ArrowOnEnd it ends in an arrow head ArrowSize line-widths big.
    /// Dialogs use it as a divider between groups.
    /// </summary>
    public class FlowLine : Control
    {
        private bool m_horizontal = true;
        private bool m_arrowOnEnd;
        private int m_arrowSize = 1;
        private int m_lineWidth = 1;

        public FlowLine()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public bool Horizontal
        {
            get { return m_horizontal; }
            set { m_horizontal = value; Invalidate(); }
        }

        public bool ArrowOnEnd
        {
            get { return m_arrowOnEnd; }
            set { m_arrowOnEnd = value; Invalidate(); }
        }

        public int ArrowSize
        {
            get { return m_arrowSize; }
            set { m_arrowSize = value; Invalidate(); }
        }

        public int LineWidth
        {
            get { return m_lineWidth; }
            set { m_lineWidth = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (var pen = new Pen(ForeColor, m_lineWidth))
            {
                if (m_arrowOnEnd)
                    pen.CustomEndCap = new AdjustableArrowCap(m_arrowSize * 3, m_arrowSize * 3);
                if (m_horizontal)
                    e.Graphics.DrawLine(pen, 0, Height / 2, Width - 1, Height / 2);
                else
                    e.Graphics.DrawLine(pen, Width / 2, 0, Width / 2, Height - 1);
            }
        }
    }
}
