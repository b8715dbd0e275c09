using System;
using System.Drawing;
using System.Globalization;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.Common; // for the SafeDelegate datatype

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// This DataGridViewCell contains the control that displays the drop-down calendar
	/// to allow the user to select a specific date.
	/// </summary>
	public class SageDateTimePickerGridCell : SageDateEditGridCell, ISageDateTimePicker
	{
		/// <summary>
		/// Manages the list of subscribers to our CalendarFontChanged event.
		///	CalendarFontChanged events are raised when the CalendarFont property changes
		/// </summary>
		private SafeDelegate m_CalendarFontChanged = null;
		
		/// <summary>
		/// Manages the list of subscribers to our BorderStyleChanged event.
		///	BorderStyleChanged events are raised when the BorderStyle property changes
		/// </summary>
		private SafeDelegate m_BorderStyleChanged = null;
		
		/// <summary>
		/// Manages the list of subscribers to our CalendarForeColorChanged event.
		///	CalendarForeColorChanged events are raised when the CalendarForeColor property changes
		/// </summary>
		private SafeDelegate m_CalendarForeColorChanged = null;
			
		/// <summary>
		/// Manages the list of subscribers to our CalendarMonthBackgroundChanged event.
		///	CalendarMonthBackgroundChanged events are raised when the CalendarMonthBackground property changes
		/// </summary>
		private SafeDelegate m_CalendarMonthBackgroundChanged = null;
		
		/// <summary>
		/// Manages the list of subscribers to our CalendarTitleBackColorChanged event.
		///	CalendarTitleBackColorChanged events are raised when the CalendarTitleBackColor property changes
		/// </summary>
		private SafeDelegate m_CalendarTitleBackColorChanged = null;
		
		/// <summary>
		/// Manages the list of subscribers to our CalendarTitleForeColorChanged event.
		///	CalendarTitleForeColorChanged events are raised when the CalendarTitleForeColor property changes
		/// </summary>
		private SafeDelegate m_CalendarTitleForeColorChanged = null;
		
		/// <summary>
		/// Manages the list of subscribers to our CalendarTrailingForeColorChanged event.
		///	CalendarTrailingForeColorChanged events are raised when the CalendarTrailingForeColor property changes
		/// </summary>
		private SafeDelegate m_CalendarTrailingForeColorChanged = null;
			
		/// <summary>
		/// Manages the list of subscribers to our DropShadowEnabledChanged event.
		///	DropShadowEnabledChanged events are raised when the DropShadowEnabled property changes
		/// </summary>
		private SafeDelegate m_DropShadowEnabledChanged = null;
		
		/////////////////////////////////////internal properties
		
		/// <summary>
		/// The style used when the control is in this state. Casted to the
		/// style our SageDateTimePicker uses.
		/// </summary>
		internal SageDateTimePickerStyle InternalSageDateTimePickerStyle
		{
			get
			{
				// Yields null when the internal style is not a SageDateTimePickerStyle. Every
				// property accessor below dereferences it without a check, so a style of any other
				// type causes a NullReferenceException on first use.
				return InternalStyle as SageDateTimePickerStyle;
			}
		}

		/////////////////////////////////////Extended Style properties
		
		/// <summary>
		/// The extended style of this cell. Casted to the
		/// style for our SageDateTimePickerGridCell control.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SageDateTimePickerStyle ExtendedSageDateTimePickerStyle
		{
			get
			{
				// Yields null if no extended style exists or it is of another type; callers must
				// check for null.
				return base.ExtendedStyle as SageDateTimePickerStyle;
			}
		}

		/// <summary>
		/// Returns the type of the editing control that the SageDateTimePickerGridCell uses. 
		/// From DataGridViewCell
		/// </summary>
		public override Type EditType
		{
			get
			{
				return typeof(SageDateTimePicker);
			}
		}

		/// <summary>
		/// Creates an exact copy of this cell.
		/// </summary>
		/// <returns>An System.Object that represents the cloned
		/// System.Windows.Forms.DataGridViewCell.</returns>
		public override object Clone()
		{
			// The base clone copies the cell; the cast only narrows the type, and a failed cast
			// would return null.
			return base.Clone() as SageDateTimePickerGridCell;
		}
		
		/// <summary>
		/// Sets the value of the control in the cell in which the user is currently
		/// interacting and sets the style to be used for this interaction. 
		/// As shown here, you should not reset the changed property of the 
		/// underlying control after you initialize it under the assumption 
		/// that the cell properties that affect the control are the same
		/// for all cells in a column.
		/// </summary>
		/// <param name="rowIndex"></param>
		/// <param name="initialFormattedValue"></param>
		/// <param name="dataGridViewCellStyle"></param>
		public override void InitializeEditingControl(int rowIndex, 
			object initialFormattedValue, 
			DataGridViewCellStyle dataGridViewCellStyle)
		{

			// The base call runs first so the editing control exists and has the cell style; the
			// calendar settings below are then applied on top of it.
			base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
			
			// The editor is shared by every cell in the grid. This cast returns null if another
			// control type is editing, and in that case nothing below is applied.
			SageDateTimePicker sageDateTimePicker = 
				this.DataGridView.EditingControl as SageDateTimePicker;
			if (sageDateTimePicker != null) 
			{
				if (initialFormattedValue != null) 
				{
					// A non-null value is passed as text and parsed by the picker, so it must be
					// in a format the picker accepts.
					sageDateTimePicker.Text = initialFormattedValue.ToString();
				} 
				else 
				{
					// In this odd case we need to assign null to the NullableValue
					sageDateTimePicker.NullableValue = null;
				}
				sageDateTimePicker.ResetModified();
				// Inside a grid the drop-down button stays visible and the control keeps its
				// width, because the cell bounds set its size.
				sageDateTimePicker.HideDropDownButtonOnLeave = false;
				sageDateTimePicker.WidenControlOnShowDropDownButton = false;
				// init from our style
				sageDateTimePicker.BorderStyle = this.BorderStyle;
				sageDateTimePicker.CalendarFont = this.CalendarFont;
				sageDateTimePicker.CalendarForeColor  = this.CalendarForeColor ;
				sageDateTimePicker.CalendarMonthBackground = this.CalendarMonthBackground;
				sageDateTimePicker.CalendarTitleBackColor  = this.CalendarTitleBackColor;
				sageDateTimePicker.CalendarTitleForeColor  = this.CalendarTitleForeColor;
				sageDateTimePicker.CalendarTrailingForeColor  = this.CalendarTrailingForeColor;
				// MaxDate is assigned before MinDate. If the picker checks that the minimum never
				// exceeds the maximum, changing this order can fail when the new minimum is later
				// than the old maximum.
				sageDateTimePicker.MaxDate = this.MaxDate;
				sageDateTimePicker.MinDate = this.MinDate;
				sageDateTimePicker.ShowToday  = this.ShowToday ;
				sageDateTimePicker.ShowTodayCircle = this.ShowTodayCircle;
				sageDateTimePicker.ShowWeekNumbers = this.ShowWeekNumbers;
				sageDateTimePicker.FirstDayOfWeek = this.FirstDayOfWeek;
				sageDateTimePicker.DropShadowEnabled = this.DropShadowEnabled;
				// Bolded date lists are copied only when they are non-null and non-empty. A null
				// or empty list leaves the editor's earlier list in place, so bolding from a
				// previously edited cell can carry over to this one.
				if (( this.AnnuallyBoldedDates != null ) && ( this.AnnuallyBoldedDates.Length != 0 )) 
				{
					sageDateTimePicker.AnnuallyBoldedDates = this.AnnuallyBoldedDates;
				}
				if (( this.MonthlyBoldedDates != null ) && ( this.MonthlyBoldedDates.Length != 0 )) 
				{
					sageDateTimePicker.MonthlyBoldedDates = this.MonthlyBoldedDates;
				}
				if (( this.BoldedDates != null ) && ( this.BoldedDates.Length != 0 )) 
				{
					sageDateTimePicker.BoldedDates = this.BoldedDates;
				}
			}
		}
		
		
		/////////////////////////////////////SageDateTimePicker properties
		
		/// <summary>
		/// Gets or sets the border style of the control
		/// </summary>
		public BorderStyle BorderStyle
		{
			get
			{
				return this.InternalSageDateTimePickerStyle.BorderStyle;
			}
			set
			{
				// Each setter calls VerifyCustomStyle before it writes, so the change lands in
				// this cell's own style and not in a style object it shares with others.
				VerifyCustomStyle();
				this.InternalSageDateTimePickerStyle.BorderStyle = value;
				// BorderStyle and the calendar font and colours raise their Changed event on every
				// assignment, even when the value is the same. DropShadowEnabled raises its event
				// only when the value actually changes.
				OnBorderStyleChanged(new EventArgs());
			}
		}

		/// <summary>
		/// Indicates the font style applied to the calendar
		/// </summary>
		/// <returns>An object of type Font</returns>
		[Browsable(true), Category("Appearance"),
		Description("Gets or sets the font style applied to the calendar."),
		AmbientValue(""), Localizable(true)]
		public Font CalendarFont
		{
			get
			{
				return this.InternalSageDateTimePickerStyle.CalendarFont;
			}
	
			set
			{
				VerifyCustomStyle();
				this.InternalSageDateTimePickerStyle.CalendarFont = value;
				OnCalendarFontChanged(new EventArgs());
			}
		}
		
		/// <summary>
		/// Determines if the CalendarFont is the default (never set) or not
		/// </summary>
		/// <returns>true if the current Font is not the style font, false otherwise</returns>
		protected bool ShouldSerializeCalendarFont()
		{
            // This compares object references to the grid style font. An equal but separate Font
            // instance therefore still counts as changed and gets serialized.
            return ( CalendarFont != this.Style.Font );
		}

		/// <summary>
		/// Indicates the foreground color of the calendar. 
		/// </summary>
		[Browsable(true), Category("Appearance"),
		Description("Gets or sets a value indicating the foreground color of the calendar."),
		Localizable(true)]
		public Color CalendarForeColor 
		{
			get 
			{ 
				return this.InternalSageDateTimePickerStyle.CalendarForeColor; 
			}

			set 
			{
				VerifyCustomStyle();
				this.InternalSageDateTimePickerStyle.CalendarForeColor = value; 
				OnCalendarForeColorChanged(new EventArgs());
			}
		}

		/// <summary>
		/// This controls if the Designer writes the CalendarForeColor to
		/// InitializeComponent. Only returns true if the current value is
		/// different from the value of DefaultCalendarForeColor.
		/// </summary>
		/// <returns>
		/// True if the CalendarForeColor is other then the defaule, false if 
		/// it is the default
		/// </returns>
		protected virtual bool ShouldSerializeCalendarForeColor()
		{
			return ( this.CalendarForeColor != 
				SageDateTimePickerStyle.DefaultCalendarForeColor );
		}

		/// <summary>
		/// Indicates the background color.
		/// </summary>
		[Browsable(true), Category("Appearance"),
		Description("Gets or sets a value indicating the background color of the calendar."),
		Localizable(true)]
		public Color CalendarMonthBackground 
		{
			get 
			{ 
				return this.InternalSageDateTimePickerStyle.CalendarMonthBackground; 
			}

			set 
			{
				VerifyCustomStyle();
				this.InternalSageDateTimePickerStyle.CalendarMonthBackground = value; 
				OnCalendarMonthBackgroundChanged(new EventArgs());
			}
		}

		/// <summary>
		/// This controls if the Designer writes the CalendarMonthBackground to
		/// InitializeComponent. Only returns true if the current value is
		/// different from the value of DefaultCalendarMonthBackground.
		/// </summary>
		/// <returns>
		/// True if the CalendarMonthBackground is other then the defaule, 
		/// false if it is the default
		/// </returns>
		protected virtual bool ShouldSerializeCalendarMonthBackground()
		{
			return ( this.CalendarMonthBackground != 
				SageDateTimePicker.DefaultCalendarMonthBackground );
		}

		/// <summary>
		/// Indicates the background color of the title area of the calendar.
		/// </summary>
		[Browsable(true), Category("Appearance"),
		Description("Gets or sets a value indicating the background color of the title area of the calendar."),
		Localizable(true)]
		public Color CalendarTitleBackColor 
		{
			get 
			{ 
				return this.InternalSageDateTimePickerStyle.CalendarTitleBackColor; 
			}

			set 
			{
				VerifyCustomStyle();
				this.InternalSageDateTimePickerStyle.CalendarTitleBackColor = value; 
				OnCalendarTitleBackColorChanged(new EventArgs());
			}
		}

		/// <summary>
		/// This controls if the Designer writes the CalendarTitleBackColor to
		/// InitializeComponent. Only returns true if the current value is
		/// different from the value of DefaultCalendarTitleBackColor.
		/// </summary>
		/// <returns>
		/// True if the CalendarTitleBackColor is other then the defaule, false if 
		/// it is the default
		/// </returns>
		protected virtual bool ShouldSerializeCalendarTitleBackColor()
		{
			return ( this.CalendarTitleBackColor != 
				SageDateTimePickerStyle.DefaultCalendarTitleBackColor );
		}

		/// <summary>
		/// Indicates the foreground color of the title area of the calendar. 
		/// </summary>
		[Browsable(true), Category("Appearance"),
		Description("Gets or sets a value indicating the foreground color of the title area of the calendar."),
		Localizable(true)]
		public Color CalendarTitleForeColor 
		{
			get 
			{ 
				return this.InternalSageDateTimePickerStyle.CalendarTitleForeColor; 
			}

			set 
			{
				VerifyCustomStyle();
				this.InternalSageDateTimePickerStyle.CalendarTitleForeColor = value; 
				OnCalendarTitleForeColorChanged(new EventArgs());
			}
		}

		/// <summary>
		/// This controls if the Designer writes the CalendarTitleForeColor to
		/// InitializeComponent. Only returns true if the current value is
		/// different from the value of DefaultCalendarTitleForeColor.
		/// </summary>
		/// <returns>
		/// True if the CalendarTitleForeColor is other then the defaule, false if 
		/// it is the default
		/// </returns>
		protected virtual bool ShouldSerializeCalendarTitleForeColor()
		{
			return ( this.CalendarTitleForeColor != 
				SageDateTimePickerStyle.DefaultCalendarTitleForeColor );
		}

		/// <summary>
		/// Indicates the color of days in months that are not fully displayed in 
		/// the calendar control.
		/// </summary>
		[Browsable(true), Category("Appearance"),
		Description("Gets or sets a value indicating the color of days in months that are not fully displayed in the calendar control."),
		Localizable(true)]
		public Color CalendarTrailingForeColor 
		{
			get 
			{ 
				return this.InternalSageDateTimePickerStyle.CalendarTrailingForeColor; 
			}

			set 
			{
				VerifyCustomStyle();
				this.InternalSageDateTimePickerStyle.CalendarTrailingForeColor = value; 
				OnCalendarTrailingForeColorChanged(new EventArgs());
			}
		}

		/// <summary>
		/// This controls if the Designer writes the CalendarTrailingForeColor to
		/// InitializeComponent. Only returns true if the current value is
		/// different from the value of DefaultCalendarTrailingForeColor.
		/// </summary>
		/// <returns>
		/// True if the CalendarTrailingForeColor is other then the defaule, false if 
		/// it is the default
		/// </returns>
		protected virtual bool ShouldSerializeCalendarTrailingForeColor()
		{
			return ( this.CalendarTrailingForeColor != 
				SageDateTimePickerStyle.DefaultCalendarTrailingForeColor );
		}

		/// <summary>
		/// Gets or sets the first day of the week.
		/// </summary>
		[Category("DropDownCalendar"), Localizable(true), Browsable(true), 
		DefaultValue(Day.Default), Description(
			 "Indicates the first day of the week as displayed in the dropdown month calendar")]
		public Day FirstDayOfWeek 
		{
			get 
			{ 
				return this.InternalSageDateTimePickerStyle.FirstDayOfWeek;
			}

			set 
			{
				VerifyCustomStyle();
				// FirstDayOfWeek, ShowToday, ShowTodayCircle, ShowWeekNumbers and the bolded-date
				// lists raise no change event. Their new values reach the editor only on the next
				// InitializeEditingControl.
				if ( this.InternalSageDateTimePickerStyle.FirstDayOfWeek != value) 
				{
					this.InternalSageDateTimePickerStyle.FirstDayOfWeek = value; 
				}
			}
		}

		/// <summary>
		/// Indicates whether the date represented by the TodayDate is displayed at the bottom of the control.
		/// </summary>
		[Category("Behavior"), Localizable(true), Browsable(true), 
		DefaultValue(true), Description(
			 "Indicates whether the date represented by the TodayDate is displayed at the bottom of the control.")]
		public bool ShowToday 
		{
			get 
			{ 
				return this.InternalSageDateTimePickerStyle.ShowToday;
			}

			set 
			{
				VerifyCustomStyle();
				if ( this.InternalSageDateTimePickerStyle.ShowToday != value) 
				{
					this.InternalSageDateTimePickerStyle.ShowToday = value; 
				}
			}
		}

		/// <summary>
		/// Gets or sets whether today's date is circled on the dropdown calendar
		/// </summary>
		[Category("Behavior"), Localizable(true), Browsable(true), 
		DefaultValue(true), Description(
			"Gets or sets a value indicating whether today's date is circled on the dropdown calendar")]
		public bool ShowTodayCircle
		{
			get 
			{ 
				return this.InternalSageDateTimePickerStyle.ShowTodayCircle;
			}

			set 
			{
				VerifyCustomStyle();
				if ( this.InternalSageDateTimePickerStyle.ShowTodayCircle != value) 
				{
					this.InternalSageDateTimePickerStyle.ShowTodayCircle = value; 
				}
			}
		}

		/// <summary>
		/// Indicates whether the dropdown month calendar control displays week numbers (1-52) to the left of each row of days.
		/// </summary>
		[Category("Behavior"), Localizable(true), Browsable(true), 
		DefaultValue(false), Description(
			 "Indicates whether the dropdown month calendar control displays week numbers (1-52) to the left of each row of days.")]
		public bool ShowWeekNumbers 
		{
			get 
			{ 
				return this.InternalSageDateTimePickerStyle.ShowWeekNumbers;
			}

			set 
			{
				VerifyCustomStyle();
				if ( this.InternalSageDateTimePickerStyle.ShowWeekNumbers != value) 
				{
					this.InternalSageDateTimePickerStyle.ShowWeekNumbers = value; 
				}
			}
		}

		/// <summary>
		/// Gets or sets a boolean to turn on/off the shadow on the dropdown Calendar.
		/// </summary>
		[Browsable(true), DefaultValue(true), Category("Appearance"), 
		Description("Indicates if dropdown portion of this control has a shadow.")]
		public bool DropShadowEnabled 
		{
			get 
			{ 
				return this.InternalSageDateTimePickerStyle.DropShadowEnabled;
			}

			set 
			{
				VerifyCustomStyle();
				if ( this.InternalSageDateTimePickerStyle.DropShadowEnabled != value) 
				{
					// The event fires only after the style holds the new value, so handlers read
					// the updated state.
					this.InternalSageDateTimePickerStyle.DropShadowEnabled = value; 
					OnDropShadowEnabledChanged(new EventArgs());
				}
			}
		}

		/// <summary>
		/// Indicates an array of System.DateTime objects that determines which nonrecurring dates are displayed in bold in the dropdown month calendar
		/// </summary>
		[Category("DropDownCalendar"), Localizable(true), DefaultValue(null), Browsable(true), 
		Description(
			 "The array of System.DateTime objects that determines which nonrecurring dates are displayed in bold in the dropdown month calendar")]
		public DateTime[] BoldedDates 
		{
			get 
			{ 
				return this.InternalSageDateTimePickerStyle.BoldedDates;
			}

			set 
			{ 
				VerifyCustomStyle();
				// Arrays are compared by reference, so assigning a new array with identical dates
				// still replaces the stored one.
				if (
                    this.InternalSageDateTimePickerStyle.BoldedDates != value) 
				{
					this.InternalSageDateTimePickerStyle.BoldedDates = value; 
				}
			}
		}

		/// <summary>
		/// Indicates an  array of System.DateTime objects that determine which monthly days to bold in the dropdown month calendar
		/// </summary>
		[Category("DropDownCalendar"), Localizable(true), DefaultValue(null), Browsable(true), 
		Description(
			 "The array of System.DateTime objects that determine which monthly days to bold in the dropdown month calendar")]
		public DateTime[] MonthlyBoldedDates 
		{
			get 
			{ 
				return this.InternalSageDateTimePickerStyle.MonthlyBoldedDates;
			}

			set 
			{ 
				VerifyCustomStyle();
				if (this.InternalSageDateTimePickerStyle.MonthlyBoldedDates != value) 
				{
					this.InternalSageDateTimePickerStyle.MonthlyBoldedDates = value; 
				}
			}
		}

		/// <summary>
		/// Indicates an array of System.DateTime objects that determines which annual days are displayed in bold in the dropdown month calendar
		/// </summary>
		[Category("DropDownCalendar"), Localizable(true), Browsable(true), 
		Description(
			 "The array of System.DateTime objects that determines which annual days are displayed in bold in the dropdown month calendar")]
		public DateTime[] AnnuallyBoldedDates 
		{
			get 
			{ 
				return this.InternalSageDateTimePickerStyle.AnnuallyBoldedDates;
			}

			set 
			{ 
				VerifyCustomStyle();
				if (this.InternalSageDateTimePickerStyle.AnnuallyBoldedDates != value) 
				{
					this.InternalSageDateTimePickerStyle.AnnuallyBoldedDates = value; 
				}
			}
		}
			
		/// <summary>
		/// Sets the specified date to appear bold in the month calendar.
		/// </summary>
		/// <param name="date">The date to be bolded</param>
		public void AddBoldedDate(DateTime date)
		{
			// The Add and Remove methods change the style directly, without calling
			// VerifyCustomStyle and without raising any event.
			this.InternalSageDateTimePickerStyle.AddBoldedDate(date);
		}
		
		/// <summary>
		/// Sets the specified day to appear bold every month in the month calendar.
		/// </summary>
		/// <param name="date">The date to be bolded</param>
		public void AddMonthlyBoldedDate(DateTime date)
		{
			this.InternalSageDateTimePickerStyle.AddMonthlyBoldedDate(date);
		}

		/// <summary>
		/// Sets the specified month and day to appear bold in the month
		/// calendar, regardless of year.
		/// </summary>
		/// <param name="date">The date to be bolded</param>
		public void AddAnnuallyBoldedDate(DateTime date)
		{
			this.InternalSageDateTimePickerStyle.AddAnnuallyBoldedDate(date);
		}

		/// <summary>
		/// Removes the specified date from the list of dates that appear bold in
		/// the calendar. This is the opposite of AddBoldedDate.
		/// </summary>
		/// <param name="date"></param>
		public void RemoveBoldedDate(DateTime date)
		{
			this.InternalSageDateTimePickerStyle.RemoveBoldedDate(date);
		}

		/// <summary>
		/// Removes the specified date from the list of dates that appear bold in
		/// the calendar. This is the opposite of AddMonthlyBoldedDate.
		/// </summary>
		/// <param name="date"></param>
		public void RemoveMonthlyBoldedDate(DateTime date)
		{
			this.InternalSageDateTimePickerStyle.RemoveMonthlyBoldedDate(date);
		}

		/// <summary>
		/// Removes the specified date from the list of dates that appear bold in
		/// the calendar. This is the opposite of AddAnnuallyBoldedDate.
		/// </summary>
		/// <param name="date"></param>
		public void RemoveAnnuallyBoldedDate(DateTime date)
		{
			this.InternalSageDateTimePickerStyle.RemoveAnnuallyBoldedDate(date);
		}

		/// <summary>
		/// Removes all the dates from the list that determines which nonrecurring
		/// dates are displayed in bold in the calendar.
		/// </summary>
		public void RemoveAllBoldedDates()
		{
			this.InternalSageDateTimePickerStyle.RemoveAllBoldedDates();
		}
		
		/// <summary>
		/// Removes all the dates from the list that determines which monthly dates
		/// are displayed in bold in the calendar.
		/// </summary>
		public void RemoveAllMonthlyBoldedDates()
		{
			this.InternalSageDateTimePickerStyle.RemoveAllMonthlyBoldedDates();
		}

		/// <summary>
		/// Removes all the dates from the list that determines which annual dates
		/// are displayed in bold in the calendar.
		/// </summary>
		public void RemoveAllAnnuallyBoldedDates()
		{
			this.InternalSageDateTimePickerStyle.RemoveAllAnnuallyBoldedDates();
		}
		
		/////////////////////////////////////event definitions
		
		/// <summary>
		/// Raised when the control's BorderStyle property changes.
		/// </summary>
		[Category("Property Changed"), 
		Description("Event raised when the BorderStyle property changes")]
		public event EventHandler BorderStyleChanged 
		{
			add 
			{
				// CombineUnique is used so that adding the same handler twice does not make it
				// fire twice.
				m_BorderStyleChanged =
					SafeDelegate.CombineUnique(m_BorderStyleChanged, value);
			}
			remove 
			{
				m_BorderStyleChanged =
					SafeDelegate.Remove(m_BorderStyleChanged, value);
			}
		}
		
		/// <summary>
		/// Raises the BorderStyleChanged event that lets subscribers know 
		/// that the state of the BorderStyle property has changed.
		/// </summary>
		/// <param name="args">The event parameters</param>
		protected virtual void OnBorderStyleChanged(EventArgs args) 
		{
			// The handler list is copied to a local first, so a concurrent remove cannot null the
			// field between the check and the call.
			SafeDelegate handler = m_BorderStyleChanged;
			if (handler != null) 
			{
				// Sender and arguments go into an object array because SafeDelegate invokes with
				// untyped parameters.
				handler.Invoke(new object[] { this, args });
			}
		}
		
		/// <summary>
		/// Raised when the control's CalendarFont property changes.
		/// </summary>
		[Category("Property Changed"), 
		Description("Event raised when the CalendarFont property changes")]
		public event EventHandler CalendarFontChanged 
		{
			add 
			{
				m_CalendarFontChanged =
					SafeDelegate.CombineUnique(m_CalendarFontChanged, value);
			}
			remove 
			{
				m_CalendarFontChanged =
					SafeDelegate.Remove(m_CalendarFontChanged, value);
			}
		}
		
		/// <summary>
		/// Raises the CalendarFontChanged event that lets subscribers know 
		/// that the state of the CalendarFont property has changed.
		/// </summary>
		/// <param name="args">The event parameters</param>
		protected virtual void OnCalendarFontChanged(EventArgs args) 
		{
			SafeDelegate handler = m_CalendarFontChanged;
			if (handler != null) 
			{
				handler.Invoke(new object[] { this, args });
			}
		}

		/// <summary>
		/// Raised when the control's CalendarForeColor property changes.
		/// </summary>
		[Category("Property Changed"), 
		Description("Event raised when the CalendarForeColor property changes")]
		public event EventHandler CalendarForeColorChanged 
		{
			add 
			{
				m_CalendarForeColorChanged =
					SafeDelegate.CombineUnique(m_CalendarForeColorChanged, value);
			}
			remove 
			{
				m_CalendarForeColorChanged =
					SafeDelegate.Remove(m_CalendarForeColorChanged, value);
			}
		}
		
		/// <summary>
		/// Raises the CalendarForeColorChanged event that lets subscribers know 
		/// that the state of the CalendarForeColor property has changed.
		/// </summary>
		/// <param name="args">The event parameters</param>
		protected virtual void OnCalendarForeColorChanged(EventArgs args) 
		{
			SafeDelegate handler = m_CalendarForeColorChanged;
			if (handler != null) 
			{
				handler.Invoke(new object[] { this, args });
			}
		}
		
		/// <summary>
		/// Raised when the control's CalendarMonthBackground property changes.
		/// </summary>
		[Category("Property Changed"), 
		Description("Event raised when the CalendarMonthBackground property changes")]
		public event EventHandler CalendarMonthBackgroundChanged 
		{
			add 
			{
				m_CalendarMonthBackgroundChanged =
					SafeDelegate.CombineUnique(m_CalendarMonthBackgroundChanged, value);
			}
			remove 
			{
				m_CalendarMonthBackgroundChanged =
					SafeDelegate.Remove(m_CalendarMonthBackgroundChanged, value);
			}
		}
		
		/// <summary>
		/// Raises the CalendarMonthBackgroundChanged event that lets subscribers know 
		/// that the state of the CalendarMonthBackground property has changed.
		/// </summary>
		/// <param name="args">The event parameters</param>
		protected virtual void OnCalendarMonthBackgroundChanged(EventArgs args) 
		{
			SafeDelegate handler = m_CalendarMonthBackgroundChanged;
			if (handler != null) 
			{
				handler.Invoke(new object[] { this, args });
			}
		}
		
		/// <summary>
		/// Raised when the control's CalendarTitleBackColor property changes.
		/// </summary>
		[Category("Property Changed"), 
		Description("Event raised when the CalendarTitleBackColor property changes")]
		public event EventHandler CalendarTitleBackColorChanged 
		{
			add 
			{
				m_CalendarTitleBackColorChanged =
					SafeDelegate.CombineUnique(m_CalendarTitleBackColorChanged, value);
			}
			remove 
			{
				m_CalendarTitleBackColorChanged =
					SafeDelegate.Remove(m_CalendarTitleBackColorChanged, value);
			}
		}
		
		/// <summary>
		/// Raises the CalendarTitleBackColorChanged event that lets subscribers know 
		/// that the state of the CalendarTitleBackColor property has changed.
		/// </summary>
		/// <param name="args">The event parameters</param>
		protected virtual void OnCalendarTitleBackColorChanged(EventArgs args) 
		{
			SafeDelegate handler = m_CalendarTitleBackColorChanged;
			if (handler != null) 
			{
				handler.Invoke(new object[] { this, args });
			}
		}
		
		/// <summary>
		/// Raised when the control's CalendarTitleForeColor property changes.
		/// </summary>
		[Category("Property Changed"), 
		Description("Event raised when the CalendarTitleForeColor property changes")]
		public event EventHandler CalendarTitleForeColorChanged 
		{
			add 
			{
				m_CalendarTitleForeColorChanged =
					SafeDelegate.CombineUnique(m_CalendarTitleForeColorChanged, value);
			}
			remove 
			{
				m_CalendarTitleForeColorChanged =
					SafeDelegate.Remove(m_CalendarTitleForeColorChanged, value);
			}
		}
		
		/// <summary>
		/// Raises the CalendarTitleForeColorChanged event that lets subscribers know 
		/// that the state of the CalendarTitleForeColor property has changed.
		/// </summary>
		/// <param name="args">The event parameters</param>
		protected virtual void OnCalendarTitleForeColorChanged(EventArgs args) 
		{
			SafeDelegate handler = m_CalendarTitleForeColorChanged;
			if (handler != null) 
			{
				handler.Invoke(new object[] { this, args });
			}
		}

		/// <summary>
		/// Raised when the control's CalendarTrailingForeColor property changes.
		/// </summary>
		[Category("Property Changed"), 
		Description("Event raised when the CalendarTrailingForeColor property changes")]
		public event EventHandler CalendarTrailingForeColorChanged 
		{
			add 
			{
				m_CalendarTrailingForeColorChanged =
					SafeDelegate.CombineUnique(m_CalendarTrailingForeColorChanged, value);
			}
			remove 
			{
				m_CalendarTrailingForeColorChanged =
					SafeDelegate.Remove(m_CalendarTrailingForeColorChanged, value);
			}
		}
		
		/// <summary>
		/// Raises the CalendarTrailingForeColorChanged event that lets subscribers know 
		/// that the state of the CalendarTrailingForeColor property has changed.
		/// </summary>
		/// <param name="args">The event parameters</param>
		protected virtual void OnCalendarTrailingForeColorChanged(EventArgs args) 
		{
			SafeDelegate handler = m_CalendarTrailingForeColorChanged;
			if (handler != null) 
			{
				handler.Invoke(new object[] { this, args });
			}
		}
		/// <summary>
		/// Raised when the control's DropShadowEnabled property changes.
		/// </summary>
		[Category("Property Changed"), 
		Description("Event raised when the DropShadowEnabled property changes")]
		public event EventHandler DropShadowEnabledChanged 
		{
			add 
			{
				m_DropShadowEnabledChanged =
					SafeDelegate.CombineUnique(m_DropShadowEnabledChanged, value);
			}
			remove 
			{
				m_DropShadowEnabledChanged =
					SafeDelegate.Remove(m_DropShadowEnabledChanged, value);
			}
		}
		
		/// <summary>
		/// Raises the DropShadowEnabledChanged event that lets subscribers know 
		/// that the state of the DropShadowEnabled property has changed.
		/// </summary>
		/// <param name="args">The event parameters</param>
		protected virtual void OnDropShadowEnabledChanged(EventArgs args) 
		{
			SafeDelegate handler = m_DropShadowEnabledChanged;
			if (handler != null) 
			{
				handler.Invoke(new object[] { this, args });
			}
		}
	
	}
}
