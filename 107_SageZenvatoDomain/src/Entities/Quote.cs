/*
 * Wraps a business-logic quote record as a domain entity, with properties that read and write
 * fields of the wrapped record. Entity references and detail lists are built lazily from those
 * fields and cached until DetachFromDataSource clears them. The static mapping, value-transform,
 * filter and sort methods turn domain property names into wrapped-level names and values, and hand
 * any name they don't list to the matching Invoice method. A quote counts as converted when any
 * stored detail links to another transaction; a converted quote cannot be deleted or saved, fails
 * validation and reports no update allowed. Freight, sales tax and default accounts are handled by
 * base-class distribution helpers, and this class adjusts the lines they return.
 */
using System;
using System.Collections.Generic;
using Sage.Zenvato.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.Zenvato.Domain.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Domain.Exceptions;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Domain.Factories;

using BLL = Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// Quote Domain Entity.
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(BLL.Quote))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(Sage.Zenvato.Domain.Factories.QuoteFactory))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.CollectionDataSinkClass, typeof(TransactionDataSink<>))]
    public class Quote : Invoice, ISalesTaxable, ISupportsFreight
    {
        #region Private Members
        /// <summary>
        /// Cached customer reference, built on first read from the wrapped ledger record number;
        /// DetachFromDataSource sets it back to null.
        /// </summary>
        private EntityReference<Customer> m_customerReference;
        /// <summary>
        /// Created on first read of QuoteDetails over the wrapped JournalQuoteDetails collection,
        /// with list-change and removal handlers attached at that point.
        /// </summary>
        private EntityList<QuoteDetail> m_quoteDetails;
        private EntityReference<Employee> m_salesRepresentativeReference;
        private EntityReference<SalesTaxCode> m_salesTaxCodeReference;
        /// <summary>
        /// Filtered view over AllTransactionLines, which returns QuoteDetails, so both lists
        /// present the same detail objects.
        /// </summary>
        private EntityList<QuoteDetail> m_rows;
        /// <summary>
        /// Three-state cache for IsConverted: null means not yet worked out for the current record.
        /// </summary>
        private bool? m_isConverted;

        #endregion

        #region Construction

        /// <summary>
        /// MyEntity casts the wrapped entity back to the business-logic Quote type, so the entity
        /// given here must be of that type.
        /// </summary>
        internal Quote(CompanyContext owningContext, Sage.Zenvato.BusinessLogic.Quote zenvatoEntity)
            : base(owningContext, zenvatoEntity)
        {
        }

        #endregion

        #region IEntity Members

        /// <summary>
        /// Gets the unique key used as an EntityReference.  A Quote's Key is a <see cref="Guid"/>.
        /// </summary>
        public new EntityReference<Quote> Key
        {
            // The cast holds because GenerateKeyFromWrappedEntity creates the key as an
            // EntityReference<Quote>.
            get { return (EntityReference<Quote>)KeyAsBaseType; }
        }

        /// <summary>
        /// Builds a new <see cref="EntityReference"/> appropriate for referencing
        /// this Entity.
        /// </summary>
        protected override EntityReference GenerateKeyFromWrappedEntity()
        {
            // The reference is made from the wrapped record's own keys, and
            // TransformQuotePropertyValue reads a Guid key from it when filtering on Key.
            return EntityReference.Create<Quote>(WrappedEntity.GetKeys());
        }

        #endregion

        internal new Sage.Zenvato.BusinessLogic.Quote MyEntity
        {
            // A wrapped entity of another type makes this cast throw InvalidCastException.
            get { return (Sage.Zenvato.BusinessLogic.Quote)WrappedEntity; }
        }

        public string CustomerNote
        {
            get { return MyEntity.Comment; }
            set
            {
                try
                {
                    // When the value is unchanged, nothing is written or posted. Any exception
                    // raised while writing is passed to the translator below.
                    if (this.CustomerNote != value)
                    {
                        MyEntity.Comment = value;
                        PostPropertySet("CustomerNote", value);
                    }
                }
                catch (Exception ex)
                {
                    // Rethrows the domain exception built from the original error, so callers
                    // never see the raw wrapped-layer exception.
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets and sets the Customer associated with this Quote.
        /// </summary>
        public EntityReference<Customer> CustomerReference
        {
            get 
            {
                // A record number of 0, which the setter stores for "no customer", still yields a
                // reference here.
                if (m_customerReference == null)
                    m_customerReference = EntityReference.Create<Customer>(new KeyInfo<int>(MyEntity.LedgerKey.RecordNumber));
                
                return m_customerReference; 
            }
            set
            {
                // The comparison goes through the getter, so a cached reference is built first if
                // there is none. When the two are equal, the setter does nothing.
                if (CustomerReference != value)
                {
                    // A null or empty reference clears the customer by writing record number 0.
                    if (value != null && !value.IsEmpty)
                    {
                        // Only integer keys are accepted. When GetKey returns null,
                        // RecordNotFoundException is thrown before anything is written or cached.
                        KeyInfo<int> info = value.GetKey<KeyInfo<int>>();
                        if (info != null)
                            MyEntity.LedgerKey.RecordNumber = info.Key;
                        else
                            throw new RecordNotFoundException(value.ToString(),"");
                    }
                    else
                        MyEntity.LedgerKey.RecordNumber = 0;

                    // The reference passed in is cached as given, so setting null stores null and
                    // the next read rebuilds a reference from record number 0.
                    m_customerReference = value;
                    PostPropertySet("CustomerReference", value);
                }
            }
        }
        /// <summary>
        /// Gets or Sets the last day the quote is good through.
        /// </summary>
        public DateTime? GoodThroughDate
        {
            // Returned as stored; null means the quote has no good-through date.
            get { return MyEntity.GoodThruDate; }
            set
            {
                try
                {
                    if (GoodThroughDate != value)
                    {
                        MyEntity.GoodThruDate = value;
                        PostPropertySet("GoodThroughDate", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }
        /// <summary>
        /// Determines whether print the customer note on printed pages. Value is true if the customer note will on printed pages otherwise, false.
        /// </summary>
        public bool PrintCustomerNoteAfterLineItems
        {
            get
            {
                // The wrapped field is numeric: any non-zero value reads as true, and the setter
                // writes 1 for true and 0 for false.
                return Convert.ToBoolean(MyEntity.PrintCommentAtEnd);
            }
            set
            {
                try
                {
                    if (PrintCustomerNoteAfterLineItems != value)
                    {
                        MyEntity.PrintCommentAtEnd = Convert.ToUInt16(value);
                        PostPropertySet("PrintCustomerNoteAfterLineItems", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }
        public EntityList<QuoteDetail> QuoteDetails
        {
            get
            {
                // The field is assigned before SetParentForLineItems runs; that method reads
                // QuoteDetails, and with the field still null the getter would call itself again.
                // Handlers are attached after parents are set, so that initial pass raises no
                // ListChanged work.
                if (m_quoteDetails == null)
                {
                    m_quoteDetails = new EntityList<QuoteDetail>(Context, MyEntity.JournalQuoteDetails);
                    SetParentForLineItems();
                    // The handler ends up in OnTransactionDetails_ListChanged, which sets the
                    // parent of each newly added detail.
                    m_quoteDetails.ListChanged += new System.ComponentModel.ListChangedEventHandler(TransactionDetails_ListChanged);
                    m_quoteDetails.RemovedItem += new EventHandler<Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic.RemoveItemEventArgs>(TransactionDetails_RemovedItem);
                }
                return m_quoteDetails;
            }
        }

        /// <summary>
        /// Gets an EntityReference to the Employee associated with this Quote.
        /// </summary>
        public EntityReference<Employee> SalesRepresentativeReference
        {
            get 
            {
                // Same lazy pattern as CustomerReference; employee record number 0 stands for no
                // sales representative.
                if (m_salesRepresentativeReference == null)
                    m_salesRepresentativeReference = EntityReference.Create<Employee>(new KeyInfo<int>(MyEntity.EmpRecordNumber));
                
                return m_salesRepresentativeReference; 
            }
            set
            {
                // Same flow as the customer setter: null or empty writes 0, a reference whose
                // GetKey returns null throws, and any other reference writes its integer key and
                // is cached as given.
                if (SalesRepresentativeReference != value)
                {
                    if (value != null && !value.IsEmpty)
                    {
                        KeyInfo<int> info = value.GetKey<KeyInfo<int>>();
                        if (info != null)
                            MyEntity.EmpRecordNumber = info.Key;
                        else
                            throw new RecordNotFoundException(value.ToString(), "");
                    }
                    else
                        MyEntity.EmpRecordNumber = 0;

                    m_salesRepresentativeReference = value;
                    PostPropertySet("SalesRepresentativeReference", value);
                }
            }
        }
        
        /// <summary>
        /// Gets and sets the associated SalesTaxCode.
        /// </summary>
        public EntityReference<SalesTaxCode> SalesTaxCodeReference
        {
            get 
            {
                // This key is a string rather than an integer; the setter writes string.Empty for
                // no code.
                if (m_salesTaxCodeReference == null)
                    m_salesTaxCodeReference = EntityReference.Create<SalesTaxCode>(new KeyInfo<string>(MyEntity.SalesTaxCode));
                
                return m_salesTaxCodeReference; 
            }
            set
            {
                // Same flow as the customer setter, but the key is read as KeyInfo<string>.
                if (SalesTaxCodeReference != value)
                {
                    if (value != null && !value.IsEmpty)
                    {
                        KeyInfo<string> info = value.GetKey<KeyInfo<string>>();
                        if (info != null)
                            MyEntity.SalesTaxCode = info.Key;
                        else
                            throw new RecordNotFoundException(value.ToString(), "");
                    }
                    else
                        MyEntity.SalesTaxCode = string.Empty;

                    m_salesTaxCodeReference = value;
                    PostPropertySet("SalesTaxCodeReference", value);
                }
            }
        }

        /// <summary>
        /// Gets/sets the Statement Note of a Quote.
        /// </summary>
        /// <remarks>
        /// This is the wrapped entity property: Comment3 .
        /// </remarks>
        public string StatementNote
        {
            // Reads and writes a different wrapped comment field from CustomerNote, so the two
            // notes are stored separately.
            get { return MyEntity.Comment3; }
            set
            {
                try
                {
                    if (this.StatementNote != value)
                    {
                        MyEntity.Comment3 = value;
                        PostPropertySet("StatementNote", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Gets the list of quote detail rows (non-extra quote detail).
        /// </summary>
        public EntityList<QuoteDetail> Rows
        {
            get
            {
                // The filter keeps details whose RowNumber is positive and whose RowType is
                // Normal. For example, a Normal row with RowNumber 0 is left out, and so is a row
                // of any other type with RowNumber 3.
                if (m_rows == null)
                {
                    m_rows = new EntityList<QuoteDetail>(Context,
                            AllTransactionLines,
                            delegate(QuoteDetail detail)
                            {
                                return (detail.RowNumber > 0 && detail.RowType == JrnlRowType.Normal);
                            });
                }
                return m_rows;
            }
        }

        /// <summary>
        /// Notify list changes on quote details
        /// </summary>
        protected override void OnTransactionDetails_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            // The base handler runs first. For an added item, the new detail at NewIndex in
            // QuoteDetails then gets this quote as parent under the name "QuoteDetails".
            base.OnTransactionDetails_ListChanged(sender, e);
            if (e.ListChangedType == System.ComponentModel.ListChangedType.ItemAdded)
            {
                this.QuoteDetails[e.NewIndex].SetParentInfo(this, "QuoteDetails");
            }
        }

        /// <summary>
        /// Clears the cached references and details so that they rebuild from the newly attached
        /// record. The IsConverted cache is cleared with them.
        /// </summary>
        protected override void DetachFromDataSource()
        {
            // Every cache is cleared before the base detaches, so later reads rebuild references,
            // lists and the converted flag from whatever record is attached next.
            m_customerReference = null;
            m_quoteDetails = null;
            m_rows = null;
            m_salesRepresentativeReference = null;
            m_salesTaxCodeReference = null;
            m_isConverted = null;
            base.DetachFromDataSource();
        }

        #region Private Methods

        /// <summary>
        /// Only details with no parent are changed; a detail that already has a parent keeps it.
        /// </summary>
        private void SetParentForLineItems()
        {
            foreach (QuoteDetail quoteDetail in QuoteDetails)
                if (quoteDetail.Parent == null)
                    quoteDetail.SetParentInfo(this, "QuoteDetails");
        }

        #endregion

        #region Static Methods

        #region PropertyPath Mapping/Translation

        /// <summary>
        /// Maps domain-level Quote property paths to BLL-level Quote property paths.
        /// </summary>
        /// <param name="propertyPath">The property path.  This may be a simple property path ("PropertyName")
        /// or a nested property path relative to this Entity ("PropertyName1.SubPropertyName2").</param>
        internal static string MapQuotePropertyPath(string propertyPath)
        {
            string propertyName = string.Empty;

            // The switch uses the name returned by GetPropertyNameFromPropertyPath. For example,
            // "StatementNote" maps to "Comment3". Any other name goes to MapInvoicePropertyPath
            // along with the full path.
            switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    propertyName = "JournalGUID";
                    break;
                case "CustomerNote":
                    propertyName = "Comment";
                    break;
                case "CustomerReference":
                    propertyName = "LedgerKey_RecordNumber";
                    break;
                case "GoodThroughDate":
                    propertyName = "GoodThruDate";
                    break;
                case "PrintCustomerNoteAfterLineItems":
                    propertyName = "PrintCommentAtEnd";
                    break;
                case "SalesRepresentativeReference":
                    propertyName = "EmpRecordNumber";
                    break;
                case "SalesTaxCodeReference":
                    propertyName = "SalesTaxCode";
                    break;
                case "StatementNote":
                    propertyName = "Comment3";
                    break;
                default:
                    propertyName = MapInvoicePropertyPath(propertyPath);
                    break;
            }

            return propertyName;
        }
        #region Quote Filter/Sort Translation

        internal static object TransformQuotePropertyValue(string propertyPath, object value)
        {
            // When no case rewrites the value, it is returned unchanged.
            object returnValue = value;

            string propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);

            switch (propertyName)
            {
                case "Key":
                    // A Key filter value that is not an EntityReference<Quote>, or whose key is
                    // not a Guid, passes through unchanged; the three reference properties below
                    // throw instead.
                    if (value is EntityReference<Quote>)
                    {
                        KeyInfo<Guid> keyInfo = ((EntityReference<Quote>)value).GetKey<KeyInfo<Guid>>();
                        if (null != keyInfo)
                            returnValue = keyInfo.Key;
                    }
                    break;
                case "CustomerReference":
                    // For example, an EntityReference<Customer> holding the integer key 42 becomes
                    // 42. A reference whose key is not an int is returned as it was given.
                    if (value is EntityReference<Customer>)
                    {
                        KeyInfo<int> keyInfo = ((EntityReference<Customer>)value).GetKey<KeyInfo<int>>();
                        if (null != keyInfo)
                            returnValue = keyInfo.Key;
                    }
                    else
                        throw new ArgumentException(
                            string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    break;
                case "SalesRepresentativeReference":
                    if (value is EntityReference<Employee>)
                    {
                        KeyInfo<int> keyInfo = ((EntityReference<Employee>)value).GetKey<KeyInfo<int>>();
                        if (null != keyInfo)
                            returnValue = keyInfo.Key;
                    }
                    else
                        throw new ArgumentException(
                            string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    break;
                case "SalesTaxCodeReference":
                    if (value is EntityReference<SalesTaxCode>)
                    {
                        KeyInfo<string> keyInfo = ((EntityReference<SalesTaxCode>)value).GetKey<KeyInfo<string>>();
                        if (null != keyInfo)
                            returnValue = keyInfo.Key;
                    }
                    else
                        throw new ArgumentException(
                            string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    break;
                default:
                    // Names not listed here are handled by the Invoice transform, which gets the
                    // full path.
                    returnValue = TransformInvoicePropertyValue(propertyPath, value);
                    break;
            }

            return returnValue;
        }

        internal static FilterExpression TranslateQuotePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            // Every name listed here returns the expression unchanged, Key included. Other names
            // go to the Invoice translation.
            FilterExpression returnValue = null;

            switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    returnValue = propExpr;
                    break;
                case "CustomerNote":
                case "CustomerReference":
                case "GoodThroughDate":
                case "PrintCustomerNoteAfterLineItems":
                case "SalesRepresentativeReference":
                case "SalesTaxCodeReference":
                case "StatementNote":
                    returnValue = propExpr;
                    break;
                default:
                    returnValue = TranslateInvoicePropertyFilterExpression(propExpr, propertyPath);
                    break;
            }

            return returnValue;
        }

        internal static SortExpression TranslateQuoteSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
            SortExpression returnValue = null;

            // Listed names sort on the BLL path supplied by the caller; this method does no
            // mapping of its own.
            switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(domainPropertyPath))
            {
                case "Key":
                case "CustomerNote":
                case "CustomerReference":
                case "GoodThroughDate":
                case "PrintCustomerNoteAfterLineItems":
                case "SalesRepresentativeReference":
                case "SalesTaxCodeReference":
                case "StatementNote":
                    if (isAscending)
                        returnValue = SortExpression.OrderByAscending(bllPropertyPath);
                    else
                        returnValue = SortExpression.OrderByDescending(bllPropertyPath);
                    break;
                default:
                    returnValue = TranslateInvoiceSorter(domainPropertyPath, bllPropertyPath, isAscending);
                    break;
            }

            return returnValue;
        }

        #endregion

        /// <summary>
        /// The dictionary is keyed by wrapped names and holds domain names, so this is a reverse
        /// lookup. When it misses, the base class is asked.
        /// </summary>
        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string returnValue = string.Empty;
            // TryGetValue sets returnValue to null when the name is missing, and the base call
            // then overwrites it.
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out returnValue))
            {
                // we may land here when we are accessing nested properties
                returnValue = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }

            // Handle nested domain properties, not listed in the list
            if (string.IsNullOrEmpty(returnValue) && this.QuoteDetails.Count > 0)
            {
                // Each distinct runtime detail type is asked only once. For example, 50 details of
                // one type lead to a single call, and the search stops at the first non-empty
                // answer.
                HashSet<Type> types = new HashSet<Type>();
                foreach (QuoteDetail quoteDetail in this.QuoteDetails)
                {
                    Type quoteDetailType = quoteDetail.GetType();
                    if (types.Add(quoteDetailType))
                    {
                        returnValue = quoteDetail.GetPropertyFromWrappedProperty(wrappedPropertyName);
                        if (!string.IsNullOrEmpty(returnValue))
                            break;
                    }
                }
            }

            return returnValue;
        }
        #endregion

        internal static bool DoesQuotePropertyExist(string propertyName)
        {
            // ContainsValue searches the domain-side names, the dictionary's values, one by one.
            // Names not found there are checked against the Invoice property list.
            return s_propertyToWrappedPropertyList.ContainsValue(propertyName) ? true : DoesInvoicePropertyExist(propertyName);
        }

        /// <summary>
        /// Base-class line handling reaches the details through this property, and Rows filters it.
        /// </summary>
        protected override IEntityList AllTransactionLines
        {
            get { return this.QuoteDetails; }
        }

        /// <summary>
        /// Gets or sets the Charge for Freight.
        /// </summary>
        public decimal FreightAmount
        {
            // Both freight properties are read from the freight distribution through base helpers.
            // Each setter rebuilds that distribution from the new value and the other property's
            // current value.
            get { return GetFreightAmount(); }
            set
            {
                // The current account is passed along so that changing only the amount keeps the
                // freight account.
                UpdateFreightDistribution(value, this.FreightAccountReference);
                PostPropertySet("FreightAmount", value);
            }
        }

        /// <summary>
        /// Gets or sets the Account to Charge for Freight.
        /// </summary>
        public EntityReference<Account> FreightAccountReference
        {
            get { return GetFreightAccount(); }
            set
            {
                UpdateFreightDistribution(this.FreightAmount, value);
                PostPropertySet("FreightAccountReference", value);
            }
        }

        /// <summary>
        /// Gets the Sales Tax Amount for the current Quote.
        /// </summary>
        public decimal SalesTaxAmount
        {
            // Read-only here; the amount is worked out by the base helper.
            get { return GetSalesTaxAmount(); }
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            // A customer change updates detail accounts, and freight or tax-code changes refresh
            // transaction data. The base handler runs for every name, after any case here.
            switch (propertyName)
            {
                case "CustomerReference":
                    OnCustomerReferenceChanged(this.CustomerReference);
                    break;
                case "FreightAmount":
                case "SalesTaxCodeReference":
                    RefreshTransactionData();
                    break;
            }
            base.OnPropertyChanged(propertyName);
        }

        public override EntityReference<Account> DefaultNonItemAccount
        {
            get
            {
                // Worked out again on each read from the current customer reference, so it follows
                // customer changes.
                return DefaultNonItemAccountFromCustomerReference(CustomerReference);
            }
        }

        protected override void OnCustomerReferenceChanged(EntityReference<Customer> custRef)
        {
            base.OnCustomerReferenceChanged(custRef);
            // The base handling always runs. Detail accounts are reset to the default non-item
            // account only when a customer with the reference's Guid exists.
            if (Sage.Zenvato.BusinessLogic.Customer.DoesCustomerExist(custRef.Guid))
            {
                UpdateTransactionDetailsAccountReference(this.DefaultNonItemAccount);
            }
        }

        public override void LoadDefaults()
        {
            // The accounts-receivable account number is set on the wrapped record before the base
            // loads its defaults.
            MyEntity.GLAcntNumber = ARDefaults.Instance.ARAcctRecNum;
            base.LoadDefaults();
        }

        protected override void SetTaxAgency(SalesTaxAgency agency, TransactionDetail salesTaxLine)
        {
            // The cast assumes the sales-tax line is a QuoteDetail, which then also gets the
            // agency's key.
            base.SetTaxAgency(agency, salesTaxLine);
            ((QuoteDetail)salesTaxLine).SalesTaxAgencyReference = agency.Key;
        }

        protected override TransactionDetail UpdateFreightDistribution(decimal freight, EntityReference<Account> freightAccountReference)
        {
            // When the base returns no line, or a line that is not a QuoteDetail, null is returned
            // and nothing is set.
            QuoteDetail qd = base.UpdateFreightDistribution(freight, freightAccountReference) as QuoteDetail;
            // The freight line returned by the base gets SalesTaxType 26.
            if (qd != null)
                qd.SalesTaxType = 26;
            return qd;
        }

        internal override EntityReference<Account> GetInventoryAccountReference(InventoryItem item)
        {
            // For a quote, an item's sales account is used as its inventory account.
            return item.SalesAccountReference;
        }

        /// <summary>
        /// Adds a new Quote Detail Item to this Quote.
        /// </summary>
        public QuoteDetail AddQuoteDetail()
        {
            // Adding the detail through QuoteDetails raises ItemAdded, and that sets its parent to
            // this quote.
            QuoteDetail d = (QuoteDetail)CreateNormalDistribution();
            QuoteDetails.Add(d);
            return d;
        }

        /// <summary>
        /// Removes an Quote Detail Item from this Quote.
        /// </summary>
        public void RemoveQuoteDetail(QuoteDetail detail)
        {
            // The detail is deleted from the wrapped collection that QuoteDetails was built over,
            // by way of the detail's wrapped entity.
            MyEntity.JournalQuoteDetails.Delete(detail.MyEntity);
        }

        internal override string GetAlternatePropertyFromWrappedProperty(string propertyName)
        {
            // Only this exact wrapped path is remapped; every other name goes to the base class.
            if (propertyName == "FreightDetail.GLAcntNumber")
            {
                    return "FreightAccountReference";
            }
            return base.GetAlternatePropertyFromWrappedProperty(propertyName);
        }

        /// <summary>
        /// Computed once from the stored original details, not from pending edits: the quote counts
        /// as converted when any original detail links to another transaction. The cached value is
        /// reset by DetachFromDataSource, so it is worked out again for a newly loaded record.
        /// </summary>
        public bool IsConverted
        {
            get
            {
                // For example, original details with LinkToAnotherTrx values 0, 0 and 5 set the
                // flag on the third detail, and the loop stops there.
                if (!m_isConverted.HasValue)
                {
                    m_isConverted = false;
                    foreach (BLL.QuoteDetail item in MyEntity.Original.TransactionDetails)
                    {
                        if (item.LinkToAnotherTrx != 0)
                        {
                            m_isConverted = true;
                            break;
                        }
                    }
                }
                return m_isConverted.Value;
            }
        }

        protected internal override void PreDelete()
        {
            // The check comes before the base pre-delete step, so a converted quote throws before
            // any base work runs.
            if (this.IsConverted)
            {
                throw new ReadOnlyEntityException("Converted quotes can not be deleted.");
            }
            base.PreDelete();
        }

        protected override bool ValidateInternal(ValidationProblemList problemList)
        {
            // The boolean result is ignored here and only the problems it adds count. A converted
            // quote makes this method return false without adding a problem of its own.
            ValidateCreditStatus(problemList);
            return base.ValidateInternal(problemList) && !IsConverted;
        }

        public virtual bool ValidateCreditStatus(ValidationProblemList problemList)
        {
            Customer customer;
            // An empty customer reference, or one the factory cannot load, adds an error for
            // CustomerReference.
            if (!CustomerReference.IsEmpty &&
                Context.Factories.CustomerFactory.TryLoad(CustomerReference, out customer))
            {
                // Unchanged quotes skip the credit check.
                if (this.IsAdded || this.IsModified)
                {
                    decimal amount = this.Amount;
                    // A modified quote is checked only on the change in amount. For example, a
                    // stored amount of 500 and a current amount of 650 check 150. If the stored
                    // quote can't be loaded, the full amount is checked.
                    if (this.IsModified)
                    {
                        Quote originalQuote;
                        decimal originalAmount = default(decimal);
                        if (Context.Factories.QuoteFactory.TryLoad(this.Key, out originalQuote))
                        {
                            originalAmount = originalQuote.Amount;
                        }
                        amount -= originalAmount;
                    }
                    customer.ValidateCreditStatus(problemList, amount);
                }
            }
            else
            {
                problemList.Add(new Validations.InvalidEntityReferenceProblem(
                    ProblemSeverity.Error,
                    "CustomerReference",
                    "The customer can't be found."));
            }
            // HadNoErrors covers the whole list, including problems added before this method was
            // called.
            return problemList.HadNoErrors;
        }

        internal override void PreSave()
        {
            // Saving a converted quote throws before the base pre-save step runs.
            if (this.IsConverted)
            {
                throw new ReadOnlyEntityException("Converted quotes can not be edited or saved.");
            }
            base.PreSave();
        }

        public override bool IsUpdateAllowed
        {
            // Both the base permission and the quote not being converted are required.
            get { return base.IsUpdateAllowed && !IsConverted; }
        }

        #endregion

        #region Mappings
        /// <summary>
        /// Keys are wrapped-side names and values are domain property names.
        /// GetPropertyFromWrappedProperty looks up by key, and DoesQuotePropertyExist searches the
        /// values.
        /// </summary>
        static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>()
        {
            {"Comment", "CustomerNote"},
            {"RecordNumber", "CustomerReference"},
            {"NOMAPPING_FreightAccountReference", "FreightAccountReference"},
            {"NOMAPPING_FreightAmount", "FreightAmount"},
            {"GoodThruDate", "GoodThroughDate"},
            {"PrintCommentAtEnd", "PrintCustomerNoteAfterLineItems"},
            {"JournalQuoteDetails", "QuoteDetails"},
            {"EmpRecordNumber", "SalesRepresentativeReference"},
            {"NOMAPPING_SalesTaxAmount", "SalesTaxAmount"},
            {"SalesTaxCode", "SalesTaxCodeReference"},
            {"Comment3", "StatementNote"}
        };
        #endregion
    }
}
