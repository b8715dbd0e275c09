/*
 * Wraps a business-logic SalesInvoiceDetail as a domain sales invoice line tied to one sales order
 * line, and adds a job reference to the inherited detail properties. The job reference is built
 * lazily into m_job from the wrapped JobRecordNumber, kept in step by its setter, and dropped by
 * DetachFromDataSource. The static Map, Transform, Translate and sorter methods turn domain
 * property paths and values into wrapped-entity terms; they handle Key and JobReference here and
 * pass every other name to the SalesInvoiceDetail versions. Copying from a sales order detail and
 * IsRelatedLine use the same two link fields, and a zero quantity makes the line unused and
 * invalid.
 */
using System;
using System.Collections.Generic;

using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.Zenvato.Domain.Entities;
using Sage.Zenvato.Domain;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Domain.Factories;
using Sage.Zenvato.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.Domain.Exceptions;
using Sage.Zenvato.Domain.Validations;

namespace Sage.Zenvato.Domain.Entities
{
	/// <summary>
	///		Represents the concept of a line item posted as part of a sales invoice
	///		and linked to a sales order to be billed.
	/// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(Sage.Zenvato.BusinessLogic.SalesInvoiceDetail))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(SalesInvoiceSalesOrderLineFactory))]
    public class SalesInvoiceSalesOrderLine : SalesInvoiceDetail, ISupportsJobs, ISalesInvoiceLineItem
    {
        #region Instance Fields

		/// <summary>
		/// Cached job reference, built on first read from MyEntity.JobRecordNumber; null means
		/// "rebuild on next read", which is why DetachFromDataSource resets it.
		/// </summary>
		private EntityReference<Job> m_job;

        #endregion Instance Fields

        #region Instance Construction

		/// <summary>
		/// All state lives in the wrapped business-logic entity passed to the base class; this type
		/// only adds the cached job reference.
		/// </summary>
		internal SalesInvoiceSalesOrderLine(CompanyContext owningContext, Sage.Zenvato.BusinessLogic.SalesInvoiceDetail zenvatoEntity)
			: 
			base(owningContext, zenvatoEntity) 
		{ 
		}

        #endregion Instance Construction

        #region Instance Properties

        /// <summary>
        /// Gets the object key for this DomainEntity
        /// </summary>
        public new EntityReference<SalesInvoiceSalesOrderLine> Key
        {
            // The base key is created by GenerateKeyFromWrappedEntity below, so this cast relies
            // on that override producing an EntityReference<SalesInvoiceSalesOrderLine>.
            get { return (EntityReference<SalesInvoiceSalesOrderLine>)base.KeyAsBaseType; }
        }

		/// <summary>
        /// Generates an object key from the values within this DomainEntity's
        /// wrapped entity.
        /// </summary>
        protected override EntityReference GenerateKeyFromWrappedEntity()
        {
            // The key is built from whatever key values the wrapped entity reports, so two
            // wrappers of the same record get equal key contents.
            return EntityReference.Create<SalesInvoiceSalesOrderLine>(this.WrappedEntity.GetKeys());
        }

        /// <summary>
        ///		The BLL entity that is being wrapped
        /// </summary>
        internal Sage.Zenvato.BusinessLogic.SalesInvoiceDetail MyEntity
        {
            get
            {
                // The constructor only accepts a SalesInvoiceDetail, so this cast matches the
                // entity passed in at construction.
                return (Sage.Zenvato.BusinessLogic.SalesInvoiceDetail)this.WrappedEntity;
            }
        }

        // Implement ISupportsJobs.

        /// <summary>
        /// Gets or sets an EntityReference to a job record.        
        /// </summary>
        public EntityReference<Job> JobReference
        {
            get
            {
                // Lazy build: a JobRecordNumber of 0 still yields a reference, wrapping key 0,
                // rather than null.
                if (m_job == null)
                {
                    m_job = EntityReference.Create<Job>(new KeyInfo<int>(MyEntity.JobRecordNumber));
                }
                return m_job;
            }
            set
            {
                // Reading JobReference here fills the cache first, so the comparison is against
                // the current wrapped value; assigning an equal reference changes nothing and
                // raises no notification.
                if (JobReference != value)
                {
                    // Null and empty references both clear the link by writing record number 0.
                    if (value != null && !value.IsEmpty)
                    {
						KeyInfo<int> key = value.GetKey<KeyInfo<int>>();
                        // A non-empty reference whose key is not an int KeyInfo cannot be stored
                        // as a record number, so the setter throws before touching the wrapped
                        // entity.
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
                    // The cache takes the assigned value as is; if it is null, the next read
                    // rebuilds the reference from the 0 just written.
                    m_job = value;

                    // Notification comes only after the wrapped field and the cache are both
                    // updated, so listeners see the new value.
                    this.PostPropertySet("JobReference", value);
                }
            }
        }

        protected override void DetachFromDataSource()
        {
            // Clearing the cache before the base detaches forces the next JobReference read to
            // rebuild from the wrapped entity's current record number.
            m_job = null;
            base.DetachFromDataSource();
        }

        #endregion Instance Properties

        #region Class Methods and Properties

        /// <summary>
        /// Returns the wrapped-entity property name for a domain property path, for example
        /// "JobReference" becomes "JobRecordNumber"; only the last name in the path is matched
        /// here.
        /// </summary>
        internal static string MapSalesInvoiceSalesOrderLinePropertyPath(string propertyPath)
        {
            string mappedPropertyPath = string.Empty;
            
            switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    mappedPropertyPath = "GUID";
                    break;

                case "JobReference":
                    mappedPropertyPath = "JobRecordNumber";
                    break;
                    
                default:
                    // Names not special to this class, such as inherited detail properties, are
                    // resolved by the SalesInvoiceDetail mapping.
                    mappedPropertyPath = SalesInvoiceDetail.MapSalesInvoiceDetailPropertyPath(propertyPath);
                    break;
            }
            
            return mappedPropertyPath;            
        }

        /// <summary>
        /// Converts a query value for a domain property into the raw value the wrapped entity
        /// stores: an EntityReference becomes its key, a Guid for Key and an int for JobReference.
        /// </summary>
        internal static object TransformSalesInvoiceSalesOrderLinePropertyValue(string propertyPath, object value)
        {
            object transformedPropertyValue = value;
            
            string propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);
            switch (propertyName)
            {
                case "Key":
                    // Reference properties must be filtered with EntityReference values; any other
                    // type, including null, throws ArgumentException.
                    if (value is EntityReference<SalesInvoiceSalesOrderLine>)
                    {
                        KeyInfo<Guid> info = ((EntityReference<SalesInvoiceSalesOrderLine>)value).GetKey<KeyInfo<Guid>>();
                        // If the reference lacks a Guid key, the original reference object is
                        // returned unchanged.
                        if (null != info)
                        {
                            transformedPropertyValue = info.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(
                            String.Format("Invalid filter construct: " +
                            "use EntityReference instances when filtering on " +
                            "EntityReference property '{0}'", propertyPath));
							
                    }
                    break;

                case "JobReference":
                    if (value is EntityReference<Job>)
                    {
                        // For example, a Job reference wrapping key 42 becomes the int 42 to
                        // compare against JobRecordNumber.
                        KeyInfo<int> info = ((EntityReference<Job>)value).GetKey<KeyInfo<int>>();
                        if (null != info)
                        {
                            transformedPropertyValue = info.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(
                            String.Format("Invalid filter construct: " +
                            "use EntityReference instances when filtering on " +
                            "EntityReference property '{0}'", propertyPath));
							
                    }
                    break;
                    
                default:
                    transformedPropertyValue = SalesInvoiceDetail.TransformSalesInvoiceDetailPropertyValue(propertyPath, value);
                    break;
            }
            
            return transformedPropertyValue;
        }

        /// <summary>
        /// Key and JobReference filters need no rewriting and are returned as given; other
        /// properties may be rewritten by the SalesInvoiceDetail translation.
        /// </summary>
        internal static FilterExpression TranslateSalesInvoiceSalesOrderLinePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {                    
            FilterExpression translatedFilterExpresssion = null;
            
            switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    translatedFilterExpresssion = propExpr;
                    break;
                case "JobReference":
                    translatedFilterExpresssion = propExpr;
                    break;
                default:
                    translatedFilterExpresssion = SalesInvoiceDetail.TranslateSalesInvoiceDetailPropertyFilterExpression(propExpr, propertyPath);
                    break;
            }
            
            return translatedFilterExpresssion;
        }

        /// <summary>
        /// bllPropertyPath is the already-mapped wrapped name, so Key and JobReference sort
        /// directly on the stored Guid or job record number in the requested direction.
        /// </summary>
        internal static SortExpression TranslateSalesInvoiceSalesOrderLineSorter(string domainPropertyPath,
            string bllPropertyPath, bool isAscending)
        {
            SortExpression sorter = null;
            
            switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(domainPropertyPath))
            {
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
                case "JobReference":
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
                    sorter = SalesInvoiceDetail.TranslateSalesInvoiceDetailSorter(domainPropertyPath, bllPropertyPath, isAscending);
                    break;
            }
            
            return sorter;
        }

        /// <summary>
        /// Maps wrapped property names (keys) to domain property names (values); only the job link
        /// is listed because the base class covers the inherited properties.
        /// </summary>
        static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>
        {
            {"JobRecordNumber", "JobReference"}
        };

        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string propertyName = string.Empty;
            // Falls back to the base lookup when the wrapped name is not the job record number.
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out propertyName))
            {
                propertyName = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }
            return propertyName;
        }

        internal static bool DoesSalesInvoiceSalesOrderLinePropertyExist(string propertyName)
        {
            // Checks the dictionary's values, which are domain names, so "JobReference" is found
            // but "JobRecordNumber" is not, unless the base reports it.
            return s_propertyToWrappedPropertyList.ContainsValue(propertyName)
                   || SalesInvoiceDetail.DoesSalesInvoiceDetailPropertyExist(propertyName);
        }

        #endregion Class Methods and Properties

        #region ISalesInvoiceLineItem Members

        /// <summary>
        /// Starts the invoice line from a sales order detail: account, date, description, job,
        /// prices, item and unit are copied, while Amount and Quantity start at 0.
        /// </summary>
        internal void CopySalesOrderDetailToSalesInvoiceSalesOrderLine(
            SalesOrderDetail soDetail)
        {
            this.AccountReference = soDetail.AccountReference;
            // With Quantity set to 0 below, a freshly copied line reports IsUsed as false and
            // fails ValidateDetailIsUsed until a quantity is entered.
            this.Amount = 0;
            this.Date = soDetail.Date;
            this.Description = soDetail.Description;
            // Goes through the JobReference setter, so an order line job reference without an int
            // key throws here after the earlier fields have already been assigned.
            this.JobReference = soDetail.JobReference;
            this.LinkJournalRowEx = JournalRowExType.NoneRow;
            this.Quantity = 0;
            this.RowType = JrnlRowType.Normal;
            this.StockingQuantity = soDetail.StockingQuantity;
            this.StockingUnitPrice = soDetail.StockingUnitPrice;
            this.InventoryItemReference = soDetail.InventoryItemReference;
            this.UnitOfMeasureReference = soDetail.UnitOfMeasure;
            this.UnitPrice = soDetail.UnitPrice;

            // These two fields form the link that IsRelatedLine compares, so they must be written
            // together from the same sales order detail.
            MyEntity.LinkToAnotherTrx = soDetail.MyEntity.PostOrder;
            MyEntity.LinkToAnotherTrxIndex = soDetail.DistributionNumber;
        }
        
        /// <summary>
        ///		Reloads this entity from backing data store, if data store
        ///		is accesible.
        /// </summary>
        /// <returns><c>true</c> if object could be reloaded, <c>false</c> if reload failed</returns>
        public bool TryLoad()
        {
            SalesInvoiceSalesOrderLine refreshedObject;
            // Reports whether the factory can load a record with this line's key; the loaded
            // instance is not returned.
            return this.Context.Factories.SalesInvoiceSalesOrderLineFactory.TryLoad(this.Key, out refreshedObject);
        }

        /// <summary>
        /// Gets a unique identifier for the object.
        /// </summary>
        public Guid Guid()
        {
            // Reads the Guid carried by this entity's key.
            return Key.Guid;
        }

        /// <summary>
        /// Retrieves the SalesInvoice that this SalesInvoiceSalesOrderLine is associated with
        /// </summary>
        /// <returns>The SalesInvoice object this SalesInvoiceSalesOrderLine is associated with</returns>
        public SalesInvoice GetParentTransaction()
        {
            SalesInvoice parentTransaction = null;
            // Returns null, not an exception, when the parent invoice cannot be loaded through the
            // factory.
            if (this.Context.Factories.SalesInvoiceFactory.TryLoad(ParentTransactionReference, out parentTransaction))
            {
                return parentTransaction;
            }
            else return null;
        }

        internal bool IsRelatedLine(SalesOrderDetail soDetail)
        {
            // Both the linked order value and the distribution number must match; matching only
            // one of them is not enough.
            return (MyEntity.LinkToAnotherTrx == soDetail.MyEntity.PostOrder
                && MyEntity.LinkToAnotherTrxIndex == soDetail.DistributionNumber);
        }

        /// <remarks> 
        /// A line is used only when its quantity is not zero.
        /// </remarks>
        public override bool IsUsed
        {
            get
            {
                // For example, a line the base considers used but with Quantity 0 returns false
                // here.
                return base.IsUsed &&
                    Quantity != 0;
            }
        }

        /// <remarks> 
        /// Reports an error when the line's quantity is zero.
        /// </remarks>
        internal override void ValidateDetailIsUsed(ValidationProblemList problemList)
        {
            // A zero-quantity line yields exactly one error, on "Quantity", and returns early, so
            // the base checks are skipped for it.
            if (!IsUsed)
            {
                TransactionLineNotUsedProblem problem = 
                    new TransactionLineNotUsedProblem(ProblemSeverity.Error,
                    "Quantity", "Quantity can't be zero for this line.");
                problemList.Add(problem);
                return;
            }
            // Lines with a non-zero quantity still go through the base validation.
            base.ValidateDetailIsUsed(problemList);
        }
        #endregion ISalesInvoiceLineItem Members
	}
}
