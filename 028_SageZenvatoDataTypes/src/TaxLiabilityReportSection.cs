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
        TLRS_LOCAL
    }
}
