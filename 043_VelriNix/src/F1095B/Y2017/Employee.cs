using System.Windows;

namespace VelriNix.F1095B.Y2017
{
    /// <summary>
    /// One employee of the 2017 1095-B filing. An "E" line holds the responsible individual (Part I: name, SSN or date of birth, address, origin-of-policy code) and the other coverage provider (Part III: name, EIN, address, contact phone).
    /// </summary>
    public class Employee : VelriNix.Prototypes.Employee
    {
        /// <summary>Columns of an "E" line after the type marker and the key, in order.</summary>
        private static readonly string[] LineColumns =
        {
            "Ssn", "Dob", "FirstName", "MiddleName", "LastName", "Suffix", "AddressLine1", "AddressLine2", "City",
            "State", "Zip", "CountryCode", "OriginOfPolicy", "OcpCompanyName", "OcpAdditionalCompanyName", "OcpEin",
            "OcpAddress1", "OcpAddress2", "OcpCity", "OcpState", "OcpZipCode", "OcpForeignState", "OcpForeignZip",
            "OcpCountryCode", "OcpContactPhone", "OcpContactPhoneExt"
        };

        public static readonly DependencyProperty SsnProperty = RegisterProperty("Ssn", typeof(string), typeof(Employee));
        public string Ssn { get { return (string)GetValue(SsnProperty); } set { SetValue(SsnProperty, value); } }
        public static readonly DependencyProperty DobProperty = RegisterProperty("Dob", typeof(string), typeof(Employee));
        public string Dob { get { return (string)GetValue(DobProperty); } set { SetValue(DobProperty, value); } }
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
        public static readonly DependencyProperty OriginOfPolicyProperty = RegisterProperty("OriginOfPolicy", typeof(string), typeof(Employee));
        public string OriginOfPolicy { get { return (string)GetValue(OriginOfPolicyProperty); } set { SetValue(OriginOfPolicyProperty, value); } }
        public static readonly DependencyProperty OcpCompanyNameProperty = RegisterProperty("OcpCompanyName", typeof(string), typeof(Employee));
        public string OcpCompanyName { get { return (string)GetValue(OcpCompanyNameProperty); } set { SetValue(OcpCompanyNameProperty, value); } }
        public static readonly DependencyProperty OcpAdditionalCompanyNameProperty = RegisterProperty("OcpAdditionalCompanyName", typeof(string), typeof(Employee));
        public string OcpAdditionalCompanyName { get { return (string)GetValue(OcpAdditionalCompanyNameProperty); } set { SetValue(OcpAdditionalCompanyNameProperty, value); } }
        public static readonly DependencyProperty OcpEinProperty = RegisterProperty("OcpEin", typeof(string), typeof(Employee));
        public string OcpEin { get { return (string)GetValue(OcpEinProperty); } set { SetValue(OcpEinProperty, value); } }
        public static readonly DependencyProperty OcpAddress1Property = RegisterProperty("OcpAddress1", typeof(string), typeof(Employee));
        public string OcpAddress1 { get { return (string)GetValue(OcpAddress1Property); } set { SetValue(OcpAddress1Property, value); } }
        public static readonly DependencyProperty OcpAddress2Property = RegisterProperty("OcpAddress2", typeof(string), typeof(Employee));
        public string OcpAddress2 { get { return (string)GetValue(OcpAddress2Property); } set { SetValue(OcpAddress2Property, value); } }
        public static readonly DependencyProperty OcpCityProperty = RegisterProperty("OcpCity", typeof(string), typeof(Employee));
        public string OcpCity { get { return (string)GetValue(OcpCityProperty); } set { SetValue(OcpCityProperty, value); } }
        public static readonly DependencyProperty OcpStateProperty = RegisterProperty("OcpState", typeof(string), typeof(Employee));
        public string OcpState { get { return (string)GetValue(OcpStateProperty); } set { SetValue(OcpStateProperty, value); } }
        public static readonly DependencyProperty OcpZipCodeProperty = RegisterProperty("OcpZipCode", typeof(string), typeof(Employee));
        public string OcpZipCode { get { return (string)GetValue(OcpZipCodeProperty); } set { SetValue(OcpZipCodeProperty, value); } }
        public static readonly DependencyProperty OcpForeignStateProperty = RegisterProperty("OcpForeignState", typeof(string), typeof(Employee));
        public string OcpForeignState { get { return (string)GetValue(OcpForeignStateProperty); } set { SetValue(OcpForeignStateProperty, value); } }
        public static readonly DependencyProperty OcpForeignZipProperty = RegisterProperty("OcpForeignZip", typeof(string), typeof(Employee));
        public string OcpForeignZip { get { return (string)GetValue(OcpForeignZipProperty); } set { SetValue(OcpForeignZipProperty, value); } }
        public static readonly DependencyProperty OcpCountryCodeProperty = RegisterProperty("OcpCountryCode", typeof(string), typeof(Employee));
        public string OcpCountryCode { get { return (string)GetValue(OcpCountryCodeProperty); } set { SetValue(OcpCountryCodeProperty, value); } }
        public static readonly DependencyProperty OcpContactPhoneProperty = RegisterProperty("OcpContactPhone", typeof(string), typeof(Employee));
        public string OcpContactPhone { get { return (string)GetValue(OcpContactPhoneProperty); } set { SetValue(OcpContactPhoneProperty, value); } }
        public static readonly DependencyProperty OcpContactPhoneExtProperty = RegisterProperty("OcpContactPhoneExt", typeof(string), typeof(Employee));
        public string OcpContactPhoneExt { get { return (string)GetValue(OcpContactPhoneExtProperty); } set { SetValue(OcpContactPhoneExtProperty, value); } }
        public static readonly DependencyProperty PasswordProperty = RegisterProperty("Password", typeof(string), typeof(Employee));
        public string Password { get { return (string)GetValue(PasswordProperty); } set { SetValue(PasswordProperty, value); } }
        public static readonly DependencyProperty OcpIdProperty = RegisterProperty("OcpId", typeof(string), typeof(Employee));
        public string OcpId { get { return (string)GetValue(OcpIdProperty); } set { SetValue(OcpIdProperty, value); } }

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
