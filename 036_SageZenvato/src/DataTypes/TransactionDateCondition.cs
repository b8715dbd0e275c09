using System;

namespace Sage.Zenvato.DataTypes
{
    /// <summary>
    /// Where a transaction date falls against the company's periods and years (flags combine).
    /// </summary>
    [Flags]
    public enum TransactionDateCondition
    {
        None = 0,
        InCurrentPeriod = 0x1,
        InCurrentYear = 0x2,
        BeforeCurrentPeriod = 0x4,
        AfterCurrentPeriod = 0x8,
        BeforeLastYear = 0x10,
        InLastYear = 0x20,
        InFirstOpenYear = 0x40,
        InSecondOpenYear = 0x80,
        AfterSecondOpenYear = 0x100,
        BeforeFirstOpenYear = 0x200,
    }
}
