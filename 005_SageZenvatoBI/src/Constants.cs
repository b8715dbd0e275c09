namespace Sage.Zenvato.BI
{
    /// <summary>Fixed values of the BI add-on.</summary>
    internal static class Constants
    {
        /// <summary>
        /// The oldest spreadsheet program the add-on runs in: the newest version the program's
        /// third-party check names (its add-in is loaded through that version's add-in keys).
        /// </summary>
        public const int MinimalSupportedExcelVersion = (int)Sage.Zenvato.Common.ThirdPartySoftware.ExcelVersion.V2007;
    }
}
