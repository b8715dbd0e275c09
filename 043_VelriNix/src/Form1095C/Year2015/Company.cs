/*
 * Holds one employer's data for a 2015 filing as WPF dependency properties and turns its thirteen
 * groups of coverage fields (one all-year group plus one per month) into typed month records. Each
 * field is registered once as a static DependencyProperty and exposed through a wrapper that only
 * calls GetValue or SetValue. The constructor runs ClearData, so strings start as "", plain flags
 * as false and three-state flags as null. Clone copies another instance field by field.
 * GetAllMonthValues reads the all-year group first, then builds each month from its own fields
 * with any set all-year values laid over them.
 */
using System;
using System.Linq;
using System.Windows;
using Newtonsoft.Json.Linq;

namespace VelriNix.Form1095C.Year2015
{
    /// <summary>
    /// Derives from the Prototypes Company and must name that base with its full namespace, because
    /// inside this class the bare name Company means this class itself. EntityId, AleMembers and
    /// Get are used here without being declared here, so they come from the base chain. Overrides
    /// ClearData, Clone, VisualId and Is1094ChangePossible from it.
    /// </summary>
    public class Company : VelriNix.Prototypes.Company
    {
        /// <summary>
        /// Registers each field with Entity.RegisterProperty, passing the wrapper's name through
        /// nameof so the registered name cannot drift from the property name. Passing
        /// typeof(Company) makes this class the owner. Being static readonly, each registration
        /// runs once when the type is first initialised, not once per instance.
        /// </summary>
        public static readonly DependencyProperty CompanyNameProperty = Entity.RegisterProperty(nameof(CompanyName), typeof(string), typeof(Company));
        /// <summary>
        /// The registrations below are all strings except where a bool or bool? type is given.
        /// Registration order has no effect on behaviour, because no initializer here reads another
        /// field.
        /// </summary>
        public static readonly DependencyProperty VendorAppProperty = Entity.RegisterProperty(nameof(VendorApp), typeof(string), typeof(Company));
        public static readonly DependencyProperty TradeNameProperty = Entity.RegisterProperty(nameof(TradeName), typeof(string), typeof(Company));
        /// <summary>
        /// Holds the identifier that VisualId returns, so changing how Ein is stored also changes
        /// how the entity is shown.
        /// </summary>
        public static readonly DependencyProperty EinProperty = Entity.RegisterProperty(nameof(Ein), typeof(string), typeof(Company));
        public static readonly DependencyProperty AddressLine1Property = Entity.RegisterProperty(nameof(AddressLine1), typeof(string), typeof(Company));
        public static readonly DependencyProperty AddressLine2Property = Entity.RegisterProperty(nameof(AddressLine2), typeof(string), typeof(Company));
        public static readonly DependencyProperty CityProperty = Entity.RegisterProperty(nameof(City), typeof(string), typeof(Company));
        public static readonly DependencyProperty StateProperty = Entity.RegisterProperty(nameof(State), typeof(string), typeof(Company));
        public static readonly DependencyProperty ZipProperty = Entity.RegisterProperty(nameof(Zip), typeof(string), typeof(Company));
        public static readonly DependencyProperty CountryCodeProperty = Entity.RegisterProperty(nameof(CountryCode), typeof(string), typeof(Company));
        public static readonly DependencyProperty ForeignStateProperty = Entity.RegisterProperty(nameof(ForeignState), typeof(string), typeof(Company));
        public static readonly DependencyProperty ForeignZipProperty = Entity.RegisterProperty(nameof(ForeignZip), typeof(string), typeof(Company));
        public static readonly DependencyProperty ContactTitleProperty = Entity.RegisterProperty(nameof(ContactTitle), typeof(string), typeof(Company));
        public static readonly DependencyProperty ContactFirstProperty = Entity.RegisterProperty(nameof(ContactFirst), typeof(string), typeof(Company));
        public static readonly DependencyProperty ContactMiddleProperty = Entity.RegisterProperty(nameof(ContactMiddle), typeof(string), typeof(Company));
        public static readonly DependencyProperty ContactLastProperty = Entity.RegisterProperty(nameof(ContactLast), typeof(string), typeof(Company));
        public static readonly DependencyProperty ContactSuffixProperty = Entity.RegisterProperty(nameof(ContactSuffix), typeof(string), typeof(Company));
        public static readonly DependencyProperty ContactPhoneProperty = Entity.RegisterProperty(nameof(ContactPhone), typeof(string), typeof(Company));
        public static readonly DependencyProperty ContactPhoneExtProperty = Entity.RegisterProperty(nameof(ContactPhoneExt), typeof(string), typeof(Company));
        /// <summary>
        /// The Dge fields repeat the name, identifier, address and contact set above as a second,
        /// separate group with its own country and foreign state and zip. Nothing in this class
        /// copies values between the two groups. ClearData and Clone handle each Dge field on its
        /// own.
        /// </summary>
        public static readonly DependencyProperty DgeCompanyNameProperty = Entity.RegisterProperty(nameof(DgeCompanyName), typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeTradeNameProperty = Entity.RegisterProperty(nameof(DgeTradeName), typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeEinProperty = Entity.RegisterProperty(nameof(DgeEin), typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeAddressLine1Property = Entity.RegisterProperty(nameof(DgeAddressLine1), typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeAddressLine2Property = Entity.RegisterProperty(nameof(DgeAddressLine2), typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeCityProperty = Entity.RegisterProperty(nameof(DgeCity), typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeStateProperty = Entity.RegisterProperty(nameof(DgeState), typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeZipProperty = Entity.RegisterProperty(nameof(DgeZip), typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeContactFirstNameProperty = Entity.RegisterProperty(nameof(DgeContactFirstName), typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeContactMiddleNameProperty = Entity.RegisterProperty(nameof(DgeContactMiddleName), typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeContactLastNameProperty = Entity.RegisterProperty(nameof(DgeContactLastName), typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeContactNameSuffixProperty = Entity.RegisterProperty(nameof(DgeContactNameSuffix), typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeContactPhoneProperty = Entity.RegisterProperty(nameof(DgeContactPhone), typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeContactPhoneExtProperty = Entity.RegisterProperty(nameof(DgeContactPhoneExt), typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeCountryCodeProperty = Entity.RegisterProperty(nameof(DgeCountryCode), typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeForeignStateProperty = Entity.RegisterProperty(nameof(DgeForeignState), typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeForeignZipProperty = Entity.RegisterProperty(nameof(DgeForeignZip), typeof(string), typeof(Company));
        /// <summary>
        /// Registered as bool? so the question can be left unanswered. ClearData sets it to null
        /// rather than false, which keeps "not answered" apart from "no".
        /// </summary>
        public static readonly DependencyProperty HasForeignAddressesProperty = Entity.RegisterProperty(nameof(HasForeignAddresses), typeof(bool?), typeof(Company));
        /// <summary>
        /// Unlike the yes/no questions around it, this one is a plain bool, so it is always true or
        /// false and ClearData resets it to false.
        /// </summary>
        public static readonly DependencyProperty IsDesignatedGovernmentEntityProperty = Entity.RegisterProperty(nameof(IsDesignatedGovernmentEntity), typeof(bool), typeof(Company));
        public static readonly DependencyProperty IsAggregatedAleGroupMemberProperty = Entity.RegisterProperty(nameof(IsAggregatedAleGroupMember), typeof(bool?), typeof(Company));
        public static readonly DependencyProperty IsSelfInsuredEmployerProperty = Entity.RegisterProperty(nameof(IsSelfInsuredEmployer), typeof(bool?), typeof(Company));
        public static readonly DependencyProperty IsAuthoritativeTransmittalProperty = Entity.RegisterProperty(nameof(IsAuthoritativeTransmittal), typeof(bool?), typeof(Company));
        public static readonly DependencyProperty AreAllEmployeesIncludedProperty = Entity.RegisterProperty(nameof(AreAllEmployeesIncluded), typeof(bool?), typeof(Company));
        /// <summary>
        /// The form count is kept as text, so this class does no number check on it. It is cleared
        /// to "" and copied as a string.
        /// </summary>
        public static readonly DependencyProperty TotalNumberOfFormsFiledProperty = Entity.RegisterProperty(nameof(TotalNumberOfFormsFiled), typeof(string), typeof(Company));
        /// <summary>
        /// The four Coe flags are plain bools with no unset state. ClearData resets all four to
        /// false.
        /// </summary>
        public static readonly DependencyProperty HasCoeQualifyingOfferMethodProperty = Entity.RegisterProperty(nameof(HasCoeQualifyingOfferMethod), typeof(bool), typeof(Company));
        public static readonly DependencyProperty HasCoeQualifyingOfferMethodTransitionReliefProperty = Entity.RegisterProperty(nameof(HasCoeQualifyingOfferMethodTransitionRelief), typeof(bool), typeof(Company));
        public static readonly DependencyProperty HasCoeSection4980HTransitionReliefProperty = Entity.RegisterProperty(nameof(HasCoeSection4980HTransitionRelief), typeof(bool), typeof(Company));
        public static readonly DependencyProperty HasCoe98PctOfferMethodProperty = Entity.RegisterProperty(nameof(HasCoe98PctOfferMethod), typeof(bool), typeof(Company));
        /// <summary>
        /// Begins thirteen groups of five fields: MinCovOffer (bool), FullTimeEmpCount (string),
        /// TotalEmpCount (string), AggregatedGroup (bool) and SafeHarbor (string). getMonthValues
        /// finds these by joining a prefix to a suffix, so "AllYear" + "FullTimeEmpCount" gives
        /// AllYearFullTimeEmpCount. A property renamed here would no longer match the name built
        /// there.
        /// </summary>
        public static readonly DependencyProperty AllYearMinCovOfferProperty = Entity.RegisterProperty(nameof(AllYearMinCovOffer), typeof(bool), typeof(Company));
        public static readonly DependencyProperty AllYearFullTimeEmpCountProperty = Entity.RegisterProperty(nameof(AllYearFullTimeEmpCount), typeof(string), typeof(Company));
        public static readonly DependencyProperty AllYearTotalEmpCountProperty = Entity.RegisterProperty(nameof(AllYearTotalEmpCount), typeof(string), typeof(Company));
        public static readonly DependencyProperty AllYearAggregatedGroupProperty = Entity.RegisterProperty(nameof(AllYearAggregatedGroup), typeof(bool), typeof(Company));
        public static readonly DependencyProperty AllYearSafeHarborProperty = Entity.RegisterProperty(nameof(AllYearSafeHarbor), typeof(string), typeof(Company));
        /// <summary>
        /// Jan through Dec follow the same five-field pattern as AllYear. Their prefixes are
        /// exactly the strings GetAllMonthValues passes to getReconciledMonthValues.
        /// </summary>
        public static readonly DependencyProperty JanMinCovOfferProperty = Entity.RegisterProperty(nameof(JanMinCovOffer), typeof(bool), typeof(Company));
        public static readonly DependencyProperty JanFullTimeEmpCountProperty = Entity.RegisterProperty(nameof(JanFullTimeEmpCount), typeof(string), typeof(Company));
        public static readonly DependencyProperty JanTotalEmpCountProperty = Entity.RegisterProperty(nameof(JanTotalEmpCount), typeof(string), typeof(Company));
        public static readonly DependencyProperty JanAggregatedGroupProperty = Entity.RegisterProperty(nameof(JanAggregatedGroup), typeof(bool), typeof(Company));
        public static readonly DependencyProperty JanSafeHarborProperty = Entity.RegisterProperty(nameof(JanSafeHarbor), typeof(string), typeof(Company));
        public static readonly DependencyProperty FebMinCovOfferProperty = Entity.RegisterProperty(nameof(FebMinCovOffer), typeof(bool), typeof(Company));
        public static readonly DependencyProperty FebFullTimeEmpCountProperty = Entity.RegisterProperty(nameof(FebFullTimeEmpCount), typeof(string), typeof(Company));
        public static readonly DependencyProperty FebTotalEmpCountProperty = Entity.RegisterProperty(nameof(FebTotalEmpCount), typeof(string), typeof(Company));
        public static readonly DependencyProperty FebAggregatedGroupProperty = Entity.RegisterProperty(nameof(FebAggregatedGroup), typeof(bool), typeof(Company));
        public static readonly DependencyProperty FebSafeHarborProperty = Entity.RegisterProperty(nameof(FebSafeHarbor), typeof(string), typeof(Company));
        public static readonly DependencyProperty MarMinCovOfferProperty = Entity.RegisterProperty(nameof(MarMinCovOffer), typeof(bool), typeof(Company));
        public static readonly DependencyProperty MarFullTimeEmpCountProperty = Entity.RegisterProperty(nameof(MarFullTimeEmpCount), typeof(string), typeof(Company));
        public static readonly DependencyProperty MarTotalEmpCountProperty = Entity.RegisterProperty(nameof(MarTotalEmpCount), typeof(string), typeof(Company));
        public static readonly DependencyProperty MarAggregatedGroupProperty = Entity.RegisterProperty(nameof(MarAggregatedGroup), typeof(bool), typeof(Company));
        public static readonly DependencyProperty MarSafeHarborProperty = Entity.RegisterProperty(nameof(MarSafeHarbor), typeof(string), typeof(Company));
        public static readonly DependencyProperty AprMinCovOfferProperty = Entity.RegisterProperty(nameof(AprMinCovOffer), typeof(bool), typeof(Company));
        public static readonly DependencyProperty AprFullTimeEmpCountProperty = Entity.RegisterProperty(nameof(AprFullTimeEmpCount), typeof(string), typeof(Company));
        public static readonly DependencyProperty AprTotalEmpCountProperty = Entity.RegisterProperty(nameof(AprTotalEmpCount), typeof(string), typeof(Company));
        public static readonly DependencyProperty AprAggregatedGroupProperty = Entity.RegisterProperty(nameof(AprAggregatedGroup), typeof(bool), typeof(Company));
        public static readonly DependencyProperty AprSafeHarborProperty = Entity.RegisterProperty(nameof(AprSafeHarbor), typeof(string), typeof(Company));
        public static readonly DependencyProperty MayMinCovOfferProperty = Entity.RegisterProperty(nameof(MayMinCovOffer), typeof(bool), typeof(Company));
        public static readonly DependencyProperty MayFullTimeEmpCountProperty = Entity.RegisterProperty(nameof(MayFullTimeEmpCount), typeof(string), typeof(Company));
        public static readonly DependencyProperty MayTotalEmpCountProperty = Entity.RegisterProperty(nameof(MayTotalEmpCount), typeof(string), typeof(Company));
        public static readonly DependencyProperty MayAggregatedGroupProperty = Entity.RegisterProperty(nameof(MayAggregatedGroup), typeof(bool), typeof(Company));
        public static readonly DependencyProperty MaySafeHarborProperty = Entity.RegisterProperty(nameof(MaySafeHarbor), typeof(string), typeof(Company));
        public static readonly DependencyProperty JunMinCovOfferProperty = Entity.RegisterProperty(nameof(JunMinCovOffer), typeof(bool), typeof(Company));
        public static readonly DependencyProperty JunFullTimeEmpCountProperty = Entity.RegisterProperty(nameof(JunFullTimeEmpCount), typeof(string), typeof(Company));
        public static readonly DependencyProperty JunTotalEmpCountProperty = Entity.RegisterProperty(nameof(JunTotalEmpCount), typeof(string), typeof(Company));
        public static readonly DependencyProperty JunAggregatedGroupProperty = Entity.RegisterProperty(nameof(JunAggregatedGroup), typeof(bool), typeof(Company));
        public static readonly DependencyProperty JunSafeHarborProperty = Entity.RegisterProperty(nameof(JunSafeHarbor), typeof(string), typeof(Company));
        public static readonly DependencyProperty JulMinCovOfferProperty = Entity.RegisterProperty(nameof(JulMinCovOffer), typeof(bool), typeof(Company));
        public static readonly DependencyProperty JulFullTimeEmpCountProperty = Entity.RegisterProperty(nameof(JulFullTimeEmpCount), typeof(string), typeof(Company));
        public static readonly DependencyProperty JulTotalEmpCountProperty = Entity.RegisterProperty(nameof(JulTotalEmpCount), typeof(string), typeof(Company));
        public static readonly DependencyProperty JulAggregatedGroupProperty = Entity.RegisterProperty(nameof(JulAggregatedGroup), typeof(bool), typeof(Company));
        public static readonly DependencyProperty JulSafeHarborProperty = Entity.RegisterProperty(nameof(JulSafeHarbor), typeof(string), typeof(Company));
        public static readonly DependencyProperty AugMinCovOfferProperty = Entity.RegisterProperty(nameof(AugMinCovOffer), typeof(bool), typeof(Company));
        public static readonly DependencyProperty AugFullTimeEmpCountProperty = Entity.RegisterProperty(nameof(AugFullTimeEmpCount), typeof(string), typeof(Company));
        public static readonly DependencyProperty AugTotalEmpCountProperty = Entity.RegisterProperty(nameof(AugTotalEmpCount), typeof(string), typeof(Company));
        public static readonly DependencyProperty AugAggregatedGroupProperty = Entity.RegisterProperty(nameof(AugAggregatedGroup), typeof(bool), typeof(Company));
        public static readonly DependencyProperty AugSafeHarborProperty = Entity.RegisterProperty(nameof(AugSafeHarbor), typeof(string), typeof(Company));
        public static readonly DependencyProperty SepMinCovOfferProperty = Entity.RegisterProperty(nameof(SepMinCovOffer), typeof(bool), typeof(Company));
        public static readonly DependencyProperty SepFullTimeEmpCountProperty = Entity.RegisterProperty(nameof(SepFullTimeEmpCount), typeof(string), typeof(Company));
        public static readonly DependencyProperty SepTotalEmpCountProperty = Entity.RegisterProperty(nameof(SepTotalEmpCount), typeof(string), typeof(Company));
        public static readonly DependencyProperty SepAggregatedGroupProperty = Entity.RegisterProperty(nameof(SepAggregatedGroup), typeof(bool), typeof(Company));
        public static readonly DependencyProperty SepSafeHarborProperty = Entity.RegisterProperty(nameof(SepSafeHarbor), typeof(string), typeof(Company));
        public static readonly DependencyProperty OctMinCovOfferProperty = Entity.RegisterProperty(nameof(OctMinCovOffer), typeof(bool), typeof(Company));
        public static readonly DependencyProperty OctFullTimeEmpCountProperty = Entity.RegisterProperty(nameof(OctFullTimeEmpCount), typeof(string), typeof(Company));
        public static readonly DependencyProperty OctTotalEmpCountProperty = Entity.RegisterProperty(nameof(OctTotalEmpCount), typeof(string), typeof(Company));
        public static readonly DependencyProperty OctAggregatedGroupProperty = Entity.RegisterProperty(nameof(OctAggregatedGroup), typeof(bool), typeof(Company));
        public static readonly DependencyProperty OctSafeHarborProperty = Entity.RegisterProperty(nameof(OctSafeHarbor), typeof(string), typeof(Company));
        public static readonly DependencyProperty NovMinCovOfferProperty = Entity.RegisterProperty(nameof(NovMinCovOffer), typeof(bool), typeof(Company));
        public static readonly DependencyProperty NovFullTimeEmpCountProperty = Entity.RegisterProperty(nameof(NovFullTimeEmpCount), typeof(string), typeof(Company));
        public static readonly DependencyProperty NovTotalEmpCountProperty = Entity.RegisterProperty(nameof(NovTotalEmpCount), typeof(string), typeof(Company));
        public static readonly DependencyProperty NovAggregatedGroupProperty = Entity.RegisterProperty(nameof(NovAggregatedGroup), typeof(bool), typeof(Company));
        public static readonly DependencyProperty NovSafeHarborProperty = Entity.RegisterProperty(nameof(NovSafeHarbor), typeof(string), typeof(Company));
        public static readonly DependencyProperty DecMinCovOfferProperty = Entity.RegisterProperty(nameof(DecMinCovOffer), typeof(bool), typeof(Company));
        public static readonly DependencyProperty DecFullTimeEmpCountProperty = Entity.RegisterProperty(nameof(DecFullTimeEmpCount), typeof(string), typeof(Company));
        public static readonly DependencyProperty DecTotalEmpCountProperty = Entity.RegisterProperty(nameof(DecTotalEmpCount), typeof(string), typeof(Company));
        public static readonly DependencyProperty DecAggregatedGroupProperty = Entity.RegisterProperty(nameof(DecAggregatedGroup), typeof(bool), typeof(Company));
        public static readonly DependencyProperty DecSafeHarborProperty = Entity.RegisterProperty(nameof(DecSafeHarbor), typeof(string), typeof(Company));

        /// <summary>
        /// The wrappers add no logic: no trimming, parsing or validation. A value read back is
        /// whatever was last set through SetValue.
        /// </summary>
        public string CompanyName { get { return (string)GetValue(CompanyNameProperty); } set { SetValue(CompanyNameProperty, value); } }
        public string VendorApp { get { return (string)GetValue(VendorAppProperty); } set { SetValue(VendorAppProperty, value); } }
        public string TradeName { get { return (string)GetValue(TradeNameProperty); } set { SetValue(TradeNameProperty, value); } }
        public string Ein { get { return (string)GetValue(EinProperty); } set { SetValue(EinProperty, value); } }
        public string AddressLine1 { get { return (string)GetValue(AddressLine1Property); } set { SetValue(AddressLine1Property, value); } }
        public string AddressLine2 { get { return (string)GetValue(AddressLine2Property); } set { SetValue(AddressLine2Property, value); } }
        public string City { get { return (string)GetValue(CityProperty); } set { SetValue(CityProperty, value); } }
        public string State { get { return (string)GetValue(StateProperty); } set { SetValue(StateProperty, value); } }
        public string Zip { get { return (string)GetValue(ZipProperty); } set { SetValue(ZipProperty, value); } }
        public string CountryCode { get { return (string)GetValue(CountryCodeProperty); } set { SetValue(CountryCodeProperty, value); } }
        public string ForeignState { get { return (string)GetValue(ForeignStateProperty); } set { SetValue(ForeignStateProperty, value); } }
        public string ForeignZip { get { return (string)GetValue(ForeignZipProperty); } set { SetValue(ForeignZipProperty, value); } }

        public string ContactTitle { get { return (string)GetValue(ContactTitleProperty); } set { SetValue(ContactTitleProperty, value); } }
        public string ContactFirst { get { return (string)GetValue(ContactFirstProperty); } set { SetValue(ContactFirstProperty, value); } }
        public string ContactMiddle { get { return (string)GetValue(ContactMiddleProperty); } set { SetValue(ContactMiddleProperty, value); } }
        public string ContactLast { get { return (string)GetValue(ContactLastProperty); } set { SetValue(ContactLastProperty, value); } }
        public string ContactSuffix { get { return (string)GetValue(ContactSuffixProperty); } set { SetValue(ContactSuffixProperty, value); } }
        public string ContactPhone { get { return (string)GetValue(ContactPhoneProperty); } set { SetValue(ContactPhoneProperty, value); } }
        public string ContactPhoneExt { get { return (string)GetValue(ContactPhoneExtProperty); } set { SetValue(ContactPhoneExtProperty, value); } }

        /// <summary>
        /// The Dge wrappers follow the same plain GetValue/SetValue pattern as the main group.
        /// </summary>
        public string DgeCompanyName { get { return (string)GetValue(DgeCompanyNameProperty); } set { SetValue(DgeCompanyNameProperty, value); } }
        public string DgeTradeName { get { return (string)GetValue(DgeTradeNameProperty); } set { SetValue(DgeTradeNameProperty, value); } }
        public string DgeEin { get { return (string)GetValue(DgeEinProperty); } set { SetValue(DgeEinProperty, value); } }

        public string DgeAddressLine1 { get { return (string)GetValue(DgeAddressLine1Property); } set { SetValue(DgeAddressLine1Property, value); } }
        public string DgeAddressLine2 { get { return (string)GetValue(DgeAddressLine2Property); } set { SetValue(DgeAddressLine2Property, value); } }
        public string DgeCity { get { return (string)GetValue(DgeCityProperty); } set { SetValue(DgeCityProperty, value); } }
        public string DgeState { get { return (string)GetValue(DgeStateProperty); } set { SetValue(DgeStateProperty, value); } }
        public string DgeZip { get { return (string)GetValue(DgeZipProperty); } set { SetValue(DgeZipProperty, value); } }

        public string DgeContactFirstName { get { return (string)GetValue(DgeContactFirstNameProperty); } set { SetValue(DgeContactFirstNameProperty, value); } }
        public string DgeContactMiddleName { get { return (string)GetValue(DgeContactMiddleNameProperty); } set { SetValue(DgeContactMiddleNameProperty, value); } }
        public string DgeContactLastName { get { return (string)GetValue(DgeContactLastNameProperty); } set { SetValue(DgeContactLastNameProperty, value); } }
        public string DgeContactNameSuffix { get { return (string)GetValue(DgeContactNameSuffixProperty); } set { SetValue(DgeContactNameSuffixProperty, value); } }
        public string DgeContactPhone { get { return (string)GetValue(DgeContactPhoneProperty); } set { SetValue(DgeContactPhoneProperty, value); } }
        public string DgeContactPhoneExt { get { return (string)GetValue(DgeContactPhoneExtProperty); } set { SetValue(DgeContactPhoneExtProperty, value); } }
        public string DgeCountryCode { get { return (string)GetValue(DgeCountryCodeProperty); } set { SetValue(DgeCountryCodeProperty, value); } }
        public string DgeForeignState { get { return (string)GetValue(DgeForeignStateProperty); } set { SetValue(DgeForeignStateProperty, value); } }
        public string DgeForeignZip { get { return (string)GetValue(DgeForeignZipProperty); } set { SetValue(DgeForeignZipProperty, value); } }
        /// <summary>
        /// Boolean? and bool? are the same type, so this cast matches the bool? registration and
        /// can return null.
        /// </summary>
        public bool? HasForeignAddresses { get { return (Boolean?)GetValue(HasForeignAddressesProperty); } set { SetValue(HasForeignAddressesProperty, value); } }


        /// <summary>
        /// A non-nullable cast, so the stored value must be a bool. ClearData provides that by
        /// setting false at construction.
        /// </summary>
        public bool IsDesignatedGovernmentEntity { get { return (bool)GetValue(IsDesignatedGovernmentEntityProperty); } set { SetValue(IsDesignatedGovernmentEntityProperty, value); } }
        public bool? IsAggregatedAleGroupMember { get { return (Boolean?)GetValue(IsAggregatedAleGroupMemberProperty); } set { SetValue(IsAggregatedAleGroupMemberProperty, value); } }
        public bool? IsSelfInsuredEmployer { get { return (Boolean?)GetValue(IsSelfInsuredEmployerProperty); } set { SetValue(IsSelfInsuredEmployerProperty, value); } }
        public bool? IsAuthoritativeTransmittal { get { return (Boolean?)GetValue(IsAuthoritativeTransmittalProperty); } set { SetValue(IsAuthoritativeTransmittalProperty, value); } }
        public bool? AreAllEmployeesIncluded { get { return (Boolean?)GetValue(AreAllEmployeesIncludedProperty); } set { SetValue(AreAllEmployeesIncludedProperty, value); } }
        /// <summary>
        /// Kept as text like the monthly counts, but unlike them it is never parsed anywhere in
        /// this class.
        /// </summary>
        public string TotalNumberOfFormsFiled { get { return (string)GetValue(TotalNumberOfFormsFiledProperty); } set { SetValue(TotalNumberOfFormsFiledProperty, value); } }

        public bool HasCoeQualifyingOfferMethod { get { return (bool)GetValue(HasCoeQualifyingOfferMethodProperty); } set { SetValue(HasCoeQualifyingOfferMethodProperty, value); } }
        public bool HasCoeQualifyingOfferMethodTransitionRelief { get { return (bool)GetValue(HasCoeQualifyingOfferMethodTransitionReliefProperty); } set { SetValue(HasCoeQualifyingOfferMethodTransitionReliefProperty, value); } }
        public bool HasCoeSection4980HTransitionRelief { get { return (bool)GetValue(HasCoeSection4980HTransitionReliefProperty); } set { SetValue(HasCoeSection4980HTransitionReliefProperty, value); } }
        public bool HasCoe98PctOfferMethod { get { return (bool)GetValue(HasCoe98PctOfferMethodProperty); } set { SetValue(HasCoe98PctOfferMethodProperty, value); } }
        /// <summary>
        /// The AllYear wrappers are read by name in getMonthValues("AllYear"). Through
        /// getReconciledMonthValues, their set values override the matching monthly values.
        /// </summary>
        public bool AllYearMinCovOffer { get { return (bool)GetValue(AllYearMinCovOfferProperty); } set { SetValue(AllYearMinCovOfferProperty, value); } }
        /// <summary>
        /// Counts are stored as raw text and parsed only when the month records are built. "25"
        /// becomes a valid 25, while "" means not set.
        /// </summary>
        public string AllYearFullTimeEmpCount { get { return (string)GetValue(AllYearFullTimeEmpCountProperty); } set { SetValue(AllYearFullTimeEmpCountProperty, value); } }
        public string AllYearTotalEmpCount { get { return (string)GetValue(AllYearTotalEmpCountProperty); } set { SetValue(AllYearTotalEmpCountProperty, value); } }
        public bool AllYearAggregatedGroup { get { return (bool)GetValue(AllYearAggregatedGroupProperty); } set { SetValue(AllYearAggregatedGroupProperty, value); } }
        public string AllYearSafeHarbor { get { return (string)GetValue(AllYearSafeHarborProperty); } set { SetValue(AllYearSafeHarborProperty, value); } }
        /// <summary>
        /// Each month's five wrappers mirror the AllYear group. They are read through
        /// getMonthValues with that month's three-letter prefix.
        /// </summary>
        public bool JanMinCovOffer { get { return (bool)GetValue(JanMinCovOfferProperty); } set { SetValue(JanMinCovOfferProperty, value); } }
        public string JanFullTimeEmpCount { get { return (string)GetValue(JanFullTimeEmpCountProperty); } set { SetValue(JanFullTimeEmpCountProperty, value); } }
        public string JanTotalEmpCount { get { return (string)GetValue(JanTotalEmpCountProperty); } set { SetValue(JanTotalEmpCountProperty, value); } }
        public bool JanAggregatedGroup { get { return (bool)GetValue(JanAggregatedGroupProperty); } set { SetValue(JanAggregatedGroupProperty, value); } }
        public string JanSafeHarbor { get { return (string)GetValue(JanSafeHarborProperty); } set { SetValue(JanSafeHarborProperty, value); } }
        public bool FebMinCovOffer { get { return (bool)GetValue(FebMinCovOfferProperty); } set { SetValue(FebMinCovOfferProperty, value); } }
        public string FebFullTimeEmpCount { get { return (string)GetValue(FebFullTimeEmpCountProperty); } set { SetValue(FebFullTimeEmpCountProperty, value); } }
        public string FebTotalEmpCount { get { return (string)GetValue(FebTotalEmpCountProperty); } set { SetValue(FebTotalEmpCountProperty, value); } }
        public bool FebAggregatedGroup { get { return (bool)GetValue(FebAggregatedGroupProperty); } set { SetValue(FebAggregatedGroupProperty, value); } }
        public string FebSafeHarbor { get { return (string)GetValue(FebSafeHarborProperty); } set { SetValue(FebSafeHarborProperty, value); } }
        public bool MarMinCovOffer { get { return (bool)GetValue(MarMinCovOfferProperty); } set { SetValue(MarMinCovOfferProperty, value); } }
        public string MarFullTimeEmpCount { get { return (string)GetValue(MarFullTimeEmpCountProperty); } set { SetValue(MarFullTimeEmpCountProperty, value); } }
        public string MarTotalEmpCount { get { return (string)GetValue(MarTotalEmpCountProperty); } set { SetValue(MarTotalEmpCountProperty, value); } }
        public bool MarAggregatedGroup { get { return (bool)GetValue(MarAggregatedGroupProperty); } set { SetValue(MarAggregatedGroupProperty, value); } }
        public string MarSafeHarbor { get { return (string)GetValue(MarSafeHarborProperty); } set { SetValue(MarSafeHarborProperty, value); } }
        public bool AprMinCovOffer { get { return (bool)GetValue(AprMinCovOfferProperty); } set { SetValue(AprMinCovOfferProperty, value); } }
        public string AprFullTimeEmpCount { get { return (string)GetValue(AprFullTimeEmpCountProperty); } set { SetValue(AprFullTimeEmpCountProperty, value); } }
        public string AprTotalEmpCount { get { return (string)GetValue(AprTotalEmpCountProperty); } set { SetValue(AprTotalEmpCountProperty, value); } }
        public bool AprAggregatedGroup { get { return (bool)GetValue(AprAggregatedGroupProperty); } set { SetValue(AprAggregatedGroupProperty, value); } }
        public string AprSafeHarbor { get { return (string)GetValue(AprSafeHarborProperty); } set { SetValue(AprSafeHarborProperty, value); } }
        public bool MayMinCovOffer { get { return (bool)GetValue(MayMinCovOfferProperty); } set { SetValue(MayMinCovOfferProperty, value); } }
        public string MayFullTimeEmpCount { get { return (string)GetValue(MayFullTimeEmpCountProperty); } set { SetValue(MayFullTimeEmpCountProperty, value); } }
        public string MayTotalEmpCount { get { return (string)GetValue(MayTotalEmpCountProperty); } set { SetValue(MayTotalEmpCountProperty, value); } }
        public bool MayAggregatedGroup { get { return (bool)GetValue(MayAggregatedGroupProperty); } set { SetValue(MayAggregatedGroupProperty, value); } }
        public string MaySafeHarbor { get { return (string)GetValue(MaySafeHarborProperty); } set { SetValue(MaySafeHarborProperty, value); } }
        public bool JunMinCovOffer { get { return (bool)GetValue(JunMinCovOfferProperty); } set { SetValue(JunMinCovOfferProperty, value); } }
        public string JunFullTimeEmpCount { get { return (string)GetValue(JunFullTimeEmpCountProperty); } set { SetValue(JunFullTimeEmpCountProperty, value); } }
        public string JunTotalEmpCount { get { return (string)GetValue(JunTotalEmpCountProperty); } set { SetValue(JunTotalEmpCountProperty, value); } }
        public bool JunAggregatedGroup { get { return (bool)GetValue(JunAggregatedGroupProperty); } set { SetValue(JunAggregatedGroupProperty, value); } }
        public string JunSafeHarbor { get { return (string)GetValue(JunSafeHarborProperty); } set { SetValue(JunSafeHarborProperty, value); } }
        public bool JulMinCovOffer { get { return (bool)GetValue(JulMinCovOfferProperty); } set { SetValue(JulMinCovOfferProperty, value); } }
        public string JulFullTimeEmpCount { get { return (string)GetValue(JulFullTimeEmpCountProperty); } set { SetValue(JulFullTimeEmpCountProperty, value); } }
        public string JulTotalEmpCount { get { return (string)GetValue(JulTotalEmpCountProperty); } set { SetValue(JulTotalEmpCountProperty, value); } }
        public bool JulAggregatedGroup { get { return (bool)GetValue(JulAggregatedGroupProperty); } set { SetValue(JulAggregatedGroupProperty, value); } }
        public string JulSafeHarbor { get { return (string)GetValue(JulSafeHarborProperty); } set { SetValue(JulSafeHarborProperty, value); } }
        public bool AugMinCovOffer { get { return (bool)GetValue(AugMinCovOfferProperty); } set { SetValue(AugMinCovOfferProperty, value); } }
        public string AugFullTimeEmpCount { get { return (string)GetValue(AugFullTimeEmpCountProperty); } set { SetValue(AugFullTimeEmpCountProperty, value); } }
        public string AugTotalEmpCount { get { return (string)GetValue(AugTotalEmpCountProperty); } set { SetValue(AugTotalEmpCountProperty, value); } }
        public bool AugAggregatedGroup { get { return (bool)GetValue(AugAggregatedGroupProperty); } set { SetValue(AugAggregatedGroupProperty, value); } }
        public string AugSafeHarbor { get { return (string)GetValue(AugSafeHarborProperty); } set { SetValue(AugSafeHarborProperty, value); } }
        public bool SepMinCovOffer { get { return (bool)GetValue(SepMinCovOfferProperty); } set { SetValue(SepMinCovOfferProperty, value); } }
        public string SepFullTimeEmpCount { get { return (string)GetValue(SepFullTimeEmpCountProperty); } set { SetValue(SepFullTimeEmpCountProperty, value); } }
        public string SepTotalEmpCount { get { return (string)GetValue(SepTotalEmpCountProperty); } set { SetValue(SepTotalEmpCountProperty, value); } }
        public bool SepAggregatedGroup { get { return (bool)GetValue(SepAggregatedGroupProperty); } set { SetValue(SepAggregatedGroupProperty, value); } }
        public string SepSafeHarbor { get { return (string)GetValue(SepSafeHarborProperty); } set { SetValue(SepSafeHarborProperty, value); } }
        public bool OctMinCovOffer { get { return (bool)GetValue(OctMinCovOfferProperty); } set { SetValue(OctMinCovOfferProperty, value); } }
        public string OctFullTimeEmpCount { get { return (string)GetValue(OctFullTimeEmpCountProperty); } set { SetValue(OctFullTimeEmpCountProperty, value); } }
        public string OctTotalEmpCount { get { return (string)GetValue(OctTotalEmpCountProperty); } set { SetValue(OctTotalEmpCountProperty, value); } }
        public bool OctAggregatedGroup { get { return (bool)GetValue(OctAggregatedGroupProperty); } set { SetValue(OctAggregatedGroupProperty, value); } }
        public string OctSafeHarbor { get { return (string)GetValue(OctSafeHarborProperty); } set { SetValue(OctSafeHarborProperty, value); } }
        public bool NovMinCovOffer { get { return (bool)GetValue(NovMinCovOfferProperty); } set { SetValue(NovMinCovOfferProperty, value); } }
        public string NovFullTimeEmpCount { get { return (string)GetValue(NovFullTimeEmpCountProperty); } set { SetValue(NovFullTimeEmpCountProperty, value); } }
        public string NovTotalEmpCount { get { return (string)GetValue(NovTotalEmpCountProperty); } set { SetValue(NovTotalEmpCountProperty, value); } }
        public bool NovAggregatedGroup { get { return (bool)GetValue(NovAggregatedGroupProperty); } set { SetValue(NovAggregatedGroupProperty, value); } }
        public string NovSafeHarbor { get { return (string)GetValue(NovSafeHarborProperty); } set { SetValue(NovSafeHarborProperty, value); } }
        public bool DecMinCovOffer { get { return (bool)GetValue(DecMinCovOfferProperty); } set { SetValue(DecMinCovOfferProperty, value); } }
        public string DecFullTimeEmpCount { get { return (string)GetValue(DecFullTimeEmpCountProperty); } set { SetValue(DecFullTimeEmpCountProperty, value); } }
        public string DecTotalEmpCount { get { return (string)GetValue(DecTotalEmpCountProperty); } set { SetValue(DecTotalEmpCountProperty, value); } }
        public bool DecAggregatedGroup { get { return (bool)GetValue(DecAggregatedGroupProperty); } set { SetValue(DecAggregatedGroupProperty, value); } }
        public string DecSafeHarbor { get { return (string)GetValue(DecSafeHarborProperty); } set { SetValue(DecSafeHarborProperty, value); } }


        // ------------------------- Implementation -------------------------

        public Company()
        {
            // Runs ClearData so a new instance starts with "" strings, false flags and null
            // three-state answers, not unset values. ClearData is virtual, so an override in a
            // further subclass would run here before that subclass's own constructor body.
            ClearData();
        }

        /// <summary>
        /// For this type the answer does not depend on any field.
        /// </summary>
        public override bool Is1094ChangePossible
        {
            get
            {
                // Returns true for every instance, whatever data it holds.
                return true;
            }
        }

        /// <summary>
        /// Computed on each read, not cached. It is "" right after ClearData and follows any later
        /// change to Ein at once.
        /// </summary>
        public override string VisualId { get { return Ein; } }

        /// <summary>
        /// Resets every property declared in this class: strings to "", plain bools to false and
        /// the bool? answers to null. EntityId is not touched, so a cleared entity keeps its
        /// identity. AleMembers is also left alone, and so is anything else the base holds.
        /// </summary>
        public override void ClearData()
        {
            // Strings are set to "" rather than null. In getMonthValues both "" and null count as
            // not set, so after a clear no count or safe-harbor code is treated as entered.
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

            // Resets the contact fields in a different order from their declaration. Each
            // assignment stands alone, so the order has no effect on the result.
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

            // Resets the three-state questions to null, meaning unanswered. The one plain bool in
            // this block, IsDesignatedGovernmentEntity, goes to false.
            HasForeignAddresses = null;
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
            // After a clear, the all-year flags are false and its strings are "".
            // getReconciledMonthValues then overrides nothing. MinCovOffer counts as set but
            // false, the counts and SafeHarbor count as not set, and each month keeps its own
            // values.
            AllYearMinCovOffer = false;
            AllYearFullTimeEmpCount = "";
            AllYearTotalEmpCount = "";
            AllYearAggregatedGroup = false;
            AllYearSafeHarbor = "";
            // Each month is cleared in the same five-field order as AllYear. The pattern repeats
            // through Dec with only the prefix changing.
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
        /// Copies another entity's state into this instance, overwriting what was here. The
        /// argument must be a Company of this class: any other Entity type makes the cast throw
        /// InvalidCastException. A null argument passes the cast and then throws when its first
        /// member is read.
        /// </summary>
        public override void Clone(Entity original)
        {
            // The cast is needed because the override must accept the base Entity type, while the
            // fields read below exist only on this class.
            Company c = (Company)original;
            // Copies the identity as well as the data, so the result stands for the same entity,
            // not a new one. Collections such as AleMembers are not copied by this method.
            EntityId = c.EntityId;
            // Copies strings by reference. Strings are immutable, so later edits on either
            // instance do not affect the other.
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

            // The bool? answers copy their null state too, so an unanswered question stays
            // unanswered in the copy.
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
            // Copies the AllYear group and all twelve months as raw stored values. No
            // reconciliation happens here, so the copy's GetAllMonthValues gives the same result
            // as the original's for the same data.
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
        /// Checks only the ALE member entries, not this company's own fields.
        /// </summary>
        public bool HasAleMemberError()
        {
            // Any returns false for an empty AleMembers and stops at the first member whose
            // PropertyValidationErrors has one or more entries. For example, with three members
            // holding 0, 2 and 0 errors, it returns true after checking the second member.
            return AleMembers.Any(ale => ale.PropertyValidationErrors.Count > 0);
        }

        /// <summary>
        /// Builds the full set of coverage records for the year. The AllYear record is returned as
        /// read, and each month is returned after reconciliation against it.
        /// </summary>
        public CompanyAllMonthValues GetAllMonthValues()
        {
            // The result holds thirteen MonthValues: AllYear plus Jan through Dec. Every slot is
            // filled before the method returns.
            CompanyAllMonthValues cm = new CompanyAllMonthValues();
            // Reads the all-year group once and passes that same record to all twelve month calls,
            // so every month is reconciled against identical all-year values.
            CompanyAllMonthValues.MonthValues aly = getMonthValues("AllYear");
            // Stored as read, not changed by any month. Callers can tell the all-year input apart
            // from the months that took its values.
            cm.AllYear = aly;
            // Each call reads the month's own five fields, then lays the set all-year values over
            // them. The month prefix must match the property names, as in "Jan" giving
            // JanMinCovOffer.
            cm.Jan = getReconciledMonthValues(aly, "Jan");
            cm.Feb = getReconciledMonthValues(aly, "Feb");
            cm.Mar = getReconciledMonthValues(aly, "Mar");
            cm.Apr = getReconciledMonthValues(aly, "Apr");
            cm.May = getReconciledMonthValues(aly, "May");
            cm.Jun = getReconciledMonthValues(aly, "Jun");
            cm.Jul = getReconciledMonthValues(aly, "Jul");
            cm.Aug = getReconciledMonthValues(aly, "Aug");
            cm.Sep = getReconciledMonthValues(aly, "Sep");
            cm.Oct = getReconciledMonthValues(aly, "Oct");
            cm.Nov = getReconciledMonthValues(aly, "Nov");
            cm.Dec = getReconciledMonthValues(aly, "Dec");
            return cm;
        }

        // All Year values that are set, or flags marked true, override the month's values
        private CompanyAllMonthValues.MonthValues getReconciledMonthValues(CompanyAllMonthValues.MonthValues allYearValues, string monthAbbr)
        {
            // Starts from the month's own parsed values and replaces single sub-values. Any field
            // the all-year group leaves alone keeps the month's value.
            CompanyAllMonthValues.MonthValues m = getMonthValues(monthAbbr);
            // getMonthValues always marks MinCovOffer as set, so this test always passes. Whether
            // the override happens is decided by the check on Value below.
            if (allYearValues.MinCovOffer.IsSet)
            {
                // Only a true all-year flag is copied. For example, AllYear false with Jan true
                // leaves Jan true, and AllYear true with Jan false makes Jan true. A false
                // all-year flag can never clear a month's true.
                if (allYearValues.MinCovOffer.Value == true)
                    m.MinCovOffer = allYearValues.MinCovOffer;
            }
            // Overrides whenever the all-year text was non-empty, whether or not it parsed.
            // AllYear "50" with Jan "40" gives Jan 50. AllYear "abc" gives Jan Value 0, set but
            // not valid, whatever Jan held.
            if (allYearValues.FullTimeEmpCount.IsSet)
            {
                m.FullTimeEmpCount = allYearValues.FullTimeEmpCount;
            }
            // Follows the same rule as the full-time count. Any non-empty all-year total, valid or
            // not, replaces the month's total.
            if (allYearValues.TotalEmpCount.IsSet)
            {
                m.TotalEmpCount = allYearValues.TotalEmpCount;
            }
            // Follows the MinCovOffer rule: IsSet is always true here, so only a true all-year
            // AggregatedGroup is copied into the month.
            if (allYearValues.AggregatedGroup.IsSet)
            {
                if (allYearValues.AggregatedGroup.Value == true)
                    m.AggregatedGroup = allYearValues.AggregatedGroup;
            }
            // Set means the all-year text is non-empty. Any non-empty code, even a single space,
            // replaces the month's code, while an empty all-year code leaves the month's own code.
            if (allYearValues.SafeHarbor.IsSet)
            {
                    m.SafeHarbor = allYearValues.SafeHarbor;
            }
            // The record's Month stays the month prefix, because only its sub-values were
            // replaced, never the record itself.
            return m;
        }

        /// <summary>
        /// Reads the five fields for one prefix and turns them into typed values with set and valid
        /// markers. Prefix "Mar" reads MarMinCovOffer, MarFullTimeEmpCount, MarTotalEmpCount,
        /// MarAggregatedGroup and MarSafeHarbor.
        /// </summary>
        private CompanyAllMonthValues.MonthValues getMonthValues(string monthAbbr)
        {
            // Each field is fetched by the prefix joined to a fixed suffix. The suffixes here must
            // stay identical to the property names declared above.
            Boolean tmpMinCovOffer = Get<bool>(monthAbbr + "MinCovOffer", true);
            string tmpFullTimeStr = Get<string>(monthAbbr + "FullTimeEmpCount", true);

            string tmpTotalStr = Get<string>(monthAbbr + "TotalEmpCount", true);
            Boolean tmpAggregatedGroup = Get<bool>(monthAbbr + "AggregatedGroup", true);
            string tmpSafeHarborStr = Get<string>(monthAbbr + "SafeHarbor", true);
            // The two bools are always marked set, since a bool has no empty state. SafeHarbor
            // counts as set only when its text is neither null nor "". Month records which prefix
            // built the record, including "AllYear".
            var c = new CompanyAllMonthValues.MonthValues
            {
                Month = monthAbbr,
                MinCovOffer = new CompanyAllMonthValues.MinCovOffer { Value = tmpMinCovOffer, IsSet = true},
                AggregatedGroup = new CompanyAllMonthValues.AggregatedGroup { Value = tmpAggregatedGroup, IsSet = true},
                SafeHarbor = new CompanyAllMonthValues.SafeHarbor { Value = tmpSafeHarborStr, IsSet = !String.IsNullOrEmpty(tmpSafeHarborStr), }
            };
            // The value variable is reused for both counts. It starts at 0 so an unset count
            // carries Value 0.
            int value = 0;
            // Null and "" both mean not entered. A whitespace-only string counts as set here and
            // fails to parse below.
            Boolean isSet = !String.IsNullOrEmpty(tmpFullTimeStr);
            // Valid stays false unless the parse below succeeds. An entered but unparsable count
            // ends as set and not valid.
            Boolean isValid = false;
            if (isSet)
            {
                // handle Full Time Emp
                try
                {
                    // int.TryParse with the default integer style allows a sign and surrounding
                    // spaces but not thousands separators. "120" gives 120, valid. "-3" gives -3,
                    // valid. "1,200" fails and so does "3000000000", which overflows. On failure
                    // it writes 0 to value.
                    if (int.TryParse(tmpFullTimeStr, out value))
                    {
                        // isSet is already true on this path. The assignment restates it alongside
                        // the valid flag.
                        isSet = true;
                        isValid = true;
                    }
                }
                catch { }; // IsSet remains true, isValid remains false.
            }
            // The count ends in one of three states. "" or null gives Value 0, not set, not valid.
            // "abc" gives Value 0, set, not valid. "40" gives Value 40, set, valid.
            c.FullTimeEmpCount = new CompanyAllMonthValues.FullTimeEmpCount { Value = value, IsSet = isSet, IsValid = isValid };

            // handle Total Emp
            value = 0;
            // value is set back to 0 just above, because TryParse does not run when the total text
            // is empty. Without the reset, an empty total would carry the full-time number, so
            // "40" and "" would give a total of 40.
            isSet = !String.IsNullOrEmpty(tmpTotalStr);
            isValid = false;
            // Follows the same steps as the full-time count, with the same three possible outcomes
            // for the total.
            if (isSet)
            {
                try
                {
                    // Fails the same way on overflow or separators, leaving value at 0 and the
                    // total marked set but not valid.
                    if (int.TryParse(tmpTotalStr, out value))
                    {
                        isSet = true;
                        isValid = true;
                    }
                }
                catch { }; // IsSet remains true, isValid remains false.
            }
            // Builds the total's record from the outcome of the parse above. "75" gives Value 75,
            // set and valid.
            c.TotalEmpCount = new CompanyAllMonthValues.TotalEmpCount { Value = value, IsSet = isSet, IsValid = isValid };

            // Returns a fresh record on every call. getReconciledMonthValues changes only its own
            // copy, never the stored properties.
            return c;
        }
    }
}
