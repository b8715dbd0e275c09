using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// Style settings for a date time picker, including its calendar appearance and bolded dates.
	/// </summary>
	public class SageDateTimePickerStyle : SageDateEditStyle, ISageDateTimePicker
	{
		#region Constants

		/// <summary>
		/// Default value of the border style property.
		/// </summary>
		public const BorderStyle DefaultBorderStyle = BorderStyle.None;

		/// <summary>
		/// Default value of the <see cref="DateTimePickerFormat"/> for the text box.
		/// </summary>
		public const DateTimePickerFormat DefaultDisplayDateFormat = DateTimePickerFormat.Long;

        /// <summary>
        /// Default value of the <see cref="DateTimePickerFormat"/> for the text box.
        /// </summary>
        public const DateTimePickerFormat DefaultEditDateFormat = DateTimePickerFormat.Short;

		/// <summary>
		/// Default value of the <see cref="Day"/> property.
		/// </summary>
		public const Day DefaultFirstDayOfWeek = Day.Default;

		/// <summary>
		/// Default value of the show today label property.
		/// </summary>
		public const bool DefaultShowToday = true;

		/// <summary>
		/// Default value of the show today circle property.
		/// </summary>
		public const bool DefaultShowTodayCircle = true;

		/// <summary>
		/// Default value of the show week numbers property.
		/// </summary>
		public const bool DefaultShowWeekNumbers = false;

		/// <summary>
		/// Default value of the drop shadow enabled property.
		/// </summary>
		public const bool DefaultDropShadowEnabled = true;

		#endregion

        #region Fields

        /// <summary>
        /// Default value for the calendar font property.
        /// </summary>
        public static readonly Font DefaultCalendarFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

        /// <summary>
        /// Default value for the calendar foreground color property.
        /// </summary>
        public static readonly Color DefaultCalendarForeColor = SystemColors.ControlText;
     
        /// <summary>
        /// Default value for the calendar background color property.
        /// </summary>
        public static readonly Color DefaultCalendarMonthBackground = SystemColors.Window;

        /// <summary>
        /// Default value for the calendar title background color property.
        /// </summary>
        public static readonly Color DefaultCalendarTitleBackColor = SystemColors.ActiveCaption;

        /// <summary>
        /// Default value for the calendar title foreground color property.
        /// </summary>
        public static readonly Color DefaultCalendarTitleForeColor = SystemColors.ActiveCaptionText;

        /// <summary>
        /// Default value for the calendar trailing days foreground color property.
        /// </summary>
        public static readonly Color DefaultCalendarTrailingForeColor = SystemColors.GrayText;

        /// <summary>
        /// The current value for the border style property.
        /// </summary>
        private BorderStyle m_BorderStyle = DefaultBorderStyle;

		/// <summary>
		/// The current value for the calendar font property.
		/// </summary>
		private Font m_CalendarFont = DefaultCalendarFont;

		/// <summary>
		/// The current value for the calendar foreground color property.
		/// </summary>
		private Color m_CalendarForeColor = DefaultCalendarForeColor;

		/// <summary>
		/// The current value for the calendar background color property.
		/// </summary>
		private Color m_CalendarMonthBackground = DefaultCalendarMonthBackground;

		/// <summary>
		/// The current value for the calendar title background color property.
		/// </summary>
		private Color m_CalendarTitleBackColor = DefaultCalendarTitleBackColor;

		/// <summary>
		/// The current value for the calendar title foreground color property.
		/// </summary>
		private Color m_CalendarTitleForeColor = DefaultCalendarTitleForeColor;

		/// <summary>
		/// The current value for the calendar trailing days foreground color property.
		/// </summary>
		private Color m_CalendarTrailingForeColor = DefaultCalendarTrailingForeColor;

		/// <summary>
		/// The current value for the first day of week property.
		/// </summary>
		private Day m_FirstDayOfWeek = Day.Default;

		/// <summary>
		/// The current value for the show today label property.
		/// </summary>
		private bool m_ShowToday = DefaultShowToday;

		/// <summary>
		/// The current value for the show today circled property.
		/// </summary>
		private bool m_ShowTodayCircle = DefaultShowTodayCircle;

		/// <summary>
		/// The current value for the show week numbers property.
		/// </summary>
		private bool m_ShowWeekNumbers = DefaultShowWeekNumbers;

		/// <summary>
		/// The current value for the drop shadow enabled property.
		/// </summary>
		private bool m_bDropShadowEnabled = DefaultDropShadowEnabled;

		/// <summary>
		/// The collection of bolded dates.
		/// </summary>
		private ArrayList m_BoldedDates = new ArrayList(0);

		/// <summary>
		/// The collection of monthly bolded dates.
		/// </summary>
		private ArrayList m_MonthlyBoldedDates = new ArrayList(0);

		/// <summary>
		/// The collection of annually bolded dates.
		/// </summary>
		private ArrayList m_AnnuallyBoldedDates = new ArrayList(0);

		#endregion

		#region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SageDateTimePickerStyle"/> class.
        /// </summary>
        public SageDateTimePickerStyle()
        {
            // These replace the Short/Short defaults of the base class with Long display and Short
            // edit for the picker.
            this.DisplayDateFormat = DefaultDisplayDateFormat;
            this.EditDateFormat = DefaultEditDateFormat;

            // Although technically DateTimePicker.MinDate/MaxDate are different than the MinimumDateTime/MaximumDateTime
            // the (public) functional range is about the same and using the same values helps satify the contract
            // that ISageFormattedTextBox defines.
			MinDate = AbsoluteMinDateSupported;
			// MinDate is set before MaxDate; both go through the overrides below, which
			// range-check against the DateTimePicker limits.
			MaxDate = AbsoluteMaxDateSupported;
		}

		#endregion

		#region Public Properties (ISageDateTimePicker)

		/// <summary>
		/// Gets/Sets the date time picker control's border style.
		/// </summary>
		public BorderStyle BorderStyle
		{
			get 
			{
				return m_BorderStyle; 
			}
			set
			{
			    m_BorderStyle = value;
            }
		}

		/// <summary>
		/// Gets/Sets the style's <see cref="CalendarFont"/> property.
		/// </summary>
		public Font CalendarFont
		{
			get 
			{
				return m_CalendarFont; 
			}
			set
			{
				m_CalendarFont = value;
			}
		}

		/// <summary>
		/// Gets/Sets the style's <see cref="CalendarForeColor"/> property.
		/// </summary>
		public Color CalendarForeColor
		{
			get 
			{
				return m_CalendarForeColor; 
			}
			set
			{
				m_CalendarForeColor = value;
			}
		}
		
		/// <summary>
		/// Gets/Sets the style's <see cref="CalendarMonthBackground"/> property.
		/// </summary>
		public Color CalendarMonthBackground
		{
			get 
			{
				return m_CalendarMonthBackground; 
			}
			set
			{
				m_CalendarMonthBackground = value;
			}
		}

		/// <summary>
		/// Gets/Sets the style's <see cref="CalendarTitleBackColor"/> property.
		/// </summary>
		public Color CalendarTitleBackColor
		{
			get 
			{
				return m_CalendarTitleBackColor; 
			}
			set
			{
				m_CalendarTitleBackColor = value;
			}
		}

		/// <summary>
		/// Gets/Sets the style's <see cref="CalendarTitleForeColor"/> property.
		/// </summary>
		public Color CalendarTitleForeColor
		{
			get 
			{
				return m_CalendarTitleForeColor; 
			}
			set
			{
				m_CalendarTitleForeColor = value;
			}
		}

		/// <summary>
		/// Gets/Sets the style's <see cref="CalendarTrailingForeColor"/> property.
		/// </summary>
		public Color CalendarTrailingForeColor
		{
			get 
			{
				return m_CalendarTrailingForeColor; 
			}
			set
			{
				m_CalendarTrailingForeColor = value;
			}
		}

		/// <summary>
		/// Gets/Sets the style's <see cref="FirstDayOfWeek"/> property.
		/// </summary>
		public Day FirstDayOfWeek
		{
			get 
			{
				return m_FirstDayOfWeek; 
			}
			set
			{
				if(m_FirstDayOfWeek != value)
				{
					m_FirstDayOfWeek = value;
				}
			}
		}

		/// <summary>
		/// Gets/Sets the style's <see cref="ShowToday"/> property.
		/// </summary>
		public bool ShowToday 
		{
			get 
			{
				return m_ShowToday; 
			}
			set
			{
				if(m_ShowToday != value)
				{
					m_ShowToday = value;
				}
			}
		}

		/// <summary>
		/// Gets/Sets the style's <see cref="ShowTodayCircle"/> property.
		/// </summary>
		public bool ShowTodayCircle 
		{
			get 
			{
				return m_ShowTodayCircle; 
			}
			set
			{
				if(m_ShowTodayCircle != value)
				{
					m_ShowTodayCircle = value;
				}
			}
		}

		/// <summary>
		/// Gets/Sets the style's <see cref="ShowWeekNumbers"/> property.
		/// </summary>
		public bool ShowWeekNumbers 
		{
			get 
			{
				return m_ShowWeekNumbers; 
			}
			set
			{
				if(m_ShowWeekNumbers != value)
				{
					m_ShowWeekNumbers = value;
				}
			}
		}

		/// <summary>
		/// Gets/Sets whether the dropdown will have a drop shadow effect.
		/// </summary>
		public bool DropShadowEnabled
		{get{return m_bDropShadowEnabled;}set{if (m_bDropShadowEnabled != value) m_bDropShadowEnabled = value;}}		

		
		/// <summary>
		/// Gets/Sets the array of non-recurring bolded dates.
		/// </summary>
		public DateTime[] BoldedDates
		{
			get
			{
				if (null == m_BoldedDates)
				{
			        m_BoldedDates = new ArrayList();
			    }

				// A copy is returned each time, so changing the returned array does not change the
				// style.
				return (DateTime[])m_BoldedDates.ToArray(typeof(DateTime));
			}
			set
			{
				// The caller's array is copied into a resizable list, so later changes to that
				// array do not show through. A null value throws ArgumentNullException.
				m_BoldedDates = new ArrayList(value);
			}
		}

		/// <summary>
		/// Gets/Sets the array of recurring monthly bolded dates.
		/// </summary>
		public DateTime[] MonthlyBoldedDates
		{
			get
			{
				if (null == m_MonthlyBoldedDates)
				{
			        m_MonthlyBoldedDates = new ArrayList();
			    }
				return (DateTime[])m_MonthlyBoldedDates.ToArray(typeof(DateTime));
			}
			set
			{
				m_MonthlyBoldedDates = new ArrayList(value);
			}
		}
		
		/// <summary>
		/// Gets/Sets the array of recurring annual bolded dates.
		/// </summary>
		public DateTime[] AnnuallyBoldedDates
		{
			get
			{
				// Unlike the other two date lists, this one has no lazy null check; the field
				// starts non-null and the setter never stores null.
				return (DateTime[])m_AnnuallyBoldedDates.ToArray(typeof(DateTime));
			}
			set
			{
				m_AnnuallyBoldedDates = new ArrayList(value);
			}
		}

		#endregion

		#region Public Methods (ISageDateTimePicker)

		/// <summary>
		/// Method to add a new bold date.
		/// </summary>
		/// <param name="date"><see cref="DateTime"/> object to add to the collection of non-recurring bolded dates.</param>
		public void AddBoldedDate(DateTime date)
		{
			// Duplicates are kept; Remove takes out only the first matching date.
			m_BoldedDates.Add(date);
		}

		/// <summary>
		/// Method to add a new monthly bold date.
		/// </summary>
		/// <param name="date"><see cref="DateTime"/> object to add to the collection of monthly bolded dates.</param>
		public void AddMonthlyBoldedDate(DateTime date)
		{
			m_MonthlyBoldedDates.Add(date);
		}

		/// <summary>
		/// Method to add a new annual bold date.
		/// </summary>
		/// <param name="date"><see cref="DateTime"/> object to add to the collection of annual bolded dates.</param>
		public void AddAnnuallyBoldedDate(DateTime date)
		{
			m_AnnuallyBoldedDates.Add(date);
		}

		/// <summary>
		/// Method to remove a bold date.
		/// </summary>
		/// <param name="date"><see cref="DateTime"/> object to remove from the collection of non-recurring bolded dates.</param>
		public void RemoveBoldedDate(DateTime date)
		{
			// Removing a date that is not in the list does nothing; DateTime values compare by
			// ticks, so the time part must match too.
			m_BoldedDates.Remove(date);
		}

		/// <summary>
		/// Method to remove a monthly bolded date.
		/// </summary>
		/// <param name="date"><see cref="DateTime"/> object to remove from the collection of monthly bolded dates.</param>
		public void RemoveMonthlyBoldedDate(DateTime date)
		{
			m_MonthlyBoldedDates.Remove(date);
		}

		/// <summary>
		/// Method to remove an annual bolded date.
		/// </summary>
		/// <param name="date"><see cref="DateTime"/> object to remove from the collection of annual bolded dates.</param>
		public void RemoveAnnuallyBoldedDate(DateTime date)
		{
			m_AnnuallyBoldedDates.Remove(date);
		}

		/// <summary>
		/// Method to remove all bolded dates.
		/// </summary>
		public void RemoveAllBoldedDates()
		{
			// The list is always resizable, so Clear and TrimToSize are supported.
			m_BoldedDates.Clear();
			// TrimToSize releases the spare capacity after the clear.
			m_BoldedDates.TrimToSize();
		}

		/// <summary>
		/// Method to remove all monthly bolded dates.
		/// </summary>
		public void RemoveAllMonthlyBoldedDates()
		{
			m_MonthlyBoldedDates.Clear();
			m_MonthlyBoldedDates.TrimToSize();
		}
		
		/// <summary>
		/// Method to remove all annual bolded dates.
		/// </summary>
		public void RemoveAllAnnuallyBoldedDates()
		{
			m_AnnuallyBoldedDates.Clear();
			m_AnnuallyBoldedDates.TrimToSize();
		}

	    #endregion

		#region ISageFormattedTextBox

        /// <summary>
        /// Gets or sets the minimum date allowed value
        /// </summary>
        /// <remarks>If null, then the date edit does not impose a minumum date.</remarks>
        public override DateTime? MinDate
		{
			get
			{
				return base.MinDate;
			}
			set
			{
				// Whidbey's DateTimePicker.MinDate is limited to 01/01/1753 at 00:00:00.000.
				if (IsSupportedDate(value))
				{
					// The base setter still checks this value against MaxDate after the range
					// check passes.
					base.MinDate = value;
				}
				else
				{
					throw new ArgumentException("MinDate value is outside of the supported range");
                }
            }
		}

		/// <summary>
		/// Gets or sets the maximum date allowed value
		/// </summary>
		/// <remarks>If null, then the date edit does not impose a maximum date.</remarks>
		public override DateTime? MaxDate
		{
			get
			{
				return base.MaxDate;
			}
			set
			{
				// Whidbey's DateTimePicker.MaxDate is limited to 12/31/9998 at 23:59:59.
				if (IsSupportedDate(value))
				{
					// The base setter still checks this value against MinDate after the range
					// check passes.
					base.MaxDate = value;
				}
				else
				{
					throw new ArgumentException("MaxDate value is outside of the supported range");
                }
            }
        }

        #endregion

        #region Implementation
#pragma warning disable 1591

        protected bool IsSupportedDate(
			DateTime? date)
		{
			bool IsSupported = true;

			// A null date counts as supported, which lets a limit be cleared. The range is
			// inclusive at both ends.
			if (date.HasValue)
			{
				if(date > AbsoluteMaxDateSupported 
               || date < AbsoluteMinDateSupported)
				{
					IsSupported = false;
				}
			}

			return IsSupported;
		}

        #region Constants

		/// <summary>
        /// Absolute minimum DateTime value supported for the class <see cref="SageDateTimePickerStyle"/>.
        /// </summary>
        protected static readonly DateTime? AbsoluteMinDateSupported = 
            new Nullable<DateTime>(System.Windows.Forms.DateTimePicker.MinimumDateTime);

       /// <summary>
        /// Absolute maximum DateTime value supported for the class <see cref="SageDateTimePickerStyle"/>.
        /// </summary>
        protected static readonly DateTime? AbsoluteMaxDateSupported = 
            new Nullable<DateTime>(System.Windows.Forms.DateTimePicker.MaximumDateTime);

        #endregion

#pragma warning restore
        #endregion
	}
}
