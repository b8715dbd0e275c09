using System.Linq;
using System.Windows;

namespace VelriNix.Form1095B.Year2020
{
    /// <summary>
    /// Every field is a DependencyProperty registered through Entity.RegisterProperty under the
    /// same name as its CLR property. Renaming a property without also changing its registered name
    /// string leaves the two out of step.
    /// </summary>
    public class Company : VelriNix.Prototypes.Company
    {
        /// <summary>
        /// Register name for database use.
        /// </summary>
        public static readonly DependencyProperty CompanyNameProperty =
            Entity.RegisterProperty("CompanyName", typeof(string), typeof(Company));
        /// <summary>
        /// Business name of the company.
        /// </summary>
        public string CompanyName
        {
            get { return (string)GetValue(CompanyNameProperty); }
            set { SetValue(CompanyNameProperty, value); }
        }

        /// <summary>
        /// Vendor name.
        /// </summary>
        public static readonly DependencyProperty VendorAppProperty =
            Entity.RegisterProperty("VendorApp", typeof(string), typeof(Company));
        /// <summary>
        /// Vendor name.
        /// </summary>
        public string VendorApp
        {
            get { return (string)GetValue(VendorAppProperty); }
            set { SetValue(VendorAppProperty, value); }
        }
            
        /// <summary>
        /// Register name for database use.
        /// </summary>
        public static readonly DependencyProperty TradeNameProperty =
            Entity.RegisterProperty("TradeName", typeof(string), typeof(Company));
        /// <summary>
        /// Trade name if different from company.
        /// </summary>
        public string TradeName
        {
            get { return (string)GetValue(TradeNameProperty); }
            set { SetValue(TradeNameProperty, value); }
        }

        /// <summary>
        /// The EIN is stored as a string, not a number, so leading zeros and any punctuation
        /// entered are kept as typed.
        /// </summary>
        public static readonly DependencyProperty EinProperty =
            Entity.RegisterProperty("Ein", typeof(string), typeof(Company));
        public string Ein
        {
            get { return (string)GetValue(EinProperty); }
            set { SetValue(EinProperty, value); }
        }

        /// <summary>
        /// Register name for database use.
        /// </summary>
        public static readonly DependencyProperty AddressLine1Property =
            Entity.RegisterProperty("AddressLine1", typeof(string), typeof(Company));
        /// <summary>
        /// First line of US or foreign address.
        /// </summary>
        public string AddressLine1
        {
            get { return (string)GetValue(AddressLine1Property); }
            set { SetValue(AddressLine1Property, value); }
        }

        /// <summary>
        /// Register name for database use.
        /// </summary>
        public static readonly DependencyProperty AddressLine2Property =
            Entity.RegisterProperty("AddressLine2", typeof(string), typeof(Company));
        /// <summary>
        /// Second line of US or foreign address.
        /// </summary>
        public string AddressLine2
        {
            get { return (string)GetValue(AddressLine2Property); }
            set { SetValue(AddressLine2Property, value); }
        }

        /// <summary>
        /// Register name for database use.
        /// </summary>
        public static readonly DependencyProperty CityProperty =
            Entity.RegisterProperty("City", typeof(string), typeof(Company));
        /// <summary>
        /// City associated with US address.
        /// </summary>
        public string City
        {
            get { return (string)GetValue(CityProperty); }
            set { SetValue(CityProperty, value); }
        }

        /// <summary>
        /// Register name for database use.
        /// </summary>
        public static readonly DependencyProperty StateProperty =
            Entity.RegisterProperty("State", typeof(string), typeof(Company));
        /// <summary>
        /// U.S. State abbreviation for address.
        /// </summary>
        public string State
        {
            get { return (string)GetValue(StateProperty); }
            set { SetValue(StateProperty, value); }
        }

        /// <summary>
        /// Register name for database use.
        /// </summary>
        public static readonly DependencyProperty ZipProperty =
            Entity.RegisterProperty("Zip", typeof(string), typeof(Company));
        /// <summary>
        /// Four or (Five digit) + Four Zip code of US addrss.
        /// </summary>
        public string Zip
        {
            get { return (string)GetValue(ZipProperty); }
            set { SetValue(ZipProperty, value); }
        }

        /// <summary>
        /// Register name for database use.
        /// </summary>
        public static readonly DependencyProperty CountryCodeProperty =
            Entity.RegisterProperty("CountryCode", typeof(string), typeof(Company));
        /// <summary>
        /// Foriegn country code.
        /// </summary>
        public string CountryCode
        {
            get { return (string)GetValue(CountryCodeProperty); }
            set { SetValue(CountryCodeProperty, value); }
        }

        /// <summary>
        /// Register name for database use.
        /// </summary>
        public static readonly DependencyProperty ForeignStateProperty =
            Entity.RegisterProperty("ForeignState", typeof(string), typeof(Company));

        /// <summary>
        /// Foreign province or state name.
        /// </summary>
        public string ForeignState
        {
            get { return (string)GetValue(ForeignStateProperty); }
            set { SetValue(ForeignStateProperty, value); }
        }

        /// <summary>
        /// Register name for database use.
        /// </summary>
        public static readonly DependencyProperty ForeignZipProperty =
            Entity.RegisterProperty("ForeignZip", typeof(string), typeof(Company));
        /// <summary>
        /// Foreign postal code.
        /// </summary>
        public string ForeignZip
        {
            get { return (string)GetValue(ForeignZipProperty); }
            set { SetValue(ForeignZipProperty, value); }
        }

        /// <summary>
        /// Register name for database use.
        /// </summary>
        public static readonly DependencyProperty ContactFirstProperty =
            Entity.RegisterProperty("ContactFirst", typeof(string), typeof(Company));
        /// <summary>
        /// Contact's first name.
        /// </summary>
        public string ContactFirst
        {
            get { return (string)GetValue(ContactFirstProperty); }
            set { SetValue(ContactFirstProperty, value); }
        }

        /// <summary>
        /// Register name for database use.
        /// </summary>
        public static readonly DependencyProperty ContactMiddleProperty =
            Entity.RegisterProperty("ContactMiddle", typeof(string), typeof(Company));
        /// <summary>
        /// Contact's middle name.
        /// </summary>
        public string ContactMiddle
        {
            get { return (string)GetValue(ContactMiddleProperty); }
            set { SetValue(ContactMiddleProperty, value); }
        }

        /// <summary>
        /// Register name for database use.
        /// </summary>
        public static readonly DependencyProperty ContactLastProperty =
            Entity.RegisterProperty("ContactLast", typeof(string), typeof(Company));
        /// <summary>
        /// Contact's last name.
        /// </summary>
        public string ContactLast
        {
            get { return (string)GetValue(ContactLastProperty); }
            set { SetValue(ContactLastProperty, value); }
        }

        /// <summary>
        /// Register name for database use.
        /// </summary>
        public static readonly DependencyProperty ContactSuffixProperty =
            Entity.RegisterProperty("ContactSuffix", typeof(string), typeof(Company));
        /// <summary>
        /// Sufffix (e.g., Jr., Sr., DDS, CPA, etc.) in contact's name.
        /// </summary>
        public string ContactSuffix
        {
            get { return (string)GetValue(ContactSuffixProperty); }
            set { SetValue(ContactSuffixProperty, value); }
        }

        /// <summary>
        /// Register name for database use.
        /// </summary>
        public static readonly DependencyProperty ContactPhoneProperty =
            Entity.RegisterProperty("ContactPhone", typeof(string), typeof(Company));
        /// <summary>
        /// Contact's 10-digit phone number.
        /// </summary>
        public string ContactPhone
        {
            get { return (string)GetValue(ContactPhoneProperty); }
            set { SetValue(ContactPhoneProperty, value); }
        }

        /// <summary>
        /// Register name for database use.
        /// </summary>
        public static readonly DependencyProperty ContactPhoneExtProperty =
            Entity.RegisterProperty("ContactPhoneExt", typeof(string), typeof(Company));
        /// <summary>
        /// Contact's phone number extention.
        /// </summary>
        public string ContactPhoneExt
        {
            get { return (string)GetValue(ContactPhoneExtProperty); }
            set { SetValue(ContactPhoneExtProperty, value); }
        }

        /// <summary>
        /// Register name for database use.
        /// </summary>
        public static readonly DependencyProperty ContactTitleProperty =
            Entity.RegisterProperty("ContactTitle", typeof(string), typeof(Company));
        /// <summary>
        /// The contact title is cleared and copied along with the other contact fields.
        /// </summary>
        public string ContactTitle
        {
            get { return (string)GetValue(ContactTitleProperty); }
            set { SetValue(ContactTitleProperty, value); }
        }

        #region Data Definitions for Desginated Goverment Entity (DGE) Information.

        /// <summary>
        /// Register name for database use.
        /// </summary>
        public static readonly DependencyProperty DgeCompanyNameProperty =
            Entity.RegisterProperty("DgeCompanyName", typeof(string), typeof(Company));
        /// <summary>
        /// Business name of the company filing for a DGE.
        /// </summary>
        public string DgeCompanyName
        {
            get { return (string)GetValue(DgeCompanyNameProperty); }
            set { SetValue(DgeCompanyNameProperty, value); }
        }

        /// <summary>
        /// Register name for database use.
        /// </summary>
        public static readonly DependencyProperty DgeTradeNameProperty =
            Entity.RegisterProperty("DgeTradeName", typeof(string), typeof(Company));
        /// <summary>
        /// Trade name if different from company name.
        /// </summary>
        public string DgeTradeName
        {
            get { return (string)GetValue(DgeTradeNameProperty); }
            set { SetValue(DgeTradeNameProperty, value); }
        }

        /// <summary>
        /// The designated government entity's EIN is held as a string, like the company's own EIN.
        /// </summary>
        public static readonly DependencyProperty DgeEinProperty =
            Entity.RegisterProperty("DgeEin", typeof(string), typeof(Company));
        public string DgeEin
        {
            get { return (string)GetValue(DgeEinProperty); }
            set { SetValue(DgeEinProperty, value); }
        }

        /// <summary>
        /// Register name for database use.
        /// </summary>
        public static readonly DependencyProperty DgeAddressLine1Property =
            Entity.RegisterProperty("DgeAddressLine1", typeof(string), typeof(Company));
        /// <summary>
        /// First line of US or foreign address.
        /// </summary>
        public string DgeAddressLine1
        {
            get { return (string)GetValue(DgeAddressLine1Property); }
            set { SetValue(DgeAddressLine1Property, value); }
        }

        /// <summary>
        /// Register name for database use.
        /// </summary>
        public static readonly DependencyProperty DgeAddressLine2Property =
            Entity.RegisterProperty("DgeAddressLine2", typeof(string), typeof(Company));
        /// <summary>
        /// Second line of US or foreign address.
        /// </summary>
        public string DgeAddressLine2
        {
            get { return (string)GetValue(DgeAddressLine2Property); }
            set { SetValue(DgeAddressLine2Property, value); }
        }

        /// <summary>
        /// Register name for database use.
        /// </summary>
        public static readonly DependencyProperty DgeCityProperty =
            Entity.RegisterProperty("DgeCity", typeof(string), typeof(Company));
        /// <summary>
        /// City associated with US address.
        /// </summary>
        public string DgeCity
        {
            get { return (string)GetValue(DgeCityProperty); }
            set { SetValue(DgeCityProperty, value); }
        }

        /// <summary>
        /// Register name for database use.
        /// </summary>
        public static readonly DependencyProperty DgeStateProperty =
            Entity.RegisterProperty("DgeState", typeof(string), typeof(Company));
        /// <summary>
        /// U.S. State abbreviation for address.
        /// </summary>
        public string DgeState
        {
            get { return (string)GetValue(DgeStateProperty); }
            set { SetValue(DgeStateProperty, value); }
        }

        /// <summary>
        /// Register name for database use.
        /// </summary>
        public static readonly DependencyProperty DgeZipProperty =
            Entity.RegisterProperty("DgeZip", typeof(string), typeof(Company));
        /// <summary>
        /// Four or (Five digit) + Four Zip code of US addrss.
        /// </summary>
        public string DgeZip
        {
            get { return (string)GetValue(DgeZipProperty); }
            set { SetValue(DgeZipProperty, value); }
        }

        /// <summary>
        /// Register name for database use.
        /// </summary>
        public static readonly DependencyProperty DgeContactFirstNameProperty =
            Entity.RegisterProperty("DgeContactFirstName", typeof(string), typeof(Company));
        /// <summary>
        /// Contact's first name.
        /// </summary>
        public string DgeContactFirstName
        {
            get { return (string)GetValue(DgeContactFirstNameProperty); }
            set { SetValue(DgeContactFirstNameProperty, value); }
        }
        /// <summary>
        /// Register name for database use.
        /// </summary>

        public static readonly DependencyProperty DgeContactMiddleNameProperty =
            Entity.RegisterProperty("DgeContactMiddleName", typeof(string), typeof(Company));
        /// <summary>
        /// Contact's middle name.
        /// </summary>
        public string DgeContactMiddleName
        {
            get { return (string)GetValue(DgeContactMiddleNameProperty); }
            set { SetValue(DgeContactMiddleNameProperty, value); }
        }

        /// <summary>
        /// Register name for database use.
        /// </summary>
        public static readonly DependencyProperty DgeContactLastNameProperty =
             Entity.RegisterProperty("DgeContactLastName", typeof(string), typeof(Company));
        /// <summary>
        /// Contact's last name.
        /// </summary>
        public string DgeContactLastName
        {
            get { return (string)GetValue(DgeContactLastNameProperty); }
            set { SetValue(DgeContactLastNameProperty, value); }
        }

        /// <summary>
        /// Register name for database use.
        /// </summary>
        public static readonly DependencyProperty DgeContactNameSuffixProperty =
            Entity.RegisterProperty("DgeContactNameSuffix", typeof(string), typeof(Company));
        /// <summary>
        /// ontact's name suffix (e.g., Jr., Sr., DDS, CPA, etc.)
        /// </summary>
        public string DgeContactNameSuffix
        {
            get { return (string)GetValue(DgeContactNameSuffixProperty); }
            set { SetValue(DgeContactNameSuffixProperty, value); }
        }

        /// <summary>
        /// Register name for database use.
        /// </summary>
        public static readonly DependencyProperty DgeContactPhoneProperty =
            Entity.RegisterProperty("DgeContactPhone", typeof(string), typeof(Company));
        /// <summary>
        /// Contact's 10 digit phone number.
        /// </summary>
        public string DgeContactPhone
        {
            get { return (string)GetValue(DgeContactPhoneProperty); }
            set { SetValue(DgeContactPhoneProperty, value); }
        }

        /// <summary>
        /// Register name for database use.
        /// </summary>
        public static readonly DependencyProperty DgeContactPhoneExtProperty =
            Entity.RegisterProperty("DgeContactPhoneExt", typeof(string), typeof(Company));
        /// <summary>
        /// Contact's phone number extension.
        /// </summary>
        public string DgeContactPhoneExt
        {
            get { return (string)GetValue(DgeContactPhoneExtProperty); }
            set { SetValue(DgeContactPhoneExtProperty, value); }
        }

        /// <summary>
        /// Register name for database use.
        /// </summary>
        public static readonly DependencyProperty DgeCountryCodeProperty =
            Entity.RegisterProperty("DgeCountryCode", typeof(string), typeof(Company));
        /// <summary>
        /// Foriegn country code.
        /// </summary>
        public string DgeCountryCode
        {
            get { return (string)GetValue(DgeCountryCodeProperty); }
            set { SetValue(DgeCountryCodeProperty, value); }
        }

        /// <summary>
        /// Register name for database use.
        /// </summary>
        public static readonly DependencyProperty DgeForeignStateProperty =
            Entity.RegisterProperty("DgeForeignState", typeof(string), typeof(Company));

        /// <summary>
        /// Foreign province or state name.
        /// </summary>
        public string DgeForeignState
        {
            get { return (string)GetValue(DgeForeignStateProperty); }
            set { SetValue(DgeForeignStateProperty, value); }
        }

        /// <summary>
        /// Register name for database use.
        /// </summary>
        public static readonly DependencyProperty DgeForeignZipProperty =
            Entity.RegisterProperty("DgeForeignZip", typeof(string), typeof(Company));
        /// <summary>
        /// Foreign postal code.
        /// </summary>
        public string DgeForeignZip
        {
            get { return (string)GetValue(DgeForeignZipProperty); }
            set { SetValue(DgeForeignZipProperty, value); }
        }

        /// <summary>
        /// Register name for database use.
        /// </summary>
        public static readonly DependencyProperty IsDesignatedGovernmentEntityProperty =
            Entity.RegisterProperty("IsDesignatedGovernmentEntity", typeof(bool), typeof(Company));
        /// <summary>
        /// Informs filer whether this record is being created for a Designated Government Entity.
        /// This is a special tax entity created in the United States for various polictical, 
        /// education, or other reasons.
        /// This field and its associated fields in this Entity class 
        /// should not be confused with other government entities as such a city, county or
        /// state government.
        /// </summary>
        public bool IsDesignatedGovernmentEntity
        {
            get { return (bool)GetValue(IsDesignatedGovernmentEntityProperty); }
            set { SetValue(IsDesignatedGovernmentEntityProperty, value); }
        }
        #endregion

        #region Data Definitions for Other Covered Provider Information

        /// <summary>
        /// Register name for database use.
        /// </summary>
        public static readonly DependencyProperty OcpCompanyNameProperty =
            Entity.RegisterProperty("OcpCompanyName", typeof(string), typeof(Company));
        /// <summary>
        /// Business name of the entity saving reports on behalf of another issuer.
        /// </summary>
        public string OcpCompanyName
        {
            get { return (string)GetValue(OcpCompanyNameProperty); }
            set { SetValue(OcpCompanyNameProperty, value); }
        }

        /// <summary>
        /// Register name for database use.
        /// </summary>
        public static readonly DependencyProperty OcpTradeNameProperty =
            Entity.RegisterProperty("OcpTradeName", typeof(string), typeof(Company));
        /// <summary>
        /// Trade name if different from company name.
        /// </summary>
        public string OcpTradeName
        {
            get { return (string)GetValue(OcpTradeNameProperty); }
            set { SetValue(OcpTradeNameProperty, value); }
        }

        /// <summary>
        /// The other coverage provider's EIN is held as a string, like the company's own EIN.
        /// </summary>
        public static readonly DependencyProperty OcpEinProperty =
            Entity.RegisterProperty("OcpEin", typeof(string), typeof(Company));
        public string OcpEin
        {
            get { return (string)GetValue(OcpEinProperty); }
            set { SetValue(OcpEinProperty, value); }
        }

        /// <summary>
        /// Register name for database use.
        /// </summary>
        public static readonly DependencyProperty OcpAddressLine1Property =
            Entity.RegisterProperty("OcpAddressLine1", typeof(string), typeof(Company));
        /// <summary>
        /// First line of US or foreign address.
        /// </summary>
        public string OcpAddressLine1
        {
            get { return (string)GetValue(OcpAddressLine1Property); }
            set { SetValue(OcpAddressLine1Property, value); }
        }

        /// <summary>
        /// Register name for database use.
        /// </summary>
        public static readonly DependencyProperty OcpAddressLine2Property =
            Entity.RegisterProperty("OcpAddressLine2", typeof(string), typeof(Company));
        /// <summary>
        /// Second line of US or foreign address.
        /// </summary>
        public string OcpAddressLine2
        {
            get { return (string)GetValue(OcpAddressLine2Property); }
            set { SetValue(OcpAddressLine2Property, value); }
        }

        /// <summary>
        /// Register name for database use.
        /// </summary>
        public static readonly DependencyProperty OcpCityProperty =
            Entity.RegisterProperty("OcpCity", typeof(string), typeof(Company));
        /// <summary>
        /// City associated with US address.
        /// </summary>
        public string OcpCity
        {
            get { return (string)GetValue(OcpCityProperty); }
            set { SetValue(OcpCityProperty, value); }
        }

        /// <summary>
        /// Register name for database use.
        /// </summary>
        public static readonly DependencyProperty OcpStateProperty =
            Entity.RegisterProperty("OcpState", typeof(string), typeof(Company));
        /// <summary>
        /// U.S. State abbreviation for address.
        /// </summary>
        public string OcpState
        {
            get { return (string)GetValue(OcpStateProperty); }
            set { SetValue(OcpStateProperty, value); }
        }

        /// <summary>
        /// Register name for database use.
        /// </summary>
        public static readonly DependencyProperty OcpZipProperty =
            Entity.RegisterProperty("OcpZip", typeof(string), typeof(Company));
        /// <summary>
        /// Four or (Five digit) + Four Zip code of US addrss.
        /// </summary>
        public string OcpZip
        {
            get { return (string)GetValue(OcpZipProperty); }
            set { SetValue(OcpZipProperty, value); }
        }

        /// <summary>
        /// Register name for database use.
        /// </summary>
        public static readonly DependencyProperty OcpContactPhoneProperty =
            Entity.RegisterProperty("OcpContactPhone", typeof(string), typeof(Company));
        /// <summary>
        /// Contact's 10 digit phone number.
        /// </summary>
        public string OcpContactPhone
        {
            get { return (string)GetValue(OcpContactPhoneProperty); }
            set { SetValue(OcpContactPhoneProperty, value); }
        }

        /// <summary>
        /// Register name for database use.
        /// </summary>
        public static readonly DependencyProperty OcpContactPhoneExtProperty =
            Entity.RegisterProperty("OcpContactPhoneExt", typeof(string), typeof(Company));
        /// <summary>
        /// Contact's phone number extension.
        /// </summary>
        public string OcpContactPhoneExt
        {
            get { return (string)GetValue(OcpContactPhoneExtProperty); }
            set { SetValue(OcpContactPhoneExtProperty, value); }
        }

        /// <summary>
        /// Register name for database use.
        /// </summary>
        public static readonly DependencyProperty OcpCountryCodeProperty =
            Entity.RegisterProperty("OcpCountryCode", typeof(string), typeof(Company));
        /// <summary>
        /// Foriegn country code.
        /// </summary>
        public string OcpCountryCode
        {
            get { return (string)GetValue(OcpCountryCodeProperty); }
            set { SetValue(OcpCountryCodeProperty, value); }
        }

        /// <summary>
        /// Register name for database use.
        /// </summary>
        public static readonly DependencyProperty OcpForeignStateProperty =
            Entity.RegisterProperty("OcpForeignState", typeof(string), typeof(Company));

        /// <summary>
        /// Foreign province or state name.
        /// </summary>
        public string OcpForeignState
        {
            get { return (string)GetValue(OcpForeignStateProperty); }
            set { SetValue(OcpForeignStateProperty, value); }
        }

        /// <summary>
        /// Register name for database use.
        /// </summary>
        public static readonly DependencyProperty OcpForeignZipProperty =
            Entity.RegisterProperty("OcpForeignZip", typeof(string), typeof(Company));
        /// <summary>
        /// Foreign postal code.
        /// </summary>
        public string OcpForeignZip
        {
            get { return (string)GetValue(OcpForeignZipProperty); }
            set { SetValue(OcpForeignZipProperty, value); }
        }
        /// <summary>
        /// Register name for database use.
        /// </summary>

        public static readonly DependencyProperty IsOtherCoverageProviderProperty =
            Entity.RegisterProperty("IsOtherCoverageProvider", typeof(bool), typeof(Company));
        /// <summary>
        /// Informs filer whether this record is being created for another Covered Provider on
        /// behalf of the issuer.  This will not be set for a health care exchange.
        /// </summary>
        public bool IsOtherCoverageProvider
        {
            get { return (bool)GetValue(IsOtherCoverageProviderProperty); }
            set { SetValue(IsOtherCoverageProviderProperty, value); }
        }

        /// <summary>
        /// Registered as bool? so that it can hold null, meaning the foreign-address question has
        /// not been answered.
        /// </summary>
        public static readonly DependencyProperty HasForeignAddressesProperty =
            Entity.RegisterProperty("HasForeignAddresses", typeof(bool?), typeof(Company));
        public bool? HasForeignAddresses
        {
            get { return (bool?)GetValue(HasForeignAddressesProperty); }
            set { SetValue(HasForeignAddressesProperty, value); }
        }

        #endregion
        #region Prototype Overrides
        /// <summary>
        /// Constructor that iniaitlizes relevant data fields.
        /// </summary>
        public Company()
            : base()
        {
            // Change notification is switched off while the constructor blanks every field, so
            // these initial values are not reported as edits, and it must be switched back on
            // afterwards or later edits would go unreported too.
            this.IsChangeNotificationDisabled = true;
            // Clear the data for common usage even in database mode.
            this.ClearData();
            this.IsChangeNotificationDisabled = false;
        }

        /// <exclude/>
        public override bool Is1094ChangePossible => false;

        /// <summary>
        /// The display identifier is the EIN, so it is an empty string on a new or cleared record
        /// until Ein is set.
        /// </summary>
        public override string VisualId => this.Ein;

        /// <summary>
        /// Sets every text field to an empty string rather than null, so readers and bindings can
        /// treat "no value" as "" without null checks. Any property added to this class needs a
        /// line here and a matching line in Clone, or it keeps stale values.
        /// </summary>
        public override void ClearData()
        {
            // The filer identity fields come first, followed by the US and foreign address fields
            // and then the contact fields.
            this.CompanyName = "";
            this.VendorApp = "";
            this.TradeName = "";
            this.Ein = "";

            this.AddressLine1 = "";
            this.AddressLine2 = "";
            this.City = "";
            this.State = "";
            this.Zip = "";
            this.CountryCode = "";
            this.ForeignState = "";
            this.ForeignZip = "";

            this.ContactFirst = "";
            this.ContactMiddle = "";
            this.ContactLast = "";
            this.ContactSuffix = "";
            this.ContactPhone = "";
            this.ContactPhoneExt = "";
            this.ContactTitle = "";

            // The designated government entity detail fields are blanked here as well.
            this.DgeCompanyName = "";
            this.DgeTradeName = "";
            this.DgeEin = "";
            this.DgeAddressLine1 = "";
            this.DgeAddressLine2 = "";
            this.DgeCity = "";
            this.DgeState = "";
            this.DgeZip = "";

            this.DgeContactFirstName = "";
            this.DgeContactMiddleName = "";
            this.DgeContactLastName = "";
            this.DgeContactNameSuffix = "";
            this.DgeContactPhone = "";
            this.DgeContactPhoneExt = "";
            this.DgeCountryCode = "";
            this.DgeForeignState = "";
            this.DgeForeignZip = "";
            this.IsDesignatedGovernmentEntity = false;

            // Reset to null, not false. The nullable type gives this flag a third "not yet
            // answered" state, and a fresh or cleared record starts in that state.
            this.HasForeignAddresses = null;

            // The other coverage provider detail fields are blanked here as well.
            this.OcpCompanyName = "";
            this.OcpTradeName = "";
            this.OcpEin = "";
            this.OcpAddressLine1 = "";
            this.OcpAddressLine2 = "";
            this.OcpCity = "";
            this.OcpState = "";
            this.OcpZip = "";

            this.OcpContactPhone = "";
            this.OcpContactPhoneExt = "";
            this.OcpCountryCode = "";
            this.OcpForeignState = "";
            this.OcpForeignZip = "";
            // After clearing, this record no longer claims to be filed on behalf of another
            // issuer.
            this.IsOtherCoverageProvider = false;
        }

        /// <summary>
        /// Clone the company data.
        /// </summary>
        /// <param name="original">Company element to be cloned.</param>
        public override void Clone(Entity original)
        {
            // Get the strongly typed form.
            Company c = (Company)original;
            // Copy over when using a prototype entity.
            this.EntityId = c.EntityId;

            // The copy follows the same group order as ClearData, so the two methods can be
            // checked against each other line by line.
            this.CompanyName = c.CompanyName;
            this.VendorApp = c.VendorApp;
            this.TradeName = c.TradeName;
            this.Ein = c.Ein;

            this.AddressLine1 = c.AddressLine1;
            this.AddressLine2 = c.AddressLine2;
            this.City = c.City;
            this.State = c.State;
            this.Zip = c.Zip;
            this.CountryCode = c.CountryCode;
            this.ForeignState = c.ForeignState;
            this.ForeignZip = c.ForeignZip;

            this.ContactFirst = c.ContactFirst;
            this.ContactMiddle = c.ContactMiddle;
            this.ContactLast = c.ContactLast;
            this.ContactSuffix = c.ContactSuffix;
            this.ContactPhone = c.ContactPhone;
            this.ContactPhoneExt = c.ContactPhoneExt;
            this.ContactTitle = c.ContactTitle;

            this.DgeCompanyName = c.DgeCompanyName;
            this.DgeTradeName = c.DgeTradeName;
            this.DgeEin = c.DgeEin;
            this.DgeAddressLine1 = c.DgeAddressLine1;
            this.DgeAddressLine2 = c.DgeAddressLine2;
            this.DgeCity = c.DgeCity;
            this.DgeState = c.DgeState;
            this.DgeZip = c.DgeZip;

            this.DgeContactFirstName = c.DgeContactFirstName;
            this.DgeContactMiddleName = c.DgeContactMiddleName;
            this.DgeContactLastName = c.DgeContactLastName;
            this.DgeContactNameSuffix = c.DgeContactNameSuffix;
            this.DgeContactPhone = c.DgeContactPhone;
            this.DgeContactPhoneExt = c.DgeContactPhoneExt;
            this.DgeCountryCode = c.DgeCountryCode;
            this.DgeForeignState = c.DgeForeignState;
            this.DgeForeignZip = c.DgeForeignZip;
            this.IsDesignatedGovernmentEntity = c.IsDesignatedGovernmentEntity;

            // The nullable flag is copied as is, so an unanswered (null) state on the source stays
            // unanswered on the copy.
            this.HasForeignAddresses = c.HasForeignAddresses;

            this.OcpCompanyName = c.OcpCompanyName;
            this.OcpTradeName = c.OcpTradeName;
            this.OcpEin = c.OcpEin;
            this.OcpAddressLine1 = c.OcpAddressLine1;
            this.OcpAddressLine2 = c.OcpAddressLine2;
            this.OcpCity = c.OcpCity;
            this.OcpState = c.OcpState;
            this.OcpZip = c.OcpZip;

            this.OcpContactPhone = c.OcpContactPhone;
            this.OcpContactPhoneExt = c.OcpContactPhoneExt;
            this.OcpCountryCode = c.OcpCountryCode;
            this.OcpForeignState = c.OcpForeignState;
            this.OcpForeignZip = c.OcpForeignZip;
            // The other-coverage-provider flag is copied together with its Ocp detail fields, so
            // the copy makes the same on-behalf-of claim as its source.
            this.IsOtherCoverageProvider = c.IsOtherCoverageProvider;
        }
        #endregion
    }
}
