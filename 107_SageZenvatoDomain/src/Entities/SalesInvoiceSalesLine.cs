using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Sage.Zenvato;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.InterOp;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Domain.Factories;
using Sage.Zenvato.Domain.Validations;

namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// For any SalesInvoice transactions the DetailType field is used to determine how any given detail row should be handled. 
    /// However, internally these DetailTypes are sub-divided into different business objects to make programing easier. 
    /// These classes themselves are equivalent to SalesInvoiceDetail objects.
    /// This sub-class provides access to the information need by the framework without modifying the base DetailType anyway.
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(Sage.Zenvato.BusinessLogic.SalesInvoiceDetail))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(Sage.Zenvato.Domain.Factories.SalesInvoiceSalesLineFactory))]
    public class SalesInvoiceSalesLine : SalesInvoiceDetail, ISupportsJobs, ISalesInvoiceLineItem
    {
        /// <summary>
        /// Cached job reference. Null means it has not yet been built from the wrapped entity's
        /// JobRecordNumber.
        /// </summary>
        EntityReference<Job> m_job;

        #region ISupportsJobs Members

        //declare internal constructor
        /*lint -e578*/
        internal SalesInvoiceSalesLine(CompanyContext owningContext, Sage.Zenvato.BusinessLogic.SalesInvoiceDetail zenvatoEntity)
            : base(owningContext, zenvatoEntity)
        {
        }
        /*lint +e578*/
        /// <summary>
        /// Gets the key provided by the wrapped entity, represented as an EntityReference instance.
        /// </summary>
        public EntityReference<SalesInvoiceSalesLine> Key
        {
            get { return (EntityReference<SalesInvoiceSalesLine>)KeyAsBaseType; }
        }

        /// <summary>
        /// This method needs to be overridden in every wrapper class that provides the key field to the generic
        /// wrapper class constructor.
        /// </summary>
        /// <returns>The entity reference instance containing the primary key(s) for the wrapped entity.</returns>
        protected override EntityReference GenerateKeyFromWrappedEntity()
        {
            return EntityReference.Create<SalesInvoiceSalesLine>
                (WrappedEntity.GetKeys());
        }
        #endregion

        /// <summary>
        /// Gets the instance of the wrapped entity
        /// </summary>
        internal Sage.Zenvato.BusinessLogic.SalesInvoiceDetail MyEntity
        {
            get { return (Sage.Zenvato.BusinessLogic.SalesInvoiceDetail)WrappedEntity; }
        }

        /// <summary>
        /// Gets or sets the related Job entity by it's key.
        /// </summary>
        public EntityReference<Job> JobReference
        {
            get
            {
                // Built lazily from the record number. A record number of 0 still yields a
                // reference, built around key 0.
                if (m_job == null)
                    m_job = EntityReference.Create<Job>(new KeyInfo<Int32>(MyEntity.JobRecordNumber));

                return m_job;
            }
            set
            {
                // This is a reference comparison. Assigning the instance already cached does
                // nothing and raises no notification.
                if (JobReference != value)
                {
                    // A null or empty reference clears the job, stored on the wrapped entity as
                    // record number 0.
                    if ((value != null) && (!value.IsEmpty))
                    {
                        KeyInfo<Int32> retKey = value.GetKey<KeyInfo<Int32>>();
                        // A reference without an Int32 key throws RecordNotFoundException. The
                        // record number and the cached reference are left as they were.
                        if (null != retKey)
                            MyEntity.JobRecordNumber = retKey.Key;
                        else
                            throw new RecordNotFoundException(value.ToString(), "");
                    }
                    else
                        MyEntity.JobRecordNumber = 0;
                    // The value assigned is cached even when it is null. The next get then
                    // rebuilds a reference from record number 0.
                    m_job = value;
                    // Notification runs only after the wrapped entity holds the new record number,
                    // so listeners read the updated value.
                    PostPropertySet("JobReference", value);
                }
            }
        }

        /// <summary>
        /// Provides a hook for releasing references to the underlying Zenvato entity so that the
        /// underlyingOleDb connection can be closed.
        /// </summary>
        protected override void DetachFromDataSource()
        {
            // Drops the cached reference so it is rebuilt from the wrapped entity rather than kept
            // from the detached state.
            m_job = null;
            base.DetachFromDataSource();
        }

        #region DataAccesss Support Methods

        /// <summary>
        /// Maps a domain layer entity property name to the equivalent business layer entity property name
        /// </summary>
        /// <param name="propertyPath"> The property name to be converted </param>
        /// <returns> A string containing the converted property name </returns>
        internal static string MapSalesInvoiceSalesLinePropertyPath(string propertyPath)
        {
            string wrappedPropertyPath = String.Empty;
            // Only the final property name of the path is matched. Anything not listed here is
            // left to the base detail mapping.
            switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    // The domain Key is stored in the business layer GUID column.
                    wrappedPropertyPath = "GUID";
                    break;
                case "JobReference":
                    wrappedPropertyPath = "JobRecordNumber";
                    break;
                default:
                    wrappedPropertyPath = SalesInvoiceDetail.MapSalesInvoiceDetailPropertyPath(propertyPath);
                    break;
            }
            return wrappedPropertyPath;
        }

        /// <summary>
        /// Transforms a specified proeprty value as necessary.
        /// </summary>
        /// <param name="propertyPath">Property path to be matched.</param>
        /// <param name="value">Value to be transformed</param>
        /// <returns>Transformed value</returns>
        internal static object TransformSalesInvoiceSalesLinePropertyValue(string propertyPath, object value)
        {
            object newValue = value;

            switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    // Filter values on Key must be entity references. A raw Guid throws rather
                    // than being passed through.
                    if (value is EntityReference<SalesInvoiceSalesLine>)
                    {
                        KeyInfo<Guid> keyInfo = ((EntityReference<SalesInvoiceSalesLine>)value).GetKey<KeyInfo<Guid>>();
                        // A reference with no Guid key is passed on unchanged as the original
                        // reference object.
                        if (null != keyInfo)
                            newValue = keyInfo.Key;
                    }
                    else
                    {
                        throw new ArgumentException(String.Format(
                        "Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;
                case "JobReference":
                    // As with Key, a plain integer record number is rejected. Callers must pass an
                    // EntityReference of Job.
                    if (value is EntityReference<Job>)
                    {
                        KeyInfo<Int32> keyInfo = ((EntityReference<Job>)value).GetKey<KeyInfo<Int32>>();
                        if (null != keyInfo)
                            newValue = keyInfo.Key;
                    }
                    else
                    {
                        throw new ArgumentException(String.Format(
                        "Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;
                default:
                    newValue = SalesInvoiceDetail.TransformSalesInvoiceDetailPropertyValue(propertyPath, value);
                    break;
            }

            return newValue;
        }

        /// <summary>
        /// Key and JobReference filters need no rewriting, because their values are converted by
        /// the transform method. All other properties go to the base detail.
        /// </summary>
        internal static FilterExpression TranslateSalesInvoiceSalesLinePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            FilterExpression filterExpr = null;

            switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    filterExpr = propExpr;
                    break;

                case "JobReference":
                    filterExpr = propExpr;
                    break;

                default:
                    filterExpr = SalesInvoiceDetail.TranslateSalesInvoiceDetailPropertyFilterExpression(propExpr, propertyPath);
                    break;
            }

            return filterExpr;
        }

        internal static SortExpression TranslateSalesInvoiceSalesLineSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
            SortExpression retExpr = null;

            // Key and JobReference sort directly on the business layer path supplied by the
            // caller.
            switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(domainPropertyPath))
            {
                case "Key":
                    if (isAscending)
                        retExpr = SortExpression.OrderByAscending(bllPropertyPath);
                    else
                        retExpr = SortExpression.OrderByDescending(bllPropertyPath);
                    break;
                case "JobReference":
                    if (isAscending)
                        retExpr = SortExpression.OrderByAscending(bllPropertyPath);
                    else
                        retExpr = SortExpression.OrderByDescending(bllPropertyPath);
                    break;
                default:
                    {
                        retExpr = SalesInvoiceDetail.TranslateSalesInvoiceDetailSorter(domainPropertyPath, bllPropertyPath, isAscending);
                    }
                    break;
            }

            return retExpr;
        }

        //mapping from VBBLL property named to domain layer ones
        private static Dictionary<String, String> s_propertyToWrappedPropertyList = new Dictionary<String, String>
        {
            { "JobRecordNumber", "JobReference" },
        };

        /// <summary>
        /// Maps a property name in the underlying zenvato entity to the equivlent property name used in the domain layer
        /// entity.
        /// </summary>
        /// <param name="wrappedPropertyName">The name of the property from the zenvato entity to map</param>
        /// <returns>A string containing the mapped property name </returns>
        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string retString = string.Empty;
            // This maps in reverse, from business layer name to domain name. On a miss,
            // TryGetValue leaves retString null, so the base mapping supplies the name.
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out retString))
                retString = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            return retString;
        }

        /// <summary>
        /// Determines if a property exists
        /// </summary>
        /// <param name="propertyName"> The property to check for </param>
        /// <returns> Indicates whether or not the property exists </returns>
        internal static bool DoesSalesInvoiceSalesLinePropertyExist(string propertyName)
        {
            // ContainsValue is used because the dictionary is keyed by wrapped names, while this
            // check receives domain names such as JobReference.
            return (s_propertyToWrappedPropertyList.ContainsValue(propertyName) ||
                    SalesInvoiceDetail.DoesSalesInvoiceDetailPropertyExist(propertyName));
        }
        
        #endregion DataAcess Support Methods


        /// <summary>
        /// Attempts to load the object from the data store if it already exists.
        /// </summary>
        /// <returns>True if the object is successfully reloaded.</returns>
        public bool TryLoad()
        {
            SalesInvoiceSalesLine refreshedEntity;
            // Only reports whether the key still loads. The freshly loaded instance is discarded
            // and this instance's values are not refreshed.
            return Context.Factories.SalesInvoiceSalesLineFactory.TryLoad(Key, out refreshedEntity);
        }

        /// <summary>
        /// Gets the key for this detail item
        /// </summary>
        /// <returns>The key to the detail item</returns>
        public Guid Guid()
        {
            // Returns the Guid held in this line's Key.
            return Key.Guid;
        }

        /// <summary>
        /// This method gets the SalesInvoice for this detail item 
        /// </summary>
        /// <returns>Returns the SalesInvoice object</returns>
        public SalesInvoice GetParentTransaction()
        {
            SalesInvoice invoice = null;
            // Returns null rather than throwing when the parent invoice cannot be loaded.
            if (Context.Factories.SalesInvoiceFactory.TryLoad(ParentTransactionReference, out invoice))
            {
                return invoice;
            }
            return null;
        }

        /// <summary>
        /// Called when a property value on this entity was changed.
        /// </summary>
        /// <param name="propertyName">The name of the property that was changed</param>
        protected override void OnPropertyChanged(string propertyName)
        {
            // Define the sales tax type used per detail, using the inventory item from the reference
            if (propertyName == "InventoryItemReference")
            {
                // The tax type changes only when the referenced item actually loads. An empty or
                // unloadable reference keeps the current SalesTaxType.
                var itemReference = InventoryItemReference;
                if (itemReference != null && !itemReference.IsEmpty)
                {
                    InventoryItem item = null;
                    if (Context.Factories.InventoryItemFactory.TryLoad(itemReference, out item))
                    {
                        SalesTaxType = item.SalesTaxType;
                    }
                }
            }
            // Base handling runs after the tax type is set, so any further change processing
            // already sees the item's tax type.
            base.OnPropertyChanged(propertyName);
        }
    }
}
