using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using System;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    /// <summary>
    /// A DateTimePicker Grid column for use with the DataGridView
    /// </summary>
    public class SageDateTimePickerGridColumn : SageDateEditGridColumn, ISageDateTimePicker
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SageDateTimePickerGridColumn"/> class.
        /// </summary>
        public SageDateTimePickerGridColumn() : base(new SageDateTimePickerGridCell()) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="SageDateTimePickerGridColumn"/> class.
        /// </summary>
        /// <param name="cellObject">The cell object.</param>
        protected SageDateTimePickerGridColumn(SageDateTimePickerGridCell cellObject) : base(cellObject) { }


        /// <summary>
        /// set the user interface for the column
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new SageDateTimePickerStyle ExtendedSageDateTimePickerStyle
        {
            get
            {
                // The cast yields null rather than throwing when the base ExtendedStyle holds some
                // other style type, so callers must allow for a null result.
                return ExtendedStyle as SageDateTimePickerStyle;
            }
            set
            {
                // Any SageTextBoxStyle subtype may be assigned here; the getter then returns null
                // if the value is not a SageDateTimePickerStyle.
                this.ExtendedStyle = value;
            }
        }

        /// <summary>
        /// Get/Set the Internal dateTimePickerStyle object for this column
        /// </summary>
        internal new SageDateTimePickerStyle InternalSageDateTimePickerStyle
        {
            get
            {
                // Every calendar property below dereferences this result without a null check, so
                // the internal style must be a SageDateTimePickerStyle before any of them is read
                // or written.
                return InternalStyle as SageDateTimePickerStyle;
            }
            set
            {
                // Assigning replaces the whole style object, and no change events are raised for
                // the properties it carries.
                this.InternalStyle = value;
            }
        }

        /// <summary>
        /// creates a copy of this column
        /// </summary>
        /// <returns>a copy of this column</returns>
        public override object Clone()
        {
            // The cast keeps the declared object return type; if base.Clone produced another type,
            // the caller would receive null.
            return base.Clone() as SageDateTimePickerGridColumn;
        }

        /// <summary>
        /// Abstract method used to generate the object type specific style
        /// </summary>
        /// <returns>A DateTimePicker style object</returns>
        public override SageTextBoxStyle CreateExtendedStyle()
        {
            // Overriding this factory makes the column's styles SageDateTimePickerStyle, which the
            // typed style properties above depend on.
            return new SageDateTimePickerStyle();
        }

        #region SageDateTimePicker
        /// <summary>
        /// Gets or sets the border style for the control
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(BorderStyle.None)]
        [Description("Indicates whether this control should have a border")]
        public BorderStyle BorderStyle
        {
            get
            {
                return InternalSageDateTimePickerStyle.BorderStyle;
            }
            set
            {
                // The comparison suppresses the change event when the same border style is
                // assigned again, so handlers run only on a real change.
                if (InternalSageDateTimePickerStyle.BorderStyle != value)
                {
                    InternalSageDateTimePickerStyle.BorderStyle = value;
                    OnBorderStyleChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Gets or sets the font style applied to the calendar.
        /// </summary>
        [Browsable(true)]
        [AmbientValue("")]
        [Localizable(true)]
        [Category("Appearance")]
        [Description("Gets or sets the font style applied to the calendar.")]
        public Font CalendarFont
        {
            get { return InternalSageDateTimePickerStyle.CalendarFont; }
            set
            {
                // Font is a reference type, and this inequality is the Font class's own equality
                // test, so an equal font assigned again does not raise the event.
                if (InternalSageDateTimePickerStyle.CalendarFont != value)
                {
                    InternalSageDateTimePickerStyle.CalendarFont = value;
                    OnCalendarFontChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the foreground color of the calendar.
        /// </summary>
        [Browsable(true)]
        [Localizable(true)]
        [Category("Appearance")]
        [Description("Gets or sets a value indicating the foreground color of the calendar.")]
        public Color CalendarForeColor
        {
            get
            {
                return InternalSageDateTimePickerStyle.CalendarForeColor;
            }
            set
            {
                // Color equality also compares the name and kind of colour, so a named colour and
                // the same ARGB value from Color.FromArgb count as different and raise the event.
                if (InternalSageDateTimePickerStyle.CalendarForeColor != value)
                {
                    InternalSageDateTimePickerStyle.CalendarForeColor = value;
                    OnCalendarForeColorChanged(new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// True if the CalendarForeColor should be serialized.
        /// </summary>
        /// <returns></returns>
        protected virtual bool ShouldSerializeCalendarForeColor()
        {
            // The designer writes the colour only when it differs from the style default, which
            // keeps generated code free of default values.
            return CalendarForeColor != SageDateTimePickerStyle.DefaultCalendarForeColor;
        }

        /// <summary>
        /// Gets or sets a value indicating the background color of the calendar.
        /// </summary>
        [Browsable(true)]
        [Localizable(true)]
        [Category("Appearance")]
        [Description("Gets or sets a value indicating the background color of the calendar.")]
        public Color CalendarMonthBackground
        {
            get
            {
                return InternalSageDateTimePickerStyle.CalendarMonthBackground;
            }
            set
            {
                if (InternalSageDateTimePickerStyle.CalendarMonthBackground != value)
                {
                    InternalSageDateTimePickerStyle.CalendarMonthBackground = value;
                    OnCalendarMonthBackgroundChanged(new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// True if the CalendarMonthBackground should be serialized.
        /// </summary>
        /// <returns></returns>
        protected virtual bool ShouldSerializeCalendarMonthBackground()
        {
            // Serialised only when the background differs from the style default.
            return CalendarMonthBackground != SageDateTimePickerStyle.DefaultCalendarMonthBackground;
        }

        /// <summary>
        /// Gets or sets a value indicating the background color of the title area of the calendar.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets a value indicating the background color of the title area of the calendar.")]
        [Localizable(true), Browsable(true)]
        public Color CalendarTitleBackColor
        {
            get
            {
                return InternalSageDateTimePickerStyle.CalendarTitleBackColor;
            }
            set
            {
                if (InternalSageDateTimePickerStyle.CalendarTitleBackColor != value)
                {
                    InternalSageDateTimePickerStyle.CalendarTitleBackColor = value;
                    OnCalendarTitleBackColorChanged(new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// True if the CalendarTitleBackColor should be serialized
        /// </summary>
        /// <returns></returns>
        protected virtual bool ShouldSerializeCalendarTitleBackColor()
        {
            // Serialised only when the title background differs from the style default.
            return CalendarTitleBackColor != SageDateTimePickerStyle.DefaultCalendarTitleBackColor;
        }

        /// <summary>
        /// Gets or sets a value indicating the foreground color of the title area of the calendar.
        /// </summary>
        [Browsable(true)]
        [Localizable(true)]
        [Category("Appearance")]
        [Description("Gets or sets a value indicating the foreground color of the title area of the calendar.")]
        public Color CalendarTitleForeColor
        {
            get
            {
                return InternalSageDateTimePickerStyle.CalendarTitleForeColor;
            }
            set
            {
                if (InternalSageDateTimePickerStyle.CalendarTitleForeColor != value)
                {
                    InternalSageDateTimePickerStyle.CalendarTitleForeColor = value;
                    OnCalendarTitleForeColorChanged(new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// True if the CalendarTitleForeColor should be serialized.
        /// </summary>
        /// <returns></returns>
        protected virtual bool ShouldSerializeCalendarTitleForeColor()
        {
            // Serialised only when the title text colour differs from the style default.
            return CalendarTitleForeColor != SageDateTimePickerStyle.DefaultCalendarTitleForeColor;
        }

        /// <summary>
        /// Gets or sets a value indicating the color of days in months that are not fully displayed in the calendar control.
        /// </summary>
        [Browsable(true)]
        [Localizable(true)]
        [Category("Appearance")]
        [Description("Gets or sets a value indicating the color of days in months that are not fully displayed in the calendar control.")]
        public Color CalendarTrailingForeColor
        {
            get
            {
                return InternalSageDateTimePickerStyle.CalendarTrailingForeColor;
            }
            set
            {
                if (InternalSageDateTimePickerStyle.CalendarTrailingForeColor != value)
                {
                    InternalSageDateTimePickerStyle.CalendarTrailingForeColor = value;
                    OnCalendarTrailingForeColorChanged(new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// True if the CalendarTrailingForeColor should be serialized.
        /// </summary>
        /// <returns></returns>
        protected virtual bool ShouldSerializeCalendarTrailingForeColor()
        {
            // Serialised only when the trailing-day colour differs from the style default.
            return CalendarTrailingForeColor != SageDateTimePickerStyle.DefaultCalendarTrailingForeColor;
        }

        /// <summary>
        /// Gets or sets a value indicating the first day of the week as displayed in the drop-down month calendar control.
        /// </summary>
        [Browsable(true)]
        [Localizable(true)]
        [DefaultValue(Day.Default)]
        [Category("DropDownCalendar")]
        [Description("Indicates the first day of the week as displayed in the dropdown month calendar")]
        public Day FirstDayOfWeek
        {
            get { return InternalSageDateTimePickerStyle.FirstDayOfWeek; }
            set
            {
                if (InternalSageDateTimePickerStyle.FirstDayOfWeek != value)
                {
                    // Unlike the colour properties, this setter raises no change event, so
                    // listeners are not told when the first day of the week changes.
                    InternalSageDateTimePickerStyle.FirstDayOfWeek = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the date represented by the TodayDate property is displayed at the bottom of the control.
        /// </summary>
        [Browsable(true)]
        [Localizable(true)]
        [DefaultValue(true)]
        [Category("Behavior")]
        [Description("Indicates whether the date represented by the TodayDate is displayed at the bottom of the control.")]
        public bool ShowToday
        {
            get
            {
                return InternalSageDateTimePickerStyle.ShowToday;
            }
            set
            {
                if (InternalSageDateTimePickerStyle.ShowToday != value)
                {
                    // No change event is raised for ShowToday.
                    InternalSageDateTimePickerStyle.ShowToday = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether today's date is circled on the drop-down calendar.
        /// </summary>
        [Browsable(true)]
        [Localizable(true)]
        [DefaultValue(true)]
        [Category("Behavior")]
        [Description("Gets or sets a value indicating whether today's date is circled on the dropdown calendar")]
        public bool ShowTodayCircle
        {
            get
            {
                return InternalSageDateTimePickerStyle.ShowTodayCircle;
            }
            set
            {
                if (InternalSageDateTimePickerStyle.ShowTodayCircle != value)
                {
                    // No change event is raised for ShowTodayCircle.
                    InternalSageDateTimePickerStyle.ShowTodayCircle = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the drop-down month calendar control displays week numbers (1-52) to the left of each row of days.
        /// </summary>
        [Browsable(true)]
        [Localizable(true)]
        [DefaultValue(false)]
        [Category("Behavior")]
        [Description("Indicates whether the dropdown month calendar control displays week numbers (1-52) to the left of each row of days.")]
        public bool ShowWeekNumbers
        {
            get
            {
                return InternalSageDateTimePickerStyle.ShowWeekNumbers;
            }
            set
            {
                if (InternalSageDateTimePickerStyle.ShowWeekNumbers != value)
                {
                    // No change event is raised for ShowWeekNumbers.
                    InternalSageDateTimePickerStyle.ShowWeekNumbers = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the drop-down part of this control has a shadow.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(true)]
        [Category("Appearance")]
        [Description("Indicates if dropdown portion of this control has a shadow.")]
        public bool DropShadowEnabled
        {
            get { return InternalSageDateTimePickerStyle.DropShadowEnabled; }
            set
            {
                if (InternalSageDateTimePickerStyle.DropShadowEnabled != value)
                {
                    InternalSageDateTimePickerStyle.DropShadowEnabled = value;
                    OnDropShadowEnabledChanged(new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// Gets or sets the array of System.DateTime objects that determine which nonrecurring dates are displayed in bold in the drop-down month calendar.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(null)]
        [Localizable(true)]
        [Category("DropDownCalendar")]
        [Description("The array of System.DateTime objects that determines which nonrecurring dates are displayed in bold in the dropdown month calendar")]
        public DateTime[] BoldedDates
        {
            get
            {
                return InternalSageDateTimePickerStyle.BoldedDates;
            }
            set
            {
                // Arrays are compared by reference, so assigning a new array with the same dates
                // still replaces the stored one; no change event is raised either way.
                if (InternalSageDateTimePickerStyle.BoldedDates != value)
                {
                    InternalSageDateTimePickerStyle.BoldedDates = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the array of System.DateTime objects that determine which monthly days to bold in the drop-down month calendar.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(null)]
        [Localizable(true)]
        [Category("DropDownCalendar")]
        [Description("The array of System.DateTime objects that determine which monthly days to bold in the dropdown month calendar")]
        public DateTime[] MonthlyBoldedDates
        {
            get
            {
                return InternalSageDateTimePickerStyle.MonthlyBoldedDates;
            }
            set
            {
                // Compared by reference as with BoldedDates; no change event is raised.
                if (InternalSageDateTimePickerStyle.MonthlyBoldedDates != value)
                {
                    InternalSageDateTimePickerStyle.MonthlyBoldedDates = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the System.DateTime array of annual days to bold in the drop-down month calendar control.
        /// </summary>
        [Browsable(true)]
        [Localizable(true)]
        [Category("DropDownCalendar")]
        [Description("The array of System.DateTime objects that determines which annual days are displayed in bold in the dropdown month calendar")]
        public DateTime[] AnnuallyBoldedDates
        {
            get
            {
                return InternalSageDateTimePickerStyle.AnnuallyBoldedDates;
            }
            set
            {
                // Compared by reference; this property has no DefaultValue attribute, unlike the
                // other two bolded-date arrays.
                if (InternalSageDateTimePickerStyle.AnnuallyBoldedDates != value)
                {
                    InternalSageDateTimePickerStyle.AnnuallyBoldedDates = value;
                }
            }
        }

        /// <summary>
        /// Add the non-recurring bold dates to the month calendar.
        /// </summary>
        /// <param name="date">A System.DateTime object that specifies a bolded date.</param>
        public void AddBoldedDate(DateTime date)
        {
            // All add and remove methods act on the internal style alone and raise no event on the
            // column.
            InternalSageDateTimePickerStyle.AddBoldedDate(date);
        }

        /// <summary>
        /// Add any monthly bolded dates to the month calendar control.
        /// </summary>
        /// <param name="date">A System.DateTime object that specifies a bolded date.</param>
        public void AddMonthlyBoldedDate(DateTime date)
        {
            InternalSageDateTimePickerStyle.AddMonthlyBoldedDate(date);
        }

        /// <summary>
        /// Add any annual bolded dates to the month calendar control.
        /// </summary>
        /// <param name="date">A System.DateTime object that specifies a bolded date.</param>
        public void AddAnnuallyBoldedDate(DateTime date)
        {
            InternalSageDateTimePickerStyle.AddAnnuallyBoldedDate(date);
        }

        /// <summary>
        /// Remove a non-recurring bold date.
        /// </summary>
        /// <param name="date">A System.DateTime representing the non-recurring bold date to remove.</param>
        public void RemoveBoldedDate(DateTime date)
        {
            InternalSageDateTimePickerStyle.RemoveBoldedDate(date);
        }

        /// <summary>
        /// Remove a monthly bolded date.
        /// </summary>
        /// <param name="date">A System.DateTime representing the monthly bold date to remove.</param>
        public void RemoveMonthlyBoldedDate(DateTime date)
        {
            InternalSageDateTimePickerStyle.RemoveMonthlyBoldedDate(date);
        }

        /// <summary>
        /// Remove the annual bold date.
        /// </summary>
        /// <param name="date">A System.DateTime representing the annual bold date to remove.</param>
        public void RemoveAnnuallyBoldedDate(DateTime date)
        {
            InternalSageDateTimePickerStyle.RemoveAnnuallyBoldedDate(date);
        }

        /// <summary>
        /// Remove all non-recurring bold dates.
        /// </summary>
        public void RemoveAllBoldedDates()
        {
            InternalSageDateTimePickerStyle.RemoveAllBoldedDates();
        }

        /// <summary>
        /// Remove all monthly bold dates.
        /// </summary>
        public void RemoveAllMonthlyBoldedDates()
        {
            InternalSageDateTimePickerStyle.RemoveAllMonthlyBoldedDates();
        }

        /// <summary>
        /// Remove all annual bold dates.
        /// </summary>
        public void RemoveAllAnnuallyBoldedDates()
        {
            InternalSageDateTimePickerStyle.RemoveAllAnnuallyBoldedDates();
        }

        // BorderStyle
        SafeDelegate m_BorderStyleChanged;
        /// <summary>
        /// event raised when BorderStyle changes
        /// </summary>
        [Category("Property Changed")]
        [Description("Event raised when the BorderStyle property changes")]
        public event EventHandler BorderStyleChanged
        {
            add
            {
                // CombineUnique keeps a handler from being added twice, so subscribing the same
                // handler again does not make it run twice.
                m_BorderStyleChanged = SafeDelegate.CombineUnique(m_BorderStyleChanged, value);
            }
            remove
            {
                m_BorderStyleChanged = SafeDelegate.Remove(m_BorderStyleChanged, value);
            }
        }

        /// <summary>
        /// Signals the outside world that the value of the BorderStyle property has
        /// been changed.
        /// </summary>
        /// <param name="args">
        /// An EventArgs the contains the event data.
        /// </param>
        protected virtual void OnBorderStyleChanged(EventArgs args)
        {
            // The null check covers the case of no subscribers; the handler list is passed as an
            // object array of sender and arguments.
            m_BorderStyleChanged?.Invoke(new object[] { this, args });
        }

        // CalendarFont
        SafeDelegate m_CalendarFontChanged;
        /// <summary>
        /// event raised when CalendarFont changes
        /// </summary>
        [Category("Property Changed")]
        [Description("Event raised when the CalendarFont property changes")]
        public event EventHandler CalendarFontChanged
        {
            add
            {
                m_CalendarFontChanged = SafeDelegate.CombineUnique(m_CalendarFontChanged, value);
            }
            remove
            {
                m_CalendarFontChanged = SafeDelegate.Remove(m_CalendarFontChanged, value);
            }
        }

        /// <summary>
        /// Signals the outside world that the value of the CalendarFont property has
        /// been changed.
        /// </summary>
        /// <param name="args">
        /// An EventArgs the contains the event data.
        /// </param>
        protected virtual void OnCalendarFontChanged(EventArgs args)
        {
            // Raised only from the CalendarFont setter after a real change.
            m_CalendarFontChanged?.Invoke(new object[] { this, args });
        }

        // CalendarForeColor
        SafeDelegate m_CalendarForeColorChanged;
        /// <summary>
        /// event raised when CalendarForeColor changes
        /// </summary>
        [Category("Property Changed")]
        [Description("Event raised when the CalendarForeColor property changes")]
        public event EventHandler CalendarForeColorChanged
        {
            add
            {
                m_CalendarForeColorChanged = SafeDelegate.CombineUnique(m_CalendarForeColorChanged, value);
            }
            remove
            {
                m_CalendarForeColorChanged = SafeDelegate.Remove(m_CalendarForeColorChanged, value);
            }
        }

        /// <summary>
        /// Signals the outside world that the value of the CalendarForeColor property has
        /// been changed.
        /// </summary>
        /// <param name="args">
        /// An EventArgs the contains the event data.
        /// </param>
        protected virtual void OnCalendarForeColorChanged(EventArgs args)
        {
            // Raised only from the CalendarForeColor setter after a real change.
            m_CalendarForeColorChanged?.Invoke(new object[] { this, args });
        }

        // CalendarMonthBackground
        SafeDelegate m_CalendarMonthBackgroundChanged;
        /// <summary>
        /// event raised when CalendarMonthBackground changes
        /// </summary>
        [Category("Property Changed")]
        [Description("Event raised when the CalendarMonthBackground property changes")]
        public event EventHandler CalendarMonthBackgroundChanged
        {
            add
            {
                m_CalendarMonthBackgroundChanged = SafeDelegate.CombineUnique(m_CalendarMonthBackgroundChanged, value);
            }
            remove
            {
                m_CalendarMonthBackgroundChanged = SafeDelegate.Remove(m_CalendarMonthBackgroundChanged, value);
            }
        }

        /// <summary>
        /// Signals the outside world that the value of the CalendarMonthBackground property has
        /// been changed.
        /// </summary>
        /// <param name="args">
        /// An EventArgs the contains the event data.
        /// </param>
        protected virtual void OnCalendarMonthBackgroundChanged(EventArgs args)
        {
            m_CalendarMonthBackgroundChanged?.Invoke(new object[] { this, args });
        }

        // CalendarTitleBackColor
        SafeDelegate m_CalendarTitleBackColorChanged;
        /// <summary>
        /// event raised when CalendarTitleBackColor changes
        /// </summary>
        [Category("Property Changed")]
        [Description("Event raised when the CalendarTitleBackColor property changes")]
        public event EventHandler CalendarTitleBackColorChanged
        {
            add
            {
                m_CalendarTitleBackColorChanged = SafeDelegate.CombineUnique(m_CalendarTitleBackColorChanged, value);
            }
            remove
            {
                m_CalendarTitleBackColorChanged = SafeDelegate.Remove(m_CalendarTitleBackColorChanged, value);
            }
        }

        /// <summary>
        /// Signals the outside world that the value of the CalendarTitleBackColor property has
        /// been changed.
        /// </summary>
        /// <param name="args">
        /// An EventArgs the contains the event data.
        /// </param>
        protected virtual void OnCalendarTitleBackColorChanged(EventArgs args)
        {
            m_CalendarTitleBackColorChanged?.Invoke(new object[] { this, args });
        }

        // CalendarTitleForeColor
        SafeDelegate m_CalendarTitleForeColorChanged;
        /// <summary>
        /// event raised when CalendarTitleForeColor changes
        /// </summary>
        [Category("Property Changed")]
        [Description("Event raised when the CalendarTitleForeColor property changes")]
        public event EventHandler CalendarTitleForeColorChanged
        {
            add
            {
                m_CalendarTitleForeColorChanged = SafeDelegate.CombineUnique(m_CalendarTitleForeColorChanged, value);
            }
            remove
            {
                m_CalendarTitleForeColorChanged = SafeDelegate.Remove(m_CalendarTitleForeColorChanged, value);
            }
        }

        /// <summary>
        /// Signals the outside world that the value of the CalendarTitleForeColor property has
        /// been changed.
        /// </summary>
        /// <param name="args">
        /// An EventArgs the contains the event data.
        /// </param>
        protected virtual void OnCalendarTitleForeColorChanged(EventArgs args)
        {
            m_CalendarTitleForeColorChanged?.Invoke(new object[] { this, args });
        }

        // CalendarTrailingForeColor
        SafeDelegate m_CalendarTrailingForeColorChanged;
        /// <summary>
        /// event raised when CalendarTrailingForeColor changes
        /// </summary>
        [Category("Property Changed")]
        [Description("Event raised when the CalendarTrailingForeColor property changes")]
        public event EventHandler CalendarTrailingForeColorChanged
        {
            add
            {
                m_CalendarTrailingForeColorChanged = SafeDelegate.CombineUnique(m_CalendarTrailingForeColorChanged, value);
            }
            remove
            {
                m_CalendarTrailingForeColorChanged = SafeDelegate.Remove(m_CalendarTrailingForeColorChanged, value);
            }
        }

        /// <summary>
        /// Signals the outside world that the value of the CalendarTrailingForeColor property has
        /// been changed.
        /// </summary>
        /// <param name="args">
        /// An EventArgs the contains the event data.
        /// </param>
        protected virtual void OnCalendarTrailingForeColorChanged(EventArgs args)
        {
            m_CalendarTrailingForeColorChanged?.Invoke(new object[] { this, args });
        }

        // DropShadowEnabled
        SafeDelegate m_DropShadowEnabledChanged;
        /// <summary>
        /// event raised when DropShadowEnabled changes
        /// </summary>
        [Category("Property Changed")]
        [Description("Event raised when the DropShadowEnabled property changes")]
        public event EventHandler DropShadowEnabledChanged
        {
            add
            {
                m_DropShadowEnabledChanged = SafeDelegate.CombineUnique(m_DropShadowEnabledChanged, value);
            }
            remove
            {
                m_DropShadowEnabledChanged = SafeDelegate.Remove(m_DropShadowEnabledChanged, value);
            }
        }

        /// <summary>
        /// Signals the outside world that the value of the DropShadowEnabled property has
        /// been changed.
        /// </summary>
        /// <param name="args">
        /// An EventArgs the contains the event data.
        /// </param>
        protected virtual void OnDropShadowEnabledChanged(EventArgs args)
        {
            // Raised only from the DropShadowEnabled setter after a real change.
            m_DropShadowEnabledChanged?.Invoke(new object[] { this, args });
        }


        #endregion

    }
}
