/*
 * Holds one covered person's record: six identity strings, an employee flag and thirteen coverage
 * flags (all-year plus twelve months), each kept as a dependency property registered through the
 * base type's RegisterProperty. The constructor calls ClearData, so a new instance starts with
 * empty strings and false flags. ParseLine builds an instance from one tab-separated text line,
 * checking the record tag and the key and converting the flag columns through ValueCoercion. Clone
 * copies another instance property by property. While IsEmployee is true,
 * GetIsDisabledField(string) reports the six identity fields as disabled and leaves every flag
 * editable.
 */
using VelriNix.Prototypes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace VelriNix.F1095C.Y2022
{
    /// <summary>
    /// Overrides ClearData, Clone, VisualId and both GetIsDisabledField overloads of its base type,
    /// and adds ParseLine as a static factory.
    /// </summary>
    public class CoveredIndividual : VelriNix.Prototypes.CoveredIndividual
    {
        /// <summary>
        /// GetIsDisabledField(string) compares the names callers pass in with SsnProperty.Name and
        /// the other identity properties' Name values.
        /// </summary>
        public static readonly DependencyProperty SsnProperty = RegisterProperty("Ssn", typeof(string), typeof(CoveredIndividual));
        public string Ssn
        {
            get { return (string)GetValue(SsnProperty); }
            set { SetValue(SsnProperty, value); }
        }

        /// <summary>
        /// Held as plain text: ParseLine stores the trimmed column as given, and nothing in this
        /// class checks its format.
        /// </summary>
        public static readonly DependencyProperty DobProperty = RegisterProperty("Dob", typeof(string), typeof(CoveredIndividual));
        public string Dob
        {
            get { return (string)GetValue(DobProperty); }
            set { SetValue(DobProperty, value); }
        }

        public static readonly DependencyProperty FirstNameProperty = RegisterProperty("FirstName", typeof(string), typeof(CoveredIndividual));
        public string FirstName
        {
            get { return (string)GetValue(FirstNameProperty); }
            set { SetValue(FirstNameProperty, value); }
        }

        public static readonly DependencyProperty MiddleNameProperty = RegisterProperty("MiddleName", typeof(string), typeof(CoveredIndividual));
        public string MiddleName
        {
            get { return (string)GetValue(MiddleNameProperty); }
            set { SetValue(MiddleNameProperty, value); }
        }

        public static readonly DependencyProperty LastNameProperty = RegisterProperty("LastName", typeof(string), typeof(CoveredIndividual));
        public string LastName
        {
            get { return (string)GetValue(LastNameProperty); }
            set { SetValue(LastNameProperty, value); }
        }

        public static readonly DependencyProperty SuffixProperty = RegisterProperty("Suffix", typeof(string), typeof(CoveredIndividual));
        public string Suffix
        {
            get { return (string)GetValue(SuffixProperty); }
            set { SetValue(SuffixProperty, value); }
        }

        /// <summary>
        /// ParseLine never sets this flag, so parsed records keep the false set by the constructor;
        /// only callers, ClearData and Clone change it.
        /// </summary>
        public static readonly DependencyProperty IsEmployeeProperty = RegisterProperty("IsEmployee", typeof(bool), typeof(CoveredIndividual));
        public bool IsEmployee
        {
            get { return (bool)GetValue(IsEmployeeProperty); }
            set { SetValue(IsEmployeeProperty, value); }
        }

        /// <summary>
        /// Nothing here links this flag to the monthly flags: setting it leaves them unchanged, and
        /// ParseLine reads each one from its own column.
        /// </summary>
        public static readonly DependencyProperty AllYearCoverageProperty = RegisterProperty("AllYearCoverage", typeof(bool), typeof(CoveredIndividual));
        public bool AllYearCoverage
        {
            get { return (bool)GetValue(AllYearCoverageProperty); }
            set { SetValue(AllYearCoverageProperty, value); }
        }

        /// <summary>
        /// The twelve monthly flags follow calendar order, matching ParseLine columns 10 (January)
        /// through 21 (December).
        /// </summary>
        public static readonly DependencyProperty JanCoverageProperty = RegisterProperty("JanCoverage", typeof(bool), typeof(CoveredIndividual));
        public bool JanCoverage
        {
            get { return (bool)GetValue(JanCoverageProperty); }
            set { SetValue(JanCoverageProperty, value); }
        }

        public static readonly DependencyProperty FebCoverageProperty = RegisterProperty("FebCoverage", typeof(bool), typeof(CoveredIndividual));
        public bool FebCoverage
        {
            get { return (bool)GetValue(FebCoverageProperty); }
            set { SetValue(FebCoverageProperty, value); }
        }

        public static readonly DependencyProperty MarCoverageProperty = RegisterProperty("MarCoverage", typeof(bool), typeof(CoveredIndividual));
        public bool MarCoverage
        {
            get { return (bool)GetValue(MarCoverageProperty); }
            set { SetValue(MarCoverageProperty, value); }
        }

        public static readonly DependencyProperty AprCoverageProperty = RegisterProperty("AprCoverage", typeof(bool), typeof(CoveredIndividual));
        public bool AprCoverage
        {
            get { return (bool)GetValue(AprCoverageProperty); }
            set { SetValue(AprCoverageProperty, value); }
        }

        public static readonly DependencyProperty MayCoverageProperty = RegisterProperty("MayCoverage", typeof(bool), typeof(CoveredIndividual));
        public bool MayCoverage
        {
            get { return (bool)GetValue(MayCoverageProperty); }
            set { SetValue(MayCoverageProperty, value); }
        }

        public static readonly DependencyProperty JunCoverageProperty = RegisterProperty("JunCoverage", typeof(bool), typeof(CoveredIndividual));
        public bool JunCoverage
        {
            get { return (bool)GetValue(JunCoverageProperty); }
            set { SetValue(JunCoverageProperty, value); }
        }

        public static readonly DependencyProperty JulCoverageProperty = RegisterProperty("JulCoverage", typeof(bool), typeof(CoveredIndividual));
        public bool JulCoverage
        {
            get { return (bool)GetValue(JulCoverageProperty); }
            set { SetValue(JulCoverageProperty, value); }
        }

        public static readonly DependencyProperty AugCoverageProperty = RegisterProperty("AugCoverage", typeof(bool), typeof(CoveredIndividual));
        public bool AugCoverage
        {
            get { return (bool)GetValue(AugCoverageProperty); }
            set { SetValue(AugCoverageProperty, value); }
        }

        public static readonly DependencyProperty SepCoverageProperty = RegisterProperty("SepCoverage", typeof(bool), typeof(CoveredIndividual));
        public bool SepCoverage
        {
            get { return (bool)GetValue(SepCoverageProperty); }
            set { SetValue(SepCoverageProperty, value); }
        }

        public static readonly DependencyProperty OctCoverageProperty = RegisterProperty("OctCoverage", typeof(bool), typeof(CoveredIndividual));
        public bool OctCoverage
        {
            get { return (bool)GetValue(OctCoverageProperty); }
            set { SetValue(OctCoverageProperty, value); }
        }

        public static readonly DependencyProperty NovCoverageProperty = RegisterProperty("NovCoverage", typeof(bool), typeof(CoveredIndividual));
        public bool NovCoverage
        {
            get { return (bool)GetValue(NovCoverageProperty); }
            set { SetValue(NovCoverageProperty, value); }
        }

        public static readonly DependencyProperty DecCoverageProperty = RegisterProperty("DecCoverage", typeof(bool), typeof(CoveredIndividual));
        public bool DecCoverage
        {
            get { return (bool)GetValue(DecCoverageProperty); }
            set { SetValue(DecCoverageProperty, value); }
        }

        /// <summary>
        /// Running ClearData here gives the strings "" in place of null, so columns missing from a
        /// short parsed line leave empty text.
        /// </summary>
        public CoveredIndividual()
        {
            ClearData();
        }

        /// <summary>
        /// Returns an empty string whatever the record holds.
        /// </summary>
        public override string VisualId => "";

        /// <summary>
        /// Resets all twenty properties it declares: six strings to "" and fourteen flags to false.
        /// EntityId is left as it is.
        /// </summary>
        public override void ClearData()
        {
            Ssn = "";
            Dob = "";
            FirstName = "";
            MiddleName = "";
            LastName = "";
            Suffix = "";
            IsEmployee = false;
            AllYearCoverage = false;
            JanCoverage = false;
            FebCoverage = false;
            MarCoverage = false;
            AprCoverage = false;
            MayCoverage = false;
            JunCoverage = false;
            JulCoverage = false;
            AugCoverage = false;
            SepCoverage = false;
            OctCoverage = false;
            NovCoverage = false;
            DecCoverage = false;
        }

        /// <summary>
        /// The cast throws InvalidCastException when original is some other Entity type. EntityId
        /// is copied too, so the copy carries the same identity as its source.
        /// </summary>
        public override void Clone(Entity original)
        {
            var s = (CoveredIndividual)original;
            EntityId = s.EntityId;
            Ssn = s.Ssn;
            Dob = s.Dob;
            FirstName = s.FirstName;
            MiddleName = s.MiddleName;
            LastName = s.LastName;
            Suffix = s.Suffix;
            IsEmployee = s.IsEmployee;
            AllYearCoverage = s.AllYearCoverage;
            JanCoverage = s.JanCoverage;
            FebCoverage = s.FebCoverage;
            MarCoverage = s.MarCoverage;
            AprCoverage = s.AprCoverage;
            MayCoverage = s.MayCoverage;
            JunCoverage = s.JunCoverage;
            JulCoverage = s.JulCoverage;
            AugCoverage = s.AugCoverage;
            SepCoverage = s.SepCoverage;
            OctCoverage = s.OctCoverage;
            NovCoverage = s.NovCoverage;
            DecCoverage = s.DecCoverage;
        }

        /// <summary>
        /// A record counts as having disabled fields exactly when it is marked as an employee.
        /// </summary>
        public override bool GetIsDisabledField()
        {
            return IsEmployee;
        }

        /// <summary>
        /// For an employee record, "Ssn" gives true and "JanCoverage" gives false. For a
        /// non-employee record every name gives false, including the identity ones.
        /// </summary>
        public override bool GetIsDisabledField(string property)
        {
            if (GetIsDisabledField())
            {
                // The list is rebuilt on each call. Contains uses ordinal, case-sensitive string
                // equality, so "ssn" does not match.
                var disabledFieldList = new List<string> { SsnProperty.Name, DobProperty.Name, FirstNameProperty.Name, MiddleNameProperty.Name, LastNameProperty.Name, SuffixProperty.Name };
                return disabledFieldList.Contains(property);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Expects tab-separated columns in this order: tag, key, relation, SSN, date of birth,
        /// first, middle and last name, suffix, the all-year flag, then January to December.
        /// Columns after index 21 are ignored. A line with fewer columns leaves the remaining
        /// properties at their cleared values and still returns a record.
        /// </summary>
        public static CoveredIndividual ParseLine(string line, int lineNumber, out string key, out bool isSelf)
        {
            // Both out values are set first so they hold defaults when the line has fewer than
            // three columns.
            key = "";
            isSelf = false;
            // StringSplitOptions.None keeps empty columns, so positions stay aligned. For
            // "C\tK1\t\t123", column 2 is "" (isSelf stays false) and column 3 is "123".
            var ss = line.Split(new string[] { "\t" }, StringSplitOptions.None).Select<string, string>(s => s.Trim());

            // Tracks the 1-based character position where the current column starts, for the
            // empty-key error. For "C\tK1", column 0 starts at 1, then "C" adds 1; column 1 adds 1
            // more and starts at 3.
            var currentPosition = 0;

            var mem = new CoveredIndividual();
            var index = -1;
            foreach (var s in ss)
            {
                // s has already been trimmed by the Select above, so ss_ holds the same text.
                var ss_ = s.Trim();
                index++;
                currentPosition += 1;

                switch (index)
                {
                    case 0:
                        // The first column must be exactly "C", case-sensitive. Any other tag
                        // rejects the whole line, and the error reports its line number.
                        if (ss_ != "C") throw new AcaParserUnknownLineTypeException(lineNumber);
                        break;
                    case 1:
                        // The key keeps whatever text the column holds. A blank column, such as
                        // "C\t\t...", throws with position 3.
                        key = s;
                        if (string.IsNullOrEmpty(key)) throw new AcaParserEmptyKeyException(lineNumber, currentPosition);
                        break;
                    case 2:
                        // Only the exact text "SELF" marks the record as the person's own. "self"
                        // or an empty column leaves it false.
                        isSelf = ss_ == "SELF";
                        break;
                    case 3:
                        mem.Ssn = ss_;
                        break;
                    case 4:
                        mem.Dob = ss_;
                        break;
                    case 5:
                        mem.FirstName = ss_;
                        break;
                    case 6:
                        mem.MiddleName = ss_;
                        break;
                    case 7:
                        mem.LastName = ss_;
                        break;
                    case 8:
                        mem.Suffix = ss_;
                        break;
                    case 9:
                        // The object returned by Coerce is unboxed with a (bool) cast, which
                        // throws if that object is not a bool.
                        mem.AllYearCoverage = (bool)ValueCoercion.Coerce(ss_, typeof(bool));
                        break;
                    case 10:
                        // Cases 10 through 21 repeat this conversion for January through December,
                        // one month per column.
                        mem.JanCoverage = (bool)ValueCoercion.Coerce(ss_, typeof(bool));
                        break;
                    case 11:
                        mem.FebCoverage = (bool)ValueCoercion.Coerce(ss_, typeof(bool));
                        break;
                    case 12:
                        mem.MarCoverage = (bool)ValueCoercion.Coerce(ss_, typeof(bool));
                        break;
                    case 13:
                        mem.AprCoverage = (bool)ValueCoercion.Coerce(ss_, typeof(bool));
                        break;
                    case 14:
                        mem.MayCoverage = (bool)ValueCoercion.Coerce(ss_, typeof(bool));
                        break;
                    case 15:
                        mem.JunCoverage = (bool)ValueCoercion.Coerce(ss_, typeof(bool));
                        break;
                    case 16:
                        mem.JulCoverage = (bool)ValueCoercion.Coerce(ss_, typeof(bool));
                        break;
                    case 17:
                        mem.AugCoverage = (bool)ValueCoercion.Coerce(ss_, typeof(bool));
                        break;
                    case 18:
                        mem.SepCoverage = (bool)ValueCoercion.Coerce(ss_, typeof(bool));
                        break;
                    case 19:
                        mem.OctCoverage = (bool)ValueCoercion.Coerce(ss_, typeof(bool));
                        break;
                    case 20:
                        mem.NovCoverage = (bool)ValueCoercion.Coerce(ss_, typeof(bool));
                        break;
                    case 21:
                        mem.DecCoverage = (bool)ValueCoercion.Coerce(ss_, typeof(bool));
                        break;
                }
                // Moves past this column's trimmed text. The +1 at the top of the next pass
                // accounts for the tab.
                currentPosition += s.Length;
            }

            // The record is returned without checking the SSN, the date or the coverage flags
            // against one another.
            return mem;
        }
    }
}
