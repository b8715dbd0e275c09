/*
 * Holds one company's data as string and bool properties stored through DependencyProperty
 * registrations instead of backing fields. The properties fall into three parallel groups:
 * unprefixed fields, a Dge-prefixed group and an Ocp-prefixed group, plus the flags
 * IsDesignatedGovernmentEntity, IsOtherCoverageProvider and the nullable HasForeignAddresses. Each
 * static field is registered once for this type through the inherited RegisterProperty, and each
 * CLR property wraps GetValue and SetValue on that field. The constructor resets every value
 * through ClearData while IsChangeNotificationDisabled is held true. ClearData and Clone touch the
 * same full set of 52 properties, so a new property must be added to the registration, ClearData
 * and Clone together, or resets and copies will leave it out.
 */
using System.Windows;

namespace VelriNix.F1095B.Y2019
{
    /// <summary>
    /// Derives from VelriNix.Prototypes.Company, which has the same simple name. Inside this class
    /// body, an unqualified Company in typeof, in casts and in Clone's local variable means this
    /// derived class, not the base.
    /// </summary>
    public class Company : VelriNix.Prototypes.Company
    {
        #region Instance Properties

        /// <summary>
        /// nameof keeps the registered name equal to the property name, so renaming the property
        /// also renames its registration. typeof(Company) makes this class the owner. These static
        /// fields are set during type initialization in declaration order, before any instance
        /// exists.
        /// </summary>
        public static readonly DependencyProperty CompanyNameProperty = RegisterProperty(nameof(CompanyName), typeof(string), typeof(Company));

        /// <summary>
        /// The (string) cast turns a stored null into null instead of throwing. Once the
        /// constructor has run, the getter returns "" until something else is assigned.
        /// </summary>
        public string CompanyName
        {
            get => (string)GetValue(CompanyNameProperty);
            set => SetValue(CompanyNameProperty, value);
        }

        /// <summary>
        /// Only the unprefixed group has VendorApp; neither the Dge nor the Ocp group has a
        /// counterpart, so it is reset and copied on its own.
        /// </summary>
        public static readonly DependencyProperty VendorAppProperty = RegisterProperty(nameof(VendorApp), typeof(string), typeof(Company));

        public string VendorApp
        {
            get => (string)GetValue(VendorAppProperty);
            set => SetValue(VendorAppProperty, value);
        }

        public static readonly DependencyProperty TradeNameProperty = RegisterProperty(nameof(TradeName), typeof(string), typeof(Company));

        public string TradeName
        {
            get => (string)GetValue(TradeNameProperty);
            set => SetValue(TradeNameProperty, value);
        }

        /// <summary>
        /// VisualId returns this value directly, so any change to Ein also changes VisualId. After
        /// construction or ClearData, both are "".
        /// </summary>
        public static readonly DependencyProperty EinProperty = RegisterProperty(nameof(Ein), typeof(string), typeof(Company));

        public string Ein
        {
            get => (string)GetValue(EinProperty);
            set => SetValue(EinProperty, value);
        }

        /// <summary>
        /// The address group runs from AddressLine1 through ForeignZip. Its layout is repeated with
        /// prefixes in the Dge and Ocp groups further down.
        /// </summary>
        public static readonly DependencyProperty AddressLine1Property = RegisterProperty(nameof(AddressLine1), typeof(string), typeof(Company));

        public string AddressLine1
        {
            get => (string)GetValue(AddressLine1Property);
            set => SetValue(AddressLine1Property, value);
        }

        public static readonly DependencyProperty AddressLine2Property = RegisterProperty(nameof(AddressLine2), typeof(string), typeof(Company));

        public string AddressLine2
        {
            get => (string)GetValue(AddressLine2Property);
            set => SetValue(AddressLine2Property, value);
        }

        public static readonly DependencyProperty CityProperty = RegisterProperty(nameof(City), typeof(string), typeof(Company));

        public string City
        {
            get => (string)GetValue(CityProperty);
            set => SetValue(CityProperty, value);
        }

        /// <summary>
        /// State and Zip sit next to ForeignState and ForeignZip. Nothing in this class chooses
        /// between the two pairs, and HasForeignAddresses is never consulted here, so a caller can
        /// fill both pairs at once.
        /// </summary>
        public static readonly DependencyProperty StateProperty = RegisterProperty(nameof(State), typeof(string), typeof(Company));

        public string State
        {
            get => (string)GetValue(StateProperty);
            set => SetValue(StateProperty, value);
        }

        public static readonly DependencyProperty ZipProperty = RegisterProperty(nameof(Zip), typeof(string), typeof(Company));

        public string Zip
        {
            get => (string)GetValue(ZipProperty);
            set => SetValue(ZipProperty, value);
        }

        public static readonly DependencyProperty CountryCodeProperty = RegisterProperty(nameof(CountryCode), typeof(string), typeof(Company));

        public string CountryCode
        {
            get => (string)GetValue(CountryCodeProperty);
            set => SetValue(CountryCodeProperty, value);
        }

        /// <summary>
        /// ForeignState and ForeignZip are separate properties from State and Zip. All four are
        /// reset to "" together and copied together.
        /// </summary>
        public static readonly DependencyProperty ForeignStateProperty = RegisterProperty(nameof(ForeignState), typeof(string), typeof(Company));

        public string ForeignState
        {
            get => (string)GetValue(ForeignStateProperty);
            set => SetValue(ForeignStateProperty, value);
        }

        public static readonly DependencyProperty ForeignZipProperty = RegisterProperty(nameof(ForeignZip), typeof(string), typeof(Company));

        public string ForeignZip
        {
            get => (string)GetValue(ForeignZipProperty);
            set => SetValue(ForeignZipProperty, value);
        }

        /// <summary>
        /// Contact name parts are held as separate strings: first, middle, last and suffix. Nothing
        /// here joins them into one name or checks that any of them is filled.
        /// </summary>
        public static readonly DependencyProperty ContactFirstProperty = RegisterProperty(nameof(ContactFirst), typeof(string), typeof(Company));

        public string ContactFirst
        {
            get => (string)GetValue(ContactFirstProperty);
            set => SetValue(ContactFirstProperty, value);
        }

        public static readonly DependencyProperty ContactMiddleProperty = RegisterProperty(nameof(ContactMiddle), typeof(string), typeof(Company));

        public string ContactMiddle
        {
            get => (string)GetValue(ContactMiddleProperty);
            set => SetValue(ContactMiddleProperty, value);
        }

        public static readonly DependencyProperty ContactLastProperty = RegisterProperty(nameof(ContactLast), typeof(string), typeof(Company));

        public string ContactLast
        {
            get => (string)GetValue(ContactLastProperty);
            set => SetValue(ContactLastProperty, value);
        }

        public static readonly DependencyProperty ContactSuffixProperty = RegisterProperty(nameof(ContactSuffix), typeof(string), typeof(Company));

        public string ContactSuffix
        {
            get => (string)GetValue(ContactSuffixProperty);
            set => SetValue(ContactSuffixProperty, value);
        }

        /// <summary>
        /// ContactPhone and ContactPhoneExt are plain strings with no format applied. Whatever text
        /// is assigned is kept as is, and an empty extension is just "".
        /// </summary>
        public static readonly DependencyProperty ContactPhoneProperty = RegisterProperty(nameof(ContactPhone), typeof(string), typeof(Company));

        public string ContactPhone
        {
            get => (string)GetValue(ContactPhoneProperty);
            set => SetValue(ContactPhoneProperty, value);
        }

        public static readonly DependencyProperty ContactPhoneExtProperty = RegisterProperty(nameof(ContactPhoneExt), typeof(string), typeof(Company));

        public string ContactPhoneExt
        {
            get => (string)GetValue(ContactPhoneExtProperty);
            set => SetValue(ContactPhoneExtProperty, value);
        }

        /// <summary>
        /// ContactTitle exists only in the unprefixed group. The Dge and Ocp groups have no title
        /// property, so code that maps groups onto each other must skip it.
        /// </summary>
        public static readonly DependencyProperty ContactTitleProperty = RegisterProperty(nameof(ContactTitle), typeof(string), typeof(Company));

        public string ContactTitle
        {
            get => (string)GetValue(ContactTitleProperty);
            set => SetValue(ContactTitleProperty, value);
        }

        /// <summary>
        /// The Dge group repeats the unprefixed company, address and contact fields without
        /// VendorApp and ContactTitle. Its contact names use the spellings FirstName, MiddleName,
        /// LastName and NameSuffix, unlike ContactFirst and the others above, so copying by name
        /// between groups does not line up.
        /// </summary>
        public static readonly DependencyProperty DgeCompanyNameProperty = RegisterProperty(nameof(DgeCompanyName), typeof(string), typeof(Company));

        public string DgeCompanyName
        {
            get => (string)GetValue(DgeCompanyNameProperty);
            set => SetValue(DgeCompanyNameProperty, value);
        }

        public static readonly DependencyProperty DgeTradeNameProperty = RegisterProperty(nameof(DgeTradeName), typeof(string), typeof(Company));

        public string DgeTradeName
        {
            get => (string)GetValue(DgeTradeNameProperty);
            set => SetValue(DgeTradeNameProperty, value);
        }

        public static readonly DependencyProperty DgeEinProperty = RegisterProperty(nameof(DgeEin), typeof(string), typeof(Company));

        public string DgeEin
        {
            get => (string)GetValue(DgeEinProperty);
            set => SetValue(DgeEinProperty, value);
        }

        public static readonly DependencyProperty DgeAddressLine1Property = RegisterProperty(nameof(DgeAddressLine1), typeof(string), typeof(Company));

        public string DgeAddressLine1
        {
            get => (string)GetValue(DgeAddressLine1Property);
            set => SetValue(DgeAddressLine1Property, value);
        }

        public static readonly DependencyProperty DgeAddressLine2Property = RegisterProperty(nameof(DgeAddressLine2), typeof(string), typeof(Company));

        public string DgeAddressLine2
        {
            get => (string)GetValue(DgeAddressLine2Property);
            set => SetValue(DgeAddressLine2Property, value);
        }

        public static readonly DependencyProperty DgeCityProperty = RegisterProperty(nameof(DgeCity), typeof(string), typeof(Company));

        public string DgeCity
        {
            get => (string)GetValue(DgeCityProperty);
            set => SetValue(DgeCityProperty, value);
        }

        public static readonly DependencyProperty DgeStateProperty = RegisterProperty(nameof(DgeState), typeof(string), typeof(Company));

        public string DgeState
        {
            get => (string)GetValue(DgeStateProperty);
            set => SetValue(DgeStateProperty, value);
        }

        public static readonly DependencyProperty DgeZipProperty = RegisterProperty(nameof(DgeZip), typeof(string), typeof(Company));

        public string DgeZip
        {
            get => (string)GetValue(DgeZipProperty);
            set => SetValue(DgeZipProperty, value);
        }

        /// <summary>
        /// These four name fields match ContactFirst, ContactMiddle, ContactLast and ContactSuffix
        /// in the unprefixed group, but under different property names.
        /// </summary>
        public static readonly DependencyProperty DgeContactFirstNameProperty = RegisterProperty(nameof(DgeContactFirstName), typeof(string), typeof(Company));

        public string DgeContactFirstName
        {
            get => (string)GetValue(DgeContactFirstNameProperty);
            set => SetValue(DgeContactFirstNameProperty, value);
        }

        public static readonly DependencyProperty DgeContactMiddleNameProperty = RegisterProperty(nameof(DgeContactMiddleName), typeof(string), typeof(Company));

        public string DgeContactMiddleName
        {
            get => (string)GetValue(DgeContactMiddleNameProperty);
            set => SetValue(DgeContactMiddleNameProperty, value);
        }

        public static readonly DependencyProperty DgeContactLastNameProperty = RegisterProperty(nameof(DgeContactLastName), typeof(string), typeof(Company));

        public string DgeContactLastName
        {
            get => (string)GetValue(DgeContactLastNameProperty);
            set => SetValue(DgeContactLastNameProperty, value);
        }

        public static readonly DependencyProperty DgeContactNameSuffixProperty = RegisterProperty(nameof(DgeContactNameSuffix), typeof(string), typeof(Company));

        public string DgeContactNameSuffix
        {
            get => (string)GetValue(DgeContactNameSuffixProperty);
            set => SetValue(DgeContactNameSuffixProperty, value);
        }

        public static readonly DependencyProperty DgeContactPhoneProperty = RegisterProperty(nameof(DgeContactPhone), typeof(string), typeof(Company));

        public string DgeContactPhone
        {
            get => (string)GetValue(DgeContactPhoneProperty);
            set => SetValue(DgeContactPhoneProperty, value);
        }

        public static readonly DependencyProperty DgeContactPhoneExtProperty = RegisterProperty(nameof(DgeContactPhoneExt), typeof(string), typeof(Company));

        public string DgeContactPhoneExt
        {
            get => (string)GetValue(DgeContactPhoneExtProperty);
            set => SetValue(DgeContactPhoneExtProperty, value);
        }

        /// <summary>
        /// In the Dge group, the country and foreign fields come after the contact phone fields.
        /// Their meaning matches the unprefixed CountryCode, ForeignState and ForeignZip, which sit
        /// right after the address.
        /// </summary>
        public static readonly DependencyProperty DgeCountryCodeProperty = RegisterProperty(nameof(DgeCountryCode), typeof(string), typeof(Company));

        public string DgeCountryCode
        {
            get => (string)GetValue(DgeCountryCodeProperty);
            set => SetValue(DgeCountryCodeProperty, value);
        }

        public static readonly DependencyProperty DgeForeignStateProperty = RegisterProperty(nameof(DgeForeignState), typeof(string), typeof(Company));

        public string DgeForeignState
        {
            get => (string)GetValue(DgeForeignStateProperty);
            set => SetValue(DgeForeignStateProperty, value);
        }

        public static readonly DependencyProperty DgeForeignZipProperty = RegisterProperty(nameof(DgeForeignZip), typeof(string), typeof(Company));

        public string DgeForeignZip
        {
            get => (string)GetValue(DgeForeignZipProperty);
            set => SetValue(DgeForeignZipProperty, value);
        }

        /// <summary>
        /// The (bool) cast unboxes the stored value and would throw if that value were null. The
        /// constructor's ClearData stores false first, so reads after construction return a bool.
        /// Nothing in this class links this flag to whether the Dge fields are filled.
        /// </summary>
        public static readonly DependencyProperty IsDesignatedGovernmentEntityProperty = RegisterProperty(nameof(IsDesignatedGovernmentEntity), typeof(bool), typeof(Company));

        public bool IsDesignatedGovernmentEntity
        {
            get => (bool)GetValue(IsDesignatedGovernmentEntityProperty);
            set => SetValue(IsDesignatedGovernmentEntityProperty, value);
        }

        /// <summary>
        /// The Ocp group has company, address, phone and foreign-address fields but no contact name
        /// or title properties. Only OcpContactPhone and OcpContactPhoneExt carry contact data.
        /// </summary>
        public static readonly DependencyProperty OcpCompanyNameProperty = RegisterProperty(nameof(OcpCompanyName), typeof(string), typeof(Company));

        public string OcpCompanyName
        {
            get => (string)GetValue(OcpCompanyNameProperty);
            set => SetValue(OcpCompanyNameProperty, value);
        }

        public static readonly DependencyProperty OcpTradeNameProperty = RegisterProperty(nameof(OcpTradeName), typeof(string), typeof(Company));

        public string OcpTradeName
        {
            get => (string)GetValue(OcpTradeNameProperty);
            set => SetValue(OcpTradeNameProperty, value);
        }

        public static readonly DependencyProperty OcpEinProperty = RegisterProperty(nameof(OcpEin), typeof(string), typeof(Company));

        public string OcpEin
        {
            get => (string)GetValue(OcpEinProperty);
            set => SetValue(OcpEinProperty, value);
        }

        public static readonly DependencyProperty OcpAddressLine1Property = RegisterProperty(nameof(OcpAddressLine1), typeof(string), typeof(Company));

        public string OcpAddressLine1
        {
            get => (string)GetValue(OcpAddressLine1Property);
            set => SetValue(OcpAddressLine1Property, value);
        }

        public static readonly DependencyProperty OcpAddressLine2Property = RegisterProperty(nameof(OcpAddressLine2), typeof(string), typeof(Company));

        public string OcpAddressLine2
        {
            get => (string)GetValue(OcpAddressLine2Property);
            set => SetValue(OcpAddressLine2Property, value);
        }

        public static readonly DependencyProperty OcpCityProperty = RegisterProperty(nameof(OcpCity), typeof(string), typeof(Company));

        public string OcpCity
        {
            get => (string)GetValue(OcpCityProperty);
            set => SetValue(OcpCityProperty, value);
        }

        public static readonly DependencyProperty OcpStateProperty = RegisterProperty(nameof(OcpState), typeof(string), typeof(Company));

        public string OcpState
        {
            get => (string)GetValue(OcpStateProperty);
            set => SetValue(OcpStateProperty, value);
        }

        public static readonly DependencyProperty OcpZipProperty = RegisterProperty(nameof(OcpZip), typeof(string), typeof(Company));

        public string OcpZip
        {
            get => (string)GetValue(OcpZipProperty);
            set => SetValue(OcpZipProperty, value);
        }

        /// <summary>
        /// With no Ocp contact name fields, the phone and extension are the only contact values
        /// this group resets and copies.
        /// </summary>
        public static readonly DependencyProperty OcpContactPhoneProperty = RegisterProperty(nameof(OcpContactPhone), typeof(string), typeof(Company));

        public string OcpContactPhone
        {
            get => (string)GetValue(OcpContactPhoneProperty);
            set => SetValue(OcpContactPhoneProperty, value);
        }

        public static readonly DependencyProperty OcpContactPhoneExtProperty = RegisterProperty(nameof(OcpContactPhoneExt), typeof(string), typeof(Company));

        public string OcpContactPhoneExt
        {
            get => (string)GetValue(OcpContactPhoneExtProperty);
            set => SetValue(OcpContactPhoneExtProperty, value);
        }

        public static readonly DependencyProperty OcpCountryCodeProperty = RegisterProperty(nameof(OcpCountryCode), typeof(string), typeof(Company));

        public string OcpCountryCode
        {
            get => (string)GetValue(OcpCountryCodeProperty);
            set => SetValue(OcpCountryCodeProperty, value);
        }

        public static readonly DependencyProperty OcpForeignStateProperty = RegisterProperty(nameof(OcpForeignState), typeof(string), typeof(Company));

        public string OcpForeignState
        {
            get => (string)GetValue(OcpForeignStateProperty);
            set => SetValue(OcpForeignStateProperty, value);
        }

        public static readonly DependencyProperty OcpForeignZipProperty = RegisterProperty(nameof(OcpForeignZip), typeof(string), typeof(Company));

        public string OcpForeignZip
        {
            get => (string)GetValue(OcpForeignZipProperty);
            set => SetValue(OcpForeignZipProperty, value);
        }

        /// <summary>
        /// Like IsDesignatedGovernmentEntity, this flag relies on ClearData in the constructor
        /// storing false before the unboxing getter is read. No Ocp field depends on its value
        /// here.
        /// </summary>
        public static readonly DependencyProperty IsOtherCoverageProviderProperty = RegisterProperty(nameof(IsOtherCoverageProvider), typeof(bool), typeof(Company));

        public bool IsOtherCoverageProvider
        {
            get => (bool)GetValue(IsOtherCoverageProviderProperty);
            set => SetValue(IsOtherCoverageProviderProperty, value);
        }

        /// <summary>
        /// This property has three states: true, false and null. ClearData sets null rather than
        /// false, so after construction the getter returns null, and the (bool?) cast passes that
        /// null through without throwing.
        /// </summary>
        public static readonly DependencyProperty HasForeignAddressesProperty = RegisterProperty(nameof(HasForeignAddresses), typeof(bool?), typeof(Company));

        public bool? HasForeignAddresses
        {
            get => (bool?)GetValue(HasForeignAddressesProperty);
            set => SetValue(HasForeignAddressesProperty, value);
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Construction always ends with every property reset to its ClearData value, so a new
        /// instance never exposes values from another object.
        /// </summary>
        public Company() : base()
        {
            // Setting the flag before ClearData and clearing it afterwards puts all 52 initial
            // assignments inside the disabled window. The flag is left false once construction
            // finishes.
            IsChangeNotificationDisabled = true;
            ClearData();
            // Re-enabling the flag here means later assignments, including those made by ClearData
            // or Clone when called directly, run with IsChangeNotificationDisabled false.
            IsChangeNotificationDisabled = false;
        }
        #endregion

        #region Properties

        /// <summary>
        /// This type returns false in every case, whatever its property values are. Any caller that
        /// branches on this property will always take the false path for this type.
        /// </summary>
        public override bool Is1094ChangePossible
        {
            get { return false; }
        }

        /// <summary>
        /// Expression-bodied, so the value is read fresh on every access and never cached. It
        /// returns "" after ClearData and null only if Ein has been set to null.
        /// </summary>
        public override string VisualId => Ein;
        #endregion

        #region Member Functions

        /// <summary>
        /// Resets every property declared in this class. Strings become "", the two plain flags
        /// become false, and HasForeignAddresses becomes null. EntityId is not changed, so the
        /// object keeps its identity after a reset. This method does not touch
        /// IsChangeNotificationDisabled itself; only the constructor wraps it with that flag.
        /// </summary>
        public override void ClearData()
        {
            // Strings are set to "" instead of null, so string getters return a non-null value
            // after a reset unless a null is assigned later.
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
            // Storing false here is what makes the unboxing getter for
            // IsDesignatedGovernmentEntity safe to read after construction.
            IsDesignatedGovernmentEntity = false;
            // HasForeignAddresses is reset to null, a third state distinct from false. Code that
            // tests it must handle null separately, for example by checking HasValue, rather than
            // treating it as a bool.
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
            // This is the last of the 52 assignments; Clone copies the same properties in the same
            // order.
            IsOtherCoverageProvider = false;
        }
        /// <summary>
        /// Copies EntityId and all 52 properties declared here from original into this instance.
        /// Unlike the constructor, it does not set IsChangeNotificationDisabled around the copies,
        /// so each assignment goes through the setter with the flag left as it is.
        /// </summary>
        public override void Clone(Entity original)
        {
            // A direct cast, so an original that is not this Company type, or a subclass of it,
            // throws InvalidCastException before any property is copied. A null original passes
            // the cast and then fails on the next line when reading EntityId.
            Company c = (Company)original;

            // Copying EntityId gives the copy the same identity as the original, so the two
            // objects stand for the same entity rather than a new one.
            EntityId = c.EntityId;
            // Strings are immutable, so sharing references with the original is fine: a later
            // change to either object's property replaces its own value and leaves the other
            // object as it was.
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
            // The nullable value is copied as is, so a null in the original stays null in the copy
            // instead of becoming false.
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
            // After this line, this instance matches the original in EntityId and every property
            // declared in this class; whatever state the base class holds is not copied here.
            IsOtherCoverageProvider = c.IsOtherCoverageProvider;
        }
        #endregion
    }
}
