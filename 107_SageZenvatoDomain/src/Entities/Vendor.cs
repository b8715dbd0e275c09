using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using Sage.Zenvato.Domain.Exceptions;
using Sage.Zenvato.Domain.DataTypes;
using Sage.Zenvato.Domain.Validations;
using Sage.Zenvato.Domain.Collections.Generic;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Query.AgingQueryManager;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic;
using Sage.Zenvato.DataAccess.Query;
using Sage.Zenvato.Domain.Factories;

namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// Represents a product provider.
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(BusinessLogic.Vendor))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(Sage.Zenvato.Domain.Factories.VendorFactory))]
    public class Vendor : BaseDomainEntity
    {
        private const int MAXIMUM_ADDRESS_COUNT = 21;
        private string m_id;
        private EntityReference<Account> m_cashAccountReference;
        private EntityList<VendorContact> m_contacts;
        private CustomFieldValueList m_customFields;
        private EntityReference<Account> m_expenseAccountReference;
        private VendorContact m_mailToContact;
        private Contact m_paymentsContact;
        private PhoneNumberList m_phoneNumbers;
        private Contact m_purchaseOrdersContact;
        private EntityReference<Employee> m_purchaseRepresentativeReference;
        private Contact m_shipmentsContact;
        private PaymentTerms m_terms;

        /// <summary>
        /// Loads this object with default values. Not for use by normal user code.
        /// </summary>
        public override void LoadDefaults()
        {
            base.LoadDefaults();

            // Default the vendor to have a primary contact
            AddContact().Address.MyEntity.SlotNumber = 0;

            // Use the standard payment terms by default
            Terms = Context.Factories.PaymentTermsFactory.CreateStandardPayablesTerms();

            // Add a listener to the removing item event
            Contacts.RemovingItem += new EventHandler<RemoveItemEventArgs>(Contacts_RemovingItem);
        }

        #region Internal Methods/Properties for mapping

        /// <summary>
        /// Pushes values held only in this wrapper back onto the stored record before it is saved.
        /// </summary>
        internal override void PreSave()
        {
            base.PreSave();

            // If the ID that is incorrectly set on the wrapped entity
            // then change it. 
            if (!this.ID.Equals(this.MyEntity.ID))
            {
                //need to use correct ChangeID method to properly update the wrappedEntity reference value
                ChangeID(this.ID);
            }

            // Set the phone numbers
            foreach (PhoneNumber number in PhoneNumbers)
            {
                switch (number.Type)
                {
                    case PhoneNumberType.PhoneNumber1:
                        MyEntity.PhoneNumber = number.Number;
                        break;
                    case PhoneNumberType.PhoneNumber2:
                        MyEntity.PhoneNumber2 = number.Number;
                        break;
                    case PhoneNumberType.Fax1:
                        MyEntity.FAXNumber = number.Number;
                        break;
                    default:
                        break;
                }
            }

            // Set the other terms
            MyEntity.UseStandardTerms = Terms.IsStandardTerms;
        }

        /// <summary>
        /// Validates the vendor.
        /// </summary>
        /// <param name="problemList">The problem list to use when reporting any errors.</param>
        /// <returns>True if the validate passes; false otherwise.</returns>
        protected override bool ValidateInternal(ValidationProblemList problemList)
        {
            Helpers.CheckForNullReference(problemList, "problemList");

            // For the vendor we need to be sure that one of the many addresses they
            // have set is marked as the primary contact
            bool invalid = false;

            foreach (VendorContact contact in this.Contacts)
            {
                if (contact.IsPrimaryContact)
                {
                    invalid = true;
                    break;
                }
            }

            if (!invalid)
            {
                ValidationProblem problem = new NoPrimaryContactValidationProblem(
                    ProblemSeverity.Error,
                    "IsPrimaryContact",
                    "There must be a primary contact for the vendor");

                problemList.Add(problem);
            }

            return base.ValidateInternal(problemList);
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Splits a date range into general-ledger periods and reads one amount per period from
        /// sourceArray, which is indexed by period number. It returns null when fromDate is after
        /// toDate, and an empty list when neither date can be placed in a known period.
        /// </summary>
        private DateRangeAndAmountList InvoicesOrPaymentsByPeriod(
                                            DateTime fromDate,
                                            DateTime toDate,
                                            PrimitiveOwnedArray<decimal> sourceArray)
        {
            DateRangeAndAmountList results = new DateRangeAndAmountList();
            if (fromDate > toDate)
            {
                return null;
            }

            // A period number of 0 means the date lies outside the periods GLPeriods can resolve.
            uint fromPeriod = GLPeriods.Instance.GetPeriodForDate(fromDate);
            uint toPeriod = GLPeriods.Instance.GetPeriodForDate(toDate);

            // PeriodNumbers is walked in list order, and that order is treated as chronological.
            // Index 0 is the earliest period and the last index is the latest.
            List<uint> switchYearPeriods = GLPeriods.Instance.PeriodNumbers;

            //Special case when from and to dates fall outside the range of the DB path
            if (fromPeriod == 0 && toPeriod == 0)
            {
                DateTime maxDate = GLPeriods.Instance.GetFromDateForPeriod(switchYearPeriods[0]);
                DateTime minDate = GLPeriods.Instance.GetToDateForPeriod(switchYearPeriods[switchYearPeriods.Count - 1]);
                if (fromDate <= maxDate && toDate >= minDate)
                {
                    fromPeriod = switchYearPeriods[0];
                    toPeriod = switchYearPeriods[switchYearPeriods.Count - 1];
                }
            }
            
            //Covers the case where the range start and/or end dates have been trimmed by the DB path settings: e.g. Today's date should really correspond to Period 1, but can only read as far back as Period 13
            if (fromPeriod == 0 && toPeriod > 0)
            {
                fromPeriod = switchYearPeriods[0];
            }
            else if (fromPeriod > 0 && toPeriod == 0)
            {
                toPeriod = switchYearPeriods[switchYearPeriods.Count - 1];
            }
            
            if (fromPeriod != 0 && toPeriod != 0)
            {
                // Finds the list position of fromPeriod. The do/while then adds at least one
                // period and continues while the numbers stay at or below toPeriod.
                int indexCrawler = 0;
                for (; indexCrawler < switchYearPeriods.Count; indexCrawler++)
                {
                    if (switchYearPeriods[indexCrawler] == fromPeriod)
                    {
                        break;
                    }
                }
                do
                {
                    DateRangeAndAmount range = new DateRangeAndAmount();
                    // The period number itself, not its list position, is the index into
                    // sourceArray.
                    range.Value = sourceArray[(int)switchYearPeriods[indexCrawler]];
                    range.Start = GLPeriods.Instance.GetFromDateForPeriod(switchYearPeriods[indexCrawler]);
                    range.End = GLPeriods.Instance.GetToDateForPeriod(switchYearPeriods[indexCrawler]);
                    results.Add(range);
                    indexCrawler++;
                }
                while (indexCrawler < switchYearPeriods.Count && switchYearPeriods[indexCrawler] <= toPeriod);
            }

            return results;
        }

        /// <summary>
        /// Adds a new contact to the vendor that copies the details of the specified contact.
        /// </summary>
        /// <param name="value">The contact to copy.</param>
        /// <returns>The new vendor contact, or null if no contact was given.</returns>
        private VendorContact AddContactToCollection(Contact value)
        {
            VendorContact newContact = null;

            if (value != null)
            {
                newContact = AddContact() as VendorContact;
                newContact.Address.Address1 = value.Address.Address1;
                newContact.Address.Address2 = value.Address.Address2;
                newContact.Address.City = value.Address.City;
                newContact.Address.Country = value.Address.Country;
                newContact.Address.SalesTaxCode = value.Address.SalesTaxCode;
                newContact.Address.State = value.Address.State;
                newContact.Address.Zip = value.Address.Zip;
                newContact.CompanyName = value.CompanyName;
                newContact.Email = value.Email;
                newContact.FirstName = value.FirstName;
                newContact.Gender = value.Gender;
                newContact.LastName = value.LastName;
                newContact.MiddleInitial = value.MiddleInitial;
                newContact.NameToUseOnForms = value.NameToUseOnForms;
                newContact.Notes = value.Notes;
                newContact.Prefix = value.Prefix;
                newContact.Suffix = value.Suffix;
                newContact.Title = value.Title;
                newContact.MyEntity.Name = value.Name;
            }

            return newContact;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Handles the <see cref="EntityObjectList.RemovingItem"/>" event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> that contains the event data.</param>
        private void Contacts_RemovingItem(object sender, RemoveItemEventArgs e)
        {
            // We need to delete the actual entity so that it isn't persisted in the underlying collection
            // when we saved the vendor
            MyEntity.Addresses.Delete(this.Contacts[e.Index].MyEntity);
        }
        #endregion

        #region Static Methods

        /// <summary>
        /// Gets a list of total past due entered and posted aged vendor bills.
        /// </summary>
        /// <param name="AsOfDate">The date by which the aging for bills will end.</param>
        /// <returns>Invoices arranged in 4 periods.</returns>
        public static List<AgingData> GetTotalAgedPayables(DateTime AsOfDate)
        {
            // The domain exception translation is applied here, because the shared helper throws
            // untranslated errors.
            try
            {
                return GetAgedPayables(AsOfDate, null);
            }
            catch (Exception e)
            {
                e = ExceptionTranslator.TranslateDomainException(null, e);
                throw e;
            }
        }
        /// <summary>
        /// Retrieves a list of the past due entered and posted aged vendor bills.
        /// </summary>
        /// <param name="AsOfDate">The date by which the aging for bills will end.</param>
        /// <returns>Invoices arranged in 4 periods.</returns>
        public List<AgingData> GetAgedPayables(DateTime AsOfDate)
        {
            try
            {
                return GetAgedPayables(AsOfDate, MyEntity);
            }
            catch (Exception e)
            {
                e = ExceptionTranslator.TranslateDomainException(this, e);
                throw e;
            }            
        }
        /// <summary>
        /// Retrieves the aged vendor bills of every vendor.
        /// </summary>
        /// <param name="AsOfDate">The date by which the aging for bills will end.</param>
        /// <returns>The aging data of each vendor, keyed by vendor.</returns>
        public static Dictionary<EntityReference<Vendor>, List<AgingData>> GetAllAgedPayables(DateTime AsOfDate)
        {
            try
            {
                // Each row of the result becomes one vendor's buckets, keyed by the vendor
                // reference.
                return (GetFullListOfAgePayables(AsOfDate));
            }
            catch (Exception e)
            {
                e = ExceptionTranslator.TranslateDomainException(null, e);
                throw e;
            }
        }

        private static Dictionary<EntityReference<Vendor>, List<AgingData>> GetFullListOfAgePayables(DateTime AsOfDate)
        {
            SmartAgingQuerySettings querySettings = new SmartAgingQuerySettings();
            querySettings.AsOfDate = AsOfDate;
            // false selects payables rather than receivables aging, and the flag adds one row per
            // vendor with that vendor's key in the last column.
            querySettings.AsAgedReceivables = false;
            querySettings.ReturnCustVendAgingList = true;

            querySettings.LoadSettings();
  
            QueryExecutor query = new AgingExecutorSync();
            DataSet results = query.Execute(querySettings, null);
            Dictionary<EntityReference<Vendor>, List<AgingData>> fullList = new Dictionary<EntityReference<Vendor>, List<AgingData>>();

            DataTable table = results.Tables[0];
            for (int i = 0; i < table.Rows.Count; i++)
            {
                List<AgingData> singleRow = GetAgingList(table, i, querySettings);
                int lastColumn = table.Columns.Count - 1;

                // The vendor key is read from the final column as a GUID held in raw bytes. This
                // relies on the query putting the key last when ReturnCustVendAgingList is set.
                EntityReference<Vendor> entityReference = EntityReference.Create<Vendor>(new Guid ((byte[])table.Rows[i][lastColumn]));
                // If a vendor appears on more than one row, the indexer keeps only the last row's
                // buckets.
                fullList[entityReference] = singleRow;
            }
            return fullList;
        }

        /// <summary>
        /// Both the per-vendor and the all-vendors totals come through here. A null MyEntity leaves
        /// the record filter off, so the query aggregates across every vendor.
        /// </summary>
        private static List<AgingData> GetAgedPayables(DateTime AsOfDate, Sage.Zenvato.BusinessLogic.Vendor MyEntity)
        {
            SmartAgingQuerySettings querySettings = new SmartAgingQuerySettings();
            querySettings.AsOfDate = AsOfDate;
            querySettings.AsAgedReceivables = false;
            if (MyEntity != null)
            {
                querySettings.FilterByCustVendRecordNumber = true;
                querySettings.CustVendRecordNumber = MyEntity.RecordNumber;
            }

            // LoadSettings is called after the fields above are set, and it fills in the remaining
            // settings such as the period day lengths that GetAgingList reads.
            querySettings.LoadSettings();
  
            QueryExecutor query = new AgingExecutorSync();
            DataSet results = query.Execute(querySettings, null);
            List<AgingData> agingList = new List<AgingData>();

            DataTable table = results.Tables[0];
            // Only the first row is used. With no rows the result is an empty list, not null.
            if (table.Rows.Count > 0)
            {
                agingList = GetAgingList (table, 0, querySettings);
            }
            return agingList;
        }

        /// <summary>
        /// Builds one aging bucket per non-null numeric column of the given row. Bucket j takes its
        /// end day from the settings property "Period{j}Days", and its start is one more than the
        /// previous bucket's end. For example, with 30, 60 and 90, the buckets are 0–30, 31–60 and
        /// 61–90.
        /// </summary>
        private static List<AgingData> GetAgingList(DataTable table, int tableRow, SmartAgingQuerySettings querySettings)
        {
            int sumRunningTotalIntoRangeAvailableDays = 0;
            List<AgingData> agingList = new List<AgingData>();
            // The last column is never an aging amount. When ReturnCustVendAgingList is set, the
            // column before it (the vendor key) is also excluded.
            int lastColumn = table.Columns.Count - 1;
            if (querySettings.ReturnCustVendAgingList)
            {
                lastColumn--;
            }


            //loop through all columns skipping the last column which is not an aging number
            for (int j = 0; j < lastColumn; j++)
            {
                AgingData data = new AgingData();

                //if the table value is not NULL, then process
                if (table.Rows[tableRow][j] != DBNull.Value)
                {
                    // The property is found by name through reflection. Renaming the PeriodNDays
                    // properties, or adding more amount columns than there are such properties,
                    // leaves this null and the next line throws.
                    PropertyDescriptor property = TypeDescriptor.GetProperties(querySettings).Find("Period" + j.ToString() + "Days", false);
                    data.Days = (int)property.GetValue(querySettings);
                    data.End = data.Days;
                    // A null column is skipped without updating the running end day, so the next
                    // bucket starts right after the last bucket that had a value.
                    if (j == 0)
                    {
                        data.Start = 0;
                        sumRunningTotalIntoRangeAvailableDays = data.End;
                    }
                    else
                    {
                        data.Start = sumRunningTotalIntoRangeAvailableDays + 1;
                        sumRunningTotalIntoRangeAvailableDays = data.End;
                    }
                    data.Value = (decimal)table.Rows[tableRow][j];
                    agingList.Add(data);
                }
            }
            return agingList;
        }

        #endregion

        #region Internal Methods
        /// <summary>
        /// Gets the first address slot number not yet used by this vendor.
        /// </summary>
        /// <returns>The available slot number.</returns>
        protected uint GetAvailableSlotNumber()
        {
            // One flag per address slot, 0 through 20. An existing address with a slot number of
            // 21 or higher throws IndexOutOfRangeException here, and AddContactInternal rewraps
            // that exception.
            bool[] tempArray = new bool[MAXIMUM_ADDRESS_COUNT];
            foreach (Sage.Zenvato.BusinessLogic.Address BLLAddress in this.MyEntity.Addresses)
            {
                tempArray[BLLAddress.SlotNumber] = true;
            }
            // First location is reserved for primary contact             
            uint slotNumber = 0;
            // The search starts at 1 because slot 0 belongs to the primary (mail-to) contact. When
            // slots 1–20 are all taken, the loop ends with 21, which is one past the table size.
            slotNumber = 1;//primary contact
            for (; slotNumber < 21; slotNumber++)
            {
                if (!tempArray[slotNumber])
                {
                    break;
                }
            }
            return slotNumber;
        }

        #endregion

        /// <summary>
        /// Add a contact that stores its address in the specified address.
        /// </summary>
        /// <param name="address">The Address this contact should point to.</param>
        /// <returns>A Contact that references an Address.</returns>
        protected Contact AddContactInternal(VendorAddress address)
        {
            VendorContact contact = null;

            try
            {
                contact = this.Context.Factories.VendorContactFactory.Create();
                contact.SetParentInfo(this, "Contacts");
                // The slot is assigned before the contact joins Contacts, so the new address is
                // not counted among its own vendor's used slots.
                contact.VendorAddress.MyEntity.SlotNumber = GetAvailableSlotNumber();
                this.Contacts.Add(contact);
            }
            catch (IndexOutOfRangeException ex)
            {
                throw new IndexOutOfRangeException("Vendor Address count exceeded", ex);
            }
            return contact;
        }

        /// <summary>
        /// Gets the purchases made in each period of the specified date range.
        /// </summary>
        /// <param name="fromDate">The start of the date range.</param>
        /// <param name="toDate">The end of the date range.</param>
        /// <returns>The purchase amounts by period.</returns>
        public DateRangeAndAmountList PurchasesByPeriod(DateTime fromDate, DateTime toDate)
        {
            return InvoicesOrPaymentsByPeriod(fromDate, toDate, Purchases);
        }

        /// <summary>
        /// Gets the payments made in each period of the specified date range.
        /// </summary>
        /// <param name="fromDate">The start of the date range.</param>
        /// <param name="toDate">The end of the date range.</param>
        /// <returns>The payment amounts by period.</returns>
        public DateRangeAndAmountList PaymentsByPeriod(DateTime fromDate, DateTime toDate)
        {
            return InvoicesOrPaymentsByPeriod(fromDate, toDate, Payments);
        }

        /// <summary>
        /// Adds a new contact with a new address to this vendor.
        /// </summary>
        /// <returns>The new contact.</returns>
        public Contact AddContact()
        {
            VendorAddress address = Context.Factories.VendorAddressFactory.Create();
            return AddContactInternal(address);
        }

        /// <summary>
        /// Gets the ID of this entity.
        /// </summary>
        public string ID
        {
            get
            {
                // we do not cache the field for new vendor;
                // we want the WrappedEntity.ID to be updated until Save 
                // and during the Save process wrappedEntity.ID is updated, to the
                // user entered ID. After successfull save, the Id matches the user entered value
                // Hence, we want to get it from the wrappedEntity when we have one.
                if (m_id == null)
                {
                   m_id = this.MyEntity.ID;                       
                }
                return m_id;
            }

            set
            {
                try
                {
                    // A new vendor takes the ID directly. For a saved vendor the stored ID is set
                    // only so that its validation runs, and the finally block always restores the
                    // prior ID. The change is applied later by ChangeID during PreSave.
                    if (!this.ID.Equals(value))
                    {
                        // check if we are saving a new vendor; in which case the member fields are updated first
                        // the operations following the initial save operation (see VendorRepository step 7) will
                        // changeID of the persisted vendor.
                        if(this.IsAdded == true)
                        {
                            MyEntity.ID = value; // set ID; will validate and throw error if not VALID
                        }
                        else
                        {
                            // save and reassign the old ID
                            string priorID = MyEntity.ID;
                            try
                            {
                                MyEntity.ID = value; // set ID; will validate and throw error if not VALID
                            }
                            finally
                            {
                                MyEntity.ID = priorID;
                            }
                        }
                        
                        m_id = value;
                        PostPropertySet("ID", value);                       
                    }
                }
                catch (Exception e)
                {
                    e = ExceptionTranslator.TranslateDomainException(this, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// changes the ID of the Entity. If the Enitity is added and has not
        /// been saved yet; simply set the ID without doing any transactional work;
        /// else do the ID change in an exclusive transaction.         
        /// </summary>
        /// <param name="newID">the new ID</param>
        private void ChangeID(string newID)
        {
            // An unsaved vendor only needs the field changed. A saved vendor's ID changes only if
            // exclusive access is granted. If it is refused, nothing changes and no error is
            // raised.
            if (IsAdded)
            {
                MyEntity.ID = newID;
            }
            else
            {                
                
                if (!this.MyEntity.ID.Equals(newID))
                {
                    // Start exclusive access
                    if (Context.StartExclusiveAccess())
                    {
                        try
                        {
                            // change the ID
                            MyEntity.ChangeID(newID, "New ID");

                            // increment the revision to refect that we have changed
                            MyEntity.Revision.Increment();
                        }
                        finally
                        {
                            // all done, signal end exclusive access
                            Context.EndExclusiveAccess();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets whether any of the properties of this item have been changed.
        /// </summary>
        public override bool IsModified
        {
            get
            {
                bool atLeastOneAddressIsModified = false;

                foreach (VendorContact contact in this.Contacts)
                {
                    if (contact.IsModified)
                    {
                        atLeastOneAddressIsModified = true;
                        break;
                    }
                }

                // The ID comparison ignores case. An ID that differs from the stored one,
                // including one pending from the setter, counts as a modification.
                return this.WrappedComponent.IsModified || atLeastOneAddressIsModified
                         || string.Compare(this.ID, this.MyEntity.ID, true) != 0;
            }
        }

        internal Vendor(CompanyContext owningContext, BusinessLogic.Vendor zenvatoEntity) 
            : base(owningContext, zenvatoEntity)
        { }
        
        /// <summary>
        /// Encapsulates the key that identifies this entity.
        /// </summary>
        public EntityReference<Vendor> Key
        {
            get
            {
                return (EntityReference<Vendor>)KeyAsBaseType;
            }
        }

        protected override EntityReference GenerateKeyFromWrappedEntity()
        {
            return EntityReference.Create<Vendor>(WrappedEntity.GetKeys());
        }
        
        internal Sage.Zenvato.BusinessLogic.Vendor MyEntity
        {
            get { return (Sage.Zenvato.BusinessLogic.Vendor)WrappedEntity; }
        }

        /// <summary>
        /// Gets or sets the account number.
        /// </summary>
        public string AccountNumber
        {
            get
            {
                return MyEntity.OurAccountWithThem;
            }
            set
            {
                try
                {
                    if (this.AccountNumber != value)
                    {
                        MyEntity.OurAccountWithThem = value;
                        PostPropertySet("AccountNumber", value);
                    }
                }
                catch (Exception e)
                {
                    e = ExceptionTranslator.TranslateDomainException(this, e);
                    throw e;
                }

            }
        }

        /// <summary>
        /// Gets the balance of an Aged Payable for this vendor.
        /// </summary>
        public decimal Balance 
        { 
                get
                {
                    return MyEntity.Balance;
                }
        }

        /// <summary>
        /// Gets or sets the cash account reference. (To be used for Data Binding only)
        /// </summary>
        public EntityReference<Account> CashAccountReference
        {
            get
            {
                if (m_cashAccountReference == null)
                {
                    m_cashAccountReference = EntityReference.Create<Account>(new KeyInfo<int>(MyEntity.CashAccountNumber));
                }

                return m_cashAccountReference;
            }
            set
            {
                if (CashAccountReference != value)
                {
                    // A null or empty reference clears the account to 0. A reference without an
                    // integer key throws RecordNotFoundException.
                    if (value != null && !value.IsEmpty)
                    {
                        KeyInfo<int> key = value.GetKey<KeyInfo<int>>();
                        if (key != null)
                        {
                            MyEntity.CashAccountNumber = key.Key;
                        }
                        else
                        {
                            throw new RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else
                    {
                        MyEntity.CashAccountNumber = 0;
                    }
                    
                    // The stored account number is always updated. While payment defaults are in
                    // use, the cache and the change notification are skipped, so the getter keeps
                    // returning the previously cached reference.
                    if (!this.UsingPaymentDefaults)
                    {
                        m_cashAccountReference = value;
                        PostPropertySet("CashAccountReference", value);
                    }
                 }
            }
        }

        /// <summary>
        /// Gets the list of vendor contacts.
        /// </summary>
        public EntityList<VendorContact> Contacts
        {
            get
            {
                if (this.m_contacts == null)
                {
                    m_contacts = new EntityList<VendorContact>(Context, MyEntity.Addresses);
                }
                return m_contacts;
            }
        }

        /// <summary>
        /// Gets or sets the vendor category for this vendor.
        /// </summary>
        public string Category
        {
            get
            {
                return MyEntity.VendorType;
            }

            set
            {
                try
                {
                    // Only repalce if not the same
                    if (this.Category != value)
                    {
                        MyEntity.VendorType = value;
                        PostPropertySet("Category", value);
                    }
                }
                catch (Exception e)
                {
                    e = ExceptionTranslator.TranslateDomainException(this, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets the vendor contact used to send mail to the vendor.
        /// </summary>
        public VendorContact MailToContact
        {
            get
            {
                // This is cached on first find. If no contact yet has slot 0, nothing is cached
                // and the search repeats on the next read, which may return null.
                if (m_mailToContact == null)
                {
                    foreach (VendorContact contact in this.Contacts)
                    {
                        if (contact.Address.MyEntity.SlotNumber == 0)
                        {
                            m_mailToContact = contact;
                            break;
                        }
                    }
                }
                return m_mailToContact;
            }
        }

        /// <summary>
        /// Gets or sets the preferred payments contact.
        /// </summary>
        public Contact PaymentsContact
        {
            get
            {
                foreach (VendorContact contact in this.Contacts)
                {
                    // The stored field holds the slot number of the chosen address, and 0 means
                    // the mail-to address. If no contact has that slot, this falls back to the
                    // mail-to contact.
                    if (contact.Address.MyEntity.SlotNumber == MyEntity.PaymentsAddressType)
                    {
                        return contact;
                    }
                }

                return this.MailToContact;
            }
            set
            {
                try
                {
                    // The value is compared with the last contact assigned through this setter,
                    // not with what the getter currently returns.
                    if (value != null && m_paymentsContact != value)
                    {
                        // We're setting the payments contact to a vendor address.
                        // In either case we need to find the slot number that is
                        // associate with the vendor address, and also set the contact
                        // so it can access nested entities.

                        // If we already have this contact we can just set the slot number
                        // and move on
                        bool alreadyContainsReference = false;

                        foreach (VendorContact contact in Contacts)
                        {
                            // A contact already on this vendor is matched by key and reused. Any
                            // other contact is copied into a new address, which takes up one of
                            // the limited slots.
                            if (contact.Key.Equals(value.Key))
                            {
                                MyEntity.PaymentsAddressType = (int)contact.Address.MyEntity.SlotNumber;
                                alreadyContainsReference = true;
                                break;
                            }
                        }

                        // We need to create a new contact and set the slot number that way
                        if (!alreadyContainsReference)
                        {
                            VendorContact newContact = AddContactToCollection(value);
                            if (newContact != null)
                            {
                                MyEntity.PaymentsAddressType = (int)newContact.Address.MyEntity.SlotNumber;
                            }
                        }

                        m_paymentsContact = value;
                        PostPropertySet("PaymentsContact", value);
                    }
                    else if (value == null)
                    {
                        // Default to use the mail to address as the payments when
                        // set to null
                        MyEntity.PaymentsAddressType = 0;
                        m_paymentsContact = null;
                        PostPropertySet("PaymentsContact", value);
                    }
                }
                catch (Exception e)
                {
                    e = ExceptionTranslator.TranslateDomainException(this, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets or sets the email address.
        /// </summary>
        public string Email
        {
            get
            {
                return MyEntity.Email;
            }
            set
            {
                try
                {
                    if (this.Email != value)
                    {
                        MyEntity.Email = value;
                        PostPropertySet("Email", value);
                    }
                }
                catch (Exception e)
                {
                    e = ExceptionTranslator.TranslateDomainException(this, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets the expense account to be used for posting purchases and service invoices without purchase orders.
        /// </summary>
        public EntityReference<Account> ExpenseAccountReference
        {
            get
            {
                if (m_expenseAccountReference == null)
                {
                    m_expenseAccountReference = EntityReference.Create<Account>(
                        new KeyInfo<int>(MyEntity.GLAccountNumber));
                }

                return m_expenseAccountReference;
            }
            set
            {
                if (ExpenseAccountReference != value)
                {
                    if (value != null && !value.IsEmpty)
                    {
                        KeyInfo<int> key = value.GetKey<KeyInfo<int>>();
                        if (key != null)
                        {
                            MyEntity.GLAccountNumber = key.Key;
                        }
                        else
                        {
                            throw new RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else
                    {
                        MyEntity.GLAccountNumber = 0;
                    }

                    m_expenseAccountReference = value;
                    PostPropertySet("ExpenseAccountReference", value);
                }
             }
        }

        /// <summary>
        /// Gets or sets the 1099 form type for this vendor.
        /// </summary>
        public TypeOf1099 Form1099Type
        {
            get
            {
                return MyEntity.Typeof1099;
            }
            set
            {
                try
                {
                    if (this.Form1099Type != value)
                    {
                        MyEntity.Typeof1099 = value;
                        PostPropertySet("Form1099Type", value);
                    }
                }
                catch (Exception e)
                {
                    e = ExceptionTranslator.TranslateDomainException(this, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the purchase rep's email should be copied on vendor emails.
        /// </summary>
        public bool IncludePurchaseRepresentativeOnEmailedForms
        {
            get
            {
                return MyEntity.CCPurchaseRep;
            }
            set
            {
                try
                {
                    if (this.IncludePurchaseRepresentativeOnEmailedForms != value)
                    {
                        MyEntity.CCPurchaseRep = value;
                        PostPropertySet("IncludePurchaseRepresentativeOnEmailedForms", value);
                    }
                }
                catch (Exception e)
                {
                    e = ExceptionTranslator.TranslateDomainException(this, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets or sets whether this vendor is inactive.
        /// </summary>
        public bool IsInactive
        {
            get
            {
                return MyEntity.IsInactive;
            }
            set
            {
                try
                {
                    if (this.IsInactive != value)
                    {
                        MyEntity.IsInactive = value;
                        PostPropertySet("IsInactive", value);
                    }
                }
                catch (Exception e)
                {
                    e = ExceptionTranslator.TranslateDomainException(this, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets the amount of the most recent invoice.
        /// </summary>
        public decimal LastInvoiceAmount
        {
            get
            {
                return MyEntity.LastInvoiceAmount;
            }
        }

        /// <summary>
        /// Gets the date of the most recent invoice.
        /// </summary>
        public DateTime? LastInvoiceDate
        {
            get
            {
                return MyEntity.LastInvoiceDate;
            }
        }

        /// <summary>
        /// Gets the amount of the most recent payment.
        /// </summary>
        public decimal LastPaymentAmount
        {
            get
            {
                return MyEntity.LastPaymentAmount;
            }
        }

        /// <summary>
        /// Gets the date of the most recent payment.
        /// </summary>
        public DateTime? LastPaymentDate
        {
            get
            {
                return MyEntity.LastPaymentDate;
            }
        }

        /// <summary>
        /// Gets the date and time at which this vendor was last saved.
        /// </summary>
        public DateTime LastSavedAt
        {
            get
            {
                return MyEntity.LastSavedAt;
            }
        }

        /// <summary>
        /// The custom fields for the vendor.
        /// </summary>
        public CustomFieldValueList CustomFieldValues
        {
            get
            {
                if (this.m_customFields == null)
                {
                    this.m_customFields = new CustomFieldValueList(Context, new PrimitiveOwnedArray<string>(MyEntity, "CustomFields", MyEntity.CustomFields), APDefaults.Instance.CustomFields);
                }

                return this.m_customFields;
            }
        }

        /// <summary>
        /// Gets or sets the vendor name. (A user-defined identifier.)
        /// </summary>
        public string Name
        {
            get
            {
                return MyEntity.Description;
            }
            set
            {
                try
                {
                    if (this.Name != value)
                    {
                        MyEntity.Description = value;
                        PostPropertySet("Name", value);
                    }
                }
                catch (Exception e)
                {
                    e = ExceptionTranslator.TranslateDomainException(this, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets or sets a phone number associated with this vendor.
        /// </summary>
        public PhoneNumberList PhoneNumbers
        {
            get
            {
                if (m_phoneNumbers == null)
                {
                    // The list always holds these three entries in this order, so PreSave finds
                    // each type once.
                    m_phoneNumbers = new PhoneNumberList(Context);
                    m_phoneNumbers.Add(new PhoneNumber(PhoneNumberType.PhoneNumber1, MyEntity.PhoneNumber));
                    m_phoneNumbers.Add(new PhoneNumber(PhoneNumberType.PhoneNumber2, MyEntity.PhoneNumber2));
                    m_phoneNumbers.Add(new PhoneNumber(PhoneNumberType.Fax1, MyEntity.FAXNumber));
                }

                return m_phoneNumbers;
            }
        }

        /// <summary>
        /// Gets the type of form delivery method.
        /// </summary>
        public FormDeliveryMethodType FormDeliveryMethod
        {
            get
            {
                // The form delivery method is stored as a boolean, so only the enum values 0 and 1
                // are kept through a round trip. Any other non-zero value is saved as true and
                // reads back as 1.
                return (FormDeliveryMethodType)Convert.ToInt32(MyEntity.FormDeliveryEmail);
            }
            set
            {
                try
                {
                    // There is no equality check here, unlike the other setters, so the change
                    // notification is raised on every assignment.
                    MyEntity.FormDeliveryEmail = Convert.ToBoolean((int)value);
                    PostPropertySet("FormDeliveryMethod", value);
                }
                catch (Exception e)
                {
                    e = ExceptionTranslator.TranslateDomainException(this, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets or sets the payment method description.
        /// </summary>
        public string PaymentMethod
        {
            get
            {
                return MyEntity.PaymentMethodDescription;
            }
            set
            {
                try
                {
                    if (this.PaymentMethod != value)
                    {
                        MyEntity.PaymentMethodDescription = value;
                        PostPropertySet("PaymentMethod", value);
                    }
                }
                catch (Exception e)
                {
                    e = ExceptionTranslator.TranslateDomainException(this, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets the payments made in each month of the vendor's fiscal year.
        /// </summary>
        public PrimitiveOwnedArray<decimal> Payments
        {
            get
            {
                return new PrimitiveOwnedArray<decimal>(MyEntity, "Payments", MyEntity.Payments);
            }
        }

        /// <summary>
        /// Gets or sets the preferred purchases order contact.
        /// </summary>
        public Contact PurchaseOrdersContact
        {
            get
            {
                foreach (VendorContact contact in this.Contacts)
                {
                    if (contact.Address.MyEntity.SlotNumber == MyEntity.POAddressType)
                    {
                        return contact;
                    }
                }

                return this.MailToContact;
            }
            set
            {
                try
                {
                    // Same rules as PaymentsContact: a match by key reuses the slot, anything else
                    // adds a copied address, and null reverts to slot 0.
                    if (value != null && m_purchaseOrdersContact != value)
                    {
                        // We're setting the purchase orders contact to a vendor address.
                        // In either case we need to find the slot number that is
                        // associate with the vendor address, and also set the contact
                        // so it can access nested entities.

                        // If we already have this contact we can just set the slot number
                        // and move on
                        bool alreadyContainsReference = false;

                        foreach (VendorContact contact in Contacts)
                        {
                            if (contact.Key.Equals(value.Key))
                            {
                                MyEntity.POAddressType = (int)contact.Address.MyEntity.SlotNumber;
                                alreadyContainsReference = true;
                                break;
                            }
                        }

                        // We need to create a new contact and set the slot number that way
                        if (!alreadyContainsReference)
                        {
                            VendorContact newContact = AddContactToCollection(value);
                            if (newContact != null)
                            {
                                MyEntity.POAddressType = (int)newContact.Address.MyEntity.SlotNumber;
                            }
                        }

                        m_purchaseOrdersContact = value;
                        PostPropertySet("PurchaseOrdersContact", value);
                    }
                    else if (value == null)
                    {
                        // Default to use the mail to address as the purchase orders when
                        // set to null
                        MyEntity.POAddressType = 0;
                        m_purchaseOrdersContact = null;
                        PostPropertySet("PurchaseOrdersContact", value);
                    }
                }
                catch (Exception e)
                {
                    e = ExceptionTranslator.TranslateDomainException(this, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets or sets the purchase representative for this vendor.
        /// </summary>
        public EntityReference<Employee> PurchaseRepresentativeReference
        {
            get
            {
                if (m_purchaseRepresentativeReference == null)
                {
                    m_purchaseRepresentativeReference = EntityReference.Create<Employee>(
                        new KeyInfo<int>(MyEntity.EmpRecordNumber));
                }

                return m_purchaseRepresentativeReference;
            }
            set
            {
                if (PurchaseRepresentativeReference != value)
                {
                    if (value != null && !value.IsEmpty)
                    {
                        KeyInfo<int> key = value.GetKey<KeyInfo<int>>();
                        if (key != null)
                        {
                            MyEntity.EmpRecordNumber = key.Key;
                        }
                        else
                        {
                            throw new RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else
                    {
                        MyEntity.EmpRecordNumber = 0;
                    }

                    m_purchaseRepresentativeReference = value;
                    PostPropertySet("PurchaseRepresentativeReference", value);
                }
            }
        }

        /// <summary>
        /// Gets the purchases made in each month of the vendor's fiscal year.
        /// </summary>
        public PrimitiveOwnedArray<decimal> Purchases
        {
            get
            {
                return new PrimitiveOwnedArray<decimal>(MyEntity, "Purchases", MyEntity.Purchases);
            }
        }

        /// <summary>
        /// Gets or sets whether to replace the inventory item ID with a part number.
        /// </summary>
        public bool ReplaceInventoryItemIDWithPartNumber
        {
            get
            {
                return MyEntity.ReplaceItemIDWithPartNumber;
            }
            set
            {
                try
                {
                    if (this.ReplaceInventoryItemIDWithPartNumber != value)
                    {
                        MyEntity.ReplaceItemIDWithPartNumber = value;
                        PostPropertySet("ReplaceInventoryItemIDWithPartNumber", value);
                    }
                }
                catch (Exception e)
                {
                    e = ExceptionTranslator.TranslateDomainException(this, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets or sets whether to replace the inventory item ID with the UPC.
        /// </summary>
        public bool ReplaceInventoryItemIDWithUPC
        {
            get
            {
                return MyEntity.ReplaceItemIDWithUpcSku;
            }
            set
            {
                try
                {
                    if (this.ReplaceInventoryItemIDWithUPC != value)
                    {
                        MyEntity.ReplaceItemIDWithUpcSku = value;
                        PostPropertySet("ReplaceInventoryItemIDWithUPC", value);
                    }
                }
                catch (Exception e)
                {
                    e = ExceptionTranslator.TranslateDomainException(this, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets or sets the general ship via description.
        /// </summary>
        public string ShipVia
        {
            get
            {
                return MyEntity.ShipVia;
            }
            set
            {
                try
                {
                    if (this.ShipVia != value)
                    {
                        MyEntity.ShipVia = value;
                        PostPropertySet("ShipVia", value);
                    }
                }
                catch (Exception e)
                {
                    e = ExceptionTranslator.TranslateDomainException(this, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets or sets the shipments contact.
        /// </summary>
        public Contact ShipmentsContact
        {
            get
            {
                foreach (VendorContact contact in this.Contacts)
                {
                    if (contact.Address.MyEntity.SlotNumber == MyEntity.ShipmentsAddressType)
                    {
                        return contact;
                    }
                }

                return this.MailToContact;
            }
            set
            {
                try
                {
                    // Same rules as PaymentsContact: a match by key reuses the slot, anything else
                    // adds a copied address, and null reverts to slot 0.
                    if (value != null && m_shipmentsContact != value)
                    {
                        // We're setting the shipments contact to a vendor address.
                        // In either case we need to find the slot number that is
                        // associate with the vendor address, and also set the contact
                        // so it can access nested entities.

                        // If we already have this contact we can just set the slot number
                        // and move on
                        bool alreadyContainsReference = false;

                        foreach (VendorContact contact in Contacts)
                        {
                            if (contact.Key.Equals(value.Key))
                            {
                                MyEntity.ShipmentsAddressType = (int)contact.Address.MyEntity.SlotNumber;
                                alreadyContainsReference = true;
                                break;
                            }
                        }

                        // We need to create a new contact and set the slot number that way
                        if (!alreadyContainsReference)
                        {
                            VendorContact newContact = AddContactToCollection(value);
                            if (newContact != null)
                            {
                                MyEntity.ShipmentsAddressType = (int)newContact.Address.MyEntity.SlotNumber;
                            }
                        }

                        m_shipmentsContact = value;
                        PostPropertySet("ShipmentsContact", value);
                    }
                    else if (value == null)
                    {
                        // Default to use the mail to address as the shipments when
                        // set to null
                        MyEntity.ShipmentsAddressType = 0;
                        m_shipmentsContact = null;
                        PostPropertySet("ShipmentsContact", value);
                    }
                }
                catch (Exception e)
                {
                    e = ExceptionTranslator.TranslateDomainException(this, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets or sets the tax ID number for this vendor.
        /// </summary>
        public string TaxIDNumber
        {
            get
            {
                return MyEntity.FederalEIN;
            }
            set
            {
                try
                {
                    if (this.TaxIDNumber != value)
                    {
                        MyEntity.FederalEIN = value;
                        PostPropertySet("TaxIDNumber", value);
                    }
                }
                catch (Exception e)
                {
                    e = ExceptionTranslator.TranslateDomainException(this, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets or sets the payment terms for this vendor.
        /// </summary>
        public PaymentTerms Terms
        {
            get
            {
                if (m_terms == null)
                {
                    m_terms = new PaymentTerms(Context, MyEntity.Terms);
                }

                return m_terms;
            }
            set
            {
                // The cache is always dropped so the next read wraps whatever the record now
                // holds. A null value clears the cache but leaves the stored terms as they were.
                m_terms = null;
                
                if (value != null)
                {
                    MyEntity.Terms = value.MyEntity;
                }
            }
        }

        /// <summary>
        /// Gets or sets whether to use email to deliver forms to the vendor.
        /// </summary>
        public bool UseEmailToDeliverForms
        {
            get
            {
                return MyEntity.FormDeliveryEmail;
            }
            set
            {
                try
                {
                    if (this.UseEmailToDeliverForms != value)
                    {
                        MyEntity.FormDeliveryEmail = value;
                        PostPropertySet("UseEmailToDeliverForms", value);
                    }
                }
                catch (Exception e)
                {
                    e = ExceptionTranslator.TranslateDomainException(this, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets or sets whether to use the AP defaults for the cash account and other payment information.
        /// </summary>
        public bool UsingPaymentDefaults
        {
            get
            {
                return MyEntity.UsingPaymentDefaults;
            }
            set
            {
                try
                {
                    if (this.UsingPaymentDefaults != value)
                    {
                        MyEntity.UsingPaymentDefaults = value;
                        PostPropertySet("UsingPaymentDefaults", value);
                    }
                }
                catch (Exception e)
                {
                    e = ExceptionTranslator.TranslateDomainException(this, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets or sets the date from which this entity has been a vendor.
        /// </summary>
        public DateTime? VendorSince
        {
            get
            {
                return MyEntity.VendorSince;
            }
            set
            {
                try
                {
                    // A nullable comparison, so changing between null and a date counts as a
                    // change.
                    if (value != this.VendorSince)
                    {
                        MyEntity.VendorSince = value;
                        PostPropertySet("VendorSince", value);
                    }
                }
                catch (Exception e)
                {
                    e = ExceptionTranslator.TranslateDomainException(this, e);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Gets or sets the URL of this vendor's web site.
        /// </summary>
        public string WebSiteURL
        {
            get
            {
                return MyEntity.WebAddress;
            }
            set
            {
                try
                {
                    if (this.WebSiteURL !=value)
                    {
                        MyEntity.WebAddress = value;
                        PostPropertySet("WebSiteURL", value);
                    }
                 }
                catch (Exception e)
                {
                    e = ExceptionTranslator.TranslateDomainException(this, e);
                    throw e;
                }
            }
        }
        /// <summary>
        /// enitity is being deleted; reset any references we have...
        /// </summary>
        protected override void DetachFromDataSource()
        {
            // All cached wrappers are dropped so that later reads rebuild from the data source.
            // The cached ID is kept.
            m_cashAccountReference = null;
            m_contacts = null;
            m_customFields = null;
            m_expenseAccountReference = null;
            m_mailToContact = null;
            m_paymentsContact = null;
            m_phoneNumbers = null;
            m_purchaseOrdersContact = null;
            m_purchaseRepresentativeReference = null;
            m_shipmentsContact = null;
            m_terms = null;
            base.DetachFromDataSource();
        }

        #region Internal field name helpers for Private API maintainence code generation.

        /// <summary>
        /// Returns the stored field name used to filter or sort on a vendor property. Unknown names
        /// go to the base entity's mapping.
        /// </summary>
        internal static string MapVendorPropertyPath(string propertyPath)
        {
            string backingProperty = string.Empty;
            string property = GetPropertyNameFromPropertyPath(propertyPath);

            switch (property)
            {
                case "Key":
                    backingProperty = "Guid";
                    break;
                case "AccountNumber":
                    backingProperty = "OurAccountWithThem";
                    break;
                case "Balance":
                    backingProperty = "Balance";
                    break;
                case "Category":
                    backingProperty = "VendorType";
                    break;
                case "Email":
                    backingProperty = "Email";
                    break;
                case "ExpenseAccountReference":
                    backingProperty = "GLAccountNumber";
                    break;
                case "Form1099Type":
                    backingProperty = "Typeof1099";
                    break;
                case "ID":
                    backingProperty = "ID";
                    break;
                case "IsInactive":
                    backingProperty = "IsInactive";
                    break;
                case "LastInvoiceAmount":
                    backingProperty = "LastInvoiceAmount";
                    break;
                case "LastInvoiceDate":
                    backingProperty = "LastInvoiceDate";
                    break;
                case "LastPaymentAmount":
                    backingProperty = "LastPaymentAmount";
                    break;
                case "LastPaymentDate":
                    backingProperty = "LastPaymentDate";
                    break;
                case "LastSavedAt":
                    backingProperty = "LastSavedAt";
                    break;
                case "Name":
                    backingProperty = "Description";
                    break;
                case "PurchaseRepresentativeReference":
                    backingProperty = "EmpRecordNumber";
                    break;
                case "ShipVia":
                    backingProperty = "ShipVia";
                    break;
                case "TaxIDNumber":
                    backingProperty = "FederalEIN";
                    break;
                case "VendorSince":
                    backingProperty = "VendorSince";
                    break;
                case "WebSiteURL":
                    backingProperty = "WebAddress";
                    break;
                default:
                    backingProperty = BaseDomainEntity.MapBaseDomainEntityPropertyPath(propertyPath);
                    break;
            }

            return backingProperty;
        }

        internal static object TransformVendorPropertyValue(string propertyPath, object value)
        {
            object returnValue = value;
            string property = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);

            switch (property)
            {
                // A vendor key filter value becomes its GUID. Any other value passes through
                // unchanged.
                case "Key":
                    if (value is EntityReference<Vendor>)
                    {
                        KeyInfo<Guid> guidKey = ((EntityReference<Vendor>)value).GetKey<KeyInfo<Guid>>();
                        if (null != guidKey)
                        {
                            returnValue = guidKey.Key;                            
                        }
                    }
                    break;
                // Reference filters must be given as EntityReference instances. The integer key
                // replaces the value, and a reference without an integer key passes through
                // unchanged.
                case "CashAccountReference":
                    if (!(value is EntityReference<Account>))
                    {
                        throw new ArgumentException(
                            String.Format(
                                "Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", 
                                propertyPath)
                        );
                    }
                    EntityReference<Account> cashAcctRef = (EntityReference<Account>)value;
                    KeyInfo<int> cashAcctKey = cashAcctRef.GetKey<KeyInfo<int>>();
                    if (null != cashAcctKey)
                    {
                        returnValue = cashAcctKey.Key;
                    }
                    break;
                case "ExpenseAccountReference":
                    if (!(value is EntityReference<Account>))
                    {
                        throw new ArgumentException(
                            String.Format(
                                "Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", 
                                propertyPath)
                        );
                    }
                    EntityReference<Account> expenseAcctRef = (EntityReference<Account>)value;
                    KeyInfo<int> expenseAcctKey = expenseAcctRef.GetKey<KeyInfo<int>>();
                    if (null != expenseAcctKey)
                    {
                        returnValue = expenseAcctKey.Key;
                    }
                    break;
                case "PurchaseRepresentativeReference":
                    if (!(value is EntityReference<Employee>))
                    {
                        throw new ArgumentException(
                            String.Format(
                                "Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", 
                                propertyPath)
                        );
                    }
                    EntityReference<Employee> empRef = (EntityReference<Employee>)value;
                    KeyInfo<int> empKey = empRef.GetKey<KeyInfo<int>>();
                    if (null != empKey)
                    {
                        returnValue = empKey.Key;
                    }
                    break;
                default:
                    returnValue = BaseDomainEntity.TransformBaseDomainEntityPropertyValue(propertyPath, value);
                    break;
            }

            return returnValue;
        }

        internal static FilterExpression TranslateVendorPropertyFilterExpression(
            PropertyFilterExpression propExpr, 
            string propertyPath)
        {
            FilterExpression filterExpression = null;
            string property = GetPropertyNameFromPropertyPath(propertyPath);

            switch (property)
            {
                // Key and the listed properties need no translation, because they map one-to-one
                // to stored fields in MapVendorPropertyPath.
                case "Key":
                    filterExpression = propExpr;
                    break;
                case "AccountNumber":
                case "Balance":
                case "Category":
                case "Email":
                case "ExpenseAccountReference":
                case "Form1099Type":
                case "ID":
                case "IsInactive":
                case "LastInvoiceAmount":
                case "LastInvoiceDate":
                case "LastPaymentAmount":
                case "LastPaymentDate":
                case "LastSavedAt":
                case "Name":
                case "PurchaseRepresentativeReference":
                case "ShipVia":
                case "TaxIDNumber":
                case "VendorSince":
                case "WebSiteURL":
                    filterExpression = propExpr;
                    break;
                default:
                    filterExpression = BaseDomainEntity.TranslateBaseDomainEntityPropertyFilterExpression(propExpr, propertyPath);
                    break;
            }

            return filterExpression;
        }

        internal static SortExpression TranslateVendorSorter(
            string domainPropertyPath,
            string bllPropertyPath,
            bool isAscending)
        {
            SortExpression sorter = null;
            string property = GetPropertyNameFromPropertyPath(domainPropertyPath);

            switch (property)
            {
                // The sort is built on the stored field path the caller already mapped. Only the
                // direction is chosen here.
                case "Key":
                    if (isAscending)
                    {
                        sorter = SortExpression.OrderByAscending(bllPropertyPath);
                    }
                    else
                    {
                        sorter = SortExpression.OrderByDescending(bllPropertyPath);
                    }
                    break;
                case "AccountNumber":
                case "Balance":
                case "Category":
                case "Email":
                case "ExpenseAccountReference":
                case "Form1099Type":
                case "ID":
                case "IsInactive":
                case "LastInvoiceAmount":
                case "LastInvoiceDate":
                case "LastPaymentAmount":
                case "LastPaymentDate":
                case "LastSavedAt":
                case "Name":
                case "PurchaseRepresentativeReference":
                case "ShipVia":
                case "TaxIDNumber":
                case "VendorSince":
                case "WebSiteURL":
                    if (isAscending)
                    {
                        sorter = SortExpression.OrderByAscending(bllPropertyPath);
                    }
                    else
                    {
                        sorter = SortExpression.OrderByDescending(bllPropertyPath);
                    }
                    break;
                default:
                    sorter = BaseDomainEntity.TranslateBaseDomainEntitySorter(domainPropertyPath, bllPropertyPath, isAscending);
                    break;

            }

            return sorter;
        }
      
        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string entityProperty = string.Empty;

            // Maps a stored field name back to the entity property name by looking it up in the
            // table below. If the table has no entry, the base entity's mapping is tried. An empty
            // result then falls through to the contact lookups that follow.
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out entityProperty))
            {
                entityProperty = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }
            // could this entity depend on other Entities?        
            if (string.IsNullOrEmpty(entityProperty))
            {
                // are there any related entities?
                if (Contacts.Count > 0)
                {
                    // it's possible we have multipe related contacts
                    // to avoid calling the same defauly lookup multiple times we use IHashSet and only
                    // call Lookup once for each unique type.
                    HashSet<Type> itemTypesToQuery = new HashSet<Type>();
                    foreach (VendorContact contact in Contacts)
                    {
                        // Is this a new entry?
                        Type itemType = contact.GetType();
                        if (itemTypesToQuery.Add(itemType))
                        {
                            // new; check if the itemType has that property
                            // GetItemPropertyFromWrappedProperty returns string.empty if it does not
                            entityProperty = contact.GetPropertyFromWrappedProperty(wrappedPropertyName);
                            if (!string.IsNullOrEmpty(entityProperty))
                            {
                                break;
                            }
                        }
                    }
                }

                // Each of these later lookups overwrites whatever the contact loop found, so the
                // last non-null contact (the shipments contact) decides the result. These getters
                // fall back to MailToContact, so when the vendor has any contacts they are usually
                // all non-null.
                if (MailToContact != null)
                {
                   entityProperty = MailToContact.GetPropertyFromWrappedProperty(wrappedPropertyName);
                }

                if (PaymentsContact != null)
                {
                    entityProperty = PaymentsContact.GetPropertyFromWrappedProperty(wrappedPropertyName);
                }

                if (PurchaseOrdersContact != null)
                {
                    entityProperty = PurchaseOrdersContact.GetPropertyFromWrappedProperty(wrappedPropertyName);                    
                }

                if (ShipmentsContact != null)
                {
                    entityProperty = ShipmentsContact.GetPropertyFromWrappedProperty(wrappedPropertyName);
                }
            }


            return entityProperty;
        }

        /// <summary>
        /// True when the name is an entity property of this class or of the base entity. Stored
        /// field names are not accepted here.
        /// </summary>
        internal static bool DoesVendorPropertyExist(string propertyName)
        {
            return s_propertyToWrappedPropertyList.ContainsValue(propertyName)
                    || BaseDomainEntity.DoesBaseDomainEntityPropertyExist(propertyName);
        }
        /// <summary>
        /// Keys are stored field names and values are entity property names.
        /// GetPropertyFromWrappedProperty looks up by key, and DoesVendorPropertyExist searches the
        /// values. Entries prefixed NOMAPPING_ have no stored field, so they only make the property
        /// name known to DoesVendorPropertyExist. "Contacts[0]" stands for the mail-to contact,
        /// which sits in address slot 0.
        /// </summary>
        private static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>()
                {
                { "OurAccountWithThem" , "AccountNumber" },
                { "Balance" , "Balance" },
                { "CashAccountNumber" , "CashAccountReference" },
                { "VendorType" , "Category" },
                { "NOMAPPING_Contacts" , "Contacts" },
                { "CustomFields" , "CustomFieldValues" },
                { "Email" , "Email" },
                { "GLAccountNumber" , "ExpenseAccountReference" },
                { "Typeof1099" , "Form1099Type" },
                { "ID" , "ID" },
                { "CCPurchaseRep" , "IncludePurchaseRepresentativeOnEmailedForms" },
                { "IsInactive" , "IsInactive" },
                { "LastInvoiceAmount" , "LastInvoiceAmount" },
                { "LastInvoiceDate" , "LastInvoiceDate" },
                { "LastPaymentAmount" , "LastPaymentAmount" },
                { "LastPaymentDate" , "LastPaymentDate" },
                { "LastSavedAt" , "LastSavedAt" },
                { "Contacts[0]" , "MailToContact" },
                { "Description" , "Name" },
                { "PaymentMethodDescription" , "PaymentMethod" },
                { "Payments" , "Payments" },
                { "NOMAPPING_PaymentsContact" , "PaymentsContact" },
                { "NOMAPPING_PhoneNumbers" , "PhoneNumbers" },
                { "NOMAPPING_PurchaseOrdersContact" , "PurchaseOrdersContact" },
                { "EmpRecordNumber" , "PurchaseRepresentativeReference" },
                { "Purchases" , "Purchases" },
                { "ReplaceItemIDWithPartNumber" , "ReplaceInventoryItemIDWithPartNumber" },
                { "ReplaceItemIDWithUpcSku" , "ReplaceInventoryItemIDWithUPC" },
                { "NOMAPPING_ShipmentsContact" , "ShipmentsContact" },
                { "ShipVia" , "ShipVia" },
                { "FederalEIN" , "TaxIDNumber" },
                { "Terms" , "Terms" },
                { "FormDeliveryEmail" , "UseEmailToDeliverForms" },
                { "UsingPaymentDefaults" , "UsingPaymentDefaults" },
                { "VendorSince" , "VendorSince" },
                { "WebAddress" , "WebSiteURL" },        
                };

        #endregion
    }
}
