/*
 * Holds the editable data for one filing company as string fields plus three flags. Each value is
 * stored under a static key registered with Entity.RegisterProperty and read or written through a
 * typed wrapper that calls GetValue and SetValue. The fields form three groups: the company's own
 * name, identifier, address and contact; a Dge-prefixed block of similar shape; and an
 * Ocp-prefixed block without contact name or title. The constructor runs ClearData while
 * IsChangeNotificationDisabled is true, so a new instance starts with every string empty, the two
 * bool flags false and HasForeignAddresses null. Clone overwrites this instance from another
 * Company field by field, including EntityId. A new field has to be registered, wrapped, and added
 * to both ClearData and Clone.
 */
using System.Windows;

namespace VelriNix.F1095B.Y2018
{
    /// <summary>
    /// Derives from Prototypes.Company and overrides ClearData, Clone, Is1094ChangePossible and
    /// VisualId. Every value lives in the property store behind GetValue and SetValue rather than
    /// in instance fields, so there are no backing fields to keep in step with the keys.
    /// </summary>
    public class Company : Prototypes.Company
    {
        /// <summary>
        /// Each key is created once, when the type is initialized, and is shared by all instances.
        /// nameof ties the registered name to the wrapper's name, so a rename keeps them matched.
        /// typeof(Company) names this Y2018 class as owner, not the Prototypes base.
        /// </summary>
        public static readonly DependencyProperty CompanyNameProperty = Entity.RegisterProperty(nameof(CompanyName), typeof(string), typeof(Company));
        /// <summary>
        /// Getter and setter hold nothing beyond the cast and the forward, so reading the key with
        /// GetValue gives the same value as this property. A stored null comes back as null through
        /// the string cast.
        /// </summary>
        public string CompanyName
        {
            get { return (string)GetValue(CompanyNameProperty); }
            set { SetValue(CompanyNameProperty, value); }
        }
        public static readonly DependencyProperty VendorAppProperty = Entity.RegisterProperty(nameof(VendorApp), typeof(string), typeof(Company));
        public string VendorApp
        {
            get { return (string)GetValue(VendorAppProperty); }
            set { SetValue(VendorAppProperty, value); }
        }
        public static readonly DependencyProperty TradeNameProperty = Entity.RegisterProperty(nameof(TradeName), typeof(string), typeof(Company));
        public string TradeName
        {
            get { return (string)GetValue(TradeNameProperty); }
            set { SetValue(TradeNameProperty, value); }
        }
        /// <summary>
        /// Ein also backs VisualId, so setting it changes the visible identifier without a separate
        /// assignment.
        /// </summary>
        public static readonly DependencyProperty EinProperty = Entity.RegisterProperty(nameof(Ein), typeof(string), typeof(Company));
        public string Ein
        {
            get { return (string)GetValue(EinProperty); }
            set { SetValue(EinProperty, value); }
        }
        public static readonly DependencyProperty AddressLine1Property = Entity.RegisterProperty(nameof(AddressLine1), typeof(string), typeof(Company));
        public string AddressLine1
        {
            get { return (string)GetValue(AddressLine1Property); }
            set { SetValue(AddressLine1Property, value); }
        }

        public static readonly DependencyProperty AddressLine2Property = Entity.RegisterProperty(nameof(AddressLine2), typeof(string), typeof(Company));
        public string AddressLine2
        {
            get { return (string)GetValue(AddressLine2Property); }
            set { SetValue(AddressLine2Property, value); }
        }

        public static readonly DependencyProperty CityProperty = Entity.RegisterProperty(nameof(City), typeof(string), typeof(Company));
        public string City
        {
            get { return (string)GetValue(CityProperty); }
            set { SetValue(CityProperty, value); }
        }

        public static readonly DependencyProperty StateProperty = Entity.RegisterProperty(nameof(State), typeof(string), typeof(Company));
        public string State
        {
            get { return (string)GetValue(StateProperty); }
            set { SetValue(StateProperty, value); }
        }

        /// <summary>
        /// Kept as a string like every address field, so a value such as 01234 keeps its leading
        /// zero and mixed letters and digits are accepted without parsing.
        /// </summary>
        public static readonly DependencyProperty ZipProperty = Entity.RegisterProperty(nameof(Zip), typeof(string), typeof(Company));
        public string Zip
        {
            get { return (string)GetValue(ZipProperty); }
            set { SetValue(ZipProperty, value); }
        }

        /// <summary>
        /// CountryCode, ForeignState and ForeignZip sit beside State and Zip. ClearData and Clone
        /// handle all five independently, and nothing in this class chooses between the domestic
        /// pair and the foreign pair.
        /// </summary>
        public static readonly DependencyProperty CountryCodeProperty = Entity.RegisterProperty(nameof(CountryCode), typeof(string), typeof(Company));
        public string CountryCode
        {
            get { return (string)GetValue(CountryCodeProperty); }
            set { SetValue(CountryCodeProperty, value); }
        }

        public static readonly DependencyProperty ForeignStateProperty = Entity.RegisterProperty(nameof(ForeignState), typeof(string), typeof(Company));
        public string ForeignState
        {
            get { return (string)GetValue(ForeignStateProperty); }
            set { SetValue(ForeignStateProperty, value); }
        }

        public static readonly DependencyProperty ForeignZipProperty = Entity.RegisterProperty(nameof(ForeignZip), typeof(string), typeof(Company));
        public string ForeignZip
        {
            get { return (string)GetValue(ForeignZipProperty); }
            set { SetValue(ForeignZipProperty, value); }
        }

        public static readonly DependencyProperty ContactFirstProperty = Entity.RegisterProperty(nameof(ContactFirst), typeof(string), typeof(Company));
        public string ContactFirst
        {
            get { return (string)GetValue(ContactFirstProperty); }
            set { SetValue(ContactFirstProperty, value); }
        }

        public static readonly DependencyProperty ContactMiddleProperty = Entity.RegisterProperty(nameof(ContactMiddle), typeof(string), typeof(Company));
        public string ContactMiddle
        {
            get { return (string)GetValue(ContactMiddleProperty); }
            set { SetValue(ContactMiddleProperty, value); }
        }

        public static readonly DependencyProperty ContactLastProperty = Entity.RegisterProperty(nameof(ContactLast), typeof(string), typeof(Company));
        public string ContactLast
        {
            get { return (string)GetValue(ContactLastProperty); }
            set { SetValue(ContactLastProperty, value); }
        }

        public static readonly DependencyProperty ContactSuffixProperty = Entity.RegisterProperty(nameof(ContactSuffix), typeof(string), typeof(Company));
        public string ContactSuffix
        {
            get { return (string)GetValue(ContactSuffixProperty); }
            set { SetValue(ContactSuffixProperty, value); }
        }

        public static readonly DependencyProperty ContactPhoneProperty = Entity.RegisterProperty(nameof(ContactPhone), typeof(string), typeof(Company));
        public string ContactPhone
        {
            get { return (string)GetValue(ContactPhoneProperty); }
            set { SetValue(ContactPhoneProperty, value); }
        }

        public static readonly DependencyProperty ContactPhoneExtProperty = Entity.RegisterProperty(nameof(ContactPhoneExt), typeof(string), typeof(Company));
        public string ContactPhoneExt
        {
            get { return (string)GetValue(ContactPhoneExtProperty); }
            set { SetValue(ContactPhoneExtProperty, value); }
        }

        public static readonly DependencyProperty ContactTitleProperty = Entity.RegisterProperty(nameof(ContactTitle), typeof(string), typeof(Company));
        public string ContactTitle
        {
            get { return (string)GetValue(ContactTitleProperty); }
            set { SetValue(ContactTitleProperty, value); }
        }

        /// <summary>
        /// The Dge block repeats the name, trade name, Ein, address, contact and phone fields of
        /// the main block under its own keys. Setting a value here never changes CompanyName, Ein
        /// or any other main field, and the reverse holds too.
        /// </summary>
        public static readonly DependencyProperty DgeCompanyNameProperty = Entity.RegisterProperty(nameof(DgeCompanyName), typeof(string), typeof(Company));
        public string DgeCompanyName
        {
            get { return (string)GetValue(DgeCompanyNameProperty); }
            set { SetValue(DgeCompanyNameProperty, value); }
        }

        public static readonly DependencyProperty DgeTradeNameProperty = Entity.RegisterProperty(nameof(DgeTradeName), typeof(string), typeof(Company));
        public string DgeTradeName
        {
            get { return (string)GetValue(DgeTradeNameProperty); }
            set { SetValue(DgeTradeNameProperty, value); }
        }

        public static readonly DependencyProperty DgeEinProperty = Entity.RegisterProperty(nameof(DgeEin), typeof(string), typeof(Company));
        public string DgeEin
        {
            get { return (string)GetValue(DgeEinProperty); }
            set { SetValue(DgeEinProperty, value); }
        }

        public static readonly DependencyProperty DgeAddressLine1Property = Entity.RegisterProperty(nameof(DgeAddressLine1), typeof(string), typeof(Company));
        public string DgeAddressLine1
        {
            get { return (string)GetValue(DgeAddressLine1Property); }
            set { SetValue(DgeAddressLine1Property, value); }
        }

        public static readonly DependencyProperty DgeAddressLine2Property = Entity.RegisterProperty(nameof(DgeAddressLine2), typeof(string), typeof(Company));
        public string DgeAddressLine2
        {
            get { return (string)GetValue(DgeAddressLine2Property); }
            set { SetValue(DgeAddressLine2Property, value); }
        }

        public static readonly DependencyProperty DgeCityProperty = Entity.RegisterProperty(nameof(DgeCity), typeof(string), typeof(Company));
        public string DgeCity
        {
            get { return (string)GetValue(DgeCityProperty); }
            set { SetValue(DgeCityProperty, value); }
        }

        public static readonly DependencyProperty DgeStateProperty = Entity.RegisterProperty(nameof(DgeState), typeof(string), typeof(Company));
        public string DgeState
        {
            get { return (string)GetValue(DgeStateProperty); }
            set { SetValue(DgeStateProperty, value); }
        }

        public static readonly DependencyProperty DgeZipProperty = Entity.RegisterProperty(nameof(DgeZip), typeof(string), typeof(Company));
        public string DgeZip
        {
            get { return (string)GetValue(DgeZipProperty); }
            set { SetValue(DgeZipProperty, value); }
        }

        /// <summary>
        /// The Dge contact fields use the FirstName, MiddleName, LastName and NameSuffix spelling,
        /// unlike ContactFirst and its neighbours above. Code that maps fields by name has to use
        /// each spelling as it stands.
        /// </summary>
        public static readonly DependencyProperty DgeContactFirstNameProperty = Entity.RegisterProperty(nameof(DgeContactFirstName), typeof(string), typeof(Company));
        public string DgeContactFirstName
        {
            get { return (string)GetValue(DgeContactFirstNameProperty); }
            set { SetValue(DgeContactFirstNameProperty, value); }
        }

        public static readonly DependencyProperty DgeContactMiddleNameProperty = Entity.RegisterProperty(nameof(DgeContactMiddleName), typeof(string), typeof(Company));
        public string DgeContactMiddleName
        {
            get { return (string)GetValue(DgeContactMiddleNameProperty); }
            set { SetValue(DgeContactMiddleNameProperty, value); }
        }

        public static readonly DependencyProperty DgeContactLastNameProperty = Entity.RegisterProperty(nameof(DgeContactLastName), typeof(string), typeof(Company));
        public string DgeContactLastName
        {
            get { return (string)GetValue(DgeContactLastNameProperty); }
            set { SetValue(DgeContactLastNameProperty, value); }
        }

        public static readonly DependencyProperty DgeContactNameSuffixProperty = Entity.RegisterProperty(nameof(DgeContactNameSuffix), typeof(string), typeof(Company));
        public string DgeContactNameSuffix
        {
            get { return (string)GetValue(DgeContactNameSuffixProperty); }
            set { SetValue(DgeContactNameSuffixProperty, value); }
        }

        public static readonly DependencyProperty DgeContactPhoneProperty = Entity.RegisterProperty(nameof(DgeContactPhone), typeof(string), typeof(Company));
        public string DgeContactPhone
        {
            get { return (string)GetValue(DgeContactPhoneProperty); }
            set { SetValue(DgeContactPhoneProperty, value); }
        }

        public static readonly DependencyProperty DgeContactPhoneExtProperty = Entity.RegisterProperty(nameof(DgeContactPhoneExt), typeof(string), typeof(Company));
        public string DgeContactPhoneExt
        {
            get { return (string)GetValue(DgeContactPhoneExtProperty); }
            set { SetValue(DgeContactPhoneExtProperty, value); }
        }

        public static readonly DependencyProperty DgeCountryCodeProperty = Entity.RegisterProperty(nameof(DgeCountryCode), typeof(string), typeof(Company));
        public string DgeCountryCode
        {
            get { return (string)GetValue(DgeCountryCodeProperty); }
            set { SetValue(DgeCountryCodeProperty, value); }
        }

        public static readonly DependencyProperty DgeForeignStateProperty = Entity.RegisterProperty(nameof(DgeForeignState), typeof(string), typeof(Company));
        public string DgeForeignState
        {
            get { return (string)GetValue(DgeForeignStateProperty); }
            set { SetValue(DgeForeignStateProperty, value); }
        }

        public static readonly DependencyProperty DgeForeignZipProperty = Entity.RegisterProperty(nameof(DgeForeignZip), typeof(string), typeof(Company));
        public string DgeForeignZip
        {
            get { return (string)GetValue(DgeForeignZipProperty); }
            set { SetValue(DgeForeignZipProperty, value); }
        }

        /// <summary>
        /// This flag is separate from the Dge text fields. ClearData sets it to false, and Clone
        /// copies it from the source.
        /// </summary>
        public static readonly DependencyProperty IsDesignatedGovernmentEntityProperty = Entity.RegisterProperty(nameof(IsDesignatedGovernmentEntity), typeof(bool), typeof(Company));
        public bool IsDesignatedGovernmentEntity
        {
            get { return (bool)GetValue(IsDesignatedGovernmentEntityProperty); }
            set { SetValue(IsDesignatedGovernmentEntityProperty, value); }
        }

        /// <summary>
        /// The Ocp block has company, trade name, Ein, address and phone fields but no contact
        /// name, suffix or title fields, and ClearData and Clone cover exactly these members.
        /// </summary>
        public static readonly DependencyProperty OcpCompanyNameProperty = Entity.RegisterProperty(nameof(OcpCompanyName), typeof(string), typeof(Company));
        public string OcpCompanyName
        {
            get { return (string)GetValue(OcpCompanyNameProperty); }
            set { SetValue(OcpCompanyNameProperty, value); }
        }

        public static readonly DependencyProperty OcpTradeNameProperty = Entity.RegisterProperty(nameof(OcpTradeName), typeof(string), typeof(Company));
        public string OcpTradeName
        {
            get { return (string)GetValue(OcpTradeNameProperty); }
            set { SetValue(OcpTradeNameProperty, value); }
        }

        public static readonly DependencyProperty OcpEinProperty = Entity.RegisterProperty(nameof(OcpEin), typeof(string), typeof(Company));
        public string OcpEin
        {
            get { return (string)GetValue(OcpEinProperty); }
            set { SetValue(OcpEinProperty, value); }
        }

        public static readonly DependencyProperty OcpAddressLine1Property = Entity.RegisterProperty(nameof(OcpAddressLine1), typeof(string), typeof(Company));
        public string OcpAddressLine1
        {
            get { return (string)GetValue(OcpAddressLine1Property); }
            set { SetValue(OcpAddressLine1Property, value); }
        }

        public static readonly DependencyProperty OcpAddressLine2Property = Entity.RegisterProperty(nameof(OcpAddressLine2), typeof(string), typeof(Company));
        public string OcpAddressLine2
        {
            get { return (string)GetValue(OcpAddressLine2Property); }
            set { SetValue(OcpAddressLine2Property, value); }
        }

        public static readonly DependencyProperty OcpCityProperty = Entity.RegisterProperty(nameof(OcpCity), typeof(string), typeof(Company));
        public string OcpCity
        {
            get { return (string)GetValue(OcpCityProperty); }
            set { SetValue(OcpCityProperty, value); }
        }

        public static readonly DependencyProperty OcpStateProperty = Entity.RegisterProperty(nameof(OcpState), typeof(string), typeof(Company));
        public string OcpState
        {
            get { return (string)GetValue(OcpStateProperty); }
            set { SetValue(OcpStateProperty, value); }
        }

        public static readonly DependencyProperty OcpZipProperty = Entity.RegisterProperty(nameof(OcpZip), typeof(string), typeof(Company));
        public string OcpZip
        {
            get { return (string)GetValue(OcpZipProperty); }
            set { SetValue(OcpZipProperty, value); }
        }

        public static readonly DependencyProperty OcpContactPhoneProperty = Entity.RegisterProperty(nameof(OcpContactPhone), typeof(string), typeof(Company));
        public string OcpContactPhone
        {
            get { return (string)GetValue(OcpContactPhoneProperty); }
            set { SetValue(OcpContactPhoneProperty, value); }
        }

        public static readonly DependencyProperty OcpContactPhoneExtProperty = Entity.RegisterProperty(nameof(OcpContactPhoneExt), typeof(string), typeof(Company));
        public string OcpContactPhoneExt
        {
            get { return (string)GetValue(OcpContactPhoneExtProperty); }
            set { SetValue(OcpContactPhoneExtProperty, value); }
        }

        public static readonly DependencyProperty OcpCountryCodeProperty = Entity.RegisterProperty(nameof(OcpCountryCode), typeof(string), typeof(Company));
        public string OcpCountryCode
        {
            get { return (string)GetValue(OcpCountryCodeProperty); }
            set { SetValue(OcpCountryCodeProperty, value); }
        }

        public static readonly DependencyProperty OcpForeignStateProperty = Entity.RegisterProperty(nameof(OcpForeignState), typeof(string), typeof(Company));
        public string OcpForeignState
        {
            get { return (string)GetValue(OcpForeignStateProperty); }
            set { SetValue(OcpForeignStateProperty, value); }
        }

        public static readonly DependencyProperty OcpForeignZipProperty = Entity.RegisterProperty(nameof(OcpForeignZip), typeof(string), typeof(Company));
        public string OcpForeignZip
        {
            get { return (string)GetValue(OcpForeignZipProperty); }
            set { SetValue(OcpForeignZipProperty, value); }
        }

        /// <summary>
        /// Stored as a non-nullable bool, so the getter unboxes whatever is stored. The
        /// constructor's ClearData writes false, so a new instance always has a bool to unbox.
        /// </summary>
        public static readonly DependencyProperty IsOtherCoverageProviderProperty = Entity.RegisterProperty(nameof(IsOtherCoverageProvider), typeof(bool), typeof(Company));
        public bool IsOtherCoverageProvider
        {
            get { return (bool)GetValue(IsOtherCoverageProviderProperty); }
            set { SetValue(IsOtherCoverageProviderProperty, value); }
        }
        /// <summary>
        /// Unlike the two plain flags, this one is registered as bool? and has three states.
        /// ClearData resets it to null, not false, so readers must treat null separately from
        /// false.
        /// </summary>
        public static readonly DependencyProperty HasForeignAddressesProperty = Entity.RegisterProperty(nameof(HasForeignAddresses), typeof(bool?), typeof(Company));
        public bool? HasForeignAddresses
        {
            get => (bool?)GetValue(HasForeignAddressesProperty);
            set
            {
                SetValue(HasForeignAddressesProperty, value);
            }
        }

        /// <summary>
        /// Setting IsChangeNotificationDisabled to true before ClearData and back to false
        /// afterward means every initial assignment runs while that flag is true, and later edits
        /// run with it false. No try/finally surrounds the call, so if ClearData threw, the flag
        /// would stay true.
        /// </summary>
        public Company()
        {
            IsChangeNotificationDisabled = true;
            ClearData();
            IsChangeNotificationDisabled = false;
        }

        /// <summary>
        /// The override returns false for every instance of this type. JsonIgnore keeps this
        /// computed value out of Newtonsoft.Json output; it has no setter, so it could not be read
        /// back anyway.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public override bool Is1094ChangePossible => false;
        /// <summary>
        /// VisualId is not stored: it reads Ein on each access, so it follows every change to Ein
        /// and is empty right after construction or ClearData. JsonIgnore keeps this duplicate of
        /// Ein out of the serialized JSON.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public override string VisualId => Ein;

        /// <summary>
        /// Resets every member registered above to its empty state: strings to "", the two bool
        /// flags to false and HasForeignAddresses to null. Because strings become "" rather than
        /// null, callers can read Length or concatenate right after a reset without a null check.
        /// EntityId is not assigned here, so an entity keeps its id across a reset, whereas Clone
        /// copies it.
        /// </summary>
        public override void ClearData()
        {
            // Assignments follow declaration order and match Clone line for line, so comparing the
            // two lists shows quickly whether a member is missing from either one.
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
            // The Dge text fields are cleared here one by one; the IsDesignatedGovernmentEntity
            // flag below is reset on its own line and does not depend on them.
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
            // The Ocp fields are cleared after the Dge block and its flags, and
            // IsOtherCoverageProvider closes the list, matching the order in Clone.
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
        /// Overwrites this instance from original rather than returning a new object. The cast
        /// requires original to be this Y2018 Company: any other Entity throws
        /// InvalidCastException. A null original passes the cast and then throws
        /// NullReferenceException at c.EntityId, before anything has been written.
        /// </summary>
        public override void Clone(Entity original)
        {
            // Unlike the constructor, Clone leaves IsChangeNotificationDisabled alone, so each
            // assignment below runs with whatever value that flag has when Clone is called.
            var c = (Company)original;
            // EntityId is copied first, so after Clone both objects carry the same id; ClearData
            // leaves the id unchanged.
            EntityId = c.EntityId;
            // Strings are assigned by reference, which is enough because .NET strings are
            // immutable: a later edit on either object replaces its reference rather than changing
            // shared text.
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
            // The flags are copied along with the text fields, so the target ends up with the
            // source's exact true, false or null values, including a null HasForeignAddresses.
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
            // IsOtherCoverageProvider is the last member copied. A member added to the class but
            // left out of this list keeps its previous value on the target after Clone.
            IsOtherCoverageProvider = c.IsOtherCoverageProvider;
        }
    }
}
