/*
 * Holds one employer record for a single tax year as a set of dependency properties: identity,
 * address and contact fields, a parallel Dge-prefixed block, yes/no answers, offer-method flags,
 * and five values for the whole year and for each month. The constructor calls ClearData so every
 * property starts from a known empty value, and Clone copies the same property list from another
 * record. GetAllMonthValues builds a CompanyAllMonthValues result: getMonthValues reads the five
 * fields of one period by composing property names from a prefix and parses the count strings, and
 * getReconciledMonthValues lets whole-year entries override each month. Because period fields are
 * found by name at run time, the registered names, the wrappers and the prefixes passed in
 * GetAllMonthValues must stay in step.
 */
using VelriNix.Prototypes;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace VelriNix.F1095C.Y2019 {
	/// <summary>
	/// Extends the prototype Company with this tax year's fields. Every stored value goes through
	/// GetValue and SetValue, so the data lives in the dependency property store rather than in
	/// ordinary fields, and changes made through the wrappers reach WPF bindings.
	/// </summary>
	public class Company : VelriNix.Prototypes.Company {
		/// <summary>
		/// Each registration passes the property name as a string, the value type and this class as
		/// owner. The string must match the wrapper property of the same name and, for the period
		/// fields further down, the names getMonthValues builds at run time; a renamed wrapper with
		/// an unchanged string, or the reverse, breaks that match without any compile error.
		/// </summary>
		public static readonly DependencyProperty CompanyNameProperty = Entity.RegisterProperty("CompanyName", typeof(string), typeof(Company));
		public static readonly DependencyProperty VendorAppProperty = Entity.RegisterProperty("VendorApp", typeof(string), typeof(Company));
		public static readonly DependencyProperty TradeNameProperty = Entity.RegisterProperty("TradeName", typeof(string), typeof(Company));
		/// <summary>
		/// Ein is also what VisualId returns, so this field serves as the record's visible
		/// identifier as well as data.
		/// </summary>
		public static readonly DependencyProperty EinProperty = Entity.RegisterProperty("Ein", typeof(string), typeof(Company));
		public static readonly DependencyProperty AddressLine1Property = Entity.RegisterProperty("AddressLine1", typeof(string), typeof(Company));
		public static readonly DependencyProperty AddressLine2Property = Entity.RegisterProperty("AddressLine2", typeof(string), typeof(Company));
		public static readonly DependencyProperty CityProperty = Entity.RegisterProperty("City", typeof(string), typeof(Company));
		public static readonly DependencyProperty StateProperty = Entity.RegisterProperty("State", typeof(string), typeof(Company));
		public static readonly DependencyProperty ZipProperty = Entity.RegisterProperty("Zip", typeof(string), typeof(Company));
		/// <summary>
		/// CountryCode, ForeignState and ForeignZip are kept beside State and Zip. Nothing in this
		/// class chooses between the two sets; it only stores, clears and copies both, so any
		/// choice between them is made by code that reads the record.
		/// </summary>
		public static readonly DependencyProperty CountryCodeProperty = Entity.RegisterProperty("CountryCode", typeof(string), typeof(Company));
		public static readonly DependencyProperty ForeignStateProperty = Entity.RegisterProperty("ForeignState", typeof(string), typeof(Company));
		public static readonly DependencyProperty ForeignZipProperty = Entity.RegisterProperty("ForeignZip", typeof(string), typeof(Company));
		/// <summary>
		/// ContactTitle is registered with the contact fields, though ClearData and Clone handle it
		/// after ContactPhoneExt; the order of those assignments has no effect because each one
		/// writes a separate property.
		/// </summary>
		public static readonly DependencyProperty ContactTitleProperty = Entity.RegisterProperty("ContactTitle", typeof(string), typeof(Company));
		public static readonly DependencyProperty ContactFirstProperty = Entity.RegisterProperty("ContactFirst", typeof(string), typeof(Company));
		public static readonly DependencyProperty ContactMiddleProperty = Entity.RegisterProperty("ContactMiddle", typeof(string), typeof(Company));
		public static readonly DependencyProperty ContactLastProperty = Entity.RegisterProperty("ContactLast", typeof(string), typeof(Company));
		public static readonly DependencyProperty ContactSuffixProperty = Entity.RegisterProperty("ContactSuffix", typeof(string), typeof(Company));
		public static readonly DependencyProperty ContactPhoneProperty = Entity.RegisterProperty("ContactPhone", typeof(string), typeof(Company));
		public static readonly DependencyProperty ContactPhoneExtProperty = Entity.RegisterProperty("ContactPhoneExt", typeof(string), typeof(Company));

		/// <summary>
		/// A second, independent block of name, identity, address, contact and foreign-address
		/// fields under the Dge prefix. It has the same shape as the block above, but ClearData and
		/// Clone handle each block on its own, so filling or copying one never fills the other.
		/// </summary>
		public static readonly DependencyProperty DgeCompanyNameProperty = Entity.RegisterProperty("DgeCompanyName", typeof(string), typeof(Company));
		public static readonly DependencyProperty DgeTradeNameProperty = Entity.RegisterProperty("DgeTradeName", typeof(string), typeof(Company));
		public static readonly DependencyProperty DgeEinProperty = Entity.RegisterProperty("DgeEin", typeof(string), typeof(Company));
		public static readonly DependencyProperty DgeAddressLine1Property = Entity.RegisterProperty("DgeAddressLine1", typeof(string), typeof(Company));
		public static readonly DependencyProperty DgeAddressLine2Property = Entity.RegisterProperty("DgeAddressLine2", typeof(string), typeof(Company));
		public static readonly DependencyProperty DgeCityProperty = Entity.RegisterProperty("DgeCity", typeof(string), typeof(Company));
		public static readonly DependencyProperty DgeStateProperty = Entity.RegisterProperty("DgeState", typeof(string), typeof(Company));
		public static readonly DependencyProperty DgeZipProperty = Entity.RegisterProperty("DgeZip", typeof(string), typeof(Company));

		/// <summary>
		/// The contact names in this block are registered as DgeContactFirstName,
		/// DgeContactLastName and so on, with a Name part that the unprefixed ContactFirst and
		/// ContactLast lack, so code that maps between the two blocks cannot simply add the prefix
		/// to a name.
		/// </summary>
		public static readonly DependencyProperty DgeContactFirstNameProperty = Entity.RegisterProperty("DgeContactFirstName", typeof(string), typeof(Company));
		public static readonly DependencyProperty DgeContactMiddleNameProperty = Entity.RegisterProperty("DgeContactMiddleName", typeof(string), typeof(Company));
		public static readonly DependencyProperty DgeContactLastNameProperty = Entity.RegisterProperty("DgeContactLastName", typeof(string), typeof(Company));
		public static readonly DependencyProperty DgeContactNameSuffixProperty = Entity.RegisterProperty("DgeContactNameSuffix", typeof(string), typeof(Company));

		public static readonly DependencyProperty DgeContactPhoneProperty = Entity.RegisterProperty("DgeContactPhone", typeof(string), typeof(Company));
		public static readonly DependencyProperty DgeContactPhoneExtProperty = Entity.RegisterProperty("DgeContactPhoneExt", typeof(string), typeof(Company));

		/// <summary>
		/// The Dge foreign-address fields sit apart from the Dge address fields above them, but
		/// ClearData and Clone still reset and copy them together with the rest of the block.
		/// </summary>
		public static readonly DependencyProperty DgeCountryCodeProperty = Entity.RegisterProperty("DgeCountryCode", typeof(string), typeof(Company));
		public static readonly DependencyProperty DgeForeignStateProperty = Entity.RegisterProperty("DgeForeignState", typeof(string), typeof(Company));
		public static readonly DependencyProperty DgeForeignZipProperty = Entity.RegisterProperty("DgeForeignZip", typeof(string), typeof(Company));

		/// <summary>
		/// Declared with new, so it hides a member of the same name in the base Company. Code that
		/// holds this object through a base-class reference reaches the base member, not this
		/// registration, and the two store separate values.
		/// </summary>
		public static new readonly DependencyProperty HasForeignAddressesProperty = Entity.RegisterProperty("HasForeignAddresses", typeof(bool?), typeof(Company));

		/// <summary>
		/// Registered as plain bool, unlike the nullable answers that follow, so it has only two
		/// states; ClearData resets it to false while the answers below go back to null.
		/// </summary>
		public static readonly DependencyProperty IsDesignatedGovernmentEntityProperty = Entity.RegisterProperty("IsDesignatedGovernmentEntity", typeof(bool), typeof(Company));
		/// <summary>
		/// These answers are bool?, so null ("not answered") stays distinct from false ("no");
		/// ClearData relies on that by resetting them to null.
		/// </summary>
		public static readonly DependencyProperty IsAggregatedAleGroupMemberProperty = Entity.RegisterProperty("IsAggregatedAleGroupMember", typeof(bool?), typeof(Company));
		public static readonly DependencyProperty IsSelfInsuredEmployerProperty = Entity.RegisterProperty("IsSelfInsuredEmployer", typeof(bool?), typeof(Company));
		public static readonly DependencyProperty IsAuthoritativeTransmittalProperty = Entity.RegisterProperty("IsAuthoritativeTransmittal", typeof(bool?), typeof(Company));
		public static readonly DependencyProperty AreAllEmployeesIncludedProperty = Entity.RegisterProperty("AreAllEmployeesIncluded", typeof(bool?), typeof(Company));

		/// <summary>
		/// Stored as text rather than a number; nothing in this class parses it, so any check of
		/// its content happens elsewhere.
		/// </summary>
		public static readonly DependencyProperty TotalNumberOfFormsFiledProperty = Entity.RegisterProperty("TotalNumberOfFormsFiled", typeof(string), typeof(Company));

		/// <summary>
		/// Static and declared with new, so the dictionary used depends on the type named at the
		/// call site: Company.VersionOverrideProperties from this namespace gives this list, while
		/// the same call written against the prototype Company gives whatever that class declares.
		/// Every key matches a property name registered in this class, and every value equals the
		/// value ClearData sets for that property.
		/// </summary>
		public static new Dictionary<string, object> VersionOverrideProperties {
			get {
				// A new dictionary is built on each read, so a caller that adds, removes or
				// changes entries affects only its own copy, and the next read starts from this
				// list again.
				return (new Dictionary<string, object>() {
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
					{ "DecSafeHarbor", "" },
				});
			}
		}

		/// <summary>
		/// Four independent offer-method flags, all plain bool, so each is either on or off; the
		/// two transition-relief flags are the ones listed in VersionOverrideProperties.
		/// </summary>
		public static readonly DependencyProperty HasCoeQualifyingOfferMethodProperty = Entity.RegisterProperty("HasCoeQualifyingOfferMethod", typeof(bool), typeof(Company));
		public static readonly DependencyProperty HasCoeQualifyingOfferMethodTransitionReliefProperty = Entity.RegisterProperty("HasCoeQualifyingOfferMethodTransitionRelief", typeof(bool), typeof(Company));
		public static readonly DependencyProperty HasCoeSection4980HTransitionReliefProperty = Entity.RegisterProperty("HasCoeSection4980HTransitionRelief", typeof(bool), typeof(Company));
		public static readonly DependencyProperty HasCoe98PctOfferMethodProperty = Entity.RegisterProperty("HasCoe98PctOfferMethod", typeof(bool), typeof(Company));

		/// <summary>
		/// Both state-reporting answers are bool?, so, like the answers above, they start as null
		/// after ClearData instead of false.
		/// </summary>
		public static readonly DependencyProperty DoStateReportingProperty = Entity.RegisterProperty("DoStateReporting", typeof(bool?), typeof(Company));
		public static readonly DependencyProperty DoStateReportingComboProperty = Entity.RegisterProperty("DoStateReportingCombo", typeof(bool?), typeof(Company));

		/// <summary>
		/// The AllYear block has the same five fields as each month: a MinCovOffer flag, two counts
		/// held as text, an AggregatedGroup flag and a SafeHarbor string. getMonthValues reads it
		/// with the prefix "AllYear", and getReconciledMonthValues uses it to override the matching
		/// month values.
		/// </summary>
		public static readonly DependencyProperty AllYearMinCovOfferProperty = Entity.RegisterProperty("AllYearMinCovOffer", typeof(bool), typeof(Company));
		/// <summary>
		/// Employee counts are stored as strings so that empty input stays distinct from zero;
		/// getMonthValues turns "" into IsSet false and parses other text with int.TryParse.
		/// </summary>
		public static readonly DependencyProperty AllYearFullTimeEmpCountProperty = Entity.RegisterProperty("AllYearFullTimeEmpCount", typeof(string), typeof(Company));
		public static readonly DependencyProperty AllYearTotalEmpCountProperty = Entity.RegisterProperty("AllYearTotalEmpCount", typeof(string), typeof(Company));
		public static readonly DependencyProperty AllYearAggregatedGroupProperty = Entity.RegisterProperty("AllYearAggregatedGroup", typeof(bool), typeof(Company));
		/// <summary>
		/// The safe-harbor value is free text; in getMonthValues it counts as set whenever it is
		/// not null or empty, and a set AllYear value replaces every month's own value.
		/// </summary>
		public static readonly DependencyProperty AllYearSafeHarborProperty = Entity.RegisterProperty("AllYearSafeHarbor", typeof(string), typeof(Company));

		/// <summary>
		/// One block of five fields per month, each name starting with the three-letter month
		/// prefix ("Jan", "Feb", ... "Dec") that GetAllMonthValues passes to
		/// getReconciledMonthValues; a block whose prefix differs would not be found by the name
		/// lookup.
		/// </summary>
		public static readonly DependencyProperty JanMinCovOfferProperty = Entity.RegisterProperty("JanMinCovOffer", typeof(bool), typeof(Company));
		public static readonly DependencyProperty JanFullTimeEmpCountProperty = Entity.RegisterProperty("JanFullTimeEmpCount", typeof(string), typeof(Company));
		public static readonly DependencyProperty JanTotalEmpCountProperty = Entity.RegisterProperty("JanTotalEmpCount", typeof(string), typeof(Company));
		public static readonly DependencyProperty JanAggregatedGroupProperty = Entity.RegisterProperty("JanAggregatedGroup", typeof(bool), typeof(Company));
		public static readonly DependencyProperty JanSafeHarborProperty = Entity.RegisterProperty("JanSafeHarbor", typeof(string), typeof(Company));

		/// <summary>
		/// February follows the same five-field pattern; the blank line inside the block has no
		/// effect on registration or lookup.
		/// </summary>
		public static readonly DependencyProperty FebMinCovOfferProperty = Entity.RegisterProperty("FebMinCovOffer", typeof(bool), typeof(Company));
		public static readonly DependencyProperty FebFullTimeEmpCountProperty = Entity.RegisterProperty("FebFullTimeEmpCount", typeof(string), typeof(Company));
		public static readonly DependencyProperty FebTotalEmpCountProperty = Entity.RegisterProperty("FebTotalEmpCount", typeof(string), typeof(Company));

		public static readonly DependencyProperty FebAggregatedGroupProperty = Entity.RegisterProperty("FebAggregatedGroup", typeof(bool), typeof(Company));
		public static readonly DependencyProperty FebSafeHarborProperty = Entity.RegisterProperty("FebSafeHarbor", typeof(string), typeof(Company));

		public static readonly DependencyProperty MarMinCovOfferProperty = Entity.RegisterProperty("MarMinCovOffer", typeof(bool), typeof(Company));
		public static readonly DependencyProperty MarFullTimeEmpCountProperty = Entity.RegisterProperty("MarFullTimeEmpCount", typeof(string), typeof(Company));
		public static readonly DependencyProperty MarTotalEmpCountProperty = Entity.RegisterProperty("MarTotalEmpCount", typeof(string), typeof(Company));
		public static readonly DependencyProperty MarAggregatedGroupProperty = Entity.RegisterProperty("MarAggregatedGroup", typeof(bool), typeof(Company));
		public static readonly DependencyProperty MarSafeHarborProperty = Entity.RegisterProperty("MarSafeHarbor", typeof(string), typeof(Company));

		public static readonly DependencyProperty AprMinCovOfferProperty = Entity.RegisterProperty("AprMinCovOffer", typeof(bool), typeof(Company));
		public static readonly DependencyProperty AprFullTimeEmpCountProperty = Entity.RegisterProperty("AprFullTimeEmpCount", typeof(string), typeof(Company));
		public static readonly DependencyProperty AprTotalEmpCountProperty = Entity.RegisterProperty("AprTotalEmpCount", typeof(string), typeof(Company));
		public static readonly DependencyProperty AprAggregatedGroupProperty = Entity.RegisterProperty("AprAggregatedGroup", typeof(bool), typeof(Company));
		public static readonly DependencyProperty AprSafeHarborProperty = Entity.RegisterProperty("AprSafeHarbor", typeof(string), typeof(Company));

		public static readonly DependencyProperty MayMinCovOfferProperty = Entity.RegisterProperty("MayMinCovOffer", typeof(bool), typeof(Company));
		public static readonly DependencyProperty MayFullTimeEmpCountProperty = Entity.RegisterProperty("MayFullTimeEmpCount", typeof(string), typeof(Company));
		public static readonly DependencyProperty MayTotalEmpCountProperty = Entity.RegisterProperty("MayTotalEmpCount", typeof(string), typeof(Company));
		public static readonly DependencyProperty MayAggregatedGroupProperty = Entity.RegisterProperty("MayAggregatedGroup", typeof(bool), typeof(Company));
		public static readonly DependencyProperty MaySafeHarborProperty = Entity.RegisterProperty("MaySafeHarbor", typeof(string), typeof(Company));

		public static readonly DependencyProperty JunMinCovOfferProperty = Entity.RegisterProperty("JunMinCovOffer", typeof(bool), typeof(Company));
		public static readonly DependencyProperty JunFullTimeEmpCountProperty = Entity.RegisterProperty("JunFullTimeEmpCount", typeof(string), typeof(Company));
		public static readonly DependencyProperty JunTotalEmpCountProperty = Entity.RegisterProperty("JunTotalEmpCount", typeof(string), typeof(Company));
		public static readonly DependencyProperty JunAggregatedGroupProperty = Entity.RegisterProperty("JunAggregatedGroup", typeof(bool), typeof(Company));
		public static readonly DependencyProperty JunSafeHarborProperty = Entity.RegisterProperty("JunSafeHarbor", typeof(string), typeof(Company));

		public static readonly DependencyProperty JulMinCovOfferProperty = Entity.RegisterProperty("JulMinCovOffer", typeof(bool), typeof(Company));
		public static readonly DependencyProperty JulFullTimeEmpCountProperty = Entity.RegisterProperty("JulFullTimeEmpCount", typeof(string), typeof(Company));
		public static readonly DependencyProperty JulTotalEmpCountProperty = Entity.RegisterProperty("JulTotalEmpCount", typeof(string), typeof(Company));
		public static readonly DependencyProperty JulAggregatedGroupProperty = Entity.RegisterProperty("JulAggregatedGroup", typeof(bool), typeof(Company));
		public static readonly DependencyProperty JulSafeHarborProperty = Entity.RegisterProperty("JulSafeHarbor", typeof(string), typeof(Company));

		public static readonly DependencyProperty AugMinCovOfferProperty = Entity.RegisterProperty("AugMinCovOffer", typeof(bool), typeof(Company));
		public static readonly DependencyProperty AugFullTimeEmpCountProperty = Entity.RegisterProperty("AugFullTimeEmpCount", typeof(string), typeof(Company));
		public static readonly DependencyProperty AugTotalEmpCountProperty = Entity.RegisterProperty("AugTotalEmpCount", typeof(string), typeof(Company));
		public static readonly DependencyProperty AugAggregatedGroupProperty = Entity.RegisterProperty("AugAggregatedGroup", typeof(bool), typeof(Company));
		public static readonly DependencyProperty AugSafeHarborProperty = Entity.RegisterProperty("AugSafeHarbor", typeof(string), typeof(Company));

		public static readonly DependencyProperty SepMinCovOfferProperty = Entity.RegisterProperty("SepMinCovOffer", typeof(bool), typeof(Company));
		public static readonly DependencyProperty SepFullTimeEmpCountProperty = Entity.RegisterProperty("SepFullTimeEmpCount", typeof(string), typeof(Company));
		public static readonly DependencyProperty SepTotalEmpCountProperty = Entity.RegisterProperty("SepTotalEmpCount", typeof(string), typeof(Company));
		public static readonly DependencyProperty SepAggregatedGroupProperty = Entity.RegisterProperty("SepAggregatedGroup", typeof(bool), typeof(Company));
		public static readonly DependencyProperty SepSafeHarborProperty = Entity.RegisterProperty("SepSafeHarbor", typeof(string), typeof(Company));

		public static readonly DependencyProperty OctMinCovOfferProperty = Entity.RegisterProperty("OctMinCovOffer", typeof(bool), typeof(Company));
		public static readonly DependencyProperty OctFullTimeEmpCountProperty = Entity.RegisterProperty("OctFullTimeEmpCount", typeof(string), typeof(Company));
		public static readonly DependencyProperty OctTotalEmpCountProperty = Entity.RegisterProperty("OctTotalEmpCount", typeof(string), typeof(Company));
		public static readonly DependencyProperty OctAggregatedGroupProperty = Entity.RegisterProperty("OctAggregatedGroup", typeof(bool), typeof(Company));
		public static readonly DependencyProperty OctSafeHarborProperty = Entity.RegisterProperty("OctSafeHarbor", typeof(string), typeof(Company));

		public static readonly DependencyProperty NovMinCovOfferProperty = Entity.RegisterProperty("NovMinCovOffer", typeof(bool), typeof(Company));
		public static readonly DependencyProperty NovFullTimeEmpCountProperty = Entity.RegisterProperty("NovFullTimeEmpCount", typeof(string), typeof(Company));
		public static readonly DependencyProperty NovTotalEmpCountProperty = Entity.RegisterProperty("NovTotalEmpCount", typeof(string), typeof(Company));
		public static readonly DependencyProperty NovAggregatedGroupProperty = Entity.RegisterProperty("NovAggregatedGroup", typeof(bool), typeof(Company));
		public static readonly DependencyProperty NovSafeHarborProperty = Entity.RegisterProperty("NovSafeHarbor", typeof(string), typeof(Company));

		/// <summary>
		/// December is the last month block; together with AllYear that makes thirteen five-field
		/// groups, and GetAllMonthValues reads all of them.
		/// </summary>
		public static readonly DependencyProperty DecMinCovOfferProperty = Entity.RegisterProperty("DecMinCovOffer", typeof(bool), typeof(Company));
		public static readonly DependencyProperty DecFullTimeEmpCountProperty = Entity.RegisterProperty("DecFullTimeEmpCount", typeof(string), typeof(Company));
		public static readonly DependencyProperty DecTotalEmpCountProperty = Entity.RegisterProperty("DecTotalEmpCount", typeof(string), typeof(Company));
		public static readonly DependencyProperty DecAggregatedGroupProperty = Entity.RegisterProperty("DecAggregatedGroup", typeof(bool), typeof(Company));
		public static readonly DependencyProperty DecSafeHarborProperty = Entity.RegisterProperty("DecSafeHarbor", typeof(string), typeof(Company));

		/// <summary>
		/// Each wrapper only casts what GetValue returns and hands writes to SetValue, so
		/// validation, defaults and change notification all belong to the dependency property
		/// system, not to these accessors.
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
		/// Wrappers for the Dge block, one per registration above, with the same cast-and-store
		/// pattern as the unprefixed fields.
		/// </summary>
		public string DgeCompanyName { get { return (string)GetValue(DgeCompanyNameProperty); } set { SetValue(DgeCompanyNameProperty, value); } }
		public string DgeTradeName { get { return (string)GetValue(DgeTradeNameProperty); } set { SetValue(DgeTradeNameProperty, value); } }
		public string DgeEin { get { return (string)GetValue(DgeEinProperty); } set { SetValue(DgeEinProperty, value); } }
		public string DgeAddressLine1 { get { return (string)GetValue(DgeAddressLine1Property); } set { SetValue(DgeAddressLine1Property, value); } }
		public string DgeAddressLine2 { get { return (string)GetValue(DgeAddressLine2Property); } set { SetValue(DgeAddressLine2Property, value); } }
		public string DgeCity { get { return (string)GetValue(DgeCityProperty); } set { SetValue(DgeCityProperty, value); } }
		public string DgeState { get { return (string)GetValue(DgeStateProperty); } set { SetValue(DgeStateProperty, value); } }
		public string DgeZip { get { return (string)GetValue(DgeZipProperty); } set { SetValue(DgeZipProperty, value); } }

		/// <summary>
		/// These wrapper names carry the Name part of their registrations (DgeContactFirstName and
		/// not DgeContactFirst), so they line up with the registered strings even though they
		/// differ from the unprefixed contact wrappers.
		/// </summary>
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
		/// The wrapper is also declared with new, matching the hidden static field; through a
		/// base-class reference, HasForeignAddresses reads the base member instead of this bool?
		/// value.
		/// </summary>
		public new bool? HasForeignAddresses { get { return (bool?)GetValue(HasForeignAddressesProperty); } set { SetValue(HasForeignAddressesProperty, value); } }

		/// <summary>
		/// The (bool) cast requires a stored bool; a null value would make the cast throw. The
		/// constructor's call to ClearData stores false before any read.
		/// </summary>
		public bool IsDesignatedGovernmentEntity { get { return (bool)GetValue(IsDesignatedGovernmentEntityProperty); } set { SetValue(IsDesignatedGovernmentEntityProperty, value); } }
		/// <summary>
		/// The bool? cast accepts null, so these getters return null for a question that has not
		/// been answered.
		/// </summary>
		public bool? IsAggregatedAleGroupMember { get { return (bool?)GetValue(IsAggregatedAleGroupMemberProperty); } set { SetValue(IsAggregatedAleGroupMemberProperty, value); } }
		public bool? IsSelfInsuredEmployer { get { return (bool?)GetValue(IsSelfInsuredEmployerProperty); } set { SetValue(IsSelfInsuredEmployerProperty, value); } }
		public bool? IsAuthoritativeTransmittal { get { return (bool?)GetValue(IsAuthoritativeTransmittalProperty); } set { SetValue(IsAuthoritativeTransmittalProperty, value); } }
		public bool? AreAllEmployeesIncluded { get { return (bool?)GetValue(AreAllEmployeesIncludedProperty); } set { SetValue(AreAllEmployeesIncludedProperty, value); } }

		/// <summary>
		/// Returned as stored; no count check or conversion is done here.
		/// </summary>
		public string TotalNumberOfFormsFiled { get { return (string)GetValue(TotalNumberOfFormsFiledProperty); } set { SetValue(TotalNumberOfFormsFiledProperty, value); } }

		/// <summary>
		/// Plain bool flags, so the (bool) casts rely on ClearData having stored false, just like
		/// IsDesignatedGovernmentEntity.
		/// </summary>
		public bool HasCoeQualifyingOfferMethod { get { return (bool)GetValue(HasCoeQualifyingOfferMethodProperty); } set { SetValue(HasCoeQualifyingOfferMethodProperty, value); } }
		public bool HasCoeQualifyingOfferMethodTransitionRelief { get { return (bool)GetValue(HasCoeQualifyingOfferMethodTransitionReliefProperty); } set { SetValue(HasCoeQualifyingOfferMethodTransitionReliefProperty, value); } }
		public bool HasCoeSection4980HTransitionRelief { get { return (bool)GetValue(HasCoeSection4980HTransitionReliefProperty); } set { SetValue(HasCoeSection4980HTransitionReliefProperty, value); } }
		public bool HasCoe98PctOfferMethod { get { return (bool)GetValue(HasCoe98PctOfferMethodProperty); } set { SetValue(HasCoe98PctOfferMethodProperty, value); } }

		/// <summary>
		/// Both return null until answered, since ClearData resets them to null.
		/// </summary>
		public bool? DoStateReporting { get { return (bool?)GetValue(DoStateReportingProperty); } set { SetValue(DoStateReportingProperty, value); } }
		public bool? DoStateReportingCombo { get { return (bool?)GetValue(DoStateReportingComboProperty); } set { SetValue(DoStateReportingComboProperty, value); } }

		/// <summary>
		/// getMonthValues reads these AllYear values by composed name through Get, not through
		/// these wrappers, so any change to how the wrappers behave does not alter
		/// GetAllMonthValues.
		/// </summary>
		public bool AllYearMinCovOffer { get { return (bool)GetValue(AllYearMinCovOfferProperty); } set { SetValue(AllYearMinCovOfferProperty, value); } }
		public string AllYearFullTimeEmpCount { get { return (string)GetValue(AllYearFullTimeEmpCountProperty); } set { SetValue(AllYearFullTimeEmpCountProperty, value); } }
		public string AllYearTotalEmpCount { get { return (string)GetValue(AllYearTotalEmpCountProperty); } set { SetValue(AllYearTotalEmpCountProperty, value); } }
		public bool AllYearAggregatedGroup { get { return (bool)GetValue(AllYearAggregatedGroupProperty); } set { SetValue(AllYearAggregatedGroupProperty, value); } }
		public string AllYearSafeHarbor { get { return (string)GetValue(AllYearSafeHarborProperty); } set { SetValue(AllYearSafeHarborProperty, value); } }

		/// <summary>
		/// Month wrappers, set by the user or by Clone; GetAllMonthValues later reconciles them
		/// against AllYear, but the stored month values themselves are never overwritten by that
		/// step.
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

		/// <summary>
		/// December's wrappers close the period list that ClearData and Clone also end with.
		/// </summary>
		public bool DecMinCovOffer { get { return (bool)GetValue(DecMinCovOfferProperty); } set { SetValue(DecMinCovOfferProperty, value); } }
		public string DecFullTimeEmpCount { get { return (string)GetValue(DecFullTimeEmpCountProperty); } set { SetValue(DecFullTimeEmpCountProperty, value); } }
		public string DecTotalEmpCount { get { return (string)GetValue(DecTotalEmpCountProperty); } set { SetValue(DecTotalEmpCountProperty, value); } }
		public bool DecAggregatedGroup { get { return (bool)GetValue(DecAggregatedGroupProperty); } set { SetValue(DecAggregatedGroupProperty, value); } }
		public string DecSafeHarbor { get { return (string)GetValue(DecSafeHarborProperty); } set { SetValue(DecSafeHarborProperty, value); } }

		/// <summary>
		/// Calls ClearData so that a new record never depends on the defaults given at
		/// registration: strings start as "", flags as false and answers as null.
		/// </summary>
		public Company() {
			// ClearData is virtual, so a subclass that overrides it runs its own version here,
			// before that subclass's constructor body has run.
			ClearData();
		}

		/// <summary>
		/// Always returns true, whatever the record holds.
		/// </summary>
		public override bool Is1094ChangePossible {
			get {
				return true;
			}
		}

		/// <summary>
		/// Identifies the record by its Ein; right after construction or ClearData this returns "".
		/// </summary>
		public override string VisualId {
			get {
				return Ein;
			}
		}

		/// <summary>
		/// Puts every field back to its empty state: strings to "", checkbox flags to false, and
		/// the yes/no questions (HasForeignAddresses, group membership, self-insured, authoritative
		/// transmittal, all employees included, state reporting) to null. Any new property
		/// has to be added here, in Clone, and, for monthly fields, under the naming pattern
		/// getMonthValues expects.
		/// </summary>
		public override void ClearData() {
			// Strings are set to "" rather than null, so getMonthValues and other readers of these
			// fields see empty text, never a missing value.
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
			// ContactTitle is cleared after the other contact fields; the order does not matter
			// because each assignment is separate.
			ContactFirst = "";
			ContactMiddle = "";
			ContactLast = "";
			ContactSuffix = "";
			ContactPhone = "";
			ContactPhoneExt = "";
			ContactTitle = "";

			// The Dge block is cleared field by field; it keeps no link to the unprefixed block,
			// so clearing one never relies on the other.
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

			// Resetting to null through the hiding new property clears only this class's value,
			// not the base member of the same name.
			HasForeignAddresses = null;

			// Plain bool, so false is its only empty value.
			IsDesignatedGovernmentEntity = false;

			// Null marks each question as unanswered again, so a cleared record cannot be mistaken
			// for one with "no" answers.
			IsAggregatedAleGroupMember = null;
			IsSelfInsuredEmployer = null;
			IsAuthoritativeTransmittal = null;
			AreAllEmployeesIncluded = null;
			DoStateReporting = null;
			DoStateReportingCombo = null;
			// TotalNumberOfFormsFiled goes back to "", the same empty text as the other string
			// fields.
			TotalNumberOfFormsFiled = "";
			// All four offer-method flags go back to false, which for the two transition-relief
			// flags is also the value given in VersionOverrideProperties.
			HasCoeQualifyingOfferMethod = false;
			HasCoeQualifyingOfferMethodTransitionRelief = false;
			HasCoeSection4980HTransitionRelief = false;
			HasCoe98PctOfferMethod = false;

			// After this block, getMonthValues("AllYear") returns MinCovOffer and AggregatedGroup
			// false and the counts and SafeHarbor unset, so getReconciledMonthValues overrides
			// nothing and each month keeps its own values.
			AllYearMinCovOffer = false;
			AllYearFullTimeEmpCount = "";
			AllYearTotalEmpCount = "";
			AllYearAggregatedGroup = false;
			AllYearSafeHarbor = "";

			// Every month block is reset to the same values as AllYear: flags false, counts and
			// safe harbor "".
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

			// December is the last block; a month block missing from this list would keep its old
			// values after a clear.
			DecMinCovOffer = false;
			DecFullTimeEmpCount = "";
			DecTotalEmpCount = "";
			DecAggregatedGroup = false;
			DecSafeHarbor = "";
		}

		/// <summary>
		/// Copies this record's values from another Company, including EntityId, so the copy has
		/// the same identity. The argument must be a Company of this tax year, or the cast throws.
		/// Member collections such as AleMembers are not touched here.
		/// </summary>
		public override void Clone(Entity original) {
			// The variable c is the source record that every following line reads from.
			var c = (Company)original;

			// Copying EntityId first makes this object carry the source's identity as well as its
			// data.
			EntityId = c.EntityId;
			// Strings are copied as references; because .NET strings are immutable, the two
			// records can share them without one change reaching the other.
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

			// The Dge block is copied field by field from the same block in the source; nothing
			// moves between the Dge and unprefixed blocks.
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

			// Reads and writes the hiding bool? property on both sides, so the value copied is
			// this class's, and a null answer stays null.
			HasForeignAddresses = c.HasForeignAddresses;

			// Plain bool and bool? answers are copied as they are, so an unanswered null in the
			// source stays null here.
			IsDesignatedGovernmentEntity = c.IsDesignatedGovernmentEntity;
			IsAggregatedAleGroupMember = c.IsAggregatedAleGroupMember;
			IsSelfInsuredEmployer = c.IsSelfInsuredEmployer;
			IsAuthoritativeTransmittal = c.IsAuthoritativeTransmittal;
			AreAllEmployeesIncluded = c.AreAllEmployeesIncluded;
			DoStateReporting = c.DoStateReporting;
			DoStateReportingCombo = c.DoStateReportingCombo;
			// The count is copied as text, so unparseable content stays as typed and is not
			// checked here.
			TotalNumberOfFormsFiled = c.TotalNumberOfFormsFiled;
			HasCoeQualifyingOfferMethod = c.HasCoeQualifyingOfferMethod;
			HasCoeQualifyingOfferMethodTransitionRelief = c.HasCoeQualifyingOfferMethodTransitionRelief;
			HasCoeSection4980HTransitionRelief = c.HasCoeSection4980HTransitionRelief;
			HasCoe98PctOfferMethod = c.HasCoe98PctOfferMethod;

			// Copying AllYear as well as the month blocks means GetAllMonthValues on the copy
			// applies the same overrides and gives the same result as on the source.
			AllYearMinCovOffer = c.AllYearMinCovOffer;
			AllYearFullTimeEmpCount = c.AllYearFullTimeEmpCount;
			AllYearTotalEmpCount = c.AllYearTotalEmpCount;
			AllYearAggregatedGroup = c.AllYearAggregatedGroup;
			AllYearSafeHarbor = c.AllYearSafeHarbor;

			// Months are copied as stored, before any reconciliation; the overrides are applied
			// again each time GetAllMonthValues is called.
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

			// December is copied last, so the copy is fully filled only when this method returns.
			DecMinCovOffer = c.DecMinCovOffer;
			DecFullTimeEmpCount = c.DecFullTimeEmpCount;
			DecTotalEmpCount = c.DecTotalEmpCount;
			DecAggregatedGroup = c.DecAggregatedGroup;
			DecSafeHarbor = c.DecSafeHarbor;
		}

		/// <summary>
		/// True when at least one entry in AleMembers has one or more validation errors; with an
		/// empty collection Any returns false.
		/// </summary>
		public bool HasAleMemberError() {
			// Any stops at the first member with errors, so later members are not checked once one
			// is found.
			return AleMembers.Any((ale) => {
				return ale.PropertyValidationErrors.Count > 0;
			});
		}

		/// <summary>
		/// The same check over StateAleMemberInfos: true as soon as one entry has at least one
		/// validation error, false when there are none or the collection is empty.
		/// </summary>
		public bool HasStateAleMemberInfoError() {
			return StateAleMemberInfos.Any((cs) => {
				return cs.PropertyValidationErrors.Count > 0;
			});
		}

		/// <summary>
		/// Computes a new result on each call from the current property values; nothing is cached,
		/// so later edits show up the next time it is called.
		/// </summary>
		public CompanyAllMonthValues GetAllMonthValues() {
			var result = new CompanyAllMonthValues();
			// The AllYear values are read once and reused for all twelve months, so each month is
			// reconciled against the same snapshot.
			var allYearValues = getMonthValues("AllYear");
			// result.AllYear keeps the whole-year values as read, without any reconciliation
			// applied to them.
			result.AllYear = allYearValues;
			// Each month call reads only that month's fields plus the shared AllYear snapshot;
			// months never affect each other.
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
			// The prefixes passed here must match the three-letter prefixes in the registered
			// names exactly; Dec is the last of the twelve.
			result.Dec = getReconciledMonthValues(allYearValues, "Dec");
			return result;
		}

		/// <summary>
		/// Starts from the month's own values and replaces each part with the whole-year part when
		/// the rule for that part allows, returning the month's values with AllYear overrides
		/// applied.
		/// </summary>
		private CompanyAllMonthValues.MonthValues getReconciledMonthValues(CompanyAllMonthValues.MonthValues allYearValues, string monthAbbr) {
			// Reads the month fields by prefix, e.g. "Jun" reaches JunMinCovOffer through
			// JunSafeHarbor.
			var monthValues = getMonthValues(monthAbbr);

			// getMonthValues always marks MinCovOffer as set, so only Value decides here: a true
			// whole-year flag forces the month to true, and a false one leaves the month as
			// entered. Example: AllYear true, Jan false gives Jan true; AllYear false, Jan true
			// keeps Jan true.
			if (allYearValues.MinCovOffer.IsSet && allYearValues.MinCovOffer.Value) {
				monthValues.MinCovOffer = allYearValues.MinCovOffer;
			}

			// Any non-empty whole-year text overrides the month, even text that failed to parse.
			// Example: AllYear "50", Jan "40" gives Jan 50 and valid; AllYear "abc", Jan "40"
			// gives Jan Value 0, IsSet true and IsValid false.
			if (allYearValues.FullTimeEmpCount.IsSet) {
				monthValues.FullTimeEmpCount = allYearValues.FullTimeEmpCount;
			}

			// Total counts follow the same rule as full-time counts: a non-empty AllYear value
			// replaces the month's count whether or not it parsed.
			if (allYearValues.TotalEmpCount.IsSet) {
				monthValues.TotalEmpCount = allYearValues.TotalEmpCount;
			}

			// Like MinCovOffer, only a true AllYear flag overrides; a false one never clears a
			// month's true value.
			if (allYearValues.AggregatedGroup.IsSet && allYearValues.AggregatedGroup.Value) {
				monthValues.AggregatedGroup = allYearValues.AggregatedGroup;
			}

			// A set AllYear safe-harbor value replaces the month's value, even when the month has
			// its own value. An empty AllYear value leaves months unchanged.
			if (allYearValues.SafeHarbor.IsSet) {
				monthValues.SafeHarbor = allYearValues.SafeHarbor;
			}

			// The returned object is separate from the AllYear one, though the parts copied above
			// are the AllYear instances assigned as they are.
			return monthValues;
		}

		/// <summary>
		/// Reads the five fields of one period by name and packs them into a MonthValues, recording
		/// for each part whether it was entered and, for counts, whether it parsed.
		/// </summary>
		private CompanyAllMonthValues.MonthValues getMonthValues(string monthAbbr) {
			// Names are composed from the prefix, e.g. "Mar" + "MinCovOffer" gives
			// "MarMinCovOffer", the name registered for MarMinCovOfferProperty; passing "AllYear"
			// reaches the whole-year fields the same way.
			bool minCovOffer = Get<bool>(monthAbbr + "MinCovOffer", true);
			string fullTimeEmpCount = Get<string>(monthAbbr + "FullTimeEmpCount", true);
			string totalEmpCount = Get<string>(monthAbbr + "TotalEmpCount", true);
			bool aggregatedGroup = Get<bool>(monthAbbr + "AggregatedGroup", true);
			// Safe harbor is read as text; its set state is worked out below from whether it is
			// empty.
			string safeHarbor = Get<string>(monthAbbr + "SafeHarbor", true);

			// Month is set to the prefix that was passed, so the AllYear result carries Month
			// "AllYear". Flags are always marked IsSet, since a bool always holds a value.
			// SafeHarbor counts as set only when not null or empty; a string of spaces does count
			// as set, since only null and "" are tested.
			var result = new CompanyAllMonthValues.MonthValues() {
				Month = monthAbbr,
				MinCovOffer = new CompanyAllMonthValues.MinCovOffer() {
					Value = minCovOffer,
					IsSet = true,
				},
				AggregatedGroup = new CompanyAllMonthValues.AggregatedGroup() {
					Value = aggregatedGroup,
					IsSet = true,
				},
				SafeHarbor = new CompanyAllMonthValues.SafeHarbor() {
					Value = safeHarbor,
					IsSet = string.IsNullOrEmpty(safeHarbor) == false,
				},
			};

			// Starts at 0 so that an empty count, for which TryParse is not called, gives Value 0;
			// a failed parse also leaves 0.
			int fullTimeEmpCountValue = 0;
			// Empty or null text means nothing was entered, so IsSet is false and IsValid stays
			// false.
			bool fullTimeEmpCountSet = string.IsNullOrEmpty(fullTimeEmpCount) == false;
			bool fullTimeEmpCountIsValid = false;
			// Parsing is tried only for non-empty text; from here on IsSet stays true whether the
			// parse succeeds or not.
			if (fullTimeEmpCountSet) {
				try {
					// int.TryParse with default settings accepts an optional sign and surrounding
					// whitespace: "25" and " 25 " give 25, "-3" gives -3. Text such as "1,000",
					// "2.5" or "3000000000" (beyond int range) fails, leaving Value 0, IsSet true
					// and IsValid false.
					if (int.TryParse(fullTimeEmpCount, out fullTimeEmpCountValue)) {
						fullTimeEmpCountSet = true;
						fullTimeEmpCountIsValid = true;
					}
				} catch { }
			}

			// The three fields let callers tell apart a blank count (IsSet false), an entry that
			// did not parse (IsSet true, IsValid false) and a usable number (both true).
			result.FullTimeEmpCount = new CompanyAllMonthValues.FullTimeEmpCount() {
				Value = fullTimeEmpCountValue,
				IsSet = fullTimeEmpCountSet,
				IsValid = fullTimeEmpCountIsValid,
			};

			// Total count uses the same steps as the full-time count: 0 by default, set when not
			// empty, valid only after a successful parse.
			int totalEmpCountValue = 0;
			bool totalEmpCountSet = string.IsNullOrEmpty(totalEmpCount) == false;
			bool totalEmpCountIsValid = false;
			if (totalEmpCountSet) {
				try {
					if (int.TryParse(totalEmpCount, out totalEmpCountValue)) {
						totalEmpCountSet = true;
						totalEmpCountIsValid = true;
					}
				} catch { }
			}

			// Packaged the same way as the full-time count, so getReconciledMonthValues can test
			// IsSet on either count in the same way.
			result.TotalEmpCount = new CompanyAllMonthValues.TotalEmpCount() {
				Value = totalEmpCountValue,
				IsSet = totalEmpCountSet,
				IsValid = totalEmpCountIsValid,
			};

			// Returns the values as entered for this period; the AllYear overrides are applied
			// only by getReconciledMonthValues.
			return result;
		}
	}
}
