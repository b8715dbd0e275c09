/*
 * CustomerDHO holds one customer record in memory as a MaintenanceDHO, with most fields stored as
 * plain get/set pairs. Its properties fall into two load groups: GetGroupNumber maps each property
 * name to group 0 or group 1 (the Payments and Sales arrays), and IsPropertyLoaded uses that
 * mapping to ask the base class whether the group has been loaded. InitializeDelayLoadGroup
 * accepts only group 1, allocating any missing arrays before handing off to the base. Several
 * members build their backing value on first read: Guid, the child address and contact lists, the
 * holder and terms data, and the arrays. Clone gives the copy its own instance of each of those
 * reference members that is already set.
 */
using System;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;

namespace Sage.Zenvato.DataAccess
{
    [Serializable]
    public class CustomerDHO : MaintenanceDHO
    {

        /// <summary>
        /// The base constructor runs first, then LastSavedAt starts at the database default
        /// timestamp instead of DateTime's default value, so a new record carries that default
        /// until it is saved.
        /// </summary>
        public CustomerDHO()
            : base()
        {
            LastSavedAt = DbDefaults.ZERO_TIMESTAMP_DATETIME;
        }

        /// <summary>
        /// A new KeyInfo is built on every read, from the Guid property. On a fresh object the
        /// first read of Key therefore assigns a new Guid, and later reads wrap that same value.
        /// </summary>
        public override Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase Key
        {
            get { return new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<Guid>(Guid); }
        }

        /// <summary>
        /// This count must match the groups GetGroupNumber can return, which are 0 and 1.
        /// </summary>
        public override int NumberOfGroups
        {
            get
            {
                return 2;
            }
        }

        private decimal m_balance;
        public decimal Balance
        {
            get { return m_balance; }
            set { m_balance = value; }
        }

        private bool m_billPresentmentEnabled;
        public bool BillPresentmentEnabled
        {
            get { return m_billPresentmentEnabled; }
            set { m_billPresentmentEnabled = value; }
        }

        /// <summary>
        /// Stays null until Addresses is first read, so the null check in HasAddressesBeenLoaded
        /// can tell whether the list exists without creating it.
        /// </summary>
        private EntityDHOList m_addresses;
        /// <summary>
        /// Check to see if property Addresses has been loaded.
        /// </summary>
        public bool HasAddressesBeenLoaded
        {
            get { return m_addresses != null; }
        }

        /// <summary>
        /// List of addresses
        /// </summary>
        public EntityDHOList Addresses
        {
            get
            {
                // The data source is given this instance, tying the list to this customer. Once
                // created, the list is never replaced except in a clone.
                if (m_addresses == null)
                    m_addresses = new EntityDHOList(new AddressDHODataSource(this));
                return m_addresses;
            }
        }

        private string m_category = String.Empty;
        public string Category
        {
            get { return m_category; }
            set { m_category = value; }
        }

        private NameAndAddressData m_ccHolderInfo;
        public NameAndAddressData CcHolderInfo
        {
            get
            {
                // Created on demand. Even after the setter stores null, the next read builds a
                // fresh empty NameAndAddressData, so this getter never returns null.
                if (m_ccHolderInfo == null)
                    m_ccHolderInfo = new NameAndAddressData();

                return m_ccHolderInfo;
            }
            set { m_ccHolderInfo = value; }
        }

        private Guid m_ccStoredAccountReference;
        public Guid CcStoredAccountReference
        {
            get { return m_ccStoredAccountReference; }
            set { m_ccStoredAccountReference = value; }
        }

        private string m_ccMaskedNumber = String.Empty;
        public string CcMaskedNumber
        {
            get { return m_ccMaskedNumber; }
            set { m_ccMaskedNumber = value; }
        }

        private DateTime? m_ccExpireDate; 
        public DateTime? CcExpireDate
        {
            get { return m_ccExpireDate; }
            set { m_ccExpireDate = value; }
        }

        /// <summary>
        /// Works the same way as m_addresses: it is null until Contacts is read, and
        /// HasContactsBeenLoaded only tests for null.
        /// </summary>
        private EntityDHOList m_contacts;
        /// <summary>
        /// Check to see if property Contacts has been loaded.
        /// </summary>
        public bool HasContactsBeenLoaded
        {
            get { return m_contacts != null; }
        }

        /// <summary>
        /// List of contacts
        /// </summary>
        public EntityDHOList Contacts
        {
            get
            {
                // Created only on first read, with this instance passed to the data source.
                if (m_contacts == null)
                    m_contacts = new EntityDHOList(new ContactDHODataSource(this));
                return m_contacts;
            }
        }

        private CustomerCreditStatus m_creditStatus;
        public CustomerCreditStatus CreditStatus
        {
            get { return m_creditStatus; }
            set { m_creditStatus = value; }
        }

        private string[] m_customFields;
        public string[] CustomFields
        {
            get
            {
                // On first read, or after null has been set, the array is rebuilt with five empty
                // strings. CustomField1 to CustomField5 read slots 0 to 4, so an array given to
                // the setter needs at least five entries for those properties to work.
                if (m_customFields == null)
                {
                    m_customFields = new string[5];
                    for (int i = 0; i < 5; i++)
                    {
                        m_customFields[i] = String.Empty;
                    }
                }
                return m_customFields;
            }
            set { m_customFields = value; }
        }

        private DateTime? m_dateAdded;
        public DateTime? DateAdded
        {
            get { return m_dateAdded; }
            set { m_dateAdded = value; }
        }

        private int m_daysToPayInvoices;
        public int DaysToPayInvoices
        {
            get { return m_daysToPayInvoices; }
            set { m_daysToPayInvoices = value; }
        }

        private int m_defaultCashAccount;
        public int DefaultCashAccount
        {
            get { return m_defaultCashAccount; }
            set { m_defaultCashAccount = value; }
        }

        private string m_defaultPaymentMethod = String.Empty;
        public string DefaultPaymentMethod
        {
            get { return m_defaultPaymentMethod; }
            set { m_defaultPaymentMethod = value; }
        }

        private string m_description = String.Empty;
        public string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        private string m_email = String.Empty;
        public string Email
        {
            get { return m_email; }
            set { m_email = value; }
        }

        private string m_faxNumber = String.Empty;
        public string FaxNumber
        {
            get { return m_faxNumber; }
            set { m_faxNumber = value; }
        }

        private uint m_formDeliveryFlags;
        public uint FormDeliveryFlags
        {
            get { return m_formDeliveryFlags; }
            set { m_formDeliveryFlags = value; }
        }

        /// <summary>
        /// Guid.Empty here means no identifier has been assigned yet.
        /// </summary>
        private Guid m_guid;
        public override Guid Guid
        {
            get
            {
                // The first read of an unassigned Guid generates a new one and keeps it, so
                // repeated reads agree. Setting Guid.Empty makes the next read produce a different
                // new value.
                if (m_guid == Guid.Empty)
                    m_guid = Guid.NewGuid();
                return m_guid;
            }
            set { m_guid = value; }
        }

        private string m_id = String.Empty;
        public override string ID
        {
            get { return m_id; }
            set { m_id = value; }
        }

        private bool m_isInactive;
        public bool IsInactive
        {
            get { return m_isInactive; }
            set { m_isInactive = value; }
        }

        private bool m_isProspect;
        public bool IsProspect
        {
            get { return m_isProspect; }
            set { m_isProspect = value; }
        }

        private decimal m_lastInvoiceAmount;
        public decimal LastInvoiceAmount
        {
            get { return m_lastInvoiceAmount; }
            set { m_lastInvoiceAmount = value; }
        }

        private DateTime? m_lastInvoiceDate;
        public DateTime? LastInvoiceDate
        {
            get { return m_lastInvoiceDate; }
            set { m_lastInvoiceDate = value; }
        }

        private decimal m_lastPaymentAmount;
        public decimal LastPaymentAmount
        {
            get { return m_lastPaymentAmount; }
            set { m_lastPaymentAmount = value; }
        }

        private DateTime? m_lastPaymentDate;
        public DateTime? LastPaymentDate
        {
            get { return m_lastPaymentDate; }
            set { m_lastPaymentDate = value; }
        }

        private DateTime? m_lastStatementDate;
        public DateTime? LastStatementDate
        {
            get { return m_lastStatementDate; }
            set { m_lastStatementDate = value; }
        }

        private uint m_numberOfPaidInvoices;
        public uint NumberOfPaidInvoices
        {
            get { return m_numberOfPaidInvoices; }
            set { m_numberOfPaidInvoices = value; }
        }

        private string m_openPO = String.Empty;
        public string OpenPO
        {
            get { return m_openPO; }
            set { m_openPO = value; }
        }

        private string m_ourAccount = String.Empty;
        public string OurAccount
        {
            get { return m_ourAccount; }
            set { m_ourAccount = value; }
        }

        /// <summary>
        /// In delay-load group 1 together with m_sales.
        /// </summary>
        private decimal[] m_payments;
        public decimal[] Payments
        {
            get
            {
                // The array is allocated as 42 zeros on first read, the same length
                // InitializeDelayLoadGroup uses. The setter does not check the length of an array
                // it is given.
                if (m_payments == null)
                    m_payments = new decimal[42];
                return m_payments;
            }
            set { m_payments = value; }
        }

        private string m_phoneNumber = String.Empty;
        public string PhoneNumber
        {
            get { return m_phoneNumber; }
            set { m_phoneNumber = value; }
        }

        private string m_phoneNumber2 = String.Empty;
        public string PhoneNumber2
        {
            get { return m_phoneNumber2; }
            set { m_phoneNumber2 = value; }
        }

        private PaymentTermsData m_paymentTerms;
        public PaymentTermsData PaymentTerms
        {
            get
            {
                if (m_paymentTerms == null)
                    m_paymentTerms = new PaymentTermsData();
                return m_paymentTerms;
            }
            set { m_paymentTerms = value; }
        }

        private ushort m_priceLevel;
        public ushort PriceLevel
        {
            get { return m_priceLevel; }
            set { m_priceLevel = value; }
        }

        private string m_primaryContactName = String.Empty;
        public string PrimaryContactName
        {
            get { return m_primaryContactName; }
            set { m_primaryContactName = value; }
        }

        private int m_recordNumber;
        public int RecordNumber
        {
            get { return m_recordNumber; }
            set { m_recordNumber = value; }
        }

        private ItemIDReplacement m_replaceItemIDFormOpt;
        public ItemIDReplacement ReplaceItemIDFormOpt
        {
            get { return m_replaceItemIDFormOpt; }
            set { m_replaceItemIDFormOpt = value; }
        }

        private decimal[] m_sales;
        public decimal[] Sales
        {
            get
            {
                // Built in the same way as Payments: a null field becomes 42 zeros on first read.
                if (m_sales == null)
                    m_sales = new decimal[42];
                return m_sales;
            }
            set { m_sales = value; }
        }

        private int m_salesRepRecordNumber;
        public int SalesRepRecordNumber
        {
            get { return m_salesRepRecordNumber; }
            set { m_salesRepRecordNumber = value; }
        }

        private string m_salesTaxResaleNumber = String.Empty;
        public string SalesTaxResaleNumber
        {
            get { return m_salesTaxResaleNumber; }
            set { m_salesTaxResaleNumber = value; }
        }

        private string m_shipVia = String.Empty;
        public string ShipVia
        {
            get { return m_shipVia; }
            set { m_shipVia = value; }
        }

        private bool m_usePaymentDefaults;
        public bool UsePaymentDefaults
        {
            get { return m_usePaymentDefaults; }
            set { m_usePaymentDefaults = value; }
        }

        private bool m_usePaymentDefaultsForPMAndCA;
        public bool UsePaymentDefaultsForPMAndCA
        {
            get { return m_usePaymentDefaultsForPMAndCA; }
            set { m_usePaymentDefaultsForPMAndCA = value; }
        }

        private bool m_useStandardTerms;
        public bool UseStandardTerms
        {
            get { return m_useStandardTerms; }
            set { m_useStandardTerms = value; }
        }

        private int m_usualSalesAccount;
        public int UsualSalesAccount
        {
            get { return m_usualSalesAccount; }
            set { m_usualSalesAccount = value; }
        }

        private string m_webAddress = String.Empty;
        public string WebAddress
        {
            get { return m_webAddress; }
            set { m_webAddress = value; }
        }

        /// <summary>
        /// Begins at the value set in the constructor, not at DateTime.MinValue.
        /// </summary>
        private DateTime m_lastSavedAt;
        public DateTime LastSavedAt
        {
            get { return m_lastSavedAt; }
            set { m_lastSavedAt = value; }
        }



        private string m_creditStatusMsg = String.Empty;
        public string CreditStatusMsg
        {
            get { return m_creditStatusMsg; }
            set { m_creditStatusMsg = value; }
        }

        private Guid m_ACHStoredAccountReference;
        public Guid ACHStoredAccountReference
        {
            get { return m_ACHStoredAccountReference; }
            set { m_ACHStoredAccountReference = value; }
        }

        private string m_ACHMaskedBankAccountNumber = String.Empty;
        public string ACHMaskedBankAccountNumber
        {
            get { return m_ACHMaskedBankAccountNumber; }
            set { m_ACHMaskedBankAccountNumber = value; }
        }

        /// <summary>
        /// Names are matched exactly and case-sensitively against this list. Any property added to
        /// the class must be listed here, or it falls to -1 and IsPropertyLoaded passes it to the
        /// base implementation instead of a group check.
        /// </summary>
        public override int GetGroupNumber(string propertyName)
        {
            switch (propertyName)
            {
                case "Addresses":
                case "Balance":
                case "BillPresentmentEnabled":
                case "Category":
                case "CcHolderInfo":
                case "CcStoredAccountReference":
                case "CcMaskedNumber":
                case "CcExpireDate":
                case "Contacts":
                case "CreditStatus":
                case "CustomFields":
                case "DateAdded":
                case "DaysToPayInvoices":
                case "DefaultCashAccount":
                case "DefaultPaymentMethod":
                case "Description":
                case "Email":
                case "FaxNumber":
                case "FormDeliveryFlags":
                case "Guid":
                case "ID":
                case "IsInactive":
                case "IsProspect":
                case "LastInvoiceAmount":
                case "LastInvoiceDate":
                case "LastPaymentAmount":
                case "LastPaymentDate":
                case "LastStatementDate":
                case "NumberOfPaidInvoices":
                case "OpenPO":
                case "OurAccount":
                case "PaymentTerms":
                case "PhoneNumber":
                case "PhoneNumber2":
                case "PriceLevel":
                case "PrimaryContactName":
                case "RecordNumber":
                case "ReplaceItemIDFormOpt":
                case "Revision":
                case "SalesRepRecordNumber":
                case "SalesTaxResaleNumber":
                case "ShipVia":
                case "UsePaymentDefaults":
                case "UsePaymentDefaultsForPMAndCA":
                case "UseStandardTerms":
                case "UsualSalesAccount":
                case "WebAddress":

                case "LastSavedAt":
                case "CreditStatusMsg":
                case "ACHStoredAccountReference":
                case "ACHMaskedBankAccountNumber":
                    // All of these share group 0, including the Addresses and Contacts lists and
                    // the lazily built CcHolderInfo, PaymentTerms and CustomFields.
                    return 0;
                // Only the two arrays are in group 1, the group InitializeDelayLoadGroup can
                // prepare.
                case "Payments":
                case "Sales":
                    return 1;
                default:
                    // -1 marks a name that this class does not assign to a group.
                    return -1;
            }
        }

        public override bool IsPropertyLoaded(string propertyName)
        {
            // For example, "Sales" gives 1 and the answer is HasGroupBeenLoaded(1), while
            // "Balance" gives 0. An unknown name such as "Foo" gives -1 and is passed to the base
            // implementation.
            int i = GetGroupNumber(propertyName);
            if (i >= 0)
                return base.HasGroupBeenLoaded(i);
            return base.IsPropertyLoaded(propertyName);
        }

        public override void InitializeDelayLoadGroup(int groupNumber)
        {
            // Only group 1 is handled here. Group 0, or any other number, reaches the default
            // branch and throws.
            switch (groupNumber)
            {
                case 1:
                    // Arrays that already exist are kept as they are, so their values survive.
                    // Only null arrays get the 42 zero entries.
                    if (m_payments == null)
                        m_payments = new decimal[42];

                    if (m_sales == null)
                        m_sales = new decimal[42];
                    break;
                default:
                    // For group 0 the message reads "Group 0 is not supported by CustomerDHO." (or
                    // the runtime type name of a subclass), and the base call below is never
                    // reached.
                    throw new ApplicationException(String.Format("Group {0} is not supported by {1}.",
                        groupNumber.ToString(), this.GetType().Name));
            }
            // The base class is told only after both arrays exist, so group 1's arrays are
            // non-null by the time the base records or uses the group.
            base.InitializeDelayLoadGroup(groupNumber);
        }

        public override object Clone()
        {
            // The base clone is cast back to CustomerDHO. Each reference field set on this
            // instance is then replaced in the copy, while null fields stay as the base clone left
            // them.
            CustomerDHO obj = (CustomerDHO)base.Clone();
            if (m_addresses != null)
            {
                // The data source is built over the copy with false passed to it, and the
                // list is then filled by CopyFrom. The copy's list therefore holds the current
                // entries rather than reading them again through the source. If this step were
                // dropped, the copy would keep the base clone's reference and share the list with
                // this instance.
                AddressDHODataSource ds = new AddressDHODataSource(obj, false);
                obj.m_addresses = new Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList(ds);
                obj.m_addresses.CopyFrom(m_addresses);
            }
            // Cloned only if it is set. When it is null, the copy builds its own empty instance on
            // first read, the same as the original would.
            if (m_ccHolderInfo != null)
            {
                obj.m_ccHolderInfo = (NameAndAddressData)m_ccHolderInfo.Clone();
            }
            if (m_contacts != null)
            {
                // Same pattern as Addresses: a source built over the copy with false, then
                // CopyFrom. Without this the two objects would share one contact list.
                ContactDHODataSource ds = new ContactDHODataSource(obj, false);
                obj.m_contacts = new Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList(ds);
                obj.m_contacts.CopyFrom(m_contacts);
            }
            if (m_customFields != null)
            {
                // Array.Clone gives the copy a separate array, so writing through CustomFieldN on
                // one object no longer changes the other. Strings are immutable, so sharing the
                // elements is harmless.
                obj.m_customFields = (string[])m_customFields.Clone();
            }
            if (m_payments != null)
            {
                // A separate array of decimal values. Changing Payments on the copy leaves the
                // original unchanged.
                obj.m_payments = (decimal[])m_payments.Clone();
            }
            if (m_paymentTerms != null)
            {
                // Cloned so the copy does not share the original's PaymentTerms object. Left as
                // the base clone left it when it is null.
                obj.m_paymentTerms = (PaymentTermsData)m_paymentTerms.Clone();
            }
            if (m_sales != null)
            {
                obj.m_sales = (decimal[])m_sales.Clone();
            }
            return obj;
        }

        /// <summary>
        /// Each CustomFieldN property goes through the CustomFields getter, so reading or writing
        /// any one of them creates the five-slot array if it is missing. Writes land in the shared
        /// array and show up through CustomFields.
        /// </summary>
        public string CustomField1
        {
            get { return CustomFields[0]; }
            set { CustomFields[0] = value; }
        }

        public string CustomField2
        {
            get { return CustomFields[1]; }
            set { CustomFields[1] = value; }
        }

        public string CustomField3
        {
            get { return CustomFields[2]; }
            set { CustomFields[2] = value; }
        }

        public string CustomField4
        {
            get { return CustomFields[3]; }
            set { CustomFields[3] = value; }
        }

        /// <summary>
        /// Slot 4 is the last one the default five-entry array provides.
        /// </summary>
        public string CustomField5
        {
            get { return CustomFields[4]; }
            set { CustomFields[4] = value; }
        }
    }
}
