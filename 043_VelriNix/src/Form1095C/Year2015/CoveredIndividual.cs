using VelriNix.Prototypes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace VelriNix.Form1095C.Year2015
{
    public class CoveredIndividual : Prototypes.CoveredIndividual
    {
        /// <summary>
        /// Each property is registered through Entity.RegisterProperty under the same name as its
        /// CLR wrapper. GetIsDisabledField(string) depends on these names matching.
        /// </summary>
        public static readonly DependencyProperty SsnProperty = Entity.RegisterProperty("Ssn", typeof(string), typeof(CoveredIndividual));
        public static readonly DependencyProperty DobProperty = Entity.RegisterProperty("Dob", typeof(string), typeof(CoveredIndividual));
        public static readonly DependencyProperty FirstNameProperty = Entity.RegisterProperty("FirstName", typeof(string), typeof(CoveredIndividual));
        public static readonly DependencyProperty MiddleNameProperty = Entity.RegisterProperty("MiddleName", typeof(string), typeof(CoveredIndividual));
        public static readonly DependencyProperty LastNameProperty = Entity.RegisterProperty("LastName", typeof(string), typeof(CoveredIndividual));
        public static readonly DependencyProperty SuffixProperty = Entity.RegisterProperty("Suffix", typeof(string), typeof(CoveredIndividual));
        /// <summary>
        /// IsEmployee drives which fields are locked for editing; see GetIsDisabledField.
        /// </summary>
        public static readonly DependencyProperty IsEmployeeProperty = Entity.RegisterProperty("IsEmployee", typeof(bool), typeof(CoveredIndividual));
        public static readonly DependencyProperty AllYearCoverageProperty = Entity.RegisterProperty("AllYearCoverage", typeof(bool), typeof(CoveredIndividual));
        public static readonly DependencyProperty JanCoverageProperty = Entity.RegisterProperty("JanCoverage", typeof(bool), typeof(CoveredIndividual));
        public static readonly DependencyProperty FebCoverageProperty = Entity.RegisterProperty("FebCoverage", typeof(bool), typeof(CoveredIndividual));
        public static readonly DependencyProperty MarCoverageProperty = Entity.RegisterProperty("MarCoverage", typeof(bool), typeof(CoveredIndividual));
        public static readonly DependencyProperty AprCoverageProperty = Entity.RegisterProperty("AprCoverage", typeof(bool), typeof(CoveredIndividual));
        public static readonly DependencyProperty MayCoverageProperty = Entity.RegisterProperty("MayCoverage", typeof(bool), typeof(CoveredIndividual));
        public static readonly DependencyProperty JunCoverageProperty = Entity.RegisterProperty("JunCoverage", typeof(bool), typeof(CoveredIndividual));
        public static readonly DependencyProperty JulCoverageProperty = Entity.RegisterProperty("JulCoverage", typeof(bool), typeof(CoveredIndividual));
        public static readonly DependencyProperty AugCoverageProperty = Entity.RegisterProperty("AugCoverage", typeof(bool), typeof(CoveredIndividual));
        public static readonly DependencyProperty SepCoverageProperty = Entity.RegisterProperty("SepCoverage", typeof(bool), typeof(CoveredIndividual));
        public static readonly DependencyProperty OctCoverageProperty = Entity.RegisterProperty("OctCoverage", typeof(bool), typeof(CoveredIndividual));
        public static readonly DependencyProperty NovCoverageProperty = Entity.RegisterProperty("NovCoverage", typeof(bool), typeof(CoveredIndividual));
        public static readonly DependencyProperty DecCoverageProperty = Entity.RegisterProperty("DecCoverage", typeof(bool), typeof(CoveredIndividual));

        #region Bindable Properties

        /// <summary>
        /// The SSN on the "Individual".  This may not match the SSN actually being used by our customer
        /// </summary>
        public string Ssn
        {
            get { return (string)GetValue(SsnProperty); }
            set { SetValue(SsnProperty, value); }
        }

        /// <summary>
        /// Date of birth as MM/DD/CCYY
        /// </summary>
        public string Dob
        {
            get { return (string)GetValue(DobProperty); }
            set { SetValue(DobProperty, value); }
        }

        /// <summary>
        /// The first name on this "Individual".  This may not match the name actually being used by our customer
        /// </summary>
        public string FirstName
        {
            get { return (string)GetValue(FirstNameProperty); }
            set { SetValue(FirstNameProperty, value); }
        }

        /// <summary>
        /// The middle name on this "Individual".  This may not match the name actually being used by our customer.
        /// </summary>
        public string MiddleName
        {
            get { return (string)GetValue(MiddleNameProperty); }
            set { SetValue(MiddleNameProperty, value); }
        }

        /// <summary>
        /// The last name on this "Individual".  This may not match the name actually being used by our customer.
        /// </summary>
        public string LastName
        {
            get { return (string)GetValue(LastNameProperty); }
            set { SetValue(LastNameProperty, value); }
        }

        /// <summary>
        /// The suffix on this "Individual".  This may not match the name actually being used by our customer.
        /// </summary>
        public string Suffix
        {
            get { return (string)GetValue(SuffixProperty); }
            set { SetValue(SuffixProperty, value); }
        }

        /// <summary>
        /// Flag to indicate if this "Individual" is the Employee
        /// </summary>
        public bool IsEmployee
        {
            get { return (bool)GetValue(IsEmployeeProperty); }
            set { SetValue(IsEmployeeProperty, value); }
        }

        /// <summary>
        /// Indicates this Individual had coverage for all months on the designated employee's Form 1095-C
        /// </summary>
        public bool AllYearCoverage
        {
            get { return (bool)GetValue(AllYearCoverageProperty); }
            set { SetValue(AllYearCoverageProperty, value); }
        }

        /// <summary>
        /// Code 2 - Indicates this Individual had coverage for the month of January
        /// </summary>
        public bool JanCoverage
        {
            get { return (bool)GetValue(JanCoverageProperty); }
            set { SetValue(JanCoverageProperty, value); }
        }

        /// <summary>
        /// Code 2 - Indicates this Individual had coverage for the month of February
        /// </summary>
        public bool FebCoverage
        {
            get { return (bool)GetValue(FebCoverageProperty); }
            set { SetValue(FebCoverageProperty, value); }
        }

        /// <summary>
        /// Code 2 - Indicates this Individual had coverage for the month of March
        /// </summary>
        public bool MarCoverage
        {
            get { return (bool)GetValue(MarCoverageProperty); }
            set { SetValue(MarCoverageProperty, value); }
        }

        /// <summary>
        /// Code 2 - Indicates this Individual had coverage for the month of April
        /// </summary>
        public bool AprCoverage
        {
            get { return (bool)GetValue(AprCoverageProperty); }
            set { SetValue(AprCoverageProperty, value); }
        }

        /// <summary>
        /// Code 2 - Indicates this Individual had coverage for the month of May
        /// </summary>
        public bool MayCoverage
        {
            get { return (bool)GetValue(MayCoverageProperty); }
            set { SetValue(MayCoverageProperty, value); }
        }

        /// <summary>
        /// Code 2 - Indicates this Individual had coverage for the month of June
        /// </summary>
        public bool JunCoverage
        {
            get { return (bool)GetValue(JunCoverageProperty); }
            set { SetValue(JunCoverageProperty, value); }
        }

        /// <summary>
        /// Code 2 - Indicates this Individual had coverage for the month of July
        /// </summary>
        public bool JulCoverage
        {
            get { return (bool)GetValue(JulCoverageProperty); }
            set { SetValue(JulCoverageProperty, value); }
        }

        /// <summary>
        /// Code 2 - Indicates this Individual had coverage for the month of August
        /// </summary>
        public bool AugCoverage
        {
            get { return (bool)GetValue(AugCoverageProperty); }
            set { SetValue(AugCoverageProperty, value); }
        }

        /// <summary>
        /// Code 2 - Indicates this Individual had coverage for the month of September
        /// </summary>
        public bool SepCoverage
        {
            get { return (bool)GetValue(SepCoverageProperty); }
            set { SetValue(SepCoverageProperty, value); }
        }

        /// <summary>
        /// Code 2 - Indicates this Individual had coverage for the month of October
        /// </summary>
        public bool OctCoverage
        {
            get { return (bool)GetValue(OctCoverageProperty); }
            set { SetValue(OctCoverageProperty, value); }
        }

        /// <summary>
        /// Code 2 - Indicates this Individual had coverage for the month of November
        /// </summary>
        public bool NovCoverage
        {
            get { return (bool)GetValue(NovCoverageProperty); }
            set { SetValue(NovCoverageProperty, value); }
        }

        /// <summary>
        /// Code 2 - Indicates this Individual had coverage for the month of December
        /// </summary>
        public bool DecCoverage
        {
            get { return (bool)GetValue(DecCoverageProperty); }
            set { SetValue(DecCoverageProperty, value); }
        }

        #endregion

        /// <summary>
        /// ClearData runs here so that every string property starts as "" rather than null, and
        /// every flag starts false.
        /// </summary>
        public CoveredIndividual()
        {
            ClearData();
        }

        public override string VisualId
        {
            // This entity always reports an empty VisualId.
            get { return ""; }            
        }

        #region Overrides of Entity

        /// <summary>
        /// Clear the data stored by this entity, reverting it to a default easy-to-understand state.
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
            // AllYearCoverage is cleared separately from the monthly flags. The two are stored
            // independently, and setting one never changes the others.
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
        /// Copy the data from the <paramref name="original"/> into this entity.
        /// </summary>
        /// <param name="original">Data to copy from.</param>
        public override void Clone(VelriNix.Entity original)
        {
            // The cast throws InvalidCastException if original is a different entity type.
            CoveredIndividual us = (CoveredIndividual)original;
            // EntityId is copied too, so the copy refers to the same entity rather than a new one.
            EntityId = us.EntityId;
            Ssn = us.Ssn;
            Dob = us.Dob;
            FirstName = us.FirstName;
            MiddleName = us.MiddleName;
            LastName = us.LastName;
            Suffix = us.Suffix;
            IsEmployee = us.IsEmployee;
            AllYearCoverage = us.AllYearCoverage;
            JanCoverage = us.JanCoverage;
            FebCoverage = us.FebCoverage;
            MarCoverage = us.MarCoverage;
            AprCoverage = us.AprCoverage;
            MayCoverage = us.MayCoverage;
            JunCoverage = us.JunCoverage;
            JulCoverage = us.JulCoverage;
            AugCoverage = us.AugCoverage;
            SepCoverage = us.SepCoverage;
            OctCoverage = us.OctCoverage;
            NovCoverage = us.NovCoverage;
            DecCoverage = us.DecCoverage;
        }

        /// <summary>
        /// An employee row counts as disabled. This is the switch that the per-property overload
        /// relies on.
        /// </summary>
        public override bool GetIsDisabledField()
        {
            return IsEmployee;
        }
        /// <summary>
        /// Locks only the identity fields (SSN, DOB and name parts) while the person is the
        /// employee. The coverage flags stay editable. The property argument is compared with the
        /// registered dependency property names, so it must use those exact names.
        /// </summary>
        public override bool GetIsDisabledField(string property)
        {
            return GetIsDisabledField() && new List<string> { 
                SsnProperty.Name, 
                DobProperty.Name, 
                FirstNameProperty.Name, 
                MiddleNameProperty.Name, 
                LastNameProperty.Name, 
                SuffixProperty.Name 
            }.Contains(property);
        }
        #endregion

        #region IParseable<CoveredIndividual> Members
        /// <summary>
        /// Reads one "C" record from a tab-separated line. Column order is: type, key,
        /// relationship, SSN, DOB, first, middle, last, suffix, all-year flag, then January through
        /// December flags (indexes 10 to 21). Columns after index 21 are ignored. A short line
        /// leaves the missing fields at the defaults set by the constructor: empty strings and
        /// false.
        /// </summary>
        public static CoveredIndividual ParseLine(string line, int lineNumber, out string key, out bool isSelf)
        {
            // The out values are assigned before any throw, so they always hold a defined value
            // when the method exits.
            key = "";
            isSelf = false;
            // Splitting with StringSplitOptions.None keeps empty columns, so a blank field still
            // takes its slot and every later field keeps its fixed index.
            IEnumerable<string> fields = line.Split(new string[] { "\t" }, StringSplitOptions.None).Select(s => s.Trim());

            // pos is the 1-based column reported in parse errors. Each field adds one for its tab
            // plus its own length. For "C\tK1", the key is reported at column 3. Lengths are taken
            // after trimming, so padding around earlier fields is not counted.
            int pos = 0;
            CoveredIndividual result = new CoveredIndividual();
            int fieldIndex = -1;
            foreach (string field in fields)
            {
                string trimmedField = field.Trim();
                fieldIndex++;
                pos++;
                switch (fieldIndex)
                {
                    case 0:
                        // The record type is checked first, so a line of another type fails before
                        // its key is read.
                        if ("C" != trimmedField) throw new AcaParserUnknownLineTypeException(lineNumber);
                        break;
                    case 1:
                        // The key was already trimmed by the Select above. A key made only of
                        // spaces therefore becomes empty and is rejected.
                        key = field;
                        if (string.IsNullOrEmpty(key)) throw new AcaParserEmptyKeyException(lineNumber, pos);
                        break;
                    case 2:
                        // Only an exact, case-sensitive "SELF" sets isSelf. The flag is returned
                        // to the caller and does not set IsEmployee on the result.
                        isSelf = trimmedField == "SELF";
                        break;
                    case 3:
                        result.Ssn = trimmedField;
                        break;
                    case 4:
                        result.Dob = trimmedField;
                        break;
                    case 5:
                        result.FirstName = trimmedField;
                        break;
                    case 6:
                        result.MiddleName = trimmedField;
                        break;
                    case 7:
                        result.LastName = trimmedField;
                        break;
                    case 8:
                        result.Suffix = trimmedField;
                        break;
                    case 9:
                        // Each coverage column is converted by ValueCoercion and unboxed to bool.
                        // Any text it cannot turn into a bool makes the cast or the coercion
                        // throw.
                        result.AllYearCoverage = (bool)ValueCoercion.Coerce(trimmedField, typeof(bool));
                        break;
                    case 10:
                        result.JanCoverage = (bool)ValueCoercion.Coerce(trimmedField, typeof(bool));
                        break;
                    case 11:
                        result.FebCoverage = (bool)ValueCoercion.Coerce(trimmedField, typeof(bool));
                        break;
                    case 12:
                        result.MarCoverage = (bool)ValueCoercion.Coerce(trimmedField, typeof(bool));
                        break;
                    case 13:
                        result.AprCoverage = (bool)ValueCoercion.Coerce(trimmedField, typeof(bool));
                        break;
                    case 14:
                        result.MayCoverage = (bool)ValueCoercion.Coerce(trimmedField, typeof(bool));
                        break;
                    case 15:
                        result.JunCoverage = (bool)ValueCoercion.Coerce(trimmedField, typeof(bool));
                        break;
                    case 16:
                        result.JulCoverage = (bool)ValueCoercion.Coerce(trimmedField, typeof(bool));
                        break;
                    case 17:
                        result.AugCoverage = (bool)ValueCoercion.Coerce(trimmedField, typeof(bool));
                        break;
                    case 18:
                        result.SepCoverage = (bool)ValueCoercion.Coerce(trimmedField, typeof(bool));
                        break;
                    case 19:
                        result.OctCoverage = (bool)ValueCoercion.Coerce(trimmedField, typeof(bool));
                        break;
                    case 20:
                        result.NovCoverage = (bool)ValueCoercion.Coerce(trimmedField, typeof(bool));
                        break;
                    case 21:
                        result.DecCoverage = (bool)ValueCoercion.Coerce(trimmedField, typeof(bool));
                        break;
                    default:
                        break;
                }
                pos += field.Length;
            }
            return result;
        }

        #endregion        
    }
}
