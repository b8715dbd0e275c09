/*
 * Holds one company record as a WPF dependency object. Every field is a dependency property
 * registered through the inherited RegisterProperty helper and exposed by a plain wrapper property
 * that only calls GetValue or SetValue. The fields form three groups: a main group, a Dge-prefixed
 * group and an Ocp-prefixed group. Each group has company and trade name, EIN, domestic and
 * foreign address parts and phone fields; the class also has two bool flags and one nullable bool.
 * The constructor resets every field through ClearData while IsChangeNotificationDisabled is held
 * true, so a new instance starts with empty strings, false flags and a null HasForeignAddresses.
 * Clone copies the entity id and every field from another instance of this same type, and VisualId
 * reports the EIN.
 */
namespace VelriNix.F1095B.Y2017
{
    /// <summary>
    /// Inherits RegisterProperty, IsChangeNotificationDisabled, EntityId and the overridable
    /// members below. Adding a field means changing four places together: the static registration,
    /// the wrapper property, ClearData and Clone.
    /// </summary>
    public class Company : Prototypes.Company
    {
        /// <summary>
        /// Static registrations run once per type, in textual order, before any instance exists, so
        /// the constructor's call to ClearData can already use them. nameof keeps each registered
        /// name equal to its wrapper's name, which WPF expects when XAML and bindings locate the
        /// property. The trailing ! asserts that RegisterProperty's nullable result is not null
        /// here.
        /// </summary>
        public static readonly System.Windows.DependencyProperty CompanyNameProperty = RegisterProperty(nameof(CompanyName), typeof(string), typeof(Company))!;
        public static readonly System.Windows.DependencyProperty VendorAppProperty = RegisterProperty(nameof(VendorApp), typeof(string), typeof(Company))!;
        public static readonly System.Windows.DependencyProperty TradeNameProperty = RegisterProperty(nameof(TradeName), typeof(string), typeof(Company))!;
        public static readonly System.Windows.DependencyProperty EinProperty = RegisterProperty(nameof(Ein), typeof(string), typeof(Company))!;
        public static readonly System.Windows.DependencyProperty AddressLine1Property = RegisterProperty(nameof(AddressLine1), typeof(string), typeof(Company))!;
        public static readonly System.Windows.DependencyProperty AddressLine2Property = RegisterProperty(nameof(AddressLine2), typeof(string), typeof(Company))!;
        public static readonly System.Windows.DependencyProperty CityProperty = RegisterProperty(nameof(City), typeof(string), typeof(Company))!;
        public static readonly System.Windows.DependencyProperty StateProperty = RegisterProperty(nameof(State), typeof(string), typeof(Company))!;
        public static readonly System.Windows.DependencyProperty ZipProperty = RegisterProperty(nameof(Zip), typeof(string), typeof(Company))!;
        public static readonly System.Windows.DependencyProperty CountryCodeProperty = RegisterProperty(nameof(CountryCode), typeof(string), typeof(Company))!;
        public static readonly System.Windows.DependencyProperty ForeignStateProperty = RegisterProperty(nameof(ForeignState), typeof(string), typeof(Company))!;
        public static readonly System.Windows.DependencyProperty ForeignZipProperty = RegisterProperty(nameof(ForeignZip), typeof(string), typeof(Company))!;
        public static readonly System.Windows.DependencyProperty ContactFirstProperty = RegisterProperty(nameof(ContactFirst), typeof(string), typeof(Company))!;
        public static readonly System.Windows.DependencyProperty ContactMiddleProperty = RegisterProperty(nameof(ContactMiddle), typeof(string), typeof(Company))!;
        public static readonly System.Windows.DependencyProperty ContactLastProperty = RegisterProperty(nameof(ContactLast), typeof(string), typeof(Company))!;
        public static readonly System.Windows.DependencyProperty ContactSuffixProperty = RegisterProperty(nameof(ContactSuffix), typeof(string), typeof(Company))!;
        public static readonly System.Windows.DependencyProperty ContactPhoneProperty = RegisterProperty(nameof(ContactPhone), typeof(string), typeof(Company))!;
        public static readonly System.Windows.DependencyProperty ContactPhoneExtProperty = RegisterProperty(nameof(ContactPhoneExt), typeof(string), typeof(Company))!;
        public static readonly System.Windows.DependencyProperty ContactTitleProperty = RegisterProperty(nameof(ContactTitle), typeof(string), typeof(Company))!;
        /// <summary>
        /// The Dge group mirrors the main company fields, with two differences: its contact name
        /// parts are spelled FirstName, MiddleName, LastName and NameSuffix, and it has no title or
        /// vendor field.
        /// </summary>
        public static readonly System.Windows.DependencyProperty DgeCompanyNameProperty = RegisterProperty(nameof(DgeCompanyName), typeof(string), typeof(Company))!;
        public static readonly System.Windows.DependencyProperty DgeTradeNameProperty = RegisterProperty(nameof(DgeTradeName), typeof(string), typeof(Company))!;
        public static readonly System.Windows.DependencyProperty DgeEinProperty = RegisterProperty(nameof(DgeEin), typeof(string), typeof(Company))!;
        public static readonly System.Windows.DependencyProperty DgeAddressLine1Property = RegisterProperty(nameof(DgeAddressLine1), typeof(string), typeof(Company))!;
        public static readonly System.Windows.DependencyProperty DgeAddressLine2Property = RegisterProperty(nameof(DgeAddressLine2), typeof(string), typeof(Company))!;
        public static readonly System.Windows.DependencyProperty DgeCityProperty = RegisterProperty(nameof(DgeCity), typeof(string), typeof(Company))!;
        public static readonly System.Windows.DependencyProperty DgeStateProperty = RegisterProperty(nameof(DgeState), typeof(string), typeof(Company))!;
        public static readonly System.Windows.DependencyProperty DgeZipProperty = RegisterProperty(nameof(DgeZip), typeof(string), typeof(Company))!;
        public static readonly System.Windows.DependencyProperty DgeContactFirstNameProperty = RegisterProperty(nameof(DgeContactFirstName), typeof(string), typeof(Company))!;
        public static readonly System.Windows.DependencyProperty DgeContactMiddleNameProperty = RegisterProperty(nameof(DgeContactMiddleName), typeof(string), typeof(Company))!;
        public static readonly System.Windows.DependencyProperty DgeContactLastNameProperty = RegisterProperty(nameof(DgeContactLastName), typeof(string), typeof(Company))!;
        public static readonly System.Windows.DependencyProperty DgeContactNameSuffixProperty = RegisterProperty(nameof(DgeContactNameSuffix), typeof(string), typeof(Company))!;
        public static readonly System.Windows.DependencyProperty DgeContactPhoneProperty = RegisterProperty(nameof(DgeContactPhone), typeof(string), typeof(Company))!;
        public static readonly System.Windows.DependencyProperty DgeContactPhoneExtProperty = RegisterProperty(nameof(DgeContactPhoneExt), typeof(string), typeof(Company))!;
        public static readonly System.Windows.DependencyProperty DgeCountryCodeProperty = RegisterProperty(nameof(DgeCountryCode), typeof(string), typeof(Company))!;
        public static readonly System.Windows.DependencyProperty DgeForeignStateProperty = RegisterProperty(nameof(DgeForeignState), typeof(string), typeof(Company))!;
        public static readonly System.Windows.DependencyProperty DgeForeignZipProperty = RegisterProperty(nameof(DgeForeignZip), typeof(string), typeof(Company))!;
        /// <summary>
        /// Registered as a non-nullable bool, so the wrapper's getter needs a non-null stored
        /// value; ClearData stores false here and in IsOtherCoverageProvider.
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsDesignatedGovernmentEntityProperty = RegisterProperty(nameof(IsDesignatedGovernmentEntity), typeof(bool), typeof(Company))!;
        /// <summary>
        /// The Ocp group has no contact name or title fields, only a contact phone and extension,
        /// unlike the main and Dge groups.
        /// </summary>
        public static readonly System.Windows.DependencyProperty OcpCompanyNameProperty = RegisterProperty(nameof(OcpCompanyName), typeof(string), typeof(Company))!;
        public static readonly System.Windows.DependencyProperty OcpTradeNameProperty = RegisterProperty(nameof(OcpTradeName), typeof(string), typeof(Company))!;
        public static readonly System.Windows.DependencyProperty OcpEinProperty = RegisterProperty(nameof(OcpEin), typeof(string), typeof(Company))!;
        public static readonly System.Windows.DependencyProperty OcpAddressLine1Property = RegisterProperty(nameof(OcpAddressLine1), typeof(string), typeof(Company))!;
        public static readonly System.Windows.DependencyProperty OcpAddressLine2Property = RegisterProperty(nameof(OcpAddressLine2), typeof(string), typeof(Company))!;
        public static readonly System.Windows.DependencyProperty OcpCityProperty = RegisterProperty(nameof(OcpCity), typeof(string), typeof(Company))!;
        public static readonly System.Windows.DependencyProperty OcpStateProperty = RegisterProperty(nameof(OcpState), typeof(string), typeof(Company))!;
        public static readonly System.Windows.DependencyProperty OcpZipProperty = RegisterProperty(nameof(OcpZip), typeof(string), typeof(Company))!;
        public static readonly System.Windows.DependencyProperty OcpContactPhoneProperty = RegisterProperty(nameof(OcpContactPhone), typeof(string), typeof(Company))!;
        public static readonly System.Windows.DependencyProperty OcpContactPhoneExtProperty = RegisterProperty(nameof(OcpContactPhoneExt), typeof(string), typeof(Company))!;
        public static readonly System.Windows.DependencyProperty OcpCountryCodeProperty = RegisterProperty(nameof(OcpCountryCode), typeof(string), typeof(Company))!;
        public static readonly System.Windows.DependencyProperty OcpForeignStateProperty = RegisterProperty(nameof(OcpForeignState), typeof(string), typeof(Company))!;
        public static readonly System.Windows.DependencyProperty OcpForeignZipProperty = RegisterProperty(nameof(OcpForeignZip), typeof(string), typeof(Company))!;
        public static readonly System.Windows.DependencyProperty IsOtherCoverageProviderProperty = RegisterProperty(nameof(IsOtherCoverageProvider), typeof(bool), typeof(Company))!;
        /// <summary>
        /// This is the only tri-state field. It is typed bool?, so null is a valid stored value,
        /// distinct from an explicit false, and is what ClearData leaves here.
        /// </summary>
        public static readonly System.Windows.DependencyProperty HasForeignAddressesProperty = RegisterProperty(nameof(HasForeignAddresses), typeof(bool?), typeof(Company))!;

        /// <summary>
        /// Each wrapper only forwards to GetValue or SetValue. WPF bindings and styles read and
        /// write the dependency property directly without passing through these wrappers, so any
        /// logic added to a getter or setter would be skipped on those paths.
        /// </summary>
        public string? CompanyName
        {
            // The cast to string? lets a stored null come back as null rather than failing,
            // although ClearData itself stores empty strings.
            get { return (string?)GetValue(CompanyNameProperty); }
            set { SetValue(CompanyNameProperty, value); }
        }

        public string? VendorApp
        {
            get { return (string?)GetValue(VendorAppProperty); }
            set { SetValue(VendorAppProperty, value); }
        }

        public string? TradeName
        {
            get { return (string?)GetValue(TradeNameProperty); }
            set { SetValue(TradeNameProperty, value); }
        }

        /// <summary>
        /// Ein is also what VisualId returns, so changing this value changes the identifier shown
        /// for the record.
        /// </summary>
        public string? Ein
        {
            get { return (string?)GetValue(EinProperty); }
            set { SetValue(EinProperty, value); }
        }

        public string? AddressLine1
        {
            get { return (string?)GetValue(AddressLine1Property); }
            set { SetValue(AddressLine1Property, value); }
        }

        public string? AddressLine2
        {
            get { return (string?)GetValue(AddressLine2Property); }
            set { SetValue(AddressLine2Property, value); }
        }

        public string? City
        {
            get { return (string?)GetValue(CityProperty); }
            set { SetValue(CityProperty, value); }
        }

        public string? State
        {
            get { return (string?)GetValue(StateProperty); }
            set { SetValue(StateProperty, value); }
        }

        public string? Zip
        {
            get { return (string?)GetValue(ZipProperty); }
            set { SetValue(ZipProperty, value); }
        }

        public string? CountryCode
        {
            get { return (string?)GetValue(CountryCodeProperty); }
            set { SetValue(CountryCodeProperty, value); }
        }

        public string? ForeignState
        {
            get { return (string?)GetValue(ForeignStateProperty); }
            set { SetValue(ForeignStateProperty, value); }
        }

        public string? ForeignZip
        {
            get { return (string?)GetValue(ForeignZipProperty); }
            set { SetValue(ForeignZipProperty, value); }
        }

        public string? ContactFirst
        {
            get { return (string?)GetValue(ContactFirstProperty); }
            set { SetValue(ContactFirstProperty, value); }
        }

        public string? ContactMiddle
        {
            get { return (string?)GetValue(ContactMiddleProperty); }
            set { SetValue(ContactMiddleProperty, value); }
        }

        public string? ContactLast
        {
            get { return (string?)GetValue(ContactLastProperty); }
            set { SetValue(ContactLastProperty, value); }
        }

        public string? ContactSuffix
        {
            get { return (string?)GetValue(ContactSuffixProperty); }
            set { SetValue(ContactSuffixProperty, value); }
        }

        public string? ContactPhone
        {
            get { return (string?)GetValue(ContactPhoneProperty); }
            set { SetValue(ContactPhoneProperty, value); }
        }

        public string? ContactPhoneExt
        {
            get { return (string?)GetValue(ContactPhoneExtProperty); }
            set { SetValue(ContactPhoneExtProperty, value); }
        }

        public string? ContactTitle
        {
            get { return (string?)GetValue(ContactTitleProperty); }
            set { SetValue(ContactTitleProperty, value); }
        }

        public string? DgeCompanyName
        {
            get { return (string?)GetValue(DgeCompanyNameProperty); }
            set { SetValue(DgeCompanyNameProperty, value); }
        }

        public string? DgeTradeName
        {
            get { return (string?)GetValue(DgeTradeNameProperty); }
            set { SetValue(DgeTradeNameProperty, value); }
        }

        public string? DgeEin
        {
            get { return (string?)GetValue(DgeEinProperty); }
            set { SetValue(DgeEinProperty, value); }
        }

        public string? DgeAddressLine1
        {
            get { return (string?)GetValue(DgeAddressLine1Property); }
            set { SetValue(DgeAddressLine1Property, value); }
        }

        public string? DgeAddressLine2
        {
            get { return (string?)GetValue(DgeAddressLine2Property); }
            set { SetValue(DgeAddressLine2Property, value); }
        }

        public string? DgeCity
        {
            get { return (string?)GetValue(DgeCityProperty); }
            set { SetValue(DgeCityProperty, value); }
        }

        public string? DgeState
        {
            get { return (string?)GetValue(DgeStateProperty); }
            set { SetValue(DgeStateProperty, value); }
        }

        public string? DgeZip
        {
            get { return (string?)GetValue(DgeZipProperty); }
            set { SetValue(DgeZipProperty, value); }
        }

        public string? DgeContactFirstName
        {
            get { return (string?)GetValue(DgeContactFirstNameProperty); }
            set { SetValue(DgeContactFirstNameProperty, value); }
        }

        public string? DgeContactMiddleName
        {
            get { return (string?)GetValue(DgeContactMiddleNameProperty); }
            set { SetValue(DgeContactMiddleNameProperty, value); }
        }

        public string? DgeContactLastName
        {
            get { return (string?)GetValue(DgeContactLastNameProperty); }
            set { SetValue(DgeContactLastNameProperty, value); }
        }

        public string? DgeContactNameSuffix
        {
            get { return (string?)GetValue(DgeContactNameSuffixProperty); }
            set { SetValue(DgeContactNameSuffixProperty, value); }
        }

        public string? DgeContactPhone
        {
            get { return (string?)GetValue(DgeContactPhoneProperty); }
            set { SetValue(DgeContactPhoneProperty, value); }
        }

        public string? DgeContactPhoneExt
        {
            get { return (string?)GetValue(DgeContactPhoneExtProperty); }
            set { SetValue(DgeContactPhoneExtProperty, value); }
        }

        public string? DgeCountryCode
        {
            get { return (string?)GetValue(DgeCountryCodeProperty); }
            set { SetValue(DgeCountryCodeProperty, value); }
        }

        public string? DgeForeignState
        {
            get { return (string?)GetValue(DgeForeignStateProperty); }
            set { SetValue(DgeForeignStateProperty, value); }
        }

        public string? DgeForeignZip
        {
            get { return (string?)GetValue(DgeForeignZipProperty); }
            set { SetValue(DgeForeignZipProperty, value); }
        }

        /// <summary>
        /// (bool) unboxes the stored object, which throws if the stored value were null. SetValue
        /// through this wrapper can only store true or false.
        /// </summary>
        public bool IsDesignatedGovernmentEntity
        {
            get { return (bool)GetValue(IsDesignatedGovernmentEntityProperty); }
            set { SetValue(IsDesignatedGovernmentEntityProperty, value); }
        }

        public string? OcpCompanyName
        {
            get { return (string?)GetValue(OcpCompanyNameProperty); }
            set { SetValue(OcpCompanyNameProperty, value); }
        }

        public string? OcpTradeName
        {
            get { return (string?)GetValue(OcpTradeNameProperty); }
            set { SetValue(OcpTradeNameProperty, value); }
        }

        public string? OcpEin
        {
            get { return (string?)GetValue(OcpEinProperty); }
            set { SetValue(OcpEinProperty, value); }
        }

        public string? OcpAddressLine1
        {
            get { return (string?)GetValue(OcpAddressLine1Property); }
            set { SetValue(OcpAddressLine1Property, value); }
        }

        public string? OcpAddressLine2
        {
            get { return (string?)GetValue(OcpAddressLine2Property); }
            set { SetValue(OcpAddressLine2Property, value); }
        }

        public string? OcpCity
        {
            get { return (string?)GetValue(OcpCityProperty); }
            set { SetValue(OcpCityProperty, value); }
        }

        public string? OcpState
        {
            get { return (string?)GetValue(OcpStateProperty); }
            set { SetValue(OcpStateProperty, value); }
        }

        public string? OcpZip
        {
            get { return (string?)GetValue(OcpZipProperty); }
            set { SetValue(OcpZipProperty, value); }
        }

        public string? OcpContactPhone
        {
            get { return (string?)GetValue(OcpContactPhoneProperty); }
            set { SetValue(OcpContactPhoneProperty, value); }
        }

        public string? OcpContactPhoneExt
        {
            get { return (string?)GetValue(OcpContactPhoneExtProperty); }
            set { SetValue(OcpContactPhoneExtProperty, value); }
        }

        public string? OcpCountryCode
        {
            get { return (string?)GetValue(OcpCountryCodeProperty); }
            set { SetValue(OcpCountryCodeProperty, value); }
        }

        public string? OcpForeignState
        {
            get { return (string?)GetValue(OcpForeignStateProperty); }
            set { SetValue(OcpForeignStateProperty, value); }
        }

        public string? OcpForeignZip
        {
            get { return (string?)GetValue(OcpForeignZipProperty); }
            set { SetValue(OcpForeignZipProperty, value); }
        }

        public bool IsOtherCoverageProvider
        {
            get { return (bool)GetValue(IsOtherCoverageProviderProperty); }
            set { SetValue(IsOtherCoverageProviderProperty, value); }
        }

        /// <summary>
        /// Casting to bool? passes a stored null through unchanged, which matters because ClearData
        /// stores null here.
        /// </summary>
        public bool? HasForeignAddresses
        {
            get { return (bool?)GetValue(HasForeignAddressesProperty); }
            set { SetValue(HasForeignAddressesProperty, value); }
        }

        /// <summary>
        /// Builds an instance in its cleared state, with IsChangeNotificationDisabled held true for
        /// the whole reset.
        /// </summary>
        public Company()
        {
            // Raised before the reset so that each of the 52 assignments in ClearData runs with
            // the flag set.
            IsChangeNotificationDisabled = true;

            ClearData();

            // Lowered only after ClearData returns, so edits made after construction run with the
            // flag off. If ClearData threw, the exception would leave the constructor and no
            // object would be returned.
            IsChangeNotificationDisabled = false;
        }

        /// <summary>
        /// Fixed at false for every instance of this class, whatever its field values.
        /// </summary>
        public override bool Is1094ChangePossible
        {
            get { return false; }
        }

        /// <summary>
        /// Returns the current Ein, so it is the empty string on a fresh or cleared instance and is
        /// null only if Ein was explicitly set to null.
        /// </summary>
        public override string? VisualId
        {
            get { return Ein; }
        }

        /// <summary>
        /// Resets all 52 registered fields: strings to empty rather than null, the two bool flags
        /// to false, and HasForeignAddresses to null. It is called by the constructor and, as a
        /// public override, can also be called on a live instance. It touches neither
        /// IsChangeNotificationDisabled nor EntityId, so a reset on an existing object runs under
        /// whatever flag setting the caller has and keeps its id.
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
        /// Copies EntityId and every field from original into this instance, in the same order as
        /// ClearData. Strings are immutable and the flags are values, so later edits to either
        /// object do not show up in the other. Like ClearData, it leaves
        /// IsChangeNotificationDisabled as the caller set it.
        /// </summary>
        public override void Clone(VelriNix.Entity original)
        {
            // The cast throws InvalidCastException if original is any other entity type, including
            // a differently namespaced Company. A null original passes the cast but throws
            // NullReferenceException at the first read below.
            var c = (Company)original;

            // The id is copied too, so the clone carries the original's EntityId rather than
            // keeping its own.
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
            IsDesignatedGovernmentEntity = c.IsDesignatedGovernmentEntity;
            // Copied as is, so null, true and false all carry over unchanged.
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
            // This is the last of the 52 field copies. A field added to the registrations and
            // ClearData but not here would keep the target's previous value in a clone.
            IsOtherCoverageProvider = c.IsOtherCoverageProvider;
        }
    }
}
