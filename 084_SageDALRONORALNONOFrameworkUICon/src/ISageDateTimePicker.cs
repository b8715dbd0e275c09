/*
 * Extends the date editor contract with calendar styling and bolded dates. An implementer is also
 * a parsed DateTime text box with display and edit formats.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// Summary description for ISageDateTimePicker.
	/// </summary>
	public interface ISageDateTimePicker : ISageDateEdit
	{
      System.Windows.Forms.BorderStyle BorderStyle { get; set; }
		System.Drawing.Font CalendarFont { get; set; }
		System.Drawing.Color CalendarForeColor { get; set; }
		System.Drawing.Color CalendarMonthBackground { get; set; }
		System.Drawing.Color CalendarTitleBackColor { get; set; }
		System.Drawing.Color CalendarTitleForeColor { get; set; }
		System.Drawing.Color CalendarTrailingForeColor { get; set; }
		System.Windows.Forms.Day FirstDayOfWeek { get; set; }
		bool ShowToday { get; set; }
		bool ShowTodayCircle { get; set; }
		bool ShowWeekNumbers { get; set; }
        bool DropShadowEnabled { get; set; }

        /// <summary>
        /// Bolded dates are kept as three separate sets: one-off, monthly and annual. Each set has
        /// its own add, remove and remove-all methods below.
        /// </summary>
        System.DateTime[] BoldedDates { get; set; }
        System.DateTime[] MonthlyBoldedDates { get; set; }
        System.DateTime[] AnnuallyBoldedDates { get; set; }

        /// <summary>
        /// The Add and Remove methods take one date at a time, while the array properties read or
        /// replace a whole set at once.
        /// </summary>
        void AddBoldedDate(System.DateTime date);
        void AddMonthlyBoldedDate(System.DateTime date);
        void AddAnnuallyBoldedDate(System.DateTime date);
        void RemoveBoldedDate(System.DateTime date);
        void RemoveMonthlyBoldedDate(System.DateTime date);
        void RemoveAnnuallyBoldedDate(System.DateTime date);
        void RemoveAllBoldedDates();
        void RemoveAllMonthlyBoldedDates();
        void RemoveAllAnnuallyBoldedDates();
	}
}
