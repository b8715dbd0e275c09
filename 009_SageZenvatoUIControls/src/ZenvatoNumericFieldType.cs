namespace Sage.Zenvato.UI.Controls
{
    /// <summary>
    /// Where a decimal field takes its number of decimal places from: its own settings
    /// (Standard) or the company's system default.
    /// </summary>
    public enum ZenvatoNumericFieldType
    {
        Standard,
        SystemDefault
    }
}
