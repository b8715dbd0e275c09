/*
 * Holds one company record as WPF dependency properties: a main name, identifier, address and
 * contact block, a second block with the Dge prefix, a third with the Ocp prefix, and three flags.
 * Each value lives in the dependency-property store through GetValue and SetValue rather than in a
 * field. The constructor calls ClearData while IsChangeNotificationDisabled is raised, ClearData
 * resets every property, and Clone copies every property plus EntityId from another Company. A new
 * property must be registered, reset in ClearData and copied in Clone, or new and cloned records
 * will miss it.
 */
using System.Windows;

namespace VelriNix.F1095B.Y2022
{
    /// <summary>
    /// Overrides the base Company's ClearData, Clone, Is1094ChangePossible and VisualId, and uses
    /// the inherited RegisterProperty, IsChangeNotificationDisabled and EntityId. It adds no fields
    /// of its own: every piece of state below is a dependency property, so the state is exactly
    /// what ClearData resets and Clone copies.
    /// </summary>
    public class Company : Prototypes.Company
    {
        /// <summary>
        /// Every property follows this pattern: a static readonly identifier registered once per
        /// type through RegisterProperty, using the wrapper's name, its type and Company as owner,
        /// and an instance wrapper whose getter casts the stored object back. The name string must
        /// match the wrapper's name, because that pairing is how bindings by name find the
        /// property.
        /// </summary>
        public static readonly DependencyProperty CompanyNameProperty = RegisterProperty("CompanyName", typeof(string), typeof(Company));
        public string CompanyName { get => (string)GetValue(CompanyNameProperty); set => SetValue(CompanyNameProperty, value); }

        public static readonly DependencyProperty VendorAppProperty = RegisterProperty("VendorApp", typeof(string), typeof(Company));
        public string VendorApp { get => (string)GetValue(VendorAppProperty); set => SetValue(VendorAppProperty, value); }

        public static readonly DependencyProperty TradeNameProperty = RegisterProperty("TradeName", typeof(string), typeof(Company));
        public string TradeName { get => (string)GetValue(TradeNameProperty); set => SetValue(TradeNameProperty, value); }

        /// <summary>
        /// Ein also feeds VisualId below, so whatever is stored here, an empty string after
        /// ClearData included, is what that property reports.
        /// </summary>
        public static readonly DependencyProperty EinProperty = RegisterProperty("Ein", typeof(string), typeof(Company));
        public string Ein { get => (string)GetValue(EinProperty); set => SetValue(EinProperty, value); }

        /// <summary>
        /// The two address lines, City, State and Zip are independent strings; nothing in this type
        /// checks or combines them, so any format rules live in the callers.
        /// </summary>
        public static readonly DependencyProperty AddressLine1Property = RegisterProperty("AddressLine1", typeof(string), typeof(Company));
        public string AddressLine1 { get => (string)GetValue(AddressLine1Property); set => SetValue(AddressLine1Property, value); }

        public static readonly DependencyProperty AddressLine2Property = RegisterProperty("AddressLine2", typeof(string), typeof(Company));
        public string AddressLine2 { get => (string)GetValue(AddressLine2Property); set => SetValue(AddressLine2Property, value); }

        public static readonly DependencyProperty CityProperty = RegisterProperty("City", typeof(string), typeof(Company));
        public string City { get => (string)GetValue(CityProperty); set => SetValue(CityProperty, value); }

        public static readonly DependencyProperty StateProperty = RegisterProperty("State", typeof(string), typeof(Company));
        public string State { get => (string)GetValue(StateProperty); set => SetValue(StateProperty, value); }

        public static readonly DependencyProperty ZipProperty = RegisterProperty("Zip", typeof(string), typeof(Company));
        public string Zip { get => (string)GetValue(ZipProperty); set => SetValue(ZipProperty, value); }

        /// <summary>
        /// CountryCode, ForeignState and ForeignZip sit beside the domestic State and Zip; both
        /// sets are kept and reset together, and this type does not choose between them.
        /// </summary>
        public static readonly DependencyProperty CountryCodeProperty = RegisterProperty("CountryCode", typeof(string), typeof(Company));
        public string CountryCode { get => (string)GetValue(CountryCodeProperty); set => SetValue(CountryCodeProperty, value); }

        public static readonly DependencyProperty ForeignStateProperty = RegisterProperty("ForeignState", typeof(string), typeof(Company));
        public string ForeignState { get => (string)GetValue(ForeignStateProperty); set => SetValue(ForeignStateProperty, value); }

        public static readonly DependencyProperty ForeignZipProperty = RegisterProperty("ForeignZip", typeof(string), typeof(Company));
        public string ForeignZip { get => (string)GetValue(ForeignZipProperty); set => SetValue(ForeignZipProperty, value); }

        /// <summary>
        /// The contact name is held in four separate parts (first, middle, last, suffix), with
        /// phone and extension as separate strings, so no part is ever split or joined here.
        /// </summary>
        public static readonly DependencyProperty ContactFirstProperty = RegisterProperty("ContactFirst", typeof(string), typeof(Company));
        public string ContactFirst { get => (string)GetValue(ContactFirstProperty); set => SetValue(ContactFirstProperty, value); }

        public static readonly DependencyProperty ContactMiddleProperty = RegisterProperty("ContactMiddle", typeof(string), typeof(Company));
        public string ContactMiddle { get => (string)GetValue(ContactMiddleProperty); set => SetValue(ContactMiddleProperty, value); }

        public static readonly DependencyProperty ContactLastProperty = RegisterProperty("ContactLast", typeof(string), typeof(Company));
        public string ContactLast { get => (string)GetValue(ContactLastProperty); set => SetValue(ContactLastProperty, value); }

        public static readonly DependencyProperty ContactSuffixProperty = RegisterProperty("ContactSuffix", typeof(string), typeof(Company));
        public string ContactSuffix { get => (string)GetValue(ContactSuffixProperty); set => SetValue(ContactSuffixProperty, value); }

        public static readonly DependencyProperty ContactPhoneProperty = RegisterProperty("ContactPhone", typeof(string), typeof(Company));
        public string ContactPhone { get => (string)GetValue(ContactPhoneProperty); set => SetValue(ContactPhoneProperty, value); }

        public static readonly DependencyProperty ContactPhoneExtProperty = RegisterProperty("ContactPhoneExt", typeof(string), typeof(Company));
        public string ContactPhoneExt { get => (string)GetValue(ContactPhoneExtProperty); set => SetValue(ContactPhoneExtProperty, value); }

        public static readonly DependencyProperty ContactTitleProperty = RegisterProperty("ContactTitle", typeof(string), typeof(Company));
        public string ContactTitle { get => (string)GetValue(ContactTitleProperty); set => SetValue(ContactTitleProperty, value); }

        /// <summary>
        /// The Dge-prefixed properties repeat the main block's name, identifier, address, contact
        /// and foreign-address fields, but have no ContactTitle and no VendorApp; ClearData and
        /// Clone treat them exactly like the main block.
        /// </summary>
        public static readonly DependencyProperty DgeCompanyNameProperty = RegisterProperty("DgeCompanyName", typeof(string), typeof(Company));
        public string DgeCompanyName { get => (string)GetValue(DgeCompanyNameProperty); set => SetValue(DgeCompanyNameProperty, value); }

        public static readonly DependencyProperty DgeTradeNameProperty = RegisterProperty("DgeTradeName", typeof(string), typeof(Company));
        public string DgeTradeName { get => (string)GetValue(DgeTradeNameProperty); set => SetValue(DgeTradeNameProperty, value); }

        public static readonly DependencyProperty DgeEinProperty = RegisterProperty("DgeEin", typeof(string), typeof(Company));
        public string DgeEin { get => (string)GetValue(DgeEinProperty); set => SetValue(DgeEinProperty, value); }

        public static readonly DependencyProperty DgeAddressLine1Property = RegisterProperty("DgeAddressLine1", typeof(string), typeof(Company));
        public string DgeAddressLine1 { get => (string)GetValue(DgeAddressLine1Property); set => SetValue(DgeAddressLine1Property, value); }

        public static readonly DependencyProperty DgeAddressLine2Property = RegisterProperty("DgeAddressLine2", typeof(string), typeof(Company));
        public string DgeAddressLine2 { get => (string)GetValue(DgeAddressLine2Property); set => SetValue(DgeAddressLine2Property, value); }

        public static readonly DependencyProperty DgeCityProperty = RegisterProperty("DgeCity", typeof(string), typeof(Company));
        public string DgeCity { get => (string)GetValue(DgeCityProperty); set => SetValue(DgeCityProperty, value); }

        public static readonly DependencyProperty DgeStateProperty = RegisterProperty("DgeState", typeof(string), typeof(Company));
        public string DgeState { get => (string)GetValue(DgeStateProperty); set => SetValue(DgeStateProperty, value); }

        public static readonly DependencyProperty DgeZipProperty = RegisterProperty("DgeZip", typeof(string), typeof(Company));
        public string DgeZip { get => (string)GetValue(DgeZipProperty); set => SetValue(DgeZipProperty, value); }

        public static readonly DependencyProperty DgeContactFirstNameProperty = RegisterProperty("DgeContactFirstName", typeof(string), typeof(Company));
        public string DgeContactFirstName { get => (string)GetValue(DgeContactFirstNameProperty); set => SetValue(DgeContactFirstNameProperty, value); }

        public static readonly DependencyProperty DgeContactMiddleNameProperty = RegisterProperty("DgeContactMiddleName", typeof(string), typeof(Company));
        public string DgeContactMiddleName { get => (string)GetValue(DgeContactMiddleNameProperty); set => SetValue(DgeContactMiddleNameProperty, value); }

        public static readonly DependencyProperty DgeContactLastNameProperty = RegisterProperty("DgeContactLastName", typeof(string), typeof(Company));
        public string DgeContactLastName { get => (string)GetValue(DgeContactLastNameProperty); set => SetValue(DgeContactLastNameProperty, value); }

        public static readonly DependencyProperty DgeContactNameSuffixProperty = RegisterProperty("DgeContactNameSuffix", typeof(string), typeof(Company));
        public string DgeContactNameSuffix { get => (string)GetValue(DgeContactNameSuffixProperty); set => SetValue(DgeContactNameSuffixProperty, value); }

        public static readonly DependencyProperty DgeContactPhoneProperty = RegisterProperty("DgeContactPhone", typeof(string), typeof(Company));
        public string DgeContactPhone { get => (string)GetValue(DgeContactPhoneProperty); set => SetValue(DgeContactPhoneProperty, value); }

        public static readonly DependencyProperty DgeContactPhoneExtProperty = RegisterProperty("DgeContactPhoneExt", typeof(string), typeof(Company));
        public string DgeContactPhoneExt { get => (string)GetValue(DgeContactPhoneExtProperty); set => SetValue(DgeContactPhoneExtProperty, value); }

        public static readonly DependencyProperty DgeCountryCodeProperty = RegisterProperty("DgeCountryCode", typeof(string), typeof(Company));
        public string DgeCountryCode { get => (string)GetValue(DgeCountryCodeProperty); set => SetValue(DgeCountryCodeProperty, value); }

        public static readonly DependencyProperty DgeForeignStateProperty = RegisterProperty("DgeForeignState", typeof(string), typeof(Company));
        public string DgeForeignState { get => (string)GetValue(DgeForeignStateProperty); set => SetValue(DgeForeignStateProperty, value); }

        public static readonly DependencyProperty DgeForeignZipProperty = RegisterProperty("DgeForeignZip", typeof(string), typeof(Company));
        public string DgeForeignZip { get => (string)GetValue(DgeForeignZipProperty); set => SetValue(DgeForeignZipProperty, value); }


        /// <summary>
        /// A plain bool, so its getter unboxes the stored object with a (bool) cast; ClearData
        /// writing false in the constructor makes sure a boxed bool is stored before any read.
        /// </summary>
        public static readonly DependencyProperty IsDesignatedGovernmentEntityProperty = RegisterProperty("IsDesignatedGovernmentEntity", typeof(bool), typeof(Company));
        public bool IsDesignatedGovernmentEntity { get => (bool)GetValue(IsDesignatedGovernmentEntityProperty); set => SetValue(IsDesignatedGovernmentEntityProperty, value); }

        /// <summary>
        /// The Ocp-prefixed block has the company, identifier, address and phone fields of the
        /// other blocks but no contact name parts and no ContactTitle.
        /// </summary>
        public static readonly DependencyProperty OcpCompanyNameProperty = RegisterProperty("OcpCompanyName", typeof(string), typeof(Company));
        public string OcpCompanyName { get => (string)GetValue(OcpCompanyNameProperty); set => SetValue(OcpCompanyNameProperty, value); }

        public static readonly DependencyProperty OcpTradeNameProperty = RegisterProperty("OcpTradeName", typeof(string), typeof(Company));
        public string OcpTradeName { get => (string)GetValue(OcpTradeNameProperty); set => SetValue(OcpTradeNameProperty, value); }

        public static readonly DependencyProperty OcpEinProperty = RegisterProperty("OcpEin", typeof(string), typeof(Company));
        public string OcpEin { get => (string)GetValue(OcpEinProperty); set => SetValue(OcpEinProperty, value); }

        public static readonly DependencyProperty OcpAddressLine1Property = RegisterProperty("OcpAddressLine1", typeof(string), typeof(Company));
        public string OcpAddressLine1 { get => (string)GetValue(OcpAddressLine1Property); set => SetValue(OcpAddressLine1Property, value); }

        public static readonly DependencyProperty OcpAddressLine2Property = RegisterProperty("OcpAddressLine2", typeof(string), typeof(Company));
        public string OcpAddressLine2 { get => (string)GetValue(OcpAddressLine2Property); set => SetValue(OcpAddressLine2Property, value); }

        public static readonly DependencyProperty OcpCityProperty = RegisterProperty("OcpCity", typeof(string), typeof(Company));
        public string OcpCity { get => (string)GetValue(OcpCityProperty); set => SetValue(OcpCityProperty, value); }

        public static readonly DependencyProperty OcpStateProperty = RegisterProperty("OcpState", typeof(string), typeof(Company));
        public string OcpState { get => (string)GetValue(OcpStateProperty); set => SetValue(OcpStateProperty, value); }

        public static readonly DependencyProperty OcpZipProperty = RegisterProperty("OcpZip", typeof(string), typeof(Company));
        public string OcpZip { get => (string)GetValue(OcpZipProperty); set => SetValue(OcpZipProperty, value); }

        public static readonly DependencyProperty OcpContactPhoneProperty = RegisterProperty("OcpContactPhone", typeof(string), typeof(Company));
        public string OcpContactPhone { get => (string)GetValue(OcpContactPhoneProperty); set => SetValue(OcpContactPhoneProperty, value); }

        public static readonly DependencyProperty OcpContactPhoneExtProperty = RegisterProperty("OcpContactPhoneExt", typeof(string), typeof(Company));
        public string OcpContactPhoneExt { get => (string)GetValue(OcpContactPhoneExtProperty); set => SetValue(OcpContactPhoneExtProperty, value); }

        public static readonly DependencyProperty OcpCountryCodeProperty = RegisterProperty("OcpCountryCode", typeof(string), typeof(Company));
        public string OcpCountryCode { get => (string)GetValue(OcpCountryCodeProperty); set => SetValue(OcpCountryCodeProperty, value); }

        public static readonly DependencyProperty OcpForeignStateProperty = RegisterProperty("OcpForeignState", typeof(string), typeof(Company));
        public string OcpForeignState { get => (string)GetValue(OcpForeignStateProperty); set => SetValue(OcpForeignStateProperty, value); }

        public static readonly DependencyProperty OcpForeignZipProperty = RegisterProperty("OcpForeignZip", typeof(string), typeof(Company));
        public string OcpForeignZip { get => (string)GetValue(OcpForeignZipProperty); set => SetValue(OcpForeignZipProperty, value); }

        /// <summary>
        /// Like IsDesignatedGovernmentEntity, a non-nullable bool that ClearData sets to false, so
        /// the (bool) cast in the getter always finds a value written by this class.
        /// </summary>
        public static readonly DependencyProperty IsOtherCoverageProviderProperty = RegisterProperty("IsOtherCoverageProvider", typeof(bool), typeof(Company));
        public bool IsOtherCoverageProvider { get => (bool)GetValue(IsOtherCoverageProviderProperty); set => SetValue(IsOtherCoverageProviderProperty, value); }

        /// <summary>
        /// Registered as bool? so it has three states; ClearData sets it to null, which stays apart
        /// from an explicit false and can mark an answer not yet given. The getter's (bool?) cast
        /// accepts the stored null without throwing.
        /// </summary>
        public static readonly DependencyProperty HasForeignAddressesProperty = RegisterProperty("HasForeignAddresses", typeof(bool?), typeof(Company));
        public bool? HasForeignAddresses { get => (bool?)GetValue(HasForeignAddressesProperty); set => SetValue(HasForeignAddressesProperty, value); }

        #region Constructor

        /// <summary>
        /// Gives every property a concrete value at creation, so getters return empty strings,
        /// false or null as ClearData sets them rather than whatever default the registration
        /// supplies.
        /// </summary>
        public Company()
        {
            // The flag is raised before the resets and lowered only after ClearData returns, so
            // all of the property writes made in this constructor run with it set.
            IsChangeNotificationDisabled = true;
            ClearData();
            IsChangeNotificationDisabled = false;
        }

        #endregion

        /// <summary>
        /// Fixed at false for this type whatever the stored data holds; no property here changes
        /// it.
        /// </summary>
        public override bool Is1094ChangePossible { get { return false; } }

        /// <summary>
        /// Returns the current Ein, so a new or cleared record reports an empty string, and a null
        /// written to Ein would come back as null.
        /// </summary>
        public override string VisualId { get { return this.Ein; } }

        /// <summary>
        /// Writes a neutral value to every property of all three blocks: empty strings for text,
        /// false for the two plain flags and null for HasForeignAddresses. It does not touch
        /// EntityId and does not change IsChangeNotificationDisabled, so when called outside the
        /// constructor each write runs with the flag as the caller left it.
        /// </summary>
        public override void ClearData()
        {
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
            // The bool flags get false and HasForeignAddresses gets null; mixing the two up would
            // make a cleared record read as an answered no instead of an unanswered question.
            this.IsDesignatedGovernmentEntity = false;
            this.HasForeignAddresses = null;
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
            this.IsOtherCoverageProvider = false;
        }

        /// <summary>
        /// Makes this instance a full copy of another Company by assigning each property in turn
        /// through its setter. It copies EntityId as well, so the copy carries the same identity as
        /// the original rather than a new one.
        /// </summary>
        public override void Clone(Entity original)
        {
            // A direct cast, so an Entity that is not a Company throws InvalidCastException here,
            // before anything is written; a null original passes the cast and then throws
            // NullReferenceException on the next line, also before any property is changed.
            Company c = (Company)original;

            // EntityId is copied first, so the identity matches the original even though ClearData
            // never resets it.
            this.EntityId = c.EntityId;
            // Strings are immutable, so copying the references gives the same result as copying
            // their contents; later changes to either object's properties do not reach the other.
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
            // The nullable flag is copied as is, so a null on the original stays null here and
            // does not become false.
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
            // This is the last copied property; the set copied here must stay equal to the set
            // reset in ClearData, or a clone could keep an old value this method never overwrote.
            this.IsOtherCoverageProvider = c.IsOtherCoverageProvider;
        }
    }
}
