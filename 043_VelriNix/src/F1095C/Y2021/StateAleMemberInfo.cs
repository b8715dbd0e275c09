/*
 * Holds one state's code together with an all-year pair and twelve monthly pairs of full-time and
 * total employee counts, each kept as a string dependency property. The constructor blanks every
 * property, ClearData and Clone touch the same set of properties, and GetAllMonthValues turns the
 * strings into a CompanyAllMonthValues. For each month it parses the month's own strings and then
 * lets any non-empty all-year string take the place of the matching monthly count. The parsing
 * helper finds properties by building their names from a month prefix, so the property names and
 * the prefixes used here must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using t = VelriNix.F1095C.Y2021.StateAleMemberInfo;

namespace VelriNix.F1095C.Y2021
{
    /// <summary>
    /// The alias t names this derived class, not the same-named base class, so the casts and the
    /// owner type in the registrations below point at this type.
    /// </summary>
    public class StateAleMemberInfo : VelriNix.Prototypes.StateAleMemberInfo
    {
        #region Version Override Properties
        /// <summary>
        /// Builds and returns a new, empty dictionary on every call. Callers get nothing to apply
        /// and cannot share or change a cached instance through it.
        /// </summary>
        public static Dictionary<string, object> VersionOverrideProperties
        {
            get
            {
                return new Dictionary<string, object>();
            }
        }
        #endregion

        /// <summary>
        /// Because the constructor calls ClearData, every count starts as an empty string.
        /// GetAllMonthValues treats an empty string as not set.
        /// </summary>
        public StateAleMemberInfo()
        {
            //  Clear the values of the object to prevent unexpected default values.
            ClearData();
        }

        #region Unique for 1095C State ALE Info
        #region DependencyProperties
        /// <summary>
        /// Each registration passes nameof of its property, so the registered name matches the
        /// accessor name exactly. getMonthValues looks up values by these names (for example "Mar"
        /// + "TotalEmpCount" gives "MarTotalEmpCount"), so renaming a property without keeping that
        /// pattern breaks the lookup.
        /// </summary>
        public static readonly DependencyProperty StateCodeProperty = RegisterProperty(nameof(StateCode), typeof(string), typeof(t));
        public static readonly DependencyProperty AllYearFullTimeEmpCountProperty = RegisterProperty(nameof(AllYearFullTimeEmpCount), typeof(string), typeof(t));
        public static readonly DependencyProperty AllYearTotalEmpCountProperty = RegisterProperty(nameof(AllYearTotalEmpCount), typeof(string), typeof(t));
        public static readonly DependencyProperty JanFullTimeEmpCountProperty = RegisterProperty(nameof(JanFullTimeEmpCount), typeof(string), typeof(t));
        public static readonly DependencyProperty JanTotalEmpCountProperty = RegisterProperty(nameof(JanTotalEmpCount), typeof(string), typeof(t));
        public static readonly DependencyProperty FebFullTimeEmpCountProperty = RegisterProperty(nameof(FebFullTimeEmpCount), typeof(string), typeof(t));
        public static readonly DependencyProperty FebTotalEmpCountProperty = RegisterProperty(nameof(FebTotalEmpCount), typeof(string), typeof(t));
        public static readonly DependencyProperty MarFullTimeEmpCountProperty = RegisterProperty(nameof(MarFullTimeEmpCount), typeof(string), typeof(t));
        public static readonly DependencyProperty MarTotalEmpCountProperty = RegisterProperty(nameof(MarTotalEmpCount), typeof(string), typeof(t));
        public static readonly DependencyProperty AprFullTimeEmpCountProperty = RegisterProperty(nameof(AprFullTimeEmpCount), typeof(string), typeof(t));
        public static readonly DependencyProperty AprTotalEmpCountProperty = RegisterProperty(nameof(AprTotalEmpCount), typeof(string), typeof(t));
        public static readonly DependencyProperty MayFullTimeEmpCountProperty = RegisterProperty(nameof(MayFullTimeEmpCount), typeof(string), typeof(t));
        public static readonly DependencyProperty MayTotalEmpCountProperty = RegisterProperty(nameof(MayTotalEmpCount), typeof(string), typeof(t));
        public static readonly DependencyProperty JunFullTimeEmpCountProperty = RegisterProperty(nameof(JunFullTimeEmpCount), typeof(string), typeof(t));
        public static readonly DependencyProperty JunTotalEmpCountProperty = RegisterProperty(nameof(JunTotalEmpCount), typeof(string), typeof(t));
        public static readonly DependencyProperty JulFullTimeEmpCountProperty = RegisterProperty(nameof(JulFullTimeEmpCount), typeof(string), typeof(t));
        public static readonly DependencyProperty JulTotalEmpCountProperty = RegisterProperty(nameof(JulTotalEmpCount), typeof(string), typeof(t));
        public static readonly DependencyProperty AugFullTimeEmpCountProperty = RegisterProperty(nameof(AugFullTimeEmpCount), typeof(string), typeof(t));
        public static readonly DependencyProperty AugTotalEmpCountProperty = RegisterProperty(nameof(AugTotalEmpCount), typeof(string), typeof(t));
        public static readonly DependencyProperty SepFullTimeEmpCountProperty = RegisterProperty(nameof(SepFullTimeEmpCount), typeof(string), typeof(t));
        public static readonly DependencyProperty SepTotalEmpCountProperty = RegisterProperty(nameof(SepTotalEmpCount), typeof(string), typeof(t));
        public static readonly DependencyProperty OctFullTimeEmpCountProperty = RegisterProperty(nameof(OctFullTimeEmpCount), typeof(string), typeof(t));
        public static readonly DependencyProperty OctTotalEmpCountProperty = RegisterProperty(nameof(OctTotalEmpCount), typeof(string), typeof(t));
        public static readonly DependencyProperty NovFullTimeEmpCountProperty = RegisterProperty(nameof(NovFullTimeEmpCount), typeof(string), typeof(t));
        public static readonly DependencyProperty NovTotalEmpCountProperty = RegisterProperty(nameof(NovTotalEmpCount), typeof(string), typeof(t));
        public static readonly DependencyProperty DecFullTimeEmpCountProperty = RegisterProperty(nameof(DecFullTimeEmpCount), typeof(string), typeof(t));
        public static readonly DependencyProperty DecTotalEmpCountProperty = RegisterProperty(nameof(DecTotalEmpCount), typeof(string), typeof(t));
        #endregion

        #region Properties
        /// <summary>
        /// The state code is also the VisualId of this entry.
        /// </summary>
        public string StateCode
        {
            get { return (string)GetValue(StateCodeProperty); }
            set { SetValue(StateCodeProperty, value); }
        }

        /// <summary>
        /// The all-year pair is parsed under the prefix "AllYear". When either string is non-empty,
        /// it replaces the matching count in all twelve months.
        /// </summary>
        public string AllYearFullTimeEmpCount
        {
            get { return (string)GetValue(AllYearFullTimeEmpCountProperty); }
            set { SetValue(AllYearFullTimeEmpCountProperty, value); }
        }

        public string AllYearTotalEmpCount
        {
            get { return (string)GetValue(AllYearTotalEmpCountProperty); }
            set { SetValue(AllYearTotalEmpCountProperty, value); }
        }

        /// <summary>
        /// The twelve monthly pairs all follow the pattern three-letter month prefix plus
        /// "FullTimeEmpCount" or "TotalEmpCount". GetAllMonthValues passes exactly these prefixes.
        /// </summary>
        public string JanFullTimeEmpCount
        {
            get { return (string)GetValue(JanFullTimeEmpCountProperty); }
            set { SetValue(JanFullTimeEmpCountProperty, value); }
        }

        public string JanTotalEmpCount
        {
            get { return (string)GetValue(JanTotalEmpCountProperty); }
            set { SetValue(JanTotalEmpCountProperty, value); }
        }

        public string FebFullTimeEmpCount
        {
            get { return (string)GetValue(FebFullTimeEmpCountProperty); }
            set { SetValue(FebFullTimeEmpCountProperty, value); }
        }

        public string FebTotalEmpCount
        {
            get { return (string)GetValue(FebTotalEmpCountProperty); }
            set { SetValue(FebTotalEmpCountProperty, value); }
        }

        public string MarFullTimeEmpCount
        {
            get { return (string)GetValue(MarFullTimeEmpCountProperty); }
            set { SetValue(MarFullTimeEmpCountProperty, value); }
        }

        public string MarTotalEmpCount
        {
            get { return (string)GetValue(MarTotalEmpCountProperty); }
            set { SetValue(MarTotalEmpCountProperty, value); }
        }

        public string AprFullTimeEmpCount
        {
            get { return (string)GetValue(AprFullTimeEmpCountProperty); }
            set { SetValue(AprFullTimeEmpCountProperty, value); }
        }

        public string AprTotalEmpCount
        {
            get { return (string)GetValue(AprTotalEmpCountProperty); }
            set { SetValue(AprTotalEmpCountProperty, value); }
        }

        public string MayFullTimeEmpCount
        {
            get { return (string)GetValue(MayFullTimeEmpCountProperty); }
            set { SetValue(MayFullTimeEmpCountProperty, value); }
        }

        public string MayTotalEmpCount
        {
            get { return (string)GetValue(MayTotalEmpCountProperty); }
            set { SetValue(MayTotalEmpCountProperty, value); }
        }

        public string JunFullTimeEmpCount
        {
            get { return (string)GetValue(JunFullTimeEmpCountProperty); }
            set { SetValue(JunFullTimeEmpCountProperty, value); }
        }

        public string JunTotalEmpCount
        {
            get { return (string)GetValue(JunTotalEmpCountProperty); }
            set { SetValue(JunTotalEmpCountProperty, value); }
        }

        public string JulFullTimeEmpCount
        {
            get { return (string)GetValue(JulFullTimeEmpCountProperty); }
            set { SetValue(JulFullTimeEmpCountProperty, value); }
        }

        public string JulTotalEmpCount
        {
            get { return (string)GetValue(JulTotalEmpCountProperty); }
            set { SetValue(JulTotalEmpCountProperty, value); }
        }

        public string AugFullTimeEmpCount
        {
            get { return (string)GetValue(AugFullTimeEmpCountProperty); }
            set { SetValue(AugFullTimeEmpCountProperty, value); }
        }

        public string AugTotalEmpCount
        {
            get { return (string)GetValue(AugTotalEmpCountProperty); }
            set { SetValue(AugTotalEmpCountProperty, value); }
        }

        public string SepFullTimeEmpCount
        {
            get { return (string)GetValue(SepFullTimeEmpCountProperty); }
            set { SetValue(SepFullTimeEmpCountProperty, value); }
        }

        public string SepTotalEmpCount
        {
            get { return (string)GetValue(SepTotalEmpCountProperty); }
            set { SetValue(SepTotalEmpCountProperty, value); }
        }

        public string OctFullTimeEmpCount
        {
            get { return (string)GetValue(OctFullTimeEmpCountProperty); }
            set { SetValue(OctFullTimeEmpCountProperty, value); }
        }

        public string OctTotalEmpCount
        {
            get { return (string)GetValue(OctTotalEmpCountProperty); }
            set { SetValue(OctTotalEmpCountProperty, value); }
        }

        public string NovFullTimeEmpCount
        {
            get { return (string)GetValue(NovFullTimeEmpCountProperty); }
            set { SetValue(NovFullTimeEmpCountProperty, value); }
        }

        public string NovTotalEmpCount
        {
            get { return (string)GetValue(NovTotalEmpCountProperty); }
            set { SetValue(NovTotalEmpCountProperty, value); }
        }

        public string DecFullTimeEmpCount
        {
            get { return (string)GetValue(DecFullTimeEmpCountProperty); }
            set { SetValue(DecFullTimeEmpCountProperty, value); }
        }

        public string DecTotalEmpCount
        {
            get { return (string)GetValue(DecTotalEmpCountProperty); }
            set { SetValue(DecTotalEmpCountProperty, value); }
        }
        #endregion

        #region Clearing and Misc Methods
        /// <summary>
        /// Returns the state code as the identifying label, so it is an empty string until a state
        /// is assigned.
        /// </summary>
        public override string VisualId => this.StateCode;

        /// <summary>
        /// Resets the state code and all 26 count strings to empty, and leaves EntityId unchanged.
        /// A new count property must be added here, in Clone, in the registrations and in the
        /// accessors, or it keeps stale data across clears and copies.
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
        /// Copies EntityId and every string property from another instance of this class, so the
        /// copy and the original identify the same entity.
        /// </summary>
        public override void Clone(Entity original)
        {
            // The direct cast throws InvalidCastException when original is any other Entity type,
            // including the base prototype class.
            var orig = (t)original;
            EntityId = orig.EntityId;
            StateCode = orig.StateCode;
            AllYearFullTimeEmpCount = orig.AllYearFullTimeEmpCount;
            AllYearTotalEmpCount = orig.AllYearTotalEmpCount;
            JanFullTimeEmpCount = orig.JanFullTimeEmpCount;
            JanTotalEmpCount = orig.JanTotalEmpCount;
            FebFullTimeEmpCount = orig.FebFullTimeEmpCount;
            FebTotalEmpCount = orig.FebTotalEmpCount;
            MarFullTimeEmpCount = orig.MarFullTimeEmpCount;
            MarTotalEmpCount = orig.MarTotalEmpCount;
            AprFullTimeEmpCount = orig.AprFullTimeEmpCount;
            AprTotalEmpCount = orig.AprTotalEmpCount;
            MayFullTimeEmpCount = orig.MayFullTimeEmpCount;
            MayTotalEmpCount = orig.MayTotalEmpCount;
            JunFullTimeEmpCount = orig.JunFullTimeEmpCount;
            JunTotalEmpCount = orig.JunTotalEmpCount;
            JulFullTimeEmpCount = orig.JulFullTimeEmpCount;
            JulTotalEmpCount = orig.JulTotalEmpCount;
            AugFullTimeEmpCount = orig.AugFullTimeEmpCount;
            AugTotalEmpCount = orig.AugTotalEmpCount;
            SepFullTimeEmpCount = orig.SepFullTimeEmpCount;
            SepTotalEmpCount = orig.SepTotalEmpCount;
            OctFullTimeEmpCount = orig.OctFullTimeEmpCount;
            OctTotalEmpCount = orig.OctTotalEmpCount;
            NovFullTimeEmpCount = orig.NovFullTimeEmpCount;
            NovTotalEmpCount = orig.NovTotalEmpCount;
            DecFullTimeEmpCount = orig.DecFullTimeEmpCount;
            DecTotalEmpCount = orig.DecTotalEmpCount;
        }

        /// <summary>
        /// Produces the parsed, reconciled counts for the whole year. Nothing is written back to
        /// the string properties, so calling it repeatedly gives the same result until a property
        /// changes.
        /// </summary>
        public CompanyAllMonthValues GetAllMonthValues()
        {
            var allMonthValues = new CompanyAllMonthValues();

            // The all-year pair is parsed once and then passed to every month. It is also kept on
            // the result in its own parsed form, which is not merged with anything.
            var allYear = getMonthValues("AllYear");
            allMonthValues.AllYear = allYear;

            //  Reconcile the month values with the All Year values. 
            //  If an All Year value is set, it replaces the month value.
            allMonthValues.Jan = getReconciledMonthValues(allYear, "Jan");
            // Each month is reconciled on its own. The order of these calls does not matter
            // because none of them changes allYear or the properties.
            allMonthValues.Feb = getReconciledMonthValues(allYear, "Feb");
            allMonthValues.Mar = getReconciledMonthValues(allYear, "Mar");
            allMonthValues.Apr = getReconciledMonthValues(allYear, "Apr");
            allMonthValues.May = getReconciledMonthValues(allYear, "May");
            allMonthValues.Jun = getReconciledMonthValues(allYear, "Jun");
            allMonthValues.Jul = getReconciledMonthValues(allYear, "Jul");
            allMonthValues.Aug = getReconciledMonthValues(allYear, "Aug");
            allMonthValues.Sep = getReconciledMonthValues(allYear, "Sep");
            allMonthValues.Oct = getReconciledMonthValues(allYear, "Oct");
            allMonthValues.Nov = getReconciledMonthValues(allYear, "Nov");
            allMonthValues.Dec = getReconciledMonthValues(allYear, "Dec");

            return allMonthValues;
        }

        /// <summary>
        /// Starts from the month's own parsed counts and overrides each count separately. If only
        /// the all-year total is filled in, the month keeps its own full-time count but takes the
        /// all-year total.
        /// </summary>
        private CompanyAllMonthValues.MonthValues getReconciledMonthValues(
            CompanyAllMonthValues.MonthValues allYearValues,
            string monthAbbr)
        {
            var monthValues = getMonthValues(monthAbbr);

            // The override tests IsSet, not IsValid. An all-year string such as "abc" (IsSet true,
            // IsValid false, Value 0) therefore replaces a valid month value such as "10", and
            // that month's count ends up invalid as well.
            if (allYearValues.FullTimeEmpCount.IsSet)
            {
                monthValues.FullTimeEmpCount = allYearValues.FullTimeEmpCount;
            }

            // Uses the same rule for the total count. An empty all-year total leaves the month's
            // total exactly as parsed from its own string.
            if (allYearValues.TotalEmpCount.IsSet)
            {
                monthValues.TotalEmpCount = allYearValues.TotalEmpCount;
            }

            return monthValues;
        }

        /// <summary>
        /// Reads the two strings for the given prefix and wraps each one in a count object. The
        /// object's Value, IsSet and IsValid fields record whether the string was present and
        /// whether it parsed.
        /// </summary>
        private CompanyAllMonthValues.MonthValues getMonthValues(string monthAbbr)
        {
            // The name is built at runtime, so a prefix with no matching property cannot be caught
            // at compile time. What Get does in that case depends on the base class.
            string fullTimeEmpCountStr = Get<string>(monthAbbr + "FullTimeEmpCount", true);
            string totalEmpCountStr = Get<string>(monthAbbr + "TotalEmpCount", true);

            CompanyAllMonthValues.MonthValues monthValues = new CompanyAllMonthValues.MonthValues()
            {
                Month = monthAbbr
            };

            // The default of 0 is what Value ends up holding whenever the string is empty, null or
            // not a whole number in int range.
            int fullTimeEmpCount = 0;
            // "Set" means only that some text is present: null and "" count as not set, while " "
            // or "abc" count as set.
            bool fullTimeEmpCountIsSet = !String.IsNullOrEmpty(fullTimeEmpCountStr);
            var fullTimeEmpCountIsValid = false;
            if (fullTimeEmpCountIsSet)
            {
                try
                {
                    // int.TryParse with its default style accepts surrounding whitespace and a
                    // leading sign. So " 25" gives 25 and "-3" gives -3, and both are valid.
                    // "2.5", "1,000" or "3000000000" fail, which leaves Value at 0 and IsValid
                    // false while IsSet stays true.
                    if (int.TryParse(fullTimeEmpCountStr, out fullTimeEmpCount))
                    {
                        fullTimeEmpCountIsSet = true;
                        fullTimeEmpCountIsValid = true;
                    }
                }
                catch { }
            }
            // Outcomes for the full-time string: "12" gives Value 12, IsSet true, IsValid true;
            // "x" gives 0, true, false; "" gives 0, false, false.
            monthValues.FullTimeEmpCount = new CompanyAllMonthValues.FullTimeEmpCount()
            {
                Value = fullTimeEmpCount,
                IsSet = fullTimeEmpCountIsSet,
                IsValid = fullTimeEmpCountIsValid
            };

            // The total count is parsed by the same steps as the full-time count. The two results
            // are independent, so one can be valid while the other is invalid or unset.
            int totalEmpCount = 0;
            bool totalEmpCountIsSet = !String.IsNullOrEmpty(totalEmpCountStr);
            var totalEmpCountIsValid = false;
            if (totalEmpCountIsSet)
            {
                try
                {
                    if (int.TryParse(totalEmpCountStr, out totalEmpCount))
                    {
                        totalEmpCountIsSet = true;
                        totalEmpCountIsValid = true;
                    }
                }
                catch { }
            }
            // Later stages can tell a missing total (IsSet false) from a malformed one (IsSet
            // true, IsValid false), even though both carry Value 0.
            monthValues.TotalEmpCount = new CompanyAllMonthValues.TotalEmpCount()
            {
                Value = totalEmpCount,
                IsSet = totalEmpCountIsSet,
                IsValid = totalEmpCountIsValid
            };

            // Month holds the prefix that was passed in, for example "Jan" or "AllYear".
            // Reconciliation later replaces only the count objects and leaves this label alone.
            return monthValues;
        }
        #endregion
        #endregion
    }
}
