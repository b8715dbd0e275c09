using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic;
using Sage.Zenvato.BusinessLogic;

using DS = Sage.Zenvato.DataTypes;
using PFC = Sage.Zenvato.Common;
using FWC = Sage.DALRONO.RALNONO.Framework.Common;
using FWC_C_G = Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using FWDT = Sage.DALRONO.RALNONO.Framework.DataTypes;
using FWDA = Sage.DALRONO.RALNONO.Framework.DataAccess;
using BLL = Sage.Zenvato.BusinessLogic;
using PDC_C_G = Sage.Zenvato.Domain.Collections.Generic;
using PFD = Sage.Zenvato.Domain;
using PFD_E = Sage.Zenvato.Domain.Entities;


namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// Wraps a business-logic cash disbursement that pays a customer. It exposes the detail lines,
    /// the customer link and the amount still owed, and maps domain queries onto the record.
    /// </summary>
    [RelatedFrameworkTypesAttribute(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(BLL.CashDisbursement))]
    [RelatedFrameworkTypesAttribute(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(PFD.Factories.CustomerCashDisbursementFactory))]
    [RelatedFrameworkTypesAttribute(RelatedFrameworkTypesAttribute.Category.CollectionDataSinkClass, typeof(Domain.Collections.Generic.TransactionDataSink<>))]
    public class CustomerCashDisbursement : Check
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        internal CustomerCashDisbursement(CompanyContext owningContext, BLL.CashDisbursement zenvatoEntity)
            : base(owningContext, zenvatoEntity) { }

        #endregion

        #region Properties

        /// <summary>
        /// Returns the Key of an entity as an EntityReference
        /// </summary>
        public new EntityReference<CustomerCashDisbursement> Key
        {
            get
            {
                return (EntityReference<CustomerCashDisbursement>)this.KeyAsBaseType;
            }
        }

        /// <summary>
        /// Generate an entity reference using the wrapped entity key values
        /// </summary>
        protected override PFD.Entities.EntityReference GenerateKeyFromWrappedEntity()
        {
            return EntityReference.Create<CustomerCashDisbursement>(this.WrappedEntity.GetKeys());
        }

        /// <summary>
        /// Returns the Business Logic Cash Disbursement object contained within the base object
        /// </summary>
        internal new BLL.CashDisbursement MyEntity
        {
            get { return (BLL.CashDisbursement)WrappedEntity; }
        }

        /// <summary>
        /// Returns a list of CustomerCashDisbursement rows of a CustomerCashDisbursement.
        /// </summary>
        public Domain.Collections.Generic.EntityList<CustomerCashDisbursementDetail> CustomerCashDisbursementDetails
        {
            get
            {
                if (m_customerCashDisbursementDetails == null) 
                {
                        // The list wraps the record's own detail collection, so edits made through
                        // it change the record. The parents are set before the change handlers are
                        // attached, so existing lines do not trigger the item-added handler.
                        m_customerCashDisbursementDetails = new Domain.Collections.Generic.EntityList<CustomerCashDisbursementDetail>(this.Context, MyEntity.CashDisbursementDetails);
                        SetParentForLineItems();
                        m_customerCashDisbursementDetails.ListChanged += TransactionDetails_ListChanged;
                        m_customerCashDisbursementDetails.RemovedItem += TransactionDetails_RemovedItem;
                }
                return m_customerCashDisbursementDetails;
            }
        }

        /// <summary>
        /// Gets the associated Customer entity.
        /// Property names and data types are based on the UI property names, thus overriding the MyEntity property names and data types.
        /// </summary>
        public EntityReference<Customer> CustomerReference
        {
            get
            {
                if (m_customerEntityReference == null)
                {
                    // The record number is cast to int to form the customer key; this assumes that
                    // CustVendRecNumber fits in an int.
                    m_customerEntityReference = EntityReference.Create<Customer>(new FWDT.KeyInfo<int>((int)this.MyEntity.CustVendRecNumber));
                }
                return m_customerEntityReference;
            }
        }

        /// <summary>
        /// Returns the numbered detail lines of the default row type.
        /// </summary>
        public Domain.Collections.Generic.EntityList<CustomerCashDisbursementDetail> Rows
        {
            get
            {
                if (m_rows == null)
                {
                    // Only numbered lines of the default row type are shown here; row number zero
                    // and any other row type are filtered out of AllTransactionLines. Like the
                    // details list, this cache is cleared on detach.
                    m_rows = new Domain.Collections.Generic.EntityList<CustomerCashDisbursementDetail>(this.Context, AllTransactionLines,
                        new Predicate<CustomerCashDisbursementDetail>(detail => detail.RowNumber > 0 && detail.RowType == default(DS.JrnlRowType)));
                }
                return m_rows;
            }
        }
        #endregion Properties


        public override EntityReference<Account> DefaultNonItemAccount
        {
            // The default account for lines without an item comes from the linked customer.
            get { return base.DefaultNonItemAccountFromCustomerReference(this.CustomerReference); }
        }
        protected override Domain.Collections.Generic.IEntityList AllTransactionLines
        {
            get { return CustomerCashDisbursementDetails; }
        }
        /// <summary>
        /// Returns whole days elapsed after the transaction date, with any fraction truncated. A
        /// date on or before this.Date gives 0; for example, a date 3.9 days later gives 3.
        /// </summary>
        public int AgeOnDate(DateTime date)
        {
            int days = 0;

            if (date > this.Date)
            {
                days = (int)date.Subtract(this.Date).TotalDays;
            }

            return days;
        }

        public decimal AmountRemaining
        {
            get
            {
                // Each read loads a fresh purchase invoice through the shadow journal key of the
                // disbursement type, so every access queries the store and nothing is cached.
                BLL.PurchaseInvoice thisInvoice = new BLL.PurchaseInvoice();
                DS::JournalKey1KeyInfo keyInfo = new DS::JournalKey1KeyInfo(this.MyEntity.JournalKey.MakeShadowOfJournalKey(DS.JrnlShadowType.ShadowForCustVend));
                thisInvoice.Load(keyInfo);

                return thisInvoice.AmountDue;
            }
        }

        #region Methods

        /// <summary>
        /// An event handler method for the TransactionDetails.ListChanged event.
        /// </summary>
        protected override void OnTransactionDetails_ListChanged(object sender, ListChangedEventArgs e)
        {
            base.OnTransactionDetails_ListChanged(sender, e);

            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                // Items added later get their parent set here, because SetParentForLineItems only
                // covered the items present when the list was created.
                this.CustomerCashDisbursementDetails[e.NewIndex].SetParentInfo(this, "CustomerCashDisbursementDetails");
            }
        }

        /// <summary>
        /// Provide the domain entity specific implementation to detach the underlying entity objects (BLL) from any data source
        /// </summary>
        protected override void DetachFromDataSource()
        {
            // The caches are cleared so that they are rebuilt against the new data source. The
            // list handlers stay attached to the discarded list instance.
            m_customerCashDisbursementDetails = null;
            m_rows = null;
            m_customerEntityReference = null;
            base.DetachFromDataSource();
        }

        /// <summary>
        /// Adds Parent info to each line item in the subEntity property collection, if not already set.
        /// </summary>
        private void SetParentForLineItems()
        {
            foreach (CustomerCashDisbursementDetail subEntity in this.CustomerCashDisbursementDetails)
            {
                // Parents that are already set are left alone; only lines without one are attached
                // to this disbursement.
                if (subEntity.Parent == null)
                    subEntity.SetParentInfo(this, "CustomerCashDisbursementDetails");
            }
        }

        /// <summary>
        /// Property filters and sorters
        /// </summary>
        
        /// <summary>
        /// Transform/Map the domain property path of a CustomerCashDisbursement to the corresponding underlying 
        /// business entity property name (path).
        /// </summary>
        /// <param name="propertyPath">The domain entity property path.</param>
        /// <returns>The corresponding property path in the business logic entity.</returns>
        internal static new string MapCustomerCashDisbursementPropertyPath(string propertyPath)
        {
            string bllPropertyPath = string.Empty;
            
            string propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);
            switch (propertyName)
            {
                
                case "Key":
                    // A domain Key maps to JournalGUID, which matches the Guid key extracted in
                    // TransformCustomerCashDisbursementPropertyValue.
                    bllPropertyPath = "JournalGUID";
                    break;
                
                case "CustomerReference":
                    bllPropertyPath = "CustVendRecNumber";
                    break;
                
                default:
                    bllPropertyPath = Check.MapCheckPropertyPath(propertyPath);
                    break;
            }

            return bllPropertyPath;
        }
        
        /// <summary>
        /// Transform the values assigned to domain properties into their business entity equivalents
        /// </summary>
        /// <param name="propertyPath">The domain-wide property being transformed</param>
        /// <param name="value">The property value to transform</param>
        /// <returns>It is probable that entities are being stored as value objects within the filter; in that case, Key value(s) must be extracted and used
        /// as the filter value since business entities do not understand more complex domain entity types to which filter values should be compared.
        /// <para>
        /// For example, a Transaction entity reference is stored in an Invoice. When filtering by Transactions with EntityReferences, the filter
        /// value that is passed here is an EntityReferenceFilterValue object instance. This filter value must eventually be used somehow in a 
        /// business entity filter. But the business entity is not wrapped in an EntityReference. That begs the question: What should the filter be?
        /// </para>
        /// <para>
        /// Given no other choice, we would apply the filter to the business entity's Key property (since that is what EntityReferences wrap). But
        /// that implies the 'Key' property is being extracted from the EntityReference object and used as the value against which to compare.
        /// </para>
        /// <para>
        /// In even more complex scenarios where dozens of properties contribute to an entity's key, things become more complex and we are faced with
        /// extract several properties from the EntityReference (thus the 'Key' term in this method) and constructing a complex filter to match the
        /// tightly-coupled pairs.
        /// </para>
        /// <para>
        /// Such complex cases will not be addressed at this time. If attempted, the filter may not behave as expected.
        /// </para>
        /// </returns>
        internal static new object TransformCustomerCashDisbursementPropertyValue(string propertyPath, object value)
        {
            object transformedValue = value;
            string propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);
            switch (propertyName)
            {
                
                case "Key":
                    
                    // A Key reference without a Guid key, or a customer reference without an
                    // integer key, falls through to the break below. In that case the reference
                    // object itself is left as the filter value.
                    if (value is EntityReference<CustomerCashDisbursement>)
                    {
                        FWDT.KeyInfo<Guid> keyInfo = ((EntityReference<CustomerCashDisbursement>)value).GetKey<FWDT.KeyInfo<Guid>>();
                        if (null != keyInfo)
                        {
                            transformedValue = keyInfo.Key;
                            break;
                        }
                    }
                    
                    else
                    {
                        
                        throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                        
                    }
                
                    break;

                case "CustomerReference":
                    
                    if (value is EntityReference<Customer>)
                    {
                        // The customer filter compares against the integer record number held in
                        // CustVendRecNumber.
                        FWDT.KeyInfo<int> keyInfo = ((EntityReference<Customer>)value).GetKey<FWDT.KeyInfo<int>>();
                        if (null != keyInfo)
                        {
                            transformedValue = keyInfo.Key;
                            break;
                        }
                    }
                    
                    else
                    {
                        
                        throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                        
                    }
                
                    break;

                default:
                
                    transformedValue = Check.TransformCheckPropertyValue(propertyPath, value);
                    
                    break;
            }
            return transformedValue;
        }

        /// <summary>		
        /// Transform CustomerCashDisbursement filter property constructs into filter expressions.
        /// Default implementation expects that construct values are of the exact type as the filter property.
        /// </summary>
        /// <param name="propExpr">CustomerCashDisbursement property filter construct as provided by consuming client.</param>
        /// <param name="propertyPath">Domain property path</param>
        /// <returns>A FilterExpression instance; if construct is invalid or cannot be transformed, returns null.</returns>
        internal static new FWC_C_G.FilterExpression TranslateCustomerCashDisbursementPropertyFilterExpression(FWC_C_G.PropertyFilterExpression propExpr, string propertyPath)
        {
            FWC_C_G.FilterExpression retVal = null;
            string propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);
            
            switch (propertyName)
            {
                case "Key":
                    // Key and customer filters are passed through as given; their values are
                    // converted by TransformCustomerCashDisbursementPropertyValue.
                    retVal = propExpr;
                    break;
                
                case "CustomerReference":
                    retVal = propExpr;
                    break;

                default:
                    retVal = Check.TranslateCheckPropertyFilterExpression(propExpr, propertyPath);
                    break;
            }
            
            return retVal;
        }

        /// <summary>
        /// Translate a domain sorter definition into a BLL sorter definition.
        /// </summary>
        /// <param name="domainPropertyPath">The domain property path</param>
        /// <param name="bllPropertyPath">The BLL property path</param>
        /// <param name="isAscending">True if the sort direction is ascending for this sort term</param>
        /// <returns>SortExpression instance; null if either path is invalid</returns>
        internal static new FWC_C_G.SortExpression TranslateCustomerCashDisbursementSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
            FWC_C_G.SortExpression sorter = null;

            string propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(domainPropertyPath);
            switch (propertyName)
            {
                
                case "Key":
                    // The direction applies to the business-logic column that was mapped earlier,
                    // either JournalGUID or CustVendRecNumber.
                    if (isAscending)
                        sorter = FWC_C_G.SortExpression.OrderByAscending(bllPropertyPath);
                    else
                        sorter = FWC_C_G.SortExpression.OrderByDescending(bllPropertyPath);
                    break;
                
                
                case "CustomerReference":
                    if (isAscending)
                        sorter = FWC_C_G.SortExpression.OrderByAscending(bllPropertyPath);
                    else
                        sorter = FWC_C_G.SortExpression.OrderByDescending(bllPropertyPath);
                    break;

                default:
                    sorter = Check.TranslateCheckSorter(domainPropertyPath, bllPropertyPath, isAscending);
                    break;
            }

            return sorter;
        }

        /// <summary>
        /// If the (domain) property is basically just a direct wrapping of a single (BLL) property, 
        /// this static method will transform the underlying entity's property to the one being wrapped.
        /// </summary>
        /// <param name="wrappedPropertyName"></param>
        /// <returns>The wrapped property if indeed a one-to-one mapping can be found; string.Empty otherwise</returns>
        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string returnedPropertyName = string.Empty;

            // The lookup order is: this class's table first, then the Check mapping through base,
            // then the detail lines.
            if(!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out returnedPropertyName))
            {
                returnedPropertyName = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }

            // Reading CustomerCashDisbursementDetails here builds the detail list if it does not
            // exist yet. When there are no lines, the lookup stays empty.
            if (string.IsNullOrEmpty(returnedPropertyName) 
            && this.CustomerCashDisbursementDetails.Count > 0)
            {
                var uniqueTypes = new HashSet<Type>();
                foreach(var childEntity in this.CustomerCashDisbursementDetails)
                {
                    var childType = childEntity.GetType();
                    // Each distinct line type is asked only once, since lines of the same type map
                    // names the same way. The first type that gives a non-empty answer wins.
                    if (uniqueTypes.Add(childType))
                    {
                        returnedPropertyName = childEntity.GetPropertyFromWrappedProperty(wrappedPropertyName);
                        if(!string.IsNullOrEmpty(returnedPropertyName))
                            break;
                    }
                }
            }

            return returnedPropertyName;
        }

        /// <summary>
        /// Verify if property exist within the CustomerCashDisbursement objects
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns>True if the exists within the supported mapping of the CustomerCashDisbursement</returns>
        internal static new bool DoesCustomerCashDisbursementPropertyExist(string propertyName)
        {
            // The search is over the values, meaning domain names. This also makes the detail
            // collection name count as an existing property.
            return s_propertyToWrappedPropertyList.ContainsValue(propertyName) || Check.DoesCheckPropertyExist(propertyName);
        }
        #endregion Methods

        #region Member Variables
        /// <summary>
        /// Key is the underlying business logic (BLL) property name. Value is the domain entity's property name.
        /// </summary>
        /// <remarks>
        /// This container will not be locked since it is a constant ; it will only be written to once
        /// when the class is instantiated before it ever leaves the scope of this class. 
        /// Since any and all readonly reading is technically "thread safe", this is as good as locking 
        /// the entire dictionary
        /// </remarks>
        private static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>() {
            {"CashDisbursementDetails", "CustomerCashDisbursementDetails"},
            {"CustVendRecNumber", "CustomerReference"}		};
        private Domain.Collections.Generic.EntityList<CustomerCashDisbursementDetail> m_customerCashDisbursementDetails;
        private EntityReference<Customer> m_customerEntityReference;
        private Domain.Collections.Generic.EntityList<CustomerCashDisbursementDetail> m_rows;
        #endregion Member Variables
    }
}
