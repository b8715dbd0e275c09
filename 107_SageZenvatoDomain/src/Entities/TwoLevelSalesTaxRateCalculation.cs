namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// <para>Definition for the TwoLevelSalesTaxRateCalculation Entity.</para>
    /// <list type="bullet">
    ///     <item><description>Most sales taxes will use either a SingleLevelSalesTaxRateCalc or a TwoLevelSalesTaxRateCalc</description></item>
    ///     <item><description>In some cases (New York), the SalesTaxRateCalculation has three tiers</description></item>
    ///     <item><description>Other rates may have different calculations, such as special rates for wholesale sales</description></item>
    ///     <item><description>Right now, none of these special cases are programmed in.  They are handled as straight-up calculations with no exceptions.</description></item>
    /// </list>
    /// </summary>
    public sealed class TwoLevelSalesTaxRateCalculation : SalesTaxRateCalculation
    {
        /// <summary>
        /// Constructor for TwoLevelSalesTaxRateCalculation
        /// </summary>
        /// <param name="rate1"></param>
        /// <param name="rateChangeAt"></param>
        /// <param name="rate2"></param>
        /// <param name="applyPerItem"></param>
        public TwoLevelSalesTaxRateCalculation(decimal rate1, decimal rateChangeAt, decimal rate2,
                                               bool applyPerItem)
        {
            // The three amounts are stored without any check, so a negative rate or threshold, or
            // a supplemental rate below the initial rate, is accepted. Nothing here computes a
            // tax.
            InitialRate = rate1;
            SwitchRateAtAmount = rateChangeAt;
            SupplementalRate = rate2;
            // The two flags are always set as opposites. For applyPerItem = true the result is
            // ApplyToEachTaxableLine = true and ApplyToTotalTaxableSales = false. Both setters are
            // protected, so keep them in step if either is ever assigned anywhere else.
            ApplyToEachTaxableLine = applyPerItem;
            ApplyToTotalTaxableSales = !applyPerItem;
        }

        /// <summary>
        /// Read only property to indicate what the initial rate is
        /// </summary>
        public decimal InitialRate { get; private set; }

        /// <summary>
        /// Read only property which indicates the amount to switch the rate at
        /// </summary>
        public decimal SwitchRateAtAmount { get; private set; }

        /// <summary>
        /// Read only property which indicates what the amount of the rate to add (as a supplemental amount) after the threshold is passed
        /// </summary>
        public decimal SupplementalRate { get; private set; }

        /// <summary>
        /// Override property which indicates whether these rates should be applied on an line by line basis, or against the sum of Sales
        /// </summary>
        public override bool ApplyToEachTaxableLine { get; protected set; }

        /// <summary>
        /// Override property which indicates whether these rates should be applied on an line by line basis, or not
        /// </summary>
        public override bool ApplyToTotalTaxableSales { get; protected set; }
    }
}
