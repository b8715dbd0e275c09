/*
 * Wraps a business-logic cash receipt (MyEntity) as a domain entity, exposing its header fields,
 * its customer, sales-rep and tax-code references, and its detail rows. Every detail row lives in
 * one CashReceiptDetails list. The sales-line, invoice-line, discount-line and Rows views are
 * filtered lists over it, built lazily and cached in fields that DetachFromDataSource clears.
 * Adding an invoice line first validates it against the receipt's customer, then places it by
 * invoice date and post order. Each invoice line may own a paired discount row, which is kept in
 * step by RowNumber matching, ChangeDiscountAmount and removal. Static helpers map domain property
 * names, filter values and sort keys to wrapped-entity paths, and defer to the Check base for
 * names not handled here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;

using Sage.Zenvato.Domain.Collections;
using Sage.Zenvato.Domain.Collections.Generic;
using Sage.Zenvato.Domain.DataTypes;
using Sage.Zenvato.Domain.Factories;
using Sage.Zenvato.Domain.Validations;
using Sage.Zenvato.Domain.Exceptions;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using zenvatoData = Sage.Zenvato.DataTypes;
using ValidationException = Sage.Zenvato.Domain.Exceptions.ValidationException;

namespace Sage.Zenvato.Domain.Entities
{
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.WrappedClass, typeof(BusinessLogic.CashReceipt))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(CashReceiptFactory))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.CollectionDataSinkClass, typeof(TransactionDataSink<>))]
    public partial class CashReceipt : Check, ISalesTaxable
    {
        #region Fields

        /// <summary>
        /// Cached view over CashReceiptDetails that holds only sales rows; built on the first read
        /// of ApplyToSalesLines and reset to null on detach.
        /// </summary>
        private EntityList<ReceiptSalesLine> m_appliesToSalesLines;
        /// <summary>
        /// Cached view of the invoice rows; a null value means PrepareApplyToInvoiceLines has not
        /// yet built it, together with the discount view.
        /// </summary>
        private EntityList<ReceiptInvoiceLine> m_appliesToInvoiceLines;
        /// <summary>
        /// Discount rows sorted by RowNumber, so PrepareApplyToInvoiceLines can binary-search each
        /// invoice line's partner.
        /// </summary>
        private EntityList<CashReceiptDetail> m_appliesToInvoiceDiscountLines;
        /// <summary>
        /// The single list every other row view filters; created lazily by CashReceiptDetails,
        /// which also hooks up the list-change handlers.
        /// </summary>
        private EntityList<CashReceiptDetail> m_cashReceiptDetails;
        /// <summary>
        /// Stays null until CreditCardAuthorizationInfo is first read, and
        /// UpdateCreditCardAuthorizationStatus does nothing while it is null.
        /// </summary>
        private CreditCardAuthorizationInfo m_creditCardAuthorizationInfo;
        /// <summary>
        /// Cached references rebuilt from the wrapped entity's keys whenever they are null; each
        /// setter writes the key through before replacing its cache.
        /// </summary>
        private EntityReference<Customer> m_customerReference;
        private EntityReference<Employee> m_salesRepresentativeReference;
        private EntityReference<SalesTaxCode> m_salesTaxCodeReference;
        /// <summary>
        /// Cached view of the normal, numbered rows; built on the first read of Rows.
        /// </summary>
        private EntityList<CashReceiptDetail> m_rows;

        #endregion

        #region custom code

        /// <summary>
        /// Exposes the customer by its string ID rather than by reference.
        /// </summary>
        public string CustomerId
        {
            get
            {
                // No reference, or an empty one, yields an empty string without touching the
                // factory.
                if (CustomerReference == null || CustomerReference.IsEmpty)
                    return string.Empty;

                // Loads the customer through the factory on every read to get its ID.
                return Context.Factories.CustomerFactory.Load(CustomerReference).ID;
            }
            set
            {
                // Blank or whitespace text clears the reference; any other text becomes a
                // reference keyed by that string.
                if (string.IsNullOrWhiteSpace(value))
                    CustomerReference = null;
                else
                    CustomerReference = EntityReference.Create<Customer>(new KeyInfo<string>(value));
            }
        }
        /// <summary>
        /// Remove all invoice/sales lines
        /// </summary>
        public void ClearDetails()
        {
            // The loop relies on each removal shrinking the filtered view until it is empty.
            // Invoice lines go first, and RemoveReceiptInvoiceDetail also deletes each line's
            // paired discount row.
            while (ApplyToInvoiceLines.Count > 0)
                RemoveReceiptInvoiceDetail(ApplyToInvoiceLines.First());
            while (ApplyToSalesLines.Count > 0)
                RemoveReceiptSalesDetail(ApplyToSalesLines.First());
        }
        /// <summary>
        /// The base class works on the full detail list, which holds sales, invoice, discount and
        /// tax rows alike.
        /// </summary>
        protected override IEntityList AllTransactionLines
        {
            get { return CashReceiptDetails; }
        }

        public EntityList<ReceiptSalesLine> ApplyToSalesLines
        {
            get
            {
                if (m_appliesToSalesLines == null)
                {
                    // Built once over the shared detail list with the IsSalesLine filter, and kept
                    // until DetachFromDataSource clears it.
                    m_appliesToSalesLines = new EntityList<ReceiptSalesLine>(Context, CashReceiptDetails,
                        detail => detail.IsSalesLine);
                }
                return m_appliesToSalesLines;
            }
        }

        /// <summary>
        /// Get a list of all invoices/credit-memos for which the this cash receipt is being applied.
        /// <para><note type="note">Invoices with zero amount due will not be included.</note></para>
        /// </summary>
        public EntityList<ReceiptInvoiceLine> ApplyToInvoiceLines
        {
            get
            {
                // The first access builds both the invoice view and the discount view, links each
                // invoice line to its discount row and sets its internal paid amount.
                PrepareApplyToInvoiceLines();

                return m_appliesToInvoiceLines;
            }
        }

        public CreditCardAuthorizationInfo CreditCardAuthorizationInfo
        {
            get
            {
                if (m_creditCardAuthorizationInfo == null)
                {
                    // Created on first use and bound to this receipt.
                    m_creditCardAuthorizationInfo = new CreditCardAuthorizationInfo(Context, this);
                }
                return m_creditCardAuthorizationInfo;
            }
        }

        public bool PaidOnline
        {
            get
            {
                return MyEntity.PaidOnline;
            }
            set
            {
                // Writes through only when the value differs, so PostPropertySet fires only on
                // real changes. Any failure is rethrown as a translated domain exception.
                try
                {
                    if (PaidOnline != value)
                    {
                        MyEntity.PaidOnline = value;
                        PostPropertySet("PaidOnline", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        #endregion

        /// <summary>
        /// The body runs once; later calls return at once because the invoice view stays cached
        /// until detach.
        /// </summary>
        internal void PrepareApplyToInvoiceLines()
        {
            if (m_appliesToInvoiceLines == null)
            {
                m_appliesToInvoiceLines = new EntityList<ReceiptInvoiceLine>(Context, CashReceiptDetails,
                    detail => detail.IsInvoiceLine);

                m_appliesToInvoiceDiscountLines = new EntityList<CashReceiptDetail>(Context, CashReceiptDetails,
                    detail => detail.IsInvoiceDiscountLine);

                // Sorting by RowNumber is a precondition of the BinarySearch below. DetailCompare
                // pairs an invoice line with the discount row that has the same RowNumber, so
                // invoice row 3 matches discount row 3.
                m_appliesToInvoiceDiscountLines.Sort(new DetailCompare());

                foreach (ReceiptInvoiceLine invoiceLine in m_appliesToInvoiceLines)
                {
                    if (m_appliesToInvoiceDiscountLines.Count > 0)
                    {
                        // A negative result means no discount row shares this line's RowNumber, so
                        // the line gets no discount link.
                        int foundIndex = m_appliesToInvoiceDiscountLines.BinarySearch(0, m_appliesToInvoiceDiscountLines.Count, invoiceLine, new DetailCompare());

                        if (foundIndex >= 0)
                        {
                            invoiceLine.CashReceiptDiscountDetail = m_appliesToInvoiceDiscountLines[foundIndex];
                            // The receipt-wide discount account is taken from the matched discount
                            // row, so the last match seen in the loop decides it.
                            DiscountAccountReference = invoiceLine.CashReceiptDiscountDetail.AccountReference;
                        }
                    }

                    // Runs for every invoice line, whether or not it has a discount; for example,
                    // Amount 100 and DiscountAmount 5 give AmountPaidInternal 95.
                    invoiceLine.AmountPaidInternal = invoiceLine.Amount - invoiceLine.DiscountAmount;
                }
            }
        }

        /// <summary>
        /// The base handling runs first, then the agency key is stored on the tax row. The cast
        /// throws InvalidCastException if the row is not a ReceiptSalesLine.
        /// </summary>
        protected override void SetTaxAgency(SalesTaxAgency agency, TransactionDetail salesTaxLine)
        {
            base.SetTaxAgency(agency, salesTaxLine);
            ((ReceiptSalesLine)salesTaxLine).SalesTaxAgencyReference = agency.Key;
        }

        private void CheckInvoiceDetailOKToApplyTo(AccountingInvoice referencedInvoice)
        {
            // Each check throws on its first problem, so this list never holds more than one entry
            // when it is thrown.
            ValidationProblemList problems = new ValidationProblemList();

            // A null result means the invoice is not a sales invoice, and the else branch then
            // tries a credit memo.
            SalesInvoice salesInvoice = referencedInvoice as SalesInvoice;

            foreach (ReceiptInvoiceLine invLine in ApplyToInvoiceLines)
            {
                // Rejects a second line for the same invoice key among the lines already on the
                // receipt.
                if (invLine.InvoiceReference.Equals(referencedInvoice.Key))
                {
                    problems.Add(new DuplicateValueProblem(ProblemSeverity.Error, "InvoiceReference", "No two invoice line can reference the same transaction."));

                    throw new ValidationException(problems);
                }
            }

            if (salesInvoice != null)
            {
                // A sales invoice is rejected if its customer differs from the receipt's or its
                // AmountDue is exactly zero; one with AmountDue 0.01 for the same customer passes.
                if (!salesInvoice.CustomerReference.Equals(CustomerReference) || salesInvoice.AmountDue == Decimal.Zero)
                {
                    problems.Add(new InvalidEntityReferenceProblem(ProblemSeverity.Error, "CustomerReference",
                        "The sales invoice does not contain the same customer as the receipt or it has zero AmountDue."));

                    throw new ValidationException(problems);
                }
            }
            else
            {
                CustomerCreditMemo customerCreditMemo = referencedInvoice as CustomerCreditMemo;
                if (customerCreditMemo != null)
                {
                    // The same customer and nonzero-AmountDue rule applies to credit memos.
                    if (!customerCreditMemo.CustomerReference.Equals(CustomerReference) || customerCreditMemo.AmountDue == Decimal.Zero)
                    {
                        problems.Add(new InvalidEntityReferenceProblem(ProblemSeverity.Error, "CustomerReference",
                            "The customer credit memo does not contain the same customer as the receipt or it has zero AmountDue."));

                        throw new ValidationException(problems);
                    }
                }
                else
                {
                    // Any invoice type other than a sales invoice or a customer credit memo is
                    // rejected.
                    problems.Add(new InvalidEntityReferenceProblem(ProblemSeverity.Error, "ApplyToInvoiceLines",
                        "The cash receipt can be applied to either sales invoice or customer credit memo."));

                    throw new ValidationException(problems);
                }
            }
        }

        /// <summary>
        /// Creates a wrapped detail row tagged with the given row kind and wraps it through
        /// CreateNormalDistribution. The row is not added to any list, so each caller adds or
        /// inserts it itself.
        /// </summary>
        internal LINE_TYPE CreateCashReceiptDetail<LINE_TYPE>(zenvatoData.JournalRowExType rowExType) where LINE_TYPE : CashReceiptDetail
        {
            var entity = Context.WrappedContext.Factories.CashReceiptDetailFactory.Create();
            entity.JournalRowEx = rowExType;

            LINE_TYPE result = CreateNormalDistribution(entity) as LINE_TYPE;
            // Debug.Assert is compiled only into debug builds; in other builds a mismatched
            // LINE_TYPE just yields null from the as cast.
            System.Diagnostics.Debug.Assert(result != null);
            return result;
        }

        protected override TransactionDetail CreateSalesTaxDistribution(SalesTaxAgency agency, decimal tax)
        {
            var entity = Context.WrappedContext.Factories.CashReceiptDetailFactory.Create();
            entity.JournalRowEx = zenvatoData.JournalRowExType.CashReceiptSalesRow;
            // Goes through the generic transaction-detail factory, with RowNumber 0 and RowType
            // SalesTax. Together these keep the row out of Rows, which requires a positive number
            // and Normal type.
            TransactionDetail salesTaxLine = Context.Factories.TransactionDetailFactory.Create(entity);
            salesTaxLine.RowNumber = 0;
            salesTaxLine.RowType = zenvatoData.JrnlRowType.SalesTax;
            salesTaxLine.Description = string.Empty;

            return salesTaxLine;
        }

        /// <summary>
        /// Applies a prepayment by building a placeholder sales invoice whose key is the
        /// prepayment shadow of the given transaction's journal key, then adding it through
        /// the usual invoice-line path, including its checks.
        /// </summary>
        public ReceiptInvoiceLine AddReceiptPrepaymentLine(Check referencedInvoice)
        {
            var dummyInvoice = new BusinessLogic.SalesInvoice(new zenvatoData.JournalKey1KeyInfo(referencedInvoice.MyEntity.JournalKey.MakeShadowOfJournalKey(zenvatoData.JrnlShadowType.ShadowForPrePay)));
            // The domain SalesInvoice wraps the key-only business-logic invoice, so it fits the
            // AccountingInvoice parameter of AddReceiptInvoiceLine.
            var receiptInvoiceLine = new SalesInvoice(Context, dummyInvoice);

            return AddReceiptInvoiceLine(receiptInvoiceLine);

        }

        public ReceiptSalesLine AddReceiptSalesLine()
        {
            // Appends at the end of the detail list. The ItemAdded handler in
            // OnTransactionDetails_ListChanged then sets this receipt as the row's parent.
            ReceiptSalesLine cashReceiptDetail = CreateCashReceiptDetail<ReceiptSalesLine>(zenvatoData.JournalRowExType.CashReceiptSalesRow);
            CashReceiptDetails.Add(cashReceiptDetail);

            return cashReceiptDetail;
        }

        public ReceiptInvoiceLine AddReceiptInvoiceLine(AccountingInvoice referencedInvoice)
        {
            // Validation runs before any row is created, so a rejected invoice leaves the receipt
            // unchanged.
            CheckInvoiceDetailOKToApplyTo(referencedInvoice);

            ReceiptInvoiceLine cashReceiptDetail = CreateCashReceiptDetail<ReceiptInvoiceLine>(zenvatoData.JournalRowExType.CashReceiptInvoiceRow);
            // Fills the new line from the referenced invoice; the ordering below reads the line's
            // copied ledger date and post order.
            cashReceiptDetail.CopyFromInvoiceDetail(referencedInvoice);

            int foundIndex = -1;
            // Finds the first existing invoice line whose invoice is later, by ledger date and
            // then by post order on the same date; the new line goes just before it. For example,
            // with lines for day 1 and day 5, a day 3 invoice is inserted where the day 5 line is.
            foreach (ReceiptInvoiceLine receiptLine in ApplyToInvoiceLines)
            {
                if (receiptLine.MyEntity.SalesInvoice.LedgerKey.Date > cashReceiptDetail.MyEntity.SalesInvoice.LedgerKey.Date ||
                    (receiptLine.MyEntity.SalesInvoice.LedgerKey.Date == cashReceiptDetail.MyEntity.SalesInvoice.LedgerKey.Date &&
                    receiptLine.MyEntity.SalesInvoice.PostOrder > cashReceiptDetail.MyEntity.SalesInvoice.PostOrder))
                {
                    // The index is taken in the full detail list, not in the invoice view, because
                    // the insert happens in the full list.
                    foundIndex = CashReceiptDetails.IndexOf(receiptLine);
                    break;
                }
            }

            // If no later invoice line exists, the new line is appended at the end.
            if (foundIndex == -1)
                CashReceiptDetails.Add(cashReceiptDetail);
            else
                CashReceiptDetails.Insert(foundIndex, cashReceiptDetail);

            return cashReceiptDetail;
        }

        private void RemoveCashReceiptDetail(CashReceiptDetail receiptLine)
        {
            // Membership is checked against the wrapped entity's list through the non-generic
            // IList.Contains. A null row or one from another receipt throws ArgumentException.
            if (receiptLine == null || !((System.Collections.IList)MyEntity.CashReceiptDetails).Contains(receiptLine.MyEntity))
                throw new ArgumentException("The Receipt line can't be found.");

            MyEntity.CashReceiptDetails.Delete(receiptLine.MyEntity);
        }

        public void RemoveReceiptSalesDetail(ReceiptSalesLine detail)
        {
            RemoveCashReceiptDetail(detail);
        }

        public void RemoveReceiptInvoiceDetail(ReceiptInvoiceLine detail)
        {
            // The paired discount row is deleted first, while the invoice line still points to it,
            // so no discount row outlives its invoice line.
            if (detail.CashReceiptDiscountDetail != null)
            {
                RemoveCashReceiptDetail(detail.CashReceiptDiscountDetail);
            }

            RemoveCashReceiptDetail(detail);
        }

        /// <summary>
        /// Keeps an invoice line's discount row in step with its discount. Zero deletes the row and
        /// clears the link; any other value creates the row on first use and stores the amount
        /// negated.
        /// </summary>
        internal void ChangeDiscountAmount(ReceiptInvoiceLine sourceLine, decimal newValue)
        {
            if (newValue == Decimal.Zero)
            {
                if (sourceLine.CashReceiptDiscountDetail != null)
                {
                    RemoveCashReceiptDetail(sourceLine.CashReceiptDiscountDetail);
                    // Clears the link so a later nonzero value creates a fresh row instead of
                    // reusing the deleted one.
                    sourceLine.CashReceiptDiscountDetail = null;
                }
            }
            else
            {
                CashReceiptDetail discountDetail = sourceLine.CashReceiptDiscountDetail;

                if (discountDetail == null)
                {
                    // Discount rows are created with the NoneRow kind, unlike sales and invoice
                    // rows.
                    discountDetail = CreateCashReceiptDetail<CashReceiptDetail>(zenvatoData.JournalRowExType.NoneRow);
                    sourceLine.CashReceiptDiscountDetail = discountDetail;
                    // The link is set before CopyToDiscountLine, which lets the line fill the new
                    // row from its own data before the row joins the detail list.
                    sourceLine.CopyToDiscountLine(discountDetail);

                    CashReceiptDetails.Add(discountDetail);
                    // The new row takes the receipt-wide discount account, the same one
                    // OnPropertyChanged pushes to every discount row.
                    sourceLine.CashReceiptDiscountDetail.AccountReference = DiscountAccountReference;
                }

                // Stored as a negative amount; for example, a discount of 5 gives the row Amount
                // -5, and a later change to 8 rewrites it to -8.
                discountDetail.Amount = -newValue;
            }
        }

        /// <summary>
        /// True only when every card-holder field is unset. Once one field is found filled, the
        /// &amp;&amp; chain skips the remaining checks.
        /// </summary>
        private bool AreCardHolderFieldsEmpty()
        {
            bool overallEmpty = true;

            overallEmpty = overallEmpty && string.IsNullOrEmpty(MyEntity.CreditCardAddress.Name);
            overallEmpty = overallEmpty && string.IsNullOrEmpty(MyEntity.CreditCardAddress.Address1);
            overallEmpty = overallEmpty && string.IsNullOrEmpty(MyEntity.CreditCardAddress.City);
            overallEmpty = overallEmpty && string.IsNullOrEmpty(MyEntity.CreditCardAddress.State);
            overallEmpty = overallEmpty && string.IsNullOrEmpty(MyEntity.CreditCardAddress.Zip);
            overallEmpty = overallEmpty && string.IsNullOrEmpty(MyEntity.CreditCardAuthorizationCode);
            // A null date and DateTime.MinValue both count as unset.
            overallEmpty = overallEmpty && (MyEntity.CreditCardDate == DateTime.MinValue || MyEntity.CreditCardDate == null);
            overallEmpty = overallEmpty && string.IsNullOrEmpty(MyEntity.CreditCardNote);
            overallEmpty = overallEmpty && string.IsNullOrEmpty(MyEntity.CreditCardMaskedNumber);

            return overallEmpty;
        }

        protected void UpdateCreditCardAuthorizationStatus()
        {
            // Does nothing unless CreditCardAuthorizationInfo has been read on this instance.
            if (m_creditCardAuthorizationInfo != null)
            {
                // If AuthorizationStatus is set explicitly to Transmitted, Completed, DoNotCapture, AuthorizeOffline or AuthorizeOnline, leave it as is
                if ((MyEntity.CreditCardAuthorizationStatus != zenvatoData.CreditCardAuthStatus.Transmitted) &&
                    (MyEntity.CreditCardAuthorizationStatus != zenvatoData.CreditCardAuthStatus.Completed) &&
                    (MyEntity.CreditCardAuthorizationStatus != zenvatoData.CreditCardAuthStatus.DoNotCapture) &&
                    (MyEntity.CreditCardAuthorizationStatus != zenvatoData.CreditCardAuthStatus.AuthorizeOffline) && 
                    (MyEntity.CreditCardAuthorizationStatus != zenvatoData.CreditCardAuthStatus.AuthorizeOnline))
                {
                    // For a status not listed above: a masked card number gives Completed;
                    // otherwise no card-holder data at all gives NotApplicable, and any filled
                    // field gives Pending.
                    if (!string.IsNullOrEmpty(MyEntity.CreditCardMaskedNumber))
                    {
                        MyEntity.CreditCardAuthorizationStatus = zenvatoData.CreditCardAuthStatus.Completed;
                    }
                    else
                    {
                        if (AreCardHolderFieldsEmpty())
                        {
                            MyEntity.CreditCardAuthorizationStatus = zenvatoData.CreditCardAuthStatus.NotApplicable;
                        }
                        else
                        {
                            MyEntity.CreditCardAuthorizationStatus = zenvatoData.CreditCardAuthStatus.Pending;
                        }
                    }
                }
            }
        }

        internal override void PreSave()
        {
            // Sales lines and invoice lines each run their own PreSave before the status update.
            // The base PreSave runs last, after these updates.
            foreach (ReceiptSalesLine salesDetail in ApplyToSalesLines)
            {
                salesDetail.PreSave();
            }

            foreach (ReceiptInvoiceLine invDetail in ApplyToInvoiceLines)
            {
                invDetail.PreSave();
            }

            UpdateCreditCardAuthorizationStatus();

            base.PreSave();
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            // Each handled case does its own work first and then passes the name to the base
            // handler.
            switch (propertyName)
            {
                case "CustomerReference":
                    // A customer change copies the customer's bill-to address and tax code onto
                    // the receipt.
                    OnCustomerReferenceChanged(CustomerReference);
                    base.OnPropertyChanged(propertyName);
                    break;
                case "SalesTaxCodeReference":
                    // A tax code change recomputes the transaction data.
                    RefreshTransactionData();
                    base.OnPropertyChanged(propertyName);
                    break;
                case "DiscountAccountReference":
                    // A discount account change is pushed onto every existing discount row.
                    foreach (ReceiptInvoiceLine invLine in ApplyToInvoiceLines)
                    {
                        if (invLine.CashReceiptDiscountDetail != null)
                            invLine.CashReceiptDiscountDetail.AccountReference = DiscountAccountReference;
                    }
                    base.OnPropertyChanged(propertyName);
                    break;
                default:
                    base.OnPropertyChanged(propertyName);
                    break;
            }
        }

        protected override void OnCustomerReferenceChanged(EntityReference<Customer> custRef)
        {
            // The base handling runs first. The copy below happens only when the customer record
            // exists; otherwise the address and tax code are left as they are.
            base.OnCustomerReferenceChanged(custRef);

            if (Zenvato.BusinessLogic.Customer.DoesCustomerExist(custRef.Guid))
            {
                Customer customer = Context.Factories.CustomerFactory.Load(custRef);

                // Copies the bill-to name and each address field, including the tax code and
                // country, onto MainAddress.
                MainAddress.Name = customer.BillToContact.Address.Name;
                MainAddress.Address.Address1 = customer.BillToContact.Address.Address1;
                MainAddress.Address.Address2 = customer.BillToContact.Address.Address2;
                MainAddress.Address.City = customer.BillToContact.Address.City;
                MainAddress.Address.State = customer.BillToContact.Address.State;
                MainAddress.Address.Zip = customer.BillToContact.Address.Zip;
                MainAddress.Address.SalesTaxCode = customer.BillToContact.Address.SalesTaxCode;
                MainAddress.Address.Country = customer.BillToContact.Address.Country;

                // Goes through the SalesTaxCodeReference setter, so the wrapped SalesTaxCode is
                // written and the change is posted.
                SalesTaxCodeReference = EntityReference.Create<SalesTaxCode>(new KeyInfo<string>(customer.BillToContact.Address.SalesTaxCode));

                // Re-points the detail accounts to the new customer's default non-item account.
                UpdateTransactionDetailsAccountReference(DefaultNonItemAccount);
            }
        }

        public override EntityReference<Account> DefaultNonItemAccount
        {
            // Derived from the current customer reference on every read.
            get { return DefaultNonItemAccountFromCustomerReference(CustomerReference); }
        }

        public override void OnDetailAdded(int newIndex)
        {
            // The as cast yields null for rows that are not invoice lines, so only parentless
            // invoice lines get this receipt as parent here.
            ReceiptInvoiceLine invoiceLine = AllTransactionLines[newIndex] as ReceiptInvoiceLine;

            if (invoiceLine != null && invoiceLine.Parent == null)
            {
                invoiceLine.SetParentInfo(this, "CashReceiptDetails");
            }

            base.OnDetailAdded(newIndex);
        }

        public override void OnDetailUpdated(TransactionDetail detail, string propertyName)
        {
            // The base runs first. A discount amount change then recomputes the totals.
            base.OnDetailUpdated(detail, propertyName);

            if (propertyName == "DiscountAmount")
            {
                RefreshTransactionData();
            }
            else if (propertyName == "RowNumber")
            {
                // A row-number change on an invoice line is copied to its discount row, which
                // keeps the pair matchable by the RowNumber search in PrepareApplyToInvoiceLines.
                ReceiptInvoiceLine invoiceLine = detail as ReceiptInvoiceLine;
                if (invoiceLine != null && invoiceLine.CashReceiptDiscountDetail != null)
                    invoiceLine.CashReceiptDiscountDetail.RowNumber = invoiceLine.RowNumber;
            }
        }

        internal override string GetAlternatePropertyFromWrappedProperty(string propertyName)
        {
            string alternatePropertyName = base.GetAlternatePropertyFromWrappedProperty(propertyName);

            // The base is consulted first; the card fields are mapped only when it has no answer,
            // and an unlisted name returns whatever the base gave.
            if (String.IsNullOrEmpty(alternatePropertyName))
            {
                switch (propertyName)
                {
                    case "CreditCardAddress":
                        alternatePropertyName = "Address";
                        break;
                    case "CreditCardAuthorizationCode":
                        alternatePropertyName = "AuthorizationCode";
                        break;
                    case "CreditCardMaskedNumber":
                        alternatePropertyName = "LastFourDigits";
                        break;
                    case "CreditCardDate":
                        alternatePropertyName = "ExpirationDate";
                        break;
                    case "CreditCardNote":
                        alternatePropertyName = "Note";
                        break;
                    case "CreditCardAmountAuthorized":
                        alternatePropertyName = "AmountAuthorized";
                        break;
                    case "CreditCardAuthorizationStatus":
                        alternatePropertyName = "AuthorizationStatus";
                        break;
                }
            }

            return alternatePropertyName;
        }

        /// <summary>
        /// Fills this receipt to offset a voided invoice against the invoice that voids it.
        /// Customer, tax code and account come from the voided invoice, and one invoice line is
        /// added for each invoice.
        /// </summary>
        internal void PopulateReceiptforVoidedInvoice(SalesInvoice voided, SalesInvoice voider)
        {
            // Drops the last character of the voider's reference; a length-6 reference keeps its
            // first 5 characters, and an empty one makes Substring throw.
            ReferenceNumber = voider.ReferenceNumber.Substring(0, voider.ReferenceNumber.Length - 1);
            CustomerReference = voided.CustomerReference;
            SalesTaxCodeReference = voided.SalesTaxCodeReference;
            // The deposit ticket is the voider's short date string with its last two characters
            // removed, so the result follows the current culture's short date format.
            var date = voider.Date.ToShortDateString();
            DepositTicketID = date.Remove(date.Length - 2, 2);

            // The deposit date is written straight to the wrapped entity.
            MyEntity.DepositDate = voided.Date;

            PaymentMethod = "Cash";
            AccountReference = voided.AccountReference;

            // Both lines go through AddReceiptInvoiceLine, so each must pass the customer and
            // nonzero-AmountDue checks. A failure throws after the header fields are already set.
            var voidedLine = AddReceiptInvoiceLine(voided);
            // Assigns right to left: Amount gets the AmountDue first, then AmountPaid gets the
            // same value.
            voidedLine.AmountPaid = voidedLine.Amount = voided.AmountDue;
            var voiderLine = AddReceiptInvoiceLine(voider);
            voiderLine.AmountPaid = voiderLine.Amount = voider.AmountDue;
        }

        public decimal SalesTaxAmount
        {
            // Computed on each read rather than stored.
            get { return GetSalesTaxAmount(); }
        }
    }

    public partial class CashReceipt
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the CashReceipt class.
        /// </summary>
        /// <param name="owningContext">The owning context.</param>
        /// <param name="zenvatoEntity">The zenvato entity.</param>
        internal CashReceipt(CompanyContext owningContext, BusinessLogic.CashReceipt zenvatoEntity)
            : base(owningContext, zenvatoEntity)
        {
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the Key.
        /// </summary>
        public new EntityReference<CashReceipt> Key
        {
            // The base key seen as a typed reference; the as cast yields null if the base key is
            // of another type.
            get { return KeyAsBaseType as EntityReference<CashReceipt>; }
        }

        #endregion

        #region Overrides

        protected override EntityReference GenerateKeyFromWrappedEntity()
        {
            // Builds the reference from the wrapped entity's own keys.
            return EntityReference.Create<CashReceipt>(WrappedEntity.GetKeys());
        }

        #endregion

        #region Private Properties

        internal new BusinessLogic.CashReceipt MyEntity
        {
            // Typed view of the wrapped entity; null if it is not a business-logic cash receipt.
            get { return WrappedEntity as BusinessLogic.CashReceipt; }
        }

        #endregion
    }

    public partial class CashReceipt
    {
        /// <summary>
        /// Keys are wrapped-entity property names and values are domain names.
        /// GetPropertyFromWrappedProperty looks up by key, while DoesCashReceiptPropertyExist
        /// searches the values.
        /// </summary>
        private static Dictionary<String, String> s_propertyToWrappedPropertyList = new Dictionary<String, String>
        {
            { "CashReceiptDetails", "CashReceiptDetails" },
            { "CreditCardAuthorizationInfo", "CreditCardAuthorizationInfo" },
            { "RecordNumber", "CustomerReference" },
            { "DepositTicketId", "DepositTicketID" },
            { "PaymentMethod", "PaymentMethod" },
            { "ReceiptNum", "ReceiptNumber" },
            { "EmpRecordNumber", "SalesRepresentativeReference" },
            { "NOMAPPING_SalesTaxAmount", "SalesTaxAmount" },
            { "SalesTaxCode", "SalesTaxCodeReference" }
        };

        #region Custom Manual

        /// <summary>
        /// Orders detail rows by RowNumber alone. It is used both to sort discount rows and to
        /// search them with an invoice line, so two rows compare equal when their numbers match.
        /// </summary>
        private class DetailCompare : IComparer
        {
            public int Compare(object x, object y)
            {
                CashReceiptDetail invoiceDetailX = (CashReceiptDetail)x;
                CashReceiptDetail invoiceDetailY = (CashReceiptDetail)y;
                // The difference is cast to int; rows 7 and 3 give 4, and a positive result means
                // x sorts after y.
                return (int)(invoiceDetailX.RowNumber - invoiceDetailY.RowNumber);
            }
        }

        #endregion

        #region Fields

        #endregion

        #region Constructors

        #endregion

        #region Events

        #endregion

        #region Public Properties

        public EntityList<CashReceiptDetail> CashReceiptDetails
        {
            get
            {
                if (m_cashReceiptDetails == null)
                {
                    // Wraps the wrapped entity's detail list once; the filtered views and Rows all
                    // read from this list.
                    m_cashReceiptDetails = new EntityList<CashReceiptDetail>(Context, MyEntity.CashReceiptDetails);

                    // Runs after the field is assigned, so the property read inside
                    // SetParentForLineItems returns this list instead of building another.
                    SetParentForLineItems();

                    // The base list handlers are subscribed only after the existing rows have
                    // parents.
                    m_cashReceiptDetails.ListChanged += TransactionDetails_ListChanged;
                    m_cashReceiptDetails.RemovedItem += TransactionDetails_RemovedItem;
                }

                return m_cashReceiptDetails;
            }
        }

        public EntityReference<Customer> CustomerReference
        {
            get
            {
                // Built from the ledger record number, so an unset customer gives a reference
                // keyed by 0.
                if (m_customerReference == null)
                    m_customerReference = EntityReference.Create<Customer>(new KeyInfo<int>(MyEntity.LedgerKey.RecordNumber));

                return m_customerReference;
            }
            set
            {
                // Writes the integer key into the ledger record number, and a null or empty
                // reference writes 0. A reference without an integer key throws
                // RecordNotFoundException before anything changes.
                if (CustomerReference != value)
                {
                    if (value != null && !value.IsEmpty)
                    {
                        KeyInfo<int> keyValue = value.GetKey<KeyInfo<int>>();
                        if (keyValue != null)
                            MyEntity.LedgerKey.RecordNumber = keyValue.Key;
                        else
                            throw new RecordNotFoundException(value.ToString(), "");
                    }
                    else
                        MyEntity.LedgerKey.RecordNumber = 0;

                    // The cache takes the given value even when it is null; the next read then
                    // rebuilds it from the record number.
                    m_customerReference = value;
                    PostPropertySet("CustomerReference", value);
                }
            }
        }

        /// <summary>
        /// Same write-through pattern as PaidOnline: the wrapped value is set and posted only when
        /// it differs, and failures are translated.
        /// </summary>
        public string DepositTicketID
        {
            get
            {
                return MyEntity.DepositTicketId;
            }
            set
            {
                try
                {
                    if (DepositTicketID != value)
                    {
                        MyEntity.DepositTicketId = value;
                        PostPropertySet("DepositTicketID", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        public string PaymentMethod
        {
            get
            {
                return MyEntity.PaymentMethod;
            }
            set
            {
                try
                {
                    if (PaymentMethod != value)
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

        public string ReceiptNumber
        {
            get
            {
                return MyEntity.ReceiptNum;
            }
            set
            {
                try
                {
                    if (ReceiptNumber != value)
                    {
                        MyEntity.ReceiptNum = value;
                        PostPropertySet("ReceiptNumber", value);
                    }
                }
                catch (Exception ex)
                {
                    throw ExceptionTranslator.TranslateDomainException(this, ex);
                }
            }
        }

        public EntityReference<Employee> SalesRepresentativeReference
        {
            get
            {
                // Mirrors CustomerReference, using the employee record number, with 0 meaning
                // none.
                if (m_salesRepresentativeReference == null)
                    m_salesRepresentativeReference = EntityReference.Create<Employee>(new KeyInfo<int>(MyEntity.EmpRecordNumber));

                return m_salesRepresentativeReference;
            }
            set
            {
                if (SalesRepresentativeReference != value)
                {
                    if (value != null && !value.IsEmpty)
                    {
                        KeyInfo<int> keyValue = value.GetKey<KeyInfo<int>>();
                        if (keyValue != null)
                            MyEntity.EmpRecordNumber = keyValue.Key;
                        else
                            throw new RecordNotFoundException(value.ToString(), "");
                    }
                    else
                        MyEntity.EmpRecordNumber = 0;

                    m_salesRepresentativeReference = value;
                    PostPropertySet("SalesRepresentativeReference", value);
                }
            }
        }

        public EntityReference<SalesTaxCode> SalesTaxCodeReference
        {
            get
            {
                // Built from the wrapped string tax code. The setter writes string.Empty for a
                // null or empty reference and throws if the key is not a string key.
                if (m_salesTaxCodeReference == null)
                    m_salesTaxCodeReference = EntityReference.Create<SalesTaxCode>(new KeyInfo<string>(MyEntity.SalesTaxCode));

                return m_salesTaxCodeReference;
            }
            set
            {
                if (SalesTaxCodeReference != value)
                {
                    if (value != null && !value.IsEmpty)
                    {
                        KeyInfo<string> keyValue = value.GetKey<KeyInfo<string>>();
                        if (keyValue != null)
                            MyEntity.SalesTaxCode = keyValue.Key;
                        else
                            throw new RecordNotFoundException(value.ToString(), "");
                    }
                    else
                        MyEntity.SalesTaxCode = string.Empty;

                    m_salesTaxCodeReference = value;
                    PostPropertySet("SalesTaxCodeReference", value);
                }
            }
        }

        public EntityList<CashReceiptDetail> Rows
        {
            get
            {
                if (m_rows == null)
                {
                    // Keeps only rows with a positive RowNumber and Normal RowType, so the
                    // sales-tax row with RowNumber 0 is excluded.
                    m_rows = new EntityList<CashReceiptDetail>(Context, AllTransactionLines,
                                                       detail => detail.RowNumber > 0 && detail.RowType == zenvatoData.JrnlRowType.Normal);
                }

                return m_rows;
            }
        }

        #endregion

        #region Overrides

        protected override void OnTransactionDetails_ListChanged(object sender, ListChangedEventArgs e)
        {
            // After the base handling, each newly added row at e.NewIndex gets this receipt as
            // parent, whatever its type.
            base.OnTransactionDetails_ListChanged(sender, e);

            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                CashReceiptDetails[e.NewIndex].SetParentInfo(this, "CashReceiptDetails");
            }
        }


        #endregion

        #region Methods

        protected override void DetachFromDataSource()
        {
            // Drops every cached list, view, reference and the card info, so the next reads
            // rebuild them from the wrapped entity. The base detach runs last.
            m_cashReceiptDetails = null;
            m_appliesToSalesLines = null;
            m_appliesToInvoiceLines = null;
            m_appliesToInvoiceDiscountLines = null;
            m_rows = null;
            m_creditCardAuthorizationInfo = null;
            m_customerReference = null;
            m_salesRepresentativeReference = null;
            m_salesTaxCodeReference = null;

            base.DetachFromDataSource();
        }

        private void SetParentForLineItems()
        {
            // Only rows without a parent are tagged, and rows already parented are left as they
            // are.
            foreach (CashReceiptDetail detail in CashReceiptDetails)
            {
                if (detail.Parent == null)
                    detail.SetParentInfo(this, "CashReceiptDetails");
            }
        }
        #endregion
    }

    public partial class CashReceipt
    {
        #region Property Map

        /// <summary>
        /// Maps the property name taken from a domain path to the wrapped entity's path, with
        /// unlisted names deferring to Check. For example, CustomerReference maps to
        /// LedgerKey_RecordNumber.
        /// </summary>
        internal static String MapCashReceiptPropertyPath(String propertyPath)
        {
            String wrappedPropertyPath = String.Empty;

            switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    wrappedPropertyPath = "JournalGUID";
                    break;
                case "CustomerReference":
                    wrappedPropertyPath = "LedgerKey_RecordNumber";
                    break;
                case "DepositTicketID":
                    wrappedPropertyPath = "DepositTicketId";
                    break;
                case "PaymentMethod":
                    wrappedPropertyPath = "PaymentMethod";
                    break;
                case "ReceiptNumber":
                    wrappedPropertyPath = "ReceiptNum";
                    break;
                case "SalesRepresentativeReference":
                    wrappedPropertyPath = "EmpRecordNumber";
                    break;
                case "SalesTaxCodeReference":
                    wrappedPropertyPath = "SalesTaxCode";
                    break;
                default:
                    wrappedPropertyPath = Check.MapCheckPropertyPath(propertyPath);
                    break;
            }

            return wrappedPropertyPath;
        }

        #endregion

        #region Filter Transformation

        /// <summary>
        /// Turns a filter value for a reference property into the raw key the wrapped field holds:
        /// a Guid for Key, an int for customer and sales rep, and a string for the tax code.
        /// </summary>
        internal static Object TransformCashReceiptPropertyValue(String propertyPath, Object value)
        {
            Object filterExpressionValue = value;

            String propertyName = BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath);
            switch (propertyName)
            {
                case "Key":
                    // A value of any other type throws ArgumentException. A matching reference
                    // without a key of the expected type passes through unchanged.
                    if (value is EntityReference<CashReceipt>)
                    {
                        KeyInfo<Guid> keyValue = (value as EntityReference<CashReceipt>).GetKey<KeyInfo<Guid>>();
                        if (keyValue != null)
                        {
                            filterExpressionValue = keyValue.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(String.Format(Sage.Zenvato.Domain.Properties.Resources.InvalidFilterConstruct_EntityReferencePathUsedWithNonEntityReference_Prop_1, propertyPath));
                    }
                    break;
                case "CustomerReference":
                    if (value is EntityReference<Customer>)
                    {
                        KeyInfo<int> keyValue = (value as EntityReference<Customer>).GetKey<KeyInfo<int>>();
                        if (keyValue != null)
                        {
                            filterExpressionValue = keyValue.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(String.Format(Sage.Zenvato.Domain.Properties.Resources.InvalidFilterConstruct_EntityReferencePathUsedWithNonEntityReference_Prop_1, propertyPath));
                    }
                    break;
                case "SalesRepresentativeReference":
                    if (value is EntityReference<Employee>)
                    {
                        KeyInfo<int> keyValue = (value as EntityReference<Employee>).GetKey<KeyInfo<int>>();
                        if (keyValue != null)
                        {
                            filterExpressionValue = keyValue.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(String.Format(Sage.Zenvato.Domain.Properties.Resources.InvalidFilterConstruct_EntityReferencePathUsedWithNonEntityReference_Prop_1, propertyPath));
                    }
                    break;
                case "SalesTaxCodeReference":
                    if (value is EntityReference<SalesTaxCode>)
                    {
                        KeyInfo<string> keyValue = (value as EntityReference<SalesTaxCode>).GetKey<KeyInfo<string>>();
                        if (keyValue != null)
                        {
                            filterExpressionValue = keyValue.Key;
                        }
                    }
                    else
                    {
                        throw new ArgumentException(String.Format(Sage.Zenvato.Domain.Properties.Resources.InvalidFilterConstruct_EntityReferencePathUsedWithNonEntityReference_Prop_1, propertyPath));
                    }
                    break;
                default:
                    filterExpressionValue = Check.TransformCheckPropertyValue(propertyPath, value);
                    break;
            }

            return filterExpressionValue;
        }

        /// <summary>
        /// Expressions on this entity's own properties are kept as they are; all others go to the
        /// Check translation.
        /// </summary>
        internal static FilterExpression TranslateCashReceiptPropertyFilterExpression(PropertyFilterExpression propExpr, String propertyPath)
        {
            FilterExpression newExpression = null;

            switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(propertyPath))
            {
                case "Key":
                    newExpression = propExpr;
                    break;
                case "CustomerReference":
                case "DepositTicketID":
                case "PaymentMethod":
                case "ReceiptNumber":
                case "SalesRepresentativeReference":
                case "SalesTaxCodeReference":
                    newExpression = propExpr;
                    break;
                default:
                    newExpression = Check.TranslateCheckPropertyFilterExpression(propExpr, propertyPath);
                    break;
            }

            return newExpression;
        }

        #endregion

        #region Sort Transformation

        /// <summary>
        /// Sorting on this entity's own properties orders by the wrapped path in the requested
        /// direction; other names defer to Check.
        /// </summary>
        internal static SortExpression TranslateCashReceiptSorter(String domainPropertyPath, String bllPropertyPath, Boolean isAscending)
        {
            SortExpression sortExpression = null;

            switch (BaseDomainEntity.GetPropertyNameFromPropertyPath(domainPropertyPath))
            {
                case "Key":
                    if (isAscending)
                        sortExpression = SortExpression.OrderByAscending(bllPropertyPath);
                    else
                        sortExpression = SortExpression.OrderByDescending(bllPropertyPath);
                    break;
                case "CustomerReference":
                case "DepositTicketID":
                case "PaymentMethod":
                case "ReceiptNumber":
                case "SalesRepresentativeReference":
                case "SalesTaxCodeReference":
                    if (isAscending)
                        sortExpression = SortExpression.OrderByAscending(bllPropertyPath);
                    else
                        sortExpression = SortExpression.OrderByDescending(bllPropertyPath);
                    break;
                default:
                    sortExpression = Check.TranslateCheckSorter(domainPropertyPath, bllPropertyPath, isAscending);
                    break;
            }

            return sortExpression;
        }

        #endregion

        #region Property Translators

        /// <summary>
        /// Looks in the receipt's own map first, then in the base. If both give nothing, it asks
        /// the detail rows and returns the first non-empty answer.
        /// </summary>
        internal override String GetPropertyFromWrappedProperty(String wrappedPropertyName)
        {
            String propertyName = String.Empty;
            if (!s_propertyToWrappedPropertyList.TryGetValue(wrappedPropertyName, out propertyName))
                propertyName = base.GetPropertyFromWrappedProperty(wrappedPropertyName);

            if (String.IsNullOrEmpty(propertyName) && this.CashReceiptDetails.Count > 0)
            {
                // Each row type is asked only once; with five sales rows and two invoice rows,
                // only two rows are consulted.
                HashSet<Type> checkForBasePropertyHash = new HashSet<Type>();

                foreach (CashReceiptDetail cashReceiptDetail in this.CashReceiptDetails)
                {
                    Type cashReceiptDetailType = cashReceiptDetail.GetType();

                    if (checkForBasePropertyHash.Add(cashReceiptDetailType))
                    {
                        propertyName = cashReceiptDetail.GetPropertyFromWrappedProperty(wrappedPropertyName);
                        if (!String.IsNullOrEmpty(propertyName))
                            break;
                    }
                }
            }

            return propertyName;
        }

        #endregion

        #region Schemas
      
        internal static bool DoesCashReceiptPropertyExist(String propertyName)
        {
            // Searches the map's values, which are domain names, and then the Check property set.
            return (s_propertyToWrappedPropertyList.ContainsValue(propertyName) || Check.DoesCheckPropertyExist(propertyName));
        }

        #endregion
    }
}
