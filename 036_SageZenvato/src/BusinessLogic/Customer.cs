using System;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.BusinessLogic.Legacy;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.BusinessLogic
{
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(CustomerDLO))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.KeyClass, typeof(KeyInfo<Guid>))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(CustomerFactory))]
    public partial class Customer : MaintenanceBusinessObject, IRecordNumberSupport, IIDCreatable, IKeyedData<KeyInfo<Guid>>
    {
        public Customer()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public Customer(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public Customer(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public Customer(CustomerDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public Customer(ITracksChanges parent, string parentPropertyName, CustomerDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        protected CustomerDHO MyDHO
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return DHO as CustomerDHO; }
        }

        protected override EntityDLO DLO
        {
            get { return CustomerDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new CustomerDHO();
        }

        protected override Entity NewBasedOnCurrent()
        {
            return new Customer(DHO.Key);
        }

        public decimal Balance
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.Balance; }
            set
            {
                if (Balance != value)
                {
                    PrePropertySet("Balance", Balance, value);
                    try
                    {
                        MyDHO.Balance = value;
                    }
                    finally
                    {
                        PostPropertySet("Balance", value);
                    }
                }
            }
        }

        private AddressList m_addresses;
        public AddressList Addresses
        {
            get
            {
                if (m_addresses == null)
                {
                    m_addresses = new AddressList(MyDHO.Addresses);
                    m_addresses.SetParentInfo(this, "Addresses");
                    if (!IsAdded && !MyDHO.Addresses.HasAnyDataBeenLoaded)
                        m_addresses.LoadAll();
                    PropertyInitialized("Addresses");
                }
                return m_addresses;
            }
        }

        public string Category
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.Category; }
            set
            {
                if (Category != value)
                {
                    PrePropertySet("Category", Category, value);
                    try
                    {
                        MyDHO.Category = value;
                    }
                    finally
                    {
                        PostPropertySet("Category", value);
                    }
                }
            }
        }

        private ContactList m_contacts;
        public ContactList Contacts
        {
            get
            {
                if (m_contacts == null)
                {
                    m_contacts = new ContactList(MyDHO.Contacts);
                    m_contacts.SetParentInfo(this, "Contacts");
                    if (!IsAdded && !MyDHO.Contacts.HasAnyDataBeenLoaded)
                    {
                        m_contacts.LoadAll();
                        // A contact's address is the customer's address with its AddressRecordNumber.
                        foreach (ContactDHO contact in MyDHO.Contacts)
                            foreach (Address address in Addresses)
                                if (contact.AddressRecordNumber != 0 && address.RecordNumber == contact.AddressRecordNumber)
                                    contact.ContactAddress = address.AddressDHO;
                    }
                    PropertyInitialized("Contacts");
                }
                return m_contacts;
            }
        }

        public CustomerCreditStatus CreditStatus
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.CreditStatus; }
            set
            {
                if (CreditStatus != value)
                {
                    PrePropertySet("CreditStatus", CreditStatus, value);
                    try
                    {
                        MyDHO.CreditStatus = value;
                    }
                    finally
                    {
                        PostPropertySet("CreditStatus", value);
                    }
                }
            }
        }

        public string[] CustomFields
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.CustomFields; }
            set
            {
                if (!object.Equals(CustomFields, value))
                {
                    PrePropertySet("CustomFields", CustomFields, value);
                    try
                    {
                        MyDHO.CustomFields = value;
                    }
                    finally
                    {
                        PostPropertySet("CustomFields", value);
                    }
                }
            }
        }

        public DateTime? DateAdded
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.DateAdded; }
            set
            {
                if (DateAdded != value)
                {
                    PrePropertySet("DateAdded", DateAdded, value);
                    try
                    {
                        MyDHO.DateAdded = value;
                    }
                    finally
                    {
                        PostPropertySet("DateAdded", value);
                    }
                }
            }
        }

        public int DefaultCashAccount
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.DefaultCashAccount; }
            set
            {
                if (DefaultCashAccount != value)
                {
                    PrePropertySet("DefaultCashAccount", DefaultCashAccount, value);
                    try
                    {
                        MyDHO.DefaultCashAccount = value;
                    }
                    finally
                    {
                        PostPropertySet("DefaultCashAccount", value);
                    }
                }
            }
        }

        public string DefaultPaymentMethod
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.DefaultPaymentMethod; }
            set
            {
                if (DefaultPaymentMethod != value)
                {
                    PrePropertySet("DefaultPaymentMethod", DefaultPaymentMethod, value);
                    try
                    {
                        MyDHO.DefaultPaymentMethod = value;
                    }
                    finally
                    {
                        PostPropertySet("DefaultPaymentMethod", value);
                    }
                }
            }
        }

        public string Description
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.Description; }
            set
            {
                if (Description != value)
                {
                    PrePropertySet("Description", Description, value);
                    try
                    {
                        MyDHO.Description = value;
                    }
                    finally
                    {
                        PostPropertySet("Description", value);
                    }
                }
            }
        }

        public string Email
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.Email; }
            set
            {
                if (Email != value)
                {
                    PrePropertySet("Email", Email, value);
                    try
                    {
                        MyDHO.Email = value;
                    }
                    finally
                    {
                        PostPropertySet("Email", value);
                    }
                }
            }
        }

        public string FaxNumber
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.FaxNumber; }
            set
            {
                if (FaxNumber != value)
                {
                    PrePropertySet("FaxNumber", FaxNumber, value);
                    try
                    {
                        MyDHO.FaxNumber = value;
                    }
                    finally
                    {
                        PostPropertySet("FaxNumber", value);
                    }
                }
            }
        }

        public uint FormDeliveryFlags
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.FormDeliveryFlags; }
            set
            {
                if (FormDeliveryFlags != value)
                {
                    PrePropertySet("FormDeliveryFlags", FormDeliveryFlags, value);
                    try
                    {
                        MyDHO.FormDeliveryFlags = value;
                    }
                    finally
                    {
                        PostPropertySet("FormDeliveryFlags", value);
                    }
                }
            }
        }

        public bool IsInactive
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.IsInactive; }
            set
            {
                if (IsInactive != value)
                {
                    PrePropertySet("IsInactive", IsInactive, value);
                    try
                    {
                        MyDHO.IsInactive = value;
                    }
                    finally
                    {
                        PostPropertySet("IsInactive", value);
                    }
                }
            }
        }

        public bool IsProspect
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.IsProspect; }
            set
            {
                if (IsProspect != value)
                {
                    PrePropertySet("IsProspect", IsProspect, value);
                    try
                    {
                        MyDHO.IsProspect = value;
                    }
                    finally
                    {
                        PostPropertySet("IsProspect", value);
                    }
                }
            }
        }

        public decimal LastInvoiceAmount
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.LastInvoiceAmount; }
            set
            {
                if (LastInvoiceAmount != value)
                {
                    PrePropertySet("LastInvoiceAmount", LastInvoiceAmount, value);
                    try
                    {
                        MyDHO.LastInvoiceAmount = value;
                    }
                    finally
                    {
                        PostPropertySet("LastInvoiceAmount", value);
                    }
                }
            }
        }

        public DateTime? LastInvoiceDate
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.LastInvoiceDate; }
            set
            {
                if (LastInvoiceDate != value)
                {
                    PrePropertySet("LastInvoiceDate", LastInvoiceDate, value);
                    try
                    {
                        MyDHO.LastInvoiceDate = value;
                    }
                    finally
                    {
                        PostPropertySet("LastInvoiceDate", value);
                    }
                }
            }
        }

        public decimal LastPaymentAmount
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.LastPaymentAmount; }
            set
            {
                if (LastPaymentAmount != value)
                {
                    PrePropertySet("LastPaymentAmount", LastPaymentAmount, value);
                    try
                    {
                        MyDHO.LastPaymentAmount = value;
                    }
                    finally
                    {
                        PostPropertySet("LastPaymentAmount", value);
                    }
                }
            }
        }

        public DateTime? LastPaymentDate
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.LastPaymentDate; }
            set
            {
                if (LastPaymentDate != value)
                {
                    PrePropertySet("LastPaymentDate", LastPaymentDate, value);
                    try
                    {
                        MyDHO.LastPaymentDate = value;
                    }
                    finally
                    {
                        PostPropertySet("LastPaymentDate", value);
                    }
                }
            }
        }

        public DateTime? LastStatementDate
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.LastStatementDate; }
            set
            {
                if (LastStatementDate != value)
                {
                    PrePropertySet("LastStatementDate", LastStatementDate, value);
                    try
                    {
                        MyDHO.LastStatementDate = value;
                    }
                    finally
                    {
                        PostPropertySet("LastStatementDate", value);
                    }
                }
            }
        }

        public string OpenPO
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.OpenPO; }
            set
            {
                if (OpenPO != value)
                {
                    PrePropertySet("OpenPO", OpenPO, value);
                    try
                    {
                        MyDHO.OpenPO = value;
                    }
                    finally
                    {
                        PostPropertySet("OpenPO", value);
                    }
                }
            }
        }

        public string OurAccount
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.OurAccount; }
            set
            {
                if (OurAccount != value)
                {
                    PrePropertySet("OurAccount", OurAccount, value);
                    try
                    {
                        MyDHO.OurAccount = value;
                    }
                    finally
                    {
                        PostPropertySet("OurAccount", value);
                    }
                }
            }
        }

        public decimal[] Payments
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.Payments; }
            set
            {
                if (!object.Equals(Payments, value))
                {
                    PrePropertySet("Payments", Payments, value);
                    try
                    {
                        MyDHO.Payments = value;
                    }
                    finally
                    {
                        PostPropertySet("Payments", value);
                    }
                }
            }
        }

        public string PhoneNumber
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.PhoneNumber; }
            set
            {
                if (PhoneNumber != value)
                {
                    PrePropertySet("PhoneNumber", PhoneNumber, value);
                    try
                    {
                        MyDHO.PhoneNumber = value;
                    }
                    finally
                    {
                        PostPropertySet("PhoneNumber", value);
                    }
                }
            }
        }

        public string PhoneNumber2
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.PhoneNumber2; }
            set
            {
                if (PhoneNumber2 != value)
                {
                    PrePropertySet("PhoneNumber2", PhoneNumber2, value);
                    try
                    {
                        MyDHO.PhoneNumber2 = value;
                    }
                    finally
                    {
                        PostPropertySet("PhoneNumber2", value);
                    }
                }
            }
        }

        public PaymentTermsData PaymentTerms
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.PaymentTerms; }
            set
            {
                if (!object.Equals(PaymentTerms, value))
                {
                    PrePropertySet("PaymentTerms", PaymentTerms, value);
                    try
                    {
                        MyDHO.PaymentTerms = value;
                    }
                    finally
                    {
                        PostPropertySet("PaymentTerms", value);
                    }
                }
            }
        }

        public ushort PriceLevel
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.PriceLevel; }
            set
            {
                if (PriceLevel != value)
                {
                    PrePropertySet("PriceLevel", PriceLevel, value);
                    try
                    {
                        MyDHO.PriceLevel = value;
                    }
                    finally
                    {
                        PostPropertySet("PriceLevel", value);
                    }
                }
            }
        }

        public int RecordNumber
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.RecordNumber; }
            set
            {
                if (RecordNumber != value)
                {
                    PrePropertySet("RecordNumber", RecordNumber, value);
                    try
                    {
                        MyDHO.RecordNumber = value;
                    }
                    finally
                    {
                        PostPropertySet("RecordNumber", value);
                    }
                }
            }
        }

        public ItemIDReplacement ReplaceItemIDFormOpt
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.ReplaceItemIDFormOpt; }
            set
            {
                if (!object.Equals(ReplaceItemIDFormOpt, value))
                {
                    PrePropertySet("ReplaceItemIDFormOpt", ReplaceItemIDFormOpt, value);
                    try
                    {
                        MyDHO.ReplaceItemIDFormOpt = value;
                    }
                    finally
                    {
                        PostPropertySet("ReplaceItemIDFormOpt", value);
                    }
                }
            }
        }

        public decimal[] Sales
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.Sales; }
            set
            {
                if (!object.Equals(Sales, value))
                {
                    PrePropertySet("Sales", Sales, value);
                    try
                    {
                        MyDHO.Sales = value;
                    }
                    finally
                    {
                        PostPropertySet("Sales", value);
                    }
                }
            }
        }

        public int SalesRepRecordNumber
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.SalesRepRecordNumber; }
            set
            {
                if (SalesRepRecordNumber != value)
                {
                    PrePropertySet("SalesRepRecordNumber", SalesRepRecordNumber, value);
                    try
                    {
                        MyDHO.SalesRepRecordNumber = value;
                    }
                    finally
                    {
                        PostPropertySet("SalesRepRecordNumber", value);
                    }
                }
            }
        }

        public string SalesTaxResaleNumber
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.SalesTaxResaleNumber; }
            set
            {
                if (SalesTaxResaleNumber != value)
                {
                    PrePropertySet("SalesTaxResaleNumber", SalesTaxResaleNumber, value);
                    try
                    {
                        MyDHO.SalesTaxResaleNumber = value;
                    }
                    finally
                    {
                        PostPropertySet("SalesTaxResaleNumber", value);
                    }
                }
            }
        }

        public string ShipVia
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.ShipVia; }
            set
            {
                if (ShipVia != value)
                {
                    PrePropertySet("ShipVia", ShipVia, value);
                    try
                    {
                        MyDHO.ShipVia = value;
                    }
                    finally
                    {
                        PostPropertySet("ShipVia", value);
                    }
                }
            }
        }

        public bool UsePaymentDefaultsForPMAndCA
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.UsePaymentDefaultsForPMAndCA; }
            set
            {
                if (UsePaymentDefaultsForPMAndCA != value)
                {
                    PrePropertySet("UsePaymentDefaultsForPMAndCA", UsePaymentDefaultsForPMAndCA, value);
                    try
                    {
                        MyDHO.UsePaymentDefaultsForPMAndCA = value;
                    }
                    finally
                    {
                        PostPropertySet("UsePaymentDefaultsForPMAndCA", value);
                    }
                }
            }
        }

        public bool UseStandardTerms
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.UseStandardTerms; }
            set
            {
                if (UseStandardTerms != value)
                {
                    PrePropertySet("UseStandardTerms", UseStandardTerms, value);
                    try
                    {
                        MyDHO.UseStandardTerms = value;
                    }
                    finally
                    {
                        PostPropertySet("UseStandardTerms", value);
                    }
                }
            }
        }

        public int UsualSalesAccount
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.UsualSalesAccount; }
            set
            {
                if (UsualSalesAccount != value)
                {
                    PrePropertySet("UsualSalesAccount", UsualSalesAccount, value);
                    try
                    {
                        MyDHO.UsualSalesAccount = value;
                    }
                    finally
                    {
                        PostPropertySet("UsualSalesAccount", value);
                    }
                }
            }
        }

        public string WebAddress
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.WebAddress; }
            set
            {
                if (WebAddress != value)
                {
                    PrePropertySet("WebAddress", WebAddress, value);
                    try
                    {
                        MyDHO.WebAddress = value;
                    }
                    finally
                    {
                        PostPropertySet("WebAddress", value);
                    }
                }
            }
        }

        public DateTime LastSavedAt
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.LastSavedAt; }
            set
            {
                if (LastSavedAt != value)
                {
                    PrePropertySet("LastSavedAt", LastSavedAt, value);
                    try
                    {
                        MyDHO.LastSavedAt = value;
                    }
                    finally
                    {
                        PostPropertySet("LastSavedAt", value);
                    }
                }
            }
        }

        public string CustomField1
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.CustomField1; }
            set
            {
                if (CustomField1 != value)
                {
                    PrePropertySet("CustomField1", CustomField1, value);
                    try
                    {
                        MyDHO.CustomField1 = value;
                    }
                    finally
                    {
                        PostPropertySet("CustomField1", value);
                    }
                }
            }
        }

        public string CustomField2
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.CustomField2; }
            set
            {
                if (CustomField2 != value)
                {
                    PrePropertySet("CustomField2", CustomField2, value);
                    try
                    {
                        MyDHO.CustomField2 = value;
                    }
                    finally
                    {
                        PostPropertySet("CustomField2", value);
                    }
                }
            }
        }

        public string CustomField3
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.CustomField3; }
            set
            {
                if (CustomField3 != value)
                {
                    PrePropertySet("CustomField3", CustomField3, value);
                    try
                    {
                        MyDHO.CustomField3 = value;
                    }
                    finally
                    {
                        PostPropertySet("CustomField3", value);
                    }
                }
            }
        }

        public string CustomField4
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.CustomField4; }
            set
            {
                if (CustomField4 != value)
                {
                    PrePropertySet("CustomField4", CustomField4, value);
                    try
                    {
                        MyDHO.CustomField4 = value;
                    }
                    finally
                    {
                        PostPropertySet("CustomField4", value);
                    }
                }
            }
        }

        public string CustomField5
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.CustomField5; }
            set
            {
                if (CustomField5 != value)
                {
                    PrePropertySet("CustomField5", CustomField5, value);
                    try
                    {
                        MyDHO.CustomField5 = value;
                    }
                    finally
                    {
                        PostPropertySet("CustomField5", value);
                    }
                }
            }
        }

        protected override void PerformSave(DbOperationContext dbOperation)
        {
            base.PerformSave(dbOperation);
            if (MyDHO.HasAddressesBeenLoaded)
            {
                // The addresses hang off the customer's record number, which a new customer only has once it is saved.
                foreach (Address child in Addresses)
                    child.CustomerRecordNumber = RecordNumber;
                Addresses.Save();
            }
            if (MyDHO.HasContactsBeenLoaded)
            {
                // The contacts hang off the customer's record number, which a new customer only has once it is saved.
                foreach (Contact child in Contacts)
                    child.CustomerRecord = RecordNumber;
                // A contact points at its address by the address's record number, known once the addresses are saved.
                foreach (ContactDHO contact in MyDHO.Contacts)
                    if (contact.HasContactAddressBeenLoaded)
                        contact.AddressRecordNumber = contact.ContactAddress.RecordNumber;
                Contacts.Save();
            }
        }

        public override void RejectChanges()
        {
            base.RejectChanges();
            if (IsAdded)
            {
                if (MyDHO.HasAddressesBeenLoaded)
                    Addresses.RejectChanges();
                if (MyDHO.HasContactsBeenLoaded)
                    Contacts.RejectChanges();
            }
        }

        public override void AcceptChanges()
        {
            PrepareToAcceptChanges();
            DHO.PushCurrentState();
            if (MyDHO.HasAddressesBeenLoaded)
                Addresses.AcceptChanges();
            if (MyDHO.HasContactsBeenLoaded)
                Contacts.AcceptChanges();
            DHO.PopSavedState();
            base.AcceptChanges();
        }

        public override void MarkAsDeleted()
        {
            if (MyDHO.HasAddressesBeenLoaded)
                Addresses.MarkAsDeleted();
            if (MyDHO.HasContactsBeenLoaded)
                Contacts.MarkAsDeleted();
            base.MarkAsDeleted();
        }

        protected override bool ValidateCompositeObjects(ValidationProblemList problemList)
        {
            bool retVal = base.ValidateCompositeObjects(problemList);
            if (retVal && MyDHO.HasAddressesBeenLoaded)
                retVal = Addresses.Validate(problemList);
            if (retVal && MyDHO.HasContactsBeenLoaded)
                retVal = Contacts.Validate(problemList);
            return retVal;
        }

        private void DetachFromWrappers()
        {
            m_addresses = null;
            m_contacts = null;
        }

        protected override void AttachToDataSource(EntityDHO dho)
        {
            DetachFromWrappers();
            base.AttachToDataSource(dho);
        }

        protected override void DetachFromDataSource()
        {
            DetachFromWrappers();
            base.DetachFromDataSource();
        }

        /// <summary>
        /// True when the due day of the terms is a day of the next month rather than a number of
        /// days after the transaction (the terms' "day is actual").
        /// </summary>
        public bool IsDueOnDayOfNextMonth
        {
            get { return PaymentTerms != null && PaymentTerms.DayIsActual; }
            set
            {
                PaymentTermsData terms = PaymentTerms == null ? new PaymentTermsData() : (PaymentTermsData)PaymentTerms.Clone();
                terms.DayIsActual = value;
                PaymentTerms = terms;
            }
        }

        /// <summary>The customer's balance as of the day: the net of its transactions dated up to then.</summary>
        public decimal CalculateForwardBalanceAsOf(DateTime asOf)
        {
            return LedgerBalances.CustomerVendor('R', RecordNumber, asOf);
        }

        // The lines of the bill-to address (empty while the customer has none).
        public string Address1 { get { return BillToLine(a => a.Address1); } }
        public string Address2 { get { return BillToLine(a => a.Address2); } }
        public string City { get { return BillToLine(a => a.City); } }
        public string State { get { return BillToLine(a => a.State); } }
        public string Zip { get { return BillToLine(a => a.Zip); } }
        public string Country { get { return BillToLine(a => a.Country); } }

        private string BillToLine(Func<NameAndAddress, string> line)
        {
            Address billTo = BillToAddress;
            return billTo == null || billTo.AddressData == null ? String.Empty : (line(billTo.AddressData) ?? String.Empty);
        }

        public override List<KeyInfoBase> GetKeys()
        {
            List<KeyInfoBase> retVal = new List<KeyInfoBase>();
            retVal.Add(new KeyInfo<Boolean, String>(IsInactive, ID));
            retVal.Add(new KeyInfo<Int32>(RecordNumber));
            retVal.Add(new KeyInfo<String>(ID));
            retVal.Add(new KeyInfo<Guid>(Guid));
            List<KeyInfoBase> keys = base.GetKeys();
            if (keys != null)
                retVal.AddRange(keys);
            return retVal;
        }

        public static Enum EnumFromPropertyName(string propertyName)
        {
            switch (propertyName)
            {
                case "ID": return PropertyEnums.CustomerProperty.ID;
                case "Guid": return PropertyEnums.CustomerProperty.Guid;
                case "Balance": return PropertyEnums.CustomerProperty.Balance;
                case "BillPresentmentEnabled": return PropertyEnums.CustomerProperty.BillPresentmentEnabled;
                case "Category": return PropertyEnums.CustomerProperty.Category;
                case "CcStoredAccountReference": return PropertyEnums.CustomerProperty.CcStoredAccountReference;
                case "CcMaskedNumber": return PropertyEnums.CustomerProperty.CcMaskedNumber;
                case "CcExpireDate": return PropertyEnums.CustomerProperty.CcExpireDate;
                case "CreditStatus": return PropertyEnums.CustomerProperty.CreditStatus;
                case "DateAdded": return PropertyEnums.CustomerProperty.DateAdded;
                case "DaysToPayInvoices": return PropertyEnums.CustomerProperty.DaysToPayInvoices;
                case "DefaultCashAccount": return PropertyEnums.CustomerProperty.DefaultCashAccount;
                case "DefaultPaymentMethod": return PropertyEnums.CustomerProperty.DefaultPaymentMethod;
                case "Description": return PropertyEnums.CustomerProperty.Description;
                case "Email": return PropertyEnums.CustomerProperty.Email;
                case "FaxNumber": return PropertyEnums.CustomerProperty.FaxNumber;
                case "FormDeliveryFlags": return PropertyEnums.CustomerProperty.FormDeliveryFlags;
                case "IsInactive": return PropertyEnums.CustomerProperty.IsInactive;
                case "IsProspect": return PropertyEnums.CustomerProperty.IsProspect;
                case "LastInvoiceAmount": return PropertyEnums.CustomerProperty.LastInvoiceAmount;
                case "LastInvoiceDate": return PropertyEnums.CustomerProperty.LastInvoiceDate;
                case "LastPaymentAmount": return PropertyEnums.CustomerProperty.LastPaymentAmount;
                case "LastPaymentDate": return PropertyEnums.CustomerProperty.LastPaymentDate;
                case "LastStatementDate": return PropertyEnums.CustomerProperty.LastStatementDate;
                case "NumberOfPaidInvoices": return PropertyEnums.CustomerProperty.NumberOfPaidInvoices;
                case "OpenPO": return PropertyEnums.CustomerProperty.OpenPO;
                case "OurAccount": return PropertyEnums.CustomerProperty.OurAccount;
                case "PhoneNumber": return PropertyEnums.CustomerProperty.PhoneNumber;
                case "PhoneNumber2": return PropertyEnums.CustomerProperty.PhoneNumber2;
                case "PriceLevel": return PropertyEnums.CustomerProperty.PriceLevel;
                case "PrimaryContactName": return PropertyEnums.CustomerProperty.PrimaryContactName;
                case "RecordNumber": return PropertyEnums.CustomerProperty.RecordNumber;
                case "ReplaceItemIDFormOpt": return PropertyEnums.CustomerProperty.ReplaceItemIDFormOpt;
                case "SalesRepRecordNumber": return PropertyEnums.CustomerProperty.SalesRepRecordNumber;
                case "SalesTaxResaleNumber": return PropertyEnums.CustomerProperty.SalesTaxResaleNumber;
                case "ShipVia": return PropertyEnums.CustomerProperty.ShipVia;
                case "UsePaymentDefaults": return PropertyEnums.CustomerProperty.UsePaymentDefaults;
                case "UsePaymentDefaultsForPMAndCA": return PropertyEnums.CustomerProperty.UsePaymentDefaultsForPMAndCA;
                case "UseStandardTerms": return PropertyEnums.CustomerProperty.UseStandardTerms;
                case "UsualSalesAccount": return PropertyEnums.CustomerProperty.UsualSalesAccount;
                case "WebAddress": return PropertyEnums.CustomerProperty.WebAddress;
                case "LastSavedAt": return PropertyEnums.CustomerProperty.LastSavedAt;
                case "CreditStatusMsg": return PropertyEnums.CustomerProperty.CreditStatusMsg;
                case "ACHStoredAccountReference": return PropertyEnums.CustomerProperty.ACHStoredAccountReference;
                case "ACHMaskedBankAccountNumber": return PropertyEnums.CustomerProperty.ACHMaskedBankAccountNumber;
                default: throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
            }
        }

        public static void DeleteCustomer(Boolean isInactive, String iD)
        {
            CustomerDLO.Instance.Delete(new KeyInfo<Boolean, String>(isInactive, iD));
        }

        public void Load(Boolean isInactive, String iD)
        {
            base.Load(new KeyInfo<Boolean, String>(isInactive, iD));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesCustomerExist(Boolean isInactive, String iD)
        {
            return DoesEntityExist(new KeyInfo<Boolean, String>(isInactive, iD), CustomerDLO.Instance);
        }

        public static void DeleteCustomer(Int32 recordNumber)
        {
            CustomerDLO.Instance.Delete(new KeyInfo<Int32>(recordNumber));
        }

        public void Load(Int32 recordNumber)
        {
            base.Load(new KeyInfo<Int32>(recordNumber));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesCustomerExist(Int32 recordNumber)
        {
            return DoesEntityExist(new KeyInfo<Int32>(recordNumber), CustomerDLO.Instance);
        }

        public static void DeleteCustomer(String iD)
        {
            CustomerDLO.Instance.Delete(new KeyInfo<String>(iD));
        }

        public override void Load(String iD)
        {
            base.Load(new KeyInfo<String>(iD));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesCustomerExist(String iD)
        {
            return DoesEntityExist(new KeyInfo<String>(iD), CustomerDLO.Instance);
        }

        public static void DeleteCustomer(Guid guid)
        {
            CustomerDLO.Instance.Delete(new KeyInfo<Guid>(guid));
        }

        public override void Load(Guid guid)
        {
            base.Load(new KeyInfo<Guid>(guid));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesCustomerExist(Guid guid)
        {
            return DoesEntityExist(new KeyInfo<Guid>(guid), CustomerDLO.Instance);
        }

        /// <summary>
        /// Translates a key of a Customer to its key of another kind, through the record it names.
        /// </summary>
        public static T TranslateKeyTo<T>(KeyInfoBase fromKey) where T : KeyInfoBase, new()
        {
            foreach (KeyInfoBase key in new Customer(fromKey).GetKeys())
            {
                if (key is T)
                    return (T)key;
            }
            return null;
        }

        private static bool s_registeredForLegacyEvents = false;

        private static void OnLegacyNotificationEvent(object sender, LegacyChangeNotificationEventArgs e)
        {
            KeyInfo<Guid> key = new KeyInfo<Guid>(e.Data.GuidKey);
            switch (e.Type)
            {
                case AMNotificationType.AMInsert:
                    OnStaticSavedEvent(typeof(Customer), true, key, e.Data.Status);
                    break;
                case AMNotificationType.AMUpdate:
                    OnStaticSavedEvent(typeof(Customer), false, key, e.Data.Status);
                    break;
                case AMNotificationType.AMDelete:
                    OnStaticDeletedEvent(typeof(Customer), key, e.Data.Status);
                    break;
            }
        }

        protected override void OnSaved(BatchSequence sequence)
        {
            base.OnSaved(sequence);
            AMNotificationType type = IsAdded ? AMNotificationType.AMInsert : AMNotificationType.AMUpdate;
            EventDispatcher.Instance.TransmitAMNotification(typeof(Customer), type, new KeyInfo<String>(ID), KeyAsBaseType as KeyInfo<Guid>);
        }

        protected override void OnDeleted(KeyInfoBase key, BatchSequence sequence)
        {
            base.OnDeleted(key, sequence);
            EventDispatcher.Instance.TransmitAMNotification(typeof(Customer), AMNotificationType.AMDelete, new KeyInfo<String>(ID), KeyAsBaseType as KeyInfo<Guid>);
        }

        public static event SavedEventHandler CustomerSaved
        {
            add
            {
                AddStaticSavedEventHandler(value, typeof(Customer));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(Customer));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticSavedEventHandler(value, typeof(Customer));
                if (!HasStaticSavedEventHandler(typeof(Customer)) && !HasStaticDeletedEventHandler(typeof(Customer)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(Customer));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        public static event DeletedEventHandler CustomerDeleted
        {
            add
            {
                AddStaticDeletedEventHandler(value, typeof(Customer));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(Customer));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticDeletedEventHandler(value, typeof(Customer));
                if (!HasStaticSavedEventHandler(typeof(Customer)) && !HasStaticDeletedEventHandler(typeof(Customer)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(Customer));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        public KeyInfo<Guid> Key
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return (KeyInfo<Guid>)MyDHO.Key; }
        }

        public int MaxIDLength
        {
            get { return 20; }
        }

        /// <summary>
        /// Check for a valid ID field.
        /// </summary>
        public virtual bool ValidateID(ValidationProblemList problemList)
        {
            Helpers.CheckForNullReference(problemList, "problemList");

            if (ID == null || ID.Length == 0)
            {
                var problem = new ValidationProblemInvalidID(this);
                problem.Priority = 0;
                problemList.Add(problem);
            }
            else
            {
                System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(ID, ID_VALIDATE_PATTERN);
                if (match != System.Text.RegularExpressions.Match.Empty)
                {
                    ValidationProblemInvalidID problem = new ValidationProblemInvalidID(match.Value[0], this);
                    problem.Priority = 0;
                    problemList.Add(problem);
                }
            }

            return problemList.HadNoErrors;
        }

        public bool IsCOD
        {
            get { return MyDHO.PaymentTerms.IsCOD; }
            set
            {
                if (IsCOD != value)
                {
                    PrePropertySet("IsCOD", IsCOD, value);
                    try
                    {
                        MyDHO.PaymentTerms.IsCOD = value;
                    }
                    finally
                    {
                        PostPropertySet("IsCOD", value);
                    }
                }
            }
        }

        public bool IsPrepaid
        {
            get { return MyDHO.PaymentTerms.IsPrepay; }
            set
            {
                if (IsPrepaid != value)
                {
                    PrePropertySet("IsPrepaid", IsPrepaid, value);
                    try
                    {
                        MyDHO.PaymentTerms.IsPrepay = value;
                    }
                    finally
                    {
                        PostPropertySet("IsPrepaid", value);
                    }
                }
            }
        }

        public bool IsDueAtEndOfMonth
        {
            get { return MyDHO.PaymentTerms.IsDueMonthEnd; }
            set
            {
                if (IsDueAtEndOfMonth != value)
                {
                    PrePropertySet("IsDueAtEndOfMonth", IsDueAtEndOfMonth, value);
                    try
                    {
                        MyDHO.PaymentTerms.IsDueMonthEnd = value;
                    }
                    finally
                    {
                        PostPropertySet("IsDueAtEndOfMonth", value);
                    }
                }
            }
        }

        public bool ReplaceItemIDWithPartNumber
        {
            get { return MyDHO.ReplaceItemIDFormOpt == ItemIDReplacement.PartNumber; }
            set
            {
                if (ReplaceItemIDWithPartNumber != value)
                {
                    PrePropertySet("ReplaceItemIDWithPartNumber", ReplaceItemIDWithPartNumber, value);
                    try
                    {
                        ReplaceItemIDFormOpt = value ? ItemIDReplacement.PartNumber : ItemIDReplacement.ItemID;
                    }
                    finally
                    {
                        PostPropertySet("ReplaceItemIDWithPartNumber", value);
                    }
                }
            }
        }

        public bool ReplaceItemIDWithUpcSku
        {
            get { return MyDHO.ReplaceItemIDFormOpt == ItemIDReplacement.UpcSku; }
            set
            {
                if (ReplaceItemIDWithUpcSku != value)
                {
                    PrePropertySet("ReplaceItemIDWithUpcSku", ReplaceItemIDWithUpcSku, value);
                    try
                    {
                        ReplaceItemIDFormOpt = value ? ItemIDReplacement.UpcSku : ItemIDReplacement.ItemID;
                    }
                    finally
                    {
                        PostPropertySet("ReplaceItemIDWithUpcSku", value);
                    }
                }
            }
        }

        public bool FormDeliveryEmail
        {
            get { return (MyDHO.FormDeliveryFlags & (uint)FormDelivery.enFormDeliveryEmail) != 0; }
            set
            {
                if (FormDeliveryEmail != value)
                {
                    PrePropertySet("FormDeliveryEmail", FormDeliveryEmail, value);
                    try
                    {
                        FormDeliveryFlags = value ? (FormDeliveryFlags | (uint)FormDelivery.enFormDeliveryEmail) : (FormDeliveryFlags & ~(uint)FormDelivery.enFormDeliveryEmail);
                    }
                    finally
                    {
                        PostPropertySet("FormDeliveryEmail", value);
                    }
                }
            }
        }

        /// <summary>
        /// The average number of days the customer took to pay an invoice: the days the database
        /// procedures add up over the paid invoices, divided by their number.
        /// </summary>
        public int AverageDaysToPayInvoices
        {
            get
            {
                if (MyDHO.NumberOfPaidInvoices == 0)
                    return 0;
                return (int)Math.Round((decimal)MyDHO.DaysToPayInvoices / MyDHO.NumberOfPaidInvoices, MidpointRounding.AwayFromZero);
            }
        }

        /// <summary>
        /// The balances of customers (by record number) as of a date.
        /// </summary>
        public static Dictionary<long, decimal> GetBalanceAsOfDate(ICollection<long> customerRecordNumbers, DateTime date)
        {
            return CustomerDLO.Instance.CalculateAsOfBalance(customerRecordNumbers, date);
        }

        /// <summary>
        /// The cash account receipts from this customer go to by default.
        /// </summary>
        public int CashAccount
        {
            get { return DefaultCashAccount; }
        }

        /// <summary>
        /// The payment method receipts from this customer take by default.
        /// </summary>
        public string PaymentMethod
        {
            get { return DefaultPaymentMethod; }
        }

        /// <summary>
        /// The bill-to address (slot 0) of the customer, or null when it has none yet.
        /// </summary>
        public Address BillToAddress
        {
            get
            {
                foreach (Address address in Addresses)
                {
                    if (address.SlotNumber == 0)
                        return address;
                }
                return null;
            }
        }

        /// <summary>
        /// The sales tax code of the customer is the one of its bill-to address; setting it
        /// creates that address when the customer has none.
        /// </summary>
        public string SalesTaxCode
        {
            get
            {
                Address billTo = BillToAddress;
                return billTo == null ? String.Empty : billTo.SalesTaxCode;
            }
            set
            {
                Address billTo = BillToAddress;
                if (billTo == null)
                {
                    billTo = new Address(Addresses, "Data");
                    billTo.SlotNumber = 0;
                    Addresses.Add(billTo);
                }
                billTo.SalesTaxCode = value;
            }
        }

        /// <summary>
        /// A customer needs a valid ID; one that has sales transactions cannot be turned into a prospect.
        /// </summary>
        protected override bool ValidateBusinessRules(ValidationProblemList problemList)
        {
            bool retVal = base.ValidateBusinessRules(problemList);
            if (retVal)
            {
                retVal = ValidateID(problemList);
            }
            if (IsProspect && !IsAdded && HasSalesTransactions())
            {
                problemList.Add(new ValidationProblemInvalidProspect(this));
                retVal = false;
            }
            return retVal;
        }

        private bool HasSalesTransactions()
        {
            // Sales invoices and credit memos are kept in the sales journal, sales orders in
            // their own; quotes may belong to a prospect.
            using (DbOperationContext operation = DbManager.Instance.GetOperationContext(true))
            {
                System.Data.IDbCommand command = operation.CreateCommand();
                command.CommandText = "SELECT COUNT(*) FROM JrnlHdr WHERE CustVendId = ? AND Module = 'R' AND JrnlKey_Journal IN (?, ?)";
                AddParameter(command, System.Data.DbType.UInt32, (uint)RecordNumber);
                AddParameter(command, System.Data.DbType.Int16, (short)JournalType.Sales);
                AddParameter(command, System.Data.DbType.Int16, (short)JournalType.SalesOrders);
                return Convert.ToInt64(command.ExecuteScalar()) > 0;
            }
        }

        private static void AddParameter(System.Data.IDbCommand command, System.Data.DbType type, object value)
        {
            System.Data.IDbDataParameter param = command.CreateParameter();
            param.DbType = type;
            param.Value = value;
            command.Parameters.Add(param);
        }

    }
}
