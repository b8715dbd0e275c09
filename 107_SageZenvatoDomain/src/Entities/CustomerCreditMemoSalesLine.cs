using System;
using System.Collections.Generic;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Framework = Sage.DALRONO.RALNONO.Framework;
using BusinessLogic = Sage.Zenvato.BusinessLogic;
using Factories = Sage.Zenvato.Domain.Factories;

namespace Sage.Zenvato.Domain.Entities
{
    /// <remarks />
    [RelatedFrameworkTypesAttribute(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(Factories.CustomerCreditMemoSalesLineFactory))]
    [RelatedFrameworkTypesAttribute(RelatedFrameworkTypesAttribute.Category.WrappedClass,  typeof(BusinessLogic.CustomerCreditMemoDetail))]
    public 
        class CustomerCreditMemoSalesLine : 
                CustomerCreditMemoDetail,
                ISupportsJobs
    {
        /// <summary>
        /// Handles the 'property changed' processing for properties of this entity.
        /// </summary>
        /// <param name="propertyName">Name of the property that has changed</param>
        protected override void OnPropertyChanged(string propertyName)
        {
            // Only a change of inventory item triggers extra work here; every property, including
            // this one, still falls through to the base handler below.
            switch (propertyName)
            {
                case "InventoryItemReference":
                    {
                        //  Default SalesTaxType = InventoryItem.SalesTaxType
                        EntityReference itemRef = this.InventoryItemReference;

                        // A null or empty item reference leaves the current sales tax type as it
                        // is, so clearing the item does not reset it.
                        if (itemRef != null && !itemRef.IsEmpty)
                        {
                            Sage.Zenvato.Domain.Entities.InventoryItem item = null;
                            // If the item cannot be loaded the line keeps its existing sales tax
                            // type and no error is raised.
                            if (base.Context.Factories.InventoryItemFactory.TryLoad(itemRef, out item))
                            {
                                // Setting SalesTaxType here raises its own property-changed
                                // notification before the item change itself reaches the base
                                // handler.
                                this.SalesTaxType = item.SalesTaxType;
                            }
                        }
                    }
                    break;
            }

            // Runs after the tax type default so base processing sees the line with its updated
            // sales tax type.
            base.OnPropertyChanged(propertyName);
        }
        /// <summary>
        /// Creates a sales line that wraps the given business-logic credit memo detail.
        /// </summary>
        /// <param name="owningContext"></param>
        /// <param name="zenvatoEntity"></param>
        /// <exclude />
        internal
            CustomerCreditMemoSalesLine(CompanyContext owningContext, BusinessLogic.CustomerCreditMemoDetail zenvatoEntity)
            : base(owningContext, zenvatoEntity)
        {
        }
        /// <summary>
        /// Identifies the singular entity reference for this entity.
        /// </summary>
        public 
            new EntityReference<CustomerCreditMemoSalesLine> Key
        {
            get
            {
                // KeyAsBaseType is expected to come from GenerateKeyFromWrappedEntity, which
                // creates a reference of exactly this type, so the cast holds for keys built that
                // way.
                return (EntityReference<CustomerCreditMemoSalesLine>)KeyAsBaseType;
            }
        }
        
        /// <summary>
        /// This method saves a cast by allowing the proper, derived type to be returned based off our knowledge of the
        /// Zenvato counterpart. Generated also by the framework.
        /// </summary>
        /// <returns>An initialized singular entity reference.</returns>
        protected 
            override 
            EntityReference 
            GenerateKeyFromWrappedEntity()
        {
            // Builds the key from the wrapped record's keys so Key can be cast to the typed
            // reference without a further check.
            return EntityReference.Create<CustomerCreditMemoSalesLine>
            (
                WrappedEntity.GetKeys()
            );
        }
        
        /// <summary>
        /// Gets a typed reference to the wrapped Zenvato entity.
        /// </summary>
        internal 
            BusinessLogic.CustomerCreditMemoDetail MyEntity
        {
            get
            {
                return (Sage.Zenvato.BusinessLogic.CustomerCreditMemoDetail)WrappedEntity;
            }
        }
        
        /// <summary>
        /// Cached job reference; it is built lazily from JobRecordNumber and cleared on detach.
        /// </summary>
        private EntityReference<Job> m_job;
        /// <summary>
        /// Gets or sets a 'reference' to the related Job to this line.
        /// </summary>
        public 
            EntityReference<Job> JobReference
        {
            get
            {
                // A record number of 0 still yields a reference here rather than null, so callers
                // test IsEmpty rather than null.
                if (m_job == null)
                {
                    m_job = EntityReference.Create<Job>(new KeyInfo<int>(MyEntity.JobRecordNumber));
                }

                return m_job; 
            }
            set
            {
                // Assigning the same reference instance does nothing and raises no property-set
                // notification.
                if (JobReference != value)
                {
                    if (value != null && !value.IsEmpty)
                    {
                        // Only integer keys are accepted because the wrapped record stores the job
                        // as an int record number.
                        Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int> keyInfo = value.GetKey<Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>>();
                        if (null != keyInfo)
                        {
                            MyEntity.JobRecordNumber = keyInfo.Key;
                        }
                        else
                        {
                            // A non-empty reference whose key is not an int key is rejected, and
                            // neither the record number nor the cache changes.
                            throw new RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else
                    {
                        // Null and empty references both clear the job by storing record number 0.
                        MyEntity.JobRecordNumber = 0;
                    }

                    // The cache holds the caller's reference as given, including null, so the next
                    // get rebuilds it from JobRecordNumber when null was set.
                    m_job = value;
                    PostPropertySet("JobReference", value);
                }
            }
        }
        /// <summary>
        ///     We need to clear our cached values if we are being detached from our data source, so as to allow for those values
        ///     being cached to be re-queried when we become attached to the new data source, causing a post condition check.
        /// </summary>
        protected
            override
            void
            DetachFromDataSource()
        {
            // we need to clear these because we add columns that represent reference properties
            m_job = null;
            // The cache is cleared before the base detach runs.
            base.DetachFromDataSource();
        }
        /// <summary>
        /// Maps the 'affixed' property paths from the domain entity to their associated "wrapped" entity paths.
        /// </summary>
        /// <remarks>
        /// Generated by the framework.
        /// </remarks>
        /// <exclude/>
        internal
            static
            string 
            MapCustomerCreditMemoSalesLinePropertyPath(string propertyPath)
        {
            string memberName = String.Empty;

            // Only the property name part of the path is used to choose the wrapped member; the
            // full path is still passed to the base mapper.
            switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    // The key maps to the wrapped record's GUID column.
                    memberName = "GUID";
                    break;
                case "JobReference":
                    // The job reference is stored on the wrapped record as its integer record
                    // number.
                    memberName = "JobRecordNumber";
                    break;
                default:
                    // Any other property is resolved by the credit memo detail mapping.
                    memberName = CustomerCreditMemoDetail.MapCustomerCreditMemoDetailPropertyPath(propertyPath);
                    break;
            }

            return 
                memberName;
        }
        /// <summary>
        /// Performs any specified transformations on the values of the properties when they are translated to the underlying Zenvato entity.
        /// </summary>
        /// <remarks>
        /// Generated by the framework.
        /// </remarks>
        /// <exclude/>
        internal
            static
            object
            TransformCustomerCreditMemoSalesLinePropertyValue(string propertyPath, object value)
        {
            object transformedValue = value;

            switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    {
                        // Filter values on reference properties must be typed references; raw keys
                        // are rejected below.
                        if (value is EntityReference<CustomerCreditMemoSalesLine>)
                        {
                            Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<Guid> Key
                                = ((EntityReference<CustomerCreditMemoSalesLine>)value).GetKey<Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<Guid>>();

                            // A reference without a Guid key is passed through unchanged rather
                            // than converted.
                            if (null != Key)
                            {
                                // Converts the reference to its Guid value so it compares against
                                // the GUID column.
                                transformedValue = Key.Key;
                            }
                        }
                        else
                        {
                            throw new System.ArgumentException(
                                string.Format(
                                    "Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'"
                                    ,propertyPath
                                )
                            );
                        }
                        break;
                    }
                case "JobReference":
                    {
                        if (value is EntityReference<Job>)
                        {
                            Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int> JobRef
                                = ((EntityReference<Job>)value).GetKey<Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<int>>();

                            // A reference without an int key is passed through unchanged.
                            if (null != JobRef)
                            {
                                // Converts to the int record number; for example a job with key 42
                                // becomes 42.
                                transformedValue = JobRef.Key;
                            }
                        }
                        else
                        {
                            throw new System.ArgumentException(
                                string.Format(
                                    "Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'"
                                    ,propertyPath
                                )
                            );
                        }
                        break;
                    }
                default:
                {
                    transformedValue = CustomerCreditMemoDetail.TransformCustomerCreditMemoDetailPropertyValue(propertyPath, value);
                        break;
                    }
            }

            return 
                transformedValue;
        }
        /// <summary>
        /// Translates any specified custom filter values for the properties of the domain entity to a type
        /// that is supported by the Zenvato COM API.
        /// </summary>
        /// <remarks>
        /// Generated by the framework.
        /// </remarks>
        /// <exclude/>
        internal 
            static 
            FilterExpression
            TranslateCustomerCreditMemoSalesLinePropertyFilterExpression(
                PropertyFilterExpression propExpr
                ,string propertyPath
            )
        {
            FilterExpression filterExpr = null;

            switch (
                BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath)
            )
            {
                case "Key":
                {
                    // The key and job filters need no translation here because their values are
                    // converted by the transform method.
                    filterExpr = propExpr;
                    break;
                }
                case "JobReference":
                {
                    filterExpr = propExpr;
                    break;
                }
                default:
                    {
                        filterExpr = CustomerCreditMemoDetail.TranslateCustomerCreditMemoDetailPropertyFilterExpression(propExpr, propertyPath);
                        break;
                    }
            }
            
            return filterExpr;
        }
        /// <summary>
        /// Translates a sort for a given domain property into one that will be supported by the underlying COM API.
        /// </summary>
        /// <remarks>
        /// Generated by the framework.
        /// </remarks>
        /// <exclude/>
        internal
            static
            SortExpression
            TranslateCustomerCreditMemoSalesLineSorter(
                string domainPropertyPath
                ,string bllPropertyPath
                ,bool isAscending
            )
        {
            SortExpression sortExpression = null;
            
            switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(domainPropertyPath))
            {
                case "Key":
                    
                    // Sorting on the key or job orders by the mapped wrapped column, so jobs sort
                    // by record number rather than by any job field.
                    sortExpression = isAscending 
                        ? SortExpression.OrderByAscending(bllPropertyPath) 
                        : SortExpression.OrderByDescending(bllPropertyPath);
                    
                    break;
                case "JobReference":
                    
                    sortExpression = isAscending 
                        ? SortExpression.OrderByAscending(bllPropertyPath) 
                        : SortExpression.OrderByDescending(bllPropertyPath);
                    
                    break;
                default:
                    
                    sortExpression = 
                        CustomerCreditMemoDetail.TranslateCustomerCreditMemoDetailSorter(
                            domainPropertyPath
                            ,bllPropertyPath
                            ,isAscending
                        );
                        
                    break;
            }
            
            return sortExpression;
        }
        
        /// <summary>
        /// Maps wrapped column names to domain property names; it is used both for reverse lookup
        /// and for existence checks on property names.
        /// </summary>
        static 
            System.Collections.Generic.Dictionary<string, string> 
            s_propertyToWrappedPropertyList = 
            new System.Collections.Generic.Dictionary<string, string>()
            {
                { "JobRecordNumber", "JobReference" }
            };

        internal
            override
            string
            GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string propName = string.Empty;

            // Columns not listed here are resolved by the base entity's mapping.
            if (false == s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out propName))
            {
                propName = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }

            return propName;
        }

        /// <summary>
        /// Determines if the specified framework propertyName exists for the CustomerCreditMemoSalesLine entity type.
        /// </summary>
        /// <param name="propertyName">Name of the property to check for existence.</param>
        /// <returns>True if exists; otherwise, false.</returns>
        /// <exclude />
        internal
            static
            bool
            DoesCustomerCreditMemoSalesLinePropertyExist(string propertyName)
        {
            // Checks values, not keys, because the values are the domain property names.
            return
                s_propertyToWrappedPropertyList.ContainsValue(propertyName)
                || CustomerCreditMemoDetail.DoesCustomerCreditMemoDetailPropertyExist(propertyName);
        }
    }
}
