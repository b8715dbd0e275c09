using System;
using System.Collections.Generic;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// The invoice's sales tax lines, kept one per agency of its sales tax code (012's download of
    /// invoices from the online service fits them before saving).
    /// </summary>
    public partial class SalesInvoice
    {
        /// <summary>
        /// The invoice's sales tax lines, and the number of item or freight lines (after the main
        /// row) with an amount, which are what tax is worked out on.
        /// </summary>
        protected void GetSalesTaxLines(ref List<SalesInvoiceDetail> salesTaxLines, ref int taxableLineCount)
        {
            salesTaxLines = new List<SalesInvoiceDetail>();
            taxableLineCount = 0;
            foreach (SalesInvoiceDetail detail in SalesInvoiceDetails)
            {
                if (detail.RowType == JrnlRowType.SalesTax)
                {
                    salesTaxLines.Add(detail);
                }
                else if (detail.RowNumber > 0 && (detail.RowType == JrnlRowType.Normal || detail.RowType == JrnlRowType.Freight) && detail.Amount != 0)
                {
                    taxableLineCount++;
                }
            }
        }

        /// <summary>
        /// Makes the tax lines one per agency of the invoice's tax code, in the agencies' order,
        /// each carrying its agency's code, account and description; with no code or nothing to
        /// tax there are none.
        /// </summary>
        protected void UpdateTaxLines()
        {
            List<SalesInvoiceDetail> taxLines = null;
            int taxableLineCount = 0;
            GetSalesTaxLines(ref taxLines, ref taxableLineCount);

            List<SalesTaxAuthority> agencies = (taxableLineCount > 0) ? LoadTaxAgencies() : new List<SalesTaxAuthority>();
            while (taxLines.Count > agencies.Count)
            {
                SalesInvoiceDetail last = taxLines[taxLines.Count - 1];
                TransactionDetails.Delete(last);
                taxLines.Remove(last);
            }
            while (taxLines.Count < agencies.Count)
            {
                SalesInvoiceDetail line = (SalesInvoiceDetail)CreateNewDetailRow();
                line.RowType = JrnlRowType.SalesTax;
                line.Amount = 0;
                taxLines.Add(line);
            }
            for (int index = 0; index < agencies.Count; index++)
            {
                taxLines[index].TaxAuthorityCode = agencies[index].ID;
                taxLines[index].GLAcntNumber = agencies[index].GLAcntNumber;
                taxLines[index].RowDescription = agencies[index].Description;
            }
        }

        /// <summary>
        /// Works out each agency's tax on the taxable item lines (and the freight, where the code
        /// taxes freight) and puts it, rounded to cents, on the agency's tax line. Line amounts are
        /// kept with the opposite sign to the amount sold, and so are the tax lines'.
        /// </summary>
        public void CalculateSalesTax(decimal freightAmount)
        {
            if (String.IsNullOrEmpty(SalesTaxCode))
            {
                return;
            }
            SalesTaxCode code = new SalesTaxCode();
            code.Load(SalesTaxCode);

            List<SalesInvoiceDetail> taxLines = null;
            int taxableLineCount = 0;
            GetSalesTaxLines(ref taxLines, ref taxableLineCount);
            List<SalesTaxAuthority> agencies = LoadTaxAgencies();

            decimal taxableSales = 0;
            SalesTypeDetailData[] types = ARDefaults.Instance.SalesType;
            foreach (SalesInvoiceDetail detail in SalesInvoiceDetails)
            {
                bool taxable = detail.SalesTaxType >= 1 && types != null && detail.SalesTaxType <= types.Length
                    && types[detail.SalesTaxType - 1] != null && types[detail.SalesTaxType - 1].Taxable;
                if (detail.RowNumber > 0 && detail.RowType == JrnlRowType.Normal && taxable)
                {
                    taxableSales -= detail.Amount;
                }
            }
            if (code.TaxFreight)
            {
                taxableSales += freightAmount;
            }

            for (int index = 0; index < agencies.Count && index < taxLines.Count; index++)
            {
                taxLines[index].Amount = -Math.Round(agencies[index].Rate.CalculateTax(taxableSales), 2, MidpointRounding.AwayFromZero);
            }
        }

        /// <summary>
        /// Makes the tax lines add up to the tax the invoice collected (in the lines' sign), the
        /// difference going on the last line.
        /// </summary>
        public void AdjustSalesTaxForCollected(decimal collectedTax)
        {
            List<SalesInvoiceDetail> taxLines = null;
            int taxableLineCount = 0;
            GetSalesTaxLines(ref taxLines, ref taxableLineCount);
            if (taxLines.Count == 0)
            {
                return;
            }
            decimal total = 0;
            foreach (SalesInvoiceDetail line in taxLines)
            {
                total += line.Amount;
            }
            taxLines[taxLines.Count - 1].Amount += collectedTax - total;
        }

        private List<SalesTaxAuthority> LoadTaxAgencies()
        {
            List<SalesTaxAuthority> agencies = new List<SalesTaxAuthority>();
            if (!String.IsNullOrEmpty(SalesTaxCode))
            {
                SalesTaxCode code = new SalesTaxCode();
                code.Load(SalesTaxCode);
                foreach (string agencyID in code.SalesTaxAuthoritiesValidList)
                {
                    SalesTaxAuthority agency = new SalesTaxAuthority();
                    agency.Load(agencyID);
                    agencies.Add(agency);
                }
            }
            return agencies;
        }
    }
}
