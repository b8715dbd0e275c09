// The new advisor's halo window, from MelmeNex.Old.UI.HaloWindow (002): the bubble-specific arrow
// glow became the HandleCustomHaloDelagate override of the message.
namespace MelmeNex.Core
{
    #region Using Statements
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Drawing.Drawing2D;
    using System.Runtime.InteropServices;
    using MelmeNex.Shared;
    #endregion

    /// <summary>
    /// Creates a HaloWindow object
    /// </summary>
    /// <remarks>
    /// This class is the basis for use elsewhere in the Advisor.  This class will show itself beneath its parent 
    /// window in the form of a projected halo.
    /// </remarks>
    /// <seealso cref="BubbleMessage"/>
    public abstract class HaloWindow : Form
    {
        #region private data members

        /// <summary>
        /// When set, draws the halo outline for debugging; Initialize always starts it off.
        /// </summary>
        internal bool m_debugShowHaloBorder;
        /// <summary>
        /// The <see cref="Color"/> of the window
        /// </summary>
        private Color m_haloColor;
        /// <summary>
        /// The margin around the halo's parent
        /// </summary>
        private int m_haloMargin;
        /// <summary>
        /// The bounds of the halo itself
        /// </summary>
        private Rectangle m_haloBounds;
        /// <summary>
        /// ShowingHalo
        /// </summary>
        private bool m_showingHalo;
        /// <summary>
        /// The halo itself
        /// </summary>
        protected Projection m_halo;

        private System.ComponentModel.IContainer components;

        #endregion

        #region Protected Abstract methods

        /// <summary>
        /// Gets the Bounds of this window's parent window
        /// </summary>
        public abstract Rectangle ParentBounds { get; }

        /// <summary>
        /// Returns a <see cref="GraphicsPath"/> object that represents the shape of the projected halo.
        /// </summary>
        /// <returns></returns>
        protected abstract GraphicsPath GetHaloPath();

        /// <summary>
        /// Lets the derived message paint its own parts of the halo (for a bubble, the arrow's
        /// glow) after the body's gradient; it may replace the brush.
        /// </summary>
        protected virtual void HandleCustomHaloDelagate(Form Message, Graphics grx, ref PathGradientBrush gradientBrush, HaloWindow owner)
        {
        }

        #endregion



        /// <summary>
        /// Initializes a new instance of the <see cref="HaloWindow"/> class.
        /// </summary>
        public HaloWindow()
        {
            InitializeComponent();
            Initialize();
        }

        /// <summary>
        /// Initialize this <see cref="HaloWindow"/>
        /// </summary>
        private void Initialize()
        {
            m_haloColor = Color.Black;
            m_haloMargin = 1;
            m_showingHalo = true;
            m_halo = null;
            m_debugShowHaloBorder = false;
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() 
		{
            this.SuspendLayout( );
            // 
            // HaloWindow
            // 
            this.ClientSize = new System.Drawing.Size( 284, 262 );
            this.ForeColor = System.Drawing.SystemColors.Control;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HaloWindow";
            this.ResumeLayout( false );
        }

        /// <summary>
        /// Gets or sets the System.Drawing.Color that is rendered as the halo
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> value representing the
        /// color of the projected halo.
        /// </value>
        [Category("Appearance"), Description("Determines which System.Drawing.Color will be used to render the halo.")]
        public Color HaloColor
        {
            get { return m_haloColor; }
            set
            {
                if (m_haloColor != value)
                {
                    m_haloColor = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the distance the halo will extend from its parent
        /// </summary>
        /// <value>
        /// An <see cref="System.Int32"/> value representing the distance from this window's Parent window the halo will extend.
        /// </value>
        [Description("Determines the distance from the halo will extend from the parent window."), Category("Appearance")]
        public int HaloMargin
        {
            get { return m_haloMargin; }
            set
            {
                if (m_haloMargin != value)
                {
                    m_haloMargin = value;
                    this.Invalidate();
                }
            }
        }

        #region Methods (1)

        /// <summary>
        /// Gets or sets whether the halo is displayed.
        /// </summary>
        /// <value>
        /// True if the halo beneath this <see cref="HaloWindow"/> is shown; otherwise false.
        /// </value>
        [Category("Appearance"), Description("Determines whether the halo should be displayed.")]
        public bool Halo
        {
            get { return m_showingHalo; }
            set
            {
                if (m_showingHalo != value)
                {
                    if (value)
                    {
                        ShowHalo();
                    }
                    else
                    {
                        HideHalo();
                    }
                    // The flag is stored after the show or hide call, so ShowHalo cannot use it to
                    // tell the halo is being switched on.
                    m_showingHalo = value;
                }
            }
        }

        public Form HaloForm
        {
            get { return m_halo; }
        }

        /// <summary>
        /// Returns the center point of the halo bounds
        /// </summary>
        public Point HaloBoundsCenter
        {
            get
            {
                Rectangle bounds = HaloBounds;

                return new Point(bounds.X + (HaloBounds.Width / 2), HaloBounds.Y + (HaloBounds.Height / 2));
            }
        }

        public Rectangle HaloBounds
        {
            get{
                // Lazily built on first read while the bounds are still empty; after that it is
                // not recalculated when ParentBounds or HaloMargin change, unless the setter
                // assigns a new value.
                if (m_haloBounds.Height == 0 && m_haloBounds.Width == 0){
                    // Example: a 300×200 parent with HaloMargin 10 gives a 310×210 rectangle at
                    // the origin.
                    m_haloBounds = new Rectangle(0, 0, ParentBounds.Width + HaloMargin, ParentBounds.Height + HaloMargin);
                }

                return m_haloBounds; 
            }
            set{
                m_haloBounds = value;
            }
        }

        /// <summary>
        /// Shows the halo out from under this <see cref="HaloWindow"/>
        /// </summary>
        public void ShowHalo()
        {
            // No halo form is created in the designer, so a design surface never opens a separate
            // layered window.
            if (!DesignMode)
            {
                if (m_halo == null)
                {
                    m_halo = CreateHaloProjection();
                }
                // Location and Size must be set before ShowNoActivate, because the paint it
                // triggers sizes the back buffer from Width/Height and positions it from Left/Top.
                m_halo.Location = this.CalcHaloLocation();
                m_halo.Size = this.CalcHaloSize();
                m_halo.ShowNoActivate(this.Handle);
                // -8 is GWLP_HWNDPARENT: making the owner window the halo's owner keeps the halo
                // above the owner's own owner and has it hidden or minimised together with the
                // owner.
                Win32Internal.SetWindowLongPtr(m_halo.Handle, -8, this.Handle);
            }
        }

        /// <summary>
        /// Hides the Halo from underneath this <see cref="HaloWindow"/>
        /// </summary>
        public void HideHalo()
        {
            if (m_halo != null)
            {
                m_halo.Hide();
            }
        }

        #endregion

        #region Virtual Methods

        /// <summary>
        /// Handles the <see cref="Control.VisibleChanged"/> event.
        /// </summary>
        /// <param name="e">
        /// An <see cref="EventArgs"/> instance 
        /// containing the event data.
        /// </param>
        /// <remarks>		
        /// For more information about this event, 
        /// see <see href="http://msdn.microsoft.com/en-us/library/system.windows.forms.control.visiblechanged.aspx">Control.VisibleChanged Event</see> 	
        /// on MSDN.
        /// </remarks>
        protected override void OnVisibleChanged(System.EventArgs e)
        {
            base.OnVisibleChanged(e);

            // VisibleChanged fires for hiding too, so any change that does not leave the window
            // visible with Halo on hides the projection.
            if (this.Visible && this.Halo)
            {
                ShowHalo();
            }
            else
            {
                this.HideHalo();
            }
        }

        /// <summary>
        /// Fires when the form is first shown.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        protected override void OnShown(EventArgs e)
        {
            // Creating the projection here as well as in ShowHalo leaves ShowHalo with an existing
            // form, so it does not create a second one.
            if (Halo && m_halo == null)
            {
                m_halo = CreateHaloProjection();
                ShowHalo();
            }
            base.OnShown(e);
        }

        /// <summary>
        /// Fires when an even has occurred that has changed the location of the window.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        protected override void OnMove(EventArgs e)
        {
            if (m_halo != null)
            {
                m_halo.Location = CalcHaloLocation();
            }
            base.OnMove(e);
        }

        /// <summary>
        /// Fires when this window has been resized.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> indicating the event arguments.</param>
        protected override void OnResize(EventArgs e)
        {
            if (m_halo != null)
            {
                // Resize repaints at once because the back buffer is sized from the projection; a
                // move only needs a new location, since UpdateLayeredWindow takes the position on
                // the next paint.
                m_halo.Size = CalcHaloSize();
                m_halo.RePaintProjection();
            }
            base.OnResize(e);
        }

        /// <summary>
        /// Fires when the window needs to be painted.
        /// </summary>
        /// <param name="e">The parameters that specify how to paint this window.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (m_halo != null)
            {
                m_halo.RePaintProjection();
            }
        }

        /// <summary>
        /// Releases the unmanaged resources used by the HaloWindow and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">True to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Projection Class

        protected class Projection : Form
        {
            private const uint SWP_SHOWWINDOW = 0x0040;
            private const uint SWP_NOSIZE = 0x0001;
            private const uint SWP_NOMOVE = 0x0002;
            private const uint SWP_NOACTIVATE = 0x0010;
            private const byte AC_SRC_OVER = 0x00;
            private const byte AC_SRC_ALPHA = 0x01;
            private const int ULW_ALPHA = 0x00000002;

            [StructLayout(LayoutKind.Sequential)]
            private struct SIZE { public int cx; public int cy; public SIZE(int x, int y) { cx = x; cy = y; } }

            [StructLayout(LayoutKind.Sequential)]
            private struct POINT { public int x; public int y; public POINT(int x, int y) { this.x = x; this.y = y; } }

            [StructLayout(LayoutKind.Sequential, Pack = 1)]
            private struct BLENDFUNCTION { public byte BlendOp; public byte BlendFlags; public byte SourceConstantAlpha; public byte AlphaFormat; }

            [DllImport("user32.dll")]
            private static extern IntPtr GetDC(IntPtr hWnd);

            [DllImport("user32.dll")]
            private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

            [DllImport("user32.dll", SetLastError = true)]
            private static extern bool UpdateLayeredWindow(IntPtr hwnd, IntPtr hdcDst, ref POINT pptDst, ref SIZE psize, IntPtr hdcSrc, ref POINT pprSrc, int crKey, ref BLENDFUNCTION pblend, int dwFlags);

            [DllImport("gdi32.dll")]
            private static extern IntPtr CreateCompatibleDC(IntPtr hDC);

            [DllImport("gdi32.dll")]
            private static extern bool DeleteDC(IntPtr hdc);

            [DllImport("gdi32.dll")]
            private static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);

            [DllImport("gdi32.dll")]
            private static extern bool DeleteObject(IntPtr hObject);

            /// <summary>
            /// The <see cref="HaloWindow"/> beneath which this Projection sits.
            /// </summary>
            private HaloWindow m_owner;

            /// <summary>
            /// Initializes a new instance of the <see cref="Projection"/> class.
            /// </summary>
            /// <param name="owner">The <see cref="HaloWindow"/> owning this Projection.</param>
            public Projection(HaloWindow owner) 
            {
                this.SetStyle(
                                ControlStyles.UserPaint |
                                ControlStyles.AllPaintingInWmPaint |
                                ControlStyles.DoubleBuffer, true);
                
                
                m_owner = owner;
                this.StartPosition = FormStartPosition.Manual;
                this.BackColor = System.Drawing.SystemColors.Window;
                this.FormBorderStyle = FormBorderStyle.None;
                this.ShowIcon = false;
            }


            #region Virtual Methods

            /// <summary>
            /// Shows this <see cref="Projection" /> on screen with no focus
            /// </summary>
            /// <param name="handle">A <see cref="IntPtr"/> representing the window this <see cref="Projection" /> is placed behind.</param>
            public virtual void ShowNoActivate(IntPtr handle)
            {
                // handle is the insert-after window, so the projection is placed just below the
                // owner in z-order; NOSIZE and NOMOVE mean Location.X/Y are ignored and only
                // z-order and visibility change.
                Win32Internal.SetWindowPos(Handle, handle, Location.X, Location.Y, 0, 0,
                   SWP_NOACTIVATE | SWP_NOSIZE | SWP_NOMOVE | SWP_SHOWWINDOW);
                Visible = true;
                // OnPaint is called directly with null; the override never reads its argument,
                // because it draws into an off-screen bitmap and pushes it with
                // UpdateLayeredWindow rather than painting through WM_PAINT.
                OnPaint(null);
            }

            /// <summary>
            /// Re-Paints this Projection
            /// </summary>
            public void RePaintProjection()
            {
                OnPaint(null);
            }

            /// <summary>
            /// Suppresses painting of the background.
            /// </summary>
            /// <param name="e">
            /// An <see cref="PaintEventArgs"/> instance 
            /// containing the event data.
            /// </param>
            protected override void OnPaintBackground(PaintEventArgs e) { }

            /// <summary>
            /// Fires when the window object needs to be repainted.
            /// </summary>
            /// <param name="e">The parameters for how to paint this window.</param>
            protected override void OnPaint(PaintEventArgs e)
            {
                //Grab the owner's path to beind made transparent
                GraphicsPath path = m_owner.GetHaloPath();

                //Now the background
                Bitmap backBuffer = new Bitmap(Width, Height);
                Graphics grx = Graphics.FromImage(backBuffer);

                //Now draw the path
                PathGradientBrush gradient = new PathGradientBrush(path);
                gradient.WrapMode = WrapMode.Clamp;
                gradient.CenterPoint = new PointF(m_owner.HaloBoundsCenter.X, m_owner.HaloBoundsCenter.Y);
                gradient.CenterColor = m_owner.HaloColor;
                // FocusScales of 0.75 keep the centre colour solid over the inner 75% of the path,
                // so the fade to transparent happens only near its edge.
                gradient.FocusScales = new PointF(.75f, .75f);
                gradient.SurroundColors = new Color[] { Color.Transparent };

                //Create a region for this bitmap's drawing window
                Region paintRegion = null;
                if (m_owner.Region == null)
                {
                    paintRegion = new Region(new Rectangle(0, 0, m_owner.Bounds.Width, m_owner.Bounds.Height));
                }
                else
                {
                    paintRegion = m_owner.Region.Clone();
                }
                // The owner sits centred inside the halo, offset by half the margin on each axis;
                // with HaloMargin 10 the cut-out moves 5 px right and 5 px down.
                paintRegion.Translate(m_owner.HaloMargin / 2, m_owner.HaloMargin / 2);

                // Xor against the owner's region cuts the owner's own area out of the fill, so the
                // gradient shows only in the margin around the window and not behind its body.
                grx.SetClip(paintRegion, CombineMode.Xor);
                grx.FillPath(gradient, path);

                // The derived message adds its own parts (a bubble's arrow) to the halo.
                m_owner.HandleCustomHaloDelagate(m_owner, grx, ref gradient, m_owner);

                //Show the completed gradient bitmap
                SetBitmap(backBuffer);
                gradient.Dispose();
                paintRegion.Dispose();
                grx.Dispose();
                backBuffer.Dispose();
            }

            #endregion Handled Events

            /// <summary>
            /// Sets the bitmap to be used by the halo.
            /// </summary>
            /// <param name="bitmap">A <see cref="Bitmap"/> to be drawn.</param>
            public void SetBitmap(Bitmap bitmap)
            {
                SetBitmap(bitmap, 255);
            }

            /// <summary>
            /// Sets the given bitmap using a opacity value from &lt;0,255&gt;
            /// </summary>
            /// <param name="bitmap">The bitmap.</param>
            /// <param name="opacity">At 0 the image will be invisible, and at 255 the image will be visible.</param>
            public void SetBitmap(Bitmap bitmap, byte opacity)
            {

                // UpdateLayeredWindow with AC_SRC_ALPHA needs a 32-bit ARGB source; any other
                // pixel format is refused here before any GDI handle is taken.
                if (bitmap.PixelFormat != System.Drawing.Imaging.PixelFormat.Format32bppArgb)
                    throw new ApplicationException("The bitmap must be 32ppp with alpha-channel.");

                IntPtr screenDc = GetDC(IntPtr.Zero);
                IntPtr memDc = CreateCompatibleDC(screenDc);
                IntPtr hBitmap = IntPtr.Zero;
                IntPtr hOldBitmap = IntPtr.Zero;

                try
                {
                    // Color.FromArgb(0) is fully transparent black, so pixels that are empty in
                    // the bitmap stay see-through in the HBITMAP.
                    hBitmap = bitmap.GetHbitmap(Color.FromArgb(0));
                    hOldBitmap = SelectObject(memDc, hBitmap);

                    SIZE size = new SIZE(bitmap.Width, bitmap.Height);
                    POINT pointSource = new POINT(0, 0);
                    POINT topPos = new POINT(this.Left, this.Top);

                    BLENDFUNCTION blend = new BLENDFUNCTION();
                    blend.BlendOp = AC_SRC_OVER;
                    blend.BlendFlags = 0;
                    blend.SourceConstantAlpha = opacity;
                    blend.AlphaFormat = AC_SRC_ALPHA;

                    // The layered window is placed at this form's own Left/Top, so Location must
                    // already be set (see HaloWindow.ShowHalo) before a repaint, or the halo draws
                    // at the old spot.
                    UpdateLayeredWindow(this.Handle, screenDc, ref topPos, ref size, memDc, ref pointSource, 0, ref blend, ULW_ALPHA);
                }
                finally
                {
                    // Cleanup runs in reverse order of acquisition: the old bitmap is selected
                    // back into the memory DC before the HBITMAP is deleted, because a GDI object
                    // still selected into a DC cannot be deleted.
                    ReleaseDC(IntPtr.Zero, screenDc);
                    if (hBitmap != IntPtr.Zero)
                    {
                        SelectObject(memDc, hOldBitmap);
                        DeleteObject(hBitmap);
                    }
                    DeleteDC(memDc);
                }
            }

            /// <summary>
            /// Gets the control's <see cref="CreateParams"/>.
            /// </summary>
            /// <value>
            /// A <see cref="CreateParams"/> representing the 
            /// parameters needed to create this <see cref="Control"/>.
            /// </value>
            protected override CreateParams CreateParams
            {
                get
                {
                    CreateParams cp = base.CreateParams;
                    // 0x00080000 is WS_EX_LAYERED; without it UpdateLayeredWindow in SetBitmap
                    // cannot present the per-pixel alpha bitmap, and the halo would not be
                    // see-through.
                    cp.ExStyle |= 0x00080000;
                    return cp;
                }
            }            
        } 
        #endregion

        #region Helper Methods

        private Projection CreateHaloProjection()
        {
            return new Projection(this)
                {
                    BackColor = Color.White,
                    ShowInTaskbar = false,
                    StartPosition = FormStartPosition.Manual,
                };
        }

        /// <summary>
        /// Calculates the location of the halo based on the HaloMargin and the Parent window location.
        /// </summary>
        /// <returns>A <see cref="Point"/> where the Halo should be located.</returns>
        /// <exception cref="NullReferenceException">If this window does not have a halo to be shown.</exception>
        protected virtual Point CalcHaloLocation()
        {
            if (m_halo != null)
            {
                int centerX = this.Location.X + (ParentBounds.Width / 2);
                int centerY = this.Location.Y + (ParentBounds.Height / 2);

                // The centre terms cancel, so this reduces to Location minus half the margin: at
                // (100, 50) with HaloMargin 10 the halo sits at (95, 45).
                float x = (centerX - (ParentBounds.Width / 2)) - (HaloMargin / 2);
                float y = (centerY - (ParentBounds.Height / 2)) - (HaloMargin / 2);

                return new Point(Convert.ToInt32(x), Convert.ToInt32(y));
            }
            else
            {
                // Both calculators need an existing projection; callers check m_halo or create it
                // first.
                throw new NullReferenceException("This window does not have a halo defined to be shown");
            }
        }

        /// <summary>
        /// Calculates the size the halo should be based on the window's size and HaloMargin
        /// </summary>
        /// <returns>A <see cref="Size"/> determining what the Halo's size should be.</returns>
        /// <exception cref="NullReferenceException">If this window does not have a halo to be shown.</exception>
        protected virtual Size CalcHaloSize()
        {
            if (m_halo != null)
            {
                // Height grows by twice the margin but width by only once; with a 300×200 window
                // and HaloMargin 10 the halo is 310×220.
                return new Size(this.Size.Width + HaloMargin, this.Size.Height + (HaloMargin * 2));
            }
            else
            {
                throw new NullReferenceException("This window does not have a halo defined to be shown");
            }
        }

        #endregion
    }
}
