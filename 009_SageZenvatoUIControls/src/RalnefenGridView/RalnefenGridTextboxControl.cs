using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Sage.Zenvato.UI.Controls.RalnefenGridView
{
    [DesignTimeVisibleAttribute(true)]
    public class RalnefenGridTextboxControl : ZenvatoTextBox
    {
        protected CustomEditCtrlBordersToDraw mDrawCustomBorders;
        protected Color mCustomBorderColor = Color.Empty;

        /// <summary>
        /// constructor for textboc control
        /// </summary>
        public RalnefenGridTextboxControl()
        {
        }

        /// <summary>
        /// get or set the custom border property for the grid's edit control
        /// this lets you draw customizable borders when editing mode is active in the grid
        /// </summary>
        public CustomEditCtrlBordersToDraw DrawCustomBorders
        {
            get { return mDrawCustomBorders; }
            set { mDrawCustomBorders = value; }
        }

        /// <summary>
        /// Get or set our custom border color.  This is the color of our custom border as defined
        /// by the DrawCustomBorders property.
        /// </summary>
        public Color CustomBorderColor
        {
            get { return mCustomBorderColor; }
            set { mCustomBorderColor = value; }
        }

        /// <summary>
        /// Paint all our custom defined borders by our DrawCustomBorders property
        /// </summary>
        protected void PaintCustomBorders()
        {
            try
            {
                using (Graphics grfx = this.CreateGraphics())
                {
                    // Width and height are reduced by one because DrawRectangle covers one extra
                    // pixel on the right and bottom edges.
                    Rectangle rect = new Rectangle(0, 0, this.Size.Width - 1, this.Size.Height - 1);

                    using (SolidBrush myBrush = new SolidBrush(this.BackColor))
                    {
                        using (SolidBrush bmyBrush = new SolidBrush(CustomBorderColor))
                        {
                            // The whole outline is first painted in the back colour so that any
                            // side not selected below is cleared.
                            grfx.DrawRectangle(new Pen(myBrush, 1), rect);

                            // Each side is a separate flag, so any combination of the four sides
                            // can be drawn.
                            if ((this.DrawCustomBorders & CustomEditCtrlBordersToDraw.Left) == CustomEditCtrlBordersToDraw.Left)
                                grfx.DrawLine(new Pen(bmyBrush, 1), rect.Left, rect.Top, rect.Left, rect.Bottom);

                            if ((this.DrawCustomBorders & CustomEditCtrlBordersToDraw.Right) == CustomEditCtrlBordersToDraw.Right)
                                grfx.DrawLine(new Pen(bmyBrush, 1), rect.Right, rect.Top, rect.Right, rect.Bottom);

                            if ((this.DrawCustomBorders & CustomEditCtrlBordersToDraw.Top) == CustomEditCtrlBordersToDraw.Top)
                                grfx.DrawLine(new Pen(bmyBrush, 1), rect.Left, rect.Top, rect.Right, rect.Top);

                            if ((this.DrawCustomBorders & CustomEditCtrlBordersToDraw.Bottom) == CustomEditCtrlBordersToDraw.Bottom)
                                grfx.DrawLine(new Pen(bmyBrush, 1), rect.Left, rect.Bottom, rect.Right, rect.Bottom);
                        }
                    }
                }
            }
            // ignore any GDI+ errors
            catch { }
        }

        /// <summary>
        /// class method override for processing Windows commands.
        /// </summary>
        /// <param name="m">window message to process</param>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                // windows paint command so let's paint our custom borders if we need them.
                case (int)NativeMethods.WmNoToolsApi.WM_PAINT:
                    // The default paint runs first so the borders are drawn on top of the text
                    // box's own rendering.
                    base.WndProc(ref m);

                    if (DrawCustomBorders == CustomEditCtrlBordersToDraw.None)
                        return;

                    // the 3d border takes care of this.
                    if (this.BorderStyle == BorderStyle.Fixed3D)
                        return;

                    // Requesting borders without setting a colour throws on every paint message.
                    if (CustomBorderColor == Color.Empty)
                        throw new ArgumentException("No border color found painting textbox", "Property is CustomBorderColor");

                    PaintCustomBorders();
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            EditingControlValueChanged = true;
            // The grid is only notified while it hosts this control; it is null before then.
            if (EditingControlDataGridView != null)
                EditingControlDataGridView.NotifyCurrentCellDirty(true);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
        }
    }
}
