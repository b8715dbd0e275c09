/*
 * Wraps a purchase invoice detail row as an invoice line that can be filled from a purchase order
 * line and can carry a job. The link to the order line is the pair LinkToAnotherTrx (the order's
 * post order) and LinkToAnotherTrxIndex (the order line's distribution number).
 * CopyPurchaseOrderDetailToPurchaseInvoiceOrderLine writes that pair, and IsRelatedLine matches on
 * it. The job link is held as JobRecordNumber on the wrapped row and cached as a reference. Static
 * mapping members handle Key and JobReference and pass every other property to
 * PurchaseInvoiceDetail.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using System.Collections.Generic;
using System.Linq;

using Sage.Zenvato;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.Common;

using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;

using Sage.Zenvato.Domain.Entities;
using Sage.Zenvato.Domain.Factories;
using Sage.Zenvato.Domain.Exceptions;
using Sage.Zenvato.Domain.Validations;

namespace Sage.Zenvato.Domain.Entities
{
    #region PurchaseInvoiceOrderLine - Domain Object
    /// <summary>
    /// The line is counted as used only when its Quantity is non-zero. Lines copied from an order
    /// start at zero quantity and amount, so they fail validation until a quantity is entered.
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass,
        typeof(Sage.Zenvato.BusinessLogic.PurchaseInvoiceDetail)),
    RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass,
        typeof(Sage.Zenvato.Domain.Factories.PurchaseInvoiceOrderLineFactory))]

    /// <summary>
    /// Represents a <see cref="PurchaseInvoiceOrderLine"/> object used in the <see cref="ISupportsPurchaseOrderLines"></see> interface.
    /// </summary>
    public class PurchaseInvoiceOrderLine : PurchaseInvoiceDetail, ISupportsJobs
    {
        #region members
        /// <summary>
        /// Cached job reference built lazily from JobRecordNumber and cleared on detach.
        /// </summary>
        private EntityReference<Job> m_job;
        #endregion

        internal PurchaseInvoiceOrderLine(CompanyContext owningContext, 
            Sage.Zenvato.BusinessLogic.PurchaseInvoiceDetail zenvatoEntity)
            : base(owningContext, zenvatoEntity)
        {
        }

        /// <summary>
        /// Gets the primary <see cref="EntityReference{PurchaseInvoiceOrderLine}"/> key of the
        /// <see cref="PurchaseInvoiceOrderLine"/> instance.
        /// </summary>
        public EntityReference<PurchaseInvoiceOrderLine> Key
        {
            get
            {
                return (EntityReference<PurchaseInvoiceOrderLine>)KeyAsBaseType;
            }
        }

        #region Entity Overrides
        protected override EntityReference GenerateKeyFromWrappedEntity()
        {
            // The key comes from the wrapped row's keys, so it identifies the stored detail
            // record.
            return EntityReference.Create<PurchaseInvoiceOrderLine>(WrappedEntity.GetKeys());
        }
        #endregion

        #region Properties
        internal Sage.Zenvato.BusinessLogic.PurchaseInvoiceDetail MyEntity
        {
            get { return (Sage.Zenvato.BusinessLogic.PurchaseInvoiceDetail)this.WrappedEntity; }
        }
        public EntityReference<Job> JobReference
        {
            get
            {
                // Built once from the stored record number and reused until a set or a detach
                // replaces it.
                if (m_job == null)
                {
                    m_job = EntityReference.Create<Job>(new KeyInfo<int>(
                        MyEntity.JobRecordNumber));
                }
                return m_job;
            }
            set
            {
                // The getter runs first and loads the cache, so setting an equal reference does
                // nothing.
                if (JobReference != value)
                {
                    // Null or empty writes record number 0. A non-empty reference without an int
                    // key throws RecordNotFoundException and leaves the record number as it was.
                    if (value != null && value.IsEmpty == false)
                    {
                        KeyInfo<int> key = value.GetKey<KeyInfo<int>>();
                        if (null != key)
                            MyEntity.JobRecordNumber = key.Key;
                        else
                            throw new RecordNotFoundException(value.ToString(), "");
                    }
                    else
                        MyEntity.JobRecordNumber = 0;

                    m_job = value;
                    PostPropertySet("JobReference", value);
                }
            }
        }
        #endregion

        #region Protected Methods
        protected override void DetachFromDataSource()
        {
            //ensure references are reloaded after a save/check out
            this.m_job = null;
            // Only the job cache is dropped; JobRecordNumber on the wrapped row stays and is read
            // again on next access.
            base.DetachFromDataSource();
        }
        #endregion

        #region IPropertyMappable Members

        internal static string MapPurchaseInvoiceOrderLinePropertyPath(string propertyPath)
        {
            string bllMap = string.Empty;

            // Key maps to the GUID column and JobReference to JobRecordNumber; every other name
            // uses the base detail mapping.
            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    bllMap = "GUID";
                    break;
                case "JobReference":
                    bllMap = "JobRecordNumber";
                    break;
                default:
                    bllMap = PurchaseInvoiceDetail.MapPurchaseInvoiceDetailPropertyPath(propertyPath);
                    break;
            }
            return bllMap;
        }

        internal static object TransformPurchaseInvoiceOrderLinePropertyValue(string propertyPath, object value)
        {
            object bllValue = value;
            string domainPropertyName = GetPropertyNameFromPropertyPath(propertyPath);

            switch (domainPropertyName)
            {
                case "Key":
                    // Key filters need a reference of this line type, and its Guid key becomes the
                    // filter value. If it holds no Guid key, the value passes through unchanged.
                    if (value is EntityReference<PurchaseInvoiceOrderLine>)
                    {
                        KeyInfo<Guid> key = ((EntityReference<PurchaseInvoiceOrderLine>)value).GetKey<KeyInfo<Guid>>();
                        if (null != key)
                            bllValue = key.Key;
                    }
                    else
                        throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    break;
                case "JobReference":
                    // Job filters need an EntityReference<Job>, and its int key replaces the
                    // value. Any other value type throws ArgumentException.
                    if (value is EntityReference<Job>)
                    {
                        KeyInfo<int> key = ((EntityReference<Job>)value).GetKey<KeyInfo<int>>();
                        if (null != key)
                            bllValue = key.Key;
                    }
                    else
                        throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    break;
                default:
                    bllValue = PurchaseInvoiceDetail.TransformPurchaseInvoiceDetailPropertyValue(propertyPath, value);
                    break;
            }
            return bllValue;
        }

        internal static FilterExpression TranslatePurchaseInvoiceOrderLinePropertyFilterExpression(
            PropertyFilterExpression propExpr, string propertyPath)
        {
            FilterExpression newPropertyList = null;

            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    // Both cases return the expression as given; value conversion is left to
                    // TransformPurchaseInvoiceOrderLinePropertyValue.
                    newPropertyList = propExpr;
                    break;
                case "JobReference":
                    newPropertyList = propExpr;
                    break;
                default:
                    newPropertyList = PurchaseInvoiceDetail.TranslatePurchaseInvoiceDetailPropertyFilterExpression(
                        propExpr, propertyPath);
                    break;
            }

            return newPropertyList;
        }

        internal static SortExpression TranslatePurchaseInvoiceOrderLineSorter(string domainPropertyPath,
            string bllPropertyPath, bool isAscending)
        {
            SortExpression s = null;
            switch (GetPropertyNameFromPropertyPath(domainPropertyPath))
            {
                case "Key":
                    if (isAscending)
                        s = SortExpression.OrderByAscending(bllPropertyPath);
                    else
                        s = SortExpression.OrderByDescending(bllPropertyPath);
                    break;
                case "JobReference":
                    if (isAscending)
                        s = SortExpression.OrderByAscending(bllPropertyPath);
                    else
                        s = SortExpression.OrderByDescending(bllPropertyPath);
                    break;
                default:
                    s = PurchaseInvoiceDetail.TranslatePurchaseInvoiceDetailSorter(domainPropertyPath, bllPropertyPath, isAscending);
                    break;
            }
            return s;
        }

        /// <summary>
        /// The single entry maps wrapped JobRecordNumber to domain JobReference. Lookups use the
        /// key and existence checks use the value.
        /// </summary>
        private static Dictionary<string, string> s_propertyToWrappedPropertyList = 
            new Dictionary<string, string>
        {
            { "JobRecordNumber", "JobReference" }
        };

        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string domainPropertyName = string.Empty;
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out domainPropertyName))
                domainPropertyName = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            return domainPropertyName;
        }

        internal static bool DoesPurchaseInvoiceOrderLinePropertyExist(string propertyName)
        {
            return s_propertyToWrappedPropertyList.ContainsValue(propertyName) ||
                PurchaseInvoiceDetail.DoesPurchaseInvoiceDetailPropertyExist(propertyName);
        }

        #endregion

        #region Methods
        internal void CopyPurchaseOrderDetailToPurchaseInvoiceOrderLine(PurchaseOrderDetail poDetail)
        {
            // The line takes the order line's account, description, job, item, unit and stocking
            // values, but Amount and Quantity start at zero. LinkJournalRowEx is set to
            // PurchaseOrderRow.
            this.AccountReference = poDetail.AccountReference;
            this.Amount = decimal.Zero;
            this.Date = poDetail.Date;
            this.Description = poDetail.Description;
            this.JobReference = poDetail.JobReference;
            this.LinkJournalRowEx = JournalRowExType.PurchaseOrderRow;
            this.Quantity = decimal.Zero;
            this.RowType = JrnlRowType.Normal;
            this.StockingQuantity = poDetail.StockingQuantity;
            this.StockingUnitPrice = poDetail.StockingUnitPrice;
            this.InventoryItemReference = poDetail.InventoryItemReference;
            this.UnitOfMeasureReference = poDetail.UnitOfMeasure;
            this.UnitPrice = poDetail.UnitPrice;
            // Stores the order's post order and the order line's distribution number;
            // IsRelatedLine later compares this same pair.
            this.MyEntity.LinkToAnotherTrx = poDetail.MyEntity.PostOrder;
            this.MyEntity.LinkToAnotherTrxIndex = poDetail.DistributionNumber;
        }

        internal bool IsRelatedLine(PurchaseOrderDetail soDetail)
        {
            // Both fields must match. For example, post order 57 with distribution 3 matches only
            // the order line with distribution 3 in order 57.
            return this.MyEntity.LinkToAnotherTrx == soDetail.MyEntity.PostOrder &&
                this.MyEntity.LinkToAnotherTrxIndex == soDetail.DistributionNumber;
        }

        public override bool IsUsed
        {
            get
            {
                return base.IsUsed && (this.Quantity != 0);
            }
        }
        internal override void ValidateDetailIsUsed(ValidationProblemList problemList)
        {
            if (!this.IsUsed)
            {
                // An unused line is reported against Quantity. The base check runs only for used
                // lines.
                TransactionLineNotUsedProblem problem =
                    new TransactionLineNotUsedProblem(
                        ProblemSeverity.Error, "Quantity","Quantity can't be zero for this line.");
                problemList.Add(problem);
            }
            else
                base.ValidateDetailIsUsed(problemList);
        }
        #endregion
    }
    #endregion
}
