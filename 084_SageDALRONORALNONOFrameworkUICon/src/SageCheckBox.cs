/*
 * A checkbox that shows its caption through a child HotSpotRegion control laid over the text area,
 * so parts of the caption can act as hotspots with their own mouse events. The HotSpotRegion
 * property creates the child the first time it is read, adds it to Controls and wires its text and
 * size events. The constructor then subscribes to the child's mouse events, converts their
 * coordinates into the checkbox's client space and raises them as the checkbox's own events,
 * toggling Checked on clicks. Changes to text, alignment, padding, margin, size and window
 * position all lead to PositionAndSizeRichText, which sets the child's width, left and top from
 * CheckAlign, TextAlign, FlatStyle and the child's last reported content height. While WM_PAINT is
 * handled, m_IsPainting makes Text return empty and turns off focus cues, so the base draws
 * neither. The child shows the caption, and WndProc draws the focus rectangle around the child.
 */
namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Sage.DALRONO.RALNONO.Framework.UI;
    /// <summary>
    /// Shown in the designer. The hotspot interface is met by forwarding hotspot data and events to
    /// the child region, and the status-string interface by a plain stored string.
    /// </summary>
    [DesignTimeVisible(true)]
    public class SageCheckBox : CheckBox, ISageHotSpotControl, ISageStatusString
    {
        #region ctor

        /// <summary>
        /// Backing field for the child region. It is null until the HotSpotRegion getter first
        /// runs. The constructor reads that getter, so the field is set before any other member
        /// runs. Several members (WndProc, Refresh, OnBackColorChanged, PositionAndSizeRichText,
        /// MarkupText) use the field directly and rely on this.
        /// </summary>
        HotSpotRegion m_hotspotRegion;
        /// <summary>
        /// Content height last reported by the child's ContentsResized event. It is zero until the
        /// first report. SetRtfBoundingRect uses it both as the child's height and in every
        /// vertical-centering formula.
        /// </summary>
        int m_hotspotRegionHeight;
        /// <summary>
        /// Re-entry guard for PositionAndSizeRichText. A call made while one is already running
        /// returns without changing anything.
        /// </summary>
        bool m_inPositionAndSizeRichText;
        protected string m_statusString;
        /// <summary>
        /// True only while a WM_PAINT message is inside the base window procedure. It is reset in a
        /// finally block, so an exception during painting cannot leave Text stuck returning empty.
        /// </summary>
        protected bool m_IsPainting;

        /// <summary>
        /// Constructor for SageCheckBox
        /// </summary>
        public SageCheckBox()
        {
            // Reading HotSpotRegion here creates the child and adds it to Controls, so every later
            // member can reach it.
            subclassHotspotRegion();
        }

        /// <summary>
        /// Sets the child's text color, and ties line wrapping to AutoSize: an auto-sized box gets
        /// a single unwrapped line, and a fixed-size box wraps within the width set in
        /// SetRtfBoundingRect. It then subscribes to nine mouse events of the child, so pointer
        /// activity over the caption still reaches subscribers of the checkbox.
        /// </summary>
        private void subclassHotspotRegion()
        {
            HotSpotRegion.ForeColor = Color.Black;
            HotSpotRegion.Multiline = !AutoSize;
            HotSpotRegion.WordWrap = !AutoSize;

            HotSpotRegion.MouseEnter += new EventHandler(HotspotRegionMouseEnter);
            HotSpotRegion.MouseLeave += new EventHandler(HotspotRegionMouseLeave);
            HotSpotRegion.MouseClick += new MouseEventHandler(HotspotRegionMouseClick);
            HotSpotRegion.MouseUp += new MouseEventHandler(HotspotRegionMouseUp);
            HotSpotRegion.MouseDown += new MouseEventHandler(HotspotRegionMouseDown);
            HotSpotRegion.MouseDoubleClick += new MouseEventHandler(HotspotRegionMouseDoubleClick);
            HotSpotRegion.MouseHover += new EventHandler(HotspotRegionMouseHover);
            HotSpotRegion.MouseMove += new MouseEventHandler(HotspotRegionMouseMove);
            HotSpotRegion.MouseWheel += new MouseEventHandler(HotspotRegionMouseWheel);
        }

        #endregion ctor

        #region eventHandlers

        /// <summary>
        /// e.Location is relative to the child. Going through screen coordinates moves it into this
        /// control's client space. For example, if the child's client area starts at (18, 3) inside
        /// the checkbox, a wheel at (5, 4) in the child is raised here at (23, 7). Button, click
        /// count and delta are kept unchanged.
        /// </summary>
        void HotspotRegionMouseWheel(object sender, MouseEventArgs e)
        {
            Point ptClienHotspotRegion = PointToClient(m_hotspotRegion.PointToScreen(e.Location));
            MouseEventArgs mouseArgs = new MouseEventArgs(e.Button, e.Clicks, ptClienHotspotRegion.X, ptClienHotspotRegion.Y, e.Delta);
            OnMouseWheel(mouseArgs);
        }

        void HotspotRegionMouseMove(object sender, MouseEventArgs e)
        {
            // The same translation as for the wheel, so MouseMove handlers on the checkbox see
            // positions in its own coordinates even while the pointer is over the caption.
            Point ptClienHotspotRegion = PointToClient(m_hotspotRegion.PointToScreen(e.Location));
            MouseEventArgs mouseArgs = new MouseEventArgs(e.Button, e.Clicks, ptClienHotspotRegion.X, ptClienHotspotRegion.Y, e.Delta);
            OnMouseMove(mouseArgs);
        }

        void HotspotRegionMouseHover(object sender, EventArgs e)
        {
            // Hover carries no location, so the child's arguments are passed on unchanged.
            OnMouseHover(e);
        }

        void HotspotRegionMouseDoubleClick(object sender, MouseEventArgs e)
        {
            Point ptClienHotspotRegion = PointToClient(m_hotspotRegion.PointToScreen(e.Location));
            MouseEventArgs mouseArgs = new MouseEventArgs(e.Button, e.Clicks, ptClienHotspotRegion.X, ptClienHotspotRegion.Y, e.Delta);
            // Toggles only when the translated point is inside the checkbox and the pointer is not
            // over a hotspot. The double-click event is raised in both cases, after any toggle, so
            // handlers see the new Checked value.
            if (ClientRectangle.Contains(mouseArgs.Location) && !m_hotspotRegion.MouseOverHotspot)
            {
                this.Checked = !Checked;
            }
            this.OnMouseDoubleClick(mouseArgs);
        }

        void HotspotRegionMouseDown(object sender, MouseEventArgs e)
        {
            // Translated like the other mouse handlers and raised as a press on the checkbox
            // itself.
            Point ptClienHotspotRegion = PointToClient(m_hotspotRegion.PointToScreen(e.Location));
            MouseEventArgs mouseArgs = new MouseEventArgs(e.Button, e.Clicks, ptClienHotspotRegion.X, ptClienHotspotRegion.Y, e.Delta);
            this.OnMouseDown(mouseArgs);
        }

        void HotspotRegionMouseUp(object sender, MouseEventArgs e)
        {
            Point ptClienHotspotRegion = PointToClient(m_hotspotRegion.PointToScreen(e.Location));
            MouseEventArgs mouseArgs = new MouseEventArgs(e.Button, e.Clicks, ptClienHotspotRegion.X, ptClienHotspotRegion.Y, e.Delta);
            // The translated release is raised first. The fabricated move below then uses a point
            // far outside the client area with a click count of zero.
            OnMouseUp(mouseArgs);
            //This is necessary for the user to receive a click event for this control. We don't want the 
            //contained HotSpotRegion to receive a click event, but if we let the mouse up go on
            //to the control, the control does not properly detect a click (if the clicked mouse went up 
            //and down over a contained hot spot it never receives a click and an exception is eventually
            //thrown). However, if we send a faked mouse move event to the control with no ButtonState
            //the control behaves as expected.
            OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, -999, -999, 0));
        }

        void HotspotRegionMouseClick(object sender, MouseEventArgs e)
        {
            // Unlike the double-click handler, this toggles whenever the translated point lies
            // inside ClientRectangle, whether or not the pointer is over a hotspot. The click
            // event is raised afterwards with checkbox coordinates.
            Point ptClienHotspotRegion = PointToClient(m_hotspotRegion.PointToScreen(e.Location));
            MouseEventArgs mouseArgs = new MouseEventArgs(e.Button, e.Clicks, ptClienHotspotRegion.X, ptClienHotspotRegion.Y, e.Delta);
            if (ClientRectangle.Contains(mouseArgs.Location))
            {
                this.Checked = !Checked;
            }
            OnMouseClick(mouseArgs);
        }

        void HotspotRegionMouseLeave(object sender, EventArgs e)
        {
            // Leaving the child is reported as leaving the checkbox.
            OnMouseLeave(e);
        }

        void HotspotRegionMouseEnter(object sender, EventArgs e)
        {
            // Entering the child is reported as entering the checkbox.
            OnMouseEnter(e);
        }

        void HotspotRegionContentsResized(object sender, ContentsResizedEventArgs e)
        {
            // Only records the height. Nothing is repositioned here, so the new height takes
            // effect at the next PositionAndSizeRichText or Font change.
            m_hotspotRegionHeight = e.NewRectangle.Height;
        }
        #endregion eventHandlers

        #region public properties
        /// <summary>
        /// Gets / sets the text for the SageCheckBox
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text
        {
            get
            {
                // Outside painting, the caption is the child's RawText, not base.Text. During
                // WM_PAINT an empty string is returned, so base painting code that reads Text
                // finds no caption to draw under the child.
                if (!m_IsPainting)
                {
                    return this.HotSpotRegion.RawText;
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                // Null becomes empty, so the comparison and the assignment to the child never see
                // null.
                if (value == null)
                {
                    value = string.Empty;
                }

                // Assigning the text the child already holds does nothing, and TextChanged is not
                // raised.
                if (value != this.HotSpotRegion.RawText)
                {
                    // Worked out before base.Text changes. The handle is recreated only when the
                    // window already exists and its caption was empty before this assignment.
                    bool needRecreateHandle = (base.Text == string.Empty && IsHandleCreated);

                    HotSpotRegion.Text = value;
                    // base.Text takes the child's RawText rather than value, so both hold the same
                    // string even if the child does not keep value exactly as given.
                    base.Text = HotSpotRegion.RawText;
                    // Raising TextChanged runs the OnTextChanged override below, which repositions
                    // the child for the new text.
                    OnTextChanged(EventArgs.Empty);

                    if (needRecreateHandle)
                        RecreateHandle();
                }
            }
        }

        ///<summary>
        /// Overrides the font property of checkbox. When the value is changed, 
        /// the bounding area of rich text dimension and location is recalculated
        /// </summary>
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                // Calls SetRtfBoundingRect directly, so it bypasses the re-entry guard and the
                // BringToFront in PositionAndSizeRichText. The child's own Font is copied only in
                // SetHotspotRegionProperties.
                base.Font = value;
                SetRtfBoundingRect();
            }
        }

        ///<summary>
        /// Overrides the align property of checkbox. When the value is changed, 
        /// the bounding area of rich text dimension and location is recalculated
        /// </summary>
        [RefreshPropertiesAttribute(RefreshProperties.All)]
        public override ContentAlignment TextAlign
        {
            get
            {
                return base.TextAlign;
            }
            set
            {
                base.TextAlign = value;
                // The alignment change is followed at once by recomputing the child's horizontal
                // alignment and bounds.
                PositionAndSizeRichText();
            }
        }

        /// <summary>
        /// Overrides the check align property of checkbox. When the value is changed, 
        /// the bounding area of rich text dimension and location is recalculated
        /// </summary>
        public ContentAlignment CheckAlign
        {
            get
            {
                // This property is not an override. Code that sets CheckAlign through a CheckBox
                // reference reaches the base property directly, and the child is not repositioned
                // until another layout trigger occurs.
                return base.CheckAlign;
            }
            set
            {
                base.CheckAlign = value;
                PositionAndSizeRichText();
            }
        }
        #endregion public properties


        #region overriden methods
        /// <summary>
        /// Creates the handle and sets up the hotspot region.
        /// </summary>
        protected override void CreateHandle()
        {
            // The base handle is created first. The child, which already exists from the
            // constructor, is then parented, given the current font and shown.
            base.CreateHandle();
            SetHotspotRegionProperties();
        }

        /// <summary>
        /// overrides so that when control gets focus, the hotspot region's bounding rectangle is re-drawn
        /// </summary>
        protected override bool ShowFocusCues
        {
            get
            {
                // Returns false while painting, so the base draws no focus rectangle around its
                // own text area. WndProc draws one around the child instead.
                return (m_IsPainting)
                           ? false
                           : base.ShowFocusCues;
            }
        }

        //WndProc function is overriden so that the  hotspotRegion's position is updated 
        //whenever the parent is resized and changed
        /// <summary>
        /// overrides the WndProc
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            // Paint order matters here. The flag is set, then the child and its children are
            // invalidated, the base paints with an empty caption, and last the focus rectangle
            // goes on top.
            if (m.Msg == Win32.WM_PAINT)
            {
                m_IsPainting = true;
                try
                {
                    if (m_hotspotRegion != null)
                    {
                        m_hotspotRegion.Invalidate(true);
                    }

                    base.WndProc(ref m);

                    // base.ShowFocusCues is read because this class's own override returns false
                    // while m_IsPainting is true.
                    if (Focused && base.ShowFocusCues && IsHandleCreated)
                    {
                        using (Graphics g = CreateGraphics())
                        {
                            // The rectangle sits one pixel outside the child. For example, child
                            // bounds (18, 3, 120, 16) become (17, 2, 122, 18).
                            Rectangle bounds = Rectangle.Inflate(m_hotspotRegion.Bounds, 1, 1);
                            ControlPaint.DrawFocusRectangle(g, bounds);
                        }
                    }
                }
                finally
                {
                    m_IsPainting = false;
                }
            }
            else
            {
                base.WndProc(ref m);
            }

            // After the window moves or resizes, the child is repositioned and given a back color.
            // With FlatStyle.System it gets White if the checkbox is transparent or disabled, and
            // otherwise the checkbox's BackColor. With any other style it gets Transparent.
            if (m.Msg == Win32.WM_WINDOWPOSCHANGED)
            {
                base.WndProc(ref m);
                PositionAndSizeRichText();
                if (FlatStyle == FlatStyle.System)
                {
                    if (BackColor == Color.Transparent || !Enabled)
                        m_hotspotRegion.BackColor = Color.White;
                    else
                        m_hotspotRegion.BackColor = BackColor;
                }
                else
                    m_hotspotRegion.BackColor = Color.Transparent;
            }
        }

        /// <summary>
        /// OnMarginChanged
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMarginChanged(EventArgs e)
        {
            base.OnMarginChanged(e);
            // A margin change repositions the child in the same way as the other layout triggers
            // below.
            PositionAndSizeRichText();
        }

        /// <summary>
        /// OnAppearanceChanged
        /// </summary>
        /// <param name="e"></param>
        protected override void OnAppearanceChanged(EventArgs e)
        {
            base.OnAppearanceChanged(e);
            PositionAndSizeRichText();
        }

        /// <summary>
        /// OnResize
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            // Every resize, including changes made by AutoSize, recomputes the child's width and
            // position.
            base.OnResize(e);
            PositionAndSizeRichText();
        }

        /// <summary>
        /// OnPaddingChanged
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaddingChanged(EventArgs e)
        {
            base.OnPaddingChanged(e);
            PositionAndSizeRichText();
        }

        /// <summary>
        /// OnTextChanged
        /// </summary>
        /// <param name="e"></param>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // Runs both for changes made through the Text setter and for changes started by the
            // child's TextChanged event.
            PositionAndSizeRichText();
        }

        /// <summary>
        /// OnKeyPress
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // '+' always checks the box and '-' always clears it, and both are marked handled. Any
            // other key passes through unchanged.
            switch (e.KeyChar)
            {
                case '+':
                    this.Checked = true;
                    e.Handled = true;
                    break;
                case '-':
                    this.Checked = false;
                    e.Handled = true;
                    break;
            }

            // Called even for handled keys, so KeyPress subscribers still see '+' and '-' with
            // Handled set to true.
            base.OnKeyPress(e);
        }

        /// <summary>
        /// OnBackColorChanged
        /// </summary>
        /// <param name="e"></param>
        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            // The child follows the new back color at once. The next WM_WINDOWPOSCHANGED replaces
            // it with the color that FlatStyle selects.
            m_hotspotRegion.BackColor = this.BackColor;
        }

        /// <summary>
        /// Refresh
        /// </summary>
        public override void Refresh()
        {
            //if the hotspotRegion gets painted while the parent is painting it comes out ok.
            //However, if the hotspotRegion gets painted, but the parent doesn't, then the
            //results are painted right onto the parent, without being erased first. So, to work
            //around this, we invalidate the parent before invalidating (refreshing)
            //the hotspotRegion. This forces the parent to repaint first, which along with the
            //parenting redrawing controls thing ensures that the hotspotRegion gets repainted 
            //underneath its erasing.
            base.Refresh();
            m_hotspotRegion.Refresh();
        }

        /// <summary>
        /// OnAutoSizeChanged
        /// </summary>
        /// <param name="e"></param>
        protected override void OnAutoSizeChanged(EventArgs e)
        {
            base.OnAutoSizeChanged(e);
            // Kept in step with the constructor, so wrapping always matches the current AutoSize
            // value.
            HotSpotRegion.Multiline = !AutoSize;
            HotSpotRegion.WordWrap = !AutoSize;
        }
        #endregion overriden methods


        #region private properties
        /// <summary>
        /// Gets / sets an array of hotspot information objects that describe the individual hotspots inside the RichTextLabel
        /// </summary>
        [Category("Behavior")]
        [Description("The HotSpots collection describes the texts and appearances of hotspots.")]
        [RefreshPropertiesAttribute(RefreshProperties.All)]
        public HotSpotInfo[] HotSpots
        {
            get
            {
                // Reading through the property creates the child if it does not exist yet.
                return this.HotSpotRegion.HotSpots;
            }
            set
            {
                // After the hotspots are replaced, Text is set from the child's Text, and the Text
                // setter compares that with RawText. The child is then repositioned for the new
                // content.
                this.HotSpotRegion.HotSpots = value;
                this.Text = this.HotSpotRegion.Text;
                PositionAndSizeRichText();
            }
        }

        internal HotSpotRegion HotSpotRegion
        {
            // Created once. CreateControl forces the child's handle. The child's TextChanged and
            // ContentsResized events are then wired before it is added to this control's Controls.
            get
            {
                if (m_hotspotRegion == null)
                {
                    m_hotspotRegion = new HotSpotRegion();
                    m_hotspotRegion.CreateControl();
                    m_hotspotRegion.TextChanged += new EventHandler(m_hotspotRegion_TextChanged);
                    m_hotspotRegion.ContentsResized += new ContentsResizedEventHandler(HotspotRegionContentsResized);

                    this.Controls.Add(m_hotspotRegion);
                }
                return m_hotspotRegion;
            }
        }
        #endregion private properties

        #region private methods

        /// <summary>
        /// Sets properties of the hotspot region control
        /// </summary>
        protected void SetHotspotRegionProperties()
        {
            // Called from CreateHandle. This is the only place where the checkbox font is copied
            // to the child.
            m_hotspotRegion.Parent = this;
            m_hotspotRegion.Font = this.Font;
            m_hotspotRegion.Show();
        }

        /// <summary>
        /// PositionAndSizeRichText
        /// </summary>
        protected void PositionAndSizeRichText()
        {
            // Nested calls are ignored while the flag is set. The flag is cleared only on normal
            // return, so an exception in SetRtfBoundingRect leaves every later call ignored.
            if (!m_inPositionAndSizeRichText)
            {
                m_inPositionAndSizeRichText = true;
                SetRtfBoundingRect();

                // Keeps the child on top of any other child controls.
                m_hotspotRegion.BringToFront();

                m_inPositionAndSizeRichText = false;
            }
        }

        private void SetRtfBoundingRect()
        {
            // Only the horizontal part of TextAlign is passed to the child. The vertical part is
            // handled by the top calculation further down.
            switch (TextAlign)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.BottomLeft:
                    HotSpotRegion.TextAlign = HorizontalAlignment.Left;
                    break;
                case ContentAlignment.TopCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.BottomCenter:
                    HotSpotRegion.TextAlign = HorizontalAlignment.Center;
                    break;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    HotSpotRegion.TextAlign = HorizontalAlignment.Right;
                    break;
            }

            // Default offsets in pixels: padding 1, right and bottom 3, checkHeaderRight 4,
            // checkHeaderTop 5. checkHeaderTop is used as a horizontal gap after the glyph, and
            // checkHeaderLeft becomes the lowest allowed top.
            int top, right, bottom, checkHeaderLeft, checkHeaderRight, checkHeaderTop, padding;
            padding = 1;
            Size checkSize;
            // Button appearance reserves 4 pixels of width and no height for the glyph. Otherwise
            // the system menu check size is used.
            if (Appearance == Appearance.Button)
                checkSize = new Size(4, 0);
            else
                checkSize = SystemInformation.MenuCheckSize;
            right = bottom = 3;
            checkHeaderRight = 4;
            checkHeaderTop = 5;
            bool skipTopAdjustment = false;
            ContentAlignment checkAlign = this.CheckAlign;
            checkHeaderLeft = padding;
            top = checkHeaderLeft;

            switch (this.FlatStyle)
            {
                // System and Flat styles remove every default offset except a gap of 2. System
                // also maps the three centered check alignments to MiddleLeft, so only other
                // styles can reach the center cases below.
                case FlatStyle.System:
                    //set a flag for CenterHorAlignment cases since checkbox does
                    //not accept any CenterHorAlignment option
                    switch (this.CheckAlign)
                    {
                        case ContentAlignment.MiddleCenter:
                        case ContentAlignment.TopCenter:
                        case ContentAlignment.BottomCenter:
                            checkAlign = ContentAlignment.MiddleLeft;
                            break;
                    }

                    checkHeaderTop = 2;
                    right = 0;
                    checkHeaderRight = 0;
                    bottom = 0;
                    top = 0;
                    padding = 0;
                    break;
                case FlatStyle.Flat:
                    checkHeaderTop = 2;
                    right = 0;
                    checkHeaderRight = 0;
                    bottom = 0;
                    top = 0;
                    padding = 0;
                    break;
            }

            switch (checkAlign)
            {
                #region Left Case



                case ContentAlignment.TopLeft:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.BottomLeft:
                    // Example: Width 150, check glyph 13 by 13, standard style, Padding 0. The
                    // width is 150 - (13 + 5 + 4 + 2) = 126. The left edge is 13 + 5 = 18, or 19
                    // when the text is right-aligned.
                    HotSpotRegion.Width = Width - (checkSize.Width + checkHeaderTop + checkHeaderRight + padding * 2) - (this.Padding.Left + this.Padding.Right);
                    HotSpotRegion.Height = m_hotspotRegionHeight;

                    switch (this.TextAlign)
                    {
                        case ContentAlignment.TopRight:
                        case ContentAlignment.MiddleRight:
                        case ContentAlignment.BottomRight:
                            this.HotSpotRegion.Left = (checkSize.Width + checkHeaderTop + padding + this.Padding.Left);
                            break;
                        default:
                            this.HotSpotRegion.Left = (checkSize.Width + checkHeaderTop + this.Padding.Left);
                            break;
                    }


                    switch (TextAlign)
                    {
                        case ContentAlignment.TopLeft:
                        case ContentAlignment.TopCenter:
                        case ContentAlignment.TopRight:
                            top = padding + this.Padding.Top;
                            break;
                        case ContentAlignment.MiddleLeft:
                        case ContentAlignment.MiddleCenter:
                        case ContentAlignment.MiddleRight:
                            // Centers the text in the space inside Padding, then moves it up by
                            // one padding. For example, Height 24, Padding 0 and content height 16
                            // give 24 / 2 - 8 - 1 = 3.
                            top = this.Padding.Top + (this.Height - (this.Padding.Top + this.Padding.Bottom)) / 2 - (m_hotspotRegionHeight / 2) - padding;
                            break;
                        case ContentAlignment.BottomLeft:
                        case ContentAlignment.BottomCenter:
                        case ContentAlignment.BottomRight:
                            // The text sits just above the bottom offset. For example, 24 - 16 - 3
                            // = 5.
                            top = Height - m_hotspotRegionHeight - bottom;
                            break;
                    }

                    break;

                #endregion Left Case

                #region CenterTop Case



                case ContentAlignment.TopCenter:
                    // With the glyph above the text, the width ignores the glyph. The lowest
                    // allowed top becomes the glyph height plus two paddings, for example 1 + 13 +
                    // 1 = 15 with the default style.
                    HotSpotRegion.Width = Width - (right + checkHeaderRight + padding * 2) - (this.Padding.Left + this.Padding.Right);
                    HotSpotRegion.Height = m_hotspotRegionHeight;
                    this.HotSpotRegion.Left = right + this.Padding.Left;
                    checkHeaderLeft = padding + checkSize.Height + padding;
                    switch (TextAlign)
                    {
                        case ContentAlignment.TopLeft:
                        case ContentAlignment.TopCenter:
                        case ContentAlignment.TopRight:
                            top = padding + checkSize.Height + padding + this.Padding.Top;
                            break;
                        case ContentAlignment.MiddleLeft:
                        case ContentAlignment.MiddleCenter:
                        case ContentAlignment.MiddleRight:
                            // Centers the text in the area below the glyph, then shifts it down by
                            // the glyph height.
                            top = this.Padding.Top + (this.Height - (this.Padding.Top + this.Padding.Bottom) - checkSize.Height - padding) / 2 - (m_hotspotRegionHeight / 2) + checkSize.Height;
                            break;
                        case ContentAlignment.BottomLeft:
                        case ContentAlignment.BottomCenter:
                        case ContentAlignment.BottomRight:
                            top = Height - m_hotspotRegionHeight - bottom;
                            break;
                    }
                    break;

                #endregion CenterTop Case

                #region Center Case



                case ContentAlignment.MiddleCenter:
                    // A MiddleCenter check alignment cannot be laid out and always throws. Under
                    // FlatStyle.System it never gets here, because it was mapped to MiddleLeft
                    // above.
                    throw new InvalidOperationException("MiddleCenter is not supported by sageCheckbox.");

                #endregion Center Case

                #region CenterBottom Case



                // With the glyph below the text, the same width and left edge as TopCenter are
                // used, but the lowest allowed top stays at the default padding.
                case ContentAlignment.BottomCenter:
                    HotSpotRegion.Width = Width - (right + checkHeaderRight + padding * 2) - (this.Padding.Left + this.Padding.Right);
                    HotSpotRegion.Height = m_hotspotRegionHeight;
                    this.HotSpotRegion.Left = right + this.Padding.Left;
                    switch (TextAlign)
                    {
                        case ContentAlignment.TopLeft:
                        case ContentAlignment.TopCenter:
                        case ContentAlignment.TopRight:
                            top = padding + this.Padding.Top;
                            break;
                        case ContentAlignment.MiddleLeft:
                        case ContentAlignment.MiddleCenter:
                        case ContentAlignment.MiddleRight:
                            top = this.Padding.Top + (this.Height - (this.Padding.Top + this.Padding.Bottom) - checkSize.Height - padding) / 2 - (m_hotspotRegionHeight / 2) - padding;
                            break;
                        case ContentAlignment.BottomLeft:
                        case ContentAlignment.BottomCenter:
                        case ContentAlignment.BottomRight:
                            // Bottom-aligned text is raised by the glyph height plus padding. For
                            // example, bottom 3 + 14 = 17 gives top 24 - 16 - 17 = -9, which the
                            // clamp below raises to 1.
                            bottom += (checkSize.Height + padding);
                            top = Height - m_hotspotRegionHeight - bottom;
                            break;
                    }
                    break;

                #endregion CenterBottom Case

                #region Right Case



                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    // The glyph is on the right, so the text starts at the left offset plus
                    // Padding.Left. The width formula is the same as in the left case.
                    HotSpotRegion.Width = Width - (checkSize.Width + checkHeaderTop + checkHeaderRight + padding * 2) - (this.Padding.Left + this.Padding.Right);
                    HotSpotRegion.Height = m_hotspotRegionHeight;
                    this.HotSpotRegion.Left = right + this.Padding.Left;
                    switch (TextAlign)
                    {
                        case ContentAlignment.TopLeft:
                        case ContentAlignment.TopCenter:
                        case ContentAlignment.TopRight:
                            top = padding + this.Padding.Top;
                            break;
                        case ContentAlignment.MiddleLeft:
                        case ContentAlignment.MiddleCenter:
                        case ContentAlignment.MiddleRight:
                            top = this.Padding.Top + (this.Height - (this.Padding.Top + this.Padding.Bottom)) / 2 - (m_hotspotRegionHeight / 2) - padding;
                            break;
                        case ContentAlignment.BottomLeft:
                        case ContentAlignment.BottomCenter:
                        case ContentAlignment.BottomRight:
                            top = Height - m_hotspotRegionHeight - bottom;
                            break;
                    }
                    break;
                    #endregion Right Case
            }

            // This flag is false on every path, so the clamp always runs. Any top above
            // checkHeaderLeft (for example -9 against 1) is replaced by checkHeaderLeft, and the
            // child never overlaps a glyph placed above it.
            if (skipTopAdjustment == false)
            {
                if (top < checkHeaderLeft)
                {
                    HotSpotRegion.Top = checkHeaderLeft;
                }
                else
                {
                    HotSpotRegion.Top = top;
                }
            }
        }
        #endregion private methods

        #region markup text

        /// <summary>
        /// The getter returns the child's markup, or builds markup from the control's Name when the
        /// child has none. The setter rejects null with ArgumentException, gives the markup to the
        /// child, then updates Text from the child's Text.
        /// </summary>
        [Localizable(true)]
        [Browsable(false)]
        public virtual string MarkupText { get { if (m_hotspotRegion.MarkupText == null) { return HotSpotRegion.MakeMarkupText(this.Name); } else { return m_hotspotRegion.MarkupText; } } set { if (value == null) throw new ArgumentException("MarkupText cannot be null"); m_hotspotRegion.MarkupText = value; this.Text = m_hotspotRegion.Text;; } }

        /// <summary>
        /// Returning false means the designer never writes MarkupText into generated code.
        /// </summary>
        protected bool ShouldSerializeMarkupText()
        {
            return false;
        }

        /// <summary>
        /// Each add and remove goes through the HotSpotRegion property. Handlers are attached to
        /// the child, so the child decides when and with which arguments they are raised.
        /// </summary>
        public virtual event HotSpotEventHandler HotSpotMouseEnter
        {
            add
            {
                this.HotSpotRegion.HotSpotMouseEnter += value;
            }
            remove
            {
                this.HotSpotRegion.HotSpotMouseEnter -= value;
            }
        }

        public virtual event HotSpotEventHandler HotSpotMouseLeave
        {
            add
            {
                this.HotSpotRegion.HotSpotMouseLeave += value;
            }
            remove
            {
                this.HotSpotRegion.HotSpotMouseLeave -= value;
            }
        }

        /// <summary>
        /// The child raises this event for hotspot clicks. The checkbox's own click handler still
        /// toggles Checked when the click falls inside the control.
        /// </summary>
        public virtual event HotSpotEventHandler HotSpotClicked
		{
			add
			{
				this.HotSpotRegion.HotSpotClicked+=value;
			}
			remove
			{
				this.HotSpotRegion.HotSpotClicked-=value;
			}
		}
		#endregion markup text

        #region statusString
        /// <summary>
        /// StatusString
        /// </summary>
        [Category("Behavior")]
        [DefaultValue("")]
        [Description("")]
        public string StatusString
        {
            // Stored and returned as given. Null is allowed, although the designer default is an
            // empty string.
            get { return m_statusString; }
            set { m_statusString = value; }
        }
        #endregion statusString

        #region private
        /// <summary>
        /// Updates Text only when it differs from the child's RawText. When the Text setter itself
        /// changes the child, this handler finds the two equal and stops, so no loop occurs.
        /// </summary>
        protected void m_hotspotRegion_TextChanged(object sender, EventArgs e)
        {
            if (Text != this.HotSpotRegion.RawText)
            {
                this.Text = this.HotSpotRegion.RawText;
            }
        }
        #endregion private
        /// <summary>
        /// Window message identifiers from the Windows API that WndProc checks for.
        /// </summary>
        private class Win32
		{

			/// <summary>
			/// Sent after the window's size, position or z-order has changed.
			/// </summary>
			public const int WM_WINDOWPOSCHANGED = 0x0047;
			public const int WM_PAINT = 0x000F;
		}
	}

}
