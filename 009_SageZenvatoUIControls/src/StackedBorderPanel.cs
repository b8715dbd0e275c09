using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;

namespace Sage.Zenvato.UI.Controls
{
    /// <summary>
    /// A panel that paints stacked borders of custom thicknesses and colors inside its client
    /// region and pads its contents by the total border width.
    /// </summary>
    [DesignTimeVisible(true)]
    public class StackedBorderPanel : UserControl
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Initializes a new instance of the StackedBorderPanel class.
        /// </summary>
        public StackedBorderPanel()
        {
            // This reduces flicker annoyances. 
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw |
                ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            InitializeComponent();
        }

        /// <summary>
        /// Borders are drawn in array order from the outside in. Entries with Width of zero or less
        /// are skipped and add nothing to Padding.
        /// </summary>
        private StackedBorderPanelBorderDef[] m_borderDefs;

        /// <summary>
        /// Gets or sets the border definitions.
        /// </summary>
        /// <value>The border definitions.</value>
        public StackedBorderPanelBorderDef[] BorderDefs
        {
            get { return m_borderDefs; }
            set { m_borderDefs = value; }
        }

        /// <summary>
        /// Raises the Paint event.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Calculate the space available to the controls on this form.
            Rectangle clientRect = this.ClientRectangle;

            // With no border definitions, Padding is left unchanged and the whole client area gets
            // the background fill.
            if (m_borderDefs != null && m_borderDefs.Length > 0)
            {
                Rectangle outerRect = this.ClientRectangle;
                int size = 0;

                foreach (StackedBorderPanelBorderDef borderDef in m_borderDefs)
                {
                    if (borderDef.Width > 0)
                    {
                        clientRect = outerRect;
                        // Each ring is the current outer rectangle minus a copy shrunk by Width on
                        // every side. For example, a 200x100 panel with widths 2 and 3 leaves a
                        // 196x96 interior, then 190x90, with a total padding of 5.
                        clientRect.Inflate(borderDef.Width * -1, borderDef.Width * -1);

                        using (Region region = new Region(outerRect))
                        {
                            region.Exclude(clientRect);

                            using (Brush borderColour = new SolidBrush(borderDef.Color))
                            {
                                e.Graphics.FillRegion(borderColour, region);
                            }
                        }

                        outerRect = clientRect;
                        size += borderDef.Width;
                    }
                }

                // Adjust the client padding
                if (this.Padding.All != size)
                {
                    // Padding equals the sum of widths, so child controls sit inside the borders.
                    // The comparison skips reassigning an equal value on every paint. Padding.All
                    // is -1 when the sides differ, so uneven padding is always replaced.
                    this.Padding = new Padding(size);
                }
            }

            // If this form has a normal background and not a pattern or a picture, then paint the client 
            // region on the client background colour (minus the borders).
            if( this.BackColor != Color.Transparent && clientRect.Size.Width != 0 && clientRect.Size.Height != 0)
            {
                // The interior is filled here because UserPaint and AllPaintingInWmPaint leave the
                // background to this method.
                using (Brush backgroundColour = new SolidBrush(this.BackColor))
                {
                    e.Graphics.FillRectangle(backgroundColour, clientRect);
                }
            }

            // Base.OnPaint raises Paint last, so what its handlers draw lies over the borders and
            // the background.
            base.OnPaint(e);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // StackedBorderPanel
            // 
            this.Name = "StackedBorderPanel";
            this.Size = new System.Drawing.Size(525, 278);
        }
        #endregion
    }

    /// <summary>
    /// Border width and colour.
    /// </summary>
    public class StackedBorderPanelBorderDef
    {
        private Color m_color;
        private int m_width;

        /// <summary>
        /// Initializes a new BorderDef.
        /// </summary>
        public StackedBorderPanelBorderDef() { }

        /// <summary>
        /// Initializes a new BorderDef.
        /// </summary>
        /// <param name="color">Border color.</param>
        /// <param name="width">Border width.</param>
        public StackedBorderPanelBorderDef(Color color, int width)
        {
            m_color = color;
            m_width = width;
        }

        /// <summary>
        /// Gets or sets the border color.
        /// </summary>
        public Color Color
        {
            get { return m_color; }
            set { m_color = value; }
        }


        /// <summary>
        /// Gets or sets the border width.
        /// </summary>
        public int Width
        {
            get { return m_width; }
            set { m_width = value; }
        }
    }

}
