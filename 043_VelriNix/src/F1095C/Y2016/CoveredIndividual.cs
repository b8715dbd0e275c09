/*
 * Models one covered person as dependency properties: name, SSN and birth-date strings, an
 * employee flag, and thirteen coverage flags (one for all year, one for each month). The
 * constructor runs ClearData, so a new instance starts with empty strings and false flags.
 * ParseLine builds an instance from one tab-separated record. Clone copies another instance's
 * values and EntityId into this one. The two GetIsDisabledField overloads say which fields are
 * locked while IsEmployee is set.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using VelriNix.Prototypes;

namespace VelriNix.F1095C.Y2016
{
    public class CoveredIndividual : VelriNix.Prototypes.CoveredIndividual
    {
        /// <summary>
        /// Each property is a static DependencyProperty registered with Entity.RegisterProperty
        /// under nameof the wrapper, plus a wrapper that reads and writes only through GetValue and
        /// SetValue. The overload of GetIsDisabledField that takes a property name compares against
        /// the Name of these fields.
        /// </summary>
        public static readonly DependencyProperty SsnProperty =
            Entity.RegisterProperty(nameof(Ssn), typeof(string),
                typeof(CoveredIndividual));
        public string Ssn
        {
            get { return (string)GetValue(SsnProperty); }
            set { SetValue(SsnProperty, value); }
        }
        public static readonly DependencyProperty DobProperty =
            Entity.RegisterProperty(nameof(Dob), typeof(string),
                typeof(CoveredIndividual));
        public string Dob
        {
            get { return (string)GetValue(DobProperty); }
            set { SetValue(DobProperty, value); }
        }
        public static readonly DependencyProperty FirstNameProperty =
            Entity.RegisterProperty(nameof(FirstName), typeof(string),
                typeof(CoveredIndividual));
        public string FirstName
        {
            get { return (string)GetValue(FirstNameProperty); }
            set { SetValue(FirstNameProperty, value); }
        }
        public static readonly DependencyProperty MiddleNameProperty =
            Entity.RegisterProperty(nameof(MiddleName), typeof(string),
                typeof(CoveredIndividual));
        public string MiddleName
        {
            get { return (string)GetValue(MiddleNameProperty); }
            set { SetValue(MiddleNameProperty, value); }
        }
        public static readonly DependencyProperty LastNameProperty =
            Entity.RegisterProperty(nameof(LastName), typeof(string),
                typeof(CoveredIndividual));
        public string LastName
        {
            get { return (string)GetValue(LastNameProperty); }
            set { SetValue(LastNameProperty, value); }
        }
        public static readonly DependencyProperty SuffixProperty =
            Entity.RegisterProperty(nameof(Suffix), typeof(string),
                typeof(CoveredIndividual));
        public string Suffix
        {
            get { return (string)GetValue(SuffixProperty); }
            set { SetValue(SuffixProperty, value); }
        }
        /// <summary>
        /// ParseLine never assigns this flag, so a parsed record keeps the false set by ClearData
        /// unless a caller sets it afterwards.
        /// </summary>
        public static readonly DependencyProperty IsEmployeeProperty =
            Entity.RegisterProperty(nameof(IsEmployee), typeof(bool),
                typeof(CoveredIndividual));
        public bool IsEmployee
        {
            get { return (bool)GetValue(IsEmployeeProperty); }
            set { SetValue(IsEmployeeProperty, value); }
        }
        /// <summary>
        /// Nothing in this class derives the all-year flag from the monthly flags, or the monthly
        /// flags from it. ParseLine reads each one from its own column.
        /// </summary>
        public static readonly DependencyProperty AllYearCoverageProperty =
            Entity.RegisterProperty(nameof(AllYearCoverage), typeof(bool),
                typeof(CoveredIndividual));
        public bool AllYearCoverage
        {
            get { return (bool)GetValue(AllYearCoverageProperty); }
            set { SetValue(AllYearCoverageProperty, value); }
        }
        public static readonly DependencyProperty JanCoverageProperty =
            Entity.RegisterProperty(nameof(JanCoverage), typeof(bool),
                typeof(CoveredIndividual));
        public bool JanCoverage
        {
            get { return (bool)GetValue(JanCoverageProperty); }
            set { SetValue(JanCoverageProperty, value); }
        }
        public static readonly DependencyProperty FebCoverageProperty =
            Entity.RegisterProperty(nameof(FebCoverage), typeof(bool),
                typeof(CoveredIndividual));
        public bool FebCoverage
        {
            get { return (bool)GetValue(FebCoverageProperty); }
            set { SetValue(FebCoverageProperty, value); }
        }
        public static readonly DependencyProperty MarCoverageProperty =
            Entity.RegisterProperty(nameof(MarCoverage), typeof(bool),
                typeof(CoveredIndividual));
        public bool MarCoverage
        {
            get { return (bool)GetValue(MarCoverageProperty); }
            set { SetValue(MarCoverageProperty, value); }
        }
        public static readonly DependencyProperty AprCoverageProperty =
            Entity.RegisterProperty(nameof(AprCoverage), typeof(bool),
                typeof(CoveredIndividual));
        public bool AprCoverage
        {
            get { return (bool)GetValue(AprCoverageProperty); }
            set { SetValue(AprCoverageProperty, value); }
        }
        public static readonly DependencyProperty MayCoverageProperty =
            Entity.RegisterProperty(nameof(MayCoverage), typeof(bool),
                typeof(CoveredIndividual));
        public bool MayCoverage
        {
            get { return (bool)GetValue(MayCoverageProperty); }
            set { SetValue(MayCoverageProperty, value); }
        }
        public static readonly DependencyProperty JunCoverageProperty =
            Entity.RegisterProperty(nameof(JunCoverage), typeof(bool),
                typeof(CoveredIndividual));
        public bool JunCoverage
        {
            get { return (bool)GetValue(JunCoverageProperty); }
            set { SetValue(JunCoverageProperty, value); }
        }
        public static readonly DependencyProperty JulCoverageProperty =
            Entity.RegisterProperty(nameof(JulCoverage), typeof(bool),
                typeof(CoveredIndividual));
        public bool JulCoverage
        {
            get { return (bool)GetValue(JulCoverageProperty); }
            set { SetValue(JulCoverageProperty, value); }
        }
        public static readonly DependencyProperty AugCoverageProperty =
            Entity.RegisterProperty(nameof(AugCoverage), typeof(bool),
                typeof(CoveredIndividual));
        public bool AugCoverage
        {
            get { return (bool)GetValue(AugCoverageProperty); }
            set { SetValue(AugCoverageProperty, value); }
        }
        public static readonly DependencyProperty SepCoverageProperty =
            Entity.RegisterProperty(nameof(SepCoverage), typeof(bool),
                typeof(CoveredIndividual));
        public bool SepCoverage
        {
            get { return (bool)GetValue(SepCoverageProperty); }
            set { SetValue(SepCoverageProperty, value); }
        }
        public static readonly DependencyProperty OctCoverageProperty =
            Entity.RegisterProperty(nameof(OctCoverage), typeof(bool),
                typeof(CoveredIndividual));
        public bool OctCoverage
        {
            get { return (bool)GetValue(OctCoverageProperty); }
            set { SetValue(OctCoverageProperty, value); }
        }
        public static readonly DependencyProperty NovCoverageProperty =
            Entity.RegisterProperty(nameof(NovCoverage), typeof(bool),
                typeof(CoveredIndividual));
        public bool NovCoverage
        {
            get { return (bool)GetValue(NovCoverageProperty); }
            set { SetValue(NovCoverageProperty, value); }
        }
        public static readonly DependencyProperty DecCoverageProperty =
            Entity.RegisterProperty(nameof(DecCoverage), typeof(bool),
                typeof(CoveredIndividual));
        public bool DecCoverage
        {
            get { return (bool)GetValue(DecCoverageProperty); }
            set { SetValue(DecCoverageProperty, value); }
        }

        /// <summary>
        /// Calling ClearData here means every string starts as empty and every flag as false,
        /// whatever default the registration supplies.
        /// </summary>
        public CoveredIndividual() : base()
        {
            ClearData();
        }

        public override string VisualId { get { return ""; } }

        /// <summary>
        /// Resets every value property, but leaves EntityId as it is, so a cleared entity keeps its
        /// identity.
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
        /// The cast throws InvalidCastException when original is not a CoveredIndividual. EntityId
        /// is copied too, so the copy carries the source's identity. Strings are immutable, so
        /// sharing the references does not tie the two instances together.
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
        /// The entity counts as having disabled fields exactly when it is marked as the employee.
        /// </summary>
        public override bool GetIsDisabledField()
        {
            return IsEmployee;
        }

        /// <summary>
        /// While IsEmployee is true, only the six identity fields report disabled and the coverage
        /// flags stay editable. While it is false, nothing is disabled. For example, with
        /// IsEmployee true, "LastName" gives true and "MarCoverage" gives false. The match uses
        /// ordinal string equality, so case must agree.
        /// </summary>
        public override bool GetIsDisabledField(string property)
        {
            if (GetIsDisabledField())
            {
                var allowedProperties = new List<string>()
                {
                    SsnProperty.Name,
                    DobProperty.Name,
                    FirstNameProperty.Name,
                    MiddleNameProperty.Name,
                    LastNameProperty.Name,
                    SuffixProperty.Name,
                };
                return allowedProperties.Contains(property);
            }
            return false;
        }

        /// <summary>
        /// Reads one record whose columns sit in fixed positions: type marker, key, relation, SSN,
        /// birth date, four name parts, all-year flag, then twelve monthly flags. Columns after the
        /// twenty-second are ignored. A short line leaves the missing properties at their cleared
        /// values. The key and the SELF marker come back through the out parameters rather than on
        /// the entity.
        /// </summary>
        public static CoveredIndividual ParseLine(string line, int lineNumber, out string key, out bool isSelf)
        {
            key = "";
            isSelf = false;
            // StringSplitOptions.None keeps empty columns, so positions never shift. For example,
            // "C\t\tSELF" yields three fields and fails on the empty key rather than treating
            // "SELF" as the key.
            var fields1 = line.Split(new[] { "\t" }, StringSplitOptions.None);
            var fields = fields1.Select(s => s.Trim());
            // Before a field is handled, ptr is its 1-based starting column. The tab before it
            // counts as one character, and each earlier field counts by its trimmed length. For
            // "C\tK", ptr is 1 at "C" and 3 at "K".
            var ptr = 0;
            var ret = new CoveredIndividual();
            // fieldNo starts at -1 so that the increment at the top of the loop makes the first
            // field number 0.
            var fieldNo = -1;
            foreach (var fieldRaw in fields)
            {
                var field = fieldRaw.Trim();
                fieldNo++;
                ptr++;
                switch (fieldNo)
                {
                    // The first column must be exactly "C" once trimmed. Anything else rejects the
                    // whole line with the line number.
                    case 0:
                        if (field != "C")
                            throw new AcaParserUnknownLineTypeException(lineNumber);
                        break;
                    case 1:
                        // fieldRaw was already trimmed by the Select, so a key of only whitespace
                        // counts as empty and raises the exception with the column held in ptr.
                        key = fieldRaw;
                        if (string.IsNullOrEmpty(key))
                            throw new AcaParserEmptyKeyException(lineNumber, ptr);
                        break;
                    case 2:
                        // Only the exact uppercase text "SELF" sets isSelf. Values such as "self"
                        // or "Self" leave it false.
                        isSelf = field == "SELF";
                        break;
                    case 3:
                        // Identity columns are stored as text without format checks. The birth
                        // date in particular is not parsed as a date here.
                        ret.Ssn = field;
                        break;
                    case 4:
                        ret.Dob = field;
                        break;
                    case 5:
                        ret.FirstName = field;
                        break;
                    case 6:
                        ret.MiddleName = field;
                        break;
                    case 7:
                        ret.LastName = field;
                        break;
                    case 8:
                        ret.Suffix = field;
                        break;
                    case 9:
                        // Each coverage column goes through ValueCoercion.Coerce with the bool
                        // type, and the result is unboxed. Which texts count as true, false or an
                        // error, including an empty cell, is decided by ValueCoercion.
                        ret.AllYearCoverage = (bool)ValueCoercion.Coerce(field, typeof(bool));
                        break;
                    case 10:
                        ret.JanCoverage = (bool)ValueCoercion.Coerce(field, typeof(bool));
                        break;
                    case 11:
                        ret.FebCoverage = (bool)ValueCoercion.Coerce(field, typeof(bool));
                        break;
                    case 12:
                        ret.MarCoverage = (bool)ValueCoercion.Coerce(field, typeof(bool));
                        break;
                    case 13:
                        ret.AprCoverage = (bool)ValueCoercion.Coerce(field, typeof(bool));
                        break;
                    case 14:
                        ret.MayCoverage = (bool)ValueCoercion.Coerce(field, typeof(bool));
                        break;
                    case 15:
                        ret.JunCoverage = (bool)ValueCoercion.Coerce(field, typeof(bool));
                        break;
                    case 16:
                        ret.JulCoverage = (bool)ValueCoercion.Coerce(field, typeof(bool));
                        break;
                    case 17:
                        ret.AugCoverage = (bool)ValueCoercion.Coerce(field, typeof(bool));
                        break;
                    case 18:
                        ret.SepCoverage = (bool)ValueCoercion.Coerce(field, typeof(bool));
                        break;
                    case 19:
                        ret.OctCoverage = (bool)ValueCoercion.Coerce(field, typeof(bool));
                        break;
                    case 20:
                        ret.NovCoverage = (bool)ValueCoercion.Coerce(field, typeof(bool));
                        break;
                    case 21:
                        ret.DecCoverage = (bool)ValueCoercion.Coerce(field, typeof(bool));
                        break;
                }
                // Advances ptr past this field's trimmed length. Together with the increment at
                // the top of the loop, this puts ptr on the next field's starting column.
                ptr += fieldRaw.Length;
            }
            // The entity returned has no EntityId assigned and IsEmployee is false. Linking it to
            // a record through key and isSelf is left to the caller.
            return ret;
        }
    }
}
