using BusinessLogic = Sage.Zenvato.BusinessLogic;


namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// A FixedRate sales tax rate calculation method for Canada/UK/VAT countries.
    /// </summary>
    public class FixedRateSalesTaxRateCalculation : SalesTaxRateCalculation
    {
        /// <summary>
        /// Construct a new instance of FixedRateSalesTaxRateCalculation.
        /// </summary>
        /// <param name="fixedRate">The percentage that will be colleced by the given tax code as the rate.</param>
        public FixedRateSalesTaxRateCalculation(decimal fixedRate)
        {
            // No range check is made here, so any decimal, including zero or a negative number, is
            // stored as the rate.
            Rate = fixedRate;
        }

        /// <summary>
        /// The percentage that will be collected by the given tax code as the rate.
        /// </summary>
        public decimal Rate
        {
            get;
            private set;
        }

        /// <summary>
        /// Returns whether or not the tax should be calculated and applied individually to each taxable transaction line.
        /// </summary>
        public override bool ApplyToEachTaxableLine
        {
            // This type never applies tax line by line, and the empty setter means derived code
            // cannot turn that on.
            get { return false; }
            protected set { }
        }

        /// <summary>
        /// Returns whether or not the tax should be calculated and applied to the total taxable base. 
        /// </summary>
        public override bool ApplyToTotalTaxableSales
        {
            // This type always taxes the total taxable base; assignments through the protected
            // setter are ignored.
            get { return true; }
            protected set { }
        }
    }
}
