/*
 * Builds a drop-down selection control: an inner text control that a derived class supplies, a
 * drop-down button at the right edge, and a pop-up host that shows a separate drop-down control. A
 * derived constructor must call InitializeComponentEx before most members run, because many of
 * them dereference the inner control without a null check. A button click runs ShowDropDown, which
 * sizes the drop-down content, positions the host against the screen working areas cached once by
 * the static constructor, and shows it. The host's Closing and Closed events are turned into Sage
 * event args, and closing re-enables the button and returns focus to the inner control. Layout
 * runs through ResizeControls using padding from CalculateTextBoxPadding, which changes when the
 * control is a DataGridView editing control; child mouse events and wheel messages are routed back
 * through this control.
 */
#region using directives

using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Resources;
using System.Security.Permissions;



using Sage.DALRONO.RALNONO.Framework.Common;
#endregion





namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	#region class DataSelectionCompositeControl

	/// <summary>
	/// Based on the Microsoft's ComboBox control
	/// </summary>
	[DefaultProperty("Text")]
	[ToolboxItem(false)]
    public class DataSelectionCompositeControl : Control, IDataGridViewEditingControl, ISageStatusString
	{
        #region class NonClientPaintEventArgs

        /// <summary>
        /// Holds a Graphics, bounds and clip region; the constructor stores each argument as given
        /// and the read-only properties return them unchanged.
        /// </summary>
        public class NonClientPaintEventArgs: EventArgs
        {
            #region data

            private Rectangle _bounds;
            private Region _clipRegion;
            private Graphics _graphics;

            #endregion

            #region constructor(s)

            /// <param name="g"></param>
            /// <param name="bounds"></param>
            /// <param name="clipRegion"></param>
            public NonClientPaintEventArgs(Graphics g, Rectangle bounds, Region clipRegion)
            {
                this._graphics = g;
                this._bounds = bounds;
                this._clipRegion = clipRegion;
            }

            #endregion

            #region property(ies)

            /// <summary>
            /// Gets the bounds.
            /// </summary>
            /// <value>The bounds.</value>
            public Rectangle Bounds {
                get {
                    return this._bounds;
                }
            }

            /// <summary>
            /// Gets the clip region.
            /// </summary>
            /// <value>The clip region.</value>
            public Region ClipRegion {
                get {
                    return this._clipRegion;
                }
            }

            /// <summary>
            /// Gets the graphics.
            /// </summary>
            /// <value>The graphics.</value>
            public Graphics Graphics {
                get {
                    return this._graphics;
                }
            }

            #endregion
        }

		#endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_btnDropDown = new SageDropDownButton();
            this.SuspendLayout();
            // 
            // m_btnDropDown
            // 
            this.m_btnDropDown.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_btnDropDown.BackColor = System.Drawing.SystemColors.Control;
            this.m_btnDropDown.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_btnDropDown.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_btnDropDown.Location = new System.Drawing.Point(0, 0);
            this.m_btnDropDown.Name = "m_btnDropDown";
            this.m_btnDropDown.Size = new System.Drawing.Size(DEFAULT_DROPDOWN_BUTTON_WITH, 23);
            this.m_btnDropDown.TabIndex = 0;
            this.m_btnDropDown.TabStop = false;
            this.m_btnDropDown.UseVisualStyleBackColor = true;
            // 
            // DataSelectionCompositeControl
            // 
            this.Controls.Add(this.m_btnDropDown);
            this.Name = "DataSelectionCompositeControl";
            this.Size = new System.Drawing.Size(172, 25);
            this.ResumeLayout(false);

        }

        #endregion

        #region data
        /// <summary>
        /// Assigned in the static constructor and shared by all instances; FindCurrentScreen uses
        /// it when the edit box does not lie fully inside a single screen's working area.
        /// </summary>
        protected static Rectangle s_desktopCommon;
#pragma warning disable PC001 // API not supported on all platforms
        /// <summary>
        /// One working-area rectangle per screen, in Screen.AllScreens order, captured when the
        /// type is first used; FindCurrentScreen scans it in that order, so an earlier screen wins
        /// where areas overlap.
        /// </summary>
        protected static Rectangle[] s_desktopWorkingAreas;
#pragma warning restore PC001 // API not supported on all platforms
        /// <summary>
        /// Starting value of m_iOverlapDelta and the designer default of DropDownOverlap; the two
        /// must match for the DefaultValue attribute to suppress serialization.
        /// </summary>
        private const int DEFAULT_DROPDOWN_OVERLAP = 20;
        /// <summary>
        /// Used both for the designer-created button size and for m_iDropdownButtonWidth, which the
        /// constructor applies to the button.
        /// </summary>
        private const int DEFAULT_DROPDOWN_BUTTON_WITH = 17;

		/// <summary>
		/// Initial border style; ApplyBorderStyleToDropDownButton also falls back to it, giving the
		/// button FlatStyle.Standard when the button does not follow the control's border.
		/// </summary>
		public const System.Windows.Forms.BorderStyle DefaultBorderStyle = 
                System.Windows.Forms.BorderStyle.Fixed3D;

        /// <summary>
        /// Fallback height of the drop-down when no explicit height is stored and the drop-down
        /// content reports an empty preferred size.
        /// </summary>
        protected const int DefaultDropDownHeight = 100;

        private string m_StatusString = null;
        /// <summary>
        /// Stays -1 until the hosting grid assigns a row through EditingControlRowIndex.
        /// </summary>
        private int m_EditingControlRowIndex = -1;
        /// <summary>
        /// When non-null, CalculateTextBoxPadding, OnPaint and ResizeControls switch to their
        /// grid-cell variants, and setting Text marks the grid's current cell dirty.
        /// </summary>
        private DataGridView m_EditingControlDataGridView = null;
        /// <summary>
        /// Each public event keeps its handlers in its own SafeDelegate field through custom add
        /// and remove accessors, and the matching On* method invokes that field.
        /// </summary>
        private SafeDelegate m_droppingDownEvent;
        private SafeDelegate m_dropDownEvent;
        private SafeDelegate m_dropDownHeightChanged;
        private SafeDelegate m_borderStyleChanged;
        private SafeDelegate m_dropDownClosing;
        private BorderStyle m_borderStyle = DefaultBorderStyle;
        /// <summary>
        /// Gap between the client edge and the inner control; ResizeControls, GetPreferredSize and
        /// m_textBox_SizeChanged read it, so it must be recalculated before them whenever the
        /// border style changes.
        /// </summary>
        private Padding m_textBoxPadding = Padding.Empty;

        /// <summary>
        /// Keys that EditingControlWantsInputKey always claims from the grid; null means the answer
        /// depends only on the grid's own choice.
        /// </summary>
        protected Keys[] m_InputKeysWanted;
        /// <summary>
        /// Set true by the BackColor setter and cleared by the constructor and ResetBackColor, so
        /// it tells an assigned colour apart from the default.
        /// </summary>
        protected bool m_bBackColorSetExplicitly;
        
        /// <summary>
        /// Minimum horizontal overlap in pixels that GetDropDownFormLocation keeps between the
        /// control and a shifted drop-down.
        /// </summary>
        private int m_iOverlapDelta = DEFAULT_DROPDOWN_OVERLAP;
        /// <summary>
        /// Copied onto the button once in the constructor; ResizeControls later resizes the button
        /// without using this field.
        /// </summary>
        private int m_iDropdownButtonWidth = DEFAULT_DROPDOWN_BUTTON_WITH;
        /// <summary>
        /// A negative value means the DropDownHeight getter derives the height instead of using a
        /// stored one.
        /// </summary>
        protected int m_iDropDownHeight = -1;
        /// <summary>
        /// A negative value makes DropDownWidth follow the control's current Width.
        /// </summary>
        private int m_iDropDownWidth = -1;
        
        /// <summary>
        /// Hosting control that is used to show its dropdown portion
        /// </summary>
        protected DropDownHostingControl m_dropDownHostingControl;

        /// <summary>
        /// Control hosted by this control that is used for showing data,
        /// to be derived in all derived versions
        /// </summary>
        protected Control m_textBoxInternal;

        /// <summary>
        /// Not for serialization
        /// </summary>
        private bool m_bHideButtonOnLeave = false;
        /// <summary>
        /// When true, Width grows by the button width while the button is shown and shrinks when it
        /// is hidden; it can only be true while HideDropDownButtonOnLeave is true.
        /// </summary>
        private bool m_bWidenControlOnShowDropDownButton = false;
        
        /// <summary>
        /// Not for serialization
        /// </summary>
        private bool m_bApplyBorderStyleToDropDownButton = false;
        
        /// <summary>
        /// Special drop down button that is either visible or not.
        /// under specific conditions it can also changes control sie 
        /// to accommodate it
        /// </summary>
        protected SageDropDownButton m_btnDropDown;

        /// <summary>
        /// Set once the control has been scaled in both dimensions; after that GetScaledBounds
        /// applies a factor of 1 so the bounds are scaled only once.
        /// </summary>
        private bool m_doneScaling;

#pragma warning disable PC008 // Field is marked for localization but the property is not localizable
        /// <summary>
        /// Owns the drop-down host, so Dispose releases the pop-up with this control.
        /// </summary>
        private System.ComponentModel.IContainer components;
#pragma warning restore PC008 // Field is marked for localization but the property is not localizable

		#endregion

		#region static constructor(s)
        /// <summary>
        /// Snapshots every screen's working area and combines them into s_desktopCommon, spanning
        /// from the leftmost X (never right of 0) to the largest Right, and vertically from the
        /// largest top edge to the smallest bottom edge.
        /// </summary>
        static DataSelectionCompositeControl()
        {
            // Compute Desktop for current screens
            Screen[] screens = Screen.AllScreens;
            s_desktopWorkingAreas = new Rectangle[screens.Length];
            int iMinX = 0;
            int iMaxX = 0;
            int iMaxBottom = 0;
            // Starts at Int16.MaxValue so that the first screen's Bottom normally replaces it.
            int iMinY = Int16.MaxValue;
            for (int i = 0; i <= screens.GetUpperBound(0); ++i) 
            {
                s_desktopWorkingAreas[i] = screens[i].WorkingArea;
                
                if (s_desktopWorkingAreas[i].X < iMinX) 
                {
                    iMinX = s_desktopWorkingAreas[i].X;
                }
                if (s_desktopWorkingAreas[i].Y > iMaxBottom) 
                {
                    iMaxBottom = s_desktopWorkingAreas[i].Y;
                }
                if (s_desktopWorkingAreas[i].Bottom < iMinY) 
                {
                    // s_desktopCommon is still Rectangle.Empty while this loop runs, so its Y is 0
                    // and the stored value is the screen's Bottom itself.
                    iMinY = s_desktopWorkingAreas[i].Bottom - s_desktopCommon.Y;
                }
                if (s_desktopWorkingAreas[i].Right > iMaxX) 
                {
                    iMaxX = s_desktopWorkingAreas[i].Right;
                }
            }
            // Example: screens (0,0,1920,1040) and (1920,0,1280,984) give iMinX 0, iMaxX 3200,
            // iMaxBottom 0 and iMinY 984, so the common rectangle is (0,0,3200,984).
            s_desktopCommon = new Rectangle(iMinX, iMaxBottom, iMaxX - iMinX, iMinY - iMaxBottom);
        }

        /// <summary>
        /// Protected so that only derived controls construct it; they must call
        /// InitializeComponentEx afterwards to supply the inner control.
        /// </summary>
        protected DataSelectionCompositeControl()
        {
            // UserPaint with AllPaintingInWmPaint makes OnPaint draw the whole background and
            // border in a single pass.
            SetStyle( ControlStyles.AllPaintingInWmPaint
                    | ControlStyles.UserPaint,
                     true);

            components = new System.ComponentModel.Container();

            // The BackColor override marks the colour as explicit, so the flag is cleared again
            // below; the inner control does not exist yet and receives nothing.
            this.BackColor = DefaultBackColor;
            this.ForeColor = DefaultForeColor;
            m_bBackColorSetExplicitly = false;

            // Border collapse 3d
            this.BorderStyle = BorderStyle.Fixed3D;

            // Creates m_btnDropDown; the lines below and ApplyBorderStyleToDropDownButton
            // dereference the button, so they must come after this call.
            InitializeComponent();

            // use specified width
            m_btnDropDown.Width = m_iDropdownButtonWidth;
            m_btnDropDown.MouseClick +=
                new MouseEventHandler(m_btnDropDown_MouseClick);

            // One host per control for its whole life; its Closing and Closed events are
            // translated by m_dropDownForm_Closing and m_dropDownForm_Closed.
            m_dropDownHostingControl = new DropDownHostingControl();
            m_dropDownHostingControl.Closing += 
                new ToolStripDropDownClosingEventHandler(m_dropDownForm_Closing);
            m_dropDownHostingControl.Closed +=
                new ToolStripDropDownClosedEventHandler(m_dropDownForm_Closed);
            components.Add(m_dropDownHostingControl);
        }

		#endregion

		#region Colors
        /// <summary>
        /// Read from SystemColors on each access, so it follows system colour changes; the reset
        /// and serialization logic compare against it.
        /// </summary>
        [Browsable(false)]
		public static Color DefaultForeColor
		{
			get
			{ 
				return SystemColors.ControlText;
			}
		}

        /// <summary>
        /// Window colour used as the reset target for BackColor and as the baseline for
        /// ShouldSerializeBackColor.
        /// </summary>
        [Browsable(false)]
		public static Color DefaultBackColor
		{
			get
			{ 
				return SystemColors.Window;
			}
		}
        #endregion

        #region InitializeComponentEx ala ManagedControl
        /// <summary>
        /// Must be called once, from the derived constructor, with the control that displays the
        /// data; it places the control inside the padding, hooks size and click handlers, and adds
        /// it to Controls before remapping mouse events.
        /// </summary>
        public virtual void InitializeComponentEx( Control textbox )
        {
            //InitializeComponetEx is called from the constructor of the derived control
            m_textBoxPadding = CalculateTextBoxPadding();

			m_textBoxInternal = textbox;
			// Resetting clears the inner control's own colour so that it takes the colour of this
			// control, its parent.
			m_textBoxInternal.ResetBackColor();
            m_textBoxInternal.TabIndex = 0;
            
            // The offset of one pixel inside the padding matches the position that ResizeControls
            // assigns later, so the control does not jump when the handle is created.
            m_textBoxInternal.Location =
                new Point(m_textBoxPadding.Left + 1, m_textBoxPadding.Top + 1); ;

            m_textBoxInternal.SizeChanged +=
                new EventHandler(m_textBox_SizeChanged);
            m_textBoxInternal.MouseClick +=
                new MouseEventHandler(process_TextBox_MouseClick);

			m_btnDropDown.TabIndex = 1;
			// Anchored to the right so that it stays at the right edge when the control is resized
			// before ResizeControls positions it explicitly.
			m_btnDropDown.Anchor =
                AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;

            Controls.Add(textbox);
            // Needs m_textBoxInternal to be set, because it subscribes to events on both the inner
            // control and the button.
            RemapMouseEvents();
        } 
        #endregion
        #region client dropdown control accessor property
        /// <summary>
        /// The getter tolerates a missing host, but ShowDropDown dereferences the result, so
        /// content must be assigned before the drop-down is first shown.
        /// </summary>
        internal Control DropdownControl
        {
            get
            {
                if (null == m_dropDownHostingControl)
                {
                    return null;
                }
                return m_dropDownHostingControl.DropdownControl;
            }
            set
            {
                m_dropDownHostingControl.DropdownControl = value;
            }
        }

        #endregion

        #region properties: BackColor, ForeColor, Text, BorderStyle, DropDownHeight

		[Browsable(true)]
		[RefreshProperties(RefreshProperties.Repaint)]
        public override Color BackColor
		{
			get { return base.BackColor; }
			// Marks the colour as explicit and copies it to the inner control once that control
			// exists.
			set
			{
				m_bBackColorSetExplicitly = true;
				base.BackColor = value;
                if (null != m_textBoxInternal)
                {
                    m_textBoxInternal.BackColor = value;
                }
			}
		}

		/// <summary>
		/// The designer writes BackColor only when it differs from the current system window
		/// colour.
		/// </summary>
		protected virtual bool ShouldSerializeBackColor()
		{
			return (BackColor != DefaultBackColor);
		}

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Image BackgroundImage
		{
			get
			{ 
				return null;
			}
			// Null is accepted silently and any image is rejected, so the getter always returns
			// null.
			set
			{
				if (null != value)
				{
					throw new InvalidOperationException(
						"BackgroundImage property is not supported for the " + this.GetType().ToString() + " control.");
				}
			}
		}

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override ImageLayout BackgroundImageLayout
		{
			get
			{
				return ImageLayout.None;
			}
			// Only ImageLayout.None is accepted, which keeps the setter consistent with a getter
			// that always returns None.
			set
			{
				if (value != ImageLayout.None)
				{
					throw new InvalidOperationException(
						"BackgroundImageLayout property is not supported for the " + this.GetType().ToString() 
							+ " control.");
				}
			}
		}

		[Browsable(true)]
		[RefreshProperties(RefreshProperties.Repaint)]
        public override Color ForeColor
		{
			get
			{ 
				return base.ForeColor;
			}
			// Copies the colour to the inner control once it exists, because that control paints
			// the text.
			set
			{
				base.ForeColor = value;
                if (null != m_textBoxInternal)
                {
                    m_textBoxInternal.ForeColor = value;
                }
			}
		}

		protected virtual bool ShouldSerializeForeColor()
		{
			return (ForeColor != DefaultForeColor);
		}

		[Browsable(true)]
		[DefaultValue(DefaultBorderStyle)]
		[RefreshProperties(RefreshProperties.Repaint)]
        public virtual BorderStyle BorderStyle
		{
			get { return m_borderStyle; }
			// The padding is recalculated before ResizeControls, which reads it; the event is
			// raised last, after the repaint, so handlers see the final layout.
			set
			{
				m_borderStyle = value;
				// The button follows the border only when ApplyBorderStyleToDropDownButton is
				// true; otherwise it keeps its current flat style.
				if (null != m_btnDropDown && ApplyBorderStyleToDropDownButton)
				{
					m_btnDropDown.FlatStyle = TranslateBorderStyleIntoFlatStyle(value);
				}

                m_textBoxPadding = CalculateTextBoxPadding();

                if (null != m_textBoxInternal)
                {
                    ResizeControls();
                }

                InvalidateWindow();
				Refresh();

                OnBorderStyleChanged(new EventArgs());
			}
		}

        /// <summary>
        /// Always use 3d style for the dropdown button even if
        /// the border is Flat.
        /// </summary>
        [Browsable(true)]
		[DefaultValue(false)]
		[RefreshProperties(RefreshProperties.Repaint)]
        [Category("Appearance")]
        [Description("Determines if the dropdown button always has Fixed3D style or is using this controls BorderStyle.")]
        public bool ApplyBorderStyleToDropDownButton
		{
			get
			{
				return m_bApplyBorderStyleToDropDownButton;
			}
			// Example: with BorderStyle FixedSingle, true gives the button FlatStyle.Flat, while
			// false uses DefaultBorderStyle Fixed3D and gives FlatStyle.Standard.
			set
			{
				m_bApplyBorderStyleToDropDownButton = value;
				FlatStyle fs = TranslateBorderStyleIntoFlatStyle(value ?
										BorderStyle : DefaultBorderStyle);
				if (m_btnDropDown.FlatStyle != fs)
				{
					m_btnDropDown.FlatStyle = fs;
				}
			}
		}

		/// <summary>
		/// A minimum value is used to make sure that this control and its dropdown portion 
		/// overlap horizontally.
		/// </summary>
		[Browsable(true)]
		[DefaultValue(DEFAULT_DROPDOWN_OVERLAP)]
		[Category("Behavior")]
		[Description("Minimum horizontal overlap between this control and its dropdown " +
			"portion, in pixels. Comes into play when this control goes outside of the visible display area.")]
		public int DropDownOverlap
		{
			get { return m_iOverlapDelta; }
			// No validation; a negative or very large overlap is used as is in
			// GetDropDownFormLocation.
			set	{ m_iOverlapDelta = value;	}
		}

		/// <summary>
		/// DropDownHeight, in pixels
		/// </summary>
		[Browsable(true)]
		[Category("Behavior")]
		[Description("The height, in pixels, of the dropdown portion of the control.")]
        public virtual int DropDownHeight
		{
			// With no stored height the value comes from the drop-down content's preferred height,
			// or from DefaultDropDownHeight; example: height -1 and content preferred size 0x0
			// give 100.
			get
			{
				int iDropDownHeight = m_iDropDownHeight;
				if (m_iDropDownHeight < 0)
				{
					if (null != DropdownControl && !DropdownControl.PreferredSize.IsEmpty)
					{
						// If user control's preferred size is not empty, take its preferred height
						iDropDownHeight = DropdownControl.PreferredSize.Height;
					}
					else
					{
						iDropDownHeight = DefaultDropDownHeight;
					}
				}
				return iDropDownHeight;
			}
			set
			{
				// The event fires only on a real change; storing a negative value returns the
				// property to its derived height.
				if (m_iDropDownHeight != value)
				{
					m_iDropDownHeight = value;
					OnDropDownHeightChanged(new EventArgs());
				}
			}
		}

		/// <summary>
		/// Compares the effective height, so a height derived from the content's preferred size
		/// that is not 100 is serialized as if it had been set.
		/// </summary>
		protected virtual bool ShouldSerializeDropDownHeight()
		{
			return (DropDownHeight != DefaultDropDownHeight);
		}

		/// <summary>
		/// DropDownWidth, in pixels
		/// </summary>
		[Browsable(true)]
		[Category("Behavior")]
		[Description("The width, in pixels, of the dropdown portion of the control.")]
        public virtual int DropDownWidth
		{
			// While no width is stored, the getter returns the control's current Width on each
			// read, so the drop-down follows later resizes.
			get
			{
				if (m_iDropDownWidth < 0)
				{
					return this.Width;
				}
				return m_iDropDownWidth;
			}
            set { m_iDropDownWidth = value; }
		}

		protected virtual bool ShouldSerializeDropDownWidth()
		{
			return (DropDownWidth != this.Width);
		}

        /// <summary>
        /// Returns or sets a value that indicates whether the control's dropdown portion
        /// has a shadow effect.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(true)]
        [Category("Appearance")]
        [Description("Indicates if dropdown portion of this control has a shadow.")]
        public bool DropShadowEnabled
        {
            // Holds no state of its own; the value lives on the drop-down host.
            get { return m_dropDownHostingControl.DropShadowEnabled; }
            set { m_dropDownHostingControl.DropShadowEnabled = value; }
        }


		/// <summary>
		/// Do we always show the drop down or hide it after
		/// the control looses focus.
		/// </summary>
		[Browsable(true)]
		[RefreshProperties(RefreshProperties.All)]
		[DefaultValue(false)]
		[Category("Behavior")]
		[Description("Is dropdown button hidden after control looses focus. If set to false," +
			" then WidenControlOnShowDropDownButton is ignored.")]
		public bool HideDropDownButtonOnLeave
		{
			get
			{
				return m_bHideButtonOnLeave;
			}
			// True hides the button at once, and OnEnter shows it again; false shows it
			// permanently and forces WidenControlOnShowDropDownButton off.
			set
			{
				m_btnDropDown.Visible = !value;
				m_bHideButtonOnLeave = value;
				if (!value)
				{
					WidenControlOnShowDropDownButton = false;
				}
				
				// The base padding depends only on BorderStyle and grid hosting, so this re-layout
				// runs only when an override of CalculateTextBoxPadding returns a different value.
				Padding newPadding = CalculateTextBoxPadding();
				if (m_textBoxPadding != newPadding)
				{
					m_textBoxPadding = newPadding;
					ResizeControls();
					InvalidateWindow();
				}
			}
		}

		/// <summary>
		/// Do we always show the drop down or hide it after
		/// the control looses focus and change control size.
		/// </summary>
		[Browsable(true)]
		[DefaultValue(false)]
		[Category("Behavior")]
		[Description("Widen control to show dropdown button. If HideDropDownButtonOnLeave is " +
			"set to false, then this property is ignored.")]
		public bool WidenControlOnShowDropDownButton
		{
			get
			{ return m_bWidenControlOnShowDropDownButton; }
			// Ignored, and kept false, unless HideDropDownButtonOnLeave is true; example: Width
			// 172 with a visible 17-pixel button becomes 189 when set true and returns to 172 when
			// set false.
			set
			{
				if (value != m_bWidenControlOnShowDropDownButton)
				{
					if(!HideDropDownButtonOnLeave)
					{
						m_bWidenControlOnShowDropDownButton = false;
						return;
					}
					if (m_btnDropDown.Visible)
					{
						Width += value ? m_btnDropDown.Width : -m_btnDropDown.Width;
					}
					m_bWidenControlOnShowDropDownButton = value;
				}
			}
		}

        /// <summary>
        /// Text shown in the control
        /// </summary>
		[Browsable(true)]
		[Category("Appearance")]
		[Description("Text shown in the control")]
        public override String Text
		{
			// Returns an empty string before InitializeComponentEx; the setter drops values until
			// then and skips values that equal the current text.
			get
			{
                return null == m_textBoxInternal ? "" : m_textBoxInternal.Text;
			}
			set
			{
                if (null != m_textBoxInternal &&
                    m_textBoxInternal.Text != value)
                {
                    m_textBoxInternal.Text = value;
                    base.Text = value;
                    // Marks the cell dirty only when the grid is currently editing through this
                    // control, so stray assignments do not dirty an unrelated cell.
                    if (EditingControlDataGridView != null && EditingControlDataGridView.EditingControl == this)
                    {
                        this.EditingControlDataGridView.NotifyCurrentCellDirty(true);
                    }
                }
			}
		}

        #endregion
        
        #region GetPreferredSize
		/// <summary>
		/// Asks the inner control for its size inside the padding and then adds the padding and
		/// non-client area; example: Fixed3D padding (2,1,1,4) and proposed 172x25 give the inner
		/// control 167x18, and an inner answer of 160x20 becomes a client size of 163x25.
		/// </summary>
		public override Size GetPreferredSize (Size proposedSize)
		{
			Size sizeRet = Size.Empty;
			if (null != m_textBoxInternal)
			{
				// Math.Max keeps the amount subtracted from going negative, so padding can only
				// reduce the proposed size.
				proposedSize.Width -= 
                    Math.Max(m_textBoxPadding.Left + m_textBoxPadding.Right + 2, 0);
				proposedSize.Height -= 
                    Math.Max(m_textBoxPadding.Top + m_textBoxPadding.Bottom + 2, 0);
				sizeRet = m_textBoxInternal.GetPreferredSize(proposedSize);
				
				sizeRet.Width += m_textBoxPadding.Left + m_textBoxPadding.Right;
				sizeRet.Height += m_textBoxPadding.Top + m_textBoxPadding.Bottom;
				
				sizeRet = SizeFromClientSize(sizeRet);
			}
			else
			{
				sizeRet = base.GetPreferredSize(proposedSize);
			}
			return sizeRet;
		}
        #endregion

		#region User actions events
		
        #region DroppingDown event
		/// <summary>
		/// User event: dropping down
		/// </summary>
		[Browsable(true)]
		[Category("Behavior")] 
		[Description("Occurs just before the drop-down portion of this control is shown.")]
        public event EventHandler DroppingDown
        {
            add
            {
                m_droppingDownEvent = SafeDelegate.CombineUnique(m_droppingDownEvent, value);
            }
            remove
            {
                m_droppingDownEvent = SafeDelegate.Remove(m_droppingDownEvent, value);
            }
        }
        
        /// <summary>
        /// The field is copied to a local so that the null check and the invoke use the same
        /// delegate even if a handler is removed in between; sender and args are passed as an
        /// object array.
        /// </summary>
        protected virtual void OnDroppingDown(EventArgs args)
        {
            SafeDelegate handler = m_droppingDownEvent;
            if (null != handler)
            {
                handler.Invoke(new object[] { this, args });
            }
        }

        #endregion

        #region DropDown event
        /// <summary>
        /// User event: event DropDown
        /// </summary>
        [Browsable(true)]
		[Category("Behavior")]
        [Description("Occurs when the drop-down portion of this control is shown.")]
        public event EventHandler DropDown
        {
            add
            {
                m_dropDownEvent = SafeDelegate.CombineUnique(m_dropDownEvent, value);
            }
            remove
            {
                m_dropDownEvent = SafeDelegate.Remove(m_dropDownEvent, value);
            }
        }
        
        /// <summary>
        /// Raised only after the host has been shown at a valid location, whereas DroppingDown is
        /// raised before sizing, so DroppingDown handlers can still change the content or size.
        /// </summary>
        protected virtual void OnDropDown(EventArgs args)
        {
            SafeDelegate handler = m_dropDownEvent;
            if (null != handler)
            {
                handler.Invoke(new object[] { this, args });
            }
        }

        #endregion

        #region BorderStyleChanged event
		/// <summary>
		/// OnBorderStyleChanged() event raiser
		/// </summary>
		[Category("Property Changed")]
		[Description("Event raised when BorderStyle changes.")]
        public event EventHandler BorderStyleChanged
        {
            add
            {
                m_borderStyleChanged = SafeDelegate.CombineUnique(m_borderStyleChanged, value);
            }
            remove
            {
                m_borderStyleChanged = SafeDelegate.Remove(m_borderStyleChanged, value);
            }
        }
        
        /// <summary>
        /// Raised by the BorderStyle setter after layout and repaint, including the call made
        /// during construction, which runs before any handler can be attached.
        /// </summary>
        protected virtual void OnBorderStyleChanged(EventArgs args)
        {
            SafeDelegate handler = m_borderStyleChanged;
            if (null != handler)
            {
                handler.Invoke(new object[] { this, args });
            }
        }

        #endregion

        #region Closing Event
		/// <summary>
		/// OnClosing() event raiser
		/// </summary>
		[Category("Behavior")]
		[Description("Event raised when DropDownHeight changes ")]
        public event SageDropDownClosingEventHandler Closing
		{
			// The handlers receive a cancellable SageDropDownClosingEventArgs;
			// m_dropDownForm_Closing copies Cancel back to the host to keep it open.
			add
			{
				m_dropDownClosing = SafeDelegate.CombineUnique(m_dropDownClosing, value);
			}
			remove
			{
				m_dropDownClosing = SafeDelegate.Remove(m_dropDownClosing, value);
			}
		}
		
		/// <summary>
		/// A handler that sets args.Cancel to true keeps the drop-down open, because the host's
		/// closing event reads that value back.
		/// </summary>
		protected virtual void OnClosing(SageDropDownClosingEventArgs args)
		{
			SafeDelegate handler = m_dropDownClosing;
			if (null != handler)
			{
				handler.Invoke(new object[] { this, args });
			}
		}


		/// <summary>
		/// Does nothing in the base class; it is called from m_dropDownForm_Closed with the close
		/// reason, before the button is re-enabled and focus moves back.
		/// </summary>
		protected virtual void OnClosed(SageDropDownClosedEventArgs e)
		{

		}


		#endregion

		#region DropDownHeightChanged event
		/// <summary>
		/// OnDropDownHeightChanged() event raiser
		/// </summary>
		[Category("Property Changed")]
		[Description("Event raised when DropDownHeight changes ")]
        public event EventHandler DropDownHeightChanged
        {
            add
            {
                m_dropDownHeightChanged = SafeDelegate.CombineUnique(m_dropDownHeightChanged, value);
            }
            remove
            {
                m_dropDownHeightChanged = SafeDelegate.Remove(m_dropDownHeightChanged, value);
            }
        }
        
        /// <summary>
        /// Raised by the DropDownHeight setter only when the stored value actually changes.
        /// </summary>
        protected virtual void OnDropDownHeightChanged(EventArgs args)
        {
            SafeDelegate handler = m_dropDownHeightChanged;
            if (null != handler)
            {
                handler.Invoke(new object[] { this, args });
            }
        }

		#endregion
		#endregion

        #region DropDown-related helpers

        /// <summary>
        /// True if needs to show dropdown
        /// </summary>
        protected bool IsDropDownShown
        {
            // Counts the drop-down as shown only while the host is both visible and enabled.
            get 
            {
                return m_dropDownHostingControl.Visible && m_dropDownHostingControl.Enabled;
            }
        }

        #endregion

        #region CalculateTextBoxPadding
		/// <summary>
		/// Uses one table for a stand-alone control and another for grid editing, and Fixed3D and
		/// FixedSingle share values in both; example: stand-alone Fixed3D gives (2,1,1,4), and None
		/// in a grid gives (3,2,1,1).
		/// </summary>
		protected virtual Padding CalculateTextBoxPadding()
		{
			Padding textBoxPadding = Padding.Empty;

			// The grid branch uses a smaller bottom padding; any style outside the three cases
			// yields Padding.Empty in either branch.
			if(m_EditingControlDataGridView == null)
			{
	            switch (BorderStyle)
				{
					case BorderStyle.Fixed3D:
						textBoxPadding.Left		= 2;
						textBoxPadding.Top		= 1;
						textBoxPadding.Right	= 1;
						textBoxPadding.Bottom	= 4;
						break;
					case BorderStyle.FixedSingle:
						textBoxPadding.Left		= 2;
						textBoxPadding.Top		= 1;
						textBoxPadding.Right	= 1;
						textBoxPadding.Bottom	= 4;
						break;
					case BorderStyle.None:
						textBoxPadding.Left		= 0;
						textBoxPadding.Top		= 0;
						textBoxPadding.Right	= 0;
						textBoxPadding.Bottom	= 0;
						break;
				} 
	            

			}
			else
			{
	            switch (BorderStyle)
	            {
	                case BorderStyle.Fixed3D:
						textBoxPadding.Left		= 2;
						textBoxPadding.Top		= 1;
						textBoxPadding.Right	= 1;
						textBoxPadding.Bottom	= 1;
	                    break;
	                case BorderStyle.FixedSingle:
						textBoxPadding.Left		= 2;
						textBoxPadding.Top		= 1;
						textBoxPadding.Right	= 1;
						textBoxPadding.Bottom	= 1;
	                    break;
	                case BorderStyle.None:
						textBoxPadding.Left		= 3;
						textBoxPadding.Top		= 2;
						textBoxPadding.Right	= 1;
						textBoxPadding.Bottom	= 1;
						break;
					default:
						break;
	            } 
			}
			return textBoxPadding;
		}
        #endregion

        #region OnPaint
        /// <summary>
        /// With visual styles available and no grid, it draws a themed text-box frame in the Normal
        /// or Disabled state; otherwise it fills the background with BackColor and, outside a grid,
        /// draws the border for the current style.
        /// </summary>
        protected override void OnPaint (PaintEventArgs e)
		{
			base.OnPaint (e);
			if (TextBoxRenderer.IsSupported && EditingControlDataGridView == null)
			{
				TextBoxRenderer.DrawTextBox(e.Graphics, DisplayRectangle,
					Enabled ? System.Windows.Forms.VisualStyles.TextBoxState.Normal :
							  System.Windows.Forms.VisualStyles.TextBoxState.Disabled);
			}
			else
			{
				using (Brush backBrush = new SolidBrush(BackColor))
				{
					e.Graphics.FillRectangle(backBrush, DisplayRectangle);
				}

				if(EditingControlDataGridView == null)
				{
					switch (m_borderStyle)
					{
						case BorderStyle.FixedSingle:
							// The rectangle is one pixel smaller than the control so that the
							// right and bottom edges of the one-pixel pen stay inside the bounds.
							Rectangle borderRect = new Rectangle(0, 0, Width - 1, Height - 1);
							e.Graphics.DrawRectangle(Pens.Black, borderRect);
							break;
						case BorderStyle.Fixed3D:
							ControlPaint.DrawBorder3D(e.Graphics, DisplayRectangle, Border3DStyle.Sunken);
							break;
					}
				}
			}
        }
        #endregion

        #region OnFontChanged

        /// <summary>
        /// If the new font changes the inner control's size, m_textBox_SizeChanged then resizes
        /// this control to fit it.
        /// </summary>
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            if (null != m_textBoxInternal)
            {
                m_textBoxInternal.Font = Font;
            }
			Invalidate();
        }

        #endregion

        #region OnLayout
        /// <summary>
        /// Resizing the children inside SuspendLayout stops each child move from starting its own
        /// layout pass during ResizeControls.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e)
		{
			SuspendLayout();
			ResizeControls();
			base.OnLayout(e);
			ResumeLayout();
		}
		#endregion

        #region OnHandleCreated

        /// <summary>
        /// ResizeControls does nothing without a handle, so the first real placement of the button
        /// and inner control happens here.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            // Set text box position
            ResizeControls();
        }
        #endregion

        #region focus

        #region OnEnter, OnLeave
        /// <summary>
        /// Calls base.OnGotFocus directly, which raises GotFocus without running this class's
        /// OnGotFocus override, so GotFocus fires when focus enters the composite as a whole.
        /// </summary>
        protected override void OnEnter (EventArgs e)
		{
			base.OnEnter (e);
            
			base.OnGotFocus(e);

            if (HideDropDownButtonOnLeave)
            {
                // The control is widened before the button becomes visible, so the later layout
                // already has room for it; BringToFront lets the wider control paint over
                // siblings.
                if (WidenControlOnShowDropDownButton)
                {
                    Width += m_btnDropDown.Width;

                    // Ensure it gets painted over neighbour rows
                    BringToFront();
                }
                m_btnDropDown.Visible = true;
            }
		}

        /// <summary>
        /// Raises LostFocus from Leave, which together with the empty OnLostFocus override makes
        /// LostFocus fire only when focus leaves the whole composite.
        /// </summary>
        protected override void OnLeave(EventArgs e)
        {
            base.OnLostFocus(e);
            base.OnLeave(e);

            HideArrowDownButtonIfNeedTo();
        }
        #endregion

        #region OnLostFocus

        /// <summary>
        /// Left empty so that LostFocus is not raised when this window hands focus to its own inner
        /// control; OnLeave raises it instead.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
        }

        #endregion

        #endregion

        #region OnVisibleChanged

        /// <summary>
        /// Hiding the control closes any open drop-down and, in hide mode, hides the button and
        /// undoes the widening.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            if (!Visible)
            {
                CloseDropDown(System.Windows.Forms.ToolStripDropDownCloseReason.CloseCalled);
                HideArrowDownButtonIfNeedTo();
            }   
        }

        #endregion

        #region ScaleCore

		/// <summary>
		/// Example: a first call with factor (1.25,1.25) scales the bounds and sets the flag, so a
		/// later (1.25,1.25) returns the bounds unscaled; a factor such as (1,1.25) is applied but
		/// does not set the flag.
		/// </summary>
		protected override Rectangle GetScaledBounds(Rectangle bounds, SizeF factor, BoundsSpecified specified)
		{
			if (m_doneScaling)
			{
				//we ignore the scale factor
				factor = new SizeF(1, 1);
			}

			if (factor.Height != 1 && factor.Width != 1)
			{
				m_doneScaling = true;
			}

			return base.GetScaledBounds(bounds, factor, specified);
		}



		/// <summary>
		/// Children are not scaled by the framework; the inner control and button get their sizes
		/// from ResizeControls, based on this control's scaled client size.
		/// </summary>
		protected override bool ScaleChildren
		{
			get
			{
				//we decided we didn't want do use scalechild at all because if you turned it off, it turned font scaling off also.
				return false;
			}
		}



		#endregion

        #region OnEnabledChanged

        /// <summary>
        /// Disabling the control closes the drop-down and hides the button in the same way as
        /// hiding it.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);

            if (!Enabled)
            {
                CloseDropDown(System.Windows.Forms.ToolStripDropDownCloseReason.CloseCalled);
                HideArrowDownButtonIfNeedTo();
            }
        }

        #endregion

        #region OnGotFocus

        /// <summary>
        /// Requires that InitializeComponentEx has run, because m_textBoxInternal is dereferenced
        /// without a check.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
			//Need to proppoagate  focus down to the m_textBoxIneternal control when getting focus.
            base.OnGotFocus(e);
			m_textBoxInternal.Focus();
        }

        #endregion

        #region OnSystemColorsChanged

        /// <summary>
        /// Lays out again and repositions an open drop-down, closing it when no screen location is
        /// found, then repaints the control and the button.
        /// </summary>
        protected override void OnSystemColorsChanged(EventArgs e)
        {
            base.OnSystemColorsChanged(e);
            ResizeControls();
            AdjustDropDownFormLocation();
            InvalidateWindow();
            m_btnDropDown.Invalidate();
        }

        #endregion

        #region ResetBackColor

        /// <summary>
        /// The BackColor setter marks the colour as explicit, so the flag is cleared after it; the
        /// inner control is reset to take this control's colour, and it must already exist.
        /// </summary>
        public override void ResetBackColor()
		{
            this.BackColor = DefaultBackColor;
			m_textBoxInternal.ResetBackColor();
			m_bBackColorSetExplicitly = false;
        }

        #endregion

        #region ...

        #region CloseDropDown
        /// <summary>
        /// The host raises Closing, which can be cancelled, and then Closed, both through the
        /// handlers hooked up in the constructor.
        /// </summary>
        protected virtual void CloseDropDown(ToolStripDropDownCloseReason reason)
        {
            m_dropDownHostingControl.Close(reason);
        }
        #endregion

        #region ShowDropDown
        /// <summary>
        /// DroppingDown is raised first so that handlers can adjust the content; equal minimum and
        /// maximum sizes pin the content to exactly DropDownWidth by DropDownHeight before the host
        /// is sized.
        /// </summary>
        protected virtual void ShowDropDown(bool bSelectAll)
        {
            OnDroppingDown(new EventArgs());
            m_dropDownHostingControl.SuspendLayout();
            
            Size controlSize = new Size(DropDownWidth, DropDownHeight);
            DropdownControl.MinimumSize = new Size(controlSize.Width, controlSize.Height);
            DropdownControl.MaximumSize = new Size(controlSize.Width, controlSize.Height);
            DropdownControl.Size = new Size(controlSize.Width, controlSize.Height);
            m_dropDownHostingControl.AdjustSize();

            // Computed after AdjustSize because the placement uses the host's final Width and
            // Height.
            Point location = GetDropDownFormLocation();

            m_dropDownHostingControl.ResumeLayout();
            // Point.Empty means that no screen fits, so nothing is shown and DropDown is not
            // raised.
            if (location != Point.Empty)
            {
                m_dropDownHostingControl.Show(location);
                DropdownControl.Focus();
                m_textBoxInternal.Invalidate();
                OnDropDown(new EventArgs());

                // Disabled while the drop-down is open, so further clicks do nothing;
                // m_dropDownForm_Closed enables it again.
                m_btnDropDown.Enabled = false;
            }
        }

        #endregion

        #region ResizeControls
        /// <summary>
        /// Example: client 172x25, visible 17-pixel button and padding (2,1,1,4) give an inner size
        /// of 152x20 and a button at (154,1); the button position uses its width from before this
        /// call's resize.
        /// </summary>
        protected void ResizeControls()
        {
            if (m_textBoxInternal != null && IsHandleCreated)
            {
                SuspendLayout();
                int iButtonWidth = m_btnDropDown.Width;
				if (!m_btnDropDown.Visible)
				{
					iButtonWidth = 0;
				}
				Size newSize = new Size(ClientSize.Width - iButtonWidth - m_textBoxPadding.Left - m_textBoxPadding.Right, 
                    ClientSize.Height - m_textBoxPadding.Top - m_textBoxPadding.Bottom);

                if(EditingControlDataGridView == null)
				{
					m_btnDropDown.Location = new Point(ClientSize.Width 
						- m_btnDropDown.Width - m_textBoxPadding.Right, m_textBoxPadding.Top);
					// Outside a grid the button takes the system scroll-bar width and Height-2; in
					// a grid it keeps its width, starts at y 0 and is Height-1 tall.
					m_btnDropDown.Size = new Size(SystemInformation.VerticalScrollBarWidth, this.Height - 2);
				}
				else
				{
					m_btnDropDown.Location = new Point(ClientSize.Width
						- m_btnDropDown.Width - m_textBoxPadding.Right, 0);
					m_btnDropDown.Size = new Size(m_btnDropDown.Width, this.Height - 1);
				}

				m_textBoxInternal.Location = new Point(m_textBoxPadding.Left + 1, m_textBoxPadding.Top + 1);
                // The size is assigned only when it differs, because each change raises
                // SizeChanged, which runs m_textBox_SizeChanged and resizes this control.
                if (m_textBoxInternal.Size != newSize)
                {
                    m_textBoxInternal.Size = newSize;
                }
                ResumeLayout(false);
            }
        }
        #endregion

        #region RemapMouseEvents
        /// <summary>
        /// Each child's mouse events are raised again through this control's On* methods, so
        /// subscribers see clicks anywhere in the composite as events of this control.
        /// </summary>
        private void RemapMouseEvents()
        {
			foreach ( Control o in new Control[] { m_textBoxInternal, m_btnDropDown } )
			{
                o.MouseUp += new MouseEventHandler(ChildControl_MouseUp);
                o.MouseDown += new MouseEventHandler(ChildControl_MouseDown);
                o.MouseClick += new MouseEventHandler(ChildControl_MouseClick);
                o.MouseDoubleClick += new MouseEventHandler(ChildControl_MouseDoubleClick);
                o.MouseMove += new MouseEventHandler(ChildControl_MouseMove);
                o.MouseHover += new EventHandler(ChildControl_MouseHover);
            }
        }

		private void ChildControl_MouseUp(object sender, MouseEventArgs e)
        {
            OnMouseUp(AdjustMouseLocation(sender, e));
        }

		private void ChildControl_MouseDown(object sender, MouseEventArgs e)
        {
            OnMouseDown(AdjustMouseLocation(sender, e));
        }

		private void ChildControl_MouseClick(object sender, MouseEventArgs e)
        {
            OnMouseClick(AdjustMouseLocation(sender, e));
        }
		private void ChildControl_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            OnMouseDoubleClick(AdjustMouseLocation(sender, e));
        }
		private void ChildControl_MouseMove(object sender, MouseEventArgs e)
        {
            OnMouseMove(AdjustMouseLocation(sender, e));
        }
		private void ChildControl_MouseHover(object sender, EventArgs e)
        {
            // Hover carries no location, so its args are passed on unchanged.
            OnMouseHover(e);
        }

		/// <summary>
		/// Converts a point in a child's coordinates to screen coordinates and then to this
		/// control's; example: a click at (10,5) in an inner control placed at (3,2) becomes
		/// (13,7); button, clicks and delta are kept.
		/// </summary>
		private MouseEventArgs AdjustMouseLocation(object sender, MouseEventArgs e)
        {
            Control control = sender as Control;
            Point locLocation = PointToClient(control.PointToScreen(e.Location));
            return new MouseEventArgs(e.Button, e.Clicks, locLocation.X, locLocation.Y, e.Delta);
        }

        #endregion

		// -------------------------------------------------------------------
		private FlatStyle TranslateBorderStyleIntoFlatStyle(BorderStyle style)
		{
            // Fixed3D maps to Standard, FixedSingle to Flat and None to Popup; any other value
            // stays Standard.
            FlatStyle fs = FlatStyle.Standard;

            switch (style)
            {
                case BorderStyle.Fixed3D:
                    fs = FlatStyle.Standard;
                    break;
                case BorderStyle.FixedSingle:
                    fs = FlatStyle.Flat;
                    break;
                case BorderStyle.None:
                    fs = FlatStyle.Popup;
                    break;
            }
			return fs;
		}

        #region private void m_btnDropDown_MouseClick(object sender, MouseEventArgs e)
        private void m_btnDropDown_MouseClick(object sender, MouseEventArgs e)
        {
            ShowDropDown(true);
        }
        #endregion

        /// <summary>
        /// Shrinks the control only if it was widened and the button is still visible, so repeated
        /// calls from Leave, VisibleChanged and EnabledChanged shrink it just once.
        /// </summary>
        private void HideArrowDownButtonIfNeedTo()
        {
            if (HideDropDownButtonOnLeave)
            {
                if (m_bWidenControlOnShowDropDownButton && m_btnDropDown.Visible)
                {
                    Width -= m_btnDropDown.Width;
                }
                m_btnDropDown.Visible = false;
            }
        }

        /// <summary>
        /// The reverse of ResizeControls: it sizes this control around the inner control plus the
        /// button, the padding and one extra pixel of height; example: inner 152x20, visible
        /// 17-pixel button and padding (2,1,1,4) give a client size of 172x26 before
        /// SizeFromClientSize.
        /// </summary>
        private void m_textBox_SizeChanged(object sender, EventArgs e)
        {
            if (IsHandleCreated)
            {
                int iButtonWidth = m_btnDropDown.Width;
				if (!m_btnDropDown.Visible)
				{
					iButtonWidth = 0;
				}
				Size newSize = new Size(m_textBoxInternal.Width + iButtonWidth + m_textBoxPadding.Left + m_textBoxPadding.Right, 
                    m_textBoxInternal.Height + m_textBoxPadding.Top + m_textBoxPadding.Bottom + 1);
                Size newMySize = this.SizeFromClientSize(newSize); 
                if (Size != newMySize)
                {
                    Size = newMySize;
                }
            }
        }

        #region process_TextBox_MouseClick

        // This event handler deals with users clicking on the edit box itself when the dropdown is already visible.
        // We need to cancel the dropdown if neccessary
        protected virtual void process_TextBox_MouseClick(object sender, MouseEventArgs e)
        {
            // A click in the inner control while the drop-down is open closes it.
            if (IsDropDownShown)
            {
                CloseDropDown(System.Windows.Forms.ToolStripDropDownCloseReason.CloseCalled);
            }
        }
        #endregion

        #region m_dropDownForm_Closed

        /// <summary>
        /// The close reason is cast by its underlying value; OnClosed runs before the button is
        /// re-enabled and focus is moved back to the inner control.
        /// </summary>
        private void m_dropDownForm_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // Convert to our Event Args type SageDropDownClosedEventArgs
            SageDropDownClosedEventArgs args = new SageDropDownClosedEventArgs((SageDropDownCloseReason)e.CloseReason);
            OnClosed(args);
        
        	m_btnDropDown.Enabled = true;
			m_textBoxInternal.Focus();

        }

        #endregion

        #region private void m_dropDownForm_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        private void m_dropDownForm_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            // Convert to our Event Args type SageDropDownClosingEventArgs
            SageDropDownClosingEventArgs args = new SageDropDownClosingEventArgs((SageDropDownCloseReason) e.CloseReason);
            OnClosing(args);
            // Copies the handlers' decision back, so a cancelled Closing keeps the host open.
            e.Cancel = args.Cancel;           
        }
        #endregion

        #region AdjustDropDownFormLocation

        // Adjust location of drop down window
        private void AdjustDropDownFormLocation()
        {
            // Does nothing while closed; an open drop-down is moved to the newly computed
            // location, or closed when none is found.
            if (IsDropDownShown)
            {
                Point location = GetDropDownFormLocation();
                if (location != Point.Empty)
                {
                    m_dropDownHostingControl.Location = location;
                }
                else    // Not enough space close it
                {
                    CloseDropDown(System.Windows.Forms.ToolStripDropDownCloseReason.CloseCalled);
                }
            }
        }

        #endregion

        #region GetDropDownFormLocation

        private Point GetDropDownFormLocation()
        {

            // Location is in the parent's coordinates, so the parent converts the point below the
            // control to screen coordinates; a control without a parent cannot be placed.
            Point location = Location;

            System.Drawing.Rectangle interspace;
            location.Y += Height;
            location = Parent.PointToScreen(location);

            // Make sure that current location works in current screens
            Rectangle editBoxRect = RectangleToScreen(m_textBoxInternal.Bounds);
            interspace = FindCurrentScreen(editBoxRect);
            if (interspace != Rectangle.Empty)
            {
                // Automatically adjust vertical location
                Point originalLocation = location;
                // Flips the drop-down above the control when it would pass the bottom of the area;
                // example: control at screen y 900, height 25, host 100 and area bottom 984 give
                // 925+100 > 984, so y becomes 925-125 = 800.
                if (location.Y + m_dropDownHostingControl.Height > interspace.Y + interspace.Height)
                {
                    location.Y -= m_dropDownHostingControl.Height + Height;
                }

                // Automatically adjust horizontal location
                if (location.X + m_dropDownHostingControl.Width > interspace.X + interspace.Width)
                {
                    // Fit it in the most towards left edit box is maintained
                    location.X = interspace.X + interspace.Width - m_dropDownHostingControl.Width;
                    // Example: area width 1920, control x 1880, host width 172 and overlap 20 give
                    // x 1748 against a limit of 1728, so x stays at 1748.
                    int iSmallestLeftEditToDropDownRight = originalLocation.X - m_dropDownHostingControl.Width + m_iOverlapDelta;
                    if (location.X < iSmallestLeftEditToDropDownRight)
                    {
                        location.X = iSmallestLeftEditToDropDownRight;
                    }
                }
                if (location.X < interspace.X)  
                {
                    // Fit it in the most towards right edit box is maintained
                    location.X = interspace.X;
                    // When the drop-down is pushed right to the area's left edge, it is still not
                    // placed further right than the control's right edge minus the overlap.
                    int iSmallestRightEditToDropDownLeft = originalLocation.X + Width - m_iOverlapDelta;
                    if (location.X > iSmallestRightEditToDropDownLeft)
                    {
                        location.X = iSmallestRightEditToDropDownLeft;
                    }
                }
            }
            else
            {
                // Point.Empty tells both callers that the edit box is on no known screen.
                location = Point.Empty;
            }

            return location;
        }

        #endregion

        #region find the current screen where specific Rectangle lives

        /// <summary>
        /// Tries three tests in turn: a working area fully containing the edit box, then the common
        /// desktop rectangle, then the first working area holding any corner, with corners checked
        /// bottom-left, top-left, top-right, bottom-right; it returns Rectangle.Empty if all fail.
        /// </summary>
        private Rectangle FindCurrentScreen(Rectangle editBoxRect)
        {
            Rectangle ret = Rectangle.Empty;
            // First check for every screen if edit box is inside it
            foreach (Rectangle workingArea in s_desktopWorkingAreas)
            {
                if (workingArea.Contains(editBoxRect))
                {
                    ret = workingArea;
                    break;
                }
            }

            // If not, then check if it's inside common desktop
            if (ret.IsEmpty)
            {
                if (s_desktopCommon.Contains(editBoxRect))
                {
                    ret = s_desktopCommon;
                }
            }

            // If not even then check if at least one corner is contained
            if (ret.IsEmpty)
            {
                bool bRetFound = false;
                Point[] cornerPoints = {
                                            new Point(editBoxRect.Left, editBoxRect.Bottom),
                                            new Point(editBoxRect.Left, editBoxRect.Top),
                                            new Point (editBoxRect.Right, editBoxRect.Top), 
                                            new Point (editBoxRect.Right, editBoxRect.Bottom)
                   };

                for (int i = 0; i < cornerPoints.Length && !bRetFound; ++i)
                {
                    foreach (Rectangle workingArea in s_desktopWorkingAreas)
                    {
                        if (workingArea.Contains(cornerPoints[i]))
                        {
                            ret = workingArea;
                            bRetFound = true;
                            break;
                        }
                    }
                }

            }
            return ret;
        }

        #endregion
        #endregion

		#region ISageStatusString Members
		/// <summary>
		/// Plain storage; nothing in this class reads it.
		/// </summary>
		[Category("Behavior")]
		[DefaultValue(null)]
		[Description("")]
		public virtual string StatusString
		{
			get
			{ 
				return m_StatusString;
			}
			set
			{
				m_StatusString = value;
			}
		}
		#endregion

		#region IDataGridViewEditingControl Members
		#region ApplyCellStyleToEditingControl
		/// <summary>
		/// A null style is ignored; BackColor goes through the override, so it reaches the inner
		/// control and is marked explicit, and the Font assignment reaches the inner control
		/// through OnFontChanged.
		/// </summary>
		public virtual void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
		{
			if (dataGridViewCellStyle != null)
			{
				this.Padding = dataGridViewCellStyle.Padding;
				this.Font = dataGridViewCellStyle.Font;
				this.BackColor = dataGridViewCellStyle.BackColor;
				this.ForeColor = dataGridViewCellStyle.ForeColor;
			}
		}
		#endregion

		#region EditingControlDataGridView
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual DataGridView EditingControlDataGridView
		{
			get
			{
				return m_EditingControlDataGridView;
			}
			// Only stores the grid; the padding is not recalculated here, so the grid padding
			// table takes effect the next time CalculateTextBoxPadding runs.
			set
			{
				m_EditingControlDataGridView = value;
			}
		}
		#endregion
		#region EditingControlFormattedValue
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual object EditingControlFormattedValue
		{
			get
			{
				return Text;
			}
			// Stored as text through the Text property; a null value throws NullReferenceException
			// from ToString.
			set
			{
				Text = value.ToString();
			}
		}
		#endregion
		#region EditingControlRowIndex
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int EditingControlRowIndex
		{
			get
			{
				return m_EditingControlRowIndex;
			}
			set
			{
				m_EditingControlRowIndex = value;
			}
		}
		#endregion
		#region EditingControlValueChanged
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool EditingControlValueChanged
		{
			// Both accessors throw in the base class, so a derived control used as a grid editor
			// must override this property.
			get
			{
                // Notifications are automatic and given our current dynamic role this would lead to a stack overflow
                throw new Exception("The method or operation is not implemented by this class. Must be overriden in the derived class");
			}
			set
			{
                // Notifications are automatic and given our current dynamic role this would lead to a stack overflow
                throw new Exception("The method or operation is not implemented by this class. Must be overriden in the derived class");

			}
		}
		#endregion
		#region EditingControlWantsInputKey
		/// <summary>
		/// Starts as the opposite of the grid's choice, and any listed key whose bits are all
		/// present in keyData claims the key; example: Keys.Down listed and keyData Down|Shift give
		/// true. A Keys.None entry matches every key.
		/// </summary>
		public virtual bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
		{
			bool inputKeyWanted = !dataGridViewWantsInputKey;
			if (m_InputKeysWanted != null)
			{
				foreach (Keys key in m_InputKeysWanted)
				{
					if ((keyData & key) == key)
					{
						inputKeyWanted = true;
						break;
					}
				}
			}
			return inputKeyWanted;
		}
		#endregion
		#region EditingPanelCursor
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual Cursor EditingPanelCursor
		{
			get
			{
				// Returns the framework's static default cursor, not this control's Cursor
				// property.
				return DefaultCursor;
			}
		}
		#endregion
		#region GetEditingControlFormattedValue
		/// <summary>
		/// The error context is ignored, and the result is the same as
		/// EditingControlFormattedValue.
		/// </summary>
		public virtual object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
		{
			return Text;
		}
		#endregion
		#region PrepareEditingControlForEdit
		/// <summary>
		/// Throws in the base class, so derived grid editors must override it.
		/// </summary>
		public virtual void PrepareEditingControlForEdit(bool selectAll)
		{
			throw new Exception("The method or operation is not implemented.");
		}
		#endregion
		#region RepositionEditingControlOnValueChange
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool RepositionEditingControlOnValueChange
		{
			get
			{
				return false;
			}
		}
		#endregion
		#endregion

		#region Mouse wheel handling
		/// <summary>
		/// When ScrollControl reports the wheel message as handled, it sets the result and skips
		/// base processing; the base ScrollControl returns false, so by default every wheel message
		/// goes to the base handler.
		/// </summary>
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			if (m.Msg == Win32.WM_MOUSEWHEEL)
			{
				if(HandleMouseWeelMessage(ref m))
				{
                    // We are going to mark it completely as handled
					m.Result = Win32.TRUE;
				}
				else
				{
                    // Pass it through the base impl
					base.WndProc(ref m);
				}
			}
			else
			{
				base.WndProc(ref m);
			}

		}

		/// <summary>
		/// The high word of wParam holds the wheel delta and the low word holds key and button
		/// flags; only one button is reported, checked in the order Left, Right, Middle, XButton1,
		/// XButton2, so a flags word holding both the left and right bits gives Left.
		/// </summary>
		private bool HandleMouseWeelMessage(ref System.Windows.Forms.Message m)
		{
			int delta	= Win32.HiWord(unchecked((int)m.WParam.ToInt64()));
			int keys	= Win32.LoWord(unchecked((int)m.WParam.ToInt64()));

			MouseButtons button = MouseButtons.None;
			if ((keys & 0x1) == 0x1)
			{
				button = MouseButtons.Left;
			}
			else if ((keys & 0x2) == 0x2)
			{
				button = MouseButtons.Right;
			}
			else if ((keys & 0x10) == 0x10)
			{
				button = MouseButtons.Middle;
			}
			else if ((keys & 0x20) == 0x20)
			{
				button = MouseButtons.XButton1;
			}
			else if ((keys & 0x40) == 0x40)
			{
				button = MouseButtons.XButton2;
			}

			// lParam of a wheel message holds screen coordinates, so the resulting MouseEventArgs
			// carries screen coordinates, not client ones, and its click count is 0.
			int x		= Win32.LoWord((int)m.LParam);
			int y		= Win32.HiWord((int)m.LParam);
			int clicks	= 0;
			
			MouseEventArgs me = new MouseEventArgs(button, clicks, x, y, delta);
			return ScrollControl(me);
		}

		/// <summary>
		/// Override point for wheel handling; returning true consumes the message and suppresses
		/// the default handling in WndProc.
		/// </summary>
		protected virtual bool ScrollControl(MouseEventArgs e)
		{
			return false;
		}
		#endregion

		#region InvalidateWindow
		/// <summary>
		/// Passing true also invalidates the child controls, so the button and inner control
		/// repaint with the frame.
		/// </summary>
		protected void InvalidateWindow()
		{
			// Repaints the control including the client and non-client areas
			Invalidate(true);
		}
		#endregion

		#region Dispode()
		/// <summary>
		/// Disposing components releases the drop-down host; base.Dispose then handles the child
		/// controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
            {
				if(components != null){
					components.Dispose();
				}
			}
			base.Dispose( disposing );
        }
		#endregion
	}
	#endregion
}
