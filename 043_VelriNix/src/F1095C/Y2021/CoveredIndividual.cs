 /*
  * Holds one covered person's data: an SSN, a date of birth and name fields, an employee flag, an
  * all-year coverage flag and twelve monthly coverage flags. Each value is a WPF dependency
  * property registered through the inherited RegisterProperty helper and read or written only
  * through GetValue/SetValue. The constructor runs ClearData, so every instance starts with empty
  * strings and false flags. Clone copies another instance field by field. GetIsDisabledField locks
  * the identity fields when the person is the employee. ParseLine builds a new instance from one
  * tab-separated text line and hands back the line's key and SELF marker through out parameters.
  */
 using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace VelriNix.F1095C.Y2021
{
    public class CoveredIndividual : Prototypes.CoveredIndividual
    {
        /// <summary>
        /// Each property pairs a static DependencyProperty with a wrapper that only forwards to
        /// GetValue/SetValue. The registered name string is what GetIsDisabledField compares
        /// callers' property names against.
        /// </summary>
        public static readonly DependencyProperty SsnProperty = RegisterProperty("Ssn", typeof(String), typeof(CoveredIndividual));
        public string Ssn
        {
            get { return (string)GetValue(SsnProperty); }
            set { SetValue(SsnProperty, value); }
        }

        public static readonly DependencyProperty DobProperty = RegisterProperty("Dob", typeof(String), typeof(CoveredIndividual));
        public string Dob
        {
            get { return (string)GetValue(DobProperty); }
            set { SetValue(DobProperty, value); }
        }

        public static readonly DependencyProperty FirstNameProperty = RegisterProperty("FirstName", typeof(String), typeof(CoveredIndividual));
        public string FirstName
        {
            get { return (string)GetValue(FirstNameProperty); }
            set { SetValue(FirstNameProperty, value); }
        }

        public static readonly DependencyProperty MiddleNameProperty = RegisterProperty("MiddleName", typeof(String), typeof(CoveredIndividual));
        public string MiddleName
        {
            get { return (string)GetValue(MiddleNameProperty); }
            set { SetValue(MiddleNameProperty, value); }
        }

        public static readonly DependencyProperty LastNameProperty = RegisterProperty("LastName", typeof(String), typeof(CoveredIndividual));
        public string LastName
        {
            get { return (string)GetValue(LastNameProperty); }
            set { SetValue(LastNameProperty, value); }
        }

        public static readonly DependencyProperty SuffixProperty = RegisterProperty("Suffix", typeof(String), typeof(CoveredIndividual));
        public string Suffix
        {
            get { return (string)GetValue(SuffixProperty); }
            set { SetValue(SuffixProperty, value); }
        }

        /// <summary>
        /// ParseLine never sets this flag. It reports the SELF column only through its isSelf out
        /// parameter, so a parsed instance keeps IsEmployee false.
        /// </summary>
        public static readonly DependencyProperty IsEmployeeProperty = RegisterProperty("IsEmployee", typeof(Boolean), typeof(CoveredIndividual));
        public bool IsEmployee
        {
            get { return (bool)GetValue(IsEmployeeProperty); }
            set { SetValue(IsEmployeeProperty, value); }
        }


        /// <summary>
        /// This flag is stored independently of the twelve monthly flags. Nothing in this class
        /// derives one from the others, so setting it true leaves JanCoverage through DecCoverage
        /// unchanged.
        /// </summary>
        public static readonly DependencyProperty AllYearCoverageProperty = RegisterProperty("AllYearCoverage", typeof(Boolean), typeof(CoveredIndividual));
        public bool AllYearCoverage
        {
            get { return (bool)GetValue(AllYearCoverageProperty); }
            set { SetValue(AllYearCoverageProperty, value); }
        }

        public static readonly DependencyProperty JanCoverageProperty = RegisterProperty("JanCoverage", typeof(Boolean), typeof(CoveredIndividual));
        public bool JanCoverage
        {
            get { return (bool)GetValue(JanCoverageProperty); }
            set { SetValue(JanCoverageProperty, value); }
        }

        public static readonly DependencyProperty FebCoverageProperty = RegisterProperty("FebCoverage", typeof(Boolean), typeof(CoveredIndividual));
        public bool FebCoverage
        {
            get { return (bool)GetValue(FebCoverageProperty); }
            set { SetValue(FebCoverageProperty, value); }
        }

        public static readonly DependencyProperty MarCoverageProperty = RegisterProperty("MarCoverage", typeof(Boolean), typeof(CoveredIndividual));
        public bool MarCoverage
        {
            get { return (bool)GetValue(MarCoverageProperty); }
            set { SetValue(MarCoverageProperty, value); }
        }

        public static readonly DependencyProperty AprCoverageProperty = RegisterProperty("AprCoverage", typeof(Boolean), typeof(CoveredIndividual));
        public bool AprCoverage
        {
            get { return (bool)GetValue(AprCoverageProperty); }
            set { SetValue(AprCoverageProperty, value); }
        }

        public static readonly DependencyProperty MayCoverageProperty = RegisterProperty("MayCoverage", typeof(Boolean), typeof(CoveredIndividual));
        public bool MayCoverage
        {
            get { return (bool)GetValue(MayCoverageProperty); }
            set { SetValue(MayCoverageProperty, value); }
        }

        public static readonly DependencyProperty JunCoverageProperty = RegisterProperty("JunCoverage", typeof(Boolean), typeof(CoveredIndividual));
        public bool JunCoverage
        {
            get { return (bool)GetValue(JunCoverageProperty); }
            set { SetValue(JunCoverageProperty, value); }
        }

        public static readonly DependencyProperty JulCoverageProperty = RegisterProperty("JulCoverage", typeof(Boolean), typeof(CoveredIndividual));
        public bool JulCoverage
        {
            get { return (bool)GetValue(JulCoverageProperty); }
            set { SetValue(JulCoverageProperty, value); }
        }

        public static readonly DependencyProperty AugCoverageProperty = RegisterProperty("AugCoverage", typeof(Boolean), typeof(CoveredIndividual));
        public bool AugCoverage
        {
            get { return (bool)GetValue(AugCoverageProperty); }
            set { SetValue(AugCoverageProperty, value); }
        }

        public static readonly DependencyProperty SepCoverageProperty = RegisterProperty("SepCoverage", typeof(Boolean), typeof(CoveredIndividual));
        public bool SepCoverage
        {
            get { return (bool)GetValue(SepCoverageProperty); }
            set { SetValue(SepCoverageProperty, value); }
        }

        public static readonly DependencyProperty OctCoverageProperty = RegisterProperty("OctCoverage", typeof(Boolean), typeof(CoveredIndividual));
        public bool OctCoverage
        {
            get { return (bool)GetValue(OctCoverageProperty); }
            set { SetValue(OctCoverageProperty, value); }
        }

        public static readonly DependencyProperty NovCoverageProperty = RegisterProperty("NovCoverage", typeof(Boolean), typeof(CoveredIndividual));
        public bool NovCoverage
        {
            get { return (bool)GetValue(NovCoverageProperty); }
            set { SetValue(NovCoverageProperty, value); }
        }

        public static readonly DependencyProperty DecCoverageProperty = RegisterProperty("DecCoverage", typeof(Boolean), typeof(CoveredIndividual));
        public bool DecCoverage
        {
            get { return (bool)GetValue(DecCoverageProperty); }
            set { SetValue(DecCoverageProperty, value); }
        }

        /// <summary>
        /// Resetting here gives the instance ParseLine starts from its defaults. Any column missing
        /// from a short input line keeps an empty string or false.
        /// </summary>
        public CoveredIndividual()
        {
            ClearData();
        }

        public override string VisualId => "";

        /// <summary>
        /// Resets every field this class declares but not EntityId, which Clone does copy.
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
        /// The cast means an Entity of any other type throws InvalidCastException, and a null
        /// original fails at the first member access. EntityId is copied as well, so the copy
        /// carries the same identity as the original.
        /// </summary>
        public override void Clone(Entity original)
        {
            var c = (CoveredIndividual)original;
            EntityId = c.EntityId;
            Ssn = c.Ssn;
            Dob = c.Dob;
            FirstName = c.FirstName;
            MiddleName = c.MiddleName;
            LastName = c.LastName;
            Suffix = c.Suffix;
            IsEmployee = c.IsEmployee;
            AllYearCoverage = c.AllYearCoverage;
            JanCoverage = c.JanCoverage;
            FebCoverage = c.FebCoverage;
            MarCoverage = c.MarCoverage;
            AprCoverage = c.AprCoverage;
            MayCoverage = c.MayCoverage;
            JunCoverage = c.JunCoverage;
            JulCoverage = c.JulCoverage;
            AugCoverage = c.AugCoverage;
            SepCoverage = c.SepCoverage;
            OctCoverage = c.OctCoverage;
            NovCoverage = c.NovCoverage;
            DecCoverage = c.DecCoverage;
        }

        /// <summary>
        /// With no property name, the whole entity counts as disabled exactly when it represents
        /// the employee.
        /// </summary>
        public override bool GetIsDisabledField()
        {
            return IsEmployee;
        }

        /// <summary>
        /// Only the six identity fields are reported disabled, and only for the employee; coverage
        /// flags stay editable. For example, with IsEmployee true, "LastName" gives true and
        /// "JanCoverage" gives false. With IsEmployee false, every name gives false. List.Contains
        /// compares strings case-sensitively, so "lastname" does not match.
        /// </summary>
        public override bool GetIsDisabledField(string property)
        {
            if (GetIsDisabledField())
            {
                var fields = new List<string>() { SsnProperty.Name, DobProperty.Name, FirstNameProperty.Name, MiddleNameProperty.Name, LastNameProperty.Name, SuffixProperty.Name };
                return fields.Contains(property);
            }
            return false;
        }

        /// <summary>
        /// Columns are mapped purely by position: 0 is the line type, 1 the key, 2 the SELF marker,
        /// 3–8 SSN, DOB and name parts, 9 all-year coverage and 10–21 January through December.
        /// Columns past 21 are ignored, and a line with fewer columns leaves later fields at their
        /// defaults. The out values are set first, so they hold defined values even when a later
        /// column throws. A null line fails at Split.
        /// </summary>
        public static CoveredIndividual ParseLine(string line, int lineNumber, out string key, out bool isSelf)
        {
            key = "";
            isSelf = false;
            // StringSplitOptions.None keeps empty columns, so blank fields do not shift later
            // positions. For example, "C\tK1\t\t123" yields "" in column 2 and "123" in column 3.
            // Each column is trimmed here, which makes the extra Trim below and the later length
            // count both work on trimmed text.
            var segments = line.Split(new string[] { "\t" }, StringSplitOptions.None).Select(s => s.Trim());
            var charCounter = 0;
            var q = new CoveredIndividual();
            // Starting at -1 lets the increment at the top of the loop make the first column index
            // 0.
            var segmentCounter = -1;
            foreach (var s in segments)
            {
                var v = s.Trim();
                segmentCounter++;
                // charCounter is a 1-based start position for the current column: the +1 covers
                // the tab before it (or the line start), and the length is added after the switch.
                // For "C\tK1", column 0 starts at 1, the counter becomes 2 after "C", and column 1
                // starts at 3. Lengths are of trimmed text, so padding around values is not
                // counted.
                charCounter++;
                switch (segmentCounter)
                {
                    case 0: // Line type indicator
                        // The comparison is exact and case-sensitive. Any value other than "C",
                        // including "c" or an empty first column, rejects the whole line.
                        if (v != "C") throw new AcaParserUnknownLineTypeException(lineNumber);
                        break;
                    case 1: // EntityId key
                        // The segment is already trimmed, so a key made only of spaces becomes
                        // empty and throws. The exception gets the start position of column 1.
                        key = s;
                        if (string.IsNullOrEmpty(key)) throw new AcaParserEmptyKeyException(lineNumber, charCounter);
                        break;
                    case 2: // IsSelf
                        // Only the exact uppercase text "SELF" sets isSelf. Any other value,
                        // including a blank one, leaves it false.
                        isSelf = v == "SELF";
                        break;
                    case 3: // SSN
                        q.Ssn = v;
                        break;
                    case 4: // DOB
                        q.Dob = v;
                        break;
                    case 5: // FirstName
                        q.FirstName = v;
                        break;
                    case 6: // MiddleName
                        q.MiddleName = v;
                        break;
                    case 7: // LastName
                        q.LastName = v;
                        break;
                    case 8: // Suffix
                        q.Suffix = v;
                        break;
                    case 9: // AllYearCoverage
                        // The result of Coerce is unboxed straight to bool. It must return a boxed
                        // bool, or the cast throws and the line fails to parse. The same holds for
                        // every monthly column below.
                        q.AllYearCoverage = (bool)ValueCoercion.Coerce(v, typeof(bool));
                        break;
                    case 10: // JanCoverage
                        q.JanCoverage = (bool)ValueCoercion.Coerce(v, typeof(bool));
                        break;
                    case 11: // FebCoverage
                        q.FebCoverage = (bool)ValueCoercion.Coerce(v, typeof(bool));
                        break;
                    case 12: // MarCoverage
                        q.MarCoverage = (bool)ValueCoercion.Coerce(v, typeof(bool));
                        break;
                    case 13: // AprCoverage
                        q.AprCoverage = (bool)ValueCoercion.Coerce(v, typeof(bool));
                        break;
                    case 14: // MayCoverage
                        q.MayCoverage = (bool)ValueCoercion.Coerce(v, typeof(bool));
                        break;
                    case 15: // JunCoverage
                        q.JunCoverage = (bool)ValueCoercion.Coerce(v, typeof(bool));
                        break;
                    case 16: // JulCoverage
                        q.JulCoverage = (bool)ValueCoercion.Coerce(v, typeof(bool));
                        break;
                    case 17: // AugCoverage
                        q.AugCoverage = (bool)ValueCoercion.Coerce(v, typeof(bool));
                        break;
                    case 18: // SepCoverage
                        q.SepCoverage = (bool)ValueCoercion.Coerce(v, typeof(bool));
                        break;
                    case 19: // OctCoverage
                        q.OctCoverage = (bool)ValueCoercion.Coerce(v, typeof(bool));
                        break;
                    case 20: // NovCoverage
                        q.NovCoverage = (bool)ValueCoercion.Coerce(v, typeof(bool));
                        break;
                    case 21: // DecCoverage
                        q.DecCoverage = (bool)ValueCoercion.Coerce(v, typeof(bool));
                        break;
                }
                // This advances the position past the current column's text, so the next column's
                // +1 lands on its first character.
                charCounter += s.Length;
            }

            // The returned instance has no EntityId set here. The key goes back only through the
            // out parameter.
            return q;
        }
    }
}
