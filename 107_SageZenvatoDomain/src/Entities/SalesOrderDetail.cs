using System;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// This class represents a sales order detail
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(BusinessLogic.SalesOrderDetail))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(Factories.SalesOrderDetailFactory))]
    public class SalesOrderDetail : OrderDetail, ISupportsJobs, ISalesTaxableLine
    {
        private EntityReference<Job> m_job;
        private EntityReference<SalesTaxAgency> m_salesTaxAgency;
        private EntityReference<SalesOrder> m_parentTransactionReference;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="owningContext">The context this sales order detail lives in.</param>
        /// <param name="zenvatoEntity">The BLL entity this entity relates to.</param>
        internal SalesOrderDetail(CompanyContext owningContext, BusinessLogic.SalesOrderDetail zenvatoEntity)
            : base(owningContext, zenvatoEntity)
        {
        }

        /// <summary>
        /// A type safe strongly typed key reference to this entity.
        /// </summary>
        public EntityReference<SalesOrderDetail> Key
        {
            get
            {
                return (EntityReference<SalesOrderDetail>)KeyAsBaseType;
            }
        }

        /// <summary>
        /// Generates a key for this entity instance.
        /// </summary>
        protected override EntityReference GenerateKeyFromWrappedEntity()
        {
            return EntityReference.Create<SalesOrderDetail>(WrappedEntity.GetKeys());
        }

        /// <summary>
        /// Wrapped BLL entity
        /// </summary>
        internal BusinessLogic.SalesOrderDetail MyEntity
        {
            get { return (BusinessLogic.SalesOrderDetail)WrappedEntity; }
        }

        /// <summary>
        /// EntityReference to this entity's parent transaction
        /// </summary>
        public EntityReference<SalesOrder> ParentTransactionReference
        {
            get
            {
                // The reference is built once and cached until the entity is detached from its
                // data source.
                if (m_parentTransactionReference == null)
                {
                    if (Parent != null)
                    {
                        // If the parent's key is not an EntityReference<SalesOrder>, the 'as' cast
                        // yields null, and the reference is rebuilt on the next read.
                        m_parentTransactionReference = Parent.Key as EntityReference<SalesOrder>;
                    }
                    else
                    {
                        // With no parent, the reference is given the AnyKey value instead of being
                        // left null.
                        m_parentTransactionReference = EntityReference.Create<SalesOrder>(TransactionReference.AnyKey);
                    }
                }

                return m_parentTransactionReference;
            }
        }

        /// <summary>
        /// amount of transaction
        /// </summary>
        public override decimal Amount
        {
            get
            {
                // The wrapped record stores the amount with the opposite sign, so it is negated on
                // read; a stored -150.00 reads as 150.00.
                return -MyEntity.Amount;
            }
            set
            {
                try
                {
                    // Comparing against the public getter means both sides use the same sign, and
                    // an unchanged value posts no change.
                    if (Amount != value)
                    {
                        // Negate again before storing so the read above returns the value just
                        // set; setting 150.00 stores -150.00.
                        MyEntity.Amount = -value;
                        PostPropertySet("Amount", value);
                    }
                }
                catch (Exception exceptionToWrap)
                {
                    // Any failure from the wrapped record reaches callers as a translated domain
                    // exception, not as the raw one.
                    throw Exceptions.ExceptionTranslator.TranslateDomainException(this, exceptionToWrap);
                }
            }
        }

        #region ISupportsJobs Members

        /// <summary>
        /// EntityReference to the associated Job
        /// </summary>
        public EntityReference<Job> JobReference
        {
            get
            {
                if (m_job == null)
                {
                    // The reference is built from the stored record number the first time it is
                    // read; a stored 0 still yields a reference.
                    m_job = EntityReference.Create<Job>(new KeyInfo<int>(MyEntity.JobRecordNumber));
                }

                return m_job;
            }
            set
            {
                if (JobReference != value)
                {
                    // A null or empty reference clears the job by storing record number 0.
                    if ((null != value) && (!value.IsEmpty))
                    {
                        KeyInfo<int> key = value.GetKey<KeyInfo<int>>();

                        if (null != key)
                        {
                            MyEntity.JobRecordNumber = key.Key;
                        }
                        else
                        {
                            // A reference whose key is not an int key cannot be stored, so it is
                            // reported as not found.
                            throw new RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else
                    {
                        MyEntity.JobRecordNumber = 0;
                    }

                    // The reference that was passed in is cached, so the getter returns it rather
                    // than rebuilding one from the record number.
                    m_job = value;
                    PostPropertySet("JobReference", value);
                }
            }
        }

        #endregion

        /// <summary>
        /// EntityReference to the associated SalesTaxAgency
        /// </summary>
        public EntityReference<SalesTaxAgency> SalesTaxAgencyReference
        {
            get
            {
                if (m_salesTaxAgency == null)
                {
                    // The reference is built from the stored authority code the first time it is
                    // read, and is then cached.
                    m_salesTaxAgency = EntityReference.Create<SalesTaxAgency>(new KeyInfo<string>(MyEntity.TaxAuthorityCode));
                }

                return m_salesTaxAgency;
            }
            set
            {
                if (SalesTaxAgencyReference != value)
                {
                    if ((null != value) && (!value.IsEmpty))
                    {
                        KeyInfo<string> key = value.GetKey<KeyInfo<string>>();

                        if (null != key)
                        {
                            MyEntity.TaxAuthorityCode = key.Key;
                        }
                        else
                        {
                            // A reference whose key is not a string key cannot be stored, so it is
                            // reported as not found.
                            throw new RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else
                    {
                        // A null or empty reference clears the agency by storing an empty
                        // authority code.
                        MyEntity.TaxAuthorityCode = string.Empty;
                    }

                    m_salesTaxAgency = value;
                    PostPropertySet("SalesTaxAgencyReference", value);
                }
            }
        }

        /// <summary>
        /// Detaches this entity from its data source.
        /// </summary>
        protected override void DetachFromDataSource()
        {
            // Cached references are cleared so that after a reattach they are rebuilt from the
            // wrapped record instead of reflecting stale values.
            m_job = null;
            m_salesTaxAgency = null;
            m_parentTransactionReference = null;
            base.DetachFromDataSource();
        }

        #region Zenvato specific

        /// <summary>
        /// maps the sales order detail property path
        /// </summary>
        /// <param name="propertyPath">the path to the sales order detail property</param>
        /// <returns>same as propertyPath or a more specific representation</returns>
        internal static string MapSalesOrderDetailPropertyPath(string propertyPath)
        {
            string newPropPath = string.Empty;

            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    {
                        // The Key filter maps to the GUID column, and the value is turned into a
                        // Guid by TransformSalesOrderDetailPropertyValue.
                        newPropPath = "GUID";
                        break;
                    }
                case "Amount":
                    {
                        newPropPath = "Amount";
                        break;
                    }
                case "JobReference":
                    {
                        newPropPath = "JobRecordNumber";
                        break;
                    }
                case "SalesTaxAgencyReference":
                    {
                        newPropPath = "TaxAuthorityCode";
                        break;
                    }
                case "SalesTaxType":
                    {
                        newPropPath = "SalesTaxType";
                        break;
                    }
                default:
                    {
                        // Names not handled here are passed to the order detail mapping.
                        newPropPath = MapOrderDetailPropertyPath(propertyPath);
                        break;
                    }
            }

            return newPropPath;
        }

        /// <summary>
        /// Transform the sales order detail property value
        /// </summary>
        /// <param name="propertyPath">the sales order detail property path</param>
        /// <param name="value">the original value</param>
        /// <returns>same as value or a transformed value</returns>
        internal static object TransformSalesOrderDetailPropertyValue(string propertyPath, object value)
        {
            object newValue = value;

            string propName = GetPropertyNameFromPropertyPath(propertyPath);
            switch (propName)
            {
                case "Key":
                    {
                        // Filters on reference properties must pass an EntityReference, so any
                        // other value type is rejected with an ArgumentException.
                        if (value is EntityReference<SalesOrderDetail>)
                        {
                            KeyInfo<Guid> keyInfo = ( (EntityReference<SalesOrderDetail>) value ).GetKey<KeyInfo<Guid>>();
                            // If the key is not a Guid key, the reference itself is passed on
                            // unchanged.
                            if (null != keyInfo)
                            {
                                newValue = keyInfo.Key;
                            }
                        }
                        else
                        {
                            throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                        }
                        break;
                    }
                case "JobReference":
                    {
                        if (value is EntityReference<Job>)
                        {
                            KeyInfo<int> keyInfo = ( (EntityReference<Job>) value ).GetKey<KeyInfo<int>>();
                            if (null != keyInfo)
                            {
                                newValue = keyInfo.Key;
                            }
                        }
                        else
                        {
                            throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                        }
                        break;
                    }
                case "SalesTaxAgencyReference":
                    {
                        if (value is EntityReference<SalesTaxAgency>)
                        {
                            KeyInfo<string> keyInfo = ( (EntityReference<SalesTaxAgency>) value ).GetKey<KeyInfo<string>>();
                            if (null != keyInfo)
                            {
                                newValue = keyInfo.Key;
                            }
                        }
                        else
                        {
                            throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                        }
                        break;
                    }
                case "SalesTaxType":
                    {
                        // The exposed number is one higher than the stored unsigned value.
                        if (value != null)
                        {
                            newValue = System.Convert.ToUInt32(System.Convert.ToInt32(value) - 1);
                        }
                        break;
                    }
                default:
                    {
                        newValue = TransformOrderDetailPropertyValue(propertyPath, value);
                        break;
                    }
            }

            return newValue;
        }

        /// <summary>
        /// Translates the id filter builder expressions
        /// </summary>
        /// <param name="propExpr">the property expression to translate</param>
        /// <param name="propertyPath">the original property path</param>
        /// <returns>same filter expression or a newly transformed one</returns>
        internal static FilterExpression TranslateSalesOrderDetailPropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            FilterExpression newExpr = null;
            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    {
                        newExpr = propExpr;
                        break;
                    }
                case "Amount":
                    {
                        // Because stored amounts carry the opposite sign, an amount filter is
                        // wrapped as a negated property so it compares against the public sign.
                        newExpr = FilterExpression.NegatedProperty(propExpr);
                        break;
                    }
                case "JobReference":
                case "SalesTaxAgencyReference":
                case "SalesTaxType":
                    {
                        newExpr = propExpr;
                        break;
                    }
                default:
                    {
                        newExpr = TranslateOrderDetailPropertyFilterExpression(propExpr, propertyPath);
                        break;
                    }
            }

            return newExpr;
        }

        /// <summary>
        /// Translates supported sorters
        /// </summary>
        /// <param name="domainPropertyPath">the domain property path to the sort criterion</param>
        /// <param name="bllPropertyPath">the business logic property path to the sort criterion</param>
        /// <param name="isAscending">true if the sort is in ascending order, false if descending.</param>
        /// <returns>the unmodified or modified sort parameter</returns>
        internal static SortExpression TranslateSalesOrderDetailSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
            SortExpression newExpr = null;
            switch (GetPropertyNameFromPropertyPath(domainPropertyPath))
            {
                case "Key":
                    {
                        if (isAscending)
                        {
                            newExpr = SortExpression.OrderByAscending(bllPropertyPath);
                        }
                        else
                        {
                            newExpr = SortExpression.OrderByDescending(bllPropertyPath);
                        }
                        break;
                    }
                // Sort direction is swapped for Amount because the stored sign is flipped:
                // ascending public amounts are descending stored amounts, e.g. public 10, 20 are
                // stored as -10, -20.
                case "Amount":
                    {
                        if (isAscending)
                        {
                            newExpr = SortExpression.OrderByDescending(bllPropertyPath);
                        }
                        else
                        {
                            newExpr = SortExpression.OrderByAscending(bllPropertyPath);
                        }
                        break;
                    }
                case "JobReference":
                case "SalesTaxAgencyReference":
                case "SalesTaxType":
                    {
                        if (isAscending)
                        {
                            newExpr = SortExpression.OrderByAscending(bllPropertyPath);
                        }
                        else
                        {
                            newExpr = SortExpression.OrderByDescending(bllPropertyPath);
                        }
                        break;
                    }
                default:
                    {
                        newExpr = TranslateOrderDetailSorter(domainPropertyPath, bllPropertyPath, isAscending);
                        break;
                    }
            }

            return newExpr;
        }

        /// <summary>
        /// This method looks up the domain property name from a wrapped entity property name.
        /// </summary>
        /// <param name="wrappedPropertyName">property name of the wrapped entity. may be a property path</param>
        /// <returns>the domain entity property name corresponding to the wrapped entity property name. this value can be null if no equivalent exists.</returns>
        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string retVal = string.Empty;

            // if we can find the property path/name in our map, use it.  otherwise fallback.
            if ( !s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out retVal))
            {
                // support the legacy path.
                retVal = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }

            return retVal;
        }

        /// <summary>
        /// Determines if the property specified exists on this type.
        /// </summary>
        /// <param name="propertyName">the property name to search for</param>
        /// <returns>true if the property exists.</returns>
        internal static bool DoesSalesOrderDetailPropertyExist(string propertyName)
        {
            // The property exists if it is a domain name in the map (the map's values) or on the
            // order detail base.
            return (s_propertyToWrappedPropertyList.ContainsValue(propertyName) || (DoesOrderDetailPropertyExist(propertyName)));
        }

        #endregion

        #region ISalesTaxableLine Members

        decimal ISalesTaxableLine.AmountForTax
        {
            // Tax is computed on the public, sign-corrected amount.
            get { return this.Amount; }
        }

        #endregion

        /// <summary>
        /// This property stores the sales tax type for the detail. This value is a tri-state.
        /// </summary>
        /// <seealso cref="SalesOrder.SalesTaxType"/>
        public int SalesTaxType
        {
            get
            {
                // tri-state value is stored as 0, 1, 2 but treated as 1, 2, 3 in the public domainAPI code.
                // due to older limitations this may not change, but it prevents customer confusion and
                // alines with the RAD UI.
                return System.Convert.ToInt32(MyEntity.SalesTaxType + 1);
            }
            set
            {
                try
                {
                    // Compare in public (1-based) terms so no conversion happens when the value is
                    // unchanged.
                    if (SalesTaxType != value)
                    {
                        // tri-state value is stored as 0, 1, 2 but treated as 1, 2, 3 in the public domainAPI code.
                        // due to older limitations this may not change, but it prevents customer confusion and
                        // aligns with the RAD UI.
                        MyEntity.SalesTaxType = System.Convert.ToUInt32(value - 1);
                        PostPropertySet("SalesTaxType", value);
                    }
                }
                catch (Exception exceptionToWrap)
                {
                    throw Exceptions.ExceptionTranslator.TranslateDomainException(this, exceptionToWrap);
                }
            }
        }

        /// <summary>
        /// override to catch property sets so that we can update the sales tax type
        /// if the inventory is set.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName)
        {
            // if the inventory item changes ...
            if (propertyName == "InventoryItemReference")
            {
                EntityReference<InventoryItem> item = (EntityReference<InventoryItem>)InventoryItemReference;

                // if the reference is viable ...
                if ((item != null) && (!item.IsEmpty))
                {
                    // load the item and update the sales tax type accordingly.
                    InventoryItem loadedItem = null;
                    // If the item cannot be loaded, the sales tax type is left as it was and no
                    // exception is raised.
                    if (Context.Factories.InventoryItemFactory.TryLoad(item, out loadedItem))
                    {
                        // write out the sales tax type (ignoring the zenvato kludge).
                        this.SalesTaxType = loadedItem.SalesTaxType;
                    }
                }
            }

            // always allow it to fall through in case it needs to be posted.
            base.OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// PropertyToWrappedProperty list
        /// </summary>
        /// <seealso cref="GetPropertyFromWrappedProperty"/>
        private static System.Collections.Generic.Dictionary<string, string> s_propertyToWrappedPropertyList = new System.Collections.Generic.Dictionary<string, string>()
        {
            {"Amount", "Amount"},
            {"JobRecordNumber", "JobReference"},
            {"TaxAuthorityCode", "SalesTaxAgencyReference"},
            {"SalesTaxType", "SalesTaxType"}
        };
    }
}
