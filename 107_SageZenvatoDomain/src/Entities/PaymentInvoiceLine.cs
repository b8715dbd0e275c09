/*
 * Wraps a cash disbursement detail row as a payment line applied to one purchase invoice or vendor
 * credit memo. The line links to the invoice through the wrapped row's LinkToAnotherTrx field, and
 * may also link to a job. Its Amount is kept equal to AmountPaid plus DiscountAmount. The discount
 * is held on a separate discount detail row that stores it negated, and that row is reached
 * through the parent CashDisbursement when there is one. Static mapping members translate domain
 * property names, filter values and sorts to the wrapped row's fields, falling back to
 * CashDisbursementDetail for anything this line does not add.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using System.Collections.Generic;
using System.Linq;

using Sage.Zenvato;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataAccess;

using Sage.DALRONO.RALNONO.Framework;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;

using Sage.Zenvato.Domain.Entities;
using Sage.Zenvato.Domain.Factories;
using Sage.Zenvato.Domain.Exceptions;
using Sage.Zenvato.Domain.Validations;

namespace Sage.Zenvato.Domain.Entities
{
    #region PaymentInvoiceLine - Domain Object

    /// <summary>
    /// Represents a <see cref="PaymentInvoiceLine"/> object used in the <see cref="ISupportsPaymentInvoiceLines"></see> interface.
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass,
        typeof(Sage.Zenvato.BusinessLogic.CashDisbursementDetail)),
    RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass,
        typeof(Sage.Zenvato.Domain.Factories.PaymentInvoiceLineFactory))]
    public class PaymentInvoiceLine : CashDisbursementDetail, ISupportsJobs
    {
        #region members
        /// <summary>
        /// Cached invoice reference built lazily by InvoiceReference; it is cleared on detach so
        /// that it is rebuilt from LinkToAnotherTrx.
        /// </summary>
        private EntityReference m_invoiceReference;
        /// <summary>
        /// Cached job reference built lazily from JobRecordNumber and cleared on detach.
        /// </summary>
        private EntityReference<Job> m_job;
        #endregion

        internal PaymentInvoiceLine ( CompanyContext owningContext,
            Sage.Zenvato.BusinessLogic.CashDisbursementDetail zenvatoEntity) : base(owningContext, zenvatoEntity)
        {
        }

        public EntityReference<PaymentInvoiceLine> Key
        {
            get
            {
                return (EntityReference<PaymentInvoiceLine>)KeyAsBaseType;
            }
        }

        #region Entity Overrides
        protected override EntityReference GenerateKeyFromWrappedEntity()
        {
            // The key is built from the wrapped row's own keys, so it matches the stored record
            // rather than any domain value.
            return EntityReference.Create<PaymentInvoiceLine>(WrappedEntity.GetKeys());
        }
        #endregion

        #region Properties
        internal Sage.Zenvato.BusinessLogic.CashDisbursementDetail MyEntity
        {
            get { return (Sage.Zenvato.BusinessLogic.CashDisbursementDetail)this.WrappedEntity; }
        }
        public EntityReference<Job> JobReference
        {
            get
            {
                // The reference is built once from the stored record number and reused until a set
                // or a detach replaces it.
                if (m_job == null)
                {
                    m_job = EntityReference.Create<Job>(new KeyInfo<int>(
                        MyEntity.JobRecordNumber));
                }
                return m_job;
            }
            set
            {
                // Comparing against the getter forces the cache to load first, so setting a
                // reference equal to the stored one writes nothing and raises no change.
                if (JobReference != value)
                {
                    // A null or empty reference clears the link by writing record number 0. A
                    // non-empty reference that carries no int key is rejected with
                    // RecordNotFoundException, and the stored number is left unchanged.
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

                    // The cache is set to the caller's instance only after the record number is
                    // written, so a thrown exception leaves both unchanged.
                    m_job = value;
                    PostPropertySet("JobReference", value);
                }
            }
        }

        #endregion

        protected override void DetachFromDataSource()
        {
            //ensure references are reloaded after a save/check out
            this.m_invoiceReference = null; 
            // Only the cached references are dropped here; the wrapped row keeps its link fields,
            // and the getters rebuild from them.
            this.m_job = null;
            base.DetachFromDataSource();
        }

        #region IPropertyMappable Members

        internal static string MapPaymentInvoiceLinePropertyPath(string propertyPath)
        {
            string bllMap = string.Empty;

            // Maps each domain property this class adds to its wrapped column, for example
            // JobReference to JobRecordNumber. Any other name goes through the base detail
            // mapping.
            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    bllMap = "GUID";
                    break;
                case "InvoiceReference":
                    bllMap = "LinkToAnotherTrx";
                    break;
                case "JobReference":
                    bllMap = "JobRecordNumber";
                    break;
                default:
                    bllMap = CashDisbursementDetail.MapCashDisbursementDetailPropertyPath(propertyPath);
                    break;
            }
            return bllMap;
        }

        internal static object TransformPaymentInvoiceLinePropertyValue(string propertyPath, object value)
        {
            object bllValue = value;
            string domainPropertyName = GetPropertyNameFromPropertyPath(propertyPath);

            switch (domainPropertyName)
            {
                case "Key":
                    // Filters on Key must pass an EntityReference of this line type, and its Guid
                    // key becomes the stored value. If the reference holds no Guid key, the
                    // original value passes through unchanged.
                    if (value is EntityReference<PaymentInvoiceLine>)
                    {
                        KeyInfo<Guid> key = ((EntityReference<PaymentInvoiceLine>)value).GetKey<KeyInfo<Guid>>();
                        if (null != key)
                            bllValue = key.Key;
                    }
                    else
                        throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    break;
                case "InvoiceReference":
                    // Any EntityReference type is accepted here, not only invoice or credit memo
                    // references; its int key is used as the LinkToAnotherTrx value.
                    if (value is EntityReference)
                    {
                        KeyInfo<int> key = ((EntityReference)value).GetKey<KeyInfo<int>>();
                        if (null != key)
                            bllValue = key.Key;
                    }
                    else
                        throw new ArgumentException(string.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    break;
                case "JobReference":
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
                    bllValue = CashDisbursementDetail.TransformCashDisbursementDetailPropertyValue(propertyPath, value);
                    break;
            }
            return bllValue;
        }

        internal static FilterExpression TranslatePaymentInvoiceLinePropertyFilterExpression(
            PropertyFilterExpression propExpr, string propertyPath)
        {
            FilterExpression newPropertyList = null;

            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    // Reference filters need no rewriting because
                    // TransformPaymentInvoiceLinePropertyValue turns their values into keys.
                    newPropertyList = propExpr;
                    break;
                case "InvoiceReference":
                case "JobReference":
                    newPropertyList = propExpr;
                    break;
                default:
                    newPropertyList = CashDisbursementDetail.TranslateCashDisbursementDetailPropertyFilterExpression(
                        propExpr, propertyPath);
                    break;
            }

            return newPropertyList;
        }

        internal static SortExpression TranslatePaymentInvoiceLineSorter(string domainPropertyPath,
            string bllPropertyPath, bool isAscending)
        {
            SortExpression s = null;
            switch (GetPropertyNameFromPropertyPath(domainPropertyPath))
            {
                case "Key":
                    // Reference sorts order by the raw stored key column named in bllPropertyPath.
                    if (isAscending)
                        s = SortExpression.OrderByAscending(bllPropertyPath);
                    else
                        s = SortExpression.OrderByDescending(bllPropertyPath);
                    break;
                case "InvoiceReference":
                case "JobReference":
                    if (isAscending)
                        s = SortExpression.OrderByAscending(bllPropertyPath);
                    else
                        s = SortExpression.OrderByDescending(bllPropertyPath);
                    break;
                default:
                    s = CashDisbursementDetail.TranslateCashDisbursementDetailSorter(domainPropertyPath, bllPropertyPath, isAscending);
                    break;
            }
            return s;
        }

        /// <summary>
        /// Keys are wrapped property names and values are domain property names, for example
        /// LinkToAnotherTrx maps to InvoiceReference. Lookups therefore run from the wrapped side,
        /// and existence checks search the values.
        /// </summary>
        private static Dictionary<string, string> s_propertyToWrappedPropertyList = 
            new Dictionary<string, string>
        {
            { "NOMAPPING_AmountPaid", "AmountPaid"},
            { "DiscountAccountReference", "DiscountAccountReference"},
            { "Amount", "DiscountAmount" },
            { "LinkToAnotherTrx", "InvoiceReference" },
            { "JobRecordNumber", "JobReference" }
        };

        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string domainPropertyName = string.Empty;
            // A wrapped name missing from the local table is resolved by the base detail class.
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out domainPropertyName))
                domainPropertyName = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            return domainPropertyName;
        }

        internal static bool DoesPaymentInvoiceLinePropertyExist(string propertyName)
        {
            // Because this checks values, the domain names AmountPaid, DiscountAmount and the
            // others in the table count as existing on this line.
            return s_propertyToWrappedPropertyList.ContainsValue(propertyName) ||
                CashDisbursementDetail.DoesCashDisbursementDetailPropertyExist(propertyName);
        }

        #endregion

        #region Methods
        public void CopyFromInvoiceDetail(AccountingInvoice referencedInvoice)
        {
            // Sets up the line as an invoice row that points back to the invoice's post order, at
            // index 0. LinkJournalRowEx records whether the source is a purchase invoice
            // (PurchaseEx) or a credit memo, and that value later decides which reference type
            // InvoiceReference builds.
            this.RowType = JrnlRowType.Normal;
            this.JournalRowEx = JournalRowExType.CashDisbursementInvoiceRow;
            this.LinkJournalRowEx = 
                (referencedInvoice.MyEntity.JournalEx == JournalExType.PurchaseEx) ?
                JournalRowExType.PurchaseInvoicePurchasesRow : JournalRowExType.VendorCreditMemoPurchasesRow;
            this.MyEntity.LinkToAnotherTrx = referencedInvoice.MyEntity.PostOrder;
            this.MyEntity.LinkToOtherTrxIndex = 0;
            this.MyEntity.InvNumForThisTrx = referencedInvoice.ReferenceNumber;
            this.AccountReference = referencedInvoice.AccountReference;
            this.Date = referencedInvoice.Date;
            this.Quantity = decimal.Zero;
            this.Description = string.Empty;
            // Fields that make no sense on a payment line are cleared. Setting JobReference to
            // null writes record number 0.
            this.JobReference = null;
            this.InventoryItemReference = null;
            this.UnitPrice = decimal.Zero;
            this.UnitOfMeasure = null;
        }
        public void CopyToDiscountLine(CashDisbursementDetail discountLine)
        {
            // Takes discountLine as this line's discount detail, then copies the invoice link, row
            // numbering and date onto it so that both rows stay paired. The discount row is marked
            // Discount with no journal row extras.
            this.CashDisbursementDiscountDetail = discountLine;
            discountLine.Date = this.Date;
            discountLine.MyEntity.LinkToAnotherTrx = this.MyEntity.LinkToAnotherTrx;
            discountLine.MyEntity.LinkToOtherTrxIndex = this.MyEntity.LinkToOtherTrxIndex;
            discountLine.MyEntity.InvNumForThisTrx = this.MyEntity.InvNumForThisTrx;
            discountLine.DistributionNumber = this.DistributionNumber;
            discountLine.RowNumber = this.RowNumber;
            discountLine.RowType = JrnlRowType.Discount;
            discountLine.JournalRowEx = JournalRowExType.NoneRow;
            discountLine.LinkJournalRowEx = JournalRowExType.NoneRow;
            discountLine.Quantity = decimal.Zero;
            discountLine.Description = string.Empty;
            // The job is cleared only if the discount line supports jobs.
            ISupportsJobs jobs = discountLine as ISupportsJobs;
            if (jobs != null)
                jobs.JobReference = null;
            discountLine.InventoryItemReference = null;
            discountLine.UnitPrice = decimal.Zero;
            discountLine.UnitOfMeasure = null;
        }
        private void FindOrCreateDiscountDetail()
        {
            // The wrapped row finds or creates its own discount row. A new domain wrapper is made
            // on each call, and CopyToDiscountLine re-syncs its link fields each time.
            this.CopyToDiscountLine(new CashDisbursementDetail(this.Context, 
                this.MyEntity.FindOrCreateDiscountDetail()));
        }

        private void SetInvNumForThisTrx()
        {
            string invoiceNumber = string.Empty;
            // The invoice number comes from the linked transaction's Reference, loaded by the
            // LinkToAnotherTrx post order. Without a reference the number is set to an empty
            // string.
            if (this.InvoiceReference != null)
            {
                MiniTransaction miniTrx = new MiniTransaction();
                miniTrx.Load(new KeyInfo<int>(this.MyEntity.LinkToAnotherTrx));
                invoiceNumber = miniTrx.Reference;
            }
            this.MyEntity.InvNumForThisTrx = invoiceNumber;
        }
        /// <summary>
        /// Calculate Receipt Discount at the line/invoice level
        /// </summary>
        public decimal CalculateDiscountAmount(decimal payment)
        {
            decimal returnValue = 0;
            // The discount is offered only if the parent payment's date is on or before the
            // invoice discount date, and the payment then settles the invoice. Example: amount due
            // 100 and invoice discount 2; a payment of 98 gives 100 - 2 - 98 = 0 <= 0, so 2 is
            // returned. A payment of 90 gives 8 > 0, so 0 is returned.
            CashDisbursement parentCD = this.Parent as CashDisbursement;
            PurchaseInvoice pi = this.Context.Factories.PurchaseInvoiceFactory.Load(this.InvoiceReference);
            if (parentCD.Date <= pi.DiscountDate)
            {
                //Checking new date with invoice discount date
                // Coolection will include information about modified record as well
                decimal originalAmt = pi.AmountDue;
                CashDisbursement prevReceipt = null;
                // When editing an existing payment, what this payment previously applied to the
                // same invoice is added back to the amount due, so the check sees the balance as it
                // stood before this payment.
                if (parentCD.IsAdded == false)
                {
                    prevReceipt =
                        this.Context.Factories.CashDisbursementFactory.Create(parentCD.MyEntity.Original);
                }
                if (prevReceipt != null)
                {
                    // Finds the line in the original payment that applied to the same invoice by
                    // comparing invoice references; its Amount is added back to the amount due.
                    PaymentInvoiceLine pail = prevReceipt.AppliesToInvoiceLines.FirstOrDefault(x => this.InvoiceReference.Equals(x.InvoiceReference));
                    if (pail != null)
                    {
                        originalAmt = originalAmt + pail.Amount;
                    }
                }
                // An invoice already fully paid (amount due zero or less) never gets a discount.
                if (originalAmt > decimal.Zero && originalAmt - pi.DiscountAmount - payment <= decimal.Zero)
                {
                    returnValue = pi.DiscountAmount;
                }
            }
            return returnValue;
        }

        internal override void PreSave()
        {
            // The invoice number must be refreshed before the base save so that the stored row
            // carries the current linked reference.
            this.SetInvNumForThisTrx();
            base.PreSave();
        }
        public override bool IsUsed
        {
            get
            {
                // A payment line counts as used only if its Amount is non-zero, in addition to the
                // base checks.
                return base.IsUsed && (this.Amount != 0);
            }
        }
        internal override void ValidateDetailIsUsed(ValidationProblemList problemList)
        {
            if (!this.IsUsed)
            {
                // An unused line is reported against Amount. The base check then runs only for
                // used lines.
                TransactionLineNotUsedProblem problem =
                    new TransactionLineNotUsedProblem(
                        ProblemSeverity.Error, "Amount", "Receipt Amount can't be zero for this line.");
                problemList.Add(problem);
            }
            else
                base.ValidateDetailIsUsed(problemList);
        }
        protected override void OnPropertyChanged(string propertyName)
        {
            // Keeps the invariant Amount = AmountPaid + DiscountAmount after either part changes.
            // For example, AmountPaid 98 and DiscountAmount 2 set Amount to 100.
            base.OnPropertyChanged(propertyName);
            switch (propertyName)
            {
                case "DiscountAmount":
                case "AmountPaid":
                    this.Amount = this.AmountPaid + this.DiscountAmount;
                    break;
            }
        }

        protected override bool ValidateInternal(ValidationProblemList problemList)
        {
            // Reports an error when the Amount invariant does not hold. This can happen if Amount
            // was set directly.
            if (this.Amount != this.DiscountAmount + this.AmountPaid)
                problemList.Add(new ValueConstraintProblem(ProblemSeverity.Error, "Amount",
                    "Amount must equal DiscountAmount plus AmountPaid"));
            return base.ValidateInternal(problemList);
        }
        #endregion

        #region Properties
        //receipt discount cash disbursement detail
        internal CashDisbursementDetail CashDisbursementDiscountDetail
        {
            get;
            set;
        }
        /// <summary>
        /// Null means AmountPaid has not been set or derived yet.
        /// </summary>
        internal decimal? AmountPaidInternal
        {
            get;
            set;
        }
        public decimal AmountPaid
        {
            get
            {
                // On first read AmountPaid is derived as Amount minus DiscountAmount. For example,
                // Amount 100 and discount 2 give 98, which is then cached.
                if (AmountPaidInternal == null)
                    AmountPaidInternal = this.Amount - this.DiscountAmount;
                return this.AmountPaidInternal.Value;
            }
            set
            {
                try
                {
                    // While the cached value is null any value counts as a change.
                    // OnPropertyChanged then recomputes Amount from the new value.
                    if (this.AmountPaidInternal != value)
                    {
                        this.AmountPaidInternal = value;
                        PostPropertySet("AmountPaid", value);
                    }
                }
                catch (Exception e)
                {
                    // Any failure, including one from the change notification, is rethrown through
                    // ExceptionTranslator as a domain exception.
                    throw ExceptionTranslator.TranslateDomainException(this, e);
                }
            }
        }
        public decimal DiscountAmount
        {
            get
            {
                // With no parent payment the line finds or creates its own discount row. Otherwise
                // the parent is asked to prepare its invoice lines, which is expected to attach
                // the discount detail.
                if (this.CashDisbursementDiscountDetail == null)
                {
                    CashDisbursement parentCD = this.Parent as CashDisbursement;
                    if (parentCD == null)
                        this.FindOrCreateDiscountDetail();
                    else
                        parentCD.PrepareApplyToInvoiceLines();
                }

                // The discount row stores the discount as a negative amount, so its Amount of -2
                // reads back as a discount of 2. Without a discount row the discount is 0.
                if (this.CashDisbursementDiscountDetail != null)
                    return -this.CashDisbursementDiscountDetail.Amount;
                else
                    return 0m;
            }
            set
            {
                // Reading DiscountAmount may itself create or prepare the discount row before the
                // comparison.
                if (value != this.DiscountAmount)
                {
                    CashDisbursement parentCD = this.Parent as CashDisbursement;
                    if (parentCD == null)
                    {
                        // Without a parent payment the value is written negated onto this line's
                        // own discount row. With one, the parent applies the change.
                        this.FindOrCreateDiscountDetail();
                        this.CashDisbursementDiscountDetail.Amount = -value;
                    }
                    else
                        parentCD.ChangeDiscountAmount(this, value);

                    this.PostPropertySet("DiscountAmount", value);
                }
            }
        }
        public EntityReference<Account> DiscountAccountReference
        {
            get
            {
                // With a parent payment and no discount row, the parent's discount account is
                // returned and no row is created.
                if (this.CashDisbursementDiscountDetail == null)
                {
                    CashDisbursement parentCD = this.Parent as CashDisbursement;
                    if (parentCD == null)
                        this.FindOrCreateDiscountDetail();
                    else
                        return parentCD.DiscountAccountReference;
                }

                return CashDisbursementDiscountDetail.AccountReference;
            }
            internal set
            {
                if (value != this.DiscountAccountReference)
                {
                    // A discount row is created here only under a parent payment. Without a parent
                    // the getter called above has already created it.
                    if (CashDisbursementDiscountDetail == null && this.Parent is CashDisbursement)
                    {
                        this.FindOrCreateDiscountDetail();
                    }
                    if (this.CashDisbursementDiscountDetail != null)
                    {
                        this.CashDisbursementDiscountDetail.AccountReference = value;
                        PostPropertySet("DiscountAccountReference", value);
                    }
                }
            }
        }
        public EntityReference InvoiceReference
        {
            get
            {
                if (this.m_invoiceReference == null)
                {
                    // The reference type is chosen from LinkJournalRowEx, and its int key is the
                    // stored LinkToAnotherTrx post order.
                    if (this.MyEntity.LinkJournalRowEx == JournalRowExType.VendorCreditMemoPurchasesRow)
                    {
                        this.m_invoiceReference = EntityReference.Create<PurchaseInvoice>(
                                new KeyInfo<int>(this.MyEntity.LinkToAnotherTrx));
                    }
                    else
                    {
                        this.m_invoiceReference = EntityReference.Create<VendorCreditMemo>(
                                new KeyInfo<int>(this.MyEntity.LinkToAnotherTrx));
                    }
                }
                return this.m_invoiceReference;
            }
            set
            {
                if (InvoiceReference != value)
                {
                    // Only purchase invoice or vendor credit memo references, or null, are
                    // accepted. Any other reference type throws TypeMismatchException before any
                    // field changes.
                    if (value != null && !(value is EntityReference<PurchaseInvoice>) && !(value is EntityReference<VendorCreditMemo>))
                    {
                        throw new TypeMismatchException("EntityReference is not the same type nor subclassed from PurchaseInvoice or VendorCreditMemo");
                    }
                    // Null or empty clears the link to 0. A reference without an int key throws
                    // ArgumentException and leaves the link unchanged.
                    if (value != null && value.IsEmpty == false)
                    {
                        KeyInfo<int> key = value.GetKey<KeyInfo<int>>();
                        if (null != key)
                            MyEntity.LinkToAnotherTrx = key.Key;
                        else
                            throw new ArgumentException(
                                "The given InvoiceReference is not a valid EntityReference<PurchaseInvoice> or EntityReference<VendorCreditMemo>.");
                    }
                    else
                        MyEntity.LinkToAnotherTrx = 0;

                    m_invoiceReference = value;
                    PostPropertySet("InvoiceReferene", value);
                }
            }
        }
        #endregion
    }
    #endregion
}
