/*
 * Shows a label's text through an embedded HotSpotRegion child control, which turns markup into
 * clickable hotspots and whose events the label re-raises as its own. The HotSpotRegion property
 * creates the region on first read and subscribes to it; Dispose detaches those handlers and
 * disposes it. Font, colors, cursor, enabled state, mnemonic setting and alignment are copied onto
 * the region whenever they change on the label. During WM_PAINT the m_IsPainting flag makes Text
 * read empty and ForeColor read as BackColor, so the base Label draws no visible text beneath the
 * region. SetRtfBoundingRect sizes the region to the text height and places it vertically by
 * TextAlign.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Sage.DALRONO.RALNONO.Framework.UI;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    /// <summary>
    /// The HotSpots are part of the View rather than the model of the label control.
    /// The HotSpots property refers to the HotSpots in the HotspotRegion rather than 
    /// the HotSpot in the base Label.
    /// </summary>
    [DesignTimeVisible(true)]
    public class SageLabel : Label, ISageHotSpotControl, ISageStatusString
    {
        #region Constants Section

        /// <summary>
        /// Window message codes that WndProc reacts to.
        /// </summary>
        private class Win32
        {
            public const int WM_PAINT = 0x0F;
            public const int WM_WINDOWPOSCHANGED = 0x47;
        }

        #endregion

        #region Public Constructors Section

        /// <summary>
        /// Multiline and word wrap are on only when AutoSize is off, the same rule
        /// OnAutoSizeChanged keeps. Reading HotSpotRegion here creates and attaches the child
        /// region.
        /// </summary>
        public SageLabel() : base()
        {
            HotSpotRegion.Multiline = !AutoSize;
            HotSpotRegion.WordWrap = !AutoSize;
            this.BackColor = Color.Transparent;
        }
        /// <summary>
        /// Reads the whole file at the given path as markup; assigning MarkupText then updates
        /// Text. The reader is disposed even if reading throws.
        /// </summary>
        public void LoadMarkUpTextFrom(String url)
        {
            using (StreamReader streamReader = new StreamReader(url))
                MarkupText = streamReader.ReadToEnd();
        }
        #endregion

        #region Hot Spot View

        /// <summary>
        /// The HotSpots are exposed on the view only; they are taken from the HotSpotRegion.
        /// </summary>
        [Category("Behavior"),
        Description("The HotSpots collection describes the texts and appearances of hotspots."),
        RefreshProperties(RefreshProperties.All)]
        public HotSpotInfo[] HotSpots
        {
            get
            {
                return HotSpotRegion.HotSpots;
            }
            // After the region takes the new hotspots, its resulting text is copied into Text so
            // base.Text stays in step.
            set
            {
                HotSpotRegion.HotSpots = value;
                Text = HotSpotRegion.Text;
            }
        }

        /// <summary>
        /// Markup text of the HotSpotRegion; when none is set, a markup text is made from the control's name.
        /// </summary>
        [Localizable(true)]
        [Browsable(false)]
        public virtual string MarkupText
        {
            // The fallback built from Name is not stored; it is rebuilt on each read while the
            // region has no markup.
            get
            {
                if (HotSpotRegion.MarkupText == null)
                    return HotSpotRegion.MakeMarkupText(this.Name);
                else
                    return HotSpotRegion.MarkupText; 
            }
            // Null throws ArgumentException. An accepted value reaches the label through the Text
            // setter, which updates base.Text and raises TextChanged when the raw text differs.
            set
            {
                if (value == null)
                    throw new ArgumentException("MarkupText cannot be null");
                HotSpotRegion.MarkupText = value;
                Text = HotSpotRegion.Text;
            }
        }

        /// <summary>
        /// The markup text is never serialized by the designer.
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializeMarkupText()
        {
            return false;
        }

        /// <summary>
        /// Handlers for the three hotspot events live in SafeDelegate fields and are raised with
        /// InvokeSafe by the On methods below, which are fed by the region's matching events.
        /// </summary>
        protected SafeDelegate m_hotSpotClickedHandler;
        public virtual event HotSpotEventHandler HotSpotClicked
        {
            add{ m_hotSpotClickedHandler = SafeDelegate.CombineUnique(m_hotSpotClickedHandler, value); }
            remove{ m_hotSpotClickedHandler = SafeDelegate.Remove(m_hotSpotClickedHandler, value); }
        }

        protected SafeDelegate m_hotSpotMouseEnterHandler;
        public virtual event HotSpotEventHandler HotSpotMouseEnter
        {
            add{ m_hotSpotMouseEnterHandler = SafeDelegate.CombineUnique(m_hotSpotMouseEnterHandler, value); }
            remove{ m_hotSpotMouseEnterHandler = SafeDelegate.Remove(m_hotSpotMouseEnterHandler, value); }
        }

        protected SafeDelegate m_hotSpotMouseLeaveHandler;
        public virtual event HotSpotEventHandler HotSpotMouseLeave
        {
            add{ m_hotSpotMouseLeaveHandler = SafeDelegate.CombineUnique(m_hotSpotMouseLeaveHandler, value); }
            remove{ m_hotSpotMouseLeaveHandler = SafeDelegate.Remove(m_hotSpotMouseLeaveHandler, value); }
        }
        
        #endregion
        #region ISageStatusString Members

        /// <summary>
        /// Starts as null; DefaultValue("") only tells the designer what counts as the default.
        /// </summary>
        protected string m_statusString = null;
        [Category("Behavior"),
        Description(""),
        DefaultValue("")]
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

        #endregion
        #region ISageOwnerDraw Members
        #region OwnerDraw Mechanics

        /// <summary>
        /// True only while the base Label handles WM_PAINT in WndProc; Text and ForeColor read it
        /// to hide the base drawing.
        /// </summary>
        protected bool m_IsPainting = false;

        #endregion
        #region OwnerDraw Properties Section

        /// <summary>
        /// The region's raw text is the stored value. The getter returns it, except during
        /// painting, when it returns empty so the base Label draws nothing.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text
        {
            get
            {
                // to keep the base scope private make a true call to the appropriate methods
                if (m_IsPainting)
                    return string.Empty;
                else
                    return HotSpotRegion.RawText;
            }
            // Null is stored as empty. Nothing happens when the value equals the region's current
            // raw text, which also stops the region's TextChanged relay from looping back here.
            set
            {

                // to keep the base scope private make a true call to the appropriate methods
                if (value == null)
                    value = string.Empty;
                if (value != HotSpotRegion.RawText)
                {
                    // Recorded before base.Text changes: if the label had no text and already has
                    // a window, the handle is recreated after the update.
                    bool FCreateHotSpot = ((base.Text == string.Empty) && this.IsHandleCreated);
                    HotSpotRegion.Text = value;
                    base.Text = HotSpotRegion.RawText;
                    OnTextChanged(EventArgs.Empty);
                    if (FCreateHotSpot)
                        RecreateHandle();
                }
            }
        }
        /// <summary>
        /// Hides the base property so that every change also reaches the region.
        /// </summary>
        public new bool UseMnemonic
        {
            get
            {
                return base.UseMnemonic;
            }
            set
            {
                base.UseMnemonic = value;
                HotSpotRegion.UseMnemonic = value;
            }
        }
        #endregion
        #region OwnerDraw Methods Section

        /// <summary>
        /// Keeps the region's enabled state equal to the label's.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            this.HotSpotRegion.Enabled = this.Enabled;
        }

        #region Dispose Logic

        /// <summary>
        /// Acts only on explicit disposal with a region present. Every handler attached in the
        /// HotSpotRegion getter is detached before the region is disposed and the field cleared.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && m_hotspotRegion != null)
            {
                m_hotspotRegion.HotSpotClicked -= new HotSpotEventHandler(m_hotspotRegion_HotSpotClicked);
                m_hotspotRegion.HotSpotMouseEnter -= new HotSpotEventHandler(m_hotspotRegion_HotSpotMouseEnter);
                m_hotspotRegion.HotSpotMouseLeave -= new HotSpotEventHandler(m_hotspotRegion_HotSpotMouseLeave);
                m_hotspotRegion.TextChanged -= new EventHandler(m_hotspotRegion_TextChanged);
                m_hotspotRegion.MouseEnter -= new EventHandler(m_hotspotRegion_MouseEnter);
                m_hotspotRegion.MouseHover -= new EventHandler(m_hotspotRegion_MouseHover);
                m_hotspotRegion.MouseLeave -= new EventHandler(m_hotspotRegion_MouseLeave);
                m_hotspotRegion.MouseDown -= new MouseEventHandler(m_hotspotRegion_MouseDown);
                m_hotspotRegion.MouseUp -= new MouseEventHandler(m_hotspotRegion_MouseUp);
                m_hotspotRegion.ContentsResized -= new ContentsResizedEventHandler(m_hotspotRegion_ContentsResized);
                m_hotspotRegion.Dispose();
                m_hotspotRegion = null;
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Set once a scale factor different from 1 on both axes has been applied.
        /// </summary>
        bool m_doneScaling = false;

        /// <summary>
        /// For example, a first call with factor (1.25, 1.25) scales and sets the flag, and a later
        /// call with (2, 2) is passed on as (1, 1). A factor that differs from 1 on only one axis
        /// does not set the flag.
        /// </summary>
        protected override Rectangle GetScaledBounds(Rectangle bounds, System.Drawing.SizeF factor, BoundsSpecified specified)
        {
            // scale only once; after the first real scaling the factor is reset to 1
            if (m_doneScaling)
                factor = new SizeF(1, 1);
            if (factor.Height != 1 && factor.Width != 1)
                m_doneScaling = true;

            return base.GetScaledBounds(bounds, factor, specified);
        }

        /// <summary>
        /// Child controls, the hotspot region included, are not scaled with the label;
        /// SetRtfBoundingRect sizes the region instead.
        /// </summary>
        protected override bool ScaleChildren
        {
            get
            {
                return false;
            }
        }


        #region Layout and Paint overrides

        /// <summary>
        /// Once the window exists, copies font, cursor, color and mnemonic onto the region and
        /// brings it to the front.
        /// </summary>
        protected override void CreateHandle()
        {
            base.CreateHandle();
            SetHotspotRegionProperties();
        }

        /// <summary>
        /// Each of these overrides runs the base handling first, then forwards the one changed
        /// appearance setting to the region.
        /// </summary>
        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            this.HotSpotRegion.BackColor = this.BackColor;
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);
            this.HotSpotRegion.ForeColor = ForeColor;
        }
        protected override void OnCursorChanged(EventArgs e)
        {
            base.OnCursorChanged(e);
            this.HotSpotRegion.Cursor = this.Cursor;
        }

        /// <summary>
        /// Alignment, size and font each affect the region's width, height or position, so each
        /// change recomputes its bounds.
        /// </summary>
        protected override void OnTextAlignChanged(EventArgs e)
        {
            base.OnTextAlignChanged(e);
            SetRtfBoundingRect();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            SetRtfBoundingRect();
        }

        /// <summary>
        /// An auto-sized label keeps the region to one unwrapped line; a fixed-size label lets it
        /// wrap across lines.
        /// </summary>
        protected override void OnAutoSizeChanged(EventArgs e)
        {
            base.OnAutoSizeChanged(e);
            HotSpotRegion.Multiline = !AutoSize;
            HotSpotRegion.WordWrap = !AutoSize;
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            this.HotSpotRegion.Font = Font;
            SetRtfBoundingRect();
        }

        /// <summary>
        /// Returns BackColor while painting, so any text the base Label draws blends into the
        /// background; otherwise it behaves as the base property.
        /// </summary>
        public override Color ForeColor
        {
            get
            {
                if (m_IsPainting)
                    return BackColor;
                else
                    return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
            }
        }

        /// <summary>
        /// On WM_PAINT the region is invalidated and the base paints with m_IsPainting set; the
        /// finally block clears the flag even if painting throws. After a window position change
        /// the region bounds and background are updated.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == Win32.WM_PAINT)
            {
                m_IsPainting = true;
                try
                {
                    if (m_hotspotRegion != null)
                        m_hotspotRegion.Invalidate();
                    base.WndProc(ref m);
                }
                finally
                {
                    m_IsPainting = false;
                }
            }
            else
                base.WndProc(ref m);

            if (m.Msg == Win32.WM_WINDOWPOSCHANGED)
            {
                base.WndProc(ref m);
                SetRtfBoundingRect();
                // With FlatStyle.System the region is white when the label is transparent or
                // disabled, and takes the label's own color otherwise. Any other FlatStyle makes
                // the region transparent.
                if (FlatStyle == FlatStyle.System)
                {
                    // hack: we need this hack for handling disabled state
                    if (BackColor == Color.Transparent || !Enabled)
                        HotSpotRegion.BackColor = Color.White;
                    else
                        HotSpotRegion.BackColor = BackColor;
                }
                else
                    HotSpotRegion.BackColor = Color.Transparent;
            }
        }

        /// <summary>
        /// Refreshes the region as well, but only if it already exists, so no region is created
        /// here.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            if (m_hotspotRegion != null)
                m_hotspotRegion.Refresh();
        }
        #endregion

        #region RegionSpecifics

        /// <summary>
        /// Null until first read through HotSpotRegion, and again after Dispose.
        /// </summary>
        private HotSpotRegion m_hotspotRegion;
        
        /// <summary>
        /// Creates the region on first read: it is added as a child and anchored left and right so
        /// it follows width changes. The handlers that relay its events are subscribed here, and
        /// later reads return the same instance.
        /// </summary>
        internal HotSpotRegion HotSpotRegion
        {
            get
            {
                if (m_hotspotRegion == null)
                {
                    m_hotspotRegion = new HotSpotRegion();
                    Controls.Add(m_hotspotRegion);
                    m_hotspotRegion.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                    m_hotspotRegion.HotSpotClicked += new HotSpotEventHandler(m_hotspotRegion_HotSpotClicked);
                    m_hotspotRegion.HotSpotMouseEnter += new HotSpotEventHandler(m_hotspotRegion_HotSpotMouseEnter);
                    m_hotspotRegion.HotSpotMouseLeave += new HotSpotEventHandler(m_hotspotRegion_HotSpotMouseLeave);
                    m_hotspotRegion.TextChanged += new EventHandler(m_hotspotRegion_TextChanged);
                    m_hotspotRegion.MouseEnter += new EventHandler(m_hotspotRegion_MouseEnter);
                    m_hotspotRegion.MouseHover += new EventHandler(m_hotspotRegion_MouseHover);
                    m_hotspotRegion.MouseLeave += new EventHandler(m_hotspotRegion_MouseLeave);
                    m_hotspotRegion.MouseDown += new MouseEventHandler(m_hotspotRegion_MouseDown);
                    m_hotspotRegion.MouseUp += new MouseEventHandler(m_hotspotRegion_MouseUp);
                    m_hotspotRegion.ContentsResized += new ContentsResizedEventHandler(m_hotspotRegion_ContentsResized);
                    Controls.Add(m_hotspotRegion);
                }
                return m_hotspotRegion;
            }
        }

        /// <summary>
        /// Layout is suspended while the four settings are copied; the region is then shown and
        /// brought to the front of the label's child controls.
        /// </summary>
        protected void SetHotspotRegionProperties()
        {
            HotSpotRegion.SuspendLayout();
            HotSpotRegion.Font = base.Font;
            HotSpotRegion.Cursor = base.Cursor;
            HotSpotRegion.ForeColor = base.ForeColor;
            HotSpotRegion.UseMnemonic = base.UseMnemonic;
            HotSpotRegion.ResumeLayout();
            HotSpotRegion.Show();
            HotSpotRegion.BringToFront();
        }
        #endregion
        #endregion
        #endregion
        #region SetRtfBoundingRect

        /// <summary>
        /// Matches the region's width to the client area and sets its height to the measured text
        /// height, then places it at the top, middle or bottom by TextAlign, with X left unchanged.
        /// Nothing happens while the client width is 0, and m_updatingRtfBoundingRect blocks nested
        /// calls during the update.
        /// </summary>
        private void SetRtfBoundingRect()
        {
            if (m_updatingRtfBoundingRect == false && HotSpotRegion != null)
            {
                if (ClientSize.Width > 0)
                {
                    try
                    {
                        m_updatingRtfBoundingRect = true;
                        // Maps the nine ContentAlignment values onto the region's three horizontal
                        // alignments by their column.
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
                        HotSpotRegion.Width = ClientSize.Width;
                        Size boundingRect = HotSpotRegion.TextSize;
                        if (HotSpotRegion.Height != boundingRect.Height)
                            HotSpotRegion.Height = boundingRect.Height;
                        // For example, client height 30 and text height 14 give a heightspace of
                        // 16, so Middle places the region at Y 8 and Bottom at Y 16. Text taller
                        // than the client area makes heightspace negative.
                        int heightspace = 0;
                        heightspace = ClientSize.Height - HotSpotRegion.Height;
                        switch (TextAlign)
                        {
                            case ContentAlignment.TopLeft:
                            case ContentAlignment.TopCenter:
                            case ContentAlignment.TopRight:
                                HotSpotRegion.Location = new Point(HotSpotRegion.Location.X, 0);
                                break;
                            case ContentAlignment.MiddleLeft:
                            case ContentAlignment.MiddleCenter:
                            case ContentAlignment.MiddleRight:
                                HotSpotRegion.Location = new Point(HotSpotRegion.Location.X, heightspace / 2);
                                break;
                            case ContentAlignment.BottomLeft:
                            case ContentAlignment.BottomCenter:
                            case ContentAlignment.BottomRight:
                                HotSpotRegion.Location = new Point(HotSpotRegion.Location.X, heightspace);
                                break;
                        }
                    }
                    finally
                    {
                        m_updatingRtfBoundingRect = false;
                    }
                }
            }
        }
        bool m_updatingRtfBoundingRect = false;
        #endregion

        #region Generating Events

        /// <summary>
        /// Sets the label's cursor from the hotspot type before handlers run. Solid and dashed
        /// underlines use their default hotspot cursors, plain text takes the parent's cursor, and
        /// any other type leaves the cursor as it is.
        /// </summary>
        protected virtual void OnHotSpotMouseEnter(HotSpotMouseEventArgs e)
        {
            switch (e.HotSpotType)
            {
                case Enum_HotSpotType.SolidUnderline:
                    this.Cursor = HotSpotDefaults.SolidHotSpotCursor;
                    break;
                case Enum_HotSpotType.DashedUnderline:
                    this.Cursor = HotSpotDefaults.DashedHotSpotCursor;
                    break;
                case Enum_HotSpotType.Text:
                    this.Cursor = this.Parent.Cursor;
                    break;
            }
            if (m_hotSpotMouseEnterHandler != null)
                m_hotSpotMouseEnterHandler.InvokeSafe(this, e);
        }

        protected virtual void OnHotSpotMouseLeave(HotSpotMouseEventArgs e)
        {
            if (m_hotSpotMouseLeaveHandler != null)
                m_hotSpotMouseLeaveHandler.InvokeSafe(this, e);
        }

        protected virtual void OnHotSpotClicked(HotSpotMouseEventArgs e)
        {
            if (m_hotSpotClickedHandler != null)
                m_hotSpotClickedHandler.InvokeSafe(this, e);
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// Relay handlers turn each region event into the label's own event, so subscribers see the
        /// label as the sender.
        /// </summary>
        protected void m_hotspotRegion_HotSpotMouseLeave(object sender, HotSpotMouseEventArgs e)
        {
            OnHotSpotMouseLeave(e);
        }

        protected void m_hotspotRegion_HotSpotClicked(object sender, HotSpotMouseEventArgs e)
        {
            OnHotSpotClicked(e);
        }

        protected void m_hotspotRegion_HotSpotMouseEnter(object sender, HotSpotMouseEventArgs e)
        {
            OnHotSpotMouseEnter(e);
        }

        /// <summary>
        /// Assigns only when Text differs from the region's raw text, and the Text setter also
        /// returns early when they match.
        /// </summary>
        protected void m_hotspotRegion_TextChanged(object sender, EventArgs e)
        {
            if (Text != HotSpotRegion.RawText)
                Text = HotSpotRegion.RawText;
        }

        /// <summary>
        /// Mouse input over the region is re-raised on the label so handlers attached to the label
        /// still receive it.
        /// </summary>
        private void m_hotspotRegion_MouseUp(object sender, MouseEventArgs e)
        {
            this.OnMouseUp(e);
        }
        private void m_hotspotRegion_MouseDown(object sender, MouseEventArgs e)
        {
            this.OnMouseDown(e);
        }
        private void m_hotspotRegion_MouseLeave(object sender, EventArgs e)
        {
            this.OnMouseLeave(e);
        }

        private void m_hotspotRegion_MouseHover(object sender, EventArgs e)
        {
            this.OnMouseHover(e);
        }

        private void m_hotspotRegion_MouseEnter(object sender, EventArgs e)
        {
            this.OnMouseEnter(e);
        }

        /// <summary>
        /// A change in content size re-runs the region's sizing and positioning.
        /// </summary>
        private void m_hotspotRegion_ContentsResized(object sender, ContentsResizedEventArgs e)
        {
            SetRtfBoundingRect();
        }

        #endregion
    }
}
