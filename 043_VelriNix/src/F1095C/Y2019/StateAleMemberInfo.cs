/*
 * Holds one state's employee-count entries: a state code, plus full-time and total counts for the
 * whole year and for each of the twelve months, all kept as text. Every value lives in a
 * dependency property, so the getters and setters go through GetValue and SetValue rather than
 * backing fields. The constructor blanks all values through ClearData, and Clone copies another
 * instance one property at a time. GetAllMonthValues is the read path. getMonthValues turns each
 * pair of text entries into parsed counts with set and valid flags, and getReconciledMonthValues
 * lets any all-year entry take the place of the matching monthly one.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace VelriNix.F1095C.Y2019
{
    /// <summary>
    /// Adds the concrete properties and the month reconciliation on top of the prototype base.
    /// RegisterProperty, GetValue, SetValue, Get and EntityId are used here but are inherited
    /// rather than defined in this class.
    /// </summary>
    public class StateAleMemberInfo : VelriNix.Prototypes.StateAleMemberInfo
    {
        #region Version Overrides
        /// <summary>
        /// A new, empty dictionary is built on every read, so it never returns entries and anything
        /// added to it is lost on the next read.
        /// </summary>
        public static Dictionary<string, object> VersionOverrideProperties { get => new Dictionary<string, object>(); }
        #endregion Version Overrides

        #region Properties

        /// <summary>
        /// Used as VisualId; ClearData sets it to an empty string rather than leaving it at its
        /// registered default.
        /// </summary>
        public string StateCode 
        { 
            get => (string)GetValue(StateCodeProperty); 
            set => SetValue(StateCodeProperty, value); 
        }

        /// <summary>
        /// The all-year pair uses the same naming pattern as the months, which lets getMonthValues
        /// read it with the prefix "AllYear". When either all-year entry is non-empty, it overrides
        /// that count in every month in GetAllMonthValues.
        /// </summary>
        public string AllYearFullTimeEmpCount 
        { 
            get => (string)GetValue(AllYearFullTimeEmpCountProperty); 
            set => SetValue(AllYearFullTimeEmpCountProperty, value); 
        }

        public string AllYearTotalEmpCount 
        { 
            get => (string)GetValue(AllYearTotalEmpCountProperty); 
            set => SetValue(AllYearTotalEmpCountProperty, value); 
        }

        /// <summary>
        /// Each month has a FullTimeEmpCount and TotalEmpCount pair named with a three-letter
        /// prefix. That prefix must match the string passed to getReconciledMonthValues in
        /// GetAllMonthValues, because getMonthValues reads the values back by a name built from it.
        /// </summary>
        public string JanFullTimeEmpCount 
        { 
            get => (string)GetValue(JanFullTimeEmpCountProperty); 
            set => SetValue(JanFullTimeEmpCountProperty, value); 
        }

        public string JanTotalEmpCount 
        { 
            get => (string)GetValue(JanTotalEmpCountProperty); 
            set => SetValue(JanTotalEmpCountProperty, value); 
        }

        public string FebFullTimeEmpCount 
        { 
            get => (string)GetValue(FebFullTimeEmpCountProperty); 
            set => SetValue(FebFullTimeEmpCountProperty, value); 
        }

        public string FebTotalEmpCount 
        { 
            get => (string)GetValue(FebTotalEmpCountProperty); 
            set => SetValue(FebTotalEmpCountProperty, value); 
        }

        public string MarFullTimeEmpCount 
        { 
            get => (string)GetValue(MarFullTimeEmpCountProperty); 
            set => SetValue(MarFullTimeEmpCountProperty, value); 
        }

        public string MarTotalEmpCount 
        { 
            get => (string)GetValue(MarTotalEmpCountProperty); 
            set => SetValue(MarTotalEmpCountProperty, value); 
        }

        public string AprFullTimeEmpCount 
        { 
            get => (string)GetValue(AprFullTimeEmpCountProperty); 
            set => SetValue(AprFullTimeEmpCountProperty, value); 
        }

        public string AprTotalEmpCount 
        { 
            get => (string)GetValue(AprTotalEmpCountProperty); 
            set => SetValue(AprTotalEmpCountProperty, value); 
        }

        public string MayFullTimeEmpCount 
        { 
            get => (string)GetValue(MayFullTimeEmpCountProperty); 
            set => SetValue(MayFullTimeEmpCountProperty, value); 
        }

        public string MayTotalEmpCount 
        { 
            get => (string)GetValue(MayTotalEmpCountProperty); 
            set => SetValue(MayTotalEmpCountProperty, value); 
        }

        public string JunFullTimeEmpCount 
        { 
            get => (string)GetValue(JunFullTimeEmpCountProperty); 
            set => SetValue(JunFullTimeEmpCountProperty, value); 
        }

        public string JunTotalEmpCount 
        { 
            get => (string)GetValue(JunTotalEmpCountProperty); 
            set => SetValue(JunTotalEmpCountProperty, value); 
        }

        public string JulFullTimeEmpCount 
        { 
            get => (string)GetValue(JulFullTimeEmpCountProperty); 
            set => SetValue(JulFullTimeEmpCountProperty, value); 
        }

        public string JulTotalEmpCount 
        { 
            get => (string)GetValue(JulTotalEmpCountProperty); 
            set => SetValue(JulTotalEmpCountProperty, value); 
        }

        public string AugFullTimeEmpCount 
        { 
            get => (string)GetValue(AugFullTimeEmpCountProperty); 
            set => SetValue(AugFullTimeEmpCountProperty, value); 
        }

        public string AugTotalEmpCount 
        { 
            get => (string)GetValue(AugTotalEmpCountProperty); 
            set => SetValue(AugTotalEmpCountProperty, value); 
        }

        public string SepFullTimeEmpCount 
        { 
            get => (string)GetValue(SepFullTimeEmpCountProperty); 
            set => SetValue(SepFullTimeEmpCountProperty, value); 
        }

        public string SepTotalEmpCount 
        { 
            get => (string)GetValue(SepTotalEmpCountProperty); 
            set => SetValue(SepTotalEmpCountProperty, value); 
        }

        public string OctFullTimeEmpCount 
        { 
            get => (string)GetValue(OctFullTimeEmpCountProperty); 
            set => SetValue(OctFullTimeEmpCountProperty, value); 
        }

        public string OctTotalEmpCount 
        { 
            get => (string)GetValue(OctTotalEmpCountProperty); 
            set => SetValue(OctTotalEmpCountProperty, value); 
        }

        public string NovFullTimeEmpCount 
        { 
            get => (string)GetValue(NovFullTimeEmpCountProperty); 
            set => SetValue(NovFullTimeEmpCountProperty, value); 
        }

        public string NovTotalEmpCount 
        { 
            get => (string)GetValue(NovTotalEmpCountProperty); 
            set => SetValue(NovTotalEmpCountProperty, value); 
        }

        public string DecFullTimeEmpCount 
        { 
            get => (string)GetValue(DecFullTimeEmpCountProperty); 
            set => SetValue(DecFullTimeEmpCountProperty, value); 
        }

        public string DecTotalEmpCount 
        { 
            get => (string)GetValue(DecTotalEmpCountProperty); 
            set => SetValue(DecTotalEmpCountProperty, value); 
        }

        #endregion Properties

        /// <summary>
        /// Calling ClearData after the base constructor means a new instance holds empty strings in
        /// all 27 properties. getMonthValues therefore treats each of them as not set until
        /// something is assigned.
        /// </summary>
        public StateAleMemberInfo() :base()
        {
            ClearData();
        }

        #region Identification
        /// <summary>
        /// The state code doubles as the display identity, so it is empty until StateCode is
        /// assigned.
        /// </summary>
        public override string VisualId { get => StateCode; }
        #endregion Identification

        #region Entity Implementation

        /// <summary>
        /// Each field registers one of the 27 string properties, with the same name as its CLR
        /// property. The month and all-year names follow the prefix-plus-kind pattern that
        /// getMonthValues composes at run time.
        /// </summary>
        public static readonly DependencyProperty StateCodeProperty = RegisterProperty("StateCode", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty AllYearFullTimeEmpCountProperty = RegisterProperty("AllYearFullTimeEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty AllYearTotalEmpCountProperty = RegisterProperty("AllYearTotalEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty JanFullTimeEmpCountProperty = RegisterProperty("JanFullTimeEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty JanTotalEmpCountProperty = RegisterProperty("JanTotalEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty FebFullTimeEmpCountProperty = RegisterProperty("FebFullTimeEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty FebTotalEmpCountProperty = RegisterProperty("FebTotalEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty MarFullTimeEmpCountProperty = RegisterProperty("MarFullTimeEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty MarTotalEmpCountProperty = RegisterProperty("MarTotalEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty AprFullTimeEmpCountProperty = RegisterProperty("AprFullTimeEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty AprTotalEmpCountProperty = RegisterProperty("AprTotalEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty MayFullTimeEmpCountProperty = RegisterProperty("MayFullTimeEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty MayTotalEmpCountProperty = RegisterProperty("MayTotalEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty JunFullTimeEmpCountProperty = RegisterProperty("JunFullTimeEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty JunTotalEmpCountProperty = RegisterProperty("JunTotalEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty JulFullTimeEmpCountProperty = RegisterProperty("JulFullTimeEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty JulTotalEmpCountProperty = RegisterProperty("JulTotalEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty AugFullTimeEmpCountProperty = RegisterProperty("AugFullTimeEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty AugTotalEmpCountProperty = RegisterProperty("AugTotalEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty SepFullTimeEmpCountProperty = RegisterProperty("SepFullTimeEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty SepTotalEmpCountProperty = RegisterProperty("SepTotalEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty OctFullTimeEmpCountProperty = RegisterProperty("OctFullTimeEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty OctTotalEmpCountProperty = RegisterProperty("OctTotalEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty NovFullTimeEmpCountProperty = RegisterProperty("NovFullTimeEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty NovTotalEmpCountProperty = RegisterProperty("NovTotalEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty DecFullTimeEmpCountProperty = RegisterProperty("DecFullTimeEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty DecTotalEmpCountProperty = RegisterProperty("DecTotalEmpCount", typeof(string), typeof(StateAleMemberInfo));

        /// <summary>
        /// Resets all 27 values to the empty string, which getMonthValues treats as not set;
        /// EntityId is left as it was.
        /// </summary>
        public override void ClearData()
        {
            StateCode = "";
            AllYearFullTimeEmpCount = "";
            AllYearTotalEmpCount = "";
            JanFullTimeEmpCount = "";
            JanTotalEmpCount = "";
            FebFullTimeEmpCount = "";
            FebTotalEmpCount = "";
            MarFullTimeEmpCount = "";
            MarTotalEmpCount = "";
            AprFullTimeEmpCount = "";
            AprTotalEmpCount = "";
            MayFullTimeEmpCount = "";
            MayTotalEmpCount = "";
            JunFullTimeEmpCount = "";
            JunTotalEmpCount = "";
            JulFullTimeEmpCount = "";
            JulTotalEmpCount = "";
            AugFullTimeEmpCount = "";
            AugTotalEmpCount = "";
            SepFullTimeEmpCount = "";
            SepTotalEmpCount = "";
            OctFullTimeEmpCount = "";
            OctTotalEmpCount = "";
            NovFullTimeEmpCount = "";
            NovTotalEmpCount = "";
            DecFullTimeEmpCount = "";
            DecTotalEmpCount = "";
        }

        /// <summary>
        /// Copies the id and all 27 values from another instance. If original is some other Entity
        /// type, the cast throws InvalidCastException. A null original passes the cast but throws
        /// NullReferenceException when its EntityId is read.
        /// </summary>
        public override void Clone(Entity original)
        {
            var origStateAleMemberInfo = (StateAleMemberInfo) original;

            // The id is copied as well as the data, so the copy carries the same EntityId as the
            // original.
            EntityId = origStateAleMemberInfo.EntityId;

            StateCode = origStateAleMemberInfo.StateCode;
            AllYearFullTimeEmpCount = origStateAleMemberInfo.AllYearFullTimeEmpCount;
            AllYearTotalEmpCount = origStateAleMemberInfo.AllYearTotalEmpCount;
            JanFullTimeEmpCount = origStateAleMemberInfo.JanFullTimeEmpCount;
            JanTotalEmpCount = origStateAleMemberInfo.JanTotalEmpCount;
            FebFullTimeEmpCount = origStateAleMemberInfo.FebFullTimeEmpCount;
            FebTotalEmpCount = origStateAleMemberInfo.FebTotalEmpCount;
            MarFullTimeEmpCount = origStateAleMemberInfo.MarFullTimeEmpCount;
            MarTotalEmpCount = origStateAleMemberInfo.MarTotalEmpCount;
            AprFullTimeEmpCount = origStateAleMemberInfo.AprFullTimeEmpCount;
            AprTotalEmpCount = origStateAleMemberInfo.AprTotalEmpCount;
            MayFullTimeEmpCount = origStateAleMemberInfo.MayFullTimeEmpCount;
            MayTotalEmpCount = origStateAleMemberInfo.MayTotalEmpCount;
            JunFullTimeEmpCount = origStateAleMemberInfo.JunFullTimeEmpCount;
            JunTotalEmpCount = origStateAleMemberInfo.JunTotalEmpCount;
            JulFullTimeEmpCount = origStateAleMemberInfo.JulFullTimeEmpCount;
            JulTotalEmpCount = origStateAleMemberInfo.JulTotalEmpCount;
            AugFullTimeEmpCount = origStateAleMemberInfo.AugFullTimeEmpCount;
            AugTotalEmpCount = origStateAleMemberInfo.AugTotalEmpCount;
            SepFullTimeEmpCount = origStateAleMemberInfo.SepFullTimeEmpCount;
            SepTotalEmpCount = origStateAleMemberInfo.SepTotalEmpCount;
            OctFullTimeEmpCount = origStateAleMemberInfo.OctFullTimeEmpCount;
            OctTotalEmpCount = origStateAleMemberInfo.OctTotalEmpCount;
            NovFullTimeEmpCount = origStateAleMemberInfo.NovFullTimeEmpCount;
            NovTotalEmpCount = origStateAleMemberInfo.NovTotalEmpCount;
            DecFullTimeEmpCount = origStateAleMemberInfo.DecFullTimeEmpCount;
            DecTotalEmpCount = origStateAleMemberInfo.DecTotalEmpCount;
        }
        #endregion Entity Implementation

        /// <summary>
        /// Builds the parsed view for the year and all twelve months. Example:
        /// AllYearFullTimeEmpCount "50", JanFullTimeEmpCount "45", AllYearTotalEmpCount "" and
        /// JanTotalEmpCount "60" give Jan a full-time count of 50, taken from the year, and a total
        /// of 60, its own entry.
        /// </summary>
        public CompanyAllMonthValues GetAllMonthValues()
        {
            var result = new CompanyAllMonthValues();
            // The all-year values are parsed once and passed to every month, so all twelve months
            // are reconciled against the same entries.
            var allYearValues = getMonthValues("AllYear");

            result.AllYear = allYearValues;
            result.Jan = getReconciledMonthValues(allYearValues, "Jan");
            result.Feb = getReconciledMonthValues(allYearValues, "Feb");
            result.Mar = getReconciledMonthValues(allYearValues, "Mar");
            result.Apr = getReconciledMonthValues(allYearValues, "Apr");
            result.May = getReconciledMonthValues(allYearValues, "May");
            result.Jun = getReconciledMonthValues(allYearValues, "Jun");
            result.Jul = getReconciledMonthValues(allYearValues, "Jul");
            result.Aug = getReconciledMonthValues(allYearValues, "Aug");
            result.Sep = getReconciledMonthValues(allYearValues, "Sep");
            result.Oct = getReconciledMonthValues(allYearValues, "Oct");
            result.Nov = getReconciledMonthValues(allYearValues, "Nov");
            result.Dec = getReconciledMonthValues(allYearValues, "Dec");

            return result;
        }

        #region Support

        /// <summary>
        /// Parses one month, then replaces each of its two counts with the all-year count whenever
        /// the all-year text was non-empty. When that happens, the month's own text plays no part
        /// in that count.
        /// </summary>
        private CompanyAllMonthValues.MonthValues getReconciledMonthValues(CompanyAllMonthValues.MonthValues allYearValues, string monthAbbr)
        {
            var monthValues = getMonthValues(monthAbbr);

            // IsSet, not IsValid, decides the override. An all-year entry of "abc" is set but not
            // valid, with Value 0, yet it still replaces a valid monthly "45", so the month
            // reports an invalid count too.
            if (allYearValues.FullTimeEmpCount.IsSet)
            {
                monthValues.FullTimeEmpCount = allYearValues.FullTimeEmpCount;
            }

            // The total count follows the same rule independently of the full-time count. A month
            // can therefore take one count from the year and keep its own entry for the other.
            if (allYearValues.TotalEmpCount.IsSet)
            {
                monthValues.TotalEmpCount = allYearValues.TotalEmpCount;
            }

            return monthValues;
        }

        /// <summary>
        /// Reads the two text entries named monthAbbr followed by FullTimeEmpCount and
        /// TotalEmpCount, and turns each into a Value, IsSet and IsValid triple. It does no
        /// reconciling with the all-year entry; getReconciledMonthValues does that afterwards.
        /// </summary>
        private CompanyAllMonthValues.MonthValues getMonthValues(string monthAbbr)
        {
            // The property name is composed at run time, so a misspelled prefix is not caught by
            // the compiler.
            var fullTimeEmpCount = Get<string>($"{monthAbbr}FullTimeEmpCount", true);
            var totalEmpCount = Get<string>($"{monthAbbr}TotalEmpCount", true);

            // Month holds the prefix passed in. The all-year result therefore has Month "AllYear",
            // and each reconciled month keeps its own abbreviation even when its counts came from
            // the year.
            var monthValues = new CompanyAllMonthValues.MonthValues
            {
                Month = monthAbbr
            };

            // Value stays 0 unless parsing succeeds, so callers must check IsValid before trusting
            // it. A 0 on its own cannot tell an entered zero from a blank or unreadable entry.
            var fullTimeEmpCountValue = 0;
            // Null and empty both count as not set. Whitespace-only text counts as set but then
            // fails to parse, giving IsSet true and IsValid false.
            var fullTimeEmpCountIsSet = !string.IsNullOrEmpty(fullTimeEmpCount);
            var fullTimeEmpCountIsValid = false;

            if (fullTimeEmpCountIsSet)
            {
                try
                {
                    // int.TryParse with default styles uses the current culture, accepts
                    // surrounding whitespace and a leading sign, and rejects group separators and
                    // values outside Int32 range. So " 12 " gives 12 and "-3" gives -3, while
                    // "1,200" and "3000000000" fail and leave the value at 0.
                    if (int.TryParse(fullTimeEmpCount, out fullTimeEmpCountValue))
                    {
                        fullTimeEmpCountIsValid = true;
                    }
                }
                catch
                {
                }
            }

            // The three fields are set together so a consumer can tell apart a blank entry (IsSet
            // false), an unreadable one (IsSet true, IsValid false) and a usable one.
            monthValues.FullTimeEmpCount = new CompanyAllMonthValues.FullTimeEmpCount
            {
                Value = fullTimeEmpCountValue,
                IsSet = fullTimeEmpCountIsSet,
                IsValid = fullTimeEmpCountIsValid
            };

            // The total count is parsed by the same steps as the full-time count above,
            // independently, so one can be valid while the other is not.
            var totalEmpCountValue = 0;
            var totalEmpCountIsSet = !string.IsNullOrEmpty(totalEmpCount);
            var totalEmpCountIsValid = false;

            if (totalEmpCountIsSet)
            {
                try
                {
                    if (int.TryParse(totalEmpCount, out totalEmpCountValue))
                    {
                        totalEmpCountIsValid = true;
                    }
                }
                catch
                {
                }
            }

            monthValues.TotalEmpCount = new CompanyAllMonthValues.TotalEmpCount
            {
                Value = totalEmpCountValue,
                IsSet = totalEmpCountIsSet,
                IsValid = totalEmpCountIsValid
            };

            return monthValues;
        }

        #endregion Support
    }
}
