using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Globalization;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.UI.Binding;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    /// <summary>
    /// sage date picker control
    /// </summary>
    [DefaultBindingProperty("Value")]
    [DefaultEvent("ValueChanged")]
    [DefaultProperty("Name")]
    [Description("Sage Date Picker Control")]
    [DesignTimeVisible(true)]
    public class SageDateTimePicker : SageTextBasedDropDownControl, ISageDateTimePicker
    {
        #region constants

        /// <summary>
        /// The default foreground color for the calendar.
        /// </summary>
        public static readonly Color DefaultCalendarForeColor = System.Drawing.SystemColors.ControlText;

        /// <summary>
        /// The default month background color for the calendar.
        /// </summary>
        public static readonly Color DefaultCalendarMonthBackground = System.Drawing.SystemColors.Window;

        /// <summary>
        /// The default title area background color for the calendar.
        /// </summary>
        public static readonly Color DefaultCalendarTitleBackColor = System.Drawing.SystemColors.ActiveCaption;

        /// <summary>
        /// The default title area foreground color for the calendar.
        /// </summary>
        public static readonly Color DefaultCalendarTitleForeColor = System.Drawing.SystemColors.ActiveCaptionText;

        /// <summary>
        /// The default trailing foreground color for the calendar.
        /// </summary>
        public static readonly Color DefaultCalendarTrailingForeColor = System.Drawing.SystemColors.GrayText;

        /// <summary>
        /// The default day of the week.
        /// </summary>
        public const Day DefaultFirstDayOfWeek = System.Windows.Forms.Day.Default;

        /// <summary>
        /// The default maximum allowable DateTime value.
        /// </summary>
        public static readonly Nullable<DateTime> DefaultMaxDate = new Nullable<DateTime>(System.Windows.Forms.DateTimePicker.MaximumDateTime);

        /// <summary>
        /// The default minimum allowable DateTime value.
        /// </summary>
        public static readonly Nullable<DateTime> DefaultMinDate = new Nullable<DateTime>(System.Windows.Forms.DateTimePicker.MinimumDateTime);

        /// <summary>
        /// The default setting for whether to display today's date in the calendar.
        /// </summary>
        public const bool DefaultShowToday = true;

        /// <summary>
        /// The default setting for whether to include a circle around today's date in the calendar.
        /// </summary>
        public const bool DefaultShowTodayCircle = true;

        /// <summary>
        /// The default setting for whether to display week numbers in the calendar.
        /// </summary>
        public const bool DefaultShowWeekNumbers = false;

        public const bool DefaultDropShadowEnabled = true;
        public const DateTimePickerFormat DefaultDisplayDateFormat = DateTimePickerFormat.Long;
        public const DateTimePickerFormat DefaultEditDateFormat = DateTimePickerFormat.Short;
        
        #endregion

        #region event names
        private SafeDelegate m_CalendarFontChanged;
        private SafeDelegate m_CalendarForeColorChanged;
        private SafeDelegate m_CalendarMonthBackgroundChanged;
        private SafeDelegate m_CalendarTitleBackColorChanged;
        private SafeDelegate m_CalendarTitleForeColorChanged;
        private SafeDelegate m_CalendarTrailingForeColorChanged;
        private SafeDelegate m_displayDateFormatChanged;
        private SafeDelegate m_editDateFormatChanged;
        private SafeDelegate m_minDateChanged;
        private SafeDelegate m_maxDateChanged;
        private SafeDelegate m_parserChanged;
        private SafeDelegate m_editFormatProviderChanged;
        private SafeDelegate m_displayFormatProviderChanged;
        private SafeDelegate m_InternalValueChanged;
        private SafeDelegate m_SelectionCommitted;
        
        #endregion

        #region member vars

        /// <summary>
        /// Owns the typed value, the min and max bounds, the formats and the parser. Every value
        /// and bound property of this control reads and writes through this text box.
        /// </summary>
        private SageDateEdit m_textBox;
        /// <summary>
        /// Drop-down calendar used only to pick a date. Its min and max are mirrored from the text
        /// box bounds, but it never holds the committed value itself.
        /// </summary>
        private SageMonthCalendar m_monthCalendar;
        /// <summary>
        /// Value captured when the drop-down opens. Closing for any reason other than a clicked
        /// item reverts NullableValue to it, so browsing the calendar never becomes a commit by
        /// itself.
        /// </summary>
        private Nullable<DateTime> m_lastKnownGoodValue;
        /// <summary>
        /// Baseline for IsModified. It is set only by ResetModified, so until that is called it
        /// stays null and any non-null value counts as modified.
        /// </summary>
        private Nullable<DateTime> m_initialValue;
        /// <summary>
        /// Set while ShowDropDown pushes the starting date into the calendar. This keeps
        /// m_monthCalendar_DateChanged from writing that date back into Value as if the user had
        /// picked it.
        /// </summary>
        private bool m_bIgnoreDateChange; 
        private System.ComponentModel.IContainer components;
        
        #endregion


        /// <summary>
        /// default constructor
        /// </summary>
        public SageDateTimePicker()
            : this(null)
        {
            
        }

        /// <summary>
        /// constructor that allows you to pass in derived sage date edit classes
        /// </summary>
        /// <param name="textBox">instance of derived SageDateEdit</param>
        protected SageDateTimePicker(SageDateEdit textBox)
        {
            // Keys the control handles itself rather than letting the form or a hosting grid
            // consume them for navigation. Delete and Back are included so the calendar key
            // handler can clear the value.
            m_InputKeysWanted = new Keys[] { Keys.Return, Keys.Cancel, Keys.Escape, Keys.Left, Keys.Right, Keys.Down, Keys.Up, Keys.Prior, Keys.Next, Keys.End, Keys.Home, Keys.Back, Keys.Delete };

            // A null argument, which the default constructor passes, means a plain SageDateEdit is
            // used. A derived class can supply its own edit box instead.
            if (textBox == null)
            {
                m_textBox = new SageDateEdit();
            }
            else
            {
                m_textBox = textBox;
            }
            m_textBox.SelectTextOnEnterScrollOnLeave = false;
            // Subscribed before InitializeComponent, which assigns NullableValue on the text box,
            // so changes made during setup already flow through OnValueChanged.
            m_textBox.NullableValueChanged += new EventHandler(m_textBox_NullableValueChanged);
            
            //set the hosting controls border
            m_dropDownHostingControl.HasBorder = true;

            // Must run after m_textBox is assigned, because it configures that field and adds it
            // to Controls.
            InitializeComponent();
            //set the control's value to a null value so that its not initialized to today's date
            this.NullableValue = null;

            // The calendar is created after InitializeComponent. Property setters called before
            // this point that touch m_monthCalendar would dereference null.
            m_monthCalendar = new SageMonthCalendar();
            m_monthCalendar.Location = new Point(0, 0);
            // DateChanged is subscribed here and again below, so the handler runs twice per
            // calendar change. The second run assigns the same date again.
            m_monthCalendar.DateChanged += new DateRangeEventHandler(m_monthCalendar_DateChanged);
            m_monthCalendar.DateSelected += new DateRangeEventHandler(m_monthCalendar_DateSelected);

            //InitializeComponentEx() for the base will subscribe control changed events of local variables so call this after the above initialization
            base.InitializeComponentEx(m_textBox);

            //create the month calendar control while it is hidden
            m_monthCalendar.Visible = false;
            // Forces the calendar's handle to exist while it is hidden, so size queries such as
            // SingleMonthSize report real values before the first drop-down.
            m_monthCalendar.CreateControl();

            //set up the default control validation mode
            this.ControlValidationMode = ValidationMode.Flash | ValidationMode.Beep;
            // Each of these color setters falls back to the matching default when given
            // Color.Empty, so these lines establish a non-empty starting color.
            this.CalendarForeColor = DefaultCalendarForeColor;
            this.CalendarMonthBackground = DefaultCalendarMonthBackground;
            this.CalendarTitleBackColor = DefaultCalendarTitleBackColor;
            this.CalendarTitleForeColor = DefaultCalendarTitleForeColor;
            this.CalendarTrailingForeColor = DefaultCalendarTrailingForeColor;
            // Setting the bounds also pushes them into the calendar. A null bound becomes the
            // DateTimePicker limit there, because the calendar's MinDate and MaxDate are not
            // nullable.
            this.MaxDate = DefaultMaxDate;
            this.MinDate = DefaultMinDate;
            m_textBox.BorderStyle = BorderStyle.None;
            this.ShowToday = DefaultShowToday;
            this.ShowTodayCircle = DefaultShowTodayCircle;
            this.ShowWeekNumbers = DefaultShowWeekNumbers;
            this.FirstDayOfWeek = DefaultFirstDayOfWeek;
            this.DropShadowEnabled = DefaultDropShadowEnabled;
            this.DisplayDateFormat = DefaultDisplayDateFormat;
            // These are subscribed after the defaults above are assigned, so the initial format
            // and bound assignments do not raise this control's change events.
            this.EditDateFormat = DefaultEditDateFormat;

            //subscribe to our textbox events here and handle them by throwing the correct event for them
            m_textBox.MinDateChanged += new EventHandler(m_textBox_MinDateChanged);
            m_textBox.MaxDateChanged += new EventHandler(m_textBox_MaxDateChanged);
            m_textBox.EditDateFormatChanged += new EventHandler(m_textBox_EditDateFormatChanged);
            m_textBox.EditFormatProviderChanged += new EventHandler(m_textBox_EditFormatProviderChanged);
            m_textBox.DisplayFormatProviderChanged += new EventHandler(m_textBox_DisplayFormatProviderChanged);
            m_textBox.DisplayDateFormatChanged += new EventHandler(m_textBox_DisplayDateFormatChanged);
            m_textBox.ParserChanged += new EventHandler(m_textBox_ParserChanged);
            m_textBox.ModifiedChanged += new EventHandler(m_textBox_ModifiedChanged);

            // Keeps the text selection visible while focus moves into the drop-down calendar.
            // OnClosed turns it back on once the drop-down closes.
            m_textBox.HideSelection = false;
         
            // Registers the calendar as the drop-down content of the base class. DropDownWidth and
            // DropDownHeight are then taken from its single-month size.
            this.DropdownControl = m_monthCalendar;

            //subscribe to the month calendar events here and handle them by throwing the correct event for them
            m_monthCalendar.ForeColorChanged += new EventHandler(m_monthCalendar_ForeColorChanged);
            m_monthCalendar.BackColorChanged += new EventHandler(m_monthCalendar_BackColorChanged);
            m_monthCalendar.KeyDown += new KeyEventHandler(m_monthCalendar_KeyDown);
            m_monthCalendar.DateChanged += new DateRangeEventHandler(m_monthCalendar_DateChanged);
        }

        /// <summary>
        /// Detaches only the text box value handler. The calendar and other text box handlers stay
        /// attached, and those objects share this control's lifetime.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
		    if( disposing )
		    {
                if (components != null)
                {
                    components.Dispose();
                }
                // A freshly created delegate removes the earlier subscription, because delegate
                // equality compares target and method.
                m_textBox.NullableValueChanged -= new EventHandler(m_textBox_NullableValueChanged);
		    }
		    base.Dispose( disposing );
        }

        /// <summary>
        /// Delete or Back inside the open calendar clears the control. The value is reset to null
        /// and the drop-down is closed.
        /// </summary>
        private void m_monthCalendar_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
            {
                // A change is reported only when there was a value to clear. Clearing an already
                // empty control raises nothing.
                bool bValueChanged = m_lastKnownGoodValue.HasValue;
                // Cleared before closing, because OnClosed with a Keyboard reason restores
                // NullableValue from this field. That is what actually sets the control to null.
                m_lastKnownGoodValue = null;
                
                // Keyboard is not ItemClicked, so OnClosed takes the revert branch and assigns the
                // null stored above.
                this.CloseDropDown(ToolStripDropDownCloseReason.Keyboard);

                // Raised explicitly in case the text box was already null and did not raise its
                // own change event when reverted.
                if(bValueChanged)
                    this.OnValueChanged(new EventArgs());
            }
        }

        /// <summary>
        /// Mirrors calendar browsing into the text box live while the drop-down is open. The time
        /// part is dropped so only the date is kept.
        /// </summary>
        private void m_monthCalendar_DateChanged(object sender, DateRangeEventArgs e)
        {
            // Ignored during programmatic seeding from ShowDropDown, and whenever the drop-down is
            // not shown.
            if(this.m_bIgnoreDateChange == false && this.IsDropDownShown)
            {
                //check to see if we should enforce the min and max limits for
                //the calendar, when calendar's at these limits the day isn't enabled.
                if (this.EnforceMinDate)
                {
                    // A start before MinDate is pulled up to MinDate. Without this, the Value
                    // setter would throw ArgumentOutOfRangeException from inside the calendar
                    // event.
                    if (this.MinDate.HasValue && e.Start < this.MinDate)
                    {
                        this.Value = this.MinDate.Value;
                    }
                    else
                    {
                        // Only the year, month and day are kept. For example, e.Start 2021-03-05
                        // 14:30 becomes 2021-03-05 00:00.
                        this.Value = new DateTime(e.Start.Year, e.Start.Month, e.Start.Day);     
                    }
                }
                else
                {
                    // With EnforceMinDate off, no clamping happens here. A date below MinDate
                    // makes the Value setter throw.
                    this.Value = new DateTime(e.Start.Year, e.Start.Month, e.Start.Day);
                }
                // Reselects the text after the live update so the next keystroke replaces the
                // shown date.
                m_textBox.SelectAll();
            }
        }

        /// <summary>
        /// Fires when the user picks a day by click or Enter. Closing with ItemClicked is what
        /// makes OnClosed commit the calendar selection instead of reverting.
        /// </summary>
        private void m_monthCalendar_DateSelected(object sender, DateRangeEventArgs e)
        {
            this.CloseDropDown(ToolStripDropDownCloseReason.ItemClicked);
        }

        /// <summary>
        /// ItemClicked is the only close reason that commits. Escape, losing focus, and every other
        /// reason restore the value held when the drop-down opened.
        /// </summary>
        protected override void OnClosed(SageDropDownClosedEventArgs e)
        {
            base.OnClosed(e);

            // base.OnClosed runs first, so the drop-down is already hidden when the value is
            // written.
            if (e.CloseReason == SageDropDownCloseReason.ItemClicked)
            {
                this.UpdateControlValueFromMonthCalendar();
            }
            else
            {
                //revert back to the 'lastKnownGoodValue'
                this.NullableValue = this.m_lastKnownGoodValue;
            }

            // Selection highlighting goes back to being hidden when the text box is unfocused.
            // ShowDropDown turns it off again on the next open.
            m_textBox.HideSelection = true;
        }

        /// <summary>
        /// Commits the calendar date and raises SelectionCommitted only when it differs from the
        /// value at open time. Re-picking the same date commits nothing.
        /// </summary>
        private void UpdateControlValueFromMonthCalendar()
        {
            // Compares a nullable to a DateTime, so a null starting value always counts as
            // different and always commits.
            if (m_lastKnownGoodValue != m_monthCalendar.SelectionStart)
            {
                // Goes through the Value setter, so a date outside MinDate and MaxDate throws
                // here.
                this.Value = m_monthCalendar.SelectionStart;

                this.OnSelectionCommitted(new EventArgs());
            }
        }

        /// <summary>
        /// The single path by which text box value changes reach this control's ValueChanged and
        /// NullableValueChanged subscribers and the grid dirty state.
        /// </summary>
        private void m_textBox_NullableValueChanged(object sender, EventArgs e)
        {
            this.OnValueChanged(e);
        }

        /// <summary>
        /// When hosted as a grid editing control, the grid's dirty flag follows IsModified. It is
        /// compared against m_initialValue, not against the text box's own modified state.
        /// </summary>
        private void m_textBox_ModifiedChanged(object sender, EventArgs e)
        {
            // Only the control that the grid is currently editing may report dirtiness. A picker
            // that merely belongs to the grid must not mark the current cell.
            if (this.EditingControlDataGridView != null && this.EditingControlDataGridView.EditingControl == this)
            {
                //set the dirty state of the datagridview based on this control's modified state
                this.EditingControlDataGridView.NotifyCurrentCellDirty(this.IsModified());
            }
        }

        private void m_textBox_EditFormatProviderChanged(object sender, EventArgs e)
        {
            OnEditFormatProviderChanged(e);
        }

        private void m_textBox_EditDateFormatChanged(object sender, EventArgs e)
        {
            this.OnEditDateFormatChanged(e);
        }

        /// <summary>
        /// Not subscribed anywhere in this class. Value changes arrive through
        /// m_textBox_NullableValueChanged instead.
        /// </summary>
        private void m_textBox_ValueChanged(object sender, EventArgs e)
        {
            this.OnValueChanged(e);
        }

        /// <summary>
        /// The calendar's BackColor is exposed as CalendarMonthBackground, so its BackColorChanged
        /// event is raised under that name.
        /// </summary>
        private void m_monthCalendar_BackColorChanged(object sender, EventArgs e)
        {
            this.OnCalendarMonthBackgroundChanged(e);
        }

        /// <summary>
        /// Together with the event subscription in the constructor, this is the only path that
        /// raises CalendarForeColorChanged. The CalendarForeColor setter does not raise it
        /// directly.
        /// </summary>
        private void m_monthCalendar_ForeColorChanged(object sender, EventArgs e)
        {
            this.OnCalendarForeColorChanged(e);
        }

        private void m_textBox_ParserChanged(object sender, EventArgs e)
        {
            this.OnParserChanged(e);
        }

        private void m_textBox_DisplayDateFormatChanged(object sender, EventArgs e)
        {
            this.OnDisplayDateFormatChanged(e);
        }

        private void m_textBox_DisplayFormatProviderChanged(object sender, EventArgs e)
        {
            this.OnDisplayFormatProviderChanged(e);
        }

        private void m_textBox_MaxDateChanged(object sender, EventArgs e)
        {
            this.OnMaxDateChanged(e);
        }

        private void m_textBox_MinDateChanged(object sender, EventArgs e)
        {
            this.OnMinDateChanged(e);
        }

        /// <summary>
        /// validates the date entered by the user
        /// </summary>
        /// <param name="propertyName">represents the name of the property the value will be assigned to if its valid</param>
        /// <param name="value">represents the new DateTime? value</param>
        /// <returns></returns>
        private bool ValidateControlValue(string propertyName, DateTime? value)
        {
            bool bIsValid = true;
            StringBuilder argOutOfRangeExceptionMessage = new StringBuilder();
            if (value.HasValue)
            {
                // Bounds are inclusive: a value equal to MinDate or MaxDate is accepted. A null
                // bound means that side is not checked.
                if (this.MinDate.HasValue && value.Value < this.MinDate.Value)
                {
                    bIsValid = false;
                    // Only the date part appears in the message. A value that is out of range only
                    // because of its time, such as MinDate plus one hour, is still caught by the
                    // comparison above.
                    argOutOfRangeExceptionMessage.AppendFormat("{0} control: Value of '{1}' is not valid for '{2}'. '{2}' must be greater than or equal to this controls MinDate property: '{3}'.",
                        this.GetType().ToString(), value.Value.ToShortDateString(), propertyName, this.MinDate.Value.ToShortDateString());
                }
                else if (this.MaxDate.HasValue && this.MaxDate.Value < value.Value)
                {
                    bIsValid = false;
                    argOutOfRangeExceptionMessage.AppendFormat("{0} control: Value of '{1}' is not valid for '{2}'. '{2}' property must be less than or equal to this controls MaxDate property: '{3}'.",
                    this.GetType().ToString(), value.Value.ToShortDateString(), propertyName, this.MaxDate.Value.ToShortDateString());
                }

                if (bIsValid == false)
                {
                    // propertyName is passed as ParamName, so callers can tell whether Value or
                    // NullableValue was being set.
                    throw new ArgumentOutOfRangeException(propertyName, argOutOfRangeExceptionMessage.ToString());
                }
            }

            return bIsValid;
        }

        /// <summary>
        /// Returns a Boolean value indicating whether the value of this control has changed.
        /// </summary>
        /// <returns></returns>
        public bool IsModified()
        {
            bool bModified = false;
            // Guards the comparison so that two nulls never count as a change.
            if (this.NullableValue.HasValue || m_initialValue.HasValue)
            {
                //if the initial values are not the same as the current new values are
                //the control has been modified by the user
                bModified = this.NullableValue != m_initialValue;
            }

            return bModified;

        }

        #region Properties

        /// <summary>
        /// Height of one month of the calendar at its current font. The DropDownHeight = 22
        /// assignment in InitializeComponent does not affect what this returns.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override int DropDownHeight
        {
            get
            {
                return m_monthCalendar.SingleMonthSize.Height;
            }
        }

        /// <summary>
        /// Width of one month of the calendar. SingleMonthSize needs a native handle to measure, so
        /// one is created first if it is missing.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override int DropDownWidth
        {
            get
            {
                // The constructor already created the control. This covers a handle that was
                // destroyed and not yet recreated, for example after a font or style change.
                if (!(m_monthCalendar.IsHandleCreated))
                {
                    m_monthCalendar.ForceToCreateHandle();
                }

                return m_monthCalendar.SingleMonthSize.Width;
            }
        }

        /// <summary>
        /// Raw text of the inner editor, formatted or partly typed. Hidden from the designer,
        /// because the value belongs in Value or NullableValue.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override string Text
        {
            get
            {
                return m_textBox.Text;
            }
            set
            {
                m_textBox.Text = value;
            }
        }

        /// <summary>
        /// Returns the date the dropdown calendar shows when the control has no value.
        /// </summary>
        /// <returns>today's date</returns>
        protected virtual DateTime GetDefaultDropDownDate()
        {
            return DateTime.Today;
        }

        /// <summary>
        /// Saves the revert point, positions the calendar on the current or default date, and only
        /// then opens the drop-down.
        /// </summary>
        protected override void ShowDropDown(bool bSelectAll)
        {
            // Keeps the text highlight visible while focus is in the calendar, so the live date
            // updates from browsing stay visible.
            m_textBox.HideSelection = false;
            DateTime dropDownDate = GetDefaultDropDownDate();
            // Captured before anything can change the value. OnClosed relies on it for every close
            // that is not a commit.
            m_lastKnownGoodValue = this.NullableValue;

            if (this.NullableValue.HasValue)
            {
                // An existing value is shown as is, without clamping, because the setters have
                // already checked it against the bounds.
                dropDownDate = this.Value;
            }
            else
            {
                //keep the default date within the min and max limits
                if (this.MinDate.HasValue && DateTime.Compare(dropDownDate, this.MinDate.Value) < 0)
                {
                    dropDownDate = this.MinDate.Value;
                }
                if (this.MaxDate.HasValue && DateTime.Compare(dropDownDate, this.MaxDate.Value) > 0)
                {
                    dropDownDate = this.MaxDate.Value;
                }
            }

            // Guards the two selection assignments below. Otherwise each one would raise
            // DateChanged and write the date into Value before the user has picked anything.
            m_bIgnoreDateChange = true;
            // SelectionStart is set before SelectionEnd. Both are set to one day, so a range is
            // never selected.
            m_monthCalendar.SelectionStart = dropDownDate;
            m_monthCalendar.SelectionEnd = dropDownDate;
            m_bIgnoreDateChange = false;

            // The base opens the drop-down only after the calendar is seeded. IsDropDownShown is
            // true from here on, so later calendar changes feed Value.
            base.ShowDropDown(bSelectAll);

            if (bSelectAll)
            {
                m_textBox.SelectAll();
            }
        }

        #region Events

        #region Property Changed Events

        /// <summary>
        /// Event raised when the Parser property changes
        /// </summary>
        [Category("Property Changed"), Description("Event raised when the Parser property changes")]
        public event EventHandler ParserChanged
        {
            // CombineUnique is used for every event here, which by its name keeps a handler from
            // being subscribed twice.
            add { m_parserChanged = SafeDelegate.CombineUnique(m_parserChanged, value); }
            remove { m_parserChanged = SafeDelegate.Remove(m_parserChanged, value); }
        }
        
        /// <summary>
        /// The event raiser for the ParserChanged event.
        /// </summary>
        /// <param name="args">an empty event arguments object</param>
        protected virtual void OnParserChanged(EventArgs args)
        {
            // Copied to a local before the null check, so a handler removed on another thread
            // between the check and the call cannot cause a null call.
            SafeDelegate local = m_parserChanged;
            if (local != null)
            {
                local.Invoke(this, args);
            }
        }

        /// <summary>
        /// Event raised when the DisplayFormatProvider property changes
        /// </summary>
        [Category("Property Changed"), Description("Event raised when the DisplayFormatProvider property changes")]
        public event EventHandler DisplayFormatProviderChanged
        {
            add { m_displayFormatProviderChanged = SafeDelegate.CombineUnique(m_displayFormatProviderChanged, value); }
            remove { m_displayFormatProviderChanged = SafeDelegate.Remove(m_displayFormatProviderChanged, value); }
        }
        
        /// <summary>
        /// The event raiser for the DisplayFormatProviderChanged event.
        /// </summary>
        /// <param name="args">an empty event arguments object</param>
        protected virtual void OnDisplayFormatProviderChanged(EventArgs args)
        {
            SafeDelegate local = m_displayFormatProviderChanged;
            if (local != null)
            {
                local.Invoke(this, args);
            }
        }

        /// <summary>
        /// Event raised when the EditFormatProviderChanged property changes
        /// </summary>
        [Category("Property Changed"), Description("Event raised when the EditFormatProviderChanged property changes")]
        public event EventHandler EditFormatProviderChanged
        {
            add { m_editFormatProviderChanged = SafeDelegate.CombineUnique(m_editFormatProviderChanged, value); }
            remove { m_editFormatProviderChanged = SafeDelegate.Remove(m_editFormatProviderChanged, value); }
        }
        
        /// <summary>
        /// The event raiser for the EditFormatProviderChanged event.
        /// </summary>
        /// <param name="args">an empty event arguments object</param>
        protected virtual void OnEditFormatProviderChanged(EventArgs args)
        {
            SafeDelegate local = m_editFormatProviderChanged;
            if (local != null)
            {
                local.Invoke(this, args);
            }
        }

        #endregion

        /// <summary>
        /// Gets a System.DateTime object indicting the maximum allowable date and time. This field is read-only.
        /// </summary>
        [Browsable(false)]
        public static DateTime MaximumDateTime
        {
            get
            {
                return System.Windows.Forms.DateTimePicker.MaximumDateTime;
            }       
        }

        /// <summary>
        /// Gets a System.DateTime object indicting the minimum allowable date and time. This field is read-only.
        /// </summary>
        public static DateTime MinimumDateTime
        {
            get
            {
                return System.Windows.Forms.DateTimePicker.MinimumDateTime;
            }
        }

        #region DropDownCalendar

        /// <summary>
        /// Gets or sets a value indicating whether today's date is displayed at the bottom of the drop-down calendar.
        /// </summary>
        [Category("DropDownCalendar"), Localizable(true),Browsable(true),DefaultValue(true)]
        [Description("Get or Sets whether today's date is displayed at the bottom of the drop-down calendar.")]
        public bool ShowToday
        {
            get
            {
                return m_monthCalendar.ShowToday;
            }
            set
            {
                m_monthCalendar.ShowToday = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether today's date is circled on the dropdown calendar
        /// </summary>
        [Category("DropDownCalendar"), Localizable(true), Browsable(true), DefaultValue(true)]
        [Description("Gets or sets a value indicating whether today's date is circled on the dropdown calendar")]
        public bool ShowTodayCircle
        {
            get
            {
                return m_monthCalendar.ShowTodayCircle;
            }
            set
            {
                m_monthCalendar.ShowTodayCircle = value;
            }
        }

        /// <summary>
        /// Indicates whether the dropdown month calendar control displays week numbers (1-52) to the left of each row of days.
        /// </summary>
        [Category("DropDownCalendar"), Description("Indicates whether the dropdown month calendar control displays week numbers (1-52) to the left of each row of days."), Browsable(true), DefaultValue(false), Localizable(true)]
        public bool ShowWeekNumbers
        {
            get
            {
                return m_monthCalendar.ShowWeekNumbers;
            }
            set
            {
                // Assigned only on an actual change, so the calendar is not asked to redo its
                // layout when the value is the same.
                if (m_monthCalendar.ShowWeekNumbers != value)
                {
                    m_monthCalendar.ShowWeekNumbers = value;
                }
            }
        }

        /// <summary>
        /// Indicates the first day of the week as displayed in the dropdown month calendar
        /// </summary>
        [Category("DropDownCalendar"), Browsable(true), DefaultValue(Day.Default), Localizable(true)]
        [Description("Indicates the first day of the week as displayed in the dropdown month calendar")]
        public Day FirstDayOfWeek
        {
            get
            {
                return m_monthCalendar.FirstDayOfWeek;
            }
            set
            {
                m_monthCalendar.FirstDayOfWeek = value;
            }
        }

        /// <summary>
        /// Overrides the AutomationID sent to the business logic layer and allows the 
        /// integrator to set the AutomationID themselves.
        /// The default value, however, is set to the UI control's name property.
        /// </summary>
        public string OverridesAutomationID
        {
            // Not read anywhere in this class. OnCreateControl sets the inner text box's own
            // override from Name, not from this property.
            get;
            set;
        }

        /// <summary>
        /// Determines whether the editor will allow a selection below
        /// its min date restriction.
        /// </summary>
        public bool EnforceMinDate
        {
            // When true, calendar browsing to a day before MinDate snaps the value up to MinDate.
            // When false, such a day reaches the Value setter and throws. Defaults to false.
            get;
            set;
        }

        /// <summary>
        /// The array of System.DateTime objects that determines which nonrecurring dates are displayed in bold in the dropdown month calendar
        /// </summary>
        [Category("DropDownCalendar"), Browsable(true), Localizable(true), DefaultValue(null)]
        [Description("The array of System.DateTime objects that determines which nonrecurring dates are displayed in bold in the dropdown month calendar")]
        public DateTime[] BoldedDates
        {
            get
            {
                return m_monthCalendar.BoldedDates;
            }
            set
            {
                m_monthCalendar.BoldedDates = value;
            }
        }

        /// <summary>
        /// Assumes the calendar never returns null for this array. An empty array means there is
        /// nothing to serialize.
        /// </summary>
        protected bool ShouldSerializeBoldedDates()
        {
            return (this.BoldedDates.Length > 0);
        }

        /// <summary>
        /// The array of System.DateTime objects that determine which monthly days to bold in the dropdown month calendar
        /// </summary>
        [Category("DropDownCalendar"), Browsable(true), Localizable(true), DefaultValue(null)]
        [Description("The array of System.DateTime objects that determine which monthly days to bold in the dropdown month calendar")]
        public DateTime[] MonthlyBoldedDates
        {
            get
            {
                return m_monthCalendar.MonthlyBoldedDates;
            }
            set
            {
                m_monthCalendar.MonthlyBoldedDates = value;
            }
        }

        protected bool ShouldSerializeMonthlyBoldedDates()
        {
            return (this.MonthlyBoldedDates.Length > 0);
        }

        /// <summary>
        /// The array of System.DateTime objects that determines which annual days are displayed in bold in the dropdown month calendar
        /// </summary>
        [Category("DropDownCalendar"), Browsable(true), Localizable(true)]
        [Description("The array of System.DateTime objects that determines which annual days are displayed in bold in the dropdown month calendar")]
        public DateTime[] AnnuallyBoldedDates
        {
            get
            {
                return m_monthCalendar.AnnuallyBoldedDates;
            }
            set
            {
                m_monthCalendar.AnnuallyBoldedDates = value;
            }
        }

        protected bool ShouldSerializeAnnuallyBoldedDates()
        {
            return (this.AnnuallyBoldedDates.Length > 0);
        }

        #region methods

        public void AddAnnuallyBoldedDate(DateTime date)
        {
            m_monthCalendar.AddAnnuallyBoldedDate(date);
        }

        public void AddBoldedDate(DateTime date)
        {
            m_monthCalendar.AddBoldedDate(date);
        }

        public void AddMonthlyBoldedDate(DateTime date)
        {
            m_monthCalendar.AddMonthlyBoldedDate(date);
        }

        public void RemoveAllAnnuallyBoldedDates()
        {
            m_monthCalendar.RemoveAllAnnuallyBoldedDates();
        }

        public void RemoveAllBoldedDates()
        {
            m_monthCalendar.RemoveAllBoldedDates();
        }

        public void RemoveAllMonthlyBoldedDates()
        {
            m_monthCalendar.RemoveAllMonthlyBoldedDates();
        }

        public void RemoveAnnuallyBoldedDate(DateTime date)
        {
            m_monthCalendar.RemoveAnnuallyBoldedDate(date);
        }

        public void RemoveBoldedDate(DateTime date)
        {
            m_monthCalendar.RemoveBoldedDate(date);
        }

        public void RemoveMonthlyBoldedDate(DateTime date)
        {
            m_monthCalendar.RemoveMonthlyBoldedDate(date);
        }

        #endregion

        /// <summary>
        /// Gets or sets the font style applied to the calendar.
        /// </summary>
        [Category("Appearance"), Browsable(true), AmbientValue(""),Localizable(true)]
        [Description("Gets or sets the font style applied to the calendar.")]
        public Font CalendarFont
        {
            // Font of the calendar only, separate from the control's own Font.
            get
            {
                return m_monthCalendar.Font;
            }
            set
            {
                // After a font change, the calendar's minimum, maximum and current size are all
                // pinned to one month at the new font. This keeps the drop-down from growing to
                // several months or shrinking below one.
                if (this.CalendarFont != value)
                {
                    m_monthCalendar.Font = value;
                    m_monthCalendar.MinimumSize = m_monthCalendar.SingleMonthSize;
                    m_monthCalendar.MaximumSize = m_monthCalendar.SingleMonthSize;
                    m_monthCalendar.Size = m_monthCalendar.SingleMonthSize;
                    this.OnCalendarFontChanged(new EventArgs());
                }
            }
        }

        protected bool ShouldSerializeCalendarFont()
        {
            // Serialized only when it differs from the control's Font. A calendar font that
            // matches the host font is treated as inherited.
            return (this.CalendarFont != this.Font);
        }

        /// <summary>
        /// Gets or sets a value indicating the foreground color of the calendar.
        /// </summary>
        [Category("Appearance"), Browsable(true), Localizable(true)]
        [Description("Gets or sets a value indicating the foreground color of the calendar.")]
        public Color CalendarForeColor
        {
            get
            {
                return m_monthCalendar.ForeColor;
            }

            set
            {
                // Color.Empty resets to the default rather than being passed through. No event is
                // raised here, because the calendar's ForeColorChanged is relayed by
                // m_monthCalendar_ForeColorChanged.
                if (this.CalendarForeColor != value)
                {
                    if (value != Color.Empty)
                    {
                        m_monthCalendar.ForeColor = value;
                    }
                    else
                    {
                        m_monthCalendar.ForeColor = DefaultCalendarForeColor;
                    }
                }
            }
        }

        protected virtual bool ShouldSerializeCalendarForeColor()
        {
            return (this.CalendarForeColor != SageDateTimePicker.DefaultCalendarForeColor);
        }

        /// <summary>
        /// Gets or sets a value indicating the background color of the calendar.
        /// </summary>
        [Category("Appearance"), Browsable(true), Localizable(true)]
        [Description("Gets or sets a value indicating the background color of the calendar.")]
        public Color CalendarMonthBackground
        {
            get
            {
                return m_monthCalendar.BackColor;
            }

            set
            {
                // Color.Empty resets to the default. The change event comes from the calendar's
                // BackColorChanged relay, not from this setter.
                if (this.CalendarMonthBackground != value)
                {
                    if (value != Color.Empty)
                    {
                        m_monthCalendar.BackColor = value;
                    }
                    else
                    {
                        m_monthCalendar.BackColor = DefaultCalendarMonthBackground;
                    }
                }
            }
        }

        protected virtual bool ShouldSerializeCalendarMonthBackground()
        {
            return (this.CalendarMonthBackground != SageDateTimePicker.DefaultCalendarMonthBackground);
        }

        /// <summary>
        /// Gets or sets a value indicating the background color of the title area of the calendar.
        /// </summary>
        [Category("Appearance"), Browsable(true), Localizable(true)]
        [Description("Gets or sets a value indicating the background color of the title area of the calendar.")]
        public Color CalendarTitleBackColor
        {
            get
            {
                return m_monthCalendar.TitleBackColor;
            }

            set
            {
                // Color.Empty resets to the default. This setter raises its change event directly,
                // because the title colors have no relayed calendar event.
                if (this.CalendarTitleBackColor != value)
                {
                    if (value != Color.Empty)
                    {
                        m_monthCalendar.TitleBackColor = value;
                    }
                    else
                    {
                        m_monthCalendar.TitleBackColor = DefaultCalendarTitleBackColor;
                    }

                    this.OnCalendarTitleBackColorChanged(new EventArgs());
                }
            }
        }

        protected virtual bool ShouldSerializeCalendarTitleBackColor()
        {
            return (this.CalendarTitleBackColor != SageDateTimePicker.DefaultCalendarTitleBackColor);
        }

        /// <summary>
        /// Gets or sets a value indicating the foreground color of the title area of the calendar.
        /// </summary>
        [Category("Appearance"), Browsable(true), Localizable(true)]
        [Description("Gets or sets a value indicating the foreground color of the title area of the calendar.")]
        public Color CalendarTitleForeColor
        {
            get
            {
                return m_monthCalendar.TitleForeColor;
            }

            set
            {
                if (this.CalendarTitleForeColor != value)
                {
                    if (value != Color.Empty)
                    {
                        m_monthCalendar.TitleForeColor = value;
                    }
                    else
                    {
                        m_monthCalendar.TitleForeColor = DefaultCalendarTitleForeColor;
                    }

                    this.OnCalendarTitleForeColorChanged(new EventArgs());
                }
            }
        }

        protected virtual bool ShouldSerializeCalendarTitleForeColor()
        {
            return (this.CalendarTitleForeColor != SageDateTimePicker.DefaultCalendarTitleForeColor);
        }

        /// <summary>
        /// Gets or sets a value indicating the color of days in months that are not fully displayed in the calendar control.
        /// </summary>
        [Category("Appearance"), Browsable(true), Localizable(true)]
        [Description("Gets or sets a value indicating the color of days in months that are not fully displayed in the calendar control.")]
        public Color CalendarTrailingForeColor
        {
            get
            {
                return m_monthCalendar.TrailingForeColor;
            }

            set
            {
                if (this.CalendarTrailingForeColor != value)
                {
                    if (value != Color.Empty)
                    {
                        m_monthCalendar.TrailingForeColor = value;
                    }
                    else
                    {
                        m_monthCalendar.TrailingForeColor = DefaultCalendarTrailingForeColor;
                    }

                    this.OnCalendarTrailingForeColorChanged(new EventArgs());
                }
            }
        }

        protected virtual bool ShouldSerializeCalendarTrailingForeColor()
        {
            return (this.CalendarTrailingForeColor != SageDateTimePicker.DefaultCalendarTrailingForeColor);
        }

        /// <summary>
        /// Gets or sets the maximum allowable date.
        /// </summary>
        [Category("Behavior"), Browsable(true), Localizable(true)]
        [Description("Gets or sets the maximum allowable date.")]
        public Nullable<DateTime> MaxDate
        {
            get
            {
                // The text box is the source of truth for the bound. The calendar holds a
                // non-nullable copy.
                return m_textBox.MaxDate;
            }
            set
            {
                // The text box is written only on a change, which keeps it from raising
                // MaxDateChanged needlessly. The calendar is always rewritten, so it stays in step
                // even when equal.
                if (this.MaxDate != value)
                {
                    m_textBox.MaxDate = value;
                }
                //update the drop down control as well.(it also should never be nullable)
                m_monthCalendar.MaxDate = (value.HasValue ? value.Value : System.Windows.Forms.DateTimePicker.MaximumDateTime);
            }
        }

        protected virtual bool ShouldSerializeMaxDate()
        {
            return (this.MaxDate != SageDateTimePicker.DefaultMaxDate);
        }

        /// <summary>
        /// Gets or sets the minimum allowable date.
        /// </summary>
        [Category("Behavior"), Browsable(true), Localizable(true)]
        [Description("Gets or sets the minimum allowable date.")]
        public Nullable<DateTime> MinDate
        {
            get
            {
                return m_textBox.MinDate;
            }

            set
            {
                // Written only on a change, as with MaxDate. The calendar copy is always refreshed
                // below.
                if (this.MinDate != value)
                {
                    m_textBox.MinDate = value;
                }
                //update the drop down control as well.(it also should never be nullable)
                m_monthCalendar.MinDate = (value.HasValue ? value.Value : System.Windows.Forms.DateTimePicker.MinimumDateTime);
            }
        }

        protected virtual bool ShouldSerializeMinDate()
        {
            return (this.MinDate != SageDateTimePicker.DefaultMinDate);
        }

        /// <summary>
        /// Gets or sets the DateTime value assigned to the control.
        /// Please Note: This property should never be set when NullableValue is in use.  If 
        /// the integration is allowing the user to place the control in a null state they should
        /// use the NullableValue property.
        /// </summary>
        [Browsable(false)]
        [Localizable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime Value
        {
            // Non-nullable view of the value. What it returns while the control is empty depends
            // on SageDateEdit, so empty-capable forms should read NullableValue.
            get
            {
                return m_textBox.Value;
            }
            set
            {
                // Throws ArgumentOutOfRangeException for a date outside MinDate and MaxDate. It
                // never silently ignores the assignment.
                if (ValidateControlValue("Value", value))
                {
                    m_textBox.Value = value;
                }
            }
        }

        /// <summary>
        /// the nullable DateTime value of this control
        /// </summary>
        [Browsable(true)]
        [Category("Appearance"), Description("the nullable DateTime value of this control"), DefaultValue(null), Localizable(false)]
        public Nullable<DateTime> NullableValue
        {
            get
            {
                return m_textBox.NullableValue;
            }
            set
            {
                // Null is always accepted. Non-null values outside the bounds throw before the
                // text box is touched.
                if (ValidateControlValue("NullableValue", value))
                {
                    m_textBox.NullableValue = value;
                }
            }
        }

        /// <summary>
        /// Specifies the date format this control displays while out of focus
        /// </summary>
        [Category("Appearance"), Localizable(true), Browsable(true), DefaultValue(DefaultDisplayDateFormat)]
        [Description("Specifies the date format this control displays while out of focus")]
        public DateTimePickerFormat DisplayDateFormat
        {
            get
            {
                return m_textBox.DisplayDateFormat;
            }
            set
            {
                m_textBox.DisplayDateFormat = value;
            }
        }
        
        /// <summary>
        /// Specifies the date format this control displays in the edit mode
        /// </summary>
        [Category("Appearance"), Description("Specifies the date format this control displays in the edit mode"), Localizable(true), Browsable(true), DefaultValue(DefaultEditDateFormat)]
        public DateTimePickerFormat EditDateFormat
        {
            get
            {
                return m_textBox.EditDateFormat;
            }
            set
            {
                m_textBox.EditDateFormat = value;
            }
        }

        /// <summary>
        /// A string that represents the custom date format. "DisplayDateFormat" property
        /// must be set to "Custom" in order to use it.
        /// </summary>
        [Category("Behavior"), Description("A string that represents the custom date format. \"DisplayDateFormat\" property" 
            + " must be set to \"Custom\" in order to use it."), DefaultValue(null),
            Localizable(true)]
        public string CustomDisplayFormat
        {
            get
            {
                return m_textBox.CustomDisplayFormat;
            }
            set
            {
                m_textBox.CustomDisplayFormat = value;
            }
        }
        
        /// <summary>
        /// A string that represents the custom date edit format. "DateEditFormat" property
        /// must be set to "Custom" in order to use it.
        /// </summary>
        [Category("Behavior"), Description("A string that represents the custom date edit format. \"DateEditFormat\" property" 
            + " must be set to \"Custom\" in order to use it."), DefaultValue(null),
            Localizable(true)]
        public string CustomEditFormat
        {
            get
            {
                return m_textBox.CustomEditFormat;
            }
            set
            {
                m_textBox.CustomEditFormat = value;
            }
        }

        /// <summary>
        /// The DateTimeFormatInfo that represents the custom date format for the edit format
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTimeFormatInfo EditDateFormatProvider
        {
            get
            {
                return m_textBox.EditDateFormatProvider;
            }
            set
            {
                m_textBox.EditDateFormatProvider = value;
            }
        }

        /// <summary>
        /// The DateTimeFormatInfo that represents the custom date format for the display format
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTimeFormatInfo DisplayDateFormatProvider
        {
            get
            {
                return m_textBox.DisplayDateFormatProvider;
            }
            set
            {
                m_textBox.DisplayDateFormatProvider = value;
            }
        }

        /// <summary>
        /// The custom format provider for parsing the date entered by the user while
        /// out of edit mode
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(null)]
        public IFormatProvider DisplayFormatProvider
        {
            get
            {
                return m_textBox.DisplayFormatProvider;
            }
            set
            {
                m_textBox.DisplayFormatProvider = value;
            }
        }

        /// <summary>
        /// The custom date provider for parsing the edit date entered by the user while
        /// in edit mode
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(null)]
        public IFormatProvider EditFormatProvider
        {
            get
            {
                return m_textBox.EditFormatProvider;
            }
            set
            {
                m_textBox.EditFormatProvider = value;
            }
        }

        /// <summary>
        /// The custom string parser for the sage date picker
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(null)]
        public ISageParser<DateTime> Parser
        {
            get
            {
                return m_textBox.Parser;
            }
            set
            {
                m_textBox.Parser = value;
            }
        }

        #endregion

        /// <summary>
        /// Event raised when the CalendarFont property changes
        /// </summary>
        [Category("Property Changed"), Description("Event raised when the CalendarFont property changes")]
        public event EventHandler CalendarFontChanged
        {
            add { m_CalendarFontChanged = SafeDelegate.CombineUnique(m_CalendarFontChanged, value); }
            remove { m_CalendarFontChanged = SafeDelegate.Remove(m_CalendarFontChanged, value); }
        }

        /// <summary>
        /// The event raiser for the CalendarFontChanged event.
        /// </summary>
        /// <param name="args">an empty event arguments object</param>
        protected virtual void OnCalendarFontChanged(EventArgs args)
        {
            SafeDelegate local = m_CalendarFontChanged;
            if (local != null)
            {
                local.Invoke(this, args);
            }
        }

        /// <summary>
        /// Event raised when the CalendarForeColor property changes
        /// </summary>
        [Category("Property Changed"), Description("Event raised when the CalendarForeColor property changes")]
        public event EventHandler CalendarForeColorChanged
        {
            add { m_CalendarForeColorChanged = SafeDelegate.CombineUnique(m_CalendarForeColorChanged, value); }
            remove { m_CalendarForeColorChanged = SafeDelegate.Remove(m_CalendarForeColorChanged, value); }
        }
        
        /// <summary>
        /// The event raiser for the CalendarForeColorChanged event.
        /// </summary>
        /// <param name="args">an empty event arguments object</param>
        protected virtual void OnCalendarForeColorChanged(EventArgs args)
        {
            SafeDelegate local = m_CalendarForeColorChanged;
            if (local != null)
            {
                local.Invoke(this, args);
            }
        }

        /// <summary>
        /// Event raised when the CalendarMonthBackground property changes
        /// </summary>
        [Category("Property Changed"), Description("Event raised when the CalendarMonthBackground property changes")]
        public event EventHandler CalendarMonthBackgroundChanged
        {
            add { m_CalendarMonthBackgroundChanged = SafeDelegate.CombineUnique(m_CalendarMonthBackgroundChanged, value); }
            remove { m_CalendarMonthBackgroundChanged = SafeDelegate.Remove(m_CalendarMonthBackgroundChanged, value); }
        }
       
        /// <summary>
        /// The event raiser for the CalendarMonthBackgroundChanged event.
        /// </summary>
        /// <param name="args">an empty event arguments object</param>
        protected virtual void OnCalendarMonthBackgroundChanged(EventArgs args)
        {
            SafeDelegate local = m_CalendarMonthBackgroundChanged;
            if (local != null)
            {
                local.Invoke(this, args);
            }
        }

        /// <summary>
        /// Event raised when the CalendarTitleBackColor property changes
        /// </summary>
        [Category("Property Changed"), Description("Event raised when the CalendarTitleBackColor property changes")]
        public event EventHandler CalendarTitleBackColorChanged
        {
            add { m_CalendarTitleBackColorChanged = SafeDelegate.CombineUnique(m_CalendarTitleBackColorChanged, value); }
            remove { m_CalendarTitleBackColorChanged = SafeDelegate.Remove(m_CalendarTitleBackColorChanged, value); }
        }

        /// <summary>
        /// The event raiser for the CalendarTitleBackColorChanged event.
        /// </summary>
        /// <param name="args">an empty event arguments object</param>
        protected virtual void OnCalendarTitleBackColorChanged(EventArgs args)
        {
            SafeDelegate local = m_CalendarTitleBackColorChanged;
            if (local != null)
            {
                local.Invoke(this, args);
            }
        }

        /// <summary>
        /// Event raised when the CalendarTitleForeColor property changes
        /// </summary>
        [Category("Property Changed"), Description("Event raised when the CalendarTitleForeColor property changes")]
        public event EventHandler CalendarTitleForeColorChanged
        {
            add { m_CalendarTitleForeColorChanged = SafeDelegate.CombineUnique(m_CalendarTitleForeColorChanged, value); }
            remove { m_CalendarTitleForeColorChanged = SafeDelegate.Remove(m_CalendarTitleForeColorChanged, value); }
        }
       
        /// <summary>
        /// The event raiser for the CalendarTitleForeColorChanged event.
        /// </summary>
        /// <param name="args">an empty event arguments object</param>
        protected virtual void OnCalendarTitleForeColorChanged(EventArgs args)
        {
            SafeDelegate local = m_CalendarTitleForeColorChanged;
            if (local != null)
            {
                local.Invoke(this, args);
            }
        }

        /// <summary>
        /// Event raised when the CalendarTrailingForeColor property changes
        /// </summary>
        [Category("Property Changed"), Description("Event raised when the CalendarTrailingForeColor property changes")]
        public event EventHandler CalendarTrailingForeColorChanged
        {
            add { m_CalendarTrailingForeColorChanged = SafeDelegate.CombineUnique(m_CalendarTrailingForeColorChanged, value); }
            remove { m_CalendarTrailingForeColorChanged = SafeDelegate.Remove(m_CalendarTrailingForeColorChanged, value); }
        }
       
        /// <summary>
        /// The event raiser for the CalendarTrailingForeColorChanged event.
        /// </summary>
        /// <param name="args">an empty event arguments object</param>
        protected virtual void OnCalendarTrailingForeColorChanged(EventArgs args)
        {
            SafeDelegate local = m_CalendarTrailingForeColorChanged;
            if (local != null)
            {
                local.Invoke(this, args);
            }
        }

        /// <summary>
        /// Event raised when the minimum date changes
        /// </summary>
        [Category("Property Changed"), Description("Event raised when the minimum date changes")]
        public event EventHandler MinDateChanged
        {
            add { m_minDateChanged = SafeDelegate.CombineUnique(m_minDateChanged, value); }
            remove { m_minDateChanged = SafeDelegate.Remove(m_minDateChanged, value); }
        }
       
        /// <summary>
        /// The event raiser for the MinDateChanged event.
        /// </summary>
        /// <param name="args">an empty event arguments object</param>
        protected virtual void OnMinDateChanged(EventArgs args)
        {
            SafeDelegate local = m_minDateChanged;
            if (local != null)
            {
                local.Invoke(this, args);
            }
        }

        /// <summary>
        /// Event raised when the maximum date changes
        /// </summary>
        [Category("Property Changed"), Description("Event raised when the maximum date changes")]
        public event EventHandler MaxDateChanged
        {
            add { m_maxDateChanged = SafeDelegate.CombineUnique(m_maxDateChanged, value); }
            remove { m_maxDateChanged = SafeDelegate.Remove(m_maxDateChanged, value); }
        }
       
        /// <summary>
        /// The event raiser for the MaxDateChanged event.
        /// </summary>
        /// <param name="args">an empty event arguments object</param>
        protected virtual void OnMaxDateChanged(EventArgs args)
        {
            SafeDelegate local = m_maxDateChanged;
            if (local != null)
            {
                local.Invoke(this, args);
            }
        }

        /// <summary>
        /// Event raised when value of the control changes
        /// </summary>
        [Category("Property Changed"), Description("Event raised when value of the control changes")]
        public event EventHandler ValueChanged
        {
            // ValueChanged and NullableValueChanged share one delegate field. A handler added
            // through either event fires on every value change, and can be removed through either.
            add { m_InternalValueChanged = SafeDelegate.CombineUnique(m_InternalValueChanged, value); }
            remove { m_InternalValueChanged = SafeDelegate.Remove(m_InternalValueChanged, value); }
        }

        /// <summary>
        /// Event raised when a drop selection is committed to the control
        /// </summary>
        [Category("Property Changed"), Description("Event raised when a drop selection is committed to the control")]
        public event EventHandler SelectionCommitted
        {
            add { m_SelectionCommitted = SafeDelegate.CombineUnique(m_SelectionCommitted, value); }
            remove { m_SelectionCommitted = SafeDelegate.Remove(m_SelectionCommitted, value); }
        }

        /// <summary>
        /// Event raised when value of the control changes
        /// </summary>
        [Category("Property Changed"), Description("Event raised when value of the control changes")]
        public event EventHandler NullableValueChanged
        {
            add { m_InternalValueChanged = SafeDelegate.CombineUnique(m_InternalValueChanged, value); }
            remove { m_InternalValueChanged = SafeDelegate.Remove(m_InternalValueChanged, value); }
        }

        /// <summary>
        /// The event raiser for the ValueChanged event.
        /// </summary>
        /// <param name="args">an empty event arguments object</param>
        protected virtual void OnValueChanged(EventArgs args)
        {
            // Subscribers are notified before the grid dirty state is updated, so they have
            // already reacted by the time the grid sees the cell as dirty.
            SafeDelegate localInternal = m_InternalValueChanged;
            if (localInternal != null)
            {
                localInternal.Invoke(this, args);
            }

            // Repeats the dirty update done for ModifiedChanged, so value changes that do not
            // alter the text box's modified flag still update the grid.
            if (this.EditingControlDataGridView != null && this.EditingControlDataGridView.EditingControl == this)
            {
                //set the dirty state of the datagridview based on this control's modified state
                this.EditingControlDataGridView.NotifyCurrentCellDirty(this.IsModified());
            }
        }

        /// <summary>
        /// Runs only when a calendar pick differs from the value held at open time. ValueChanged
        /// then fires twice: once from the text box and once here.
        /// </summary>
        protected virtual void OnSelectionCommitted(EventArgs args)
        {
            //need to fire value change first in case the integration hookups into
            //value change to update their BO.
            this.OnValueChanged(args);

            SafeDelegate local = m_SelectionCommitted;
            if (local != null)
            {
                local.Invoke(this, args);
            }
        }

        /// <summary>
        /// Event raised when The Display format changes
        /// </summary>
        [Category("Property Changed"), Description("Event raised when The Display format changes")]
        public event EventHandler DisplayDateFormatChanged
        {
            add { m_displayDateFormatChanged = SafeDelegate.CombineUnique(m_displayDateFormatChanged, value); }
            remove { m_displayDateFormatChanged = SafeDelegate.Remove(m_displayDateFormatChanged, value); }
        }

        /// <summary>
        /// The event raiser for the DisplayDateFormatChanged event.
        /// </summary>
        /// <param name="args">an empty event arguments object</param>
        protected virtual void OnDisplayDateFormatChanged(EventArgs args)
        {
            SafeDelegate local = m_displayDateFormatChanged;
            if (local != null)
            {
                local.Invoke(this, args);
            }
        }

        /// <summary>
        /// Event raised when The Edit format changes
        /// </summary>
        [Category("Property Changed"), Description("Event raised when The Edit format changes")]
        public event EventHandler EditDateFormatChanged
        {
            add { m_editDateFormatChanged = SafeDelegate.CombineUnique(m_editDateFormatChanged, value); }
            remove { m_editDateFormatChanged = SafeDelegate.Remove(m_editDateFormatChanged, value); }
        }
        
        /// <summary>
        /// The event raiser for the EditDateFormatChanged event.
        /// </summary>
        /// <param name="args">an empty event arguments object</param>
        protected virtual void OnEditDateFormatChanged(EventArgs args)
        {
            SafeDelegate local = m_editDateFormatChanged;
            if (local != null)
            {
                local.Invoke(this, args);
            }
        }

        #endregion

        #endregion


        /// <summary>
        /// The inner text box takes this control's Name as its automation identifier. This runs at
        /// handle creation, so it uses the name set by the designer rather than the constructor
        /// default.
        /// </summary>
        protected override void OnCreateControl()
        {
            //automationID's for text control should be the same as the combo edit
            this.m_textBox.OverridesAutomationID = this.Name;
            base.OnCreateControl();
        }

        /// <summary>
        /// Makes the current value the new unmodified baseline for IsModified, for example after a
        /// grid cell is loaded or saved.
        /// </summary>
        internal void ResetModified()
        {
            m_initialValue = this.NullableValue;
        }
     
        #region Extended Style Property

        /// <summary>
        /// Gets/Sets the extended style.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Sage.DALRONO.RALNONO.Framework.UI.Controls.SageTextBoxStyle ExtendedStyle
        {
            get
            {
                // Returns null when there is no text box. Every constructor path assigns one, so
                // this guard matters only if a derived class clears the field.
                SageTextBoxStyle extendedStyle = null;
                if (m_textBox != null)
                {
                    extendedStyle = m_textBox.ExtendedStyle;
                }

                return extendedStyle;
            }
            set
            {
                if (m_textBox != null)
                {
                    m_textBox.ExtendedStyle = value;
                }
            }
        }
        #endregion

        /// <summary>
        /// Runs before the calendar exists. Nothing set here may reach m_monthCalendar, and this
        /// DropDownHeight assignment must go through a setter that does not touch it.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // m_textBox
            // 
            this.m_textBox.ControlValidationMode = ((Sage.DALRONO.RALNONO.Framework.UI.Controls.ValidationMode)(((Sage.DALRONO.RALNONO.Framework.UI.Controls.ValidationMode.Flash | Sage.DALRONO.RALNONO.Framework.UI.Controls.ValidationMode.Beep)
                        | Sage.DALRONO.RALNONO.Framework.UI.Controls.ValidationMode.Restore)));
            this.m_textBox.Location = new System.Drawing.Point(0, 0);
            this.m_textBox.Name = "m_textBox";
            this.m_textBox.NullableValue = null;
            this.m_textBox.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_textBox.Size = new System.Drawing.Size(178, 20);
            this.m_textBox.StatusString = null;
            this.m_textBox.TabIndex = 2;
            this.Controls.Add(this.m_textBox);
            // 
            // DropDownHeight
            // 
            this.DropDownHeight = 22;
            // 
            // SageDateTimePicker
            // 
            this.Name = "SageDateTimePicker";
            this.Size = new System.Drawing.Size(181, 182);
            this.Controls.SetChildIndex(this.m_textBox, 0);
            this.Controls.SetChildIndex(this.m_btnDropDown, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
