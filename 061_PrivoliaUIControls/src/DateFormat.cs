/*
 * Turns dates into display text and parses typed text back into dates, using one format strategy
 * chosen from the shared support settings. When a company is open, the stored short or long
 * setting picks one of the nested FormatADate subclasses. Otherwise the Windows short date pattern
 * is read from the profile and matched to a short format. Formatting fills day, month and year
 * strings on the strategy, then joins them in the subclass's order with its separators. Parsing
 * splits text into up to three tagged fields, lets the subclass's preferred order decide which
 * field is the day, month and year, expands two-digit years, and checks month lengths and leap
 * years.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Windows.Forms;

namespace Privolia.UI.Controls
{
    /// <summary>
    /// This class is meant to handle formatting issues for display and
    ///  user entry of dates.
    /// </summary>
    public class DateFormat
    {
        //DateFormat class variables
        public const int DEFAULTSHORTDATE = 2;
        /// <summary>
        /// DEFAULTSHORTDATE 2 and this separator 1 select MM_DD_YYYY with SLASH. That pair is the
        /// fallback when the Windows pattern matches no known layout. DEFAULTLONGDATE 2 would
        /// select MMM_DD_YYYY.
        /// </summary>
        public const int DEFAULTSHORTSEPARATOR = 1;
        public const int DEFAULTLONGDATE = 2;
        
        /// <summary>
        /// Short layout codes, read by CreateShortDateFormat and returned by FindMatchFormatType,
        /// where 0 means that no layout matched.
        /// </summary>
        public const int MM_DD_YY = 1;
        public const int MM_DD_YYYY = 2;
        public const int DD_MM_YY = 3;
        public const int DD_MM_YYYY = 4;
        public const int YY_MM_DD = 5;
        public const int YYYY_MM_DD = 6;

        /// <summary>
        /// Separator codes stored by ShortDateFormat and turned into text by GetSeparator; any
        /// other code prints as an underscore.
        /// </summary>
        public const int SLASH = 1;
        public const int DASH = 2;
        public const int PERIOD = 3;
        public const int ASPACE = 4;


        /// <summary>
        /// Long layout codes for CreateLongDateFormat. They reuse the numbers of the short codes,
        /// so the factory that receives a code decides what it means.
        /// </summary>
        public const int MMM_DD_YY = 1;
        public const int MMM_DD_YYYY = 2;
        public const int DD_MMM_YY = 3;
        public const int DD_MMM_YYYY = 4;
        /// <summary>
        /// GetLanguageCode results are cast to these values (ENGLISH 0, SPANISH 1, FRENCH 2), and
        /// LongDateFormat casts them back to int for the month-name lookup.
        /// </summary>
        public enum LANGUAGE
        {
            ENGLISH,
            SPANISH,
            FRENCH
        }

        /// <summary>
        /// Field type tags that ReadDate stores next to each value. Numeric fields are tagged 0, a
        /// typed month name MONTH and a defaulted year YEAR. The order resolvers treat a field
        /// tagged 2 as a fixed month.
        /// </summary>
        public const short DAY = 1;
        public const short MONTH = 2;
        public const short YEAR = 3;

        /// <summary>
        /// Active strategy behind every instance formatting call and DateFormatString.
        /// </summary>
        private FormatADate m_format;
        /// <summary>
        /// Creates the default DateFormat.
        /// </summary>
        public DateFormat()
        {
            // The strategy is chosen once, so later changes to the settings don't reach this
            // instance unless Format is reassigned.
            m_format = CreateDateFormat(UseLongDate);
        }

        public virtual string DateFormatString
        {
            // Pattern text of the active strategy, e.g. MM/DD/YYYY for the default short format
            // with a slash.
            get { return m_format.DateFormat; }
        }

        /// <summary>
        /// If true, long date format is required.
        /// </summary>
        protected bool UseLongDate
        {
            get
            {
                // Read from the shared support instance on every access, not cached.
                return Sage50UIControlSupport.Instance.UseLongDateOnScreen();
            }
        }

        /// <summary>
        /// We are now using dynamic date formatting.
        ///  The entire parsing/formatting tasks
        /// will now be done in this class.
        /// </summary>
        protected object Format
        {
            get
            {
                return m_format;
            }
            set
            {
                // The cast throws InvalidCastException for anything that is not a FormatADate, so
                // callers must pass one, such as a value read from this property.
                m_format = (FormatADate)value;
            }
        }
        /// <summary>
        /// Updated. Check date validity.
        /// </summary>
        /// <param name="dateString"></param>
        /// <returns></returns>
        public static bool IsValidDate(string dateString)
        {
            bool valid = false;
            // Keeps only the validity flag; blank text counts as valid here.
            IsValidDate(dateString, ref valid);
            return valid;
        }
        /// <summary>
        /// Parse the date and verified if it's a valid date.
        /// </summary>
        /// <param name="dateStr"></param>
        /// <param name="isValid"></param>
        /// <returns></returns>
        public static DateTime? IsValidDate(string dateStr, ref bool isValid)
        {
            DateFormat.FormatADate dateFormat;
            DateTime? date = new DateTime();
            // Working copy that gets spaces inserted if the text is retried as bare digits.
            string tempDateString = dateStr;
            //
            // First try parsing according to current date format.
            //
            dateFormat = CreateDateFormat(Sage50UIControlSupport.Instance.UseLongDateOnScreen());
            // Blank input means "no date": it is valid, gives a null result, and is never parsed.
            if (Sage50UIControlSupport.IsStringAllBlanks(tempDateString))
            {
                isValid = true;
                return null;

            }
            // First attempt with the parser of a freshly built current format, which allows any
            // punctuation or spaces between fields.
            date = dateFormat.StrToDate(dateStr, ref isValid);
            if (isValid)
                return date;
            //
            // Process as only digits.
            //
            if (!(IsAllDigits(dateStr) && (dateStr.Length == 6 || dateStr.Length == 8)))
                return null;
            // Only 6 or 8 bare digits are retried, split into three fields with spaces. In a
            // year-first format, 8 digits split 4-2-2, so 12345678 becomes 1234 56 78. Every other
            // case splits 2-2-rest: 123456 becomes 12 34 56 and 12345678 becomes 12 34 5678. The
            // later position is inserted first so that the earlier index still points into
            // unshifted text.
            if (dateStr.Length == 8 && dateFormat.BeginWithYear())
            {
                tempDateString = tempDateString.Insert(6, " ");
                tempDateString = tempDateString.Insert(4, " ");
            }
            else
            {
                tempDateString = tempDateString.Insert(4, " ");
                tempDateString = tempDateString.Insert(2, " ");
            }
            // If this second parse fails, isValid is false and the value returned is today's date,
            // so callers must read the flag, not the result.
            date = dateFormat.StrToDate(tempDateString, ref isValid);
            return date;
        }
        /// <summary>
        /// Format a Date as a string with Current Language.
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public string FormatDate(SimplyBaseDate date)
        {
            // The language is the support instance's language code cast to LANGUAGE.
            return FormatDate(date, (LANGUAGE)Sage50UIControlSupport.Instance.GetLanguageCode());
        }
        /// <summary>
        /// Format a Date as a string.
        /// </summary>
        /// <param name="date"></param>
        /// <param name="language"></param>
        /// <returns></returns>
        public string FormatDate(SimplyBaseDate date, LANGUAGE language)
        {
            return FormatDate(date.Date, language);
        }
        /// <summary>
        /// Get the formatted time for datatime value.
        /// Use the DateTime.ToString() method. 
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public string GetFormattedTime(DateTime? dateTime)
        {
            // Empty string when there is no value; otherwise 24-hour hours and minutes, such as
            // 14:05.
            string theTimeStr = string.Empty;
            if (dateTime.HasValue)
            {
                theTimeStr = dateTime.HasValue ? dateTime.Value.ToString("HH:mm") : null;
            }
            return theTimeStr;
        }
        /// <summary>
        /// Format DateTime? as a string with current language.
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public string FormatDate(DateTime? date)
        {
            return FormatDate(date, (LANGUAGE)Sage50UIControlSupport.Instance.GetLanguageCode());
        }
        /// <summary>
        /// Format date with provided display format and append the time
        /// like <see cref="GetFormattedTime(DateTime?)"/>
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public string FormatDateWithTime(DateTime? dateTime)
        {
            // Date and time are joined by a single space, which appears even when either part is
            // empty.
            return FormatDate(dateTime) + " " + GetFormattedTime(dateTime);
        }
        /// <summary>
        /// Format DateTime? as a string.
        /// </summary>
        /// <param name="date"></param>
        /// <param name="language"></param>
        /// <returns></returns>
        public string FormatDate(DateTime? date, LANGUAGE language)
        {
            // Dates rejected by the basic-range check format as an empty string; otherwise month,
            // day and year go to the active strategy.
            if (SimplyBaseDate.InBasicRange(date))
                return m_format.FormatDate(date.Value.Month, date.Value.Day, date.Value.Year, language);
            return "";

        }
        /// <summary>
        /// format the date passed as integers
        /// </summary>
        /// <param name="month">integer month</param>
        /// <param name="day">integer day</param>
        /// <param name="year">integer year</param>
        /// <returns>string representing the month, day and year in the current format</returns>
        public string FormatDate(int month, int day, int year)
        {
            // No range check here. FormatADate.FormatDate still returns an empty string for an
            // out-of-range date, and the DateTime constructor throws for impossible parts such as
            // month 13.
            return m_format.FormatDate(month, day, year, (LANGUAGE)Sage50UIControlSupport.Instance.GetLanguageCode());
        }
        /// <summary>
        /// Create the default date format.
        /// </summary>
        /// <param name="useLongDate"></param>
        /// <returns></returns>
        protected static FormatADate CreateDateFormat(bool useLongDate)
        {
            // With a company open, the company settings choose the format. Otherwise the Windows
            // short pattern is used and the long-date flag has no effect.
            if (Sage50UIControlSupport.Instance.IsCompanyOpend())
                return CreateIndividualDateFormat(useLongDate);
            return GetWindowsShortFormat();
        }
        /// <summary>
        /// Create a specific long date format based are type.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        protected static FormatADate CreateLongDateFormat(int type)
        {
            // Unknown codes, including 0, fall back to MMM_DD_YYYY.
            switch (type)
            {
                case DateFormat.MMM_DD_YY:
                    return new MMM_DD_YYLongDateFormat();
                case DateFormat.MMM_DD_YYYY:
                    return new MMM_DD_YYYYLongDateFormat();
                case DateFormat.DD_MMM_YY:
                    return new DD_MMM_YYLongDateFormat();
                case DateFormat.DD_MMM_YYYY:
                    return new DD_MMM_YYYYLongDateFormat();
                default:
                    return new MMM_DD_YYYYLongDateFormat();
            }
        }
        /// <summary>
        /// Create a specific short date format based on type and separator.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="separator"></param>
        /// <returns></returns>
        protected static FormatADate CreateShortDateFormat(int type, int separator)
        {
            ShortDateFormat format;

            // Codes outside 1 to 6 fall back to MM_DD_YYYY, which also has its own case.
            switch (type)
            {
                case MM_DD_YY:
                    format = new MM_DD_YYShortDateFormat();
                    break;
                case DD_MM_YY:
                    format = new DD_MM_YYShortDateFormat();
                    break;
                case DD_MM_YYYY:
                    format = new DD_MM_YYYYShortDateFormat();
                    break;
                case YYYY_MM_DD:
                    format = new YYYY_MM_DDShortDateFormat();
                    break;
                case MM_DD_YYYY:
                    format = new MM_DD_YYYYShortDateFormat();
                    break;
                case YY_MM_DD:
                    format = new YY_MM_DDShortDateFormat();
                    break;
                default:
                    format = new MM_DD_YYYYShortDateFormat();
                    break;
            }
            // The separator code is stored without a check, so an unknown code later prints as an
            // underscore.
            format.SetSeparator(separator);
            return format;
        }

        private static bool IsAllDigits(string dateStr)
        {
            int i;
            // Empty text returns false rather than counting as all digits.
            if ((dateStr.Length == 0))
                return false;
            for (i = 0; i < dateStr.Length; i++)
            {
                if (!Char.IsDigit(dateStr, i))
                    return false;
            }
            return true;
        }

        private static int FindMatchFormatType(string toCheck, string separator)
        {
            // Four-digit years are checked before two-digit ones, because a pattern such as
            // MM/DD/YYYY also contains MM/DD/YY and would otherwise match the shorter layout. Each
            // layout accepts doubled or single letters, so D.M.YYYY gives DD_MM_YYYY. The text
            // must be upper case, as GetWindowsShortFormat supplies it.
            if (toCheck.IndexOf("MM" + separator + "DD" + separator + "YYYY") >= 0 ||
                toCheck.IndexOf("M" + separator + "D" + separator + "YYYY") >= 0)
                return MM_DD_YYYY;

            if (toCheck.IndexOf("MM" + separator + "DD" + separator + "YY") >= 0 ||
                toCheck.IndexOf("M" + separator + "D" + separator + "YY") >= 0)
                return MM_DD_YY;

            if (toCheck.IndexOf("DD" + separator + "MM" + separator + "YYYY") >= 0 ||
                 toCheck.IndexOf("D" + separator + "M" + separator + "YYYY") >= 0)
                return DD_MM_YYYY;

            if (toCheck.IndexOf("DD" + separator + "MM" + separator + "YY") >= 0 ||
                toCheck.IndexOf("D" + separator + "M" + separator + "YY") >= 0)
                return DD_MM_YY;

            if (toCheck.IndexOf("YYYY" + separator + "MM" + separator + "DD") >= 0 ||
                toCheck.IndexOf("YYYY" + separator + "M" + separator + "D") >= 0)
                return YYYY_MM_DD;

            if (toCheck.IndexOf("YY" + separator + "MM" + separator + "DD") >= 0 ||
                toCheck.IndexOf("YY" + separator + "M" + separator + "D") >= 0)
                return YY_MM_DD;

            // No known layout appears in the pattern, e.g. one that spells the month with three
            // letters.
            return 0;
        }

        private static FormatADate GetWindowsShortFormat()
        {
            System.Text.StringBuilder str = new System.Text.StringBuilder();

            // Reads the short date pattern from the intl section of the Windows profile, with
            // MM/DD/YYYY as the default, then upper-cases it so that FindMatchFormatType's letter
            // patterns can match.
            Win32Invoke.GetProfileString("intl", "sShortDate", "MM/DD/YYYY", str, 256);
            string shortDateFormat = str.ToString().ToUpper();
            string separator = "";
            int separatorType = -1;
            int dateStorageType = 0;

            // The first separator found in the order slash, dash, period, space wins. IndexOf > 0
            // ignores a separator at the very first position.
            if (shortDateFormat.IndexOf("/") > 0)
            {
                separator = "/";
                separatorType = SLASH;
            }
            else if (shortDateFormat.IndexOf("-") > 0)
            {
                separator = "-";
                separatorType = DASH;
            }
            else if (shortDateFormat.IndexOf(".") > 0)
            {
                separator = ".";
                separatorType = PERIOD;
            }
            else if (shortDateFormat.IndexOf(" ") > 0)
            {
                separator = " ";
                separatorType = ASPACE;
            }
            // With no separator found, or a pattern FindMatchFormatType cannot place, the result
            // is the MM/DD/YYYY slash default.
            if (separator != "")
                dateStorageType = FindMatchFormatType(shortDateFormat, separator);
            if (dateStorageType != 0)
                return CreateShortDateFormat(dateStorageType, separatorType);
            return CreateShortDateFormat(DEFAULTSHORTDATE, DEFAULTSHORTSEPARATOR);
        }
        private static FormatADate CreateIndividualDateFormat(bool useLong)
        {
            FormatADate format;

            // Long and short codes come from separate settings on the support instance, and only
            // the short setting has a separator.
            if (useLong)
                format = CreateLongDateFormat(Sage50UIControlSupport.Instance.LongDateFormat);
            else
                format = CreateShortDateFormat(Sage50UIControlSupport.Instance.ShortDateFormat, Sage50UIControlSupport.Instance.ShortDateSeparator);
            return format;
        }
        /// <summary>
        /// 
        /// </summary>
        protected abstract class FormatADate
        {
            /// <summary>
            /// Date parts that FormatDate builds for the subclasses' member methods. Each
            /// FormatDate call overwrites them, so the printed result depends on them being set in
            /// that same call.
            /// </summary>
            private string m_monthString;
            private string m_yearString;
            private string m_dayString;
            /// <summary>
            /// Field order codes produced by the GetActualFormatFor methods and consumed by
            /// ConstructDate; -1 means the fields fit no order.
            /// </summary>
            private const short mdy = 0;
            private const short dmy = 1;
            private const short ymd = 2;
            private const short myd = 3;
            private const short dym = 4;
            private const short ydm = 5;

            /// <summary>
            /// Pattern text shown to users, built by each concrete class.
            /// </summary>
            public abstract string DateFormat { get; }

            /// <summary>
            /// When true, FormatDate prints only the last two digits of the year.
            /// </summary>
            protected abstract bool Is2DigitYear { get; }
            /// <summary>
            /// This method should return parsing result of raw date.
            /// </summary>
            /// <param name="rawDate"></param>
            /// <returns>Day month year</returns>
            protected abstract short GetActualFormat(ArrayList rawDate);
            /// <summary>
            /// Sets MonthString for FormatDate: two digits in short formats, a looked-up name in
            /// long ones.
            /// </summary>
            protected abstract void PrepareMonthString(int month, DateFormat.LANGUAGE language);
            /// <summary>
            /// FormatDate joins the three members and two separators in order, so these overrides
            /// alone decide the printed layout.
            /// </summary>
            protected abstract string FirstStringMember();

            protected abstract string SecondStringMember();

            protected abstract string ThirdStringMember();
            protected abstract string FirstSeparator();

            protected abstract string SecondSeparator();
            protected string MonthString
            {
                get
                {
                    return m_monthString;
                }
                set
                {
                    m_monthString = value;
                }
            }
            protected string DayString
            {
                get
                {
                    return m_dayString;
                }
                set
                {
                    m_dayString = value;
                }
            }
            protected string YearString
            {
                get
                {
                    return m_yearString;
                }
                set
                {
                    m_yearString = value;
                }
            }
            /// <summary>
            /// This method should indicate if current instance should begin with year.
            /// </summary>
            /// <returns></returns>
            public virtual bool BeginWithYear()
            {
                // Only year-first short formats return true. IsValidDate uses this to split 8 bare
                // digits as 4-2-2.
                return false;
            }
            //
            // Date operator methods.
            //

            /// <summary>
            /// Parse a string date according to the current date format.
            /// </summary>
            /// <param name="dateStr"></param>
            /// <param name="validDate"></param>
            /// <returns></returns>
            public DateTime? StrToDate(string dateStr, ref bool validDate)
            {
                int day = 0;
                int month = 0;
                int year = 0;
                ArrayList date = new ArrayList();
                // Cleared first so that every exit reports its own result; the assignments inside
                // the conditions record each step's outcome.
                validDate = false;
                if (validDate = ReadDate(dateStr, date))
                {
                    if (validDate = ConstructDate(date, ref day, ref month, ref year))
                        return new DateTime(year, month, day);
                }
                // Failure gives today's date with validDate false, never null.
                return DateTime.Today;
            }

            public string FormatDate(int month, int day, int year, DateFormat.LANGUAGE language)
            {
                // The DateTime constructor throws ArgumentOutOfRangeException for impossible
                // parts, such as day 31 in April, before the range check runs.
                DateTime? test = new DateTime(year, month, day);
                if (!SimplyBaseDate.InBasicRange(test))
                    return "";
                // Example with MM_DD_YYYY and a dash: month 3, day 7 and year 2045 give
                // 03-07-2045; with MM_DD_YY the year prints as 45.
                DayString = To2DigitsString(day);
                YearString = year.ToString();
                if (Is2DigitYear)
                    YearString = To2DigitsString(year);
                else
                    YearString = year.ToString();
                // The month is prepared last: long formats look it up per language, short ones
                // print two digits.
                PrepareMonthString(month, language);
                return FirstStringMember() + FirstSeparator() + SecondStringMember() + SecondSeparator() + ThirdStringMember();
            }

            /// <summary>
            /// Prefers day-month-year. A middle month with a valid day before it gives dmy; with a
            /// valid day after it, ymd. Failing that, a leading month with a day next to it gives
            /// mdy, and otherwise a trailing month gives ydm. A position counts as a month only
            /// when the neighbours tested alongside it are not tagged 2. Example: 12 5 45 gives
            /// dmy, the 12th of May 1945.
            /// </summary>
            protected short GetActualFormatForDMY(ArrayList rawDate)
            {
                if (IsMonth(GetValueByIndex(1, rawDate)) && (GetTypeByIndex(0, rawDate) != 2) && (GetTypeByIndex(2, rawDate) != 2))
                {
                    // Then the format could be DayMonthYear or YearMonthDay
                    if (IsDay(GetValueByIndex(0, rawDate)))
                        return dmy;
                    else if (IsDay(GetValueByIndex(2, rawDate)))
                        return ymd;
                }
                if (IsMonth(GetValueByIndex(0, rawDate)) && GetTypeByIndex(1, rawDate) != 2 && GetTypeByIndex(2, rawDate) != 2)
                {
                    // Then the format could be MonthDayYear or MonthYearDay.
                    if (IsDay(GetValueByIndex(1, rawDate)))
                        return mdy;
                }
                else if (IsMonth(GetValueByIndex(2, rawDate)))
                    return ydm;
                // -1 makes ConstructDate reject the text.
                return -1;
            }

            /// <summary>
            /// Same resolution, but month-day-year is preferred: 12 5 45 gives mdy, the 5th of
            /// December. A typed name, as in 5 Mar 45 (tags 0, 2, 0), fails the first branch
            /// because its neighbour is tagged 2, and it resolves to dmy under every preference.
            /// </summary>
            protected short GetActualFormatForMDY(ArrayList rawDate)
            {
                if (IsMonth(GetValueByIndex(0, rawDate)) && (GetTypeByIndex(1, rawDate) != 2) && (GetTypeByIndex(2, rawDate) != 2))
                {
                    // Then the format could be MonthDayYear or MonthYearDay.
                    if (IsDay(GetValueByIndex(1, rawDate)))
                        return mdy;
                }
                else if (IsMonth(GetValueByIndex(1, rawDate)) && (GetTypeByIndex(0, rawDate) != 2) && (GetTypeByIndex(2, rawDate) != 2))
                {
                    // Then the format could be DayMonthYear or YearMonthDay
                    if (IsDay(GetValueByIndex(0, rawDate)))
                        return dmy;
                    else if (IsDay(GetValueByIndex(2, rawDate)))
                        return ymd;
                }
                else if (IsMonth(GetValueByIndex(2, rawDate)))
                    return ydm;
                return -1;
            }

            /// <summary>
            /// Prefers year-month-day. A middle month with a valid day after it gives ymd, and with
            /// a day before it, dmy. A trailing month with a day in the middle gives ydm; otherwise
            /// a leading month gives mdy. Example: 45 5 12 gives ymd, the 12th of May 1945.
            /// </summary>
            protected short GetActualFormatForYMD(ArrayList rawDate)
            {
                if (IsMonth(GetValueByIndex(1, rawDate)) && (GetTypeByIndex(0, rawDate) != 2) && (GetTypeByIndex(2, rawDate) != 2))
                {
                    // Then the format could be DayMonthYear or YearMonthDay
                    if (IsDay(GetValueByIndex(2, rawDate)))
                        return ymd;
                    else if (IsDay(GetValueByIndex(0, rawDate)))
                        return dmy;
                }
                else if (IsMonth(GetValueByIndex(2, rawDate)) && (GetTypeByIndex(0, rawDate) != 2) && (GetTypeByIndex(1, rawDate) != 2))
                {
                    // Then the format could be YearDayMonth or YearMonthDay
                    if (IsDay(GetValueByIndex(1, rawDate)))
                        return ydm;
                }
                else if (IsMonth(GetValueByIndex(0, rawDate)))
                    return mdy;
                return -1;
            }
            /// <summary>
            /// Get a string formed with 2 digits.
            /// Exp. date = 9 --> "09"
            /// Exp. date = 999 --> "99"
            /// </summary>
            /// <param name="number"></param>
            /// <returns></returns>
            protected string To2DigitsString(int number)
            {
                // Pads a single digit with a zero and keeps the last two digits of longer numbers,
                // so year 1907 prints as 07.
                string str = number.ToString();
                if (str.Length == 1)
                    return "0" + str;
                else if (str.Length > 2)
                    return str.Substring(str.Length - 2, 2);
                return str;
            }
            /// <summary>
            /// Combine the cHelper->GetField ...
            /// </summary>
            /// <param name="toSearch"></param>
            /// <param name="field"></param>
            /// <param name="isAlpha"></param>
            /// <param name="value"></param>
            /// <returns></returns>
            private int GetField(string toSearch, ref string field, ref bool isAlpha, ref int value)
            {
                // Reads one field from the start of toSearch and returns the position just past
                // it; ReadDate adds this to its running index. Empty input returns 0 with an empty
                // field.
                if (toSearch.Length == 0)
                {
                    // Not found.
                    field =  "";
                    isAlpha = true;
                    value = 0;
                    return 0;
                }
                int  currentPos = 0;
                // Skips the punctuation and spaces before the field.
                for (currentPos = 0; currentPos < toSearch.Length; currentPos++)
                {
                    if (Char.IsLetterOrDigit(toSearch, currentPos))
                        break;
                }
                // Only separators remain, so the field is empty and ReadDate stops; isAlpha and
                // value keep their earlier values.
                if (currentPos == toSearch.Length)
                {
                    field = "";
                    return currentPos;
                }
                bool isDigit = false;
                //Check the char type which is alpha or digit.
                isDigit = Char.IsDigit(toSearch, currentPos);
                int fieldLen;
                // A field is a run of the same kind as its first character, digits or letters, so
                // 12Mar gives 12 and then Mar.
                for (fieldLen = currentPos + 1; fieldLen < toSearch.Length; fieldLen++)
                {
                    if ((isDigit) ? (!Char.IsDigit(toSearch, fieldLen)) : (!Char.IsLetter(toSearch, fieldLen)))
                        break;
                }
                int actualFieldLength = fieldLen - currentPos;
                field = toSearch.Substring(currentPos, actualFieldLength);
                if (isDigit)
                {
                    isAlpha = false;
                    // A digit run too long for a long becomes 0. Values above 9999 become 10000 so
                    // that IsYear rejects them, and all smaller values fit the short conversion.
                    long year = 0;
                    try
                    {
                        year = Convert.ToInt64(field);
                    }
                    catch (OverflowException)
                    {
                        year = 0;
                    }
                    if (year > DateTime.MaxValue.Year)
                        value = DateTime.MaxValue.Year + 1;
                    else
                        value = Convert.ToInt16(year);
                }
                else
                {
                    isAlpha = true;
                    value = 0;
                }
                // Relative to toSearch, which ReadDate always sets to the unread rest of the
                // original text.
                return fieldLen;
            }

            /// <summary>
            /// Matches a name by prefix, ignoring case, against English, French and Spanish month
            /// names in that order, returning 1 to 12 or 0. Input under 3 letters never matches,
            /// and input longer than a name must equal all of it. Example: Jui hits juin at index
            /// 17 before juillet, giving 18 - 12 = 6; Enero at index 24 gives 25 - 24 = 1.
            /// </summary>
            private int StrToMonth(string monName)
            {
                int len = monName.Length;
                int monLen;
                string[] months = { "January", "February", "March", "April", "May", "June", "July", "August","September","October", "November", "December",
                    "janvier", "février" , "mars" , "avril" , "mai" , "juin" , "juillet" , "août" , "septembre" , "octobre" , "novembre" , "décembre",
                    "Enero","Febrero","Marzo","Abril","Mayo","Junio","Julio","Agosto","Septiembre","Octubre","Noviembre","Diciembre"};

                if (len < 3)
                    return 0;
                string testName = monName.ToUpper();
                for ( int monIndex = 0; monIndex < months.GetLength(0); monIndex++ )
                {
                    // The prefix is as long as the shorter of input and name, so Marzo is compared
                    // with all of March, fails, and matches the Spanish Marzo, giving 3.
                    monLen = System.Math.Min(len, months[monIndex].Length);
                    string fullMonth = months[monIndex].Substring(0, monLen).ToUpper();
                    if (testName.CompareTo(fullMonth) == 0)
                    {
                        monIndex++;
                        if (monIndex > 24)
                            monIndex -= 24;
                        else if (monIndex > 12)
                            monIndex -= 12;
                        return monIndex;//return month value found
                    }
                } // for each month
                return 0;
            }

            /// <summary>
            /// Fills list with value/tag pairs, the value at an even position and its tag right
            /// after, for at most three fields. Numeric fields are checked by position: the first
            /// and third must pass IsYear, the second IsDay. A month name counts as a field at any
            /// position. Text after the third field is ignored.
            /// </summary>
            private bool ReadDate(string dateStr, ArrayList list)
            {
                short count;
                int value = 0;
                string field = "";
                bool found, alreadyFoundMonth;
                bool isAlpha = false;
                count = 0;
                found = false;
                alreadyFoundMonth = false;
                int index = 0;
                string toSearch = dateStr;
                while ((count < 3) && (!found) && index < dateStr.Length)
                {
                    index += GetField(toSearch, ref field, ref isAlpha, ref value);
                    // toSearch is rebuilt as the unread rest of the original text.
                    toSearch = dateStr.Substring(index, dateStr.Length - index);
                    if (field.Length == 0)
                        break;
                    if (isAlpha && alreadyFoundMonth)
                        return false; // Only one alphabetic month name allowed per date.

                    if (isAlpha)
                    {
                        alreadyFoundMonth = true; // Can only have m=one month name per date.
                        int toAppend = StrToMonth(field);
                        // A word that names no month rejects the whole text.
                        if (toAppend == 0)
                            return false;
                        // Add the value and the PNType.
                        list.Add(toAppend);
                        list.Add(MONTH);

                        count++;
                    }
                    else
                    {
                        // count is the field's position, and a month name read earlier counts too.
                        switch (count)
                        {
                            case 0:
                            case 2:
                                if (!IsYear(value)) // use the C++ IsYear  fungtion
                                    return false;
                                break;
                            case 1: // second field
                                if (!IsDay(value))
                                    return false; // use the C++ IsDay function
                                break;
                        }
                        // Add the value and the value type to the list.
                        list.Add(value);
                        // Numeric tags are boxed as int 0, while MONTH and YEAR are boxed as
                        // short; GetTypeByIndex converts either kind.
                        list.Add(0);
                        count++;
                    }
                }
                // One field alone is not a date. Two fields get the support instance's default
                // year as a third pair tagged YEAR, so 25/12 reads as 25, 12 and that year.
                if (count < 2)
                    return false; // More time fields are missing.
                if (count == 2)
                {
                    list.Add(Sage50UIControlSupport.Instance.GetDefaultYear());
                    list.Add(YEAR);
                }
                return true;
            }
            private bool IsDay(int d)
            {
                return (d >= 1 && d <= 31);
            }
            private bool IsMonth(int m)
            {
                return (m >= 1 && m <= 12); // Month 1 = Jan ... 12 = Dec
            }
            private bool IsYear(int y)
            {
                // Accepts 0 to 99 and 1900 to 9999; values from 100 to 1899 are rejected.
                return ((y >= 0 && y <= 99) || (y >= 1900 && y <= 9999));
            }

            private int GetValueByIndex(int index, ArrayList rawDate)
            {

                // Field n sits at position 2n; the unboxing cast needs the stored value to be a
                // boxed int.
                return (int)rawDate[index * 2];
            }
            /// <summary>
            /// Replaces only the value of field index, keeping its tag in place.
            /// </summary>
            private void UpdateValueByIndex(int value, int index, ArrayList rawDate)
            {
                int actualIndex = index * 2;
                rawDate.RemoveAt(actualIndex);
                rawDate.Insert(actualIndex, value);
            }
            private short GetTypeByIndex(int index, ArrayList rawDate)
            {

                // Convert.ToInt16 accepts both the int 0 tag and the short MONTH and YEAR tags,
                // where a direct unboxing cast would throw for one of them.
                return Convert.ToInt16(rawDate[index * 2 + 1]);
            }
            private int CheckYear(int year)
            {
                int tempYear = year;
                // Two-digit pivot: 0 to 30 become 2000 to 2030, and 31 to 99 become 1931 to 1999.
                // Four-digit years are unchanged.
                if (year <= 30)
                    tempYear += 2000;
                else if (year < 100)
                    tempYear += 1900;
                return tempYear;
            }
            private void CheckYearByIndex(int index, ArrayList rawDate)
            {
                int changedYear = CheckYear(GetValueByIndex(index, rawDate));
                UpdateValueByIndex(changedYear, index, rawDate);
            }

            private bool ConstructDate(ArrayList rawDate, ref int day, ref int month, ref int year)
            {
                // The subclass picks the order from its preference. The year field is expanded
                // before the values are read out, so TestDate checks the expanded year.
                short theFormat = GetActualFormat(rawDate);
                if (-1 == theFormat)
                    return false;
                switch (theFormat)
                {
                    case mdy:
                    case dmy:
                        CheckYearByIndex(2, rawDate);
                        break;
                    case ymd:
                    case ydm:
                        CheckYearByIndex(0, rawDate);
                        break;
                }
                // Maps field positions to day, month and year for the chosen order; any other
                // order code is read as year, day, month.
                switch (theFormat)
                {
                    case dmy:
                        day = GetValueByIndex(0, rawDate);
                        month = GetValueByIndex(1, rawDate);
                        year = GetValueByIndex(2, rawDate);
                        break;
                    case ymd:
                        day = GetValueByIndex(2, rawDate);
                        month = GetValueByIndex(1, rawDate);
                        year = GetValueByIndex(0, rawDate);
                        break;
                    case mdy:
                        day = GetValueByIndex(1, rawDate);
                        month = GetValueByIndex(0, rawDate);
                        year = GetValueByIndex(2, rawDate);
                        break;
                    case ydm:
                        day = GetValueByIndex(1, rawDate);
                        month = GetValueByIndex(2, rawDate);
                        year = GetValueByIndex(0, rawDate);
                        break;
                    default:
                        day = GetValueByIndex(1, rawDate);
                        month = GetValueByIndex(2, rawDate);
                        year = GetValueByIndex(0, rawDate);
                        break;
                }
                // This final check decides validDate in StrToDate, and with it whether a DateTime
                // is built.
                return TestDate(day, month, year);
            }
            private bool TestDate(int day, int month, int year)
            {
                // leapError stays true while the day fits the month; months not listed here get
                // only the 1 to 31 check in the return.
                bool leapError = true;
                switch (month)
                {
                    case 2:
                        // Leap rule: a year divisible by 4 gives 29 days, except centuries, which
                        // must be divisible by 400. So 1900 allows 28 and 2000 allows 29.
                        if ((year % 4) == 0)
                            if ((year % 100) == 0)
                                if ((year % 400) == 0)
                                    leapError = (day <= 29);
                                else
                                    leapError = (day <= 28);
                            else
                                leapError = (day <= 29);
                        else
                            leapError = (day <= 28);
                        break;
                    case 4:
                    case 6:
                    case 9:
                    case 11:
                        // April, June, September and November allow 30 days.
                        leapError = (day <= 30);
                        break;
                    case 3:
                        break;
                    case 5:
                        break;
                }
                return ((IsDay(day)) && leapError && (IsMonth(month)) && (IsYear(year)));
            }
        }
        /// <summary>
        /// 
        /// </summary>
        protected abstract class ShortDateFormat : FormatADate
        {
            /// <summary>
            /// Separator code from the SLASH to ASPACE constants. SetSeparator and SeparatorCode
            /// both write it; left unset it is 0, which prints as an underscore.
            /// </summary>
            int m_separator;
            protected int SeparatorCode
            {
                set { m_separator = value; }
                get { return m_separator; }
            }
            public void SetSeparator(int separator)
            {
                m_separator = separator;
            }


            /// <summary>
            /// Short formats put the same separator between both pairs of fields.
            /// </summary>
            protected override string FirstSeparator()
            {
                return GetSeparator();
            }

            protected override string SecondSeparator()
            {
                return GetSeparator();
            }

            /// <summary>
            /// Short formats print the month as two digits whatever the language, so 3 becomes 03.
            /// </summary>
            protected override void PrepareMonthString(int month, DateFormat.LANGUAGE language)
            {
                MonthString = To2DigitsString(month);
            }

            protected string GetSeparator()
            {
                switch (m_separator)
                {
                    case SLASH:
                        return "/";
                    case DASH:
                        return "-";
                    case PERIOD:
                        return ".";
                    case ASPACE:
                        return " ";
                    default:
                        return "_";
                }
            }
        }
        /// <summary>
        /// 
        /// </summary>
        protected abstract class MDYShortDateFormat : ShortDateFormat
        {
            /// <summary>
            /// Prints month, day, year; ambiguous typed input is resolved month first.
            /// </summary>
            protected override string FirstStringMember()
            {
                return MonthString;
            }
            protected override string SecondStringMember()
            {
                return DayString;
            }
            protected override string ThirdStringMember()
            {
                return YearString;
            }
            protected override short GetActualFormat(ArrayList rawDate)
            {
                return GetActualFormatForMDY(rawDate);
            }
        }
        /// <summary>
        /// 
        /// </summary>
        protected abstract class DMYShortDateFormat : ShortDateFormat
        {
            /// <summary>
            /// Prints day, month, year; ambiguous typed input is resolved day first.
            /// </summary>
            protected override string FirstStringMember()
            {
                return DayString;
            }
            protected override string SecondStringMember()
            {
                return MonthString;
            }
            protected override string ThirdStringMember()
            {
                return YearString;
            }
            protected override short GetActualFormat(ArrayList rawDate)
            {
                return GetActualFormatForDMY(rawDate);
            }
        }
        /// <summary>
        /// 
        /// </summary>
        protected abstract class YMDShortDateFormat : ShortDateFormat
        {
            /// <summary>
            /// Year-first short formats also make IsValidDate split 8 bare digits as year, month,
            /// day.
            /// </summary>
            public override bool BeginWithYear()
            {
                return true;
            }
            protected override string FirstStringMember()
            {
                return YearString;
            }
            protected override string SecondStringMember()
            {
                return MonthString;
            }
            protected override string ThirdStringMember()
            {
                return DayString;
            }
            protected override short GetActualFormat(ArrayList rawDate)
            {
                return GetActualFormatForYMD(rawDate);
            }
        }
        /// <summary>
        /// 
        /// </summary>
        protected abstract class LongDateFormat : FormatADate
        {
            /// <summary>
            /// Long formats separate the first two parts with a space and put a comma and space
            /// before the year.
            /// </summary>
            protected override string FirstSeparator()
            {
                return " ";
            }

            protected override string SecondSeparator()
            {
                return ", ";
            }

            protected override string ThirdStringMember()
            {
                return YearString;
            }

            protected override void PrepareMonthString(int month, DateFormat.LANGUAGE myLanguage)
            {
                // Month names come from the support instance's Months strings for the chosen
                // language, with a fixed key per month. FormatDate's DateTime constructor has
                // already rejected months outside 1 to 12.
                int languageCode = (int)myLanguage;
                switch (month)
                {
                    case 1:
                        MonthString = Sage50UIControlSupport.Instance.GetString("Months", "JAN", languageCode);
                        break;
                    case 2:
                        MonthString = Sage50UIControlSupport.Instance.GetString("Months", "FEB", languageCode);
                        break;
                    case 3:
                        MonthString = Sage50UIControlSupport.Instance.GetString("Months", "MAR", languageCode);
                        break;
                    case 4:
                        MonthString = Sage50UIControlSupport.Instance.GetString("Months", "APR", languageCode);
                        break;
                    case 5:
                        MonthString = Sage50UIControlSupport.Instance.GetString("Months", "MAY2", languageCode);
                        break;
                    case 6:
                        MonthString = Sage50UIControlSupport.Instance.GetString("Months", "JUN", languageCode);
                        break;
                    case 7:
                        MonthString = Sage50UIControlSupport.Instance.GetString("Months", "JUL", languageCode);
                        break;
                    case 8:
                        MonthString = Sage50UIControlSupport.Instance.GetString("Months", "AUG", languageCode);
                        break;
                    case 9:
                        MonthString = Sage50UIControlSupport.Instance.GetString("Months", "SEP", languageCode);
                        break;
                    case 10:
                        MonthString = Sage50UIControlSupport.Instance.GetString("Months", "OCT", languageCode);
                        break;
                    case 11:
                        MonthString = Sage50UIControlSupport.Instance.GetString("Months", "NOV", languageCode);
                        break;
                    case 12:
                        MonthString = Sage50UIControlSupport.Instance.GetString("Months", "DEC", languageCode);
                        break;
                }
            }
        }
        /// <summary>
        /// 
        /// </summary>
        protected abstract class MDYLongDateFormat : LongDateFormat
        {
            /// <summary>
            /// Prints the month name first, then the day, as in a name followed by 07, 2045.
            /// </summary>
            protected override string FirstStringMember()
            {
                return MonthString;
            }

            protected override string SecondStringMember()
            {
                return DayString;
            }

            /// <summary>
            /// Parsing still resolves ambiguous numbers month first, like the short MDY formats.
            /// </summary>
            protected override short GetActualFormat(ArrayList rawDate)
            {
                return GetActualFormatForMDY(rawDate);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        protected abstract class DMYLongDateFormat : LongDateFormat
        {
            /// <summary>
            /// Prints the day before the month name, as in 07 followed by the name and then , 2045.
            /// </summary>
            protected override string FirstStringMember()
            {
                return DayString;
            }

            protected override string SecondStringMember()
            {
                return MonthString;
            }

            protected override short GetActualFormat(ArrayList rawDate)
            {
                // Parsing resolves ambiguous numbers day first, like the short DMY formats.
                return GetActualFormatForDMY(rawDate);
            }
        }
        /// <summary>
        /// 
        /// </summary>
        protected class MM_DD_YYShortDateFormat : MDYShortDateFormat
        {
            public override string DateFormat
            {
                get
                {
                    // The separator comes from SetSeparator, giving e.g. MM-DD-YY with DASH.
                    return "MM" + GetSeparator() + "DD" + GetSeparator() + "YY";
                }
            }
            /// <summary>
            /// Only printing is affected; parsing expands two-digit input with CheckYear's pivot in
            /// every format.
            /// </summary>
            protected override bool Is2DigitYear
            {
                get { return true; }
            }
        }
        /// <summary>
        /// 
        /// </summary>
        protected class MM_DD_YYYYShortDateFormat : MDYShortDateFormat
        {
            public override string DateFormat
            {
                get
                {
                    // With the default slash this is the MM/DD/YYYY fallback pattern.
                    return "MM" + GetSeparator() + "DD" + GetSeparator() + "YYYY";
                }
            }
            protected override bool Is2DigitYear
            {
                get { return false; }
            }
        }
        /// <summary>
        /// 
        /// </summary>
        protected class DD_MM_YYShortDateFormat : DMYShortDateFormat
        {
            public override string DateFormat
            {
                get
                {
                    // With PERIOD this gives DD.MM.YY.
                    return "DD" + GetSeparator() + "MM" + GetSeparator() + "YY";
                }
            }
            protected override bool Is2DigitYear
            {
                get { return true; }
            }
        }
        /// <summary>
        /// 
        /// </summary>
        protected class DD_MM_YYYYShortDateFormat : DMYShortDateFormat
        {
            public override string DateFormat
            {
                get
                {
                    return "DD" + GetSeparator() + "MM" + GetSeparator() + "YYYY";
                }
            }
            protected override bool Is2DigitYear
            {
                get { return false; }
            }
        }
        /// <summary>
        /// 
        /// </summary>
        protected class YY_MM_DDShortDateFormat : YMDShortDateFormat
        {
            public override string DateFormat
            {
                get
                {
                    // Year first, so IsValidDate splits 8 bare digits 4-2-2 for this class too,
                    // although its year prints as two digits.
                    return "YY" + GetSeparator() + "MM" + GetSeparator() + "DD";
                }
            }
            protected override bool Is2DigitYear
            {
                get { return true; }
            }
        }
        /// <summary>
        /// 
        /// </summary>
        protected class YYYY_MM_DDShortDateFormat : YMDShortDateFormat
        {
            public override string DateFormat
            {
                get
                {
                    return "YYYY" + GetSeparator() + "MM" + GetSeparator() + "DD";
                }
            }
            protected override bool Is2DigitYear
            {
                get { return false; }
            }
        }
        /// <summary>
        /// 
        /// </summary>
        protected class MMM_DD_YYLongDateFormat : MDYLongDateFormat
        {
            public override string DateFormat
            {
                get
                {
                    // Built from the long separators, giving MMM DD, YY.
                    return "MMM" + FirstSeparator() + "DD" + SecondSeparator() + "YY";
                }
            }
            protected override bool Is2DigitYear
            {
                get { return true; }
            }
        }
        /// <summary>
        /// 
        /// </summary>
        protected class MMM_DD_YYYYLongDateFormat : MDYLongDateFormat
        {
            public override string DateFormat
            {
                get
                {
                    // Gives MMM DD, YYYY; this class is also the fallback for unknown long codes.
                    return "MMM" + FirstSeparator() + "DD" + SecondSeparator() + "YYYY";
                }
            }
            protected override bool Is2DigitYear
            {
                get { return false; }
            }
        }
        /// <summary>
        /// 
        /// </summary>
        protected class DD_MMM_YYLongDateFormat : DMYLongDateFormat
        {
            public override string DateFormat
            {
                get
                {
                    // Built from the long separators.
                    return "DD" + FirstSeparator() + "MM" + SecondSeparator() + "YY";
                }
            }
            protected override bool Is2DigitYear
            {
                get { return true; }
            }
        }
        /// <summary>
        /// 
        /// </summary>
        protected class DD_MMM_YYYYLongDateFormat : DMYLongDateFormat
        {
            public override string DateFormat
            {
                get
                {
                    return "DD" + FirstSeparator() + "MM" + SecondSeparator() + "YYYY";
                }
            }
            protected override bool Is2DigitYear
            {
                get { return false; }
            }
        }
    }
}
