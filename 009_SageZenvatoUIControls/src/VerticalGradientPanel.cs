/*
 * Paints a panel's background as a vertical stack of bands, each described by a
 * GradientPanelSection and filled with either a solid color or a linear gradient. OnPaint asks
 * GetSectionRects for one rectangle per section array slot, fills each non-null section in order,
 * then fills any strip left below with the last section's ColorTo. When gradients are disabled or
 * no sections are set, it falls back to a plain BackColor fill. Sections whose Height is 0 share
 * whatever height the fixed sections leave. The static DrawGradient overloads do the gradient
 * fills, and GenerateGradient reuses them to render into a new bitmap.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Sage.Zenvato.UI.Controls
{
    [DesignTimeVisible(true)]
    public class VerticalGradientPanel : System.Windows.Forms.Panel
    {

        #region Private Data Members
        private bool m_GradientBackgroundEnabled = true;
        private GradientPanelSection[] m_GradientPanels;
        private System.ComponentModel.IContainer components;
        #endregion bookmark: private data members


        #region Constructors
        public VerticalGradientPanel()
        {

            // With UserPaint and AllPaintingInWmPaint, the background comes only from OnPaint.
            // ResizeRedraw repaints the whole panel on resize, which matters because band sizes
            // depend on Height. OptimizedDoubleBuffer draws to a back buffer before showing the
            // result.
            SetStyle(
                ControlStyles.UserPaint |
                ControlStyles.ResizeRedraw |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer,
                true);

            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }
        #endregion bookmark : constructors


        #region Public Methods
        [Category("Appearance"),
        Description("get/set the array of gradient sections on the control"),      
        RefreshProperties(RefreshProperties.All)]
        public GradientPanelSection[] GradientPanels
        {
            get
            {
                return m_GradientPanels;
            }
            set
            {
                // Only stores the array reference; nothing here invalidates the control, so new or
                // edited sections appear on the next paint.
                m_GradientPanels = value;
            }
        }

        
        [Category("Appearance"),
        Description("should the panel paint the gradients?"),      
        RefreshProperties(RefreshProperties.All)]
        public bool GradientBackgroundEnabled
        {
            get
            {
                return m_GradientBackgroundEnabled;
            }
            set
            {
                m_GradientBackgroundEnabled = value;
            }
        }

        
        protected override void OnPaint(PaintEventArgs e)
        {
            // This is the fallback path, taken when gradients are turned off or the array is null
            // or empty.
            if(((!m_GradientBackgroundEnabled) || 
                (m_GradientPanels == null) ||
                (m_GradientPanels.Length == 0))) 
            {
                // A Transparent BackColor gets no fill here at all.
                if (BackColor != Color.Transparent)
                {
                    using(Brush b = new SolidBrush(BackColor))
                    {
                        e.Graphics.FillRectangle (b, ClientRectangle);
                    }
                }
            }
            else
            {
                // Despite its name, this sums the heights of the rectangles painted so far, so it
                // can be compared with the panel height afterwards.
                int l_Remainder = 0;
                Rectangle[] l_GradientRects = GetSectionRects();

				// While we are painting, account for any remainder and paint with that too...
                for(int i = 0, iMax = m_GradientPanels.Length; i < iMax; ++i)
                {
                    GradientPanelSection section = m_GradientPanels[i];
                    // A null slot is skipped and adds nothing to the running height;
                    // GetSectionRects gives its rectangle zero size.
                    if(section == null) continue;
                    // Equal end colors need no gradient, so a solid brush fills the band.
                    if (section.ColorFrom == section.ColorTo)
                    {
                        using(Brush b = new SolidBrush(section.ColorTo))
                        {
                            e.Graphics.FillRectangle (b, l_GradientRects[i]);
                        }
                    }
                    else
                    {
                        DrawGradient (e.Graphics, l_GradientRects[i].Location, 
                            l_GradientRects[i].Size,
                            GradientPanels[i].ColorFrom, 
                            GradientPanels[i].ColorTo, 
                            LinearGradientMode.Vertical,
                            GradientPanels[i].GradientCenter);
                    }
                    // Adds the band's height after drawing, so the running total is the bottom
                    // edge of the covered area.
                    l_Remainder += l_GradientRects[i].Height;
                }
                // Covers the panel below the last band when the bands end short. For example, with
                // Height 100 and two fixed sections of 30, the strip from y=60 with height 40 gets
                // the last ColorTo. Nothing is filled if the last slot is null or the bands
                // already reach the bottom.
                if((l_Remainder < this.Height) && (m_GradientPanels[m_GradientPanels.Length-1] != null))
                {
                    int lastSection = m_GradientPanels.Length-1;
                    Rectangle remainderRect = 
                        new Rectangle(l_GradientRects[lastSection].Left, l_GradientRects[lastSection].Bottom, 
                            this.Width, this.Height - l_Remainder);
                    using(Brush b = new SolidBrush(m_GradientPanels[lastSection].ColorTo))
                    {
                        e.Graphics.FillRectangle (b, remainderRect);
                    }
                }
            }

            // Raised after the fills, so what Paint handlers draw stays on top.
            base.OnPaint (e);
        }


        /// <summary>
        /// Follows the designer's ShouldSerialize naming pattern, so GradientPanels is written to
        /// designer code only when at least one slot exists.
        /// </summary>
        protected virtual bool ShouldSerializeGradientPanels()
        {
            return ((m_GradientPanels != null) && (m_GradientPanels.Length > 0));
        }


        // Figure out how to layout the sections
        protected Rectangle[] GetSectionRects()
        {
            // The first pass totals the fixed heights and counts the auto-height sections (Height
            // == 0), skipping null slots.
            int usedHeight = 0, autoHeightCount = 0;
            Rectangle[] rects = null;

            if((m_GradientPanels != null) && (m_GradientPanels.Length > 0))
            {
                // Create the output rectangle array...
                rects = new Rectangle[m_GradientPanels.Length];

                for(int i = 0, iMax = m_GradientPanels.Length; i < iMax; ++i)
                {
                    GradientPanelSection section = m_GradientPanels[i];
                    if(section != null)
                    {
                        // Count how many sections have an unspecified height...
                        if(section.Height == 0)
                        {
                            autoHeightCount++;
                        }
                        else
                        {
                            usedHeight += section.Height;
                        }
                    }
                }

                Point currentPoint = new Point(0,0);

                // Do a first pass to determine the height of autoheight sections...
                int autoHeight = 0;
                // Splits the height left over by the fixed sections evenly with integer division.
                // For example, Height 101 with one fixed 40 and two auto sections gives (101-40)/2
                // = 30 each.
                if(autoHeightCount > 0) autoHeight = (this.Height - usedHeight)/ autoHeightCount;

                // Second pass to get sizing and placements...
                int lastAutoSection = -1;
                usedHeight = 0;
                for(int i = 0, iMax = m_GradientPanels.Length; i < iMax; ++i)
                {
                    GradientPanelSection section = m_GradientPanels[i];
                    // Every slot gets the running position, including null ones, whose size stays
                    // empty so the bands after them start at the same point.
                    rects[i].Location = currentPoint;
                    if(section != null)
                    {
                        if(section.Height == 0)
                        {
                            rects[i].Size = new Size(this.Width, autoHeight);
                            lastAutoSection = i;
                        }
                        else
                        {
                            rects[i].Size = new Size (this.Width, section.Height);
                        }
                        usedHeight += rects[i].Size.Height;
                        currentPoint.Offset (0, rects[i].Size.Height);
                    }
                }

                // Handle rounding and uneven distriubtions, etc...
                if((usedHeight != this.Height) && (lastAutoSection >= 0))
                {
                    // Applies the gap between the panel height and the summed heights to the last
                    // auto-sized rectangle. Without an auto section, OnPaint's remainder fill
                    // covers the gap instead.
                    rects[lastAutoSection].Inflate (0, this.Height - usedHeight);
                }
            }
            // Null when there are no sections; OnPaint only calls this after checking that the
            // array is non-empty.
            return rects;
        }
        #endregion Public Methods

        
        #region Public Static Methods
        // Returns a gradient bitmap...
		public static Bitmap GenerateGradient(Size size, Color GradientColorFrom, Color GradientColorTo,
            LinearGradientMode GradientMode, bool GradientCenter)
		{
			// The caller owns the returned bitmap and must dispose it.
			Bitmap b = new Bitmap(size.Width, size.Height);
			using(Graphics g = Graphics.FromImage (b))
			{
				DrawGradient(g, size, GradientColorFrom, GradientColorTo, GradientMode, GradientCenter);
			}
			return b;
		}

		protected static void DrawGradient(Graphics g, Size size, Color GradientColorFrom, Color GradientColorTo,
            LinearGradientMode GradientMode, bool GradientCenter)
		{
			DrawGradient(g, new Point(0,0), size, GradientColorFrom, GradientColorTo, GradientMode, GradientCenter);
		}

		protected static void DrawGradient(Graphics g, Point location, Size size, Color GradientColorFrom, Color GradientColorTo, 
            LinearGradientMode GradientMode, bool GradientCenter)
		{
			Rectangle destRect= new Rectangle(location.X, location.Y, size.Width, size.Height);
			// With GradientCenter, the brush rectangle spans only the top half of the destination,
			// and the brush's tiling supplies the rest. Otherwise it is replaced by the full
			// destination.
			Rectangle gradientRect= new Rectangle(location.X, location.Y, size.Width, size.Height/2);
				
			// Nothing is drawn when the half-height rectangle is empty. For example, a band 1
			// pixel tall gives 1/2 = 0, so it is skipped even when GradientCenter is false.
			if(((gradientRect.Width != 0) && (gradientRect.Height != 0)))
			{
				if(!GradientCenter)
				{
					gradientRect= destRect;
				}

				using(LinearGradientBrush b = new LinearGradientBrush(gradientRect, GradientColorFrom, GradientColorTo, GradientMode))
				{
					b.WrapMode = WrapMode.TileFlipX;
					g.FillRectangle (b, destRect);
				}
			}
		}
        #endregion Public Static Methods


        #region Cleanup
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The components container is disposed only on explicit disposal, not from a finalizer
			// path.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
        }
        #endregion bookmark : cleanup

        
        #region Windows Form Designer Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // VerticalGradientPanel
            // 
            this.Name = "VerticalGradientPanel";
            this.Size = new System.Drawing.Size(308, 90); 
            this.ResumeLayout(false);
        }
		#endregion bookmark : Windows Form Designer Code
    }


    /// <summary>
    /// Holds one band's settings. It has no drawing logic of its own. A new section runs from
    /// Silver to Snow, is auto-sized and centered.
    /// </summary>
    public class GradientPanelSection
    {
        #region Private Data Members
        private int m_FixedGradientHeight = 0;
        private Color m_GradientColorFrom = Color.Silver;
        private Color m_GradientColorTo = Color.Snow;
        private bool m_GradientCenter = true;
        #endregion bookmark: private data members


        #region Constructors
        public GradientPanelSection()
        {

        }
        #endregion bookmark : constructors


        #region Public Properties
        [Category("Appearance"),
        Description("Beginning color of the gradient")]
        public Color ColorFrom
        {
            get 
            { 
                return m_GradientColorFrom; 
            }
            set 
            { 
                m_GradientColorFrom = value; 
            }
        }

        [Category("Appearance"),
        Description("Ending color of the gradient")]
        public Color ColorTo
        {
            get 
            { 
                return m_GradientColorTo; 
            }
            set
            { 
                m_GradientColorTo = value; 
            }
        }

        [Category("Appearance"),
        Description("the pixel height of the gradient.  Size is calculated when value is 0.")]
        public int Height
        {
            get 
            { 
                return m_FixedGradientHeight; 
            }
            set
            { 
                // 0 means auto-sized; any other value counts as a fixed pixel height in
                // GetSectionRects.
                m_FixedGradientHeight = value; 
            }
        }
        
        [Category("Appearance"),
        Description("Should the Gradient mirror itself within the space provided?")]
        public bool GradientCenter
        {
            get
            {
                // When true, DrawGradient builds the brush over the top half of the band instead
                // of the full band.
                return m_GradientCenter;
            }
            set
            {
                m_GradientCenter = value;
            }
        }
        #endregion Public Properties
    }
}
