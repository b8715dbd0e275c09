/*
 * Wraps a business-logic purchase order record as a domain entity, passing reads and writes
 * through to that record via MyEntity. Each setter writes only when the value differs, then calls
 * PostPropertySet, and most turn failures into domain exceptions. Reference properties, the
 * address and the line-item lists are built from the record on first read and cached in fields
 * that DetachFromDataSource clears. The static Map, Transform and Translate helpers turn domain
 * property paths, filter values, filters and sorts into wrapped-record terms, handing any other
 * property to Order. Amount is stored with the opposite sign, so its filters and sorts are flipped
 * to match.
 */
using Sage.Zenvato.Domain.Collections.Generic;
using Sage.Zenvato.Domain.Exceptions;
using Sage.Zenvato.Domain.Factories;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using P = Sage.Zenvato;
using BLL = Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// This represents a Purchase Order for a vendor. It is fundamentally made up of three parts: 1) the parent information for the Purchase Order; 2) the vendor to whom the Purchase Order is being made; and 3) the Purchase Order line items to be purchased from the vendor.
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(BLL.PurchaseOrder))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(PurchaseOrderFactory))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.CollectionDataSinkClass, typeof(TransactionDataSink<>))]
    public class PurchaseOrder : Order
    {
        /// <summary>
        /// Lazily built caches over the wrapped record; each stays null until its property is first
        /// read and is reset to null by DetachFromDataSource.
        /// </summary>
        private EntityReference<Customer> m_customerReference;
        private NameAndAddress m_mainAddress;
        private EntityList<PurchaseOrderDetail> m_purchaseOrderDetails;
        private EntityReference<Vendor> m_vendorReference;

        /// <summary>
        /// Keys are wrapped-record property names and values are domain property names.
        /// GetPropertyFromWrappedProperty looks up by key, so "Comment2" yields "InternalNote".
        /// DoesPurchaseOrderPropertyExist searches the values.
        /// </summary>
        private static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>
        {
            { "MainAmount", "Amount" },
            { "DropShipRecordNumber", "CustomerReference" },
            { "GoodThruDate", "GoodThroughDate" },
            { "Comment2", "InternalNote" },
            { "MainAddress", "MainAddress" },
            { "PurchaseOrderDetails", "PurchaseOrderDetails" },
            { "Comment", "VendorNote" },
            { "RecordNumber", "VendorReference" },
        };

        /// <summary>
        /// Sets no state of its own; every cached field starts null and fills on first read.
        /// </summary>
        internal PurchaseOrder(CompanyContext owningContext, BLL.PurchaseOrder zenvatoEntity)
            : base(owningContext, zenvatoEntity)
        {
        }

        /// <summary>
        /// Gets the Key for the specific Purchase Order.
        /// </summary>
        public EntityReference<PurchaseOrder> Key
        {
            get { return (EntityReference<PurchaseOrder>)KeyAsBaseType; }
        }

        protected override EntityReference GenerateKeyFromWrappedEntity()
        {
            return EntityReference.Create<PurchaseOrder>(WrappedEntity.GetKeys());
        }

        internal BLL.PurchaseOrder MyEntity
        {
            get { return (BLL.PurchaseOrder)WrappedEntity; }
        }

        /// <summary>
        /// Gets or sets the amount for the Purchase Order.
        /// </summary>
        public override decimal Amount
        {
            get
            {
                // The wrapped record holds the amount with the opposite sign, so a stored
                // MainAmount of -250.00 reads as 250.00.
                return -MyEntity.MainAmount;
            }
            set
            {
                try
                {
                    // Compares through the getter, so the comparison is on the domain sign; an
                    // unchanged value skips both the write and the notification.
                    if (Amount != value)
                    {
                        // Stores the negation, so setting 250.00 writes -250.00 to MainAmount.
                        MyEntity.MainAmount = -value;
                        PostPropertySet(nameof(Amount), value);
                    }
                }
                catch (Exception e)
                {
                    // Any failure from the wrapped record or from PostPropertySet is rethrown as a
                    // translated domain exception.
                    throw ExceptionTranslator.TranslateDomainException(this, e);
                }
            }
        }

        /// <summary>
        /// Gets or sets the unique customer identifier of the Customer associated with this Purchase Order.
        /// </summary>
        public EntityReference<Customer> CustomerReference
        {
            get
            {
                // Built from DropShipRecordNumber on first read. A stored 0 still produces a
                // reference whose key is 0.
                if (m_customerReference == null)
                {
                    m_customerReference = EntityReference.Create<Customer>(new KeyInfo<int>(MyEntity.DropShipRecordNumber));
                }
                return m_customerReference;
            }
            set
            {
                if (CustomerReference != value)
                {
                    // A null or empty reference clears the link by storing 0. A reference whose
                    // key is not an int key throws RecordNotFoundException, and then the record
                    // and cache are left unchanged.
                    if (value != null && !value.IsEmpty)
                    {
                        KeyInfo<int> key = value.GetKey<KeyInfo<int>>();
                        if (null != key)
                        {
                            MyEntity.DropShipRecordNumber = key.Key;
                        }
                        else
                        {
                            throw new RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else
                    {
                        MyEntity.DropShipRecordNumber = 0;
                    }
                    // Caches the caller's instance, even null. After setting null, the next read
                    // rebuilds a reference from the stored 0.
                    m_customerReference = value;
                    PostPropertySet(nameof(CustomerReference), value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the good-through date for the Purchase Order.
        /// </summary>
        public DateTime? GoodThroughDate
        {
            get
            {
                return MyEntity.GoodThruDate;
            }
            set
            {
                try
                {
                    if (GoodThroughDate != value)
                    {
                        MyEntity.GoodThruDate = value;
                        PostPropertySet(nameof(GoodThroughDate), value);
                    }
                }
                catch (Exception e)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, e);
                }
            }
        }

        /// <summary>
        /// Gets or sets the internal Note on this Purchase Order that is not printed on the form.
        /// </summary>
        public string InternalNote
        {
            get { return MyEntity.Comment2; }
            set
            {
                try
                {
                    if (InternalNote != value)
                    {
                        MyEntity.Comment2 = value;
                        PostPropertySet(nameof(InternalNote), value);
                    }
                }
                catch (Exception e)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, e);
                }
            }
        }

        /// <summary>
        /// Gets the line items of this Purchase Order.
        /// </summary>
        public EntityList<PurchaseOrderDetail> PurchaseOrderDetails
        {
            get
            {
                if (m_purchaseOrderDetails == null)
                {
                    // The list must be assigned before SetParentForLineItems runs, because that
                    // method reads this same property. Otherwise it would enter this branch again
                    // and recurse without end.
                    m_purchaseOrderDetails = new EntityList<PurchaseOrderDetail>(Context, MyEntity.PurchaseOrderDetails);
                    SetParentForLineItems();
                    // Handlers are attached only when the list is created, so each list instance
                    // is subscribed once.
                    m_purchaseOrderDetails.ListChanged += TransactionDetails_ListChanged;
                    m_purchaseOrderDetails.RemovedItem += TransactionDetails_RemovedItem;
                }
                return m_purchaseOrderDetails;
            }
        }

        /// <summary>
        /// Gets or sets the external Note on this Purchase Order that is printed on the form.
        /// </summary>
        public string VendorNote
        {
            get
            {
                return MyEntity.Comment;
            }
            set
            {
                try
                {
                    if (VendorNote != value)
                    {
                        MyEntity.Comment = value;
                        PostPropertySet(nameof(VendorNote), value);
                    }
                }
                catch (Exception e)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, e);
                }
            }
        }

        /// <summary>
        /// Gets or sets the unique vendor identifier of the Vendor associated with this Purchase Order.
        /// </summary>
        public EntityReference<Vendor> VendorReference
        {
            get
            {
                if (m_vendorReference == null)
                {
                    // The vendor key comes from the record number inside LedgerKey, not from a
                    // field of its own.
                    m_vendorReference = EntityReference.Create<Vendor>(new KeyInfo<int>(MyEntity.LedgerKey.RecordNumber));
                }
                return m_vendorReference;
            }
            set
            {
                if (VendorReference != value)
                {
                    // Handles null, empty and non-int keys the same way as the CustomerReference
                    // setter, writing into LedgerKey.RecordNumber.
                    if (value != null && !value.IsEmpty)
                    {
                        KeyInfo<int> key = value.GetKey<KeyInfo<int>>();
                        if (null != key)
                        {
                            MyEntity.LedgerKey.RecordNumber = key.Key;
                        }
                        else
                        {
                            throw new RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else
                    {
                        MyEntity.LedgerKey.RecordNumber = 0;
                    }
                    m_vendorReference = value;
                    PostPropertySet(nameof(VendorReference), value);
                }
            }
        }

        /// <summary>
        /// Cached filtered view behind Rows; cleared by DetachFromDataSource together with the
        /// other caches.
        /// </summary>
        private EntityList<PurchaseOrderDetail> m_rows;

        /// <summary>
        /// Gets the collection of rows associated with this Purchase Order.
        /// </summary>
        public EntityList<PurchaseOrderDetail> Rows
        {
            get
            {
                if (m_rows == null)
                {
                    // Keeps only lines with a positive RowNumber and a Normal row type. A detail
                    // with RowNumber 0, or one of another row type, is left out although it
                    // remains in PurchaseOrderDetails.
                    m_rows = new EntityList<PurchaseOrderDetail>(Context, AllTransactionLines, detail => detail.RowNumber > 0 && detail.RowType == P.DataTypes.JrnlRowType.Normal);
                }
                return m_rows;
            }
        }

        /// <summary>
        /// After the base handling, a newly added line at NewIndex in PurchaseOrderDetails is
        /// pointed back at this order under the PurchaseOrderDetails property name.
        /// </summary>
        protected override void OnTransactionDetails_ListChanged(object sender, ListChangedEventArgs e)
        {
            base.OnTransactionDetails_ListChanged(sender, e);
            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                PurchaseOrderDetails[e.NewIndex].SetParentInfo(this, nameof(PurchaseOrderDetails));
            }
        }

        /// <summary>
        /// Clears every cache so the next read rebuilds from the wrapped record. The base detach
        /// runs last.
        /// </summary>
        protected override void DetachFromDataSource()
        {
            m_customerReference = null;
            m_mainAddress = null;
            m_purchaseOrderDetails = null;
            m_rows = null;
            m_vendorReference = null;
            base.DetachFromDataSource();
        }

        /// <summary>
        /// Only lines without a parent are assigned, so a parent that is already set is kept.
        /// </summary>
        private void SetParentForLineItems()
        {
            foreach (PurchaseOrderDetail item in PurchaseOrderDetails)
            {
                if (item.Parent == null)
                {
                    item.SetParentInfo(this, nameof(PurchaseOrderDetails));
                }
            }
        }

        /// <summary>
        /// Maps a domain property name to the wrapped-record field used in queries. Key goes to
        /// "JournalGUID" and VendorReference to "LedgerKey_RecordNumber". Names not handled here go
        /// to Order.MapOrderPropertyPath with the full path.
        /// </summary>
        internal static string MapPurchaseOrderPropertyPath(string propertyPath)
        {
            string rv = string.Empty;
            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                case nameof(Key):
                    rv = "JournalGUID";
                    break;
                case nameof(Amount):
                    rv = nameof(BLL.PurchaseOrder.MainAmount);
                    break;
                case nameof(CustomerReference):
                    rv = nameof(BLL.PurchaseOrder.DropShipRecordNumber);
                    break;
                case nameof(GoodThroughDate):
                    rv = nameof(BLL.PurchaseOrder.GoodThruDate);
                    break;
                case nameof(InternalNote):
                    rv = nameof(BLL.PurchaseOrder.Comment2);
                    break;
                case nameof(VendorNote):
                    rv = nameof(BLL.PurchaseOrder.Comment);
                    break;
                case nameof(VendorReference):
                    rv = "LedgerKey_RecordNumber";
                    break;
                default:
                    rv = Order.MapOrderPropertyPath(propertyPath);
                    break;
            }
            return rv;
        }

        /// <summary>
        /// Turns a filter value into the raw key the wrapped field holds. For example, an
        /// EntityReference&lt;Vendor&gt; holding int key 42 becomes 42. A value of the wrong type
        /// throws ArgumentException. A reference whose key is not of the expected KeyInfo type
        /// passes through unchanged.
        /// </summary>
        internal static object TransformPurchaseOrderPropertyValue(string propertyPath, object value)
        {
            object transformed = value;
            string domainProp = GetPropertyNameFromPropertyPath(propertyPath);
            switch (domainProp)
            {
                case nameof(Key):
                    if (value is EntityReference<PurchaseOrder>)
                    {
                        // Key filters need a Guid key, matching the "JournalGUID" field that
                        // MapPurchaseOrderPropertyPath returns.
                        KeyInfo<Guid> id = ((EntityReference<PurchaseOrder>)value).GetKey<KeyInfo<Guid>>();
                        if (null != id)
                        {
                            transformed = id.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;
                case nameof(CustomerReference):
                    if (value is EntityReference<Customer>)
                    {
                        KeyInfo<int> key = ((EntityReference<Customer>)value).GetKey<KeyInfo<int>>();
                        if (null != key)
                        {
                            transformed = key.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;
                case nameof(VendorReference):
                    if (value is EntityReference<Vendor>)
                    {
                        KeyInfo<int> key = ((EntityReference<Vendor>)value).GetKey<KeyInfo<int>>();
                        if (null != key)
                        {
                            transformed = key.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;
                default:
                    transformed = Order.TransformOrderPropertyValue(propertyPath, value);
                    break;
            }
            return transformed;
        }

        /// <summary>
        /// Picks the filter form that matches how each field is stored. Fields other than Amount
        /// map one to one and pass through as they are.
        /// </summary>
        internal static FilterExpression TranslatePurchaseOrderPropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            FilterExpression translated = null;
            string domainProp = GetPropertyNameFromPropertyPath(propertyPath);
            switch (domainProp)
            {
                case nameof(Key):
                    translated = propExpr;
                    break;
                case nameof(Amount):
                    // Amount is stored negated, so the filter is wrapped to compare against the
                    // negated stored value.
                    translated = FilterExpression.NegatedProperty(propExpr);
                    break;
                case nameof(CustomerReference):
                case nameof(GoodThroughDate):
                case nameof(InternalNote):
                case nameof(VendorNote):
                case nameof(VendorReference):
                    translated = propExpr;
                    break;
                default:
                    translated = Order.TranslateOrderPropertyFilterExpression(propExpr, propertyPath);
                    break;
            }
            return translated;
        }

        /// <summary>
        /// Builds the sort on the mapped wrapped-record path in bllPropertyPath.
        /// </summary>
        internal static SortExpression TranslatePurchaseOrderSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
            SortExpression translated = null;
            string domainPropertyName = GetPropertyNameFromPropertyPath(domainPropertyPath);
            switch (domainPropertyName)
            {
                case nameof(Key):
                    translated = isAscending ? SortExpression.OrderByAscending(bllPropertyPath) : SortExpression.OrderByDescending(bllPropertyPath);
                    break;
                case nameof(Amount):
                    // The direction is swapped because the stored value is negated. Amounts 10 and
                    // 20 are stored as -10 and -20, and sorting those descending gives -10, -20,
                    // which is 10, 20 ascending.
                    translated = isAscending ? SortExpression.OrderByDescending(bllPropertyPath) : SortExpression.OrderByAscending(bllPropertyPath);
                    break;
                case nameof(CustomerReference):
                case nameof(GoodThroughDate):
                case nameof(InternalNote):
                case nameof(VendorNote):
                case nameof(VendorReference):
                    translated = isAscending ? SortExpression.OrderByAscending(bllPropertyPath) : SortExpression.OrderByDescending(bllPropertyPath);
                    break;
                default:
                    translated = Order.TranslateOrderSorter(domainPropertyPath, bllPropertyPath, isAscending);
                    break;
            }
            return translated;
        }

        /// <summary>
        /// Tries this class's map first, then Order's, then the line items. Only one line of each
        /// runtime type is asked, and the search stops at the first non-empty answer. Reading
        /// PurchaseOrderDetails here builds the list if it does not exist yet.
        /// </summary>
        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string name = string.Empty;
            // When the lookup fails, name is set to null, but the base call on the next line
            // replaces it.
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out name))
            {
                name = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }
            if (string.IsNullOrEmpty(name) && PurchaseOrderDetails.Count > 0)
            {
                HashSet<Type> visitedTypes = new HashSet<Type>();
                foreach (PurchaseOrderDetail wrapped in PurchaseOrderDetails)
                {
                    if (visitedTypes.Add(wrapped.GetType()))
                    {
                        name = wrapped.GetPropertyFromWrappedProperty(wrappedPropertyName);
                        if (!string.IsNullOrEmpty(name))
                        {
                            break;
                        }
                    }
                }
            }
            return name;
        }

        internal static bool DoesPurchaseOrderPropertyExist(string propertyName)
        {
            // Compares against the domain names (the dictionary values), not the wrapped names.
            return s_propertyToWrappedPropertyList.ContainsValue(propertyName) || DoesOrderPropertyExist(propertyName);
        }

        /// <summary>
        /// Gives the base Order and Rows the same line-item list as PurchaseOrderDetails.
        /// </summary>
        protected override IEntityList AllTransactionLines
        {
            get { return PurchaseOrderDetails; }
        }

        /// <summary>
        /// Gets the mailing address for this transaction.
        /// </summary>
        public NameAndAddress MainAddress
        {
            get
            {
                if (m_mainAddress == null)
                {
                    // Built once through the context's factory from the wrapped record's address,
                    // then reused until detach.
                    m_mainAddress = Context.Factories.NameAndAddressFactory.Create(MyEntity.MainAddress);
                }
                return m_mainAddress;
            }
        }

        public override EntityReference<Account> DefaultNonItemAccount
        {
            get
            {
                // Derived from the current vendor, so changing VendorReference changes the account
                // given to later non-item lines.
                return DefaultNonItemAccountFromVendorReference(VendorReference);
            }
        }

        public override TransactionDetail CreateNormalDistribution()
        {
            // A new line with no inventory item gets the vendor-derived default account. Lines
            // with an item keep whatever the base set.
            OrderDetail distribution = (OrderDetail)base.CreateNormalDistribution();
            if (distribution.InventoryItemReference.IsEmpty)
            {
                distribution.AccountReference = DefaultNonItemAccount;
            }
            return distribution;
        }

        /// <summary>
        /// Creates a new instance of the <see cref="PurchaseOrderDetail"/> class and adds it to the existing set of Purchase Order details for this Purchase Order.
        /// </summary>
        /// <returns>A <see cref="PurchaseOrderDetail"/> object that represents the added Purchase Order detail.</returns>
        public PurchaseOrderDetail AddPurchaseOrderDetail()
        {
            // Creates the line through CreateNormalDistribution, so the default-account rule
            // applies, then adds it to this order's list.
            PurchaseOrderDetail detail = (PurchaseOrderDetail)CreateNormalDistribution();
            PurchaseOrderDetails.Add(detail);
            return detail;
        }

        /// <summary>
        /// Removes the specified Purchase Order Detail from this Purchase Order.
        /// </summary>
        /// <param name="detail">A <see cref="PurchaseOrderDetail"/> instance that represents the detail to remove.</param>
        public void RemovePurchaseOrderDetail(PurchaseOrderDetail detail)
        {
            // Deletes straight from the wrapped record's detail collection, not through the domain
            // list.
            MyEntity.PurchaseOrderDetails.Delete(detail.MyEntity);
        }

        public override void LoadDefaults()
        {
            // The AP default account is set before the base defaults run.
            MyEntity.GLAcntNumber = BLL.APDefaults.Instance.APAcctRecordNumber;
            base.LoadDefaults();
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            if (propertyName == nameof(VendorReference))
            {
                // A vendor change runs OnVendorReferenceChanged before the base change
                // notification is raised.
                OnVendorReferenceChanged(VendorReference);
            }
            base.OnPropertyChanged(propertyName);
        }
    }
}
