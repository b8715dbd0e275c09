/*
 * Wraps a business-logic purchase order line as a domain entity. On top of OrderDetail it adds a
 * job reference and the key of its parent purchase order. Both are built on first read and cached
 * in fields that DetachFromDataSource clears. The static Map, Transform and Translate helpers
 * convert domain property paths, filter values, filters and sorts into wrapped-record terms,
 * handling Key and JobReference here and handing anything else to OrderDetail.
 */
using Sage.Zenvato.Domain.Factories;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using System;
using BLL = Sage.Zenvato.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using System.Collections.Generic;

namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// This class represents a line item of work on a Purchase Order transaction.  This may be representative of a position on the
    /// Purchase Order or an accounting distribution.
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(BLL.PurchaseOrderDetail))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(PurchaseOrderDetailFactory))]
    public class PurchaseOrderDetail : OrderDetail, ISupportsJobs
    {
        /// <summary>
        /// Caches for JobReference and ParentTransactionReference; null means "build on next read".
        /// </summary>
        private EntityReference<Job> m_job;
        private EntityReference<PurchaseOrder> m_parentTransactionReference;

        /// <summary>
        /// Wrapped name to domain name, so "JobRecordNumber" maps to "JobReference".
        /// DoesPurchaseOrderDetailPropertyExist searches the values.
        /// </summary>
        private static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>
        {
            { "JobRecordNumber", "JobReference" },
        };

        internal PurchaseOrderDetail(CompanyContext owningContext, BLL.PurchaseOrderDetail zenvatoEntity)
            : base(owningContext, zenvatoEntity)
        {
        }

        /// <summary>
        /// Gets the key of this PurchaseOrderDetail object.
        /// </summary>
        public EntityReference<PurchaseOrderDetail> Key
        {
            get { return (EntityReference<PurchaseOrderDetail>)KeyAsBaseType; }
        }

        protected override EntityReference GenerateKeyFromWrappedEntity()
        {
            return EntityReference.Create<PurchaseOrderDetail>(WrappedEntity.GetKeys());
        }

        internal BLL.PurchaseOrderDetail MyEntity
        {
            get { return (BLL.PurchaseOrderDetail)WrappedEntity; }
        }

        /// <summary>
        /// Gets the key of the parent PurchaseOrder object.
        /// </summary>
        public EntityReference<PurchaseOrder> ParentTransactionReference
        {
            get
            {
                if (m_parentTransactionReference == null)
                {
                    // When attached to an order, the parent's own key is used. Because of the "as"
                    // cast, a parent key of another type leaves the cache null, and it is
                    // evaluated again on the next read.
                    if (Parent != null)
                    {
                        m_parentTransactionReference = Parent.Key as EntityReference<PurchaseOrder>;
                    }
                    else
                    {
                        // With no parent, the key comes from TransactionReference.AnyKey instead.
                        m_parentTransactionReference = EntityReference.Create<PurchaseOrder>(TransactionReference.AnyKey);
                    }
                }
                // Once cached, the value does not follow a later change of parent until
                // DetachFromDataSource clears it.
                return m_parentTransactionReference;
            }
        }

        /// <summary>
        /// Gets or sets the unique job record identifier of the job associated with this purchase order detail.
        /// </summary>
        public EntityReference<Job> JobReference
        {
            get
            {
                if (m_job == null)
                {
                    // Built from JobRecordNumber on first read; a stored 0 still yields a
                    // reference with key 0.
                    m_job = EntityReference.Create<Job>(new KeyInfo<int>(MyEntity.JobRecordNumber));
                }
                return m_job;
            }
            set
            {
                if (JobReference != value)
                {
                    // A null or empty reference stores 0. A reference without an int key throws
                    // RecordNotFoundException and leaves the record and cache unchanged.
                    if (value != null && !value.IsEmpty)
                    {
                        KeyInfo<int> key = value.GetKey<KeyInfo<int>>();
                        if (null != key)
                        {
                            MyEntity.JobRecordNumber = key.Key;
                        }
                        else
                        {
                            throw new RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else
                    {
                        MyEntity.JobRecordNumber = 0;
                    }
                    // Caches the caller's instance. After setting null, the next read rebuilds a
                    // reference from the stored 0.
                    m_job = value;
                    PostPropertySet(nameof(JobReference), value);
                }
            }
        }

        /// <summary>
        /// Clears both caches before the base detach, so they are rebuilt from the next wrapped
        /// record.
        /// </summary>
        protected override void DetachFromDataSource()
        {
            m_job = null;
            m_parentTransactionReference = null;
            base.DetachFromDataSource();
        }

        /// <summary>
        /// Key maps to the line's "GUID" field and JobReference to JobRecordNumber. Any other
        /// property is resolved by OrderDetail with the full path.
        /// </summary>
        internal static string MapPurchaseOrderDetailPropertyPath(string propertyPath)
        {
            string rv = string.Empty;
            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                case nameof(Key):
                    rv = "GUID";
                    break;
                case nameof(JobReference):
                    rv = nameof(BLL.PurchaseOrderDetail.JobRecordNumber);
                    break;
                default:
                    rv = OrderDetail.MapOrderDetailPropertyPath(propertyPath);
                    break;
            }
            return rv;
        }

        /// <summary>
        /// Converts reference filter values to raw keys. For example, an EntityReference&lt;Job&gt;
        /// with int key 7 becomes 7, and a Key reference becomes its Guid. Other value types throw
        /// ArgumentException. A reference without the expected key type passes through unchanged.
        /// </summary>
        internal static object TransformPurchaseOrderDetailPropertyValue(string propertyPath, object value)
        {
            object transformed = value;
            string domainProp = GetPropertyNameFromPropertyPath(propertyPath);
            switch (domainProp)
            {
                case nameof(Key):
                    if (value is EntityReference<PurchaseOrderDetail>)
                    {
                        KeyInfo<Guid> id = ((EntityReference<PurchaseOrderDetail>)value).GetKey<KeyInfo<Guid>>();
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
                case nameof(JobReference):
                    if (value is EntityReference<Job>)
                    {
                        KeyInfo<int> key = ((EntityReference<Job>)value).GetKey<KeyInfo<int>>();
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
                    transformed = OrderDetail.TransformOrderDetailPropertyValue(propertyPath, value);
                    break;
            }
            return transformed;
        }

        /// <summary>
        /// Both properties here are stored as-is, so their filters pass through unchanged.
        /// </summary>
        internal static FilterExpression TranslatePurchaseOrderDetailPropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            FilterExpression translated = null;
            string domainProp = GetPropertyNameFromPropertyPath(propertyPath);
            switch (domainProp)
            {
                case nameof(Key):
                    translated = propExpr;
                    break;
                case nameof(JobReference):
                    translated = propExpr;
                    break;
                default:
                    translated = OrderDetail.TranslateOrderDetailPropertyFilterExpression(propExpr, propertyPath);
                    break;
            }
            return translated;
        }

        /// <summary>
        /// Sort direction is kept as requested for both properties here, unlike Amount on
        /// PurchaseOrder.
        /// </summary>
        internal static SortExpression TranslatePurchaseOrderDetailSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
            SortExpression translated = null;
            string domainPropertyName = GetPropertyNameFromPropertyPath(domainPropertyPath);
            switch (domainPropertyName)
            {
                case nameof(Key):
                    translated = isAscending ? SortExpression.OrderByAscending(bllPropertyPath) : SortExpression.OrderByDescending(bllPropertyPath);
                    break;
                case nameof(JobReference):
                    translated = isAscending ? SortExpression.OrderByAscending(bllPropertyPath) : SortExpression.OrderByDescending(bllPropertyPath);
                    break;
                default:
                    translated = OrderDetail.TranslateOrderDetailSorter(domainPropertyPath, bllPropertyPath, isAscending);
                    break;
            }
            return translated;
        }

        /// <summary>
        /// Only this class's map and the base are consulted; there are no child lines to search.
        /// </summary>
        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string name = string.Empty;
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out name))
            {
                name = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }
            return name;
        }

        internal static bool DoesPurchaseOrderDetailPropertyExist(string propertyName)
        {
            return s_propertyToWrappedPropertyList.ContainsValue(propertyName) || DoesOrderDetailPropertyExist(propertyName);
        }
    }
}
