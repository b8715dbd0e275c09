namespace Bratalin.NuForms.Payees.T99K
{
    /// <summary>
    /// Payment card and third party network payee (1099-K): gross amount, monthly amounts and
    /// per-state figures. The property names are those the 1099-K window maps and the AUF
    /// bindings and calculators read.
    /// </summary>
    public class T99KEmployee : Payee
    {
        public string PSEName { get; set; }
        public string PSEPhone { get; set; }
        public decimal KGrossPay { get; set; }
        public decimal KNoCardTransactions { get; set; }
        public string MerchantCategoryCode { get; set; }
        public string KNumberTransactions { get; set; }
        public decimal KFederalWithheld { get; set; }
        public decimal KJanTransactions { get; set; }
        public decimal KFebTransactions { get; set; }
        public decimal KMarTransactions { get; set; }
        public decimal KAprTransactions { get; set; }
        public decimal KMayTransactions { get; set; }
        public decimal KJunTransactions { get; set; }
        public decimal KJulTransactions { get; set; }
        public decimal KAugTransactions { get; set; }
        public decimal KSepTransactions { get; set; }
        public decimal KOctTransactions { get; set; }
        public decimal KNovTransactions { get; set; }
        public decimal KDecTransactions { get; set; }
        /// <summary>Read by the PSE type calculator: P/1 or E/2.</summary>
        public string PayerEntityType { get; set; }
        /// <summary>Read by the transaction type calculator: C/1 or T/2.</summary>
        public string ReportTransactionType { get; set; }
        public StateItems StateItems { get; set; }

        public T99KEmployee() : base()
        {
            StateItems = new StateItems();
        }
    }
}
