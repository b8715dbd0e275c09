/*
 * Stores one company's filing data as registered properties: name, identifier, address and contact
 * strings, a parallel Dge-prefixed set, several three-state answers, offer flags, and five values
 * for AllYear and for each month from Jan to Dec. The constructor runs ClearData, so each new
 * instance starts from empty strings, false and null. Clone copies all of these values plus
 * EntityId from another Company. GetAllMonthValues reads the monthly data in two steps.
 * getMonthValues looks each property up by a built name and parses the count strings.
 * getReconciledMonthValues then lets set AllYear values replace each month's own values. Those
 * lookups tie every monthly property name to its prefix plus a fixed suffix.
 */
using VelriNix.Prototypes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelriNix.F1095C.Y2018 {
    /// <summary>
    /// Derives from the Company type in VelriNix.Prototypes and overrides its ClearData, Clone,
    /// VisualId and Is1094ChangePossible members. Every value below is registered through
    /// Entity.RegisterProperty with this class as owner and is read and written through GetValue
    /// and SetValue, not through private backing fields. Adding a field therefore takes four edits
    /// in step: the registration, the wrapper, a reset line in ClearData and a copy line in Clone.
    /// </summary>
    public class Company : VelriNix.Prototypes.Company {

        /// <summary>
        /// Builds and returns a new dictionary on every read, so a caller that edits the result
        /// changes only its own copy. It holds fifteen entries, each keyed by a property name
        /// registered below. The two transition-relief flags map to false, and AllYearSafeHarbor
        /// plus the twelve monthly SafeHarbor strings map to an empty string. These are the same
        /// values ClearData assigns to those properties. A key that drifts from the registered name
        /// would no longer match that property.
        /// </summary>
        public static Dictionary<string, object> VersionOverrideProperties { get { return new Dictionary<string, object>() {
            {"HasCoeQualifyingOfferMethodTransitionRelief", false},
            {"HasCoeSection4980HTransitionRelief", false},
            {"AllYearSafeHarbor", ""},
            {"JanSafeHarbor", ""},
            {"FebSafeHarbor", ""},
            {"MarSafeHarbor", ""},
            {"AprSafeHarbor", ""},
            {"MaySafeHarbor", ""},
            {"JunSafeHarbor", ""},
            {"JulSafeHarbor", ""},
            {"AugSafeHarbor", ""},
            {"SepSafeHarbor", ""},
            {"OctSafeHarbor", ""},
            {"NovSafeHarbor", ""},
            {"DecSafeHarbor", ""}
        }; } }

        /// <summary>
        /// Every property in this class follows this pattern. A static field registers the name
        /// string, the value type and Company as owner, and a CLR wrapper casts GetValue in its
        /// getter and calls SetValue in its setter. For the monthly and AllYear groups, the name
        /// string is exactly what getMonthValues builds by concatenation. So when a wrapper is
        /// renamed, its registration string must be renamed with it.
        /// </summary>
        public static readonly System.Windows.DependencyProperty CompanyNameProperty = Entity.RegisterProperty("CompanyName", typeof(string), typeof(Company));
        /// <summary>
        /// The getter casts straight to string. The constructor's ClearData call stores an empty
        /// string here, so a new instance reads back "" rather than whatever the registration would
        /// otherwise supply.
        /// </summary>
        public string CompanyName { get { return (string)GetValue(CompanyNameProperty); } set { SetValue(CompanyNameProperty, value); } }



        public static readonly System.Windows.DependencyProperty VendorAppProperty = Entity.RegisterProperty("VendorApp", typeof(string), typeof(Company));
        /// <summary>
        /// Plain text that no shown method reads except ClearData, which empties it, and Clone,
        /// which copies it.
        /// </summary>
        public string VendorApp { get { return (string)GetValue(VendorAppProperty); } set { SetValue(VendorAppProperty, value); } }



        public static readonly System.Windows.DependencyProperty TradeNameProperty = Entity.RegisterProperty("TradeName", typeof(string), typeof(Company));
        public string TradeName { get { return (string)GetValue(TradeNameProperty); } set { SetValue(TradeNameProperty, value); } }



        /// <summary>
        /// Ein is also what VisualId returns. Whatever string is stored here, including the empty
        /// string left by ClearData, becomes that id, and setting Ein changes VisualId at once.
        /// </summary>
        public static readonly System.Windows.DependencyProperty EinProperty = Entity.RegisterProperty("Ein", typeof(string), typeof(Company));
        public string Ein { get { return (string)GetValue(EinProperty); } set { SetValue(EinProperty, value); } }



        /// <summary>
        /// AddressLine1 through Zip hold the domestic address as separate strings with no format
        /// checks. CountryCode, ForeignState and ForeignZip follow as their own strings, and
        /// nothing in this class checks which group is filled or consults HasForeignAddresses when
        /// they are read.
        /// </summary>
        public static readonly System.Windows.DependencyProperty AddressLine1Property = Entity.RegisterProperty("AddressLine1", typeof(string), typeof(Company));
        public string AddressLine1 { get { return (string)GetValue(AddressLine1Property); } set { SetValue(AddressLine1Property, value); } }



        public static readonly System.Windows.DependencyProperty AddressLine2Property = Entity.RegisterProperty("AddressLine2", typeof(string), typeof(Company));
        public string AddressLine2 { get { return (string)GetValue(AddressLine2Property); } set { SetValue(AddressLine2Property, value); } }



        public static readonly System.Windows.DependencyProperty CityProperty = Entity.RegisterProperty("City", typeof(string), typeof(Company));
        public string City { get { return (string)GetValue(CityProperty); } set { SetValue(CityProperty, value); } }



        public static readonly System.Windows.DependencyProperty StateProperty = Entity.RegisterProperty("State", typeof(string), typeof(Company));
        public string State { get { return (string)GetValue(StateProperty); } set { SetValue(StateProperty, value); } }



        public static readonly System.Windows.DependencyProperty ZipProperty = Entity.RegisterProperty("Zip", typeof(string), typeof(Company));
        public string Zip { get { return (string)GetValue(ZipProperty); } set { SetValue(ZipProperty, value); } }



        /// <summary>
        /// The foreign address fields are cleared and cloned like the domestic ones. Both groups
        /// can hold values at the same time, because nothing here makes them exclusive.
        /// </summary>
        public static readonly System.Windows.DependencyProperty CountryCodeProperty = Entity.RegisterProperty("CountryCode", typeof(string), typeof(Company));
        public string CountryCode { get { return (string)GetValue(CountryCodeProperty); } set { SetValue(CountryCodeProperty, value); } }



        public static readonly System.Windows.DependencyProperty ForeignStateProperty = Entity.RegisterProperty("ForeignState", typeof(string), typeof(Company));
        public string ForeignState { get { return (string)GetValue(ForeignStateProperty); } set { SetValue(ForeignStateProperty, value); } }



        public static readonly System.Windows.DependencyProperty ForeignZipProperty = Entity.RegisterProperty("ForeignZip", typeof(string), typeof(Company));
        public string ForeignZip { get { return (string)GetValue(ForeignZipProperty); } set { SetValue(ForeignZipProperty, value); } }



        /// <summary>
        /// ContactTitle is registered first in the contact block but is handled last in ClearData
        /// and Clone. The assignments are independent, so order does not matter. A new contact
        /// field must still be added in all three places.
        /// </summary>
        public static readonly System.Windows.DependencyProperty ContactTitleProperty = Entity.RegisterProperty("ContactTitle", typeof(string), typeof(Company));
        public string ContactTitle { get { return (string)GetValue(ContactTitleProperty); } set { SetValue(ContactTitleProperty, value); } }



        public static readonly System.Windows.DependencyProperty ContactFirstProperty = Entity.RegisterProperty("ContactFirst", typeof(string), typeof(Company));
        public string ContactFirst { get { return (string)GetValue(ContactFirstProperty); } set { SetValue(ContactFirstProperty, value); } }



        public static readonly System.Windows.DependencyProperty ContactMiddleProperty = Entity.RegisterProperty("ContactMiddle", typeof(string), typeof(Company));
        public string ContactMiddle { get { return (string)GetValue(ContactMiddleProperty); } set { SetValue(ContactMiddleProperty, value); } }



        public static readonly System.Windows.DependencyProperty ContactLastProperty = Entity.RegisterProperty("ContactLast", typeof(string), typeof(Company));
        public string ContactLast { get { return (string)GetValue(ContactLastProperty); } set { SetValue(ContactLastProperty, value); } }



        public static readonly System.Windows.DependencyProperty ContactSuffixProperty = Entity.RegisterProperty("ContactSuffix", typeof(string), typeof(Company));
        public string ContactSuffix { get { return (string)GetValue(ContactSuffixProperty); } set { SetValue(ContactSuffixProperty, value); } }



        /// <summary>
        /// Phone and extension are kept as separate strings with no format or length check in this
        /// class. Both reset to "".
        /// </summary>
        public static readonly System.Windows.DependencyProperty ContactPhoneProperty = Entity.RegisterProperty("ContactPhone", typeof(string), typeof(Company));
        public string ContactPhone { get { return (string)GetValue(ContactPhoneProperty); } set { SetValue(ContactPhoneProperty, value); } }



        public static readonly System.Windows.DependencyProperty ContactPhoneExtProperty = Entity.RegisterProperty("ContactPhoneExt", typeof(string), typeof(Company));
        public string ContactPhoneExt { get { return (string)GetValue(ContactPhoneExtProperty); } set { SetValue(ContactPhoneExtProperty, value); } }



        /// <summary>
        /// The Dge-prefixed fields form a second full set of company, address and contact strings
        /// alongside the first. Its contact fields are named FirstName, MiddleName, LastName and
        /// NameSuffix, unlike ContactFirst and its neighbours, and the set has no title field. Any
        /// code that maps one set onto the other has to pair these names by hand.
        /// </summary>
        public static readonly System.Windows.DependencyProperty DgeCompanyNameProperty = Entity.RegisterProperty("DgeCompanyName", typeof(string), typeof(Company));
        public string DgeCompanyName { get { return (string)GetValue(DgeCompanyNameProperty); } set { SetValue(DgeCompanyNameProperty, value); } }



        public static readonly System.Windows.DependencyProperty DgeTradeNameProperty = Entity.RegisterProperty("DgeTradeName", typeof(string), typeof(Company));
        public string DgeTradeName { get { return (string)GetValue(DgeTradeNameProperty); } set { SetValue(DgeTradeNameProperty, value); } }



        public static readonly System.Windows.DependencyProperty DgeEinProperty = Entity.RegisterProperty("DgeEin", typeof(string), typeof(Company));
        public string DgeEin { get { return (string)GetValue(DgeEinProperty); } set { SetValue(DgeEinProperty, value); } }



        public static readonly System.Windows.DependencyProperty DgeAddressLine1Property = Entity.RegisterProperty("DgeAddressLine1", typeof(string), typeof(Company));
        public string DgeAddressLine1 { get { return (string)GetValue(DgeAddressLine1Property); } set { SetValue(DgeAddressLine1Property, value); } }



        public static readonly System.Windows.DependencyProperty DgeAddressLine2Property = Entity.RegisterProperty("DgeAddressLine2", typeof(string), typeof(Company));
        public string DgeAddressLine2 { get { return (string)GetValue(DgeAddressLine2Property); } set { SetValue(DgeAddressLine2Property, value); } }



        public static readonly System.Windows.DependencyProperty DgeCityProperty = Entity.RegisterProperty("DgeCity", typeof(string), typeof(Company));
        public string DgeCity { get { return (string)GetValue(DgeCityProperty); } set { SetValue(DgeCityProperty, value); } }



        public static readonly System.Windows.DependencyProperty DgeStateProperty = Entity.RegisterProperty("DgeState", typeof(string), typeof(Company));
        public string DgeState { get { return (string)GetValue(DgeStateProperty); } set { SetValue(DgeStateProperty, value); } }



        public static readonly System.Windows.DependencyProperty DgeZipProperty = Entity.RegisterProperty("DgeZip", typeof(string), typeof(Company));
        public string DgeZip { get { return (string)GetValue(DgeZipProperty); } set { SetValue(DgeZipProperty, value); } }



        public static readonly System.Windows.DependencyProperty DgeContactFirstNameProperty = Entity.RegisterProperty("DgeContactFirstName", typeof(string), typeof(Company));
        public string DgeContactFirstName { get { return (string)GetValue(DgeContactFirstNameProperty); } set { SetValue(DgeContactFirstNameProperty, value); } }



        public static readonly System.Windows.DependencyProperty DgeContactMiddleNameProperty = Entity.RegisterProperty("DgeContactMiddleName", typeof(string), typeof(Company));
        public string DgeContactMiddleName { get { return (string)GetValue(DgeContactMiddleNameProperty); } set { SetValue(DgeContactMiddleNameProperty, value); } }



        public static readonly System.Windows.DependencyProperty DgeContactLastNameProperty = Entity.RegisterProperty("DgeContactLastName", typeof(string), typeof(Company));
        public string DgeContactLastName { get { return (string)GetValue(DgeContactLastNameProperty); } set { SetValue(DgeContactLastNameProperty, value); } }



        public static readonly System.Windows.DependencyProperty DgeContactNameSuffixProperty = Entity.RegisterProperty("DgeContactNameSuffix", typeof(string), typeof(Company));
        public string DgeContactNameSuffix { get { return (string)GetValue(DgeContactNameSuffixProperty); } set { SetValue(DgeContactNameSuffixProperty, value); } }



        public static readonly System.Windows.DependencyProperty DgeContactPhoneProperty = Entity.RegisterProperty("DgeContactPhone", typeof(string), typeof(Company));
        public string DgeContactPhone { get { return (string)GetValue(DgeContactPhoneProperty); } set { SetValue(DgeContactPhoneProperty, value); } }



        public static readonly System.Windows.DependencyProperty DgeContactPhoneExtProperty = Entity.RegisterProperty("DgeContactPhoneExt", typeof(string), typeof(Company));
        public string DgeContactPhoneExt { get { return (string)GetValue(DgeContactPhoneExtProperty); } set { SetValue(DgeContactPhoneExtProperty, value); } }



        /// <summary>
        /// DgeCountryCode, DgeForeignState and DgeForeignZip mirror the foreign address fields of
        /// the first set. They are plain strings with no cross-checks here.
        /// </summary>
        public static readonly System.Windows.DependencyProperty DgeCountryCodeProperty = Entity.RegisterProperty("DgeCountryCode", typeof(string), typeof(Company));
        public string DgeCountryCode { get { return (string)GetValue(DgeCountryCodeProperty); } set { SetValue(DgeCountryCodeProperty, value); } }



        public static readonly System.Windows.DependencyProperty DgeForeignStateProperty = Entity.RegisterProperty("DgeForeignState", typeof(string), typeof(Company));
        public string DgeForeignState { get { return (string)GetValue(DgeForeignStateProperty); } set { SetValue(DgeForeignStateProperty, value); } }



        public static readonly System.Windows.DependencyProperty DgeForeignZipProperty = Entity.RegisterProperty("DgeForeignZip", typeof(string), typeof(Company));
        public string DgeForeignZip { get { return (string)GetValue(DgeForeignZipProperty); } set { SetValue(DgeForeignZipProperty, value); } }



        /// <summary>
        /// Registered as bool? rather than bool, so this value has three states. ClearData resets
        /// it to null, which stays distinct from an explicit false. The getter casts with (bool?),
        /// which accepts the null that ClearData stores.
        /// </summary>
        public static readonly System.Windows.DependencyProperty HasForeignAddressesProperty = Entity.RegisterProperty("HasForeignAddresses", typeof(bool?), typeof(Company));
        public bool? HasForeignAddresses { get { return (bool?)GetValue(HasForeignAddressesProperty); } set { SetValue(HasForeignAddressesProperty, value); } }



        /// <summary>
        /// Unlike the nullable answers around it, this flag is a plain bool. It has no unset state,
        /// and ClearData resets it to false.
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsDesignatedGovernmentEntityProperty = Entity.RegisterProperty("IsDesignatedGovernmentEntity", typeof(bool), typeof(Company));
        public bool IsDesignatedGovernmentEntity { get { return (bool)GetValue(IsDesignatedGovernmentEntityProperty); } set { SetValue(IsDesignatedGovernmentEntityProperty, value); } }



        /// <summary>
        /// IsAggregatedAleGroupMember, IsSelfInsuredEmployer, IsAuthoritativeTransmittal and
        /// AreAllEmployeesIncluded are bool? as well. ClearData resets each of them to null, and
        /// Clone copies each as a nullable value, so an unanswered null survives a clone.
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsAggregatedAleGroupMemberProperty = Entity.RegisterProperty("IsAggregatedAleGroupMember", typeof(bool?), typeof(Company));
        public bool? IsAggregatedAleGroupMember { get { return (bool?)GetValue(IsAggregatedAleGroupMemberProperty); } set { SetValue(IsAggregatedAleGroupMemberProperty, value); } }



        public static readonly System.Windows.DependencyProperty IsSelfInsuredEmployerProperty = Entity.RegisterProperty("IsSelfInsuredEmployer", typeof(bool?), typeof(Company));
        public bool? IsSelfInsuredEmployer { get { return (bool?)GetValue(IsSelfInsuredEmployerProperty); } set { SetValue(IsSelfInsuredEmployerProperty, value); } }



        public static readonly System.Windows.DependencyProperty IsAuthoritativeTransmittalProperty = Entity.RegisterProperty("IsAuthoritativeTransmittal", typeof(bool?), typeof(Company));
        public bool? IsAuthoritativeTransmittal { get { return (bool?)GetValue(IsAuthoritativeTransmittalProperty); } set { SetValue(IsAuthoritativeTransmittalProperty, value); } }



        public static readonly System.Windows.DependencyProperty AreAllEmployeesIncludedProperty = Entity.RegisterProperty("AreAllEmployeesIncluded", typeof(bool?), typeof(Company));
        public bool? AreAllEmployeesIncluded { get { return (bool?)GetValue(AreAllEmployeesIncludedProperty); } set { SetValue(AreAllEmployeesIncludedProperty, value); } }



        /// <summary>
        /// A count held as a string. Unlike the employee counts, it is not parsed anywhere in this
        /// class, so any text, including text that is not a number, is stored and cloned unchanged.
        /// </summary>
        public static readonly System.Windows.DependencyProperty TotalNumberOfFormsFiledProperty = Entity.RegisterProperty("TotalNumberOfFormsFiled", typeof(string), typeof(Company));
        public string TotalNumberOfFormsFiled { get { return (string)GetValue(TotalNumberOfFormsFiledProperty); } set { SetValue(TotalNumberOfFormsFiledProperty, value); } }



        /// <summary>
        /// The offer-method flags that follow are plain bools that reset to false.
        /// HasCoeQualifyingOfferMethodTransitionRelief and HasCoeSection4980HTransitionRelief also
        /// appear as keys in VersionOverrideProperties, with false as their value there.
        /// </summary>
        public static readonly System.Windows.DependencyProperty HasCoeQualifyingOfferMethodProperty = Entity.RegisterProperty("HasCoeQualifyingOfferMethod", typeof(bool), typeof(Company));
        public bool HasCoeQualifyingOfferMethod { get { return (bool)GetValue(HasCoeQualifyingOfferMethodProperty); } set { SetValue(HasCoeQualifyingOfferMethodProperty, value); } }



        public static readonly System.Windows.DependencyProperty HasCoeQualifyingOfferMethodTransitionReliefProperty = Entity.RegisterProperty("HasCoeQualifyingOfferMethodTransitionRelief", typeof(bool), typeof(Company));
        public bool HasCoeQualifyingOfferMethodTransitionRelief { get { return (bool)GetValue(HasCoeQualifyingOfferMethodTransitionReliefProperty); } set { SetValue(HasCoeQualifyingOfferMethodTransitionReliefProperty, value); } }



        public static readonly System.Windows.DependencyProperty HasCoeSection4980HTransitionReliefProperty = Entity.RegisterProperty("HasCoeSection4980HTransitionRelief", typeof(bool), typeof(Company));
        public bool HasCoeSection4980HTransitionRelief { get { return (bool)GetValue(HasCoeSection4980HTransitionReliefProperty); } set { SetValue(HasCoeSection4980HTransitionReliefProperty, value); } }



        /// <summary>
        /// A plain bool like the other offer flags. Unlike the two transition-relief flags, it has
        /// no entry in VersionOverrideProperties.
        /// </summary>
        public static readonly System.Windows.DependencyProperty HasCoe98PctOfferMethodProperty = Entity.RegisterProperty("HasCoe98PctOfferMethod", typeof(bool), typeof(Company));
        public bool HasCoe98PctOfferMethod { get { return (bool)GetValue(HasCoe98PctOfferMethodProperty); } set { SetValue(HasCoe98PctOfferMethodProperty, value); } }



        /// <summary>
        /// The AllYear group has the same five properties as each month, in the same order.
        /// getMonthValues("AllYear") reads it, and getReconciledMonthValues then applies it to
        /// every month. A true box here forces the month to true. A false box leaves the month's
        /// own value in place.
        /// </summary>
        public static readonly System.Windows.DependencyProperty AllYearMinCovOfferProperty = Entity.RegisterProperty("AllYearMinCovOffer", typeof(bool), typeof(Company));
        public bool AllYearMinCovOffer { get { return (bool)GetValue(AllYearMinCovOfferProperty); } set { SetValue(AllYearMinCovOfferProperty, value); } }



        /// <summary>
        /// Stored as text and parsed only when GetAllMonthValues runs. Any non-empty string here
        /// counts as set and replaces all twelve monthly values, even if it fails to parse. For
        /// example, "abc" yields Value 0, IsSet true and IsValid false in every month.
        /// </summary>
        public static readonly System.Windows.DependencyProperty AllYearFullTimeEmpCountProperty = Entity.RegisterProperty("AllYearFullTimeEmpCount", typeof(string), typeof(Company));
        public string AllYearFullTimeEmpCount { get { return (string)GetValue(AllYearFullTimeEmpCountProperty); } set { SetValue(AllYearFullTimeEmpCountProperty, value); } }



        /// <summary>
        /// Handled like the full-time count. A non-empty string is set and replaces TotalEmpCount
        /// in Jan through Dec, whether or not it parsed. An empty string leaves each month's own
        /// total in place.
        /// </summary>
        public static readonly System.Windows.DependencyProperty AllYearTotalEmpCountProperty = Entity.RegisterProperty("AllYearTotalEmpCount", typeof(string), typeof(Company));
        public string AllYearTotalEmpCount { get { return (string)GetValue(AllYearTotalEmpCountProperty); } set { SetValue(AllYearTotalEmpCountProperty, value); } }



        /// <summary>
        /// Only a true value here changes the months. When it is false, a month whose own
        /// AggregatedGroup is true stays true.
        /// </summary>
        public static readonly System.Windows.DependencyProperty AllYearAggregatedGroupProperty = Entity.RegisterProperty("AllYearAggregatedGroup", typeof(bool), typeof(Company));
        public bool AllYearAggregatedGroup { get { return (bool)GetValue(AllYearAggregatedGroupProperty); } set { SetValue(AllYearAggregatedGroupProperty, value); } }



        /// <summary>
        /// Null or empty means not set. Any other string is copied unchanged over every month's
        /// SafeHarbor, with no check of its contents. Its reset value is one of the entries in
        /// VersionOverrideProperties.
        /// </summary>
        public static readonly System.Windows.DependencyProperty AllYearSafeHarborProperty = Entity.RegisterProperty("AllYearSafeHarbor", typeof(string), typeof(Company));
        public string AllYearSafeHarbor { get { return (string)GetValue(AllYearSafeHarborProperty); } set { SetValue(AllYearSafeHarborProperty, value); } }



        /// <summary>
        /// Each month from here to Dec repeats the AllYear layout of five registrations.
        /// getMonthValues reaches them only by joining the prefix it is given with a suffix, as in
        /// "Jan" + "MinCovOffer". A monthly property renamed without keeping that
        /// prefix-plus-suffix form would no longer match the name that lookup builds.
        /// </summary>
        public static readonly System.Windows.DependencyProperty JanMinCovOfferProperty = Entity.RegisterProperty("JanMinCovOffer", typeof(bool), typeof(Company));
        public bool JanMinCovOffer { get { return (bool)GetValue(JanMinCovOfferProperty); } set { SetValue(JanMinCovOfferProperty, value); } }



        /// <summary>
        /// Kept as a string. getMonthValues turns it into an int plus IsSet and IsValid flags. For
        /// example, "25" becomes Value 25 with IsSet and IsValid both true, and "" becomes Value 0
        /// with both flags false.
        /// </summary>
        public static readonly System.Windows.DependencyProperty JanFullTimeEmpCountProperty = Entity.RegisterProperty("JanFullTimeEmpCount", typeof(string), typeof(Company));
        public string JanFullTimeEmpCount { get { return (string)GetValue(JanFullTimeEmpCountProperty); } set { SetValue(JanFullTimeEmpCountProperty, value); } }



        public static readonly System.Windows.DependencyProperty JanTotalEmpCountProperty = Entity.RegisterProperty("JanTotalEmpCount", typeof(string), typeof(Company));
        public string JanTotalEmpCount { get { return (string)GetValue(JanTotalEmpCountProperty); } set { SetValue(JanTotalEmpCountProperty, value); } }



        public static readonly System.Windows.DependencyProperty JanAggregatedGroupProperty = Entity.RegisterProperty("JanAggregatedGroup", typeof(bool), typeof(Company));
        public bool JanAggregatedGroup { get { return (bool)GetValue(JanAggregatedGroupProperty); } set { SetValue(JanAggregatedGroupProperty, value); } }



        /// <summary>
        /// One of the twelve monthly SafeHarbor strings listed in VersionOverrideProperties. When
        /// AllYearSafeHarbor is non-empty, GetAllMonthValues ignores the value here and reports the
        /// AllYear string for January instead.
        /// </summary>
        public static readonly System.Windows.DependencyProperty JanSafeHarborProperty = Entity.RegisterProperty("JanSafeHarbor", typeof(string), typeof(Company));
        public string JanSafeHarbor { get { return (string)GetValue(JanSafeHarborProperty); } set { SetValue(JanSafeHarborProperty, value); } }



        /// <summary>
        /// Feb through Dec follow the Jan layout exactly. Each block's prefix must be one of the
        /// literal strings GetAllMonthValues passes, from "Jan" to "Dec".
        /// </summary>
        public static readonly System.Windows.DependencyProperty FebMinCovOfferProperty = Entity.RegisterProperty("FebMinCovOffer", typeof(bool), typeof(Company));
        public bool FebMinCovOffer { get { return (bool)GetValue(FebMinCovOfferProperty); } set { SetValue(FebMinCovOfferProperty, value); } }



        public static readonly System.Windows.DependencyProperty FebFullTimeEmpCountProperty = Entity.RegisterProperty("FebFullTimeEmpCount", typeof(string), typeof(Company));
        public string FebFullTimeEmpCount { get { return (string)GetValue(FebFullTimeEmpCountProperty); } set { SetValue(FebFullTimeEmpCountProperty, value); } }



        public static readonly System.Windows.DependencyProperty FebTotalEmpCountProperty = Entity.RegisterProperty("FebTotalEmpCount", typeof(string), typeof(Company));
        public string FebTotalEmpCount { get { return (string)GetValue(FebTotalEmpCountProperty); } set { SetValue(FebTotalEmpCountProperty, value); } }



        public static readonly System.Windows.DependencyProperty FebAggregatedGroupProperty = Entity.RegisterProperty("FebAggregatedGroup", typeof(bool), typeof(Company));
        public bool FebAggregatedGroup { get { return (bool)GetValue(FebAggregatedGroupProperty); } set { SetValue(FebAggregatedGroupProperty, value); } }



        public static readonly System.Windows.DependencyProperty FebSafeHarborProperty = Entity.RegisterProperty("FebSafeHarbor", typeof(string), typeof(Company));
        public string FebSafeHarbor { get { return (string)GetValue(FebSafeHarborProperty); } set { SetValue(FebSafeHarborProperty, value); } }



        public static readonly System.Windows.DependencyProperty MarMinCovOfferProperty = Entity.RegisterProperty("MarMinCovOffer", typeof(bool), typeof(Company));
        public bool MarMinCovOffer { get { return (bool)GetValue(MarMinCovOfferProperty); } set { SetValue(MarMinCovOfferProperty, value); } }



        public static readonly System.Windows.DependencyProperty MarFullTimeEmpCountProperty = Entity.RegisterProperty("MarFullTimeEmpCount", typeof(string), typeof(Company));
        public string MarFullTimeEmpCount { get { return (string)GetValue(MarFullTimeEmpCountProperty); } set { SetValue(MarFullTimeEmpCountProperty, value); } }



        public static readonly System.Windows.DependencyProperty MarTotalEmpCountProperty = Entity.RegisterProperty("MarTotalEmpCount", typeof(string), typeof(Company));
        public string MarTotalEmpCount { get { return (string)GetValue(MarTotalEmpCountProperty); } set { SetValue(MarTotalEmpCountProperty, value); } }



        public static readonly System.Windows.DependencyProperty MarAggregatedGroupProperty = Entity.RegisterProperty("MarAggregatedGroup", typeof(bool), typeof(Company));
        public bool MarAggregatedGroup { get { return (bool)GetValue(MarAggregatedGroupProperty); } set { SetValue(MarAggregatedGroupProperty, value); } }



        public static readonly System.Windows.DependencyProperty MarSafeHarborProperty = Entity.RegisterProperty("MarSafeHarbor", typeof(string), typeof(Company));
        public string MarSafeHarbor { get { return (string)GetValue(MarSafeHarborProperty); } set { SetValue(MarSafeHarborProperty, value); } }



        public static readonly System.Windows.DependencyProperty AprMinCovOfferProperty = Entity.RegisterProperty("AprMinCovOffer", typeof(bool), typeof(Company));
        public bool AprMinCovOffer { get { return (bool)GetValue(AprMinCovOfferProperty); } set { SetValue(AprMinCovOfferProperty, value); } }



        public static readonly System.Windows.DependencyProperty AprFullTimeEmpCountProperty = Entity.RegisterProperty("AprFullTimeEmpCount", typeof(string), typeof(Company));
        public string AprFullTimeEmpCount { get { return (string)GetValue(AprFullTimeEmpCountProperty); } set { SetValue(AprFullTimeEmpCountProperty, value); } }



        public static readonly System.Windows.DependencyProperty AprTotalEmpCountProperty = Entity.RegisterProperty("AprTotalEmpCount", typeof(string), typeof(Company));
        public string AprTotalEmpCount { get { return (string)GetValue(AprTotalEmpCountProperty); } set { SetValue(AprTotalEmpCountProperty, value); } }



        public static readonly System.Windows.DependencyProperty AprAggregatedGroupProperty = Entity.RegisterProperty("AprAggregatedGroup", typeof(bool), typeof(Company));
        public bool AprAggregatedGroup { get { return (bool)GetValue(AprAggregatedGroupProperty); } set { SetValue(AprAggregatedGroupProperty, value); } }



        public static readonly System.Windows.DependencyProperty AprSafeHarborProperty = Entity.RegisterProperty("AprSafeHarbor", typeof(string), typeof(Company));
        public string AprSafeHarbor { get { return (string)GetValue(AprSafeHarborProperty); } set { SetValue(AprSafeHarborProperty, value); } }



        public static readonly System.Windows.DependencyProperty MayMinCovOfferProperty = Entity.RegisterProperty("MayMinCovOffer", typeof(bool), typeof(Company));
        public bool MayMinCovOffer { get { return (bool)GetValue(MayMinCovOfferProperty); } set { SetValue(MayMinCovOfferProperty, value); } }



        public static readonly System.Windows.DependencyProperty MayFullTimeEmpCountProperty = Entity.RegisterProperty("MayFullTimeEmpCount", typeof(string), typeof(Company));
        public string MayFullTimeEmpCount { get { return (string)GetValue(MayFullTimeEmpCountProperty); } set { SetValue(MayFullTimeEmpCountProperty, value); } }



        public static readonly System.Windows.DependencyProperty MayTotalEmpCountProperty = Entity.RegisterProperty("MayTotalEmpCount", typeof(string), typeof(Company));
        public string MayTotalEmpCount { get { return (string)GetValue(MayTotalEmpCountProperty); } set { SetValue(MayTotalEmpCountProperty, value); } }



        public static readonly System.Windows.DependencyProperty MayAggregatedGroupProperty = Entity.RegisterProperty("MayAggregatedGroup", typeof(bool), typeof(Company));
        public bool MayAggregatedGroup { get { return (bool)GetValue(MayAggregatedGroupProperty); } set { SetValue(MayAggregatedGroupProperty, value); } }



        public static readonly System.Windows.DependencyProperty MaySafeHarborProperty = Entity.RegisterProperty("MaySafeHarbor", typeof(string), typeof(Company));
        public string MaySafeHarbor { get { return (string)GetValue(MaySafeHarborProperty); } set { SetValue(MaySafeHarborProperty, value); } }



        public static readonly System.Windows.DependencyProperty JunMinCovOfferProperty = Entity.RegisterProperty("JunMinCovOffer", typeof(bool), typeof(Company));
        public bool JunMinCovOffer { get { return (bool)GetValue(JunMinCovOfferProperty); } set { SetValue(JunMinCovOfferProperty, value); } }



        public static readonly System.Windows.DependencyProperty JunFullTimeEmpCountProperty = Entity.RegisterProperty("JunFullTimeEmpCount", typeof(string), typeof(Company));
        public string JunFullTimeEmpCount { get { return (string)GetValue(JunFullTimeEmpCountProperty); } set { SetValue(JunFullTimeEmpCountProperty, value); } }



        public static readonly System.Windows.DependencyProperty JunTotalEmpCountProperty = Entity.RegisterProperty("JunTotalEmpCount", typeof(string), typeof(Company));
        public string JunTotalEmpCount { get { return (string)GetValue(JunTotalEmpCountProperty); } set { SetValue(JunTotalEmpCountProperty, value); } }



        public static readonly System.Windows.DependencyProperty JunAggregatedGroupProperty = Entity.RegisterProperty("JunAggregatedGroup", typeof(bool), typeof(Company));
        public bool JunAggregatedGroup { get { return (bool)GetValue(JunAggregatedGroupProperty); } set { SetValue(JunAggregatedGroupProperty, value); } }



        public static readonly System.Windows.DependencyProperty JunSafeHarborProperty = Entity.RegisterProperty("JunSafeHarbor", typeof(string), typeof(Company));
        public string JunSafeHarbor { get { return (string)GetValue(JunSafeHarborProperty); } set { SetValue(JunSafeHarborProperty, value); } }



        /// <summary>
        /// July's five values are read and reconciled on their own. A change in another month never
        /// affects them; only the AllYear group does.
        /// </summary>
        public static readonly System.Windows.DependencyProperty JulMinCovOfferProperty = Entity.RegisterProperty("JulMinCovOffer", typeof(bool), typeof(Company));
        public bool JulMinCovOffer { get { return (bool)GetValue(JulMinCovOfferProperty); } set { SetValue(JulMinCovOfferProperty, value); } }



        public static readonly System.Windows.DependencyProperty JulFullTimeEmpCountProperty = Entity.RegisterProperty("JulFullTimeEmpCount", typeof(string), typeof(Company));
        public string JulFullTimeEmpCount { get { return (string)GetValue(JulFullTimeEmpCountProperty); } set { SetValue(JulFullTimeEmpCountProperty, value); } }



        public static readonly System.Windows.DependencyProperty JulTotalEmpCountProperty = Entity.RegisterProperty("JulTotalEmpCount", typeof(string), typeof(Company));
        public string JulTotalEmpCount { get { return (string)GetValue(JulTotalEmpCountProperty); } set { SetValue(JulTotalEmpCountProperty, value); } }



        public static readonly System.Windows.DependencyProperty JulAggregatedGroupProperty = Entity.RegisterProperty("JulAggregatedGroup", typeof(bool), typeof(Company));
        public bool JulAggregatedGroup { get { return (bool)GetValue(JulAggregatedGroupProperty); } set { SetValue(JulAggregatedGroupProperty, value); } }



        public static readonly System.Windows.DependencyProperty JulSafeHarborProperty = Entity.RegisterProperty("JulSafeHarbor", typeof(string), typeof(Company));
        public string JulSafeHarbor { get { return (string)GetValue(JulSafeHarborProperty); } set { SetValue(JulSafeHarborProperty, value); } }



        public static readonly System.Windows.DependencyProperty AugMinCovOfferProperty = Entity.RegisterProperty("AugMinCovOffer", typeof(bool), typeof(Company));
        public bool AugMinCovOffer { get { return (bool)GetValue(AugMinCovOfferProperty); } set { SetValue(AugMinCovOfferProperty, value); } }



        public static readonly System.Windows.DependencyProperty AugFullTimeEmpCountProperty = Entity.RegisterProperty("AugFullTimeEmpCount", typeof(string), typeof(Company));
        public string AugFullTimeEmpCount { get { return (string)GetValue(AugFullTimeEmpCountProperty); } set { SetValue(AugFullTimeEmpCountProperty, value); } }



        public static readonly System.Windows.DependencyProperty AugTotalEmpCountProperty = Entity.RegisterProperty("AugTotalEmpCount", typeof(string), typeof(Company));
        public string AugTotalEmpCount { get { return (string)GetValue(AugTotalEmpCountProperty); } set { SetValue(AugTotalEmpCountProperty, value); } }



        public static readonly System.Windows.DependencyProperty AugAggregatedGroupProperty = Entity.RegisterProperty("AugAggregatedGroup", typeof(bool), typeof(Company));
        public bool AugAggregatedGroup { get { return (bool)GetValue(AugAggregatedGroupProperty); } set { SetValue(AugAggregatedGroupProperty, value); } }



        public static readonly System.Windows.DependencyProperty AugSafeHarborProperty = Entity.RegisterProperty("AugSafeHarbor", typeof(string), typeof(Company));
        public string AugSafeHarbor { get { return (string)GetValue(AugSafeHarborProperty); } set { SetValue(AugSafeHarborProperty, value); } }



        public static readonly System.Windows.DependencyProperty SepMinCovOfferProperty = Entity.RegisterProperty("SepMinCovOffer", typeof(bool), typeof(Company));
        public bool SepMinCovOffer { get { return (bool)GetValue(SepMinCovOfferProperty); } set { SetValue(SepMinCovOfferProperty, value); } }



        public static readonly System.Windows.DependencyProperty SepFullTimeEmpCountProperty = Entity.RegisterProperty("SepFullTimeEmpCount", typeof(string), typeof(Company));
        public string SepFullTimeEmpCount { get { return (string)GetValue(SepFullTimeEmpCountProperty); } set { SetValue(SepFullTimeEmpCountProperty, value); } }



        public static readonly System.Windows.DependencyProperty SepTotalEmpCountProperty = Entity.RegisterProperty("SepTotalEmpCount", typeof(string), typeof(Company));
        public string SepTotalEmpCount { get { return (string)GetValue(SepTotalEmpCountProperty); } set { SetValue(SepTotalEmpCountProperty, value); } }



        public static readonly System.Windows.DependencyProperty SepAggregatedGroupProperty = Entity.RegisterProperty("SepAggregatedGroup", typeof(bool), typeof(Company));
        public bool SepAggregatedGroup { get { return (bool)GetValue(SepAggregatedGroupProperty); } set { SetValue(SepAggregatedGroupProperty, value); } }



        public static readonly System.Windows.DependencyProperty SepSafeHarborProperty = Entity.RegisterProperty("SepSafeHarbor", typeof(string), typeof(Company));
        public string SepSafeHarbor { get { return (string)GetValue(SepSafeHarborProperty); } set { SetValue(SepSafeHarborProperty, value); } }



        public static readonly System.Windows.DependencyProperty OctMinCovOfferProperty = Entity.RegisterProperty("OctMinCovOffer", typeof(bool), typeof(Company));
        public bool OctMinCovOffer { get { return (bool)GetValue(OctMinCovOfferProperty); } set { SetValue(OctMinCovOfferProperty, value); } }



        public static readonly System.Windows.DependencyProperty OctFullTimeEmpCountProperty = Entity.RegisterProperty("OctFullTimeEmpCount", typeof(string), typeof(Company));
        public string OctFullTimeEmpCount { get { return (string)GetValue(OctFullTimeEmpCountProperty); } set { SetValue(OctFullTimeEmpCountProperty, value); } }



        public static readonly System.Windows.DependencyProperty OctTotalEmpCountProperty = Entity.RegisterProperty("OctTotalEmpCount", typeof(string), typeof(Company));
        public string OctTotalEmpCount { get { return (string)GetValue(OctTotalEmpCountProperty); } set { SetValue(OctTotalEmpCountProperty, value); } }



        public static readonly System.Windows.DependencyProperty OctAggregatedGroupProperty = Entity.RegisterProperty("OctAggregatedGroup", typeof(bool), typeof(Company));
        public bool OctAggregatedGroup { get { return (bool)GetValue(OctAggregatedGroupProperty); } set { SetValue(OctAggregatedGroupProperty, value); } }



        public static readonly System.Windows.DependencyProperty OctSafeHarborProperty = Entity.RegisterProperty("OctSafeHarbor", typeof(string), typeof(Company));
        public string OctSafeHarbor { get { return (string)GetValue(OctSafeHarborProperty); } set { SetValue(OctSafeHarborProperty, value); } }



        public static readonly System.Windows.DependencyProperty NovMinCovOfferProperty = Entity.RegisterProperty("NovMinCovOffer", typeof(bool), typeof(Company));
        public bool NovMinCovOffer { get { return (bool)GetValue(NovMinCovOfferProperty); } set { SetValue(NovMinCovOfferProperty, value); } }



        public static readonly System.Windows.DependencyProperty NovFullTimeEmpCountProperty = Entity.RegisterProperty("NovFullTimeEmpCount", typeof(string), typeof(Company));
        public string NovFullTimeEmpCount { get { return (string)GetValue(NovFullTimeEmpCountProperty); } set { SetValue(NovFullTimeEmpCountProperty, value); } }



        public static readonly System.Windows.DependencyProperty NovTotalEmpCountProperty = Entity.RegisterProperty("NovTotalEmpCount", typeof(string), typeof(Company));
        public string NovTotalEmpCount { get { return (string)GetValue(NovTotalEmpCountProperty); } set { SetValue(NovTotalEmpCountProperty, value); } }



        public static readonly System.Windows.DependencyProperty NovAggregatedGroupProperty = Entity.RegisterProperty("NovAggregatedGroup", typeof(bool), typeof(Company));
        public bool NovAggregatedGroup { get { return (bool)GetValue(NovAggregatedGroupProperty); } set { SetValue(NovAggregatedGroupProperty, value); } }



        public static readonly System.Windows.DependencyProperty NovSafeHarborProperty = Entity.RegisterProperty("NovSafeHarbor", typeof(string), typeof(Company));
        public string NovSafeHarbor { get { return (string)GetValue(NovSafeHarborProperty); } set { SetValue(NovSafeHarborProperty, value); } }



        /// <summary>
        /// Dec is the last block GetAllMonthValues reads. To add a field to the monthly layout,
        /// register it in all thirteen blocks (AllYear plus twelve months), then extend ClearData,
        /// Clone and getMonthValues to match.
        /// </summary>
        public static readonly System.Windows.DependencyProperty DecMinCovOfferProperty = Entity.RegisterProperty("DecMinCovOffer", typeof(bool), typeof(Company));
        public bool DecMinCovOffer { get { return (bool)GetValue(DecMinCovOfferProperty); } set { SetValue(DecMinCovOfferProperty, value); } }



        public static readonly System.Windows.DependencyProperty DecFullTimeEmpCountProperty = Entity.RegisterProperty("DecFullTimeEmpCount", typeof(string), typeof(Company));
        public string DecFullTimeEmpCount { get { return (string)GetValue(DecFullTimeEmpCountProperty); } set { SetValue(DecFullTimeEmpCountProperty, value); } }



        public static readonly System.Windows.DependencyProperty DecTotalEmpCountProperty = Entity.RegisterProperty("DecTotalEmpCount", typeof(string), typeof(Company));
        public string DecTotalEmpCount { get { return (string)GetValue(DecTotalEmpCountProperty); } set { SetValue(DecTotalEmpCountProperty, value); } }



        public static readonly System.Windows.DependencyProperty DecAggregatedGroupProperty = Entity.RegisterProperty("DecAggregatedGroup", typeof(bool), typeof(Company));
        public bool DecAggregatedGroup { get { return (bool)GetValue(DecAggregatedGroupProperty); } set { SetValue(DecAggregatedGroupProperty, value); } }



        public static readonly System.Windows.DependencyProperty DecSafeHarborProperty = Entity.RegisterProperty("DecSafeHarbor", typeof(string), typeof(Company));
        public string DecSafeHarbor { get { return (string)GetValue(DecSafeHarborProperty); } set { SetValue(DecSafeHarborProperty, value); } }



        /// <summary>
        /// Calls the overridden ClearData so that every registered property holds a value assigned
        /// by this class before the object is used. The non-nullable bool getters then unbox values
        /// that ClearData stored as false.
        /// </summary>
        public Company() { ClearData(); }
        /// <summary>
        /// Returns a fixed true for this class, whatever its property values are.
        /// </summary>
        public override bool Is1094ChangePossible { get { return true; } }	//Override from Prototypes Company
        /// <summary>
        /// Returns Ein directly, so it is an empty string after ClearData and follows every later
        /// change to Ein.
        /// </summary>
        public override string VisualId { get { return Ein; } }

        /// <summary>
        /// Resets each registered property: strings to "", plain bools to false and nullable bools
        /// to null. EntityId is left untouched, unlike in Clone, so clearing keeps the same
        /// EntityId. A property missing from this list would keep whatever value it held before the
        /// call, and a new instance would leave it unassigned by this class.
        /// </summary>
        public override void ClearData() {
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
            // The nullable answers go back to null, not false, so after a reset they read as unset
            // rather than as an explicit no.
            HasForeignAddresses = null;
            // IsDesignatedGovernmentEntity is a plain bool, so false is its only possible reset
            // value.
            IsDesignatedGovernmentEntity = false;
            IsAggregatedAleGroupMember = null;
            IsSelfInsuredEmployer = null;
            IsAuthoritativeTransmittal = null;
            AreAllEmployeesIncluded = null;
            TotalNumberOfFormsFiled = "";
            HasCoeQualifyingOfferMethod = false;
            HasCoeQualifyingOfferMethodTransitionRelief = false;
            HasCoeSection4980HTransitionRelief = false;
            HasCoe98PctOfferMethod = false;
            // The AllYear and monthly groups are cleared in the same five-field order as they are
            // registered. Afterwards the empty count strings give IsSet false in getMonthValues,
            // and the false AllYear boxes override no month.
            AllYearMinCovOffer = false;
            AllYearFullTimeEmpCount = "";
            AllYearTotalEmpCount = "";
            AllYearAggregatedGroup = false;
            AllYearSafeHarbor = "";
            JanMinCovOffer = false;
            JanFullTimeEmpCount = "";
            JanTotalEmpCount = "";
            JanAggregatedGroup = false;
            JanSafeHarbor = "";
            FebMinCovOffer = false;
            FebFullTimeEmpCount = "";
            FebTotalEmpCount = "";
            FebAggregatedGroup = false;
            FebSafeHarbor = "";
            MarMinCovOffer = false;
            MarFullTimeEmpCount = "";
            MarTotalEmpCount = "";
            MarAggregatedGroup = false;
            MarSafeHarbor = "";
            AprMinCovOffer = false;
            AprFullTimeEmpCount = "";
            AprTotalEmpCount = "";
            AprAggregatedGroup = false;
            AprSafeHarbor = "";
            MayMinCovOffer = false;
            MayFullTimeEmpCount = "";
            MayTotalEmpCount = "";
            MayAggregatedGroup = false;
            MaySafeHarbor = "";
            JunMinCovOffer = false;
            JunFullTimeEmpCount = "";
            JunTotalEmpCount = "";
            JunAggregatedGroup = false;
            JunSafeHarbor = "";
            JulMinCovOffer = false;
            JulFullTimeEmpCount = "";
            JulTotalEmpCount = "";
            JulAggregatedGroup = false;
            JulSafeHarbor = "";
            AugMinCovOffer = false;
            AugFullTimeEmpCount = "";
            AugTotalEmpCount = "";
            AugAggregatedGroup = false;
            AugSafeHarbor = "";
            SepMinCovOffer = false;
            SepFullTimeEmpCount = "";
            SepTotalEmpCount = "";
            SepAggregatedGroup = false;
            SepSafeHarbor = "";
            OctMinCovOffer = false;
            OctFullTimeEmpCount = "";
            OctTotalEmpCount = "";
            OctAggregatedGroup = false;
            OctSafeHarbor = "";
            NovMinCovOffer = false;
            NovFullTimeEmpCount = "";
            NovTotalEmpCount = "";
            NovAggregatedGroup = false;
            NovSafeHarbor = "";
            DecMinCovOffer = false;
            DecFullTimeEmpCount = "";
            DecTotalEmpCount = "";
            DecAggregatedGroup = false;
            DecSafeHarbor = "";
        }

        /// <summary>
        /// Copies EntityId and every registered value from original into this instance, one
        /// assignment per property. The cast throws InvalidCastException unless original is this
        /// Company type. A null original passes the cast and then fails with NullReferenceException
        /// at c.EntityId. Strings are immutable and the other values are value types, so later
        /// edits to either object do not show up in the other.
        /// </summary>
        public override void Clone(Entity original) {
            var c = (Company) original;
            
            // EntityId is copied first. ClearData never resets it, so Clone is the only method
            // shown here that changes it.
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
            // Nullable answers are copied as they are, so a null on the original stays null on the
            // copy.
            HasForeignAddresses = c.HasForeignAddresses;
            IsDesignatedGovernmentEntity = c.IsDesignatedGovernmentEntity;
            IsAggregatedAleGroupMember = c.IsAggregatedAleGroupMember;
            IsSelfInsuredEmployer = c.IsSelfInsuredEmployer;
            IsAuthoritativeTransmittal = c.IsAuthoritativeTransmittal;
            AreAllEmployeesIncluded = c.AreAllEmployeesIncluded;
            TotalNumberOfFormsFiled = c.TotalNumberOfFormsFiled;
            HasCoeQualifyingOfferMethod = c.HasCoeQualifyingOfferMethod;
            HasCoeQualifyingOfferMethodTransitionRelief = c.HasCoeQualifyingOfferMethodTransitionRelief;
            HasCoeSection4980HTransitionRelief = c.HasCoeSection4980HTransitionRelief;
            HasCoe98PctOfferMethod = c.HasCoe98PctOfferMethod;
            // The AllYear and monthly groups are copied field by field. A monthly property left
            // out of this list would keep whatever value this instance held before Clone was
            // called.
            AllYearMinCovOffer = c.AllYearMinCovOffer;
            AllYearFullTimeEmpCount = c.AllYearFullTimeEmpCount;
            AllYearTotalEmpCount = c.AllYearTotalEmpCount;
            AllYearAggregatedGroup = c.AllYearAggregatedGroup;
            AllYearSafeHarbor = c.AllYearSafeHarbor;
            JanMinCovOffer = c.JanMinCovOffer;
            JanFullTimeEmpCount = c.JanFullTimeEmpCount;
            JanTotalEmpCount = c.JanTotalEmpCount;
            JanAggregatedGroup = c.JanAggregatedGroup;
            JanSafeHarbor = c.JanSafeHarbor;
            FebMinCovOffer = c.FebMinCovOffer;
            FebFullTimeEmpCount = c.FebFullTimeEmpCount;
            FebTotalEmpCount = c.FebTotalEmpCount;
            FebAggregatedGroup = c.FebAggregatedGroup;
            FebSafeHarbor = c.FebSafeHarbor;
            MarMinCovOffer = c.MarMinCovOffer;
            MarFullTimeEmpCount = c.MarFullTimeEmpCount;
            MarTotalEmpCount = c.MarTotalEmpCount;
            MarAggregatedGroup = c.MarAggregatedGroup;
            MarSafeHarbor = c.MarSafeHarbor;
            AprMinCovOffer = c.AprMinCovOffer;
            AprFullTimeEmpCount = c.AprFullTimeEmpCount;
            AprTotalEmpCount = c.AprTotalEmpCount;
            AprAggregatedGroup = c.AprAggregatedGroup;
            AprSafeHarbor = c.AprSafeHarbor;
            MayMinCovOffer = c.MayMinCovOffer;
            MayFullTimeEmpCount = c.MayFullTimeEmpCount;
            MayTotalEmpCount = c.MayTotalEmpCount;
            MayAggregatedGroup = c.MayAggregatedGroup;
            MaySafeHarbor = c.MaySafeHarbor;
            JunMinCovOffer = c.JunMinCovOffer;
            JunFullTimeEmpCount = c.JunFullTimeEmpCount;
            JunTotalEmpCount = c.JunTotalEmpCount;
            JunAggregatedGroup = c.JunAggregatedGroup;
            JunSafeHarbor = c.JunSafeHarbor;
            JulMinCovOffer = c.JulMinCovOffer;
            JulFullTimeEmpCount = c.JulFullTimeEmpCount;
            JulTotalEmpCount = c.JulTotalEmpCount;
            JulAggregatedGroup = c.JulAggregatedGroup;
            JulSafeHarbor = c.JulSafeHarbor;
            AugMinCovOffer = c.AugMinCovOffer;
            AugFullTimeEmpCount = c.AugFullTimeEmpCount;
            AugTotalEmpCount = c.AugTotalEmpCount;
            AugAggregatedGroup = c.AugAggregatedGroup;
            AugSafeHarbor = c.AugSafeHarbor;
            SepMinCovOffer = c.SepMinCovOffer;
            SepFullTimeEmpCount = c.SepFullTimeEmpCount;
            SepTotalEmpCount = c.SepTotalEmpCount;
            SepAggregatedGroup = c.SepAggregatedGroup;
            SepSafeHarbor = c.SepSafeHarbor;
            OctMinCovOffer = c.OctMinCovOffer;
            OctFullTimeEmpCount = c.OctFullTimeEmpCount;
            OctTotalEmpCount = c.OctTotalEmpCount;
            OctAggregatedGroup = c.OctAggregatedGroup;
            OctSafeHarbor = c.OctSafeHarbor;
            NovMinCovOffer = c.NovMinCovOffer;
            NovFullTimeEmpCount = c.NovFullTimeEmpCount;
            NovTotalEmpCount = c.NovTotalEmpCount;
            NovAggregatedGroup = c.NovAggregatedGroup;
            NovSafeHarbor = c.NovSafeHarbor;
            DecMinCovOffer = c.DecMinCovOffer;
            DecFullTimeEmpCount = c.DecFullTimeEmpCount;
            DecTotalEmpCount = c.DecTotalEmpCount;
            DecAggregatedGroup = c.DecAggregatedGroup;
            DecSafeHarbor = c.DecSafeHarbor;
        }








        /// <summary>
        /// Simple check whether or not an AleMember entity has errors.
        /// </summary>
        /// <returns></returns>
        public bool HasAleMemberError()
        {
            // Any stops at the first member that has at least one entry in
            // PropertyValidationErrors and returns true. An empty AleMembers gives false, and a
            // null AleMembers makes Any throw ArgumentNullException.
            return AleMembers.Any(ale => ale.PropertyValidationErrors.Count > 0);
        }

        /// <summary>
        /// Builds a fresh CompanyAllMonthValues from the stored properties on each call. Nothing is
        /// cached, so a call made after editing fields reflects those edits.
        /// </summary>
        public CompanyAllMonthValues GetAllMonthValues()
        {

            // A new container per call, holding the AllYear entry and one entry per month.
            var companyAllMonthValues = new CompanyAllMonthValues();
            // AllYear is read first because each month below is reconciled against it. The AllYear
            // entry itself is stored as read, without reconciliation.
            var allYearValues = getMonthValues("AllYear");
            companyAllMonthValues.AllYear = allYearValues;

            // Each month is read from its own five properties and then overlaid with the AllYear
            // values that are set. For example, AllYearTotalEmpCount "40" with JanTotalEmpCount
            // "38" gives Jan.TotalEmpCount.Value 40. With AllYearTotalEmpCount "", January keeps
            // 38.
            companyAllMonthValues.Jan = getReconciledMonthValues(allYearValues, "Jan");
            companyAllMonthValues.Feb = getReconciledMonthValues(allYearValues, "Feb");
            companyAllMonthValues.Mar = getReconciledMonthValues(allYearValues, "Mar");
            companyAllMonthValues.Apr = getReconciledMonthValues(allYearValues, "Apr");
            companyAllMonthValues.May = getReconciledMonthValues(allYearValues, "May");
            companyAllMonthValues.Jun = getReconciledMonthValues(allYearValues, "Jun");
            companyAllMonthValues.Jul = getReconciledMonthValues(allYearValues, "Jul");
            companyAllMonthValues.Aug = getReconciledMonthValues(allYearValues, "Aug");
            companyAllMonthValues.Sep = getReconciledMonthValues(allYearValues, "Sep");
            companyAllMonthValues.Oct = getReconciledMonthValues(allYearValues, "Oct");
            companyAllMonthValues.Nov = getReconciledMonthValues(allYearValues, "Nov");
            companyAllMonthValues.Dec = getReconciledMonthValues(allYearValues, "Dec");

            return companyAllMonthValues;
        }

        /// <summary>
        /// Starts from the month's own parsed values and replaces one field at a time from
        /// allYearValues. getMonthValues always marks checkbox fields as set, so those are replaced
        /// only when the AllYear box is also true. The text and count fields are replaced whenever
        /// their AllYear IsSet is true. Month keeps the month's prefix, because only the five value
        /// fields are swapped.
        /// </summary>
        private CompanyAllMonthValues.MonthValues getReconciledMonthValues(CompanyAllMonthValues.MonthValues allYearValues, string monthAbbr)
        {
            // Get the underlying month values from the fields.
            var monthValues = getMonthValues(monthAbbr);

            // Now swap in the values from the all year fields if the checkboxes or int fields are checked or set.
            if (allYearValues.MinCovOffer.IsSet && allYearValues.MinCovOffer.Value)
            {
                // Reached only when the AllYear value is true, so this assignment always leaves
                // the month true. A false AllYear box never clears a month that is checked.
                monthValues.MinCovOffer = allYearValues.MinCovOffer;
            }

            // IsSet here means the AllYear text was non-empty, not that it parsed. An AllYear
            // count that fails to parse still replaces the month's value and carries Value 0 and
            // IsValid false into it.
            if (allYearValues.FullTimeEmpCount.IsSet)
            {
                monthValues.FullTimeEmpCount = allYearValues.FullTimeEmpCount;
            }

            // Same rule as the full-time count. For example, AllYearTotalEmpCount "x" with
            // MarTotalEmpCount "12" leaves March with Value 0, IsSet true and IsValid false.
            if (allYearValues.TotalEmpCount.IsSet)
            {
                monthValues.TotalEmpCount = allYearValues.TotalEmpCount;
            }

            // Mirrors the MinCovOffer rule: only a true AllYear AggregatedGroup is pushed into the
            // month.
            if (allYearValues.AggregatedGroup.IsSet && allYearValues.AggregatedGroup.Value)
            {
                monthValues.AggregatedGroup = allYearValues.AggregatedGroup;
            }

            // SafeHarbor IsSet is true for any non-empty AllYear string, so when both are filled,
            // the AllYear string takes the month's place.
            if (allYearValues.SafeHarbor.IsSet)
            {
                monthValues.SafeHarbor = allYearValues.SafeHarbor;
            }

            return monthValues;
        }

        /// <summary>
        /// Reads the five properties named monthAbbr plus a fixed suffix and wraps them in a
        /// MonthValues tagged with monthAbbr. The two checkboxes and SafeHarbor are wrapped
        /// directly. The two counts go through the same parse steps, each producing Value, IsSet
        /// and IsValid. monthAbbr has to be "AllYear" or one of the twelve three-letter prefixes
        /// used by the properties above.
        /// </summary>
        private CompanyAllMonthValues.MonthValues getMonthValues(string monthAbbr)
        {
            // Each Get call passes the built name and true as its second argument. These five name
            // strings are the only link between this method and the registered properties, so they
            // must stay in step with the registration strings.
            var minCovOfferValue = Get<bool>(monthAbbr + "MinCovOffer", true);
            var fullTimeEmpCountValue = Get<string>(monthAbbr + "FullTimeEmpCount", true);
            var totalEmpCountValue = Get<string>(monthAbbr + "TotalEmpCount", true);
            var aggregatedGroupValue = Get<bool>(monthAbbr + "AggregatedGroup", true);
            var safeHarborValue = Get<string>(monthAbbr + "SafeHarbor", true);

            // The checkbox wrappers are always marked IsSet, which is why getReconciledMonthValues
            // also tests Value before it overrides anything. SafeHarbor is set only when its
            // string is non-empty, so both null and "" count as not set.
            var monthValues = new CompanyAllMonthValues.MonthValues()
            {
                Month = monthAbbr,
                MinCovOffer = new CompanyAllMonthValues.MinCovOffer()
                {
                    Value = minCovOfferValue,
                    IsSet = true // Checkboxes are always set, because they are a bool value only.
                },
                AggregatedGroup = new CompanyAllMonthValues.AggregatedGroup()
                {
                    Value = aggregatedGroupValue,
                    IsSet = true // Checkboxes are always set, because they are a bool value only.
                },
                SafeHarbor = new CompanyAllMonthValues.SafeHarbor()
                {
                    Value = safeHarborValue,
                    IsSet = !String.IsNullOrEmpty(safeHarborValue)
                }
            };

            // Try to parse the count values.
            int value = 0;
            // A null or empty string counts as not set and skips parsing. Whitespace or any other
            // text counts as set, even if it then fails to parse.
            var isSet = !String.IsNullOrEmpty(fullTimeEmpCountValue);
            var isValid = false;

            if (isSet)
            {
                // int.TryParse with the default number style accepts an optional sign and
                // surrounding whitespace, so " 25 " and "-3" are valid. "1,000", "2.5" or a number
                // above Int32.MaxValue fail, and on failure TryParse leaves value at 0.
                try
                {
                    // If we can parse it, then it is set and valid.
                    if (int.TryParse(fullTimeEmpCountValue, out value))
                    {
                        isSet = true;
                        isValid = true;
                    }
                }
                catch
                {
                    // Parsing failed.
                }
            }

            // Examples: "25" gives Value 25 with IsSet and IsValid true; "abc" gives Value 0,
            // IsSet true and IsValid false; "" gives Value 0 with both flags false.
            monthValues.FullTimeEmpCount = new CompanyAllMonthValues.FullTimeEmpCount()
            {
                Value = value,
                IsSet = isSet,
                IsValid = isValid
            };

            // The three locals are reset before the total count is parsed, so nothing from the
            // full-time parse leaks in. Without the reset, an empty total string, which skips
            // TryParse, would report the full-time number as a valid total.
            value = 0;
            isSet = !String.IsNullOrEmpty(totalEmpCountValue);
            isValid = false;

            if (isSet)
            {
                // Same parse as the full-time count, applied to the total count string.
                try
                {
                    // If we can parse it, then it is set and valid.
                    if (int.TryParse(totalEmpCountValue, out value))
                    {
                        isSet = true;
                        isValid = true;
                    }
                }
                catch
                {
                    // Parsing failed.
                }
            }

            // Built from the second parse only. The two counts are parsed independently, so one
            // can be valid while the other is not, and nothing here compares the full-time count
            // with the total.
            monthValues.TotalEmpCount = new CompanyAllMonthValues.TotalEmpCount()
            {
                Value = value,
                IsSet = isSet,
                IsValid = isValid
            };
            // Returns the MonthValues with all five fields filled. Both checkbox fields carry
            // IsSet true, and the other three depend on whether their stored strings were empty
            // and whether they parsed.
            return monthValues;
        }
    }
}
