using System.Windows;

namespace VelriNix.F1095C.Y2017
{
    /// <summary>
    /// One employee of the 2017 1095-C filing. An "E" line holds the name, the mailing address, whether the employer's plan is self-insured, the plan start month, and the all-year and monthly offer codes (line 14), employee shares (line 15) and safe-harbor codes (line 16).
    /// </summary>
    public class Employee : VelriNix.Prototypes.Employee
    {
        /// <summary>Columns of an "E" line after the type marker and the key, in order.</summary>
        private static readonly string[] LineColumns =
        {
            "Ssn", "FirstName", "MiddleName", "LastName", "Suffix", "AddressLine1", "AddressLine2", "City", "State",
            "Zip", "CountryCode", "IsEmployerSponsoredSelfInsured", "PlanStartMonth", "AllYearOffer", "JanOffer",
            "FebOffer", "MarOffer", "AprOffer", "MayOffer", "JunOffer", "JulOffer", "AugOffer", "SepOffer",
            "OctOffer", "NovOffer", "DecOffer", "AllYearEmpShare", "JanEmpShare", "FebEmpShare", "MarEmpShare",
            "AprEmpShare", "MayEmpShare", "JunEmpShare", "JulEmpShare", "AugEmpShare", "SepEmpShare", "OctEmpShare",
            "NovEmpShare", "DecEmpShare", "AllYearSafeHarbor", "JanSafeHarbor", "FebSafeHarbor", "MarSafeHarbor",
            "AprSafeHarbor", "MaySafeHarbor", "JunSafeHarbor", "JulSafeHarbor", "AugSafeHarbor", "SepSafeHarbor",
            "OctSafeHarbor", "NovSafeHarbor", "DecSafeHarbor"
        };

        public static readonly DependencyProperty SsnProperty = RegisterProperty("Ssn", typeof(string), typeof(Employee));
        public string Ssn { get { return (string)GetValue(SsnProperty); } set { SetValue(SsnProperty, value); } }
        public static readonly DependencyProperty FirstNameProperty = RegisterProperty("FirstName", typeof(string), typeof(Employee));
        public string FirstName { get { return (string)GetValue(FirstNameProperty); } set { SetValue(FirstNameProperty, value); } }
        public static readonly DependencyProperty MiddleNameProperty = RegisterProperty("MiddleName", typeof(string), typeof(Employee));
        public string MiddleName { get { return (string)GetValue(MiddleNameProperty); } set { SetValue(MiddleNameProperty, value); } }
        public static readonly DependencyProperty LastNameProperty = RegisterProperty("LastName", typeof(string), typeof(Employee));
        public string LastName { get { return (string)GetValue(LastNameProperty); } set { SetValue(LastNameProperty, value); } }
        public static readonly DependencyProperty SuffixProperty = RegisterProperty("Suffix", typeof(string), typeof(Employee));
        public string Suffix { get { return (string)GetValue(SuffixProperty); } set { SetValue(SuffixProperty, value); } }
        public static readonly DependencyProperty AddressLine1Property = RegisterProperty("AddressLine1", typeof(string), typeof(Employee));
        public string AddressLine1 { get { return (string)GetValue(AddressLine1Property); } set { SetValue(AddressLine1Property, value); } }
        public static readonly DependencyProperty AddressLine2Property = RegisterProperty("AddressLine2", typeof(string), typeof(Employee));
        public string AddressLine2 { get { return (string)GetValue(AddressLine2Property); } set { SetValue(AddressLine2Property, value); } }
        public static readonly DependencyProperty CityProperty = RegisterProperty("City", typeof(string), typeof(Employee));
        public string City { get { return (string)GetValue(CityProperty); } set { SetValue(CityProperty, value); } }
        public static readonly DependencyProperty StateProperty = RegisterProperty("State", typeof(string), typeof(Employee));
        public string State { get { return (string)GetValue(StateProperty); } set { SetValue(StateProperty, value); } }
        public static readonly DependencyProperty ZipProperty = RegisterProperty("Zip", typeof(string), typeof(Employee));
        public string Zip { get { return (string)GetValue(ZipProperty); } set { SetValue(ZipProperty, value); } }
        public static readonly DependencyProperty CountryCodeProperty = RegisterProperty("CountryCode", typeof(string), typeof(Employee));
        public string CountryCode { get { return (string)GetValue(CountryCodeProperty); } set { SetValue(CountryCodeProperty, value); } }
        public static readonly DependencyProperty IsEmployerSponsoredSelfInsuredProperty = RegisterProperty("IsEmployerSponsoredSelfInsured", typeof(bool), typeof(Employee));
        public bool IsEmployerSponsoredSelfInsured { get { return (bool)GetValue(IsEmployerSponsoredSelfInsuredProperty); } set { SetValue(IsEmployerSponsoredSelfInsuredProperty, value); } }
        public static readonly DependencyProperty PlanStartMonthProperty = RegisterProperty("PlanStartMonth", typeof(string), typeof(Employee));
        public string PlanStartMonth { get { return (string)GetValue(PlanStartMonthProperty); } set { SetValue(PlanStartMonthProperty, value); } }
        public static readonly DependencyProperty AllYearOfferProperty = RegisterProperty("AllYearOffer", typeof(string), typeof(Employee));
        public string AllYearOffer { get { return (string)GetValue(AllYearOfferProperty); } set { SetValue(AllYearOfferProperty, value); } }
        public static readonly DependencyProperty JanOfferProperty = RegisterProperty("JanOffer", typeof(string), typeof(Employee));
        public string JanOffer { get { return (string)GetValue(JanOfferProperty); } set { SetValue(JanOfferProperty, value); } }
        public static readonly DependencyProperty FebOfferProperty = RegisterProperty("FebOffer", typeof(string), typeof(Employee));
        public string FebOffer { get { return (string)GetValue(FebOfferProperty); } set { SetValue(FebOfferProperty, value); } }
        public static readonly DependencyProperty MarOfferProperty = RegisterProperty("MarOffer", typeof(string), typeof(Employee));
        public string MarOffer { get { return (string)GetValue(MarOfferProperty); } set { SetValue(MarOfferProperty, value); } }
        public static readonly DependencyProperty AprOfferProperty = RegisterProperty("AprOffer", typeof(string), typeof(Employee));
        public string AprOffer { get { return (string)GetValue(AprOfferProperty); } set { SetValue(AprOfferProperty, value); } }
        public static readonly DependencyProperty MayOfferProperty = RegisterProperty("MayOffer", typeof(string), typeof(Employee));
        public string MayOffer { get { return (string)GetValue(MayOfferProperty); } set { SetValue(MayOfferProperty, value); } }
        public static readonly DependencyProperty JunOfferProperty = RegisterProperty("JunOffer", typeof(string), typeof(Employee));
        public string JunOffer { get { return (string)GetValue(JunOfferProperty); } set { SetValue(JunOfferProperty, value); } }
        public static readonly DependencyProperty JulOfferProperty = RegisterProperty("JulOffer", typeof(string), typeof(Employee));
        public string JulOffer { get { return (string)GetValue(JulOfferProperty); } set { SetValue(JulOfferProperty, value); } }
        public static readonly DependencyProperty AugOfferProperty = RegisterProperty("AugOffer", typeof(string), typeof(Employee));
        public string AugOffer { get { return (string)GetValue(AugOfferProperty); } set { SetValue(AugOfferProperty, value); } }
        public static readonly DependencyProperty SepOfferProperty = RegisterProperty("SepOffer", typeof(string), typeof(Employee));
        public string SepOffer { get { return (string)GetValue(SepOfferProperty); } set { SetValue(SepOfferProperty, value); } }
        public static readonly DependencyProperty OctOfferProperty = RegisterProperty("OctOffer", typeof(string), typeof(Employee));
        public string OctOffer { get { return (string)GetValue(OctOfferProperty); } set { SetValue(OctOfferProperty, value); } }
        public static readonly DependencyProperty NovOfferProperty = RegisterProperty("NovOffer", typeof(string), typeof(Employee));
        public string NovOffer { get { return (string)GetValue(NovOfferProperty); } set { SetValue(NovOfferProperty, value); } }
        public static readonly DependencyProperty DecOfferProperty = RegisterProperty("DecOffer", typeof(string), typeof(Employee));
        public string DecOffer { get { return (string)GetValue(DecOfferProperty); } set { SetValue(DecOfferProperty, value); } }
        public static readonly DependencyProperty AllYearEmpShareProperty = RegisterProperty("AllYearEmpShare", typeof(string), typeof(Employee));
        public string AllYearEmpShare { get { return (string)GetValue(AllYearEmpShareProperty); } set { SetValue(AllYearEmpShareProperty, value); } }
        public static readonly DependencyProperty JanEmpShareProperty = RegisterProperty("JanEmpShare", typeof(string), typeof(Employee));
        public string JanEmpShare { get { return (string)GetValue(JanEmpShareProperty); } set { SetValue(JanEmpShareProperty, value); } }
        public static readonly DependencyProperty FebEmpShareProperty = RegisterProperty("FebEmpShare", typeof(string), typeof(Employee));
        public string FebEmpShare { get { return (string)GetValue(FebEmpShareProperty); } set { SetValue(FebEmpShareProperty, value); } }
        public static readonly DependencyProperty MarEmpShareProperty = RegisterProperty("MarEmpShare", typeof(string), typeof(Employee));
        public string MarEmpShare { get { return (string)GetValue(MarEmpShareProperty); } set { SetValue(MarEmpShareProperty, value); } }
        public static readonly DependencyProperty AprEmpShareProperty = RegisterProperty("AprEmpShare", typeof(string), typeof(Employee));
        public string AprEmpShare { get { return (string)GetValue(AprEmpShareProperty); } set { SetValue(AprEmpShareProperty, value); } }
        public static readonly DependencyProperty MayEmpShareProperty = RegisterProperty("MayEmpShare", typeof(string), typeof(Employee));
        public string MayEmpShare { get { return (string)GetValue(MayEmpShareProperty); } set { SetValue(MayEmpShareProperty, value); } }
        public static readonly DependencyProperty JunEmpShareProperty = RegisterProperty("JunEmpShare", typeof(string), typeof(Employee));
        public string JunEmpShare { get { return (string)GetValue(JunEmpShareProperty); } set { SetValue(JunEmpShareProperty, value); } }
        public static readonly DependencyProperty JulEmpShareProperty = RegisterProperty("JulEmpShare", typeof(string), typeof(Employee));
        public string JulEmpShare { get { return (string)GetValue(JulEmpShareProperty); } set { SetValue(JulEmpShareProperty, value); } }
        public static readonly DependencyProperty AugEmpShareProperty = RegisterProperty("AugEmpShare", typeof(string), typeof(Employee));
        public string AugEmpShare { get { return (string)GetValue(AugEmpShareProperty); } set { SetValue(AugEmpShareProperty, value); } }
        public static readonly DependencyProperty SepEmpShareProperty = RegisterProperty("SepEmpShare", typeof(string), typeof(Employee));
        public string SepEmpShare { get { return (string)GetValue(SepEmpShareProperty); } set { SetValue(SepEmpShareProperty, value); } }
        public static readonly DependencyProperty OctEmpShareProperty = RegisterProperty("OctEmpShare", typeof(string), typeof(Employee));
        public string OctEmpShare { get { return (string)GetValue(OctEmpShareProperty); } set { SetValue(OctEmpShareProperty, value); } }
        public static readonly DependencyProperty NovEmpShareProperty = RegisterProperty("NovEmpShare", typeof(string), typeof(Employee));
        public string NovEmpShare { get { return (string)GetValue(NovEmpShareProperty); } set { SetValue(NovEmpShareProperty, value); } }
        public static readonly DependencyProperty DecEmpShareProperty = RegisterProperty("DecEmpShare", typeof(string), typeof(Employee));
        public string DecEmpShare { get { return (string)GetValue(DecEmpShareProperty); } set { SetValue(DecEmpShareProperty, value); } }
        public static readonly DependencyProperty AllYearSafeHarborProperty = RegisterProperty("AllYearSafeHarbor", typeof(string), typeof(Employee));
        public string AllYearSafeHarbor { get { return (string)GetValue(AllYearSafeHarborProperty); } set { SetValue(AllYearSafeHarborProperty, value); } }
        public static readonly DependencyProperty JanSafeHarborProperty = RegisterProperty("JanSafeHarbor", typeof(string), typeof(Employee));
        public string JanSafeHarbor { get { return (string)GetValue(JanSafeHarborProperty); } set { SetValue(JanSafeHarborProperty, value); } }
        public static readonly DependencyProperty FebSafeHarborProperty = RegisterProperty("FebSafeHarbor", typeof(string), typeof(Employee));
        public string FebSafeHarbor { get { return (string)GetValue(FebSafeHarborProperty); } set { SetValue(FebSafeHarborProperty, value); } }
        public static readonly DependencyProperty MarSafeHarborProperty = RegisterProperty("MarSafeHarbor", typeof(string), typeof(Employee));
        public string MarSafeHarbor { get { return (string)GetValue(MarSafeHarborProperty); } set { SetValue(MarSafeHarborProperty, value); } }
        public static readonly DependencyProperty AprSafeHarborProperty = RegisterProperty("AprSafeHarbor", typeof(string), typeof(Employee));
        public string AprSafeHarbor { get { return (string)GetValue(AprSafeHarborProperty); } set { SetValue(AprSafeHarborProperty, value); } }
        public static readonly DependencyProperty MaySafeHarborProperty = RegisterProperty("MaySafeHarbor", typeof(string), typeof(Employee));
        public string MaySafeHarbor { get { return (string)GetValue(MaySafeHarborProperty); } set { SetValue(MaySafeHarborProperty, value); } }
        public static readonly DependencyProperty JunSafeHarborProperty = RegisterProperty("JunSafeHarbor", typeof(string), typeof(Employee));
        public string JunSafeHarbor { get { return (string)GetValue(JunSafeHarborProperty); } set { SetValue(JunSafeHarborProperty, value); } }
        public static readonly DependencyProperty JulSafeHarborProperty = RegisterProperty("JulSafeHarbor", typeof(string), typeof(Employee));
        public string JulSafeHarbor { get { return (string)GetValue(JulSafeHarborProperty); } set { SetValue(JulSafeHarborProperty, value); } }
        public static readonly DependencyProperty AugSafeHarborProperty = RegisterProperty("AugSafeHarbor", typeof(string), typeof(Employee));
        public string AugSafeHarbor { get { return (string)GetValue(AugSafeHarborProperty); } set { SetValue(AugSafeHarborProperty, value); } }
        public static readonly DependencyProperty SepSafeHarborProperty = RegisterProperty("SepSafeHarbor", typeof(string), typeof(Employee));
        public string SepSafeHarbor { get { return (string)GetValue(SepSafeHarborProperty); } set { SetValue(SepSafeHarborProperty, value); } }
        public static readonly DependencyProperty OctSafeHarborProperty = RegisterProperty("OctSafeHarbor", typeof(string), typeof(Employee));
        public string OctSafeHarbor { get { return (string)GetValue(OctSafeHarborProperty); } set { SetValue(OctSafeHarborProperty, value); } }
        public static readonly DependencyProperty NovSafeHarborProperty = RegisterProperty("NovSafeHarbor", typeof(string), typeof(Employee));
        public string NovSafeHarbor { get { return (string)GetValue(NovSafeHarborProperty); } set { SetValue(NovSafeHarborProperty, value); } }
        public static readonly DependencyProperty DecSafeHarborProperty = RegisterProperty("DecSafeHarbor", typeof(string), typeof(Employee));
        public string DecSafeHarbor { get { return (string)GetValue(DecSafeHarborProperty); } set { SetValue(DecSafeHarborProperty, value); } }
        public static readonly DependencyProperty PasswordProperty = RegisterProperty("Password", typeof(string), typeof(Employee));
        public string Password { get { return (string)GetValue(PasswordProperty); } set { SetValue(PasswordProperty, value); } }

        public Employee() { ClearData(); }

        public override string VisualId => $"{FirstName} {LastName}";

        /// <summary>Strings empty, flags false; the country is the United States until a line says otherwise.</summary>
        public override void ClearData()
        {
            EntityLineReader.Clear(this, typeof(Employee));
            CountryCode = "USA";
        }

        public override void Clone(VelriNix.Entity original) { EntityLineReader.Copy(original, this, typeof(Employee)); }

        /// <summary>
        /// Builds an employee from one tab-separated "E" line; the key (second cell) ties the
        /// employee's "C" lines to it. lineNumber is used only in exceptions.
        /// </summary>

        /// <summary>The all-year and monthly offer, share, safe-harbor and ZIP values, the all-year ones carried into each month.</summary>
        public EmployeeAllMonthValues GetAllMonthValues() { return EmployeeMonthValuesReader.Read(this); }

        public static Employee ParseLine(string line, int lineNumber, out string key)
        {
            key = "";
            var employee = new Employee();
            key = EntityLineReader.Read(line, lineNumber, "E", employee, LineColumns);
            return employee;
        }
    }
}
