namespace Sage.Zenvato.UI.Controls
{
    /// <summary>
    /// Where a decimal field takes its number of decimal places from: its own settings
    /// (Standard) or the company's system default.
    /// </summary>
    public enum ZenvatoNumericFieldType
    {
        Standard,
        SystemDefault,
        // The field kinds 018's ticket window names: an amount and a unit price.
        AmountField,
        UnitPriceField
    }
}
