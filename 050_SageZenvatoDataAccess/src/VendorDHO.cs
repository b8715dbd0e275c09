using System;
using System.Diagnostics;

namespace Sage.Zenvato.DataAccess
{
    using Sage.DALRONO.RALNONO.Framework.DataTypes;
    using Sage.DALRONO.RALNONO.Framework.Common;
    using Sage.DALRONO.RALNONO.Framework.DataAccess;
    using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;

    using Sage.Zenvato.DataTypes;
    using Sage.Zenvato.Common;

    [Serializable]
    public class VendorDHO : MaintenanceDHO
    {
        #region Constructors

        public VendorDHO()
            : base()
        {
            // Starts at the framework's zero timestamp rather than DateTime.MinValue, so an object
            // that was never saved can be recognized by comparing against
            // DbDefaults.ZERO_TIMESTAMP_DATETIME.
            LastSavedAt = DbDefaults.ZERO_TIMESTAMP_DATETIME;
        }

        #endregion

        #region Identity/Persistence Management

        /// <summary>
        /// Return a copy of this object where all of the DHO collections have been copied.  Note that
        /// the DHO objects themselves are not cloned.
        /// </summary>
        /// <returns>A clone of this DHO with copied collections</returns>
        public override object Clone()
        {
            // The base clone copies the fields first. The steps below then replace the arrays,
            // terms and lists that would otherwise be shared between the two objects.
            VendorDHO retVal = (VendorDHO)base.Clone();

            // A list is copied only if it has already been created here; an unloaded list stays
            // null in the clone and is built on first access there.
            if (m_addresses != null)
            {
                // Each clone gets its own list object, so adding or removing entries in the copy
                // leaves this object's list unchanged. CopyFrom copies entries, not the DHOs
                // inside them.
                Collections.AddressDHODataSource addressesDataSource = new Collections.AddressDHODataSource(this, false);
                retVal.m_addresses = new EntityDHOList(addressesDataSource);
                retVal.m_addresses.CopyFrom(m_addresses);
            }

            if (m_customFields != null)
            {
                // Array.Clone makes a shallow copy. That is enough for strings, which are
                // immutable, so edits to the copy's slots do not reach this object.
                retVal.m_customFields = (string[])m_customFields.Clone();
            }

            if (m_insurancePolicies != null)
            {
                Collections.VendorInsuranceDHODataSource insurancePoliciesDataSource = new Collections.VendorInsuranceDHODataSource(this, false);
                retVal.m_insurancePolicies = new EntityDHOList(insurancePoliciesDataSource);
                retVal.m_insurancePolicies.CopyFrom(m_insurancePolicies);
            }

            if (m_payments != null)
            {
                // Decimals are value types, so the cloned arrays share no elements with the
                // originals.
                retVal.m_payments = (decimal[])m_payments.Clone();
            }

            if (m_purchases != null)
            {
                retVal.m_purchases = (decimal[])m_purchases.Clone();
            }

            if (m_terms != null)
            {
                // Terms is cloned only when it has been created; otherwise the clone builds its
                // own default terms on first read.
                retVal.m_terms = (PaymentTermsData)m_terms.Clone();
            }

            return retVal;
        }

        /// <summary>
        /// A Key instance containing this object's persisted unique primary key
        /// </summary>
        public override KeyInfoBase Key
        {
            get
            {
                // Built on each call from Guid, so reading Key also assigns a Guid if none exists
                // yet.
                return new KeyInfo<Guid>(Guid);
            }
        }

        /// <summary>
        /// The entity's unique identifier
        /// </summary>
        public override Guid Guid
        {
            get
            {
                // A fresh object has no identifier until first read. The first read of Guid,
                // including through Key, creates one and keeps it, so later reads return the same
                // value. Assigning Guid.Empty causes a new one to be made on the next read.
                if (m_guid == Guid.Empty)
                {
                    m_guid = Guid.NewGuid();
                }
                return m_guid;
            }
            [DebuggerStepThrough] set { m_guid = value; }
        }

        /// <summary>
        /// The user-entered ID of the vendor.  A case-insensitive unique short word identifier.
        /// </summary>
        public override string ID
        {
            [DebuggerStepThrough] get { return m_id; }
            [DebuggerStepThrough] set { m_id = value; }
        }

        #endregion

        #region Delay Load Management

        /// <summary>
        /// Must stay one more than the highest number GetGroupNumber returns (0 and 1 here).
        /// </summary>
        public override int NumberOfGroups
        {
            get { return 2; }
        }

        public override int GetGroupNumber(string propertyName)
        {
            // Every property name must appear in exactly one case. A name left out returns -1 and
            // falls back to the base class's loaded check, so a new property added without a case
            // here is not tracked with its group.
            switch (propertyName)
            {
                // Addresses and Insurance Policies are delay loaded via their own lists
                case "Addresses":
                case "Balance":
                case "Contact":
                case "CustomFields":
                case "DefaultCashAccount":
                case "DefaultPaymentMethod":
                case "Description":
                case "Email":
                case "EmpRecordNumber":
                case "FAXNumber":
                case "FederalEIN":
                case "FlagsformDelivery":
                case "GLAccountNumber":
                case "Guid":
                case "ID":
                case "InsurancePolicies":
                case "IsInactive":
                case "LastInvoiceAmount":
                case "LastInvoiceDate":
                case "LastPaymentAmount":
                case "LastPaymentDate":
                case "OurAccountWithThem":
                case "PaymentsAddressType":
                case "PhoneNumber":
                case "PhoneNumber2":
                case "POAddressType":
                case "RecordNumber":
                case "ReplaceItemIDFormOpt":
                case "Revision":
                case "ShipmentsAddressType":
                case "ShipVia":
                case "Terms":
                case "Typeof1099":
                case "UseBillPay":
                case "UsePaymentDefaults":
                case "UseStandardTerms":
                case "VendorSince":
                case "VendorType":
                case "WebAddress":
                case "Notes":
                case "LastSavedAt":
                    return 0;

                // The two 42-slot period arrays form a group of their own, so the rest of the
                // record can be loaded without them.
                case "Payments":
                case "Purchases":
                    return 1;

                // Names are matched case-sensitively, so "payments" is not treated as "Payments".
                default:
                    return -1;
            }
        }

        public override bool IsPropertyLoaded(string propertyName)
        {
            // A name this class maps to a group is answered from the group's loaded state alone.
            // An unknown name (-1) is handed to the base class, so it never counts as loaded here
            // by mistake.
            int groupNumber = GetGroupNumber(propertyName);
            if (groupNumber >= 0)
            {
                return HasGroupBeenLoaded(groupNumber);
            }
            else
            {
                return base.IsPropertyLoaded(propertyName);
            }
        }

        public override void InitializeDelayLoadGroup(int groupNumber)
        {
            switch (groupNumber)
            {
                case 1:
                    // Both period arrays are filled only when still null, so amounts already set
                    // through Payments or Purchases before the group loads are kept rather than
                    // replaced with zeros.
                    if (m_payments == null) m_payments = new decimal[42];
                    if (m_purchases == null) m_purchases = new decimal[42];
                    break;

                default:
                    // Group 1 is the only group this override can initialize; any other number,
                    // including group 0, throws here before the base class runs.
                    throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
            }

            // The base call runs after the arrays exist, so whatever the base does once a group is
            // initialized already sees non-null Payments and Purchases.
            base.InitializeDelayLoadGroup(groupNumber);
        }

        #endregion

        #region Public Properties / Accessors

        /// <summary>
        /// Total amount due to this vendor based on unpaid invoices and purchases.
        /// </summary>
        /// <value>The account receivable-related transactions amount on the Contact Information screen.</value>
        public decimal Balance
        {
            [DebuggerStepThrough] get { return m_balance; }
            [DebuggerStepThrough] set { m_balance = value; }
        }

        /// <summary>
        /// The name of the contact at the vendor
        /// </summary>
        /// <value>The name of the Contact for the Vendor in the Contact Information Screen</value>
        public string Contact
        {
            [DebuggerStepThrough] get { return m_contact; }
            [DebuggerStepThrough] set { m_contact = value; }
        }

        /// <summary>
        /// An array of custom field values from your Form Design.  Each index represents the 
        /// custom field data for the control with a Custom Field Number matching the index value.
        /// </summary>
        /// <value>The array of values of the Custom Fields for the Vendor on the Additional Information screen</value>
        public string[] CustomFields
        {
            get
            {
                // Created on first read with five empty strings, so callers can index 0 to 4
                // without a null check. A value assigned through the setter is kept as given,
                // including null, which makes the next read rebuild the five defaults.
                if (m_customFields == null)
                {
                    m_customFields = new string[5];
                    for (int index = 0; index < 5; ++index)
                    {
                        m_customFields[index] = string.Empty;
                    }
                }
                return m_customFields;
            }
            [DebuggerStepThrough] set { m_customFields = value; }
        }

        /// <summary>
        /// Default vendor account number from which to withdraw the check for payment
        /// </summary>
        /// <value>The Default Cash Account for this vendor on the Contact Inforamtion screen</value>
        public int DefaultCashAccount
        {
            [DebuggerStepThrough] get { return m_defaultCashAccount; }
            [DebuggerStepThrough] set { m_defaultCashAccount = value; }
        }

        /// <summary>
        /// Default vendor payment method, indicated as follows: 0 = Check, 1 = Credit Card, 2 = Direct Debit
        /// </summary>
        /// <value>The default payment method of this Vendor</value>
        public uint DefaultPaymentMethod
        {
            [DebuggerStepThrough] get { return m_defaultPaymentMethod; }
            [DebuggerStepThrough] set { m_defaultPaymentMethod = value; }
        }

        /// <summary>
        /// Name of the vendor
        /// </summary>
        /// <value>Name of the Vendor</value>
        public string Description
        {
            [DebuggerStepThrough] get { return m_description; }
            [DebuggerStepThrough] set { m_description = value; }
        }

        /// <summary>
        /// Email address for the Contact for the Vendor
        /// </summary>
        /// <value>The Email address for the Contact of the Vendor</value>
        public string Email
        {
            [DebuggerStepThrough] get { return m_email; }
            [DebuggerStepThrough] set { m_email = value; }
        }

        /// <summary>
        /// A portion of the page key for a single row
        /// </summary>
        /// <value>The EmpRecordNumber for a row in the PrintFormDeliveryOptionByEmployee table.</value>
        public int EmpRecordNumber
        {
            [DebuggerStepThrough] get { return m_empRecordNumber; }
            [DebuggerStepThrough] set { m_empRecordNumber = value; }
        }

        /// <summary>
        /// Fax number for the Contact for the Vendor
        /// </summary>
        /// <value>The fax number of the Contact for the Vendor</value>
        public string FAXNumber
        {
            [DebuggerStepThrough] get { return m_fAXNumber; }
            [DebuggerStepThrough] set { m_fAXNumber = value; }
        }

        /// <summary>
        /// A user-defined field for inputting the Vendor's federal identification number
        /// </summary>
        /// <value>The federal identification number for the Vendor</value>
        public string FederalEIN
        {
            [DebuggerStepThrough] get { return m_federalEIN; }
            [DebuggerStepThrough] set { m_federalEIN = value; }
        }

        /// <summary>
        /// A delivery method type value for forms.  Not shown in-product.
        /// </summary>
        /// <value>The Delivery method for the form. See the PrintFormDeliveryOptionByEmployee table enum in the Data
        /// Service library for valid values.</value>
        public uint FlagsformDelivery
        {
            [DebuggerStepThrough] get { return m_flagsformDelivery; }
            [DebuggerStepThrough] set { m_flagsformDelivery = value; }
        }

        /// <summary>
        /// Internal use.  Setting other than zero can cause layout problems on his object.
        /// </summary>
        /// <value>Account number of GL expense account for the untracked invoices and purchases entered for the vendor.</value>
        public int GLAccountNumber
        {
            [DebuggerStepThrough] get { return m_glAccountNumber; }
            [DebuggerStepThrough] set { m_glAccountNumber = value; }
        }

        /// <summary>
        /// True if the Use Inactive Vendor Check Box was used on the Contact Information Screen.
        /// </summary>
        /// <value>Indicates if this is an inactive Vendor</value>
        public bool IsInactive
        {
            [DebuggerStepThrough] get { return m_isInactive; }
            [DebuggerStepThrough] set { m_isInactive = value; }
        }

        /// <summary>
        /// The amount that was entered in with the creation of the most recent invoice
        /// </summary>
        /// <value>The amount of the invoice that the user saved last in Enter Bills</value>
        public decimal LastInvoiceAmount
        {
            [DebuggerStepThrough] get { return m_lastInvoiceAmount; }
            [DebuggerStepThrough] set { m_lastInvoiceAmount = value; }
        }

        /// <summary>
        /// The date with the creation of the most recent invoice
        /// </summary>
        /// <value>The date of the most recent invoice</value>
        public DateTime? LastInvoiceDate
        {
            [DebuggerStepThrough] get { return m_lastInvoiceDate; }
            [DebuggerStepThrough] set { m_lastInvoiceDate = value; }
        }

        /// <summary>
        /// The amount that was entered in with the creation of the most recent payment
        /// </summary>
        /// <value>The amount of the payment that the user saved last in Make Payments or Select For Payment</value>
        public decimal LastPaymentAmount
        {
            [DebuggerStepThrough] get { return m_lastPaymentAmount; }
            [DebuggerStepThrough] set { m_lastPaymentAmount = value; }
        }

        /// <summary>
        /// The date of the most recent payment
        /// </summary>
        /// <value>The date of the most recent payment made using Make Payments or Select For Payment</value>
        public DateTime? LastPaymentDate
        {
            [DebuggerStepThrough] get { return m_lastPaymentDate; }
            [DebuggerStepThrough] set { m_lastPaymentDate = value; }
        }

        /// <summary>
        /// Stores the account number that HE is using for credit with his or her vendor with whom he or she has a buying relationship.
        /// </summary>
        /// <value>The customer account number that the your company uses with the vendor</value>
        public string OurAccountWithThem
        {
            [DebuggerStepThrough] get { return m_ourAccountWithThem; }
            [DebuggerStepThrough] set { m_ourAccountWithThem = value; }
        }

        /// <summary>
        /// Amounts the vendor owes to the company (many vendors are also receiving customers)
        /// </summary>
        /// <value>An array of 42 amounts (periods 0-40 plus EOM) of payments from the vendor to the business (negative on the balance sheet).</value>
        public decimal[] Payments
        {
            get
            {
                // Created on first read with 42 zero amounts. The same size is used by
                // InitializeDelayLoadGroup, so both paths give arrays of equal length.
                if (m_payments == null)
                {
                    m_payments = new decimal[42];
                }
                return m_payments;
            }
            [DebuggerStepThrough] set { m_payments = value; }
        }

        /// <summary>
        /// The address in Addresses relevant to paying the vendor - 0 = main, 1 = secondary, 2 = Ship From, 3 = Remit, 4 = Purchase Order
        /// </summary>
        /// <value>The address type of the default remit-to address of this vendor</value>
        public int PaymentsAddressType
        {
            [DebuggerStepThrough] get { return m_paymentsAddressType; }
            [DebuggerStepThrough] set { m_paymentsAddressType = value; }
        }

        /// <summary>
        /// Phone number for the Contact for the Vendor
        /// </summary>
        /// <value>The phone number of the Contact of the Vendor</value>
        public string PhoneNumber
        {
            [DebuggerStepThrough] get { return m_phoneNumber; }
            [DebuggerStepThrough] set { m_phoneNumber = value; }
        }

        /// <summary>
        /// Alternative Phone number for the Contact for the Vendor
        /// </summary>
        /// <value>The alternative phone number of the Contact of the Vendor</value>
        public string PhoneNumber2
        {
            [DebuggerStepThrough] get { return m_phoneNumber2; }
            [DebuggerStepThrough] set { m_phoneNumber2 = value; }
        }

        /// <summary>
        /// The address in Addresses relevant to purchase orders - 0 = main, 1 = secondary, 2 = Ship From, 3 = Remit, 4 = Purchase Order
        /// </summary>
        /// <value>The address type of the default purchase order address of this vendor</value>
        public int POAddressType
        {
            [DebuggerStepThrough] get { return m_poAddressType; }
            [DebuggerStepThrough] set { m_poAddressType = value; }
        }
        
        /// <summary>
        /// Amounts the business owes to the vendor (many vendors are also delivering suppliers)
        /// </summary>
        /// <value>An array of 42 amounts (periods 0-40 plus EOM) of payments from the business to the vendor (typically positive on the balance sheet).</value>
        public decimal[] Purchases
        {
            get
            {
                // Same lazy creation and length as Payments; code that walks the periods expects
                // both arrays to have 42 slots.
                if (m_purchases == null)
                {
                    m_purchases = new decimal[42];
                }
                return m_purchases;
            }
            [DebuggerStepThrough] set { m_purchases = value; }
        }

        /// <summary>
        /// Row identifier in the Vendors table.  Not shown in-product.
        /// </summary>
        /// <value>The unique identifier for this vendor from the database</value>
        public int RecordNumber
        {
            [DebuggerStepThrough] get { return m_recordNumber; }
            [DebuggerStepThrough] set { m_recordNumber = value; }
        }

        /// <summary>
        /// The vendor's ItemReplaceFormOption if he overwrote the company setting.  See ItemIDReplacement for values.
        /// Not currently shown in-product.
        /// </summary>
        /// <value>See Type Description.  Value is not shown or utilized in v2010.1.</value>
        public ItemIDReplacement ReplaceItemIDFormOpt
        {
            [DebuggerStepThrough] get { return m_replaceItemIDFormOpt; }
            [DebuggerStepThrough] set { m_replaceItemIDFormOpt = value; }
        }

        /// <summary>
        /// The address in Addresses relevant to shipments from the vendor - 0 = main, 1 = secondary, 2 = Ship From, 3 = Remit, 4 = Purchase Order
        /// </summary>
        /// <value>The address type of the default shipping address from this vendor</value>
        public int ShipmentsAddressType
        {
            [DebuggerStepThrough] get { return m_shipmentsAddressType; }
            [DebuggerStepThrough] set { m_shipmentsAddressType = value; }
        }

        /// <summary>
        /// The default vendor ship via
        /// </summary>
        /// <value>The Shipping method for this Vendor</value>
        public string ShipVia
        {
            [DebuggerStepThrough] get { return m_shipVia; }
            [DebuggerStepThrough] set { m_shipVia = value; }
        }

        /// <summary>
        /// Payment Terms for the vendor, as a class
        /// </summary>
        /// <value>Object containing the terms options for this vendor.  See the PaymentTermsData Class for details.</value>
        public PaymentTermsData Terms
        {
            get
            {
                // A default PaymentTermsData is created on first read, so Terms never returns null
                // unless null is assigned and no read follows.
                if (m_terms == null)
                {
                    m_terms = new PaymentTermsData();
                }
                return m_terms;
            }
            [DebuggerStepThrough] set { m_terms = value; }
        }

        /// <summary>
        /// For 1099 forms, the tax ID number for this vendor.  If blank, the federal employer ID number is used instead.
        /// </summary>
        /// <value>The TypeOf1099 column in the row for this vendor in the Vendors table.  Not shown in-product.</value>
        public TypeOf1099 Typeof1099
        {
            [DebuggerStepThrough] get { return m_typeof1099; }
            [DebuggerStepThrough] set { m_typeof1099 = value; }
        }

        /// <summary>
        /// If true, he wants to print this vendor's payments on a bank payment form
        /// </summary>
        /// <value>True if this vendor is marked to be seen by the program when selecting what vendors to participate in bank payments.  Not shown in-product.</value>
        public bool UseBillPay
        {
            [DebuggerStepThrough] get { return m_useBillPay; }
            [DebuggerStepThrough] set { m_useBillPay = value; }
        }

        /// <summary>
        /// Whether or not the vendor's payment methods and payment cash account are the same as default settings
        /// </summary>
        /// <value>True, by default, if a payment at any time will use the default payment method and cash account of the vendor.  False indicates it overrides the defaults.</value>
        public bool UsePaymentDefaults
        {
            [DebuggerStepThrough] get { return m_usePaymentDefaults; }
            [DebuggerStepThrough] set { m_usePaymentDefaults = value; }
        }

        /// <summary>
        /// True if the standard payment terms are used.
        /// </summary>
        /// <value>True if the standard payment terms are used.</value>
        public bool UseStandardTerms
        {
            [DebuggerStepThrough] get { return m_useStandardTerms; }
            [DebuggerStepThrough] set { m_useStandardTerms = value; }
        }

        /// <summary>
        /// The Date of the Vendor's first transaction
        /// </summary>
        /// <value>The Vendors Since Date on the Contact Information screen, which wll be blank if the vendor has no transactions.</value>
        public DateTime? VendorSince
        {
            [DebuggerStepThrough] get { return m_vendorSince; }
            [DebuggerStepThrough] set { m_vendorSince = value; }
        }

        /// <summary>
        /// A user-defined field that categorizes the vendor in whatever means you choose.  Viewable as a filter.
        /// </summary>
        /// <value>The user-entered Vendor Type on the Contact Notes/Alert Screen</value>
        public string VendorType
        {
            [DebuggerStepThrough] get { return m_vendorType; }
            [DebuggerStepThrough] set { m_vendorType = value; }
        }

        /// <summary>
        /// The full URL of the web site, if applicable, for this vendor or company
        /// </summary>
        /// <value>The web site on the Contact Information screen</value>
        public string WebAddress
        {
            [DebuggerStepThrough] get { return m_webAddress; }
            [DebuggerStepThrough] set { m_webAddress = value; }
        }

        /// <summary>
        /// A memo field that can contain text or hyperlinks.
        /// </summary>
        /// <value>The Notes value from a hyperlinked note in the Hyperlink Notes grid on the Notes/Alert tab</value>
        public string Notes
        {
            [DebuggerStepThrough] get { return m_notes; }
            [DebuggerStepThrough] set { m_notes = value; }
        }

        /// <summary>
        /// The last date that save was called on this object
        /// </summary>
        /// <value>This DateTime is set to the current system local time when the Save() method is invoked, successful or not.</value>
        public DateTime LastSavedAt
        {
            [DebuggerStepThrough] get { return m_lastSavedAt; }
            [DebuggerStepThrough] set { m_lastSavedAt = value; }
        }

        #endregion

        #region DHO Collection Accessors

        public bool HasAddressesBeenLoaded
        {
            // Checks only whether the list object exists; reading Addresses creates it, so after
            // that this is always true even if no rows have been fetched.
            get { return (m_addresses != null); }
        }

        public EntityDHOList Addresses
        {
            get
            {
                // The list is created here with a data source that uses this vendor, and its
                // entries are loaded through that list rather than through the delay-load groups.
                if (m_addresses == null)
                {
                    m_addresses = new EntityDHOList(new Collections.AddressDHODataSource(this));
                }
                return m_addresses;
            }
        }

        public bool HasInsurancePoliciesBeenLoaded
        {
            // As with addresses, true as soon as InsurancePolicies has been read once.
            get { return (m_insurancePolicies != null); }
        }

        public EntityDHOList InsurancePolicies
        {
            get
            {
                // Created on first read and reused after that; the same instance is returned on
                // every later read.
                if (m_insurancePolicies == null)
                {
                    m_insurancePolicies = new EntityDHOList(new Collections.VendorInsuranceDHODataSource(this));
                }
                return m_insurancePolicies;
            }
        }

        #endregion

        #region Private Fields

        private decimal m_balance;
        /// <summary>
        /// String fields start empty rather than null, so a new vendor reads as blank text; the
        /// setters still accept null.
        /// </summary>
        private string m_contact = string.Empty;
        private string[] m_customFields;
        private int m_defaultCashAccount;
        private uint m_defaultPaymentMethod;
        private string m_description = string.Empty;
        private string m_email = string.Empty;
        private int m_empRecordNumber;
        private string m_fAXNumber = string.Empty;
        private string m_federalEIN = string.Empty;
        private uint m_flagsformDelivery;
        private int m_glAccountNumber;
        private Guid m_guid;
        private string m_id = string.Empty;
        private bool m_isInactive;
        private decimal m_lastInvoiceAmount;
        private DateTime? m_lastInvoiceDate;
        private decimal m_lastPaymentAmount;
        private DateTime? m_lastPaymentDate;
        private string m_ourAccountWithThem = string.Empty;
        private decimal[] m_payments;
        private int m_paymentsAddressType;
        private string m_phoneNumber = string.Empty;
        private string m_phoneNumber2 = string.Empty;
        private int m_poAddressType;
        private decimal[] m_purchases;
        private int m_recordNumber;
        private ItemIDReplacement m_replaceItemIDFormOpt;
        private int m_shipmentsAddressType;
        private string m_shipVia = string.Empty;
        private PaymentTermsData m_terms;
        private TypeOf1099 m_typeof1099;
        private bool m_useBillPay;
        private bool m_usePaymentDefaults;
        private bool m_useStandardTerms;
        private DateTime? m_vendorSince;
        private string m_vendorType = string.Empty;
        private string m_webAddress = string.Empty;
        private string m_notes = string.Empty;

        /// <summary>
        /// These two lists stay null until first read or until a clone copies them; the
        /// Has...BeenLoaded properties depend on that null state.
        /// </summary>
        private EntityDHOList m_addresses;
        private EntityDHOList m_insurancePolicies;
        private DateTime m_lastSavedAt;

        #endregion
    }
}
