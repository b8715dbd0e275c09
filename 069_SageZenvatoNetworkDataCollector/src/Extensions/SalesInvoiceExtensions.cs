/*
 * Turns a sales invoice into one CSV record for upload and derives invoice values: open status,
 * sales tax total and visible detail lines. ExtractData appends fields in exactly the order of
 * Columns, 27 in all, with the customer, company key and an optional employee lookup filling their
 * slots. Fixed values stand in for currency rate, currency code, invoice type and match action.
 * The record keeps the journal GUID as both its ERP key and its Key, plus the invoice revision.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Zenvato.Network.DataCollector.DataTypes;
using Sage.Zenvato.Network.DataCollector.Helpers;
using Sage.Zenvato.Network.DataCollector.Extensions;

namespace Sage.Zenvato.Network.DataCollector.Extensions
{
    internal static class SalesInvoiceExtensions
    {
        /// <summary>
        /// The header order; ExtractData must append one field per entry in this same order, so
        /// adding or moving a column means changing both.
        /// </summary>
        public static readonly string[] Columns =
            {"erpKey", "CompanyErpKey", "CustomerErpKey", "currencyRate", "currencyCode", "invoiceTypeCode", "invoiceStatusCode", "totalAmount", "outstandingBalanceAmount", "salesTaxAmount", "invoiceDate", "isVoided", "referenceCode", "paymentDueDate", "discountDate", "discountAmount", "specialTerms", "salespersonName", "salespersonCode", "invoiceClosedDate", "originAddressLine1", "originAddressLine2", "originAddressCity", "originAddressRegion", "originAddressPostalCode", "originAddressCountry", "onMatchAction"};

        public static string GetErpKey(this Zenvato.BusinessLogic.SalesInvoice invoice)
        {
            return invoice.JournalGUID.ToString();
        }

        public static bool IsOpen(this Zenvato.BusinessLogic.SalesInvoice invoice)
        {
            // A completed date whose day equals DateTime.MaxValue's day counts as no completion,
            // so such an invoice is reported as open, just like one with no date at all.
            return !invoice.CompletedDate.HasValue || invoice.CompletedDate.Value.Date == DateTime.MaxValue.Date;
        }

        public static decimal TotalSalesTax(this Zenvato.BusinessLogic.SalesInvoice invoice)
        {
            // Only detail rows of the sales-tax type are summed; an invoice with none gives 0.
            return invoice.SalesInvoiceDetails
                .Where(d => d.RowType == Zenvato.DataTypes.JrnlRowType.SalesTaxLine)
                .Sum(p => p.Amount);
        }

        public static List<Zenvato.BusinessLogic.SalesInvoiceDetail> GetVisibleDetails(this Zenvato.BusinessLogic.SalesInvoice invoice)
        {
            // Keeps rows numbered above zero whose type is item, retainage or rotation retainage;
            // all other row types are left out.
            List<Zenvato.BusinessLogic.SalesInvoiceDetail> test =
                invoice.SalesInvoiceDetails.Where(d => d.RowNumber > 0 && (d.RowType == Zenvato.DataTypes.JrnlRowType.Item ||
                                                                           d.RowType == Zenvato.DataTypes.JrnlRowType
                                                                               .Retainage ||
                                                                           d.RowType == Zenvato.DataTypes
                                                                               .JrnlRowType.RotationRetainage))
                    .ToList();

            // Lines and tax carry the opposite sign of the main amount: item lines totalling -90
            // with -10 tax match a main amount of 100, so no warning. A mismatch is only logged
            // and the list is still returned.
            if (test.Sum(p => p.Amount) + invoice.TotalSalesTax() != -invoice.MainAmount)
            {
                Helpers.SageNetworkLogFile.Instance.Warning("Invoice Lines to not equal Invoice total.  Invoice Number:" + invoice.Reference);
            }

            return test;
        }

        public static ExtractedRecord ExtractData(
            this Zenvato.BusinessLogic.SalesInvoice invoice,
            string companyErpKey,
            Zenvato.BusinessLogic.Customer customer)
        {
            // The builder is sized to the column count, and each AppendField call below fills the
            // next column in Columns order.
            var builder = new CsvLineBuilder(SalesInvoiceExtensions.Columns.Length);
            builder.AppendField(invoice.GetErpKey(), maxLength: 100);
            builder.AppendField(companyErpKey, maxLength: 100);
            builder.AppendField(customer.GetErpKey(), maxLength: 100);
            // Currency rate is always 1.0, paired with the fixed "USD" code that follows.
            builder.AppendField(1.0m); //CurrencyRate
            builder.AppendField("USD", maxLength: 3);
            builder.AppendField("AR Invoice");
            builder.AppendField(invoice.IsOpen() ? "Open" : "Closed");
            builder.AppendField(invoice.MainAmount);
            builder.AppendField(invoice.AmountDue);
            builder.AppendField(invoice.TotalSalesTax());
            builder.AppendField(invoice.LedgerKeyDate, "yyyy-MM-dd");
            builder.AppendField(invoice.TrxVoidedBy != 0);
            builder.AppendField(invoice.Reference);
            builder.AppendField(invoice.DateDue, "yyyy-MM-dd");
            builder.AppendField(invoice.Discountdate, "yyyy-MM-dd");
            builder.AppendField(invoice.DiscountAmount);
            builder.AppendField(invoice.TermsDescription);
            // The salesperson name and code take two columns; when there is no employee record,
            // two empty fields keep the remaining columns in place.
            if (invoice.EmpRecordNumber > 0)
            {
                var employee = new Zenvato.BusinessLogic.MiniEmployee();
                employee.Load(invoice.EmpRecordNumber);
                builder.AppendField(employee.EmployeeName);
                builder.AppendField(employee.ID);
            }
            else
            {
                builder.AppendField(string.Empty);
                builder.AppendField(string.Empty);
            }

            builder.AppendField(invoice.CompletedDate, "yyyy-MM-dd");
            builder.AppendField(customer.Address1, 80);
            builder.AppendField(customer.Address2, 80);
            builder.AppendField(customer.City, 100);
            builder.AppendField(customer.State, 50);
            builder.AppendField(customer.Zip, 10);
            builder.AppendField(customer.Country);
            builder.AppendField("Update");

            // The ERP key is the GUID text, 36 characters, inside the 64-character limit that
            // ExtractedRecord's ErpKey setter enforces; an empty builder result would make the
            // CsvLine setter throw.
            return new ExtractedRecord()
            {
                ErpKey = invoice.GetErpKey(), CsvLine = builder.ToString(), Revision = invoice.Revision.ToInt(),
                Key = invoice.JournalGUID
            };
        }
    }
}
