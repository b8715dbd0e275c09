/*
 * Wraps a business-logic cash disbursement record as a domain vendor payment derived from Check,
 * and keeps its detail lines, vendor reference and discount lines consistent. A single lazily
 * built detail list over the wrapped entity's details feeds filtered lists of expense lines,
 * invoice lines, invoice discount lines and numbered rows, all cached in fields and dropped on
 * detach. Invoice lines are validated against the vendor and existing lines, then inserted in
 * invoice date and post-order sequence, and each may own a separate discount line matched by row
 * number that holds the negated discount. Framework hooks copy vendor payment contact data when
 * the vendor changes, trim the description and run line PreSave before saving, and clear an
 * earlier voided transaction's void link before deletion. Static helpers translate domain property
 * names, filter values, filters and sorts to the wrapped entity's fields, reversing Amount because
 * it is stored with the opposite sign.
 */
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.Domain.Collections.Generic;
using Sage.Zenvato.Domain.Exceptions;
using Sage.Zenvato.Domain.Factories;
using Sage.Zenvato.Domain.Validations;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using ValidationException = Sage.Zenvato.Domain.Exceptions.ValidationException;

namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// The attributes tie the domain class to the wrapped business-logic CashDisbursement, the
    /// factory that creates it and the generic data sink used for its collections.
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass,
        typeof(Sage.Zenvato.BusinessLogic.CashDisbursement))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass,
        typeof(CashDisbursementFactory))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.CollectionDataSinkClass,
        typeof(TransactionDataSink<>))]
    public class CashDisbursement : Check
    {
        #region Data Members

        /// <summary>
        /// Filtered view of CashDisbursementDetails holding only expense lines; built on first read
        /// of AppliesToExpenseLines and reset to null in DetachFromDataSource.
        /// </summary>
        EntityList<PaymentExpenseLine> m_appliesToExpenseLines = null;
        /// <summary>
        /// Filtered view holding only invoice lines; built together with the discount-line list in
        /// PrepareApplyToInvoiceLines.
        /// </summary>
        EntityList<PaymentInvoiceLine> m_appliesToInvoiceLines = null;
        /// <summary>
        /// Discount lines, sorted by RowNumber so that PrepareApplyToInvoiceLines can binary-search
        /// them for each invoice line's matching row.
        /// </summary>
        EntityList<CashDisbursementDetail> m_appliesToInvoiceDiscountLines = null;
        /// <summary>
        /// Root list wrapping the business-logic details; every other detail list here is built
        /// over it, so it must exist before any of them.
        /// </summary>
        EntityList<CashDisbursementDetail> m_cashDisbursementDetails = null;
        /// <summary>
        /// Cached vendor reference, rebuilt from the wrapped ledger record number when null.
        /// </summary>
        EntityReference<Vendor> m_vendorReference = null;
        /// <summary>
        /// Filtered view of numbered Normal rows, built on first read of Rows.
        /// </summary>
        EntityList<CashDisbursementDetail> m_rows = null;

        #endregion

        #region Properties
        /// <summary>
        /// The base class reads the transaction lines through this, so all detail processing in the
        /// base works on the same cashDisbursement detail list.
        /// </summary>
        protected override IEntityList AllTransactionLines => CashDisbursementDetails;

        public EntityList<PaymentExpenseLine> AppliesToExpenseLines
        {
            get
            {
                if (m_appliesToExpenseLines == null)
                {
                    // Only details whose IsExpenseLine is true pass the predicate, so invoice and
                    // discount lines are excluded from this view.
                    m_appliesToExpenseLines = new EntityList<PaymentExpenseLine>(Context, CashDisbursementDetails,
                        delegate (PaymentExpenseLine detail) { return detail.IsExpenseLine; });
                }

                return m_appliesToExpenseLines;
            }
        }

        public EntityList<PaymentInvoiceLine> AppliesToInvoiceLines
        {
            get
            {
                // Building is delegated so that the discount-line matching runs before the invoice
                // list is first handed out.
                PrepareApplyToInvoiceLines();
                return m_appliesToInvoiceLines;
            }
        }

        public override EntityReference<Account> DefaultNonItemAccount
        {
            // The default account for non-item lines follows the current vendor, so it changes
            // whenever VendorReference changes.
            get { return DefaultNonItemAccountFromVendorReference(VendorReference); }
        }

        /// <summary>
        /// Builds the invoice-line and discount-line lists once and links each invoice line to its
        /// discount line; later calls do nothing because the invoice list field is already set.
        /// </summary>
        internal void PrepareApplyToInvoiceLines()
        {
            if (m_appliesToInvoiceLines == null)
            {
                // The field is assigned before the loop below reads AppliesToInvoiceLines, so that
                // property's call back into this method finds it set and returns at once instead
                // of recursing.
                m_appliesToInvoiceLines = new EntityList<PaymentInvoiceLine>(Context, CashDisbursementDetails,
                    delegate (PaymentInvoiceLine detail) { return detail.IsInvoiceLine; });
                m_appliesToInvoiceDiscountLines = new EntityList<CashDisbursementDetail>(Context, CashDisbursementDetails, delegate (CashDisbursementDetail detail) { return detail.IsInvoiceDiscountLine; });
                // BinarySearch below requires the list ordered by the same comparer it searches
                // with, so the sort must come first.
                m_appliesToInvoiceDiscountLines.Sort(new DetailCompare());
                if (m_appliesToInvoiceDiscountLines.Count > 0)
                {
                    // Matching and the paid-amount update run only when at least one discount line
                    // exists; with none, invoice lines keep whatever AmountPaidInternal they
                    // already had.
                    foreach (PaymentInvoiceLine invoiceLine in this.AppliesToInvoiceLines)
                    {
                        // An invoice line and its discount line share a RowNumber, so a discount
                        // line at row 3 is found for the invoice line at row 3 and a negative
                        // index means the invoice line has no discount.
                        int index = m_appliesToInvoiceDiscountLines.BinarySearch(0, m_appliesToInvoiceDiscountLines.Count, invoiceLine, new DetailCompare());
                        if (index >= 0)
                        {
                            invoiceLine.CashDisbursementDiscountDetail = m_appliesToInvoiceDiscountLines[index];
                            // Each match overwrites the payment's discount account, so after the
                            // loop it holds the account of the last matched discount line.
                            this.DiscountAccountReference = invoiceLine.CashDisbursementDiscountDetail.AccountReference;
                        }
                        // Paid amount is the line amount minus its discount; for example an amount
                        // of 100 with a discount of 2 gives 98.
                        invoiceLine.AmountPaidInternal = invoiceLine.Amount - invoiceLine.DiscountAmount;
                    }
                }
            }
        }

        /// <summary>
        /// Throws a ValidationException carrying a single problem at the first failed rule; it
        /// returns normally only when the invoice is not already applied and is a purchase invoice
        /// or vendor credit memo for this payment's vendor with a non-zero amount due.
        /// </summary>
        private void CheckInvoiceDetailOKToApplyTo(AccountingInvoice referencedInvoice)
        {
            ValidationProblemList problemList = new ValidationProblemList();
            var purchaseInvoice = referencedInvoice as PurchaseInvoice;
            foreach (PaymentInvoiceLine invoiceLine in this.AppliesToInvoiceLines)
            {
                // An invoice already referenced by any existing invoice line is rejected, so one
                // invoice can be applied at most once per payment.
                if (invoiceLine.InvoiceReference.Equals(referencedInvoice.Key))
                {
                    problemList.Add(new DuplicateValueProblem(ProblemSeverity.Error, "InvoiceReference", "No two invoice line can reference the same transaction."));
                    throw new ValidationException(problemList);
                }
            }
            if (purchaseInvoice != null)
            {
                // A purchase invoice for another vendor, or one with nothing left due, cannot be
                // paid by this payment.
                if (!purchaseInvoice.VendorReference.Equals(this.VendorReference) || purchaseInvoice.AmountDue == Decimal.Zero)
                {
                    problemList.Add(new InvalidEntityReferenceProblem(ProblemSeverity.Error, "VendorReference", "The purchase invoice does not contain the same vendor as the payment or it has zero AmountDue."));
                    throw new ValidationException(problemList);
                }
            }
            else
            {
                // Credit memos get the same vendor and amount-due checks as purchase invoices.
                var vendorCreditMemo = referencedInvoice as VendorCreditMemo;
                if (vendorCreditMemo != null)
                {
                    if (!vendorCreditMemo.VendorReference.Equals(this.VendorReference) || vendorCreditMemo.AmountDue == Decimal.Zero)
                    {
                        problemList.Add(new InvalidEntityReferenceProblem(ProblemSeverity.Error, "VendorReference", "The vendor credit memo does not contain the same vendor as the payment or it has zero AmountDue."));
                        throw new ValidationException(problemList);
                    }
                }
                else
                {
                    // Any other kind of AccountingInvoice is refused outright.
                    problemList.Add(new InvalidEntityReferenceProblem(ProblemSeverity.Error, "ApplyToInvoiceLines", "The payment can be applied to either purchase invoice or vendor credit memo."));
                    throw new ValidationException(problemList);
                }
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Creates a business-logic detail marked with the given row type and wraps it as the
        /// requested line type; the new line is not yet added to CashDisbursementDetails, which
        /// each caller does itself.
        /// </summary>
        internal LINE_TYPE CreateCashDisbursementDetail<LINE_TYPE>(Sage.Zenvato.DataTypes.JournalRowExType rowExType) where LINE_TYPE : CashDisbursementDetail
        {
            // Obtain the TransactionDetail StandardBase entity
            var blDetail = this.Context.WrappedContext.Factories.CashDisbursementDetailFactory.Create();

            // Set the JournalRowExType for the TransactionDetail StandardBase entity
            blDetail.JournalRowEx = rowExType;
            // The as-cast yields null when the wrapper made by CreateNormalDistribution is not of
            // the requested type, which the debug assertion reports in debug builds only.
            LINE_TYPE detail = this.CreateNormalDistribution(blDetail) as LINE_TYPE;
            Debug.Assert(detail != null);
            return detail;
        }

        /// <summary>
        /// Expense lines are appended at the end of the detail list with no ordering or validation.
        /// </summary>
        public PaymentExpenseLine AddPaymentExpenseLine()
        {
            // Prepare detail object
            var line = CreateCashDisbursementDetail<PaymentExpenseLine>(Sage.Zenvato.DataTypes.JournalRowExType.CashDisbursementExpensesRow);
            // Add detail to the detail list
            CashDisbursementDetails.Add(line);

            return line;
        }

        /// <summary>
        /// Validation runs first, so a rejected invoice throws before any detail is created or
        /// added.
        /// </summary>
        public PaymentInvoiceLine AddPaymentInvoiceLine(AccountingInvoice referencedInvoice)
        {
            // Validate input argument
            CheckInvoiceDetailOKToApplyTo(referencedInvoice);
            // Prepare detail object
            var line = CreateCashDisbursementDetail<PaymentInvoiceLine>(Sage.Zenvato.DataTypes.JournalRowExType.CashDisbursementInvoiceRow);
            // The new line's fields are filled from the referenced invoice before its position is
            // chosen, because the ordering loop below reads its invoice date and post order.
            line.CopyFromInvoiceDetail(referencedInvoice);
            // Add detail to the detail list
            int insertIndex = -1;
            // Finds the first existing invoice line whose purchase invoice is dated later, or has
            // the same date and a higher PostOrder, and inserts the new line before it; for
            // existing lines dated the 1st, 5th and 9th, a new line dated the 5th with a lower
            // PostOrder than the 5th's lands before the 5th, and one dated the 10th is appended.
            foreach (var payment in this.AppliesToInvoiceLines)
            {
                if ((payment.MyEntity.PurchaseInvoice.LedgerKey.Date > line.MyEntity.PurchaseInvoice.LedgerKey.Date) ||
                 (payment.MyEntity.PurchaseInvoice.LedgerKey.Date == line.MyEntity.PurchaseInvoice.LedgerKey.Date &&
                 payment.MyEntity.PurchaseInvoice.PostOrder > line.MyEntity.PurchaseInvoice.PostOrder))
                {
                    // The position comes from the full detail list, not the filtered invoice list,
                    // because the insert is done on the full list.
                    insertIndex = CashDisbursementDetails.IndexOf(payment);
                    break;
                }
            }
            // No later invoice line was found, including when there are no invoice lines yet, so
            // the line goes at the end.
            if (insertIndex == -1)
            {
                CashDisbursementDetails.Add(line);
            }
            else
            {
                CashDisbursementDetails.Insert(insertIndex, line);
            }

            return line;
        }

        /// <summary>
        /// Deletes a line from the wrapped entity's detail collection; a null line or one not in
        /// that collection throws ArgumentException instead.
        /// </summary>
        private void RemoveCashDisbursementDetail(CashDisbursementDetail paymentLine)
        {
            if (paymentLine == null ||
                !((System.Collections.IList)MyEntity.CashDisbursementDetails).Contains(paymentLine.MyEntity))
            {
                throw new ArgumentException("The Payment line can't be found.");
            }

            // Deletion goes through the wrapped collection, so the domain lists learn of the
            // removal through their change events rather than by a direct remove here.
            MyEntity.CashDisbursementDetails.Delete(paymentLine.MyEntity);
        }

        public void RemovePaymentExpenseDetail(PaymentExpenseLine detail)
        {
            RemoveCashDisbursementDetail(detail);
        }

        /// <summary>
        /// The invoice line's discount line, if any, is removed first so no discount line is left
        /// behind without its invoice line.
        /// </summary>
        public void RemovePaymentInvoiceDetail(PaymentInvoiceLine detail)
        {
            if (detail.CashDisbursementDiscountDetail != null)
            {
                RemoveCashDisbursementDetail(detail.CashDisbursementDiscountDetail);
            }
            RemoveCashDisbursementDetail(detail);
        }

        /// <summary>
        /// Keeps the separate discount line in step with an invoice line's discount: zero removes
        /// it, any other value creates it if missing and sets its amount to the negated discount.
        /// </summary>
        internal void ChangeDiscountAmount(PaymentInvoiceLine sourceLine, decimal newValue)
        {
            if (newValue == decimal.Zero)
            {
                if (sourceLine.CashDisbursementDiscountDetail != null)
                {
                    RemoveCashDisbursementDetail(sourceLine.CashDisbursementDiscountDetail);
                    // The link is cleared after deletion so the invoice line no longer points at a
                    // removed detail.
                    sourceLine.CashDisbursementDiscountDetail = null;
                }
            }
            else
            {
                var discountLine = sourceLine.CashDisbursementDiscountDetail;
                if (discountLine == null)
                {
                    // A NoneRow detail is used as the discount line, which the
                    // IsInvoiceDiscountLine predicate is then expected to pick up.
                    discountLine = CreateCashDisbursementDetail<CashDisbursementDetail>(Sage.Zenvato.DataTypes.JournalRowExType.NoneRow);
                    sourceLine.CashDisbursementDiscountDetail = discountLine;
                    // The discount line takes its shared fields, such as the row number used for
                    // matching, from the invoice line before it joins the detail list.
                    sourceLine.CopyToDiscountLine(discountLine);
                    CashDisbursementDetails.Add(discountLine);
                    // A new discount line posts to the payment's current discount account;
                    // existing ones are updated through OnPropertyChanged when that account
                    // changes.
                    sourceLine.CashDisbursementDiscountDetail.AccountReference = this.DiscountAccountReference;
                }
                // Stored with the opposite sign; a discount of 25 becomes an amount of -25.
                discountLine.Amount = -newValue;
            }
        }

        /// <summary>
        /// Before this payment is deleted, clears the void link and cleared dates on the
        /// transaction named by TrxVoidedBy when that one has a lower number than this payment's
        /// PostOrder.
        /// </summary>
        private void ValidateVoidTransactions()
        {
            if (ValidateDeletingVoidedTransactions())
            {
                if (this.MyEntity.TrxVoidedBy != 0 &&
                    this.MyEntity.TrxVoidedBy < this.MyEntity.PostOrder)
                {
                    var voidee = new Sage.Zenvato.BusinessLogic.CashDisbursement();
                    try
                    {
                        // A missing record is rethrown with the number that was looked up, so the
                        // message names the transaction that could not be found.
                        voidee.Load((int)this.MyEntity.TrxVoidedBy);
                    }
                    catch (RecordNotFoundException)
                    {
                        throw new RecordNotFoundException(this.MyEntity.TrxVoidedBy.ToString(), "Cannot find the voidee transaction based on it's TrxVoidedBy(voider)");
                    }

                    // Unlinking the other transaction and clearing each of its details'
                    // DateCleared leaves it unvoided and uncleared once this payment is gone.
                    voidee.TrxVoidedBy = 0;
                    foreach (Sage.Zenvato.BusinessLogic.CashDisbursementDetail detail in voidee.CashDisbursementDetails)
                    {
                        detail.DateCleared = null;
                    }

                    try
                    {
                        voidee.Save();
                    }
                    catch (Exception ex)
                    {
                        // Any save failure is converted to a domain exception tied to this
                        // payment.
                        throw ExceptionTranslator.TranslateDomainException(this, ex);
                    }
                }
            }
        }

        #region Virtual Methods for framework
        /// <summary>
        /// Prepares the wrapped record and every expense and invoice line for saving, then lets the
        /// base class finish.
        /// </summary>
        internal override void PreSave()
        {
            if (!string.IsNullOrEmpty(this.MainAddress.Name))
            {
                // The description keeps at most 30 characters of the payee name; a 42-character
                // name is cut to its first 30.
                this.MyEntity.Description = (this.MainAddress.Name.Length > 30) ? this.MainAddress.Name.Substring(0, 30) :
                    this.MainAddress.Name;
            }
            else
            {
                // An empty or null payee name stores an empty description rather than keeping an
                // old one.
                this.MyEntity.Description = string.Empty;
            }

            foreach (PaymentExpenseLine line in AppliesToExpenseLines)
            {
                line.PreSave();
            }
            // Reading AppliesToInvoiceLines here also performs the discount-line matching if it
            // has not happened yet.
            foreach (PaymentInvoiceLine line in AppliesToInvoiceLines)
            {
                line.PreSave();
            }
            // The base PreSave runs last, after the description and all lines have been prepared.
            base.PreSave();
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            switch (propertyName)
            {
                case "VendorReference":
                    // A vendor change refreshes the payee address and line accounts through
                    // OnVendorReferenceChanged.
                    OnVendorReferenceChanged(this.VendorReference);
                    break;
                case "DiscountAccountReference":
                    // A new discount account is pushed to each invoice line that has a discount
                    // line, keeping all discount lines on the same account.
                    foreach (PaymentInvoiceLine line in AppliesToInvoiceLines)
                    {
                        if (line.CashDisbursementDiscountDetail != null)
                        {
                            line.CashDisbursementDiscountDetail.AccountReference = this.DiscountAccountReference;
                        }
                    }
                    break;

            }
            // The base handler runs after the local updates, so it sees the refreshed address and
            // line accounts.
            base.OnPropertyChanged(propertyName);
        }
        /// <summary>
        /// Copies the vendor's payments contact into the payment's main address and resets the
        /// lines' accounts to the vendor's default non-item account; nothing is copied when the
        /// vendor record does not exist.
        /// </summary>
        protected override void OnVendorReferenceChanged(EntityReference<Vendor> vendRef)
        {
            base.OnVendorReferenceChanged(vendRef);

            // The existence check keeps a reference to a vendor that is missing, including an
            // empty reference, from being loaded.
            if (Sage.Zenvato.BusinessLogic.Vendor.DoesVendorExist(vendRef.Guid))
            {
                var vendor = this.Context.Factories.VendorFactory.Load(vendRef);
                this.MainAddress.Name = vendor.PaymentsContact.Name;
                this.MainAddress.Address.Address1 = vendor.PaymentsContact.Address.Address1;
                this.MainAddress.Address.Address2 = vendor.PaymentsContact.Address.Address2;
                this.MainAddress.Address.City = vendor.PaymentsContact.Address.City;
                this.MainAddress.Address.State = vendor.PaymentsContact.Address.State;
                this.MainAddress.Address.Zip = vendor.PaymentsContact.Address.Zip;
                this.MainAddress.Address.SalesTaxCode = vendor.PaymentsContact.Address.SalesTaxCode;
                this.MainAddress.Address.Country = vendor.PaymentsContact.Address.Country;
                // The line accounts are reset only after the address is copied and only for an
                // existing vendor, using the account derived from the new vendor reference.
                UpdateTransactionDetailsAccountReference(this.DefaultNonItemAccount);
            }
        }

        public override void OnDetailAdded(int newIndex)
        {
            // Only invoice lines get parent info here; other detail types are handled by the base
            // and the list-changed handler.
            var detail = AllTransactionLines[newIndex] as PaymentInvoiceLine;
            if (detail != null && detail.Parent == null)
            {
                detail.SetParentInfo(this, "CashDisbursementDetails");
            }

            base.OnDetailAdded(newIndex);
        }

        public override void OnDetailUpdated(TransactionDetail detail, string propertyName)
        {
            // The base update runs before the local handling, so discount refreshes see the
            // already-updated detail.
            base.OnDetailUpdated(detail, propertyName);

            const string RowNumber = "RowNumber";
            const string DiscountAmount = "DiscountAmount";
            if (propertyName == DiscountAmount)
            {
                // A discount change alters the line's paid amount, so the transaction's derived
                // data is recomputed.
                RefreshTransactionData();
            }
            else if (propertyName == RowNumber)
            {
                PaymentInvoiceLine paymentInvoiceLine = detail as PaymentInvoiceLine;
                if (paymentInvoiceLine != null && paymentInvoiceLine.CashDisbursementDiscountDetail != null)
                {
                    // The discount line follows its invoice line's RowNumber, which keeps the
                    // row-number matching in PrepareApplyToInvoiceLines working after lines are
                    // renumbered.
                    paymentInvoiceLine.CashDisbursementDiscountDetail.RowNumber = paymentInvoiceLine.RowNumber;
                }
            }
        }

        internal override string GetAlternatePropertyFromWrappedProperty(string propertyName)
        {
            // A change to the wrapped TrxVoidedBy field is reported as a change to Key.
            if ("TrxVoidedBy" == propertyName)
                return nameof(Key);
            return base.GetAlternatePropertyFromWrappedProperty(propertyName);
        }

        /// <summary>
        /// Validate the state of the entity is valid.
        /// </summary>
        /// <remarks>
        /// This method is automatically called by the domain framework during
        /// it's persistance operations.
        /// 
        /// The Validate() method on BaseDomainEntity is what must be called
        /// by entity clients that they want to be sure its state is correct.
        /// </remarks>
        protected override bool ValidateInternal(ValidationProblemList problemList)
        {
            // Problems from editing a voided transaction go into the same list before the base
            // validation adds its own.
            ValidateEditingVoidedTransactions(problemList);
            return base.ValidateInternal(problemList);
        }

        protected internal override void PreDelete()
        {
            // Void links are cleared before base deletion, so a failure there stops the delete
            // before the base step runs.
            ValidateVoidTransactions();
            base.PreDelete();
        }
        #endregion

        #endregion
        #region Domain Constructors / Factory Methods

        /// <summary>
        /// Construction is internal, so instances come from the factory named in the class
        /// attributes.
        /// </summary>
        internal CashDisbursement(CompanyContext owningContext, Zenvato.BusinessLogic.CashDisbursement zenvatoEntity)
            : base(owningContext, zenvatoEntity)
        {
        }

        #endregion
        #region BaseDomainEntity Property Overrides

        /// <summary>
        /// Unique key for the entity type
        /// </summary>
        public new EntityReference<CashDisbursement> Key
        {
            // The base key was built by GenerateKeyFromWrappedEntity, so the cast to a
            // CashDisbursement reference holds.
            get { return (EntityReference<CashDisbursement>)base.KeyAsBaseType; }
        }

        /// <summary>
        /// Creates the entity key from the underlying business logic entity.
        /// </summary>
        protected override EntityReference GenerateKeyFromWrappedEntity()
        {
            // The key wraps the keys of the wrapped business-logic entity.
            return EntityReference.Create<CashDisbursement>(WrappedEntity.GetKeys());
        }

        #endregion

        #region Internal Properties

        /// <summary>
        /// Property has the public wrapper class hide the BLL entities
        /// </summary>
        internal Zenvato.BusinessLogic.CashDisbursement MyEntity
        {
            // Cast of the wrapped entity to its concrete business-logic type, used by every
            // property that reads or writes the underlying record.
            get { return (Zenvato.BusinessLogic.CashDisbursement)this.WrappedEntity; }
        }
        #endregion

        #region Public Properties (std BLL fields, transaction details, other references orders, refunds, entity references)

        /// <summary>
        /// Payment amount
        /// </summary>
        public override decimal Amount
        {
            // The wrapped record stores the amount negated; a MainAmount of -150 is reported as an
            // Amount of 150.
            get { return -MyEntity.MainAmount; }
            set
            {
                try
                {
                    // Writing an equal value does nothing, so no change notification is raised for
                    // it.
                    if (this.Amount != value)
                    {
                        // The value is negated on the way in, so setting 150 stores -150 and then
                        // notifies listeners of the domain value.
                        MyEntity.MainAmount = -value;
                        PostPropertySet("Amount", value);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure while writing is turned into a domain exception tied to this
                    // payment.
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// Contains a list of CashDisbursementDetail.  These are the payment distribution lines.
        /// </summary>
        public EntityList<CashDisbursementDetail> CashDisbursementDetails
        {
            get
            {
                // The list is built once; the event handlers are attached only on creation, so
                // they are never subscribed twice.
                if (m_cashDisbursementDetails == null)
                {
                    m_cashDisbursementDetails = new EntityList<CashDisbursementDetail>(Context, MyEntity.CashDisbursementDetails);
                    // The field is already set, so the getter call inside SetParentForLineItems
                    // returns this list instead of building another.
                    SetParentForLineItems();
                    m_cashDisbursementDetails.ListChanged += this.TransactionDetails_ListChanged;
                    m_cashDisbursementDetails.RemovedItem += this.TransactionDetails_RemovedItem;
                }
                return m_cashDisbursementDetails;
            }
        }

        #region EBP_Data
        /// <summary>
        /// Date the electronic payment was sent
        /// </summary>
        public DateTime? DateSent
        {
            // The electronic payment values are read-only here; only the wrapped record's EBP data
            // supplies them.
            get { return MyEntity.EBP_Data.DateSent; }
        }

        /// <summary>
        /// Electronic identifier of the payment.  This may be different than 
        /// the PaymentNumber.
        /// </summary>
        public string ElectronicIdentifier
        {
            get { return MyEntity.EBP_Data.ElectronicId; }
        }

        /// <summary>
        /// Account from which to fund the electronic payment.
        /// This value only valid when ElectronicPayment is true.
        /// </summary>
        public string FundingAccount
        {
            get { return MyEntity.EBP_Data.FundingAccount; }
        }

        /// <summary>
        /// Indicates whether the payment is electronic (EBP)
        /// </summary>
        public bool IsElectronicPayment
        {
            get { return MyEntity.EBP_Data.IsElectronicPayment; }
        }
        #endregion
        /// <summary>
        /// Indicates method by which payment is issued to the benficiary.
        /// Manual payments are not tracked.
        /// </summary>
        public string PaymentMethod
        {
            get { return MyEntity.PaymentMethod; }
            set
            {
                try
                {
                    // Writing an equal value does nothing, so no change notification is raised for
                    // it.
                    if (this.PaymentMethod != value)
                    {
                        MyEntity.PaymentMethod = value;
                        PostPropertySet("PaymentMethod", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        /// <summary>
        /// EntityReference to a vendor.  Vendors who receive a payment.
        /// </summary>
        public EntityReference<Vendor> VendorReference
        {
            get
            {
                if (m_vendorReference == null)
                {
                    // The vendor key is the integer ledger record number of the wrapped record.
                    m_vendorReference = EntityReference.Create<Vendor>(new KeyInfo<int>(MyEntity.LedgerKey.RecordNumber));
                }

                return m_vendorReference;
            }
            set
            {
                if (VendorReference != value)
                {
                    // A null or empty reference stores record number 0 in the wrapped record.
                    if (value != (EntityReference<Vendor>)null && !value.IsEmpty)
                    {
                        KeyInfo<int> vendorKey = value.GetKey<KeyInfo<int>>();
                        // A reference whose key is not an integer key is rejected with
                        // RecordNotFoundException, leaving the record number unchanged.
                        if (vendorKey != null)
                        {
                            MyEntity.LedgerKey.RecordNumber = vendorKey.Key;
                        }
                        else
                        {
                            throw new RecordNotFoundException(value.ToString(), "");
                        }
                    }
                    else
                    {
                        MyEntity.LedgerKey.RecordNumber = 0;
                    }
                    // The cache is replaced with the assigned reference after the record number is
                    // written, and the notification then runs the vendor-change handling.
                    m_vendorReference = value;

                    PostPropertySet("VendorReference", value);
                }
            }
        }

        /// <summary>
        /// Returns the subset of transaction detail lines that are rows
        /// </summary>
        public EntityList<CashDisbursementDetail> Rows
        {
            get
            {
                if (m_rows == null)
                {
                    // Rows are details with a RowNumber above 0 and the Normal row type; a detail
                    // with row 0 or another row type is left out.
                    m_rows = new EntityList<CashDisbursementDetail>(Context, AllTransactionLines,
                        delegate(CashDisbursementDetail detail) { return ((detail.RowNumber > 0) && (detail.RowType == Sage.Zenvato.DataTypes.JrnlRowType.Normal)); });
                }
                return m_rows;
            }
        }


        #endregion

        #region Vendor Overrides

        /// <summary>
        /// Called when the TransactionsDetails collection has been modified,
        /// either when an item was added, removed or changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnTransactionDetails_ListChanged(object sender, ListChangedEventArgs e)
        {
            // call the base to raise domain validation flags
            base.OnTransactionDetails_ListChanged(sender, e);

            // Only additions are handled here; each added line gets this payment as its parent
            // under the CashDisbursementDetails property.
            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                CashDisbursementDetails[e.NewIndex].SetParentInfo(this, "CashDisbursementDetails");
            }
        }

        /// <summary>
        /// Called when this object is being detached from its owning BaseCompanyDataSourceFactory.  </br>
        /// DomainEntities should override this method to free references being held to the underlying 
        /// Entity, as well as any references other child classes.
        /// </summary>
        /// <remarks>This is provided so that the Domain Entity object can be serialized independantly 
        /// from it's underlying wrapped entity.</remarks>
        protected override void DetachFromDataSource()
        {
            // The cached detail lists and vendor reference are dropped so they are rebuilt from the
            // wrapped entity when next read.
            m_cashDisbursementDetails = null;
            m_appliesToExpenseLines = null;
            m_appliesToInvoiceLines = null;
            m_appliesToInvoiceDiscountLines = null;
            m_rows = null;
            m_vendorReference = null;

            // The base detach runs after the local caches are cleared.
            base.DetachFromDataSource();
        }

        /// <summary>
        /// Gives parent info to every detail that lacks it; lines that already have a parent are
        /// left as they are.
        /// </summary>
        private void SetParentForLineItems()
        {
            foreach (var line in CashDisbursementDetails)
            {
                if (line.Parent == null)
                {
                    line.SetParentInfo(this, "CashDisbursementDetails");
                }
            }
        }

        #endregion

        #region Method to support Fetch/Find framework

        /// <summary>
        /// Maps the domain entity's property path to the Domain.BusinessLogic property path
        /// </summary>
        /// <param name="propertyPath">Domain entity's property path</param>
        /// <returns>Domain.BusinessLogic Check property path</returns>
        internal static string MapCashDisbursementPropertyPath(string propertyPath)
        {
            // Maps a domain property name to the wrapped record's field path; names not listed
            // fall through to the Check mapping.
            String mappedPath = string.Empty;

            var propertyName = GetPropertyNameFromPropertyPath(propertyPath);

            switch (propertyName)
            {
                case "Key":
                    mappedPath = "JournalGUID";
                    break;
                case "Amount":
                    mappedPath = "MainAmount";
                    break;
                case "DateSent":
                    mappedPath = "EBP_Data_DateSent";
                    break;
                case "ElectronicIdentifier":
                    mappedPath = "EBP_Data_ElectronicId";
                    break;
                case "FundingAccount":
                    mappedPath = "EBP_Data_FundingAccount";
                    break;
                case "IsElectronicPayment":
                    mappedPath = "EBP_Data_IsElectronicPayment";
                    break;
                case "VendorReference":
                    // The vendor filter works on the ledger record number, matching how
                    // VendorReference is stored.
                    mappedPath = "LedgerKey_RecordNumber";
                    break;
                default:
                    mappedPath = Check.MapCheckPropertyPath(propertyPath);
                    break;
            }

            return mappedPath;
        }

        /// <summary>
        /// Converts the values being filtered on from the domain entity to those
        /// used by the Domain.BusinessLogic entity
        /// </summary>
        /// <param name="propertyPath">Domain entity's property path</param>
        /// <param name="value">The value to be filtered on</param>
        /// <returns></returns>
        internal static object TransformCashDisbursementPropertyValue(string propertyPath, object value)
        {
            // Values for properties other than Key and VendorReference go to the Check transform;
            // these two unwrap an entity reference to its raw key.
            object transformedValue = value;

            string propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(
                propertyPath);
            switch (propertyName)
            {
                case "Key":
                    // A Key filter value must be a CashDisbursement reference and is replaced by
                    // its Guid; a reference with no Guid key passes through unchanged.
                    if (value is EntityReference<CashDisbursement>)
                    {
                        KeyInfo<Guid> key = ((EntityReference<CashDisbursement>)value).GetKey<KeyInfo<Guid>>();
                        if (null != key)
                            transformedValue = key.Key;
                    }
                    else
                        throw new ArgumentException(string.Format(
                            "Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'",
                            propertyPath));
                    break;
                case "VendorReference":
                    // A VendorReference filter value must be a Vendor reference and is replaced by
                    // its integer record number; any other value type throws ArgumentException.
                    if (value is EntityReference<Vendor>)
                    {
                        KeyInfo<int> key = ((EntityReference<Vendor>)value).GetKey<KeyInfo<int>>();
                        if (null != key)
                            transformedValue = key.Key;
                    }
                    else
                        throw new ArgumentException(string.Format(
                            "Invalid filter construct: use EntityReference instances when filtering on EntityReference property '{0}'",
                            propertyPath));
                    break;
                default:
                    transformedValue = Check.TransformCheckPropertyValue(propertyPath, value);
                    break;
            }

            return transformedValue;
        }


        /// <summary>
        /// Converts the domain entity's FilterExpression to a FilterExpression
        /// that can be applied to the Domain.BusinessLogic entity
        /// </summary>
        /// <param name="propExpr">The domain entity's FilterExpression</param>
        /// <param name="propertyPath">Property path on domain entity being filtered on</param>
        /// <returns>A Domain.BusinessLogic FilterExpression</returns>
        internal static FilterExpression TranslateCashDisbursementPropertyFilterExpression(
            PropertyFilterExpression propExpr, string propertyPath)
        {
            // Builds the filter used on the wrapped record; only Amount needs changing here, the
            // rest pass through or fall back to Check.
            FilterExpression filterExpr = null;

            var propertyName = GetPropertyNameFromPropertyPath(propertyPath);
            switch (propertyName)
            {
                case "Key":
                    filterExpr = propExpr;
                    break;
                case "Amount":
                    // The stored amount is negated, so the filter is applied to the negated
                    // property; a filter for Amount above 100 must match MainAmount below -100.
                    filterExpr = FilterExpression.NegatedProperty(propExpr);
                    break;
                case "DateSent":
                case "ElectronicIdentifier":
                case "FundingAccount":
                case "IsElectronicPayment":
                case "VendorReference":
                    filterExpr = propExpr;
                    break;
                default:
                    filterExpr = Check.TranslateCheckPropertyFilterExpression(propExpr, propertyPath);
                    break;
            }

            return filterExpr;
        }

        /// <summary>
        /// Translates a domain entity SortExpression to a SortExpression that
        /// can be used on the underlying Domain.BusinessLogic entity.
        /// </summary>
        /// <param name="domainPropertyPath">Domain property path</param>
        /// <param name="bllPropertyPath">Domain.BusinessLogic equivalent property path</param>
        /// <param name="isAscending">Indicates ascending or descending sort order</param>
        internal static Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.SortExpression
            TranslateCashDisbursementSorter(string domainPropertyPath, string bllPropertyPath, bool isAscending)
        {
            // Builds the sort used on the wrapped record; all listed properties keep the requested
            // direction except Amount.
            Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.SortExpression sortExpr = null;

            var propertyName = GetPropertyNameFromPropertyPath(domainPropertyPath);
            switch (propertyName)
            {
                case "Key":
                    sortExpr = isAscending
                        ? SortExpression.OrderByAscending(bllPropertyPath)
                        : SortExpression.OrderByDescending(bllPropertyPath);

                    break;
                case "Amount":
                    // The direction is reversed because MainAmount is negated: Amounts 10 then 50
                    // in ascending order are MainAmounts -10 then -50, which is descending order.
                    sortExpr = isAscending
                        ? SortExpression.OrderByDescending(bllPropertyPath)
                        : SortExpression.OrderByAscending(bllPropertyPath);
                    break;
                case "DateSent":
                case "ElectronicIdentifier":
                case "FundingAccount":
                case "IsElectronicPayment":
                case "VendorReference":
                    sortExpr = isAscending
                        ? SortExpression.OrderByAscending(bllPropertyPath)
                        : SortExpression.OrderByDescending(bllPropertyPath);
                    break;
                default:
                    // Properties not handled here use the Check sort translation.
                    sortExpr = Check.TranslateCheckSorter(
                        domainPropertyPath,
                        bllPropertyPath,
                        isAscending);
                    break;
            }

            return sortExpr;
        }

        /// <summary>
        /// Orders details by RowNumber; used both to sort the discount lines and to search them
        /// with an invoice line.
        /// </summary>
        private class DetailCompare : IComparer
        {
            #region IComparer Members
            public int Compare(object x, object y)
            {
                var detailX = (CashDisbursementDetail)x;
                var detailY = (CashDisbursementDetail)y;

                // Equal row numbers give 0, which is what lets BinarySearch find the discount line
                // with the same row as an invoice line.
                return (int)(detailX.RowNumber - detailY.RowNumber);
            }
            #endregion

        }

        #endregion

        #region Wrapped Entity (framework) extensions

        /// <summary>
        /// Set of properties that have to be handled differently 
        /// </summary>
        private static Dictionary<string, string> s_propertyToWrappedPropertyList = new Dictionary<string, string>()
            {
                { "MainAmount", "Amount" },
                { "CashDisbursementDetails", "CashDisbursementDetails" },
                { "DateSent", "DateSent" },
                { "ElectronicId", "ElectronicIdentifier" },
                { "FundingAccount", "FundingAccount" },
                { "IsElectronicPayment", "IsElectronicPayment" },
                { "PaymentMethod", "PaymentMethod" },
                { "RecordNumber", "VendorReference" },
            };

        /// <summary>
        /// Indicates whether the property exists on the entity
        /// </summary>
        /// <param name="propertyName">Framework field name</param>
        /// <returns>True if the property exists</returns>
        internal static bool DoesCashDisbursementPropertyExist(string propertyName)
        {
            // A name counts as existing when it is one of this class's domain property names or is
            // known to Check.
            return s_propertyToWrappedPropertyList.ContainsValue(propertyName) ||
                Check.DoesCheckPropertyExist(propertyName);
        }

        /// <summary>
        /// Gets the property replaced by a wrapped property name
        /// </summary>
        /// <param name="wrappedPropertyName">field name copied from BLL class</param>
        /// <returns>Property that replaces the wrapped property</returns>
        internal override string GetPropertyFromWrappedProperty(string wrappedPropertyName)
        {
            // Resolves a wrapped field name to a domain name in order: this class's table, then
            // the base class, then the detail lines; an empty result means nothing matched.
            string domainPropertyName = string.Empty;

            // first check replaced fields
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out domainPropertyName))
            {
                domainPropertyName = base.GetPropertyFromWrappedProperty(wrappedPropertyName);
            }
            // Find the propertyName from all the line items
            if (string.IsNullOrEmpty(domainPropertyName) && this.CashDisbursementDetails.Count > 0)
            {
                // Each detail type is asked only once, since lines of the same type map names the
                // same way.
                HashSet<Type> typeSet = new HashSet<Type>();
                foreach (var detail in this.CashDisbursementDetails)
                {
                    Type type = detail.GetType();
                    if (typeSet.Add(type))
                    {
                        // The search stops at the first detail type that returns a non-empty name,
                        // so earlier lines in the list take precedence.
                        domainPropertyName = detail.GetPropertyFromWrappedProperty(wrappedPropertyName);
                        if (!string.IsNullOrEmpty(domainPropertyName))
                            break;
                    }
                }
            }
            return domainPropertyName;
        }
        #endregion
    }
}
