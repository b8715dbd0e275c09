/*
 * Holds one state's employee counts, full-time and total, for the whole year and for each month,
 * as string-valued dependency properties registered through Entity.RegisterProperty and read and
 * written by GetValue and SetValue. ClearData sets every value back to an empty string, and Clone
 * copies them from another instance of this type. GetAllMonthValues turns the raw strings into
 * typed values: getMonthValues builds each property name from a prefix and parses it.
 * getReconciledMonthValues then lets each set all-year count replace the matching count in every
 * month. Parsing happens only on request, so the stored strings can hold anything until
 * GetAllMonthValues is called.
 */
namespace VelriNix.F1095C.Y2020 {
    using System;
    using System.Windows;

    public class StateAleMemberInfo : VelriNix.Prototypes.StateAleMemberInfo {
        // This property allows you to declare overrides for properties that have
        // changed over different versions for the given form year.
        // Ex: If a ShowAll property changes to ShowAllApplicableMears in a
        // particular AIR version, you can specify that here, and through Inheritance,
        // it will automatically be updated to the correct Property for use.    
        public static System.Collections.Generic.Dictionary<string, object> VersionOverrideProperties {
            // Each read builds a new empty dictionary, so this year declares no overrides, and any
            // entry a caller adds to the returned instance is gone on the next read.
            get {
                var properties = new System.Collections.Generic.Dictionary<string, object>();
                return properties;
            }
        }

        // Use this constructor for derived classes so they don't have to duplicate
        // All of the properties defined here -- instead, they just override the ones
        // that have changed during a particular version of AIR.
        public StateAleMemberInfo() {
            // Starts every instance with StateCode and all 26 count strings set to "", which
            // getMonthValues reads as unset.
            ClearData();
        }

        // Specify a Label that can be used to uniquely identify an instance of StateAleMemberInfo
        // useful for grids that show the StateAleMemberInfo mappings
        public override string VisualId {
            // An empty StateCode, as after ClearData, gives an empty label, and two entries with
            // the same state code show the same label.
            get {
                return StateCode;
            }
        }

        /// <summary>
        /// Resets all 27 registered properties to "", the value that getMonthValues reports as
        /// IsSet false; a property added to the class needs a line here too, or it keeps its old
        /// value after a clear.
        /// </summary>
        public override void ClearData() {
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

        // Clone is used for the SQLite-based data solution when closing documents
        // If no cloning is implemented here, documents won't close.
        public override void Clone(Entity original) {
            // The cast throws InvalidCastException if original is some other Entity type; EntityId
            // is copied along with the 27 values, and any property left out of this list does not
            // carry over to the copy.
            var obj = (StateAleMemberInfo)original;
            EntityId = obj.EntityId;
            StateCode = obj.StateCode;
            AllYearFullTimeEmpCount = obj.AllYearFullTimeEmpCount;
            AllYearTotalEmpCount = obj.AllYearTotalEmpCount;
            JanFullTimeEmpCount = obj.JanFullTimeEmpCount;
            JanTotalEmpCount = obj.JanTotalEmpCount;
            FebFullTimeEmpCount = obj.FebFullTimeEmpCount;
            FebTotalEmpCount = obj.FebTotalEmpCount;
            MarFullTimeEmpCount = obj.MarFullTimeEmpCount;
            MarTotalEmpCount = obj.MarTotalEmpCount;
            AprFullTimeEmpCount = obj.AprFullTimeEmpCount;
            AprTotalEmpCount = obj.AprTotalEmpCount;
            MayFullTimeEmpCount = obj.MayFullTimeEmpCount;
            MayTotalEmpCount = obj.MayTotalEmpCount;
            JunFullTimeEmpCount = obj.JunFullTimeEmpCount;
            JunTotalEmpCount = obj.JunTotalEmpCount;
            JulFullTimeEmpCount = obj.JulFullTimeEmpCount;
            JulTotalEmpCount = obj.JulTotalEmpCount;
            AugFullTimeEmpCount = obj.AugFullTimeEmpCount;
            AugTotalEmpCount = obj.AugTotalEmpCount;
            SepFullTimeEmpCount = obj.SepFullTimeEmpCount;
            SepTotalEmpCount = obj.SepTotalEmpCount;
            OctFullTimeEmpCount = obj.OctFullTimeEmpCount;
            OctTotalEmpCount = obj.OctTotalEmpCount;
            NovFullTimeEmpCount = obj.NovFullTimeEmpCount;
            NovTotalEmpCount = obj.NovTotalEmpCount;
            DecFullTimeEmpCount = obj.DecFullTimeEmpCount;
            DecTotalEmpCount = obj.DecTotalEmpCount;
        }

        /// <summary>
        /// Each name given to RegisterProperty must equal a prefix ("AllYear" or a three-letter
        /// month) plus "FullTimeEmpCount" or "TotalEmpCount", because getMonthValues finds these
        /// properties by building that string.
        /// </summary>
        public static readonly DependencyProperty StateCodeProperty = Entity.RegisterProperty("StateCode", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty AllYearFullTimeEmpCountProperty = Entity.RegisterProperty("AllYearFullTimeEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty AllYearTotalEmpCountProperty = Entity.RegisterProperty("AllYearTotalEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty JanFullTimeEmpCountProperty = Entity.RegisterProperty("JanFullTimeEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty JanTotalEmpCountProperty = Entity.RegisterProperty("JanTotalEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty FebFullTimeEmpCountProperty = Entity.RegisterProperty("FebFullTimeEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty FebTotalEmpCountProperty = Entity.RegisterProperty("FebTotalEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty MarFullTimeEmpCountProperty = Entity.RegisterProperty("MarFullTimeEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty MarTotalEmpCountProperty = Entity.RegisterProperty("MarTotalEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty AprFullTimeEmpCountProperty = Entity.RegisterProperty("AprFullTimeEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty AprTotalEmpCountProperty = Entity.RegisterProperty("AprTotalEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty MayFullTimeEmpCountProperty = Entity.RegisterProperty("MayFullTimeEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty MayTotalEmpCountProperty = Entity.RegisterProperty("MayTotalEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty JunFullTimeEmpCountProperty = Entity.RegisterProperty("JunFullTimeEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty JunTotalEmpCountProperty = Entity.RegisterProperty("JunTotalEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty JulFullTimeEmpCountProperty = Entity.RegisterProperty("JulFullTimeEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty JulTotalEmpCountProperty = Entity.RegisterProperty("JulTotalEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty AugFullTimeEmpCountProperty = Entity.RegisterProperty("AugFullTimeEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty AugTotalEmpCountProperty = Entity.RegisterProperty("AugTotalEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty SepFullTimeEmpCountProperty = Entity.RegisterProperty("SepFullTimeEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty SepTotalEmpCountProperty = Entity.RegisterProperty("SepTotalEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty OctFullTimeEmpCountProperty = Entity.RegisterProperty("OctFullTimeEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty OctTotalEmpCountProperty = Entity.RegisterProperty("OctTotalEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty NovFullTimeEmpCountProperty = Entity.RegisterProperty("NovFullTimeEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty NovTotalEmpCountProperty = Entity.RegisterProperty("NovTotalEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty DecFullTimeEmpCountProperty = Entity.RegisterProperty("DecFullTimeEmpCount", typeof(string), typeof(StateAleMemberInfo));
        public static readonly DependencyProperty DecTotalEmpCountProperty = Entity.RegisterProperty("DecTotalEmpCount", typeof(string), typeof(StateAleMemberInfo));


        /// <summary>
        /// These wrappers only forward to GetValue and SetValue with the matching registered
        /// property; nothing checks the string on set, so non-numeric text is stored as typed and
        /// only shows up later as IsValid false.
        /// </summary>
        public string StateCode {
            get { return (string)GetValue(StateCodeProperty); }
            set { SetValue(StateCodeProperty, value); }
        }
        public string AllYearFullTimeEmpCount {
            get { return (string)GetValue(AllYearFullTimeEmpCountProperty); }
            set { SetValue(AllYearFullTimeEmpCountProperty, value); }
        }
        public string AllYearTotalEmpCount {
            get { return (string)GetValue(AllYearTotalEmpCountProperty); }
            set { SetValue(AllYearTotalEmpCountProperty, value); }
        }
        public string JanFullTimeEmpCount {
            get { return (string)GetValue(JanFullTimeEmpCountProperty); }
            set { SetValue(JanFullTimeEmpCountProperty, value); }
        }
        public string JanTotalEmpCount {
            get { return (string)GetValue(JanTotalEmpCountProperty); }
            set { SetValue(JanTotalEmpCountProperty, value); }
        }
        public string FebFullTimeEmpCount {
            get { return (string)GetValue(FebFullTimeEmpCountProperty); }
            set { SetValue(FebFullTimeEmpCountProperty, value); }
        }
        public string FebTotalEmpCount {
            get { return (string)GetValue(FebTotalEmpCountProperty); }
            set { SetValue(FebTotalEmpCountProperty, value); }
        }
        public string MarFullTimeEmpCount {
            get { return (string)GetValue(MarFullTimeEmpCountProperty); }
            set { SetValue(MarFullTimeEmpCountProperty, value); }
        }
        public string MarTotalEmpCount {
            get { return (string)GetValue(MarTotalEmpCountProperty); }
            set { SetValue(MarTotalEmpCountProperty, value); }
        }
        public string AprFullTimeEmpCount {
            get { return (string)GetValue(AprFullTimeEmpCountProperty); }
            set { SetValue(AprFullTimeEmpCountProperty, value); }
        }
        public string AprTotalEmpCount {
            get { return (string)GetValue(AprTotalEmpCountProperty); }
            set { SetValue(AprTotalEmpCountProperty, value); }
        }
        public string MayFullTimeEmpCount {
            get { return (string)GetValue(MayFullTimeEmpCountProperty); }
            set { SetValue(MayFullTimeEmpCountProperty, value); }
        }
        public string MayTotalEmpCount {
            get { return (string)GetValue(MayTotalEmpCountProperty); }
            set { SetValue(MayTotalEmpCountProperty, value); }
        }
        public string JunFullTimeEmpCount {
            get { return (string)GetValue(JunFullTimeEmpCountProperty); }
            set { SetValue(JunFullTimeEmpCountProperty, value); }
        }
        public string JunTotalEmpCount {
            get { return (string)GetValue(JunTotalEmpCountProperty); }
            set { SetValue(JunTotalEmpCountProperty, value); }
        }
        public string JulFullTimeEmpCount {
            get { return (string)GetValue(JulFullTimeEmpCountProperty); }
            set { SetValue(JulFullTimeEmpCountProperty, value); }
        }
        public string JulTotalEmpCount {
            get { return (string)GetValue(JulTotalEmpCountProperty); }
            set { SetValue(JulTotalEmpCountProperty, value); }
        }
        public string AugFullTimeEmpCount {
            get { return (string)GetValue(AugFullTimeEmpCountProperty); }
            set { SetValue(AugFullTimeEmpCountProperty, value); }
        }
        public string AugTotalEmpCount {
            get { return (string)GetValue(AugTotalEmpCountProperty); }
            set { SetValue(AugTotalEmpCountProperty, value); }
        }
        public string SepFullTimeEmpCount {
            get { return (string)GetValue(SepFullTimeEmpCountProperty); }
            set { SetValue(SepFullTimeEmpCountProperty, value); }
        }
        public string SepTotalEmpCount {
            get { return (string)GetValue(SepTotalEmpCountProperty); }
            set { SetValue(SepTotalEmpCountProperty, value); }
        }
        public string OctFullTimeEmpCount {
            get { return (string)GetValue(OctFullTimeEmpCountProperty); }
            set { SetValue(OctFullTimeEmpCountProperty, value); }
        }
        public string OctTotalEmpCount {
            get { return (string)GetValue(OctTotalEmpCountProperty); }
            set { SetValue(OctTotalEmpCountProperty, value); }
        }
        public string NovFullTimeEmpCount {
            get { return (string)GetValue(NovFullTimeEmpCountProperty); }
            set { SetValue(NovFullTimeEmpCountProperty, value); }
        }
        public string NovTotalEmpCount {
            get { return (string)GetValue(NovTotalEmpCountProperty); }
            set { SetValue(NovTotalEmpCountProperty, value); }
        }
        public string DecFullTimeEmpCount {
            get { return (string)GetValue(DecFullTimeEmpCountProperty); }
            set { SetValue(DecFullTimeEmpCountProperty, value); }
        }
        public string DecTotalEmpCount {
            get { return (string)GetValue(DecTotalEmpCountProperty); }
            set { SetValue(DecTotalEmpCountProperty, value); }
        }

        /// <summary>
        /// Parses the all-year pair once and passes that same result to each of the twelve month
        /// calls, so every month is reconciled against one snapshot of the all-year values.
        /// </summary>
        public CompanyAllMonthValues GetAllMonthValues() {
            var result = new CompanyAllMonthValues();
            var allYearValues = getMonthValues("AllYear");
            result.AllYear = allYearValues;

            // Example: with AllYearFullTimeEmpCount "50" and JanFullTimeEmpCount "48", Jan ends
            // with full-time Value 50; with AllYearFullTimeEmpCount empty, Jan keeps its own 48.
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

        /// <summary>
        /// Starts from the month's own parsed values and decides each count separately, so a month
        /// can take the all-year total while keeping its own full-time count.
        /// </summary>
        private CompanyAllMonthValues.MonthValues getReconciledMonthValues(CompanyAllMonthValues.MonthValues allYearValues, string monthAbbr) {
            var result = getMonthValues(monthAbbr);
            // IsSet is true for any non-empty string, even one that failed to parse, so an
            // all-year entry such as "abc" still replaces the month's count, and the month then
            // carries Value 0 and IsValid false.
            if(allYearValues.FullTimeEmpCount.IsSet) { result.FullTimeEmpCount = allYearValues.FullTimeEmpCount; }
            // Only the two count members are replaced; Month on the result keeps the month prefix,
            // not "AllYear".
            if(allYearValues.TotalEmpCount.IsSet) { result.TotalEmpCount = allYearValues.TotalEmpCount; }

            return result;
        }

        private CompanyAllMonthValues.MonthValues getMonthValues(string monthAbbr) {
            // Property names are built as month prefix plus "FullTimeEmpCount" or "TotalEmpCount",
            // so "AllYear" and the three-letter month prefixes must match the registered property
            // names exactly. With throwOnNullReference false, the lookup is asked not to throw for a
            // name that does not resolve; renaming a property without updating these prefixes
            // would quietly treat that count as unset.
            var fullTimeEmpCountStr = this.Get<string>(monthAbbr + "FullTimeEmpCount", throwOnNullReference: false);
            // Both lookups use the same prefix, so the "AllYear" call reads
            // AllYearFullTimeEmpCount and AllYearTotalEmpCount.
            var totalEmpCountStr = this.Get<string>(monthAbbr + "TotalEmpCount", throwOnNullReference: false);

            // Month records the prefix exactly as passed in, so the whole-year entry is labelled
            // "AllYear".
            var result = new CompanyAllMonthValues.MonthValues {
                Month = monthAbbr,
            };

            // FullTimeEmpCount
            int FullTimeEmpCountInt = 0;
            // Only null or "" counts as unset; a string of spaces counts as set and then fails to
            // parse, while " 12 " parses to 12 because Int32.TryParse allows leading and trailing
            // white space.
            var FullTimeEmpCountIsSet = !String.IsNullOrEmpty(fullTimeEmpCountStr);
            var FullTimeEmpCountIsValid = false;
            if(FullTimeEmpCountIsSet) {
                try {
                    // TryParse returns false and writes 0 to the out variable for text such as
                    // "12.5", "1,000" or a number beyond the Int32 range, leaving IsSet true and
                    // IsValid false.
                    if(Int32.TryParse(fullTimeEmpCountStr, out FullTimeEmpCountInt)) {
                        FullTimeEmpCountIsSet = true;
                        FullTimeEmpCountIsValid = true;
                    }
                } catch { }
            }

            // There are three outcomes: "" gives Value 0, IsSet false and IsValid false; "abc"
            // gives 0, true and false; "42" gives 42, true and true. Value alone cannot tell a
            // valid "0" from a failed or empty entry, so IsSet and IsValid carry that.
            result.FullTimeEmpCount = new CompanyAllMonthValues.FullTimeEmpCount {
                Value = FullTimeEmpCountInt,
                IsSet = FullTimeEmpCountIsSet,
                IsValid = FullTimeEmpCountIsValid,
            };

            // TotalEmpCount
            int TotalEmpCountInt = 0;
            // Uses the same steps as the full-time count, but on the total string and
            // independently of it, so one count can be valid while the other is not.
            var TotalEmpCountIsSet = !String.IsNullOrEmpty(totalEmpCountStr);
            var TotalEmpCountIsValid = false;
            if(TotalEmpCountIsSet) {
                try {
                    if(Int32.TryParse(totalEmpCountStr, out TotalEmpCountInt)) {
                        TotalEmpCountIsSet = true;
                        TotalEmpCountIsValid = true;
                    }
                } catch { }
            }

            // Fills in the total count with the same three-state meaning of Value, IsSet and
            // IsValid as the full-time count above.
            result.TotalEmpCount = new CompanyAllMonthValues.TotalEmpCount {
                Value = TotalEmpCountInt,
                IsSet = TotalEmpCountIsSet,
                IsValid = TotalEmpCountIsValid,
            };


            // A new MonthValues is built on each call and nothing is cached on the entity, so a
            // property edited after one GetAllMonthValues call shows up in the next.
            return result;
        }
    }
}
