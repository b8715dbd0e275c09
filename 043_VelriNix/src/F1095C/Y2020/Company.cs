/*
 * Models one employer's record for this form year: identity and contact details, a second
 * Dge-prefixed identity and contact block, several yes/no flags, and a twelve-month grid plus an
 * all-year row of coverage offer, employee counts, aggregated group and safe harbor values. Every
 * value is a dependency property registered by name and read or written through GetValue and
 * SetValue. The constructor calls ClearData to reset all fields to empty strings, false or null.
 * Clone copies the same fields from another Company, and GetAllMonthValues reads the raw string
 * and bool fields back by composed name into typed month values, with the all-year row laid over
 * each month. VersionOverrideProperties pairs some property names with the same defaults ClearData
 * gives them.
 */
using VelriNix.Prototypes;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace VelriNix.F1095C.Y2020
{
    /// <summary>
    /// Redeclares the employer model for this year on top of the prototype Company. Each field
    /// pairs a static DependencyProperty with a CLR wrapper that casts the result of GetValue, so
    /// no value lives in an ordinary backing field. The string passed to RegisterProperty is the
    /// property's own name. getMonthValues later builds those same strings from a month prefix plus
    /// a suffix, so a registered name must not drift from its wrapper.
    /// </summary>
    public class Company : VelriNix.Prototypes.Company
    {
        /// <summary>
        /// The new modifier hides a static member of the same name in the base class, so code that
        /// reaches this member through the Y2020 Company type sees this set of entries. It has
        /// fifteen entries: the two transition-relief flags set to false, and the AllYear and
        /// twelve monthly safe harbor strings set to "". These are the same defaults ClearData
        /// assigns to those properties.
        /// </summary>
        public static new Dictionary<string, object> VersionOverrideProperties
        {
            get
            {
                // A new dictionary is built on every read, so a caller that adds, removes or edits
                // entries in the result changes nothing for the next reader. The nameof keys
                // follow any rename of these properties, and a key can never name a property that
                // does not exist.
                return new Dictionary<string, object>()
                {
                    { nameof(Company.HasCoeQualifyingOfferMethodTransitionRelief), false },
                    { nameof(Company.HasCoeSection4980HTransitionRelief), false },
                    { nameof(Company.AllYearSafeHarbor), "" },
                    { nameof(Company.JanSafeHarbor), "" },
                    { nameof(Company.FebSafeHarbor), "" },
                    { nameof(Company.MarSafeHarbor), "" },
                    { nameof(Company.AprSafeHarbor), "" },
                    { nameof(Company.MaySafeHarbor), "" },
                    { nameof(Company.JunSafeHarbor), "" },
                    { nameof(Company.JulSafeHarbor), "" },
                    { nameof(Company.AugSafeHarbor), "" },
                    { nameof(Company.SepSafeHarbor), "" },
                    { nameof(Company.OctSafeHarbor), "" },
                    { nameof(Company.NovSafeHarbor), "" },
                    { nameof(Company.DecSafeHarbor), "" }
                };
            }
        }

        /// <summary>
        /// First of the identity fields. Like every string property here it starts as "" because
        /// the constructor runs ClearData. The getter returns whatever object is stored, cast to
        /// string.
        /// </summary>
        public static readonly DependencyProperty CompanyNameProperty = RegisterProperty("CompanyName", typeof(string), typeof(Company));
        public string CompanyName { get { return (string)GetValue(CompanyNameProperty); } set { SetValue(CompanyNameProperty, value); } }

        public static readonly DependencyProperty VendorAppProperty = RegisterProperty("VendorApp", typeof(string), typeof(Company));
        public string VendorApp { get { return (string)GetValue(VendorAppProperty); } set { SetValue(VendorAppProperty, value); } }

        public static readonly DependencyProperty TradeNameProperty = RegisterProperty("TradeName", typeof(string), typeof(Company));
        public string TradeName { get { return (string)GetValue(TradeNameProperty); } set { SetValue(TradeNameProperty, value); } }

        /// <summary>
        /// VisualId returns this value, so a freshly cleared company has an empty VisualId until
        /// Ein is set.
        /// </summary>
        public static readonly DependencyProperty EinProperty = RegisterProperty("Ein", typeof(string), typeof(Company));
        public string Ein { get { return (string)GetValue(EinProperty); } set { SetValue(EinProperty, value); } }

        public static readonly DependencyProperty AddressLine1Property = RegisterProperty("AddressLine1", typeof(string), typeof(Company));
        public string AddressLine1 { get { return (string)GetValue(AddressLine1Property); } set { SetValue(AddressLine1Property, value); } }

        public static readonly DependencyProperty AddressLine2Property = RegisterProperty("AddressLine2", typeof(string), typeof(Company));
        public string AddressLine2 { get { return (string)GetValue(AddressLine2Property); } set { SetValue(AddressLine2Property, value); } }

        public static readonly DependencyProperty CityProperty = RegisterProperty("City", typeof(string), typeof(Company));
        public string City { get { return (string)GetValue(CityProperty); } set { SetValue(CityProperty, value); } }

        public static readonly DependencyProperty StateProperty = RegisterProperty("State", typeof(string), typeof(Company));
        public string State { get { return (string)GetValue(StateProperty); } set { SetValue(StateProperty, value); } }

        public static readonly DependencyProperty ZipProperty = RegisterProperty("Zip", typeof(string), typeof(Company));
        public string Zip { get { return (string)GetValue(ZipProperty); } set { SetValue(ZipProperty, value); } }

        /// <summary>
        /// CountryCode, ForeignState and ForeignZip are kept beside State and Zip as independent
        /// strings. Nothing in this class chooses between the domestic and foreign fields or ties
        /// them to HasForeignAddresses. ClearData and Clone handle each one separately.
        /// </summary>
        public static readonly DependencyProperty CountryCodeProperty = RegisterProperty("CountryCode", typeof(string), typeof(Company));
        public string CountryCode { get { return (string)GetValue(CountryCodeProperty); } set { SetValue(CountryCodeProperty, value); } }

        public static readonly DependencyProperty ForeignStateProperty = RegisterProperty("ForeignState", typeof(string), typeof(Company));
        public string ForeignState { get { return (string)GetValue(ForeignStateProperty); } set { SetValue(ForeignStateProperty, value); } }

        public static readonly DependencyProperty ForeignZipProperty = RegisterProperty("ForeignZip", typeof(string), typeof(Company));
        public string ForeignZip { get { return (string)GetValue(ForeignZipProperty); } set { SetValue(ForeignZipProperty, value); } }

        public static readonly DependencyProperty ContactTitleProperty = RegisterProperty("ContactTitle", typeof(string), typeof(Company));
        public string ContactTitle { get { return (string)GetValue(ContactTitleProperty); } set { SetValue(ContactTitleProperty, value); } }

        public static readonly DependencyProperty ContactFirstProperty = RegisterProperty("ContactFirst", typeof(string), typeof(Company));
        public string ContactFirst { get { return (string)GetValue(ContactFirstProperty); } set { SetValue(ContactFirstProperty, value); } }

        public static readonly DependencyProperty ContactMiddleProperty = RegisterProperty("ContactMiddle", typeof(string), typeof(Company));
        public string ContactMiddle { get { return (string)GetValue(ContactMiddleProperty); } set { SetValue(ContactMiddleProperty, value); } }

        public static readonly DependencyProperty ContactLastProperty = RegisterProperty("ContactLast", typeof(string), typeof(Company));
        public string ContactLast { get { return (string)GetValue(ContactLastProperty); } set { SetValue(ContactLastProperty, value); } }

        public static readonly DependencyProperty ContactSuffixProperty = RegisterProperty("ContactSuffix", typeof(string), typeof(Company));
        public string ContactSuffix { get { return (string)GetValue(ContactSuffixProperty); } set { SetValue(ContactSuffixProperty, value); } }

        public static readonly DependencyProperty ContactPhoneProperty = RegisterProperty("ContactPhone", typeof(string), typeof(Company));
        public string ContactPhone { get { return (string)GetValue(ContactPhoneProperty); } set { SetValue(ContactPhoneProperty, value); } }

        public static readonly DependencyProperty ContactPhoneExtProperty = RegisterProperty("ContactPhoneExt", typeof(string), typeof(Company));
        public string ContactPhoneExt { get { return (string)GetValue(ContactPhoneExtProperty); } set { SetValue(ContactPhoneExtProperty, value); } }

        /// <summary>
        /// Start of a parallel Dge-prefixed block with its own name, EIN, address, contact and
        /// foreign fields. It is cleared and copied exactly like the primary block, but nothing
        /// here copies values between the two blocks.
        /// </summary>
        public static readonly DependencyProperty DgeCompanyNameProperty = RegisterProperty("DgeCompanyName", typeof(string), typeof(Company));
        public string DgeCompanyName { get { return (string)GetValue(DgeCompanyNameProperty); } set { SetValue(DgeCompanyNameProperty, value); } }

        public static readonly DependencyProperty DgeTradeNameProperty = RegisterProperty("DgeTradeName", typeof(string), typeof(Company));
        public string DgeTradeName { get { return (string)GetValue(DgeTradeNameProperty); } set { SetValue(DgeTradeNameProperty, value); } }

        public static readonly DependencyProperty DgeEinProperty = RegisterProperty("DgeEin", typeof(string), typeof(Company));
        public string DgeEin { get { return (string)GetValue(DgeEinProperty); } set { SetValue(DgeEinProperty, value); } }

        public static readonly DependencyProperty DgeAddressLine1Property = RegisterProperty("DgeAddressLine1", typeof(string), typeof(Company));
        public string DgeAddressLine1 { get { return (string)GetValue(DgeAddressLine1Property); } set { SetValue(DgeAddressLine1Property, value); } }

        public static readonly DependencyProperty DgeAddressLine2Property = RegisterProperty("DgeAddressLine2", typeof(string), typeof(Company));
        public string DgeAddressLine2 { get { return (string)GetValue(DgeAddressLine2Property); } set { SetValue(DgeAddressLine2Property, value); } }

        public static readonly DependencyProperty DgeCityProperty = RegisterProperty("DgeCity", typeof(string), typeof(Company));
        public string DgeCity { get { return (string)GetValue(DgeCityProperty); } set { SetValue(DgeCityProperty, value); } }

        public static readonly DependencyProperty DgeStateProperty = RegisterProperty("DgeState", typeof(string), typeof(Company));
        public string DgeState { get { return (string)GetValue(DgeStateProperty); } set { SetValue(DgeStateProperty, value); } }

        public static readonly DependencyProperty DgeZipProperty = RegisterProperty("DgeZip", typeof(string), typeof(Company));
        public string DgeZip { get { return (string)GetValue(DgeZipProperty); } set { SetValue(DgeZipProperty, value); } }

        /// <summary>
        /// The Dge contact names end in FirstName, MiddleName, LastName and NameSuffix, while the
        /// primary block uses ContactFirst, ContactMiddle, ContactLast and ContactSuffix. Any
        /// mapping between the blocks cannot just add or strip the Dge prefix.
        /// </summary>
        public static readonly DependencyProperty DgeContactFirstNameProperty = RegisterProperty("DgeContactFirstName", typeof(string), typeof(Company));
        public string DgeContactFirstName { get { return (string)GetValue(DgeContactFirstNameProperty); } set { SetValue(DgeContactFirstNameProperty, value); } }

        public static readonly DependencyProperty DgeContactMiddleNameProperty = RegisterProperty("DgeContactMiddleName", typeof(string), typeof(Company));
        public string DgeContactMiddleName { get { return (string)GetValue(DgeContactMiddleNameProperty); } set { SetValue(DgeContactMiddleNameProperty, value); } }

        public static readonly DependencyProperty DgeContactLastNameProperty = RegisterProperty("DgeContactLastName", typeof(string), typeof(Company));
        public string DgeContactLastName { get { return (string)GetValue(DgeContactLastNameProperty); } set { SetValue(DgeContactLastNameProperty, value); } }

        public static readonly DependencyProperty DgeContactNameSuffixProperty = RegisterProperty("DgeContactNameSuffix", typeof(string), typeof(Company));
        public string DgeContactNameSuffix { get { return (string)GetValue(DgeContactNameSuffixProperty); } set { SetValue(DgeContactNameSuffixProperty, value); } }

        public static readonly DependencyProperty DgeContactPhoneProperty = RegisterProperty("DgeContactPhone", typeof(string), typeof(Company));
        public string DgeContactPhone { get { return (string)GetValue(DgeContactPhoneProperty); } set { SetValue(DgeContactPhoneProperty, value); } }

        public static readonly DependencyProperty DgeContactPhoneExtProperty = RegisterProperty("DgeContactPhoneExt", typeof(string), typeof(Company));
        public string DgeContactPhoneExt { get { return (string)GetValue(DgeContactPhoneExtProperty); } set { SetValue(DgeContactPhoneExtProperty, value); } }

        public static readonly DependencyProperty DgeCountryCodeProperty = RegisterProperty("DgeCountryCode", typeof(string), typeof(Company));
        public string DgeCountryCode { get { return (string)GetValue(DgeCountryCodeProperty); } set { SetValue(DgeCountryCodeProperty, value); } }

        public static readonly DependencyProperty DgeForeignStateProperty = RegisterProperty("DgeForeignState", typeof(string), typeof(Company));
        public string DgeForeignState { get { return (string)GetValue(DgeForeignStateProperty); } set { SetValue(DgeForeignStateProperty, value); } }

        public static readonly DependencyProperty DgeForeignZipProperty = RegisterProperty("DgeForeignZip", typeof(string), typeof(Company));
        public string DgeForeignZip { get { return (string)GetValue(DgeForeignZipProperty); } set { SetValue(DgeForeignZipProperty, value); } }

        /// <summary>
        /// A nullable flag with three states. ClearData sets it to null, so readers must treat null
        /// as a state separate from false. Clone carries the null across unchanged.
        /// </summary>
        public static readonly DependencyProperty HasForeignAddressesProperty = RegisterProperty("HasForeignAddresses", typeof(bool?), typeof(Company));
        public bool? HasForeignAddresses { get { return (bool?)GetValue(HasForeignAddressesProperty); } set { SetValue(HasForeignAddressesProperty, value); } }

        /// <summary>
        /// Unlike the nullable flags around it, this one is a plain bool with no unset state.
        /// ClearData gives it false. The getter unboxes the stored value to bool, so this property
        /// must never hold null, or unboxing throws.
        /// </summary>
        public static readonly DependencyProperty IsDesignatedGovernmentEntityProperty = RegisterProperty("IsDesignatedGovernmentEntity", typeof(bool), typeof(Company));
        public bool IsDesignatedGovernmentEntity { get { return (bool)GetValue(IsDesignatedGovernmentEntityProperty); } set { SetValue(IsDesignatedGovernmentEntityProperty, value); } }

        /// <summary>
        /// The nullable membership flag is separate from the AleMembers collection that
        /// HasAleMemberError checks. Setting or clearing this flag changes nothing in that
        /// collection.
        /// </summary>
        public static readonly DependencyProperty IsAggregatedAleGroupMemberProperty = RegisterProperty("IsAggregatedAleGroupMember", typeof(bool?), typeof(Company));
        public bool? IsAggregatedAleGroupMember { get { return (bool?)GetValue(IsAggregatedAleGroupMemberProperty); } set { SetValue(IsAggregatedAleGroupMemberProperty, value); } }

        public static readonly DependencyProperty IsSelfInsuredEmployerProperty = RegisterProperty("IsSelfInsuredEmployer", typeof(bool?), typeof(Company));
        public bool? IsSelfInsuredEmployer { get { return (bool?)GetValue(IsSelfInsuredEmployerProperty); } set { SetValue(IsSelfInsuredEmployerProperty, value); } }

        public static readonly DependencyProperty IsAuthoritativeTransmittalProperty = RegisterProperty("IsAuthoritativeTransmittal", typeof(bool?), typeof(Company));
        public bool? IsAuthoritativeTransmittal { get { return (bool?)GetValue(IsAuthoritativeTransmittalProperty); } set { SetValue(IsAuthoritativeTransmittalProperty, value); } }

        public static readonly DependencyProperty AreAllEmployeesIncludedProperty = RegisterProperty("AreAllEmployeesIncluded", typeof(bool?), typeof(Company));
        public bool? AreAllEmployeesIncluded { get { return (bool?)GetValue(AreAllEmployeesIncludedProperty); } set { SetValue(AreAllEmployeesIncludedProperty, value); } }

        /// <summary>
        /// The form count is held as text, and nothing in this class parses or checks it. Unlike
        /// the monthly counts, it never passes through int.TryParse here.
        /// </summary>
        public static readonly DependencyProperty TotalNumberOfFormsFiledProperty = RegisterProperty("TotalNumberOfFormsFiled", typeof(string), typeof(Company));
        public string TotalNumberOfFormsFiled { get { return (string)GetValue(TotalNumberOfFormsFiledProperty); } set { SetValue(TotalNumberOfFormsFiledProperty, value); } }

        /// <summary>
        /// The four HasCoe flags are plain bools that ClearData resets to false. Only the two
        /// transition-relief flags below appear in VersionOverrideProperties.
        /// </summary>
        public static readonly DependencyProperty HasCoeQualifyingOfferMethodProperty = RegisterProperty("HasCoeQualifyingOfferMethod", typeof(bool), typeof(Company));
        public bool HasCoeQualifyingOfferMethod { get { return (bool)GetValue(HasCoeQualifyingOfferMethodProperty); } set { SetValue(HasCoeQualifyingOfferMethodProperty, value); } }

        /// <summary>
        /// Listed in VersionOverrideProperties with the value false, which matches what ClearData
        /// assigns.
        /// </summary>
        public static readonly DependencyProperty HasCoeQualifyingOfferMethodTransitionReliefProperty = RegisterProperty("HasCoeQualifyingOfferMethodTransitionRelief", typeof(bool), typeof(Company));
        public bool HasCoeQualifyingOfferMethodTransitionRelief { get { return (bool)GetValue(HasCoeQualifyingOfferMethodTransitionReliefProperty); } set { SetValue(HasCoeQualifyingOfferMethodTransitionReliefProperty, value); } }

        public static readonly DependencyProperty HasCoeSection4980HTransitionReliefProperty = RegisterProperty("HasCoeSection4980HTransitionRelief", typeof(bool), typeof(Company));
        public bool HasCoeSection4980HTransitionRelief { get { return (bool)GetValue(HasCoeSection4980HTransitionReliefProperty); } set { SetValue(HasCoeSection4980HTransitionReliefProperty, value); } }

        /// <summary>
        /// Not listed in VersionOverrideProperties, unlike the two relief flags above it.
        /// </summary>
        public static readonly DependencyProperty HasCoe98PctOfferMethodProperty = RegisterProperty("HasCoe98PctOfferMethod", typeof(bool), typeof(Company));
        public bool HasCoe98PctOfferMethod { get { return (bool)GetValue(HasCoe98PctOfferMethodProperty); } set { SetValue(HasCoe98PctOfferMethodProperty, value); } }

        /// <summary>
        /// DoStateReporting and DoStateReportingCombo are two independent nullable flags. Both
        /// become null in ClearData and are copied one by one in Clone, and nothing here keeps them
        /// in step.
        /// </summary>
        public static readonly DependencyProperty DoStateReportingProperty = RegisterProperty("DoStateReporting", typeof(bool?), typeof(Company));
        public bool? DoStateReporting { get { return (bool?)GetValue(DoStateReportingProperty); } set { SetValue(DoStateReportingProperty, value); } }

        public static readonly DependencyProperty DoStateReportingComboProperty = RegisterProperty("DoStateReportingCombo", typeof(bool?), typeof(Company));
        public bool? DoStateReportingCombo { get { return (bool?)GetValue(DoStateReportingComboProperty); } set { SetValue(DoStateReportingComboProperty, value); } }

        /// <summary>
        /// The AllYear row uses the same five suffixes as each month: MinCovOffer,
        /// FullTimeEmpCount, TotalEmpCount, AggregatedGroup and SafeHarbor.
        /// getMonthValues("AllYear") reads them by joining the prefix and suffix, so renaming any
        /// of them breaks that lookup.
        /// </summary>
        public static readonly DependencyProperty AllYearMinCovOfferProperty = RegisterProperty("AllYearMinCovOffer", typeof(bool), typeof(Company));
        public bool AllYearMinCovOffer { get { return (bool)GetValue(AllYearMinCovOfferProperty); } set { SetValue(AllYearMinCovOfferProperty, value); } }

        /// <summary>
        /// Counts are stored as strings and turned into numbers only in getMonthValues. "" means
        /// not set. Text that int.TryParse cannot read, such as "1,200", still counts as set but
        /// invalid, with the value 0.
        /// </summary>
        public static readonly DependencyProperty AllYearFullTimeEmpCountProperty = RegisterProperty("AllYearFullTimeEmpCount", typeof(string), typeof(Company));
        public string AllYearFullTimeEmpCount { get { return (string)GetValue(AllYearFullTimeEmpCountProperty); } set { SetValue(AllYearFullTimeEmpCountProperty, value); } }

        public static readonly DependencyProperty AllYearTotalEmpCountProperty = RegisterProperty("AllYearTotalEmpCount", typeof(string), typeof(Company));
        public string AllYearTotalEmpCount { get { return (string)GetValue(AllYearTotalEmpCountProperty); } set { SetValue(AllYearTotalEmpCountProperty, value); } }

        /// <summary>
        /// When true, getReconciledMonthValues forces AggregatedGroup to true for every month. When
        /// false, each month keeps its own value. In short, the all-year value can raise a month
        /// but never lower it.
        /// </summary>
        public static readonly DependencyProperty AllYearAggregatedGroupProperty = RegisterProperty("AllYearAggregatedGroup", typeof(bool), typeof(Company));
        public bool AllYearAggregatedGroup { get { return (bool)GetValue(AllYearAggregatedGroupProperty); } set { SetValue(AllYearAggregatedGroupProperty, value); } }

        /// <summary>
        /// Any non-empty value here replaces the SafeHarbor value of all twelve months in
        /// getReconciledMonthValues. A value of "" leaves each month's own entry in place.
        /// </summary>
        public static readonly DependencyProperty AllYearSafeHarborProperty = RegisterProperty("AllYearSafeHarbor", typeof(string), typeof(Company));
        public string AllYearSafeHarbor { get { return (string)GetValue(AllYearSafeHarborProperty); } set { SetValue(AllYearSafeHarborProperty, value); } }

        /// <summary>
        /// The month rows use the three-letter prefixes Jan to Dec. These must match the strings
        /// GetAllMonthValues passes to getReconciledMonthValues exactly, including case.
        /// </summary>
        public static readonly DependencyProperty JanMinCovOfferProperty = RegisterProperty("JanMinCovOffer", typeof(bool), typeof(Company));
        public bool JanMinCovOffer { get { return (bool)GetValue(JanMinCovOfferProperty); } set { SetValue(JanMinCovOfferProperty, value); } }

        /// <summary>
        /// Used by GetAllMonthValues only while AllYearFullTimeEmpCount is empty. Any non-empty
        /// all-year count replaces it, even one that does not parse.
        /// </summary>
        public static readonly DependencyProperty JanFullTimeEmpCountProperty = RegisterProperty("JanFullTimeEmpCount", typeof(string), typeof(Company));
        public string JanFullTimeEmpCount { get { return (string)GetValue(JanFullTimeEmpCountProperty); } set { SetValue(JanFullTimeEmpCountProperty, value); } }

        public static readonly DependencyProperty JanTotalEmpCountProperty = RegisterProperty("JanTotalEmpCount", typeof(string), typeof(Company));
        public string JanTotalEmpCount { get { return (string)GetValue(JanTotalEmpCountProperty); } set { SetValue(JanTotalEmpCountProperty, value); } }

        public static readonly DependencyProperty JanAggregatedGroupProperty = RegisterProperty("JanAggregatedGroup", typeof(bool), typeof(Company));
        public bool JanAggregatedGroup { get { return (bool)GetValue(JanAggregatedGroupProperty); } set { SetValue(JanAggregatedGroupProperty, value); } }

        /// <summary>
        /// Its value is reported for January only while AllYearSafeHarbor is empty.
        /// </summary>
        public static readonly DependencyProperty JanSafeHarborProperty = RegisterProperty("JanSafeHarbor", typeof(string), typeof(Company));
        public string JanSafeHarbor { get { return (string)GetValue(JanSafeHarborProperty); } set { SetValue(JanSafeHarborProperty, value); } }

        /// <summary>
        /// February through December repeat the January pattern. Each month's five registered names
        /// must stay in the form prefix plus suffix.
        /// </summary>
        public static readonly DependencyProperty FebMinCovOfferProperty = RegisterProperty("FebMinCovOffer", typeof(bool), typeof(Company));
        public bool FebMinCovOffer { get { return (bool)GetValue(FebMinCovOfferProperty); } set { SetValue(FebMinCovOfferProperty, value); } }

        public static readonly DependencyProperty FebFullTimeEmpCountProperty = RegisterProperty("FebFullTimeEmpCount", typeof(string), typeof(Company));
        public string FebFullTimeEmpCount { get { return (string)GetValue(FebFullTimeEmpCountProperty); } set { SetValue(FebFullTimeEmpCountProperty, value); } }

        public static readonly DependencyProperty FebTotalEmpCountProperty = RegisterProperty("FebTotalEmpCount", typeof(string), typeof(Company));
        public string FebTotalEmpCount { get { return (string)GetValue(FebTotalEmpCountProperty); } set { SetValue(FebTotalEmpCountProperty, value); } }

        public static readonly DependencyProperty FebAggregatedGroupProperty = RegisterProperty("FebAggregatedGroup", typeof(bool), typeof(Company));
        public bool FebAggregatedGroup { get { return (bool)GetValue(FebAggregatedGroupProperty); } set { SetValue(FebAggregatedGroupProperty, value); } }

        public static readonly DependencyProperty FebSafeHarborProperty = RegisterProperty("FebSafeHarbor", typeof(string), typeof(Company));
        public string FebSafeHarbor { get { return (string)GetValue(FebSafeHarborProperty); } set { SetValue(FebSafeHarborProperty, value); } }

        public static readonly DependencyProperty MarMinCovOfferProperty = RegisterProperty("MarMinCovOffer", typeof(bool), typeof(Company));
        public bool MarMinCovOffer { get { return (bool)GetValue(MarMinCovOfferProperty); } set { SetValue(MarMinCovOfferProperty, value); } }

        public static readonly DependencyProperty MarFullTimeEmpCountProperty = RegisterProperty("MarFullTimeEmpCount", typeof(string), typeof(Company));
        public string MarFullTimeEmpCount { get { return (string)GetValue(MarFullTimeEmpCountProperty); } set { SetValue(MarFullTimeEmpCountProperty, value); } }

        public static readonly DependencyProperty MarTotalEmpCountProperty = RegisterProperty("MarTotalEmpCount", typeof(string), typeof(Company));
        public string MarTotalEmpCount { get { return (string)GetValue(MarTotalEmpCountProperty); } set { SetValue(MarTotalEmpCountProperty, value); } }

        public static readonly DependencyProperty MarAggregatedGroupProperty = RegisterProperty("MarAggregatedGroup", typeof(bool), typeof(Company));
        public bool MarAggregatedGroup { get { return (bool)GetValue(MarAggregatedGroupProperty); } set { SetValue(MarAggregatedGroupProperty, value); } }

        public static readonly DependencyProperty MarSafeHarborProperty = RegisterProperty("MarSafeHarbor", typeof(string), typeof(Company));
        public string MarSafeHarbor { get { return (string)GetValue(MarSafeHarborProperty); } set { SetValue(MarSafeHarborProperty, value); } }

        public static readonly DependencyProperty AprMinCovOfferProperty = RegisterProperty("AprMinCovOffer", typeof(bool), typeof(Company));
        public bool AprMinCovOffer { get { return (bool)GetValue(AprMinCovOfferProperty); } set { SetValue(AprMinCovOfferProperty, value); } }

        public static readonly DependencyProperty AprFullTimeEmpCountProperty = RegisterProperty("AprFullTimeEmpCount", typeof(string), typeof(Company));
        public string AprFullTimeEmpCount { get { return (string)GetValue(AprFullTimeEmpCountProperty); } set { SetValue(AprFullTimeEmpCountProperty, value); } }

        public static readonly DependencyProperty AprTotalEmpCountProperty = RegisterProperty("AprTotalEmpCount", typeof(string), typeof(Company));
        public string AprTotalEmpCount { get { return (string)GetValue(AprTotalEmpCountProperty); } set { SetValue(AprTotalEmpCountProperty, value); } }

        public static readonly DependencyProperty AprAggregatedGroupProperty = RegisterProperty("AprAggregatedGroup", typeof(bool), typeof(Company));
        public bool AprAggregatedGroup { get { return (bool)GetValue(AprAggregatedGroupProperty); } set { SetValue(AprAggregatedGroupProperty, value); } }

        public static readonly DependencyProperty AprSafeHarborProperty = RegisterProperty("AprSafeHarbor", typeof(string), typeof(Company));
        public string AprSafeHarbor { get { return (string)GetValue(AprSafeHarborProperty); } set { SetValue(AprSafeHarborProperty, value); } }

        public static readonly DependencyProperty MayMinCovOfferProperty = RegisterProperty("MayMinCovOffer", typeof(bool), typeof(Company));
        public bool MayMinCovOffer { get { return (bool)GetValue(MayMinCovOfferProperty); } set { SetValue(MayMinCovOfferProperty, value); } }

        public static readonly DependencyProperty MayFullTimeEmpCountProperty = RegisterProperty("MayFullTimeEmpCount", typeof(string), typeof(Company));
        public string MayFullTimeEmpCount { get { return (string)GetValue(MayFullTimeEmpCountProperty); } set { SetValue(MayFullTimeEmpCountProperty, value); } }

        public static readonly DependencyProperty MayTotalEmpCountProperty = RegisterProperty("MayTotalEmpCount", typeof(string), typeof(Company));
        public string MayTotalEmpCount { get { return (string)GetValue(MayTotalEmpCountProperty); } set { SetValue(MayTotalEmpCountProperty, value); } }

        public static readonly DependencyProperty MayAggregatedGroupProperty = RegisterProperty("MayAggregatedGroup", typeof(bool), typeof(Company));
        public bool MayAggregatedGroup { get { return (bool)GetValue(MayAggregatedGroupProperty); } set { SetValue(MayAggregatedGroupProperty, value); } }

        public static readonly DependencyProperty MaySafeHarborProperty = RegisterProperty("MaySafeHarbor", typeof(string), typeof(Company));
        public string MaySafeHarbor { get { return (string)GetValue(MaySafeHarborProperty); } set { SetValue(MaySafeHarborProperty, value); } }

        /// <summary>
        /// The June fields are reached only through the composed names built from "Jun" in
        /// GetAllMonthValues.
        /// </summary>
        public static readonly DependencyProperty JunMinCovOfferProperty = RegisterProperty("JunMinCovOffer", typeof(bool), typeof(Company));
        public bool JunMinCovOffer { get { return (bool)GetValue(JunMinCovOfferProperty); } set { SetValue(JunMinCovOfferProperty, value); } }

        public static readonly DependencyProperty JunFullTimeEmpCountProperty = RegisterProperty("JunFullTimeEmpCount", typeof(string), typeof(Company));
        public string JunFullTimeEmpCount { get { return (string)GetValue(JunFullTimeEmpCountProperty); } set { SetValue(JunFullTimeEmpCountProperty, value); } }

        public static readonly DependencyProperty JunTotalEmpCountProperty = RegisterProperty("JunTotalEmpCount", typeof(string), typeof(Company));
        public string JunTotalEmpCount { get { return (string)GetValue(JunTotalEmpCountProperty); } set { SetValue(JunTotalEmpCountProperty, value); } }

        public static readonly DependencyProperty JunAggregatedGroupProperty = RegisterProperty("JunAggregatedGroup", typeof(bool), typeof(Company));
        public bool JunAggregatedGroup { get { return (bool)GetValue(JunAggregatedGroupProperty); } set { SetValue(JunAggregatedGroupProperty, value); } }

        public static readonly DependencyProperty JunSafeHarborProperty = RegisterProperty("JunSafeHarbor", typeof(string), typeof(Company));
        public string JunSafeHarbor { get { return (string)GetValue(JunSafeHarborProperty); } set { SetValue(JunSafeHarborProperty, value); } }

        public static readonly DependencyProperty JulMinCovOfferProperty = RegisterProperty("JulMinCovOffer", typeof(bool), typeof(Company));
        public bool JulMinCovOffer { get { return (bool)GetValue(JulMinCovOfferProperty); } set { SetValue(JulMinCovOfferProperty, value); } }

        public static readonly DependencyProperty JulFullTimeEmpCountProperty = RegisterProperty("JulFullTimeEmpCount", typeof(string), typeof(Company));
        public string JulFullTimeEmpCount { get { return (string)GetValue(JulFullTimeEmpCountProperty); } set { SetValue(JulFullTimeEmpCountProperty, value); } }

        public static readonly DependencyProperty JulTotalEmpCountProperty = RegisterProperty("JulTotalEmpCount", typeof(string), typeof(Company));
        public string JulTotalEmpCount { get { return (string)GetValue(JulTotalEmpCountProperty); } set { SetValue(JulTotalEmpCountProperty, value); } }

        public static readonly DependencyProperty JulAggregatedGroupProperty = RegisterProperty("JulAggregatedGroup", typeof(bool), typeof(Company));
        public bool JulAggregatedGroup { get { return (bool)GetValue(JulAggregatedGroupProperty); } set { SetValue(JulAggregatedGroupProperty, value); } }

        public static readonly DependencyProperty JulSafeHarborProperty = RegisterProperty("JulSafeHarbor", typeof(string), typeof(Company));
        public string JulSafeHarbor { get { return (string)GetValue(JulSafeHarborProperty); } set { SetValue(JulSafeHarborProperty, value); } }

        public static readonly DependencyProperty AugMinCovOfferProperty = RegisterProperty("AugMinCovOffer", typeof(bool), typeof(Company));
        public bool AugMinCovOffer { get { return (bool)GetValue(AugMinCovOfferProperty); } set { SetValue(AugMinCovOfferProperty, value); } }

        public static readonly DependencyProperty AugFullTimeEmpCountProperty = RegisterProperty("AugFullTimeEmpCount", typeof(string), typeof(Company));
        public string AugFullTimeEmpCount { get { return (string)GetValue(AugFullTimeEmpCountProperty); } set { SetValue(AugFullTimeEmpCountProperty, value); } }

        public static readonly DependencyProperty AugTotalEmpCountProperty = RegisterProperty("AugTotalEmpCount", typeof(string), typeof(Company));
        public string AugTotalEmpCount { get { return (string)GetValue(AugTotalEmpCountProperty); } set { SetValue(AugTotalEmpCountProperty, value); } }

        public static readonly DependencyProperty AugAggregatedGroupProperty = RegisterProperty("AugAggregatedGroup", typeof(bool), typeof(Company));
        public bool AugAggregatedGroup { get { return (bool)GetValue(AugAggregatedGroupProperty); } set { SetValue(AugAggregatedGroupProperty, value); } }

        public static readonly DependencyProperty AugSafeHarborProperty = RegisterProperty("AugSafeHarbor", typeof(string), typeof(Company));
        public string AugSafeHarbor { get { return (string)GetValue(AugSafeHarborProperty); } set { SetValue(AugSafeHarborProperty, value); } }

        public static readonly DependencyProperty SepMinCovOfferProperty = RegisterProperty("SepMinCovOffer", typeof(bool), typeof(Company));
        public bool SepMinCovOffer { get { return (bool)GetValue(SepMinCovOfferProperty); } set { SetValue(SepMinCovOfferProperty, value); } }

        public static readonly DependencyProperty SepFullTimeEmpCountProperty = RegisterProperty("SepFullTimeEmpCount", typeof(string), typeof(Company));
        public string SepFullTimeEmpCount { get { return (string)GetValue(SepFullTimeEmpCountProperty); } set { SetValue(SepFullTimeEmpCountProperty, value); } }

        public static readonly DependencyProperty SepTotalEmpCountProperty = RegisterProperty("SepTotalEmpCount", typeof(string), typeof(Company));
        public string SepTotalEmpCount { get { return (string)GetValue(SepTotalEmpCountProperty); } set { SetValue(SepTotalEmpCountProperty, value); } }

        public static readonly DependencyProperty SepAggregatedGroupProperty = RegisterProperty("SepAggregatedGroup", typeof(bool), typeof(Company));
        public bool SepAggregatedGroup { get { return (bool)GetValue(SepAggregatedGroupProperty); } set { SetValue(SepAggregatedGroupProperty, value); } }

        public static readonly DependencyProperty SepSafeHarborProperty = RegisterProperty("SepSafeHarbor", typeof(string), typeof(Company));
        public string SepSafeHarbor { get { return (string)GetValue(SepSafeHarborProperty); } set { SetValue(SepSafeHarborProperty, value); } }

        public static readonly DependencyProperty OctMinCovOfferProperty = RegisterProperty("OctMinCovOffer", typeof(bool), typeof(Company));
        public bool OctMinCovOffer { get { return (bool)GetValue(OctMinCovOfferProperty); } set { SetValue(OctMinCovOfferProperty, value); } }

        public static readonly DependencyProperty OctFullTimeEmpCountProperty = RegisterProperty("OctFullTimeEmpCount", typeof(string), typeof(Company));
        public string OctFullTimeEmpCount { get { return (string)GetValue(OctFullTimeEmpCountProperty); } set { SetValue(OctFullTimeEmpCountProperty, value); } }

        public static readonly DependencyProperty OctTotalEmpCountProperty = RegisterProperty("OctTotalEmpCount", typeof(string), typeof(Company));
        public string OctTotalEmpCount { get { return (string)GetValue(OctTotalEmpCountProperty); } set { SetValue(OctTotalEmpCountProperty, value); } }

        public static readonly DependencyProperty OctAggregatedGroupProperty = RegisterProperty("OctAggregatedGroup", typeof(bool), typeof(Company));
        public bool OctAggregatedGroup { get { return (bool)GetValue(OctAggregatedGroupProperty); } set { SetValue(OctAggregatedGroupProperty, value); } }

        public static readonly DependencyProperty OctSafeHarborProperty = RegisterProperty("OctSafeHarbor", typeof(string), typeof(Company));
        public string OctSafeHarbor { get { return (string)GetValue(OctSafeHarborProperty); } set { SetValue(OctSafeHarborProperty, value); } }

        public static readonly DependencyProperty NovMinCovOfferProperty = RegisterProperty("NovMinCovOffer", typeof(bool), typeof(Company));
        public bool NovMinCovOffer { get { return (bool)GetValue(NovMinCovOfferProperty); } set { SetValue(NovMinCovOfferProperty, value); } }

        public static readonly DependencyProperty NovFullTimeEmpCountProperty = RegisterProperty("NovFullTimeEmpCount", typeof(string), typeof(Company));
        public string NovFullTimeEmpCount { get { return (string)GetValue(NovFullTimeEmpCountProperty); } set { SetValue(NovFullTimeEmpCountProperty, value); } }

        public static readonly DependencyProperty NovTotalEmpCountProperty = RegisterProperty("NovTotalEmpCount", typeof(string), typeof(Company));
        public string NovTotalEmpCount { get { return (string)GetValue(NovTotalEmpCountProperty); } set { SetValue(NovTotalEmpCountProperty, value); } }

        public static readonly DependencyProperty NovAggregatedGroupProperty = RegisterProperty("NovAggregatedGroup", typeof(bool), typeof(Company));
        public bool NovAggregatedGroup { get { return (bool)GetValue(NovAggregatedGroupProperty); } set { SetValue(NovAggregatedGroupProperty, value); } }

        public static readonly DependencyProperty NovSafeHarborProperty = RegisterProperty("NovSafeHarbor", typeof(string), typeof(Company));
        public string NovSafeHarbor { get { return (string)GetValue(NovSafeHarborProperty); } set { SetValue(NovSafeHarborProperty, value); } }

        /// <summary>
        /// December is the last month GetAllMonthValues reads. Its five fields also close the lists
        /// in ClearData and Clone.
        /// </summary>
        public static readonly DependencyProperty DecMinCovOfferProperty = RegisterProperty("DecMinCovOffer", typeof(bool), typeof(Company));
        public bool DecMinCovOffer { get { return (bool)GetValue(DecMinCovOfferProperty); } set { SetValue(DecMinCovOfferProperty, value); } }

        public static readonly DependencyProperty DecFullTimeEmpCountProperty = RegisterProperty("DecFullTimeEmpCount", typeof(string), typeof(Company));
        public string DecFullTimeEmpCount { get { return (string)GetValue(DecFullTimeEmpCountProperty); } set { SetValue(DecFullTimeEmpCountProperty, value); } }

        public static readonly DependencyProperty DecTotalEmpCountProperty = RegisterProperty("DecTotalEmpCount", typeof(string), typeof(Company));
        public string DecTotalEmpCount { get { return (string)GetValue(DecTotalEmpCountProperty); } set { SetValue(DecTotalEmpCountProperty, value); } }

        public static readonly DependencyProperty DecAggregatedGroupProperty = RegisterProperty("DecAggregatedGroup", typeof(bool), typeof(Company));
        public bool DecAggregatedGroup { get { return (bool)GetValue(DecAggregatedGroupProperty); } set { SetValue(DecAggregatedGroupProperty, value); } }

        /// <summary>
        /// Last registered property. Any property added after it needs matching lines in ClearData
        /// and Clone, and a month-row property also needs the naming pattern that getMonthValues
        /// reads.
        /// </summary>
        public static readonly DependencyProperty DecSafeHarborProperty = RegisterProperty("DecSafeHarbor", typeof(string), typeof(Company));
        public string DecSafeHarbor { get { return (string)GetValue(DecSafeHarborProperty); } set { SetValue(DecSafeHarborProperty, value); } }

        public Company()
        {
            // Running ClearData here means a new instance never shows unset strings. Strings read
            // as "", plain bools as false, and nullable flags as null, before any caller touches
            // it.
            ClearData();
        }

        #region OVERRIDES OF BASE_0402 VIRTUAL METHODS

        /// <summary>
        /// Fixed at true for this class, whatever the field values are.
        /// </summary>
        public override bool Is1094ChangePossible { get { return true; } }

        /// <summary>
        /// In addition to the EntityId, the VisualId provides a chararcteristic of the Entity
        /// that is ideal for including in a StatusMessageHeader. Alternatively, it is useful for display purposes.
        /// </summary>
        public override string VisualId => Ein;

        /// <summary>
        /// Resets the properties of the model to their default values.
        /// </summary>
        public override void ClearData()
        {
            // Strings are reset to "" rather than null. getMonthValues treats "" as not set
            // through string.IsNullOrEmpty, so the cleared month rows report nothing set.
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
            // Every nullable flag goes back to null, not false, so a cleared record shows these
            // flags as unset.
            HasForeignAddresses = null;
            // A plain bool cannot be null, so false is its reset value.
            IsDesignatedGovernmentEntity = false;
            IsAggregatedAleGroupMember = null;
            IsSelfInsuredEmployer = null;
            IsAuthoritativeTransmittal = null;
            AreAllEmployeesIncluded = null;
            DoStateReporting = null;
            DoStateReportingCombo = null;
            // The form count resets to text, consistent with its string type.
            TotalNumberOfFormsFiled = "";
            HasCoeQualifyingOfferMethod = false;
            HasCoeQualifyingOfferMethodTransitionRelief = false;
            HasCoeSection4980HTransitionRelief = false;
            HasCoe98PctOfferMethod = false;
            // The AllYear row resets to false and "". With these values getReconciledMonthValues
            // overrides no month: both flags are false and all the strings are empty.
            AllYearMinCovOffer = false;
            AllYearFullTimeEmpCount = "";
            AllYearTotalEmpCount = "";
            AllYearAggregatedGroup = false;
            AllYearSafeHarbor = "";
            // Each month row resets the same way as the AllYear row. After a clear,
            // GetAllMonthValues returns false flags, counts that are neither set nor valid, and
            // unset safe harbors for every month.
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
            // The reset list holds the same 114 properties that Clone copies. A property added to
            // one list and not the other will keep a stale value after a clear or a clone.
            DecSafeHarbor = "";
        }

        /// <summary>
        /// Clones the CLONE_SOURCE object any other Entity into this object, thereby 
        /// allowing original external references to be kept intact.
        /// </summary>
        /// <param name="original">The object to be cloned (e.g. the Company being edited in the XML)</param>
        public override void Clone(Entity original)
        {
            // The cast throws InvalidCastException if original is some other Entity type. A null
            // original passes the cast, and the next line then throws NullReferenceException.
            Company c = (Company)original;
            // EntityId is copied along with the data, so this object takes on the identity of the
            // original while outside references to this instance stay valid.
            this.EntityId = c.EntityId;
            // Each value is assigned through the property setter, so it goes through SetValue just
            // like a user edit. Strings are reference types, so this object and the original hold
            // the same string instances.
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
            // Nullable flags are copied as they are, null included, so an unset flag stays unset
            // in the copy.
            this.HasForeignAddresses = c.HasForeignAddresses;
            this.IsDesignatedGovernmentEntity = c.IsDesignatedGovernmentEntity;
            this.IsAggregatedAleGroupMember = c.IsAggregatedAleGroupMember;
            this.IsSelfInsuredEmployer = c.IsSelfInsuredEmployer;
            this.IsAuthoritativeTransmittal = c.IsAuthoritativeTransmittal;
            this.AreAllEmployeesIncluded = c.AreAllEmployeesIncluded;
            this.DoStateReporting = c.DoStateReporting;
            this.DoStateReportingCombo = c.DoStateReportingCombo;
            this.TotalNumberOfFormsFiled = c.TotalNumberOfFormsFiled;
            this.HasCoeQualifyingOfferMethod = c.HasCoeQualifyingOfferMethod;
            this.HasCoeQualifyingOfferMethodTransitionRelief = c.HasCoeQualifyingOfferMethodTransitionRelief;
            this.HasCoeSection4980HTransitionRelief = c.HasCoeSection4980HTransitionRelief;
            this.HasCoe98PctOfferMethod = c.HasCoe98PctOfferMethod;
            // The AllYear and monthly fields are copied as raw strings and bools. Reconciliation
            // happens only later, when GetAllMonthValues runs on the copy.
            this.AllYearMinCovOffer = c.AllYearMinCovOffer;
            this.AllYearFullTimeEmpCount = c.AllYearFullTimeEmpCount;
            this.AllYearTotalEmpCount = c.AllYearTotalEmpCount;
            this.AllYearAggregatedGroup = c.AllYearAggregatedGroup;
            this.AllYearSafeHarbor = c.AllYearSafeHarbor;
            this.JanMinCovOffer = c.JanMinCovOffer;
            this.JanFullTimeEmpCount = c.JanFullTimeEmpCount;
            this.JanTotalEmpCount = c.JanTotalEmpCount;
            this.JanAggregatedGroup = c.JanAggregatedGroup;
            this.JanSafeHarbor = c.JanSafeHarbor;
            this.FebMinCovOffer = c.FebMinCovOffer;
            this.FebFullTimeEmpCount = c.FebFullTimeEmpCount;
            this.FebTotalEmpCount = c.FebTotalEmpCount;
            this.FebAggregatedGroup = c.FebAggregatedGroup;
            this.FebSafeHarbor = c.FebSafeHarbor;
            this.MarMinCovOffer = c.MarMinCovOffer;
            this.MarFullTimeEmpCount = c.MarFullTimeEmpCount;
            this.MarTotalEmpCount = c.MarTotalEmpCount;
            this.MarAggregatedGroup = c.MarAggregatedGroup;
            this.MarSafeHarbor = c.MarSafeHarbor;
            this.AprMinCovOffer = c.AprMinCovOffer;
            this.AprFullTimeEmpCount = c.AprFullTimeEmpCount;
            this.AprTotalEmpCount = c.AprTotalEmpCount;
            this.AprAggregatedGroup = c.AprAggregatedGroup;
            this.AprSafeHarbor = c.AprSafeHarbor;
            this.MayMinCovOffer = c.MayMinCovOffer;
            this.MayFullTimeEmpCount = c.MayFullTimeEmpCount;
            this.MayTotalEmpCount = c.MayTotalEmpCount;
            this.MayAggregatedGroup = c.MayAggregatedGroup;
            this.MaySafeHarbor = c.MaySafeHarbor;
            this.JunMinCovOffer = c.JunMinCovOffer;
            this.JunFullTimeEmpCount = c.JunFullTimeEmpCount;
            this.JunTotalEmpCount = c.JunTotalEmpCount;
            this.JunAggregatedGroup = c.JunAggregatedGroup;
            this.JunSafeHarbor = c.JunSafeHarbor;
            this.JulMinCovOffer = c.JulMinCovOffer;
            this.JulFullTimeEmpCount = c.JulFullTimeEmpCount;
            this.JulTotalEmpCount = c.JulTotalEmpCount;
            this.JulAggregatedGroup = c.JulAggregatedGroup;
            this.JulSafeHarbor = c.JulSafeHarbor;
            this.AugMinCovOffer = c.AugMinCovOffer;
            this.AugFullTimeEmpCount = c.AugFullTimeEmpCount;
            this.AugTotalEmpCount = c.AugTotalEmpCount;
            this.AugAggregatedGroup = c.AugAggregatedGroup;
            this.AugSafeHarbor = c.AugSafeHarbor;
            this.SepMinCovOffer = c.SepMinCovOffer;
            this.SepFullTimeEmpCount = c.SepFullTimeEmpCount;
            this.SepTotalEmpCount = c.SepTotalEmpCount;
            this.SepAggregatedGroup = c.SepAggregatedGroup;
            this.SepSafeHarbor = c.SepSafeHarbor;
            this.OctMinCovOffer = c.OctMinCovOffer;
            this.OctFullTimeEmpCount = c.OctFullTimeEmpCount;
            this.OctTotalEmpCount = c.OctTotalEmpCount;
            this.OctAggregatedGroup = c.OctAggregatedGroup;
            this.OctSafeHarbor = c.OctSafeHarbor;
            this.NovMinCovOffer = c.NovMinCovOffer;
            this.NovFullTimeEmpCount = c.NovFullTimeEmpCount;
            this.NovTotalEmpCount = c.NovTotalEmpCount;
            this.NovAggregatedGroup = c.NovAggregatedGroup;
            this.NovSafeHarbor = c.NovSafeHarbor;
            this.DecMinCovOffer = c.DecMinCovOffer;
            this.DecFullTimeEmpCount = c.DecFullTimeEmpCount;
            this.DecTotalEmpCount = c.DecTotalEmpCount;
            this.DecAggregatedGroup = c.DecAggregatedGroup;
            // The copy list ends with the same property as ClearData. Between them the two lists
            // cover all 114 registered properties, and Clone also copies EntityId.
            this.DecSafeHarbor = c.DecSafeHarbor;
        }

        #endregion

        /// <summary>
        /// Returns true as soon as any member in AleMembers has at least one entry in
        /// PropertyValidationErrors. An empty collection gives false.
        /// </summary>
        public bool HasAleMemberError()
        {
            // Any stops at the first member with errors, so later members are not examined.
            return AleMembers.Any(ale => ale.PropertyValidationErrors.Count > 0);
        }

        /// <summary>
        /// Works the same way for StateAleMemberInfos: false when the collection is empty, true
        /// when any entry carries a validation error.
        /// </summary>
        public bool HasStateAleMemberInfoError()
        {
            return StateAleMemberInfos.Any(cs => cs.PropertyValidationErrors.Count > 0);
        }

        /// <summary>
        /// Builds typed values for the all-year row and all twelve months. The AllYear row is kept
        /// as entered, and each month is its own row with the AllYear row laid over it by
        /// getReconciledMonthValues.
        /// </summary>
        public CompanyAllMonthValues GetAllMonthValues()
        {
            CompanyAllMonthValues companyAmv = new CompanyAllMonthValues();

            // The all-year row is read once, first, because every month call below needs it.
            CompanyAllMonthValues.MonthValues monthAllYear = getMonthValues("AllYear");
            // AllYear is stored unreconciled. Callers see the all-year input itself, not a merged
            // result.
            companyAmv.AllYear = monthAllYear;
            // Example: with AllYearFullTimeEmpCount "40" and JanFullTimeEmpCount "38", Jan ends
            // with FullTimeEmpCount 40. With AllYearFullTimeEmpCount "", Jan keeps 38.
            companyAmv.Jan = getReconciledMonthValues(monthAllYear, "Jan");
            companyAmv.Feb = getReconciledMonthValues(monthAllYear, "Feb");
            companyAmv.Mar = getReconciledMonthValues(monthAllYear, "Mar");
            companyAmv.Apr = getReconciledMonthValues(monthAllYear, "Apr");
            companyAmv.May = getReconciledMonthValues(monthAllYear, "May");
            companyAmv.Jun = getReconciledMonthValues(monthAllYear, "Jun");
            companyAmv.Jul = getReconciledMonthValues(monthAllYear, "Jul");
            companyAmv.Aug = getReconciledMonthValues(monthAllYear, "Aug");
            companyAmv.Sep = getReconciledMonthValues(monthAllYear, "Sep");
            companyAmv.Oct = getReconciledMonthValues(monthAllYear, "Oct");
            companyAmv.Nov = getReconciledMonthValues(monthAllYear, "Nov");
            companyAmv.Dec = getReconciledMonthValues(monthAllYear, "Dec");

            // A new CompanyAllMonthValues is built on each call, so the result reflects the field
            // values at the moment of the call and does not follow later edits.
            return companyAmv;
        }

        /// <summary>
        /// Reads one month's raw row, then lets set all-year values take over field by field. The
        /// two bool fields take over only when the all-year value is true. The two counts and the
        /// safe harbor take over whenever the all-year value is set, meaning its source string is
        /// non-empty.
        /// </summary>
        private CompanyAllMonthValues.MonthValues getReconciledMonthValues(CompanyAllMonthValues.MonthValues allYearValues, string monthAbbr)
        {
            // getMonthValues always marks MinCovOffer and AggregatedGroup as set, so the IsSet
            // tests on those two fields always pass. Only their Value decides whether the all-year
            // value wins.
            CompanyAllMonthValues.MonthValues retval = getMonthValues(monthAbbr);

            // Overrides can only be set in false->true direction, never in true->false
            if (allYearValues.MinCovOffer.IsSet && allYearValues.MinCovOffer.Value == true)
            {
                // Example: AllYearMinCovOffer true and MayMinCovOffer false gives May true.
                // AllYearMinCovOffer false and MayMinCovOffer true leaves May true.
                retval.MinCovOffer = allYearValues.MinCovOffer;
            };
            // IsSet comes from the source string being non-empty, not from a successful parse. An
            // all-year count of "abc" still replaces each month's count with Value 0, IsSet true
            // and IsValid false.
            if (allYearValues.FullTimeEmpCount.IsSet) { retval.FullTimeEmpCount = allYearValues.FullTimeEmpCount; }
            // The total count follows the same rule as the full-time count: any non-empty all-year
            // string replaces the month's value, valid or not.
            if (allYearValues.TotalEmpCount.IsSet) { retval.TotalEmpCount = allYearValues.TotalEmpCount; }
            // This applies the same one-way rule as MinCovOffer. A true all-year value marks every
            // month as true, and a false one leaves every month's own value in place.
            if (allYearValues.AggregatedGroup.IsSet && allYearValues.AggregatedGroup.Value == true)
            {
                retval.AggregatedGroup = allYearValues.AggregatedGroup;
            }
            // SafeHarbor counts as set whenever its string is non-empty. A value made only of
            // spaces is therefore set and replaces each month's entry.
            if (allYearValues.SafeHarbor.IsSet) { retval.SafeHarbor = allYearValues.SafeHarbor; }

            // The returned row carries the month's own Month label, because only the individual
            // fields are replaced, never the Month property.
            return retval;
        }

        /// <summary>
        /// Turns one row of five raw properties, named by the prefix plus a fixed suffix, into a
        /// MonthValues. Bool fields are always marked set. Counts and the safe harbor are marked
        /// set only when their string is non-empty, and counts also record whether they parsed.
        /// </summary>
        private CompanyAllMonthValues.MonthValues getMonthValues(string monthAbbr)
        {
            // The property name is built from the prefix, so monthAbbr "Mar" reads MarMinCovOffer.
            // A prefix that matches no registered row would ask Get for a name that does not exist
            // here.
            bool minCovOffer = Get<bool>(monthAbbr + "MinCovOffer", true);
            // The counts come back as raw text, and the blocks below turn each one into a number
            // plus set and valid flags.
            string fullTimeEmpCountStr = Get<string>(monthAbbr + "FullTimeEmpCount", true);
            string totalEmpCountStr = Get<string>(monthAbbr + "TotalEmpCount", true);
            bool aggregatedGroup = Get<bool>(monthAbbr + "AggregatedGroup", true);
            // The safe harbor string is passed through without parsing or checks, and its only
            // test is whether it is empty.
            string safeHarborStr = Get<string>(monthAbbr + "SafeHarbor", true);

            // MinCovOffer and AggregatedGroup are always marked IsSet true because a bool has no
            // empty state. This is why getReconciledMonthValues must also check Value before
            // overriding a month.
            CompanyAllMonthValues.MonthValues monthValues = new CompanyAllMonthValues.MonthValues()
            {
                Month = monthAbbr,
                MinCovOffer = new CompanyAllMonthValues.MinCovOffer() { Value = minCovOffer, IsSet = true },
                AggregatedGroup = new CompanyAllMonthValues.AggregatedGroup() { Value = aggregatedGroup, IsSet = true },
                SafeHarbor = new CompanyAllMonthValues.SafeHarbor() { Value = safeHarborStr, IsSet = !string.IsNullOrEmpty(safeHarborStr) }
            };

            // FullTimeEmpCount
            int fteCnt = 0;
            // A non-empty string counts as set even before parsing. IsSet stays true after a
            // failed parse, so set but invalid is a possible result.
            bool isFteCntSet = !string.IsNullOrEmpty(fullTimeEmpCountStr);
            // Valid only when int.TryParse succeeds. The default is false, which covers both the
            // empty case and the failed case.
            bool isFteCntValid = false;
            if (isFteCntSet)
            {
                try
                {
                    // int.TryParse accepts surrounding whitespace and a leading sign, so " 12 "
                    // gives 12 and "-3" gives -3. "2.5", "1,000" and values beyond the int range
                    // fail and leave fteCnt at 0.
                    if (int.TryParse(fullTimeEmpCountStr, out fteCnt))
                    {
                        isFteCntSet = true;
                        isFteCntValid = true;
                    }
                }
                catch
                {
                }
            }
            // Worked results: "25" gives Value 25, IsSet true, IsValid true. "" gives 0, false,
            // false. "2.5" gives 0, true, false. Callers must check IsValid before trusting Value,
            // because 0 can mean zero, unset or unreadable.
            monthValues.FullTimeEmpCount = new CompanyAllMonthValues.FullTimeEmpCount()
            {
                Value = fteCnt,
                IsSet = isFteCntSet,
                IsValid = isFteCntValid
            };

            // TotalEmpCount
            int totalEmpCnt = 0;
            // The total count repeats the full-time logic: a non-empty string counts as set before
            // parsing, and a failed parse leaves it set but invalid.
            bool isTotalEmpCntSet = !string.IsNullOrEmpty(totalEmpCountStr);
            bool isTotalEmpCntValid = false;
            if (isTotalEmpCntSet)
            {
                try
                {
                    // The same int.TryParse rules apply: on failure totalEmpCnt stays 0 and the
                    // string is still recorded as set.
                    if (int.TryParse(totalEmpCountStr, out totalEmpCnt))
                    {
                        isTotalEmpCntSet = true;
                        isTotalEmpCntValid = true;
                    }
                }
                catch
                {
                }
            }
            // With "" this gives Value 0, IsSet false and IsValid false. With "abc" it gives Value
            // 0, IsSet true and IsValid false.
            monthValues.TotalEmpCount = new CompanyAllMonthValues.TotalEmpCount()
            {
                Value = totalEmpCnt,
                IsSet = isTotalEmpCntSet,
                IsValid = isTotalEmpCntValid
            };

            // Month is the prefix that was passed in, so a row read with "AllYear" is labelled
            // "AllYear". getReconciledMonthValues keeps each month's own label.
            return monthValues;
        }
    }
}
