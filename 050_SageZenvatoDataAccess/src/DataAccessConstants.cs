namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Precision and scale ZenvatoTaxTableDLO gives its decimal parameters: the engine's money
    /// columns, as CashFlowDLO sets them (39, 19).
    /// </summary>
    internal static class Constants
    {
        public const byte Decimal_p = 39;
        public const byte Decimal_s = 19;
    }

    /// <summary>
    /// Array sizes of the employee row that EmployeeDLO reads and writes column by column: four
    /// direct-deposit account blocks and five custom fields (EmployeeDHO's
    /// NUMBER_OF_DIRECT_DEPOSIT_ACCOUNTS and NUMBER_OF_CUSTOM_FIELDS).
    /// </summary>
    internal static class ZenvatoConstants
    {
        public const int kEmployeeDirectDepositAccounts = EmployeeDHO.NUMBER_OF_DIRECT_DEPOSIT_ACCOUNTS;
        public const int kEmployeeCustomFields = EmployeeDHO.NUMBER_OF_CUSTOM_FIELDS;
    }
}
