// SalesInvoice.FirstExemptTaxFlag: the first exempt sales tax type of the company, which 077's payment download
// (SyncReceipts) puts on the processing-fee line of a cash receipt, and 012's downloaded invoices on their
// exempt lines.
namespace Sage.Zenvato.BusinessLogic
{
    public partial class SalesInvoice
    {
        /// <summary>
        /// The zero-based index of the first named sales tax type that is not taxable (the company's sales types in
        /// A/R defaults); found tells whether there is one (the index is 0 when there is none).
        /// </summary>
        public static uint FirstExemptTaxFlag(ref bool found)
        {
            found = false;
            var salesTypes = ARDefaults.Instance.SalesType;
            for (int i = 0; salesTypes != null && i < salesTypes.Length; i++)
            {
                if (salesTypes[i] != null && !string.IsNullOrWhiteSpace(salesTypes[i].SalesTypeName) && !salesTypes[i].Taxable)
                {
                    found = true;
                    return (uint)i;
                }
            }

            return 0;
        }
    }
}
