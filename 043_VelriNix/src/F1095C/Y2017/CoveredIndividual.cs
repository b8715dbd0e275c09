/*
 * Holds one covered individual: identity text fields, an employee flag, an all-year flag and
 * twelve monthly coverage flags, each stored through GetValue and SetValue on a property
 * registered with RegisterProperty. The constructor calls ClearData, so a new instance starts with
 * empty strings and false flags. Clone copies every field, plus EntityId, from another instance of
 * this type. ParseLine builds an instance from one tab-separated line whose first column is "C",
 * and also returns that line's key and whether its third column reads "SELF". Both
 * GetIsDisabledField overloads rest on IsEmployee, and the named overload reports the six identity
 * fields as disabled for employees.
 */
#pragma warning disable S1134, S2589, S125, S2583
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;

namespace VelriNix.F1095C.Y2017
{
    public class CoveredIndividual : VelriNix.Prototypes.CoveredIndividual
    {
        /// <summary>
        /// Each static field registers a DependencyProperty under the same name as its wrapper,
        /// which only casts GetValue and forwards to SetValue. The registered name matters because
        /// GetIsDisabledField(string) compares incoming names against SsnProperty.Name and the
        /// others.
        /// </summary>
        public static readonly DependencyProperty SsnProperty = RegisterProperty("Ssn", typeof(string), typeof(CoveredIndividual));
        public string Ssn
        {
            get { return (string)GetValue(SsnProperty); }
            set { SetValue(SsnProperty, value); }
        }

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
        /// IsEmployee is the only input to GetIsDisabledField. ParseLine never sets it, so parsed
        /// instances keep the false value from ClearData.
        /// </summary>
        public static readonly DependencyProperty IsEmployeeProperty = RegisterProperty("IsEmployee", typeof(bool), typeof(CoveredIndividual));
        public bool IsEmployee
        {
            get { return (bool)GetValue(IsEmployeeProperty); }
            set { SetValue(IsEmployeeProperty, value); }
        }

        /// <summary>
        /// AllYearCoverage is stored apart from the monthly flags, and nothing in this class
        /// derives one from the other. Setting it leaves JanCoverage through DecCoverage unchanged.
        /// </summary>
        public static readonly DependencyProperty AllYearCoverageProperty = RegisterProperty("AllYearCoverage", typeof(bool), typeof(CoveredIndividual));
        public bool AllYearCoverage
        {
            get { return (bool)GetValue(AllYearCoverageProperty); }
            set { SetValue(AllYearCoverageProperty, value); }
        }

        /// <summary>
        /// The twelve monthly flags run January to December and are filled by ParseLine from
        /// columns 10 to 21 in that order.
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

        public CoveredIndividual() : base()
        {
            // Resetting here gives every string an empty value and every flag false, whatever
            // defaults the registration supplies.
            ClearData();
        }

        public override string VisualId => "";

        [SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "<Pending>")]
        [SuppressMessage("Major Bug", "S2330:Arrays should not be created for params parameters", Justification = "<Pending>")]
        public override void ClearData()
        {
            // Strings are cleared to an empty string rather than null. Columns a short line never
            // reaches in ParseLine keep this value.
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

        public override void Clone(Entity original)
        {
            // The cast throws InvalidCastException if original is a different Entity type.
            // EntityId is copied along with the data, so the copy carries the original's identity.
            CoveredIndividual c = (CoveredIndividual)original;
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

        public override bool GetIsDisabledField()
        {
            // An employee row counts as disabled, and the named overload below builds on this
            // result.
            return IsEmployee;
        }
     
        public override bool GetIsDisabledField(string property)
        {
            // For example, with IsEmployee true, "LastName" gives true and "JanCoverage" gives
            // false. With IsEmployee false, every name gives false.
            if (GetIsDisabledField())
            {

                // The list is rebuilt on each call and matched with List.Contains, which uses
                // ordinal, case-sensitive string equality. So "ssn" does not match "Ssn".
                return new List<string>() {
                    SsnProperty.Name,
                DobProperty.Name,
                FirstNameProperty.Name,
                MiddleNameProperty.Name,
                LastNameProperty.Name,
                SuffixProperty.Name,
                }.Contains(property);


            }

            return false;
        }

        /// <summary>
        /// Converts a IndividualC string into an instance of CoveredIndividual.
        /// </summary>
        /// <returns>
        /// Instance of CoveredIndividual.
        /// </returns>
        public static CoveredIndividual ParseLine(string line, int lineNumber, out string key, out bool isSelf)
        {
            // Both out values get defaults first, so they are assigned on every normal return. For
            // example, a line holding only "C" returns with key "" and isSelf false.
            key = "";
            isSelf = false;
            
            // StringSplitOptions.None keeps empty columns, so column positions stay fixed. For
            // example, "C\tK1\t\t123" yields four parts with an empty third part, which leaves
            // isSelf false and sets Ssn to "123".
            IEnumerable<string> lineParts = line.Split(new string[] { "\t" }, StringSplitOptions.None)
                .Select(s => s.Trim());

            // fails holds the 1-based character position where the current column starts: each
            // step adds the previous column's length plus one for the tab. For "C\tK1", column 0
            // gets 1 and column 1 gets 1 + 1 + 1 = 3. Lengths are taken after trimming.
            var fails = 0;
            var previousLength = 0;
            
            var self = new CoveredIndividual();

            // Starting at -1 and incrementing first makes the first column index 0 and keeps i in
            // step even when a case uses continue.
            int i = -1;
            foreach (string item in lineParts)
            {
                string p = item.Trim();
                
                i += 1;
                fails += previousLength + 1;
                previousLength = item.Length;

                switch (i)
                {
                    case 0:
                        // Only the exact text "C" is accepted in the first column. Any other value
                        // throws AcaParserUnknownLineTypeException carrying the line number,
                        // before any other column is read.
                        if (p == "C") continue;
                        else throw new AcaParserUnknownLineTypeException(lineNumber);
                    case 1:
                        // The key comes from the already trimmed column. An empty key throws with
                        // both the line number and the column position held in fails. Here break
                        // and continue have the same effect, because nothing follows the switch
                        // inside the loop.
                        key = item;
                        if (string.IsNullOrEmpty(key)) throw new AcaParserEmptyKeyException(lineNumber, fails);
                        break;
                    case 2:
                        // isSelf is true only for the exact, case-sensitive text "SELF". Any other
                        // value, including empty, gives false.
                        isSelf = p == "SELF";
                        continue;
                    case 3:
                        self.Ssn = p;
                        continue;
                    case 4:
                        self.Dob = p;
                        continue;
                    case 5:
                        self.FirstName = p;
                        continue;
                    case 6:
                        self.MiddleName = p;
                        continue;
                    case 7:
                        self.LastName = p;
                        continue;
                    case 8:
                        self.Suffix = p;
                        continue;
                    case 9:
                        // Columns 9 to 21 are passed to ValueCoercion.Coerce with typeof(bool) and
                        // unboxed as bool. How empty or unrecognised text turns out depends on
                        // that call.
                        self.AllYearCoverage = (bool)ValueCoercion.Coerce(p, typeof(bool)) ;
                        continue;
                    case 10:
                        // Month columns follow calendar order from January at 10 to December at
                        // 21. Reordering these cases would shift coverage into the wrong months.
                        self.JanCoverage = (bool)ValueCoercion.Coerce(p, typeof(bool)); ;
                        continue;
                    case 11:
                        self.FebCoverage = (bool)ValueCoercion.Coerce(p, typeof(bool));
                        continue;
                    case 12:
                        self.MarCoverage = (bool)ValueCoercion.Coerce(p, typeof(bool));
                        continue;
                    case 13:
                        self.AprCoverage = (bool)ValueCoercion.Coerce(p, typeof(bool));
                        continue;
                    case 14:
                        self.MayCoverage = (bool)ValueCoercion.Coerce(p, typeof(bool));
                        continue;
                    case 15:
                        self.JunCoverage = (bool)ValueCoercion.Coerce(p, typeof(bool));
                        continue;
                    case 16:
                        self.JulCoverage = (bool)ValueCoercion.Coerce(p, typeof(bool));
                        continue;
                    case 17:
                        self.AugCoverage = (bool)ValueCoercion.Coerce(p, typeof(bool));
                        continue;
                    case 18:
                        self.SepCoverage = (bool)ValueCoercion.Coerce(p, typeof(bool));
                        continue;
                    case 19:
                        self.OctCoverage = (bool)ValueCoercion.Coerce(p, typeof(bool));
                        continue;
                    case 20:
                        self.NovCoverage = (bool)ValueCoercion.Coerce(p, typeof(bool));
                        continue;
                    case 21:
                        self.DecCoverage = (bool)ValueCoercion.Coerce(p, typeof(bool));
                        continue;
                    // Columns past 21 are ignored. When a line has fewer columns, the fields after
                    // its last one keep the values set by the constructor.
                    default:
                        continue;
                        
                }

             
            }

            // The instance is returned even when the line stops early. Only the type check and an
            // empty key in column 1 make the parse fail.
            return self;
        }



    }

}
