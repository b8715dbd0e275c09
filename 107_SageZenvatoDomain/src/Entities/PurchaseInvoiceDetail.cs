/*
 * Wraps a business-layer purchase invoice detail as a domain entity, exposing typed references to
 * its parent invoice, linked purchase order and purchase order detail, plus a retainage percent.
 * Reference properties are built lazily from fields of the wrapped record and cached in private
 * fields, and DetachFromDataSource nulls those caches so the next read rebuilds them. Setters
 * write the wrapped field first, then update the cache and call PostPropertySet. The static Map,
 * Transform and Translate methods turn domain property paths, filter values and sort requests into
 * business-layer terms for this class's own properties and hand every other name to the
 * AccountingInvoiceDetail versions.
 */
#region Using directives

using System;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Domain.Entities;
using Sage.Zenvato.Domain.Exceptions;
using Sage.Zenvato.Domain.Factories;
using BizLogic = Sage.Zenvato.BusinessLogic;

#endregion

namespace Sage.Zenvato.Domain.Entities
    {
    /// <summary>
    /// Represents a domain object for working with a <see cref="BizLogic.PurchaseInvoiceDetail"/> business object.
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(BizLogic.PurchaseInvoiceDetail))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(PurchaseInvoiceDetailFactory))]
    public class PurchaseInvoiceDetail : AccountingInvoiceDetail
    {
    #region Internal Constructors

        /// <summary>
        /// Passes the context and wrapped record straight to the base; the three reference caches
        /// start null and are filled on first read.
        /// </summary>
        internal PurchaseInvoiceDetail(CompanyContext owningContext, BizLogic.PurchaseInvoiceDetail zenvatoEntity) :
            base(owningContext, zenvatoEntity)
        {
        }

    #endregion Internal Constructors

    #region Public Properties

        /// <summary>
        /// Provides the key for this <see cref="PurchaseInvoiceDetail"/>.
        /// </summary>
        public EntityReference<PurchaseInvoiceDetail> Key
        {
            // The explicit cast throws if KeyAsBaseType holds a reference of another entity type,
            // and yields null if it is null.
            get { return (EntityReference<PurchaseInvoiceDetail>) KeyAsBaseType; }
        }

        /// <summary>
        /// Generates a key, based on values from the wrapped entity
        /// </summary>
        /// <returns>
        /// An <see cref="EntityReference"/> that contains the key values for the wrapped entity
        /// </returns>
        protected override EntityReference GenerateKeyFromWrappedEntity() { return EntityReference.Create<PurchaseInvoiceDetail>(WrappedEntity.GetKeys()); }
    
        /// <summary>
        /// Returns the wrapped business object.
        /// </summary>
        internal BizLogic.PurchaseInvoiceDetail MyEntity { get { return (BizLogic.PurchaseInvoiceDetail) WrappedEntity; } }

        /// <summary>
        /// Provides an Entity Reference that points to this entity
        /// </summary>
        public EntityReference<PurchaseInvoice> ParentTransactionReference
            {
            get
                {
                // A null cache means the reference must be rebuilt, either on first read or after
                // DetachFromDataSource.
                if (m_parentTransactionReference == null)
                    {
                    // With a Parent attached, its key is reused; if that key is not an
                    // EntityReference<PurchaseInvoice>, `as` gives null, the cache stays null and
                    // the next read tries again. With no Parent, a reference built from
                    // TransactionReference.AnyKey is cached instead.
                    if (Parent != null)
                        m_parentTransactionReference = Parent.Key as EntityReference<PurchaseInvoice>;
                    else
                        m_parentTransactionReference = EntityReference.Create<PurchaseInvoice>(TransactionReference.AnyKey);
                    }
                return m_parentTransactionReference;
                }
            }
    
        /// <summary>
        /// Get/Set the Purchase Order that this detail is linked to
        /// </summary>
        public EntityReference<PurchaseOrder> PurchaseOrderReference
            {
            get
                {
                // A LinkToAnotherTrx of 0 means no linked order, so null is returned and the cache
                // stays null, making every later read check the field again; a value such as 42
                // yields a reference keyed by KeyInfo<int>(42).
                if (m_purchaseOrderReference == null)
                    m_purchaseOrderReference = MyEntity.LinkToAnotherTrx != 0 ? EntityReference.Create<PurchaseOrder>(new KeyInfo<int>(MyEntity.LinkToAnotherTrx)) : null;
                return m_purchaseOrderReference;
                }
            set
                {
                // Comparing with the getter, which may rebuild the cache, means assigning an equal
                // reference writes nothing and raises no PostPropertySet.
                if (PurchaseOrderReference != value)
                {
                // A non-empty reference must carry a KeyInfo<int>; any other key type throws
                // RecordNotFoundException before the wrapped field or the cache is touched.
                if (value != null && !value.IsEmpty)
                    {
                    KeyInfo<int> key = value.GetKey<KeyInfo<int>>();
                    if (key != null)
                        MyEntity.LinkToAnotherTrx = key.Key;
                    else
                        throw new RecordNotFoundException(value.ToString(), "");
                    }
                else
                    {
                    // Null or empty references clear the link by storing 0, the same value the
                    // getter reads as no linked order.
                    MyEntity.LinkToAnotherTrx = 0;
                    }
                // The cache is updated only after the wrapped field is written, so a throw above
                // leaves field and cache in agreement.
                m_purchaseOrderReference = value;
                PostPropertySet("PurchaseOrderReference", value);
                }
                }
            }
    
        /// <summary>
        /// Get/Set the line percent Retained of the contract for this line item
        /// </summary>
        public decimal RetainagePercent
            {
            get
                {
                return MyEntity.RetainagePercent;
                }
            set
                {
                try
                    {
                    // Setting an unchanged percent skips both the write and the PostPropertySet
                    // notification.
                    if (RetainagePercent != value)
                        {
                        MyEntity.RetainagePercent = value;
                        PostPropertySet("RetainagePercent", value);
                        }
                    }
                catch (System.Exception exc)
                    {
                    // Any exception from the business object or from PostPropertySet is rethrown
                    // in the form ExceptionTranslator produces for this entity.
                    throw ExceptionTranslator.TranslateDomainException(this, exc);
                    }
                }
            }
    
    
        /// Clears out all data in the wrapped entity, leaving it as a null entity.
        protected override void DetachFromDataSource()
            {
            // In a derived class that defines properties of EntityReference type, 
            // set values to null and they will be regenerated when next referenced.
            m_purchaseOrderDetailReference = null;
            m_purchaseOrderReference = null;
            // The parent reference is cleared too, so after detaching it is derived again from
            // whatever Parent is current.
            m_parentTransactionReference = null;
            // The base detach runs after the caches are nulled.
            base.DetachFromDataSource();
            }

    #endregion Public Properties

        /// <summary>
        /// Turns a domain property path into the business-layer field name used for queries; for
        /// example "PurchaseOrderReference" becomes "LinkToAnotherTrx", and names not listed are
        /// resolved by MapAccountingInvoiceDetailPropertyPath.
        /// </summary>
        internal static string MapPurchaseInvoiceDetailPropertyPath(string propertyPath)
            {
            string propertyName = string.Empty;
    
            switch (GetPropertyNameFromPropertyPath(propertyPath))
                {
                case "Key":
                    propertyName = "GUID";
                    break;
    
                case "PurchaseOrderReference":
                    propertyName = "LinkToAnotherTrx";
                    break;
    
                case "RetainagePercent":
                    propertyName = "RetainagePercent";
                    break;

                default:
                    propertyName = MapAccountingInvoiceDetailPropertyPath(propertyPath);
                    break;
                }
            return propertyName;
            }
    
        /// <summary>
        /// Converts a filter value given in domain terms into the raw value the business layer
        /// stores, leaving it unchanged when no conversion applies.
        /// </summary>
        internal static object TransformPurchaseInvoiceDetailPropertyValue(string propertyPath, object value)
            {
            object newValue = value;
            string typeName = GetPropertyNameFromPropertyPath(propertyPath);
            switch (typeName)
            {
                case "Key":
                    // A reference that is not an EntityReference<PurchaseInvoiceDetail>, or whose
                    // key is not a Guid key, leaves the value as passed in.
                    var guid1 = (value as EntityReference<PurchaseInvoiceDetail>)?.GetKey<KeyInfo<Guid>>();
                    if (null != guid1)
                        newValue = guid1.Key;
                    break;
    
                case "PurchaseOrderDetailReference":
                    // Reference to a PurchaseOrderDetailEntity. Extract the record number.
                    var reference = value as EntityReference<PurchaseOrderDetail>;
                    // Reference properties accept only entity references; any other value,
                    // including null, throws ArgumentException naming the path.
                    if (null == reference)
                        throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    // If the reference holds a key of another shape, newValue stays the reference
                    // object itself.
                    var key = reference.GetKey<KeyInfo<int, uint, uint>>();
                    if (null != key)
                        newValue = key.Key;
                    break;
    
                case "PurchaseOrderReference":
                    // Reference to a PurchaseOrderEntity. Extract the record number.
                    var reference1 = value as EntityReference<PurchaseOrder>;
                    if (null == reference1)
                        throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    // For example, a purchase order reference keyed by KeyInfo<int>(42) becomes
                    // the plain integer 42, matching LinkToAnotherTrx.
                    var key1 = reference1.GetKey<KeyInfo<int>>();
                    if (null != key1)
                        newValue = key1.Key;
                    break;
    
                default:
                    // Try the base class
                    newValue = TransformAccountingInvoiceDetailPropertyValue(propertyPath, value);
                    break;
                }
            return newValue;
            }

        /// <summary>
        /// For this class's own properties the expression is returned as given; all other paths go
        /// to the AccountingInvoiceDetail translation.
        /// </summary>
        internal static FilterExpression TranslatePurchaseInvoiceDetailPropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
            {
            FilterExpression filter = null;
    
            string typeName = GetPropertyNameFromPropertyPath(propertyPath);
            switch (typeName)
            {
                case "Key":
                    filter = propExpr;
                    break;
    
                case "PurchaseOrderReference":
                case "RetainagePercent":
                    filter = propExpr;
                    break;

                default:
                    // Try the base class
                    filter = TranslateAccountingInvoiceDetailPropertyFilterExpression(propExpr, propertyPath);
                    break;
                }
            return filter;
            }
    
        /// <summary>
        /// Builds an ascending or descending sort on the business-layer path for this class's own
        /// properties, and lets the base handle any other domain property.
        /// </summary>
        internal static SortExpression TranslatePurchaseInvoiceDetailSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
            {
            SortExpression sorter = null;
            switch (GetPropertyNameFromPropertyPath(domainPropertyPath))
            {
            case "Key":
                if(isAscending)
                    sorter = SortExpression.OrderByAscending(bllPropertyPath);
                else
                    sorter = SortExpression.OrderByDescending(bllPropertyPath);
                break;
    
            case "PurchaseOrderReference":
            case "RetainagePercent":
                if(isAscending)
                    sorter = SortExpression.OrderByAscending(bllPropertyPath);
                else
                    sorter = SortExpression.OrderByDescending(bllPropertyPath);
                break;

            default:
                // Try the base class
                sorter = TranslateAccountingInvoiceDetailSorter(domainPropertyPath, bllPropertyPath, isAscending);
                break;
            }
            return sorter;
            }

        /// <summary>
        /// Reverse lookup from a wrapped field name to the domain property; for example
        /// "AnotherTrxDetailKey" gives "PurchaseOrderDetailReference". On a miss TryGetValue leaves
        /// null, which the base lookup then replaces.
        /// </summary>
        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
            {
            string propertyName = string.Empty;
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out propertyName))
                propertyName = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            return propertyName;
            }
    
        internal static bool DoesPurchaseInvoiceDetailPropertyExist(string propertyName)
            {
            // Searches the dictionary's values, which are domain names, so "RetainagePercent" is
            // found here while "LinkToAnotherTrx" is found only if the base recognises it.
            return s_propertyToWrappedPropertyList.ContainsValue(propertyName) || AccountingInvoiceDetail.DoesAccountingInvoiceDetailPropertyExist(propertyName);
            }

            /// <summary>
            /// Gets the PO detail that this detail is linked to
            /// </summary>
        public EntityReference<PurchaseOrderDetail> PurchaseOrderDetailReference
            {
            get
                {
                // The reference exists only when the linked journal type is PurchaseOrderEx;
                // otherwise null is returned, nothing is cached, and each read checks again.
                if (m_purchaseOrderDetailReference == null &&
                        MyEntity.AnotherTrxJournalExType == Sage.Zenvato.DataTypes.JournalExType.PurchaseOrderEx)
                    m_purchaseOrderDetailReference = EntityReference.Create<PurchaseOrderDetail>(MyEntity.AnotherTrxDetailKey);
                return m_purchaseOrderDetailReference;
                }
            }

        /// <summary>
        /// Keys are wrapped field names and values are domain property names; the one static
        /// instance is shared by all entities and is only read by the code here.
        /// </summary>
        private static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>()
            {
                { "AnotherTrxDetailKey", "PurchaseOrderDetailReference" },
                { "LinkToAnotherTrx", "PurchaseOrderReference" },
                { "RetainagePercent", "RetainagePercent" }
            };

        /// <summary>
        /// Caches for the lazily built references; null means rebuild on the next read.
        /// </summary>
        private EntityReference<PurchaseOrderDetail> m_purchaseOrderDetailReference;
        private EntityReference<PurchaseOrder> m_purchaseOrderReference;
        private EntityReference<PurchaseInvoice> m_parentTransactionReference;
    }
    }
