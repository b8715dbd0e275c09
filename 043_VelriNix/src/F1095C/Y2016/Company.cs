#pragma warning disable 693
using VelriNix.Prototypes;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace VelriNix.F1095C.Y2016
{
    /// <summary>
    /// Every property here is stored through GetValue and SetValue rather than in plain fields. Any
    /// property added to this class must also be added to ClearData and Clone, or new instances and
    /// copies will not carry it. A period field must keep the prefix-plus-suffix name shape that
    /// getMonthValues builds.
    /// </summary>
    public class Company : Prototypes.Company
    {

        /// <summary>
        /// Builds a new dictionary on every read, so a caller that changes the returned map does
        /// not affect what the next caller gets. Its only entry is keyed by the same string that
        /// HasCoeQualifyingOfferMethodTransitionReliefProperty is registered under. The value
        /// paired with it is false, which is also the start value ClearData gives that property.
        /// </summary>
        public static Dictionary<string, object> VersionOverrideProperties
        {
            get
            {
                var ovr = new Dictionary<string, object>();
                // The key must stay spelled exactly like the registered property name. A different
                // spelling would name no property of this class.
                ovr["HasCoeQualifyingOfferMethodTransitionRelief"] = false;
                return ovr;
            }
        }

        #region Properties

        // Part I Box 1
        public static readonly DependencyProperty CompanyNameProperty = RegisterProperty("CompanyName", typeof(string), typeof(Company));
        /// <summary>
        /// Each property follows one pattern. A static field is registered through RegisterProperty
        /// with the property's name, its value type and Company as owner. An instance wrapper then
        /// reads the value through GetValue and writes it through SetValue. The name string passed
        /// to RegisterProperty must match the wrapper's name.
        /// </summary>
        public string CompanyName
        {
            // The string cast passes null through unchanged. After ClearData the stored value is
            // empty text, so a freshly built instance returns "" here, not null.
            get { return (string)GetValue(CompanyNameProperty); }
            set { SetValue(CompanyNameProperty, value); }
        }

        /// <summary>
        /// VendorApp carries no box comment, but ClearData and Clone handle it like the boxed
        /// fields. Nothing else in this class reads it.
        /// </summary>
        public static readonly DependencyProperty VendorAppProperty = RegisterProperty("VendorApp", typeof(string), typeof(Company));
        public string VendorApp
        {
            get { return (string)GetValue(VendorAppProperty); }
            set { SetValue(VendorAppProperty, value); }
        }

        // Part I Box 3
        public static readonly DependencyProperty TradeNameProperty = RegisterProperty("TradeName", typeof(string), typeof(Company));
        /// <summary>
        /// TradeName is independent of CompanyName. Clearing or copying one never touches the
        /// other, and either may be empty while the other is filled.
        /// </summary>
        public string TradeName
        {
            get { return (string)GetValue(TradeNameProperty); }
            set { SetValue(TradeNameProperty, value); }
        }

        // Part I Box 5
        public static readonly DependencyProperty EinProperty = RegisterProperty("Ein", typeof(string), typeof(Company));
        /// <summary>
        /// Ein doubles as VisualId, so whatever text is stored here is what that override returns.
        /// It is empty text right after construction and stays so until a caller sets it.
        /// </summary>
        public string Ein
        {
            get { return (string)GetValue(EinProperty); }
            set { SetValue(EinProperty, value); }
        }

        // Part I Box 7(a)
        public static readonly DependencyProperty AddressLine1Property = RegisterProperty("AddressLine1", typeof(string), typeof(Company));
        /// <summary>
        /// The address is kept as separate free-text parts. No part is checked for format or length
        /// in this class, so a Zip of any text is stored as given.
        /// </summary>
        public string AddressLine1
        {
            get { return (string)GetValue(AddressLine1Property); }
            set { SetValue(AddressLine1Property, value); }
        }

        // Part I Box 7(b)
        public static readonly DependencyProperty AddressLine2Property = RegisterProperty("AddressLine2", typeof(string), typeof(Company));
        public string AddressLine2
        {
            get { return (string)GetValue(AddressLine2Property); }
            set { SetValue(AddressLine2Property, value); }
        }

        // Part I Box 7(c)
        public static readonly DependencyProperty CityProperty = RegisterProperty("City", typeof(string), typeof(Company));
        public string City
        {
            get { return (string)GetValue(CityProperty); }
            set { SetValue(CityProperty, value); }
        }

        // Part I Box 7(d)
        public static readonly DependencyProperty StateProperty = RegisterProperty("State", typeof(string), typeof(Company));
        /// <summary>
        /// State is plain text like the other address parts. It is not limited to a fixed list
        /// here.
        /// </summary>
        public string State
        {
            get { return (string)GetValue(StateProperty); }
            set { SetValue(StateProperty, value); }
        }

        // Part I Box 7(e)
        public static readonly DependencyProperty ZipProperty = RegisterProperty("Zip", typeof(string), typeof(Company));
        public string Zip
        {
            get { return (string)GetValue(ZipProperty); }
            set { SetValue(ZipProperty, value); }
        }

        // Part I Box 7(f)
        public static readonly DependencyProperty CountryCodeProperty = RegisterProperty("CountryCode", typeof(string), typeof(Company));
        /// <summary>
        /// The foreign address parts sit beside the domestic ones and are cleared and copied
        /// independently. HasForeignAddresses is a separate answer, and nothing in this class ties
        /// it to which address parts are filled.
        /// </summary>
        public string CountryCode
        {
            get { return (string)GetValue(CountryCodeProperty); }
            set { SetValue(CountryCodeProperty, value); }
        }

        // Part I Box 7(g)
        public static readonly DependencyProperty ForeignStateProperty = RegisterProperty("ForeignState", typeof(string), typeof(Company));
        public string ForeignState
        {
            get { return (string)GetValue(ForeignStateProperty); }
            set { SetValue(ForeignStateProperty, value); }
        }

        // Part I Box 7(h)
        public static readonly DependencyProperty ForeignZipProperty = RegisterProperty("ForeignZip", typeof(string), typeof(Company));
        public string ForeignZip
        {
            get { return (string)GetValue(ForeignZipProperty); }
            set { SetValue(ForeignZipProperty, value); }
        }

        // Part I Box 9(b)
        public static readonly DependencyProperty ContactTitleProperty = RegisterProperty("ContactTitle", typeof(string), typeof(Company));
        /// <summary>
        /// ContactTitle is registered after the address parts but is cleared and copied after the
        /// name and phone fields. The order has no effect, because each assignment sets an
        /// independent property.
        /// </summary>
        public string ContactTitle
        {
            get { return (string)GetValue(ContactTitleProperty); }
            set { SetValue(ContactTitleProperty, value); }
        }

        // Part I Box 9(a) First Name
        public static readonly DependencyProperty ContactFirstProperty = RegisterProperty("ContactFirst", typeof(string), typeof(Company));
        public string ContactFirst
        {
            get { return (string)GetValue(ContactFirstProperty); }
            set { SetValue(ContactFirstProperty, value); }
        }

        // Part I Box 9(a) Middle Initial
        public static readonly DependencyProperty ContactMiddleProperty = RegisterProperty("ContactMiddle", typeof(string), typeof(Company));
        public string ContactMiddle
        {
            get { return (string)GetValue(ContactMiddleProperty); }
            set { SetValue(ContactMiddleProperty, value); }
        }

        // Part I Box 9(a) Last Name
        public static readonly DependencyProperty ContactLastProperty = RegisterProperty("ContactLast", typeof(string), typeof(Company));
        /// <summary>
        /// The contact name is split into first, middle, last and suffix. No part is required here,
        /// and every part starts as empty text.
        /// </summary>
        public string ContactLast
        {
            get { return (string)GetValue(ContactLastProperty); }
            set { SetValue(ContactLastProperty, value); }
        }

        // Part I Box 9(a) Suffix
        public static readonly DependencyProperty ContactSuffixProperty = RegisterProperty("ContactSuffix", typeof(string), typeof(Company));
        public string ContactSuffix
        {
            get { return (string)GetValue(ContactSuffixProperty); }
            set { SetValue(ContactSuffixProperty, value); }
        }

        // Part I Box 9(c) 
        public static readonly DependencyProperty ContactPhoneProperty = RegisterProperty("ContactPhone", typeof(string), typeof(Company));
        /// <summary>
        /// Phone and extension are kept as free text. No digit or length check happens in this
        /// class, so separators typed by a user stay in the stored value.
        /// </summary>
        public string ContactPhone
        {
            get { return (string)GetValue(ContactPhoneProperty); }
            set { SetValue(ContactPhoneProperty, value); }
        }

        // Part I Box 9(d) 
        public static readonly DependencyProperty ContactPhoneExtProperty = RegisterProperty("ContactPhoneExt", typeof(string), typeof(Company));
        public string ContactPhoneExt
        {
            get { return (string)GetValue(ContactPhoneExtProperty); }
            set { SetValue(ContactPhoneExtProperty, value); }
        }

        // Part II Box 11
        public static readonly DependencyProperty DgeCompanyNameProperty = RegisterProperty("DgeCompanyName", typeof(string), typeof(Company));
        public string DgeCompanyName
        {
            get { return (string)GetValue(DgeCompanyNameProperty); }
            set { SetValue(DgeCompanyNameProperty, value); }
        }

        // Part II Box 12
        public static readonly DependencyProperty DgeTradeNameProperty = RegisterProperty("DgeTradeName", typeof(string), typeof(Company));
        public string DgeTradeName
        {
            get { return (string)GetValue(DgeTradeNameProperty); }
            set { SetValue(DgeTradeNameProperty, value); }
        }

        // Part II Box 13
        public static readonly DependencyProperty DgeEinProperty = RegisterProperty("DgeEin", typeof(string), typeof(Company));
        /// <summary>
        /// DgeEin is separate from Ein. VisualId uses only Ein, so DgeEin never shows up there.
        /// </summary>
        public string DgeEin
        {
            get { return (string)GetValue(DgeEinProperty); }
            set { SetValue(DgeEinProperty, value); }
        }

        // Part II Box 15(a)
        public static readonly DependencyProperty DgeAddressLine1Property = RegisterProperty("DgeAddressLine1", typeof(string), typeof(Company));
        public string DgeAddressLine1
        {
            get { return (string)GetValue(DgeAddressLine1Property); }
            set { SetValue(DgeAddressLine1Property, value); }
        }

        // Part II Box 15(b)
        public static readonly DependencyProperty DgeAddressLine2Property = RegisterProperty("DgeAddressLine2", typeof(string), typeof(Company));
        public string DgeAddressLine2
        {
            get { return (string)GetValue(DgeAddressLine2Property); }
            set { SetValue(DgeAddressLine2Property, value); }
        }

        // Part II Box 15(c)
        public static readonly DependencyProperty DgeCityProperty = RegisterProperty("DgeCity", typeof(string), typeof(Company));
        public string DgeCity
        {
            get { return (string)GetValue(DgeCityProperty); }
            set { SetValue(DgeCityProperty, value); }
        }

        // Part II Box 15(d)
        public static readonly DependencyProperty DgeStateProperty = RegisterProperty("DgeState", typeof(string), typeof(Company));
        public string DgeState
        {
            get { return (string)GetValue(DgeStateProperty); }
            set { SetValue(DgeStateProperty, value); }
        }

        // Part II Box 15(e)
        public static readonly DependencyProperty DgeZipProperty = RegisterProperty("DgeZip", typeof(string), typeof(Company));
        public string DgeZip
        {
            get { return (string)GetValue(DgeZipProperty); }
            set { SetValue(DgeZipProperty, value); }
        }

        // Part II Box 16(a) First Name
        public static readonly DependencyProperty DgeContactFirstNameProperty = RegisterProperty("DgeContactFirstName", typeof(string), typeof(Company));
        public string DgeContactFirstName
        {
            get { return (string)GetValue(DgeContactFirstNameProperty); }
            set { SetValue(DgeContactFirstNameProperty, value); }
        }

        // Part II Box 16(a) Middle Name
        public static readonly DependencyProperty DgeContactMiddleNameProperty = RegisterProperty("DgeContactMiddleName", typeof(string), typeof(Company));
        public string DgeContactMiddleName
        {
            get { return (string)GetValue(DgeContactMiddleNameProperty); }
            set { SetValue(DgeContactMiddleNameProperty, value); }
        }

        // Part II Box 16(a) LastName
        public static readonly DependencyProperty DgeContactLastNameProperty = RegisterProperty("DgeContactLastName", typeof(string), typeof(Company));
        public string DgeContactLastName
        {
            get { return (string)GetValue(DgeContactLastNameProperty); }
            set { SetValue(DgeContactLastNameProperty, value); }
        }

        // Part II Box 16(a) Suffix
        public static readonly DependencyProperty DgeContactNameSuffixProperty = RegisterProperty("DgeContactNameSuffix", typeof(string), typeof(Company));
        public string DgeContactNameSuffix
        {
            get { return (string)GetValue(DgeContactNameSuffixProperty); }
            set { SetValue(DgeContactNameSuffixProperty, value); }
        }

        // Part II Box 19
        public static readonly DependencyProperty DgeContactPhoneProperty = RegisterProperty("DgeContactPhone", typeof(string), typeof(Company));
        public string DgeContactPhone
        {
            get { return (string)GetValue(DgeContactPhoneProperty); }
            set { SetValue(DgeContactPhoneProperty, value); }
        }

        // Part II Box 20
        public static readonly DependencyProperty DgeContactPhoneExtProperty = RegisterProperty("DgeContactPhoneExt", typeof(string), typeof(Company));
        public string DgeContactPhoneExt
        {
            get { return (string)GetValue(DgeContactPhoneExtProperty); }
            set { SetValue(DgeContactPhoneExtProperty, value); }
        }

        // Part II Address Country Code
        public static readonly DependencyProperty DgeCountryCodeProperty = RegisterProperty("DgeCountryCode", typeof(string), typeof(Company));
        /// <summary>
        /// These three Dge foreign-address parts come after the phone fields in registration,
        /// ClearData and Clone alike.
        /// </summary>
        public string DgeCountryCode
        {
            get { return (string)GetValue(DgeCountryCodeProperty); }
            set { SetValue(DgeCountryCodeProperty, value); }
        }

        // Part II Address Foreign State
        public static readonly DependencyProperty DgeForeignStateProperty = RegisterProperty("DgeForeignState", typeof(string), typeof(Company));
        public string DgeForeignState
        {
            get { return (string)GetValue(DgeForeignStateProperty); }
            set { SetValue(DgeForeignStateProperty, value); }
        }

        // Part II Address Foreign Zip/Postal
        public static readonly DependencyProperty DgeForeignZipProperty = RegisterProperty("DgeForeignZip", typeof(string), typeof(Company));
        public string DgeForeignZip
        {
            get { return (string)GetValue(DgeForeignZipProperty); }
            set { SetValue(DgeForeignZipProperty, value); }
        }

        // Part III Box 22
        public static readonly DependencyProperty HasForeignAddressesProperty = RegisterProperty("HasForeignAddresses", typeof(bool?), typeof(Company));
        /// <summary>
        /// Declared as bool?, so three states exist: null after ClearData for an unanswered
        /// question, and true or false once set. The cast back to bool? keeps null intact.
        /// </summary>
        public bool? HasForeignAddresses
        {
            get { return (bool?)GetValue(HasForeignAddressesProperty); }
            set { SetValue(HasForeignAddressesProperty, value); }
        }

        // Part III Box 16
        public static readonly DependencyProperty IsDesignatedGovernmentEntityProperty = RegisterProperty("IsDesignatedGovernmentEntity", typeof(bool), typeof(Company));
        /// <summary>
        /// Unlike its neighbours, this flag is a plain bool with no unanswered state. ClearData
        /// writes false, not null, so the (bool) cast in the getter always has a value to unbox.
        /// </summary>
        public bool IsDesignatedGovernmentEntity
        {
            get { return (bool)GetValue(IsDesignatedGovernmentEntityProperty); }
            set { SetValue(IsDesignatedGovernmentEntityProperty, value); }
        }

        // Part III Box 17
        public static readonly DependencyProperty IsAggregatedAleGroupMemberProperty = RegisterProperty("IsAggregatedAleGroupMember", typeof(bool?), typeof(Company));
        /// <summary>
        /// This one and the next three answers are nullable like HasForeignAddresses. ClearData
        /// returns each to null rather than false, so callers must handle null as a distinct case.
        /// </summary>
        public bool? IsAggregatedAleGroupMember
        {
            get { return (bool?)GetValue(IsAggregatedAleGroupMemberProperty); }
            set { SetValue(IsAggregatedAleGroupMemberProperty, value); }
        }

        // Part III Box 17
        public static readonly DependencyProperty IsSelfInsuredEmployerProperty = RegisterProperty("IsSelfInsuredEmployer", typeof(bool?), typeof(Company));
        public bool? IsSelfInsuredEmployer
        {
            get { return (bool?)GetValue(IsSelfInsuredEmployerProperty); }
            set { SetValue(IsSelfInsuredEmployerProperty, value); }
        }

        // Part III Box 18
        public static readonly DependencyProperty IsAuthoritativeTransmittalProperty = RegisterProperty("IsAuthoritativeTransmittal", typeof(bool?), typeof(Company));
        /// <summary>
        /// A null here means the question was not answered. Clone copies null as null, so a copy of
        /// a cleared company stays unanswered.
        /// </summary>
        public bool? IsAuthoritativeTransmittal
        {
            get { return (bool?)GetValue(IsAuthoritativeTransmittalProperty); }
            set { SetValue(IsAuthoritativeTransmittalProperty, value); }
        }

        // Part III Box 19
        public static readonly DependencyProperty AreAllEmployeesIncludedProperty = RegisterProperty("AreAllEmployeesIncluded", typeof(bool?), typeof(Company));
        public bool? AreAllEmployeesIncluded
        {
            get { return (bool?)GetValue(AreAllEmployeesIncludedProperty); }
            set { SetValue(AreAllEmployeesIncludedProperty, value); }
        }

        // Part III Box 20
        public static readonly DependencyProperty TotalNumberOfFormsFiledProperty = RegisterProperty("TotalNumberOfFormsFiled", typeof(string), typeof(Company));
        /// <summary>
        /// Kept as text like the monthly counts, but nothing in this class parses it. Any numeric
        /// check must happen where it is read.
        /// </summary>
        public string TotalNumberOfFormsFiled
        {
            get { return (string)GetValue(TotalNumberOfFormsFiledProperty); }
            set { SetValue(TotalNumberOfFormsFiledProperty, value); }
        }


        /// <summary>
        /// These four plain-bool flags start as false and have no unanswered state.
        /// VersionOverrideProperties pairs HasCoeQualifyingOfferMethodTransitionRelief with false.
        /// </summary>
        public static readonly DependencyProperty HasCoeQualifyingOfferMethodProperty = RegisterProperty("HasCoeQualifyingOfferMethod", typeof(bool), typeof(Company));
        public bool HasCoeQualifyingOfferMethod
        {
            get { return (bool)GetValue(HasCoeQualifyingOfferMethodProperty); }
            set { SetValue(HasCoeQualifyingOfferMethodProperty, value); }
        }

        public static readonly DependencyProperty HasCoeQualifyingOfferMethodTransitionReliefProperty = RegisterProperty("HasCoeQualifyingOfferMethodTransitionRelief", typeof(bool), typeof(Company));
        public bool HasCoeQualifyingOfferMethodTransitionRelief
        {
            get { return (bool)GetValue(HasCoeQualifyingOfferMethodTransitionReliefProperty); }
            set { SetValue(HasCoeQualifyingOfferMethodTransitionReliefProperty, value); }
        }

        public static readonly DependencyProperty HasCoeSection4980HTransitionReliefProperty = RegisterProperty("HasCoeSection4980HTransitionRelief", typeof(bool), typeof(Company));
        public bool HasCoeSection4980HTransitionRelief
        {
            get { return (bool)GetValue(HasCoeSection4980HTransitionReliefProperty); }
            set { SetValue(HasCoeSection4980HTransitionReliefProperty, value); }
        }

        public static readonly DependencyProperty HasCoe98PctOfferMethodProperty = RegisterProperty("HasCoe98PctOfferMethod", typeof(bool), typeof(Company));
        public bool HasCoe98PctOfferMethod
        {
            get { return (bool)GetValue(HasCoe98PctOfferMethodProperty); }
            set { SetValue(HasCoe98PctOfferMethodProperty, value); }
        }

        /// <summary>
        /// The AllYear row holds five fields. MinCovOffer and AggregatedGroup are bool;
        /// FullTimeEmpCount, TotalEmpCount and SafeHarbor are strings. GetAllMonthValues reads this
        /// row first, and its filled values overrule each month. A true flag, or a non-empty count
        /// or SafeHarbor, replaces the month's own value.
        /// </summary>
        public static readonly DependencyProperty AllYearMinCovOfferProperty = RegisterProperty("AllYearMinCovOffer", typeof(bool), typeof(Company));
        public bool AllYearMinCovOffer
        {
            get { return (bool)GetValue(AllYearMinCovOfferProperty); }
            set { SetValue(AllYearMinCovOfferProperty, value); }
        }

        /// <summary>
        /// Stored as text, which getMonthValues parses with int.TryParse. "25" becomes 25, while
        /// "25.0" or "abc" is marked set but not valid with value 0. Any non-empty text here, valid
        /// or not, replaces every month's full-time count.
        /// </summary>
        public static readonly DependencyProperty AllYearFullTimeEmpCountProperty = RegisterProperty("AllYearFullTimeEmpCount", typeof(string), typeof(Company));
        public string AllYearFullTimeEmpCount
        {
            get { return (string)GetValue(AllYearFullTimeEmpCountProperty); }
            set { SetValue(AllYearFullTimeEmpCountProperty, value); }
        }

        /// <summary>
        /// Same parsing and override rule as the all-year full-time count, applied to the total
        /// count. The two are parsed separately.
        /// </summary>
        public static readonly DependencyProperty AllYearTotalEmpCountProperty = RegisterProperty("AllYearTotalEmpCount", typeof(string), typeof(Company));
        public string AllYearTotalEmpCount
        {
            get { return (string)GetValue(AllYearTotalEmpCountProperty); }
            set { SetValue(AllYearTotalEmpCountProperty, value); }
        }

        /// <summary>
        /// Only a true value overrides the months. False leaves each month's own AggregatedGroup in
        /// place, so months can be true while this flag is false.
        /// </summary>
        public static readonly DependencyProperty AllYearAggregatedGroupProperty = RegisterProperty("AllYearAggregatedGroup", typeof(bool), typeof(Company));
        public bool AllYearAggregatedGroup
        {
            get { return (bool)GetValue(AllYearAggregatedGroupProperty); }
            set { SetValue(AllYearAggregatedGroupProperty, value); }
        }

        /// <summary>
        /// Any non-empty text here, whatever it holds, replaces every month's SafeHarbor value.
        /// Empty text leaves each month with its own.
        /// </summary>
        public static readonly DependencyProperty AllYearSafeHarborProperty = RegisterProperty("AllYearSafeHarbor", typeof(string), typeof(Company));
        public string AllYearSafeHarbor
        {
            get { return (string)GetValue(AllYearSafeHarborProperty); }
            set { SetValue(AllYearSafeHarborProperty, value); }
        }

        /// <summary>
        /// getMonthValues("Jan") reads the Jan row by forming names such as "Jan" + "MinCovOffer" =
        /// "JanMinCovOffer". Renaming any of these five properties away from the prefix-plus-suffix
        /// shape would stop that built name from matching.
        /// </summary>
        public static readonly DependencyProperty JanMinCovOfferProperty = RegisterProperty("JanMinCovOffer", typeof(bool), typeof(Company));
        public bool JanMinCovOffer
        {
            get { return (bool)GetValue(JanMinCovOfferProperty); }
            set { SetValue(JanMinCovOfferProperty, value); }
        }

        /// <summary>
        /// Example: JanFullTimeEmpCount "40" with AllYearFullTimeEmpCount "" gives Jan a count of
        /// 40, set and valid. With AllYearFullTimeEmpCount "35", Jan reports 35 instead.
        /// </summary>
        public static readonly DependencyProperty JanFullTimeEmpCountProperty = RegisterProperty("JanFullTimeEmpCount", typeof(string), typeof(Company));
        public string JanFullTimeEmpCount
        {
            get { return (string)GetValue(JanFullTimeEmpCountProperty); }
            set { SetValue(JanFullTimeEmpCountProperty, value); }
        }

        public static readonly DependencyProperty JanTotalEmpCountProperty = RegisterProperty("JanTotalEmpCount", typeof(string), typeof(Company));
        public string JanTotalEmpCount
        {
            get { return (string)GetValue(JanTotalEmpCountProperty); }
            set { SetValue(JanTotalEmpCountProperty, value); }
        }

        public static readonly DependencyProperty JanAggregatedGroupProperty = RegisterProperty("JanAggregatedGroup", typeof(bool), typeof(Company));
        public bool JanAggregatedGroup
        {
            get { return (bool)GetValue(JanAggregatedGroupProperty); }
            set { SetValue(JanAggregatedGroupProperty, value); }
        }

        public static readonly DependencyProperty JanSafeHarborProperty = RegisterProperty("JanSafeHarbor", typeof(string), typeof(Company));
        public string JanSafeHarbor
        {
            get { return (string)GetValue(JanSafeHarborProperty); }
            set { SetValue(JanSafeHarborProperty, value); }
        }

        /// <summary>
        /// In the Feb row, FebMinCovOffer false with AllYearMinCovOffer true gives a reconciled Feb
        /// value of true. FebMinCovOffer true with AllYearMinCovOffer false also stays true,
        /// because only a true all-year flag is copied.
        /// </summary>
        public static readonly DependencyProperty FebMinCovOfferProperty = RegisterProperty("FebMinCovOffer", typeof(bool), typeof(Company));
        public bool FebMinCovOffer
        {
            get { return (bool)GetValue(FebMinCovOfferProperty); }
            set { SetValue(FebMinCovOfferProperty, value); }
        }

        public static readonly DependencyProperty FebFullTimeEmpCountProperty = RegisterProperty("FebFullTimeEmpCount", typeof(string), typeof(Company));
        public string FebFullTimeEmpCount
        {
            get { return (string)GetValue(FebFullTimeEmpCountProperty); }
            set { SetValue(FebFullTimeEmpCountProperty, value); }
        }

        /// <summary>
        /// Example: FebTotalEmpCount "abc" yields value 0, IsSet true and IsValid false. If
        /// AllYearTotalEmpCount holds any text, the all-year parse result replaces that whole.
        /// </summary>
        public static readonly DependencyProperty FebTotalEmpCountProperty = RegisterProperty("FebTotalEmpCount", typeof(string), typeof(Company));
        public string FebTotalEmpCount
        {
            get { return (string)GetValue(FebTotalEmpCountProperty); }
            set { SetValue(FebTotalEmpCountProperty, value); }
        }

        public static readonly DependencyProperty FebAggregatedGroupProperty = RegisterProperty("FebAggregatedGroup", typeof(bool), typeof(Company));
        public bool FebAggregatedGroup
        {
            get { return (bool)GetValue(FebAggregatedGroupProperty); }
            set { SetValue(FebAggregatedGroupProperty, value); }
        }

        public static readonly DependencyProperty FebSafeHarborProperty = RegisterProperty("FebSafeHarbor", typeof(string), typeof(Company));
        public string FebSafeHarbor
        {
            get { return (string)GetValue(FebSafeHarborProperty); }
            set { SetValue(FebSafeHarborProperty, value); }
        }

        /// <summary>
        /// The Mar row has the same five fields, read under the "Mar" prefix. MarAggregatedGroup is
        /// replaced only when AllYearAggregatedGroup is true.
        /// </summary>
        public static readonly DependencyProperty MarMinCovOfferProperty = RegisterProperty("MarMinCovOffer", typeof(bool), typeof(Company));
        public bool MarMinCovOffer
        {
            get { return (bool)GetValue(MarMinCovOfferProperty); }
            set { SetValue(MarMinCovOfferProperty, value); }
        }

        public static readonly DependencyProperty MarFullTimeEmpCountProperty = RegisterProperty("MarFullTimeEmpCount", typeof(string), typeof(Company));
        public string MarFullTimeEmpCount
        {
            get { return (string)GetValue(MarFullTimeEmpCountProperty); }
            set { SetValue(MarFullTimeEmpCountProperty, value); }
        }

        public static readonly DependencyProperty MarTotalEmpCountProperty = RegisterProperty("MarTotalEmpCount", typeof(string), typeof(Company));
        public string MarTotalEmpCount
        {
            get { return (string)GetValue(MarTotalEmpCountProperty); }
            set { SetValue(MarTotalEmpCountProperty, value); }
        }

        public static readonly DependencyProperty MarAggregatedGroupProperty = RegisterProperty("MarAggregatedGroup", typeof(bool), typeof(Company));
        public bool MarAggregatedGroup
        {
            get { return (bool)GetValue(MarAggregatedGroupProperty); }
            set { SetValue(MarAggregatedGroupProperty, value); }
        }

        /// <summary>
        /// Example: MarSafeHarbor "X" with AllYearSafeHarbor "" leaves Mar with "X", marked set.
        /// Both empty gives an empty, unset value.
        /// </summary>
        public static readonly DependencyProperty MarSafeHarborProperty = RegisterProperty("MarSafeHarbor", typeof(string), typeof(Company));
        public string MarSafeHarbor
        {
            get { return (string)GetValue(MarSafeHarborProperty); }
            set { SetValue(MarSafeHarborProperty, value); }
        }

        /// <summary>
        /// The Apr row's string fields start as empty text after ClearData. getMonthValues reports
        /// those as not set and, for counts, not valid with value 0.
        /// </summary>
        public static readonly DependencyProperty AprMinCovOfferProperty = RegisterProperty("AprMinCovOffer", typeof(bool), typeof(Company));
        public bool AprMinCovOffer
        {
            get { return (bool)GetValue(AprMinCovOfferProperty); }
            set { SetValue(AprMinCovOfferProperty, value); }
        }

        /// <summary>
        /// int.TryParse here accepts surrounding whitespace and a leading sign. " 7 " gives 7,
        /// valid, and "-3" gives -3, also valid, since no range check follows.
        /// </summary>
        public static readonly DependencyProperty AprFullTimeEmpCountProperty = RegisterProperty("AprFullTimeEmpCount", typeof(string), typeof(Company));
        public string AprFullTimeEmpCount
        {
            get { return (string)GetValue(AprFullTimeEmpCountProperty); }
            set { SetValue(AprFullTimeEmpCountProperty, value); }
        }

        public static readonly DependencyProperty AprTotalEmpCountProperty = RegisterProperty("AprTotalEmpCount", typeof(string), typeof(Company));
        public string AprTotalEmpCount
        {
            get { return (string)GetValue(AprTotalEmpCountProperty); }
            set { SetValue(AprTotalEmpCountProperty, value); }
        }

        public static readonly DependencyProperty AprAggregatedGroupProperty = RegisterProperty("AprAggregatedGroup", typeof(bool), typeof(Company));
        public bool AprAggregatedGroup
        {
            get { return (bool)GetValue(AprAggregatedGroupProperty); }
            set { SetValue(AprAggregatedGroupProperty, value); }
        }

        public static readonly DependencyProperty AprSafeHarborProperty = RegisterProperty("AprSafeHarbor", typeof(string), typeof(Company));
        public string AprSafeHarbor
        {
            get { return (string)GetValue(AprSafeHarborProperty); }
            set { SetValue(AprSafeHarborProperty, value); }
        }

        /// <summary>
        /// As with every month, the May row is read fresh on each GetAllMonthValues call. Nothing
        /// is cached between calls, so an edit shows up on the next call.
        /// </summary>
        public static readonly DependencyProperty MayMinCovOfferProperty = RegisterProperty("MayMinCovOffer", typeof(bool), typeof(Company));
        public bool MayMinCovOffer
        {
            get { return (bool)GetValue(MayMinCovOfferProperty); }
            set { SetValue(MayMinCovOfferProperty, value); }
        }

        public static readonly DependencyProperty MayFullTimeEmpCountProperty = RegisterProperty("MayFullTimeEmpCount", typeof(string), typeof(Company));
        public string MayFullTimeEmpCount
        {
            get { return (string)GetValue(MayFullTimeEmpCountProperty); }
            set { SetValue(MayFullTimeEmpCountProperty, value); }
        }

        /// <summary>
        /// Example: MayTotalEmpCount "3000000000" is beyond the int range, so TryParse fails. The
        /// result is value 0, IsSet true and IsValid false.
        /// </summary>
        public static readonly DependencyProperty MayTotalEmpCountProperty = RegisterProperty("MayTotalEmpCount", typeof(string), typeof(Company));
        public string MayTotalEmpCount
        {
            get { return (string)GetValue(MayTotalEmpCountProperty); }
            set { SetValue(MayTotalEmpCountProperty, value); }
        }

        public static readonly DependencyProperty MayAggregatedGroupProperty = RegisterProperty("MayAggregatedGroup", typeof(bool), typeof(Company));
        public bool MayAggregatedGroup
        {
            get { return (bool)GetValue(MayAggregatedGroupProperty); }
            set { SetValue(MayAggregatedGroupProperty, value); }
        }

        public static readonly DependencyProperty MaySafeHarborProperty = RegisterProperty("MaySafeHarbor", typeof(string), typeof(Company));
        public string MaySafeHarbor
        {
            get { return (string)GetValue(MaySafeHarborProperty); }
            set { SetValue(MaySafeHarborProperty, value); }
        }

        /// <summary>
        /// In the Jun row, FullTimeEmpCount and TotalEmpCount are parsed independently. One can be
        /// valid while the other is not.
        /// </summary>
        public static readonly DependencyProperty JunMinCovOfferProperty = RegisterProperty("JunMinCovOffer", typeof(bool), typeof(Company));
        public bool JunMinCovOffer
        {
            get { return (bool)GetValue(JunMinCovOfferProperty); }
            set { SetValue(JunMinCovOfferProperty, value); }
        }

        public static readonly DependencyProperty JunFullTimeEmpCountProperty = RegisterProperty("JunFullTimeEmpCount", typeof(string), typeof(Company));
        public string JunFullTimeEmpCount
        {
            get { return (string)GetValue(JunFullTimeEmpCountProperty); }
            set { SetValue(JunFullTimeEmpCountProperty, value); }
        }

        public static readonly DependencyProperty JunTotalEmpCountProperty = RegisterProperty("JunTotalEmpCount", typeof(string), typeof(Company));
        public string JunTotalEmpCount
        {
            get { return (string)GetValue(JunTotalEmpCountProperty); }
            set { SetValue(JunTotalEmpCountProperty, value); }
        }

        public static readonly DependencyProperty JunAggregatedGroupProperty = RegisterProperty("JunAggregatedGroup", typeof(bool), typeof(Company));
        public bool JunAggregatedGroup
        {
            get { return (bool)GetValue(JunAggregatedGroupProperty); }
            set { SetValue(JunAggregatedGroupProperty, value); }
        }

        /// <summary>
        /// SafeHarbor text is passed through as is, with no trimming. A single space counts as set,
        /// because only null or empty text is treated as unset.
        /// </summary>
        public static readonly DependencyProperty JunSafeHarborProperty = RegisterProperty("JunSafeHarbor", typeof(string), typeof(Company));
        public string JunSafeHarbor
        {
            get { return (string)GetValue(JunSafeHarborProperty); }
            set { SetValue(JunSafeHarborProperty, value); }
        }

        /// <summary>
        /// In the Jul row, when the AllYear counts are set, the Jul counts are ignored entirely in
        /// the reconciled result, including their IsValid flags.
        /// </summary>
        public static readonly DependencyProperty JulMinCovOfferProperty = RegisterProperty("JulMinCovOffer", typeof(bool), typeof(Company));
        public bool JulMinCovOffer
        {
            get { return (bool)GetValue(JulMinCovOfferProperty); }
            set { SetValue(JulMinCovOfferProperty, value); }
        }

        public static readonly DependencyProperty JulFullTimeEmpCountProperty = RegisterProperty("JulFullTimeEmpCount", typeof(string), typeof(Company));
        public string JulFullTimeEmpCount
        {
            get { return (string)GetValue(JulFullTimeEmpCountProperty); }
            set { SetValue(JulFullTimeEmpCountProperty, value); }
        }

        public static readonly DependencyProperty JulTotalEmpCountProperty = RegisterProperty("JulTotalEmpCount", typeof(string), typeof(Company));
        public string JulTotalEmpCount
        {
            get { return (string)GetValue(JulTotalEmpCountProperty); }
            set { SetValue(JulTotalEmpCountProperty, value); }
        }

        /// <summary>
        /// Example: JulAggregatedGroup false with AllYearAggregatedGroup true gives true for Jul.
        /// Both false gives false, still marked set, because getMonthValues marks every bool as
        /// set.
        /// </summary>
        public static readonly DependencyProperty JulAggregatedGroupProperty = RegisterProperty("JulAggregatedGroup", typeof(bool), typeof(Company));
        public bool JulAggregatedGroup
        {
            get { return (bool)GetValue(JulAggregatedGroupProperty); }
            set { SetValue(JulAggregatedGroupProperty, value); }
        }

        public static readonly DependencyProperty JulSafeHarborProperty = RegisterProperty("JulSafeHarbor", typeof(string), typeof(Company));
        public string JulSafeHarbor
        {
            get { return (string)GetValue(JulSafeHarborProperty); }
            set { SetValue(JulSafeHarborProperty, value); }
        }

        /// <summary>
        /// ClearData and Clone list the Aug row's five fields in the same order as the other
        /// months. A field added to one period must be added to all thirteen rows so the names
        /// getMonthValues builds still match registered properties.
        /// </summary>
        public static readonly DependencyProperty AugMinCovOfferProperty = RegisterProperty("AugMinCovOffer", typeof(bool), typeof(Company));
        public bool AugMinCovOffer
        {
            get { return (bool)GetValue(AugMinCovOfferProperty); }
            set { SetValue(AugMinCovOfferProperty, value); }
        }

        public static readonly DependencyProperty AugFullTimeEmpCountProperty = RegisterProperty("AugFullTimeEmpCount", typeof(string), typeof(Company));
        public string AugFullTimeEmpCount
        {
            get { return (string)GetValue(AugFullTimeEmpCountProperty); }
            set { SetValue(AugFullTimeEmpCountProperty, value); }
        }

        /// <summary>
        /// Example: AugTotalEmpCount "12" with AllYearTotalEmpCount "x" gives Aug value 0, set and
        /// not valid. Any non-empty all-year text wins, even when it fails to parse.
        /// </summary>
        public static readonly DependencyProperty AugTotalEmpCountProperty = RegisterProperty("AugTotalEmpCount", typeof(string), typeof(Company));
        public string AugTotalEmpCount
        {
            get { return (string)GetValue(AugTotalEmpCountProperty); }
            set { SetValue(AugTotalEmpCountProperty, value); }
        }

        public static readonly DependencyProperty AugAggregatedGroupProperty = RegisterProperty("AugAggregatedGroup", typeof(bool), typeof(Company));
        public bool AugAggregatedGroup
        {
            get { return (bool)GetValue(AugAggregatedGroupProperty); }
            set { SetValue(AugAggregatedGroupProperty, value); }
        }

        public static readonly DependencyProperty AugSafeHarborProperty = RegisterProperty("AugSafeHarbor", typeof(string), typeof(Company));
        public string AugSafeHarbor
        {
            get { return (string)GetValue(AugSafeHarborProperty); }
            set { SetValue(AugSafeHarborProperty, value); }
        }

        /// <summary>
        /// Reconciliation decides each of the Sep row's five fields on its own. Sep can take its
        /// SafeHarbor from AllYear while keeping its own counts.
        /// </summary>
        public static readonly DependencyProperty SepMinCovOfferProperty = RegisterProperty("SepMinCovOffer", typeof(bool), typeof(Company));
        public bool SepMinCovOffer
        {
            get { return (bool)GetValue(SepMinCovOfferProperty); }
            set { SetValue(SepMinCovOfferProperty, value); }
        }

        public static readonly DependencyProperty SepFullTimeEmpCountProperty = RegisterProperty("SepFullTimeEmpCount", typeof(string), typeof(Company));
        public string SepFullTimeEmpCount
        {
            get { return (string)GetValue(SepFullTimeEmpCountProperty); }
            set { SetValue(SepFullTimeEmpCountProperty, value); }
        }

        public static readonly DependencyProperty SepTotalEmpCountProperty = RegisterProperty("SepTotalEmpCount", typeof(string), typeof(Company));
        public string SepTotalEmpCount
        {
            get { return (string)GetValue(SepTotalEmpCountProperty); }
            set { SetValue(SepTotalEmpCountProperty, value); }
        }

        public static readonly DependencyProperty SepAggregatedGroupProperty = RegisterProperty("SepAggregatedGroup", typeof(bool), typeof(Company));
        public bool SepAggregatedGroup
        {
            get { return (bool)GetValue(SepAggregatedGroupProperty); }
            set { SetValue(SepAggregatedGroupProperty, value); }
        }

        public static readonly DependencyProperty SepSafeHarborProperty = RegisterProperty("SepSafeHarbor", typeof(string), typeof(Company));
        public string SepSafeHarbor
        {
            get { return (string)GetValue(SepSafeHarborProperty); }
            set { SetValue(SepSafeHarborProperty, value); }
        }

        /// <summary>
        /// In the Oct row, a count of "0" parses to 0 and is both set and valid. Empty text also
        /// yields 0 but is unset and not valid.
        /// </summary>
        public static readonly DependencyProperty OctMinCovOfferProperty = RegisterProperty("OctMinCovOffer", typeof(bool), typeof(Company));
        public bool OctMinCovOffer
        {
            get { return (bool)GetValue(OctMinCovOfferProperty); }
            set { SetValue(OctMinCovOfferProperty, value); }
        }

        public static readonly DependencyProperty OctFullTimeEmpCountProperty = RegisterProperty("OctFullTimeEmpCount", typeof(string), typeof(Company));
        public string OctFullTimeEmpCount
        {
            get { return (string)GetValue(OctFullTimeEmpCountProperty); }
            set { SetValue(OctFullTimeEmpCountProperty, value); }
        }

        public static readonly DependencyProperty OctTotalEmpCountProperty = RegisterProperty("OctTotalEmpCount", typeof(string), typeof(Company));
        public string OctTotalEmpCount
        {
            get { return (string)GetValue(OctTotalEmpCountProperty); }
            set { SetValue(OctTotalEmpCountProperty, value); }
        }

        public static readonly DependencyProperty OctAggregatedGroupProperty = RegisterProperty("OctAggregatedGroup", typeof(bool), typeof(Company));
        public bool OctAggregatedGroup
        {
            get { return (bool)GetValue(OctAggregatedGroupProperty); }
            set { SetValue(OctAggregatedGroupProperty, value); }
        }

        public static readonly DependencyProperty OctSafeHarborProperty = RegisterProperty("OctSafeHarbor", typeof(string), typeof(Company));
        public string OctSafeHarbor
        {
            get { return (string)GetValue(OctSafeHarborProperty); }
            set { SetValue(OctSafeHarborProperty, value); }
        }

        /// <summary>
        /// The Nov row is read under the "Nov" prefix. GetAllMonthValues reconciles it against the
        /// same all-year values as every other month.
        /// </summary>
        public static readonly DependencyProperty NovMinCovOfferProperty = RegisterProperty("NovMinCovOffer", typeof(bool), typeof(Company));
        public bool NovMinCovOffer
        {
            get { return (bool)GetValue(NovMinCovOfferProperty); }
            set { SetValue(NovMinCovOfferProperty, value); }
        }

        public static readonly DependencyProperty NovFullTimeEmpCountProperty = RegisterProperty("NovFullTimeEmpCount", typeof(string), typeof(Company));
        public string NovFullTimeEmpCount
        {
            get { return (string)GetValue(NovFullTimeEmpCountProperty); }
            set { SetValue(NovFullTimeEmpCountProperty, value); }
        }

        public static readonly DependencyProperty NovTotalEmpCountProperty = RegisterProperty("NovTotalEmpCount", typeof(string), typeof(Company));
        public string NovTotalEmpCount
        {
            get { return (string)GetValue(NovTotalEmpCountProperty); }
            set { SetValue(NovTotalEmpCountProperty, value); }
        }

        public static readonly DependencyProperty NovAggregatedGroupProperty = RegisterProperty("NovAggregatedGroup", typeof(bool), typeof(Company));
        public bool NovAggregatedGroup
        {
            get { return (bool)GetValue(NovAggregatedGroupProperty); }
            set { SetValue(NovAggregatedGroupProperty, value); }
        }

        public static readonly DependencyProperty NovSafeHarborProperty = RegisterProperty("NovSafeHarbor", typeof(string), typeof(Company));
        public string NovSafeHarbor
        {
            get { return (string)GetValue(NovSafeHarborProperty); }
            set { SetValue(NovSafeHarborProperty, value); }
        }

        /// <summary>
        /// The Dec row's result lands in the Dec slot of CompanyAllMonthValues. Together with Jan
        /// through Nov and AllYear, it fills every slot GetAllMonthValues sets.
        /// </summary>
        public static readonly DependencyProperty DecMinCovOfferProperty = RegisterProperty("DecMinCovOffer", typeof(bool), typeof(Company));
        public bool DecMinCovOffer
        {
            get { return (bool)GetValue(DecMinCovOfferProperty); }
            set { SetValue(DecMinCovOfferProperty, value); }
        }

        public static readonly DependencyProperty DecFullTimeEmpCountProperty = RegisterProperty("DecFullTimeEmpCount", typeof(string), typeof(Company));
        public string DecFullTimeEmpCount
        {
            get { return (string)GetValue(DecFullTimeEmpCountProperty); }
            set { SetValue(DecFullTimeEmpCountProperty, value); }
        }

        public static readonly DependencyProperty DecTotalEmpCountProperty = RegisterProperty("DecTotalEmpCount", typeof(string), typeof(Company));
        public string DecTotalEmpCount
        {
            get { return (string)GetValue(DecTotalEmpCountProperty); }
            set { SetValue(DecTotalEmpCountProperty, value); }
        }

        public static readonly DependencyProperty DecAggregatedGroupProperty = RegisterProperty("DecAggregatedGroup", typeof(bool), typeof(Company));
        public bool DecAggregatedGroup
        {
            get { return (bool)GetValue(DecAggregatedGroupProperty); }
            set { SetValue(DecAggregatedGroupProperty, value); }
        }

        public static readonly DependencyProperty DecSafeHarborProperty = RegisterProperty("DecSafeHarbor", typeof(string), typeof(Company));
        public string DecSafeHarbor
        {
            get { return (string)GetValue(DecSafeHarborProperty); }
            set { SetValue(DecSafeHarborProperty, value); }
        }
        #endregion

        /// <summary>
        /// Calls ClearData so a new instance starts with empty strings, null answers and false
        /// flags. Code that reads a string property right after construction sees "" rather than
        /// null.
        /// </summary>
        public Company()
        {
            ClearData();
        }

        /// <summary>
        /// Always true for this class, whatever data it holds.
        /// </summary>
        public override bool Is1094ChangePossible { get { return true; } }

        /// <summary>
        /// Returns Ein as is, so it is empty text until Ein is set and follows every later change
        /// to Ein.
        /// </summary>
        public override string VisualId { get { return Ein; } }

        /// <summary>
        /// Resets every property declared in this class: strings to empty text, bool? answers to
        /// null and plain bool flags to false. It does not touch EntityId, so clearing keeps the
        /// instance's identity. The constructor relies on this method for start values, so it must
        /// list every property.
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
            // The five nullable answers go back to null, meaning unanswered, not false.
            HasForeignAddresses = null;
            IsDesignatedGovernmentEntity = false;
            IsAggregatedAleGroupMember = null;
            IsSelfInsuredEmployer = null;
            IsAuthoritativeTransmittal = null;
            AreAllEmployeesIncluded = null;
            // TotalNumberOfFormsFiled and all count fields are cleared to empty text.
            // getMonthValues treats that as unset with value 0.
            TotalNumberOfFormsFiled = "";
            // The four offer-method flags are plain bool and reset to false.
            HasCoeQualifyingOfferMethod = false;
            HasCoeQualifyingOfferMethodTransitionRelief = false;
            HasCoeSection4980HTransitionRelief = false;
            HasCoe98PctOfferMethod = false;
            // The period rows follow, AllYear first and then Jan through Dec, with five fields
            // each in their registration order.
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
        /// Copies EntityId and every property declared in this class from original, so the copy has
        /// the same identity. The direct cast throws InvalidCastException when original is not a
        /// Company. A null original fails at the first member read. Both failures happen before any
        /// property is written, so a failed call leaves this instance unchanged.
        /// </summary>
        public override void Clone(Entity original)
        {
            var c = (Company)original;
            // EntityId is copied here, though ClearData never resets it. A cloned instance
            // therefore keeps the source's identity even after a later clear.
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
            // Nullable answers copy as values, so null stays null in the copy.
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
            // The period rows are copied in the same AllYear and Jan-to-Dec order used by
            // ClearData.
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
        /// Returns true as soon as any entry in AleMembers has at least one item in
        /// PropertyValidationErrors; Any stops at the first such member. An empty AleMembers gives
        /// false, and a null AleMembers makes Any throw ArgumentNullException.
        /// </summary>
        public bool HasAleMemberError()
        {
            return AleMembers.Any(ale => ale.PropertyValidationErrors.Count > 0);
        }


        /// <summary>
        /// Reads the AllYear row once and stores it as is in AllYear. It then builds each month by
        /// reading that month's own row and overlaying the filled all-year values. The all-year
        /// result is not reconciled against anything, and all twelve months use the same allYear
        /// instance. Example: AllYearFullTimeEmpCount "50" with every month empty makes all twelve
        /// months report 50, set and valid.
        /// </summary>
        public CompanyAllMonthValues GetAllMonthValues()
        {
            var result = new CompanyAllMonthValues();
            var allYear = getMonthValues("AllYear");
            result.AllYear = allYear;
            // The month keys passed here must equal the property prefixes exactly, including their
            // case. A wrong key builds names that match no registered property.
            result.Jan = getReconciledMonthValues(allYear, "Jan");
            result.Feb = getReconciledMonthValues(allYear, "Feb");
            result.Mar = getReconciledMonthValues(allYear, "Mar");
            result.Apr = getReconciledMonthValues(allYear, "Apr");
            result.May = getReconciledMonthValues(allYear, "May");
            result.Jun = getReconciledMonthValues(allYear, "Jun");
            result.Jul = getReconciledMonthValues(allYear, "Jul");
            result.Aug = getReconciledMonthValues(allYear, "Aug");
            result.Sep = getReconciledMonthValues(allYear, "Sep");
            result.Oct = getReconciledMonthValues(allYear, "Oct");
            result.Nov = getReconciledMonthValues(allYear, "Nov");
            result.Dec = getReconciledMonthValues(allYear, "Dec");
            return result;
        }

        /// <summary>
        /// Starts from the month's own values and replaces a field with the all-year one by two
        /// rules. MinCovOffer and AggregatedGroup are replaced only when the all-year flag is set
        /// and true. FullTimeEmpCount, TotalEmpCount and SafeHarbor are replaced whenever the
        /// all-year value is set, meaning its text was non-empty, even if it failed to parse.
        /// </summary>
        private CompanyAllMonthValues.MonthValues getReconciledMonthValues(CompanyAllMonthValues.MonthValues allYearValues, string monthAbbr)
        {

            var monthValues = getMonthValues(monthAbbr);
            // getMonthValues marks every bool as set, so this test comes down to the all-year flag
            // being true. A false all-year flag never clears a month's true.
            if (allYearValues.MinCovOffer.IsSet && allYearValues.MinCovOffer.Value)
            {
                monthValues.MinCovOffer = allYearValues.MinCovOffer;
            }

            // Set means non-empty text, not a valid number. An all-year "abc" replaces a month's
            // valid "20" with value 0 and IsValid false.
            if (allYearValues.FullTimeEmpCount.IsSet)
            {
                monthValues.FullTimeEmpCount = allYearValues.FullTimeEmpCount;
            }

            if (allYearValues.TotalEmpCount.IsSet)
            {
                monthValues.TotalEmpCount = allYearValues.TotalEmpCount;
            }

            if (allYearValues.AggregatedGroup.IsSet && allYearValues.AggregatedGroup.Value)
            {
                monthValues.AggregatedGroup = allYearValues.AggregatedGroup;
            }

            // SafeHarbor follows the count rule: any non-empty all-year text wins over the month's
            // text, empty or not.
            if (allYearValues.SafeHarbor.IsSet)
            {
                monthValues.SafeHarbor = allYearValues.SafeHarbor;
            }
            // Month keeps the month's own key, because only the five value fields are ever
            // replaced.
            return monthValues;
        }

        /// <summary>
        /// Builds one MonthValues for a prefix by calling Get with the prefix joined to each of the
        /// five field suffixes. For example, "Oct" gives "OctMinCovOffer" through "OctSafeHarbor".
        /// Each value is wrapped with an IsSet flag, and each count also gets an IsValid flag.
        /// Callers can then tell empty text from text that is not a number.
        /// </summary>
        private CompanyAllMonthValues.MonthValues getMonthValues(string monthAbbr)
        {
            // The names passed to Get must equal the names registered above. "AllYear" and the
            // twelve month keys are the only prefixes used in this file.
            var minCovOffer = Get<bool>(monthAbbr + "MinCovOffer", true);
            var fullTimeEmpCount = Get<string>(monthAbbr + "FullTimeEmpCount", true);
            var totalEmpCount = Get<string>(monthAbbr + "TotalEmpCount", true);
            var aggregatedGroup = Get<bool>(monthAbbr + "AggregatedGroup", true);
            var safeHarbor = Get<string>(monthAbbr + "SafeHarbor", true);

            var monthValues = new CompanyAllMonthValues.MonthValues();
            // Month keeps the prefix passed in, so the AllYear result carries "AllYear" as its
            // Month.
            monthValues.Month = monthAbbr;

            monthValues.MinCovOffer = new CompanyAllMonthValues.MinCovOffer();
            monthValues.MinCovOffer.Value = minCovOffer;
            // Bool fields are always marked set, even when false, because a bool has no empty
            // state here.
            monthValues.MinCovOffer.IsSet = true;

            monthValues.AggregatedGroup = new CompanyAllMonthValues.AggregatedGroup();
            monthValues.AggregatedGroup.Value = aggregatedGroup;
            monthValues.AggregatedGroup.IsSet = true;

            monthValues.SafeHarbor = new CompanyAllMonthValues.SafeHarbor();
            monthValues.SafeHarbor.Value = safeHarbor;
            // SafeHarbor counts as set only for non-null, non-empty text. Whitespace alone still
            // counts as set.
            monthValues.SafeHarbor.IsSet = !string.IsNullOrEmpty(safeHarbor);

            // Empty or null text leaves Value 0, IsSet false and IsValid false. Text that
            // int.TryParse accepts gives the parsed number with both flags true; for example, "15"
            // gives 15. Text it rejects, such as "1,200", leaves Value 0 with IsSet true and
            // IsValid false.
            int fec = 0;
            bool fecIsSet = !string.IsNullOrEmpty(fullTimeEmpCount);
            bool fecIsValid = false;
            if (fecIsSet)
            {
                try
                {
                    // This TryParse overload uses the current culture and the integer style, which
                    // allows surrounding whitespace and a leading sign. On failure it sets fec to
                    // 0.
                    if (int.TryParse(fullTimeEmpCount, out fec))
                    {
                        fecIsSet = true;
                        fecIsValid = true;
                    }
                }
                catch
                {
                    //fall through
                }
            }
            // Each call creates fresh field objects holding copies of the bool, int and string
            // values read above.
            monthValues.FullTimeEmpCount = new CompanyAllMonthValues.FullTimeEmpCount();
            monthValues.FullTimeEmpCount.Value = fec;
            monthValues.FullTimeEmpCount.IsSet = fecIsSet;
            monthValues.FullTimeEmpCount.IsValid = fecIsValid;

            // The total count follows the same rules as the full-time count, parsed separately, so
            // one can be valid while the other is not.
            int tec = 0;
            bool tecIsSet = !string.IsNullOrEmpty(totalEmpCount);
            bool tecIsValid = false;
            if (tecIsSet)
            {
                try
                {
                    if (int.TryParse(totalEmpCount, out tec))
                    {
                        tecIsSet = true;
                        tecIsValid = true;
                    }
                }
                catch
                {
                    //fall through
                }
            }
            monthValues.TotalEmpCount = new CompanyAllMonthValues.TotalEmpCount();
            monthValues.TotalEmpCount.Value = tec;
            monthValues.TotalEmpCount.IsSet = tecIsSet;
            monthValues.TotalEmpCount.IsValid = tecIsValid;

            // The returned values reflect the properties at the time of the call. Later property
            // changes do not alter them.
            return monthValues;
        }
    }
}
