/*
 * Holds one nullable date with its display string, a start/end range used for validation and a
 * DateType string, and supplies static calendar helpers that the instance members reuse. Setting
 * Date reformats DateString through the virtual GetDateString, while SetDateOnly and the
 * validation methods write m_date directly; IsValidDate goes the other way, parsing DateString
 * through the shared support instance. Day and year arithmetic runs through the private DatChg one
 * unit per step, carrying into months and years, clamping the year to 0 through MAXYEAR and
 * trimming the day to its month's last valid day, while ChgMonths moves months in one step. The
 * comparison helpers each give null a fixed place.
 */
namespace Privolia.UI.Controls
{
    using System;
    using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
    public class SimplyBaseDate
    {

        /// <summary>
        /// Starts with the widest range, 1900-01-01 to 9999-12-31, and with Date and DateString
        /// null.
        /// </summary>
        public SimplyBaseDate()
        {
            m_startDate = MinimumDate;
            m_endDate = MaximumDate;
        }

        /// <summary>
        /// Sets only the range; Date and DateString stay null.
        /// </summary>
        public SimplyBaseDate(DateTime? start, DateTime? end)
        {
            m_startDate = start;
            m_endDate = end;
        }

        /// <summary>
        /// Arguments come month, day, year, the reverse of DateTime's order; an impossible date
        /// makes the DateTime constructor throw.
        /// </summary>
        public SimplyBaseDate(int month, int day, int year)
            : this(new DateTime(year,month,day))
        {
        }

        // distances
        public SimplyBaseDate(DateTime? date)
            :this()
        {
            Date = date;
        }

        /// <summary>
        /// The default range set by this() is overwritten before Date is assigned.
        /// </summary>
        public SimplyBaseDate(DateTime? date, DateTime? start, DateTime? end)
            :this()
        {
            m_startDate = start;
            m_endDate = end;
            Date = date;
        }

        /// <summary>
        /// Decodes a packed date: day in bits 0–4, month in bits 5–8 and a year offset from 1900 in
        /// bits 9–21. For example 63599 is (124 &lt;&lt; 9) | (3 &lt;&lt; 5) | 15, giving
        /// 2024-03-15. A zero in any field gives DateTime's default 0001-01-01 rather than null.
        /// </summary>
        public SimplyBaseDate(uint smpdate)
            : this()
        {
            short year=0, month=0, day=0;

            year = (short)((smpdate & YEARMASK) >> 9);
            month = (short)((smpdate & MONTHMASK) >> 5);
            day = (short)(smpdate & DAYMASK);

            if (year == 0 || month == 0 || day == 0)
            {
                Date = new DateTime();
                return;
            }
            year += 1900;
            Date = new DateTime(year, month, day);
        }

        /// <summary>
        /// Every assignment, null included, recomputes DateString through the virtual
        /// GetDateString, so a derived class's format applies.
        /// </summary>
        public virtual DateTime? Date
        {
            set
            {
                m_date = value;
                DateString = GetDateString(m_date);
            }
            get { return m_date; }
        }

        public DateTime? StartDate
        {
            set { m_startDate = value; }
            get { return m_startDate; }
        }

        public DateTime? EndDate
        {
            set { m_endDate = value; }
            get { return m_endDate; }
        }

        public string DateString
        {
            set { m_dateString = value; }
            get { return m_dateString; }
        }

        public string DateType
        {
            set { m_dateType = value; }
            get { return m_dateType; }
        }

        /// <summary>
        /// Returns DateString, which is still null after the parameterless or range constructor.
        /// </summary>
        public override string ToString()
        {
            return DateString;
        }


        /// <summary>
        /// Current local date with its time of day; derived classes may override it.
        /// </summary>
        public virtual DateTime? DefaultDate
        {
            get { return DateTime.Now; }
        }

        public static readonly DateTime BDATE = new DateTime(1900, 1, 1);
        public static readonly DateTime OLDEDATE = new DateTime(2027, 12, 31);
        public static readonly DateTime EDATE = new DateTime(9999, 12, 31);
        public static readonly DateTime MAXDEMODATE = new DateTime(1990, 1, 1);
        public static readonly DateTime NEWBDATE = new DateTime(1980, 1, 1);
        public static readonly DateTime STARTDATE = new DateTime(1900, 1, 1);

        /// <summary>
        /// Same bounds the parameterless constructor uses; MaximumDate ends on December 31 of
        /// MAXYEAR.
        /// </summary>
        public static DateTime? MinimumDate { get { return new DateTime(1900, 1, 1); } }
        public static DateTime? MaximumDate { get { return new DateTime(MAXYEAR, 12, 31); } }

        // used to get the month string ids.
        public static string[] GetMonthStringIDs()
        {
            // A new array is built on every call, January first, so index month - 1 gives a
            // month's key and callers may change their copy freely.
            string[] monthString = {
                                        "JANUARY",
                                        "FEBRUARY",
                                        "MARCH", 
                                        "APRIL",
                                        "MAY", 
                                        "JUNE", 
                                        "JULY",
                                        "AUGUST",
                                        "SEPTEMBER", 
                                        "OCTOBER",
                                        "NOVEMBER",
                                        "DECEMBER" };
            return monthString;
        }

        public static string[] GetMonthStringIDsAbbrevation()
        {
            // Same order and indexing as GetMonthStringIDs.
            string[] monthString = {
                                        "JAN",
                                        "FEB",
                                        "MAR", 
                                        "APR",
                                        "MAY2", 
                                        "JUN", 
                                        "JUL",
                                        "AUG",
                                        "SEP", 
                                        "OCT",
                                        "NOV",
                                        "DEC" };
            return monthString;
        }


        /// <summary>
        /// Like the other static helpers that take DateTime?, this reads date.Value, which throws
        /// InvalidOperationException for null.
        /// </summary>
        public static DayOfWeek? GetDayOfTheWeek(DateTime? date)
        {
            return date.Value.DayOfWeek;
        }
        /// <summary>
        /// Treats 0 to 8099 as an offset from 1900, so 124 becomes 2024 and 8099 becomes 9999;
        /// values outside that range, such as -1 or 8100, come back unchanged.
        /// </summary>
        public static int ChangeTo4DigitYear(int simplyYear)
        {
            int fourDigit = simplyYear;

                if(simplyYear >= 0 && simplyYear <= 8099)
                    fourDigit += 1900;
                
            return fourDigit;
        }

        public static bool InBasicRange(DateTime? date)
        {
            return SimplyBaseDate.IsGreaterEqualTo(date, SimplyBaseDate.MinimumDate) &&
                   SimplyBaseDate.IsLesserEqualTo(date, SimplyBaseDate.MaximumDate);
        }

        /// <summary>
        /// Day of the year, 1 for January 1.
        /// </summary>
        public static int DaysSoFar(DateTime? date)
        {
            return date.Value.DayOfYear;
        }

        /// <summary>
        /// February follows IsLeapYear; the last return is reached only for a month outside 1–12,
        /// which a DateTime never holds.
        /// </summary>
        public static int EndOfMonth(DateTime? date)
        {
            switch (date.Value.Month)
            {
                case 2:
                    //Feb
                    if (IsLeapYear(date.Value.Year))
                        return 29;
                    else
                        return 28;
                case 1:
                case 3:
                case 5:
                case 7:
                case 8:
                case 10:
                case 12:
                    //Jan, Mar, May, Jul, Aug, Oct, Dec
                    return 31;
                case 4:
                case 6:
                case 9:
                case 11:
                    //Apr, Jun, Sep, Nov
                    return 30;
            }
            return 31;
        }

        public static DateTime? SetEndOfMonth(DateTime? date)
        {
            return new DateTime(date.Value.Year, date.Value.Month, EndOfMonth(date));
        }

        public static DateTime? SetDay(DateTime? date, int day)
        {
            return new DateTime(date.Value.Year, date.Value.Month, day);
        }

        public static DateTime? ChangeDays(bool increase, DateTime? date, int days)
        {
            if (increase)
                return IncreaseDays(date, days);
            else
                return DecreaseDays(date, days);
        }

        /// <summary>
        /// A negative count reverses the direction, so IncreaseDays(d, -3) equals DecreaseDays(d,
        /// 3); the year and month pairs behave the same way. Days and years are stepped one at a
        /// time, so cost grows with the count.
        /// </summary>
        public static DateTime? IncreaseDays(DateTime? date, int days)
        {
            if (days < 0)
                return ChgDays(-1, System.Math.Abs(days), date);
            else
                return ChgDays(1, days, date);
        }

        public static DateTime? DecreaseDays(DateTime? date, int days)
        {
            if (days < 0)
                return ChgDays(1, System.Math.Abs(days), date);
            else
                return ChgDays(-1, days, date);
        }

        public static DateTime? ChangeYears(bool increase, DateTime? date, int years)
        {
            if (increase)
                return IncreaseYears(date, years);
            else
                return DecreaseYears(date, years);
        }

        public static DateTime? IncreaseYears(DateTime? date, int years)
        {
            if (years < 0)
                return ChgYears(-1, System.Math.Abs(years), date);
            else
                return ChgYears(1, years, date);
        }

        public static DateTime? DecreaseYears(DateTime? date, int years)
        {
            if (years < 0)
                return ChgYears(1, System.Math.Abs(years), date);
            else
                return ChgYears(-1, years, date);
        }

        public static DateTime? ChangeMonths(bool increase, DateTime? date, int months)
        {
            if (increase)
                return IncreaseMonths(date, months);
            else
                return DecreaseMonths(date, months);
        }

        public static DateTime? IncreaseMonths(DateTime? date, int months)
        {
            if (months < 0)
                return ChgMonths(date, -1, System.Math.Abs(months));
            else
                return ChgMonths(date, 1, months);
        }

        public static DateTime? DecreaseMonths(DateTime? date, int months)
        {
            if (months < 0)
                return ChgMonths(date, 1, System.Math.Abs(months));
            else
                return ChgMonths(date, -1, months);
        }

        /// <summary>
        /// Counts month boundaries between the two dates whichever is later, ignoring days. March
        /// 2024 against November 2022 gives y = 2 and 12 - 11 + 3 + (2 - 1) * 12 = 16; within one
        /// year it is the plain month difference.
        /// </summary>
        public static int GetMonthsBetweenDates(DateTime? date1, DateTime? date2)
        {
            int month = 0;
            int y=0;
            y = date1.Value.Year - date2.Value.Year;
            if (y < 0)
            {
                y *= -1;
                month = 12 - date1.Value.Month + date2.Value.Month + (y - 1) * 12;
            }
            else if (y > 0)
                month = 12 - date2.Value.Month + date1.Value.Month + (y - 1) * 12;
            else
            {
                month = date2.Value.Month - date1.Value.Month;
                if (month < 0)
                    month *= -1;
            }
            return month;
        }

        /// <summary>
        /// Null counts as earliest here: MinOf(null, d) and MinOf(d, null) both return null, while
        /// MaxOf returns d in both cases.
        /// </summary>
        public static DateTime? MinOf(DateTime? one, DateTime? two)
        {
            if (IsLesserThan(one, two))
                return one;
            else
                return two;
        }

        public static DateTime? MaxOf(DateTime? one, DateTime? two)
        {
            if (IsGreaterThan(one, two))
                return one;
            else
                return two;
        }

        /// <summary>
        /// Offset 124 gives 2024.
        /// </summary>
        public static Int16 GetYearFromOffset(Int16 yearOffset)
        {
            return (Int16)(yearOffset + 1900);
        }

        public static bool IsGreaterThan(DateTime? operand1, DateTime? operand2)
        {
            // if first date is null, return false.  Otherwise, return true if the second date is null, or if the first date is after the second date.
            if (!operand1.HasValue)
            {
                return false;
            }
            else if (!operand2.HasValue)
            {
                return true;
            }
            else
            {
                return operand1.Value > operand2.Value;
            }
        }

        public static bool IsGreaterEqualTo(DateTime? operand1, DateTime? operand2)
        {
            // if second date is null, return true.  Otherwise, return false if the first date is null, or if the first date is before the second date.
            if (!operand2.HasValue)
            {
                return true;
            }
            else if (!operand1.HasValue)
            {
                return false;
            }
            else
            {
                return operand1.Value >= operand2.Value;
            }
        }
        public static bool IsLesserThan(DateTime? operand1, DateTime? operand2)
        {
            // if second date is null, return false.  Otherwise return true if the first date is null, or the first date is before the second date.
            if (!operand2.HasValue)
            {
                return false;
            }
            else if (!operand1.HasValue)
            {
                return true;
            }
            else
            {
                return operand1.Value < operand2.Value;
            }
        }

        public static bool IsLesserEqualTo(DateTime? operand1, DateTime? operand2)
        {
            // if first date is null, return true.  Otherwise return false if the second date is null, or the first date is after the second date.
            if (!operand1.HasValue)
            {
                return true;
            }
            else if (!operand2.HasValue)
            {
                return false;
            }
            else
            {
                return operand1.Value <= operand2.Value;
            }
        }

        /// <summary>
        /// Two nulls are equal; a null and a value are not.
        /// </summary>
        public static bool IsEqualTo(DateTime? operand1, DateTime? operand2)
        {
            if (!operand1.HasValue && !operand2.HasValue)
            {
                return true;
            }
            else if (!operand1.HasValue || !operand2.HasValue)
            {
                return false;
            }
            else
            {
                return operand1.Value == operand2.Value;
            }
        }

        /// <summary>
        /// Both bounds are inclusive. A null beginRange accepts any date, while a null endRange
        /// rejects every non-null date, following IsLesserEqualTo.
        /// </summary>
        public static bool IsDateInRange(DateTime? dateTime, DateTime? beginRange, DateTime? endRange)
        {
            return (IsGreaterEqualTo(dateTime, beginRange) &&
                      IsLesserEqualTo(dateTime, endRange));
        }

        /// <summary>
        /// Replaces date with toReplace when it is null or equals BDATE, 1900-01-01.
        /// </summary>
        public static void CheckDate(ref DateTime? date, DateTime toReplace)
        {
            if (date == null || date.HasValue && date.HasValue && date.Value.Year == 0 ||
                        date.Value == BDATE)
                date = toReplace;
        }

        // This is essentially a do while statement that calls DatChg for num times.
        public static DateTime? DatChg(short direction, int num, short field, DateTime? oldDate)
        {
            DateTime? newDate = oldDate;
            for (int idx = num; idx > 0; idx--)
                newDate = DatChg(direction, field, newDate);

            return newDate;
        }
        /// <summary>
        /// Sets m_date without reformatting DateString, so the two can differ until Date is
        /// assigned again.
        /// </summary>
        public void SetDateOnly(DateTime? date)
        {
            m_date = date;
        }

        /// <summary>
        /// Copies the date and display string only; the range and DateType keep their values.
        /// </summary>
        public void SetDateAndStringOnly(SimplyBaseDate date)
        {
            m_date = date.Date;
            m_dateString = date.DateString;
        }

        public bool InBasicRange()
        {
            return InBasicRange(m_date);
        }

        /// <summary>
        /// Parses the current DateString; on success m_date takes the parsed value, on failure
        /// m_date keeps its old value. DateString itself is never rewritten here.
        /// </summary>
        public bool IsValidDate()
        {
            DateTime? tmp;
            bool isValid = true;

            tmp = Sage50UIControlSupport.Instance.IsValidDate(m_dateString, ref isValid);

            if (isValid)
            {
                m_date = tmp;
            }
            return isValid;
        }

        /// <summary>
        /// Checks against the passed bounds, not the stored range. An unparsable string resets
        /// m_date to 0001-01-01, unlike the parameterless overload, which leaves m_date as it was.
        /// </summary>
        public bool IsValidDateInRange(DateTime? startDate, DateTime? endDate)
        {
            bool bValid = this.IsValidDate();

            if (bValid)
                bValid = IsGreaterEqualTo(m_date, startDate)
                            && IsLesserEqualTo(m_date, endDate);
            else
                m_date = new DateTime();

            return bValid;
        }

        public bool IsValidDateInRange()
        {
            bool bValid = this.IsValidDate();

            if (bValid == false)
                return false;

            if (IsGreaterEqualTo(m_date, m_startDate) == false
                || IsLesserEqualTo(m_date, m_endDate) == false)
                return false;
            return true;
        }

        /// <summary>
        /// The hook the Date setter calls; the base version formats through a new DateFormat.
        /// </summary>
        public virtual string GetDateString(DateTime? date)
        {
            return new DateFormat().FormatDate(date);
        }

        /// <summary>
        /// Moves a whole number of months in one step. Forward: 2024-11-15 plus 3 gives m = 14,
        /// which wraps to 2025-02-15. Backward: 2024-02-10 minus 3 gives m = -1, which wraps to
        /// 2023-11-10.
        /// </summary>
        private static DateTime? ChgMonths(DateTime? date, int direction, int change)
        {
            int y, m, d;
            DateTime? cDate;
            int toChange = (direction * change);

            y = date.Value.Year;
            m = date.Value.Month;
            d = date.Value.Day;

            // Integer division and remainder truncate toward zero, so m ends between -10 and 23
            // and the two checks below need to wrap at most one further year.
            y += toChange / 12;
            m += toChange % 12;

            if (m > 12)
            {
                y += direction;
                m = m % 12;
            }
            if (m <= 0)
            {
                y += direction;
                m = 12 + m;
            }

            // Trims a day that the target month lacks, for example 31 down to 30 for April.
            while (!DatVal(d, m, y))
                d--;

            cDate = new DateTime(y, m, d);
            // If the source day was its month's last, the result snaps to the target month's last
            // day: 2024-04-30 plus one month gives 2024-05-31, not 2024-05-30.
            if (EndOfMonth(date) == date.Value.Day)
                cDate = SetEndOfMonth(cDate);

            return cDate;
        }

        /// <summary>
        /// Gregorian rule: 2024 and 2000 are leap years, 1900 is not.
        /// </summary>
        private static bool IsLeapYear(int year)
        {
            if (year % 4 == 0)
                if (year % 100 == 0)
                    if (year % 400 == 0)
                        return true;
                    else
                        return false;
                else
                    return true;
            else
                return false;
        }

        /// <summary>
        /// Accepts years 0 to MAXYEAR and days up to the month's real length; months 1, 3, 5, 7, 8,
        /// 10 and 12 reach the default branch and allow 31.
        /// </summary>
        private static bool DatVal(int day, int month, int year)
        {
            if (day >= 1 && day <= 31 && month >= 1 && month <= 12 && year >= 0 && year <= MAXYEAR)
            {
                switch (month)
                {
                    case 2:
                        // Feb
                        if (day <= 28 || day == 29 && IsLeapYear(year))
                            return true;
                        else break;
                    case 4:
                    case 6:
                    case 9:
                    case 11:
                        // EndOfMonth
                        if (day <= 30)
                            return true;
                        else break;
                    default: // EndOfMonth
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Applies numDays single-day steps (field 1); ChgYears does the same with field 3.
        /// </summary>
        private static DateTime? ChgDays(short direction, int numDays, DateTime? oldDate)
        {
            int index;
            DateTime? date = oldDate;

            for (index = 0; index < numDays; index++)
                date = DatChg(direction, 1, date);
            return date;
        }

        private static DateTime? ChgYears(short direction, int numYears, DateTime? oldDate)
        {
            int index;
            DateTime? date = oldDate;

            for (index = 0; index < numYears; index++)
                date = DatChg(direction, 3, date);
            return date;
        }

        /// <summary>
        /// Moves one unit in the given direction; a null date stays null.
        /// </summary>
        private static DateTime? DatChg(short direction, short field, DateTime? oldDate)
        {
            if (oldDate == null)
                return null;

            int day = oldDate.Value.Day;
            int month = oldDate.Value.Month;
            int year = oldDate.Value.Year;

            switch (field)
            {
                case 2:
                    // month
                    month = ChangeMonth(direction, month, ref year);
                    break;
                case 3:
                    // year
                    year = ChangeYear(direction, year);
                    break;
                case 1:
                default:
                    // days
                    day += direction;
                    // Past a month edge, a forward step restarts at day 1 of the next month and a
                    // backward step starts from 31 of the previous month, which the loop below
                    // trims, so March 1 minus a day lands on February 28 or 29.
                    if (!DatVal(day, month, year))
                    {
                        if (direction == 1)
                            day = 1;
                        else
                            day = 31;
                        month = ChangeMonth(direction, month, ref year);
                    }
                    break;
            }
            // Also trims after month and year moves: January 31 plus a month gives February 28 or
            // 29, and February 29, 2024 plus a year gives February 28, 2025.
            while (!DatVal(day, month, year))
                day--;

            return new DateTime(year, month, day);
        }

        /// <summary>
        /// Wraps December to January and January to December, carrying the year change out through
        /// ref year.
        /// </summary>
        private static int ChangeMonth(int direction, int month, ref int year)
        {
            int new_month = month;
            new_month += direction;
            if (new_month < 1 || new_month > 12)
            {
                if (direction == 1)
                    new_month = 1;
                else
                    new_month = 12;
                year = ChangeYear(direction, year);
            }
            return new_month;

        }

        /// <summary>
        /// Clamps the year to 0 through MAXYEAR.
        /// </summary>
        private static int ChangeYear(int direction, int year)
        {
            return Math.Min(Math.Max(year + direction, 0), MAXYEAR);
        }


        /// <summary>
        /// Copies all five instance fields; the cast throws InvalidCastException when obj is not a
        /// SimplyBaseDate. Clone always builds a base SimplyBaseDate before calling this.
        /// </summary>
        protected virtual void CopyTo(object obj)
        {
            SimplyBaseDate aTemp = (SimplyBaseDate)obj;

            aTemp.m_date = m_date;
            aTemp.m_dateString = m_dateString;
            aTemp.m_dateType = m_dateType;
            aTemp.m_startDate = m_startDate;
            aTemp.m_endDate = m_endDate;
        }

        public object Clone()
        {
            SimplyBaseDate temp = new SimplyBaseDate();
            CopyTo(temp);
            return temp;
        }

        /// <summary>
        /// Compares by value. GetHashCode is taken from the stored date, so equal instances hash
        /// alike in hashed collections.
        /// </summary>
        public override bool Equals(object o)
        {
            if (o == null)
                return false;
            if (GetType() != o.GetType())
                return false;

            SimplyBaseDate other = o as SimplyBaseDate;
            // All five fields must match, so equal dates with different ranges, strings or types
            // are not equal.
            return m_date.Equals(other.m_date)
                && string.Equals(m_dateString, other.m_dateString)
                && string.Equals(m_dateType, other.m_dateType)
                && m_startDate.Equals(other.m_startDate)
                && m_endDate.Equals(other.m_endDate);
        }

        public override int GetHashCode()
        {
            return m_date.GetHashCode();
        }

        private const int MINYEAR = 0;
        /// <summary>
        /// Upper year bound shared by MaximumDate, DatVal and ChangeYear.
        /// </summary>
        private const int MAXYEAR = 9999;

        private DateTime? m_date;
        private DateTime? m_startDate;
        private DateTime? m_endDate;
        private string m_dateString;
        /// <summary>
        /// Starts empty rather than null, unlike m_dateString.
        /// </summary>
        private string m_dateType = string.Empty;

        // The year field has the value 0-8099 status.
        private const uint YEARMASK = 0x1FFF << 9;			// 13 bits
        private const uint MONTHMASK = 0xf << 5;			//  4 bits
        private const uint DAYMASK = 0x1f;			//  5 bits
    }
}
