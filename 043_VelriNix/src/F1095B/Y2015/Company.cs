using VelriNix.Prototypes;
using System;

/*
 *  THIS IS A GENERATED FILE, DO NOT EDIT!!
 * 
 *  Generated from VelriNix/Templates/Entities/Company.template
 * 
 */
namespace VelriNix.F1095B.Y2015
{
    /// <summary>
    /// Holds information related to Company :  Holds Company Details per F1095-B Part III.
    /// </summary>
    public class Company : VelriNix.Prototypes.Company
    {

        /// <summary>
        /// CompanyName Property - C1095B Part III Company Name
        /// </summary>
        public static readonly System.Windows.DependencyProperty CompanyNameProperty = Entity.RegisterProperty("CompanyName", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// VendorApp Property - Holds Vendor Application Which Generated The Data
        /// </summary>
        public static readonly System.Windows.DependencyProperty VendorAppProperty = Entity.RegisterProperty("VendorApp", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// TradeName Property - Holds Company TradeName
        /// </summary>
        public static readonly System.Windows.DependencyProperty TradeNameProperty = Entity.RegisterProperty("TradeName", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// Ein Property - C1095B Part III EIN
        /// </summary>
        public static readonly System.Windows.DependencyProperty EinProperty = Entity.RegisterProperty("Ein", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// AddressLine1 Property - C1095B  Part III Company Address Line 1
        /// </summary>
        public static readonly System.Windows.DependencyProperty AddressLine1Property = Entity.RegisterProperty("AddressLine1", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// AddressLine2 Property - C1095B Part III Company Address Line 2
        /// </summary>
        public static readonly System.Windows.DependencyProperty AddressLine2Property = Entity.RegisterProperty("AddressLine2", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// City Property - C1095B Part III Company City
        /// </summary>
        public static readonly System.Windows.DependencyProperty CityProperty = Entity.RegisterProperty("City", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// State Property - C1095B Part III Company State
        /// </summary>
        public static readonly System.Windows.DependencyProperty StateProperty = Entity.RegisterProperty("State", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// Zip Property - C1095B Part III Company Zip
        /// </summary>
        public static readonly System.Windows.DependencyProperty ZipProperty = Entity.RegisterProperty("Zip", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// CountryCode Property - C1095B Part III Company Country Code
        /// </summary>
        public static readonly System.Windows.DependencyProperty CountryCodeProperty = Entity.RegisterProperty("CountryCode", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// ForeignState Property - C1095B Part III Foreign State
        /// </summary>
        public static readonly System.Windows.DependencyProperty ForeignStateProperty = Entity.RegisterProperty("ForeignState", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// ForeignZip Property - C1095B Part III Company Foreign Zip
        /// </summary>
        public static readonly System.Windows.DependencyProperty ForeignZipProperty = Entity.RegisterProperty("ForeignZip", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// ContactFname Property - C1095B Part III Contact Fname
        /// </summary>
        public static readonly System.Windows.DependencyProperty ContactFirstProperty = Entity.RegisterProperty("ContactFirst", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// ContactMiddle Property - C1095B Part III Contact Middle Name
        /// </summary>
        public static readonly System.Windows.DependencyProperty ContactMiddleProperty = Entity.RegisterProperty("ContactMiddle", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// ContactLname Property - C1095B Part III Contact Last Name
        /// </summary>
        public static readonly System.Windows.DependencyProperty ContactLastProperty = Entity.RegisterProperty("ContactLast", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// ContactSuffix Property - C1095B Part III Contact Last Name Suffix
        /// </summary>
        public static readonly System.Windows.DependencyProperty ContactSuffixProperty = Entity.RegisterProperty("ContactSuffix", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// ContactPhone Property - C1095B Part III Contact Phone Number
        /// </summary>
        public static readonly System.Windows.DependencyProperty ContactPhoneProperty = Entity.RegisterProperty("ContactPhone", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// ContactPhoneExt Property - C1095B Part III Contact Phone Number Extension
        /// </summary>
        public static readonly System.Windows.DependencyProperty ContactPhoneExtProperty = Entity.RegisterProperty("ContactPhoneExt", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// ContactTitle Property - C1095B Part III Contact Title
        /// </summary>
        public static readonly System.Windows.DependencyProperty ContactTitleProperty = Entity.RegisterProperty("ContactTitle", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// DgeCompanyName Property - Company Name of Designated Government Entity
        /// </summary>
        public static readonly System.Windows.DependencyProperty DgeCompanyNameProperty = Entity.RegisterProperty("DgeCompanyName", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// DgeTradeName Property - Trade Name of Designated Government Entity
        /// </summary>
        public static readonly System.Windows.DependencyProperty DgeTradeNameProperty = Entity.RegisterProperty("DgeTradeName", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// DgeEin Property - EIN of Designated Government Entity
        /// </summary>
        public static readonly System.Windows.DependencyProperty DgeEinProperty = Entity.RegisterProperty("DgeEin", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// DgeAddressLine1 Property - Address Line 1 of Designated Government Entity
        /// </summary>
        public static readonly System.Windows.DependencyProperty DgeAddressLine1Property = Entity.RegisterProperty("DgeAddressLine1", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// DgeAddressLine2 Property - Address Line 2 of Designated Government Entity
        /// </summary>
        public static readonly System.Windows.DependencyProperty DgeAddressLine2Property = Entity.RegisterProperty("DgeAddressLine2", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// DgeCity Property - City of Designated Government Entity
        /// </summary>
        public static readonly System.Windows.DependencyProperty DgeCityProperty = Entity.RegisterProperty("DgeCity", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// DgeState Property - State of Designated Government Entity
        /// </summary>
        public static readonly System.Windows.DependencyProperty DgeStateProperty = Entity.RegisterProperty("DgeState", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// DgeZip Property - Zip of Designated Government Entity
        /// </summary>
        public static readonly System.Windows.DependencyProperty DgeZipProperty = Entity.RegisterProperty("DgeZip", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// DgeContactFirstName Property - First name of Designated Government Entity contact person.
        /// </summary>
        public static readonly System.Windows.DependencyProperty DgeContactFirstNameProperty = Entity.RegisterProperty("DgeContactFirstName", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// DgeContactMiddleName Property - Middle name of Designated Government Entity contact person.
        /// </summary>
        public static readonly System.Windows.DependencyProperty DgeContactMiddleNameProperty = Entity.RegisterProperty("DgeContactMiddleName", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// DgeContactLastName Property - Last name of Designated Government Entity contact person.
        /// </summary>
        public static readonly System.Windows.DependencyProperty DgeContactLastNameProperty = Entity.RegisterProperty("DgeContactLastName", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// DgeContactNameSuffix Property - Suffix of Designated Government Entity contact person.
        /// </summary>
        public static readonly System.Windows.DependencyProperty DgeContactNameSuffixProperty = Entity.RegisterProperty("DgeContactNameSuffix", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// DgeContactPhone Property - Telephone number of Designated Government Entity contact person.
        /// </summary>
        public static readonly System.Windows.DependencyProperty DgeContactPhoneProperty = Entity.RegisterProperty("DgeContactPhone", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// DgeContactPhoneExt Property - Telephone number extension of Designated Government Entity contact person.
        /// </summary>
        public static readonly System.Windows.DependencyProperty DgeContactPhoneExtProperty = Entity.RegisterProperty("DgeContactPhoneExt", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// DgeCountryCode Property - Country Code of Designated Government Entity
        /// </summary>
        public static readonly System.Windows.DependencyProperty DgeCountryCodeProperty = Entity.RegisterProperty("DgeCountryCode", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// DgeForeignState Property - Foreign State of Designated Government Entity
        /// </summary>
        public static readonly System.Windows.DependencyProperty DgeForeignStateProperty = Entity.RegisterProperty("DgeForeignState", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// DgeForeignZip Property - Foreign Zip of Designated Government Entity
        /// </summary>
        public static readonly System.Windows.DependencyProperty DgeForeignZipProperty = Entity.RegisterProperty("DgeForeignZip", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// Flag if Company is a Designated Government Agency
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsDesignatedGovernmentEntityProperty = Entity.RegisterProperty("IsDesignatedGovernmentEntity", typeof(bool), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// OcpCompanyName Property - Company Name of Other Coverage Provider
        /// </summary>
        public static readonly System.Windows.DependencyProperty OcpCompanyNameProperty = Entity.RegisterProperty("OcpCompanyName", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// OcpTradeName Property - Trade Name of Other Coverage Provider
        /// </summary>
        public static readonly System.Windows.DependencyProperty OcpTradeNameProperty = Entity.RegisterProperty("OcpTradeName", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// OcpEin Property - EIN of Other Coverage Provider
        /// </summary>
        public static readonly System.Windows.DependencyProperty OcpEinProperty = Entity.RegisterProperty("OcpEin", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// OcpAddressLine1 Property - Address Line 1 of Other Coverage Provider
        /// </summary>
        public static readonly System.Windows.DependencyProperty OcpAddressLine1Property = Entity.RegisterProperty("OcpAddressLine1", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// OcpAddressLine2 Property - Address Line 2 of Other Coverage Provider
        /// </summary>
        public static readonly System.Windows.DependencyProperty OcpAddressLine2Property = Entity.RegisterProperty("OcpAddressLine2", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// OcpCity Property - City of Other Coverage Provider
        /// </summary>
        public static readonly System.Windows.DependencyProperty OcpCityProperty = Entity.RegisterProperty("OcpCity", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// OcpState Property - State of Other Coverage Provider
        /// </summary>
        public static readonly System.Windows.DependencyProperty OcpStateProperty = Entity.RegisterProperty("OcpState", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// OcpZip Property - ZIP of Other Coverage Provider
        /// </summary>
        public static readonly System.Windows.DependencyProperty OcpZipProperty = Entity.RegisterProperty("OcpZip", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// OcpContactPhone Property - Telephone number of Other Coverage Provider
        /// </summary>
        public static readonly System.Windows.DependencyProperty OcpContactPhoneProperty = Entity.RegisterProperty("OcpContactPhone", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// OcpContactPhoneExt Property - Telephone number extension of Other Coverage Provider
        /// </summary>
        public static readonly System.Windows.DependencyProperty OcpContactPhoneExtProperty = Entity.RegisterProperty("OcpContactPhoneExt", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// OcpCountryCode Property - ISO code of country of Other Coverage Provider
        /// </summary>
        public static readonly System.Windows.DependencyProperty OcpCountryCodeProperty = Entity.RegisterProperty("OcpCountryCode", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// OcpForeignState Property - Foreign State of Other Coverage Provider
        /// </summary>
        public static readonly System.Windows.DependencyProperty OcpForeignStateProperty = Entity.RegisterProperty("OcpForeignState", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// OcpForeignZip Property - Foreign Zip of Other Coverage Provider
        /// </summary>
        public static readonly System.Windows.DependencyProperty OcpForeignZipProperty = Entity.RegisterProperty("OcpForeignZip", typeof(string), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// IsOtherCoverageProvider Property - Flag if Company is an Other Coverage Provider
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsOtherCoverageProviderProperty = Entity.RegisterProperty("IsOtherCoverageProvider", typeof(bool), typeof(VelriNix.F1095B.Y2015.Company));
        /// <summary>
        /// HasForeignAddresses Property - Flag if Company has foreign addresses
        /// </summary>
        public static readonly System.Windows.DependencyProperty HasForeignAddressesProperty = Entity.RegisterProperty("HasForeignAddresses", typeof(bool?), typeof(VelriNix.F1095B.Y2015.Company));

        /// <summary>
        /// C1095B Part III Company Name
        /// </summary>
        public string CompanyName { get { return (string)GetValue(CompanyNameProperty); } set { SetValue(CompanyNameProperty, value); } }
        /// <summary>
        /// Holds Vendor Application Which Generated The Data
        /// </summary>
        public string VendorApp { get { return (string)GetValue(VendorAppProperty); } set { SetValue(VendorAppProperty, value); } }
        /// <summary>
        /// Holds Company TradeName
        /// </summary>
        public string TradeName { get { return (string)GetValue(TradeNameProperty); } set { SetValue(TradeNameProperty, value); } }
        /// <summary>
        /// C1095B Part III EIN
        /// </summary>
        public string Ein { get { return (string)GetValue(EinProperty); } set { SetValue(EinProperty, value); } }
        /// <summary>
        /// C1095B Part III Company Address Line 1
        /// </summary>
        public string AddressLine1 { get { return (string)GetValue(AddressLine1Property); } set { SetValue(AddressLine1Property, value); } }
        /// <summary>
        /// C1095B Part III Company Address Line 2
        /// </summary>
        public string AddressLine2 { get { return (string)GetValue(AddressLine2Property); } set { SetValue(AddressLine2Property, value); } }
        /// <summary>
        /// C1095B Part III Company City
        /// </summary>
        public string City { get { return (string)GetValue(CityProperty); } set { SetValue(CityProperty, value); } }
        /// <summary>
        /// C1095B Part III Company State
        /// </summary>
        public string State { get { return (string)GetValue(StateProperty); } set { SetValue(StateProperty, value); } }
        /// <summary>
        /// C1095B Part III Company Zip
        /// </summary>
        public string Zip { get { return (string)GetValue(ZipProperty); } set { SetValue(ZipProperty, value); } }
        /// <summary>
        /// C1095B Part III Company Country Code
        /// </summary>
        public string CountryCode { get { return (string)GetValue(CountryCodeProperty); } set { SetValue(CountryCodeProperty, value); } }
        /// <summary>
        /// C1095B Part III Foreign State
        /// </summary>
        public string ForeignState { get { return (string)GetValue(ForeignStateProperty); } set { SetValue(ForeignStateProperty, value); } }
        /// <summary>
        /// C1095B Part III Company Foreign Zip
        /// </summary>
        public string ForeignZip { get { return (string)GetValue(ForeignZipProperty); } set { SetValue(ForeignZipProperty, value); } }
        /// <summary>
        /// C1095B Part III Contact First Name
        /// </summary>
        public string ContactFirst { get { return (string)GetValue(ContactFirstProperty); } set { SetValue(ContactFirstProperty, value); } }
        /// <summary>
        /// C1095B Part III Contact Middle Name
        /// </summary>
        public string ContactMiddle { get { return (string)GetValue(ContactMiddleProperty); } set { SetValue(ContactMiddleProperty, value); } }
        /// <summary>
        /// C1095B Part III Contact Last Name
        /// </summary>
        public string ContactLast { get { return (string)GetValue(ContactLastProperty); } set { SetValue(ContactLastProperty, value); } }
        /// <summary>
        /// C1095B Part III Contact Last Name Suffix
        /// </summary>
        public string ContactSuffix { get { return (string)GetValue(ContactSuffixProperty); } set { SetValue(ContactSuffixProperty, value); } }
        /// <summary>
        /// C1095B Part III Contact Phone Number
        /// </summary>
        public string ContactPhone { get { return (string)GetValue(ContactPhoneProperty); } set { SetValue(ContactPhoneProperty, value); } }
        /// <summary>
        /// C1095B Part III Contact Phone Number Extension
        /// </summary>
        public string ContactPhoneExt { get { return (string)GetValue(ContactPhoneExtProperty); } set { SetValue(ContactPhoneExtProperty, value); } }
        /// <summary>
        /// C1095B Part III Contact Title
        /// </summary>
        public string ContactTitle { get { return (string)GetValue(ContactTitleProperty); } set { SetValue(ContactTitleProperty, value); } }
        /// <summary>
        /// Company Name of Designated Government Entity
        /// </summary>
        public string DgeCompanyName { get { return (string)GetValue(DgeCompanyNameProperty); } set { SetValue(DgeCompanyNameProperty, value); } }
        /// <summary>
        /// Trade Name of Designated Government Entity
        /// </summary>
        public string DgeTradeName { get { return (string)GetValue(DgeTradeNameProperty); } set { SetValue(DgeTradeNameProperty, value); } }
        /// <summary>
        /// EIN of Designated Government Entity
        /// </summary>
        public string DgeEin { get { return (string)GetValue(DgeEinProperty); } set { SetValue(DgeEinProperty, value); } }
        /// <summary>
        /// Address Line 1 of Designated Government Entity
        /// </summary>
        public string DgeAddressLine1 { get { return (string)GetValue(DgeAddressLine1Property); } set { SetValue(DgeAddressLine1Property, value); } }
        /// <summary>
        /// Address Line 2 of Designated Government Entity
        /// </summary>
        public string DgeAddressLine2 { get { return (string)GetValue(DgeAddressLine2Property); } set { SetValue(DgeAddressLine2Property, value); } }
        /// <summary>
        /// City of Designated Government Entity
        /// </summary>
        public string DgeCity { get { return (string)GetValue(DgeCityProperty); } set { SetValue(DgeCityProperty, value); } }
        /// <summary>
        /// State of Designated Government Entity
        /// </summary>
        public string DgeState { get { return (string)GetValue(DgeStateProperty); } set { SetValue(DgeStateProperty, value); } }
        /// <summary>
        /// Zip of Designated Government Entity
        /// </summary>
        public string DgeZip { get { return (string)GetValue(DgeZipProperty); } set { SetValue(DgeZipProperty, value); } }
        /// <summary>
        /// First name of Designated Government Entity contact person.
        /// </summary>
        public string DgeContactFirstName { get { return (string)GetValue(DgeContactFirstNameProperty); } set { SetValue(DgeContactFirstNameProperty, value); } }
        /// <summary>
        /// Middle name of Designated Government Entity contact person.
        /// </summary>
        public string DgeContactMiddleName { get { return (string)GetValue(DgeContactMiddleNameProperty); } set { SetValue(DgeContactMiddleNameProperty, value); } }
        /// <summary>
        /// Last name of Designated Government Entity contact person.
        /// </summary>
        public string DgeContactLastName { get { return (string)GetValue(DgeContactLastNameProperty); } set { SetValue(DgeContactLastNameProperty, value); } }
        /// <summary>
        /// Suffix of Designated Government Entity contact person.
        /// </summary>
        public string DgeContactNameSuffix { get { return (string)GetValue(DgeContactNameSuffixProperty); } set { SetValue(DgeContactNameSuffixProperty, value); } }
        /// <summary>
        /// Telephone number of Designated Government Entity contact person.
        /// </summary>
        public string DgeContactPhone { get { return (string)GetValue(DgeContactPhoneProperty); } set { SetValue(DgeContactPhoneProperty, value); } }
        /// <summary>
        /// Telephone number extension of Designated Government Entity contact person.
        /// </summary>
        public string DgeContactPhoneExt { get { return (string)GetValue(DgeContactPhoneExtProperty); } set { SetValue(DgeContactPhoneExtProperty, value); } }
        /// <summary>
        /// Country Code of Designated Government Entity
        /// </summary>
        public string DgeCountryCode { get { return (string)GetValue(DgeCountryCodeProperty); } set { SetValue(DgeCountryCodeProperty, value); } }
        /// <summary>
        /// Foreign State of Designated Government Entity
        /// </summary>
        public string DgeForeignState { get { return (string)GetValue(DgeForeignStateProperty); } set { SetValue(DgeForeignStateProperty, value); } }
        /// <summary>
        /// Foreign Zip of Designated Government Entity
        /// </summary>
        public string DgeForeignZip { get { return (string)GetValue(DgeForeignZipProperty); } set { SetValue(DgeForeignZipProperty, value); } }
        /// <summary>
        /// Flag if Company is a Designated Government Agency
        /// </summary>
        public bool IsDesignatedGovernmentEntity { get { return (bool)GetValue(IsDesignatedGovernmentEntityProperty); } set { SetValue(IsDesignatedGovernmentEntityProperty, value); } }
        /// <summary>
        /// Company Name of Other Coverage Provider
        /// </summary>
        public string OcpCompanyName { get { return (string)GetValue(OcpCompanyNameProperty); } set { SetValue(OcpCompanyNameProperty, value); } }
        /// <summary>
        /// Trade Name of Other Coverage Provider
        /// </summary>
        public string OcpTradeName { get { return (string)GetValue(OcpTradeNameProperty); } set { SetValue(OcpTradeNameProperty, value); } }
        /// <summary>
        /// EIN of Other Coverage Provider
        /// </summary>
        public string OcpEin { get { return (string)GetValue(OcpEinProperty); } set { SetValue(OcpEinProperty, value); } }
        /// <summary>
        /// Address Line 1 of Other Coverage Provider
        /// </summary>
        public string OcpAddressLine1 { get { return (string)GetValue(OcpAddressLine1Property); } set { SetValue(OcpAddressLine1Property, value); } }
        /// <summary>
        /// Address Line 2 of Other Coverage Provider
        /// </summary>
        public string OcpAddressLine2 { get { return (string)GetValue(OcpAddressLine2Property); } set { SetValue(OcpAddressLine2Property, value); } }
        /// <summary>
        /// City of Other Coverage Provider
        /// </summary>
        public string OcpCity { get { return (string)GetValue(OcpCityProperty); } set { SetValue(OcpCityProperty, value); } }
        /// <summary>
        /// State of Other Coverage Provider
        /// </summary>
        public string OcpState { get { return (string)GetValue(OcpStateProperty); } set { SetValue(OcpStateProperty, value); } }
        /// <summary>
        /// ZIP of Other Coverage Provider
        /// </summary>
        public string OcpZip { get { return (string)GetValue(OcpZipProperty); } set { SetValue(OcpZipProperty, value); } }
        /// <summary>
        /// Telephone number of Other Coverage Provider
        /// </summary>
        public string OcpContactPhone { get { return (string)GetValue(OcpContactPhoneProperty); } set { SetValue(OcpContactPhoneProperty, value); } }
        /// <summary>
        /// Telephone number extension of Other Coverage Provider
        /// </summary>
        public string OcpContactPhoneExt { get { return (string)GetValue(OcpContactPhoneExtProperty); } set { SetValue(OcpContactPhoneExtProperty, value); } }
        /// <summary>
        /// ISO code of country of Other Coverage Provider
        /// </summary>
        public string OcpCountryCode { get { return (string)GetValue(OcpCountryCodeProperty); } set { SetValue(OcpCountryCodeProperty, value); } }
        /// <summary>
        /// Foreign State of Other Coverage Provider
        /// </summary>
        public string OcpForeignState { get { return (string)GetValue(OcpForeignStateProperty); } set { SetValue(OcpForeignStateProperty, value); } }
        /// <summary>
        /// Foreign Zip of Other Coverage Provider
        /// </summary>
        public string OcpForeignZip { get { return (string)GetValue(OcpForeignZipProperty); } set { SetValue(OcpForeignZipProperty, value); } }
        /// <summary>
        /// Flag if Company is an Other Coverage Provider
        /// </summary>
        public bool IsOtherCoverageProvider { get { return (bool)GetValue(IsOtherCoverageProviderProperty); } set { SetValue(IsOtherCoverageProviderProperty, value); } }
        /// <summary>
        /// Flag if Company has foreign addresses
        /// </summary>
        public bool? HasForeignAddresses { get { return (bool?)GetValue(HasForeignAddressesProperty); } set { SetValue(HasForeignAddressesProperty, value); } }

        /// <summary>
        /// Main Constructor
        /// </summary>
        public Company()
        {
            IsChangeNotificationDisabled = true;
            ClearData();
            IsChangeNotificationDisabled = false;
        }

        public override Boolean Is1094ChangePossible { get { return false; } }

        /// <summary>
        /// Provides access to VisualId for general use
        /// </summary>
        public override string VisualId { get { return Ein; } }

        /// <summary>
        /// Clean all data associated with holder 
        /// </summary>
        public override void ClearData()
        {
            CompanyName = "";
            VendorApp = "";
            TradeName = "";
            Ein = "";
            AddressLine1 = "";
            AddressLine2 = "";
            City = "";
            State = "";
            Zip = "";
            CountryCode = "";
            ForeignState = "";
            ForeignZip = "";
            ContactFirst = "";
            ContactMiddle = "";
            ContactLast = "";
            ContactSuffix = "";
            ContactPhone = "";
            ContactPhoneExt = "";
            ContactTitle = "";
            DgeCompanyName = "";
            DgeTradeName = "";
            DgeEin = "";
            DgeAddressLine1 = "";
            DgeAddressLine2 = "";
            DgeCity = "";
            DgeState = "";
            DgeZip = "";
            DgeContactFirstName = "";
            DgeContactMiddleName = "";
            DgeContactLastName = "";
            DgeContactNameSuffix = "";
            DgeContactPhone = "";
            DgeContactPhoneExt = "";
            DgeCountryCode = "";
            DgeForeignState = "";
            DgeForeignZip = "";
            IsDesignatedGovernmentEntity = false;
            HasForeignAddresses = null;
            OcpCompanyName = "";
            OcpTradeName = "";
            OcpEin = "";
            OcpAddressLine1 = "";
            OcpAddressLine2 = "";
            OcpCity = "";
            OcpState = "";
            OcpZip = "";
            OcpContactPhone = "";
            OcpContactPhoneExt = "";
            OcpCountryCode = "";
            OcpForeignState = "";
            OcpForeignZip = "";
            IsOtherCoverageProvider = false;
        }

        /// <summary>
        /// Clone this instance from the original
        /// </summary>
        public override void Clone(Entity original)
        {
            var c = (Company)original;
            EntityId = c.EntityId;
            CompanyName = c.CompanyName;
            VendorApp = c.VendorApp;
            TradeName = c.TradeName;
            Ein = c.Ein;
            AddressLine1 = c.AddressLine1;
            AddressLine2 = c.AddressLine2;
            City = c.City;
            State = c.State;
            Zip = c.Zip;
            CountryCode = c.CountryCode;
            ForeignState = c.ForeignState;
            ForeignZip = c.ForeignZip;
            ContactFirst = c.ContactFirst;
            ContactMiddle = c.ContactMiddle;
            ContactLast = c.ContactLast;
            ContactSuffix = c.ContactSuffix;
            ContactPhone = c.ContactPhone;
            ContactPhoneExt = c.ContactPhoneExt;
            ContactTitle = c.ContactTitle;
            DgeCompanyName = c.DgeCompanyName;
            DgeTradeName = c.DgeTradeName;
            DgeEin = c.DgeEin;
            DgeAddressLine1 = c.DgeAddressLine1;
            DgeAddressLine2 = c.DgeAddressLine2;
            DgeCity = c.DgeCity;
            DgeState = c.DgeState;
            DgeZip = c.DgeZip;
            DgeContactFirstName = c.DgeContactFirstName;
            DgeContactMiddleName = c.DgeContactMiddleName;
            DgeContactLastName = c.DgeContactLastName;
            DgeContactNameSuffix = c.DgeContactNameSuffix;
            DgeContactPhone = c.DgeContactPhone;
            DgeContactPhoneExt = c.DgeContactPhoneExt;
            DgeCountryCode = c.DgeCountryCode;
            DgeForeignState = c.DgeForeignState;
            DgeForeignZip = c.DgeForeignZip;
            HasForeignAddresses = c.HasForeignAddresses;
            OcpCompanyName = c.OcpCompanyName;
            OcpTradeName = c.OcpTradeName;
            OcpEin = c.OcpEin;
            OcpAddressLine1 = c.OcpAddressLine1;
            OcpAddressLine2 = c.OcpAddressLine2;
            OcpCity = c.OcpCity;
            OcpState = c.OcpState;
            OcpZip = c.OcpZip;
            OcpContactPhone = c.OcpContactPhone;
            OcpContactPhoneExt = c.OcpContactPhoneExt;
            OcpCountryCode = c.OcpCountryCode;
            OcpForeignState = c.OcpForeignState;
            OcpForeignZip = c.OcpForeignZip;
            IsOtherCoverageProvider = c.IsOtherCoverageProvider;
            IsDesignatedGovernmentEntity = c.IsDesignatedGovernmentEntity;
        }
    }
}
