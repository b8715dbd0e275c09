/*
 * Extends a radio button so its caption is shown by a child HotSpotRegion control that supports
 * hotspot text, while the base button paints only the check glyph. While a WM_PAINT is handled,
 * Text returns empty and ShowFocusCues returns false, so the base paint draws no caption and no
 * focus rectangle; a focus rectangle is then drawn around the child's bounds instead. Resize,
 * padding, margin, text, alignment and window-position changes call PositionAndSizeRichText, which
 * places the child beside, above or below the check according to CheckAlign, TextAlign and
 * FlatStyle. Mouse events from the child are translated into this control's coordinates and
 * re-raised here, and a click inside the client area checks the button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Security.Permissions;
using System.Windows.Forms;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    /// <summary>
    /// The SageRadioButton control
    /// </summary>
    [DesignTimeVisible(true)]
    [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
    public class SageRadioButton : RadioButton, ISageHotSpotControl, ISageStatusString
    {
        #region Private Fields (8)

        /// <summary>
        /// Created lazily by the HotSpotRegion property; the constructor's first access creates it,
        /// which is why SetHotspotRegionProperties, PositionAndSizeRichText, Refresh and MarkupText
        /// can read the field directly.
        /// </summary>
        private HotSpotRegion m_hotspotRegion;
        /// <summary>
        /// Height of the child's contents as last reported by its ContentsResized event; it stays 0
        /// until that event fires, and SetRtfBoundingRect uses it both as the child's height and
        /// for vertical centering.
        /// </summary>
        private int m_hotspotRegionHeight;
        /// <summary>
        /// Re-entrancy flag for PositionAndSizeRichText: a nested call made while positioning is in
        /// progress returns without doing anything.
        /// </summary>
        private bool m_inPositionAndSizeRichText;
        /// <summary>
        /// Status string returned from SageStatusString
        /// </summary>
        protected string m_statusString;
        /// <summary>
        /// Used to determine if we should return empty for our text during painting so we can do our own text drawing.
        /// </summary>
        protected bool m_IsPainting;

        #endregion Private Fields

        #region Constructors (1)

        /// <summary>
        /// Ctor
        /// </summary>
        public SageRadioButton()
        {
            // The first access to HotSpotRegion builds the child and adds it to Controls.
            // Multiline and WordWrap follow the inverse of AutoSize, so an auto-sized button keeps
            // its caption on one line.
            HotSpotRegion.ForeColor = Color.Black;
            HotSpotRegion.Multiline = !AutoSize;
            HotSpotRegion.WordWrap = !AutoSize;
            // Every child mouse event is wired to a handler that re-raises it on this control, so
            // subscribers to this button's mouse events also see activity over the caption.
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

        #endregion Constructors

        #region Properties (9)

        /// <summary>
        /// Text
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text
        {
            // Outside painting, the text is the child's RawText, so it reads back the plain text
            // the child holds rather than the value last assigned.
            get
            {
                if (m_IsPainting)
                    return string.Empty;
                else
                    return HotSpotRegion.RawText;
            }
            set
            {
                //special case for null.  Winforms ends up doing stuff internally that in some case always sets text to 
                //whether it's changed or not.
                if (value == null)
                    value = string.Empty;
                // A null value has already become empty, so this comparison is done on a real
                // string, and an unchanged value skips all the work below, including the
                // TextChanged notification.
                if (value != HotSpotRegion.RawText)
                {
                    // This is captured before base.Text changes: the handle is rebuilt only when
                    // the base text was empty and the handle already exists.
                    bool recreate = base.Text == string.Empty && IsHandleCreated;
                    HotSpotRegion.Text = value;
                    // The base receives the child's RawText rather than value, so the base text
                    // and the child's plain text stay equal.
                    base.Text = HotSpotRegion.RawText;
                    // Raised explicitly; the OnTextChanged override also repositions the child for
                    // the new text.
                    OnTextChanged(EventArgs.Empty);
                    if (recreate)
                        RecreateHandle();
                }
            }
        }

        /// <summary>
        /// Font
        /// </summary>
        public override System.Drawing.Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
                // Only re-lays out the child; its Font is copied from this control in
                // SetHotspotRegionProperties, which runs when the handle is created.
                SetRtfBoundingRect();
            }
        }

        /// <summary>
        /// Determines the position of a checkradiobutton
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        public override ContentAlignment TextAlign
        {
            get
            {
                return base.TextAlign;
            }
            set
            {
                base.TextAlign = value;
                // Re-lays out because SetRtfBoundingRect uses TextAlign both for the child's
                // horizontal alignment and for its vertical position.
                PositionAndSizeRichText();
            }
        }

        /// <summary>
        /// Determines the position of the check within the radiobutton
        /// </summary>
        public ContentAlignment CheckAlign
        {
            get
            {
                return base.CheckAlign;
            }
            set
            {
                // Changing the check position moves the text area, so the child is repositioned
                // right after the base value is stored.
                base.CheckAlign = value;
                PositionAndSizeRichText();
            }
        }
        /// <summary>
        /// CreateHandle
        /// </summary>
        protected override void CreateHandle()
        {
            // The child is set up only after this control's handle exists, so it is parented,
            // given the current font, shown above the base painting and positioned once the window
            // is real.
            base.CreateHandle();
            SetHotspotRegionProperties();
        }

        /// <summary>
        /// ShowFocusCues
        /// </summary>
        protected override bool ShowFocusCues
        {
            get
            {
                // Suppressing the cue during painting stops the base from drawing a focus
                // rectangle around its empty caption; WndProc draws one around the child instead.
                if (m_IsPainting)
                    return false;
                return base.ShowFocusCues;
            }
        }

        #endregion Properties

        #region Methods (12)

        // Protected Methods (8) 

        /// <summary>
        /// WindProc
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // Message ids for painting and for a completed change of size, position or Z order.
            const int WM_PAINT = 0xf;
            const int WM_WINDOWPOSCHANGED = 0x0047;
            switch (m.Msg)
            {
                case WM_PAINT:
                    {
                        //While the base control paints, our text and focus cues are suppressed; the focus rectangle
                        //is then drawn around the hotspot region instead.
                        m_IsPainting = true;
                        Graphics gHotspot = null;

                        try
                        {
                            if (m_hotspotRegion != null)
                            {
                                // Invalidating the child and its children makes the caption
                                // repaint along with the base glyph.
                                m_hotspotRegion.Invalidate(true);
                            }
                            base.WndProc(ref m);
                            // Reads base.ShowFocusCues because this class's override returns false
                            // while m_IsPainting is set.
                            if (Focused && base.ShowFocusCues && IsHandleCreated)
                            {
                                gHotspot = CreateGraphics();
                                // Grows the child's bounds by one pixel on each side, e.g. bounds
                                // at (18, 7) sized 100x15 become a rectangle at (17, 6) sized
                                // 102x17.
                                Rectangle focusRectangle  =Rectangle.Inflate(m_hotspotRegion.Bounds, 1, 1);
                                ControlPaint.DrawFocusRectangle(gHotspot, focusRectangle);
                            }
                        }
                        finally
                        {
                            // The finally block clears the painting flag even if painting throws;
                            // if the flag stayed set, Text would keep returning empty.
                            if (gHotspot != null)
                                gHotspot.Dispose();
                            m_IsPainting = false;
                        }
                        break;
                    }
                default:
                    base.WndProc(ref m);
                    break;
            }
            // After a move or resize, the child is repositioned and its background chosen: with
            // System style it is opaque, white when this control is transparent or disabled and
            // otherwise this control's BackColor; every other style gets a transparent child.
            if (m.Msg == WM_WINDOWPOSCHANGED)
            {
                base.WndProc(ref m);
                PositionAndSizeRichText();
                if (this.FlatStyle == FlatStyle.System)
                {
                    if (BackColor == Color.Transparent || !Enabled)
                        HotSpotRegion.BackColor = Color.White;
                    else HotSpotRegion.BackColor = BackColor;
                }
                else HotSpotRegion.BackColor = Color.Transparent;
            }
        }

        /// <summary>
        /// OnMarginChanged
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMarginChanged(EventArgs e)
        {
            base.OnMarginChanged(e);
            // Margin changes can shift the layout, so the child is repositioned.
            PositionAndSizeRichText();
        }

        /// <summary>
        /// OnResize
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Width and height feed every width and vertical offset computed in
            // SetRtfBoundingRect.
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
            // This also runs from the Text setter, so each text change re-lays out the child.
            PositionAndSizeRichText();
        }

        /// <summary>
        /// OnBackColorChanged
        /// </summary>
        /// <param name="e"></param>
        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            // Copies the color regardless of FlatStyle; the style rules in WndProc are applied
            // again on the next WM_WINDOWPOSCHANGED.
            HotSpotRegion.BackColor = BackColor;
        }

        /// <summary>
        /// Refresh
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            // The child is a separate control, so it is refreshed explicitly.
            m_hotspotRegion.Refresh();
        }

        /// <summary>
        /// OnAutoSizeChanged
        /// </summary>
        /// <param name="e"></param>
        protected override void OnAutoSizeChanged(EventArgs e)
        {
            base.OnAutoSizeChanged(e);
            // Keeps the child's wrapping in step with AutoSize, as set up in the constructor.
            HotSpotRegion.Multiline = !AutoSize;
            HotSpotRegion.WordWrap = !AutoSize;
        }

        #region Internal Properties (1) 

        /// <summary>
        /// HotSpots
        /// </summary>
        [Category("Behavior"), RefreshProperties(RefreshProperties.All), Description("The HotSpots collection describes the texts and appearances of hotspots.")]
        public HotSpotInfo[] HotSpots
        {
            get
            {
                return HotSpotRegion.HotSpots;
            }
            set
            {
                // After the hotspots change, the child's text is pushed back through this
                // control's Text setter, so the base text and TextChanged follow, and then the
                // layout is recomputed.
                HotSpotRegion.HotSpots = value;
                Text = HotSpotRegion.Text;
                PositionAndSizeRichText();
            }
        }

        #endregion Internal Properties

        #region Internal Methods (1) 

        /// <summary>
        /// Lazily creates the child on first access, forces its handle with CreateControl,
        /// subscribes to its text and size events and adds it to Controls; because the field is
        /// then non-null, these subscriptions happen once.
        /// </summary>
        internal HotSpotRegion HotSpotRegion
        {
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


        #endregion Internal Methods

        #region Protected Methods (2) 

        /// <summary>
        /// SetHotspotRegionProperties
        /// </summary>
        protected void SetHotspotRegionProperties()
        {
            // Parents, sizes and raises the child; it reads the field directly and depends on the
            // child already existing.
            m_hotspotRegion.Parent = this;
            m_hotspotRegion.Font = Font;
            m_hotspotRegion.Show();
            m_hotspotRegion.BringToFront();
            PositionAndSizeRichText();
        }

        /// <summary>
        /// PositionAndSizeRichText
        /// </summary>
        protected void PositionAndSizeRichText()
        {
            // The flag is set before and cleared after the work, so a call that arrives during
            // layout is ignored rather than nested.
            if (!m_inPositionAndSizeRichText)
            {
                m_inPositionAndSizeRichText = true;
                SetRtfBoundingRect();
                // Bringing the child to front after resizing keeps it above the base painting.
                m_hotspotRegion.BringToFront();
                m_inPositionAndSizeRichText = false;
            }
        }

        #endregion Protected Methods

        #region Private Methods (1) 

        private void SetRtfBoundingRect()
        {
            // Only the horizontal part of TextAlign is passed to the child; the vertical part is
            // handled by computing Top below.
            ContentAlignment align = this.TextAlign;
            switch (align)
            {
                case (ContentAlignment.TopLeft):
                case (ContentAlignment.MiddleLeft):
                case (ContentAlignment.BottomLeft):
                    HotSpotRegion.TextAlign = HorizontalAlignment.Left;
                    break;
                case (ContentAlignment.TopCenter):
                case (ContentAlignment.MiddleCenter):
                case (ContentAlignment.BottomCenter):
                    HotSpotRegion.TextAlign = HorizontalAlignment.Center;
                    break;
                case (ContentAlignment.TopRight):
                case (ContentAlignment.MiddleRight):
                case (ContentAlignment.BottomRight):
                    HotSpotRegion.TextAlign = HorizontalAlignment.Right;
                    break;
            }
            Size checkSize;
            // Button appearance draws no glyph, so only 4 pixels are reserved; otherwise the
            // system's menu check size stands in for the glyph.
            if (this.Appearance == Appearance.Button)
            {
                checkSize = new Size(4, 0);
            }
            else
            {
                checkSize = SystemInformation.MenuCheckSize;
            }
            // Default spacing for Standard and Popup styles; Flat and System zero most of it and
            // cut GROUPBOXPADDING to 2.
            int TOPPADDING = 1;
            int RIGHTPADDING = 3;
            int BOTTOMPADDING = 3;
            int LEFTPADDING = 4;
            int GROUPBOXPADDING = 5;
            int top = TOPPADDING;
            // This is fixed here, before the FlatStyle switch, so it stays 1 even where Flat or
            // System set top and TOPPADDING to 0; it is the smallest Top the child can get unless
            // TopCenter raises it.
            int XOFFSETPKMOUSEFUDGE = top;
            bool ret = false;
            ContentAlignment checkAlign = this.CheckAlign;
            switch (FlatStyle)
            {
                case FlatStyle.Flat:
                    {
                        // Flat style needs no padding around the check.
                        GROUPBOXPADDING = 2;
                        BOTTOMPADDING = 0;
                        LEFTPADDING = 0;
                        RIGHTPADDING = 0;
                        top = 0;
                        TOPPADDING = 0;
                        break;
                    }
                case FlatStyle.System:
                    {
                        // Centered check alignments are laid out as middle left.
                        if (CheckAlign == ContentAlignment.MiddleCenter || CheckAlign == ContentAlignment.TopCenter || CheckAlign == ContentAlignment.BottomCenter)
                            checkAlign = ContentAlignment.MiddleLeft;

                        GROUPBOXPADDING = 2;
                        BOTTOMPADDING = 0;
                        RIGHTPADDING = 0;
                        LEFTPADDING = 0;
                        top = 0;
                        TOPPADDING = 0;
                        break;
                    }
            }

            // Uses the possibly remapped checkAlign, so with System style a centered check is laid
            // out as a left check.
            switch (checkAlign)
            {
                case (ContentAlignment.TopLeft):
                case (ContentAlignment.MiddleLeft):
                case (ContentAlignment.BottomLeft):
                    // Text sits to the right of the check. E.g. default style, a 13-pixel check,
                    // Width 150, zero Padding: 150 - (13 + 5 + 4 + 2) = 126 wide.
                    HotSpotRegion.Width = this.Width - ((checkSize.Width + GROUPBOXPADDING + LEFTPADDING + TOPPADDING * 2) + (Padding.Left + Padding.Right));
                    HotSpotRegion.Height = m_hotspotRegionHeight;
                    switch (TextAlign)
                    {
                        case (ContentAlignment.TopRight):
                        case (ContentAlignment.MiddleRight):
                        case (ContentAlignment.BottomRight):
                            // Left is checkSize.Width + GROUPBOXPADDING + Padding.Left, e.g. 13 +
                            // 5 = 18, plus TOPPADDING (19) when the text is right-aligned.
                            HotSpotRegion.Left = checkSize.Width + GROUPBOXPADDING + TOPPADDING + Padding.Left;
                            break;
                        default:
                            HotSpotRegion.Left = checkSize.Width + GROUPBOXPADDING + Padding.Left;
                            break;
                    }
                    switch (TextAlign)
                    {
                        case (ContentAlignment.TopLeft):
                        case (ContentAlignment.TopCenter):
                        case (ContentAlignment.TopRight):
                            top = (TOPPADDING + Padding.Top);
                            break;
                        case (ContentAlignment.MiddleLeft):
                        case (ContentAlignment.MiddleCenter):
                        case (ContentAlignment.MiddleRight):
                            // Centers vertically with integer division, e.g. Height 30, content
                            // height 15, zero Padding: 30 / 2 - 15 / 2 - 1 = 15 - 7 - 1 = 7.
                            top = (Padding.Top + ((this.Height - (Padding.Top + Padding.Bottom)) / 2 - m_hotspotRegionHeight / 2 - TOPPADDING));
                            break;
                        case (ContentAlignment.BottomLeft):
                        case (ContentAlignment.BottomCenter):
                        case (ContentAlignment.BottomRight):
                            // Bottom-aligned text ends BOTTOMPADDING above the bottom edge, e.g.
                            // 30 - 15 - 3 = 12.
                            top = (this.Height - m_hotspotRegionHeight - BOTTOMPADDING);
                            break;
                    }
                    break;
                // The check is above the text, so the text spans the width and starts below the
                // check.
                case (ContentAlignment.TopCenter):
                    HotSpotRegion.Width = this.Width - (RIGHTPADDING + LEFTPADDING + TOPPADDING * 2) - (Padding.Left + Padding.Right);
                    HotSpotRegion.Height = m_hotspotRegionHeight;
                    HotSpotRegion.Left = (RIGHTPADDING + Padding.Left);
                    // Raises the minimum Top to just below the check, e.g. 1 + 13 + 1 = 15 in the
                    // default style.
                    XOFFSETPKMOUSEFUDGE = TOPPADDING + checkSize.Height + TOPPADDING;
                    switch (TextAlign)
                    {
                        case (ContentAlignment.TopLeft):
                        case (ContentAlignment.TopCenter):
                        case (ContentAlignment.TopRight):
                            top = TOPPADDING + checkSize.Height + TOPPADDING + Padding.Top;
                            break;
                        case (ContentAlignment.MiddleLeft):
                        case (ContentAlignment.MiddleCenter):
                        case (ContentAlignment.MiddleRight):
                            // Centers in the space under the check, e.g. Height 60, 13-pixel
                            // check, content height 15: (60 - 13 - 1) / 2 = 23, then 23 - 7 + 13 =
                            // 29.
                            top = (Padding.Top + ((this.Height - (Padding.Top + Padding.Bottom) - checkSize.Height - TOPPADDING) / 2) - m_hotspotRegionHeight / 2 + checkSize.Height);
                            break;
                        case (ContentAlignment.BottomLeft):
                        case (ContentAlignment.BottomCenter):
                        case (ContentAlignment.BottomRight):
                            top = (this.Height - m_hotspotRegionHeight - BOTTOMPADDING);
                            break;
                    }
                    break;
                case (ContentAlignment.MiddleCenter):
                    // With System style a MiddleCenter check was remapped to MiddleLeft above, so
                    // this is reached only with other flat styles.
                    throw new InvalidOperationException("MiddleCenter is not supported by sageCheckbox.");
                case (ContentAlignment.BottomCenter):
                    // The check is below the text, so offsets are measured from the area above it.
                    HotSpotRegion.Width = this.Width - (RIGHTPADDING + LEFTPADDING + TOPPADDING * 2) - (Padding.Left + Padding.Right);
                    HotSpotRegion.Height = m_hotspotRegionHeight;
                    HotSpotRegion.Left = (RIGHTPADDING + Padding.Left);
                    switch (TextAlign)
                    {
                        case (ContentAlignment.TopLeft):
                        case (ContentAlignment.TopCenter):
                        case (ContentAlignment.TopRight):
                            top = TOPPADDING + Padding.Top;
                            break;
                        case (ContentAlignment.MiddleLeft):
                        case (ContentAlignment.MiddleCenter):
                        case (ContentAlignment.MiddleRight):
                            // E.g. Height 60, 13-pixel check, content height 15: (60 - 13 - 1) / 2
                            // = 23, then 23 - 7 - 1 = 15.
                            top = (Padding.Top + ((this.Height - (Padding.Top + Padding.Bottom) - checkSize.Height - TOPPADDING) / 2 - m_hotspotRegionHeight / 2) - TOPPADDING);
                            break;
                        case (ContentAlignment.BottomLeft):
                        case (ContentAlignment.BottomCenter):
                        case (ContentAlignment.BottomRight):
                            // Leaves room for the check under the text, e.g. 60 - 15 - 3 - 13 - 1
                            // = 28.
                            top = (this.Height - m_hotspotRegionHeight - BOTTOMPADDING - checkSize.Height - TOPPADDING);
                            break;
                    }
                    break;
                case (ContentAlignment.TopRight):
                case (ContentAlignment.MiddleRight):
                case (ContentAlignment.BottomRight):
                    HotSpotRegion.Width = this.Width - ((checkSize.Width + GROUPBOXPADDING + LEFTPADDING + TOPPADDING * 2) + (Padding.Left + Padding.Right));
                    HotSpotRegion.Height = m_hotspotRegionHeight;
                    // The check is on the right, so the text starts near the left edge and uses
                    // the same width as the left-check case.
                    HotSpotRegion.Left = RIGHTPADDING + Padding.Left;

                    switch (TextAlign)
                    {
                        case (ContentAlignment.TopLeft):
                        case (ContentAlignment.TopCenter):
                        case (ContentAlignment.TopRight):
                            top = (TOPPADDING + Padding.Top);
                            break;
                        case (ContentAlignment.MiddleLeft):
                        case (ContentAlignment.MiddleCenter):
                        case (ContentAlignment.MiddleRight):
                            top = (Padding.Top + ((this.Height - (Padding.Top + Padding.Bottom)) / 2 - m_hotspotRegionHeight / 2 - TOPPADDING));
                            break;
                        case (ContentAlignment.BottomLeft):
                        case (ContentAlignment.BottomCenter):
                        case (ContentAlignment.BottomRight):
                            top = (this.Height - m_hotspotRegionHeight - BOTTOMPADDING);
                            break;
                    }
                    break;
            }
 			#region Figure out if we're returning before MOUSE FUDGE being applied.

			if (!ret)
			{
				// Clamps Top to at least XOFFSETPKMOUSEFUDGE, e.g. Flat style with top-aligned
				// text computes 0, which becomes 1; a negative centered value from a short control
				// also becomes the minimum.
				if (top < XOFFSETPKMOUSEFUDGE)
				{
					HotSpotRegion.Top = (XOFFSETPKMOUSEFUDGE);
				}
				else
					HotSpotRegion.Top = (top);
			}
 
            #endregion
        }
        #endregion Private Methods

        #endregion Methods

        #region Events (3)

        /// <summary>
        /// Raised when mouse enters a specific hotspot in the RTB
        /// </summary>
        public virtual event HotSpotEventHandler HotSpotMouseEnter
        {
            add
            {
                // Subscriptions are stored on the child, so these handlers run when the child
                // raises its hotspot events; the other two hotspot events follow the same pattern.
                HotSpotRegion.HotSpotMouseEnter += value;
            }
            remove
            {
                HotSpotRegion.HotSpotMouseEnter -= value;
            }
        }

        /// <summary>
        /// Raised when mouse leaves a specific hotspot in the RTB
        /// </summary>
        public virtual event HotSpotEventHandler HotSpotMouseLeave
        {
            add
            {
                HotSpotRegion.HotSpotMouseLeave += value;
            }
            remove
            {
                HotSpotRegion.HotSpotMouseLeave -= value;
            }
        }

        /// <summary>
        /// Raised when the mouse is clicked on a specific hotspot in the RTB
        /// </summary>
        public virtual event HotSpotEventHandler HotSpotClicked
        {
            add
            {
                HotSpotRegion.HotSpotClicked += value;
            }
            remove
            {
                HotSpotRegion.HotSpotClicked -= value;
            }
        }

        #endregion

        #region Win32 Constants (2)

        private class Win32
        {
            /// <summary>
            /// Sent to a window whose size, position, or place in the Z order has changed.
            /// </summary>
            public const int WM_WINDOWPOSCHANGED = 0x0047;
            /// <summary>
            /// Sent when a window's client area needs painting.
            /// </summary>
            public const int WM_PAINT = 0xF;
        } // end class
        #endregion Win32 Constants

        #region Statusstring Properties (1) 


        /// <summary>
        /// Text to say you're here at MousOver
        /// </summary>
        [Category("Behavior")]
        [DefaultValue("")]
        [Description("")]
        public string StatusString
        {
            get
            {
                return m_statusString;
            }
            set
            {
                m_statusString = value;
            }
        }

        #endregion Statusstring Properties

        #region Design Support Members (3) 

        /// <summary>
        /// Localized markup text for the Control.
        /// </summary>
        /// 
        [Localizable(true)]
        [Browsable(false)]
        public virtual string MarkupText
        {
            get
            {
                // When the child has no markup yet, markup is generated from this control's Name
                // instead of returning null.
                if (m_hotspotRegion.MarkupText == null)
                    return HotSpotRegion.MakeMarkupText(this.Name);
                return m_hotspotRegion.MarkupText;
            }
            set
            {
                // Null is rejected; after the child accepts the markup, its text is pushed through
                // Text so the base text and layout follow.
                if (value == null) throw new ArgumentException("MarkupText cannot be null");
                m_hotspotRegion.MarkupText = value;
                Text = m_hotspotRegion.Text;
            }
        }

        /// <summary>
        /// Control ShouldSerialize for Designer support
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializeMarkupText()
        {
            // Always false, so the designer never writes MarkupText into generated code.
            return false;
        }

        #endregion Design Support Members

        /// <summary>
        /// Keeps our text in step with the hotspot region's text.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void m_hotspotRegion_TextChanged(object sender, EventArgs e)
        {
            // Copies the child's plain text into this control only when they differ; the Text
            // setter itself also skips equal values.
            if (this.Text != HotSpotRegion.RawText)
            {
                this.Text = HotSpotRegion.RawText;
            }
        }


        #region HotspotRegion EventHandlers (2) 

        private void HotspotRegionMouseWheel(object sender, MouseEventArgs e)
        {
            // we need to modify the location so that its location
            // is correct relative to our control, not the hotspotregion
            Point p = this.PointToClient(m_hotspotRegion.PointToScreen(e.Location));
            // The point goes from child coordinates to screen coordinates and back into this
            // control's, e.g. with the child at (18, 7) a point (5, 4) becomes about (23, 11).
            MouseEventArgs e1 = new MouseEventArgs(
                    e.Button,
                    e.Clicks,
                    p.X,
                    p.Y,
                    e.Delta);

            this.OnMouseWheel(e1);
        }

        private void HotspotRegionMouseMove(object sender, MouseEventArgs e)
        {
            // we need to modify the location so that its location
            // is correct relative to our control, not the hotspotregion
            Point p = this.PointToClient(m_hotspotRegion.PointToScreen(e.Location));
            MouseEventArgs e1 = new MouseEventArgs(
                    e.Button,
                    e.Clicks,
                    p.X,
                    p.Y,
                    e.Delta);

            this.OnMouseMove(e1);
        }

        private void HotspotRegionMouseHover(object sender, EventArgs e)
        {
            // Hover carries no position, so the arguments are passed through unchanged.
            this.OnMouseHover(e);
        }

        private void HotspotRegionMouseDoubleClick(object sender, MouseEventArgs e)
        {
            // we need to modify the location so that its location
            // is correct relative to our control, not the hotspotregion
            Point p = this.PointToClient(m_hotspotRegion.PointToScreen(e.Location));
            MouseEventArgs e1 = new MouseEventArgs(
                    e.Button,
                    e.Clicks,
                    p.X,
                    p.Y,
                    e.Delta);

            this.OnMouseDoubleClick(e1);
        }

        private void HotspotRegionMouseDown(object sender, MouseEventArgs e)
        {
            // we need to modify the location so that its location
            // is correct relative to our control, not the hotspotregion
            Point p = this.PointToClient(m_hotspotRegion.PointToScreen(e.Location));
            MouseEventArgs e1 = new MouseEventArgs(
                    e.Button,
                    e.Clicks,
                    p.X,
                    p.Y,
                    e.Delta);
            // Like the other handlers, this re-raises with a new MouseEventArgs so the original
            // child-relative arguments are not changed.
            this.OnMouseDown(e1);
        }

        private void HotspotRegionMouseUp(object sender, MouseEventArgs e)
        {
            // we need to modify the location so that its location
            // is correct relative to our control, not the hotspotregion
            Point p = this.PointToClient(m_hotspotRegion.PointToScreen(e.Location));
            MouseEventArgs e1 = new MouseEventArgs(
                    e.Button,
                    e.Clicks,
                    p.X,
                    p.Y,
                    e.Delta);
            this.OnMouseUp(e1);
            // Q: Why did we need to move the mouse pointer to Left, -999, -999?
            // A: Because at this point, if the command causes the mouse to move to a different
            //    control then the rollover off and click on events will randomly and ridiculously fire.
            this.OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, -999, -999, 0));
        }

        private void HotspotRegionMouseClick(object sender, MouseEventArgs e)
        {
            // we need to modify the location so that it's location
            // is correct relative to our control, not the hotspotregion
            Point p = this.PointToClient(m_hotspotRegion.PointToScreen(e.Location));
            MouseEventArgs localClick = new MouseEventArgs(
                e.Button,
                e.Clicks,
                p.X,
                p.Y,
                e.Delta);

            // A click inside the client rectangle only ever sets Checked to true; clicking the
            // caption never clears it.
            if (this.ClientRectangle.Contains(localClick.Location))
            {
                this.Checked = true;
            }
            // The click is forwarded after the check state changes, so handlers see the new state.
            OnMouseClick(localClick);
        }

        private void HotspotRegionMouseLeave(object sender, EventArgs e)
        {
            OnMouseLeave(e);
        }

        private void HotspotRegionMouseEnter(object sender, EventArgs e)
        {
            OnMouseEnter(e);
        }

        private void HotspotRegionContentsResized(object sender, ContentsResizedEventArgs e)
        {
            // Only records the new content height; the child's size and position change on the
            // next call to PositionAndSizeRichText.
            m_hotspotRegionHeight = e.NewRectangle.Height;
        }
        #endregion HotspotRegion EventHandlers


    }
}
