/*
 * ToolStrip renderer that paints button and split-button backgrounds as rounded rectangles. Each
 * background becomes a rectangle, a GraphicsPath from GetRoundedRectPath and one of four states,
 * and DrawButton paints it either as a themed push button clipped to the path or, without visual
 * styles, as a flat fill with an outline. Split buttons get two paths rounded only on their outer
 * corners, plus a divider line and a drop-down arrow.
 */
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Drawing.Drawing2D;
using System.Drawing;

namespace Sage.Zenvato.UI.Controls
{
    public class RoundedButtonToolStripRenderer : ToolStripSystemRenderer
    {
        /// <summary>
        /// With a radius of 3, each corner arc sits in a 6 by 6 square.
        /// </summary>
        protected const int cornerRadius = 3;
        /// <summary>
        /// Subtracted from width and height so the outline's right and bottom edges stay inside the
        /// item; a 24 by 22 item gives a 23 by 21 rectangle.
        /// </summary>
        protected const int inset = 1;

        protected const int angle0 = 0;
        protected const int angle90 = 90;
        protected const int angle180 = 180;
        protected const int angle270 = 270;

        /// <summary>
        /// The divider between split-button halves runs from y = 3 down to the item height minus 4.
        /// </summary>
        protected const int startY = 3;
        protected const int endY = 4;

        private enum ButtonState
        {
            Normal,
            Hot,
            Pushed,
            Inactive
        }

        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
            DrawRoundedButton(e);
        }

        protected override void OnRenderSplitButtonBackground(ToolStripItemRenderEventArgs e)
        {
            ToolStripSplitButton splitButton = e.Item as ToolStripSplitButton;

            // Items that are not split buttons get no background here.
            if (splitButton != null)
                DrawRoundedSplitButton(e, splitButton);
        }

        private void DrawRoundedButton(ToolStripItemRenderEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            Rectangle rect = new Rectangle(0, 0, e.Item.Width - inset, e.Item.Height - inset);

            using (GraphicsPath path = GetRoundedRectPath(rect, cornerRadius))
            {
                ButtonState state = ButtonState.Normal;

                // Disabled takes priority over pressed, and pressed over selected (hot).
                if (!e.Item.Enabled)
                    state = ButtonState.Inactive;
                else if (e.Item.Pressed)
                    state = ButtonState.Pushed;
                else if (e.Item.Selected)
                    state = ButtonState.Hot;

                DrawButton(g, rect, path, state);
            }
        }

        private void DrawRoundedSplitButton(ToolStripItemRenderEventArgs e, ToolStripSplitButton splitButton)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            Rectangle rectA = new Rectangle(0, 0, splitButton.ButtonBounds.Width - inset, e.Item.Height - inset);
            Rectangle rectB = new Rectangle(splitButton.ButtonBounds.Width, 0, splitButton.DropDownButtonBounds.Width, e.Item.Height - inset);

            // The flags are topLeft, topRight, bottomLeft and bottomRight, so the main part rounds
            // only its left corners and the drop-down part only its right ones; together they read
            // as one button.
            using (GraphicsPath pathA = GetRoundedRectPath(rectA, cornerRadius, true, false, true, false))
            using (GraphicsPath pathB = GetRoundedRectPath(rectB, cornerRadius, false, true, false, true))
            {
                // Split halves have no inactive state; each half follows its own pressed and
                // selected flags.
                ButtonState stateA = (splitButton.ButtonPressed ? ButtonState.Pushed : (splitButton.ButtonSelected ? ButtonState.Hot : ButtonState.Normal));
                ButtonState stateB = (splitButton.DropDownButtonPressed ? ButtonState.Pushed : (splitButton.DropDownButtonSelected ? ButtonState.Hot : ButtonState.Normal));

                DrawButton(g, rectA, pathA, stateA);
                DrawButton(g, rectB, pathB, stateB);

                // split
                using (Pen pen = new Pen(SystemColors.ButtonShadow))
                    g.DrawLine(pen, splitButton.ButtonBounds.Right, startY, splitButton.ButtonBounds.Right, e.Item.Height - endY);

                // arrow
                int N = 3;

                // The arrow is a downward triangle centred in the drop-down part; N / 2 is integer
                // division, so with N = 3 and a centre of (35, 10) the points are (32, 9), (38, 9)
                // and (35, 11).
                int xPos = rectB.Left + (rectB.Width / 2);
                int yPos = rectB.Top + (rectB.Height / 2);

                Point[] arrows = new Point[]{
                                new Point(xPos - N, yPos - (N / 2)),
                                new Point(xPos + N, yPos - (N / 2)),
                                new Point(xPos, yPos + (N / 2))};

                using (SolidBrush brush = new SolidBrush(SystemColors.ControlText))
                    g.FillPolygon(brush, arrows);
            }
        }

        private void DrawButton(Graphics g, Rectangle bounds, GraphicsPath path, ButtonState state)
        {
            if (Application.RenderWithVisualStyles)
            {
                PushButtonState pushButtonState = PushButtonState.Normal;

                if (state == ButtonState.Inactive)
                    pushButtonState = PushButtonState.Disabled;
                else if (state == ButtonState.Pushed)
                    pushButtonState = PushButtonState.Pressed;
                else if (state == ButtonState.Hot)
                    pushButtonState = PushButtonState.Hot;

                // The old clip is kept and restored so later drawing is not confined to this
                // button's path.
                Region oldClip = g.Clip;

                g.SetClip(path);
                // Drawing one pixel larger on each side pushes the themed button's square edge
                // outside the clip, so only the rounded interior shows.
                ButtonRenderer.DrawButton(g, new Rectangle(bounds.X - 1, bounds.Y - 1, bounds.Width + 2, bounds.Height + 2), pushButtonState);
                g.Clip = oldClip;
            }
            else
                DrawButtonClassic(g, bounds, path, state);
        }

        /// <summary>
        /// Used when visual styles are off: fill by state, then outline in the highlight colour
        /// when hot or pushed.
        /// </summary>
        private void DrawButtonClassic(Graphics g, Rectangle bounds, GraphicsPath path, ButtonState state)
        {
            Color color = SystemColors.Control;

            if (state == ButtonState.Hot)
                color = ControlPaint.Light(SystemColors.Control);
            else if (state == ButtonState.Pushed)
                color = SystemColors.ControlDark;

            using (SolidBrush brush = new SolidBrush(color))
                g.FillPath(brush, path);

            using (Pen pen = new Pen((state == ButtonState.Hot || state == ButtonState.Pushed) ? SystemColors.Highlight : SystemColors.ButtonShadow))
                g.DrawPath(pen, path);
        }

        private GraphicsPath GetRoundedRectPath(Rectangle bounds, int radius, bool topLeft = true, bool topRight = true, bool bottomLeft = true, bool bottomRight = true)
        {
            // GDI+ angles run clockwise from the positive x axis, so arcs starting at 180, 270, 0
            // and 90 degrees, each sweeping 90, trace the top-left, top-right, bottom-right and
            // bottom-left corners in that order.
            GraphicsPath path = new GraphicsPath();

            int diameter = radius * 2;

            // A square corner is a zero-length line at the corner point, so the figure still
            // passes through that point before the next segment.
            if (topLeft)
                path.AddArc(bounds.X, bounds.Y, diameter, diameter, angle180, angle90);
            else
                path.AddLine(bounds.X, bounds.Y, bounds.X, bounds.Y);

            if (topRight)
                path.AddArc(bounds.Right - diameter, bounds.Y, diameter, diameter, angle270, angle90);
            else
                path.AddLine(bounds.Right, bounds.Y, bounds.Right, bounds.Y);

            if (bottomRight)
                path.AddArc(bounds.Right - diameter, bounds.Bottom - diameter, diameter, diameter, angle0, angle90);
            else
                path.AddLine(bounds.Right, bounds.Bottom, bounds.Right, bounds.Bottom);

            if (bottomLeft)
                path.AddArc(bounds.X, bounds.Bottom - diameter, diameter, diameter, angle90, angle90);
            else
                path.AddLine(bounds.X, bounds.Bottom, bounds.X, bounds.Bottom);

            // Closing joins the last corner back to the first, completing the left edge.
            path.CloseFigure();

            return path;
        }
    }
}
