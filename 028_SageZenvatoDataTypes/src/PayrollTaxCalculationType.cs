namespace Sage.Zenvato.DataTypes
{
    public enum PayrollTaxCalculationType
    {
        /// <summary>
        /// Left Undefined so that we can detect when it's not been set - never used outside minor dev debugging
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// Values are explicit, so the 0 default stays Undefined and is never one of these methods.
        /// </summary>
        DollarAmountPerEmployee = 1,
        UsesFormula = 2,
        // Members the callers in 093 use; their values follow the highest above.
        None = 3,
        UserDefined = 4,
    }
}
