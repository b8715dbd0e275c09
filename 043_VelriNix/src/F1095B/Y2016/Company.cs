/*
 * Holds one company record as a set of WPF dependency properties on a subclass of the shared
 * prototype Company: a primary block of name, identifier, address and contact strings, a parallel
 * Dge-prefixed block, a parallel Ocp-prefixed block, and three flags. Each property pairs a static
 * DependencyProperty, obtained from the base class's RegisterProperty with its name, value type
 * and this owner type, with a wrapper that reads and writes through GetValue and SetValue. The
 * constructor resets every value through ClearData while the base class's change-notification flag
 * is raised, and Clone overwrites this instance's values from another Company. ClearData and Clone
 * each list every property by hand, so a property added here has to be added to both.
 */
using System.Windows;
using VelriNix.Prototypes;

namespace VelriNix.F1095B.Y2016
{
    /// <summary>
    /// Overrides four base members: Is1094ChangePossible, VisualId, ClearData and Clone; every
    /// other member is a registration-and-wrapper pair. No values live in fields, so GetValue and
    /// SetValue are the only path to the data.
    /// </summary>
    public class Company : Prototypes.Company
    {
        /// <summary>
        /// Static and readonly, so one identifier is registered per property for the type as a
        /// whole and shared by every instance; the per-instance value is what GetValue and SetValue
        /// read and write. The nameof argument keeps the registered name in step with the wrapper
        /// if the property is renamed.
        /// </summary>
        public static readonly DependencyProperty CompanyNameProperty =
            RegisterProperty(nameof(CompanyName), typeof(string), typeof(Company));

        public string CompanyName
        {
            // The cast is a reference cast, so a stored null comes back as null; because the
            // constructor runs ClearData, a freshly built instance returns an empty string here
            // rather than null.
            get { return (string)GetValue(CompanyNameProperty); }
            // Writes go through SetValue rather than a backing field, so anything the
            // dependency-property system has attached to this property, such as a binding, sees
            // the change; the string type also lets null be assigned.
            set { SetValue(CompanyNameProperty, value); }
        }

        public static readonly DependencyProperty VendorAppProperty =
            RegisterProperty(nameof(VendorApp), typeof(string), typeof(Company));
        
        public string VendorApp
        {
            get { return (string)GetValue(VendorAppProperty); }
            set { SetValue(VendorAppProperty, value); }
        }

        public static readonly DependencyProperty TradeNameProperty =
            RegisterProperty(nameof(TradeName), typeof(string), typeof(Company));
        
        public string TradeName
        {
            get { return (string)GetValue(TradeNameProperty); }
            set { SetValue(TradeNameProperty, value); }
        }

        /// <summary>
        /// Ein is also what VisualId returns, so changing it changes how the record is identified
        /// wherever VisualId is read.
        /// </summary>
        public static readonly DependencyProperty EinProperty =
            RegisterProperty(nameof(Ein), typeof(string), typeof(Company));
        
        public string Ein
        {
            get { return (string)GetValue(EinProperty); }
            set { SetValue(EinProperty, value); }
        }

        public static readonly DependencyProperty AddressLine1Property =
            RegisterProperty(nameof(AddressLine1), typeof(string), typeof(Company));

        public string AddressLine1
        {
            get { return (string)GetValue(AddressLine1Property); }
            set { SetValue(AddressLine1Property, value); }
        }

        public static readonly DependencyProperty AddressLine2Property =
            RegisterProperty(nameof(AddressLine2), typeof(string), typeof(Company));

        public string AddressLine2
        {
            get { return (string)GetValue(AddressLine2Property); }
            set { SetValue(AddressLine2Property, value); }
        }

        public static readonly DependencyProperty CityProperty =
            RegisterProperty(nameof(City), typeof(string), typeof(Company));

        public string City
        {
            get { return (string)GetValue(CityProperty); }
            set { SetValue(CityProperty, value); }
        }

        public static readonly DependencyProperty StateProperty =
            RegisterProperty(nameof(State), typeof(string), typeof(Company));

        public string State
        {
            get { return (string)GetValue(StateProperty); }
            set { SetValue(StateProperty, value); }
        }

        public static readonly DependencyProperty ZipProperty =
            RegisterProperty(nameof(Zip), typeof(string), typeof(Company));

        public string Zip
        {
            get { return (string)GetValue(ZipProperty); }
            set { SetValue(ZipProperty, value); }
        }

        /// <summary>
        /// CountryCode, ForeignState and ForeignZip sit alongside State and Zip as separate slots;
        /// nothing in this class chooses between the domestic and foreign values or keeps them
        /// consistent with each other.
        /// </summary>
        public static readonly DependencyProperty CountryCodeProperty =
            RegisterProperty(nameof(CountryCode), typeof(string), typeof(Company));
        
        public string CountryCode
        {
            get { return (string)GetValue(CountryCodeProperty); }
            set { SetValue(CountryCodeProperty, value); }
        }

        public static readonly DependencyProperty ForeignStateProperty =
            RegisterProperty(nameof(ForeignState), typeof(string), typeof(Company));
        
        public string ForeignState
        {
            get { return (string)GetValue(ForeignStateProperty); }
            set { SetValue(ForeignStateProperty, value); }
        }

        public static readonly DependencyProperty ForeignZipProperty =
            RegisterProperty(nameof(ForeignZip), typeof(string), typeof(Company));
        
        public string ForeignZip
        {
            get { return (string)GetValue(ForeignZipProperty); }
            set { SetValue(ForeignZipProperty, value); }
        }

        /// <summary>
        /// The primary contact uses the short names ContactFirst, ContactMiddle, ContactLast and
        /// ContactSuffix, while the Dge block spells the same parts ContactFirstName,
        /// ContactMiddleName, ContactLastName and ContactNameSuffix; code that maps one block to
        /// the other has to pair them by meaning, not by identical suffix.
        /// </summary>
        public static readonly DependencyProperty ContactFirstProperty =
            RegisterProperty(nameof(ContactFirst), typeof(string), typeof(Company));
        
        public string ContactFirst
        {
            get { return (string)GetValue(ContactFirstProperty); }
            set { SetValue(ContactFirstProperty, value); }
        }

        public static readonly DependencyProperty ContactMiddleProperty =
            RegisterProperty(nameof(ContactMiddle), typeof(string), typeof(Company));
        
        public string ContactMiddle
        {
            get { return (string)GetValue(ContactMiddleProperty); }
            set { SetValue(ContactMiddleProperty, value); }
        }

        public static readonly DependencyProperty ContactLastProperty =
            RegisterProperty(nameof(ContactLast), typeof(string), typeof(Company));
        
        public string ContactLast
        {
            get { return (string)GetValue(ContactLastProperty); }
            set { SetValue(ContactLastProperty, value); }
        }

        public static readonly DependencyProperty ContactSuffixProperty =
            RegisterProperty(nameof(ContactSuffix), typeof(string), typeof(Company));

        public string ContactSuffix
        {
            get { return (string)GetValue(ContactSuffixProperty); }
            set { SetValue(ContactSuffixProperty, value); }
        }

        public static readonly DependencyProperty ContactPhoneProperty =
            RegisterProperty(nameof(ContactPhone), typeof(string), typeof(Company));
        
        public string ContactPhone
        {
            get { return (string)GetValue(ContactPhoneProperty); }
            set { SetValue(ContactPhoneProperty, value); }
        }

        public static readonly DependencyProperty ContactPhoneExtProperty =
            RegisterProperty(nameof(ContactPhoneExt), typeof(string), typeof(Company));
        
        public string ContactPhoneExt
        {
            get { return (string)GetValue(ContactPhoneExtProperty); }
            set { SetValue(ContactPhoneExtProperty, value); }
        }

        /// <summary>
        /// ContactTitle, like VendorApp, exists only in the primary block; neither the Dge nor the
        /// Ocp block has a counterpart.
        /// </summary>
        public static readonly DependencyProperty ContactTitleProperty =
            RegisterProperty(nameof(ContactTitle), typeof(string), typeof(Company));

        public string ContactTitle
        {
            get { return (string)GetValue(ContactTitleProperty); }
            set { SetValue(ContactTitleProperty, value); }
        }

        /// <summary>
        /// Start of the Dge-prefixed block, which repeats the primary block's company, identifier,
        /// address, contact and foreign-address slots under its own names and storage; setting a
        /// Dge value never touches the matching primary value.
        /// </summary>
        public static readonly DependencyProperty DgeCompanyNameProperty =
            RegisterProperty(nameof(DgeCompanyName), typeof(string), typeof(Company));
        
        public string DgeCompanyName
        {
            get { return (string)GetValue(DgeCompanyNameProperty); }
            set { SetValue(DgeCompanyNameProperty, value); }
        }

        public static readonly DependencyProperty DgeTradeNameProperty =
            RegisterProperty(nameof(DgeTradeName), typeof(string), typeof(Company));
        
        public string DgeTradeName
        {
            get { return (string)GetValue(DgeTradeNameProperty); }
            set { SetValue(DgeTradeNameProperty, value); }
        }

        public static readonly DependencyProperty DgeEinProperty =
            RegisterProperty(nameof(DgeEin), typeof(string), typeof(Company));

        public string DgeEin
        {
            get { return (string)GetValue(DgeEinProperty); }
            set { SetValue(DgeEinProperty, value); }
        }

        public static readonly DependencyProperty DgeAddressLine1Property =
            RegisterProperty(nameof(DgeAddressLine1), typeof(string), typeof(Company));

        public string DgeAddressLine1
        {
            get { return (string)GetValue(DgeAddressLine1Property); }
            set { SetValue(DgeAddressLine1Property, value); }
        }

        public static readonly DependencyProperty DgeAddressLine2Property =
            RegisterProperty(nameof(DgeAddressLine2), typeof(string), typeof(Company));

        public string DgeAddressLine2
        {
            get { return (string)GetValue(DgeAddressLine2Property); }
            set { SetValue(DgeAddressLine2Property, value); }
        }

        public static readonly DependencyProperty DgeCityProperty =
            RegisterProperty(nameof(DgeCity), typeof(string), typeof(Company));
        
        public string DgeCity
        {
            get { return (string)GetValue(DgeCityProperty); }
            set { SetValue(DgeCityProperty, value); }
        }

        public static readonly DependencyProperty DgeStateProperty =
            RegisterProperty(nameof(DgeState), typeof(string), typeof(Company));
        
        public string DgeState
        {
            get { return (string)GetValue(DgeStateProperty); }
            set { SetValue(DgeStateProperty, value); }
        }

        public static readonly DependencyProperty DgeZipProperty =
            RegisterProperty(nameof(DgeZip), typeof(string), typeof(Company));
        
        public string DgeZip
        {
            get { return (string)GetValue(DgeZipProperty); }
            set { SetValue(DgeZipProperty, value); }
        }

        public static readonly DependencyProperty DgeContactFirstNameProperty =
            RegisterProperty(nameof(DgeContactFirstName), typeof(string), typeof(Company));
        
        public string DgeContactFirstName
        {
            get { return (string)GetValue(DgeContactFirstNameProperty); }
            set { SetValue(DgeContactFirstNameProperty, value); }
        }

        public static readonly DependencyProperty DgeContactMiddleNameProperty =
            RegisterProperty(nameof(DgeContactMiddleName), typeof(string), typeof(Company));

        public string DgeContactMiddleName
        {
            get { return (string)GetValue(DgeContactMiddleNameProperty); }
            set { SetValue(DgeContactMiddleNameProperty, value); }
        }

        public static readonly DependencyProperty DgeContactLastNameProperty =
            RegisterProperty(nameof(DgeContactLastName), typeof(string), typeof(Company));
        
        public string DgeContactLastName
        {
            get { return (string)GetValue(DgeContactLastNameProperty); }
            set { SetValue(DgeContactLastNameProperty, value); }
        }

        public static readonly DependencyProperty DgeContactNameSuffixProperty =
            RegisterProperty(nameof(DgeContactNameSuffix), typeof(string), typeof(Company));

        public string DgeContactNameSuffix
        {
            get { return (string)GetValue(DgeContactNameSuffixProperty); }
            set { SetValue(DgeContactNameSuffixProperty, value); }
        }

        public static readonly DependencyProperty DgeContactPhoneProperty =
            RegisterProperty(nameof(DgeContactPhone), typeof(string), typeof(Company));
        
        public string DgeContactPhone
        {
            get { return (string)GetValue(DgeContactPhoneProperty); }
            set { SetValue(DgeContactPhoneProperty, value); }
        }

        public static readonly DependencyProperty DgeContactPhoneExtProperty =
            RegisterProperty(nameof(DgeContactPhoneExt), typeof(string), typeof(Company));
        
        public string DgeContactPhoneExt
        {
            get { return (string)GetValue(DgeContactPhoneExtProperty); }
            set { SetValue(DgeContactPhoneExtProperty, value); }
        }

        public static readonly DependencyProperty DgeCountryCodeProperty =
            RegisterProperty(nameof(DgeCountryCode), typeof(string), typeof(Company));

        public string DgeCountryCode
        {
            get { return (string)GetValue(DgeCountryCodeProperty); }
            set { SetValue(DgeCountryCodeProperty, value); }
        }

        public static readonly DependencyProperty DgeForeignStateProperty =
            RegisterProperty(nameof(DgeForeignState), typeof(string), typeof(Company));
        
        public string DgeForeignState
        {
            get { return (string)GetValue(DgeForeignStateProperty); }
            set { SetValue(DgeForeignStateProperty, value); }
        }

        public static readonly DependencyProperty DgeForeignZipProperty =
            RegisterProperty(nameof(DgeForeignZip), typeof(string), typeof(Company));

        public string DgeForeignZip
        {
            get { return (string)GetValue(DgeForeignZipProperty); }
            set { SetValue(DgeForeignZipProperty, value); }
        }

        /// <summary>
        /// Its getter unboxes with a non-nullable bool cast, which throws if the stored value is
        /// null, so it must only ever hold true or false; ClearData puts false here during
        /// construction.
        /// </summary>
        public static readonly DependencyProperty IsDesignatedGovernmentEntityProperty =
            RegisterProperty(nameof(IsDesignatedGovernmentEntity), typeof(bool), typeof(Company));

        public bool IsDesignatedGovernmentEntity
        {
            get { return (bool)GetValue(IsDesignatedGovernmentEntityProperty); }
            set { SetValue(IsDesignatedGovernmentEntityProperty, value); }
        }

        /// <summary>
        /// Start of the Ocp-prefixed block. It mirrors the Dge block's company, identifier, address
        /// and foreign-address slots, but its contact has only phone and extension, with no name or
        /// suffix slots.
        /// </summary>
        public static readonly DependencyProperty OcpCompanyNameProperty =
            RegisterProperty(nameof(OcpCompanyName), typeof(string), typeof(Company));

        public string OcpCompanyName
        {
            get { return (string)GetValue(OcpCompanyNameProperty); }
            set { SetValue(OcpCompanyNameProperty, value); }
        }

        public static readonly DependencyProperty OcpTradeNameProperty =
            RegisterProperty(nameof(OcpTradeName), typeof(string), typeof(Company));

        public string OcpTradeName
        {
            get { return (string)GetValue(OcpTradeNameProperty); }
            set { SetValue(OcpTradeNameProperty, value); }
        }

        public static readonly DependencyProperty OcpEinProperty =
            RegisterProperty(nameof(OcpEin), typeof(string), typeof(Company));

        public string OcpEin
        {
            get { return (string)GetValue(OcpEinProperty); }
            set { SetValue(OcpEinProperty, value); }
        }

        public static readonly DependencyProperty OcpAddressLine1Property =
            RegisterProperty(nameof(OcpAddressLine1), typeof(string), typeof(Company));

        public string OcpAddressLine1
        {
            get { return (string)GetValue(OcpAddressLine1Property); }
            set { SetValue(OcpAddressLine1Property, value); }
        }

        public static readonly DependencyProperty OcpAddressLine2Property =
            RegisterProperty(nameof(OcpAddressLine2), typeof(string), typeof(Company));

        public string OcpAddressLine2
        {
            get { return (string)GetValue(OcpAddressLine2Property); }
            set { SetValue(OcpAddressLine2Property, value); }
        }

        public static readonly DependencyProperty OcpCityProperty =
            RegisterProperty(nameof(OcpCity), typeof(string), typeof(Company));

        public string OcpCity
        {
            get { return (string)GetValue(OcpCityProperty); }
            set { SetValue(OcpCityProperty, value); }
        }

        public static readonly DependencyProperty OcpStateProperty =
            RegisterProperty(nameof(OcpState), typeof(string), typeof(Company));

        public string OcpState
        {
            get { return (string)GetValue(OcpStateProperty); }
            set { SetValue(OcpStateProperty, value); }
        }

        public static readonly DependencyProperty OcpZipProperty =
            RegisterProperty(nameof(OcpZip), typeof(string), typeof(Company));

        public string OcpZip
        {
            get { return (string)GetValue(OcpZipProperty); }
            set { SetValue(OcpZipProperty, value); }
        }

        public static readonly DependencyProperty OcpContactPhoneProperty =
            RegisterProperty(nameof(OcpContactPhone), typeof(string), typeof(Company));
        
        public string OcpContactPhone
        {
            get { return (string)GetValue(OcpContactPhoneProperty); }
            set { SetValue(OcpContactPhoneProperty, value); }
        }

        public static readonly DependencyProperty OcpContactPhoneExtProperty =
            RegisterProperty(nameof(OcpContactPhoneExt), typeof(string), typeof(Company));
        
        public string OcpContactPhoneExt
        {
            get { return (string)GetValue(OcpContactPhoneExtProperty); }
            set { SetValue(OcpContactPhoneExtProperty, value); }
        }

        public static readonly DependencyProperty OcpCountryCodeProperty =
            RegisterProperty(nameof(OcpCountryCode), typeof(string), typeof(Company));

        public string OcpCountryCode
        {
            get { return (string)GetValue(OcpCountryCodeProperty); }
            set { SetValue(OcpCountryCodeProperty, value); }
        }

        public static readonly DependencyProperty OcpForeignStateProperty =
            RegisterProperty(nameof(OcpForeignState), typeof(string), typeof(Company));
        
        public string OcpForeignState
        {
            get { return (string)GetValue(OcpForeignStateProperty); }
            set { SetValue(OcpForeignStateProperty, value); }
        }

        public static readonly DependencyProperty OcpForeignZipProperty =
            RegisterProperty(nameof(OcpForeignZip), typeof(string), typeof(Company));

        public string OcpForeignZip
        {
            get { return (string)GetValue(OcpForeignZipProperty); }
            set { SetValue(OcpForeignZipProperty, value); }
        }

        /// <summary>
        /// Same non-nullable unboxing rule as IsDesignatedGovernmentEntity; ClearData sets it to
        /// false.
        /// </summary>
        public static readonly DependencyProperty IsOtherCoverageProviderProperty =
            RegisterProperty(nameof(IsOtherCoverageProvider), typeof(bool), typeof(Company));

        public bool IsOtherCoverageProvider
        {
            get { return (bool)GetValue(IsOtherCoverageProviderProperty); }
            set { SetValue(IsOtherCoverageProviderProperty, value); }
        }

        /// <summary>
        /// Registered as bool? so it can hold three states: true, false and null. ClearData resets
        /// it to null rather than false, so a cleared record can be told apart from one where false
        /// was assigned. It is the only nullable flag and carries no block prefix.
        /// </summary>
        public static readonly DependencyProperty HasForeignAddressesProperty =
            RegisterProperty(nameof(HasForeignAddresses), typeof(bool?), typeof(Company));

        public bool? HasForeignAddresses
        {
            get { return (bool?)GetValue(HasForeignAddressesProperty); }
            set { SetValue(HasForeignAddressesProperty, value); }
        }

        /// <summary>
        /// The base constructor runs first; then every property of this class is given its cleared
        /// value, so no wrapper returns an unassigned value once construction finishes.
        /// </summary>
        public Company()
        {
            // The flag is raised only around this initial ClearData and lowered straight after, so
            // any later assignment, including a later explicit ClearData or Clone, runs with it
            // false.
            IsChangeNotificationDisabled = true;
            ClearData();
            IsChangeNotificationDisabled = false;
        }

        /// <summary>
        /// Fixed false for every instance of this class, whatever the property values are.
        /// </summary>
        public override bool Is1094ChangePossible =>
            false;

        /// <summary>
        /// Computed on each read rather than stored, so it follows Ein at once; after ClearData it
        /// returns an empty string.
        /// </summary>
        public override string VisualId =>
            Ein;

        /// <summary>
        /// Resets every property declared in this class, but not EntityId or any other base-class
        /// state. It does not touch the change-notification flag, so a direct call runs with
        /// whatever value the flag has at that moment.
        /// </summary>
        public override void ClearData()
        {
            // Strings are reset to an empty string rather than null, so a caller reading a cleared
            // record gets a non-null value from every string property.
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
            // The two non-nullable flags go back to false while HasForeignAddresses goes to null;
            // after ClearData, IsDesignatedGovernmentEntity reads false and HasForeignAddresses
            // reads null with HasValue false.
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
        /// Copies EntityId and every property of this class from original into this instance,
        /// replacing whatever this instance held. It fills an existing object rather than creating
        /// one, so the caller supplies the target; original itself is only read.
        /// </summary>
        public override void Clone(Entity original)
        {
            // Direct cast: an original that is not this Company type or a subclass throws
            // InvalidCastException before anything is copied, and a null original passes the cast
            // and then throws NullReferenceException on the next line, also before any assignment.
            var c = (Company)original;
            // EntityId is copied so this instance carries the same identity as original; it is the
            // only base-class member this method copies.
            EntityId = c.EntityId;
            // Strings are immutable, so sharing the references means a later edit to either
            // instance replaces only its own value and never changes the other's.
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
            DgeZip=c.DgeZip;
            DgeContactFirstName = c.DgeContactFirstName;
            DgeContactMiddleName = c.DgeContactMiddleName;
            DgeContactLastName = c.DgeContactLastName;
            DgeContactNameSuffix = c.DgeContactNameSuffix;
            DgeContactPhone = c.DgeContactPhone;
            DgeContactPhoneExt = c.DgeContactPhoneExt;
            DgeCountryCode = c.DgeCountryCode;
            DgeForeignState = c.DgeForeignState;
            DgeForeignZip = c.DgeForeignZip;
            // The nullable value is copied with its null state intact, so an unset value on
            // original stays unset here rather than becoming false.
            HasForeignAddresses = c.HasForeignAddresses;
            IsDesignatedGovernmentEntity = c.IsDesignatedGovernmentEntity;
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
            // A property added to the class needs a line here as well as in ClearData; without
            // one, Clone leaves this instance's old value in place.
            IsOtherCoverageProvider = c.IsOtherCoverageProvider;
        }
    }
}
