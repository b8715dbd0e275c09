/*
 * Turns each visible detail line of a sales invoice into a CSV record for the invoice line
 * columns. The fields follow the order of Columns. Account fields come from a MiniAccount that is
 * reused across lines, and product codes come from an inventory item loaded per line. The origin
 * address comes from the customer record, the bill-to address from the customer's primary contact,
 * and the ship-to address from the invoice. One builder is reused and cleared after each record.
 */
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Network.DataCollector.DataTypes;
using Sage.Zenvato.Network.DataCollector.Helpers;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using System.Collections.Generic;
using System.Linq;

using BLL = Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.Network.DataCollector.Extensions
{
    static class SalesInvoiceDetailExtensions
    {
        #region CSV Columns

        public static readonly string[] Columns = new string[] {
            "erpKey",
            "invoiceErpKey",
            "lineNumber",
            "financialAccountErpKey",
            "accountNumber",
            "description",
            "totalAmount",
            "productCode",
            "unitPrice",
            "quantity",
            "originAddressLine1",
            "originAddressLine2",
            "originAddressCity",
            "originAddressRegion",
            "originAddressPostalCode",
            "originAddressCountry",
            "billToAddressLine1",
            "billToAddressLine2",
            "billToAddressCity",
            "billToAddressRegion",
            "billToAddressPostalCode",
            "billToAddressCountry",
            "shipToAddressLine1",
            "shipToAddressLine2",
            "shipToAddressCity",
            "shipToAddressRegion",
            "shipToAddressPostalCode",
            "shipToAddressCountry",
            "onMatchAction"
        };

        #endregion CSV Columns

        public static string GetErpKey(this BLL.SalesInvoiceDetail detail)
        {
            return detail.GUID.ToString();
        }

        public static List<ExtractedRecord> ExtractDetailData(this BLL.SalesInvoice invoice, BLL.Customer customer)
        {
            List<ExtractedRecord> list = new List<ExtractedRecord>();

            // Create the CDV column mapping for these detail onject.  The columns should be the same size as the Columns array and in specific positions
            var builder = new CsvLineBuilder(SalesInvoiceDetailExtensions.Columns.Length);
            // Acts as a one-entry cache: the account is reloaded only when a line's GL account
            // number differs from the last one loaded. For example, lines with accounts 4000, 4000
            // and 5000 cause two loads.
            MiniAccount miniAccount = new MiniAccount();
            var lines = invoice.GetVisibleDetails();
            foreach (var line in lines)
            {
                builder.AppendField(line.GUID);
                builder.AppendField(invoice.GetErpKey(), 100);
                builder.AppendField(line.DistNumber);
                // Lines without a GL account get two empty fields, so the account key and account
                // number positions stay aligned.
                if (line.GLAcntNumber > 0)
                {
                    if (miniAccount == null || miniAccount.RecordNumber != line.GLAcntNumber)
                    {
                        miniAccount.Load(line.GLAcntNumber);
                    }
                    builder.AppendField(miniAccount.GetErpKey(), 100);
                    builder.AppendField(miniAccount.ID);

                }
                else
                {
                    builder.AppendField(string.Empty, 0);
                    builder.AppendField(string.Empty, 0);
                }
                builder.AppendField(line.RowDescription, 255);
                builder.AppendField(line.Amount);
                // The item is loaded for every line that has an item record number, with no
                // caching. Lines without an item get an empty product code.
                if (line.ItemRecordNumber > 0)
                {
                    BLL.MiniInventoryItem miniInventoryItem = new BLL.MiniInventoryItem();
                    miniInventoryItem.Load(line.ItemRecordNumber);
                    builder.AppendField(miniInventoryItem.ID);
                }
                else
                {
                    builder.AppendField(string.Empty, 0);
                }
                builder.AppendField(line.UnitPrice);
                builder.AppendField(line.Quantity);
                // The origin address fields are filled from the customer's own address on every
                // line.
                builder.AppendField(customer.Address1, 80);
                builder.AppendField(customer.Address2, 80);
                builder.AppendField(customer.City, 100);
                builder.AppendField(customer.State, 50);
                builder.AppendField(customer.Zip, 10);
                builder.AppendField(customer.Country, 0);
                // Bill-to address fields come from the customer's primary contact. Without one,
                // the fields are left empty so the positions stay aligned.
                var address = customer.Contacts.FirstOrDefault<BLL.Contact>(p => p.IsPrimaryContact)?.ContactAddress;
                builder.AppendField(address?.Address1, 80);
                builder.AppendField(address?.Address2, 80);
                builder.AppendField(address?.City, 100);
                builder.AppendField(address?.State, 50);
                builder.AppendField(address?.Zip, 10);
                builder.AppendField(address?.Country, 0);
                // The ship-to fields are read from invoice.ShipTo on every line.
                builder.AppendField(invoice.ShipTo.Address1, 80);
                builder.AppendField(invoice.ShipTo.Address2, 80);
                builder.AppendField(invoice.ShipTo.City, 100);
                builder.AppendField(invoice.ShipTo.State, 50);
                builder.AppendField(invoice.ShipTo.Zip, 10);
                builder.AppendField(invoice.ShipTo.Country, 0);
                builder.AppendField("Update");

                list.Add(new ExtractedRecord()
                {
                    ErpKey = line.GetErpKey(),
                    CsvLine = builder.ToString(),
                    Revision = line.Revision.ToInt(),
                    Key = line.GUID
                });

                // Clearing after each record lets the next line start from the first position
                // again.
                builder.Clear();
            }

            return list;
        }
    }
}
