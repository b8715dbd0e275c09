using System.Linq;
using System.Windows;

namespace VelriNix.F1095B.Y2018
{
    /// <summary>
    /// One covered individual of the 2018 1095-B filing (Part IV): the same "C" line layout as
    /// the 1095-C covered individuals.
    /// </summary>
    public class CoveredIndividual : VelriNix.Prototypes.CoveredIndividual
    {
        /// <summary>Columns of a "C" line after the type marker and the key; the first ("SELF") is read apart.</summary>
        private static readonly string[] LineColumns =
        {
            "", "Ssn", "Dob", "FirstName", "MiddleName", "LastName", "Suffix", "AllYearCoverage", "JanCoverage",
            "FebCoverage", "MarCoverage", "AprCoverage", "MayCoverage", "JunCoverage", "JulCoverage", "AugCoverage",
            "SepCoverage", "OctCoverage", "NovCoverage", "DecCoverage"
        };

        public static readonly DependencyProperty SsnProperty = RegisterProperty("Ssn", typeof(string), typeof(CoveredIndividual));
        public string Ssn { get { return (string)GetValue(SsnProperty); } set { SetValue(SsnProperty, value); } }
        public static readonly DependencyProperty DobProperty = RegisterProperty("Dob", typeof(string), typeof(CoveredIndividual));
        public string Dob { get { return (string)GetValue(DobProperty); } set { SetValue(DobProperty, value); } }
        public static readonly DependencyProperty FirstNameProperty = RegisterProperty("FirstName", typeof(string), typeof(CoveredIndividual));
        public string FirstName { get { return (string)GetValue(FirstNameProperty); } set { SetValue(FirstNameProperty, value); } }
        public static readonly DependencyProperty MiddleNameProperty = RegisterProperty("MiddleName", typeof(string), typeof(CoveredIndividual));
        public string MiddleName { get { return (string)GetValue(MiddleNameProperty); } set { SetValue(MiddleNameProperty, value); } }
        public static readonly DependencyProperty LastNameProperty = RegisterProperty("LastName", typeof(string), typeof(CoveredIndividual));
        public string LastName { get { return (string)GetValue(LastNameProperty); } set { SetValue(LastNameProperty, value); } }
        public static readonly DependencyProperty SuffixProperty = RegisterProperty("Suffix", typeof(string), typeof(CoveredIndividual));
        public string Suffix { get { return (string)GetValue(SuffixProperty); } set { SetValue(SuffixProperty, value); } }
        public static readonly DependencyProperty AllYearCoverageProperty = RegisterProperty("AllYearCoverage", typeof(bool), typeof(CoveredIndividual));
        public bool AllYearCoverage { get { return (bool)GetValue(AllYearCoverageProperty); } set { SetValue(AllYearCoverageProperty, value); } }
        public static readonly DependencyProperty JanCoverageProperty = RegisterProperty("JanCoverage", typeof(bool), typeof(CoveredIndividual));
        public bool JanCoverage { get { return (bool)GetValue(JanCoverageProperty); } set { SetValue(JanCoverageProperty, value); } }
        public static readonly DependencyProperty FebCoverageProperty = RegisterProperty("FebCoverage", typeof(bool), typeof(CoveredIndividual));
        public bool FebCoverage { get { return (bool)GetValue(FebCoverageProperty); } set { SetValue(FebCoverageProperty, value); } }
        public static readonly DependencyProperty MarCoverageProperty = RegisterProperty("MarCoverage", typeof(bool), typeof(CoveredIndividual));
        public bool MarCoverage { get { return (bool)GetValue(MarCoverageProperty); } set { SetValue(MarCoverageProperty, value); } }
        public static readonly DependencyProperty AprCoverageProperty = RegisterProperty("AprCoverage", typeof(bool), typeof(CoveredIndividual));
        public bool AprCoverage { get { return (bool)GetValue(AprCoverageProperty); } set { SetValue(AprCoverageProperty, value); } }
        public static readonly DependencyProperty MayCoverageProperty = RegisterProperty("MayCoverage", typeof(bool), typeof(CoveredIndividual));
        public bool MayCoverage { get { return (bool)GetValue(MayCoverageProperty); } set { SetValue(MayCoverageProperty, value); } }
        public static readonly DependencyProperty JunCoverageProperty = RegisterProperty("JunCoverage", typeof(bool), typeof(CoveredIndividual));
        public bool JunCoverage { get { return (bool)GetValue(JunCoverageProperty); } set { SetValue(JunCoverageProperty, value); } }
        public static readonly DependencyProperty JulCoverageProperty = RegisterProperty("JulCoverage", typeof(bool), typeof(CoveredIndividual));
        public bool JulCoverage { get { return (bool)GetValue(JulCoverageProperty); } set { SetValue(JulCoverageProperty, value); } }
        public static readonly DependencyProperty AugCoverageProperty = RegisterProperty("AugCoverage", typeof(bool), typeof(CoveredIndividual));
        public bool AugCoverage { get { return (bool)GetValue(AugCoverageProperty); } set { SetValue(AugCoverageProperty, value); } }
        public static readonly DependencyProperty SepCoverageProperty = RegisterProperty("SepCoverage", typeof(bool), typeof(CoveredIndividual));
        public bool SepCoverage { get { return (bool)GetValue(SepCoverageProperty); } set { SetValue(SepCoverageProperty, value); } }
        public static readonly DependencyProperty OctCoverageProperty = RegisterProperty("OctCoverage", typeof(bool), typeof(CoveredIndividual));
        public bool OctCoverage { get { return (bool)GetValue(OctCoverageProperty); } set { SetValue(OctCoverageProperty, value); } }
        public static readonly DependencyProperty NovCoverageProperty = RegisterProperty("NovCoverage", typeof(bool), typeof(CoveredIndividual));
        public bool NovCoverage { get { return (bool)GetValue(NovCoverageProperty); } set { SetValue(NovCoverageProperty, value); } }
        public static readonly DependencyProperty DecCoverageProperty = RegisterProperty("DecCoverage", typeof(bool), typeof(CoveredIndividual));
        public bool DecCoverage { get { return (bool)GetValue(DecCoverageProperty); } set { SetValue(DecCoverageProperty, value); } }
        public static readonly DependencyProperty IsEmployeeProperty = RegisterProperty("IsEmployee", typeof(bool), typeof(CoveredIndividual));
        public bool IsEmployee { get { return (bool)GetValue(IsEmployeeProperty); } set { SetValue(IsEmployeeProperty, value); } }

        public CoveredIndividual() { ClearData(); }

        public override string VisualId => "";

        /// <summary>The employee's own row keeps its identity fields locked; coverage flags stay editable.</summary>
        public override bool GetIsDisabledField() => IsEmployee;

        public override bool GetIsDisabledField(string property)
        {
            return GetIsDisabledField() && new[] { "Ssn", "Dob", "FirstName", "MiddleName", "LastName", "Suffix" }.Contains(property);
        }

        public override void ClearData() { EntityLineReader.Clear(this, typeof(CoveredIndividual)); }

        public override void Clone(VelriNix.Entity original) { EntityLineReader.Copy(original, this, typeof(CoveredIndividual)); }

        /// <summary>
        /// Builds a covered individual from one tab-separated "C" line. isSelf is true only for the
        /// exact text "SELF" in the third cell; it is reported, not copied into IsEmployee.
        /// </summary>
        public static CoveredIndividual ParseLine(string line, int lineNumber, out string key, out bool isSelf)
        {
            key = "";
            isSelf = false;
            var coveredIndividual = new CoveredIndividual();
            key = EntityLineReader.Read(line, lineNumber, "C", coveredIndividual, LineColumns);
            var cells = line.Split('\t');
            isSelf = cells.Length > 2 && cells[2].Trim() == "SELF";
            return coveredIndividual;
        }
    }
}
