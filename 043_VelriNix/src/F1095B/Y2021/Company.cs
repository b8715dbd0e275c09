/*
 * Holds one company record as WPF dependency properties, arranged in four groups: a main company
 * block with address and contact, a block prefixed Dge paired with the
 * IsDesignatedGovernmentEntity flag, a block prefixed Ocp paired with the IsOtherCoverageProvider
 * flag, and a nullable HasForeignAddresses flag. Each value is registered once in a static field
 * through RegisterProperty, and a wrapper property reads and writes it only through GetValue and
 * SetValue on that field. The constructor puts every value into its empty state with change
 * notification switched off. ClearData restores that state at any later time, and Clone copies
 * every value plus EntityId from another Company. A new field needs four additions to behave like
 * the others: a registration, a wrapper, a line in ClearData and a line in Clone.
 */
using System.Windows;

namespace VelriNix.F1095B.Y2021
{
    /// <summary>
    /// Overrides Is1094ChangePossible, VisualId, ClearData and Clone from Prototypes.Company. The
    /// rest is per-instance storage, and no setter checks, trims or reformats the value it
    /// receives.
    /// </summary>
    public class Company : Prototypes.Company
    {
        #region Dependency Property Registrations - One for each property

        /// <summary>
        /// Each registration passes three things: the wrapper's name as a string, the value type
        /// and this class as owner. The string matches the wrapper property below it, so renaming
        /// only one side would leave the pair out of step.
        /// </summary>
        public static readonly DependencyProperty CompanyNameProperty =
            RegisterProperty("CompanyName", typeof(string), typeof(Company));
        /// <summary>
        /// VendorApp and ContactTitle belong only to the main company block; neither the Dge block
        /// nor the Ocp block registers a counterpart.
        /// </summary>
        public static readonly DependencyProperty VendorAppProperty =
            RegisterProperty("VendorApp", typeof(string), typeof(Company));
        public static readonly DependencyProperty TradeNameProperty =
            RegisterProperty("TradeName", typeof(string), typeof(Company));
        /// <summary>
        /// Ein is also what the VisualId override returns, so this field serves as both data and
        /// the visible identifier of the record.
        /// </summary>
        public static readonly DependencyProperty EinProperty =
            RegisterProperty("Ein", typeof(string), typeof(Company));

        public static readonly DependencyProperty AddressLine1Property =
            RegisterProperty("AddressLine1", typeof(string), typeof(Company));
        public static readonly DependencyProperty AddressLine2Property =
            RegisterProperty("AddressLine2", typeof(string), typeof(Company));
        public static readonly DependencyProperty CityProperty =
            RegisterProperty("City", typeof(string), typeof(Company));
        public static readonly DependencyProperty StateProperty =
            RegisterProperty("State", typeof(string), typeof(Company));
        public static readonly DependencyProperty ZipProperty =
            RegisterProperty("Zip", typeof(string), typeof(Company));
        /// <summary>
        /// CountryCode, ForeignState and ForeignZip are registered beside State and Zip rather than
        /// replacing them. ClearData and Clone treat both sets the same way, so nothing in this
        /// class chooses between the domestic and the foreign fields.
        /// </summary>
        public static readonly DependencyProperty CountryCodeProperty =
            RegisterProperty("CountryCode", typeof(string), typeof(Company));
        public static readonly DependencyProperty ForeignStateProperty =
            RegisterProperty("ForeignState", typeof(string), typeof(Company));
        public static readonly DependencyProperty ForeignZipProperty =
            RegisterProperty("ForeignZip", typeof(string), typeof(Company));



        /// <summary>
        /// The main contact fields use short names (ContactFirst, ContactLast and so on), while the
        /// Dge block uses DgeContactFirstName, DgeContactLastName and similar. Code that maps one
        /// block onto another has to pair the fields by meaning, not by matching suffixes.
        /// </summary>
        public static readonly DependencyProperty ContactFirstProperty =
            RegisterProperty("ContactFirst", typeof(string), typeof(Company));
        public static readonly DependencyProperty ContactMiddleProperty =
            RegisterProperty("ContactMiddle", typeof(string), typeof(Company));
        public static readonly DependencyProperty ContactLastProperty =
            RegisterProperty("ContactLast", typeof(string), typeof(Company));
        public static readonly DependencyProperty ContactSuffixProperty =
            RegisterProperty("ContactSuffix", typeof(string), typeof(Company));
        public static readonly DependencyProperty ContactPhoneProperty =
            RegisterProperty("ContactPhone", typeof(string), typeof(Company));
        public static readonly DependencyProperty ContactPhoneExtProperty =
            RegisterProperty("ContactPhoneExt", typeof(string), typeof(Company));
        public static readonly DependencyProperty ContactTitleProperty =
            RegisterProperty("ContactTitle", typeof(string), typeof(Company));

        /// <summary>
        /// The Dge block mirrors the main company's name, trade name, Ein, address, foreign address
        /// and contact name and phone, but has no VendorApp or title. Nothing in this class ties
        /// these strings to IsDesignatedGovernmentEntity, so they keep their values whatever that
        /// flag holds.
        /// </summary>
        public static readonly DependencyProperty DgeCompanyNameProperty =
            RegisterProperty("DgeCompanyName", typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeTradeNameProperty =
            RegisterProperty("DgeTradeName", typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeEinProperty =
            RegisterProperty("DgeEin", typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeAddressLine1Property =
            RegisterProperty("DgeAddressLine1", typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeAddressLine2Property =
            RegisterProperty("DgeAddressLine2", typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeCityProperty =
            RegisterProperty("DgeCity", typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeStateProperty =
            RegisterProperty("DgeState", typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeZipProperty =
            RegisterProperty("DgeZip", typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeContactFirstNameProperty =
            RegisterProperty("DgeContactFirstName", typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeContactMiddleNameProperty =
            RegisterProperty("DgeContactMiddleName", typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeContactLastNameProperty =
            RegisterProperty("DgeContactLastName", typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeContactNameSuffixProperty =
            RegisterProperty("DgeContactNameSuffix", typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeContactPhoneProperty =
            RegisterProperty("DgeContactPhone", typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeContactPhoneExtProperty =
            RegisterProperty("DgeContactPhoneExt", typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeCountryCodeProperty =
            RegisterProperty("DgeCountryCode", typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeForeignStateProperty =
            RegisterProperty("DgeForeignState", typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeForeignZipProperty =
            RegisterProperty("DgeForeignZip", typeof(string), typeof(Company));

        /// <summary>
        /// Registered as a plain bool. The wrapper's (bool) cast therefore unboxes, and the
        /// constructor's ClearData call sets false, so a bool is stored from the start.
        /// </summary>
        public static readonly DependencyProperty IsDesignatedGovernmentEntityProperty =
            RegisterProperty("IsDesignatedGovernmentEntity", typeof(bool), typeof(Company));

        /// <summary>
        /// The Ocp block has phone and extension but no contact name fields, unlike the main and
        /// Dge blocks. For that reason ClearData and Clone each list fewer Ocp lines than Dge
        /// lines.
        /// </summary>
        public static readonly DependencyProperty OcpCompanyNameProperty =
            RegisterProperty("OcpCompanyName", typeof(string), typeof(Company));
        public static readonly DependencyProperty OcpTradeNameProperty =
            RegisterProperty("OcpTradeName", typeof(string), typeof(Company));
        public static readonly DependencyProperty OcpEinProperty =
            RegisterProperty("OcpEin", typeof(string), typeof(Company));
        public static readonly DependencyProperty OcpAddressLine1Property =
            RegisterProperty("OcpAddressLine1", typeof(string), typeof(Company));
        public static readonly DependencyProperty OcpAddressLine2Property =
            RegisterProperty("OcpAddressLine2", typeof(string), typeof(Company));
        public static readonly DependencyProperty OcpCityProperty =
            RegisterProperty("OcpCity", typeof(string), typeof(Company));
        public static readonly DependencyProperty OcpStateProperty =
            RegisterProperty("OcpState", typeof(string), typeof(Company));
        public static readonly DependencyProperty OcpZipProperty =
            RegisterProperty("OcpZip", typeof(string), typeof(Company));
        public static readonly DependencyProperty OcpContactPhoneProperty =
            RegisterProperty("OcpContactPhone", typeof(string), typeof(Company));
        public static readonly DependencyProperty OcpContactPhoneExtProperty =
            RegisterProperty("OcpContactPhoneExt", typeof(string), typeof(Company));
        public static readonly DependencyProperty OcpCountryCodeProperty =
            RegisterProperty("OcpCountryCode", typeof(string), typeof(Company));
        public static readonly DependencyProperty OcpForeignStateProperty =
            RegisterProperty("OcpForeignState", typeof(string), typeof(Company));
        public static readonly DependencyProperty OcpForeignZipProperty =
            RegisterProperty("OcpForeignZip", typeof(string), typeof(Company));

        /// <summary>
        /// Like IsDesignatedGovernmentEntity, this flag is stored independently of its block, and
        /// setting it to false leaves every Ocp string as it was.
        /// </summary>
        public static readonly DependencyProperty IsOtherCoverageProviderProperty =
            RegisterProperty("IsOtherCoverageProvider", typeof(bool), typeof(Company));

        /// <summary>
        /// Registered as bool? rather than bool, so it can hold true, false or null, and ClearData
        /// chooses null. Code reading it must treat null apart from false: HasForeignAddresses ==
        /// true is false in both of those cases.
        /// </summary>
        public static readonly DependencyProperty HasForeignAddressesProperty =
            RegisterProperty("HasForeignAddresses", typeof(bool?), typeof(Company));

        #endregion

        #region Public properties

        /// <summary>
        /// Every wrapper from here on is a pass-through. The getter casts the object returned by
        /// GetValue to the declared type, and the setter hands the value to SetValue. Any
        /// defaulting, coercion or change notification therefore comes from the dependency property
        /// system and the base class, not from these accessors.
        /// </summary>
        public string CompanyName
        {
            get { return (string)GetValue(CompanyNameProperty); }
            set { SetValue(CompanyNameProperty, value); }
        }
        public string VendorApp
        {
            get { return (string)GetValue(VendorAppProperty); }
            set { SetValue(VendorAppProperty, value); }
        }
        public string TradeName
        {
            get { return (string)GetValue(TradeNameProperty); }
            set { SetValue(TradeNameProperty, value); }
        }
        /// <summary>
        /// Reading Ein through this wrapper is also what VisualId does, so a new value set here
        /// shows up in VisualId straight away.
        /// </summary>
        public string Ein
        {
            get { return (string)GetValue(EinProperty); }
            set { SetValue(EinProperty, value); }
        }

        public string AddressLine1
        {
            get { return (string)GetValue(AddressLine1Property); }
            set { SetValue(AddressLine1Property, value); }
        }
        public string AddressLine2
        {
            get { return (string)GetValue(AddressLine2Property); }
            set { SetValue(AddressLine2Property, value); }
        }
        public string City
        {
            get { return (string)GetValue(CityProperty); }
            set { SetValue(CityProperty, value); }
        }
        public string State
        {
            get { return (string)GetValue(StateProperty); }
            set { SetValue(StateProperty, value); }
        }
        public string Zip
        {
            get { return (string)GetValue(ZipProperty); }
            set { SetValue(ZipProperty, value); }
        }
        public string CountryCode
        {
            get { return (string)GetValue(CountryCodeProperty); }
            set { SetValue(CountryCodeProperty, value); }
        }
        public string ForeignState
        {
            get { return (string)GetValue(ForeignStateProperty); }
            set { SetValue(ForeignStateProperty, value); }
        }
        public string ForeignZip
        {
            get { return (string)GetValue(ForeignZipProperty); }
            set { SetValue(ForeignZipProperty, value); }
        }

        /// <summary>
        /// The contact group of the main company has seven wrappers, including ContactTitle, and is
        /// reset and copied in the same order in ClearData and Clone.
        /// </summary>
        public string ContactFirst
        {
            get { return (string)GetValue(ContactFirstProperty); }
            set { SetValue(ContactFirstProperty, value); }
        }
        public string ContactMiddle
        {
            get { return (string)GetValue(ContactMiddleProperty); }
            set { SetValue(ContactMiddleProperty, value); }
        }
        public string ContactLast
        {
            get { return (string)GetValue(ContactLastProperty); }
            set { SetValue(ContactLastProperty, value); }
        }
        public string ContactSuffix
        {
            get { return (string)GetValue(ContactSuffixProperty); }
            set { SetValue(ContactSuffixProperty, value); }
        }
        public string ContactPhone
        {
            get { return (string)GetValue(ContactPhoneProperty); }
            set { SetValue(ContactPhoneProperty, value); }
        }
        public string ContactPhoneExt
        {
            get { return (string)GetValue(ContactPhoneExtProperty); }
            set { SetValue(ContactPhoneExtProperty, value); }
        }
        public string ContactTitle
        {
            get { return (string)GetValue(ContactTitleProperty); }
            set { SetValue(ContactTitleProperty, value); }
        }

        /// <summary>
        /// The Dge wrappers follow the same pattern as the main block; DgeEin is a separate string,
        /// and VisualId never reads it.
        /// </summary>
        public string DgeCompanyName
        {
            get { return (string)GetValue(DgeCompanyNameProperty); }
            set { SetValue(DgeCompanyNameProperty, value); }
        }
        public string DgeTradeName
        {
            get { return (string)GetValue(DgeTradeNameProperty); }
            set { SetValue(DgeTradeNameProperty, value); }
        }
        public string DgeEin
        {
            get { return (string)GetValue(DgeEinProperty); }
            set { SetValue(DgeEinProperty, value); }
        }

        public string DgeAddressLine1
        {
            get { return (string)GetValue(DgeAddressLine1Property); }
            set { SetValue(DgeAddressLine1Property, value); }
        }
        public string DgeAddressLine2
        {
            get { return (string)GetValue(DgeAddressLine2Property); }
            set { SetValue(DgeAddressLine2Property, value); }
        }
        public string DgeCity
        {
            get { return (string)GetValue(DgeCityProperty); }
            set { SetValue(DgeCityProperty, value); }
        }
        public string DgeState
        {
            get { return (string)GetValue(DgeStateProperty); }
            set { SetValue(DgeStateProperty, value); }
        }
        public string DgeZip
        {
            get { return (string)GetValue(DgeZipProperty); }
            set { SetValue(DgeZipProperty, value); }
        }
        public string DgeContactFirstName
        {
            get { return (string)GetValue(DgeContactFirstNameProperty); }
            set { SetValue(DgeContactFirstNameProperty, value); }
        }
        public string DgeContactMiddleName
        {
            get { return (string)GetValue(DgeContactMiddleNameProperty); }
            set { SetValue(DgeContactMiddleNameProperty, value); }
        }
        public string DgeContactLastName
        {
            get { return (string)GetValue(DgeContactLastNameProperty); }
            set { SetValue(DgeContactLastNameProperty, value); }
        }
        public string DgeContactNameSuffix
        {
            get { return (string)GetValue(DgeContactNameSuffixProperty); }
            set { SetValue(DgeContactNameSuffixProperty, value); }
        }
        public string DgeContactPhone
        {
            get { return (string)GetValue(DgeContactPhoneProperty); }
            set { SetValue(DgeContactPhoneProperty, value); }
        }
        public string DgeContactPhoneExt
        {
            get { return (string)GetValue(DgeContactPhoneExtProperty); }
            set { SetValue(DgeContactPhoneExtProperty, value); }
        }
        public string DgeCountryCode
        {
            get { return (string)GetValue(DgeCountryCodeProperty); }
            set { SetValue(DgeCountryCodeProperty, value); }
        }
        public string DgeForeignState
        {
            get { return (string)GetValue(DgeForeignStateProperty); }
            set { SetValue(DgeForeignStateProperty, value); }
        }
        public string DgeForeignZip
        {
            get { return (string)GetValue(DgeForeignZipProperty); }
            set { SetValue(DgeForeignZipProperty, value); }
        }

        /// <summary>
        /// This flag is read and written on its own. Setting it to false does not clear
        /// DgeCompanyName or any other Dge field, so stale Dge data can remain after the flag is
        /// turned off.
        /// </summary>
        public bool IsDesignatedGovernmentEntity
        {
            get { return (bool)GetValue(IsDesignatedGovernmentEntityProperty); }
            set { SetValue(IsDesignatedGovernmentEntityProperty, value); }
        }

        /// <summary>
        /// The Ocp wrappers store their own copies of name, Ein and address, independent of both
        /// the main and the Dge blocks.
        /// </summary>
        public string OcpCompanyName
        {
            get { return (string)GetValue(OcpCompanyNameProperty); }
            set { SetValue(OcpCompanyNameProperty, value); }
        }
        public string OcpTradeName
        {
            get { return (string)GetValue(OcpTradeNameProperty); }
            set { SetValue(OcpTradeNameProperty, value); }
        }
        public string OcpEin
        {
            get { return (string)GetValue(OcpEinProperty); }
            set { SetValue(OcpEinProperty, value); }
        }

        public string OcpAddressLine1
        {
            get { return (string)GetValue(OcpAddressLine1Property); }
            set { SetValue(OcpAddressLine1Property, value); }
        }
        public string OcpAddressLine2
        {
            get { return (string)GetValue(OcpAddressLine2Property); }
            set { SetValue(OcpAddressLine2Property, value); }
        }
        public string OcpCity
        {
            get { return (string)GetValue(OcpCityProperty); }
            set { SetValue(OcpCityProperty, value); }
        }
        public string OcpState
        {
            get { return (string)GetValue(OcpStateProperty); }
            set { SetValue(OcpStateProperty, value); }
        }
        public string OcpZip
        {
            get { return (string)GetValue(OcpZipProperty); }
            set { SetValue(OcpZipProperty, value); }
        }
        public string OcpContactPhone
        {
            get { return (string)GetValue(OcpContactPhoneProperty); }
            set { SetValue(OcpContactPhoneProperty, value); }
        }
        public string OcpContactPhoneExt
        {
            get { return (string)GetValue(OcpContactPhoneExtProperty); }
            set { SetValue(OcpContactPhoneExtProperty, value); }
        }
        public string OcpCountryCode
        {
            get { return (string)GetValue(OcpCountryCodeProperty); }
            set { SetValue(OcpCountryCodeProperty, value); }
        }
        public string OcpForeignState
        {
            get { return (string)GetValue(OcpForeignStateProperty); }
            set { SetValue(OcpForeignStateProperty, value); }
        }
        public string OcpForeignZip
        {
            get { return (string)GetValue(OcpForeignZipProperty); }
            set { SetValue(OcpForeignZipProperty, value); }
        }

        public bool IsOtherCoverageProvider
        {
            get { return (bool)GetValue(IsOtherCoverageProviderProperty); }
            set { SetValue(IsOtherCoverageProviderProperty, value); }
        }

        /// <summary>
        /// Uses a (bool?) cast instead of (bool), so a stored null comes back as null instead of
        /// failing to unbox. Callers need to handle all three values.
        /// </summary>
        public bool? HasForeignAddresses
        {
            get { return (bool?)GetValue(HasForeignAddressesProperty); }
            set { SetValue(HasForeignAddressesProperty, value); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Switches IsChangeNotificationDisabled on before ClearData and off afterwards, so the 52
        /// setter calls that give each field its starting value run with notification suppressed.
        /// The flag must go back to false last; leaving it true would carry the suppressed state
        /// into every later edit.
        /// </summary>
        public Company()
        {
            IsChangeNotificationDisabled = true;
            ClearData();
            IsChangeNotificationDisabled = false;
        }

        #endregion

        #region ClearData / CloneTo

        /// <summary>
        /// Returns false unconditionally for this class, whatever any field holds, so every
        /// instance answers the same way.
        /// </summary>
        public override bool Is1094ChangePossible
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the main Ein string, so two companies with the same Ein give the same VisualId,
        /// and a freshly cleared company gives an empty string.
        /// </summary>
        public override string VisualId
        {
            get { return Ein; }
        }

        /// <summary>
        /// Resets all 52 values: every string to "" rather than null, both bool flags to false and
        /// HasForeignAddresses to null. EntityId is not touched, so clearing empties the data but
        /// keeps the record's id. The method does not switch IsChangeNotificationDisabled itself;
        /// called outside the constructor, each assignment runs under whatever notification setting
        /// is current.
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
            // No assignment here reads another field, so the order of the resets carries no
            // dependency; the flags sit between the string groups without effect on them.
            IsDesignatedGovernmentEntity = false;
            // Null rather than false, which keeps a reset record apart from one where false was
            // chosen explicitly.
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
        /// Overwrites this instance with every value of original, EntityId included, so both
        /// objects afterwards share id and data. The original must be this Company type or one
        /// derived from it: the cast through object throws InvalidCastException for any other
        /// Entity. A null original passes the cast as null and then throws NullReferenceException
        /// at the first member read. Unlike the constructor, Clone leaves
        /// IsChangeNotificationDisabled as it is.
        /// </summary>
        public override void Clone(Entity original)
        {
            Company c = (Company)(object)original;
            // EntityId is the only value that Clone sets and ClearData leaves alone, so a cloned
            // record carries the source's identity as well as its data.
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
            // HasForeignAddresses is copied as is, so a null in the source stays null in the copy
            // rather than turning into false.
            IsDesignatedGovernmentEntity = c.IsDesignatedGovernmentEntity;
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
            // Last assignment of the copy. Any field added to the class also needs a line here;
            // otherwise a cloned instance keeps its own previous value for that field instead of
            // the source's.
            IsOtherCoverageProvider = c.IsOtherCoverageProvider;
        }

        #endregion
    }
}
