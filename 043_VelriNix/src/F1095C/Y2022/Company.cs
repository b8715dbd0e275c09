/*
 * Holds one company record for this year's forms as a set of registered dependency properties,
 * each exposed through a typed wrapper that reads and writes the shared property store with
 * GetValue and SetValue. The constructor runs ClearData so every property starts in an empty value
 * of its declared type, Clone copies every value from another record of the same class, and
 * VersionOverrideProperties supplies fixed values keyed by property name. GetAllMonthValues reads
 * the AllYear fields and each month's fields by building property names from a prefix, parses the
 * count strings to integers, and lets set AllYear values replace the month's own values. Two
 * checks report whether any AleMembers or StateAleMemberInfos entry carries validation errors.
 */
using System.Collections.Generic;
using System.Windows;
using VelriNix.Prototypes;
using System.Linq;

namespace VelriNix.F1095C.Y2022
{
    /// <summary>
    /// Derives from the shared prototype Company. Inside this class the bare name Company means
    /// this year's type, so every typeof(Company) owner argument in the registrations and the cast
    /// in Clone refer to it and not to the prototype.
    /// </summary>
    public class Company : VelriNix.Prototypes.Company
    {
        /// <summary>
        /// Per-version values for properties that the shared prototype may also define. For this
        /// year, the two transition relief flags are forced false and every safe harbor entry is
        /// empty. The keys must match the registered property names exactly. The dictionary keys
        /// September as "SepSafeHarbor", the same as the registered property. A fresh
        /// dictionary is built on each access, so callers may change it freely.
        /// </summary>
        public static Dictionary<string, object> VersionOverrideProperties
        {
            // Returns 15 entries: the two relief flags as boxed bool values and thirteen safe
            // harbor strings, one for AllYear and one per month. Each value's type matches the
            // type its property is registered with further down, bool for the flags and string for
            // the safe harbor fields.
            get
            {
                // The values false and "" equal what ClearData writes to the same fifteen fields,
                // so applying these overrides to a freshly cleared record leaves every one of them
                // unchanged.
                return new Dictionary<string, object>
                {
                    { "HasCoeQualifyingOfferMethodTransitionRelief", false },
                    { "HasCoeSection4980HTransitionRelief", false },

                    { "AllYearSafeHarbor", "" },
                    { "JanSafeHarbor", "" },
                    { "FebSafeHarbor", "" },
                    { "MarSafeHarbor", "" },
                    { "AprSafeHarbor", "" },
                    { "MaySafeHarbor", "" },
                    { "JunSafeHarbor", "" },
                    { "JulSafeHarbor", "" },
                    { "AugSafeHarbor", "" },
                    { "SepSafeHarbor", "" },
                    { "OctSafeHarbor", "" },
                    { "NovSafeHarbor", "" },
                    { "DecSafeHarbor", "" }
                };
            }
        }

        /// <summary>
        /// Each wrapper stores nothing in the instance itself: the getter casts the object that
        /// GetValue returns for the matching static field, and the setter passes the value to
        /// SetValue, so all data lives in the store behind those two calls.
        /// </summary>
        public string CompanyName
        {
            // The (string) cast accepts null as well as text. After construction ClearData has
            // written "" here, so a reader sees an empty string until something is assigned.
            get => (string)GetValue(CompanyNameProperty);
            set => SetValue(CompanyNameProperty, value);
        }

        public string VendorApp
        {
            get => (string)GetValue(VendorAppProperty);
            set => SetValue(VendorAppProperty, value);
        }

        public string TradeName
        {
            get => (string)GetValue(TradeNameProperty);
            set => SetValue(TradeNameProperty, value);
        }

        /// <summary>
        /// VisualId returns this value, so the text stored here is what identifies the record
        /// wherever VisualId is read. It is "" right after ClearData.
        /// </summary>
        public string Ein
        {
            get => (string)GetValue(EinProperty);
            set => SetValue(EinProperty, value);
        }

        /// <summary>
        /// AddressLine1 through Zip hold the domestic address, with CountryCode, ForeignState and
        /// ForeignZip beside them. HasForeignAddresses is a separate tri-state answer, and nothing
        /// in this class keeps it in step with which of these fields are filled.
        /// </summary>
        public string AddressLine1
        {
            get => (string)GetValue(AddressLine1Property);
            set => SetValue(AddressLine1Property, value);
        }

        public string AddressLine2
        {
            get => (string)GetValue(AddressLine2Property);
            set => SetValue(AddressLine2Property, value);
        }

        public string City
        {
            get => (string)GetValue(CityProperty);
            set => SetValue(CityProperty, value);
        }

        public string State
        {
            get => (string)GetValue(StateProperty);
            set => SetValue(StateProperty, value);
        }

        public string Zip
        {
            get => (string)GetValue(ZipProperty);
            set => SetValue(ZipProperty, value);
        }

        public string CountryCode
        {
            get => (string)GetValue(CountryCodeProperty);
            set => SetValue(CountryCodeProperty, value);
        }

        public string ForeignState
        {
            get => (string)GetValue(ForeignStateProperty);
            set => SetValue(ForeignStateProperty, value);
        }

        public string ForeignZip
        {
            get => (string)GetValue(ForeignZipProperty);
            set => SetValue(ForeignZipProperty, value);
        }

        /// <summary>
        /// ContactTitle is declared first in this group, but ClearData and Clone both handle it
        /// after ContactPhoneExt. The order does not matter because each assignment writes its own
        /// registered field.
        /// </summary>
        public string ContactTitle
        {
            get => (string)GetValue(ContactTitleProperty);
            set => SetValue(ContactTitleProperty, value);
        }

        public string ContactFirst
        {
            get => (string)GetValue(ContactFirstProperty);
            set => SetValue(ContactFirstProperty, value);
        }

        public string ContactMiddle
        {
            get => (string)GetValue(ContactMiddleProperty);
            set => SetValue(ContactMiddleProperty, value);
        }

        public string ContactLast
        {
            get => (string)GetValue(ContactLastProperty);
            set => SetValue(ContactLastProperty, value);
        }

        public string ContactSuffix
        {
            get => (string)GetValue(ContactSuffixProperty);
            set => SetValue(ContactSuffixProperty, value);
        }

        public string ContactPhone
        {
            get => (string)GetValue(ContactPhoneProperty);
            set => SetValue(ContactPhoneProperty, value);
        }

        public string ContactPhoneExt
        {
            get => (string)GetValue(ContactPhoneExtProperty);
            set => SetValue(ContactPhoneExtProperty, value);
        }

        /// <summary>
        /// The Dge fields repeat the company, address and contact shape under separate registered
        /// names, and their contact names differ from the plain ones (DgeContactFirstName beside
        /// ContactFirst, DgeContactNameSuffix beside ContactSuffix). Code that maps one group onto
        /// the other has to pair the names by hand.
        /// </summary>
        public string DgeCompanyName
        {
            get => (string)GetValue(DgeCompanyNameProperty);
            set => SetValue(DgeCompanyNameProperty, value);
        }

        public string DgeTradeName
        {
            get => (string)GetValue(DgeTradeNameProperty);
            set => SetValue(DgeTradeNameProperty, value);
        }

        public string DgeEin
        {
            get => (string)GetValue(DgeEinProperty);
            set => SetValue(DgeEinProperty, value);
        }

        public string DgeAddressLine1
        {
            get => (string)GetValue(DgeAddressLine1Property);
            set => SetValue(DgeAddressLine1Property, value);
        }

        public string DgeAddressLine2
        {
            get => (string)GetValue(DgeAddressLine2Property);
            set => SetValue(DgeAddressLine2Property, value);
        }

        public string DgeCity
        {
            get => (string)GetValue(DgeCityProperty);
            set => SetValue(DgeCityProperty, value);
        }

        public string DgeState
        {
            get => (string)GetValue(DgeStateProperty);
            set => SetValue(DgeStateProperty, value);
        }

        public string DgeZip
        {
            get => (string)GetValue(DgeZipProperty);
            set => SetValue(DgeZipProperty, value);
        }

        public string DgeContactFirstName
        {
            get => (string)GetValue(DgeContactFirstNameProperty);
            set => SetValue(DgeContactFirstNameProperty, value);
        }

        public string DgeContactMiddleName
        {
            get => (string)GetValue(DgeContactMiddleNameProperty);
            set => SetValue(DgeContactMiddleNameProperty, value);
        }

        public string DgeContactLastName
        {
            get => (string)GetValue(DgeContactLastNameProperty);
            set => SetValue(DgeContactLastNameProperty, value);
        }

        public string DgeContactNameSuffix
        {
            get => (string)GetValue(DgeContactNameSuffixProperty);
            set => SetValue(DgeContactNameSuffixProperty, value);
        }

        public string DgeContactPhone
        {
            get => (string)GetValue(DgeContactPhoneProperty);
            set => SetValue(DgeContactPhoneProperty, value);
        }

        public string DgeContactPhoneExt
        {
            get => (string)GetValue(DgeContactPhoneExtProperty);
            set => SetValue(DgeContactPhoneExtProperty, value);
        }

        public string DgeCountryCode
        {
            get => (string)GetValue(DgeCountryCodeProperty);
            set => SetValue(DgeCountryCodeProperty, value);
        }

        public string DgeForeignState
        {
            get => (string)GetValue(DgeForeignStateProperty);
            set => SetValue(DgeForeignStateProperty, value);
        }

        public string DgeForeignZip
        {
            get => (string)GetValue(DgeForeignZipProperty);
            set => SetValue(DgeForeignZipProperty, value);
        }

        /// <summary>
        /// The tri-state answers use bool? and are registered with typeof(bool?). The getter's
        /// (bool?) cast therefore passes a stored null through, and null reads as no answer given.
        /// </summary>
        public bool? HasForeignAddresses
        {
            get => (bool?)GetValue(HasForeignAddressesProperty);
            set => SetValue(HasForeignAddressesProperty, value);
        }

        /// <summary>
        /// Unlike its bool? neighbours, this flag is a plain bool with only true and false. The
        /// (bool) unboxing cast needs a non-null stored value, which ClearData supplies by writing
        /// false.
        /// </summary>
        public bool IsDesignatedGovernmentEntity
        {
            get => (bool)GetValue(IsDesignatedGovernmentEntityProperty);
            set => SetValue(IsDesignatedGovernmentEntityProperty, value);
        }

        public bool? IsAggregatedAleGroupMember
        {
            get => (bool?)GetValue(IsAggregatedAleGroupMemberProperty);
            set => SetValue(IsAggregatedAleGroupMemberProperty, value);
        }

        public bool? IsSelfInsuredEmployer
        {
            get => (bool?)GetValue(IsSelfInsuredEmployerProperty);
            set => SetValue(IsSelfInsuredEmployerProperty, value);
        }

        /// <summary>
        /// Like the other bool? answers, this reads null after ClearData, and Clone copies a null
        /// across unchanged, so an unanswered question stays unanswered in a copy.
        /// </summary>
        public bool? IsAuthoritativeTransmittal
        {
            get => (bool?)GetValue(IsAuthoritativeTransmittalProperty);
            set => SetValue(IsAuthoritativeTransmittalProperty, value);
        }

        public bool? AreAllEmployeesIncluded
        {
            get => (bool?)GetValue(AreAllEmployeesIncludedProperty);
            set => SetValue(AreAllEmployeesIncludedProperty, value);
        }

        /// <summary>
        /// The total is held as text like the monthly counts, so any string can be stored. Nothing
        /// in this class parses it or checks it against the number of records.
        /// </summary>
        public string TotalNumberOfFormsFiled
        {
            get => (string)GetValue(TotalNumberOfFormsFiledProperty);
            set => SetValue(TotalNumberOfFormsFiledProperty, value);
        }

        /// <summary>
        /// The four Coe method flags are plain bools that read false after ClearData. The two
        /// TransitionRelief flags also appear in VersionOverrideProperties, where they are set to
        /// false.
        /// </summary>
        public bool HasCoeQualifyingOfferMethod
        {
            get => (bool)GetValue(HasCoeQualifyingOfferMethodProperty);
            set => SetValue(HasCoeQualifyingOfferMethodProperty, value);
        }

        public bool HasCoeQualifyingOfferMethodTransitionRelief
        {
            get => (bool)GetValue(HasCoeQualifyingOfferMethodTransitionReliefProperty);
            set => SetValue(HasCoeQualifyingOfferMethodTransitionReliefProperty, value);
        }

        public bool HasCoeSection4980HTransitionRelief
        {
            get => (bool)GetValue(HasCoeSection4980HTransitionReliefProperty);
            set => SetValue(HasCoeSection4980HTransitionReliefProperty, value);
        }

        public bool HasCoe98PctOfferMethod
        {
            get => (bool)GetValue(HasCoe98PctOfferMethodProperty);
            set => SetValue(HasCoe98PctOfferMethodProperty, value);
        }

        /// <summary>
        /// DoStateReporting and DoStateReportingCombo are independent bool? fields. Nothing here
        /// derives one from the other or keeps them equal.
        /// </summary>
        public bool? DoStateReporting
        {
            get => (bool?)GetValue(DoStateReportingProperty);
            set => SetValue(DoStateReportingProperty, value);
        }

        public bool? DoStateReportingCombo
        {
            get => (bool?)GetValue(DoStateReportingComboProperty);
            set => SetValue(DoStateReportingComboProperty, value);
        }

        /// <summary>
        /// The AllYear group has the same five fields as each month, and its names use the same
        /// suffixes. getMonthValues relies on this when it builds names such as
        /// "AllYearMinCovOffer" from the prefix "AllYear". In GetAllMonthValues a set AllYear value
        /// replaces the month's value of the same kind in every month.
        /// </summary>
        public bool AllYearMinCovOffer
        {
            get => (bool)GetValue(AllYearMinCovOfferProperty);
            set => SetValue(AllYearMinCovOfferProperty, value);
        }

        /// <summary>
        /// Counts are stored as text. getMonthValues treats any non-empty string as set and marks
        /// it valid only when int.TryParse succeeds, so "12" becomes 12, valid, while "twelve"
        /// becomes 0, set but invalid.
        /// </summary>
        public string AllYearFullTimeEmpCount
        {
            get => (string)GetValue(AllYearFullTimeEmpCountProperty);
            set => SetValue(AllYearFullTimeEmpCountProperty, value);
        }

        public string AllYearTotalEmpCount
        {
            get => (string)GetValue(AllYearTotalEmpCountProperty);
            set => SetValue(AllYearTotalEmpCountProperty, value);
        }

        public bool AllYearAggregatedGroup
        {
            get => (bool)GetValue(AllYearAggregatedGroupProperty);
            set => SetValue(AllYearAggregatedGroupProperty, value);
        }

        /// <summary>
        /// An empty string here counts as not set, so each month keeps its own safe harbor. Any
        /// non-empty text replaces every month's safe harbor in GetAllMonthValues.
        /// </summary>
        public string AllYearSafeHarbor
        {
            get => (string)GetValue(AllYearSafeHarborProperty);
            set => SetValue(AllYearSafeHarborProperty, value);
        }

        /// <summary>
        /// Each month from Jan to Dec repeats the five-field pattern. The three-letter prefix must
        /// match the abbreviation GetAllMonthValues passes to getMonthValues, or the name built
        /// there would not match this property.
        /// </summary>
        public bool JanMinCovOffer
        {
            get => (bool)GetValue(JanMinCovOfferProperty);
            set => SetValue(JanMinCovOfferProperty, value);
        }

        public string JanFullTimeEmpCount
        {
            get => (string)GetValue(JanFullTimeEmpCountProperty);
            set => SetValue(JanFullTimeEmpCountProperty, value);
        }

        public string JanTotalEmpCount
        {
            get => (string)GetValue(JanTotalEmpCountProperty);
            set => SetValue(JanTotalEmpCountProperty, value);
        }

        public bool JanAggregatedGroup
        {
            get => (bool)GetValue(JanAggregatedGroupProperty);
            set => SetValue(JanAggregatedGroupProperty, value);
        }

        /// <summary>
        /// Month safe harbor text is passed on as stored. getMonthValues only tests whether it is
        /// empty and does not check it against any list of codes.
        /// </summary>
        public string JanSafeHarbor
        {
            get => (string)GetValue(JanSafeHarborProperty);
            set => SetValue(JanSafeHarborProperty, value);
        }

        public bool FebMinCovOffer
        {
            get => (bool)GetValue(FebMinCovOfferProperty);
            set => SetValue(FebMinCovOfferProperty, value);
        }

        public string FebFullTimeEmpCount
        {
            get => (string)GetValue(FebFullTimeEmpCountProperty);
            set => SetValue(FebFullTimeEmpCountProperty, value);
        }

        public string FebTotalEmpCount
        {
            get => (string)GetValue(FebTotalEmpCountProperty);
            set => SetValue(FebTotalEmpCountProperty, value);
        }

        public bool FebAggregatedGroup
        {
            get => (bool)GetValue(FebAggregatedGroupProperty);
            set => SetValue(FebAggregatedGroupProperty, value);
        }

        public string FebSafeHarbor
        {
            get => (string)GetValue(FebSafeHarborProperty);
            set => SetValue(FebSafeHarborProperty, value);
        }

        public bool MarMinCovOffer
        {
            get => (bool)GetValue(MarMinCovOfferProperty);
            set => SetValue(MarMinCovOfferProperty, value);
        }

        public string MarFullTimeEmpCount
        {
            get => (string)GetValue(MarFullTimeEmpCountProperty);
            set => SetValue(MarFullTimeEmpCountProperty, value);
        }

        public string MarTotalEmpCount
        {
            get => (string)GetValue(MarTotalEmpCountProperty);
            set => SetValue(MarTotalEmpCountProperty, value);
        }

        public bool MarAggregatedGroup
        {
            get => (bool)GetValue(MarAggregatedGroupProperty);
            set => SetValue(MarAggregatedGroupProperty, value);
        }

        public string MarSafeHarbor
        {
            get => (string)GetValue(MarSafeHarborProperty);
            set => SetValue(MarSafeHarborProperty, value);
        }

        public bool AprMinCovOffer
        {
            get => (bool)GetValue(AprMinCovOfferProperty);
            set => SetValue(AprMinCovOfferProperty, value);
        }

        public string AprFullTimeEmpCount
        {
            get => (string)GetValue(AprFullTimeEmpCountProperty);
            set => SetValue(AprFullTimeEmpCountProperty, value);
        }

        public string AprTotalEmpCount
        {
            get => (string)GetValue(AprTotalEmpCountProperty);
            set => SetValue(AprTotalEmpCountProperty, value);
        }

        public bool AprAggregatedGroup
        {
            get => (bool)GetValue(AprAggregatedGroupProperty);
            set => SetValue(AprAggregatedGroupProperty, value);
        }

        public string AprSafeHarbor
        {
            get => (string)GetValue(AprSafeHarborProperty);
            set => SetValue(AprSafeHarborProperty, value);
        }

        public bool MayMinCovOffer
        {
            get => (bool)GetValue(MayMinCovOfferProperty);
            set => SetValue(MayMinCovOfferProperty, value);
        }

        public string MayFullTimeEmpCount
        {
            get => (string)GetValue(MayFullTimeEmpCountProperty);
            set => SetValue(MayFullTimeEmpCountProperty, value);
        }

        public string MayTotalEmpCount
        {
            get => (string)GetValue(MayTotalEmpCountProperty);
            set => SetValue(MayTotalEmpCountProperty, value);
        }

        public bool MayAggregatedGroup
        {
            get => (bool)GetValue(MayAggregatedGroupProperty);
            set => SetValue(MayAggregatedGroupProperty, value);
        }

        public string MaySafeHarbor
        {
            get => (string)GetValue(MaySafeHarborProperty);
            set => SetValue(MaySafeHarborProperty, value);
        }

        public bool JunMinCovOffer
        {
            get => (bool)GetValue(JunMinCovOfferProperty);
            set => SetValue(JunMinCovOfferProperty, value);
        }

        public string JunFullTimeEmpCount
        {
            get => (string)GetValue(JunFullTimeEmpCountProperty);
            set => SetValue(JunFullTimeEmpCountProperty, value);
        }

        public string JunTotalEmpCount
        {
            get => (string)GetValue(JunTotalEmpCountProperty);
            set => SetValue(JunTotalEmpCountProperty, value);
        }

        public bool JunAggregatedGroup
        {
            get => (bool)GetValue(JunAggregatedGroupProperty);
            set => SetValue(JunAggregatedGroupProperty, value);
        }

        public string JunSafeHarbor
        {
            get => (string)GetValue(JunSafeHarborProperty);
            set => SetValue(JunSafeHarborProperty, value);
        }

        /// <summary>
        /// Like every month's counts, these are replaced in GetAllMonthValues by a set AllYear
        /// count. A value entered here only shows through while the matching AllYear string is
        /// empty.
        /// </summary>
        public bool JulMinCovOffer
        {
            get => (bool)GetValue(JulMinCovOfferProperty);
            set => SetValue(JulMinCovOfferProperty, value);
        }

        public string JulFullTimeEmpCount
        {
            get => (string)GetValue(JulFullTimeEmpCountProperty);
            set => SetValue(JulFullTimeEmpCountProperty, value);
        }

        public string JulTotalEmpCount
        {
            get => (string)GetValue(JulTotalEmpCountProperty);
            set => SetValue(JulTotalEmpCountProperty, value);
        }

        public bool JulAggregatedGroup
        {
            get => (bool)GetValue(JulAggregatedGroupProperty);
            set => SetValue(JulAggregatedGroupProperty, value);
        }

        public string JulSafeHarbor
        {
            get => (string)GetValue(JulSafeHarborProperty);
            set => SetValue(JulSafeHarborProperty, value);
        }

        public bool AugMinCovOffer
        {
            get => (bool)GetValue(AugMinCovOfferProperty);
            set => SetValue(AugMinCovOfferProperty, value);
        }

        public string AugFullTimeEmpCount
        {
            get => (string)GetValue(AugFullTimeEmpCountProperty);
            set => SetValue(AugFullTimeEmpCountProperty, value);
        }

        public string AugTotalEmpCount
        {
            get => (string)GetValue(AugTotalEmpCountProperty);
            set => SetValue(AugTotalEmpCountProperty, value);
        }

        public bool AugAggregatedGroup
        {
            get => (bool)GetValue(AugAggregatedGroupProperty);
            set => SetValue(AugAggregatedGroupProperty, value);
        }

        public string AugSafeHarbor
        {
            get => (string)GetValue(AugSafeHarborProperty);
            set => SetValue(AugSafeHarborProperty, value);
        }

        public bool SepMinCovOffer
        {
            get => (bool)GetValue(SepMinCovOfferProperty);
            set => SetValue(SepMinCovOfferProperty, value);
        }

        public string SepFullTimeEmpCount
        {
            get => (string)GetValue(SepFullTimeEmpCountProperty);
            set => SetValue(SepFullTimeEmpCountProperty, value);
        }

        public string SepTotalEmpCount
        {
            get => (string)GetValue(SepTotalEmpCountProperty);
            set => SetValue(SepTotalEmpCountProperty, value);
        }

        public bool SepAggregatedGroup
        {
            get => (bool)GetValue(SepAggregatedGroupProperty);
            set => SetValue(SepAggregatedGroupProperty, value);
        }

        public string SepSafeHarbor
        {
            get => (string)GetValue(SepSafeHarborProperty);
            set => SetValue(SepSafeHarborProperty, value);
        }

        public bool OctMinCovOffer
        {
            get => (bool)GetValue(OctMinCovOfferProperty);
            set => SetValue(OctMinCovOfferProperty, value);
        }

        public string OctFullTimeEmpCount
        {
            get => (string)GetValue(OctFullTimeEmpCountProperty);
            set => SetValue(OctFullTimeEmpCountProperty, value);
        }

        public string OctTotalEmpCount
        {
            get => (string)GetValue(OctTotalEmpCountProperty);
            set => SetValue(OctTotalEmpCountProperty, value);
        }

        public bool OctAggregatedGroup
        {
            get => (bool)GetValue(OctAggregatedGroupProperty);
            set => SetValue(OctAggregatedGroupProperty, value);
        }

        public string OctSafeHarbor
        {
            get => (string)GetValue(OctSafeHarborProperty);
            set => SetValue(OctSafeHarborProperty, value);
        }

        public bool NovMinCovOffer
        {
            get => (bool)GetValue(NovMinCovOfferProperty);
            set => SetValue(NovMinCovOfferProperty, value);
        }

        public string NovFullTimeEmpCount
        {
            get => (string)GetValue(NovFullTimeEmpCountProperty);
            set => SetValue(NovFullTimeEmpCountProperty, value);
        }

        public string NovTotalEmpCount
        {
            get => (string)GetValue(NovTotalEmpCountProperty);
            set => SetValue(NovTotalEmpCountProperty, value);
        }

        public bool NovAggregatedGroup
        {
            get => (bool)GetValue(NovAggregatedGroupProperty);
            set => SetValue(NovAggregatedGroupProperty, value);
        }

        public string NovSafeHarbor
        {
            get => (string)GetValue(NovSafeHarborProperty);
            set => SetValue(NovSafeHarborProperty, value);
        }

        /// <summary>
        /// Dec is the last month read. Its MinCovOffer and AggregatedGroup can be forced to true by
        /// the AllYear flags but never turned off by them.
        /// </summary>
        public bool DecMinCovOffer
        {
            get => (bool)GetValue(DecMinCovOfferProperty);
            set => SetValue(DecMinCovOfferProperty, value);
        }

        public string DecFullTimeEmpCount
        {
            get => (string)GetValue(DecFullTimeEmpCountProperty);
            set => SetValue(DecFullTimeEmpCountProperty, value);
        }

        public string DecTotalEmpCount
        {
            get => (string)GetValue(DecTotalEmpCountProperty);
            set => SetValue(DecTotalEmpCountProperty, value);
        }

        public bool DecAggregatedGroup
        {
            get => (bool)GetValue(DecAggregatedGroupProperty);
            set => SetValue(DecAggregatedGroupProperty, value);
        }

        public string DecSafeHarbor
        {
            get => (string)GetValue(DecSafeHarborProperty);
            set => SetValue(DecSafeHarborProperty, value);
        }

        /// <summary>
        /// Running ClearData here means every plain bool property holds false before any getter
        /// unboxes it, and every string starts as "", so a new record is immediately readable and
        /// comparable with a cleared one.
        /// </summary>
        public Company()
        {
            ClearData();
        }

        /// <summary>
        /// Always true for this year's record. The value does not depend on any field.
        /// </summary>
        public override bool Is1094ChangePossible => true;

        /// <summary>
        /// VisualId reads Ein on every access, so editing Ein changes VisualId at once, and a
        /// cleared record yields "".
        /// </summary>
        public override string VisualId => Ein;

        /// <summary>
        /// Resets every field that this class owns to its empty state. Strings become "", tri-state
        /// answers become null, and checkboxes become false. Collections such as AleMembers are
        /// not touched.
        /// </summary>
        public override void ClearData()
        {
            // Each reset goes through the wrapper's setter, so it reaches the registered store
            // exactly as an edit would. A property left out of this list would keep its previous
            // value on a reset.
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
            // null keeps "no answer" apart from an explicit false. The bool? type allows that, and
            // a plain bool would not.
            HasForeignAddresses = null;
            // This flag is declared as a plain bool, so it can only be reset to false, unlike the
            // bool? answers around it.
            IsDesignatedGovernmentEntity = false;
            IsAggregatedAleGroupMember = null;
            IsSelfInsuredEmployer = null;
            IsAuthoritativeTransmittal = null;
            AreAllEmployeesIncluded = null;
            DoStateReporting = null;
            DoStateReportingCombo = null;
            TotalNumberOfFormsFiled = "";
            // These four flags are plain bools. The two relief flags get the same false that
            // VersionOverrideProperties supplies for them.
            HasCoeQualifyingOfferMethod = false;
            HasCoeQualifyingOfferMethodTransitionRelief = false;
            HasCoeSection4980HTransitionRelief = false;
            HasCoe98PctOfferMethod = false;

            // With the AllYear strings empty and the AllYear flags false, GetAllMonthValues
            // overrides nothing. Each month then reports its own cleared state: both flags false
            // but set, both counts 0, not set and not valid, and safe harbor not set.
            AllYearMinCovOffer = false;
            AllYearFullTimeEmpCount = "";
            AllYearTotalEmpCount = "";
            AllYearAggregatedGroup = false;
            AllYearSafeHarbor = "";

            // Every month is cleared with the same five writes in the same field order as AllYear.
            // A new field added to one period needs the same addition for all thirteen here and in
            // Clone.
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

            // Dec is the last period cleared. After this line every field this class declares has
            // been written, which the constructor depends on.
            DecMinCovOffer = false;
            DecFullTimeEmpCount = "";
            DecTotalEmpCount = "";
            DecAggregatedGroup = false;
            DecSafeHarbor = "";
        }

        /// <summary>
        /// Copies EntityId and every field from another Company of this year, so the copy keeps the
        /// same identity. The cast throws InvalidCastException if original is a different Entity
        /// type, and a null original throws on the first member access.
        /// </summary>
        public override void Clone(Entity original)
        {
            var typedOriginal = (Company)original;
            // EntityId is the only copied member this class does not declare. AleMembers and
            // StateAleMemberInfos are not assigned here, so the copy keeps whatever collections it
            // already had.
            EntityId = typedOriginal.EntityId;
            CompanyName = typedOriginal.CompanyName;
            VendorApp = typedOriginal.VendorApp;
            TradeName = typedOriginal.TradeName;
            Ein = typedOriginal.Ein;
            AddressLine1 = typedOriginal.AddressLine1;
            AddressLine2 = typedOriginal.AddressLine2;
            City = typedOriginal.City;
            State = typedOriginal.State;
            Zip = typedOriginal.Zip;
            CountryCode = typedOriginal.CountryCode;
            ForeignState = typedOriginal.ForeignState;
            ForeignZip = typedOriginal.ForeignZip;
            ContactFirst = typedOriginal.ContactFirst;
            ContactMiddle = typedOriginal.ContactMiddle;
            ContactLast = typedOriginal.ContactLast;
            ContactSuffix = typedOriginal.ContactSuffix;
            ContactPhone = typedOriginal.ContactPhone;
            ContactPhoneExt = typedOriginal.ContactPhoneExt;
            ContactTitle = typedOriginal.ContactTitle;
            DgeCompanyName = typedOriginal.DgeCompanyName;
            DgeTradeName = typedOriginal.DgeTradeName;
            DgeEin = typedOriginal.DgeEin;
            DgeAddressLine1 = typedOriginal.DgeAddressLine1;
            DgeAddressLine2 = typedOriginal.DgeAddressLine2;
            DgeCity = typedOriginal.DgeCity;
            DgeState = typedOriginal.DgeState;
            DgeZip = typedOriginal.DgeZip;
            DgeContactFirstName = typedOriginal.DgeContactFirstName;
            DgeContactMiddleName = typedOriginal.DgeContactMiddleName;
            DgeContactLastName = typedOriginal.DgeContactLastName;
            DgeContactNameSuffix = typedOriginal.DgeContactNameSuffix;
            DgeContactPhone = typedOriginal.DgeContactPhone;
            DgeContactPhoneExt = typedOriginal.DgeContactPhoneExt;
            DgeCountryCode = typedOriginal.DgeCountryCode;
            DgeForeignState = typedOriginal.DgeForeignState;
            DgeForeignZip = typedOriginal.DgeForeignZip;
            // bool? answers are copied as read, so a null in the original stays null in the copy
            // and is not turned into false.
            HasForeignAddresses = typedOriginal.HasForeignAddresses;
            IsDesignatedGovernmentEntity = typedOriginal.IsDesignatedGovernmentEntity;
            IsAggregatedAleGroupMember = typedOriginal.IsAggregatedAleGroupMember;
            IsSelfInsuredEmployer = typedOriginal.IsSelfInsuredEmployer;
            IsAuthoritativeTransmittal = typedOriginal.IsAuthoritativeTransmittal;
            AreAllEmployeesIncluded = typedOriginal.AreAllEmployeesIncluded;
            DoStateReporting = typedOriginal.DoStateReporting;
            DoStateReportingCombo = typedOriginal.DoStateReportingCombo;
            TotalNumberOfFormsFiled = typedOriginal.TotalNumberOfFormsFiled;
            HasCoeQualifyingOfferMethod = typedOriginal.HasCoeQualifyingOfferMethod;
            HasCoeQualifyingOfferMethodTransitionRelief = typedOriginal.HasCoeQualifyingOfferMethodTransitionRelief;
            HasCoeSection4980HTransitionRelief = typedOriginal.HasCoeSection4980HTransitionRelief;
            HasCoe98PctOfferMethod = typedOriginal.HasCoe98PctOfferMethod;

            // The monthly fields are copied as stored strings and flags, not as the reconciled
            // results of GetAllMonthValues. The copy therefore reconciles the same way the
            // original does.
            AllYearMinCovOffer = typedOriginal.AllYearMinCovOffer;
            AllYearFullTimeEmpCount = typedOriginal.AllYearFullTimeEmpCount;
            AllYearTotalEmpCount = typedOriginal.AllYearTotalEmpCount;
            AllYearAggregatedGroup = typedOriginal.AllYearAggregatedGroup;
            AllYearSafeHarbor = typedOriginal.AllYearSafeHarbor;

            JanMinCovOffer = typedOriginal.JanMinCovOffer;
            JanFullTimeEmpCount = typedOriginal.JanFullTimeEmpCount;
            JanTotalEmpCount = typedOriginal.JanTotalEmpCount;
            JanAggregatedGroup = typedOriginal.JanAggregatedGroup;
            JanSafeHarbor = typedOriginal.JanSafeHarbor;

            FebMinCovOffer = typedOriginal.FebMinCovOffer;
            FebFullTimeEmpCount = typedOriginal.FebFullTimeEmpCount;
            FebTotalEmpCount = typedOriginal.FebTotalEmpCount;
            FebAggregatedGroup = typedOriginal.FebAggregatedGroup;
            FebSafeHarbor = typedOriginal.FebSafeHarbor;

            MarMinCovOffer = typedOriginal.MarMinCovOffer;
            MarFullTimeEmpCount = typedOriginal.MarFullTimeEmpCount;
            MarTotalEmpCount = typedOriginal.MarTotalEmpCount;
            MarAggregatedGroup = typedOriginal.MarAggregatedGroup;
            MarSafeHarbor = typedOriginal.MarSafeHarbor;

            AprMinCovOffer = typedOriginal.AprMinCovOffer;
            AprFullTimeEmpCount = typedOriginal.AprFullTimeEmpCount;
            AprTotalEmpCount = typedOriginal.AprTotalEmpCount;
            AprAggregatedGroup = typedOriginal.AprAggregatedGroup;
            AprSafeHarbor = typedOriginal.AprSafeHarbor;

            MayMinCovOffer = typedOriginal.MayMinCovOffer;
            MayFullTimeEmpCount = typedOriginal.MayFullTimeEmpCount;
            MayTotalEmpCount = typedOriginal.MayTotalEmpCount;
            MayAggregatedGroup = typedOriginal.MayAggregatedGroup;
            MaySafeHarbor = typedOriginal.MaySafeHarbor;

            JunMinCovOffer = typedOriginal.JunMinCovOffer;
            JunFullTimeEmpCount = typedOriginal.JunFullTimeEmpCount;
            JunTotalEmpCount = typedOriginal.JunTotalEmpCount;
            JunAggregatedGroup = typedOriginal.JunAggregatedGroup;
            JunSafeHarbor = typedOriginal.JunSafeHarbor;

            JulMinCovOffer = typedOriginal.JulMinCovOffer;
            JulFullTimeEmpCount = typedOriginal.JulFullTimeEmpCount;
            JulTotalEmpCount = typedOriginal.JulTotalEmpCount;
            JulAggregatedGroup = typedOriginal.JulAggregatedGroup;
            JulSafeHarbor = typedOriginal.JulSafeHarbor;

            AugMinCovOffer = typedOriginal.AugMinCovOffer;
            AugFullTimeEmpCount = typedOriginal.AugFullTimeEmpCount;
            AugTotalEmpCount = typedOriginal.AugTotalEmpCount;
            AugAggregatedGroup = typedOriginal.AugAggregatedGroup;
            AugSafeHarbor = typedOriginal.AugSafeHarbor;

            SepMinCovOffer = typedOriginal.SepMinCovOffer;
            SepFullTimeEmpCount = typedOriginal.SepFullTimeEmpCount;
            SepTotalEmpCount = typedOriginal.SepTotalEmpCount;
            SepAggregatedGroup = typedOriginal.SepAggregatedGroup;
            SepSafeHarbor = typedOriginal.SepSafeHarbor;

            OctMinCovOffer = typedOriginal.OctMinCovOffer;
            OctFullTimeEmpCount = typedOriginal.OctFullTimeEmpCount;
            OctTotalEmpCount = typedOriginal.OctTotalEmpCount;
            OctAggregatedGroup = typedOriginal.OctAggregatedGroup;
            OctSafeHarbor = typedOriginal.OctSafeHarbor;

            NovMinCovOffer = typedOriginal.NovMinCovOffer;
            NovFullTimeEmpCount = typedOriginal.NovFullTimeEmpCount;
            NovTotalEmpCount = typedOriginal.NovTotalEmpCount;
            NovAggregatedGroup = typedOriginal.NovAggregatedGroup;
            NovSafeHarbor = typedOriginal.NovSafeHarbor;

            // Dec is the last group copied. Every wrapper declared above has a matching copy line,
            // so no field of the original is dropped.
            DecMinCovOffer = typedOriginal.DecMinCovOffer;
            DecFullTimeEmpCount = typedOriginal.DecFullTimeEmpCount;
            DecTotalEmpCount = typedOriginal.DecTotalEmpCount;
            DecAggregatedGroup = typedOriginal.DecAggregatedGroup;
            DecSafeHarbor = typedOriginal.DecSafeHarbor;
        }

        /// <summary>
        /// Returns true as soon as one AleMembers entry has at least one validation error. An empty
        /// collection gives false, and Enumerable.Any throws ArgumentNullException if AleMembers is
        /// null.
        /// </summary>
        public bool HasAleMemberError()
        {
            // Any stops at the first match, so entries after the first one with errors are not
            // examined.
            return AleMembers.Any(ale => ale.PropertyValidationErrors.Count > 0);
        }

        /// <summary>
        /// Applies the same test to StateAleMemberInfos: true when any entry has one or more
        /// validation errors, false when the collection is empty.
        /// </summary>
        public bool HasStateAleMemberInfoError()
        {
            return StateAleMemberInfos.Any(cs => cs.PropertyValidationErrors.Count > 0);
        }

        /// <summary>
        /// Builds a snapshot of all thirteen periods. AllYear is read once and kept as read, and
        /// each month is read fresh and reconciled against that same AllYear object. Example:
        /// AllYearFullTimeEmpCount "40" and JanFullTimeEmpCount "35" give both AllYear and Jan a
        /// valid count of 40.
        /// </summary>
        public CompanyAllMonthValues GetAllMonthValues()
        {
            var result = new CompanyAllMonthValues();
            // AllYear has to be read before any month, because each reconcile call takes it as its
            // input.
            var allYearValues = getMonthValues("AllYear");
            // result.AllYear holds the unreconciled AllYear values, so a caller can still see
            // which values were entered for the whole year.
            result.AllYear = allYearValues;
            // Months are passed as the same three-letter prefixes that the property names use. A
            // different spelling would build names that match no property.
            result.Jan = getReconciledMonthValues(allYearValues, "Jan");
            result.Feb = getReconciledMonthValues(allYearValues, "Feb");
            result.Mar = getReconciledMonthValues(allYearValues, "Mar");
            result.Apr = getReconciledMonthValues(allYearValues, "Apr");
            result.May = getReconciledMonthValues(allYearValues, "May");
            result.Jun = getReconciledMonthValues(allYearValues, "Jun");
            result.Jul = getReconciledMonthValues(allYearValues, "Jul");
            result.Aug = getReconciledMonthValues(allYearValues, "Aug");
            result.Sep = getReconciledMonthValues(allYearValues, "Sep");
            result.Oct = getReconciledMonthValues(allYearValues, "Oct");
            result.Nov = getReconciledMonthValues(allYearValues, "Nov");
            result.Dec = getReconciledMonthValues(allYearValues, "Dec");

            return result;
        }

        /// <summary>
        /// Starts from the month's own values and swaps in an AllYear part only where AllYear has
        /// something to give: the two flags only when true, and the counts and safe harbor whenever
        /// they are set. Nothing moves from a month into AllYear.
        /// </summary>
        private CompanyAllMonthValues.MonthValues getReconciledMonthValues(CompanyAllMonthValues.MonthValues allYearValues, string monthAbbr)
        {
            var domMonthValues = getMonthValues(monthAbbr);
            // getMonthValues always marks MinCovOffer as set, so this test depends only on the
            // AllYear value. AllYear true forces the month to true, while AllYear false leaves the
            // month's own value. Example: AllYear false with Jun true keeps Jun true.
            if (allYearValues.MinCovOffer.IsSet && allYearValues.MinCovOffer.Value)
            {
                domMonthValues.MinCovOffer = allYearValues.MinCovOffer;
            }

            // A count is set whenever its string was non-empty, whether or not it parsed. An
            // unparsable AllYear count such as "abc" therefore replaces a valid month count, and
            // the month reports 0, set, not valid.
            if (allYearValues.FullTimeEmpCount.IsSet)
            {
                domMonthValues.FullTimeEmpCount = allYearValues.FullTimeEmpCount;
            }

            // The total count follows the same rule: AllYearTotalEmpCount "120" makes every month
            // report 120, whatever the month's own entry was.
            if (allYearValues.TotalEmpCount.IsSet)
            {
                domMonthValues.TotalEmpCount = allYearValues.TotalEmpCount;
            }

            // AggregatedGroup follows the MinCovOffer rule: an AllYear true marks every month
            // true, and an AllYear false never clears a month.
            if (allYearValues.AggregatedGroup.IsSet && allYearValues.AggregatedGroup.Value)
            {
                domMonthValues.AggregatedGroup = allYearValues.AggregatedGroup;
            }

            // Safe harbor is set only when its text is non-empty. An AllYear value therefore
            // replaces every month's value, and an empty AllYear leaves each month's value as it
            // was.
            if (allYearValues.SafeHarbor.IsSet)
            {
                domMonthValues.SafeHarbor = allYearValues.SafeHarbor;
            }

            // Month on the returned object is still the month's abbreviation, because only the
            // five value parts are swapped.
            return domMonthValues;
        }

        /// <summary>
        /// Reads the five fields of one period by appending fixed suffixes to the prefix. For
        /// example, "Mar" gives MarMinCovOffer, MarFullTimeEmpCount, MarTotalEmpCount,
        /// MarAggregatedGroup and MarSafeHarbor. Each value is wrapped in an object with IsSet, and
        /// the counts also carry IsValid. The reads go by name, so these suffixes must stay in step
        /// with the registered property names.
        /// </summary>
        private CompanyAllMonthValues.MonthValues getMonthValues(string monthAbbr)
        {
            // All five reads pass the same second argument, true. The type argument matches each
            // property's registered type: bool for the two flags and string for the other three.
            var domMinCovOffer = Get<bool>($"{monthAbbr}MinCovOffer", true);
            var domFullTimeEmpCount = Get<string>($"{monthAbbr}FullTimeEmpCount", true);
            var domTotalEmpCount = Get<string>($"{monthAbbr}TotalEmpCount", true);
            var domAggregatedGroup = Get<bool>($"{monthAbbr}AggregatedGroup", true);
            var domSafeHarbor = Get<string>($"{monthAbbr}SafeHarbor", true);
            // Both flags are marked set unconditionally, since a bool always has a value. Safe
            // harbor is set only for non-empty text, so null and "" both mean unset, while Value
            // keeps the raw text.
            var monthValues = new CompanyAllMonthValues.MonthValues
            {
                Month = monthAbbr,
                MinCovOffer = new CompanyAllMonthValues.MinCovOffer
                {
                    Value = domMinCovOffer,
                    IsSet = true
                },
                AggregatedGroup = new CompanyAllMonthValues.AggregatedGroup
                {
                    Value = domAggregatedGroup,
                    IsSet = true
                },
                SafeHarbor = new CompanyAllMonthValues.SafeHarbor
                {
                    Value = domSafeHarbor,
                    IsSet = !string.IsNullOrEmpty(domSafeHarbor)
                }
            };
            // Parsing starts from 0, so a count that is empty or fails to parse reports Value 0.
            var domFullTimeEmpCountNum = 0;
            // IsSet depends only on the string being non-empty, before any parsing, so "abc"
            // counts as set.
            var domFullTimeEmpCountIsSet = !string.IsNullOrEmpty(domFullTimeEmpCount);
            var domFullTimeEmpCountIsValid = false;
            if (domFullTimeEmpCountIsSet)
            {
                try
                {
                    // int.TryParse with the default integer style accepts surrounding white space
                    // and a leading sign, so " 25 " gives 25 and "-3" gives -3, both valid. "2.5",
                    // "1,000" and anything outside the int range, such as "3000000000", fail and
                    // leave the number at 0.
                    if (int.TryParse(domFullTimeEmpCount, out domFullTimeEmpCountNum))
                    {
                        domFullTimeEmpCountIsSet = true;
                        domFullTimeEmpCountIsValid = true;
                    }
                }
                catch
                {
                }
            }

            // Worked cases: "" gives 0, not set, not valid; "abc" gives 0, set, not valid; "48"
            // gives 48, set, valid.
            monthValues.FullTimeEmpCount = new CompanyAllMonthValues.FullTimeEmpCount
            {
                Value = domFullTimeEmpCountNum,
                IsSet = domFullTimeEmpCountIsSet,
                IsValid = domFullTimeEmpCountIsValid
            };
            // The total count goes through the same steps as the full-time count, using its own
            // locals so the two results never mix.
            var domTotalEmpCountNum = 0;
            var domTotalEmpCountIsSet = !string.IsNullOrEmpty(domTotalEmpCount);
            var domTotalEmpCountIsValid = false;
            if (domTotalEmpCountIsSet)
            {
                try
                {
                    if (int.TryParse(domTotalEmpCount, out domTotalEmpCountNum))
                    {
                        domTotalEmpCountIsSet = true;
                        domTotalEmpCountIsValid = true;
                    }
                }
                catch
                {
                }
            }

            // Value, IsSet and IsValid travel together, so callers can tell an empty entry (IsSet
            // false) from bad text (IsSet true, IsValid false), even though both carry Value 0.
            monthValues.TotalEmpCount = new CompanyAllMonthValues.TotalEmpCount
            {
                Value = domTotalEmpCountNum,
                IsSet = domTotalEmpCountIsSet,
                IsValid = domTotalEmpCountIsValid
            };

            // The returned object is built fresh on each call, so GetAllMonthValues can replace
            // its parts without affecting any other period's result.
            return monthValues;
        }

        /// <summary>
        /// Static readonly fields are initialized before any instance is created, so these
        /// registrations are complete before the constructor's ClearData uses them, even though
        /// they sit at the end of the class.
        /// </summary>
        public static readonly DependencyProperty CompanyNameProperty = RegisterProperty("CompanyName", typeof(string), typeof(Company));
        /// <summary>
        /// The string passed to RegisterProperty is the name that getMonthValues builds and that
        /// VersionOverrideProperties uses as a key. Renaming a wrapper without renaming this string
        /// would split the two apart.
        /// </summary>
        public static readonly DependencyProperty VendorAppProperty = RegisterProperty("VendorApp", typeof(string), typeof(Company));
        public static readonly DependencyProperty TradeNameProperty = RegisterProperty("TradeName", typeof(string), typeof(Company));
        public static readonly DependencyProperty EinProperty = RegisterProperty("Ein", typeof(string), typeof(Company));
        public static readonly DependencyProperty AddressLine1Property = RegisterProperty("AddressLine1", typeof(string), typeof(Company));
        public static readonly DependencyProperty AddressLine2Property = RegisterProperty("AddressLine2", typeof(string), typeof(Company));
        public static readonly DependencyProperty CityProperty = RegisterProperty("City", typeof(string), typeof(Company));
        public static readonly DependencyProperty StateProperty = RegisterProperty("State", typeof(string), typeof(Company));
        public static readonly DependencyProperty ZipProperty = RegisterProperty("Zip", typeof(string), typeof(Company));
        public static readonly DependencyProperty CountryCodeProperty = RegisterProperty("CountryCode", typeof(string), typeof(Company));
        public static readonly DependencyProperty ForeignStateProperty = RegisterProperty("ForeignState", typeof(string), typeof(Company));
        public static readonly DependencyProperty ForeignZipProperty = RegisterProperty("ForeignZip", typeof(string), typeof(Company));
        public static readonly DependencyProperty ContactTitleProperty = RegisterProperty("ContactTitle", typeof(string), typeof(Company));
        public static readonly DependencyProperty ContactFirstProperty = RegisterProperty("ContactFirst", typeof(string), typeof(Company));
        public static readonly DependencyProperty ContactMiddleProperty = RegisterProperty("ContactMiddle", typeof(string), typeof(Company));
        public static readonly DependencyProperty ContactLastProperty = RegisterProperty("ContactLast", typeof(string), typeof(Company));
        public static readonly DependencyProperty ContactSuffixProperty = RegisterProperty("ContactSuffix", typeof(string), typeof(Company));
        public static readonly DependencyProperty ContactPhoneProperty = RegisterProperty("ContactPhone", typeof(string), typeof(Company));
        public static readonly DependencyProperty ContactPhoneExtProperty = RegisterProperty("ContactPhoneExt", typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeCompanyNameProperty = RegisterProperty("DgeCompanyName", typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeTradeNameProperty = RegisterProperty("DgeTradeName", typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeEinProperty = RegisterProperty("DgeEin", typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeAddressLine1Property = RegisterProperty("DgeAddressLine1", typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeAddressLine2Property = RegisterProperty("DgeAddressLine2", typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeCityProperty = RegisterProperty("DgeCity", typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeStateProperty = RegisterProperty("DgeState", typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeZipProperty = RegisterProperty("DgeZip", typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeContactFirstNameProperty = RegisterProperty("DgeContactFirstName", typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeContactMiddleNameProperty = RegisterProperty("DgeContactMiddleName", typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeContactLastNameProperty = RegisterProperty("DgeContactLastName", typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeContactNameSuffixProperty = RegisterProperty("DgeContactNameSuffix", typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeContactPhoneProperty = RegisterProperty("DgeContactPhone", typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeContactPhoneExtProperty = RegisterProperty("DgeContactPhoneExt", typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeCountryCodeProperty = RegisterProperty("DgeCountryCode", typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeForeignStateProperty = RegisterProperty("DgeForeignState", typeof(string), typeof(Company));
        public static readonly DependencyProperty DgeForeignZipProperty = RegisterProperty("DgeForeignZip", typeof(string), typeof(Company));
        /// <summary>
        /// The registered type must agree with the wrapper's cast: typeof(bool?) for the tri-state
        /// answers, which may hold null, and typeof(bool) for the plain flags.
        /// </summary>
        public static readonly DependencyProperty HasForeignAddressesProperty = RegisterProperty("HasForeignAddresses", typeof(bool?), typeof(Company));
        /// <summary>
        /// This one is registered as plain bool, matching the (bool) cast in its wrapper and the
        /// false that ClearData writes.
        /// </summary>
        public static readonly DependencyProperty IsDesignatedGovernmentEntityProperty = RegisterProperty("IsDesignatedGovernmentEntity", typeof(bool), typeof(Company));
        public static readonly DependencyProperty IsAggregatedAleGroupMemberProperty = RegisterProperty("IsAggregatedAleGroupMember", typeof(bool?), typeof(Company));
        public static readonly DependencyProperty IsSelfInsuredEmployerProperty = RegisterProperty("IsSelfInsuredEmployer", typeof(bool?), typeof(Company));
        public static readonly DependencyProperty IsAuthoritativeTransmittalProperty = RegisterProperty("IsAuthoritativeTransmittal", typeof(bool?), typeof(Company));
        public static readonly DependencyProperty AreAllEmployeesIncludedProperty = RegisterProperty("AreAllEmployeesIncluded", typeof(bool?), typeof(Company));
        public static readonly DependencyProperty TotalNumberOfFormsFiledProperty = RegisterProperty("TotalNumberOfFormsFiled", typeof(string), typeof(Company));
        public static readonly DependencyProperty HasCoeQualifyingOfferMethodProperty = RegisterProperty("HasCoeQualifyingOfferMethod", typeof(bool), typeof(Company));
        /// <summary>
        /// These two names are the exact keys used in VersionOverrideProperties, so the override
        /// values reach these registered fields.
        /// </summary>
        public static readonly DependencyProperty HasCoeQualifyingOfferMethodTransitionReliefProperty = RegisterProperty("HasCoeQualifyingOfferMethodTransitionRelief", typeof(bool), typeof(Company));
        public static readonly DependencyProperty HasCoeSection4980HTransitionReliefProperty = RegisterProperty("HasCoeSection4980HTransitionRelief", typeof(bool), typeof(Company));
        public static readonly DependencyProperty HasCoe98PctOfferMethodProperty = RegisterProperty("HasCoe98PctOfferMethod", typeof(bool), typeof(Company));
        public static readonly DependencyProperty DoStateReportingProperty = RegisterProperty("DoStateReporting", typeof(bool?), typeof(Company));
        public static readonly DependencyProperty DoStateReportingComboProperty = RegisterProperty("DoStateReportingCombo", typeof(bool?), typeof(Company));
        /// <summary>
        /// From here the registrations run in groups of five per period, AllYear first and then Jan
        /// to Dec. Each group has the types bool, string, string, bool, string, which is what
        /// getMonthValues requests for the same names.
        /// </summary>
        public static readonly DependencyProperty AllYearMinCovOfferProperty = RegisterProperty("AllYearMinCovOffer", typeof(bool), typeof(Company));
        public static readonly DependencyProperty AllYearFullTimeEmpCountProperty = RegisterProperty("AllYearFullTimeEmpCount", typeof(string), typeof(Company));
        public static readonly DependencyProperty AllYearTotalEmpCountProperty = RegisterProperty("AllYearTotalEmpCount", typeof(string), typeof(Company));
        public static readonly DependencyProperty AllYearAggregatedGroupProperty = RegisterProperty("AllYearAggregatedGroup", typeof(bool), typeof(Company));
        public static readonly DependencyProperty AllYearSafeHarborProperty = RegisterProperty("AllYearSafeHarbor", typeof(string), typeof(Company));
        /// <summary>
        /// Jan's group starts the monthly registrations. Its prefix is the one GetAllMonthValues
        /// passes first after AllYear.
        /// </summary>
        public static readonly DependencyProperty JanMinCovOfferProperty = RegisterProperty("JanMinCovOffer", typeof(bool), typeof(Company));
        public static readonly DependencyProperty JanFullTimeEmpCountProperty = RegisterProperty("JanFullTimeEmpCount", typeof(string), typeof(Company));
        public static readonly DependencyProperty JanTotalEmpCountProperty = RegisterProperty("JanTotalEmpCount", typeof(string), typeof(Company));
        public static readonly DependencyProperty JanAggregatedGroupProperty = RegisterProperty("JanAggregatedGroup", typeof(bool), typeof(Company));
        public static readonly DependencyProperty JanSafeHarborProperty = RegisterProperty("JanSafeHarbor", typeof(string), typeof(Company));
        public static readonly DependencyProperty FebMinCovOfferProperty = RegisterProperty("FebMinCovOffer", typeof(bool), typeof(Company));
        public static readonly DependencyProperty FebFullTimeEmpCountProperty = RegisterProperty("FebFullTimeEmpCount", typeof(string), typeof(Company));
        public static readonly DependencyProperty FebTotalEmpCountProperty = RegisterProperty("FebTotalEmpCount", typeof(string), typeof(Company));
        public static readonly DependencyProperty FebAggregatedGroupProperty = RegisterProperty("FebAggregatedGroup", typeof(bool), typeof(Company));
        public static readonly DependencyProperty FebSafeHarborProperty = RegisterProperty("FebSafeHarbor", typeof(string), typeof(Company));
        public static readonly DependencyProperty MarMinCovOfferProperty = RegisterProperty("MarMinCovOffer", typeof(bool), typeof(Company));
        public static readonly DependencyProperty MarFullTimeEmpCountProperty = RegisterProperty("MarFullTimeEmpCount", typeof(string), typeof(Company));
        public static readonly DependencyProperty MarTotalEmpCountProperty = RegisterProperty("MarTotalEmpCount", typeof(string), typeof(Company));
        public static readonly DependencyProperty MarAggregatedGroupProperty = RegisterProperty("MarAggregatedGroup", typeof(bool), typeof(Company));
        public static readonly DependencyProperty MarSafeHarborProperty = RegisterProperty("MarSafeHarbor", typeof(string), typeof(Company));
        public static readonly DependencyProperty AprMinCovOfferProperty = RegisterProperty("AprMinCovOffer", typeof(bool), typeof(Company));
        public static readonly DependencyProperty AprFullTimeEmpCountProperty = RegisterProperty("AprFullTimeEmpCount", typeof(string), typeof(Company));
        public static readonly DependencyProperty AprTotalEmpCountProperty = RegisterProperty("AprTotalEmpCount", typeof(string), typeof(Company));
        public static readonly DependencyProperty AprAggregatedGroupProperty = RegisterProperty("AprAggregatedGroup", typeof(bool), typeof(Company));
        public static readonly DependencyProperty AprSafeHarborProperty = RegisterProperty("AprSafeHarbor", typeof(string), typeof(Company));
        public static readonly DependencyProperty MayMinCovOfferProperty = RegisterProperty("MayMinCovOffer", typeof(bool), typeof(Company));
        public static readonly DependencyProperty MayFullTimeEmpCountProperty = RegisterProperty("MayFullTimeEmpCount", typeof(string), typeof(Company));
        public static readonly DependencyProperty MayTotalEmpCountProperty = RegisterProperty("MayTotalEmpCount", typeof(string), typeof(Company));
        public static readonly DependencyProperty MayAggregatedGroupProperty = RegisterProperty("MayAggregatedGroup", typeof(bool), typeof(Company));
        public static readonly DependencyProperty MaySafeHarborProperty = RegisterProperty("MaySafeHarbor", typeof(string), typeof(Company));
        public static readonly DependencyProperty JunMinCovOfferProperty = RegisterProperty("JunMinCovOffer", typeof(bool), typeof(Company));
        public static readonly DependencyProperty JunFullTimeEmpCountProperty = RegisterProperty("JunFullTimeEmpCount", typeof(string), typeof(Company));
        public static readonly DependencyProperty JunTotalEmpCountProperty = RegisterProperty("JunTotalEmpCount", typeof(string), typeof(Company));
        public static readonly DependencyProperty JunAggregatedGroupProperty = RegisterProperty("JunAggregatedGroup", typeof(bool), typeof(Company));
        public static readonly DependencyProperty JunSafeHarborProperty = RegisterProperty("JunSafeHarbor", typeof(string), typeof(Company));
        public static readonly DependencyProperty JulMinCovOfferProperty = RegisterProperty("JulMinCovOffer", typeof(bool), typeof(Company));
        public static readonly DependencyProperty JulFullTimeEmpCountProperty = RegisterProperty("JulFullTimeEmpCount", typeof(string), typeof(Company));
        public static readonly DependencyProperty JulTotalEmpCountProperty = RegisterProperty("JulTotalEmpCount", typeof(string), typeof(Company));
        public static readonly DependencyProperty JulAggregatedGroupProperty = RegisterProperty("JulAggregatedGroup", typeof(bool), typeof(Company));
        public static readonly DependencyProperty JulSafeHarborProperty = RegisterProperty("JulSafeHarbor", typeof(string), typeof(Company));
        public static readonly DependencyProperty AugMinCovOfferProperty = RegisterProperty("AugMinCovOffer", typeof(bool), typeof(Company));
        public static readonly DependencyProperty AugFullTimeEmpCountProperty = RegisterProperty("AugFullTimeEmpCount", typeof(string), typeof(Company));
        public static readonly DependencyProperty AugTotalEmpCountProperty = RegisterProperty("AugTotalEmpCount", typeof(string), typeof(Company));
        public static readonly DependencyProperty AugAggregatedGroupProperty = RegisterProperty("AugAggregatedGroup", typeof(bool), typeof(Company));
        public static readonly DependencyProperty AugSafeHarborProperty = RegisterProperty("AugSafeHarbor", typeof(string), typeof(Company));
        public static readonly DependencyProperty SepMinCovOfferProperty = RegisterProperty("SepMinCovOffer", typeof(bool), typeof(Company));
        public static readonly DependencyProperty SepFullTimeEmpCountProperty = RegisterProperty("SepFullTimeEmpCount", typeof(string), typeof(Company));
        public static readonly DependencyProperty SepTotalEmpCountProperty = RegisterProperty("SepTotalEmpCount", typeof(string), typeof(Company));
        public static readonly DependencyProperty SepAggregatedGroupProperty = RegisterProperty("SepAggregatedGroup", typeof(bool), typeof(Company));
        public static readonly DependencyProperty SepSafeHarborProperty = RegisterProperty("SepSafeHarbor", typeof(string), typeof(Company));
        public static readonly DependencyProperty OctMinCovOfferProperty = RegisterProperty("OctMinCovOffer", typeof(bool), typeof(Company));
        public static readonly DependencyProperty OctFullTimeEmpCountProperty = RegisterProperty("OctFullTimeEmpCount", typeof(string), typeof(Company));
        public static readonly DependencyProperty OctTotalEmpCountProperty = RegisterProperty("OctTotalEmpCount", typeof(string), typeof(Company));
        public static readonly DependencyProperty OctAggregatedGroupProperty = RegisterProperty("OctAggregatedGroup", typeof(bool), typeof(Company));
        public static readonly DependencyProperty OctSafeHarborProperty = RegisterProperty("OctSafeHarbor", typeof(string), typeof(Company));
        public static readonly DependencyProperty NovMinCovOfferProperty = RegisterProperty("NovMinCovOffer", typeof(bool), typeof(Company));
        public static readonly DependencyProperty NovFullTimeEmpCountProperty = RegisterProperty("NovFullTimeEmpCount", typeof(string), typeof(Company));
        public static readonly DependencyProperty NovTotalEmpCountProperty = RegisterProperty("NovTotalEmpCount", typeof(string), typeof(Company));
        public static readonly DependencyProperty NovAggregatedGroupProperty = RegisterProperty("NovAggregatedGroup", typeof(bool), typeof(Company));
        public static readonly DependencyProperty NovSafeHarborProperty = RegisterProperty("NovSafeHarbor", typeof(string), typeof(Company));
        public static readonly DependencyProperty DecMinCovOfferProperty = RegisterProperty("DecMinCovOffer", typeof(bool), typeof(Company));
        public static readonly DependencyProperty DecFullTimeEmpCountProperty = RegisterProperty("DecFullTimeEmpCount", typeof(string), typeof(Company));
        public static readonly DependencyProperty DecTotalEmpCountProperty = RegisterProperty("DecTotalEmpCount", typeof(string), typeof(Company));
        public static readonly DependencyProperty DecAggregatedGroupProperty = RegisterProperty("DecAggregatedGroup", typeof(bool), typeof(Company));
        /// <summary>
        /// DecSafeHarbor closes the 65 per-period registrations: thirteen periods with five fields
        /// each.
        /// </summary>
        public static readonly DependencyProperty DecSafeHarborProperty = RegisterProperty("DecSafeHarbor", typeof(string), typeof(Company));
    }
}
