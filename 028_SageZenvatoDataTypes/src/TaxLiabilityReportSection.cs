namespace Sage.Zenvato.DataTypes
{
    public enum TaxLiabilityReportSection
    {
        /// <summary>
        /// TLRS_NONE is 0, the default section.
        /// </summary>
        TLRS_NONE,
        TLRS_940,
        TLRS_941,
        TLRS_STATE,
        TLRS_LOCAL,
        // Members the callers in 093 use; their values follow the highest above.
        EmployersTaxContribution = 5,
        NoTaxLiabilityReport = 6,
        TaxesExcusedOrForgiven = 7,
        TaxesPaidByEmployee = 8,
        TaxesPaidOnBehalfOfEmployee = 9,
    }
}
