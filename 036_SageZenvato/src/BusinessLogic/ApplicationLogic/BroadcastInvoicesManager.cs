/*
 * Makes one sales invoice per selected customer from a memorized invoice, then prints or emails
 * forms for a list of invoices. CreateInvoices first checks the template and stops with a
 * localized message if it is not allowed. Otherwise it clones the template for each customer and
 * returns the clones without saving them. Both output lists are created up front, so callers get
 * empty lists rather than null on failure.
 */
using System;
using System.Collections.Generic;
using Sage.Zenvato.InterOp.Managed;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.BusinessLogic.ApplicationLogic
{
    /// <summary>
    /// Static manger class providing services for broadcasting sales invoices
    /// </summary>
    public class BroadcastInvoicesManager
    {
        /// <summary>
        /// Returns false only when the template check fails, and then createdInvoices is empty and
        /// messages holds the reason.
        /// </summary>
        public static bool CreateInvoices(string memorizedId, List<Guid> selectedCustomers, DateTime transactionDate, out List<SalesInvoice> createdInvoices, out List<string> messages)
        {
            createdInvoices = new List<SalesInvoice>();
            messages = new List<string>();

            // Clone the selected memorized invoice to create template for each customer
            MemorizedSalesInvoice selectedMemorizedInvoice = new MemorizedSalesInvoice(new KeyInfo<string>(memorizedId));
            // One template check covers the whole batch, so a bad template blocks every customer.
            if (!IsValidTemplate(selectedMemorizedInvoice, messages))
                return false;

            // An empty customer list returns true with no invoices.
            foreach (Guid customerGuid in selectedCustomers)
            {
                Customer targetCustomer = new Customer(new KeyInfo<Guid>(customerGuid));
                // A fresh clone for each customer keeps the invoices from sharing one object.
                SalesInvoice customerInvoice = (SalesInvoice)selectedMemorizedInvoice.Clone();
                // Marks the clone as a new record, so it is added and not treated as an update of
                // the memorized invoice.
                customerInvoice.ResetAsAdded();
                // Only the customer record number and the date are changed, and all other template
                // data carries over.
                customerInvoice.LedgerKey.Data.RecordNumber = targetCustomer.RecordNumber;
                customerInvoice.LedgerKey.Data.Date = transactionDate;
                createdInvoices.Add(customerInvoice);
            }
            return true;
        }

        private static bool IsValidTemplate(MemorizedSalesInvoice template, List<string> messages)
        {
            // Serialized inventory items make the template invalid, and the message is looked up
            // by resource key.
            if (template.HasSerializedInventoryItems())
            {
                messages.Add(ResourceManager.Instance.GetString("BroadcastInvoices.Error.SerializedItem"));
                return false;
            }
            return true;
        }

        private static bool IsValidInvoiceDate(DateTime transactionDate, List<string> messages)
        {
            uint currentPeriod = GLPeriods.Instance.CurrentPeriod;
            DateTime fromDate = GLPeriods.Instance.GetFromDateForPeriod(currentPeriod);
            if (transactionDate < fromDate)
            {
                messages.Add(ResourceManager.Instance.GetString("BroadcastInvoices.Error.DatePriorPeriod"));
                return false;
            }
            DateTime toDate = GLPeriods.Instance.GetToDateForPeriod(41);
            if (transactionDate > toDate)
            {
                messages.Add(ResourceManager.Instance.GetString("BroadcastInvoices.Error.DatePastOpenYears"));
                return false;
            }
            return true;
        }

        public static void ProcessInvoices(List<SalesInvoice> invoices, InvoiceDistributionMethod selectedMethod)
        {
            // The report call runs once per invoice in the list.
            foreach (SalesInvoice invoice in invoices)
            {
                switch (selectedMethod)
                {
                    case InvoiceDistributionMethod.ForcePrint:
                        ReportInterop.PrintForm("INV01031.FRM", "Sales Invoices");
                        break;
                    case InvoiceDistributionMethod.ForceEmail:
                        ReportInterop.EmailForm("INV01031.FRM", "Sales Invoices");
                        break;
                    case InvoiceDistributionMethod.UseCustomerSetting:
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
