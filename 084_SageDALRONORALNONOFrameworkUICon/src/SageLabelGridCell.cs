using System.Drawing;
using System.Windows.Forms;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    /// <summary>
    /// Grid cell that shows markup text with hot spots through a <see cref="HotSpotRegion"/>.
    /// </summary>
    public class SageLabelGridCell : DataGridViewLinkCell, ISageHotSpotControl
    {
        /// <summary>
        /// Created lazily by the HotSpotRegion getter. Once painted, it is a child control of the
        /// grid.
        /// </summary>
        private HotSpotRegion m_hotspotRegion;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public SageLabelGridCell() : base()
        {
        }


        /// <summary>
        /// Clones an SageLabelGridCell, including its properties.
        /// </summary>
        /// <returns>A reference to the newly created object.</returns>
        public override object Clone()
        {
            // The clone gets its own region so that two cells never position the same child
            // control. That only happens here when Text is non-empty; otherwise the getter creates
            // a fresh region on first use.
            SageLabelGridCell cell = base.Clone() as SageLabelGridCell;
            if (this.Text != null && this.Text.Length > 0)
            {
                cell.HotSpotRegion = new HotSpotRegion();
                // MarkupText is assigned after the new region exists, because it is stored in the
                // region.
                cell.MarkupText = this.MarkupText;

                // The three delegates are copied so the clone reacts to hot-spot mouse input in
                // the same way.
                cell.HotSpotRegion.HotSpotMouseEnterDelegate = this.HotSpotRegion.HotSpotMouseEnterDelegate;
                cell.HotSpotRegion.HotSpotMouseLeaveDelegate = this.HotSpotRegion.HotSpotMouseLeaveDelegate;
                cell.HotSpotRegion.HotSpotMouseClickDelegate = this.HotSpotRegion.HotSpotMouseClickDelegate;
            }
            return cell;
        }


        /// <summary>
        /// Handle Paint to position the hot spot region over the cell's content.
        /// </summary>
        /// <inheritdoc cref="DataGridViewLinkCell.Paint"/>
        protected override void Paint(
            Graphics graphics,
            Rectangle clipBounds,
            Rectangle cellBounds,
            int rowIndex,
            DataGridViewElementStates cellState,
            object value,
            object formattedValue,
            string errorText,
            DataGridViewCellStyle cellStyle,
            DataGridViewAdvancedBorderStyle advancedBorderStyle,
            DataGridViewPaintParts paintParts)
        {
            // The base paints first, then the region is placed over the painted content.
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);

            // Only cells that are shown move the overlay. Off-screen paints leave it where it is.
            if (this.Displayed)
            {
                // Layout is suspended so the style, location and size changes below are laid out
                // once at ResumeLayout.
                HotSpotRegion.SuspendLayout();

                // Add our overlapping region to the DataGrid
                if (this.HotSpotRegion.Parent == null)
                {
                    this.DataGridView.Controls.Add(this.HotSpotRegion);
                    this.HotSpotRegion.Parent = this.DataGridView;
                }

                // Style inheritance
                ApplyCellStyles();

                // Position over the cell bounds
                Rectangle bounds = cellBounds;

                this.HotSpotRegion.Location = new System.Drawing.Point(bounds.X, bounds.Y);
                // One pixel less in width and height leaves the cell's right and bottom edge
                // uncovered. For example, a 100x20 cell gets a 99x19 region.
                this.HotSpotRegion.Size = new System.Drawing.Size(bounds.Width - 1, bounds.Height - 1);

                HotSpotRegion.ResumeLayout(false);
            }
        }


        /// <summary>
        /// Gets or sets the <see cref="HotSpotRegion"/> this cell uses for content painting and input
        /// </summary>
        internal HotSpotRegion HotSpotRegion
        {
            get
            {
                // Lazy creation means Text, MarkupText and the events work before the first paint.
                if (m_hotspotRegion == null)
                {
                    m_hotspotRegion = new HotSpotRegion();
                }

                return m_hotspotRegion;
            }
            set
            {
                m_hotspotRegion = value;
            }
        }


        /// <summary>
        /// Applies styles from <see cref="DataGridViewCell"/>.
        /// </summary>
        protected void ApplyCellStyles()
        {
            DataGridViewCellStyle style = null;
            // The inherited style merges the cell's own style with the column, row and grid
            // styles, so properties the cell leaves unset come from those.
            if (this.HasStyle)
                style = this.InheritedStyle;
            else
                style = this.InheritedStyle;

            this.HotSpotRegion.BackColor = style.BackColor;
            this.HotSpotRegion.ForeColor = style.ForeColor;
            this.HotSpotRegion.Font = style.Font;


            // Alignments that are not listed, such as NotSet, keep the region's previous
            // SelectionAlignment.
            switch (style.Alignment)
            {
                case DataGridViewContentAlignment.TopCenter:
                case DataGridViewContentAlignment.MiddleCenter:
                case DataGridViewContentAlignment.BottomCenter:
                    this.HotSpotRegion.SelectionAlignment = HorizontalAlignment.Center;
                    break;

                case DataGridViewContentAlignment.TopLeft:
                case DataGridViewContentAlignment.MiddleLeft:
                case DataGridViewContentAlignment.BottomLeft:
                    this.HotSpotRegion.SelectionAlignment = HorizontalAlignment.Left;
                    break;

                case DataGridViewContentAlignment.TopRight:
                case DataGridViewContentAlignment.MiddleRight:
                case DataGridViewContentAlignment.BottomRight:
                    this.HotSpotRegion.SelectionAlignment = HorizontalAlignment.Right;
                    break;
            }
        }


        /// <summary>
        /// Gets or sets the the text to display as plain text without any markup.
        /// </summary>
        public string Text
        {
            get { return this.HotSpotRegion.Text; }
            set { this.HotSpotRegion.Text = value; }
        }


        /// <summary>
        /// Gets or sets the anchor text to display -- this text can be markup.
        /// </summary>
        public string MarkupText
        {
            get { return this.HotSpotRegion.MarkupText; }
            set { this.HotSpotRegion.MarkupText = value; }
        }


        /// <summary>
        /// Event handler for the <see cref="HotSpotRegion.HotSpotMouseEnter"/> event that is exposed publically by this class.
        /// </summary>
        public event HotSpotEventHandler HotSpotMouseEnter
        {
            // Handlers are attached to the current region. Replacing it through the HotSpotRegion
            // setter leaves them on the old one.
            add { this.HotSpotRegion.HotSpotMouseEnter += value; }
            remove { this.HotSpotRegion.HotSpotMouseEnter -= value; }
        }


        /// <summary>
        /// Event handler for the <see cref="HotSpotRegion.HotSpotMouseLeave"/> event that is exposed publically by this class.
        /// </summary>
        public event HotSpotEventHandler HotSpotMouseLeave
        {
            add { this.HotSpotRegion.HotSpotMouseLeave += value; }
            remove { this.HotSpotRegion.HotSpotMouseLeave -= value; }
        }


        /// <summary>
        /// Event handler for the <see cref="HotSpotRegion.HotSpotClicked"/> event that is exposed publically by this class.
        /// </summary>
        public event HotSpotEventHandler HotSpotClicked
        {
            add { this.HotSpotRegion.HotSpotClicked += value; }
            remove { this.HotSpotRegion.HotSpotClicked -= value; }
        }

    }
}
