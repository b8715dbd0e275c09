using System;
using System.Collections.Generic;
using Sage.Zenvato.Domain.Exceptions;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Domain.Validations;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using System.Linq;
using Sage.Zenvato.Domain.Factories;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;

namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// Represents the ReceiptInvoiceLine entity as a public domain object.
    /// <para />
    /// This class exposes its wrapped entity as Sage.Zenvato.BusinessLogic.CashReceiptDetail
    /// </summary>
    [RelatedFrameworkTypesAttribute(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(Zenvato.BusinessLogic.CashReceiptDetail))]
    [RelatedFrameworkTypesAttribute(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(ReceiptInvoiceLineFactory))]
    public class ReceiptInvoiceLine : CashReceiptDetail, ISupportsJobs
    {
        private EntityReference m_invoiceReference;
        private EntityReference<Job> m_job;

        #region Constructors
        /// <summary>
        /// Creates a domain entity instance wrapping the given Zenvato business logic entity.
        /// </summary>
        /// <param name="owningContext">The company context owning this domain entity.</param>
        /// <param name="zenvatoEntity">Zenvato cash receipt detail type.</param>
        internal ReceiptInvoiceLine(CompanyContext owningContext, Zenvato.BusinessLogic.CashReceiptDetail zenvatoEntity)
            : base(owningContext, zenvatoEntity)
        {
        }
        #endregion Constructors

        /// <summary>
        /// Gets the key of this domain entity instance.
        /// </summary>
        /// <value>An entity reference containing the key.</value>
        /// <exception cref="IndeterminateEntityReferenceException">If the key
        /// has not been set, or a default instance created because the key
        /// could not be found.</exception>
        public new EntityReference<ReceiptInvoiceLine> Key
        {
            get { return (EntityReference<ReceiptInvoiceLine>)KeyAsBaseType; }
        }

        /// <summary>
        /// Extends the base implementation to create an EntityReference object to hold
        /// the key of this entity based on the key of the wrapped entity's key.
        /// <para />
        /// Must be overridden by domain entity subclasses.
        /// </summary>
        /// <returns>An EntityReference containing the value of the wrapped entity's key.</returns>
        override protected EntityReference GenerateKeyFromWrappedEntity()
        {
            return EntityReference.Create<ReceiptInvoiceLine>(WrappedEntity.GetKeys());
        }

        /// <summary>
        /// Gets the underlying Zenvato business logic entity for the type Sage.Zenvato.BusinessLogic.CashReceiptDetail,
        /// that is wrapped by this domain entity instance.
        /// </summary>
        internal new Zenvato.BusinessLogic.CashReceiptDetail MyEntity
        {
            get { return (Zenvato.BusinessLogic.CashReceiptDetail)WrappedEntity; }
        }

        #region Public Properties
        /// <summary>
        /// Gets or sets a reference to the job, if any, with which this line item is associated.
        /// <para />
        /// If non-null, the reference refers to an instance of Sage.Zenvato.BusinessLogic.Job.
        /// </summary>
        public EntityReference<Job> JobReference
        {
            get
            {
                if (m_job == null)
                {
                    // The job reference is built lazily from JobRecordNumber. DetachFromDataSource
                    // clears it so it is rebuilt from the stored number.
                    m_job = EntityReference.Create<Job>(new KeyInfo<Int32>(MyEntity.JobRecordNumber));
                }
                return m_job;
            }

            set
            {
                // Equal references are skipped, so no change notification is raised.
                if (JobReference != value)
                {
                    if (value != null && !value.IsEmpty)
                    {
                        KeyInfo<Int32> key = value.GetKey<KeyInfo<Int32>>();
                        if (null != key)
                        {
                            MyEntity.JobRecordNumber = key.Key;
                        }
                        else
                        {
                            // A non-empty reference without an integer key cannot be stored as a
                            // job number.
                            throw new RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else
                    {
                        // A null or empty reference stores zero, meaning no job.
                        MyEntity.JobRecordNumber = 0;
                    }

                    m_job = value;
                    PostPropertySet("JobReference", value);
                }
            }
        }

        /// <summary>
        /// Extends the base implementation to force lazy loading of the sales invoice line item and job references when the
        /// domain entity is detached from the BLL instance.
        /// </summary>
        protected override void DetachFromDataSource()
        {
            // Lazy-load sales invoice reference and job references when detaching from wrapped BLL entity
            m_invoiceReference = null;
            // Cached references would go stale once detached, so they are cleared and rebuilt
            // lazily from the record fields.
            m_job = null;
            base.DetachFromDataSource();
        }
        #endregion Public Properties
        #region Internal Helper Methods
        /// <summary>
        /// Map domain entity property to consituent business logic entity property to be used with query and filter constructs.
        /// </summary>
        /// <param name="propertyPath">The dot-separated list of referenced properties that mark the precise property of the domain entity to be mapped.</param>
        /// <returns>A dot-separated list of the consituent business logic entity properties that map to the domain entity property.</returns>
        internal static string MapReceiptInvoiceLinePropertyPath(string propertyPath)
        {
            string modifiedPropertyName = string.Empty;

            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                // Keys map to the wrapped GUID column, and references map to their integer link
                // fields. Anything else falls back to the CashReceiptDetail mapping.
                case "Key":
                    modifiedPropertyName = "GUID";
                    break;
                case "InvoiceReference":
                    modifiedPropertyName = "LinkToAnotherTrx";
                    break;
                case "JobReference":
                    modifiedPropertyName = "JobRecordNumber";
                    break;
                default:
                    modifiedPropertyName = CashReceiptDetail.MapCashReceiptDetailPropertyPath(propertyPath);
                    break;
            }

            return modifiedPropertyName;
        }

        internal static object TransformReceiptInvoiceLinePropertyValue(string propertyPath, object value)
        {
            object modifiedValue = value;

            string propertyName = GetPropertyNameFromPropertyPath(propertyPath);
            switch (propertyName)
            {
                case "Key":
                    // Key filters need the reference's GUID. A non-reference value is rejected,
                    // and a reference without a GUID key passes through unchanged.
                    if (value is EntityReference<ReceiptInvoiceLine>)
                    {
                        KeyInfo<Guid> key = ((EntityReference<ReceiptInvoiceLine>)value).GetKey<KeyInfo<Guid>>();
                        if (null != key)
                        {
                            modifiedValue = key.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(String.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                    }
                    break;
                case "InvoiceReference":
                    {
                        // Invoice filters accept any EntityReference type, since the link can
                        // point to an invoice, a credit memo or an advance receipt.
                        if (value is EntityReference)
                        {
                            KeyInfo<Int32> key = ((EntityReference)value).GetKey<KeyInfo<Int32>>();
                            if (null != key)
                            {
                                modifiedValue = key.Key;
                            }
                        }
                        else
                        {
                            throw new ArgumentException(String.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                        }
                    }
                    break;
                case "JobReference":
                    {
                        if (value is EntityReference<Job>)
                        {
                            KeyInfo<Int32> key = ((EntityReference<Job>)value).GetKey<KeyInfo<Int32>>();
                            if (null != key)
                            {
                                modifiedValue = key.Key;
                            }
                        }
                        else
                        {
                            throw new ArgumentException(String.Format("Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'", propertyPath));
                        }
                    }
                    break;
                default:
                    modifiedValue = CashReceiptDetail.TransformCashReceiptDetailPropertyValue(propertyPath, value);
                    break;
            }
            return modifiedValue;
        }

        internal static FilterExpression TranslateReceiptInvoiceLinePropertyFilterExpression(PropertyFilterExpression propExpr, string propertyPath)
        {
            FilterExpression modifiedPropExpr = null;

            switch (GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    modifiedPropExpr = propExpr;
                    break;
                case "InvoiceReference":
                case "JobReference":
                    // These are EntityReference types, for which
                    // a generalized BLL expression would have already
                    // been converted to a domain expr with EntityReference<T>.
                    // Or the PropertyValue is already stored as the appropriate key.
                    // Use without modification.
                    modifiedPropExpr = propExpr;
                    break;
                default:
                    modifiedPropExpr = CashReceiptDetail.TranslateCashReceiptDetailPropertyFilterExpression(propExpr, propertyPath);
                    break;
            }

            return modifiedPropExpr;

        }

        /// <summary>
        /// Translate from domain to BLL domain per property and order specified.
        /// </summary>
        /// <param name="domainPropertyPath">The domain property path to sort.</param>
        /// <param name="bllPropertyPath">The mapped wrapped entity property path.</param>
        /// <param name="isAscending">The sort order.</param>
        /// <returns>The sort expression to use for data access querying.</returns>
        internal static SortExpression TranslateReceiptInvoiceLineSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
            SortExpression modifiedSortExpr = null;
            switch (GetPropertyNameFromPropertyPath(domainPropertyPath))
            {
                case "Key":
                    modifiedSortExpr = isAscending ? SortExpression.OrderByAscending(bllPropertyPath) : SortExpression.OrderByDescending(bllPropertyPath);
                    break;
                case "InvoiceReference":
                case "JobReference":
                    modifiedSortExpr = isAscending ? SortExpression.OrderByAscending(bllPropertyPath) : SortExpression.OrderByDescending(bllPropertyPath);
                    break;
                default:
                    modifiedSortExpr = CashReceiptDetail.TranslateCashReceiptDetailSorter(domainPropertyPath, bllPropertyPath, isAscending);
                    break;
            }

            return modifiedSortExpr;
        }

        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            string internalPropertyName = string.Empty;
            // The dictionary is keyed by wrapped name and holds domain names. Names not found fall
            // back to the base map.
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out internalPropertyName))
            {
                internalPropertyName = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }

            return internalPropertyName;
        }

        internal static bool DoesReceiptInvoiceLinePropertyExist(string propertyName)
        {
            // This checks the domain-side names, the dictionary values, and not the keys.
            return (s_propertyToWrappedPropertyList.ContainsValue(propertyName) || CashReceiptDetail.DoesCashReceiptDetailPropertyExist(propertyName));
        }
        #endregion Helper Methods

        #region Public Methods
        /// <summary>
        /// Copies data from passed in Invoice detail.
        /// </summary>
        /// <param name="referencedInvoice">The sales invoice or cust credit memo.</param>
        public void CopyFromInvoiceDetail(AccountingInvoice referencedInvoice)
        {
            // We need to explicitly set these here because they are not reset otherwise.
            this.RowType = Zenvato.DataTypes.JrnlRowType.Normal;
            // These values identify the row as a cash receipt invoice detail. They are set
            // explicitly because nothing else resets them when a line is reused.
            this.JournalRowEx = Zenvato.DataTypes.JournalRowExType.CashReceiptInvoiceRow;
            // Linking to another Cust Credit Memo, use detail type 13, else 9
            this.LinkJournalRowEx = referencedInvoice.MyEntity.JournalEx == Zenvato.DataTypes.JournalExType.CustomerCreditMemoEx ? Zenvato.DataTypes.JournalRowExType.CustomerCreditMemoSalesRow : Zenvato.DataTypes.JournalRowExType.SalesInvoiceSalesRow;
            // The link is keyed by the invoice's PostOrder, the same integer key InvoiceReference
            // reads back.
            this.MyEntity.LinkToAnotherTrx = referencedInvoice.MyEntity.PostOrder;
            this.MyEntity.LinkToOtherTrxIndex = 0;
            MyEntity.InvNumForThisTrx = referencedInvoice.ReferenceNumber;
            this.AccountReference = referencedInvoice.AccountReference;
            this.Date = referencedInvoice.Date;
            this.Quantity = Decimal.Zero;
            this.Description = string.Empty;
            // Item, job, quantity, price and unit are cleared because an invoice application line
            // carries money only.
            this.JobReference = null;
            this.InventoryItemReference = null;
            this.UnitPrice = Decimal.Zero;
            this.UnitOfMeasure = null;
        }

        /// <summary>
        /// Copies data to discount line.
        /// </summary>
        /// <param name="discountLine">The discount line to be copied to.</param>
        public void CopyToDiscountLine(CashReceiptDetail discountLine)
        {
            // This must be stored first, since later reads of DiscountAmount and
            // DiscountAccountReference rely on it.
            CashReceiptDiscountDetail = discountLine;
            discountLine.Date = this.Date;
            // The discount row copies this line's link, row and distribution numbers so it stays
            // paired with the same invoice.
            discountLine.MyEntity.LinkToAnotherTrx = this.MyEntity.LinkToAnotherTrx;
            discountLine.MyEntity.LinkToOtherTrxIndex = this.MyEntity.LinkToOtherTrxIndex;
            discountLine.MyEntity.InvNumForThisTrx = this.MyEntity.InvNumForThisTrx;
            discountLine.DistributionNumber = this.DistributionNumber;
            discountLine.RowNumber = this.RowNumber;
            // We need to explicitly set these here because they are not reset otherwise.
            discountLine.RowType = Zenvato.DataTypes.JrnlRowType.Discount;
            discountLine.JournalRowEx = Zenvato.DataTypes.JournalRowExType.NoneRow;
            discountLine.LinkJournalRowEx = Zenvato.DataTypes.JournalRowExType.NoneRow;

            discountLine.Quantity = Decimal.Zero;
            discountLine.Description = string.Empty;
            // Not every detail type supports jobs, so the job is cleared only where it exists.
            ISupportsJobs discountLineWithJobs = discountLine as ISupportsJobs;
            if (discountLineWithJobs != null)
            {
                discountLineWithJobs.JobReference = null;
            }
            discountLine.InventoryItemReference = null;
            discountLine.UnitPrice = Decimal.Zero;
            discountLine.UnitOfMeasure = null;
        }

        /// <summary>
        /// Finds the exisitng discount detail if it exists or creates a new discount detail line.
        /// </summary>
        private void FindOrCreateDiscountDetail()
        {
            // Lets the wrapped entity pick the existing discount row or make a new one;
            // CopyToDiscountLine then stores it in CashReceiptDiscountDetail, so DiscountAmount
            // and DiscountAccountReference stop searching after the first call.
            Zenvato.BusinessLogic.CashReceiptDetail discountDetailBllEntity = MyEntity.FindOrCreateDiscountDetail();
            CopyToDiscountLine(new CashReceiptDetail(Context, discountDetailBllEntity));
        }

        /// <summary>
        /// Sets the InvNumForThisTrx.
        /// </summary>
        private void SetInvNumForThisTrx()
        {
            string invNumForThisTrx = string.Empty;
            if (InvoiceReference != null)
            {
                // The invoice number is reloaded from the linked transaction on every save, so it
                // follows the current link. When no invoice is linked, it is cleared to an empty
                // string.
                Zenvato.BusinessLogic.MiniTransaction referencedTrx = new Zenvato.BusinessLogic.MiniTransaction();
                referencedTrx.Load(new KeyInfo<Int32>(this.MyEntity.LinkToAnotherTrx));
                invNumForThisTrx = referencedTrx.Reference;
            }
            MyEntity.InvNumForThisTrx = invNumForThisTrx;
        }

        /// <summary>
        /// Calculates the discount for the specific invoice.
        /// </summary>
        /// <param name="payment">The payment made towards the invoice or credit memo.</param>
        /// <returns>The discount amount.</returns>
        public decimal CalculateDiscountAmount(decimal payment)
        {
            decimal? discountAmount = new decimal?();
            var cashReceipt = Parent as CashReceipt;
            var invoice = Context.Factories.SalesInvoiceFactory.Load(InvoiceReference);

            // Discount is only applicable if the receipt date is the within the discount period.
            if (cashReceipt.Date <= invoice.DiscountDate)
            {
                decimal amountDue = invoice.AmountDue;
                CashReceipt priorReceipt = null;
                // If the receipt has been saved, the prior receipt is the same one made before,
                // otherwise is the prior saved version of cash receipt.
                if (!cashReceipt.IsAdded)
                {
                    // if the cash receipt exists in the database then we need to make sure
                    // the prior cash receipt is used in our pruning calculation.
                    priorReceipt = Context.Factories.CashReceiptFactory.Create(cashReceipt.MyEntity.Original);
                }
                if (priorReceipt != null)
                {
                    // If the prior receipt doesn't have this invoice, skip the arithmetic.
                    ReceiptInvoiceLine priorLine = priorReceipt.ApplyToInvoiceLines.FirstOrDefault(x => InvoiceReference.Equals(x.InvoiceReference));
                    if (priorLine != null)
                    {
                        // The invoice's amount due already includes what the saved receipt
                        // applied, so it is added back here. Otherwise, editing a saved receipt
                        // would see the invoice as already paid and lose the discount.
                        amountDue += priorLine.Amount;
                    }
                }
                // The discount is granted only when something is still owed and this payment plus
                // the invoice discount clears it. For example, 100 due with a 2 discount: a
                // payment of 98 gets 2 off, while a payment of 97 gets none.
                if (amountDue > decimal.Zero && (amountDue - invoice.DiscountAmount - payment) <= decimal.Zero)
                {
                    // We are good to process the discount
                    discountAmount = invoice.DiscountAmount;
                }
            }

            // The result is zero whenever no discount applies.
            return discountAmount.GetValueOrDefault();
        }

        /// <summary>
        /// Extends the base implementation to ensure the data is prepared for a call to save.
        /// </summary>
        internal override void PreSave()
        {
            // This must run before the base PreSave so the saved row carries the current invoice
            // number.
            SetInvNumForThisTrx();
            base.PreSave();
        }
        #endregion Public Methods

        /// <summary>
        /// Gets an indication whether the current entity represents a row of data that has been used in the processing of
        /// its parent entity.
        /// </summary>
        public override bool IsUsed
        {
            get
            {
                // A line with a zero Amount is treated as unused, which makes ValidateDetailIsUsed
                // reject it.
                return base.IsUsed && this.Amount != decimal.Zero;
            }
        }

        #region Protected methods

        internal override void ValidateDetailIsUsed(ValidationProblemList problemList)
        {
            // It is assumed when this method is called, the derived class has determined that the 
            // underlying data fields of the detail have not been edited.

            if (this.IsUsed == false)
            {
                var problem = new Sage.Zenvato.Domain.Validations.TransactionLineNotUsedProblem(
                                                                ProblemSeverity.Error,
                                                                "Amount",
                                                                "Receipt Amount can't be zero for this line."
                                                                );
                problemList.Add(problem);
            }
            else
            {
                base.ValidateDetailIsUsed(problemList);
            }
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
            #region Properties affecting Amount (Debit)
            switch (propertyName)
            {
                case "DiscountAmount":
                    // Amount is kept equal to AmountPaid plus DiscountAmount, the same rule
                    // ValidateInternal checks. For example, 90 paid plus a 10 discount gives an
                    // Amount of 100.
                    this.Amount = this.AmountPaid + this.DiscountAmount;
                    break;
                case "AmountPaid":
                    this.Amount = this.AmountPaid + this.DiscountAmount;
                    break;
                default:
                    break;
            }
            #endregion
        }

        protected override bool ValidateInternal(ValidationProblemList problemList)
        {
            // This checks that the rule kept by OnPropertyChanged still holds, in case Amount was
            // set directly.
            if (Amount != DiscountAmount + AmountPaid)
            {
                problemList.Add(
                    new ValueConstraintProblem(
                        ProblemSeverity.Error,
                        "Amount",
                        "Amount must equal DiscountAmount plus AmountPaid"
                        )
                    );
            }
            return base.ValidateInternal(problemList);
        }
        #endregion Protected methods
        #region Internal Properties
        internal CashReceiptDetail CashReceiptDiscountDetail { get; set; }
        internal decimal? AmountPaidInternal { get; set; }
        #endregion
        #region Public properties
        /// <summary>
        /// The amount applied from the receipt to this invoice.
        /// </summary>
        public decimal AmountPaid 
        { 
            get 
            {
                if (!this.AmountPaidInternal.HasValue)
                {
                    // On first read, AmountPaid is taken from the stored totals, so a loaded line
                    // without a cached value still balances. For example, an Amount of 100 with a
                    // DiscountAmount of 10 gives 90.
                    this.AmountPaidInternal = Amount - DiscountAmount;
                }
                return this.AmountPaidInternal.Value;
            }
            set 
            {
                try
                {
                    // AmountPaidInternal is nullable, so the first set always counts as a change
                    // even when the value matches the derived one.
                    if (this.AmountPaidInternal != value)
                    {
                        this.AmountPaidInternal = value;
                        PostPropertySet("AmountPaid", value);
                    }
                }
                catch (System.Exception ex)
                {
                    // Any failure while raising the change, including the Amount recompute,
                    // reaches the caller as a domain exception.
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Amount of discount taken, if any, for early payment of this invoice.
        /// </summary>
        public decimal DiscountAmount 
        {
            get
            {
                if (this.CashReceiptDiscountDetail == null)
                {
                    var cashReceipt = Parent as CashReceipt;
                    if (cashReceipt == null)
                    {
                        FindOrCreateDiscountDetail();
                    }
                    else
                    {
                        // When the line belongs to a CashReceipt, the receipt fills
                        // CashReceiptDiscountDetail while it prepares its lines. If it finds no
                        // discount row, the field stays null and the getter returns zero.
                        cashReceipt.PrepareApplyToInvoiceLines();
                    }
                }
                // This is checked again because neither branch above is sure to fill the field.
                if (this.CashReceiptDiscountDetail == null)
                {
                    return Decimal.Zero;
                }
                else
                {
                    // The discount row holds the discount as a negative amount, so it is negated
                    // here. For example, a row amount of -12.50 reads as a DiscountAmount of
                    // 12.50. The setter stores -value for the same reason.
                    return -this.CashReceiptDiscountDetail.Amount;
                }
            }

            set 
            {
                // Reading DiscountAmount here can create or find the discount row as a side
                // effect. Setting a value equal to the current one does nothing and raises no
                // change.
                if (value != this.DiscountAmount)
                {
                    var cashReceipt = Parent as CashReceipt;
                    if (cashReceipt == null)
                    {
                        FindOrCreateDiscountDetail();
                        this.CashReceiptDiscountDetail.Amount = -value;
                    }
                    else
                    {
                        // When a parent receipt exists, the receipt applies the change, so the
                        // receipt and its discount rows stay in step.
                        cashReceipt.ChangeDiscountAmount(this, value);
                    }
                    // PostPropertySet leads to OnPropertyChanged, which recomputes Amount as
                    // AmountPaid plus DiscountAmount.
                    PostPropertySet("DiscountAmount", value);
                }
            }
        }

        /// <summary>
        /// The account to be charged with the customer's discount taken.  Null if no discount applied.
        /// </summary>
        public EntityReference<Account> DiscountAccountReference 
        { 
            get
            {
                if (this.CashReceiptDiscountDetail == null)
                {
                    var cashReceipt = Parent as CashReceipt;
                    if (cashReceipt == null)
                    {
                        FindOrCreateDiscountDetail();
                    }
                    else
                    {
                        // With a parent receipt and no discount row yet, the receipt's own
                        // discount account is returned and no row is created.
                        return cashReceipt.DiscountAccountReference;
                    }
                }
                // This can throw if FindOrCreateDiscountDetail left the field null.
                return this.CashReceiptDiscountDetail.AccountReference;
            }
            internal set
            {
                if (value != this.DiscountAccountReference)
                {
                    // With a parent receipt, a missing discount row is created first. Without a
                    // parent, the account is set only if a row already exists; otherwise the value
                    // is silently ignored.
                    if (this.CashReceiptDiscountDetail == null && Parent is CashReceipt)
                    {
                        FindOrCreateDiscountDetail();
                    }
                    if (this.CashReceiptDiscountDetail != null)
                    {
                        this.CashReceiptDiscountDetail.AccountReference = value;
                        PostPropertySet("DiscountAccountReference", value);
                    }
                }
            }
        }

        /// <summary>
        /// The invoice that was applied in this line, if Amount is nonzero.  Null if no amount is applied.
        /// <para />
        /// May be null, sales invoice, or a customer credit memo.
        /// </summary>
        public EntityReference InvoiceReference
        {
            get
            {
                if (m_invoiceReference == null)
                {
                    // Only sales invoice and credit memo links give a reference. For any other
                    // link type the field stays null and the lookup runs again on every read.
                    switch (MyEntity.LinkJournalRowEx)
                    {
                        case Zenvato.DataTypes.JournalRowExType.SalesInvoiceSalesRow:
                            Sage.Zenvato.BusinessLogic.SalesInvoice invoiceBll = new Sage.Zenvato.BusinessLogic.SalesInvoice();
                            invoiceBll.Load(this.MyEntity.LinkToAnotherTrx);
                            // A shadow invoice stands for an advance receipt, so the reference
                            // points to that receipt's PostOrder instead of the invoice.
                            if (invoiceBll.IsAShadow)
                            {
                                Sage.Zenvato.BusinessLogic.CashReceipt advanceCashReceiptBll = new Zenvato.BusinessLogic.CashReceipt(new Zenvato.DataTypes.JournalKey1KeyInfo(invoiceBll.JournalKey.MakeJournalKeyFromShadow()));
                                m_invoiceReference = EntityReference.Create<AdvanceCashReceipt>(new KeyInfo<Int32>(advanceCashReceiptBll.PostOrder));
                            }
                            else
                            {
                                m_invoiceReference = EntityReference.Create<SalesInvoice>(new KeyInfo<Int32>(this.MyEntity.LinkToAnotherTrx));
                            }
                            break;
                        case Zenvato.DataTypes.JournalRowExType.CustomerCreditMemoSalesRow:
                            m_invoiceReference = EntityReference.Create<CustomerCreditMemo>(new KeyInfo<Int32>(this.MyEntity.LinkToAnotherTrx));
                            break;
                    }
                }

                return m_invoiceReference;
            }
            set
            {
                if (!ReferenceEquals(InvoiceReference, value))
                {
                    // Only sales invoice and credit memo references are accepted, even though the
                    // getter can return an AdvanceCashReceipt reference.
                    if (value != null && !(value is EntityReference<SalesInvoice>) && !(value is EntityReference<CustomerCreditMemo>))
                    {
                        throw new TypeMismatchException("EntityReference is not the same type nor subclassed from SaleInvoice or CustomerCreditMemo");
                    }
                    if (value != null && !value.IsEmpty)
                    {
                        KeyInfo<Int32> key = value.GetKey<KeyInfo<Int32>>();
                        if (null != key)
                        {
                            MyEntity.LinkToAnotherTrx = key.Key;
                        }
                        else
                        {
                            throw new ArgumentException("The given InvoiceReference is not a valid EntityReference<SalesInvoice> or EntityReference<CustomerCreditMemo>.");
                        }
                    }
                    else
                    {
                        // Zero in LinkToAnotherTrx means no linked transaction. A null or empty
                        // reference clears the link.
                        MyEntity.LinkToAnotherTrx = 0;
                    }

                    m_invoiceReference = value;
                    PostPropertySet("InvoiceReference", value);
                }
            }
        }
        #endregion Public Properties
        #region Private Members
        /// <summary>
        /// This maps wrapped property names to domain names. A NOMAPPING_ key marks AmountPaid as
        /// having no single wrapped column, while keeping it listed as a domain property.
        /// </summary>
        private static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>()
        {
            {"NOMAPPING_AmountPaid", "AmountPaid"},
            {"DiscountAccountReference", "DiscountAccountReference"},
            {"Amount", "DiscountAmount"},
            {"LinkToAnotherTrx", "InvoiceReference"},
            {"JobRecordNumber", "JobReference"}
        };
        #endregion Private Members
    }  // end public class ReceiptInvoiceLine

}
