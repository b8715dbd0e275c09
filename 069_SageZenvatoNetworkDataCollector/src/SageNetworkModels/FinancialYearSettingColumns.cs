/*
 * Column names for financial year settings, plus the two year type values.
 */
namespace Sage.Zenvato.Network.DataCollector.SageNetworkModels
{
    internal static class FinancialYearSettingColumns
    {
        /// <summary>
        /// Takes a FinancialYearType value: "Calendar" or "Fiscal".
        /// </summary>
        public const string YearType = "yearType";

        public const string TotalPeriods = "totalPeriods";

        /// <summary>
        /// Start and end dates are presumably formatted with the DateFormats constants.
        /// </summary>
        public const string StartDate = "startDate";

        public const string EndDate = "endDate";

        public const string OptionalField1 = "optionalField1";

        public const string OptionalField2 = "optionalField2";
    }

    internal static class FinancialYearType
    {
        public const string Calendar = "Calendar";

        public const string Fiscal = "Fiscal";
    }
}
