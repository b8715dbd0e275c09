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
    /*lint -e1591 */
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(Sage.Zenvato.BusinessLogic.SalesInvoiceDetail))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(Sage.Zenvato.Domain.Factories.SalesInvoiceProposalLineFactory))]
    public class SalesInvoiceProposalLine : SalesInvoiceDetail, ISupportsJobs, ISalesInvoiceLineItem
    {
        /// <summary>
        /// Cached job reference. Null means it has not yet been built from the wrapped entity's
        /// JobRecordNumber.
        /// </summary>
        EntityReference<Job> m_job;
        #region ISupportsJobs Members

        //declare internal constructor
        /*lint -e578*/
        internal SalesInvoiceProposalLine(CompanyContext owningContext, Sage.Zenvato.BusinessLogic.SalesInvoiceDetail zenvatoEntity)
            : base(owningContext, zenvatoEntity)
        {
        }
        /*lint +e578*/
        /// <summary>
        /// Gets the key provided by the wrapped entity, represented as an EntityReference instance.
        /// </summary>
        public EntityReference<SalesInvoiceProposalLine> Key
        {
            get { return (EntityReference<SalesInvoiceProposalLine>)KeyAsBaseType; }
        }

        /// <summary>
        /// This method needs to be overridden in every wrapper class that provides the key field to the generic
        /// wrapper class constructor.
        /// </summary>
        /// <returns>The entity reference instance containing the primary key(s) for the wrapped entity.</returns>
        protected override EntityReference GenerateKeyFromWrappedEntity()
        {
            return EntityReference.Create<SalesInvoiceProposalLine>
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
                    // Notification runs only after the wrapped entity holds the new record number.
                    PostPropertySet("JobReference", value);
                }
            }
        }

        /// <summary>
        /// Provides a hook for releasing references to the underlying Zenvato entity so that the
        /// underlying OleDb connection can be closed.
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
        internal static string MapSalesInvoiceProposalLinePropertyPath(string propertyPath)
        {
            string wrappedPropertyPath = String.Empty;
            // Only the final property name of the path is matched. Other names are left to the
            // base detail mapping.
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
        internal static object TransformSalesInvoiceProposalLinePropertyValue(string propertyPath, object value)
        {
            object newValue = value;
            switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    // Filter values on Key must be entity references. A raw Guid throws.
                    if (value is EntityReference<SalesInvoiceProposalLine>)
                    {
                        KeyInfo<Guid> keyInfo = ((EntityReference<SalesInvoiceProposalLine>)value).GetKey<KeyInfo<Guid>>();
                        // A reference with no Guid key is passed on unchanged.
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
                    // A plain integer record number is rejected. Callers must pass an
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
        /// Key and JobReference filters pass through unchanged, because their values are converted
        /// by the transform method. Others go to the base detail.
        /// </summary>
        internal static FilterExpression TranslateSalesInvoiceProposalLinePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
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

        internal static SortExpression TranslateSalesInvoiceProposalLineSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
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
            // This maps in reverse, from business layer name to domain name. On a miss, retString
            // is null until the base mapping fills it.
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out retString))
                retString = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            return retString;
        }


        /// <summary>
        /// Determines if a property exists
        /// </summary>
        /// <param name="propertyName"> The property to check for </param>
        /// <returns> Indicates whether or not the property exists </returns>
        internal static bool DoesSalesInvoiceProposalLinePropertyExist(string propertyName)
        {
            // ContainsValue is used because the dictionary is keyed by wrapped names, while the
            // argument is a domain name.
            return (s_propertyToWrappedPropertyList.ContainsValue(propertyName) ||
                    SalesInvoiceDetail.DoesSalesInvoiceDetailPropertyExist(propertyName));
        }

        #endregion DataAcess Support Methods

        /// <summary>
        /// Copies appropriate fields for a proposal line item from a ProposalDetail
        /// </summary>
        /// <param name="propDetail">Prosalser detail line.</param>
        internal void CopyProposalDetailToSalesInvoiceProposalLine(ProposalDetail propDetail)
        {
            // Amount and Quantity start at zero. A copied line therefore fails the IsUsed check
            // until an amount is entered.
            this.AccountReference = propDetail.AccountReference;
            this.Amount = 0;
            this.Date = propDetail.Date;
            this.Description = propDetail.Description;
            // This goes through the JobReference setter, so a proposal job reference without an
            // Int32 key throws here.
            this.JobReference = propDetail.JobReference;
            // Marks the row as linked to a proposal. The two link fields set below identify the
            // source proposal detail.
            this.LinkJournalRowEx = JournalRowExType.ProposalRow;
            this.Quantity = 0;
            this.RowType = JrnlRowType.Normal;
            this.StockingQuantity = propDetail.StockingQuantity;
            this.StockingUnitPrice = propDetail.StockingUnitPrice;
            this.InventoryItemReference = propDetail.InventoryItemReference;
            this.UnitOfMeasureReference = propDetail.UnitOfMeasure;
            this.UnitPrice = propDetail.UnitPrice;
            this.MyEntity.LinkToAnotherTrx = propDetail.MyEntity.PostOrder; 
            this.MyEntity.LinkToAnotherTrxIndex = propDetail.DistributionNumber;
        }

        /// <summary>
        /// Attempts to load the object from the data store if it already exists.
        /// </summary>
        /// <returns>True if the object is successfully reloaded.</returns>
        public bool TryLoad()
        {
            // Only reports whether the key loads. The loaded instance is discarded and this line
            // is not refreshed.
            SalesInvoiceProposalLine refreshedEntity;
            return Context.Factories.SalesInvoiceProposalLineFactory.TryLoad(Key, out refreshedEntity);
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
        /// Returns true if detail line Amount is populated
        /// </summary>
        public override bool IsUsed 
        {
            // A zero Amount makes the line unused even when the base detail counts it as used.
            get { return base.IsUsed && Amount != 0.0m; }
        }

        internal override void ValidateDetailIsUsed(ValidationProblemList problemList)
        {
            if (!IsUsed)
            {
                // Reported as an error against the Amount field. The early return skips the base
                // checks, so this line gets only the one problem.
                TransactionLineNotUsedProblem problem = new TransactionLineNotUsedProblem(ProblemSeverity.Error, "Amount", 
                        "Amount can't be zero for this line.");
                problemList.Add(problem);
                return;
            }
            base.ValidateDetailIsUsed(problemList);
        }
    }
}
