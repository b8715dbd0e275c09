/*
 * Builds the header CSV row for a customer credit memo. It also supplies the helpers that pick the
 * visible detail lines, decide whether the memo is open and total its tax. The header uses the
 * sales invoice column layout with the type "AR Credit Memo", so a credit memo is sent as an
 * invoice-shaped record. The detail extraction relies on GetVisibleDetails for the lines it sends.
 */
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Network.DataCollector.DataTypes;
using Sage.Zenvato.Network.DataCollector.Helpers;
using Sage.Zenvato.Network.DataCollector.SageNetworkModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sage.Zenvato.Network.DataCollector.Extensions
{
    internal static class CreditMemoExtensions
    {
        public static string GetErpKey(this CustomerCreditMemo creditMemo) => $"{creditMemo.JournalGUID}";

        /// <summary>
        /// A visible line with no linked invoice counts as not extracted, so one such line makes
        /// the result false. A memo with no visible lines gives true, because Any on an empty list
        /// is false.
        /// </summary>
        public static bool AreRelatedInvoicesExtracted(this CustomerCreditMemo creditMemo)
        {
            return !creditMemo.GetVisibleDetails().Any(p => !p.IsRelatedInvoiceExtracted());
        }

        /// <summary>
        /// A null CompletedDate means open, and a date on DateTime.MaxValue's day also means open.
        /// Any other date, for example a real completion day, means closed.
        /// </summary>
        public static bool IsOpen(this CustomerCreditMemo creditMemo) => creditMemo.CompletedDate != null
                ? creditMemo.CompletedDate.Value.Date == DateTime.MaxValue.Date
                : true;

        /// <summary>
        /// Sums Tax rows across all details, including rows with row number 0 that
        /// GetVisibleDetails drops.
        /// </summary>
        public static decimal TotalSalesTax(this CustomerCreditMemo creditMemo) =>
            creditMemo.CreditMemoDetails.Where(d => d.RowType == JrnlRowType.Tax).Sum(p => p.Amount);

        /// <summary>
        /// The credit memo details (aka credit memo lines) for a credit memo may include several types of row types.
        /// The Register (aka source) type is the credit memo detail that links back to the credit targeted to this credit memo.
        /// Visible details include register (aka source), debit (aka target), and immediate payment.
        /// Hidden details include tax.
        /// </summary>
        /// <param name="creditMemo">The credit memo detail to determine visible lines.</param>
        /// <returns></returns>
        public static List<CustomerCreditMemoDetail> GetVisibleDetails(this CustomerCreditMemo creditMemo)
        {
            // Rows with RowNumber 0 or below are excluded even when their type is visible.
            var visibleLines = creditMemo.CreditMemoDetails.Where(d => d.RowNumber > 0
                                                                   && (d.RowType == JrnlRowType.Register
                                                                       || d.RowType == JrnlRowType.Debit
                                                                       || d.RowType == JrnlRowType.ImmediatePayment)).ToList();

            // Visible lines plus tax should equal the negated MainAmount. For example, lines of
            // -90 and tax of -10 give -100, which matches a MainAmount of 100. A mismatch only
            // logs a warning, and the lines are still returned. Each call logs again, so one memo
            // can produce repeated warnings.
            var visibleTotal = visibleLines.Sum(p => p.Amount) + creditMemo.TotalSalesTax();

            if (visibleTotal != -creditMemo.MainAmount)
            {
                SageNetworkLogFile.Instance.Warning("Lines to not equal total.  Credit Memo Number:" + creditMemo.Reference);
            }

            return visibleLines;
        }

        public static ExtractedRecord ExtractData(this CustomerCreditMemo creditMemo, string companyErpKey, Customer customer)
        {

            // Sized from the sales invoice columns, so the count and order of the fields below
            // must follow that layout.
            var csvLineBuilder = new CsvLineBuilder(SalesInvoiceExtensions.Columns.Length);

            csvLineBuilder.AppendField(creditMemo.GetErpKey(), 100);
            csvLineBuilder.AppendField(companyErpKey, 100);
            csvLineBuilder.AppendField(customer.GetErpKey(), 100);
            // A fixed 1.0 and the code "USD" are written for every credit memo.
            csvLineBuilder.AppendField(1.0m);
            csvLineBuilder.AppendField("USD", 3);
            csvLineBuilder.AppendField("AR Credit Memo");
            csvLineBuilder.AppendField(creditMemo.IsOpen() ? "Open" : "Closed");
            csvLineBuilder.AppendField(creditMemo.MainAmount);
            csvLineBuilder.AppendField(creditMemo.AmountDue);
            csvLineBuilder.AppendField(creditMemo.TotalSalesTax());
            csvLineBuilder.AppendField(creditMemo.LedgerKeyDate, "yyyy-MM-dd");
            // The voided flag is true when TrxVoidedBy is any nonzero value.
            csvLineBuilder.AppendField(creditMemo.TrxVoidedBy != 0);
            csvLineBuilder.AppendField(creditMemo.Reference);
            csvLineBuilder.AppendField(creditMemo.DateDue, "yyyy-MM-dd");
            csvLineBuilder.AppendField(creditMemo.Discountdate, "yyyy-MM-dd");
            csvLineBuilder.AppendField(creditMemo.DiscountAmount);

            csvLineBuilder.AppendField(creditMemo.TermsDescription);
            // The employee is loaded only for a positive record number. Otherwise two empty fields
            // keep the later columns aligned.
            if (creditMemo.EmpRecordNumber > 0)
            {
                var employee = new MiniEmployee();
                employee.Load(creditMemo.EmpRecordNumber);
                csvLineBuilder.AppendField(employee.EmployeeName);
                csvLineBuilder.AppendField(employee.ID);
            }
            else
            {
                csvLineBuilder.AppendField(string.Empty);
                csvLineBuilder.AppendField(string.Empty);
            }

            csvLineBuilder.AppendField(creditMemo.CompletedDate, "yyyy-MM-dd");

            // The address fields come from the customer passed in, which must not be null.
            csvLineBuilder.AppendField(customer.Address1, 80);
            csvLineBuilder.AppendField(customer.Address2, 80);
            csvLineBuilder.AppendField(customer.City, 100);
            csvLineBuilder.AppendField(customer.State, 50);
            csvLineBuilder.AppendField(customer.Zip, 10);
            csvLineBuilder.AppendField(customer.Country);
            csvLineBuilder.AppendField("Update");

            return new ExtractedRecord
            {
                ErpKey = creditMemo.GetErpKey(),
                CsvLine = csvLineBuilder.ToString(),
                Revision = creditMemo.Revision.ToInt(),
                Key = creditMemo.JournalGUID
            };

        }
    }
}
