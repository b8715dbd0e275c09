/*
 * Draws a small drop-down arrow button with no text, for use inside composite controls. Mouse,
 * enable and press events move the State property between Normal, Hot, Pressed and Disabled, and
 * every change triggers a repaint through Invalidate. OnPaint uses the visual-style combo renderer
 * when it is available and the flat style is Standard; otherwise it draws the border itself, then
 * an arrow whose offset, colour and size depend on State and FlatStyle. Text, ForeColor, scaling
 * and focus are pinned: text reads as empty, the colour stays ControlText, size ignores scaling
 * and focus goes to the parent.
 */
namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    using System;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Text;
    using VisualStyles = System.Windows.Forms.VisualStyles;

    #region SageDropDownButton

    /// <summary>
    /// A Generic supplementary class for Sage.DALRONO.ACS.Framework.UI.Controls that can be used by 
    /// other Sage.DALRONO.ACS.Framework.UI.Controls to construct other "Compostite" components that
    /// have the consistent look and feel of ItemXceed.
    /// </summary>
    [ToolboxItem(false)]
    public class SageDropDownButton : Button
    {
        #region Local Data

        #region Constants

        /// <summary>
        /// Number of arrow rows in Standard style; other flat styles use one row fewer.
        /// </summary>
        private const int nArrowSize = 4;

        #endregion

        #region Member Variables

        VisualStyles.ComboBoxState m_state = VisualStyles.ComboBoxState.Normal;

        #endregion

        #endregion

        #region Functions

        #region Constructor

        public SageDropDownButton()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The current state of the combo button, normal, hot, pressed, disabled.
        /// </summary>
        protected VisualStyles.ComboBoxState State
        {
            get { return m_state; }
            set
            {
                // Invalidate is called only on a real change, so repeated hover events set Hot
                // without redrawing.
                if (m_state != value)
                {
                    m_state = value;
                    Invalidate();
                }
            }
        }

        [Browsable(true)]
        [ReadOnly(true)]
        [Description("SageDropDownButton.Text property is ignored.")]
        public override string Text
        {
            // The getter always returns an empty string and the setter ignores its value, so the
            // button never shows a caption.
            get { return ""; }
            set { }
        }

        #endregion

        #region Overrides

        protected override void OnPaint(PaintEventArgs pe)
        {
            // The renderer draws the full themed button, including pressed and hot looks, so the
            // manual drawing below is used only without visual styles or with Flat or Popup style.
            if (ComboBoxRenderer.IsSupported && FlatStyle == FlatStyle.Standard)
            {
                Rectangle r = ClientRectangle;
                ComboBoxRenderer.DrawDropDownButton(pe.Graphics, r, State);
                return;
            }

            DrawButtonBackground(pe.Graphics);
            DrawButtonFace(pe.Graphics);
        }

        private void DrawButtonBackground(Graphics g)
        {
            // Shrunk by one pixel because Rectangle.Right and Bottom equal X+Width and Y+Height,
            // which lie just outside the client area; r keeps the edge lines inside it.
            Rectangle r = new Rectangle(ClientRectangle.X, ClientRectangle.Y,
              ClientRectangle.Width - 1,
              ClientRectangle.Height - 1);

            g.FillRectangle(SystemBrushes.ButtonFace, ClientRectangle);

            switch (FlatStyle)
            {
                case FlatStyle.Standard:
                    // These states get a raised 3D edge from four polylines: a dark outer and a
                    // shadow inner line on the bottom-right, and a highlight inner and a light
                    // outer line on the top-left.
                    if ((State == VisualStyles.ComboBoxState.Normal) ||
                         (State == VisualStyles.ComboBoxState.Disabled) ||
                         (State == VisualStyles.ComboBoxState.Hot))
                    {
                        g.DrawLines(SystemPens.ControlDarkDark,
                            new Point[] { new Point(r.Right, r.Top),
                               new Point(r.Right, r.Bottom),
                               new Point(r.Left, r.Bottom) });

                        g.DrawLines(SystemPens.ButtonShadow,
                            new Point[] { new Point(r.Right - 1, r.Top + 1),
                               new Point(r.Right - 1, r.Bottom - 1),
                               new Point(r.Left + 1, r.Bottom - 1) });

                        g.DrawLines(SystemPens.ButtonHighlight,
                            new Point[] { new Point(r.Left + 1, r.Bottom - 2),
                               new Point(r.Left + 1, r.Top + 1),
                               new Point(r.Right - 2, r.Top + 1) });

                        g.DrawLines(SystemPens.ControlLight,
                            new Point[] { new Point(r.Left, r.Bottom - 1),
                               new Point(r.Left, r.Top),
                               new Point(r.Right - 1, r.Top) });
                    }
                    else if (State == VisualStyles.ComboBoxState.Pressed)
                    {
                        // A pressed button drops the 3D edge and gets a flat shadow outline
                        // instead.
                        g.DrawRectangle(SystemPens.ButtonShadow,
                                        r);
                    }
                    break;

                case FlatStyle.Popup:
                    // The Popup outline is drawn in the window colour, and is left out when
                    // disabled.
                    if (State != VisualStyles.ComboBoxState.Disabled)
                    {
                        g.DrawLines(SystemPens.Window,
                            new Point[] { new Point(r.Left, r.Top),
                               new Point(r.Right, r.Top),
                               new Point(r.Right, r.Bottom),
                               new Point(r.Left, r.Bottom) });
                    }
                    break;

                case FlatStyle.Flat:
                    // Flat style keeps only the ButtonFace fill done above.
                    break;
            }
        }

        private void DrawButtonFace(Graphics g)
        {
            Color clr = ForeColor;
            // The arrow tip sits just left of and below the centre. For the default 17x21 size
            // this is (7.5, 11.5).
            PointF anchorPoint = new PointF((Size.Width / 2f) - 1, (Size.Height / 2f) + 1);

            switch (State)
            {
                case VisualStyles.ComboBoxState.Pressed:
                    // In non-Standard styles a pressed arrow shifts one pixel right and one down,
                    // to (8.5, 12.5) for 17x21.
                    if (FlatStyle != FlatStyle.Standard)
                        anchorPoint = new PointF(Size.Width / 2f, (Size.Height / 2f) + 2);
                    break;

                case VisualStyles.ComboBoxState.Disabled:
                    clr = SystemColors.GrayText;
                    break;
            }

            // A disabled Standard button first draws a highlight-coloured arrow offset by (1,1),
            // then the grey arrow on top of it, which gives an etched look.
            if ((State == VisualStyles.ComboBoxState.Disabled) && (FlatStyle == FlatStyle.Standard))
            {
                Color clr2 = SystemColors.ButtonHighlight;
                DrawArrowDown(g, clr2, new PointF(anchorPoint.X + 1, anchorPoint.Y + 1));
            }

            DrawArrowDown(g, clr, anchorPoint);
        }

        private void DrawArrowDown(Graphics g, Color clr, PointF anchorPoint)
        {
            // Standard style gives 4 rows and other styles 3.
            int nLength = ((FlatStyle == FlatStyle.Standard) ? nArrowSize : nArrowSize - 1);
            Pen pn = new Pen(clr);

            // The first stroke is a one-pixel mark at the tip, the lowest point of the arrow.
            g.DrawLine(pn, anchorPoint, new PointF(anchorPoint.X, anchorPoint.Y - 1));
            // Each further row is one pixel higher and one pixel wider on each side. With nLength
            // 4, the rows at Y-1, Y-2 and Y-3 span 2, 4 and 6 pixels, so the arrow points
            // downward.
            for (int i = 1; i < nLength; ++i)
            {
                g.DrawLine(pn, new PointF(anchorPoint.X - i, anchorPoint.Y - i),
                                                    new PointF(anchorPoint.X + i, anchorPoint.Y - i));
            }

            // The pen is created on every call, so it is disposed here.
            pn.Dispose();
        }

        /// <summary>
        /// We need to hide our button control's text, and maintain
        /// a clear app constistency in the appearance of our buttons.
        /// We therefore prevent the Text modificiation properties.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnTextChanged(EventArgs e)
        {
            // Base OnTextChanged is not called, so TextChanged handlers attached to this button
            // are never raised.
            if (this.Text.Length > 0)
                this.Text = "";
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            State = VisualStyles.ComboBoxState.Pressed;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Releasing the button returns it to Normal rather than Hot, even when the pointer is
            // still over it.
            State = VisualStyles.ComboBoxState.Normal;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            State = VisualStyles.ComboBoxState.Hot;
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            State = VisualStyles.ComboBoxState.Hot;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            State = VisualStyles.ComboBoxState.Normal;
        }

        protected override Rectangle GetScaledBounds(Rectangle bounds, SizeF factor, BoundsSpecified specified)
        {
            // The real factor is replaced by 1x1, so auto-scaling moves the button but keeps its
            // size, for example 17x21.
            return base.GetScaledBounds(bounds, new SizeF(1, 1), specified);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);

            // The Disabled state drives both the grey arrow and the omission of the Popup outline.
            State = Enabled ? VisualStyles.ComboBoxState.Normal : VisualStyles.ComboBoxState.Disabled;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            // We don't want our control to have focus, rather we should offer ownership
            // of focus to our parents
            if (Parent != null)
                Parent.Focus();
        }

        public override Color ForeColor
        {
            set
            {
                // Any assigned colour is discarded, and ControlText is stored instead; the getter
                // is not overridden, so it returns that value.
                base.ForeColor = SystemColors.ControlText;
            }
        }

        #endregion

        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SageDropDownButton
            // 
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Size = new System.Drawing.Size(17, 21);
            this.ResumeLayout(false);
        }

        #endregion Component Designer generated code
    }

    #endregion

}
