using BusinessLogic = Sage.Zenvato.BusinessLogic;


namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// Base class for tax calculation rate types.
    /// </summary>
    public abstract class SalesTaxRateCalculation
    {
        /// <summary>
        /// Returns whether or not the tax should be calculated and applied individually to each taxable transaction line.
        /// </summary>
        public abstract bool ApplyToEachTaxableLine { get; protected set; }

        /// <summary>
        /// Returns whether or not the tax should be calculated and applied to the total taxable base. 
        /// </summary>
        public abstract bool ApplyToTotalTaxableSales { get; protected set; }
    }
}
