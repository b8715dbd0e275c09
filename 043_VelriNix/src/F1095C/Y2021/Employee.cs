using System.Windows;

namespace VelriNix.F1095C.Y2021
{
    /// <summary>
    /// One employee of the 2021 1095-C filing. An "E" line holds the name, the mailing address, whether the employer's plan is self-insured, the plan start month, and the all-year and monthly offer codes (line 14), employee shares (line 15) and safe-harbor codes (line 16), then the employee's age on January 1 and the all-year and monthly ZIP codes (line 17).
    /// </summary>
    public class Employee : VelriNix.Prototypes.Employee
    {
        /// <summary>Columns of an "E" line after the type marker and the key, in order.</summary>
        private static readonly string[] LineColumns =
        {
            "Ssn", "FirstName", "MiddleName", "LastName", "Suffix", "AddressLine1", "AddressLine2", "City", "State",
            "Zip", "CountryCode", "IsEmployerSponsoredSelfInsured", "PlanStartMonth", "AllYearOfferCode",
            "JanOfferCode", "FebOfferCode", "MarOfferCode", "AprOfferCode", "MayOfferCode", "JunOfferCode",
            "JulOfferCode", "AugOfferCode", "SepOfferCode", "OctOfferCode", "NovOfferCode", "DecOfferCode",
            "AllYearEmployeeShare", "JanEmployeeShare", "FebEmployeeShare", "MarEmployeeShare", "AprEmployeeShare",
            "MayEmployeeShare", "JunEmployeeShare", "JulEmployeeShare", "AugEmployeeShare", "SepEmployeeShare",
            "OctEmployeeShare", "NovEmployeeShare", "DecEmployeeShare", "AllYearSafeHarbor", "JanSafeHarbor",
            "FebSafeHarbor", "MarSafeHarbor", "AprSafeHarbor", "MaySafeHarbor", "JunSafeHarbor", "JulSafeHarbor",
            "AugSafeHarbor", "SepSafeHarbor", "OctSafeHarbor", "NovSafeHarbor", "DecSafeHarbor", "EmployeeAge",
            "AllYearZipCode", "JanZipCode", "FebZipCode", "MarZipCode", "AprZipCode", "MayZipCode", "JunZipCode",
            "JulZipCode", "AugZipCode", "SepZipCode", "OctZipCode", "NovZipCode", "DecZipCode"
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
        public static readonly DependencyProperty AllYearOfferCodeProperty = RegisterProperty("AllYearOfferCode", typeof(string), typeof(Employee));
        public string AllYearOfferCode { get { return (string)GetValue(AllYearOfferCodeProperty); } set { SetValue(AllYearOfferCodeProperty, value); } }
        public static readonly DependencyProperty JanOfferCodeProperty = RegisterProperty("JanOfferCode", typeof(string), typeof(Employee));
        public string JanOfferCode { get { return (string)GetValue(JanOfferCodeProperty); } set { SetValue(JanOfferCodeProperty, value); } }
        public static readonly DependencyProperty FebOfferCodeProperty = RegisterProperty("FebOfferCode", typeof(string), typeof(Employee));
        public string FebOfferCode { get { return (string)GetValue(FebOfferCodeProperty); } set { SetValue(FebOfferCodeProperty, value); } }
        public static readonly DependencyProperty MarOfferCodeProperty = RegisterProperty("MarOfferCode", typeof(string), typeof(Employee));
        public string MarOfferCode { get { return (string)GetValue(MarOfferCodeProperty); } set { SetValue(MarOfferCodeProperty, value); } }
        public static readonly DependencyProperty AprOfferCodeProperty = RegisterProperty("AprOfferCode", typeof(string), typeof(Employee));
        public string AprOfferCode { get { return (string)GetValue(AprOfferCodeProperty); } set { SetValue(AprOfferCodeProperty, value); } }
        public static readonly DependencyProperty MayOfferCodeProperty = RegisterProperty("MayOfferCode", typeof(string), typeof(Employee));
        public string MayOfferCode { get { return (string)GetValue(MayOfferCodeProperty); } set { SetValue(MayOfferCodeProperty, value); } }
        public static readonly DependencyProperty JunOfferCodeProperty = RegisterProperty("JunOfferCode", typeof(string), typeof(Employee));
        public string JunOfferCode { get { return (string)GetValue(JunOfferCodeProperty); } set { SetValue(JunOfferCodeProperty, value); } }
        public static readonly DependencyProperty JulOfferCodeProperty = RegisterProperty("JulOfferCode", typeof(string), typeof(Employee));
        public string JulOfferCode { get { return (string)GetValue(JulOfferCodeProperty); } set { SetValue(JulOfferCodeProperty, value); } }
        public static readonly DependencyProperty AugOfferCodeProperty = RegisterProperty("AugOfferCode", typeof(string), typeof(Employee));
        public string AugOfferCode { get { return (string)GetValue(AugOfferCodeProperty); } set { SetValue(AugOfferCodeProperty, value); } }
        public static readonly DependencyProperty SepOfferCodeProperty = RegisterProperty("SepOfferCode", typeof(string), typeof(Employee));
        public string SepOfferCode { get { return (string)GetValue(SepOfferCodeProperty); } set { SetValue(SepOfferCodeProperty, value); } }
        public static readonly DependencyProperty OctOfferCodeProperty = RegisterProperty("OctOfferCode", typeof(string), typeof(Employee));
        public string OctOfferCode { get { return (string)GetValue(OctOfferCodeProperty); } set { SetValue(OctOfferCodeProperty, value); } }
        public static readonly DependencyProperty NovOfferCodeProperty = RegisterProperty("NovOfferCode", typeof(string), typeof(Employee));
        public string NovOfferCode { get { return (string)GetValue(NovOfferCodeProperty); } set { SetValue(NovOfferCodeProperty, value); } }
        public static readonly DependencyProperty DecOfferCodeProperty = RegisterProperty("DecOfferCode", typeof(string), typeof(Employee));
        public string DecOfferCode { get { return (string)GetValue(DecOfferCodeProperty); } set { SetValue(DecOfferCodeProperty, value); } }
        public static readonly DependencyProperty AllYearEmployeeShareProperty = RegisterProperty("AllYearEmployeeShare", typeof(string), typeof(Employee));
        public string AllYearEmployeeShare { get { return (string)GetValue(AllYearEmployeeShareProperty); } set { SetValue(AllYearEmployeeShareProperty, value); } }
        public static readonly DependencyProperty JanEmployeeShareProperty = RegisterProperty("JanEmployeeShare", typeof(string), typeof(Employee));
        public string JanEmployeeShare { get { return (string)GetValue(JanEmployeeShareProperty); } set { SetValue(JanEmployeeShareProperty, value); } }
        public static readonly DependencyProperty FebEmployeeShareProperty = RegisterProperty("FebEmployeeShare", typeof(string), typeof(Employee));
        public string FebEmployeeShare { get { return (string)GetValue(FebEmployeeShareProperty); } set { SetValue(FebEmployeeShareProperty, value); } }
        public static readonly DependencyProperty MarEmployeeShareProperty = RegisterProperty("MarEmployeeShare", typeof(string), typeof(Employee));
        public string MarEmployeeShare { get { return (string)GetValue(MarEmployeeShareProperty); } set { SetValue(MarEmployeeShareProperty, value); } }
        public static readonly DependencyProperty AprEmployeeShareProperty = RegisterProperty("AprEmployeeShare", typeof(string), typeof(Employee));
        public string AprEmployeeShare { get { return (string)GetValue(AprEmployeeShareProperty); } set { SetValue(AprEmployeeShareProperty, value); } }
        public static readonly DependencyProperty MayEmployeeShareProperty = RegisterProperty("MayEmployeeShare", typeof(string), typeof(Employee));
        public string MayEmployeeShare { get { return (string)GetValue(MayEmployeeShareProperty); } set { SetValue(MayEmployeeShareProperty, value); } }
        public static readonly DependencyProperty JunEmployeeShareProperty = RegisterProperty("JunEmployeeShare", typeof(string), typeof(Employee));
        public string JunEmployeeShare { get { return (string)GetValue(JunEmployeeShareProperty); } set { SetValue(JunEmployeeShareProperty, value); } }
        public static readonly DependencyProperty JulEmployeeShareProperty = RegisterProperty("JulEmployeeShare", typeof(string), typeof(Employee));
        public string JulEmployeeShare { get { return (string)GetValue(JulEmployeeShareProperty); } set { SetValue(JulEmployeeShareProperty, value); } }
        public static readonly DependencyProperty AugEmployeeShareProperty = RegisterProperty("AugEmployeeShare", typeof(string), typeof(Employee));
        public string AugEmployeeShare { get { return (string)GetValue(AugEmployeeShareProperty); } set { SetValue(AugEmployeeShareProperty, value); } }
        public static readonly DependencyProperty SepEmployeeShareProperty = RegisterProperty("SepEmployeeShare", typeof(string), typeof(Employee));
        public string SepEmployeeShare { get { return (string)GetValue(SepEmployeeShareProperty); } set { SetValue(SepEmployeeShareProperty, value); } }
        public static readonly DependencyProperty OctEmployeeShareProperty = RegisterProperty("OctEmployeeShare", typeof(string), typeof(Employee));
        public string OctEmployeeShare { get { return (string)GetValue(OctEmployeeShareProperty); } set { SetValue(OctEmployeeShareProperty, value); } }
        public static readonly DependencyProperty NovEmployeeShareProperty = RegisterProperty("NovEmployeeShare", typeof(string), typeof(Employee));
        public string NovEmployeeShare { get { return (string)GetValue(NovEmployeeShareProperty); } set { SetValue(NovEmployeeShareProperty, value); } }
        public static readonly DependencyProperty DecEmployeeShareProperty = RegisterProperty("DecEmployeeShare", typeof(string), typeof(Employee));
        public string DecEmployeeShare { get { return (string)GetValue(DecEmployeeShareProperty); } set { SetValue(DecEmployeeShareProperty, value); } }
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
        public static readonly DependencyProperty EmployeeAgeProperty = RegisterProperty("EmployeeAge", typeof(string), typeof(Employee));
        public string EmployeeAge { get { return (string)GetValue(EmployeeAgeProperty); } set { SetValue(EmployeeAgeProperty, value); } }
        public static readonly DependencyProperty AllYearZipCodeProperty = RegisterProperty("AllYearZipCode", typeof(string), typeof(Employee));
        public string AllYearZipCode { get { return (string)GetValue(AllYearZipCodeProperty); } set { SetValue(AllYearZipCodeProperty, value); } }
        public static readonly DependencyProperty JanZipCodeProperty = RegisterProperty("JanZipCode", typeof(string), typeof(Employee));
        public string JanZipCode { get { return (string)GetValue(JanZipCodeProperty); } set { SetValue(JanZipCodeProperty, value); } }
        public static readonly DependencyProperty FebZipCodeProperty = RegisterProperty("FebZipCode", typeof(string), typeof(Employee));
        public string FebZipCode { get { return (string)GetValue(FebZipCodeProperty); } set { SetValue(FebZipCodeProperty, value); } }
        public static readonly DependencyProperty MarZipCodeProperty = RegisterProperty("MarZipCode", typeof(string), typeof(Employee));
        public string MarZipCode { get { return (string)GetValue(MarZipCodeProperty); } set { SetValue(MarZipCodeProperty, value); } }
        public static readonly DependencyProperty AprZipCodeProperty = RegisterProperty("AprZipCode", typeof(string), typeof(Employee));
        public string AprZipCode { get { return (string)GetValue(AprZipCodeProperty); } set { SetValue(AprZipCodeProperty, value); } }
        public static readonly DependencyProperty MayZipCodeProperty = RegisterProperty("MayZipCode", typeof(string), typeof(Employee));
        public string MayZipCode { get { return (string)GetValue(MayZipCodeProperty); } set { SetValue(MayZipCodeProperty, value); } }
        public static readonly DependencyProperty JunZipCodeProperty = RegisterProperty("JunZipCode", typeof(string), typeof(Employee));
        public string JunZipCode { get { return (string)GetValue(JunZipCodeProperty); } set { SetValue(JunZipCodeProperty, value); } }
        public static readonly DependencyProperty JulZipCodeProperty = RegisterProperty("JulZipCode", typeof(string), typeof(Employee));
        public string JulZipCode { get { return (string)GetValue(JulZipCodeProperty); } set { SetValue(JulZipCodeProperty, value); } }
        public static readonly DependencyProperty AugZipCodeProperty = RegisterProperty("AugZipCode", typeof(string), typeof(Employee));
        public string AugZipCode { get { return (string)GetValue(AugZipCodeProperty); } set { SetValue(AugZipCodeProperty, value); } }
        public static readonly DependencyProperty SepZipCodeProperty = RegisterProperty("SepZipCode", typeof(string), typeof(Employee));
        public string SepZipCode { get { return (string)GetValue(SepZipCodeProperty); } set { SetValue(SepZipCodeProperty, value); } }
        public static readonly DependencyProperty OctZipCodeProperty = RegisterProperty("OctZipCode", typeof(string), typeof(Employee));
        public string OctZipCode { get { return (string)GetValue(OctZipCodeProperty); } set { SetValue(OctZipCodeProperty, value); } }
        public static readonly DependencyProperty NovZipCodeProperty = RegisterProperty("NovZipCode", typeof(string), typeof(Employee));
        public string NovZipCode { get { return (string)GetValue(NovZipCodeProperty); } set { SetValue(NovZipCodeProperty, value); } }
        public static readonly DependencyProperty DecZipCodeProperty = RegisterProperty("DecZipCode", typeof(string), typeof(Employee));
        public string DecZipCode { get { return (string)GetValue(DecZipCodeProperty); } set { SetValue(DecZipCodeProperty, value); } }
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
        public static Employee ParseLine(string line, int lineNumber, out string key)
        {
            key = "";
            var employee = new Employee();
            key = EntityLineReader.Read(line, lineNumber, "E", employee, LineColumns);
            return employee;
        }
    }
}
