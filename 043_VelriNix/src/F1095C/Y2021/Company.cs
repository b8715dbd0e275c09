/*
 * Stores one company's name, identifier, address and contact text, a number of yes/no flags, and
 * an AllYear block plus twelve month blocks of five values each, all as WPF dependency properties
 * with plain wrappers that read and write through GetValue and SetValue. The constructor runs
 * ClearData so a new instance starts from empty strings, false and null, and Clone copies the
 * declared properties and EntityId from another Company. GetAllMonthValues is the main reader. It
 * fetches each period's values by composed property name through Get and parses the two count
 * strings into integers carrying IsSet and IsValid flags. It then lets set AllYear values replace
 * each month's own. A static dictionary lists some property names with values, and two checks
 * report whether any linked item carries validation errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace VelriNix.F1095C.Y2021
{
    /// <summary>
    /// Overrides ClearData, Clone, VisualId and Is1094ChangePossible. AleMembers,
    /// StateAleMemberInfos, EntityId, RegisterProperty and Get are used below but are not declared
    /// in this class.
    /// </summary>
    public class Company : Prototypes.Company
    {
        /// <summary>
        /// Each read of this property builds a fresh dictionary, so a caller can change the one it
        /// receives without affecting later reads or other callers. The keys are the names given to
        /// RegisterProperty for the two transition-relief flags and for the thirteen safe-harbor
        /// strings (AllYear plus Jan through Dec). The values are false for the flags and an empty
        /// string for each safe-harbor entry, the same values ClearData assigns to those
        /// properties. An empty safe-harbor string is exactly what getMonthValues reports as not
        /// set.
        /// </summary>
        public static Dictionary<string, object> VersionOverrideProperties
        {
            get
            {
                // The keys are plain strings, so the compiler does not check them against the
                // registered names. A misspelled or stale key would no longer name any property of
                // this class, so renaming one of these properties means changing its key here as
                // well.
                return new Dictionary<string, object>
                {
                    {"HasCoeQualifyingOfferMethodTransitionRelief", false},
                    {"HasCoeSection4980HTransitionRelief", false},
                    {
                        "AllYearSafeHarbor",
                        ""
                    },
                    {
                        "JanSafeHarbor",
                        ""
                    },
                    {
                        "FebSafeHarbor",
                        ""
                    },
                    {
                        "MarSafeHarbor",
                        ""
                    },
                    {
                        "AprSafeHarbor",
                        ""
                    },
                    {
                        "MaySafeHarbor",
                        ""
                    },
                    {
                        "JunSafeHarbor",
                        ""
                    },
                    {
                        "JulSafeHarbor",
                        ""
                    },
                    {
                        "AugSafeHarbor",
                        ""
                    },
                    {
                        "SepSafeHarbor",
                        ""
                    },
                    {
                        "OctSafeHarbor",
                        ""
                    },
                    {
                        "NovSafeHarbor",
                        ""
                    },
                    {
                        "DecSafeHarbor",
                        ""
                    }
                };
            }
        }
        /// <summary>
        /// Each dependency property below follows one pattern: a static field registered once for
        /// the Company type through RegisterProperty with a name and a value type, plus an instance
        /// wrapper whose getter casts GetValue and whose setter passes straight to SetValue. The
        /// registered name and the wrapper name are kept identical, and getMonthValues and
        /// VersionOverrideProperties build or list those same strings.
        /// </summary>
        public static readonly DependencyProperty CompanyNameProperty = RegisterProperty("CompanyName", typeof(string), typeof(Company));
        /// <summary>
        /// The getter's cast means the stored value must be a string or null. The wrapper adds no
        /// trimming, length or format check, so it accepts any string, including an empty one.
        /// </summary>
        public string CompanyName
        {
            get { return (string)GetValue(CompanyNameProperty); }
            set { SetValue(CompanyNameProperty, value); }
        }

        /// <summary>
        /// VendorApp is cleared and copied like the other text fields, but nothing in this class
        /// reads it for any calculation.
        /// </summary>
        public static readonly DependencyProperty VendorAppProperty = RegisterProperty("VendorApp", typeof(string), typeof(Company));
        public string VendorApp
        {
            get { return (string)GetValue(VendorAppProperty); }
            set { SetValue(VendorAppProperty, value); }
        }

        public static readonly DependencyProperty TradeNameProperty = RegisterProperty("TradeName", typeof(string), typeof(Company));
        public string TradeName
        {
            get { return (string)GetValue(TradeNameProperty); }
            set { SetValue(TradeNameProperty, value); }
        }

        /// <summary>
        /// Ein is also what VisualId returns. After construction or ClearData, the record's visual
        /// identifier is an empty string until Ein is assigned.
        /// </summary>
        public static readonly DependencyProperty EinProperty = RegisterProperty("Ein", typeof(string), typeof(Company));
        public string Ein
        {
            get { return (string)GetValue(EinProperty); }
            set { SetValue(EinProperty, value); }
        }

        /// <summary>
        /// The address lines, City, State and Zip are separate free-text strings. This class never
        /// joins or checks them, and ClearData sets each to an empty string rather than null.
        /// </summary>
        public static readonly DependencyProperty AddressLine1Property = RegisterProperty("AddressLine1", typeof(string), typeof(Company));
        public string AddressLine1
        {
            get { return (string)GetValue(AddressLine1Property); }
            set { SetValue(AddressLine1Property, value); }
        }

        public static readonly DependencyProperty AddressLine2Property = RegisterProperty("AddressLine2", typeof(string), typeof(Company));
        public string AddressLine2
        {
            get { return (string)GetValue(AddressLine2Property); }
            set { SetValue(AddressLine2Property, value); }
        }

        public static readonly DependencyProperty CityProperty = RegisterProperty("City", typeof(string), typeof(Company));
        public string City
        {
            get { return (string)GetValue(CityProperty); }
            set { SetValue(CityProperty, value); }
        }

        public static readonly DependencyProperty StateProperty = RegisterProperty("State", typeof(string), typeof(Company));
        public string State
        {
            get { return (string)GetValue(StateProperty); }
            set { SetValue(StateProperty, value); }
        }

        public static readonly DependencyProperty ZipProperty = RegisterProperty("Zip", typeof(string), typeof(Company));
        public string Zip
        {
            get { return (string)GetValue(ZipProperty); }
            set { SetValue(ZipProperty, value); }
        }

        public static readonly DependencyProperty CountryCodeProperty = RegisterProperty("CountryCode", typeof(string), typeof(Company));
        public string CountryCode
        {
            get { return (string)GetValue(CountryCodeProperty); }
            set { SetValue(CountryCodeProperty, value); }
        }

        /// <summary>
        /// ForeignState and ForeignZip sit beside State and Zip instead of replacing them. This
        /// class keeps both sets at once and never picks one based on CountryCode or
        /// HasForeignAddresses.
        /// </summary>
        public static readonly DependencyProperty ForeignStateProperty = RegisterProperty("ForeignState", typeof(string), typeof(Company));
        public string ForeignState
        {
            get { return (string)GetValue(ForeignStateProperty); }
            set { SetValue(ForeignStateProperty, value); }
        }

        public static readonly DependencyProperty ForeignZipProperty = RegisterProperty("ForeignZip", typeof(string), typeof(Company));
        public string ForeignZip
        {
            get { return (string)GetValue(ForeignZipProperty); }
            set { SetValue(ForeignZipProperty, value); }
        }

        /// <summary>
        /// ContactTitle is declared before the name fields, but ClearData and Clone handle it after
        /// ContactPhoneExt. Each of those assignments stands alone, so the differing order has no
        /// effect on the result.
        /// </summary>
        public static readonly DependencyProperty ContactTitleProperty = RegisterProperty("ContactTitle", typeof(string), typeof(Company));
        public string ContactTitle
        {
            get { return (string)GetValue(ContactTitleProperty); }
            set { SetValue(ContactTitleProperty, value); }
        }

        public static readonly DependencyProperty ContactFirstProperty = RegisterProperty("ContactFirst", typeof(string), typeof(Company));
        public string ContactFirst
        {
            get { return (string)GetValue(ContactFirstProperty); }
            set { SetValue(ContactFirstProperty, value); }
        }

        public static readonly DependencyProperty ContactMiddleProperty = RegisterProperty("ContactMiddle", typeof(string), typeof(Company));
        public string ContactMiddle
        {
            get { return (string)GetValue(ContactMiddleProperty); }
            set { SetValue(ContactMiddleProperty, value); }
        }

        public static readonly DependencyProperty ContactLastProperty = RegisterProperty("ContactLast", typeof(string), typeof(Company));
        public string ContactLast
        {
            get { return (string)GetValue(ContactLastProperty); }
            set { SetValue(ContactLastProperty, value); }
        }

        public static readonly DependencyProperty ContactSuffixProperty = RegisterProperty("ContactSuffix", typeof(string), typeof(Company));
        public string ContactSuffix
        {
            get { return (string)GetValue(ContactSuffixProperty); }
            set { SetValue(ContactSuffixProperty, value); }
        }

        /// <summary>
        /// ContactPhone and ContactPhoneExt are plain strings with no digit or length rule here. An
        /// extension can be stored without a phone number, and the reverse.
        /// </summary>
        public static readonly DependencyProperty ContactPhoneProperty = RegisterProperty("ContactPhone", typeof(string), typeof(Company));
        public string ContactPhone
        {
            get { return (string)GetValue(ContactPhoneProperty); }
            set { SetValue(ContactPhoneProperty, value); }
        }

        public static readonly DependencyProperty ContactPhoneExtProperty = RegisterProperty("ContactPhoneExt", typeof(string), typeof(Company));
        public string ContactPhoneExt
        {
            get { return (string)GetValue(ContactPhoneExtProperty); }
            set { SetValue(ContactPhoneExtProperty, value); }
        }

        /// <summary>
        /// The Dge-prefixed fields form a second, self-contained set of name, Ein, address and
        /// contact values. Nothing in this class copies between this set and the company's own
        /// fields or ties the set to IsDesignatedGovernmentEntity. Nothing here requires one set to
        /// be filled when the other is.
        /// </summary>
        public static readonly DependencyProperty DgeCompanyNameProperty = RegisterProperty("DgeCompanyName", typeof(string), typeof(Company));
        public string DgeCompanyName
        {
            get { return (string)GetValue(DgeCompanyNameProperty); }
            set { SetValue(DgeCompanyNameProperty, value); }
        }

        public static readonly DependencyProperty DgeTradeNameProperty = RegisterProperty("DgeTradeName", typeof(string), typeof(Company));
        public string DgeTradeName
        {
            get { return (string)GetValue(DgeTradeNameProperty); }
            set { SetValue(DgeTradeNameProperty, value); }
        }

        public static readonly DependencyProperty DgeEinProperty = RegisterProperty("DgeEin", typeof(string), typeof(Company));
        public string DgeEin
        {
            get { return (string)GetValue(DgeEinProperty); }
            set { SetValue(DgeEinProperty, value); }
        }

        public static readonly DependencyProperty DgeAddressLine1Property = RegisterProperty("DgeAddressLine1", typeof(string), typeof(Company));
        public string DgeAddressLine1
        {
            get { return (string)GetValue(DgeAddressLine1Property); }
            set { SetValue(DgeAddressLine1Property, value); }
        }

        public static readonly DependencyProperty DgeAddressLine2Property = RegisterProperty("DgeAddressLine2", typeof(string), typeof(Company));
        public string DgeAddressLine2
        {
            get { return (string)GetValue(DgeAddressLine2Property); }
            set { SetValue(DgeAddressLine2Property, value); }
        }

        public static readonly DependencyProperty DgeCityProperty = RegisterProperty("DgeCity", typeof(string), typeof(Company));
        public string DgeCity
        {
            get { return (string)GetValue(DgeCityProperty); }
            set { SetValue(DgeCityProperty, value); }
        }

        public static readonly DependencyProperty DgeStateProperty = RegisterProperty("DgeState", typeof(string), typeof(Company));
        public string DgeState
        {
            get { return (string)GetValue(DgeStateProperty); }
            set { SetValue(DgeStateProperty, value); }
        }

        public static readonly DependencyProperty DgeZipProperty = RegisterProperty("DgeZip", typeof(string), typeof(Company));
        public string DgeZip
        {
            get { return (string)GetValue(DgeZipProperty); }
            set { SetValue(DgeZipProperty, value); }
        }

        /// <summary>
        /// The Dge contact fields are named FirstName, MiddleName, LastName and NameSuffix, unlike
        /// ContactFirst, ContactMiddle, ContactLast and ContactSuffix above. Code that maps one set
        /// onto the other by name has to allow for the difference.
        /// </summary>
        public static readonly DependencyProperty DgeContactFirstNameProperty = RegisterProperty("DgeContactFirstName", typeof(string), typeof(Company));
        public string DgeContactFirstName
        {
            get { return (string)GetValue(DgeContactFirstNameProperty); }
            set { SetValue(DgeContactFirstNameProperty, value); }
        }

        public static readonly DependencyProperty DgeContactMiddleNameProperty = RegisterProperty("DgeContactMiddleName", typeof(string), typeof(Company));
        public string DgeContactMiddleName
        {
            get { return (string)GetValue(DgeContactMiddleNameProperty); }
            set { SetValue(DgeContactMiddleNameProperty, value); }
        }

        public static readonly DependencyProperty DgeContactLastNameProperty = RegisterProperty("DgeContactLastName", typeof(string), typeof(Company));
        public string DgeContactLastName
        {
            get { return (string)GetValue(DgeContactLastNameProperty); }
            set { SetValue(DgeContactLastNameProperty, value); }
        }

        public static readonly DependencyProperty DgeContactNameSuffixProperty = RegisterProperty("DgeContactNameSuffix", typeof(string), typeof(Company));
        public string DgeContactNameSuffix
        {
            get { return (string)GetValue(DgeContactNameSuffixProperty); }
            set { SetValue(DgeContactNameSuffixProperty, value); }
        }

        public static readonly DependencyProperty DgeContactPhoneProperty = RegisterProperty("DgeContactPhone", typeof(string), typeof(Company));
        public string DgeContactPhone
        {
            get { return (string)GetValue(DgeContactPhoneProperty); }
            set { SetValue(DgeContactPhoneProperty, value); }
        }

        public static readonly DependencyProperty DgeContactPhoneExtProperty = RegisterProperty("DgeContactPhoneExt", typeof(string), typeof(Company));
        public string DgeContactPhoneExt
        {
            get { return (string)GetValue(DgeContactPhoneExtProperty); }
            set { SetValue(DgeContactPhoneExtProperty, value); }
        }

        /// <summary>
        /// DgeCountryCode, DgeForeignState and DgeForeignZip are declared after the Dge contact
        /// fields rather than with the Dge address, and ClearData and Clone follow the same order.
        /// </summary>
        public static readonly DependencyProperty DgeCountryCodeProperty = RegisterProperty("DgeCountryCode", typeof(string), typeof(Company));
        public string DgeCountryCode
        {
            get { return (string)GetValue(DgeCountryCodeProperty); }
            set { SetValue(DgeCountryCodeProperty, value); }
        }

        public static readonly DependencyProperty DgeForeignStateProperty = RegisterProperty("DgeForeignState", typeof(string), typeof(Company));
        public string DgeForeignState
        {
            get { return (string)GetValue(DgeForeignStateProperty); }
            set { SetValue(DgeForeignStateProperty, value); }
        }

        public static readonly DependencyProperty DgeForeignZipProperty = RegisterProperty("DgeForeignZip", typeof(string), typeof(Company));
        public string DgeForeignZip
        {
            get { return (string)GetValue(DgeForeignZipProperty); }
            set { SetValue(DgeForeignZipProperty, value); }
        }

        /// <summary>
        /// A nullable bool holds three states: null after ClearData, then true or false once
        /// assigned. Readers must handle null, because a comparison with true treats null the same
        /// as false.
        /// </summary>
        public static readonly DependencyProperty HasForeignAddressesProperty = RegisterProperty("HasForeignAddresses", typeof(bool?), typeof(Company));
        public bool? HasForeignAddresses
        {
            get { return (bool?)GetValue(HasForeignAddressesProperty); }
            set { SetValue(HasForeignAddressesProperty, value); }
        }

        /// <summary>
        /// Unlike the neighbouring yes/no fields this one is a plain bool, so it has no unanswered
        /// state. ClearData sets it to false, which leaves a cleared record indistinguishable from
        /// one explicitly set to false.
        /// </summary>
        public static readonly DependencyProperty IsDesignatedGovernmentEntityProperty = RegisterProperty("IsDesignatedGovernmentEntity", typeof(bool), typeof(Company));
        public bool IsDesignatedGovernmentEntity
        {
            get { return (bool)GetValue(IsDesignatedGovernmentEntityProperty); }
            set { SetValue(IsDesignatedGovernmentEntityProperty, value); }
        }

        /// <summary>
        /// IsAggregatedAleGroupMember, IsSelfInsuredEmployer, IsAuthoritativeTransmittal and
        /// AreAllEmployeesIncluded are all nullable, and ClearData resets all four to null. Clone
        /// copies them with their null state intact.
        /// </summary>
        public static readonly DependencyProperty IsAggregatedAleGroupMemberProperty = RegisterProperty("IsAggregatedAleGroupMember", typeof(bool?), typeof(Company));
        public bool? IsAggregatedAleGroupMember
        {
            get { return (bool?)GetValue(IsAggregatedAleGroupMemberProperty); }
            set { SetValue(IsAggregatedAleGroupMemberProperty, value); }
        }

        public static readonly DependencyProperty IsSelfInsuredEmployerProperty = RegisterProperty("IsSelfInsuredEmployer", typeof(bool?), typeof(Company));
        public bool? IsSelfInsuredEmployer
        {
            get { return (bool?)GetValue(IsSelfInsuredEmployerProperty); }
            set { SetValue(IsSelfInsuredEmployerProperty, value); }
        }

        public static readonly DependencyProperty IsAuthoritativeTransmittalProperty = RegisterProperty("IsAuthoritativeTransmittal", typeof(bool?), typeof(Company));
        public bool? IsAuthoritativeTransmittal
        {
            get { return (bool?)GetValue(IsAuthoritativeTransmittalProperty); }
            set { SetValue(IsAuthoritativeTransmittalProperty, value); }
        }

        public static readonly DependencyProperty AreAllEmployeesIncludedProperty = RegisterProperty("AreAllEmployeesIncluded", typeof(bool?), typeof(Company));
        public bool? AreAllEmployeesIncluded
        {
            get { return (bool?)GetValue(AreAllEmployeesIncludedProperty); }
            set { SetValue(AreAllEmployeesIncludedProperty, value); }
        }

        /// <summary>
        /// TotalNumberOfFormsFiled is held as text and, unlike the employee counts, is never parsed
        /// in this class. A non-numeric value is stored without complaint.
        /// </summary>
        public static readonly DependencyProperty TotalNumberOfFormsFiledProperty = RegisterProperty("TotalNumberOfFormsFiled", typeof(string), typeof(Company));
        public string TotalNumberOfFormsFiled
        {
            get { return (string)GetValue(TotalNumberOfFormsFiledProperty); }
            set { SetValue(TotalNumberOfFormsFiledProperty, value); }
        }

        /// <summary>
        /// The four HasCoe flags are plain bools that start false after ClearData. The two
        /// transition-relief flags also appear in VersionOverrideProperties with false, while
        /// HasCoeQualifyingOfferMethod and HasCoe98PctOfferMethod do not.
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

        /// <summary>
        /// HasCoe98PctOfferMethod is stored, cleared and copied but not read by any calculation in
        /// this class.
        /// </summary>
        public static readonly DependencyProperty HasCoe98PctOfferMethodProperty = RegisterProperty("HasCoe98PctOfferMethod", typeof(bool), typeof(Company));
        public bool HasCoe98PctOfferMethod
        {
            get { return (bool)GetValue(HasCoe98PctOfferMethodProperty); }
            set { SetValue(HasCoe98PctOfferMethodProperty, value); }
        }

        public static readonly DependencyProperty DoStateReportingProperty = RegisterProperty("DoStateReporting", typeof(bool?), typeof(Company));
        public bool? DoStateReporting
        {
            get { return (bool?)GetValue(DoStateReportingProperty); }
            set { SetValue(DoStateReportingProperty, value); }
        }

        /// <summary>
        /// Separate from DoStateReporting. ClearData resets both to null.
        /// </summary>
        public static readonly DependencyProperty DoStateReportingComboProperty = RegisterProperty("DoStateReportingCombo", typeof(bool?), typeof(Company));
        public bool? DoStateReportingCombo
        {
            get { return (bool?)GetValue(DoStateReportingComboProperty); }
            set { SetValue(DoStateReportingComboProperty, value); }
        }

        // yearly

        public static readonly DependencyProperty AllYearMinCovOfferProperty = RegisterProperty("AllYearMinCovOffer", typeof(bool), typeof(Company));
        /// <summary>
        /// The AllYear block holds the same five values as each month. In getReconciledMonthValues
        /// a set AllYear value takes the month's place. For this bool only true overrides:
        /// getMonthValues always marks bools as set, and the reconciler also requires Value to be
        /// true.
        /// </summary>
        public bool AllYearMinCovOffer
        {
            get { return (bool)GetValue(AllYearMinCovOfferProperty); }
            set { SetValue(AllYearMinCovOfferProperty, value); }
        }

        /// <summary>
        /// Employee counts are kept as strings so the field can hold whatever was typed.
        /// getMonthValues parses them with int.TryParse. It records whether the text was non-empty
        /// (IsSet) and whether it parsed as a number (IsValid).
        /// </summary>
        public static readonly DependencyProperty AllYearFullTimeEmpCountProperty = RegisterProperty("AllYearFullTimeEmpCount", typeof(string), typeof(Company));
        public string AllYearFullTimeEmpCount
        {
            get { return (string)GetValue(AllYearFullTimeEmpCountProperty); }
            set { SetValue(AllYearFullTimeEmpCountProperty, value); }
        }

        public static readonly DependencyProperty AllYearTotalEmpCountProperty = RegisterProperty("AllYearTotalEmpCount", typeof(string), typeof(Company));
        public string AllYearTotalEmpCount
        {
            get { return (string)GetValue(AllYearTotalEmpCountProperty); }
            set { SetValue(AllYearTotalEmpCountProperty, value); }
        }

        /// <summary>
        /// AllYearAggregatedGroup follows the same rule as AllYearMinCovOffer:
        /// getReconciledMonthValues copies true into every month, and false leaves each month's own
        /// value.
        /// </summary>
        public static readonly DependencyProperty AllYearAggregatedGroupProperty = RegisterProperty("AllYearAggregatedGroup", typeof(bool), typeof(Company));
        public bool AllYearAggregatedGroup
        {
            get { return (bool)GetValue(AllYearAggregatedGroupProperty); }
            set { SetValue(AllYearAggregatedGroupProperty, value); }
        }

        /// <summary>
        /// During reconciliation a non-empty AllYearSafeHarbor replaces every month's safe-harbor
        /// value, even in a month that has its own non-empty value. An empty one leaves the months
        /// untouched.
        /// </summary>
        public static readonly DependencyProperty AllYearSafeHarborProperty = RegisterProperty("AllYearSafeHarbor", typeof(string), typeof(Company));
        public string AllYearSafeHarbor
        {
            get { return (string)GetValue(AllYearSafeHarborProperty); }
            set { SetValue(AllYearSafeHarborProperty, value); }
        }

        // JAN

        public static readonly DependencyProperty JanMinCovOfferProperty = RegisterProperty("JanMinCovOffer", typeof(bool), typeof(Company));
        /// <summary>
        /// Each month block uses the three-letter month abbreviation as a prefix. getMonthValues
        /// builds names as abbreviation plus suffix, so Jan and MinCovOffer give JanMinCovOffer,
        /// and the registered names here must match that spelling exactly.
        /// </summary>
        public bool JanMinCovOffer
        {
            get { return (bool)GetValue(JanMinCovOfferProperty); }
            set { SetValue(JanMinCovOfferProperty, value); }
        }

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

        /// <summary>
        /// A month's safe-harbor string counts as set only when it is non-empty. The text passes
        /// through unchanged and is not checked against any list of allowed values here.
        /// </summary>
        public static readonly DependencyProperty JanSafeHarborProperty = RegisterProperty("JanSafeHarbor", typeof(string), typeof(Company));
        public string JanSafeHarbor
        {
            get { return (string)GetValue(JanSafeHarborProperty); }
            set { SetValue(JanSafeHarborProperty, value); }
        }

        // FEB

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

        // MAR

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

        public static readonly DependencyProperty MarSafeHarborProperty = RegisterProperty("MarSafeHarbor", typeof(string), typeof(Company));
        public string MarSafeHarbor
        {
            get { return (string)GetValue(MarSafeHarborProperty); }
            set { SetValue(MarSafeHarborProperty, value); }
        }

        // APR

        public static readonly DependencyProperty AprMinCovOfferProperty = RegisterProperty("AprMinCovOffer", typeof(bool), typeof(Company));
        public bool AprMinCovOffer
        {
            get { return (bool)GetValue(AprMinCovOfferProperty); }
            set { SetValue(AprMinCovOfferProperty, value); }
        }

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

        // MAY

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

        // JUN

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

        public static readonly DependencyProperty JunSafeHarborProperty = RegisterProperty("JunSafeHarbor", typeof(string), typeof(Company));
        public string JunSafeHarbor
        {
            get { return (string)GetValue(JunSafeHarborProperty); }
            set { SetValue(JunSafeHarborProperty, value); }
        }

        // JUL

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

        // AUG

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

        // SEP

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

        // OCT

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

        // NOV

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

        //DEC

        public static readonly DependencyProperty DecMinCovOfferProperty = RegisterProperty("DecMinCovOffer", typeof(bool), typeof(Company));
        /// <summary>
        /// GetAllMonthValues names each of the twelve abbreviations explicitly. A month block that
        /// is added, removed or renamed here needs the matching call there, matching lines in
        /// ClearData and Clone and, for safe harbor, a matching key in VersionOverrideProperties.
        /// </summary>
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


        /// <summary>
        /// Calling ClearData here makes every new instance start from empty strings, false and null
        /// instead of whatever default RegisterProperty gives each property. Because ClearData is
        /// virtual, a subclass override of it would run before that subclass's own constructor
        /// body.
        /// </summary>
        public Company()
        {
            ClearData();
        }

        /// <summary>
        /// Always returns true for this type and reads no state.
        /// </summary>
        public override bool Is1094ChangePossible { get { return true; } }

        /// <summary>
        /// Returns Ein unchanged, so two companies with the same Ein share a VisualId, and a
        /// cleared record returns an empty string.
        /// </summary>
        public override string VisualId
        {
            get
            {
                return this.Ein;
            }
        }
        
        /// <summary>
        /// Resets each property declared in this class: text to an empty string, nullable bools to
        /// null and plain bools to false. It does not touch EntityId, AleMembers or
        /// StateAleMemberInfos, so this method leaves a record's identity and linked items in
        /// place.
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
            // The nullable flags are cleared to null rather than false, which lets readers tell a
            // cleared record from one where false was chosen.
            HasForeignAddresses = null;
            IsDesignatedGovernmentEntity = false;
            IsAggregatedAleGroupMember = null;
            IsSelfInsuredEmployer = null;
            IsAuthoritativeTransmittal = null;
            AreAllEmployeesIncluded = null;
            DoStateReporting = null;
            DoStateReportingCombo = null;
            TotalNumberOfFormsFiled = "";
            // The four HasCoe flags end up false here, which agrees with the two false entries in
            // VersionOverrideProperties.
            HasCoeQualifyingOfferMethod = false;
            HasCoeQualifyingOfferMethodTransitionRelief = false;
            HasCoeSection4980HTransitionRelief = false;
            HasCoe98PctOfferMethod = false;
            // Each period from AllYear through Dec is cleared the same way: bools to false, and
            // counts and safe harbor to empty strings. getMonthValues reads those strings as a
            // not-set count with Value 0 and a not-set safe harbor.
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
        /// Copies EntityId and each property declared here from original into this instance,
        /// overwriting whatever it held. The explicit cast throws InvalidCastException if original
        /// is a different Entity type, and a null original causes a NullReferenceException at the
        /// first property read. AleMembers and StateAleMemberInfos are not copied by this method.
        /// </summary>
        public override void Clone(Entity original)
        {
            var org = ((Company)original);

            // EntityId is copied as well, so the copy and the source share one id rather than the
            // copy getting a new one.
            this.EntityId = org.EntityId;
            // Strings are immutable, so copying the reference is enough: a later assignment on
            // either object does not show up in the other.
            this.CompanyName = org.CompanyName;
            this.VendorApp = org.VendorApp;
            this.TradeName = org.TradeName;
            this.Ein = org.Ein;
            this.AddressLine1 = org.AddressLine1;
            this.AddressLine2 = org.AddressLine2;
            this.City = org.City;
            this.State = org.State;
            this.Zip = org.Zip;
            this.CountryCode = org.CountryCode;
            this.ForeignState = org.ForeignState;
            this.ForeignZip = org.ForeignZip;
            this.ContactFirst = org.ContactFirst;
            this.ContactMiddle = org.ContactMiddle;
            this.ContactLast = org.ContactLast;
            this.ContactSuffix = org.ContactSuffix;
            this.ContactPhone = org.ContactPhone;
            this.ContactPhoneExt = org.ContactPhoneExt;
            this.ContactTitle = org.ContactTitle;
            this.DgeCompanyName = org.DgeCompanyName;
            this.DgeTradeName = org.DgeTradeName;
            this.DgeEin = org.DgeEin;
            this.DgeAddressLine1 = org.DgeAddressLine1;
            this.DgeAddressLine2 = org.DgeAddressLine2;
            this.DgeCity = org.DgeCity;
            this.DgeState = org.DgeState;
            this.DgeZip = org.DgeZip;
            this.DgeContactFirstName = org.DgeContactFirstName;
            this.DgeContactMiddleName = org.DgeContactMiddleName;
            this.DgeContactLastName = org.DgeContactLastName;
            this.DgeContactNameSuffix = org.DgeContactNameSuffix;
            this.DgeContactPhone = org.DgeContactPhone;
            this.DgeContactPhoneExt = org.DgeContactPhoneExt;
            this.DgeCountryCode = org.DgeCountryCode;
            this.DgeForeignState = org.DgeForeignState;
            this.DgeForeignZip = org.DgeForeignZip;
            // Nullable values copy with their null state, so a null flag in the source stays null
            // in the copy.
            this.HasForeignAddresses = org.HasForeignAddresses;
            this.IsDesignatedGovernmentEntity = org.IsDesignatedGovernmentEntity;
            this.IsAggregatedAleGroupMember = org.IsAggregatedAleGroupMember;
            this.IsSelfInsuredEmployer = org.IsSelfInsuredEmployer;
            this.IsAuthoritativeTransmittal = org.IsAuthoritativeTransmittal;
            this.AreAllEmployeesIncluded = org.AreAllEmployeesIncluded;
            this.TotalNumberOfFormsFiled = org.TotalNumberOfFormsFiled;
            this.HasCoeQualifyingOfferMethod = org.HasCoeQualifyingOfferMethod;
            this.HasCoeQualifyingOfferMethodTransitionRelief = org.HasCoeQualifyingOfferMethodTransitionRelief;
            this.HasCoeSection4980HTransitionRelief = org.HasCoeSection4980HTransitionRelief;
            this.HasCoe98PctOfferMethod = org.HasCoe98PctOfferMethod;
            this.DoStateReporting = org.DoStateReporting;
            this.DoStateReportingCombo = org.DoStateReportingCombo;
            // The raw per-period strings are copied, not parsed results. An unparsable count in
            // the source stays unparsable in the copy and shows IsSet true with IsValid false when
            // GetAllMonthValues runs on it.
            this.AllYearMinCovOffer = org.AllYearMinCovOffer;
            this.AllYearFullTimeEmpCount = org.AllYearFullTimeEmpCount;
            this.AllYearTotalEmpCount = org.AllYearTotalEmpCount;
            this.AllYearAggregatedGroup = org.AllYearAggregatedGroup;
            this.AllYearSafeHarbor = org.AllYearSafeHarbor;
            this.JanMinCovOffer = org.JanMinCovOffer;
            this.JanFullTimeEmpCount = org.JanFullTimeEmpCount;
            this.JanTotalEmpCount = org.JanTotalEmpCount;
            this.JanAggregatedGroup = org.JanAggregatedGroup;
            this.JanSafeHarbor = org.JanSafeHarbor;
            this.FebMinCovOffer = org.FebMinCovOffer;
            this.FebFullTimeEmpCount = org.FebFullTimeEmpCount;
            this.FebTotalEmpCount = org.FebTotalEmpCount;
            this.FebAggregatedGroup = org.FebAggregatedGroup;
            this.FebSafeHarbor = org.FebSafeHarbor;
            this.MarMinCovOffer = org.MarMinCovOffer;
            this.MarFullTimeEmpCount = org.MarFullTimeEmpCount;
            this.MarTotalEmpCount = org.MarTotalEmpCount;
            this.MarAggregatedGroup = org.MarAggregatedGroup;
            this.MarSafeHarbor = org.MarSafeHarbor;
            this.AprMinCovOffer = org.AprMinCovOffer;
            this.AprFullTimeEmpCount = org.AprFullTimeEmpCount;
            this.AprTotalEmpCount = org.AprTotalEmpCount;
            this.AprAggregatedGroup = org.AprAggregatedGroup;
            this.AprSafeHarbor = org.AprSafeHarbor;
            this.MayMinCovOffer = org.MayMinCovOffer;
            this.MayFullTimeEmpCount = org.MayFullTimeEmpCount;
            this.MayTotalEmpCount = org.MayTotalEmpCount;
            this.MayAggregatedGroup = org.MayAggregatedGroup;
            this.MaySafeHarbor = org.MaySafeHarbor;
            this.JunMinCovOffer = org.JunMinCovOffer;
            this.JunFullTimeEmpCount = org.JunFullTimeEmpCount;
            this.JunTotalEmpCount = org.JunTotalEmpCount;
            this.JunAggregatedGroup = org.JunAggregatedGroup;
            this.JunSafeHarbor = org.JunSafeHarbor;
            this.JulMinCovOffer = org.JulMinCovOffer;
            this.JulFullTimeEmpCount = org.JulFullTimeEmpCount;
            this.JulTotalEmpCount = org.JulTotalEmpCount;
            this.JulAggregatedGroup = org.JulAggregatedGroup;
            this.JulSafeHarbor = org.JulSafeHarbor;
            this.AugMinCovOffer = org.AugMinCovOffer;
            this.AugFullTimeEmpCount = org.AugFullTimeEmpCount;
            this.AugTotalEmpCount = org.AugTotalEmpCount;
            this.AugAggregatedGroup = org.AugAggregatedGroup;
            this.AugSafeHarbor = org.AugSafeHarbor;
            this.SepMinCovOffer = org.SepMinCovOffer;
            this.SepFullTimeEmpCount = org.SepFullTimeEmpCount;
            this.SepTotalEmpCount = org.SepTotalEmpCount;
            this.SepAggregatedGroup = org.SepAggregatedGroup;
            this.SepSafeHarbor = org.SepSafeHarbor;
            this.OctMinCovOffer = org.OctMinCovOffer;
            this.OctFullTimeEmpCount = org.OctFullTimeEmpCount;
            this.OctTotalEmpCount = org.OctTotalEmpCount;
            this.OctAggregatedGroup = org.OctAggregatedGroup;
            this.OctSafeHarbor = org.OctSafeHarbor;
            this.NovMinCovOffer = org.NovMinCovOffer;
            this.NovFullTimeEmpCount = org.NovFullTimeEmpCount;
            this.NovTotalEmpCount = org.NovTotalEmpCount;
            this.NovAggregatedGroup = org.NovAggregatedGroup;
            this.NovSafeHarbor = org.NovSafeHarbor;
            this.DecMinCovOffer = org.DecMinCovOffer;
            this.DecFullTimeEmpCount = org.DecFullTimeEmpCount;
            this.DecTotalEmpCount = org.DecTotalEmpCount;
            this.DecAggregatedGroup = org.DecAggregatedGroup;
            this.DecSafeHarbor = org.DecSafeHarbor;
        }

        /// <summary>
        /// Returns true as soon as any AleMembers item has at least one entry in
        /// PropertyValidationErrors, since Any stops at the first match. An empty collection yields
        /// false, and LINQ throws ArgumentNullException if AleMembers is null.
        /// </summary>
        public bool HasAleMemberError()
        {
            return AleMembers.Any(ale => ale.PropertyValidationErrors.Count > 0);
        }

        /// <summary>
        /// Runs the same test over StateAleMemberInfos: it returns false when the collection is
        /// empty or when every item has a zero error count.
        /// </summary>
        public bool HasStateAleMemberInfoError()
        {
            return StateAleMemberInfos.Any(cs => cs.PropertyValidationErrors.Count > 0);
        }

        /// <summary>
        /// Builds every period's values in one pass. AllYear is read once and kept raw in AllYear,
        /// then each month is read and reconciled against that same AllYear result. For example,
        /// AllYearFullTimeEmpCount 40 and JanFullTimeEmpCount 35 give AllYear.FullTimeEmpCount 40
        /// and Jan.FullTimeEmpCount 40.
        /// </summary>
        public CompanyAllMonthValues GetAllMonthValues()
        {
            CompanyAllMonthValues data = new CompanyAllMonthValues();

            // The AllYear result is not reconciled against anything. It is stored as read and also
            // passed to every month call below.
            var allYearValues = getMonthValues("AllYear");
            data.AllYear = allYearValues;

            // These calls fix which property names are read, so each abbreviation must match the
            // prefix used in the registrations above.
            data.Jan = getReconciledMonthValues(allYearValues, "Jan");
            data.Feb = getReconciledMonthValues(allYearValues, "Feb");
            data.Mar = getReconciledMonthValues(allYearValues, "Mar");
            data.Apr = getReconciledMonthValues(allYearValues, "Apr");
            data.May = getReconciledMonthValues(allYearValues, "May");
            data.Jun = getReconciledMonthValues(allYearValues, "Jun");
            data.Jul = getReconciledMonthValues(allYearValues, "Jul");
            data.Aug = getReconciledMonthValues(allYearValues, "Aug");
            data.Sep = getReconciledMonthValues(allYearValues, "Sep");
            data.Oct = getReconciledMonthValues(allYearValues, "Oct");
            data.Nov = getReconciledMonthValues(allYearValues, "Nov");
            data.Dec = getReconciledMonthValues(allYearValues, "Dec");

            return data;
        }

        /// <summary>
        /// Reads one month's own values, then swaps in AllYear parts where AllYear has something to
        /// give. The rule depends on type: bools override only when AllYear is true, while counts
        /// and safe harbor override whenever the AllYear text was non-empty. Month keeps the
        /// month's own abbreviation because only the individual parts are swapped.
        /// </summary>
        private CompanyAllMonthValues.MonthValues getReconciledMonthValues(
            CompanyAllMonthValues.MonthValues allYearValues,
            string monthAbbr
        )
        {
            var values = getMonthValues(monthAbbr);

            // all year values always spill over to the month
            if (allYearValues.MinCovOffer.IsSet && allYearValues.MinCovOffer.Value)
            {
                // MinCovOffer.IsSet is always true coming from getMonthValues, so Value decides.
                // AllYear false with Mar true leaves Mar true, and AllYear true with Mar false
                // makes Mar true. A month can therefore never end up false while AllYear is true.
                values.MinCovOffer = allYearValues.MinCovOffer;
            }
            if (allYearValues.FullTimeEmpCount.IsSet)
            {
                // FullTimeEmpCount.IsSet means only that the AllYear text was non-empty, not that
                // it parsed. For example, AllYear text abc gives Value 0, IsSet true and IsValid
                // false. That replaces a valid month count of 35, so the month also reports
                // IsValid false.
                values.FullTimeEmpCount = allYearValues.FullTimeEmpCount;
            }
            if (allYearValues.TotalEmpCount.IsSet)
            {
                // TotalEmpCount follows the same rule: any non-empty AllYear text wins over the
                // month's own count, whether either one is valid or not.
                values.TotalEmpCount = allYearValues.TotalEmpCount;
            }
            if (allYearValues.AggregatedGroup.IsSet && allYearValues.AggregatedGroup.Value)
            {
                // As with MinCovOffer, only a true AllYear AggregatedGroup reaches the month, and
                // a false one leaves the month's own value.
                values.AggregatedGroup = allYearValues.AggregatedGroup;
            }
            if (allYearValues.SafeHarbor.IsSet)
            {
                // A non-empty AllYear safe-harbor string replaces the month's even when the month
                // has its own non-empty value. The month keeps its own value only when AllYear is
                // empty.
                values.SafeHarbor = allYearValues.SafeHarbor;
            }

            // The returned object is the one getMonthValues built for this month, with only the
            // overridden parts replaced.
            return values;
        }

        /// <summary>
        /// Reads the five stored values for one period by composing property names from monthAbbr,
        /// then wraps each value in the CompanyAllMonthValues shape. Bools are always marked set
        /// and text values are marked set when non-empty. The two counts are also parsed and given
        /// an IsValid flag. AllYear or a month abbreviation selects a block, and any other prefix
        /// produces names that match no property registered in this class.
        /// </summary>
        private CompanyAllMonthValues.MonthValues getMonthValues(string monthAbbr)
        {
            // Each name is prefix plus suffix, for example Jan and MinCovOffer give
            // JanMinCovOffer, the same string passed to RegisterProperty above.
            var minCovOffer = Get<bool>(monthAbbr + "MinCovOffer", true);
            var fullTimeEmpCount = Get<string>(monthAbbr + "FullTimeEmpCount", true);
            var totalEmpCount = Get<string>(monthAbbr + "TotalEmpCount", true);
            var aggregatedGroup = Get<bool>(monthAbbr + "AggregatedGroup", true);
            var safeHarbor = Get<string>(monthAbbr + "SafeHarbor", true);

            // MinCovOffer and AggregatedGroup get IsSet true unconditionally because a plain bool
            // has no empty state, so false here means false, not missing. SafeHarbor is marked set
            // only for non-empty text, and null counts as not set.
            var data = new CompanyAllMonthValues.MonthValues()
            {
                Month = monthAbbr,
                MinCovOffer = new CompanyAllMonthValues.MinCovOffer()
                {
                    Value = minCovOffer,
                    IsSet = true
                },
                AggregatedGroup = new CompanyAllMonthValues.AggregatedGroup()
                {
                    Value = aggregatedGroup,
                    IsSet = true
                },
                SafeHarbor = new CompanyAllMonthValues.SafeHarbor()
                {
                    Value = safeHarbor,
                    IsSet = !String.IsNullOrEmpty(safeHarbor)
                }
            };


            // Parsing starts from Value 0, IsSet from whether the text is non-empty, and IsValid
            // false, and only a successful parse turns IsValid on. Empty text gives 0, false,
            // false. Text 25 gives 25, true, true. Text 1,200 or 3.5 gives 0, true, false.
            int fullTimeCountToSet = 0;
            bool fullTimeCountIsSet = !String.IsNullOrEmpty(fullTimeEmpCount);
            bool fullTimeCountIsValid = false;
            if (fullTimeCountIsSet)
            {
                try
                {
                    // int.TryParse uses the current culture and the integer style, so surrounding
                    // spaces and a leading sign are accepted: a padded 7 parses to 7 and -3 parses
                    // to -3. A value beyond the int range, such as 3000000000, fails. On failure
                    // TryParse sets the out value to 0, so a partial number is never left behind.
                    if (int.TryParse(fullTimeEmpCount, out fullTimeCountToSet))
                    {
                        fullTimeCountIsSet = true;
                        fullTimeCountIsValid = true;
                    }
                }
                catch { }
            }
            // Value is meaningful only when IsValid is true. With IsSet true and IsValid false,
            // Value is 0 and stands for text that could not be read as a number.
            data.FullTimeEmpCount = new CompanyAllMonthValues.FullTimeEmpCount()
            {
                Value = fullTimeCountToSet,
                IsSet = fullTimeCountIsSet,
                IsValid = fullTimeCountIsValid
            };

            // Total count parsing repeats the full-time steps exactly and gives the same results
            // for empty, numeric and non-numeric text.
            int totalCountToSet = 0;
            bool totalCountIsSet = !String.IsNullOrEmpty(totalEmpCount);
            bool totalCountIsValid = false;
            if (totalCountIsSet)
            {
                try
                {
                    if (int.TryParse(totalEmpCount, out totalCountToSet))
                    {
                        totalCountIsSet = true;
                        totalCountIsValid = true;
                    }
                }
                catch { }
            }
            // The two counts are parsed independently, so a period can have a valid total count
            // and an invalid full-time count, or the reverse. Nothing here compares the two, for
            // instance to keep full-time from exceeding total.
            data.TotalEmpCount = new CompanyAllMonthValues.TotalEmpCount()
            {
                Value = totalCountToSet,
                IsSet = totalCountIsSet,
                IsValid = totalCountIsValid
            };

            // The returned object reflects only this period's own properties. Merging with AllYear
            // happens afterwards, in getReconciledMonthValues.
            return data;
        }
    }
}
