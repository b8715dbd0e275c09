/*
 * Holds one covered person's record for this form year as dependency properties: identity text
 * fields, an employee flag, an all-year coverage flag and one coverage flag per month. A new
 * instance starts from ClearData, so every string is empty and every flag false until ParseLine or
 * Clone fills it. ParseLine builds an instance from one tab-separated line. It checks the line
 * type and key, and hands the key and the SELF marker back through out parameters instead of
 * storing them. GetIsDisabledField lets callers lock the identity fields when the person is
 * flagged as an employee.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace VelriNix.F1095C.Y2018
{
    public class CoveredIndividual : Prototypes.CoveredIndividual
    {
        /// <summary>
        /// Each value lives in a dependency property registered against this type, so reads and
        /// writes go through GetValue and SetValue rather than backing fields.
        /// </summary>
        public static readonly DependencyProperty SsnProperty = RegisterProperty(nameof(Ssn), typeof(string), typeof(CoveredIndividual));
        public static readonly DependencyProperty DobProperty = RegisterProperty(nameof(Dob), typeof(string), typeof(CoveredIndividual));
        public static readonly DependencyProperty FirstNameProperty = RegisterProperty(nameof(FirstName), typeof(string), typeof(CoveredIndividual));
        public static readonly DependencyProperty MiddleNameProperty = RegisterProperty(nameof(MiddleName), typeof(string), typeof(CoveredIndividual));
        public static readonly DependencyProperty LastNameProperty = RegisterProperty(nameof(LastName), typeof(string), typeof(CoveredIndividual));
        public static readonly DependencyProperty SuffixProperty = RegisterProperty(nameof(Suffix), typeof(string), typeof(CoveredIndividual));
        public static readonly DependencyProperty IsEmployeeProperty = RegisterProperty(nameof(IsEmployee), typeof(bool), typeof(CoveredIndividual));

        /// <summary>
        /// AllYearCoverage is stored independently of the twelve monthly flags; nothing in this
        /// class sets or clears the months when it changes, or the reverse.
        /// </summary>
        public static readonly DependencyProperty AllYearCoverageProperty = RegisterProperty(nameof(AllYearCoverage), typeof(bool), typeof(CoveredIndividual));
        public static readonly DependencyProperty JanCoverageProperty = RegisterProperty(nameof(JanCoverage), typeof(bool), typeof(CoveredIndividual));
        public static readonly DependencyProperty FebCoverageProperty = RegisterProperty(nameof(FebCoverage), typeof(bool), typeof(CoveredIndividual));
        public static readonly DependencyProperty MarCoverageProperty = RegisterProperty(nameof(MarCoverage), typeof(bool), typeof(CoveredIndividual));
        public static readonly DependencyProperty AprCoverageProperty = RegisterProperty(nameof(AprCoverage), typeof(bool), typeof(CoveredIndividual));
        public static readonly DependencyProperty MayCoverageProperty = RegisterProperty(nameof(MayCoverage), typeof(bool), typeof(CoveredIndividual));
        public static readonly DependencyProperty JunCoverageProperty = RegisterProperty(nameof(JunCoverage), typeof(bool), typeof(CoveredIndividual));
        public static readonly DependencyProperty JulCoverageProperty = RegisterProperty(nameof(JulCoverage), typeof(bool), typeof(CoveredIndividual));
        public static readonly DependencyProperty AugCoverageProperty = RegisterProperty(nameof(AugCoverage), typeof(bool), typeof(CoveredIndividual));
        public static readonly DependencyProperty SepCoverageProperty = RegisterProperty(nameof(SepCoverage), typeof(bool), typeof(CoveredIndividual));
        public static readonly DependencyProperty OctCoverageProperty = RegisterProperty(nameof(OctCoverage), typeof(bool), typeof(CoveredIndividual));
        public static readonly DependencyProperty NovCoverageProperty = RegisterProperty(nameof(NovCoverage), typeof(bool), typeof(CoveredIndividual));
        public static readonly DependencyProperty DecCoverageProperty = RegisterProperty(nameof(DecCoverage), typeof(bool), typeof(CoveredIndividual));

        /// <summary>
        /// The getters cast the stored object directly; ClearData in the constructor puts an empty
        /// string or false into each property before any caller reads it.
        /// </summary>
        public string Ssn { get => (string)GetValue(SsnProperty); set => SetValue(SsnProperty, value); }
        public string Dob { get => (string)GetValue(DobProperty); set => SetValue(DobProperty, value); }
        public string FirstName { get => (string)GetValue(FirstNameProperty); set => SetValue(FirstNameProperty, value); }
        public string MiddleName { get => (string)GetValue(MiddleNameProperty); set => SetValue(MiddleNameProperty, value); }
        public string LastName { get => (string)GetValue(LastNameProperty); set => SetValue(LastNameProperty, value); }
        public string Suffix { get => (string)GetValue(SuffixProperty); set => SetValue(SuffixProperty, value); }
        public bool IsEmployee { get => (bool)GetValue(IsEmployeeProperty); set => SetValue(IsEmployeeProperty, value); }

        public bool AllYearCoverage { get => (bool)GetValue(AllYearCoverageProperty); set => SetValue(AllYearCoverageProperty, value); }
        public bool JanCoverage { get => (bool)GetValue(JanCoverageProperty); set => SetValue(JanCoverageProperty, value); }
        public bool FebCoverage { get => (bool)GetValue(FebCoverageProperty); set => SetValue(FebCoverageProperty, value); }
        public bool MarCoverage { get => (bool)GetValue(MarCoverageProperty); set => SetValue(MarCoverageProperty, value); }
        public bool AprCoverage { get => (bool)GetValue(AprCoverageProperty); set => SetValue(AprCoverageProperty, value); }
        public bool MayCoverage { get => (bool)GetValue(MayCoverageProperty); set => SetValue(MayCoverageProperty, value); }
        public bool JunCoverage { get => (bool)GetValue(JunCoverageProperty); set => SetValue(JunCoverageProperty, value); }
        public bool JulCoverage { get => (bool)GetValue(JulCoverageProperty); set => SetValue(JulCoverageProperty, value); }
        public bool AugCoverage { get => (bool)GetValue(AugCoverageProperty); set => SetValue(AugCoverageProperty, value); }
        public bool SepCoverage { get => (bool)GetValue(SepCoverageProperty); set => SetValue(SepCoverageProperty, value); }
        public bool OctCoverage { get => (bool)GetValue(OctCoverageProperty); set => SetValue(OctCoverageProperty, value); }
        public bool NovCoverage { get => (bool)GetValue(NovCoverageProperty); set => SetValue(NovCoverageProperty, value); }
        public bool DecCoverage { get => (bool)GetValue(DecCoverageProperty); set => SetValue(DecCoverageProperty, value); }

        public CoveredIndividual()
        {
            ClearData();
        }
        public override string VisualId => "";
        /// <summary>
        /// Resets the record to the blank state: empty strings, not an employee, no coverage in any
        /// month. ParseLine relies on this for any cells a short line omits.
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
        /// Copies EntityId and every field from original into this instance; the cast throws
        /// InvalidCastException if original is a different Entity subtype.
        /// </summary>
        public override void Clone(Entity original)
        {
            var o = (CoveredIndividual)original;
            EntityId = o.EntityId;
            Ssn = o.Ssn;
            Dob = o.Dob;
            FirstName = o.FirstName;
            MiddleName = o.MiddleName;
            LastName = o.LastName;
            Suffix = o.Suffix;
            IsEmployee = o.IsEmployee;

            AllYearCoverage = o.AllYearCoverage;
            JanCoverage = o.JanCoverage;
            FebCoverage = o.FebCoverage;
            MarCoverage = o.MarCoverage;
            AprCoverage = o.AprCoverage;
            MayCoverage = o.MayCoverage;
            JunCoverage = o.JunCoverage;
            JulCoverage = o.JulCoverage;
            AugCoverage = o.AugCoverage;
            SepCoverage = o.SepCoverage;
            OctCoverage = o.OctCoverage;
            NovCoverage = o.NovCoverage;
            DecCoverage = o.DecCoverage;
        }
        /// <summary>
        /// An employee record counts as disabled; a non-employee record never does.
        /// </summary>
        public override bool GetIsDisabledField()
        {
            return IsEmployee;
        }
        /// <summary>
        /// For an employee, only the six identity properties report disabled; every coverage flag
        /// and IsEmployee itself report false, as does every property of a non-employee. For
        /// example, an employee asked about JanCoverage gets false, and about LastName gets true.
        /// property is compared with each DependencyProperty's registered Name using ordinal,
        /// case-sensitive equality.
        /// </summary>
        public override bool GetIsDisabledField(string property)
        {
            if (GetIsDisabledField())
            {
                // A new list is built on each call and searched linearly.
                var enabled = new List<string>
                {
                    SsnProperty.Name,
                    DobProperty.Name,
                    FirstNameProperty.Name,
                    MiddleNameProperty.Name,
                    LastNameProperty.Name,
                    SuffixProperty.Name
                };
                return enabled.Contains(property);
            }
            return false;
        }

        /// <summary>
        /// Cell 0 is the type marker, cell 1 the key and cell 2 the SELF marker. Cells 3–8 are
        /// identity text, cell 9 the all-year flag and cells 10–21 January through December. Cells
        /// past index 21 are ignored and cells a short line lacks keep their cleared defaults;
        /// IsEmployee is never read from the line and stays false. lineNumber is only passed into
        /// the exceptions.
        /// </summary>
        public static CoveredIndividual ParseLine(string line, int lineNumber, out string key, out bool isSelf)
        {
            // The out values are assigned first, so a line holding only the "C" cell returns with
            // an empty key and isSelf false without the empty-key check ever running.
            key = "";
            isSelf = false;
            // StringSplitOptions.None keeps empty cells, so two adjacent tabs still occupy a
            // position and the field indexes stay aligned. An empty line yields one empty cell,
            // which fails the type check.
            string[] lineParsed = line.Split(new string[] { "\t" }, StringSplitOptions.None);
            // lineCounter tracks the 1-based character position where the current cell starts, for
            // error reporting. It is advanced by one before each cell and by the cell's length
            // after it: for "C\t\t...", the key cell starts at 1+1+1 = 3. Because lengths are
            // taken after trimming, surrounding spaces make the reported position drift left.
            int lineCounter = 0;
            CoveredIndividual coveredIndividual = new CoveredIndividual();
            int fieldCounter = -1;
            // Every cell is trimmed here, so cell and cellParsed hold the same text, and a key of
            // only spaces counts as empty.
            foreach (var s in lineParsed.Select(s=>s.Trim()))
            {
                var cell = s;
                var cellParsed = cell.Trim();
                fieldCounter++;
                lineCounter = lineCounter + 1;
                switch (fieldCounter)
                {
                    case 0: //first cell must be "C"
                        // The comparison is exact and case-sensitive; "c" or anything else rejects
                        // the whole line.
                        if (cellParsed != "C") throw new AcaParserUnknownLineTypeException(lineNumber);
                        break;
                    case 1:
                        key = cell;
                        if (String.IsNullOrEmpty(key)) throw new AcaParserEmptyKeyException(lineNumber, lineCounter);
                        break;
                    case 2:
                        // Only the exact uppercase text SELF sets isSelf; any other value,
                        // including an empty cell, leaves it false.
                        isSelf = cellParsed == "SELF";
                        break;
                    case 3:
                        coveredIndividual.Ssn = cellParsed;
                        break;
                    case 4:
                        coveredIndividual.Dob = cellParsed;
                        break;
                    case 5:
                        coveredIndividual.FirstName = cellParsed;
                        break;
                    case 6:
                        coveredIndividual.MiddleName = cellParsed;
                        break;
                    case 7:
                        coveredIndividual.LastName = cellParsed;
                        break;
                    case 8:
                        coveredIndividual.Suffix = cellParsed;
                        break;
                    case 9:
                        // Each flag cell goes through ValueCoercion.Coerce and the result is
                        // unboxed with a bool cast, so Coerce must return a boxed bool for every
                        // text that can appear here, or the cast throws and the parse fails.
                        coveredIndividual.AllYearCoverage = (bool)ValueCoercion.Coerce(cellParsed, typeof(bool));
                        break;
                    case 10:
                        // Months follow in calendar order, January at index 10 through December at
                        // index 21.
                        coveredIndividual.JanCoverage = (bool)ValueCoercion.Coerce(cellParsed, typeof(bool));
                        break;
                    case 11:
                        coveredIndividual.FebCoverage = (bool)ValueCoercion.Coerce(cellParsed, typeof(bool));
                        break;
                    case 12:
                        coveredIndividual.MarCoverage = (bool)ValueCoercion.Coerce(cellParsed, typeof(bool));
                        break;
                    case 13:
                        coveredIndividual.AprCoverage = (bool)ValueCoercion.Coerce(cellParsed, typeof(bool));
                        break;
                    case 14:
                        coveredIndividual.MayCoverage = (bool)ValueCoercion.Coerce(cellParsed, typeof(bool));
                        break;
                    case 15:
                        coveredIndividual.JunCoverage = (bool)ValueCoercion.Coerce(cellParsed, typeof(bool));
                        break;
                    case 16:
                        coveredIndividual.JulCoverage = (bool)ValueCoercion.Coerce(cellParsed, typeof(bool));
                        break;
                    case 17:
                        coveredIndividual.AugCoverage = (bool)ValueCoercion.Coerce(cellParsed, typeof(bool));
                        break;
                    case 18:
                        coveredIndividual.SepCoverage = (bool)ValueCoercion.Coerce(cellParsed, typeof(bool));
                        break;
                    case 19:
                        coveredIndividual.OctCoverage = (bool)ValueCoercion.Coerce(cellParsed, typeof(bool));
                        break;
                    case 20:
                        coveredIndividual.NovCoverage = (bool)ValueCoercion.Coerce(cellParsed, typeof(bool));
                        break;
                    case 21:
                        coveredIndividual.DecCoverage = (bool)ValueCoercion.Coerce(cellParsed, typeof(bool));
                        break;
                }
                // Moves past this cell's trimmed text so the next increment lands on the following
                // cell's start.
                lineCounter = lineCounter + cell.Length;
            }
            // The returned instance carries no key or SELF state; callers must take those from the
            // out parameters.
            return coveredIndividual;
        }
    }
}
